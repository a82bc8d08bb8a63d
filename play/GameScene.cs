/*
 * Assembles, in code, every object the game runs on: the camera, spawn pools of inactive
 * templates, the player, the managers and a UI canvas whose buttons call into GameManager. The
 * game is then driven in fixed frames of 1/60 second. Load calls Engine.Unload before anything is
 * created, builds through Build and BuildUI, and calls Engine.Load only once the whole tree
 * exists. After that, callers push input through Click and Mouse, which each step one frame so the
 * result is in place when they return, or pass time with Step and Wait. Buttons are registered by
 * name and panels in build order as they are created, so the command loop can find and list them.
 */
using System;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene as the scene file would hold it, then runs it a frame at a time.
/// Sprites and sounds are blank placeholders.
/// </summary>
public class GameScene
{
    /// <summary>
    /// Every frame advances by this fixed time; Wait converts seconds into a count of these frames.
    /// </summary>
    public const float FrameTime = 1f / 60f;
    /// <summary>
    /// The tanker template and the land template both take this value, so they move at the same
    /// speed.
    /// </summary>
    public const float TankerSpeed = 2f;

    /// <summary>
    /// Set by Build and BuildUI; these stay null on a GameScene that was created without Load.
    /// </summary>
    public GameManager gameManager;
    public UIManager uiManager;
    public Camera camera;
    /// <summary>
    /// Keyed by the button object's name. AddButton overwrites an entry with the same name, so
    /// Click reaches whichever button was registered last under that name.
    /// </summary>
    public readonly Dictionary<string, Button> buttons = new Dictionary<string, Button>();
    /// <summary>
    /// Every panel made by Panel, in build order; Program.Show prints the active ones in this
    /// order.
    /// </summary>
    public readonly List<GameObject> panels = new List<GameObject>();

    public static GameScene Load()
    {
        // Unload comes before any object is created, and Load only after Build has finished, so
        // the engine is loaded with the complete tree.
        Engine.Unload();
        var scene = new GameScene();
        scene.Build();
        Engine.Load();
        return scene;
    }

    public void Step(int frames = 1)
    {
        // Zero or a negative count steps nothing, because the loop body never runs.
        for (int i = 0; i < frames; i++) Engine.Step(FrameTime);
    }

    public void Wait(float seconds)
    {
        // The time is rounded to whole frames: 0.5 s is 30 frames and 0.01 s is 0.6 frames, which
        // rounds to 1. Half a frame or less rounds to 0 and steps nothing, and so does a negative
        // time.
        Step((int)Math.Round(seconds / FrameTime));
    }

    public bool Click(string name)
    {
        Button button;
        // Returns false without stepping when no button has that name, or when the button or any
        // of its parents is inactive. A button on a hidden panel therefore can't be clicked.
        if (!buttons.TryGetValue(name, out button) || !button.gameObject.activeInHierarchy) return false;
        // Listeners run in the order AddButton added them. One frame is then stepped so their
        // effects are in place before returning.
        button.onClick.Invoke();
        Step();
        return true;
    }

    public void Mouse(Vector3 screen, bool held)
    {
        // The position and button state are stored first, then one frame runs with them.
        Input.SetMouse(screen, held);
        Step();
    }

    public Vector3 ToScreen(Vector3 world)
    {
        // Uses the camera that Build places at z = -10, giving the screen coordinates that Mouse
        // takes.
        return camera.WorldToScreenPoint(world);
    }

    // ---- building ----

    static Sprite Art(string name) { return new Sprite(name); }

    /// <summary>
    /// Each sprite is named by appending its index: Arts("Arrow", 5) gives Arrow0 to Arrow4. A
    /// count of zero gives an empty array.
    /// </summary>
    static Sprite[] Arts(string name, int count)
    {
        var arts = new Sprite[count];
        for (int i = 0; i < count; i++) arts[i] = Art(name + i);
        return arts;
    }

    /// <summary>
    /// Every built object goes through here. A null parent leaves it at the root, and active false
    /// creates it hidden, which is how templates and effects start.
    /// </summary>
    static GameObject Child(GameObject parent, string name, float x = 0, float y = 0, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        // Set after parenting, so the offset is relative to the parent rather than the world.
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    static Rigidbody2D Body(GameObject go, RigidbodyType2D type)
    {
        Rigidbody2D rig = go.AddComponent<Rigidbody2D>();
        rig.bodyType = type;
        return rig;
    }

    static Collider2D Circle(GameObject go, float radius)
    {
        // Every collider built here is a trigger, so contacts arrive as trigger callbacks such as
        // Item.OnTriggerEnter2D instead of pushing bodies apart.
        Collider2D col = go.AddComponent<Collider2D>();
        col.isTrigger = true;
        col.radius = radius;
        return col;
    }

    static Text Label(GameObject parent, string name, string text = "")
    {
        // The Text sits on its own child named name. Program's Texts listing skips it while its
        // text is empty.
        Text label = Child(parent, name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    Button AddButton(GameObject parent, string name, params UnityAction[] calls)
    {
        Button button = Child(parent, name).AddComponent<Button>();
        // Each call becomes a listener in argument order, which is the order they run on a click.
        foreach (UnityAction call in calls) button.onClick.AddListener(call);
        buttons[name] = button;
        return button;
    }

    GameObject Panel(GameObject canvas, string name, bool active)
    {
        // A panel is a direct child of the canvas; the active flag alone decides whether it starts
        // shown.
        GameObject panel = Child(canvas, name, 0, 0, active);
        panels.Add(panel);
        return panel;
    }

    // A body part with its own rigidbody, trigger and collider of its TYPE_COLLISION.
    static GameObject Part(CharacterBase owner, GameObject parent, string name, float x, float y, TYPE_COLLISION type, float radius)
    {
        GameObject part = Child(parent, name, x, y);
        part.AddComponent<SpriteRenderer>();
        Body(part, RigidbodyType2D.Kinematic);
        Circle(part, radius);
        // Links the part to its collision type and to the character that owns it, so a hit on the
        // part can be traced back to that character.
        CharacterCollider col = part.AddComponent<CharacterCollider>();
        col.type = type;
        col.character = owner;
        return part;
    }

    static GameObject Sprite(GameObject parent, string name, float x, float y)
    {
        // Parts made this way have a renderer but no Rigidbody2D or collider. They move with their
        // parent and are drawn, but have nothing of their own to be hit.
        GameObject go = Child(parent, name, x, y);
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    // The ragdoll every character shares: the root is the body, the parts are its children.
    static T Rig<T>(GameObject parent, string name, Vector3 position) where T : CharacterBase, new()
    {
        GameObject root = Child(parent, name);
        // The root is placed in world space after parenting, while every part below uses offsets
        // local to its parent.
        root.transform.position = position;
        T c = root.AddComponent<T>();
        c.body = root;
        root.AddComponent<SpriteRenderer>();
        // rig and rigBody refer to the same Rigidbody2D.
        c.rig = c.rigBody = Body(root, RigidbodyType2D.Kinematic);
        Circle(root, 0.3f);
        CharacterCollider bodyCollider = root.AddComponent<CharacterCollider>();
        bodyCollider.type = TYPE_COLLISION.BODY;
        bodyCollider.character = c;

        // The offsets are local. The head is 0.6 above the root, and each arm is 0.25 above and
        // 0.05 to one side. A hand hangs 0.3 below its arm, so unrotated it ends at 0.25 - 0.3 =
        // -0.05 relative to the root.
        c.head = Part(c, root, "head", 0, 0.6f, TYPE_COLLISION.HEAD, 0.2f);
        c.leftArm = Part(c, root, "leftArm", 0.05f, 0.25f, TYPE_COLLISION.LEFT_HAND, 0.1f);
        // A hand gets the same collision type as its arm, so a hit on either part reports
        // LEFT_HAND, or RIGHT_HAND on the other side.
        c.leftHand = Part(c, c.leftArm, "leftHand", 0, -0.3f, TYPE_COLLISION.LEFT_HAND, 0.08f);
        c.leftHand1 = Sprite(c.leftHand, "leftHand1", 0, -0.1f);
        c.leftFinger = Sprite(c.leftHand1, "leftFinger", 0, -0.05f);
        c.rightArm = Part(c, root, "rightArm", -0.05f, 0.25f, TYPE_COLLISION.RIGHT_HAND, 0.1f);
        c.rightHand = Part(c, c.rightArm, "rightHand", 0, -0.3f, TYPE_COLLISION.RIGHT_HAND, 0.08f);
        c.rightHand1 = Sprite(c.rightHand, "rightHand1", 0, -0.1f);
        c.rightFinger = Sprite(c.rightHand1, "rightFinger", 0, -0.05f);
        // Legs start 0.35 below the root and lower legs 0.3 further down, so unrotated a lower leg
        // is at -0.65 and its foot at -0.9.
        c.leftLeg = Part(c, root, "leftLeg", 0.08f, -0.35f, TYPE_COLLISION.LEFT_LEG, 0.1f);
        c.leftLegBot = Part(c, c.leftLeg, "leftLegBot", 0, -0.3f, TYPE_COLLISION.LEFT_LEG, 0.1f);
        c.leftFoot = Sprite(c.leftLegBot, "leftFoot", 0.05f, -0.25f);
        c.rightLeg = Part(c, root, "rightLeg", -0.08f, -0.35f, TYPE_COLLISION.RIGHT_LEG, 0.1f);
        c.rightLegBot = Part(c, c.rightLeg, "rightLegBot", 0, -0.3f, TYPE_COLLISION.RIGHT_LEG, 0.1f);
        c.rightFoot = Sprite(c.rightLegBot, "rightFoot", 0.05f, -0.25f);

        // Only parts built by Part have a Rigidbody2D to find; the sprite-only hands, fingers and
        // feet get no rig field.
        c.rigHead = c.head.GetComponent<Rigidbody2D>();
        c.rigLeftArm = c.leftArm.GetComponent<Rigidbody2D>();
        c.rigLeftHand = c.leftHand.GetComponent<Rigidbody2D>();
        c.rigRightArm = c.rightArm.GetComponent<Rigidbody2D>();
        c.rigRightHand = c.rightHand.GetComponent<Rigidbody2D>();
        c.rigLeftLeg = c.leftLeg.GetComponent<Rigidbody2D>();
        c.rigLeftLegBot = c.leftLegBot.GetComponent<Rigidbody2D>();
        c.rigRightLeg = c.rightLeg.GetComponent<Rigidbody2D>();
        c.rigRightLegBot = c.rightLegBot.GetComponent<Rigidbody2D>();

        // Effects start hidden, as children of the root, so they follow the character.
        c.effectFire = Child(root, "effectFire", 0, 0, false);
        c.effectExplosion = Child(root, "effectExplosion", 0, 0, false);
        c.effectPosion = Child(root, "effectPosion", 0, 0, false);
        // Eleven sprites for each skin: name plus "Freeze" with suffixes 0 to 10, and name with
        // suffixes 0 to 10.
        c.arraySpriteChar = Arts(name + "Freeze", 11);
        c.arraySpriteCharDefault = Arts(name, 11);
        return c;
    }

    // An archer: the player or an enemy. The player's bow is in front of him on the right, an
    // enemy's on the left.
    static Character Archer(GameObject parent, string name, Vector3 position, bool isPlayer)
    {
        // Uses the shared ragdoll; the recovery effect and the armour anchor are added only for
        // archers.
        Character c = Rig<Character>(parent, name, position);
        c.effectRecovery = Child(c.body, "effectRecovery", 0, 0, false);
        // The anchor for head armour sits 0.15 above the head and moves with it.
        c.positionArmor = Child(c.head, "positionArmor", 0, 0.15f);
        // The bow's y offset on the left arm is -0.6 for the player and 0.6 for an enemy. The same
        // value is kept in bowPosOrg so it can be referred to later.
        c.bowPosOrg = new Vector3(0, isPlayer ? -0.6f : 0.6f, 0);
        // The bow is a child of the left arm, so it follows the arm's rotation.
        GameObject bow = Child(c.leftArm, "bow", c.bowPosOrg.x, c.bowPosOrg.y);
        c.bowControl = bow.AddComponent<BowControl>();
        c.bowControl.character = c;
        c.bowControl.rig = Body(bow, RigidbodyType2D.Kinematic);
        c.bowControl.bowStringLinerenderer = bow.AddComponent<LineRenderer>();
        bow.AddComponent<SpriteRenderer>();
        // Only the player is built with a shield. It hangs 0.5 to the right of the body and starts
        // inactive, like every ItemPrefab.
        if (isPlayer)
        {
            c.shield = ItemPrefab(c.body, "Shield", ItemType.Shield, 0.4f);
            c.shield.transform.localPosition = new Vector3(0.5f, 0, 0);
        }
        return c;
    }

    static Item ItemPrefab(GameObject parent, string name, ItemType type, float radius)
    {
        // Starts inactive; Item.Init later places and shows it. The kinematic body becomes dynamic
        // only when Item.Release is called.
        GameObject go = Child(parent, name, 0, 0, false);
        Item item = go.AddComponent<Item>();
        item.type = type;
        item.spriteRender = go.AddComponent<SpriteRenderer>();
        item.rig = Body(go, RigidbodyType2D.Kinematic);
        Circle(go, radius);
        return item;
    }

    void Build()
    {
        GameObject cameraObject = Child(null, "Main Camera");
        // The camera is tagged MainCamera and sits 10 units back, looking at the z = 0 plane where
        // everything else is built.
        cameraObject.tag = "MainCamera";
        cameraObject.transform.position = new Vector3(0, 0, -10);
        camera = cameraObject.AddComponent<Camera>();

        GameObject poolObject = Child(null, "Pool");
        SpawnPool pool = poolObject.AddComponent<SpawnPool>();
        // The pool is registered under GameConfig.TextPool. Spawning code looks templates up by
        // object name, as MagicControl does with GameConfig.TextLand and GameConfig.TextMagicBall.
        pool.poolName = GameConfig.TextPool;
        var templates = new List<GameObject>();
        // The enemy archer template is built at the origin without a shield; its isPlayer false
        // also puts its bow on the enemy's side.
        templates.Add(Archer(poolObject, GameConfig.TextArchers, Vector3.zero, false).gameObject);
        // The tanker and the mage reuse the ragdoll. Each adds an Animator on its body, and the
        // tanker also gets TankerSpeed.
        CharRun tanker = Rig<CharRun>(poolObject, GameConfig.TextTanker, Vector3.zero);
        tanker.animator = tanker.body.AddComponent<Animator>();
        tanker.speed = TankerSpeed;
        templates.Add(tanker.gameObject);
        MagicControl magic = Rig<MagicControl>(poolObject, GameConfig.TextMagic, Vector3.zero);
        magic.animator = magic.body.AddComponent<Animator>();
        magic.effectTeleport = Child(magic.body, "effectTeleport", 0, 0, false);
        templates.Add(magic.gameObject);
        LandControl land = Child(poolObject, GameConfig.TextLand).AddComponent<LandControl>();
        land.speed = TankerSpeed;
        land.effectAppear = Child(land.gameObject, "effectAppear", 0, 0, false);
        templates.Add(land.gameObject);
        GameObject arrow = Child(poolObject, GameConfig.TextArrow);
        // Item.OnTriggerEnter2D checks for this tag before it treats a contact as an arrow.
        arrow.tag = GameConfig.TEXT_TAG_ARROW;
        ArrowControl arrowControl = arrow.AddComponent<ArrowControl>();
        arrowControl.rig = Body(arrow, RigidbodyType2D.Kinematic);
        arrowControl.trail = arrow.AddComponent<TrailRenderer>();
        arrowControl.spriteRender = arrow.AddComponent<SpriteRenderer>();
        Circle(arrow, 0.08f);
        templates.Add(arrow);
        templates.Add(ItemPrefab(poolObject, GameConfig.TextApple, ItemType.Apple, 0.25f).gameObject);
        // Shield and armour templates are named by their enum names, for example
        // ItemType.Shield.ToString() gives "Shield".
        templates.Add(ItemPrefab(poolObject, ItemType.Shield.ToString(), ItemType.Shield, 0.4f).gameObject);
        // Counts through the enum values from ArmorHead1 to ArmorHead6. These are consecutive, so
        // this builds six armour templates.
        for (ItemType type = ItemType.ArmorHead1; type <= ItemType.ArmorHead6; type++)
            templates.Add(ItemPrefab(poolObject, type.ToString(), type, 0.22f).gameObject);
        GameObject ball = Child(poolObject, GameConfig.TextMagicBall);
        ball.AddComponent<MagicBall>();
        ball.AddComponent<SpriteRenderer>();
        templates.Add(ball);
        GameObject explosion = Child(poolObject, GameConfig.TextEffExplosion);
        explosion.AddComponent<ParticleSystem>();
        templates.Add(explosion);
        // Every template is hidden before being registered, so it stays idle and unseen until it
        // is spawned.
        foreach (GameObject template in templates)
        {
            template.SetActive(false);
            pool.prefabs.Add(template.transform);
        }

        // A separate pool for floating texts, registered under GameConfig.TextPoolText.
        // MagicControl spawns "TextCoin" from it for its reward text.
        GameObject poolTextObject = Child(null, GameConfig.TextPoolText);
        SpawnPool poolText = poolTextObject.AddComponent<SpawnPool>();
        poolText.poolName = GameConfig.TextPoolText;
        GameObject textCoin = Child(poolTextObject, "TextCoin", 0, 0, false);
        TextDamage textDamage = textCoin.AddComponent<TextDamage>();
        textDamage.txtDamage = textCoin.AddComponent<Text>();
        poolText.prefabs.Add(textCoin.transform);

        GameObject managerObject = Child(null, "GameManager");
        gameManager = managerObject.AddComponent<GameManager>();
        // The player is built outside the pools, at the scene root, at (-7, -2).
        gameManager.player = Archer(null, "Player", new Vector3(-7, -2, 0), true);
        // The tutorial starts inactive; its hand is a plain sprite child.
        Tutorial tutorial = Child(null, "Tutorial", 0, 0, false).AddComponent<Tutorial>();
        tutorial.hand = Sprite(tutorial.gameObject, "hand", 0, 0);
        gameManager.tutorial = tutorial;
        // Five x,y pairs. Each becomes a child of the GameManager object, which sits at the
        // origin, so PosMagic0 to PosMagic4 end up at those world positions.
        float[,] magicPositions = { { 1, 2.5f }, { 3, 3.5f }, { 4.5f, 1.5f }, { 6, 3 }, { 7.5f, 0.5f } };
        for (int i = 0; i < magicPositions.GetLength(0); i++)
            gameManager.arrayPositionMagic.Add(Child(managerObject, "PosMagic" + i, magicPositions[i, 0], magicPositions[i, 1]));
        var skin = new Skin();
        // 15 sprites, one per PART_BODY value, since a Skin is indexed by body part.
        skin.arrSprite = Arts(SkinType.Char1.ToString(), 15);
        gameManager.arrSkin = new[] { skin };
        gameManager.arrSpriteArrow = Arts("Arrow", 5);
        // Six icons, one per TYPE_ARROW value including Null, which the enum describes as the
        // empty slot's icon index.
        gameManager.arrIconArrow = Arts("IconArrow", 6);
        gameManager.arrSpriteBow = new Sprite[3];
        // One sprite per BowType, named by casting the index to the enum: Bow1, Bow2, Bow3.
        for (int i = 0; i < 3; i++) gameManager.arrSpriteBow[i] = Art(((BowType)i).ToString());

        SoundManager sound = Child(null, "SoundManager").AddComponent<SoundManager>();
        sound.sfxSource = Child(sound.gameObject, "Sfx").AddComponent<AudioSource>();
        sound.musicSource = Child(sound.gameObject, "Music").AddComponent<AudioSource>();
        sound.arrClip = new AudioClip[5];
        // One clip per SoundType value, named the same way.
        for (int i = 0; i < 5; i++) sound.arrClip[i] = new AudioClip(((SoundType)i).ToString());
        Child(null, "Profile").AddComponent<Profile>();
        Child(null, "FBAnalytics").AddComponent<FBAnalytics>();

        // BuildUI turns gameManager's methods into listeners. Creating a delegate from a method of
        // a null reference throws, so this must come after gameManager is set.
        BuildUI(tutorial);

        GameObject audioObject = Child(null, "AudioSpawner");
        SpawnPool audioPool = audioObject.AddComponent<SpawnPool>();
        audioPool.poolName = "Audio";
        AudioSource sound1 = Child(audioObject, "Sound1", 0, 0, false).AddComponent<AudioSource>();
        sound1.clip = new AudioClip("Sound1");
        audioPool.prefabs.Add(sound1.transform);
        // The spawner's prefab is the same Sound1 object that is registered in the Audio pool.
        audioObject.AddComponent<ReallySimpleAudioSpawner>().prefab = sound1;

        GameObject particleObject = Child(null, "ParticleSpawner");
        SpawnPool particlePool = particleObject.AddComponent<SpawnPool>();
        particlePool.poolName = "Particles";
        ParticleSystem spark = Child(particleObject, "Spark", 0, 0, false).AddComponent<ParticleSystem>();
        particlePool.prefabs.Add(spark.transform);
        ReallySimpleParticleSpawner particleSpawner = particleObject.AddComponent<ReallySimpleParticleSpawner>();
        // The spawner is given the pool's name, so it looks up the same pool that holds the spark.
        particleSpawner.poolName = particlePool.poolName;
        particleSpawner.prefab = spark;
    }

    void BuildUI(Tutorial tutorial)
    {
        GameObject canvas = Child(null, "Canvas");
        UIManager ui = uiManager = canvas.AddComponent<UIManager>();
        GameManager gm = gameManager;

        // Of the panels built here, only the menu starts shown; the others stay hidden until a
        // button or game code activates them.
        GameObject menu = ui.panelMenu = Panel(canvas, "PanelMenu", true);
        GameObject inGame = Panel(canvas, "PanelInGame", false);
        GameObject shop = Panel(canvas, "PanelShop", false);
        GameObject quest = Panel(canvas, "PanelQuest", false);
        GameObject revive = ui.panelRevive = Panel(canvas, "PanelRevive", false);
        GameObject result = ui.panelResult = Panel(canvas, "PanelResult", false);
        GameObject tutorialPanel = ui.panelTutorial = Panel(canvas, "PanelTutorial", false);
        GameObject rateUs = ui.panelRateUs = Panel(canvas, "PanelRateUs", false);

        // On a click the game starts, the play is logged, and then the menu is swapped for the
        // in-game panel.
        AddButton(menu, "Play", gm.Play, () => FBAnalytics.Instance.OnPlay("Single"), () => menu.SetActive(false), () => inGame.SetActive(true));
        AddButton(tutorialPanel, "TutorialPlay", tutorial.DeActive, () => tutorialPanel.SetActive(false), gm.Play, () => inGame.SetActive(true));

        ui.panelInGame = inGame.AddComponent<PanelInGame>();
        ui.panelInGame.txtScore = Label(inGame, "Score", "0");
        ui.panelInGame.txtCoin = Label(inGame, "Coin", "0");
        ui.panelInGame.arrArrowButton = new ArrowSelect[3];
        for (int i = 0; i < 3; i++)
        {
            ArrowSelect select = null;
            // The lambda captures select while it is still null. It is assigned on the next line,
            // and the closure reads the variable at click time, so a click reaches the
            // ArrowSelect. Declaring select inside the loop gives each of Arrow1 to Arrow3 its own
            // variable.
            Button button = AddButton(inGame, "Arrow" + (i + 1), () => select.OnClick());
            select = ui.panelInGame.arrArrowButton[i] = button.gameObject.AddComponent<ArrowSelect>();
            select.imgSelect = Child(button.gameObject, "Selected", 0, 0, false);
            select.imgIcon = button.gameObject.AddComponent<Image>();
            select.txtCount = Label(button.gameObject, "Count");
        }

        PanelShop panelShop = ui.panelShop = shop.AddComponent<PanelShop>();
        panelShop.txtCoin = Label(shop, "Coin");
        panelShop.txtDescrip = Label(shop, "Description");
        AddButton(menu, "Shop", panelShop.Show, () => FBAnalytics.Instance.OnClickButton("Shop"));
        AddButton(shop, "CloseShop", () => shop.SetActive(false));
        panelShop.panelArmor = Child(shop, "PanelArmor").AddComponent<PanelArmor>();
        panelShop.panelArmor.arrArmor = new ArmorElement[6];
        for (int i = 0; i < 6; i++)
        {
            ArmorElement element = null;
            // Same capture pattern as the arrow buttons. A click buys first, then shows the
            // description.
            Button button = AddButton(panelShop.panelArmor.gameObject, "Armor" + (i + 1), () => element.Buy(), () => element.SetDescription());
            element = panelShop.panelArmor.arrArmor[i] = button.gameObject.AddComponent<ArmorElement>();
            // ArmorHead1 + i covers ArmorHead1 to ArmorHead6, and the prices are 20, 40, 60, 80,
            // 100 and 120.
            element.type = ItemType.ArmorHead1 + i;
            element.price = 20 * (i + 1);
            element.txtDesc = "Head armour " + (i + 1) + ": stops every enemy arrow that hits it while worn";
            ShopElement(button.gameObject, out element.imgButton, out element.imgBG, out element.coin, out element.txtPrice, out element.txtBtnName);
            element.arrSpriteBG = Arts("ArmorBG", 6);
            element.arrSpriteButton = Arts("ArmorButton", 3);
        }
        panelShop.panelBow = Child(shop, "PanelBow").AddComponent<PanelBow>();
        panelShop.panelBow.arrBow = new BowElement[3];
        for (int i = 0; i < 3; i++)
        {
            BowElement element = null;
            Button button = AddButton(panelShop.panelBow.gameObject, "Bow" + (i + 1), () => element.Buy());
            element = panelShop.panelBow.arrBow[i] = button.gameObject.AddComponent<BowElement>();
            element.type = BowType.Bow1 + i;
            // Bow prices are 0, 50 and 100 for Bow1 to Bow3.
            element.price = 50 * i;
            ShopElement(button.gameObject, out element.imgButton, out element.imgBG, out element.coin, out element.txtPrice, out element.txtBtnName);
            element.arrSpriteBG = Arts("BowBG", 6);
            element.arrSpriteButton = Arts("BowButton", 3);
        }
        panelShop.btnArrowSelect2 = ArrowSlot(shop, "Slot2");
        panelShop.btnArrowSelect3 = ArrowSlot(shop, "Slot3");

        ui.panelQuest = quest.AddComponent<PanelQuest>();
        ui.panelQuest.txtQuest = Label(quest, "Message");
        AddButton(quest, "QuestOk", () => quest.SetActive(false));

        // Revive calls the game first and then hides the panel; Skip hides the panel first and
        // then calls GameOver.
        AddButton(revive, "Revive", gm.Rivive, () => revive.SetActive(false));
        AddButton(revive, "Skip", () => revive.SetActive(false), gm.GameOver);

        ui.txtScore = Label(result, "Score");
        ui.txtBestScore = Label(result, "Best");
        // Home hides the result panel, returns the game to its menu state and shows the menu
        // again.
        AddButton(result, "Home", () => result.SetActive(false), gm.MainMenuState, () => menu.SetActive(true));

        AddButton(rateUs, "Rate", () => FBAnalytics.Instance.OnClickRateUs("Rate"), () => rateUs.SetActive(false));
        AddButton(rateUs, "Later", () => FBAnalytics.Instance.OnClickRateUs("Later"), () => rateUs.SetActive(false));
    }

    static void ShopElement(GameObject go, out Image imgButton, out Image imgBG, out GameObject coin, out Text txtPrice, out Text txtBtnName)
    {
        // The background image goes on the button object itself; the button image, coin icon and
        // two labels are children. The out parameters hand each one straight to the element's
        // fields.
        imgBG = go.AddComponent<Image>();
        imgButton = Child(go, "Button").AddComponent<Image>();
        coin = Child(go, "CoinIcon");
        txtPrice = Label(go, "Price");
        txtBtnName = Label(go, "Label");
    }

    BtnArrowSelect ArrowSlot(GameObject shop, string name)
    {
        BtnArrowSelect slot = null;
        // Captures slot before it is assigned, as the arrow buttons do; the click reads it once it
        // is set.
        Button button = AddButton(shop, name, () => slot.OnClick());
        slot = button.gameObject.AddComponent<BtnArrowSelect>();
        slot.img = button.gameObject.AddComponent<Image>();
        return slot;
    }
}
