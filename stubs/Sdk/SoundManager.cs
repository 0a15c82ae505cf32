// Stand-in for the Zenmetor sound manager's volume settings.
using System;

namespace Zenmetor.SoundManager
{
    /// <summary>
    /// The game's sound and music volumes; Init makes the one instance.
    /// </summary>
    public class SoundManager
    {
        public static SoundManager Instance { get; private set; }

        float volumeSounds = 1f;
        float volumeMusic = 1f;

        /// <summary>
        /// From 0 (silent) to 1.
        /// </summary>
        public float VolumeSounds
        {
            get { return volumeSounds; }
            set { volumeSounds = Math.Max(0f, Math.Min(1f, value)); }
        }

        /// <summary>
        /// From 0 (silent) to 1.
        /// </summary>
        public float VolumeMusic
        {
            get { return volumeMusic; }
            set { volumeMusic = Math.Max(0f, Math.Min(1f, value)); }
        }

        public static void Init()
        {
            if (Instance == null)
            {
                Instance = new SoundManager();
            }
        }
    }
}
