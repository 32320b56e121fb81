// The MainMenu scene and the Music prefab, as their files would hold them: every object, field and
// button wiring the menu, store and service scripts expect.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Static builders for the MainMenu scene and the Music prefab; nothing here keeps state between
/// calls, and each call creates a fresh set of objects.
/// </summary>
public static class MainMenuScene
{
    /// <summary>
    /// Pairs the name "Music" with BuildMusic, as the other scene classes do for their own prefabs.
    /// </summary>
    public static void RegisterPrefabs()
    {
        Resources.Register("Music", BuildMusic);
    }

    /// <summary>Kept across loads: music, loading screens, ads and play services.</summary>
    static Object BuildMusic()
    {
        GameObject g = Build.Obj("Music");
        // The AudioSource is handed to Utility below through util.music, so the same source is the
        // one Utility sees.
        AudioSource music = g.AddComponent<AudioSource>();
        music.volume = 0.4f;
        music.loop = true;
        Utility util = g.AddComponent<Utility>();
        util.music = music;
        util.loadingTexture = Build.Asset<Texture2D>("Loading");
        g.AddComponent<MuteButton>();
        Loading_Manager lm = g.AddComponent<Loading_Manager>();
        g.AddComponent<Ad>();
        UnityAdsControl ads = g.AddComponent<UnityAdsControl>();
        g.AddComponent<PlayServices>();

        // The loading canvas is a child of the Music object, so its screens and the ad dialog
        // belong to that object. Build.Ui's default anchors (0,0)-(1,1) stretch each panel over
        // its parent.
        Transform canvas = Build.Ui("LoadingCanvas", g.transform).transform;
        lm.Loading_Screen = Build.Ui("Loading_Screen", canvas, active: false);
        Build.Text("LoadingText", lm.Loading_Screen.transform, "Loading...");
        lm.Black_Screen = Build.Ui("Black_Screen", canvas, active: false);
        lm.Button_Screen = Build.Ui("Button_Screen", canvas, active: false);
        // The button calls Show_Ad_Now on the Loading_Manager with no arguments. Its label is a
        // child Text, stored in startLevelButton.
        Button start = Build.Button("StartLevel", lm.Button_Screen.transform, lm, "Show_Ad_Now");
        lm.startLevelButton = Build.Text("StartLevelText", start.transform);

        // The ad dialog starts hidden. Its two buttons call VideoAdPlay and VideoAdDeclinePlay on
        // the same UnityAdsControl whose UIControl and textbox are set here.
        ads.UIControl = Build.Ui("AdDialog", canvas, active: false);
        ads.textbox = Build.Text("AdText", ads.UIControl.transform);
        Build.Button("VideoAdPlay", ads.UIControl.transform, ads, "VideoAdPlay");
        Build.Button("VideoAdDeclinePlay", ads.UIControl.transform, ads, "VideoAdDeclinePlay");
        return g;
    }

    public static void Scene()
    {
        // Targets of the menu camera: 0 the main menu, 1 the store, 2 the game mode view.
        Transform menuTarget = Build.Obj("MenuTarget").transform;
        // The store and mode targets sit 10 units to either side of the menu target at the origin.
        // Their order in the targets array below fixes the indices 0, 1 and 2.
        Transform storeTarget = Build.Obj("StoreTarget", null, 10, 0, 0).transform;
        Transform modeTarget = Build.Obj("GameModeTarget", null, -10, 0, 0).transform;
        GameObject cam = Build.Obj("Main Camera", null, 0, 5, -20);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        SmoothFollow follow = cam.AddComponent<SmoothFollow>();
        follow.targets = new[] { menuTarget, storeTarget, modeTarget };

        GameObject light = Build.Obj("Directional Light", null, 0, 10, 0);
        light.AddComponent<Light>();
        light.AddComponent<QualityManager>();
        GameObject utils = Build.Obj("MobileUtils");
        utils.AddComponent<LightController>();
        utils.AddComponent<MobileUtilsScript>();

        // Ball skins, shown one at a time at the store target.
        Selector selector = Build.Obj("Selector", storeTarget).AddComponent<Selector>();
        // names, costs and colors are parallel arrays indexed by the same i, and the loop runs
        // over names.Length. A shorter costs or colors array would throw IndexOutOfRangeException.
        // For example, i = 2 gives "Gold", costing 200, with the mesh "BallGold" in yellow.
        string[] names = { "Classic", "Red", "Gold", "Stripes", "Galaxy" };
        int[] costs = { 0, 100, 200, 300, 500 };
        Color[] colors = { Color.white, Color.red, Color.yellow, Color.blue, Color.black };
        selector.objects = new Selector.SelectionObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            // Every skin is a child of the Selector at local position zero, and the Selector sits
            // at StoreTarget's origin, so all skins share the point (10, 0, 0).
            selector.objects[i].gameObject = Build.Mesh("Skin" + i, selector.transform, "Ball" + names[i], colors[i]);
            selector.objects[i].name = names[i];
            selector.objects[i].creditCost = costs[i];
        }
        Build.Obj("StoreManager").AddComponent<StoreManager>();

        CrossPromoOldGUI promo = Build.Obj("CrossPromo").AddComponent<CrossPromoOldGUI>();
        promo.background = Build.Asset<Texture2D>("PromoBackground");
        promo.gS = Build.Asset<GUISkin>("TP");

        GameObject canvasObj = Build.Ui("Canvas", null);
        canvasObj.AddComponent<Canvas>();
        canvasObj.AddComponent<CanvasScaler>();
        Transform canvas = canvasObj.transform;
        UIMain uiMain = canvasObj.AddComponent<UIMain>();
        Build.Text("LevelsTxt", canvas);

        // Main panel: the game modes and the settings button.
        GameModeManager modes = Build.Obj("GameModeManager").AddComponent<GameModeManager>();
        modes.gameModeCameraTarget = modeTarget;
        uiMain.pnlMain = Build.Ui("pnlMain", canvas);
        // Each mode button carries two persistent calls, added in this order: SetGameMode with the
        // mode index (0 for challenge, 1 for classic), then SetGameModeTarget.
        Build.Button("ChallengeMode", uiMain.pnlMain.transform, modes, "SetGameMode", 0).Call(modes, "SetGameModeTarget");
        Build.Button("ClassicMode", uiMain.pnlMain.transform, modes, "SetGameMode", 1).Call(modes, "SetGameModeTarget");
        modes.goInitialDetail = Build.Ui("pnlGameMode", canvas, active: false);
        Build.Text("GameModeInfo", modes.goInitialDetail.transform, "Challenge: beat the par. Classic: count your shots.");
        // Going back both calls SetGameModeTargetMain and hides the detail panel itself through
        // SetActive(false).
        Build.Button("ModeBack", modes.goInitialDetail.transform, modes, "SetGameModeTargetMain")
            .Call(modes.goInitialDetail, "SetActive", false);

        UISettings settings = canvasObj.AddComponent<UISettings>();
        // The Settings and CloseSettings buttons both call ToggleSettingsPanel. The panel is built
        // active.
        settings.btnSettings = Build.Button("Settings", canvas, settings, "ToggleSettingsPanel").gameObject;
        settings.pnl = Build.Ui("pnlSettings", canvas);
        // btnText is the Text inside the Login button and starts as "LOGIN".
        settings.btnText = Build.Text("LoginText", Build.Button("Login", settings.pnl.transform, settings, "ToggleLogin").transform, "LOGIN");
        Build.Button("Privacy", settings.pnl.transform, settings, "PrivacyPolicy");
        Build.Button("CloseSettings", settings.pnl.transform, settings, "ToggleSettingsPanel");

        // These are added to the canvas in this order. In uGUI a later sibling draws over earlier
        // ones, so the consent panel ends up on top of the daily-bonus panel.
        BuildStore(canvasObj, uiMain);
        BuildDailyBonus(canvas);
        BuildConsent(canvas);

        // The IMGUI menus swap on this object: MenuMain, MenuSelection, MenuLevelSelection.
        Build.Obj("Menu").AddComponent<MenuMain>();
    }

    static void BuildStore(GameObject canvasObj, UIMain uiMain)
    {
        UIStore store = canvasObj.AddComponent<UIStore>();
        // A single panel object is stored in both UIMain.pnlStore and UIStore.pnlStore.
        GameObject pnl = uiMain.pnlStore = store.pnlStore = Build.Ui("pnlStore", canvasObj.transform, active: false);
        Transform p = pnl.transform;
        store.pnlPowerups = Build.Ui("pnlPowerups", p);
        // The two tab buttons pass the powerups panel itself as the argument. btnBalls disables it
        // and btnPowerups enables it.
        store.btnBalls = Build.Button("btnBalls", p, store, "GameObjectDisable", store.pnlPowerups);
        store.btnPowerups = Build.Button("btnPowerups", p, store, "GameObjectEnable", store.pnlPowerups);
        Build.Button("Left", p, store, "ChangeSelection", -1);
        Build.Button("Right", p, store, "ChangeSelection", 1);
        store.selectBall = Build.Button("SelectBall", p, store, "SelectBall");
        // This is the Image that Build.Button added to the SelectBall button. The select and
        // selected sprites are loaded beside it.
        store.selectBallImage = store.selectBall.GetComponent<Image>();
        store.select = Build.Asset<Sprite>("Select");
        store.selected = Build.Asset<Sprite>("Selected");
        store.buyBall = Build.Button("BuyBall", p, store, "UnlockBall");
        store.buyBallCost = Build.Text("BuyBallCost", store.buyBall.transform);
        store.freeCredit = Build.Button("FreeCredit", p, store, "TryFreeCreditByVideoAd").gameObject;
        store.money = Build.Text("Money", p);
        store.removeAdsButton = Build.Button("RemoveAds", p, null, null);
        Build.Button("Back", p, null, null).gameObject.AddComponent<UtilityUI>();
        // The Back button is looked up by name under the store panel to get its UtilityUI. Only
        // one child there is named "Back".
        Button back = p.Find("Back").GetComponent<Button>();
        back.Call(back.GetComponent<UtilityUI>(), "LoadMainMenu");

        string[] upgrades = { "BuyBounce", "BuyExtraShot", "BuyGhost" };
        Button[] buy = new Button[3];
        for (int i = 0; i < 3; i++)
        {
            buy[i] = Build.Button(upgrades[i], store.pnlPowerups.transform, null, null);
            UIUseUpgradeButton u = buy[i].gameObject.AddComponent<UIUseUpgradeButton>();
            // The cast relies on the enum order matching the array: 0 is Bounce, 1 is ExtraShot
            // and 2 is Ghost. The in-game upgrade buttons in LevelScene use the same order. Each
            // Buy call also gets i as its argument.
            u.upgrade = (UIUpgrades.Upgrade)i;
            u.amountU = Build.Text(upgrades[i] + "Count", buy[i].transform);
            buy[i].Call(u, "Buy", i);
        }
        store.buyU1 = buy[0]; store.buyU2 = buy[1]; store.buyU3 = buy[2];
    }

    static void BuildDailyBonus(Transform canvas)
    {
        DailyBonusManager bonus = Build.Obj("DailyBonus").AddComponent<DailyBonusManager>();
        bonus.UIContainer = Build.Ui("pnlDailyBonus", canvas);
        Transform p = bonus.UIContainer.transform;
        bonus.dailyBonusPoints = new[] { 50, 100, 150, 200, 250, 300, 500 };
        // The day list is sized from dailyBonusPoints, so it holds one row per day, seven in all.
        // Each row starts hidden. For example, i = 2 makes "Day3" with the text "Day 3: 150".
        bonus.goDailyBonusList = new GameObject[bonus.dailyBonusPoints.Length];
        for (int i = 0; i < bonus.goDailyBonusList.Length; i++)
        {
            bonus.goDailyBonusList[i] = Build.Ui("Day" + (i + 1), p, active: false);
            Build.Text("Day" + (i + 1) + "Points", bonus.goDailyBonusList[i].transform, "Day " + (i + 1) + ": " + bonus.dailyBonusPoints[i]);
        }
        // Claim calls onClaimTodayBonus(false) and then hides the whole bonus container.
        Build.Button("Claim", p, bonus, "onClaimTodayBonus", false).Call(bonus.UIContainer, "SetActive", false);
        Build.Button("DoubleBonus", p, bonus, "onDoubleRewardByVideo");
        bonus.UIUnityDialog = Build.Ui("pnlDoubleBonus", canvas, active: false);
        Build.Text("DoubleBonusText", bonus.UIUnityDialog.transform, "Watch a video to double today's bonus?");
        // WatchVideo calls onDoubleTodaysBonus and then hides the dialog. NoThanks only hides it.
        Build.Button("WatchVideo", bonus.UIUnityDialog.transform, bonus, "onDoubleTodaysBonus").Call(bonus.UIUnityDialog, "SetActive", false);
        Build.Button("NoThanks", bonus.UIUnityDialog.transform, bonus.UIUnityDialog, "SetActive", false);
        bonus.pointsContainer = Build.Ui("PointsNotice", canvas);
        bonus.pointsLabel = Build.Text("PointsLabel", bonus.pointsContainer.transform);
    }

    static void BuildConsent(Transform canvas)
    {
        GameObject pnl = Build.Ui("pnlGDPR", canvas);
        GDPRControl gdpr = pnl.AddComponent<GDPRControl>();
        // The GDPR control's uiGDPR is its own panel.
        gdpr.uiGDPR = pnl;
        gdpr.uiLoading = Build.Ui("GDPRLoading", pnl.transform, active: false);
        // contentText and verticalScrollBar are set by reflection through Build.Set, which also
        // reaches private fields in base classes. A misspelled name leaves the field null, so
        // SetValue throws.
        gdpr.Set("contentText", Build.Text("ConsentText", pnl.transform, "We care about your privacy and data security."));
        gdpr.Set("verticalScrollBar", Build.Ui("ConsentScrollbar", pnl.transform).AddComponent<Scrollbar>());
        Build.Button("Accept", pnl.transform, gdpr, "OnSaveButtonPressed");
        Build.Button("Decline", pnl.transform, gdpr, "OnDeclineButtonPressed");
        string[] links = { "LinkPrivacy", "LinkAdMob", "LinkFirebase", "LinkUnityAds" };
        // Each link button calls openLink with its index in links, from 0 for LinkPrivacy to 3 for
        // LinkUnityAds.
        for (int i = 0; i < links.Length; i++) Build.Button(links[i], pnl.transform, gdpr, "openLink", i);
    }
}
