/*
 * Shows a paused controls screen. Start sets the time scale to 0, and the Start button sets it
 * back to 1 and destroys this component, which also ends its OnGUI drawing.
 */
using UnityEngine;

public class MenuControls : Menu
{
    public Texture2D credit;

    public Texture2D left;
    public Texture2D right;

    public override void Start()
    {
        base.Start();
        Time.timeScale = 0;
    }

    void Update()
    {

    }

    void OnGUI()
    {
        base.OnGUI();
        Rect grid = new Rect(relWidth * 4, relHeight * 1.1f, relWidth * 2, relHeight);

        GUI.DrawTexture(grid,button);
        DrawOutline(grid, "Controls: ");
        GUI.skin.label.normal.textColor = Color.white;
        GUI.Label(grid, "Controls:");
        GUI.skin.label.normal.textColor = Color.black;
        // The height is relWidth * 4 too, so both control images are square; the second sits four
        // relWidths to the right of the first.
        grid = new Rect(relWidth, relHeight * 3, relWidth * 4, (relWidth * 4));

        GUI.DrawTexture(grid, left);
        grid.x = relWidth * 5;
        GUI.DrawTexture(grid, right);

        grid = new Rect(relWidth * 4, relHeight * 8, buttonWidth, buttonHeight);

        GUI.DrawTexture(grid, button);
        DrawOutline(grid, "Start");
        if (GUI.Button(grid, "Start"))
        {
            Time.timeScale = 1;
            Destroy(this);
        }
    }


}
