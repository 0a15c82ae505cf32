namespace Zenmetor.ZenmetorAnalytic
{
	/// <summary>
	/// Represents the currency sink types.
	/// </summary>
	public enum CurrencySinkType {
		/// <summary>
		/// Implicit values follow order: HC_SINK 0, SC_SINK 1, TC_SINK 2.
		/// </summary>
		HC_SINK,
        SC_SINK,
        TC_SINK
    }
}
