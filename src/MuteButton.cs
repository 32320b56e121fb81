/*
 * Draws a mute toggle in the top-right corner with immediate-mode GUI, and maps Escape to quitting
 * from scene 0 or to returning to scene 0 from any other scene. Both stay idle while loading or an
 * ad is in progress, and the toggle is also hidden while a GDPR panel is active.
 */
using UnityEngine;


public class MuteButton : Menu{

	public bool amazonAppStore;
	bool sound;

	public Texture2D buttonMute;
	public Texture2D buttonUnmute;
	private Texture2D tex;

	public override void Start ()
	{
		base.Start ();
		buttonMute = Resources.Load ("Sound", typeof(Texture2D)) as Texture2D;
		buttonUnmute = Resources.Load ("NoSound", typeof(Texture2D)) as Texture2D;
		tex = buttonMute;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void Update(){
		if (Loading_Manager.instance.inProcess || UnityAdsControl.Instance.InProcess)
			return;
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(Application.loadedLevel == 0){
				Application.Quit();
			}else{
				Application.LoadLevel(0);
			}
		}
	}

	public override void OnGUI ()
	{
		if (Loading_Manager.instance.inProcess || UnityAdsControl.Instance.InProcess || GDPRControl.Instance != null && GDPRControl.Instance.gameObject.activeSelf)
			return;
		base.OnGUI ();
		if(!util.loading){
			GUI.DrawTexture(new Rect(Screen.width - relWidth*0.75f - 10.0f , 10f, relWidth * 0.75f, relWidth * 0.75f), tex);
			GUI.color = new Color(1f,1f,1f,0f);
			// Drawn fully transparent over the same rect, so only the icon shows while the button
			// still takes clicks.
			if(GUI.Button(new Rect(Screen.width - relWidth*0.75f - 10.0f , 10f, relWidth * 0.75f, relWidth * 0.75f), string.Empty)){
				// A true sound means muted, with volume 0 and the NoSound icon; false restores
				// volume 0.4 and the Sound icon.
				sound = !sound;
				if(sound){
					GetComponent<AudioSource>().volume = 0.0f;
					tex = buttonUnmute;
				}else{
					GetComponent<AudioSource>().volume = 0.4f;
					tex = buttonMute;
				}
			}
			GUI.color = new Color(1f,1f,1f,1f);
			GUI.skin = gS;
			float x = 0.0f;
			float y = 0.0f;
			Rect pos = new Rect(x,y,buttonWidth,buttonHeight);
		}
	}
}
