/*
 * Enumerates nine ethnicity values, numbered 0 for asian through 8 for other.
 */
namespace SponsorPay
{
	public enum SPUserEthnicity
	{
		asian = 0,
		black,
		hispanic,
		indian,
		middle_eastern,
		native_american,
		pacific_islander,
		white,
		other
	}
}
