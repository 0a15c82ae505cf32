/// <summary>
/// Which currency the purchase-currency dialog offers.
/// </summary>
public enum EDialogPurchaseCurrencyMode
{
    HardCurrencyMode
}
