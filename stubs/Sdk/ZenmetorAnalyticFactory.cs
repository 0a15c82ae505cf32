// Stand-in for the Zenmetor analytics SDK's factory (IZenmetorAnalyticFactory): it starts Kontagent and makes the Kontagent-backed analytic.
using System;
using Zenmetor.Plugins.AStats;

namespace Zenmetor.ZenmetorAnalytic
{
    /// <summary>
    /// Starts Kontagent with the given properties and makes the ZenmetorAnalyticAndroid over it.
    /// </summary>
    public class ZenmetorAnalyticFactory : IZenmetorAnalyticFactory
    {
        IZenmetorAnalytic analytic;
        Action<IZenmetorAnalytic, Exception> handlers;

        public ZenmetorAnalyticFactory(KontagentProperties properties)
        {
            Kontagent.Init(properties);
            analytic = new ZenmetorAnalyticAndroid();
        }

        /// <summary>
        /// The analytic is made with the factory, so a handler is called as soon as it is added.
        /// </summary>
        public event Action<IZenmetorAnalytic, Exception> fabricated
        {
            add
            {
                handlers += value;
                if (analytic != null && value != null)
                {
                    value(analytic, null);
                }
            }
            remove
            {
                handlers -= value;
            }
        }

        public void Dispose()
        {
            handlers = null;
            analytic = null;
        }
    }
}
