using UnityEngine;

public class GameModeManager : MonoBehaviour
{
    public Transform gameModeCameraTarget;
    public GameObject goInitialDetail;

    void Start()
    {

    }

    public void SetGameModeTarget()
    {
        // The main camera must carry a SmoothFollow.
        Camera.main.gameObject.GetComponent<SmoothFollow>().SetTarget(SmoothFollow.CameraState.Positioning, 20, 3f);

        // Cancelling first means repeated calls show the detail once, 0.9 s after the last call.
        CancelInvoke("showFirstMenuDetail");
        Invoke("showFirstMenuDetail", 0.9f);
    }

    public void SetGameModeTargetMain()
    {
        Camera.main.gameObject.GetComponent<SmoothFollow>().SetTarget(SmoothFollow.CameraState.Locked, 20, 3f);
    }

    /// <summary>
    /// Saves the mode chosen on the detail panel; level selection, level play and records read it.
    /// </summary>
    public void SetGameMode(int mode)
    {
        PlayerPrefs.SetInt("GAME_MODE", mode);
    }

    private void showFirstMenuDetail()
    {

        goInitialDetail.SetActive(true);
    }
}
