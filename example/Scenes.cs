/*
 * Each builder makes its objects through Obj, which switches each one off and queues it in built
 * with the state it should end in. Components can then be added and wired while nothing has woken.
 * Activate switches the queued objects on in creation order, so Engine calls Awake and OnEnable on
 * each object meant to be active only after every field is set. Prefab objects skip the queue and
 * are taken out of the scene. A builder must end with Activate, or its objects stay asleep and its
 * queue carries into the next build.
 */
using System.Collections.Generic;
using EZCameraShake;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the Menu and Game scenes from the game's own classes, as Unity loads them from the
/// scene files: every object is made inactive, its fields filled, then the scene's objects are
/// activated in order, so each Awake finds what it looks up. Blank clips, sprites and fonts stand
/// for the art.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Both builders share this list. Obj fills it and Activate empties it. The bool is the state
    /// given at activation, so false leaves the object off, and its behaviours get no Awake until
    /// something else activates it.
    /// </summary>
    static readonly List<(GameObject go, bool active)> built = new List<(GameObject, bool)>();

    /// <summary>Registers both scenes, loads one, and runs the frame at whose end it is built and
    /// the scene's first frame (Start).</summary>
    public static void Load(string name)
    {
        // Each call overwrites the same two entries, so calling Load again does no harm.
        Engine.RegisterScene("Menu", BuildMenu);
        Engine.RegisterScene("Game", BuildGame);
        // LoadScene only records the name. The first frame ends by removing the current objects
        // and running the builder. The second frame runs Start on the new behaviours ahead of
        // their first FixedUpdate and Update.
        SceneManager.LoadScene(name);
        Engine.Frame(2);
    }

    public static void BuildMenu()
    {
        Common();
        Obj("Click").AddComponent<Click>();
        // The shop, buying, not-enough and +50 panels start off and Activate leaves them off, so
        // their components wake only once the game activates them.
        GameObject mainPanel = Obj("MainMenu"), shopPanel = Obj("ShopPanel", false), buyingPanel = Obj("BuyingPanel", false),
            notEnoughPanel = Obj("NotEnoughPanel", false), here50 = Obj("+50", false);

        var mainMenu = mainPanel.AddComponent<MainMenu>();
        // Label puts the text on a child of the panel. Program.Show lists a label only when every
        // parent is active, so ShopCoins under the hidden shop panel is not listed.
        mainMenu.highscoreText = Label("Highscore", mainPanel);
        mainMenu.coins = Label("Coins", mainPanel);
        mainMenu.coinsShop = Label("ShopCoins", shopPanel);
        mainMenu.here50 = here50;
        mainMenu.menu = mainPanel;
        mainMenu.shop = shopPanel;
        var menu = mainPanel.AddComponent<Menu>();
        menu.audioMixer = new AudioMixer { name = "Mixer" };
        menu.volSlider = Obj("Volume").AddComponent<Slider>();
        // Setting the slider's value reaches SetVolume through this listener. The stub Slider
        // raises the event only when the value actually changes.
        menu.volSlider.onValueChanged.AddListener(menu.SetVolume);
        menu.musicToggle = Obj("Quality").AddComponent<Toggle>();
        mainPanel.AddComponent<Animator>();
        var slide = mainPanel.AddComponent<ShopAnimCtrl>();
        slide.shopMenu = shopPanel;
        slide.mainMenu = mainPanel;

        var buy = buyingPanel.AddComponent<BuyCharacter>();
        buy.buyingCharacterGO = buyingPanel;
        buy.shopGO = shopPanel;
        buy.notEnough = notEnoughPanel;
        var shop = shopPanel.AddComponent<Shop>();
        shop.buying = buyingPanel;
        shop.coins = Label("ShopBalance", shopPanel);
        // Fields are looked up by name. For "knight", the preview goes into BuyCharacter.knight
        // and Shop.knightBuy, and the label goes into BuyCharacter.coinsKnight, with the first
        // letter raised to upper case. Renaming such a field makes GetField return null, so
        // SetValue throws when the scene loads rather than at compile time.
        foreach (string character in new[] { "explorer", "knight", "ninja", "soldier", "chief" })
        {
            GameObject preview = Obj(character + "Preview", false);
            typeof(BuyCharacter).GetField(character).SetValue(buy, preview);
            typeof(BuyCharacter).GetField("coins" + char.ToUpper(character[0]) + character.Substring(1)).SetValue(buy, Label(character + "Coins", buyingPanel));
            typeof(Shop).GetField(character + "Buy").SetValue(shop, preview);
        }
        // The selected / not selected indicators and price labels.
        foreach (var field in typeof(Shop).GetFields())
        {
            if (field.FieldType == typeof(GameObject) && field.GetValue(shop) == null)
            {
                field.SetValue(shop, Obj(field.Name));
            }
        }

        var notEnough = notEnoughPanel.AddComponent<NotEnough>();
        notEnough.coinsText = Label("NotEnoughCoins", notEnoughPanel);
        notEnough.shop = shopPanel;
        notEnough.here50 = here50;

        Obj("IconPreview").AddComponent<IconPreview>().icons = new[] { new Sprite(), new Sprite(), new Sprite() };
        Characters(Obj("Characters"));
        Activate();
    }

    public static void BuildGame()
    {
        Common();
        GameObject pause = Obj("PauseButton"), pausePanel = Obj("PausePanel", false), endScreen = Obj("EndScreen");
        Obj("PauseMenu").AddComponent<PauseMenu>().pauseMenuUI = pausePanel;
        GameObject end = Obj("DeathMenu");
        var deathMenu = end.AddComponent<DeathMenu>();
        deathMenu.scoreText = Label("EndScore", end);
        deathMenu.yourscoreText = Label("YourScore", end);
        deathMenu.continueButton = Obj("Continue", false, parent: end).AddComponent<Button>();
        deathMenu.noThanks = Obj("NoThanks", false, parent: end).AddComponent<Button>();
        deathMenu.playAgain = Obj("PlayAgain", false, parent: end).AddComponent<Button>();

        GameObject player = Obj("Player", tag: "Player");
        player.AddComponent<CharacterController>();
        // Prefab keeps the effect out of the scene, so it never wakes and is never found by a
        // search; only copies made from it with Instantiate run.
        player.AddComponent<Player>().deathEffect = Prefab("DeathEffect");
        var score = player.AddComponent<Score>();
        score.pause = pause;
        score.menu = endScreen;
        score.scoreText = Label("Score");
        score.deathMenu = deathMenu;

        GameObject playerGFX = Obj("PlayerGFX", tag: "PlayerGFX");
        playerGFX.AddComponent<Animator>();
        playerGFX.AddComponent<PlayerAnimCtrl>();
        var steps = playerGFX.AddComponent<PlayerSounds>();
        steps.footStep = Clip("Footstep1");
        steps.footStep2 = Clip("Footstep2");
        steps.audioS = playerGFX.AddComponent<AudioSource>();
        Characters(playerGFX);

        GameObject dino = Obj("Dino", tag: "Dino");
        // The dino starts 2 units behind the runner, which stands at the origin because Obj sets
        // no position.
        dino.transform.position = new Vector3(0, 0, -2);
        dino.AddComponent<Collider>();
        dino.AddComponent<DinoMotor>();
        var dropBox = dino.AddComponent<DropBox>();
        // The collider and BoxDestroy are added to a prefab, and Engine.Enable skips prefab
        // objects, so BoxDestroy wakes only on clones.
        dropBox.box = Prefab("Box", "Box");
        dropBox.box.AddComponent<Collider>();
        dropBox.box.AddComponent<BoxDestroy>();
        dropBox.dino = dino;
        dino.AddComponent<DinoEat>();

        GameObject dinoGFX = Obj("DinoGFX", tag: "DinoGFX");
        dinoGFX.AddComponent<Animator>();
        dinoGFX.AddComponent<DinoAnimCtrl>();
        dinoGFX.AddComponent<BiteHandler>();
        var dinoSounds = dinoGFX.AddComponent<AudioSource>();
        var walk = dinoGFX.AddComponent<DinoWalk>();
        walk.walk = Clip("DinoStep1");
        walk.walk2 = Clip("DinoStep2");
        walk.audioS = dinoSounds;
        var bite = dinoGFX.AddComponent<BiteSound>();
        bite.bite = Clip("Bite");
        bite.audioS = dinoSounds;

        GameObject trees = Obj("Trees", tag: "Trees"), background = Obj("Background", tag: "Background");
        trees.AddComponent<Animator>();
        trees.AddComponent<GameOverAnim>();
        background.AddComponent<Animator>();
        background.AddComponent<BackgroundGameOverAnim>();
        GameObject cloud = Obj("Cloud");
        cloud.transform.position = new Vector3(-13, 15, 8);
        // A 180 degree turn about y reverses the cloud's local x and z. Rotating (1, 0, 0) by
        // Euler(0, 180, 0) gives (-1, 0, 0), so a Translate along its x moves it toward negative
        // world x.
        cloud.transform.rotation = Quaternion.Euler(0, 180, 0);
        cloud.AddComponent<MoveLeftCycle>();

        GameObject meteor = Prefab("Meteor", "Meteor");
        meteor.AddComponent<Rigidbody2D>();
        meteor.AddComponent<Collider>();
        meteor.AddComponent<BoxToSwipe>().boxGlowingPrefab = Prefab("BoxGlowing");
        meteor.AddComponent<MeteorToDino>();
        // BoxSpawner starts off, and MeteorSpawnerOff holds it in its spawner field, so the
        // BTSspawner on it wakes only when that object is activated.
        GameObject spawner = Obj("Spawner", tag: "Spawner"), boxSpawner = Obj("BoxSpawner", false);
        spawner.AddComponent<MeteorSpawnerOff>().spawner = boxSpawner;
        var spawnPoints = new Transform[3];
        // SpawnPoint0 is at (0, 1, 0) pitched -20 degrees, SpawnPoint1 at (0, 1, 4) level, and
        // SpawnPoint2 at (0, 1, 8) pitched 20 degrees about x.
        for (int i = 0; i < spawnPoints.Length; i++)
        {
            spawnPoints[i] = Obj("SpawnPoint" + i).transform;
            spawnPoints[i].position = new Vector3(0, 1, 4 * i);
            spawnPoints[i].rotation = Quaternion.Euler(20 * i - 20, 0, 0);
        }
        var spawn = boxSpawner.AddComponent<BTSspawner>();
        spawn.boxPrefab = meteor;
        spawn.spawnPoints = spawnPoints;
        Obj("MeteorTrigger").AddComponent<MeteorTrigger>();

        GameObject obstacle = Obj("Obstacle");
        obstacle.transform.position = new Vector3(0, 0, 6);
        obstacle.AddComponent<ObstacleDestroy>().destroyEffect = Prefab("ObstacleEffect");

        var tiles = new GameObject[2];
        for (int i = 0; i < tiles.Length; i++)
        {
            tiles[i] = Prefab("Tile" + i, "Ground");
            tiles[i].AddComponent<TileMotor>();
        }
        Obj("Ground").AddComponent<TileRespawner>().TilePrefabs = tiles;

        GameObject camera = Obj("Main Camera");
        camera.transform.position = new Vector3(0, 3, -8);
        camera.AddComponent<CameraShaker>();
        Activate();
    }

    /// <summary>The sound manager and the frame rate setting, in both scenes.</summary>
    static void Common()
    {
        var sounds = new List<Sound>();
        foreach (string name in new[] { "Click", "MeteorHit", "ObstacleDestroy" })
        {
            sounds.Add(new Sound { name = name, clip = Clip(name), volume = 0.7f, pitch = 1.2f });
        }
        var audioManager = Obj("AudioManager").AddComponent<AudioManager>();
        audioManager.sounds = sounds.ToArray();
        audioManager.mixerGroup = new AudioMixerGroup();
        Obj("FPS").AddComponent<FPS>();
    }

    /// <summary>The six character models in Index order, under a CharacterSelection.</summary>
    static void Characters(GameObject go)
    {
        // The component is added before the six model children, and all of them are queued before
        // Activate, so by the parent's Awake the children are attached in array order, with index
        // 0 being adventurer.
        go.AddComponent<CharacterSelection>();
        foreach (string model in new[] { "adventurer", "chief", "explorer", "knight", "ninja", "soldier" })
        {
            Obj(model, parent: go);
        }
    }

    static GameObject Obj(string name, bool active = true, string tag = "Untagged", GameObject parent = null)
    {
        // The object is switched off before any component is added, so the Engine.Enable call
        // inside Attach finds it inactive and nothing wakes yet.
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent?.transform);
        go.SetActive(false);
        built.Add((go, active));
        return go;
    }

    /// <summary>
    /// A prefab is not queued and is removed from Engine's object list. Activate, FindWithTag and
    /// the frame loop never see it, and its components never wake; only the live copies made by
    /// Engine.Clone run.
    /// </summary>
    static GameObject Prefab(string name, string tag = "Untagged") => Engine.Prefab(new GameObject(name) { tag = tag });

    static Text Label(string name, GameObject parent = null) => Obj(name, parent: parent).AddComponent<Text>();

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static void Activate()
    {
        // Objects are activated in creation order, so each object's components wake after those of
        // every earlier object. SetActive(false) on an object that is already off does nothing, so
        // objects queued as inactive stay asleep.
        foreach (var (go, active) in built)
        {
            go.SetActive(active);
        }
        built.Clear();
    }
}
