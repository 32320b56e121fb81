/*
 * Provides a service object that lives across scenes. instance finds one in the scene or spawns
 * the "Music" prefab and keeps it through scene loads. LoadLevel sets loading so that OnGUI covers
 * the screen with loadingTexture until OnLevelWasLoaded clears the flag and reports the new scene
 * name to Firebase Analytics as the current screen. It also holds one inactive copy of a selected
 * object, the music source and level editor data.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml; // Xml namespace
using System.Xml.Serialization; // XmlSerializer namespace
using Firebase.Analytics;

public class Utility : MonoBehaviour {
    static Utility _instance;
    public static Utility instance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<Utility>();
                if (_instance == null) {
                    // With no Utility in the scene, the prefab loaded from Resources has to carry
                    // one; either way the object is then kept alive across scene loads.
                    GameObject g = Instantiate(Resources.Load("Music", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
                    _instance = g.GetComponent<Utility>();
                }
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    public Texture2D loadingTexture;
    public bool loading;
    public bool amazon;
    float t = 0;
    float t2 = 0;
    public bool loadStore = false;

    public bool showAdAfterNextLoad = false;

	void Awake() {
		_instance = this;
	}

    public void Init() {
    }

	// Use this for initialization
	void Start () {
    }

    public GameObject selectedObject;

    // Update is called once per frame
    void Update () {
	
	}

    public void ToggleMusic(bool b) {
        // Muting sets the volume to 0 rather than stopping the source, so playback carries on
        // silently.
        music.volume = b ? 0.4f : 0f;
    }

    public void LoadLevel(int i) {
        loading = true;
        Application.LoadLevel(i);
    }
    public void LoadLevel(string s) {
        loading = true;
        Application.LoadLevel(s);
    }
    void OnLevelWasLoaded(int i) {
        loading = false;
        FirebaseAnalytics.SetCurrentScreen(Application.loadedLevelName, Application.loadedLevelName);
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel) {
        FirebaseAnalytics.LogEvent(eventCategory, eventAction, eventLabel);
    }

    void OnApplicationFocus(bool pauseStatus) {
    }

    void OnGUI() {
        if (loading) {
            GUI.depth = -1;
            // Disabling the GUI here greys out and blocks IMGUI controls drawn after it while
            // loading; the else branch turns them back on.
            GUI.enabled = false;
            GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),loadingTexture);
            GUI.depth = 0;
        } else {
            GUI.enabled = true;
        }
    }

    public void SetSelection(GameObject g) {
        if (selectedObject != null) {
            // Only one copy is kept, so the previous copy is destroyed before the new one is made.
            Destroy(selectedObject);
        }
        GameObject g2 = Instantiate(g);
        DontDestroyOnLoad(g2);
        // The copy survives scene loads but stays inactive, so it is neither shown nor updated
        // until something activates it.
        g2.SetActive(false);
        selectedObject = g2;
    }

    public List<string> levelEditorObjects;
    public string levelEditorName;
    public AudioSource music;
}
