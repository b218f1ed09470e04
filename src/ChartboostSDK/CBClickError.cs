using UnityEngine;


namespace ChartboostSDK {
/// <summary>
/// This is an enumeration that describes the click error state.
/// </summary>
/// <remarks>
/// This is the error passed to the <c>didFailToRecordClick</c> delegate when an error occurs
/// while forwarding the url, or performing an age gate confirmation.
/// </remarks>
public enum CBClickError {
	
	/// <summary>The URI could not be forwarded because it was formatted incorrectly.</summary>
	UriInvalid			= 0,
	
	/// <summary>The URI could not be forwarded because it was not recognized by the device.</summary>
	UriUnrecognized	= 1,
	
	/// <summary>The click was dismissed and not forwarded because an age gate confirmation failed.</summary>
	AgeGateFailure		= 2,
	
	/// <summary>An internal error prevented the SDK from fulfilling the request.</summary>
	Internal			= 3,


}

}
