namespace Zenmetor.IAP
{
    /// <summary>
    /// A product the store has validated.
    /// </summary>
    public interface IIAPProduct
    {
    }
}
