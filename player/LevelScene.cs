// The Level1..Level50 scenes and the prefabs their scripts load or the scenes hold: the ball, the
// play camera (CamControl), PreviewCam, CanvasIngame and CrossPromo. Every level shares one layout:
// a straight fairway from the tee (z -1) to the hole (z 8), so a full-power shot holes the ball,
// with the track pieces and props beside it, mirrored and varied by the level number.
using UnityEngine;
using UnityEngine.UI;

public static class LevelScene
{
    public static void RegisterPrefabs()
    {
        Resources.Register("ball", BuildBall);
        Resources.Register("CamControl", BuildCamControl);
        Resources.Register("PreviewCam", BuildPreviewCam);
        Resources.Register("CanvasIngame", BuildCanvasIngame);
        Resources.Register("CrossPromo", BuildCrossPromo);
        Resources.Register("transparentMaterial",
            () => new Material(Shader.Find("Legacy Shaders/Transparent/Diffuse")) { name = "transparentMaterial", color = new Color(1, 1, 1, 0.3f) });
    }

    static readonly Color Grey = new Color(0.5f, 0.5f, 0.5f);

    /// <summary>The par of a level: 3 to 5 shots, 10 on every tenth level.</summary>
    public static int Par(int level) => level % 10 == 0 ? 10 : 3 + level % 3;

    /// <summary>The ball: 0.09 units of radius, rolling with drag until BallControl sees it stop;
    /// 3 units below the course it has fallen off.</summary>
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
        g.AddComponent<BallControl>().fallHeight = -3f;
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

    /// <summary>Flies the course nodes with its camera before play.</summary>
    static Object BuildPreviewCam()
    {
        GameObject g = Build.Obj("PreviewCam");
        PathWalker w = g.AddComponent<PathWalker>();
        w.speed = 6;
        w.cam = Build.Obj("PreviewCamera", g.transform);
        w.cam.tag = "MainCamera";
        w.cam.AddComponent<Camera>();
        return g;
    }

    static Object BuildCrossPromo()
    {
        CrossPromoOldGUI promo = Build.Obj("CrossPromo").AddComponent<CrossPromoOldGUI>();
        promo.background = Build.Asset<Texture2D>("PromoBackground");
        promo.gS = Build.Asset<GUISkin>("TP");
        return promo.gameObject;
    }

    /// <summary>The in-game UI: preview, playing, cleared, game-over and rating panels. UIIngame,
    /// UIPlaying and UIUpgrades sit on the root so they are found while panels are hidden.</summary>
    static Object BuildCanvasIngame()
    {
        GameObject root = Build.Ui("CanvasIngame", null);
        root.AddComponent<Canvas>();
        root.AddComponent<CanvasScaler>();
        Transform t = root.transform;
        UIIngame ui = root.AddComponent<UIIngame>();
        UIPlaying playing = root.AddComponent<UIPlaying>();
        UIUpgrades upgrades = root.AddComponent<UIUpgrades>();

        ui.pnlPreview = Build.Ui("pnlPreview", t);
        Build.Text("PreviewText", ui.pnlPreview.transform, "Course preview");
        Build.Button("Skip", ui.pnlPreview.transform, ui, "EndPreview");

        // Playing: shots, power slider and bar, shoot, and the power-ups with their video offers.
        Transform p = (ui.pnlPlaying = Build.Ui("pnlPlaying", t, active: false)).transform;
        playing.txtShotsLeft = Build.Text("ShotsLeft", p);
        Slider power = Build.Ui("Power", p, 0.02f, 0.2f, 0.07f, 0.8f).AddComponent<Slider>();
        power.maxValue = Ball.hitPowerMax;
        power.onValueChanged.AddPersistentListener(playing, "OnPowerChanged");
        playing.Set("powerSlider", power);
        playing.imgPower = Build.Ui("PowerBar", p, 0.08f, 0.2f, 0.1f, 0.8f).AddComponent<Image>();
        playing.bars = new Sprite[5];
        for (int i = 0; i < 5; i++) playing.bars[i] = Build.Asset<Sprite>("Bar" + i);
        Build.Button("Shoot", p, playing, "Shoot");
        Transform pu = (upgrades.panel = Build.Ui("pnlUpgrades", p)).transform;
        string[] names = { "Bounce", "ExtraShot", "Ghost" };
        for (int i = 0; i < 3; i++)
        {
            Button b = Build.Button(names[i], pu, null, null);
            UIUseUpgradeButton u = b.gameObject.AddComponent<UIUseUpgradeButton>();
            u.upgrade = (UIUpgrades.Upgrade)i;
            u.amountU = Build.Text(names[i] + "Count", b.transform);
            b.Call(u, "UseUpgrade");
            Build.Button(names[i] + "Video", pu, upgrades, "TryUnlockByVideoAd", u);
        }

        // Cleared: stars, credits, and where to go next.
        GameObject c = ui.pnlCleared = Build.Ui("pnlCleared", t, active: false);
        MenuCleared mc = c.AddComponent<MenuCleared>();
        mc.star = Build.Asset<Sprite>("Star");
        mc.starEmpty = Build.Asset<Sprite>("StarEmpty");
        mc.stars = new Image[3];
        for (int i = 0; i < 3; i++) mc.stars[i] = Build.Ui("Star" + (i + 1), c.transform).AddComponent<Image>();
        mc.reward = Build.Text("Reward", c.transform);
        mc.uiCompletionDefault = Build.Ui("pnlCompletionDefault", c.transform);
        Build.Text("ClearedText", mc.uiCompletionDefault.transform, "LEVEL CLEARED!");
        mc.uiGameCompletion = Build.Ui("pnlGameCompletion", c.transform, active: false);
        Build.Text("GameCompletionText", mc.uiGameCompletion.transform, "ALL LEVELS CLEARED!");
        mc.btnNext = Build.Button("Next", c.transform, mc, "NextLevel").gameObject;
        Build.Button("Restart", c.transform, mc, "RestartLevel");
        Build.Button("Leaderboard", c.transform, mc, "Leaderboard");
        UtilityButton("MainMenu", c.transform, "LoadMainMenu");
        UtilityButton("Store", c.transform, "LoadStore");
        ui.btnDoubleCredits = Build.Button("DoubleCredits", c.transform, playing, "DoubleCompletionCredits").gameObject;
        ui.removeAdsButton = new[] { Build.Button("RemoveAds", c.transform, null, null) };

        GameObject o = ui.pnlGameOver = Build.Ui("pnlGameOver", t, active: false);
        Build.Text("GameOverText", o.transform, "OUT OF SHOTS");
        ui.btnMoreShots = Build.Button("MoreShots", o.transform, playing, "TryGetMoreShots").gameObject;
        UtilityButton("Reload", o.transform, "LoadCurrentLevel");

        // Shown on level 6 until rated or closed (RatingPopup hides it elsewhere).
        GameObject r = ui.pnlRating = Build.Ui("pnlRating", t);
        RatingPopup rating = r.AddComponent<RatingPopup>();
        Build.Text("RatingText", r.transform, "Enjoying the game? Rate us!");
        Build.Button("Rate", r.transform, rating, "Rate");
        Build.Button("Close", r.transform, rating, "Close");
        return root;
    }

    static void UtilityButton(string name, Transform parent, string method)
    {
        Button b = Build.Button(name, parent, null, null);
        b.Call(b.gameObject.AddComponent<UtilityUI>(), method);
    }

    public static void Scene(int level)
    {
        int side = level % 2 == 0 ? 1 : -1;
        GameObject sun = Build.Obj("Directional Light", null, 0, 10, 0);
        sun.AddComponent<Light>();
        sun.AddComponent<QualityManager>();

        // The preview path: CourseStart first, the nodes linked nearest first.
        Build.Obj("CourseStart", null, 0, 2, -3).AddComponent<CourseStart>();
        for (int i = 1; i <= 3; i++) Build.Obj("Node" + i, null, 0, 2, -3 + 4 * i).AddComponent<Node>();
        Build.Obj("Node4", null, -2 * side, 3, 11).AddComponent<Node>();

        // The fairway, its top at y 0 from z -2 to 10, never faded; the tee and the hole.
        GameObject fairway = Build.Mesh("Fairway", null, "Fairway", Color.green, 0, -0.5f, 4);
        Build.Box(fairway, new Vector3(3, 1, 12), Vector3.zero);
        fairway.AddComponent<TransparentNever>();
        CourseBallStart tee = Build.Obj("CourseBallStart", null, 0, 0.1f, -1).AddComponent<CourseBallStart>();
        tee.ball = (GameObject)Resources.Load("ball");
        tee.camControl = (GameObject)Resources.Load("CamControl");
        GameObject hole = Build.Mesh("Hole", null, "Hole", Color.black, 0, 0.1f, 8);
        hole.AddComponent<TransparentHole>();
        SphereCollider hc = hole.AddComponent<SphereCollider>();
        hc.radius = 0.3f;
        hc.isTrigger = true;
        Build.Mesh("Flag", hole.transform, "Flag", Color.red, 0, 1, 0).AddComponent<TextureOffset>().scrollSpeed = 0.5f;

        // The game object: MenuHandler first (it adds GameManager and the in-game canvas), then the shots.
        GameObject game = Build.Obj("GameManager");
        game.AddComponent<MenuHandler>();
        game.AddComponent<ShotControl>().maxShots = Par(level);

        BuildTrack(level, side);
        BuildProps(level, side);
        BuildJoystick();

        // The level's canvas: its title fading out, and the tutorial shown on level 1.
        GameObject hud = Build.Ui("HUD", null);
        hud.AddComponent<Canvas>();
        GameObject title = Build.Ui("LevelTitle", hud.transform, 0.3f, 0.8f, 0.7f, 0.95f);
        title.AddComponent<CanvasGroup>();
        title.AddComponent<FadeOut>().speed = 0.5f;
        Build.Text("LevelTitleText", title.transform, "Level " + level + "  Par " + Par(level));
        TutorialManager tm = hud.AddComponent<TutorialManager>();
        tm.tutorial1 = Build.Ui("Tutorial1", hud.transform, active: false);
        Build.Text("TutorialText", tm.tutorial1.transform, "Turn the camera on the right, set the power and shoot!");
        Build.Button("CloseTutorial", tm.tutorial1.transform, tm.tutorial1, "SetActive", false);
    }

    /// <summary>The track pieces: a falling platform beside the tee (its trigger drops it; a fallen
    /// ball puts it back), moving blocks off the fairway, and on even levels a speed-up pad on it.</summary>
    static void BuildTrack(int level, int side)
    {
        GameObject piece = Build.Mesh("FallingPlatform", null, "TrackFalling", Color.yellow, 3 * side, -0.5f, -1);
        Build.Box(piece, new Vector3(3, 1, 2), Vector3.zero);
        GameObject trigger = Build.Obj("FallTrigger", piece.transform, 0, 0.75f, 0);
        Build.Box(trigger, new Vector3(3, 0.5f, 2), Vector3.zero, true);
        trigger.AddComponent<FallingTrack>().parentGO = piece;

        GameObject mover = Build.Mesh("MovingBlock", null, "TrackLeftRight", Color.blue, -5 * side, 0.5f, 4);
        Build.Box(mover, Vector3.one, Vector3.zero);
        LeftRightTrack lr = mover.AddComponent<LeftRightTrack>();
        lr.moveDir = (LeftRightTrack.MoveDir)(level % 3);
        lr.speed = 2;
        GameObject bob = Build.Mesh("BobbingBlock", null, "TrackUpDown", Color.blue, 3 * side, 0.5f, 3);
        Build.Box(bob, Vector3.one, Vector3.zero);
        bob.AddComponent<UpDownTrack>().speed = 1.5f;

        if (level % 2 == 0)
        {
            GameObject pad = Build.Mesh("SpeedUp", null, "TrackSpeedUp", Color.cyan, 0, 0.1f, 3);
            Build.Box(pad, new Vector3(3, 0.2f, 1), Vector3.zero, true);
            pad.AddComponent<SpeedUpTrack>().Set("speedUpForce", 100f);
        }
    }

    /// <summary>Props: spinning windmill and propeller, campfire, water, and the see-through ones:
    /// an arch and a sign between the play camera and the tee, a rock over the fairway, a dino beside it.</summary>
    static void BuildProps(int level, int side)
    {
        RotationHelper wheel = Build.Mesh("Windmill", null, "Windmill", Color.white, -3 * side, 1.5f, 8).AddComponent<RotationHelper>();
        wheel.duration = 2;
        wheel.rotation = 360;
        Build.Mesh("Propeller", null, "Propeller", Grey, 3 * side, 1, 9).AddComponent<SpinningProp>().rotateTarget = new Vector3(0, 90 + 30 * (level % 4), 0);
        GameObject fire = Build.Obj("Campfire", null, 3 * side, 0.5f, 6);
        fire.AddComponent<Light>().color = new Color(1, 0.6f, 0.2f);
        fire.AddComponent<CampfireLightBounce>();
        fire.AddComponent<QualityManager>();

        GameObject water = Build.Mesh("Water", null, "Water", Color.blue, -3 * side, -1, 0);
        Renderer wr = water.GetComponent<Renderer>();
        wr.sharedMaterials = new[] { wr.sharedMaterial, new Material(wr.sharedMaterial), new Material(wr.sharedMaterial) };
        Water_waves waves = water.AddComponent<Water_waves>();
        waves.colorStart = new Color(0, 0.3f, 0.8f);
        waves.colorEnd = new Color(0, 0.6f, 1);

        GameObject arch = Build.Mesh("Arch", null, "Arch", Grey, 0, 1.3f, -3);
        Build.Box(arch, new Vector3(1.2f, 0.6f, 0.2f), Vector3.zero);
        arch.AddComponent<TransparentObject>();
        GameObject sign = Build.Mesh("Sign", null, "Sign", Color.white, 0, 1.6f, -4);
        Build.Box(sign, new Vector3(1, 0.6f, 0.2f), Vector3.zero);
        // The rock overhangs the fairway: the play camera looks through it while the ball is past it.
        GameObject rock = Build.Mesh("Rock", null, "Rock", Grey, 0, 1.6f, 3);
        Build.Box(rock, new Vector3(3, 0.4f, 0.6f), Vector3.zero);
        rock.AddComponent<MeshTransparentScript>();
        GameObject dino = Build.Obj("Dino", null, -2.5f * side, 0.5f, 5);
        dino.AddComponent<SkinnedMeshRenderer>().sharedMaterial = new Material(Shader.Find("Legacy Shaders/Diffuse")) { name = "Dino" };
        dino.AddComponent<TransparentScript>();
    }

    /// <summary>The camera joystick: a touch on the right half of the screen turns the play camera,
    /// harder the farther from the centre of its area.</summary>
    static void BuildJoystick()
    {
        GameObject g = Build.Ui("CameraJoystick", null);
        Joystick js = g.AddComponent<Joystick>();
        js.inputRT = (RectTransform)Build.Ui("CamInput", g.transform, 0.5f, 0, 1, 1).transform;
        js.area = (RectTransform)Build.Ui("CamArea", g.transform, 0.6f, 0.1f, 0.9f, 0.4f).transform;
        js.stick = (RectTransform)Build.Ui("CamStick", js.area, 0.4f, 0.4f, 0.6f, 0.6f).transform;
        g.AddComponent<CamControl>().js = js;
    }
}
