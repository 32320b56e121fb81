/*
 * Drives a minigolf course. Start links the course nodes into one path. Outside the level editor,
 * a preview camera walks that path while the ball and camera control stay hidden until EndPreview
 * restores them. Shot counts, par and stars are saved in PlayerPrefs per level and per game mode,
 * normal (0) or challenge. OnLevelCleared turns the shot ratio into stars and money, then starts
 * the ball replay; a video continue sets used, which zeroes that award.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{
	private static GameManager _I;
	public static GameManager I
	{
		get
		{
			// Looked up on first access and cached after that.
			if (!_I)
			{
				_I = GameObject.FindObjectOfType<GameManager>();
			}
			return _I;
		}
	}

	public bool used;

	public int maxShots;
	public int usedShots;

	PathWalker target;

	int gameMode;

	void Start()
	{
		used = false;

		GetPath();

		gameMode = PlayerPrefs.GetInt ("GAME_MODE", 0);

		// Only play the beginning of the game if we aren't in the course editor
		if(Application.loadedLevelName != "LevelEditor")
		{
			GameObject pwObject = Instantiate(Resources.Load("PreviewCam", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
			target = pwObject.GetComponent<PathWalker>();
			target.FollowPath(GetPath());
			CourseBallStart.I.StartGame();
			CourseBallStart.I.camControl.SetActive(false);
			CourseBallStart.I.ball.SetActive(false);
		}
	}

	public void EndPreview()
	{
		Destroy(target.cam);
		Destroy(target.gameObject);
		
		CourseBallStart.I.camControl.SetActive(true);
		CourseBallStart.I.ball.SetActive(true);
		
		UIIngame.I.pnlPreview.SetActive(false);
		UIIngame.I.pnlPlaying.SetActive(true);
	}

	public void SetMaxShots(int i)
	{
		maxShots = i;
	}

	public void SetUsedShots(int i)
	{
		// A stored count of 0 means there is no record yet, so the first result is saved and later
		// ones only when lower.
		string shotKey = gameMode == 0 ? MiniGolfConstants.SHOTS_NORMAL_KEY : MiniGolfConstants.SHOTS_CHALLENGE_KEY;

		int currentShots = PlayerPrefs.GetInt(shotKey+Application.loadedLevel,0);
		
		PlayerPrefs.SetInt(MiniGolfConstants.LEVEL_PARS_KEY+Application.loadedLevel, maxShots);

		if (currentShots > 0)
		{
			if (i < currentShots) 
			{
				PlayerPrefs.SetInt(shotKey+Application.loadedLevel, i);
			}
		} 
		else 
		{
			PlayerPrefs.SetInt(shotKey+Application.loadedLevel, i);
		}
		
		usedShots = i;
	}

	public void OnLevelCleared()
	{
		// The cast comes before the division, so the ratio is fractional; 4 of 5 shots gives 0.8.
		float f = (float)usedShots/maxShots;
		int pts = 0;

		Debug.Log("Point percentage: " + f);

		// The checks run loosest first, so the last one that passes wins: 0.8 gives 2 stars, 0.6
		// gives 3 and 1.2 gives 0.
		if (!used)
		{
			if (f <= 1.1f) //a little above par
				pts = 1;
			if (f <= 0.9f) //below par
				pts = 2;
			if (f <= 0.7f) //below max
				pts = 3;
		}

		// Each star is worth 5 money.
		PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money", 0) + (pts*5));
		MenuCleared.I.SetStars(pts);

		if(PlayServices.I.loggedIn) {
			//Submit new score
			PlayServices.I.SubmitScore(usedShots, Application.loadedLevel);
			
			//Check for first level achievement
			if(Application.loadedLevel == 1)
				PlayServices.I.UnlockAchievement("ACHIEVEMENT_FIRST_LEVEL_ID");
			else if(Application.loadedLevel == 50)
				PlayServices.I.UnlockAchievement("ACHIEVEMENT_FIFTIETH_LEVEL_ID");
		}

		// Normal and challenge modes keep separate star records, each the best of the level's clears.
		string starSaveString = gameMode == 0 ? "LevelStars" : "LevelStars2_";
		
		PlayerPrefs.SetInt(starSaveString+Application.loadedLevel, Mathf.Max(pts, PlayerPrefs.GetInt(starSaveString+Application.loadedLevel, 0)));

		Ball.I.StartReplay();
	}

	public void OnSuccessVideoPlayback()
	{
		used = true;
		gameObject.SendMessage("ContinueGame");
		UIIngame.I.pnlGameOver.SetActive(false);
		UIIngame.I.pnlPlaying.SetActive(true);
        UIIngame.I.btnMoreShots.SetActive(false);
	}

	public void ApplyPowerup(UIUpgrades.Upgrade u)
	{
		if(PlayServices.I.loggedIn)
			PlayServices.I.UnlockAchievement("ACHIEVEMENT_POWERUP_ID");
		
		switch (u)
		{
			case UIUpgrades.Upgrade.Bounce:
				Bounce();
				break;
			case UIUpgrades.Upgrade.ExtraShot:
				ExtraShot();
				break;
			case UIUpgrades.Upgrade.Ghost:
				Ghost();
				break;
		}
	}

	void Bounce()
	{
		BallPowerups.I.ApplyBounceMaterial();
	}

	void ExtraShot()
	{
		gameObject.SendMessage("AddExtraShot");
	}

	void Ghost()
	{
		BallPowerups.I.ApplyGhost();
	}

	public Node GetPath()
	{
		// Holds the nodes not yet on the path; the loop ends when all are linked or after 100
		// steps.
		List<Node> missed = new List<Node>(FindObjectsOfType<Node>());
		Node start = FindObjectOfType<CourseStart>();
		Node current = start;
		missed.Remove(current);
		
		int count = 0;
		while (missed.Count > 0 && count < 100)
		{
			count++;
			// Existing links are followed as they are. A node without one is joined by a straight
			// connection to its nearest unvisited node, so one call fills all the course's gaps.
			if (current.next.node != null)
			{
				missed.Remove(current.next.node);
				current = current.next.node;
			}
			else
			{
				Node next = GetNextPart(current, missed);
				missed.Remove(next);
				current.next = new Node.NodeConnection(Node.Type.Linear, next, Vector3.Distance(current.position, next.position));
				current = next;
			}
		}

		return start;
	}

	Node GetNextPart(Node p, List<Node> possible)
	{
		Node n = null;
		float dist = float.MaxValue;
		for (int i = 0; i < possible.Count; i++)
		{
			// The first candidate is always taken, then replaced by any strictly closer one, so
			// ties keep the earlier list entry.
			if (n == null || Vector3.Distance(p.position, possible[i].position) < dist)
			{
				n = possible[i];
				dist = Vector3.Distance(p.position, possible[i].position);
			}
		}

		if (!n)
		{
			print("welp");
		}

		return n;
	}
}
