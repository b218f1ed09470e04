using UnityEngine;


/// <summary>
/// This is an enumeration that defines the available app distribution types.
/// </summary>
/// <remarks>
/// App distribution types are defined at the time the SDK is integrated into your app, and
/// should not be changed or updated by your app. This allows features to be included in each
/// distribution version independently.
/// </remarks>
public enum AppType {
	
	/// <summary>Defines the Google Play and iOS Free apps.</summary>
	GooglePlay_iOsFree	= 0,
	
	/// <summary>Defines the Amazon and iOS Full apps.</summary>
	Amazon_iOsFull		= 1,

	
}
