using UnityEngine;

public class MeshTransparentScript : MonoBehaviour
{
    Shader transparentShader;
    MeshRenderer mRenderer;
    Shader originalShader;
    GameObject ball;
    Vector3 ballOffset = new Vector3(0f, 0.75f, 0f);

    // Use this for initialization
    void Start()
    {
        // Shader.Find returns null for shaders not included in the build.
        originalShader = Shader.Find("Legacy Shaders/Diffuse");
        transparentShader = Shader.Find("Legacy Shaders/Transparent/Diffuse");
        mRenderer = GetComponent<MeshRenderer>();
    }

    public void SetToTransparent()
    {
        // Reading material gives this renderer its own material copy, so meshes sharing the asset
        // are untouched.
        if (mRenderer.material.shader != transparentShader)
            mRenderer.material.shader = transparentShader;
    }
    public void SetToOriginal()
    {
        mRenderer.material.shader = originalShader;
    }

    void LateUpdate()
    {
        if (CameraManager.Instance != null)
        {
            var cameraPosition = CameraManager.Instance.transform.position;
            // The frame the ball is first found only caches it. Testing starts on the next frame.
            if (ball == null && Ball.I != null)
            {
                ball = Ball.I.gameObject;
            }
            else if (ball != null)
            {
                // From the camera, aimed 0.75 above the ball's centre, but the ray length is the
                // plain distance to the ball.
                var offsetvec = ball.transform.position + ballOffset - cameraPosition;
                RaycastHit[] hits = Physics.RaycastAll(cameraPosition, offsetvec, Vector3.Distance(cameraPosition, ball.transform.position));
                // See-through while this mesh is among the hits, in any order; opaque otherwise.
                bool blocking = false;
                for (var i = 0; i < hits.Length; i++)
                {
                    if (hits[i].transform.gameObject.Equals(gameObject))
                    {
                        blocking = true;
                    }
                }
                if (blocking)
                    SetToTransparent();
                else
                    SetToOriginal();
            }
        }
    }
}
