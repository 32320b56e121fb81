/*
 * Fades the object's CanvasGroup to transparent at speed alpha per second, starting once one
 * second has passed since Start.
 */
using UnityEngine;

public class FadeOut : MonoBehaviour {
    public float speed;
    CanvasGroup img;
    float timer;

    void Start() {
        img = GetComponent<CanvasGroup>();
        timer = 0;
    }

    void Update() {
        timer += Time.deltaTime;

        if (timer > 1) {
            img.alpha = Mathf.MoveTowards(img.alpha, 0, Time.deltaTime * speed);
        }
    }
}
