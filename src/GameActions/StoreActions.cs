using System;
using System.Collections.Generic;

namespace GameActions
{
    /// <summary>
    /// Saves the local user's changed data sections (and currency totals) to the server.
    /// </summary>
    public class StoreActions
    {
        /// <summary>
        /// Writes the named UserData sections; the callback (may be null) runs once saved.
        /// </summary>
        public static void SaveAttributes(List<string> attributeNames, Action callback)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sets the currencies to the given totals and writes the named UserData sections in one request.
        /// </summary>
        public static void SaveCurrenciesAndAttributes(Dictionary<ECurrencyType, long> currencies, List<string> attributeNames, Action callback)
        {
            throw new NotImplementedException();
        }
    }
}
