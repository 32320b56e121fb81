/*
 * Switches a skinned mesh between legacy diffuse and legacy transparent diffuse shaders each
 * frame, depending on whether any collider lies between the camera and this object's pivot.
 */
using UnityEngine;

public class TransparentScript : MonoBehaviour 
{
    Shader transparentShader;
    SkinnedMeshRenderer mRenderer;
    Shader originalShader;

    // Use this for initialization
    void Start ()
    {
        originalShader = Shader.Find("Legacy Shaders/Diffuse");
        transparentShader = Shader.Find("Legacy Shaders/Transparent/Diffuse");
        mRenderer = GetComponent<SkinnedMeshRenderer>();
	}

    public void SetToTransparent()
    {
        if (mRenderer.material.shader != transparentShader)
            mRenderer.material.shader = transparentShader;
    }
    public void SetToOriginal()
    {
        mRenderer.material.shader = originalShader;
    }

    void LateUpdate ()
    {
        if (CameraManager.Instance != null)
        {
            var cameraPosition = CameraManager.Instance.transform.position;

            // Any collider on the line counts as a hit; a clear line makes the mesh transparent,
            // and a blocked line restores the original shader.
            if (Physics.Linecast(cameraPosition, transform.position))
            {
                SetToOriginal();
            }
            else
            {
                SetToTransparent();
            }
        }
    }
}
