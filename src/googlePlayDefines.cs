using UnityEngine;

/// <summary>
/// Defines the board time span.
/// </summary>
public enum GPBoardTimeSpan {
	/// <summary>
	/// Member values are set explicitly, so reordering members does not change the integers.
	/// </summary>
	TIME_SPAN_DAILY			= 0,
	TIME_SPAN_WEEKLY		= 1,
	TIME_SPAN_ALL_TIME 		= 2
};

/// <summary>
/// Defines the collection to check when loading achievement or score data
/// </summary>
public enum GPCollectionType {
	COLLECTION_PUBLIC	= 0,
	COLLECTION_SOCIAL	= 1
};

/// <summary>
/// Defines the connection state.
/// </summary>
public enum GPConnectionState {
	
	/// <summary>
	/// The states run in order from unconfigured to connected.
	/// </summary>
	STATE_UNCONFIGURED 	= 0,
	
	STATE_DISCONNECTED 	= 1,
	
	STATE_CONNECTING 	= 2,
	
	STATE_CONNECTED 	= 3
};

/// <summary>
/// Defines the achievement state.
/// </summary>
public enum GPAchievementState {
	
	/// <summary>
	/// A lower number means more visible, with unlocked at 0 and hidden at 2.
	/// </summary>
	STATE_UNLOCKED  = 0,	/* < Achievement is unlocked (0) */
	STATE_REVEALED 	= 1,	/* < Achievement is revealed (1) */
	STATE_HIDDEN 	= 2		/* < Achievement is hidden (2) */
}

/// <summary>
/// Defines the achievement type.
/// </summary>
public enum GPAchievementType {
	TYPE_STANDARD			= 0,	/* < Achievement is a standard (0) */
	TYPE_INCREMENTAL		= 1		/* < Achievement is incremental (1) */
}
