using UnityEngine;

/// <summary>
/// The quit confirmation dialog; other IMGUI screens hide while it shows.
/// </summary>
public class QuitDialog : MonoBehaviour
{
	public static QuitDialog Instance;

	public GameObject dialog;

	void Awake()
	{
		Instance = this;
	}

	public bool isShown()
	{
		return dialog != null && dialog.activeSelf;
	}
}
