/*
 * Shared base for the immediate-mode GUI menus. Start loads the skin and button textures, makes
 * sure one persistent Music object exists and takes its Utility, and picks one of three promoted
 * games. OnGUI sets the skin and recomputes the layout sizes from the current screen each frame.
 * The button helpers draw a textured button and act on a click. Navigation buttons destroy this
 * menu component before adding the next one or loading a level.
 */
using System;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public abstract class Menu : MonoBehaviour
{
	public Utility util;
	public GameObject musicP;

    public GUISkin gS;
	public Texture2D googlePlayImage;
	public string playStoreLink;
	public Texture2D logo;
	public Texture2D gameIcon;
	public string gameLink;
    public Texture2D button;
	public float fontSize;
	public int relWidth;
	public int relHeight;
	public float buttonWidth;
	public float buttonHeight;
	public float buttonSpacing;

    // Inits
    public virtual void Start()
    {
        gS = Resources.Load("TP", typeof(GUISkin)) as GUISkin;
        googlePlayImage = Resources.Load("ButtonGPlay", typeof(Texture2D)) as Texture2D;
        logo = Resources.Load("Logo", typeof(Texture2D)) as Texture2D;
        button = Resources.Load("Button", typeof(Texture2D)) as Texture2D;

		playStoreLink = "https://play.google.com/store/apps/details?id=com.ZalneTor.BikeTricksHawaiiTrails";

		// The instantiated prefab is named with "(Clone)", so this finds a copy from an earlier
		// scene and keeps only one across loads.
		GameObject first = GameObject.Find("Music(Clone)");
		if (first == null)
		{
			musicP = Resources.Load("Music", typeof(GameObject)) as GameObject;
			first = Instantiate(musicP, Vector3.zero, Quaternion.identity);
			DontDestroyOnLoad(first);
		}

       	util = first.GetComponent<Utility>();

		// Integer Range excludes the upper bound, so i is 1, 2 or 3, and the icon resource is
		// named by the same number.
		int i = UnityEngine.Random.Range(1,4);
		switch(i) {
			case 1:
			gameLink = "market://details?id=com.ZalneTor.KeepRollingIslands";
			break;
			case 2:
			gameLink = "market://details?id=com.ZalneTor.RCCarParking2";
			break;
			case 3:
			gameLink = "market://details?id=com.ZalneTor.buggystunts";
			break;
		}
		gameIcon = Resources.Load(i + string.Empty, typeof(Texture2D)) as Texture2D;
		
		fontSize = 0.0225f;
    }

    public virtual void OnGUI()
    {
        GUI.skin = gS;
        GUI.skin.button.fontSize = (int)(fontSize * Screen.width);
        GUI.skin.label.fontSize = (int)(fontSize * Screen.width);

        // On a 1280x720 screen this gives relWidth 128, relHeight 72, buttons 256 by 92.16,
        // spacing 100.8 and a font size of 28.
        relWidth = (int)(Screen.width * 0.1f);
        relHeight = (int)(Screen.height * 0.1f);
        buttonWidth = relWidth * 2;
        buttonHeight = relWidth * 0.72f;
        buttonSpacing = relHeight * 1.4f;
    }
	
	public void DrawOutline(Rect r, string text) {
		int outline = 1;
		
		// Draws the text at one-pixel offsets left, right, up and down; x is restored before the
		// vertical pair.
		r.x -= outline;
		GUI.Label(r, text);
		r.x += (outline * 2);
		GUI.Label(r, text);
		
		r.x -= outline;
		r.y -= outline;
		GUI.Label(r, text);
		r.y += (outline * 2);
		GUI.Label(r, text);
	}

	public void DrawFreeGame(Rect r) {
		GUI.DrawTexture(r, gameIcon);
		if(GUI.Button(r, string.Empty)) {
			Application.OpenURL(gameLink);
		}
	}

	public void MoreGamesButton(Rect r) {
		GUI.DrawTexture(r, button);
		DrawOutline(r,"More Games");
		if(GUI.Button(r, "More Games")) {
			Utility.instance.LogEvent ("Button","MoreGamesClick", string.Empty);
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Bit+of+Game");
		}
	}

    public void PlayStoreButton(Rect r)
    {
        GUI.DrawTexture(r, googlePlayImage);
					if(GUI.Button(r, string.Empty)) {		
						Application.OpenURL(playStoreLink);
					}
    }

	public void MainMenuButton(Rect r) {
		GUI.DrawTexture(r, button);
		DrawOutline(r,"Main Menu");
		if(GUI.Button(r, "Main Menu")) {
			// The menu component is removed before the load, so its buttons stop drawing.
			Destroy(this);
			Utility.instance.LoadLevel("MainMenu");
        }
	}
    
	public void RetryButton(Rect r) {
		GUI.DrawTexture(r,button);
		DrawOutline(r,"Retry");
        if (GUI.Button(r, "Retry")) {
			Destroy(this);
			Loading_Manager.instance.Load_Level (Application.loadedLevel,1f,"Retry",true);
        }
    }
	
	public void PlayButton(Rect r) {
		GUI.DrawTexture(r, button);
		DrawOutline(r,"Play");
		if(GUI.Button(r, "Play")) {
			Destroy(this);
			gameObject.AddComponent<MenuLevelSelection>();
		}
	}
	
	public void QuitButton(Rect r) {
		GUI.DrawTexture(r, button);
		DrawOutline(r,"Quit");
		if(GUI.Button(r, "Quit")) {
			Application.Quit();
        }
	}

	public void BackButton(Rect r) {
		GUI.DrawTexture(r, button);
		DrawOutline(r,"Back");
		if(GUI.Button(r, "Back")) {
			Destroy(this);
			gameObject.AddComponent<MenuMain>();
        }
	}

	public void OutlinedText(Rect r, string text) {
		DrawOutline(r, text);
		// The outline is drawn in the skin's current label colour with white text on top, and the
		// colour is put back for other labels.
		Color c = GUI.skin.label.normal.textColor;
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(r, text);
		GUI.skin.label.normal.textColor = c;
	}
}
