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
        /// The session user's balances as the server holds them, by currency type: set by each credit
        /// sent, and from the answers that carry them while no credit is on its way.
        /// </summary>
        static readonly Dictionary<string, long> serverBalances = new Dictionary<string, long>();

        static int creditsInFlight;

        /// <summary>
        /// Spends the amount of the currency and writes the named attributes of user in one request.
        /// </summary>
        public static void SpendCurrency(IUserData user, string currencyType, long amount, List<string> attributeNames, Action<ResponseStatus> callback)
        {
            CurrencySpendRequest request = new CurrencySpendRequest();
            request.SessionId = Session.GetSessionId();
            request.CurrencyType = currencyType;
            request.Amount = amount;
            request.UserAttributes = User.ToServerAttributes(user, attributeNames);
            GameServerManager.Instance.SendRequest("CurrencySpend", request, delegate(CurrencyResponse response)
            {
                if (response.ResponseStatus == ResponseStatus.NO_ERROR)
                {
                    GetCurrencies(user, response.Currencies);
                }
                if (callback != null)
                {
                    callback(response.ResponseStatus);
                }
            });
        }

        /// <summary>
        /// The amounts that take the server's balances to the given totals: each total minus the
        /// server's balance as last known (0 before any answer). The totals become the known
        /// balances, so credits sent back to back add up.
        /// </summary>
        public static List<GameServer.Currency> ToCredits(Dictionary<ECurrencyType, long> totals)
        {
            List<GameServer.Currency> credits = new List<GameServer.Currency>();
            foreach (KeyValuePair<ECurrencyType, long> total in totals)
            {
                string currencyType = total.Key.ToString();
                long balance;
                serverBalances.TryGetValue(currencyType, out balance);
                GameServer.Currency credit = new GameServer.Currency();
                credit.CurrencyType = currencyType;
                credit.Amount = total.Value - balance;
                credits.Add(credit);
                serverBalances[currencyType] = total.Value;
            }
            return credits;
        }

        /// <summary>
        /// Adds the credits to the user's currencies and writes the named attributes of user in one
        /// request; on success sets the user's currencies to the balances answered.
        /// </summary>
        public static void CreditCurrencies(IUserData user, List<GameServer.Currency> credits, List<string> attributeNames, Action<ResponseStatus> callback)
        {
            CurrencyCreditRequest request = new CurrencyCreditRequest();
            request.SessionId = Session.GetSessionId();
            request.Currencies = credits;
            request.UserAttributes = User.ToServerAttributes(user, attributeNames);
            creditsInFlight++;
            GameServerManager.Instance.SendRequest("CurrencyCredit", request, delegate(CurrencyResponse response)
            {
                creditsInFlight--;
                if (response.ResponseStatus == ResponseStatus.NO_ERROR)
                {
                    GetCurrencies(user, response.Currencies);
                }
                if (callback != null)
                {
                    callback(response.ResponseStatus);
                }
            });
        }

        /// <summary>
        /// Sets the user's currencies to the amounts the server answered.
        /// </summary>
        public static void GetCurrencies(IUserData user, List<GameServer.Currency> currencies)
        {
            if (currencies == null)
            {
                return;
            }
            foreach (GameServer.Currency currency in currencies)
            {
                if (creditsInFlight == 0)
                {
                    serverBalances[currency.CurrencyType] = currency.Amount;
                }
                user.SetCurrency(currency.CurrencyType, currency.Amount);
            }
        }
    }
}
