// Stand-in for the game's sound manager (crowd, announcer, umpire and UI sounds): keeps what plays and the crowd volume.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The crowd volume moves toward its target as AppManager calls Update each frame. Crowd clips
/// (AudioSources) and named effects can start after a delay; a named effect is recorded in
/// lastEffectPlayed when it plays.
/// </summary>
[Serializable]
public class GameSoundManager
{
    /// <summary>
    /// Seconds before the "after brief delay" calls of the announcer and umpire.
    /// </summary>
    private const float BRIEF_DELAY = 0.5f;
    private const float CROWD_VOLUME_CHANGE_PER_SECOND = 0.5f;

    private class DelayedSound
    {
        public float timeLeft;
        public AudioSource source;
        public float volume;
        public string effect;
    }

    private string lastEffectPlayed;
    private float crowdVolume;
    private float crowdTargetVolume;
    private List<DelayedSound> delayedSounds = new List<DelayedSound>();

    public void Update()
    {
        float step = CROWD_VOLUME_CHANGE_PER_SECOND * Time.deltaTime;
        if (crowdVolume < crowdTargetVolume)
        {
            crowdVolume = Mathf.Min(crowdVolume + step, crowdTargetVolume);
        }
        else
        {
            crowdVolume = Mathf.Max(crowdVolume - step, crowdTargetVolume);
        }

        for (int i = delayedSounds.Count - 1; i >= 0; i--)
        {
            DelayedSound sound = delayedSounds[i];
            sound.timeLeft -= Time.deltaTime;
            if (sound.timeLeft <= 0f)
            {
                delayedSounds.RemoveAt(i);
                Play(sound);
            }
        }
    }

    public float CrowdCurrentVolume()
    {
        return crowdVolume;
    }

    public void StartBackgroundCrowd(float volume)
    {
        crowdVolume = volume;
        crowdTargetVolume = volume;
    }

    /// <summary>
    /// bRampUp tells that the change is a rise of the crowd after a play rather than a fade.
    /// </summary>
    public void SetBackgroundCrowdVolumeGradual(float volume, bool bRampUp)
    {
        crowdTargetVolume = volume;
    }

    public void PlayAudioSource(AudioSource source, float delay, float volume)
    {
        Schedule(delay, source, volume, null);
    }

    public void PlayHitBall(Vector3 position, bool bHitWell, bool bHitPoorly)
    {
        Schedule(0f, null, 1f, bHitWell ? "HitBallWell" : (bHitPoorly ? "HitBallPoorly" : "HitBall"));
    }

    public void PlayPitchThrown(Vector3 position)
    {
        Schedule(0f, null, 1f, "PitchThrown");
    }

    public void PlayLongPostPlayStinger(Vector3 position)
    {
        Schedule(0f, null, 1f, "LongPostPlayStinger");
    }

    public void PlayAnnouncerEasyPlayAfterBriefDelay(Vector3 position)
    {
        Schedule(BRIEF_DELAY, null, 1f, "AnnouncerEasyPlay");
    }

    public void PlayAnnouncerItsAHitAfterBriefDelay(Vector3 position)
    {
        Schedule(BRIEF_DELAY, null, 1f, "AnnouncerItsAHit");
    }

    public void PlayAnnouncerOhMy(Vector3 position, bool bForce)
    {
        Schedule(0f, null, 1f, "AnnouncerOhMy");
    }

    public void PlayAnnouncerThatsTheGame(Vector3 position)
    {
        Schedule(0f, null, 1f, "AnnouncerThatsTheGame");
    }

    public void PlayAnnouncerThatsTheInning(bool bShortInning, Vector3 position)
    {
        Schedule(0f, null, 1f, bShortInning ? "AnnouncerThatsTheInningShort" : "AnnouncerThatsTheInning");
    }

    public void PlayUmpBallAfterBriefDelay(int balls, Vector3 position)
    {
        Schedule(BRIEF_DELAY, null, 1f, "UmpBall" + balls);
    }

    public void PlayUmpStrikeAfterBriefDelay(int strikes, Vector3 position)
    {
        Schedule(BRIEF_DELAY, null, 1f, "UmpStrike" + strikes);
    }

    public void PlayUmpFoulAfterBriefDelay(Vector3 position)
    {
        Schedule(BRIEF_DELAY, null, 1f, "UmpFoul");
    }

    public void PlayUmpOutAfterBriefDelay(Vector3 position)
    {
        Schedule(BRIEF_DELAY, null, 1f, "UmpOut");
    }

    public void PlayUIClick()
    {
        Schedule(0f, null, 1f, "UIClick");
    }

    public void PlayUISlide()
    {
        Schedule(0f, null, 1f, "UISlide");
    }

    /// <summary>
    /// Drops the named effects still waiting to play; crowd clips are left alone.
    /// </summary>
    public void StopAllNonUnitySoundEffects()
    {
        delayedSounds.RemoveAll(sound => sound.effect != null);
    }

    public void CleanUpCrowdAndDelayedSoundEffectsWhenGoingFromGameToMenus()
    {
        delayedSounds.Clear();
        crowdVolume = 0f;
        crowdTargetVolume = 0f;
    }

    private void Schedule(float delay, AudioSource source, float volume, string effect)
    {
        DelayedSound sound = new DelayedSound();
        sound.timeLeft = delay;
        sound.source = source;
        sound.volume = volume;
        sound.effect = effect;
        if (delay <= 0f)
        {
            Play(sound);
        }
        else
        {
            delayedSounds.Add(sound);
        }
    }

    private void Play(DelayedSound sound)
    {
        if (sound.effect != null)
        {
            lastEffectPlayed = sound.effect;
        }
        else
        {
            sound.source.volume = sound.volume;
            sound.source.Play();
        }
    }
}
