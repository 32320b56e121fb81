/*
 * Exposes this object's Camera through a static instance; getCamera returns null until Start has
 * fetched the component.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour
{

    public static CameraManager Instance;
    private Camera mCamera;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    // Use this for initialization
    void Start()
    {
        mCamera = GetComponent<Camera>();
    }

    public Camera getCamera()
    {
        return mCamera;
    }
}
