/*
 * Button handlers for an in-level menu: the scene-loading ones hide this menu's game object, then
 * ask the shared Utility instance to load a scene, while others open web pages, quit, or show Play
 * Services screens.
 */
using UnityEngine;
using UnityEngine.UI;

public class UtilityUI : MonoBehaviour
{
	private Utility util;

	private void Start()
	{
		// The handlers that load scenes or log events rely on this cached reference, so they must
		// run after Start.
		util = Utility.instance;
	}

	public void LoadLevel(string s)
	{
		gameObject.SetActive(false);
		util.LoadLevel(s);
	}

	public void LoadCurrentLevel()
	{
		gameObject.SetActive(false);
		// Reloads the scene that is open now, restarting the level.
		util.LoadLevel(Application.loadedLevelName);
	}

	public void LoadMainMenu()
	{
		// Hands screen dimming back to the device's own setting before leaving the level.
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		gameObject.SetActive(false);
		util.LoadLevel("MainMenu");
	}

	public void LoadStore()
	{
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		gameObject.SetActive(false);
		// Apart from setting this flag on the shared Utility, this does the same steps as
		// LoadMainMenu.
		util.loadStore = true;
		util.LoadLevel("MainMenu");
	}

	public void MenuEnable(GameObject g)
	{
		g.SetActive(true);
	}

	public void MenuDisable(GameObject g)
	{
		g.SetActive(false);
	}

	public void LinkMoreGames()
	{
		// The click is logged before the app hands off to the browser or store.
		util.LogEvent("Button", "MoreGamesClick", string.Empty);
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	}

	public void LinkMusicCredit()
	{
		Application.OpenURL("http://incompetech.com");
	}

	public void Quit()
	{
		Application.Quit();
	}

	public void PS_Leaderboards()
	{
		PlayServices.I.ShowLeaderboards(true);
	}

	public void PS_Achievements()
	{
		PlayServices.I.ShowAchievements(true);
	}
}
