namespace Zenmetor.IAP
{
    /// <summary>
    /// The game's two currencies. The name is what the server is sent as the currency name
    /// (ToString), so HardCurrency is only a second name for HARD and ToString stays "HARD".
    /// </summary>
    public enum ECurrencyType
    {
        SOFT,
        HARD,
        HardCurrency = HARD
    }
}
