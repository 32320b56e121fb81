/*
 * Builds small scenes from bare GameObjects inside an empty registered scene. Each test adds one
 * game script or a few, steps frames through Player and checks the effect on transforms,
 * materials, lights, PlayerPrefs, time scale and GUI output. The static constructor registers that
 * scene once and records its index. The instance constructor reloads the scene, and xUnit makes a
 * new instance for each test, so each test starts from it again. Wait turns seconds into frames at
 * 60 per second, and Obj, Roller and the Near checks are the shared builders and tolerances.
 */
using System.IO;
using System.Linq;
using DG.Tweening;
using SWS;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Scripts that no game scene holds, and the track pieces and props, run on objects the engine
/// runs in an empty scene.
/// </summary>
public class ScriptTests : GameTest
{
    /// <summary>
    /// Index of the scene registered in the static constructor, taken as SceneCount - 1 right after
    /// registering. The car game test also expects it as the saved "level".
    /// </summary>
    static readonly int emptyScene;
    static ScriptTests()
    {
        Player.Register();
        Engine.RegisterScene("ScriptTest", () => { });
        emptyScene = Engine.SceneCount - 1;
    }

    public ScriptTests() { Engine.LoadNow(emptyScene); }

    /// <summary>
    /// Rounds seconds × 60 to whole frames. For example, Wait(0.02f) is 1 frame, Wait(0.05f) is 3,
    /// Wait(0.1f) is 6 and Wait(1) is 60.
    /// </summary>
    static void Wait(float seconds) => Player.Frames(Mathf.RoundToInt(seconds * 60));
    static GameObject Obj(string name, float x = 0, float y = 0, float z = 0) => Build.Obj(name, null, x, y, z);

    /// <summary>A ball rolling along +z without gravity.</summary>
    static GameObject Roller(float y, float z, float radius, float speed)
    {
        GameObject ball = Obj("ball", 0, y, z);
        ball.AddComponent<SphereCollider>().radius = radius;
        Rigidbody rb = ball.AddComponent<Rigidbody>();
        // With gravity off the ball keeps its height and moves only along z. For example,
        // Roller(0.5f, -3, 0.1f, 10) reaches z 0 after about 0.3 s.
        rb.useGravity = false;
        rb.velocity = new Vector3(0, 0, speed);
        return ball;
    }
    /// <summary>
    /// Passes when actual lies within ±tolerance of expected. The Vector3 overload compares the
    /// straight-line distance instead.
    /// </summary>
    static void Near(float expected, float actual, float tolerance = 0.05f) => Assert.InRange(actual, expected - tolerance, expected + tolerance);
    static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.05f) => Assert.InRange(Vector3.Distance(expected, actual), 0, tolerance);

    [Fact]
    public void TracksSwingAndTheFallingTrackDropsAndComesBack()
    {
        // Swing starts at x 10 and bob at y 5. After one frame they read 8 and 4, after another
        // second 12 and 6, and a second later swing is back at 8. Swing therefore sways 2 either
        // side on x and bob 1 on y.
        GameObject swing = Obj("swing", 10);
        swing.AddComponent<LeftRightTrack>().speed = 1;
        GameObject bob = Obj("bob", 0, 5);
        bob.AddComponent<UpDownTrack>().speed = 1;
        Wait(0.02f);
        Near(8, swing.transform.position.x, 0.1f);
        Near(4, bob.transform.position.y, 0.1f);
        Wait(1);
        Near(12, swing.transform.position.x, 0.1f);
        Near(6, bob.transform.position.y, 0.1f);
        Wait(1);
        Near(8, swing.transform.position.x, 0.1f);

        // The piece is not a child of the trigger and is linked only through parentGO. The ball
        // reaches the trigger around 0.3 s. With a 0.5 s delay the piece is unmoved at 0.4 s and 4
        // lower by 1.7 s, and BallHasFallen puts it back at 0.
        GameObject piece = Obj("piece");
        GameObject trigger = Obj("trigger", 0, 0.5f, 0);
        Build.Box(trigger, Vector3.one, Vector3.zero, true);
        FallingTrack fall = trigger.AddComponent<FallingTrack>();
        fall.parentGO = piece;
        fall._fallDelay = 0.5f;
        GameObject ball = Roller(0.5f, -3, 0.1f, 10);
        Wait(0.4f);
        Near(0, piece.transform.position.y);
        Wait(1.3f);
        Near(-4, piece.transform.position.y);
        ball.AddComponent<Ball>().BallHasFallen();
        Near(0, piece.transform.position.y);
    }

    [Fact]
    public void ObstaclesBetweenCameraAndBallTurnSeeThroughAndBack()
    {
        // The wall at the origin sits between the camera at z -10 and the ball at z 10. Within
        // half a second it gains TransparentAuto, the Transparent/Diffuse shader and alpha 0.2.
        Obj("hole", 0, 0, 30).AddComponent<TransparentHole>();
        GameObject ball = Obj("ball", 0, 0, 10);
        ball.tag = "ball";
        GameObject cam = Obj("cam", 0, 0, -10);
        cam.AddComponent<TransparentObstacle>();
        GameObject wall = Build.Mesh("wall", null, "Wall", Color.red);
        Build.Box(wall, new Vector3(4, 4, 1), Vector3.zero);
        Wait(0.5f);
        Material m = wall.GetComponent<MeshRenderer>().material;
        Assert.NotNull(wall.GetComponent<TransparentAuto>());
        Assert.Equal("Transparent/Diffuse", m.shader.name);
        Near(0.2f, m.color.a, 0.01f);

        // With the ball moved to x 20, the wall is off the line. Within a second TransparentAuto
        // is removed and alpha is back to 1.
        ball.transform.position = new Vector3(20, 0, 10);
        Wait(1);
        Assert.Null(wall.GetComponent<TransparentAuto>());
        Assert.Equal(1f, wall.GetComponent<MeshRenderer>().material.color.a);

        // A mesh on the camera's line to the ball is see-through while the ray meets it, whatever
        // the ray meets beside it, and opaque again once it leaves the line.
        cam.GetComponent<TransparentObstacle>().enabled = false;
        cam.AddComponent<CameraManager>();
        ball.AddComponent<Ball>();
        ball.transform.position = new Vector3(0, 0, 10);
        GameObject rock = Build.Mesh("rock", null, "Rock", Color.red, 0, 0, -5);
        Build.Box(rock, Vector3.one, Vector3.zero);
        rock.AddComponent<MeshTransparentScript>();
        // The rock at z -5 and this post at z 5 both lie on the line from the camera at z -10 to
        // the ball.
        Build.Box(Obj("post", 0, 0, 5), Vector3.one * 2, Vector3.zero);
        Wait(0.1f);
        Assert.Equal("Legacy Shaders/Transparent/Diffuse", rock.GetComponent<MeshRenderer>().material.shader.name);
        ball.transform.position = new Vector3(20, 0, 10);
        Wait(0.1f);
        Assert.Equal("Legacy Shaders/Diffuse", rock.GetComponent<MeshRenderer>().material.shader.name);
    }

    [Fact]
    public void PropsAnimate()
    {
        // The prop's angle is checked at 0.5 s, expected near 67.5 of its 90-degree target. Every
        // other check comes after 1.25 s in all.
        GameObject prop = Obj("prop");
        prop.AddComponent<SpinningProp>().rotateTarget = new Vector3(0, 90, 0);
        GameObject fire = Obj("fire");
        fire.AddComponent<Light>();
        fire.AddComponent<CampfireLightBounce>();
        GameObject water = Build.Mesh("water", null, "Water", Color.blue);
        water.GetComponent<MeshRenderer>().sharedMaterials = new[] { 0, 1, 2 }.Select(i => new Material(Shader.Find("Diffuse"))).ToArray();
        water.AddComponent<Water_waves>();
        GameObject scroll = Build.Mesh("scroll", null, "Scroll", Color.white);
        scroll.AddComponent<TextureOffset>();
        CanvasGroup image = Build.Ui("image", null).AddComponent<CanvasGroup>();
        image.gameObject.AddComponent<FadeOut>().speed = 2;
        Wait(0.5f);
        Near(67.5f, prop.transform.eulerAngles.y, 2);
        float first = fire.GetComponent<Light>().intensity;
        Wait(0.75f);
        // The campfire light's intensity changes between samples and stays within 3 to 8.
        Assert.InRange(fire.GetComponent<Light>().intensity, 3f, 8f);
        Assert.NotEqual(first, fire.GetComponent<Light>().intensity);
        Color[] c = water.GetComponent<MeshRenderer>().materials.Select(x => x.color).ToArray();
        Assert.NotEqual(c[0].r, c[1].r);
        // At 1.25 s, the scroll's texture offset on y follows Time.time × 0.5, and FadeOut at
        // speed 2 has brought alpha to about 0.5.
        Near(Time.time * 0.5f, scroll.GetComponent<MeshRenderer>().material.GetTextureOffset("_MainTex").y, 0.02f);
        Near(0.5f, image.alpha, 0.05f);
    }

    [Fact]
    public void SlowFrameRateTurnsShadowsOffForGood()
    {
        // At a 20 fps target, 30 frames are enough for shadows to be switched off and for
        // SHOW_SHADOWS 0 and HAS_VALIDATED_FPS 1 to be saved. The GetInt default of 1 makes an
        // unsaved key fail the check.
        Application.targetFrameRate = 20;
        Light light = Obj("light").AddComponent<Light>();
        GameObject utils = Obj("utils");
        utils.AddComponent<LightController>();
        utils.AddComponent<MobileUtilsScript>();
        Player.Frames(30);
        Assert.Equal(LightShadows.None, light.shadows);
        Assert.Equal(0, PlayerPrefs.GetInt(MiniGolfConstants.SHOW_SHADOWS, 1));
        Assert.Equal(1, PlayerPrefs.GetInt(MiniGolfConstants.HAS_VALIDATED_FPS));
    }

    [Fact]
    public void FastFrameRateKeepsShadows()
    {
        // Over two seconds at the default rate, the light keeps Soft shadows and SHOW_SHADOWS is
        // never written.
        Light light = Obj("light").AddComponent<Light>();
        Obj("utils").AddComponent<MobileUtilsScript>();
        Wait(2);
        Assert.Equal(LightShadows.Soft, light.shadows);
        Assert.False(PlayerPrefs.HasKey(MiniGolfConstants.SHOW_SHADOWS));
    }

    /// <summary>
    /// Tags one car and the given number of coins before adding DGameManager, sets its time, then
    /// runs 6 frames before returning it.
    /// </summary>
    DGameManager CarGame(int coins, float time)
    {
        Obj("car").tag = "car";
        for (int i = 0; i < coins; i++) Obj("coin" + i).tag = "Coin";
        GameObject g = Obj("GameManager");
        DGameManager game = g.AddComponent<DGameManager>();
        game.time = time;
        Wait(0.1f);
        return game;
    }

    [Fact]
    public void CarGameClearsOnTheLastCoinAndSavesProgress()
    {
        DGameManager game = CarGame(2, 60);
        // The first coin of two keeps play going. The last coin ends play, adds MenuCleared but
        // not MenuGameOver, saves this scene's index as "level" and disables MenuIngame.
        game.AddCoin();
        Assert.True(game.playing);
        game.AddCoin();
        Assert.False(game.playing);
        Assert.NotNull(game.GetComponent<MenuCleared>());
        Assert.Null(game.GetComponent<MenuGameOver>());
        Assert.Equal(emptyScene, PlayerPrefs.GetInt("level"));
        Assert.False(game.GetComponent<MenuIngame>().enabled);
    }

    [Fact]
    public void CarGameEndsAtZeroTime()
    {
        DGameManager game = CarGame(1, 125.7f);
        // 125.7 seconds shows as 2:05: whole minutes, then seconds padded to two digits, with the
        // fraction dropped.
        Assert.Equal("2:05", game.FormatedTime());
        // With 0.5 s left and a second of frames, time runs out. The display reads 0:00 and
        // MenuGameOver is added. A later LevelCleared then adds no MenuCleared and saves no level.
        game.time = 0.5f;
        Wait(1);
        Assert.False(game.playing);
        Assert.Equal("0:00", game.FormatedTime());
        Assert.NotNull(game.GetComponent<MenuGameOver>());
        game.LevelCleared();
        Assert.Null(game.GetComponent<MenuCleared>());
        Assert.Equal(0, PlayerPrefs.GetInt("level"));
    }

    [Fact]
    public void ControlsMenuPausesUntilStart()
    {
        MenuControls menu = Obj("menu").AddComponent<MenuControls>();
        Wait(0.1f);
        // MenuControls holds timeScale at 0 until its Start button is clicked.
        Assert.Equal(0, Time.timeScale);
        Assert.True(GUI.Click("Start"));
        Wait(0.1f);
        Assert.Equal(1, Time.timeScale);
        // Unity's overloaded == is true for a destroyed component, so this checks that the menu
        // removed itself.
        Assert.True(menu == null);
    }

    [Fact]
    public void TouchButtonsSteer()
    {
        LeftRight lr = Obj("lr").AddComponent<LeftRight>();
        lr.x = lr.width = 0.1f;
        UpDown ud = Obj("ud").AddComponent<UpDown>();
        ud.x = ud.width = 0.1f;
        Wait(0.05f);
        // With x and width both 0.1, touches at x 192 and x 448 steer lr to -1 and 1, and touches
        // at y 320 and y 64 steer ud to 1 and -1.
        Input.AddTouch(new Vector2(192, 192), 0.1f);
        Input.AddTouch(new Vector2(192, 320), 0.1f);
        Wait(0.05f);
        Assert.Equal(-1, lr.input);
        Assert.Equal(1, ud.input);
        Input.AddTouch(new Vector2(448, 192), 0.1f);
        Input.AddTouch(new Vector2(192, 64), 0.1f);
        Wait(0.05f);
        Assert.Equal(1, lr.input);
        Assert.Equal(-1, ud.input);
        // With timeScale 0, a touch leaves lr's input at 0.
        Time.timeScale = 0;
        Input.AddTouch(new Vector2(192, 192), 0.1f);
        Wait(0.05f);
        Assert.Equal(0, lr.input);
    }

    [Fact]
    public void DevToolsPresetsScreenshotsAndGroups()
    {
        DevBallConfig config = Obj("config").AddComponent<DevBallConfig>();
        config.ballMaterial = new PhysicMaterial();
        // userPreset2 sets the ball material's bounciness to 0.8, and the reset sets it to 0.4.
        config.userPreset2();
        Assert.Equal(0.8f, config.ballMaterial.bounciness);
        config.resetBallPhysicsProperty();
        Assert.Equal(0.4f, config.ballMaterial.bounciness);

        Obj("shots").AddComponent<TakeScreenshots>();
        string folder = Path.Combine(Application.dataPath, "Screenshots");
        // Counts 0 when the folder does not exist yet, so pressing P should leave exactly one more
        // file in Screenshots.
        int before = Directory.Exists(folder) ? Directory.GetFiles(folder).Length : 0;
        Input.PressKey(KeyCode.P);
        Wait(0.1f);
        Assert.Equal(before + 1, Directory.GetFiles(folder).Length);

        qb_Group group = Obj("group").AddComponent<qb_Group>();
        GameObject member = Obj("member");
        // AddObject parents the member under the group, and CleanUp destroys it.
        group.AddObject(member);
        Assert.Equal(group.transform, member.transform.parent);
        group.CleanUp();
        Assert.True(member == null);
    }

    [Fact]
    public void SceneGeneratorFillsCellsOutsideTheCentreAndClearFromChecks()
    {
        SceneGenerator gen = Obj("gen").AddComponent<SceneGenerator>();
        GameObject tree = Resources.BuildAsset(() => Obj("tree"));
        gen.objects = new[] { new SceneGenerator.SceneObject { prefab = tree, perc = 1, minCenterDistanceSqr = 4 } };
        gen.minMaxCorners = new Vector4(-3, -3, 3, 3);
        // With perc 1 and minCenterDistanceSqr 4, generating over corners -3..3 leaves 40 tree
        // clones.
        gen.Generate();
        Assert.Equal(40, GameObject.FindObjectsOfType<Transform>().Count(t => t.name == "tree(Clone)"));

        GameObject rock = Obj("rock", 10, 0, 10);
        rock.layer = 9;
        Build.Box(rock, Vector3.one, Vector3.zero);
        // The second run, over 0..10 with check set to layer 9 and a box on that layer at (10, 0,
        // 10), leaves 95 tree clones in the scene.
        gen.check = 1 << 9;
        gen.minMaxCorners = new Vector4(0, 0, 10, 10);
        gen.Generate();
        Wait(0.02f);
        Vector3[] placed = GameObject.FindObjectsOfType<Transform>().Where(t => t.name == "tree(Clone)").Select(t => t.position).ToArray();
        Assert.Equal(95, placed.Length);
        gen.Delete();
        // Destroy takes effect only at the end of the frame, so the frame step is needed before
        // checking that Delete removed every clone.
        Wait(0.02f);
        Assert.DoesNotContain(GameObject.FindObjectsOfType<Transform>(), t => t.name == "tree(Clone)");
    }

    [Fact]
    public void TweenDemosMoveTheirTargets()
    {
        Basics basics = Obj("basics").AddComponent<Basics>();
        basics.cubeA = Obj("a").transform;
        basics.cubeB = Obj("b", 1).transform;
        Sequences seq = Obj("seq").AddComponent<Sequences>();
        seq.target = Obj("target").transform;
        Wait(1);
        // The tweens are checked at one-second steps: after the first second, after the second,
        // and the scale once more after the third.
        Near(new Vector3(-2, 2, 0), basics.cubeA.position);
        Near(new Vector3(-1, 2, 0), basics.cubeB.position);
        Near(2, seq.target.position.y);
        Near(135, seq.target.eulerAngles.y, 1);
        Wait(1);
        Near(Vector3.zero, basics.cubeA.position);
        Near(0.2f, seq.target.localScale.y);
        Near(4, seq.target.position.x);
        Wait(1);
        Near(1, seq.target.localScale.y);
    }

    /// <summary>
    /// Puts three waypoints at (0,0,0), (0,0,5) and (5,0,5) under a PathManager. The last waypoint
    /// is handed back through end so a test can compare final positions.
    /// </summary>
    static splineMove Mover(string name, out Transform end)
    {
        GameObject g = Obj(name);
        PathManager path = Obj(name + "Path").AddComponent<PathManager>();
        path.waypoints = new[] { Obj("w0").transform, Obj("w1", 0, 0, 5).transform, end = Obj("w2", 5, 0, 5).transform };
        splineMove move = g.AddComponent<splineMove>();
        move.pathContainer = path;
        return move;
    }

    [Fact]
    public void WaypointDemosMoveOnInput()
    {
        splineMove cam = Mover("cam", out Transform end);
        CameraInputDemo demo = cam.gameObject.AddComponent<CameraInputDemo>();
        splineMove walker = Mover("walker", out _);
        walker.gameObject.AddComponent<Animator>();
        walker.gameObject.AddComponent<PathInputDemo>();
        Wait(1);
        // Without input, the camera mover stays at the origin and the demo's info label is drawn.
        Near(Vector3.zero, cam.transform.position);
        Assert.Contains(GUI.lastFrame, e => e.kind == "label" && e.text == demo.infoText);

        // UpArrow plus RightArrow held for 0.5 s hide the label and set the walker's Speed to 5.
        // Two seconds later the camera is at the end waypoint, and the walker has stopped near z
        // 2.5 with Speed 0.
        Input.PressKey(KeyCode.UpArrow);
        Input.HoldKey(KeyCode.RightArrow, 0.5f);
        Wait(0.25f);
        Assert.DoesNotContain(GUI.lastFrame, e => e.kind == "label" && e.text == demo.infoText);
        Assert.Equal(5f, walker.GetComponent<Animator>().GetFloat("Speed"));
        Wait(2);
        Near(end.position, cam.transform.position);
        Near(2.5f, walker.transform.position.z, 0.2f);
        Assert.Equal(0f, walker.GetComponent<Animator>().GetFloat("Speed"));
    }

    [Fact]
    public void CollisionTriggerFiresItsEventAndExplosionStopsWalkers()
    {
        GameObject target = Obj("target");
        GameObject zone = Obj("zone");
        Build.Box(zone, Vector3.one, Vector3.zero, true);
        EventCollisionTrigger trigger = zone.AddComponent<EventCollisionTrigger>();
        // The persistent listener calls SetActive(false) on target. The roller starts at z -2 with
        // speed 5 and reaches the zone within the half second.
        trigger.myEvent.AddPersistentListener(target, "SetActive", false);
        Roller(0, -2, 0.2f, 5);
        Wait(0.5f);
        Assert.False(target.activeSelf);

        GameObject walker = Obj("walker", 2);
        walker.AddComponent<SphereCollider>().isTrigger = true;
        NavMeshAgent agent = walker.AddComponent<NavMeshAgent>();
        navMove nav = walker.AddComponent<navMove>();
        Rigidbody body = walker.AddComponent<Rigidbody>();
        body.useGravity = false;
        // ApplyForce disables the walker's NavMeshAgent and makes its collider solid at once. A
        // frame later the walker at x 2 moves up and in +x.
        trigger.ApplyForce(100);
        Assert.False(agent.enabled);
        Assert.False(walker.GetComponent<Collider>().isTrigger);
        Wait(0.1f);
        Assert.True(body.velocity.x > 0 && body.velocity.y > 0);
    }

    [Fact]
    public void PointerFollowsTheMouseAndCaretFixKeepsText()
    {
        GameObject canvas = Build.Ui("canvas", null);
        canvas.AddComponent<CanvasScaler>();
        Test test = canvas.AddComponent<Test>();
        test.pointer = (RectTransform)Build.Ui("pointer", canvas.transform).transform;
        Input.mousePosition = new Vector3(500, 250, 0);
        Wait(0.05f);
        // The pointer follows the mouse scaled by 0.8 on both axes: (500, 250) becomes (400, 200).
        Assert.Equal(new Vector2(400, 200), (Vector2)test.pointer.anchoredPosition);

        InputField field = Build.Ui("field", canvas.transform).AddComponent<UIInputFieldCaretFix>().GetComponent<InputField>();
        field.text = "Course";
        // With UIInputFieldCaretFix on the field, selecting it keeps the text that was set.
        field.Select();
        Assert.Equal("Course", field.text);
    }
}
