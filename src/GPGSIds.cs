/*
 * Compile-time string constants holding leaderboard and achievement identifiers by level: six
 * leaderboards for levels 1 to 6 and five achievements for levels 2 to 6. Because they are const,
 * each value is copied into calling code when it is compiled, so changing one means rebuilding its
 * callers.
 */
using UnityEngine;

public static class GPGSIds
{
	public const string leaderboard_level_1 = "LEADERBOARD_LEVEL_1_ID"; //Levels Leaderboard
	public const string leaderboard_level_2 = "LEADERBOARD_LEVEL_2_ID"; //Levels Leaderboard
	public const string leaderboard_level_3 = "LEADERBOARD_LEVEL_3_ID"; //Levels Leaderboard
	public const string leaderboard_level_4 = "LEADERBOARD_LEVEL_4_ID"; //Levels Leaderboard
	public const string leaderboard_level_5 = "LEADERBOARD_LEVEL_5_ID"; //Levels Leaderboard
	public const string leaderboard_level_6 = "LEADERBOARD_LEVEL_6_ID"; //Levels Leaderboard

	public const string achievement_level_2 = "ACHIEVEMENT_LEVEL_2_ID";
	public const string achievement_level_3 = "ACHIEVEMENT_LEVEL_3_ID";
	public const string achievement_level_4 = "ACHIEVEMENT_LEVEL_4_ID";
	public const string achievement_level_5 = "ACHIEVEMENT_LEVEL_5_ID";
	public const string achievement_level_6 = "ACHIEVEMENT_LEVEL_6_ID";
}
