// Stand-in for the SponsorPay (Fyber) SDK's currency answer and error types, which the game only names.
namespace SponsorPay
{
    /// <summary>
    /// The virtual-currency server's answer to a delta-of-coins request.
    /// </summary>
    public class SuccessfulCurrencyResponse
    {
    }

    /// <summary>
    /// An error that a SponsorPay request ended with.
    /// </summary>
    public class RequestError
    {
    }
}
