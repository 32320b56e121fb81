/*
 * Sets the bounciness of an assigned physic material to one of three presets or back to 0.4, and
 * looks up the spawned ball by its clone name each physics step until it is found.
 */
using UnityEngine;

public class DevBallConfig : MonoBehaviour 
{
    GameObject gameBall;

    public PhysicMaterial ballMaterial;

    // Use this for initialization
    void Start ()
    {
	
	}

    void FixedUpdate()
    {
        if(gameBall == null)
        {
            gameBall = GameObject.Find("ball(Clone)");
        }
    }

    public void userPreset1()
    {
        if (ballMaterial)
            ballMaterial.bounciness = 0.6f;
    }

    public void userPreset2()
    {
        if (ballMaterial)
            ballMaterial.bounciness = 0.8f;
    }

    public void userPreset3()
    {
        if (ballMaterial)
            ballMaterial.bounciness = 1f;
    }

    public void resetBallPhysicsProperty()
    {
        if (ballMaterial)
            ballMaterial.bounciness = 0.4f;
    }
}
