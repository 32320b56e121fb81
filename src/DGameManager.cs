/*
 * Runs one timed coin-collecting round. Update counts time down while playing, and AddCoin counts
 * pickups against the coins tagged in the scene. Whichever of GameOver or LevelCleared comes first
 * adds its end menu and calls EndGame. Both end paths check playing, and EndGame clears it, so a
 * round ends only once and the timer stops. Start needs a "car"-tagged object and Utility.instance
 * to be set already.
 */
using UnityEngine;

public class DGameManager : MonoBehaviour {
    public static DGameManager instance;
    public AudioClip coinPickupSound;
    public GameObject crossPromo;
    public GameObject pointer;
    public Vector3 pointerOffset;
    public bool playing;

    private Utility util;
    private Transform car;
    private AudioSource m_audio;

    // timer stuff
    public float time;

    // coins stuff
    [HideInInspector]
    public int currentCoins;
    public int maxCoins;
    public GameObject[] coins;

    private void Awake() {
        // Static handle other scripts use; LeftRight, for example, reads playing through it.
        instance = this;
        playing = true;
    }

    void Start() {
        util = Utility.instance;

        car = GameObject.FindGameObjectWithTag("car").transform;

        // Coins are counted once here; collecting every one of them clears the level.
        maxCoins = GameObject.FindGameObjectsWithTag("Coin").Length;
        coins = GameObject.FindGameObjectsWithTag("Coin");

        gameObject.AddComponent<MenuIngame>();
        gameObject.AddComponent<AudioSource>();
        m_audio = GetComponent<AudioSource>();

        coinPickupSound = Resources.Load("CoinPickUp", typeof(AudioClip)) as AudioClip;
        crossPromo = Resources.Load("CrossPromo", typeof(GameObject)) as GameObject;

    }

    void Update() {
        if (playing) {
            time -= Time.deltaTime;
            // Clamped to zero so FormatedTime never shows a negative value.
            if (time <= 0) {
                time = 0;
                GameOver();
            }
        }
    }

    /// <summary>
    /// Destroy game run by user;
    /// </summary>
    void EndGame() {
        gameObject.GetComponent<MenuIngame>().enabled = false;
        car.SendMessage("DisableCarScript");
        playing = false;
        Destroy(GameObject.Find("MobileControls"));
    }

    /// <summary>
    /// Add coin in gameplay;
    /// </summary>
    public void AddCoin() {
        currentCoins++;
        m_audio.PlayOneShot(coinPickupSound);

        if (currentCoins >= maxCoins) {
            LevelCleared();
        }
    }

    /// <summary>
    /// Game over because time end;
    /// </summary>
    public void GameOver() {
        if (playing) {
            gameObject.AddComponent<MenuGameOver>();

            if (!util.amazon)
                Instantiate(crossPromo);

            EndGame();
        }
    }

    /// <summary>
    /// Player has cleared the level;
    /// </summary>
    public void LevelCleared() {
        if (playing) {
            gameObject.AddComponent<MenuCleared>();
            if (!util.amazon)
                Instantiate(crossPromo);

            // Keeps the highest level index reached, so replaying an earlier level leaves it
            // unchanged.
            if (Application.loadedLevel > PlayerPrefs.GetInt("level")) {
                PlayerPrefs.SetInt("level", Application.loadedLevel);
            }

            EndGame();
        }
    }

    /// <summary>
    /// Get formated time for rotating game;
    /// </summary>
    public string FormatedTime() {
        // Whole seconds are split into minutes and two-digit seconds; 125.7 gives "2:05".
        return string.Format("{0}:{1:00}", (int)time / 60, (int)time % 60);
    }
}
