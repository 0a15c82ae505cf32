/*
 * Enumerates four orientation values, numbered 0 for straight through 3 for unknown.
 */
namespace SponsorPay
{
	public enum SPUserSexualOrientation
	{
		straight = 0,
		bisexual,
		gay,
		unknown
	}
}
