/*
 * Enumerates nine education values, numbered 0 for other through 8 for doctorate.
 */
namespace SponsorPay
{
	public enum SPUserEducation
	{
		other = 0,
		none,
		high_school,
		in_college,
		some_college,
		associates,
		bachelors,
		masters,
		doctorate
	}
}
