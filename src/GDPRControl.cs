/*
 * Shows a consent panel until the player accepts, and stores acceptance in PlayerPrefs as 1 under
 * GDPR_KEY. Start hides the panel when that flag is already 1. Otherwise it shows the loading
 * indicator for one second and then sets the text scrollbar to 1. Accepting stores the flag, calls
 * RequestInterstitial on Ad.I and hides the panel. Declining quits the application. A separate
 * coroutine can download an XML document and show its gdpr/content text.
 */
using GoogleMobileAds.Api;
using System.Collections;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

public class GDPRControl : MonoBehaviour
{
    public static GDPRControl Instance;
    public GameObject uiGDPR;
    public GameObject uiLoading;
    [SerializeField]
    private Text contentText;
    [SerializeField]
    private Scrollbar verticalScrollBar;
    [SerializeField]
    private string privacyHostURL = "http://consent.example/consent/consent.xml";

    public static string GDPR_KEY = "_dgpr_key";

    void Awake()
    {
        // Only the first instance to run Awake is stored, and later instances leave Instance
        // unchanged.
        if (Instance == null)
        {
            Instance = this;
        }
    }

    void Start()
    {
        if (PlayerPrefs.GetInt(GDPR_KEY, 0) == 1)
        {
            uiGDPR.SetActive(false);

        }
        else
        {
            StartCoroutine(delayedScroll());
        }
    }

    IEnumerator delayedScroll()
    {
        uiLoading.SetActive(true);
        yield return new WaitForSeconds(1);
        verticalScrollBar.value = 1;
        uiLoading.SetActive(false);
    }

    IEnumerator fetchPrivacyPolicy()
    {
        uiLoading.SetActive(true);
        var www = new WWW(privacyHostURL);
        yield return www;

        if (www.error == null)
        {
            var xmlDoc = new XmlDocument();
            // A null resolver stops the parser from fetching external DTDs or entities that the
            // downloaded XML refers to.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(www.text);
            XmlNode contentNode = xmlDoc.SelectSingleNode("gdpr/content");
            // A missing node or empty text shows an error message, but a network error only logs
            // and leaves the current text in place.
            if (contentNode != null && !string.IsNullOrEmpty(contentNode.InnerText))
            {
                contentText.text = contentNode.InnerText;
                yield return new WaitForSeconds(.5f);
                verticalScrollBar.value = 1;
            }
            else
            {
                contentText.text = "Error: Unable to load privacy policy.";
            }
        }
        else
        {
            Debug.Log("ERROR: " + www.error);
        }
        uiLoading.SetActive(false);
        yield return null;
    }

    void processPulledData()
    {
    }

    public void OnSaveButtonPressed()
    {
        PlayerPrefs.SetInt(GDPR_KEY, 1);

        Ad.I.RequestInterstitial();

        // disable gdpr ui.
        uiGDPR.SetActive(false);


    }

    public void OnDeclineButtonPressed()
    {
        Application.Quit();
    }

    public void openLink(int index)
    {
        string url = string.Empty;
        switch (index)
        {
            case 0:
            // Default shares case 0, so any index other than 1, 2 or 3 opens the first page.
            default:
                url = "https://www.google.com/policies/privacy/";
                break;
            case 1:
                url = "https://support.google.com/admob/answer/6128543?hl=en";
                break;
            case 2:
                url = "https://firebase.google.com/policies/analytics";
                break;
            case 3:
                url = "https://unity3d.com/legal/privacy-policy";
                break;
        }
        Application.OpenURL(url);
    }
}
