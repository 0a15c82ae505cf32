using UnityEngine;
using SponsorPay;

namespace SponsorPay
{
	/// <summary>
	/// Prototype for native error event handler.
	/// </summary>
	public delegate void NativeExceptionHandler (string message);

	/// <summary>
	/// Prototype for generic error event handler.
	/// </summary>
	public delegate void ErrorHandler (RequestError error);
}
