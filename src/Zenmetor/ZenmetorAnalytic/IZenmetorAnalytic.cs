using System.Collections.Generic;

namespace Zenmetor.ZenmetorAnalytic
{
    /// <summary>
    /// The game's analytics service, whichever SDK carries it.
    /// </summary>
    public interface IZenmetorAnalytic
    {
        void LogEvent(string name, string st1, string st2, string st3, int level, int val, Dictionary<string, object> data = null);
    }
}
