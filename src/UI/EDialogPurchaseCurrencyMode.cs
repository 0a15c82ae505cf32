/// <summary>
/// Which currency the purchase-currency dialog offers.
/// </summary>
public enum EDialogPurchaseCurrencyMode
{
    SoftCurrencyMode,
    HardCurrencyMode
}
