/*
 * Drives whole levels through the player's commands (click, press, slide, touch, wait, key) and
 * checks the text dump of the screen, PlayerPrefs and object positions. Play, Taps and ClearInOne
 * chain these commands. Tests that need a later level set the "level" pref before Start, which
 * unlocks the level after it. Each test starts with empty prefs from GameTest.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Playing a level through the player's commands: level 1 has par 4, its fairway runs
/// straight from the tee (z -1) to the hole (z 8), so a full-power shot (18) holes the ball, and
/// its falling platform lies left of the tee.
/// </summary>
public class LevelTests : GameTest
{
    /// <summary>From the main menu: Play, the level button, and the start button once loaded.</summary>
    void Play(string level, bool skip = true)
    {
        // Waits 0.1 s for the level select and 1.5 s for the level to load before StartLevel. Skip
        // then ends the course preview flight.
        Run("click Play", "wait 0.1", "click " + level, "wait 1.5", "press StartLevel");
        if (skip) Run("press Skip");
    }

    static GameObject Obj(string name) => GameObject.Find(name);
    static Vector3 BallAt => Obj("ball(Clone)").transform.position;
    static bool Shows(string line) => Screen.Contains(line);
    /// <summary>
    /// The ShotsLeft text reads "left / par", e.g. "3 / 4" after one shot on level 1.
    /// </summary>
    static string Shots => Find<UnityEngine.UI.Text>("ShotsLeft").text;
    static int Pref(string key) => PlayerPrefs.GetInt(key);

    /// <summary>Taps Shoot n times at no power: each a shot.</summary>
    void Taps(int n)
    {
        // A shot at no power barely moves the ball but still counts. The 0.1 s wait lets each shot
        // settle before the next press.
        for (int i = 0; i < n; i++) Run("press Shoot", "wait 0.1");
    }

    /// <summary>
    /// A power 18 shot, then 1.5 s for the ball to reach the hole. This holes level 1 from any rest
    /// the Taps leave.
    /// </summary>
    void ClearInOne() => Run("slide Power 18", "press Shoot", "wait 1.5");

    [Fact]
    public void PreviewFliesTheCourseThenPlayStartsAtPar()
    {
        Start();
        Play("01", skip: false);
        Assert.True(Shows("button Skip"));
        Assert.Equal("PreviewCamera", Camera.main.name);
        Assert.Null(Obj("ball(Clone)"));
        float z = Camera.main.transform.position.z;
        Run("wait 1");
        // In one second the preview camera moves more than 4 units along the course. After 3 s the
        // play camera takes over with the full shot count.
        Assert.True(Camera.main.transform.position.z > z + 4);
        Run("wait 2");
        Assert.Equal("CamControl(Clone)", Camera.main.name);
        Assert.False(Shows("button Skip"));
        Assert.True(Shows("text ShotsLeft: \"4 / 4\""));

        Start();
        Play("01", skip: false);
        // A fresh Start plays the level again, and Skip swaps to the play camera at once and
        // removes the preview camera.
        Run("press Skip");
        Assert.Equal("CamControl(Clone)", Camera.main.name);
        Assert.Null(Obj("PreviewCam(Clone)"));
        Assert.True(Shows("text ShotsLeft: \"4 / 4\""));
    }

    [Fact]
    public void CameraTurnsByJoystickPowerSetsTheBarAndShotsCountDown()
    {
        Start();
        Play("01");
        // Holding a touch on the right side for 1 s turns the camera to x below -3. A power of 9
        // shows Bar2, while 1.5 shows Bar0.
        Run("touch 1200 300 1", "slide Power 9");
        Assert.True(Shows("image PowerBar: Bar2"));
        Assert.Equal(9, Ball.I.hitPower);
        Assert.True(Camera.main.transform.position.x < -3);
        Run("slide Power 1.5", "press Shoot");
        Assert.True(Shows("image PowerBar: Bar0"));
        Assert.Equal("3 / 4", Shots);
        // While the ball rolls, the Bounce button is not interactable. After 2.5 s it is
        // interactable again and the ball rests near x 1.2, z -1.
        Assert.True(Shows("button Bounce (not interactable)"));
        Run("wait 2.5");
        Assert.False(Shows("not interactable"));
        Assert.InRange(BallAt.x, 1f, 1.4f);
        Assert.InRange(BallAt.z, -1.1f, -0.9f);
    }

    [Fact]
    public void BallFallingOffComesBackToItsRestAndTheFallingTrackResets()
    {
        Start();
        Play("01");
        Transform platform = Obj("FallingPlatform").transform;
        // Turned left, a soft shot stops on the platform; a second after it rolled on, it drops.
        Run("touch 700 300 1", "slide Power 2", "press Shoot", "wait 2.6");
        Vector3 rest = BallAt;
        Assert.True(rest.x < -1.5f && !Shows("not interactable"));
        Run("wait 0.5");
        // Half a second later the platform has dropped below y -1, taking the ball below 0.
        Assert.True(platform.position.y < -1 && BallAt.y < 0);
        Run("wait 0.7");
        // After 0.7 s more the platform is back at y -0.5 and the ball is back where it rested.
        // The shot count stays 3 / 4, so a fall costs no extra shot.
        Assert.Equal(-0.5f, platform.position.y, 3);
        Assert.Equal(rest, BallAt, new Near());
        Assert.Equal("3 / 4", Shots);

        // Turned right, off the other side of the fairway: back where it rested.
        Run("touch 1200 300 2", "slide Power 8", "press Shoot", "wait 1.8");
        // A second fall, off the other side, also puts the ball back at its last rest.
        Assert.Equal(rest, BallAt, new Near());
        Assert.Equal("2 / 4", Shots);
    }

    [Fact]
    public void ClearShowsStarsCreditsSavesRecordsUnlocksAndOffersNext()
    {
        Start();
        Play("01");
        Run("slide Power 18", "press Shoot", "wait 0.8");
        Assert.True(BallAt.z < 3); // holed at 0.7 s, then the replay of its path from the tee
        Assert.True(Shows("image Star3: Star\n"));
        Assert.True(Shows("text Reward: \"+15 CREDITS\""));
        // One shot on par 4 stores 1 shot and 3 stars, earns 15 credits, and sets "level" to 1,
        // the highest level cleared.
        Assert.Equal((1, 4, 1, 15, 3), (Pref("LevelShots1"), Pref("LevelPar1"), Pref("level"), Pref("Money"), Pref("LevelStars1")));
        // The first Leaderboard press reports the score and the second shows the leaderboard, as
        // the stub prints.
        Run("press Leaderboard");
        Assert.True(Printed("Social: score 1 on LEADERBOARD_LEVEL_1_ID"));
        Run("press Leaderboard");
        Assert.True(Printed("Social: leaderboards"));
        Run("press Next", "wait 1.5", "press StartLevel", "press Skip");
        Assert.Equal("Level2", Application.loadedLevelName);
        Assert.True(Shows("text ShotsLeft: \"5 / 5\""));
        // Clearing level 2 raises "level" to 2. Store leaves for the main menu.
        Run("slide Power 18", "press Shoot", "wait 1.5", "press Store", "wait 0.1");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(2, Pref("level"));
    }

    [Fact]
    public void StarsFollowShotsAgainstParAndTheBestShotsAreKept()
    {
        Start();
        Play("01");
        ClearInOne();
        // 3 shots of par 4 give 2 stars (+10), 4 shots 1 star (+5); the best stays 1 shot, 3 stars.
        for (int stars = 2; stars >= 1; stars--)
        {
            Run("press Restart", "wait 1.5", "press StartLevel", "press Skip");
            // Taps(2) then a clear makes 3 shots for 2 stars, and Taps(3) then a clear makes 4
            // shots for 1 star. Money goes 15, then 25, then 30.
            Taps(4 - stars);
            ClearInOne();
            // The screen dump lists the last earned star as Star, followed by the next one as
            // StarEmpty.
            Assert.Contains($"Star{stars}: Star\n  image Star{stars + 1}: StarEmpty", Screen);
            Assert.Equal(stars == 2 ? 25 : 30, Pref("Money"));
            Assert.Equal((1, 3), (Pref("LevelShots1"), Pref("LevelStars1")));
        }
        // After three clears this pref stays 15, while Money reached 30.
        Assert.Equal(15, Pref("challenge_mode_score_1"));
    }

    [Fact]
    public void OutOfShotsShowsGameOverMoreShotsByVideoPlayOnWithoutStarsAndReload()
    {
        // Level 10 has par 10: 11 shots would earn 1 star, but not after a used video.
        PlayerPrefs.SetInt("level", 9);
        Start();
        // With "level" 9, level 10 is open, as level 1 was open for 02 and level 5 for 06.
        Play("10");
        // A declined power-up offer is not paid by the More Shots video.
        Run("press BounceVideo", "press VideoAdDeclinePlay");
        // Ten shots at no power use all of par 10's shots and show game over.
        Taps(10);
        Assert.True(Shows("text GameOverText"));
        Run("press MoreShots", "press VideoAdPlay");
        // The More Shots video gives 4 shots. Upgrade_0 is still 0 after the declined Bounce
        // offer.
        Assert.Equal("4 / 10", Shots);
        Assert.False(Shows("GameOverText"));
        Assert.Equal(0, Pref("Upgrade_0"));
        ClearInOne();
        // Clearing after the video gives no star and no credits.
        Assert.True(Shows("image Star1: StarEmpty"));
        Assert.True(Shows("text Reward: \"+0 CREDITS\""));
        Assert.Equal(0, Pref("Money"));

        Run("press Restart", "wait 1.5", "press StartLevel", "press Skip");
        Taps(10);
        // Reload reloads Level10 from its preview, where the Skip button shows again.
        Run("press Reload", "wait 0.1");
        Assert.Equal("Level10", Application.loadedLevelName);
        Assert.True(Shows("button Skip"));
    }

    [Fact]
    public void PowerUpsUseOneEachAndOneMoreComesByVideo()
    {
        // Upgrade_0, Upgrade_1 and Upgrade_2 back the Bounce, ExtraShot and Ghost counts. Each
        // starts at 1.
        for (int i = 0; i < 3; i++) PlayerPrefs.SetInt("Upgrade_" + i, 1);
        Start();
        Play("01");
        Run("press Bounce", "press ExtraShot", "press Ghost");
        GameObject ball = Obj("ball(Clone)");
        // Bounce swaps the ball's physics material, Ghost moves the ball to layer 8, and ExtraShot
        // raises the shots left to 5 of par 4.
        Assert.Equal("BallBounce", ball.GetComponent<Collider>().material.name);
        Assert.Equal(8, ball.layer);
        Assert.Equal("5 / 4", Shots);
        Assert.True(Shows("text GhostCount: \"0\""));
        Assert.Equal(0, Pref("Upgrade_1"));
        Assert.True(Shows("button Bounce (not interactable)"));
        // A watched video gives one more Bounce but no extra shot.
        Run("press BounceVideo", "press VideoAdPlay");
        Assert.Equal(1, Pref("Upgrade_0"));
        Assert.True(Shows("text BounceCount: \"1\""));
        Assert.Equal("5 / 4", Shots);
        Taps(1);
        // After one shot the ball is back on BallNormal, so Bounce lasts for a single shot.
        // Pressing Bounce again then spends the one the video gave.
        Assert.Equal("BallNormal", ball.GetComponent<Collider>().material.name);
        Run("press Bounce");
        Assert.Equal(0, Pref("Upgrade_0"));
    }

    [Fact]
    public void DoubleCreditsVideoPaysTheClearOnceMore()
    {
        // This clear's 2 stars are paid again, not the level's best 3.
        PlayerPrefs.SetInt("LevelStars1", 3);
        Start();
        Play("01");
        Taps(2);
        ClearInOne();
        Run("press DoubleCredits", "press VideoAdDeclinePlay");
        // Two taps and a clear make 3 shots for 2 stars and 10 credits. The declined video pays
        // nothing, the watched video pays 10 more, and the button then goes away.
        Assert.Equal(10, Pref("Money"));
        Run("press DoubleCredits", "press VideoAdPlay");
        Assert.Equal(20, Pref("Money"));
        Assert.False(Shows("button DoubleCredits"));
        Run("press MainMenu", "wait 0.1");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void TutorialOnLevelOneRatingOnceOnLevelSix()
    {
        PlayerPrefs.SetInt("level", 5);
        Start();
        Play("01");
        // Level 1 shows a tutorial, and CloseTutorial hides it. Escape leaves for the main menu,
        // so Play works again.
        Run("press CloseTutorial");
        Assert.False(Shows("TutorialText"));
        Run("key Escape", "wait 0.1");
        Play("02");
        Assert.False(Shows("TutorialText") || Shows("RatingText"));
        Run("key Escape", "wait 0.1");
        Play("06");
        // Level 6 asks for a rating, and Rate opens the store page. On a later play of level 6 it
        // is not asked again.
        Run("press Rate");
        Assert.True(Printed("OpenURL: market://details?id=com.example.minigolfdino"));
        Assert.False(Shows("RatingText"));
        Run("key Escape", "wait 0.1");
        Play("06");
        Assert.False(Shows("RatingText"));
    }

    [Fact]
    public void TrackPiecesAndPropsMoveAndObstaclesTurnSeeThrough()
    {
        PlayerPrefs.SetInt("level", 1);
        Start();
        Play("02");
        string[] names = { "MovingBlock", "BobbingBlock", "Windmill", "Propeller" };
        Transform[] t = names.Select(n => Obj(n).transform).ToArray();
        Vector3[] pos = t.Select(x => x.position).ToArray();
        Quaternion[] rot = t.Select(x => x.rotation).ToArray();
        Light fire = Obj("Campfire").GetComponent<Light>();
        Renderer water = Obj("Water").GetComponent<Renderer>(), flag = Obj("Flag").GetComponent<Renderer>();
        // The fire's light and the water's colour are sampled after 0.5 s and compared 1 s later.
        // The moving pieces are compared against their first positions and rotations.
        Run("wait 0.5");
        float light = fire.intensity;
        Color wave = water.materials[0].color;
        Run("wait 1");
        Assert.NotEqual(pos[0], t[0].position);
        Assert.NotEqual(pos[1], t[1].position);
        Assert.NotEqual(rot[2], t[2].rotation);
        Assert.NotEqual(rot[3], t[3].rotation);
        Assert.NotEqual(light, fire.intensity);
        Assert.NotEqual(wave, water.materials[0].color);
        Assert.NotEqual(Vector2.zero, flag.material.mainTextureOffset);
        Assert.True(Obj("LevelTitle").GetComponent<CanvasGroup>().alpha < 1);
        // The arch's renderer uses transparentMaterial and the sign's colour alpha is 0.2, each
        // checked before any shot.
        Assert.Equal("transparentMaterial", Obj("Arch").GetComponent<Renderer>().material.name.Replace("(Clone)", ""));
        Assert.Equal(0.2f, Obj("Sign").GetComponent<Renderer>().materials[0].color.a, 3);
        Renderer rock = Obj("Rock").GetComponent<Renderer>();
        Assert.Equal("Legacy Shaders/Diffuse", rock.material.shader.name);
        Assert.NotEqual(LightShadows.None, fire.shadows);

        // The speed-up pad on the fairway carries a shot of 6 (about 5 units) well past z 4.
        Run("slide Power 6", "press Shoot", "wait 4");
        Assert.True(Printed("Hit with: ball(Clone)"));
        // The pad hit is logged, and the ball ends past z 5. By then the rock has turned
        // see-through, switching to the transparent diffuse shader.
        Assert.True(BallAt.z > 5);
        Assert.Equal("Legacy Shaders/Transparent/Diffuse", rock.material.shader.name);
    }

    class Near : System.Collections.Generic.IEqualityComparer<Vector3>
    {
        /// <summary>
        /// Two vectors count as equal within 0.05 units, to allow for small physics drift between
        /// two rests.
        /// </summary>
        public bool Equals(Vector3 a, Vector3 b) => Vector3.Distance(a, b) < 0.05f;
        /// <summary>
        /// The hash is the same for every vector, so distance-based Equals is never cut short by a
        /// hash mismatch.
        /// </summary>
        public int GetHashCode(Vector3 v) => 0;
    }
}
