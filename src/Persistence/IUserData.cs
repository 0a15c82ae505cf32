namespace Persistence
{
    /// <summary>
    /// SetCurrency replaces the amount and AddCurrency adds to it. Both take a long and a currency
    /// name that must match the server's.
    /// </summary>
    public interface IUserData : IServerObject<GameServer.User>, IServerAttribute
    {
        /// <summary>
        /// Set the amount of a particular type of currency
        /// </summary>
        /// <param name="currencyType">Server matchable name of the type of currency</param>
        /// <param name="currencyAmount">The amount of currency</param>
        void SetCurrency(string currencyType, long currencyAmount);

        /// <summary>
        /// Add a certain amount of currency
        /// </summary>
        /// <param name="currencyType">Server matchable name of the type of currency</param>
        /// <param name="currencyAmount">The amount of currency</param>
        void AddCurrency(string currencyType, long currencyAmount);
    }
}
