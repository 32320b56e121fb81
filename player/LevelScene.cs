// The Level1..Level50 scenes and the prefabs their scripts load or the scenes hold: the ball, the
// play camera (CamControl), PreviewCam, CanvasIngame and CrossPromo.
using UnityEngine;
using UnityEngine.UI;

public static class LevelScene
{
    public static void RegisterPrefabs()
    {
        Resources.Register("ball", BuildBall);
        Resources.Register("CamControl", BuildCamControl);
        Resources.Register("transparentMaterial",
            () => new Material(Shader.Find("Legacy Shaders/Transparent/Diffuse")) { name = "transparentMaterial", color = new Color(1, 1, 1, 0.3f) });
    }

    /// <summary>The ball: 0.09 units of radius, rolling with drag until BallControl sees it stop.</summary>
    static Object BuildBall()
    {
        GameObject g = Build.Mesh("ball", null, "BallClassic", Color.white);
        g.tag = "ball";
        g.transform.localScale = Vector3.one * 0.18f;
        g.AddComponent<SphereCollider>().radius = 0.5f;
        g.AddComponent<Rigidbody>().drag = 1.2f;
        g.AddComponent<Ball>();
        BallPowerups p = g.AddComponent<BallPowerups>();
        p.normal = new PhysicMaterial("BallNormal") { bounciness = 0.4f };
        p.bounce = new PhysicMaterial("BallBounce") { bounciness = 1f };
        p.defaultLayer = 0;
        p.ghostLayer = 8;
        g.AddComponent<BallControl>();
        g.AddComponent<BallSkinChanger>();
        return g;
    }

    /// <summary>The play camera: follows the ball, turned by the camera joystick.</summary>
    static Object BuildCamControl()
    {
        GameObject g = Build.Obj("CamControl");
        g.tag = "MainCamera";
        g.AddComponent<Camera>();
        g.AddComponent<CameraManager>();
        g.AddComponent<CamOrbit>();
        g.AddComponent<TransparentObstacle>();
        return g;
    }

    public static void Scene(int level) { }
}
