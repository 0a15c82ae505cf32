namespace Zenmetor.SoundManager.Internals
{
    /// <summary>
    /// Whoever asks an IAudioSourceProvider for a source.
    /// </summary>
    public interface IAudioSourceOwner
    {
    }

    /// <summary>
    /// An audio source handed out by an IAudioSourceProvider.
    /// </summary>
    public interface IAudioSourceWrapper
    {
    }
}
