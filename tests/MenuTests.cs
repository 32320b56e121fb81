/*
 * Drives the main menu scene with text commands passed to Run, then checks what the last GUI frame
 * drew, what was printed, which objects are active and what PlayerPrefs hold. Every test calls
 * Start, some with consent: false. Values the start itself reads, such as the bonus claim date or
 * starting Money, are written before that call. Several tests call Start a second time to check
 * that what the first start saved carries over. The cross-promo test answers HTTP on a loopback
 * listener run by a background thread, whose port it writes into the http_proxy environment
 * variable.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The start: the main menu, its services and the store, played through the player's commands.</summary>
public class MenuTests : GameTest
{
    /// <summary>
    /// Matches an element of the given kind in the last GUI frame. Texture elements are compared by
    /// their texture name and every other kind by Name, so Drawn("texture", "Logo") tests e.texture
    /// against "Logo".
    /// </summary>
    static bool Drawn(string kind, string name) =>
        System.Linq.Enumerable.Any(GUI.lastFrame, e => e.kind == kind && (kind == "texture" ? e.texture : e.Name) == name);
    static string Text(string name) => Find<Text>(name).text;
    /// <summary>
    /// GameObject.Find returns only active objects, so false means the object is either inactive or
    /// absent.
    /// </summary>
    static bool Active(string name) => GameObject.Find(name) != null;

    [Fact]
    public void MainMenuDrawsItsButtonsCreditsAndPromo()
    {
        Start();
        foreach (string b in new[] { "Play", "Store", "More Games", "Quit", "Level Editor", "Leaderboards", "Achievements", "Credit" })
            Assert.True(Drawn("button", b), b);
        Assert.True(Drawn("texture", "Logo"));
        MenuMain menu = MenuMain.I;
        Assert.True(Drawn("texture", menu.gameIcon.name));
        // The promo icon's texture name doubles as its click target, and clicking it should open
        // the menu's gameLink.
        Run("click " + menu.gameIcon.name);
        Assert.True(Printed("OpenURL: " + menu.gameLink));

        Run("click More Games");
        Assert.True(Printed("OpenURL: https://play.google.com/store/apps/developer?id=Bit+of+Game"));
        Assert.True(Printed("Analytics: event Button MoreGamesClick="));

        // The short wait gives the credits a frame to draw, so the check that Play is gone sees
        // the credits screen rather than the menu.
        Run("click Credit", "wait 0.1");
        Assert.True(Drawn("label", "Music by:"));
        Assert.False(Drawn("button", "Play"));
        // Clicking the credit line opens its site, and Back followed by a wait brings the main
        // buttons back.
        Run("click Go Cart - Kevin MacLeod\\nwww.incompetech.com", "click Back", "wait 0.1");
        Assert.True(Printed("OpenURL: http://incompetech.com"));
        Assert.True(Drawn("button", "Play"));

        Run("click Quit");
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void SoundButtonMutesAndEscapeGoesBackOrQuits()
    {
        Start();
        AudioSource music = Utility.instance.music;
        // Sound sets music volume to 0 and swaps in the NoSound texture. Clicking NoSound restores
        // the volume to 0.4.
        Run("click Sound", "wait 0.1");
        Assert.Equal(0f, music.volume);
        Assert.True(Drawn("texture", "NoSound"));
        Run("click NoSound", "wait 0.1");
        Assert.Equal(0.4f, music.volume);

        Run("click Level Editor");
        Assert.Equal("LevelEditorMenu", Application.loadedLevelName);
        // The first Escape from the editor menu only returns to MainMenu. The second Escape, on
        // MainMenu itself, is the one that requests quit.
        Run("key Escape");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.False(Engine.quitRequested);
        Run("key Escape");
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void SettingsLogInAndOutAndOpenThePrivacyPolicy()
    {
        Start();
        // Each press of Login flips the label between LOGIN and LOGOUT.
        Run("press Settings");
        Assert.Equal("LOGIN", Text("LoginText"));
        Run("press Login");
        Assert.Equal("LOGOUT", Text("LoginText"));
        Run("press Login");
        Assert.Equal("LOGIN", Text("LoginText"));
        Run("press Privacy");
        Assert.True(Printed("OpenURL: http://studio-site.example/page/android-privacy-policy"));
        // Closing settings and moving to the store leaves the Settings object inactive.
        Run("press CloseSettings", "click Store", "wait 0.1");
        Assert.False(Active("Settings"));
    }

    [Fact]
    public void ConsentIsAskedUntilAcceptedAndThenMakesAdsNonPersonalised()
    {
        // On the first start without recorded consent, the GDPR panel is up and no ad request with
        // npa=1 has been printed yet.
        Start(consent: false);
        Assert.True(Active("pnlGDPR"));
        Assert.False(Printed("npa=1"));
        Run("press LinkAdMob");
        Assert.True(Printed("OpenURL: https://support.google.com/admob/answer/6128543?hl=en"));
        Run("press Accept");
        Assert.False(Active("pnlGDPR"));

        // After Accept, a second start with consent: false no longer shows the panel, so the
        // acceptance was kept. The interstitial request now carries npa=1.
        Start(consent: false);
        Assert.False(Active("pnlGDPR"));
        Assert.True(Printed("AdMob: request ADMOB_INTERSTITIAL_UNIT_ID npa=1"));
    }

    [Fact]
    public void DecliningConsentQuits()
    {
        Start(consent: false);
        // Decline both requests quit and stores 0 under GDPR_KEY.
        Run("press Decline");
        Assert.True(Engine.quitRequested);
        Assert.Equal(0, PlayerPrefs.GetInt(GDPRControl.GDPR_KEY));
    }

    /// <summary>
    /// PlayerPrefs key for the last claimed bonus date. ClaimedYesterday writes it as
    /// month/day/year in the invariant culture, so the next Start sees a new day.
    /// </summary>
    const string DateKey = "_key_last_bonus_claimed_date";
    static void ClaimedYesterday() =>
        PlayerPrefs.SetString(DateKey, DateTime.Today.AddDays(-1).ToString("MM/dd/yyyy", CultureInfo.InvariantCulture));

    [Fact]
    public void DailyBonusPaysOnceADayAndMovesToTheNextDay()
    {
        // The first claim pays 50. A second onClaimTodayBonus(false) on the same day leaves Money
        // at 50.
        Start();
        Assert.True(Active("pnlDailyBonus"));
        Run("press Claim");
        Assert.Equal(50, PlayerPrefs.GetInt("Money"));
        Assert.False(Active("pnlDailyBonus"));
        Find<DailyBonusManager>("DailyBonus").onClaimTodayBonus(false);
        Assert.Equal(50, PlayerPrefs.GetInt("Money"));

        // Restarting on the same day hides the panel, and a direct claim still pays nothing.
        Start();
        Assert.False(Active("pnlDailyBonus"));
        Find<DailyBonusManager>("DailyBonus").onClaimTodayBonus(false);
        Assert.Equal(50, PlayerPrefs.GetInt("Money"));

        // With yesterday as the last claim, the panel shows Day2. Doubling through a finished
        // video adds 200 to the earlier 50, giving 250, and the label reports the 200.
        ClaimedYesterday();
        Start();
        Assert.True(Active("Day2"));
        Run("press DoubleBonus", "press WatchVideo");
        Assert.Equal(250, PlayerPrefs.GetInt("Money"));
        Assert.False(Active("pnlDailyBonus"));
        Assert.Equal("you  got  200 points!", Text("PointsLabel"));

        // A skipped double video pays nothing, and the next video is the store's free credits.
        ClaimedYesterday();
        Start();
        UnityEngine.Advertisements.Advertisement.result = UnityEngine.Advertisements.ShowResult.Skipped;
        Run("press DoubleBonus", "press WatchVideo");
        Assert.Equal(250, PlayerPrefs.GetInt("Money"));
        UnityEngine.Advertisements.Advertisement.result = UnityEngine.Advertisements.ShowResult.Finished;
        // After the skipped video, Claim plus the store's free-credit video together take Money
        // from 250 to 600.
        Run("press Claim", "click Store", "wait 0.1", "press FreeCredit", "press VideoAdPlay");
        Assert.Equal(600, PlayerPrefs.GetInt("Money"));
    }

    [Fact]
    public void TheLastBonusDayPaysAndStartsOver()
    {
        // A progress value of 6 is the last bonus day. Claiming it leaves Money at 500 and resets
        // progress to 0.
        PlayerPrefs.SetInt("_key_daily_progress_bonus", 6);
        ClaimedYesterday();
        Start();
        Run("press Claim");
        Assert.Equal(500, PlayerPrefs.GetInt("Money"));
        Assert.Equal(0, PlayerPrefs.GetInt("_key_daily_progress_bonus"));
    }

    [Fact]
    public void AnUnreadableClaimDateAllowsAClaim()
    {
        // A stored date that cannot be parsed is treated as no claim yet, so the panel shows and
        // Claim pays 50.
        PlayerPrefs.SetString(DateKey, "not a date");
        Start();
        Assert.True(Active("pnlDailyBonus"));
        Run("press Claim");
        Assert.Equal(50, PlayerPrefs.GetInt("Money"));
    }

    [Fact]
    public void GameModeMovesTheCameraShowsItsPanelAndIsSaved()
    {
        Start();
        SmoothFollow cam = Camera.main.GetComponent<SmoothFollow>();
        // ClassicMode retargets the camera and saves GAME_MODE 1 at once, but its panel appears
        // only after a one-second wait. ModeBack returns the camera, and the level list title then
        // names classic mode.
        Run("press ClassicMode");
        Assert.Equal("GameModeTarget", cam.target.name);
        Assert.Equal(1, PlayerPrefs.GetInt("GAME_MODE"));
        Assert.False(Active("pnlGameMode"));
        Run("wait 1");
        Assert.True(Active("pnlGameMode"));
        Run("press ModeBack");
        Assert.Equal("MenuTarget", cam.target.name);
        Run("click Play", "wait 0.1");
        Assert.StartsWith("Level Select Classic Mode", Text("LevelsTxt"));
    }

    [Fact]
    public void LevelGridShowsLocksRecordsAndWrapsItsPages()
    {
        // The "level" value of 3 should enable button 04 but not 05. Shots, par and two stars are
        // seeded for level 2 so that its record label and Level2 texture are drawn.
        PlayerPrefs.SetInt("level", 3);
        PlayerPrefs.SetInt("LevelShots2", 4);
        PlayerPrefs.SetInt("LevelPar2", 5);
        PlayerPrefs.SetInt("LevelStars2", 2);
        Start();
        Run("click Play", "wait 0.1");
        Assert.Equal("Level Select Challenge Mode\n1 - 10", Text("LevelsTxt"));
        Assert.Contains(GUI.lastFrame, e => e.kind == "button" && e.text == "04" && e.enabled);
        Assert.Contains(GUI.lastFrame, e => e.kind == "button" && e.text == "05" && !e.enabled);
        Assert.True(Drawn("label", "Shots: 4\nPar: 5"));
        Assert.True(Drawn("texture", "Level2"));
        // Clicking the disabled 05 starts no loading screen.
        Run("click 05");
        Assert.False(Active("Loading_Screen"));

        // Pages hold ten levels and wrap. Left from 1 - 10 gives 41 - 50, and RightButton followed
        // by LevelNext ends on 11 - 20.
        Run("click LeftButton", "wait 0.1");
        Assert.EndsWith("41 - 50", Text("LevelsTxt"));
        Run("click RightButton", "click LevelNext", "wait 0.1");
        Assert.EndsWith("11 - 20", Text("LevelsTxt"));
        // Back on 1 - 10, clicking 04 shows the loading screen. After 1.5 seconds Level4 is loaded
        // with its start prompt.
        Run("click LeftButton", "wait 0.1", "click 04");
        Assert.True(Active("Loading_Screen"));
        Run("wait 1.5");
        Assert.Equal("Level4", Application.loadedLevelName);
        Assert.True(Active("StartLevel"));
        Assert.Equal("Start level", Text("StartLevelText"));
    }

    /// <summary>
    /// Needs the main menu showing. It opens level select, clicks the two-digit level button, waits
    /// out the 1.5-second load and presses StartLevel.
    /// </summary>
    void PlayLevel(string level)
    {
        Run("click Play", "wait 0.1", "click " + level, "wait 1.5", "press StartLevel");
    }

    [Fact]
    public void InterstitialShowsOnEverySecondLoadButNotOnFirstLevelsNorWithoutAds()
    {
        Start();
        // Setting "level" to 10 unlocks the buttons for 01 to 05 used below.
        PlayerPrefs.SetInt("level", 10);
        PlayLevel("01");
        Run("key Escape", "wait 0.1");
        PlayLevel("02");
        // The loads of 01 and 02 show no ad and leave no loading screen behind.
        Assert.False(Printed("showing"));
        Assert.False(Active("Loading_Screen"));
        Run("key Escape", "wait 0.1");
        PlayLevel("03");
        // The third load shows one of the two ad kinds, and the ad hides both the loading screen
        // and the start prompt.
        Assert.True(Printed("AdMob: showing interstitial") || Printed("Unity Ads: showing video"));
        Assert.False(Active("Loading_Screen") || Active("StartLevel"));

        PlayerPrefs.SetInt(MiniGolfConstants.HAS_REMOVED_ADS, 1);
        // Clearing output keeps the earlier "showing" lines from matching the check after ads are
        // removed.
        Engine.output.Clear();
        Run("key Escape", "wait 0.1");
        PlayLevel("04");
        Run("key Escape", "wait 0.1");
        PlayLevel("05");
        Assert.False(Printed("showing"));
        Assert.False(Active("Loading_Screen"));
    }

    [Fact]
    public void LeaderboardsAndAchievementsSignInAndShow()
    {
        Start();
        // Leaderboards signs the player in before showing the boards, and loggedIn stays true for
        // the later calls.
        Run("click Leaderboards");
        Assert.True(Printed("Social: signed in"));
        Assert.True(Printed("Social: leaderboards"));
        Assert.True(PlayServices.I.loggedIn);
        Run("click Achievements");
        Assert.True(Printed("Social: achievements"));

        PlayLevel("01");
        // Skip, a power of 18 and one shot are expected to post a score of 1 and a full
        // first-level achievement.
        Run("press Skip", "slide Power 18", "press Shoot", "wait 1.5");
        Assert.True(Printed("Social: score 1 on LEADERBOARD_LEVEL_1_ID"));
        Assert.True(Printed("Social: achievement ACHIEVEMENT_FIRST_LEVEL_ID 100%"));
    }

    [Fact]
    public void CrossPromoFetchesAnotherGameAndOpensIt()
    {
        // Marking the bonus as claimed today keeps the daily bonus panel from showing on this
        // start.
        PlayerPrefs.SetString(DateKey, DateTime.Today.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture));
        // Passing port 0 lets the system pick a free port. That port then goes into http_proxy, so
        // HTTP clients that honour the variable reach Serve.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var server = new Thread(() => Serve(listener)) { IsBackground = true };
        server.Start();
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        try
        {
            Start();
            // Polls up to 200 times, each time sleeping 50 ms of real time and running 0.1 s of
            // game time, and stops as soon as the fetched thumbnail is drawn.
            for (int i = 0; i < 200 && !Drawn("texture", "golf"); i++)
            {
                Thread.Sleep(50);
                Run("wait 0.1");
            }
            Assert.True(Drawn("label", "Race on!"));
            Assert.True(Drawn("texture", "golf"));
            // The promo click opens the Link of the first game in the list. Opening Settings hides
            // the promo.
            Run("click PromoBackground");
            Assert.True(Printed("OpenURL: market://details?id=com.example.racer"));
            Run("press Settings");
            Assert.False(Drawn("texture", "golf"));
        }
        finally { listener.Stop(); }
    }

    /// <summary>
    /// Answers each connection with a single HTTP/1.1 200 response. The games list is the body when
    /// the request line mentions games.xml, and the three bytes "png" otherwise. Content-Length is
    /// the body's byte count. Any exception ends the loop, including the one AcceptTcpClient throws
    /// once the listener is stopped.
    /// </summary>
    static void Serve(TcpListener listener)
    {
        const string xml = "<games><game id=\"1\"><Link>market://details?id=com.example.racer</Link><promoText>Race on!</promoText>" +
            "<thumbURL>http://promo.example/pro/golf.png</thumbURL></game><game id=\"2\"><Link>market://details?id=com.example.minigolfdino</Link>" +
            "<promoText>Us</promoText><thumbURL>http://promo.example/pro/us.png</thumbURL></game></games>";
        try
        {
            while (true)
            {
                using TcpClient c = listener.AcceptTcpClient();
                using NetworkStream s = c.GetStream();
                var reader = new StreamReader(s);
                string request = reader.ReadLine() ?? "";
                // ReadLine returns "" at the blank line that ends the headers and null at the end
                // of the stream. Either one stops the skip.
                while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                byte[] body = Encoding.UTF8.GetBytes(request.Contains("games.xml") ? xml : "png");
                byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                s.Write(head); s.Write(body);
            }
        }
        catch (Exception) { }
    }

    [Fact]
    public void StoreBrowsesBuysAndSelectsSkins()
    {
        // With 150 Money, the 500 Galaxy ball cannot be bought and Money is unchanged. Two Right
        // presses reach a 100 ball, which buys down to 50 and selects as SelectedObject 1. That
        // ball's mesh then appears in a level.
        PlayerPrefs.SetInt("Money", 150);
        Start();
        Run("click Store", "wait 0.1");
        Assert.Equal("StoreTarget", Camera.main.GetComponent<SmoothFollow>().target.name);
        Assert.Equal("150", Text("Money"));
        Run("press Left");
        Assert.Equal("Galaxy", Selector.instance.CurrentSelectionName());
        Assert.Equal("500", Text("BuyBallCost"));
        Run("press BuyBall");
        Assert.Equal(150, PlayerPrefs.GetInt("Money"));
        Run("press Right", "press Right");
        Assert.Equal("100", Text("BuyBallCost"));
        Assert.False(Active("SelectBall"));
        Run("press BuyBall", "press SelectBall");
        Assert.Equal(50, PlayerPrefs.GetInt("Money"));
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedObject"));
        Run("press Back", "wait 0.1");
        PlayLevel("01");
        Run("press Skip");
        Assert.Equal("BallRed", GameObject.Find("ball(Clone)").GetComponent<MeshFilter>().sharedMesh.name);
    }

    [Fact]
    public void UnlockByVideoUnlocksTheShownSkinWithoutPaying()
    {
        Start();
        // Two Right presses from the first ball show the skin saved under SelectionObject2.
        Run("click Store", "wait 0.1", "press Right", "press Right");
        // A declined unlock is not paid by the next, different video.
        StoreManager.Instance.InitiateUnlock(Selector.instance.currentSelection);
        Run("press VideoAdDeclinePlay", "press FreeCredit", "press VideoAdPlay");
        // The free-credit video pays 200 into an empty balance, both saved and shown, while the
        // skin stays locked.
        Assert.Equal(200, PlayerPrefs.GetInt("Money"));
        Assert.Equal("200", Text("Money"));
        Assert.Equal(0, PlayerPrefs.GetInt("SelectionObject2"));

        StoreManager.Instance.InitiateUnlock(Selector.instance.currentSelection);
        Assert.Equal("Unlock this golf ball by watching an ad?", Text("AdText"));
        // The accepted video unlocks the skin without touching Money, and the store swaps BuyBall
        // for SelectBall.
        Run("press VideoAdPlay");
        Assert.Equal(1, PlayerPrefs.GetInt("SelectionObject2"));
        Assert.Equal(200, PlayerPrefs.GetInt("Money"));
        Assert.True(Active("SelectBall") && !Active("BuyBall"));
    }

    [Fact]
    public void PowerUpsCostCreditsOnlyWhenAffordable()
    {
        // The daily bonus's 50 makes 150, enough for a bounce at once.
        PlayerPrefs.SetInt("Money", 100);
        Start();
        Run("press Claim", "click Store", "wait 0.1", "press btnPowerups", "press BuyExtraShot");
        // At 150 the extra shot is not bought, while the bounce takes all 150. Once Money is 0 the
        // bounce button stops being interactable.
        Assert.Equal(0, PlayerPrefs.GetInt("Upgrade_1"));
        Run("press BuyBounce");
        Assert.Equal(1, PlayerPrefs.GetInt("Upgrade_0"));
        Assert.Equal(0, PlayerPrefs.GetInt("Money"));
        Assert.Equal("1", Text("BuyBounceCount"));
        Assert.False(Find<Button>("BuyBounce").interactable);
    }

    [Fact]
    public void SlowStartTurnsShadowsOffForLaterStarts()
    {
        // At 20 fps the first start saves SHOW_SHADOWS 0 within 1.5 seconds. A later start at 60
        // fps still has shadows off, both in the menu and in a loaded level.
        Application.targetFrameRate = 20;
        Start();
        Run("wait 1.5");
        Assert.Equal(0, PlayerPrefs.GetInt(MiniGolfConstants.SHOW_SHADOWS));
        Application.targetFrameRate = 60;
        Start();
        Assert.Equal(LightShadows.None, Find<Light>("Directional Light").shadows);
        Run("click Play", "wait 0.1", "click 01", "wait 1.5");
        Assert.All(UnityEngine.Object.FindObjectsOfType<Light>(), l => Assert.Equal(LightShadows.None, l.shadows));
    }

    [Fact]
    public void LoadsAreLoggedAsScreens()
    {
        Start();
        Run("click Level Editor");
        // Loading a scene logs an analytics screen event named after that scene.
        Assert.True(Printed("Analytics: screen LevelEditorMenu"));
    }
}
