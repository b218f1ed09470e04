namespace ChartboostSDK {
/// <summary>
/// This is an enumeration that defines the type of level selected.
/// </summary>
/// <remarks>
/// Ad content can respond to a chosen level type. The use of this information is optional.
/// Furthermore, it is up to advertisers to respond to this information.
/// </remarks>
public enum CBLevelType {

	/// <summary>Defines an event when the user has reached a new, higher level than ever reached before.</summary>
	HIGHEST_LEVEL_REACHED			= 1,
	
	/// <summary>Defines an event when the user has reached a new world or level area.</summary>
	CURRENT_AREA				= 2,
	
	/// <summary>Defines an event when the user's character has leveled up.</summary>
	CHARACTER_LEVEL				= 3,
	
	/// <summary>Defines an event where the user has cleared a sequential level that is not the highest.</summary>
	OTHER_SEQUENTIAL			= 4,
	
	/// <summary>Defines an event where the user has cleared a non-sequential level.</summary>
	OTHER_NONSEQUENTIAL			= 5,
	
	
}

}
