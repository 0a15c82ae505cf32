/*
 * Enumerates five marital status values, numbered 0 for single through 4 for engaged.
 */
namespace SponsorPay
{
	public enum SPUserMaritalStatus
	{
		single = 0,
		relationship,
		married,
		divorced,
		engaged
	}
}
