using UnityEngine;
using SponsorPay;

namespace SponsorPay
{
	/// <summary>
	/// Prototype for Brand Engage button press event handler.
	/// </summary>
	public delegate void BrandEngageRequestResponseReceivedHandler (bool offersAvailable);

	/// <summary>
	/// Prototype for Brand Engage error event handler.
	/// </summary>
	public delegate void BrandEngageRequestErrorReceivedHandler (string message);

	/// <summary>
	/// Takes only a message string, like OfferWallResultHandler, with no result code.
	/// </summary>
	public delegate void BrandEngageResultHandler (string message);
}
