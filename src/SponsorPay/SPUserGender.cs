/*
 * Enumerates three gender values: male at 0, female at 1, other at 2.
 */
namespace SponsorPay
{
	public enum SPUserGender
	{
		male = 0,
		female,
		other
	}
}
