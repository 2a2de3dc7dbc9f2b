/// <summary>
/// Compile-time string IDs for the platform's two leaderboards and thirteen achievements, so
/// reporting code can refer to a named constant rather than a literal. Because they are const,
/// their values are copied into every assembly that uses them at compile time, so changing one
/// requires recompiling those callers.
/// </summary>
public static class ServicesRes
{
	//Game Google Service IDs
	public const string leaderboard_top_score = "YOUR_LEADERBOARD_TOP_SCORE_ID";
	public const string achievement_500_kills = "YOUR_ACHIEVEMENT_500_KILLS_ID";
	public const string achievement_1000_kills = "YOUR_ACHIEVEMENT_1000_KILLS_ID";
	public const string achievement_marksman = "YOUR_ACHIEVEMENT_MARKSMAN_ID";
	public const string achievement_fourth_wave_survivor = "YOUR_ACHIEVEMENT_FOURTH_WAVE_SURVIVOR_ID";
	public const string achievement_warrior = "YOUR_ACHIEVEMENT_WARRIOR_ID";
	public const string achievement_third_wave_survivor = "YOUR_ACHIEVEMENT_THIRD_WAVE_SURVIVOR_ID";
	public const string achievement_sharpshooter = "YOUR_ACHIEVEMENT_SHARPSHOOTER_ID";
	public const string achievement_second_wave_survivor = "YOUR_ACHIEVEMENT_SECOND_WAVE_SURVIVOR_ID";
	public const string achievement_defender = "YOUR_ACHIEVEMENT_DEFENDER_ID";
	public const string achievement_passionate = "YOUR_ACHIEVEMENT_PASSIONATE_ID";
	public const string achievement_first_wave_survivor = "YOUR_ACHIEVEMENT_FIRST_WAVE_SURVIVOR_ID";
	public const string achievement_100_kills = "YOUR_ACHIEVEMENT_100_KILLS_ID";
	public const string achievement_shooter = "YOUR_ACHIEVEMENT_SHOOTER_ID";
	public const string leaderboard_challenger = "YOUR_LEADERBOARD_CHALLENGER_ID";


}
