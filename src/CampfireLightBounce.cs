/*
 * Flickers a light by sampling Perlin noise along time and mapping the sample between the
 * RangeDown and RangeUp intensities.
 */
using UnityEngine;

public class CampfireLightBounce : MonoBehaviour {

    public float Noise = 7.0f;
    public float RangeDown = 3.0f;
    public float RangeUp = 8.0f;

    private float random;
    private Light lt;

    // Use this for initialization
    void Start()
    {
        // A random row in the noise field, so several lights flicker out of step with each other.
        random = Random.Range(0.0f, 65535.0f);
        lt = GetComponent<Light>();
    }
	
    // Update is called once per frame
    void Update()
    {
        float noise = Mathf.PerlinNoise(random, Time.time * Noise);
        lt.intensity = Mathf.Lerp(RangeDown, RangeUp, noise);
    }
}
