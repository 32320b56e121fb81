/*
 * Wraps Unity's Social API for sign-in, leaderboards and achievements, and maps level numbers to
 * leaderboard identifiers. A lazily found scene instance is reached through I, and loggedIn is the
 * shared flag that the other methods and callers read. Each Login overload authenticates
 * asynchronously and only on success stores AutoLogin as 1, sets loggedIn and then runs its
 * follow-up action, so a failed sign-in changes nothing. The Show methods can chain a sign-in
 * before opening the platform UI.
 */
using UnityEngine;

using UnityEngine.SocialPlatforms;

public class PlayServices : MonoBehaviour {

	/// <summary>
	/// Cached instance, filled on the first access to I.
	/// </summary>
	static PlayServices _I = null;
	/// <summary>
	/// Set only by a successful Login and cleared by Logout; it does not query the platform.
	/// </summary>
	public bool loggedIn;

	/// <summary>
	/// Searches with FindObjectOfType only while the cache is null, so after the cached object is
	/// destroyed the next access searches again; it returns null if no such component is in the
	/// scene.
	/// </summary>
	public static PlayServices I {
		get {
			if (_I == null) {
				_I = FindObjectOfType<PlayServices> ();
			}
			return _I;
		}
	}

	void Start () {
	}

	public void Login () {
		// The callback runs once authentication finishes; on failure nothing is recorded.
		Social.localUser.Authenticate ((bool success) => {
			if (success) {
				PlayerPrefs.SetInt("AutoLogin", 1);
				loggedIn = true;
			}
		});
	}

	/// <summary>
	/// Signs in and, only on success, submits the score for the given level.
	/// </summary>
	public void Login (int score, int level) {
		Social.localUser.Authenticate ((bool success) => {
			if (success) {
				PlayerPrefs.SetInt("AutoLogin", 1);
				loggedIn = true;
				SubmitScore (score, level);
			}
		});
	}

	/// <summary>
	/// After success, showA takes precedence: the achievements UI opens, and the leaderboards open
	/// only if showA is false and showL is true.
	/// </summary>
	public void Login (bool showA, bool showL) {
		Social.localUser.Authenticate ((bool success) => {
			if (success) {
				PlayerPrefs.SetInt("AutoLogin", 1);
				loggedIn = true;

				if (showA) {
					// Called with logIn left false, so it opens the UI directly instead of
					// starting another sign-in.
					ShowAchievements ();
				} else if (showL) {
					ShowLeaderboards ();
				}
			}
		});
	}

	/// <summary>
	/// Only clears the local flag and the AutoLogin preference; no platform sign-out call is made.
	/// </summary>
	public void Logout () {
		PlayerPrefs.SetInt("AutoLogin", 0);
		loggedIn = false;
	}

	/// <summary>
	/// The level is turned into a leaderboard id, and levels outside 1 to 50 yield string.Empty;
	/// the empty callback ignores the report result.
	/// </summary>
	public void SubmitScore (int score, int level) {
		Social.ReportScore (score, PSLeaderboards.GetLeaderboardId (level), (bool success) => {
		});
	}

	public void ShowLeaderboard (int level) {
		Social.ShowLeaderboardUI ();
	}

	/// <summary>
	/// With logIn true and no sign-in yet, it signs in first and the UI opens from the login
	/// callback. In every other case, including not signed in with logIn false, it opens the UI at
	/// once.
	/// </summary>
	public void ShowLeaderboards (bool logIn = false) {
		if (!loggedIn && logIn) {
			Login (false, true);
		} else {
			Social.ShowLeaderboardUI ();
		}
	}

	/// <summary>
	/// Follows the same pattern as ShowLeaderboards, with the achievements UI.
	/// </summary>
	public void ShowAchievements (bool logIn = false) {
		if (!loggedIn && logIn) {
			Login (true, false);
		} else {
			Social.ShowAchievementsUI ();
		}
	}

	/// <summary>
	/// Reports 100 percent progress, which completes the achievement in one call; the result is
	/// ignored.
	/// </summary>
	public void UnlockAchievement (string s) {
		Social.ReportProgress (s, 100.0f, (bool success) => {
		});
	}
}

/// <summary>
/// Constant identifiers for the app package, the achievements and fifty per-level leaderboards,
/// plus the lookup from a level number to its leaderboard id.
/// </summary>
public static class PSLeaderboards {

	public const string package_name = "com.ZalneTor.MiniGolfRetro";

	/// <summary>
	/// Achievement ids passed to UnlockAchievement; Selector.Unlock reports the customiser one.
	/// </summary>
	public const string achievement_builder = "ACHIEVEMENT_BUILDER_ID";
	public const string achievement_powerup = "ACHIEVEMENT_POWERUP_ID";
	public const string achievement_mini_golf_pro = "ACHIEVEMENT_MINI_GOLF_PRO_ID";
	public const string achievement_customiser = "ACHIEVEMENT_CUSTOMISER_ID";
	public const string achievement_beginner = "ACHIEVEMENT_BEGINNER_ID";

	public const string leaderboard_level_1 = "LEADERBOARD_LEVEL_1_ID";
	public const string leaderboard_level_2 = "LEADERBOARD_LEVEL_2_ID";
	public const string leaderboard_level_3 = "LEADERBOARD_LEVEL_3_ID";
	public const string leaderboard_level_4 = "LEADERBOARD_LEVEL_4_ID";
	public const string leaderboard_level_5 = "LEADERBOARD_LEVEL_5_ID";
	public const string leaderboard_level_6 = "LEADERBOARD_LEVEL_6_ID";
	public const string leaderboard_level_7 = "LEADERBOARD_LEVEL_7_ID";
	public const string leaderboard_level_8 = "LEADERBOARD_LEVEL_8_ID";
	public const string leaderboard_level_9 = "LEADERBOARD_LEVEL_9_ID";
	public const string leaderboard_level_10 = "LEADERBOARD_LEVEL_10_ID";
	public const string leaderboard_level_11 = "LEADERBOARD_LEVEL_11_ID";
	public const string leaderboard_level_12 = "LEADERBOARD_LEVEL_12_ID";
	public const string leaderboard_level_13 = "LEADERBOARD_LEVEL_13_ID";
	public const string leaderboard_level_14 = "LEADERBOARD_LEVEL_14_ID";
	public const string leaderboard_level_15 = "LEADERBOARD_LEVEL_15_ID";
	public const string leaderboard_level_16 = "LEADERBOARD_LEVEL_16_ID";
	public const string leaderboard_level_17 = "LEADERBOARD_LEVEL_17_ID";
	public const string leaderboard_level_18 = "LEADERBOARD_LEVEL_18_ID";
	public const string leaderboard_level_19 = "LEADERBOARD_LEVEL_19_ID";
	public const string leaderboard_level_20 = "LEADERBOARD_LEVEL_20_ID";
	public const string leaderboard_level_21 = "LEADERBOARD_LEVEL_21_ID";
	public const string leaderboard_level_22 = "LEADERBOARD_LEVEL_22_ID";
	public const string leaderboard_level_23 = "LEADERBOARD_LEVEL_23_ID";
	public const string leaderboard_level_24 = "LEADERBOARD_LEVEL_24_ID";
	public const string leaderboard_level_25 = "LEADERBOARD_LEVEL_25_ID";
	public const string leaderboard_level_26 = "LEADERBOARD_LEVEL_26_ID";
	public const string leaderboard_level_27 = "LEADERBOARD_LEVEL_27_ID";
	public const string leaderboard_level_28 = "LEADERBOARD_LEVEL_28_ID";
	public const string leaderboard_level_29 = "LEADERBOARD_LEVEL_29_ID";
	public const string leaderboard_level_30 = "LEADERBOARD_LEVEL_30_ID";
	public const string leaderboard_level_31 = "LEADERBOARD_LEVEL_31_ID";
	public const string leaderboard_level_32 = "LEADERBOARD_LEVEL_32_ID";
	public const string leaderboard_level_33 = "LEADERBOARD_LEVEL_33_ID";
	public const string leaderboard_level_34 = "LEADERBOARD_LEVEL_34_ID";
	public const string leaderboard_level_35 = "LEADERBOARD_LEVEL_35_ID";
	public const string leaderboard_level_36 = "LEADERBOARD_LEVEL_36_ID";
	public const string leaderboard_level_37 = "LEADERBOARD_LEVEL_37_ID";
	public const string leaderboard_level_38 = "LEADERBOARD_LEVEL_38_ID";
	public const string leaderboard_level_39 = "LEADERBOARD_LEVEL_39_ID";
	public const string leaderboard_level_40 = "LEADERBOARD_LEVEL_40_ID";
	public const string leaderboard_level_41 = "LEADERBOARD_LEVEL_41_ID";
	public const string leaderboard_level_42 = "LEADERBOARD_LEVEL_42_ID";
	public const string leaderboard_level_43 = "LEADERBOARD_LEVEL_43_ID";
	public const string leaderboard_level_44 = "LEADERBOARD_LEVEL_44_ID";
	public const string leaderboard_level_45 = "LEADERBOARD_LEVEL_45_ID";
	public const string leaderboard_level_46 = "LEADERBOARD_LEVEL_46_ID";
	public const string leaderboard_level_47 = "LEADERBOARD_LEVEL_47_ID";
	public const string leaderboard_level_48 = "LEADERBOARD_LEVEL_48_ID";
	public const string leaderboard_level_49 = "LEADERBOARD_LEVEL_49_ID";
	public const string leaderboard_level_50 = "LEADERBOARD_LEVEL_50_ID";

	/// <summary>
	/// Maps levels 1 to 50 onto the matching constant, so level 7 returns leaderboard_level_7; 0,
	/// negative values and anything above 50 fall to the default and return string.Empty.
	/// </summary>
	public static string GetLeaderboardId (int level) {
		switch (level) {
			case 1: { return leaderboard_level_1; }
			case 2: { return leaderboard_level_2; }
			case 3: { return leaderboard_level_3; }
			case 4: { return leaderboard_level_4; }
			case 5: { return leaderboard_level_5; }
			case 6: { return leaderboard_level_6; }
			case 7: { return leaderboard_level_7; }
			case 8: { return leaderboard_level_8; }
			case 9: { return leaderboard_level_9; }
			case 10: { return leaderboard_level_10; }
			case 11: { return leaderboard_level_11; }
			case 12: { return leaderboard_level_12; }
			case 13: { return leaderboard_level_13; }
			case 14: { return leaderboard_level_14; }
			case 15: { return leaderboard_level_15; }
			case 16: { return leaderboard_level_16; }
			case 17: { return leaderboard_level_17; }
			case 18: { return leaderboard_level_18; }
			case 19: { return leaderboard_level_19; }
			case 20: { return leaderboard_level_20; }
			case 21: { return leaderboard_level_21; }
			case 22: { return leaderboard_level_22; }
			case 23: { return leaderboard_level_23; }
			case 24: { return leaderboard_level_24; }
			case 25: { return leaderboard_level_25; }
			case 26: { return leaderboard_level_26; }
			case 27: { return leaderboard_level_27; }
			case 28: { return leaderboard_level_28; }
			case 29: { return leaderboard_level_29; }
			case 30: { return leaderboard_level_30; }
			case 31: { return leaderboard_level_31; }
			case 32: { return leaderboard_level_32; }
			case 33: { return leaderboard_level_33; }
			case 34: { return leaderboard_level_34; }
			case 35: { return leaderboard_level_35; }
			case 36: { return leaderboard_level_36; }
			case 37: { return leaderboard_level_37; }
			case 38: { return leaderboard_level_38; }
			case 39: { return leaderboard_level_39; }
			case 40: { return leaderboard_level_40; }
			case 41: { return leaderboard_level_41; }
			case 42: { return leaderboard_level_42; }
			case 43: { return leaderboard_level_43; }
			case 44: { return leaderboard_level_44; }
			case 45: { return leaderboard_level_45; }
			case 46: { return leaderboard_level_46; }
			case 47: { return leaderboard_level_47; }
			case 48: { return leaderboard_level_48; }
			case 49: { return leaderboard_level_49; }
			case 50: { return leaderboard_level_50; }
			default: return string.Empty;
		}
	}
}
