using System;
using System.Collections.Generic;
using GameServer;

namespace Persistence
{
    /// <summary>
    /// The server's currency service.
    /// </summary>
    public static class Currency
    {
        /// <summary>
        /// Spends the amount of the currency and writes the named attributes of user in one request.
        /// </summary>
        public static void SpendCurrency(IUserData user, string currencyType, long amount, List<string> attributeNames, Action<ResponseStatus> callback)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sets the user's currencies to the amounts the server answered.
        /// </summary>
        public static void GetCurrencies(IUserData user, List<GameServer.Currency> currencies)
        {
            throw new NotImplementedException();
        }
    }
}
