namespace ChartboostSDK
{
	// Used to notify of level scoring for key levels. These levels can have manual or automatic triggering.
	public enum CBLevelType
	{
		/// <summary>
		/// Values start at 1, so 0 is unnamed and default(CBLevelType) matches no member.
		/// </summary>
		HIGHEST_LEVEL_REACHED = 1, 	// Indicates the highest level the user has reached in the game, as with an end -of-level boss.
		CURRENT_AREA,			   	// Indicates the area that the user is currently in, such as a dungeon.
		CHARACTER_LEVEL,			// A point-driven statement about the user being promoted to a level based on the points.
		OTHER_SEQUENTIAL,			// Indicate levels that are not covered by the other levels but that the user can advance sequentially.
		OTHER_NONSEQUENTIAL			// Indicate levels that are not covered by the other levels and that the user might need assistance in advancing.
	}
}
