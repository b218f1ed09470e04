using UnityEngine;


namespace ChartboostSDK {
/// <summary>
/// This is an enumeration that describes the Status bar behavior.
/// </summary>
public enum CBStatusBarBehavior {
	
	/// <summary>
	/// Defines the Status bar behavior where the status bar will be ignored and always visible
	/// when a Chartboost interstitial is on screen.
	/// </summary>
	Ignore					= 0,
	
	/// <summary>
	/// Defines the Status bar behavior where a touch anywhere on the interstitial will open
	/// the interstitial url in the device's standard browser.
	/// <para><strong>iOS Specific:</strong></para>
	/// The application state info.plist must define status bar as visible. For example...
	/// <code>
	///	<key>UIViewControllerBasedStatusBarAppearance</key>
	///	<false/>
	/// </code>
	/// </summary>
	RespectButtons			= 1,
	
	/// <summary>
	/// Defines the Status bar behavior where the status bar will be hidden of forced to show
	/// when a Chartboost interstitial is on screen.
	/// <para><strong>IMPORTANT:</strong></para>
	/// Use of this mode constitutes a breach of the Google Playstore Developer Distribution
	/// Agreement. Google's Terms of Service dictate that your app does not produce interstitial
	/// ads that escape the device's navigation bar. This mode should not be used for apps on
	/// distros that might fall under Google review.
	/// </summary>
	Respect					= 2,


}

}
