/*
 * Fetches an XML list of promoted games, picks one at random, downloads its thumbnail and draws a
 * clickable immediate-mode GUI panel that opens the game's link. Start runs the download, PickGame
 * selects an entry and starts setThumb, and OnGUI draws only once the thumbnail has loaded. The
 * panel stays hidden while any loading screen, ad, settings panel, daily bonus, quit dialog or
 * consent dialog is showing.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Collections.Generic;

public class CrossPromoOldGUI : MonoBehaviour {
	
	public static CrossPromoOldGUI instance;
	
	public bool hide;
	
	private int id;
	private string promoText;
	
	private string thumbURL;
	
	private string link;
	
	public class PromoModel{
		public int id;
		public string promoText;
		public string thumb;
		public string link;
	}
	
	public Texture2D background;
	
	public GUISkin gS;
	
	private bool loaded = false;
	
	private Texture2D image;
	
	private string text;
	
	private Utility util;
	
	string crossPromoXMLUrlIOS = "http://promo.example/pro/games.xml";
	string crossPromoXMLUrlWeb = "http://promo.example/pro/games.xml";
	string crossPromoXMLUrlAndroid = "http://promo.example/pro/games.xml";
	
	/// <summary>
	/// The original parent, kept after detaching so that drawing can still follow its active state.
	/// </summary>
	private GameObject op;
	
	void Awake () {
		instance = this;
		if(transform.parent != null){
			op = transform.parent.gameObject;
			// Detaching keeps this object alive and active even if its parent is later disabled.
			transform.SetParent(null);
		}
	}
	
	public Vector2 pos = new Vector2(0.02f, 0.4f);
	public Vector2 size = new Vector2(0.25f, 0.3f);
	
	IEnumerator Start () {
		hide = true;
		
		hide = false;

		// The request URL is chosen by runtime platform: Android, iPhone, or any other.
		WWW www;
		if(Application.platform == RuntimePlatform.Android){
			www = new WWW(crossPromoXMLUrlAndroid);
		} else if(Application.platform == RuntimePlatform.IPhonePlayer){
			www = new WWW(crossPromoXMLUrlIOS);
		} else {
			www = new WWW(crossPromoXMLUrlWeb);
		}
		
		yield return www;
		if (www.error == null)
		{

			XmlDocument xmlDoc = new XmlDocument(); // xmlDoc is the new xml document.
			// A null resolver stops the parser from fetching external resources referenced by the
			// document.
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(www.text); // load the file.
			PickGame(xmlDoc.SelectNodes("games/game")); // get all games with the name "games/game"
		}
		else
		{
			Debug.Log("ERROR: " + www.error);
		}    
		yield return null;
	}
#region Old
	void ProcessGames(XmlNodeList nodes){
		// The floor of a value in [1, 3.99] gives 1, 2 or 3, which is compared against each game's
		// numeric id attribute.
		double random = System.Math.Floor(Random.Range(1f, 3.99f));
		foreach (XmlNode node in nodes) {   
			Debug.Log(("Game: " + node.Attributes.GetNamedItem("id").Value));
			Debug.Log(("Link: " + node.SelectSingleNode("Link").InnerText));
			if(random == System.Convert.ToInt16(node.Attributes.GetNamedItem("id").Value)){
				promoText = node.SelectSingleNode("promoText").InnerText;
				thumbURL = node.SelectSingleNode("thumbURL").InnerText;
				link = node.SelectSingleNode("Link").InnerText;
				text = promoText;
				StartCoroutine("setThumb");
			}
		}
	}
#endregion

	void PickGame(XmlNodeList nodes)
	{
		List<PromoModel> gameList = new List<PromoModel>();

		foreach (XmlNode node in nodes) 
		{
			string xLink = node.SelectSingleNode("Link").InnerText;
			// Entries whose link contains this fixed id are skipped, so only other games remain as
			// candidates.
			if(!xLink.Contains("com.example.minigolfdino"))
			{
				PromoModel model = new PromoModel();
				// An id attribute that isn't a valid 16-bit integer throws here and aborts the
				// pick.
				model.id = System.Convert.ToInt16(node.Attributes.GetNamedItem("id").Value);
				model.link = node.SelectSingleNode("Link").InnerText;
				model.promoText = node.SelectSingleNode("promoText").InnerText;
				model.thumb = node.SelectSingleNode("thumbURL").InnerText;

				gameList.Add(model);
			}

		}

		if(gameList.Count > 0) 
		{
			// Integer Range excludes the upper bound, so with three candidates the index is 0, 1
			// or 2.
			int random = Random.Range(0, gameList.Count);
			foreach (PromoModel model in gameList) 
			{
				// This is a reference comparison, so the loop stops at exactly the chosen element.
				if(model == gameList[random])
				{
					promoText = model.promoText;
					thumbURL = model.thumb;
					link = model.link;
					text = promoText;
					StartCoroutine("setThumb");
					break;
				}
			}
		}
	}

	
	IEnumerator setThumb(){
		WWW www = new WWW(thumbURL);
		yield return www;

		if (www.error == null)
		{
			image = www.texture;
			// loaded is set only on success, so a failed thumbnail download leaves the panel
			// undrawn.
			loaded = true;
		}
		www.Dispose();
	}
	
	void OnGUI(){
		if((Loading_Manager.instance != null && Loading_Manager.instance.inProcess) ||
		   (UnityAdsControl.Instance != null && UnityAdsControl.Instance.InProcess) ||
		   (UISettings.I != null && UISettings.I.pnl.activeSelf) ||
			(DailyBonusManager.Instance != null && DailyBonusManager.Instance.isShowing() ||
		   (QuitDialog.Instance != null && QuitDialog.Instance.isShown() || GDPRControl.Instance != null && GDPRControl.Instance.gameObject.activeSelf)))
		{
			return;
		}
		if(Utility.instance != null && !Utility.instance.loading){
			if(loaded && !hide){
				// Follows the old parent's visibility; with no parent, the panel always draws.
				if(op == null || op.activeSelf){
					GUI.skin = gS;
					GUI.skin.label.fontSize = (int)(0.015f*Screen.width);
					// Width and height both scale with Screen.width, which keeps the panel's shape
					// fixed. On a 1000x600 screen it sits at (20, 240) and measures 250x300.
					Rect r = new Rect(Screen.width*pos.x,Screen.height*pos.y,Screen.width*size.x,Screen.width*size.y);
					// The blank button spans the whole panel so that a click anywhere opens the
					// link. The background drawn afterwards covers it visually.
					if (GUI.Button(r,string.Empty)){//bkg
						Utility.instance.LogEvent ("Button", "XML Click", string.Empty);
						Application.OpenURL(link);
					}
					GUI.DrawTexture(r,background);//bkg
					// Continuing at 1000 wide: the text strip sits at (45, 260) at 200x50, and the
					// square thumbnail below it at (45, 310) at 200x200.
					r.x += 0.025f*Screen.width;
					r.y += Screen.width*0.02f;
					r.height = Screen.width*0.05f;
					r.width = Screen.width*0.2f;
					OutlinedText(r,text);
					r.y += Screen.width*0.05f;
					r.height = r.width;
					
					GUI.DrawTexture(r,image);
				}
			}
		}
		
	}
	
	public void OutlinedText (Rect r, string text){
		DrawOutline(r,text);
		
		// The outline copies use the skin's current label colour; the centre copy is drawn in
		// white and the colour is then restored.
		Color iconColor = GUI.skin.label.normal.textColor;
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(r,text);
		GUI.skin.label.normal.textColor = iconColor;
	}
	
	public void DrawOutline(Rect r, string text) {
		// Four copies offset one pixel left, right, up and down form the outline around the centre
		// text.
		int a = 1;
		r.x -= a;
		GUI.Label(r,text);
		r.x += a * 2;
		GUI.Label(r,text);
		r.x -= a;
		r.y -= a;
		GUI.Label(r,text);
		r.y += a * 2;
		GUI.Label(r,text);
	}
}
