/*
 * Turns touches on two screen squares into a steering value: -1 for left, 1 for right and 0
 * otherwise, reset each frame and kept at 0 while paused.
 */
using UnityEngine;

public class LeftRight : MonoBehaviour {
    public float x;
    public float y;
    public float width;
    public Texture2D left;
    public Texture2D right;
    float xC, yC;
    public float widthC;
    public float input;
    Rect rLeft, rRight;

    void Start() {
        widthC = Screen.width * width;
        xC = Screen.width * x;
        yC = Screen.height - widthC * 2;

        // Both squares sit widthC above the bottom edge in touch coordinates. A width of 0.1 on a
        // 1000-pixel screen gives 100-pixel squares, with the right one 200 pixels past the left.
        rLeft = new Rect(xC, Screen.height - (yC + widthC), widthC, widthC);
        rRight = new Rect(xC + widthC * 2, Screen.height - (yC + widthC), widthC, widthC);
    }

    void Update() {
        input = 0;
        if (Time.timeScale != 0) {
            // With several touches, the last one inside a square decides.
            foreach (Touch touch in Input.touches) {
                if (Contains(touch.position, rLeft)) {
                    input = -1;
                }
                else if (Contains(touch.position, rRight)) {
                    input = 1;
                }
            }
        }
    }

    bool Contains(Vector2 v, Rect r) {
        return (v.x > r.x && v.x < r.x + r.width && v.y > r.y && v.y < r.y + r.height);
    }

    void OnGUI() {
        if (Time.timeScale != 0) {

            if (DGameManager.instance != null && !DGameManager.instance.playing) return;
        }
    }
}
