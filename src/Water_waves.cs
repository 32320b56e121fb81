/*
 * Ping-pongs three materials between two colours, each offset by a third of the duration, so the
 * colour shift ripples across them.
 */
using UnityEngine;

public class Water_waves : MonoBehaviour
{
    public Color colorStart = Color.red;
    public Color colorEnd = Color.green;
    public float duration = 2.0f;
    private Renderer rend;
    private float delay;

    void Start()
    {
        rend = GetComponent<Renderer>();
        // With a duration of 2, the three phases start at 0, 0.67 and 1.33 s.
        delay = duration / 3f;
    }

    void Update()
    {
        float t = Mathf.PingPong(Time.time, duration) / duration;
        rend.materials[1].color = Color.Lerp(colorStart, colorEnd, t);

        float t2 = Mathf.PingPong(Time.time + delay, duration) / duration;
        rend.materials[0].color = Color.Lerp(colorStart, colorEnd, t2);

        float t3 = Mathf.PingPong(Time.time + delay + delay, duration) / duration;
        rend.materials[2].color = Color.Lerp(colorStart, colorEnd, t3);
    }
}
