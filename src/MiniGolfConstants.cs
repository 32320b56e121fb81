using UnityEngine;

/// <summary>
/// PlayerPrefs keys and course counts shared by the menus, the levels and the settings.
/// </summary>
public static class MiniGolfConstants
{
	// One scene a level, Level1 to Level50, as PlayServices has one leaderboard a level.
	public const int TOTAL_LEVELS = 50;
	public const string LAST_LEVEL_NAME = "Level50";

	public const string SHOTS_NORMAL_KEY = "LevelShots";
	public const string SHOTS_CHALLENGE_KEY = "LevelShots2_";
	public const string LEVEL_PARS_KEY = "LevelPar";

	public const string HAS_REMOVED_ADS = "HasRemovedAds";
	public const string HAS_VALIDATED_FPS = "HasValidatedFps";
	public const string SHOW_SHADOWS = "ShowShadows";
}
