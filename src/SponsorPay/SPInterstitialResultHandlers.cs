using UnityEngine;
using SponsorPay;

namespace SponsorPay
{
	/// <summary>
	/// Prototype for Interstitial button press event handler.
	/// </summary>
	public delegate void InterstitialRequestResponseReceivedHandler (bool offersAvailable);

	/// <summary>
	/// Prototype for Interstitial error event handler.
	/// </summary>
	public delegate void InterstitialRequestErrorReceivedHandler (string message);
	
	/// <summary>
	/// Prototype for Interstitial status error event handler.
	/// </summary>
	public delegate void InterstitialStatusErrorHandler (string message);

	/// <summary>
	/// Prototype for Interstitial closing event handler.
	/// </summary>
	public delegate void InterstitialStatusCloseHandler (string closeReason);
}
