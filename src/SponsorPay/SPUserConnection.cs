/*
 * Enumerates two connection kinds: wifi at 0 and three_g at 1.
 */
namespace SponsorPay
{
	public enum SPUserConnection
	{
		wifi = 0,
		three_g
	}
}
