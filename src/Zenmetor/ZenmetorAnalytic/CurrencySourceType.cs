namespace Zenmetor.ZenmetorAnalytic
{
	/// <summary>
	/// Represents the currency source types.
	/// </summary>
	public enum CurrencySourceType {
		/// <summary>
		/// Implicit values follow order: HC_SOURCE 0, SC_SOURCE 1, TC_SOURCE 2.
		/// </summary>
		HC_SOURCE,
		SC_SOURCE,
        TC_SOURCE
	}
}
