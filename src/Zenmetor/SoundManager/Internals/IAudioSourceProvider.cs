/*
 * Hands out an audio source wrapper for each owner and is disposable as a whole.
 */
using System;

namespace Zenmetor.SoundManager.Internals
{
    public interface IAudioSourceProvider : IDisposable
    {
        IAudioSourceWrapper GetSource(IAudioSourceOwner owner);
    }
}
