/*
 * Builds every scene's objects in code when SceneManager reports a load, wiring the game's scripts
 * to new objects and to one another. Register hooks a handler that empties Named, then builds the
 * map for "Level", a bare loader for "TransitionScene" and a level for any other name. Make
 * underlies the helpers Add, Label and Toggle: it registers each object under its name, so a later
 * object with the same name replaces the earlier entry. Sprites outlives scene loads, so Art hands
 * back the same sprite for a name every time.
 */
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using CreativeSpore.SmartColliders;
using EngineHost;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part: builds each scene's objects, as the game's scene files hold them, when
/// SceneManager.sceneLoaded names it. Objects are kept by name in Named for the player's taps.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Entries are overwritten by name: the map makes children "Stars", "New", "1", "2" and "3"
    /// under every level button, so those keys end up holding the last button's objects.
    /// </summary>
    public static readonly Dictionary<string, GameObject> Named = new Dictionary<string, GameObject>();
    public static readonly Dictionary<string, Sprite> Sprites = new Dictionary<string, Sprite>();

    public static void Register() => SceneManager.sceneLoaded += (scene, mode) =>
    {
        // Clearing first keeps lookups from reaching objects of the scene just left.
        Named.Clear();
        if (scene.name == "Level") Map();
        else if (scene.name == "TransitionScene") Make("Loader").AddComponent<TransitionSceneLoader>();
        else Level(scene.name);
    };

    /// <summary>
    /// The tag is set before SetActive, and inactive objects are registered too, so panels made
    /// hidden can still be found in Named.
    /// </summary>
    public static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        var g = new GameObject(name) { tag = tag };
        if (parent != null) g.transform.parent = parent.transform;
        g.SetActive(active);
        return Named[name] = g;
    }

    /// <summary>
    /// Each call makes a new object holding just this component, named and registered through Make.
    /// </summary>
    public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component => Make(name, parent, active: active).AddComponent<T>();
    public static Text Label(string name, GameObject parent, string text = "") { var t = Add<Text>(name, parent); t.text = text; return t; }
    /// <summary>
    /// Returns the cached sprite for a name or makes and caches one, so equal names always give the
    /// same Sprite.
    /// </summary>
    public static Sprite Art(string name) => Sprites.TryGetValue(name, out Sprite s) ? s : Sprites[name] = new Sprite { name = name };
    /// <summary>
    /// Unlike Art, each call makes a new clip.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };

    static GameObject Camera()
    {
        GameObject cam = Make("Main Camera", tag: "MainCamera");
        cam.AddComponent<Camera>();
        return cam;
    }

    static void Audio()
    {
        var sound = Add<SoundManager>("SoundManager");
        sound.otherAudio = sound.gameObject.AddComponent<AudioSource>();
        // The three other source fields get this same AudioSource, so every effect plays through
        // one source.
        sound.propAudio = sound.boxAudio = sound.invincibleAudio = sound.otherAudio;
        // Fills each public AudioClip field with a clip named after the field, so
        // Player_PassLevelFlag gets a clip named "Player_PassLevelFlag".
        foreach (var f in typeof(SoundManager).GetFields())
            if (f.FieldType == typeof(AudioClip)) f.SetValue(sound, Clip(f.Name));
        var music = Add<MusicManager>("MusicManager");
        music.musicAudio = music.gameObject.AddComponent<AudioSource>();
        music.BGM_Title = Clip("BGM_Title");
    }

    static GameObject Toggle(string name, GameObject parent, params string[] children)
    {
        // Makes the parent and one empty child per name, all registered in Named.
        GameObject g = Make(name, parent);
        foreach (string child in children) Make(child, g);
        return g;
    }

    /// <summary>The map scene: player data, world tabs and level buttons, and the menu panels.</summary>
    static void Map()
    {
        Camera();
        Audio();
        GameObject ui = Make("Canvas", tag: "Canvas");
        // The four labels DataShow fills are the ones Program's map printout reads by name.
        var data = Add<DataShow>("DataShow", ui);
        data.openLevelStarText = Label("StarText", ui);
        data.lifeValueText = Label("LifeText", ui);
        data.coinsText = Label("CoinsText", ui);
        data.bulletText = Label("BulletText", ui);

        var panels = Add<PanelSwitch>("PanelSwitch", ui);
        var settings = Add<Settings>("SettingPanel", ui, false);
        settings.musicON = Make("MusicON", settings.gameObject);
        settings.musicOFF = Make("MusicOFF", settings.gameObject);
        settings.soundON = Make("SoundON", settings.gameObject);
        settings.soundOFF = Make("SoundOFF", settings.gameObject);
        var language = Add<LanguageController>("Language", settings.gameObject);
        language.EnglishBtn = Toggle("EnglishBtn", language.gameObject, "EnglishMark");
        language.SimpleChineseBtn = Toggle("SimpleChineseBtn", language.gameObject, "SimpleChineseMark");
        language.DifficultChineseBtn = Toggle("DifficultChineseBtn", language.gameObject, "DifficultChineseMark");
        var title = Toggle("Title", language.gameObject, "English", "SimpleChinese", "DifficultChinese").AddComponent<LanguageTransform>();
        // Toggle has just registered the three language children, so looking them up by name here
        // finds them.
        title.English = Named["English"];
        title.SimpleChinese = Named["SimpleChinese"];
        title.DifficultChinese = Named["DifficultChinese"];
        language.languageTransformList.Add(title.gameObject);
        var titleImage = Add<Image>("TitleImage", language.gameObject).gameObject.AddComponent<LanguageSpriteTransform>();
        titleImage.EnglishSprite = Art("TitleEnglish");
        titleImage.SimpleChineseSprite = Art("TitleSimpleChinese");
        titleImage.DifficultChineseSprite = Art("TitleDifficultChinese");
        language.languageTransformSpriteList.Add(titleImage.gameObject);

        var shop = Add<ShopManager>("ShopPanel", ui, false);
        GameObject s = shop.gameObject;
        shop.maxBulletNumText_English = Label("BulletTextEnglish", s);
        shop.maxBulletNumText_ChineseSimplified = Label("BulletTextSimpleChinese", s);
        shop.maxBulletNumText_ChineseTraditional = Label("BulletTextDifficultChinese", s);
        shop.costPriceBullet = Make("CostPriceBullet", s);
        shop.bulletPriceText = Label("BulletPrice", s, "100");
        shop.lifePriceText = Label("LifePrice", s, "200");
        shop.unlockLevelStarPriceText = Label("StarPrice", s, "300");
        var tips = Add<LifeTips>("LifeTipsPanel", ui, false);
        tips.Tips = new[] { Make("Tip0", tips.gameObject), Make("Tip1", tips.gameObject), Make("Tip2", tips.gameObject) };
        tips.lifeText = Label("LifeTipsText", tips.gameObject);
        panels.settingPanel = settings.gameObject;
        panels.shopPanel = s;
        panels.NotEnoughStarPanel = Make("NotEnoughStarPanel", ui, active: false);
        panels.CostStarUnlockLevelPanel = Make("CostStarPanel", ui, active: false);
        panels.CostStarText = Label("CostStarText", panels.CostStarUnlockLevelPanel);
        panels.allPanels = new[] { settings.gameObject, s, tips.gameObject, panels.NotEnoughStarPanel, panels.CostStarUnlockLevelPanel };

        var menu = Add<MenuManager>("MenuManager", ui);
        menu.unlockSprite = Art("Unlock");
        menu.lockedSprite = Art("Locked");
        menu.btnEffect = Make("BtnEffect", ui);
        menu.levelMaps = new GameObject[4];
        menu.levelMapMenuBtns = new GameObject[4];
        GameObject finger = Make("FingerTip", ui, active: false);
        finger.AddComponent<FingerTip>();
        for (int w = 0; w < 4; w++)
        {
            // Tabs are named "0" to "3", and the buttons' star children "1" to "3" take over those
            // keys later, so each tab is also stored under "Tab" plus its index.
            menu.levelMapMenuBtns[w] = Make(w.ToString(), ui);
            menu.levelMapMenuBtns[w].AddComponent<Image>();
            Named["Tab" + w] = menu.levelMapMenuBtns[w];
            menu.levelMaps[w] = Make("Map" + w, ui);
            // Four buttons per world; for w = 0 they are World1-1, World1-2, World1-3 and
            // World1-Boss.
            foreach (string level in new[] { "1", "2", "3", "Boss" })
            {
                var btn = Add<ChooseLevelBtn>("World" + (w + 1) + "-" + level, menu.levelMaps[w]);
                btn.gameObject.AddComponent<Image>();
                Toggle("Stars", btn.gameObject, "1", "2", "3");
                Make("New", btn.gameObject);
                // Every button shares the one unlock panel, its text, the life tips panel and the
                // finger object.
                btn.CostStarUnlockLevelPanel = panels.CostStarUnlockLevelPanel;
                btn.CostStarText = panels.CostStarText;
                btn.LifeTips = tips.gameObject;
                btn.passBtnLevel = Art("Pass");
                btn.notPassBtnLevel = Art("NotPass");
                btn.notOpenBtnLevel = Art("NotOpen");
                btn.m_fingertip = finger;
            }
        }
    }

    /// <summary>A level scene: camera, managers, HUD and panels, the player and, in World1-1, its items.</summary>
    static void Level(string name)
    {
        GameObject cam = Camera();
        var follow = cam.AddComponent<ProCamera2D>();
        var parallax = cam.AddComponent<ProCamera2DParallax>();
        // Two parallax layers, with masks 1 and 2, each get a camera made as a child of the main
        // camera.
        foreach (int mask in new[] { 1, 2 })
            parallax.ParallaxLayers.Add(new ProCamera2DParallaxLayer { LayerMask = mask, ParallaxCamera = Add<Camera>("ParallaxCamera" + mask, cam) });
        Audio();
        Make("CoinsManager").AddComponent<CoinsManager>();
        Make("BulletManager").AddComponent<BulletManager>();
        Make("ReviveMushroomManager").AddComponent<ReviveMushroomManager>();

        GameObject ui = Make("Canvas", tag: "Canvas");
        ui.AddComponent<RectTransform>().rect = new Rect(0, 0, 16, 9);
        Make("Curtain", ui, "Curtain").AddComponent<Image>().fillAmount = 0;
        var gameUI = Add<GameUImanager>("GameUI", ui);
        gameUI.pausePanel = Make("PausePanel", ui, active: false);
        gameUI.GameOverPanel = Make("GameOverPanel", ui, active: false);
        gameUI.keys = Toggle("Keys", ui, "KeyIcon0", "KeyIcon1", "KeyIcon2");
        var timer = Add<GameTimer>("GameTimer", ui);
        timer.TimerText = Label("TimerText", ui);
        // Builds the normal panel, then the boss panel; child names come from the panel name, so
        // "VectoryPanelTime" and "BossVectoryPanelTime" stay apart in Named.
        foreach (bool boss in new[] { false, true })
        {
            var victory = Add<VectoryManager>(boss ? "BossVectoryPanel" : "VectoryPanel", ui, false);
            victory.m_LevelType = boss ? VectoryManager.LevelType.bossLevel : VectoryManager.LevelType.normalLevel;
            victory.vectoryStars = Toggle(victory.name + "Stars", victory.gameObject, "a", "b", "c");
            victory.surplusTimeText = Label(victory.name + "Time", victory.gameObject);
            victory.vectoryCoinsText = Label(victory.name + "Coins", victory.gameObject);
            if (boss) gameUI.BossLevelVectoryPanel = victory.gameObject; else gameUI.VectoryPanel = victory.gameObject;
        }
        var stars = Add<UnlockLevelStarManager>("StarManager", ui);
        stars.stars = Make("HudStars", ui);
        // The three HUD stars start grey at 0.3 in each channel; Program prints HudStar0's colour
        // after Star1 is taken.
        for (int i = 0; i < 3; i++) Add<Image>("HudStar" + i, stars.stars).color = new Color(0.3f, 0.3f, 0.3f);
        Make("KeysManager").AddComponent<KeysManager>();

        // The player has to exist before the camera can be given its transform to follow.
        Player();
        follow.AddCameraTarget(Named["Player"].transform);
        // Only World1-1 gets the box, the star and the flag; other levels end here.
        if (name != "World1-1") return;
        var box = Add<Box>("CoinBox");
        // The box sits at (5, 3, 0), the star at x 8 and the flag at x 20, all to the right of the
        // player's start at the origin.
        box.transform.position = new Vector3(5, 3, 0);
        box.gameObject.AddComponent<SpriteRenderer>();
        box.coin = CoinPrefab();
        box.hardBoxSprite = Art("HardBox");
        Add<BoxCollider2D>("Star1").transform.position = new Vector3(8, 1, 0);
        Named["Star1"].AddComponent<UnlockLevelStar>();
        Add<BoxCollider2D>("Flag").transform.position = new Vector3(20, 0, 0);
        Named["Flag"].AddComponent<PassLevelTrigger>();
        // The flag gets a child named World1-2, which also puts that name in Named for this scene.
        Make("World1-2", Named["Flag"]);
    }

    public static GameObject CoinPrefab()
    {
        // Tagged "Coins" and given a body, a circle collider, a sprite renderer and the Coins
        // script before the box takes it as its coin.
        GameObject coin = Host.Prefab("Coin");
        coin.tag = "Coins";
        coin.AddComponent<Rigidbody2D>();
        coin.AddComponent<CircleCollider2D>();
        coin.AddComponent<SpriteRenderer>();
        coin.AddComponent<Coins>();
        return coin;
    }

    /// <summary>The player's root with its small body, big body (hidden) and trigger box.</summary>
    static void Player()
    {
        GameObject player = Make("Player", tag: "Player");
        player.AddComponent<SmartPlatformCollider>();
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<BoxCollider2D>();
        var controller = player.AddComponent<SmartPlatformController>();
        foreach (string body in new[] { "Player_Small", "Player_Big" })
        {
            // Each body is tagged with its own name and only the small one starts active; the
            // controller's Start later picks the active body by tag from GameManager's form.
            GameObject g = Make(body, player, body, body == "Player_Small");
            g.AddComponent<Animator>();
            g.AddComponent<PlayerManager>();
        }
        Add<BoxCollider2D>("PlayerBox", player).gameObject.AddComponent<PlayerBoxColliderManager>();
        GameObject axe = Host.Prefab("Axe");
        axe.AddComponent<Rigidbody2D>();
        axe.AddComponent<SpriteRenderer>();
        axe.AddComponent<BoxCollider2D>().isTrigger = true;
        var thrown = axe.AddComponent<Bullet>();
        // The axe is given horizontalSpeed 8 and verticalSpeed 4; the controller clones it on each
        // throw and sets its moveDirection.
        thrown.horizontalSpeed = 8;
        thrown.verticalSpeed = 4;
        controller.bullet = axe;
        controller.smallStarEffect = Host.Prefab("SmallStarEffect");
        controller.bigStarEffect = Host.Prefab("BigStarEffect");
    }
}
