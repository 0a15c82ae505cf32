using System;

namespace Zenmetor.AsyncOperations
{
    /// <summary>
    ///   Calls back methods on the main thread, from Unity updates or whatever other source.
    /// </summary>
    public interface IMainThreadCallbackPump
    {
        /// <summary>
        ///   Calls the specified callback on the main thread.
        /// </summary>
        void CallOnMainThread(Action callback);
    }
}
