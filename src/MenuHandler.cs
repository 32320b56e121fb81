/*
 * Routes gameplay events to the UI of either a normal level or the level editor scene. Start adds
 * a GameManager and spawns the in-game canvas, and the AddMenu methods swap panels and start or
 * stop the ball replay. SetShotsLeft formats the shot counter. ClearedEditor and IngameEditor
 * toggle the editor's finished screen through the gameover flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuHandler : MonoBehaviour
{
    int gameMode;
    public Text shots;
    public Text finished;
    public GameObject ingame;

    public GameObject cleared;

    [SerializeField]
	private int shotsTaken;

    private int maxShots;


    private bool gameover = false;

    void Start()
    {
        gameMode = PlayerPrefs.GetInt("GAME_MODE", 0);
        // AddMenuCleared later fetches this GameManager with GetComponent on the same object, so
        // it has to be added here first.
        gameObject.AddComponent<GameManager>();

        // If not on editor
        if (Application.loadedLevelName != "LevelEditor")
        {
            Instantiate(Resources.Load("CanvasIngame", typeof(GameObject)), Vector3.zero, Quaternion.identity);
        }
    }

    public void AddMenuCleared()
    {
        if (Application.loadedLevelName != "LevelEditor")
        {
            UIIngame.I.pnlPlaying.SetActive(false);
            UIIngame.I.pnlCleared.SetActive(true);

            
            GetComponent<GameManager>().OnLevelCleared();
            // Ball.I may be null, so the replay is optional; without braces, the check covers only
            // the next line.
            if(Ball.I != null)
            Ball.I.StartReplay();
        }
    }

    public void AddMenuGameOver()
    {
        if (Application.loadedLevelName != "LevelEditor")
        {
            UIIngame.I.pnlPlaying.SetActive(false);
            UIIngame.I.pnlGameOver.SetActive(true);
            if (Ball.I != null)
                Ball.I.StartReplay();

        }
        else
        {
            // In the editor, a game over only leaves play mode and hides the play controls.
            PlayEditModeSwitcher.I.Play(false);
            PlayEditModeSwitcher.I.pnlControls.SetActive(false);
        }

    }

    public void AddMenuIngame()
    {
        if (Application.loadedLevelName != "LevelEditor")
        {
            if (Ball.I != null)
                Ball.I.StopReplay();
        }
        else
        {
            IngameEditor();
        }
    }

    public void RemoveMenuIngame()
    {
        if (Application.loadedLevelName != "LevelEditor")
        {
            MenuIngame comp = gameObject.GetComponent<MenuIngame>();
            if (comp != null)
            {
                Destroy(comp);
            }
        }
    }

    public void SetShotsLeft(int i)
    {
        if (Application.loadedLevelName == "LevelEditor")
        {
            // The editor shows 999 minus the count, so i = 996 gives "Shots: 3".
            shots.text = "Shots: " + (999 - i);
        }
        else
        {
            // maxShots latches the first positive value, so calls with 5 and then 4 show "5 / 5"
            // and then "4 / 5".
            if (maxShots == 0 && i > 0)
                maxShots = i;

            if(gameMode == 0)
            {
                UIPlaying.I.txtShotsLeft.text = i + " / " + maxShots;
            }
            else
            {
                UIPlaying.I.txtShotsLeft.text = "--";

                // In the other mode the text shows shotsTaken before it is incremented, so the
                // first call shows "0 / 5" and the next shows "1 / 5".
                UIPlaying.I.txtShotsLeft.text = shotsTaken + " / " + maxShots;
                shotsTaken += 1;
            }
        }
    }

    public void ClearedEditor(int i)
    {
        // The gameover flag makes repeat calls do nothing until IngameEditor clears it.
        if (!gameover)
        {
            gameover = true;
            PlayEditModeSwitcher.I.pnlControls.SetActive(false);
            GameObject obj = GameObject.Find("Play_Camera");
            if (obj != null)
            {
                obj.SetActive(false);
            }
            obj = GameObject.Find("Play_Shoot");
            if (obj != null)
            {
                obj.SetActive(false);
            }

            shots.text = "Shots: " + (999 - i);
            finished.text = "Finished in " + i + ((i == 1) ? " Shot" : " Shots");
            // Keeps the lowest shot count per custom level name. A stored 0, which a missing key
            // also returns, counts as no record: with 4 stored, i = 3 saves 3; with 0 stored, any
            // i is saved.
            if (i < PlayerPrefs.GetInt("Custom" + PlayEditModeSwitcher.I.levelName.text) || PlayerPrefs.GetInt("Custom" + PlayEditModeSwitcher.I.levelName.text) == 0)
            {
                PlayerPrefs.SetInt("Custom" + PlayEditModeSwitcher.I.levelName.text, i);
            }
            ingame.SetActive(false);
            cleared.SetActive(true);

            Instantiate(Resources.Load("CrossPromo", typeof(GameObject)) as GameObject);
        }
    }

    private void IngameEditor()
    {
        gameover = false;
        ingame.SetActive(true);
        cleared.SetActive(false);
    }
}
