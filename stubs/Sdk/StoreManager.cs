// Stand-in for the billing plugin's store manager, which AppManager makes and holds but does not call.
/// <summary>
/// The store's products and purchases, held by AppManager.
/// </summary>
public class StoreManager
{
}
