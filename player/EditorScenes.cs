// The LevelEditorMenu and LevelEditor scenes and the editor's palette of course parts (LevelObjects),
// as their files would hold them: the course list with its row prefab, the course editor with its
// part and obstacle buttons, and the test play's camera joystick, shoot area, shots and panels.
using UnityEngine;
using UnityEngine.UI;

public static class EditorScenes
{
    /// <summary>The palette: straight, hole and narrow parts, each with the same two obstacles.</summary>
    static readonly string[] parts = { "PartStraight", "PartHole", "PartNarrow" };
    static readonly string[] obstacles = { "Bumper", "Windmill" };

    public static void RegisterPrefabs()
    {
        for (int i = 0; i < parts.Length; i++)
        {
            int kind = i;
            Resources.Register(parts[i], () => BuildPart(kind));
        }
    }

    /// <summary>A part 4 long whose floor top is at y 0; the hole part has its hole at the far end.</summary>
    static Object BuildPart(int kind)
    {
        Color[] colors = { Color.green, new Color(0.2f, 0.6f, 0.2f), Color.cyan };
        GameObject g = Build.Mesh(parts[kind], null, parts[kind], colors[kind]);
        Build.Box(g, new Vector3(kind == 2 ? 1.5f : 3, 1, 4), new Vector3(0, -0.5f, 0));
        g.AddComponent<ObjectInfo>().icon = Build.Asset<Sprite>("Icon" + parts[kind]);
        Part part = g.AddComponent<Part>();
        part.obstacles = new GameObject[obstacles.Length];
        for (int i = 0; i < obstacles.Length; i++)
        {
            GameObject o = part.obstacles[i] = Build.Mesh(obstacles[i], g.transform, obstacles[i], Color.red, i == 0 ? 0.8f : 0, 0.25f, 0);
            o.AddComponent<ObjectInfo>().icon = Build.Asset<Sprite>("Icon" + obstacles[i]);
            o.SetActive(false);
        }
        if (kind == 1)
        {
            GameObject hole = Build.Obj("Hole", g.transform, 0, 0, 1.5f);
            hole.AddComponent<TransparentHole>();
            SphereCollider s = hole.AddComponent<SphereCollider>();
            s.radius = 0.3f;
            s.isTrigger = true;
        }
        return g;
    }

    static GameObject Palette(string name)
    {
        LevelObjects lo = Build.Obj(name).AddComponent<LevelObjects>();
        lo.prefabs = new GameObject[parts.Length];
        for (int i = 0; i < parts.Length; i++) lo.prefabs[i] = (GameObject)Resources.Load(parts[i]);
        lo.gameObject.AddComponent<Serialization>();
        return lo.gameObject;
    }

    static GameObject Cam(string name, float y, float z)
    {
        GameObject cam = Build.Obj(name, null, 0, y, z);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.transform.LookAt(new Vector3(0, 0, 4));
        return cam;
    }

    static Transform Canvas(string name)
    {
        GameObject c = Build.Ui(name, null);
        c.AddComponent<Canvas>();
        c.AddComponent<CanvasScaler>();
        return c.transform;
    }

    /// <summary>The course list: one row a saved course (cloned from the row prefab), the selected
    /// one previewed with Play and Delete on its row; new course and back.</summary>
    public static void BuildMenu()
    {
        Palette("LevelObjects");
        Cam("Main Camera", 8, -6);
        Transform canvas = Canvas("Canvas");
        UILevelEditorMenu menu = canvas.gameObject.AddComponent<UILevelEditorMenu>();
        Build.Text("Title", canvas, "Level Editor");

        Transform list = Build.Ui("CourseList", canvas, 0, 0.2f, 0.3f, 0.9f).transform;
        Button row = Build.Button("CourseRow", list, null, null);
        UISelectLevel sel = row.gameObject.AddComponent<UISelectLevel>();
        row.Call(sel, "PreviewLevel");
        sel.txtLevelName = Build.Text("CourseName", row.transform);
        sel.btnPlay = Build.Button("Play", row.transform, menu, "PlaySelectedLevel").gameObject;
        sel.btnDelete = Build.Button("Delete", row.transform, menu, "DeleteSelectedLevel").gameObject;
        sel.btnPlay.SetActive(false);
        sel.btnDelete.SetActive(false);
        menu.selectLevelPrefab = row.gameObject;

        menu.createHint = Build.Ui("CreateHint", canvas, active: false);
        Build.Text("CreateHintText", menu.createHint.transform, "No courses yet: make a new one!");
        Build.Button("NewCourse", canvas, menu, "NewCourse");
        Build.Button("Back", canvas, menu, "LoadMainMenu");
    }

    /// <summary>The course editor: the course (PartEditor), part and obstacle buttons, save, back,
    /// and the test play (PlayEditModeSwitcher) with its camera joystick, shoot area, power and shots.</summary>
    public static void BuildEditor()
    {
        GameObject palette = Palette("LevelObjects");
        LevelObjects lo = palette.GetComponent<LevelObjects>();
        GameObject editCam = Cam("EditCamera", 10, -6);
        CourseBallStart start = Build.Obj("CourseBallStart", null, 0, 0.1f, -1.5f).AddComponent<CourseBallStart>();
        start.ball = (GameObject)Resources.Load("ball");
        start.camControl = (GameObject)Resources.Load("CamControl");
        // Before the buttons, so that its Start points the obstacle buttons at the course's part first.
        PartEditor editor = Build.Obj("PartEditor").AddComponent<PartEditor>();

        Transform canvas = Canvas("Canvas");
        PlayEditModeSwitcher sw = canvas.gameObject.AddComponent<PlayEditModeSwitcher>();
        sw.editCamera = editCam;
        sw.levelName = Build.Text("LevelName", canvas);

        // Editing: the palette's parts replace the selected part, its obstacles are set on it.
        Transform edit = (sw.pnlEdit = Build.Ui("pnlEdit", canvas)).transform;
        foreach (GameObject prefab in lo.prefabs)
        {
            Button b = Build.Button(prefab.name, edit, null, null);
            b.Call(b.gameObject.AddComponent<UISetPartButton>().Set("prefab", prefab), "SetSelectedPart");
        }
        Part first = lo.prefabs[0].GetComponent<Part>();
        editor.obstacleButtons = new UISetObstacleButton[first.obstacles.Length];
        for (int i = 0; i < first.obstacles.Length; i++)
        {
            Button b = Build.Button("Obstacle" + first.obstacles[i].name, edit, null, null);
            editor.obstacleButtons[i] = b.gameObject.AddComponent<UISetObstacleButton>();
            editor.obstacleButtons[i].prefab = first.obstacles[i];
            b.Call(editor.obstacleButtons[i], "SetObstacle");
        }
        Build.Button("Play", edit, sw, "Play", true);
        Build.Button("Save", edit, editor, "Save");
        Button back = Build.Button("Back", edit, null, null);
        back.Call(back.gameObject.AddComponent<UtilityUI>(), "LoadLevel", "LevelEditorMenu");

        // Test play: the power slider (0..Ball.hitPowerMax, told to the ball by the switcher) and the shots.
        Transform controls = (sw.pnlControls = Build.Ui("pnlControls", canvas, active: false)).transform;
        Slider power = sw.power = Build.Ui("Power", controls, 0.9f, 0.2f, 0.95f, 0.8f).AddComponent<Slider>();
        power.maxValue = Ball.hitPowerMax;
        power.value = 9;
        power.onValueChanged.AddPersistentListener(sw, "SetHitPower");
        GameObject ingame = Build.Ui("pnlIngame", controls);

        // Play_Camera turns the play camera by its joystick (left), Play_Shoot shoots on a tap (right).
        GameObject playCam = Build.Ui("Play_Camera", canvas, active: false);
        Joystick js = playCam.AddComponent<Joystick>();
        js.area = (RectTransform)Build.Ui("CamArea", playCam.transform, 0.02f, 0.05f, 0.25f, 0.3f).transform;
        js.inputRT = (RectTransform)Build.Ui("CamInput", playCam.transform, 0, 0, 0.3f, 0.6f).transform;
        js.stick = (RectTransform)Build.Ui("CamStick", js.area, 0.4f, 0.4f, 0.6f, 0.6f).transform;
        playCam.AddComponent<CamControl>().js = js;
        GameObject playShoot = Build.Ui("Play_Shoot", canvas, active: false);
        playShoot.AddComponent<JoystickCS>().area = (RectTransform)Build.Ui("ShootArea", playShoot.transform, 0.4f, 0, 0.85f, 1).transform;
        playShoot.AddComponent<Shoot>();

        // The game object: shots (counted from 999 in the editor), finish and back to editing.
        GameObject game = Build.Obj("Game");
        MenuHandler mh = game.AddComponent<MenuHandler>();
        game.AddComponent<ShotControl>().maxShots = 999;
        mh.ingame = ingame;
        mh.shots = Build.Text("Shots", ingame.transform, "Shots: 999");
        mh.cleared = Build.Ui("pnlCleared", canvas, active: false);
        mh.finished = Build.Text("Finished", mh.cleared.transform);
        Build.Button("Edit", mh.cleared.transform, sw, "Play", false).Call(mh.cleared, "SetActive", false);
    }
}
