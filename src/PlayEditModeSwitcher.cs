using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Switches the course editor between editing and a test play: the ball at the course start with
/// the play camera and shoot controls, and back.
/// </summary>
public class PlayEditModeSwitcher : MonoBehaviour
{
	private static PlayEditModeSwitcher _I;

	public static PlayEditModeSwitcher I { get {

		if(_I == null){
			_I = FindObjectOfType<PlayEditModeSwitcher>();
		}

		return _I;
	} }

	public GameObject pnlControls;
	public GameObject pnlEdit;
	public GameObject editCamera;
	public Text levelName;
	/// <summary>
	/// The power slider of the test play; its value is the ball's hit power.
	/// </summary>
	public Slider power;

	GameObject ball;
	GameObject cam;

	void Start()
	{
		Play(false);
	}

	public void Play(bool play)
	{
		pnlEdit.SetActive(!play);
		editCamera.SetActive(!play);
		pnlControls.SetActive(play);
		// Found through a parent, since GameObject.Find sees active objects only.
		transform.Find("Play_Camera").gameObject.SetActive(play);
		transform.Find("Play_Shoot").gameObject.SetActive(play);

		if (ball != null)
		{
			Destroy(ball);
			Destroy(cam);
		}

		if (play)
		{
			Transform start = CourseBallStart.I.transform;
			ball = Instantiate(CourseBallStart.I.ball, start.position, start.rotation);
			cam = Instantiate(CourseBallStart.I.camControl, start.position, start.rotation);
			SetHitPower(power.value);
			transform.Find("Play_Shoot").GetComponent<Shoot>().Setup();
			FindObjectOfType<ShotControl>().ResetShots();
		}
	}

	public void SetHitPower(float p)
	{
		if (ball != null)
		{
			ball.SendMessage("SetHitPower", p);
		}
	}
}
