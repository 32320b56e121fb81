using UnityEngine;

/// <summary>
/// Counts the shots of a level, or of a test play in the course editor, and tells the menus on its
/// object: the shots (left in a level, used in the editor), the used shots and the clear when the
/// ball is holed, game over when none are left.
/// </summary>
public class ShotControl : MonoBehaviour
{
	public int maxShots = 5;

	int shotsLeft;
	int usedShots;
	bool finished;

	bool editor { get { return Application.loadedLevelName == "LevelEditor"; } }

	void Start()
	{
		shotsLeft = maxShots;
		SendMessage("SetMaxShots", maxShots);
		SendShots();
	}

	/// <summary>
	/// A new test play in the editor.
	/// </summary>
	public void ResetShots()
	{
		shotsLeft = maxShots;
		usedShots = 0;
		finished = false;
		SendShots();
		SendMessage("AddMenuIngame");
	}

	void SendShots()
	{
		SendMessage("SetShotsLeft", editor ? usedShots : shotsLeft);
	}

	void BallShot()
	{
		if (finished)
			return;
		usedShots++;
		shotsLeft--;
		SendShots();
	}

	void BallStopped()
	{
		if (!finished && shotsLeft <= 0)
		{
			finished = true;
			SendMessage("AddMenuGameOver");
		}
	}

	void BallHoled()
	{
		if (finished)
			return;
		finished = true;

		if (editor)
		{
			SendMessage("ClearedEditor", usedShots);
			return;
		}

		SendMessage("SetUsedShots", usedShots);

		// Raises the progress that level selection unlocks from, as DGameManager.LevelCleared does.
		string levelKey = PlayerPrefs.GetInt("GAME_MODE", 0) == 0 ? "level" : "level2";
		if (Application.loadedLevel > PlayerPrefs.GetInt(levelKey))
		{
			PlayerPrefs.SetInt(levelKey, Application.loadedLevel);
		}

		SendMessage("AddMenuCleared");
	}

	/// <summary>
	/// More shots by video: 4 shots and play goes on.
	/// </summary>
	public void ContinueGame()
	{
		shotsLeft += 4;
		finished = false;
		SendShots();
		SendMessage("AddMenuIngame");
	}

	public void AddExtraShot()
	{
		shotsLeft++;
		SendShots();
	}
}
