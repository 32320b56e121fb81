/*
 * Shows the rating prompt only in scene index 6, and only until the player either closes it or
 * rates. Both actions store RatingDone = 1, so the prompt stays hidden afterwards.
 */
using UnityEngine;

public class RatingPopup : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(Application.loadedLevel != 6 || PlayerPrefs.GetInt("RatingDone", 0) != 0){
			UIIngame.I.pnlRating.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Close(){
		UIIngame.I.pnlRating.SetActive(false);
		PlayerPrefs.SetInt("RatingDone", 1);
	}
	
	public void Rate(){
		
		UIIngame.I.pnlRating.SetActive(false);
		// Opens the app's page through the Android store URI scheme.
		Application.OpenURL("market://details?id=com.example.minigolfdino");
		PlayerPrefs.SetInt("RatingDone", 1);
	}
}
