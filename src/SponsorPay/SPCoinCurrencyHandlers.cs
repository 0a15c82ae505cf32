/*
 * Declares callbacks for a full currency response and for a coin delta with its transaction ID.
 */
using UnityEngine;
using SponsorPay;

namespace SponsorPay
{
	public delegate void SuccessfulCurrencyResponseReceivedHandler (SuccessfulCurrencyResponse response);

	public delegate void DeltaOfCoinsResponseReceivedHandler (double deltaOfCoins, string transactionId);
}
