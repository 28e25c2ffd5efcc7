/*
 * Builds the four scenes in code and registers each with Host under a name and build index. Each
 * builder creates GameObjects, adds the game's components to them and fills their fields, either
 * directly or through Set by reflection when a field is private. Menu builds the managers and the
 * menu canvas. The three game scenes share GameScene for the camera and canvas panels, Wire to
 * hand those panels to the player script, and Shop for the weapon carousel. Every Button call
 * records a click target in ClickTargets, which Session.Press reads to decide which object
 * receives a pressed button's message.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using TORBEBEX;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// The four scenes, built in code from the real classes as the editor's scenes would hold them.
/// Art is blank: empty sprites, cube meshes and one-colour textures.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Used as a layer bit in explosion masks (1 &lt;&lt; 12 = 4096) and as the layer of an item's
    /// broken pieces.
    /// </summary>
    public const int DebrisLayer = 12;
    /// <summary>
    /// Its bit joins the wheel's explosion mask, and collisions between this layer and layer 0 are
    /// switched off in KnifeIt.
    /// </summary>
    public const int KnifeLayer = 15;
    public const int FloorLayer = 8;

    // Each button's click target, found by name when pressed; null is the button itself.
    public static readonly Dictionary<GameObject, string> ClickTargets = new Dictionary<GameObject, string>();
    static AudioMixer mixer;

    /// <summary>
    /// Clears ClickTargets so entries from an earlier call do not remain. It then builds a fresh
    /// mixer with levels of -15 and 0, which Session.Show prints as "sounds -15 dB, music 0 dB",
    /// and registers the four builders with indices 0 to 3.
    /// </summary>
    public static void Register()
    {
        ClickTargets.Clear();
        mixer = new AudioMixer();
        mixer.SetFloat("SoundsVolume", -15);
        mixer.SetFloat("MusicVolume", 0);
        Host.RegisterScene("Menu", 0, Menu);
        Host.RegisterScene("ChopIt", 1, ChopIt);
        Host.RegisterScene("CrushIt", 2, CrushIt);
        Host.RegisterScene("KnifeIt", 3, KnifeIt);
    }

    static void Menu()
    {
        // GameManager and AdManager1 share one object, so AdManager1's Awake runs when the menu
        // scene is built.
        GameObject gm = new GameObject("GameManager", typeof(GameManager), typeof(AdManager1));
        gm.GetComponent<GameManager>().Speed = 0.5f;
        GameObject sound = new GameObject("SoundManager", typeof(SoundManager));
        SoundManager sm = sound.GetComponent<SoundManager>();
        sm.sourceMusic = Make("Music", sound, typeof(AudioSource)).GetComponent<AudioSource>();
        sm.sourceSounds = Make("Sounds", sound, typeof(AudioSource)).GetComponent<AudioSource>();
        // Each clip name is used as a SoundManager field name. Set throws if a name has no
        // matching field, so this list must follow SoundManager's fields.
        foreach (string clip in new[] { "ButtonSound", "Table", "Cut", "Crash", "Slow", "Life", "Hurt", "Explosion", "Soundtrack", "GameOverSoundtrack" })
        {
            Set(sm, clip, new AudioClip { name = clip });
        }
        sm.MasterMixer = mixer;

        Camera();
        GameObject level = new GameObject("LevelManager", typeof(LevelManager));
        // The parentless name "Canvas" is what makes Make add a RectTransform, and every child
        // below it then gets one as well.
        GameObject canvas = Make("Canvas", null, typeof(MenuManager));
        MenuManager menu = canvas.GetComponent<MenuManager>();

        menu.MenuUI = Make("MenuUI", canvas);
        Flexible(menu.MenuUI);
        // A press on any of the three game buttons is forwarded to the object named LevelManager.
        Button("ChopItButton", menu.MenuUI, "LevelManager");
        Button("CrushItButton", menu.MenuUI, "LevelManager");
        Button("KnifeItButton", menu.MenuUI, "LevelManager");
        Button("SettingsButton", menu.MenuUI, "Canvas");
        Button("RateButton", menu.MenuUI, "Canvas");
        Button("ShopButton", menu.MenuUI, "Canvas");
        Button("FreeCoins", menu.MenuUI, "Canvas").AddComponent<MoneyButtonCheck>();

        menu.SettingsUI = Make("SettingsUI", canvas);
        Button("SoundButton", menu.SettingsUI, "SoundManager");
        Button("MusicButton", menu.SettingsUI, "SoundManager");
        // A null target keeps the message on the button itself, where the Emoji component receives
        // it.
        Emoji emoji = Button("EmojiButton", menu.SettingsUI, null).AddComponent<Emoji>();
        emoji.EmojiButton = Sprites("EmojiOn", "EmojiOff");
        Button("ContactButton", menu.SettingsUI, null).AddComponent<ContactUs>();
        Button("SettingsBack", menu.SettingsUI, "Canvas");

        menu.ShopUI = Make("ShopUI", canvas);
        Button("ExtraLife", menu.ShopUI, "Canvas").AddComponent<LifeButtonCheck>();
        Button("ShopBack", menu.ShopUI, "Canvas");
        menu.RateUI = Make("RateUI", canvas);
        Button("RateBack", menu.RateUI, "Canvas");
        menu.LifeBonusUI = Make("LifeBonusUI", canvas);
        Label("LifeBonusText", menu.LifeBonusUI, "EXTRA LIFE FOR THE NEXT ROUND");
        Button("LifeBack", menu.LifeBonusUI, "Canvas");
        menu.CoinsBonusUI = Make("CoinsBonusUI", canvas);
        Label("CoinsBonusText", menu.CoinsBonusUI, "+100 COINS");
        Button("CoinsBack", menu.CoinsBonusUI, "Canvas");
    }

    static void ChopIt()
    {
        Round round = GameScene();

        GameObject player = Make("Player", null, typeof(Rigidbody), typeof(BoxCollider), typeof(Cutter));
        player.GetComponent<Rigidbody>().isKinematic = true;
        Box(player, new Vector3(0, 0, 0.3f), new Vector3(1, 0.1f, 0.9f));
        Cutter cutter = player.GetComponent<Cutter>();
        // The cutter moves down from y 2.2 to y 1.45 over the table at x 5.048. Both rotations
        // stay at 90 degrees about X, matching the start rotation set below.
        cutter.initialPos = new Vector3(5.048f, 2.2f, 0);
        cutter.FinalPos = new Vector3(5.048f, 1.45f, 0);
        cutter.initialRotation = cutter.finalRotation = new Vector3(90, 0, 0);
        player.transform.position = cutter.initialPos;
        player.transform.rotation = Quaternion.Euler(90, 0, 0);
        cutter.BlastRadius = 3;
        cutter.ExplosionFroce = 5;
        // Only bodies on the debris layer are in the blast mask, so 1 << 12 gives 4096.
        cutter.explosionLayer = 1 << DebrisLayer;
        cutter.particles = Make("Juice", null, typeof(ParticleSystem));
        cutter.menu = round.Manager;
        Wire(cutter, round);
        // Adds seven children named Knife0 to Knife6 under the player, one for each of the seven
        // shop weapons below.
        cutter.KnifeModels = Models("Knife", player, 7);

        Table();
        Floor floor = Make("Floor", null, typeof(BoxCollider), typeof(Floor)).GetComponent<Floor>();
        Place(floor.gameObject, new Vector3(5.048f, 1, -8), new Vector3(4, 4, 2));
        floor.feedback = round.Feedback;
        floor.player = cutter;

        // Orange is the only item built with juice on. None of these items get a Broken child,
        // unlike the items in CrushIt.
        Spawner(round, Item("Plank", "Object", new Color(0.6f, 0.4f, 0.2f), false, false), Item("Orange", "Object", new Color(1, 0.5f, 0), true, false),
            Item("Time", "Time", Color.cyan, false, false), Item("1UP", "1UP", Color.green, false, false), Item("GameOver", "GameOver", new Color(1, 0, 0), false, false));
        Shop(round, typeof(ChopWeaponsMenu), typeof(BuyWeaponChop), 7, cutter);
    }

    static void CrushIt()
    {
        Round round = GameScene();
        // Each Fill adds an empty label with a score script to an existing panel.
        Fill(round.Fade, "Best", typeof(CrushHighScore1));
        Fill(round.GameUI, "Score", typeof(CrushScore));
        Fill(round.GameOverUI, "HighScore", typeof(CrushHighScoreEndGame));

        GameObject player = Make("Player", null, typeof(Rigidbody), typeof(BoxCollider), typeof(Crusher));
        player.GetComponent<Rigidbody>().isKinematic = true;
        Box(player, new Vector3(0, -0.4f, 0), new Vector3(1, 0.8f, 0.1f));
        Crusher crusher = player.GetComponent<Crusher>();
        crusher.initialPos = new Vector3(5.048f, 2.2f, 0);
        crusher.FinalPos = new Vector3(5.048f, 1.45f, 0);
        player.transform.position = crusher.initialPos;
        crusher.BlastRadius = 3;
        crusher.ExplosionFroce = 5;
        crusher.explosionLayer = 1 << DebrisLayer;
        crusher.menu = round.Manager;
        Wire(crusher, round);
        crusher.CrusherModels = Models("Crusher", player, 8);

        Table();
        FloorCrushIt floor = Make("Floor", null, typeof(BoxCollider), typeof(FloorCrushIt)).GetComponent<FloorCrushIt>();
        Place(floor.gameObject, new Vector3(5.048f, 1, -8), new Vector3(4, 4, 2));
        floor.feedback = round.Feedback;
        floor.player = crusher;

        // Every item here is built with broken set, so each prefab carries an inactive Broken
        // child.
        Spawner(round, Item("Plank", "Object", new Color(0.6f, 0.4f, 0.2f), false, true), Item("Time", "Time", Color.cyan, false, true),
            Item("1UP", "1UP", Color.green, false, true), Item("GameOver", "GameOver", new Color(1, 0, 0), false, true), Item("Bomb", "Bomb", new Color(0, 0, 0), false, true));
        Shop(round, typeof(WeaponsMenu), typeof(BuyWeapon), 8, crusher);
    }

    static void KnifeIt()
    {
        Round round = GameScene();
        Fill(round.Fade, "Best", typeof(KnifeHighScore));
        Fill(round.GameUI, "Score", typeof(KnifeScore));
        Fill(round.GameOverUI, "HighScore", typeof(KnifeHighScoreGO));
        Make("Knives", round.GameUI, typeof(Image));

        // Five knife prefabs tagged Axe, with every axis of the body frozen. The first one becomes
        // the thrower's Knife, and all five become its KnifeModels.
        GameObject[] knives = new GameObject[5];
        for (int i = 0; i < knives.Length; i++)
        {
            knives[i] = Make("Knife" + i, null, typeof(BoxCollider), typeof(Rigidbody), typeof(Knife));
            knives[i].tag = "Axe";
            Box(knives[i], Vector3.zero, new Vector3(0.06f, 0.5f, 0.06f));
            knives[i].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            Host.Prefab(knives[i]);
        }
        GameObject player = Make("Player", null, typeof(KnifePlayer));
        player.transform.position = new Vector3(0, 5, 0);
        KnifePlayer thrower = player.GetComponent<KnifePlayer>();
        thrower.Knife = knives[0];
        thrower.KnifeModels = knives;
        Wire(thrower, round);
        KnifeModel display = Make("KnifeDisplay", null, typeof(KnifeModel)).GetComponent<KnifeModel>();
        // Adds five children, KnifeModel0 to KnifeModel4, as the display's models.
        display.Knives = Models("KnifeModel", display.gameObject, 5);

        GameObject broken = Host.Prefab(Make("BrokenWheel", null, typeof(Destroyed)));
        GameObject burst = Host.Prefab(Make("Burst", null, typeof(Destroyed)));
        WheelSpawner spawner = Make("WheelSpawner", null, typeof(WheelSpawner)).GetComponent<WheelSpawner>();
        spawner.transform.position = new Vector3(0, 2, 0);
        // Every Wheel call builds a separate prefab. Stages 2 and 3 each get a second variant that
        // carries a 1UP or Time pickup.
        spawner.Wheel1Prefab = new[] { Wheel(broken, null, burst) };
        spawner.Wheel2Prefab = new[] { Wheel(broken, null, burst), Wheel(broken, "1UP", burst) };
        spawner.Wheel3Prefab = new[] { Wheel(broken, null, burst), Wheel(broken, "Time", burst) };
        spawner.Wheel4Prefab = new[] { Wheel(broken, null, burst) };
        spawner.Wheel5Prefab = new[] { Wheel(broken, null, burst) };

        // A knife knocked off a stuck one falls through the wheel to the floor.
        Physics.IgnoreLayerCollision(KnifeLayer, 0);
        // The floor sits on layer 8 at y -3 and measures 20 by 20.
        FloorKnife floor = Make("Floor", null, typeof(BoxCollider), typeof(FloorKnife)).GetComponent<FloorKnife>();
        floor.gameObject.layer = FloorLayer;
        Place(floor.gameObject, new Vector3(0, -3, 0), new Vector3(20, 1, 20));
        floor.feedback = round.Feedback;
        Shop(round, typeof(WeaponsMenu1), typeof(BuyWeapon1), 5, thrower);
    }

    // A wheel turning in the Y-Z plane, optionally carrying a pickup at its top.
    static GameObject Wheel(GameObject broken, string pickup, GameObject burst)
    {
        // The Y rotation of -90 turns the collider's 2.4 by 2.4 face from the X-Y plane into the
        // Y-Z plane.
        GameObject wheel = Make("Wheel", null, typeof(BoxCollider), typeof(Wheel));
        Box(wheel, Vector3.zero, new Vector3(2.4f, 2.4f, 0.3f));
        wheel.transform.rotation = Quaternion.Euler(0, -90, 0);
        Wheel w = wheel.GetComponent<Wheel>();
        w.FinalPoint = Vector3.zero;
        w.BlastRadius = 3;
        w.ExplosionFroce = 5;
        // Hits both debris and knives: 4096 | 32768 = 36864.
        w.explosionLayer = (1 << DebrisLayer) | (1 << KnifeLayer);
        // The nine sprites are stored in descending order, so index 0 holds Knives8 and index 8
        // holds Knives0.
        w.KnivesImages = Sprites("Knives8", "Knives7", "Knives6", "Knives5", "Knives4", "Knives3", "Knives2", "Knives1", "Knives0");
        w.DestroyedWheel = broken;
        if (pickup != null)
        {
            // The wheel has a plain Transform, so the pickup gets no RectTransform. At a local
            // height of 1.7 it sits above the wheel's 1.2 half-height.
            GameObject item = Make(pickup, wheel, typeof(BoxCollider), typeof(Rigidbody), typeof(Destructible));
            item.tag = pickup;
            item.transform.localPosition = new Vector3(0, 1.7f, 0);
            Box(item, Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f));
            // The trigger collider together with fully frozen constraints keeps the pickup fixed
            // on the wheel while it still reports overlaps.
            item.GetComponent<BoxCollider>().isTrigger = true;
            item.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            item.GetComponent<Destructible>().Destroyed = burst;
        }
        return Host.Prefab(wheel);
    }

    /// <summary>
    /// Carries the objects made by GameScene to the scene builder, Wire and Shop, which have no
    /// other reference to them.
    /// </summary>
    class Round
    {
        public MainMenuManager Manager;
        public GameObject GameUI, GameOverUI, Fade, Heart, X1, X2, X3, Timebar;
        public Image BonusBar, TimeFill;
        public FeedbackText Feedback;
    }

    // The camera and the canvas with every panel MainMenuManager switches.
    static Round GameScene()
    {
        GameObject cam = Camera();
        cam.AddComponent<CameraVibration>();
        GameObject canvas = Make("Canvas", null, typeof(MainMenuManager));
        MainMenuManager mm = canvas.GetComponent<MainMenuManager>();
        // The field is named "cam" and assigned by reflection, and the CameraVibration component
        // is added just before it is read.
        Set(mm, "cam", cam.GetComponent<CameraVibration>());
        Round r = new Round { Manager = mm };

        // The same panel goes to the manager and to the Round. Flexible then gives it per-index
        // offsets.
        mm.GameUI = r.GameUI = Make("GameUI", canvas);
        Flexible(mm.GameUI);
        r.Heart = Make("Heart", mm.GameUI, typeof(Image));
        r.X1 = Make("X1", mm.GameUI, typeof(Image));
        r.X2 = Make("X2", mm.GameUI, typeof(Image));
        r.X3 = Make("X3", mm.GameUI, typeof(Image));
        r.BonusBar = Make("BonusBar", mm.GameUI, typeof(Image)).GetComponent<Image>();
        r.Timebar = Make("Timebar", mm.GameUI);
        r.TimeFill = Make("TimeFill", r.Timebar, typeof(Image)).GetComponent<Image>();
        Button("PauseButton", mm.GameUI, null).AddComponent<Menu>();

        mm.PauseUI = Make("PauseUI", canvas);
        Button("ResumeButton", mm.PauseUI, "Canvas");
        Button("MenuButton", mm.PauseUI, null).AddComponent<Menu>();
        mm.SecondChanceUI = Make("SecondChanceUI", canvas);
        Button("ReviveButton", mm.SecondChanceUI, "Canvas");
        Button("NoThanksButton", mm.SecondChanceUI, "Canvas");
        mm.GameOverUI = r.GameOverUI = Make("GameOverUI", canvas);
        // mm.coins holds the CoinsEarned component rather than the label object, and Wire later
        // passes it on to the player script.
        mm.coins = Label("Coins", mm.GameOverUI, "0").AddComponent<CoinsEarned>();
        Button("DoubleCoinsButton", mm.GameOverUI, "Canvas");
        Button("RestartButton", mm.GameOverUI, "Canvas");
        Button("HomeButton", mm.GameOverUI, null).AddComponent<Menu>();
        // These two buttons hang directly under the canvas, so Session.Show lists each as its own
        // panel, with its caption as the only part.
        mm.CustomizeButton = Button("CustomizeButton", canvas, "Canvas");
        mm.PlayButton = Button("PlayButton", canvas, "Canvas");
        mm.WeaponSelection = Make("WeaponSelection", canvas);
        // Timer rewrites this "3" every frame with its own TimerInt.
        mm.Timer = Label("Timer", canvas, "3");
        mm.Timer.AddComponent<Timer>();
        mm.Fade = r.Fade = Make("Fade", canvas);
        mm.CoinsBonusUI = Make("CoinsBonusUI", canvas);
        Label("CoinsBonusText", mm.CoinsBonusUI, "COINS DOUBLED");
        Button("ContinueButton", mm.CoinsBonusUI, "Canvas");
        mm.TutorialUI = Make("TutorialUI", canvas);
        Label("TutorialText", mm.TutorialUI, "TAP TO STRIKE");
        Button("TutorialButton", mm.TutorialUI, "Canvas");

        // Three good and two bad feedback sprites, all blank, in the order listed.
        GameObject emoji = Make("Emoji", canvas, typeof(Image), typeof(Animator), typeof(FeedbackText));
        r.Feedback = emoji.GetComponent<FeedbackText>();
        r.Feedback.GoodFeedback = Sprites("Great", "Cool", "Awesome");
        r.Feedback.BadFeedback = Sprites("Oops", "Ouch");
        return r;
    }

    // The life icons, bars, feedback and coins label each player script shows.
    static void Wire(Component player, Round round)
    {
        // Every player script type must declare all nine of these fields under exactly these
        // names, or Set throws while the scene is being built.
        Set(player, "heart", round.Heart);
        Set(player, "X1", round.X1);
        Set(player, "X2", round.X2);
        Set(player, "X3", round.X3);
        Set(player, "Timebar", round.Timebar);
        Set(player, "fillerImage", round.BonusBar);
        Set(player, "fillerTime", round.TimeFill);
        Set(player, "feedback", round.Feedback);
        Set(player, "coins", round.Manager.coins);
    }

    // The weapon shop: carousel with models, prices and buy buttons, and its arrows.
    static void Shop(Round round, Type carouselType, Type buyType, int count, Component player)
    {
        GameObject shop = round.Manager.WeaponSelection;
        GameObject carousel = Make("Carousel", shop);
        Component menu = carousel.AddComponent(carouselType);
        // The models, prices and buttons arrays all have count entries, and index i of each
        // describes the same weapon.
        GameObject[] models = Models("WeaponModel", carousel, count), prices = new GameObject[count], buttons = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            // Prices rise in steps of 100 starting at zero: i = 0 gives "0 COINS" and i = 3 gives
            // "300 COINS".
            prices[i] = Label("Price" + i, carousel, (100 * i) + " COINS");
            buttons[i] = Button("Buy" + i, carousel, null);
            Component buy = buttons[i].AddComponent(buyType);
            // Index and Price are boxed ints, and Set needs the buy script's fields to have
            // matching types. The EQUIPPED label is placed as a child of its buy button.
            Set(buy, "Index", i);
            Set(buy, "Price", 100 * i);
            Set(buy, "price", prices[i]);
            Set(buy, "Equipped", Label("Equipped" + i, buttons[i], "EQUIPPED"));
        }
        Set(menu, "WeaponModels", models);
        Set(menu, "Prices", prices);
        Set(menu, "BuyButton", buttons);
        // Arrow presses are forwarded to the object named Carousel, which holds the carousel
        // script added above.
        Set(menu, "NextButton", Button("NextButton", shop, "Carousel"));
        Set(menu, "PreviousButton", Button("PreviousButton", shop, "Carousel"));
        Set(menu, "player", player);
        Button("CloseShopButton", shop, "Canvas");
    }

    static void Table()
    {
        GameObject table = Make("Table", null, typeof(BoxCollider));
        table.tag = "Table";
        Place(table, new Vector3(5.048f, 0.5f, -1), new Vector3(3, 0.53f, 11.8f));
    }

    static void Spawner(Round round, params GameObject[] prefabs)
    {
        ObjectSpawner spawner = Make("Spawner", null, typeof(ObjectSpawner)).GetComponent<ObjectSpawner>();
        // Shares the x of 5.048 with the cutter, the table and the floor, so spawned items appear
        // on the table's line.
        spawner.transform.position = new Vector3(5.048f, 1.015f, 4);
        spawner.Objects = prefabs;
        round.Manager.spawner = spawner;
    }

    // A plank on the table: cube mesh, kinematic body, one-colour texture; broken model as child 0.
    static GameObject Item(string name, string tag, Color color, bool juice, bool broken)
    {
        // The primitive cube brings the MeshRenderer whose material is read below.
        GameObject item = GameObject.CreatePrimitive(PrimitiveType.Cube);
        item.name = name;
        item.tag = tag;
        item.transform.localScale = new Vector3(1, 0.5f, 1.2f);
        Rigidbody body = item.AddComponent<Rigidbody>();
        body.isKinematic = true;
        body.constraints = RigidbodyConstraints.FreezeAll;
        item.AddComponent<Destructible>();
        Texture2D texture = new Texture2D(128, 128);
        // Fills all 128 × 128 = 16384 pixels with one colour.
        for (int x = 0; x < 128; x++) for (int y = 0; y < 128; y++) texture.SetPixel(x, y, color);
        item.GetComponent<MeshRenderer>().material.mainTexture = texture;
        // Only items tagged "Object" get a Vegetable component. In ChopIt that means the Plank and
        // the Orange.
        if (tag == "Object") item.AddComponent<Vegetable>().Juice = juice;
        if (broken)
        {
            // As the item's first child, the broken model is child 0. It starts inactive and
            // kinematic on the debris layer, at the item's own origin.
            GameObject pieces = Make("Broken", item, typeof(BoxCollider), typeof(Rigidbody), typeof(Destroyed));
            pieces.transform.localPosition = Vector3.zero;
            pieces.tag = "Destroyed";
            pieces.layer = DebrisLayer;
            pieces.GetComponent<Rigidbody>().isKinematic = true;
            pieces.SetActive(false);
        }
        return Host.Prefab(item);
    }

    static GameObject Camera()
    {
        // The full name is needed because this method is itself called Camera.
        GameObject cam = Make("Main Camera", null, typeof(UnityEngine.Camera));
        cam.transform.position = new Vector3(0, 6, 10);
        GameObject background = Make("Background", null, typeof(FlexibleObject));
        Vector3[] positions = new Vector3[8], scales = new Vector3[8];
        // Eight background entries: positions at z 20 to 27 and scales at x 10 to 17. For example,
        // i = 2 gives z 22 and a scale of (12, 20, 1).
        for (int i = 0; i < 8; i++)
        {
            positions[i] = new Vector3(0, 0, 20 + i);
            scales[i] = new Vector3(10 + i, 20, 1);
        }
        Set(background.GetComponent<FlexibleObject>(), "position", positions);
        Set(background.GetComponent<FlexibleObject>(), "scale", scales);
        return cam;
    }

    static void Flexible(GameObject panel)
    {
        Vector4[] offsets = new Vector4[8];
        // Index i lifts the second component by 10·i and lowers the fourth by the same amount, so
        // i = 3 gives (0, 30, 0, -30).
        for (int i = 0; i < 8; i++) offsets[i] = new Vector4(0, 10 * i, 0, -10 * i);
        Set(panel.AddComponent<FlexibleUI>(), "position", offsets);
    }

    static GameObject Make(string name, GameObject parent, params Type[] types)
    {
        List<Type> all = new List<Type>(types);
        // A RectTransform is added first for a parentless "Canvas" or when the parent already has
        // one. So UI objects get RectTransforms, while world objects and audio children keep plain
        // Transforms.
        if (parent == null ? name == "Canvas" : parent.transform is RectTransform) all.Insert(0, typeof(RectTransform));
        GameObject go = new GameObject(name, all.ToArray());
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        return go;
    }

    static GameObject Label(string name, GameObject parent, string text)
    {
        GameObject go = Make(name, parent, typeof(Text));
        go.GetComponent<Text>().text = text;
        return go;
    }

    static GameObject Button(string name, GameObject parent, string target)
    {
        // The child label shares the button's name and shows it as text. Session.Show skips any
        // text equal to its object's name, which hides these captions.
        GameObject go = Make(name, parent, typeof(Image), typeof(Button));
        Label(name, go, name);
        // The indexer overwrites an earlier entry for the same object instead of throwing.
        ClickTargets[go] = target;
        return go;
    }

    static void Fill(GameObject panel, string name, Type script)
    {
        GameObject label = Label(name, panel, "");
        if (script != null) label.AddComponent(script);
    }

    static GameObject[] Models(string name, GameObject parent, int count)
    {
        GameObject[] models = new GameObject[count];
        // Names are the base name plus the index, for example "WeaponModel0" up to "WeaponModel6"
        // when count is 7.
        for (int i = 0; i < count; i++) models[i] = Make(name + i, parent);
        return models;
    }

    static Sprite[] Sprites(params string[] names)
    {
        Sprite[] sprites = new Sprite[names.Length];
        for (int i = 0; i < names.Length; i++) sprites[i] = new Sprite { name = names[i] };
        return sprites;
    }

    static void Box(GameObject go, Vector3 center, Vector3 size)
    {
        go.GetComponent<BoxCollider>().center = center;
        go.GetComponent<BoxCollider>().size = size;
    }

    static void Place(GameObject go, Vector3 position, Vector3 size)
    {
        go.transform.position = position;
        // Moves the object and centres its collider on the object's origin with the given size.
        Box(go, Vector3.zero, size);
    }

    static void Set(object target, string field, object value)
    {
        // Looks the field up on the target's runtime type, public or not. A missing name makes
        // GetField return null, so SetValue then throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
