using System;

namespace Zenmetor.ZenmetorAnalytic
{
    /// <summary>
    /// Owners dispose it. Fabricated passes an instance paired with an Exception.
    /// </summary>
    public interface IZenmetorAnalyticFactory : IDisposable
    {
        /// <summary>
        /// Occurs when a ZenmetorAnalytic instance has successfully
        /// been fabricated.
        /// </summary>
        event Action<IZenmetorAnalytic, Exception> fabricated;
    }
}
