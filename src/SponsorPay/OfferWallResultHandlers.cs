using UnityEngine;
using SponsorPay;

namespace SponsorPay
{
	/// <summary>
	/// Prototype for offer wall closing event handler.
	/// </summary>
	public delegate void OfferWallResultHandler (string message);
}
