// Stand-in for the billing plugin's product description, which AppManager names but does not use.
namespace Zenmetor.IAP
{
    /// <summary>
    /// A product of the store.
    /// </summary>
    public class ProductData
    {
    }
}
