// The scenes "loading", "main", "shop" and "about", built in code the way the editor's scene files hold them: objects,
// names, tags, components, the public fields the scripts read, prefabs for the pool (inactive objects, as templates)
// and blank placeholder art (sprites, textures and clips that are only names).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each scene builder starts with Host.Clear and then creates its objects through Obj, so
/// Host.objects and Host's button table hold only the current scene; the helpers at the end build
/// the pieces the scenes share.
/// </summary>
static class Scenes
{
    /// <summary>
    /// Host.Start calls this before SceneManager.LoadScene, so all four names are added before any
    /// load; each name is paired with the method that builds that scene.
    /// </summary>
    internal static void Register()
    {
        SceneManager.AddScene("loading", Loading);
        SceneManager.AddScene("main", MainScene);
        SceneManager.AddScene("shop", Shop);
        SceneManager.AddScene("about", About);
    }

    static void Loading()
    {
        // Host's name and button tables are emptied first, so the previous scene's commands cannot
        // be pressed here and Obj fills the tables afresh.
        Host.Clear();
        Obj("Loading").AddComponent<LoadingSceneController>();
        Label("Splash Text", Canvas("Splash"), "Loading...");
    }

    static void MainScene()
    {
        Host.Clear();
        var cam = Obj("Main Camera");
        cam.AddComponent<Animator>();
        cam.AddComponent<CameraController>();
        Obj("Start Setup").AddComponent<StartSetup>();
        Obj("Audio Music Src").AddComponent<AudioSource>();
        var sound = Obj("Audio Sound Src").AddComponent<AudioSource>();
        var gpg = Obj("Play Services").AddComponent<PlayServicesController>();
        var ads = Obj("Ad Controller").AddComponent<AdController>();
        var start = Obj("Start Controller").AddComponent<StartController>();

        // Prefabs for the pool.
        var explosion = Prefab("Explosion");
        explosion.AddComponent<ParticleSystem>();
        var dust = Prefab("Dust");
        dust.AddComponent<ParticleSystem>();
        var coin = Mover(Prefab("Coin", "Money"), 0.8f, -10);
        coin.AddComponent<TargetJoint2D>();
        coin.AddComponent<MoneyMagnettedController>();
        var log = Prefab("Log", "Wood");
        Look(log, "log");
        log.AddComponent<BoxCollider2D>().size = new Vector2(0.9f, 0.3f);
        // The truck is a Cars-tagged car of speed 9 with a 1 by 1.6 box instead of the 0.9 by 1.8
        // default.
        var truck = Car("Car13", "Cars", 9, true, explosion, 1, 1.6f);
        truck.AddComponent<Animator>().events["Car13activated"] = "Wood";
        truck.AddComponent<SpawnWood>().wood = log;
        // The zone is placed at (0, -3.5) before it is parented, and the truck prefab sits at the
        // origin, so the zone stays 3.5 units below the truck; Clone copies children, so each
        // truck copy gets its own zone.
        var zone = Obj("Car13 Trigger", truck, 0, -3.5f);
        var zoneBox = zone.AddComponent<BoxCollider2D>();
        zoneBox.size = new Vector2(1, 4);
        zoneBox.isTrigger = true;
        zone.AddComponent<Car13Controller>();
        // Speed is 2.5 + 0.5 i, so Car A1 gets 3.0 and Car A7 gets 6.0; these are the only cars
        // built with heading false.
        var carsA = Enumerable.Range(1, 7).Select(i => Car("Car A" + i, "Cars", 2.5f + i * 0.5f, false, explosion)).ToArray();
        foreach (var car in carsA) car.AddComponent<Despawner>();
        // Speeds run from 8 for Car B1 to 13 for Car B6.
        var carsB = Enumerable.Range(1, 6).Select(i => Car("Car B" + i, "Cars", 7 + i, true, explosion)).ToArray();
        var rocket = Car("Rocket", "Rocket", 6, true, explosion, 0.4f, 1);

        var bg = Obj("Background");
        var road = bg.AddComponent<BackgroundController>();
        road.speed = 12;
        // Ten placeholder textures in a fixed order; only their names show, on the road line of
        // Host.Screen.
        road.backgrounds = new[] { "sand", "sand-green", "green", "green-yellow", "yellow", "yellow-white", "white", "white-deep", "deep white", "deep-sand" }
            .Select(n => new Texture { name = n }).ToArray();
        road.snowParticles = Obj("Snow");
        road.snowParticles.AddComponent<ParticleSystem>();
        // Three road pieces stacked 16 units apart, at y 0, 16 and 32, under Background.
        road._rend1 = Obj("Road 1", bg, 0, 0).AddComponent<Renderer>();
        road._rend2 = Obj("Road 2", bg, 0, 16).AddComponent<Renderer>();
        road._rend3 = Obj("Road 3", bg, 0, 32).AddComponent<Renderer>();
        road._gpg = gpg;

        var startCanvas = Canvas("Start Canvas");
        var icon = startCanvas.AddComponent<CarIconController>();
        icon.carIcon = Obj("Car Icon", startCanvas).AddComponent<Image>();
        // Nine sprites named car0 to car8; the player controller below gets this same array, not a
        // copy.
        icon.carSprites = Sprites("car", 9);
        var soundController = startCanvas.AddComponent<SoundController>();
        // Commands name what the press does: the Sound On button is pressed with mute and calls
        // SoundOff, and Sound Off with unmute.
        soundController.onBut = Btn("Sound On", startCanvas, "mute", soundController.SoundOff);
        soundController.offBut = Btn("Sound Off", startCanvas, "unmute", soundController.SoundOn);
        // The alert is built hidden, and Host.Screen skips hidden objects.
        gpg.alertConnection = Label("Connection Alert", startCanvas, "No connection").gameObject;
        gpg.alertConnection.SetActive(false);
        Btn("Play", startCanvas, "play", () => { ads.CountSession(); start.StartIntro(); });
        Btn("Shop", startCanvas, "shop", () => start.LoadScene("shop"));
        Btn("About", startCanvas, "about", () => start.LoadScene("about"));
        Btn("Leaderboard", startCanvas, "leaderboard", gpg.GPGLoginLeaderBoard);
        Btn("Achievements", startCanvas, "achievements", gpg.GPGLoginAchievs);

        // The player is tagged Player and stands at (0, -3); its sprite, shield, nitro and magnet
        // children are all placed at that same point.
        var player = Obj("Player", null, 0, -3, "Player");
        Obj("PlayerSprite", player, 0, -3).AddComponent<SpriteRenderer>();
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<BoxCollider2D>().size = new Vector2(0.9f, 1.8f);
        var pc = player.AddComponent<PlayerController>();
        var incas = Obj("Incas Car", null, 0, 1);
        Look(incas, "incas");
        incas.AddComponent<Animator>();
        var incasController = incas.AddComponent<IncasController>();

        var introCanvas = Canvas("Intro Canvas");
        // The press starts the game first and only then sets off the Incas explosion.
        var detonator = Btn("Detonator", introCanvas, "push", () => { start.StartGame(); incasController.IncasExplosion(); });
        var nice = Canvas("Nice");
        Label("Nice Text", nice, "NICE!");

        var mainCanvas = Canvas("Main Canvas");
        var score = Label("Score", mainCanvas, "0");
        var money = Label("Money", mainCanvas, "0");
        // Steering takes two commands on one object, left-down and later left-up, so a hold is
        // left-down, a wait, then left-up; both are refused together when Left is hidden or not
        // interactable.
        var left = Btn("Left", mainCanvas, "left-down", pc.controllerLeftDown);
        Host.Button("left-up", left, pc.controllerLeftUp);
        var right = Btn("Right", mainCanvas, "right-down", pc.controllerRightDown);
        Host.Button("right-up", right, pc.controllerRightUp);

        var crashCanvas = Canvas("Crash Canvas");
        var crashScore = Label("Crash Score", crashCanvas, "0");
        var runMoney = Label("Run Money", crashCanvas, "0");
        var newHigh = Label("New High Score", crashCanvas, "NEW HIGH SCORE!").gameObject;
        var reward = crashCanvas.AddComponent<CrashReward>();
        var rewardButton = Btn("Reward", crashCanvas, "reward", reward.ShowRewardedAd);
        reward.alert = Label("No Ad Alert", crashCanvas, "No ad ready").gameObject;
        reward.alert.SetActive(false);
        Btn("Restart", crashCanvas, "restart", () => start.LoadScene("main"));

        // Game Manager carries both GameScore and MoneyController; CrashReward is given the whole
        // object.
        var gameManager = Obj("Game Manager");
        var gameScore = gameManager.AddComponent<GameScore>();
        gameScore.newhighscoreObject = newHigh;
        gameScore.rewardButton = rewardButton;
        gameScore._gpg = gpg;
        gameScore.scoreText = score;
        gameScore.crashscoreText = crashScore;
        gameScore.runmoneyText = runMoney;
        var moneyController = gameManager.AddComponent<MoneyController>();
        moneyController.moneyTextObject = money.gameObject;
        reward.gameManager = gameManager;

        // The helicopter is built hidden at (-2.11, 4.5) and handed to HeliController, which sits
        // on Spawner next to MoneySpawner.
        var heli = Obj("Heli", null, -2.11f, 4.5f);
        Look(heli, "heli");
        heli.AddComponent<Animator>();
        heli.SetActive(false);
        var spawner = Obj("Spawner");
        var moneySpawner = spawner.AddComponent<MoneySpawner>();
        moneySpawner.moneyPrefab = coin;
        // Four coin lanes at x -2.4, -0.8, 0.8 and 2.4, all at y 10.
        moneySpawner.spawnPositions = new[] { -2.4f, -0.8f, 0.8f, 2.4f }.Select(x => new Vector3(x, 10, 0)).ToArray();
        var heliController = spawner.AddComponent<HeliController>();
        heliController.heliObject = heli;
        heliController.projectilePrefab = rocket;
        heliController._gpg = gpg;
        var spawnerA = Obj("SpawnerA");
        var a = spawnerA.AddComponent<SpawnerA>();
        // SpawnerA uses the two outer lanes at y -9 and only the A cars.
        a.spawnPosition1 = new Vector3(-2.4f, -9, 0);
        a.spawnPosition2 = new Vector3(2.4f, -9, 0);
        a.carPrefabs = carsA;
        var spawnerB = Obj("SpawnerB");
        var b = spawnerB.AddComponent<SpawnerB>();
        // SpawnerB uses the two inner lanes, x -1.2 and 1.2, at y 12.
        b.spawnPosition1 = new Vector3(-1.2f, 12, 0);
        b.spawnPosition2 = new Vector3(1.2f, 12, 0);
        // Thirteen prefabs in a fixed order: Car B1 to B5 at indices 0 to 4, Police 1 and 2 at 5
        // and 6, the truck at 7, the three power-ups at 8 to 10, the Bridge at 11 and Car B6 at
        // 12; only the Bridge has a trigger box.
        b.carPrefabs = carsB.Take(5).Concat(new[]
        {
            Car("Police 1", "Police", 14, true, explosion), Car("Police 2", "Police", 14, true, explosion), truck,
            PowerUp("PowerUp1"), PowerUp("PowerUp2"), PowerUp("PowerUp3"),
            Car("Bridge", "Bridge", 10, true, explosion, 0.9f, 0.9f, true), carsB[5],
        }).ToArray();
        // Two Despawner-tagged bars, 12 wide, at y 14 and -14, beyond every spawn point above (y
        // 12 at most, -9 at least).
        Obj("Despawner Top", null, 0, 14, "Despawner").AddComponent<BoxCollider2D>().size = new Vector2(12, 1);
        Obj("Despawner Bottom", null, 0, -14, "Despawner").AddComponent<BoxCollider2D>().size = new Vector2(12, 1);

        start.startCanvas = startCanvas;
        start.mainCanvas = mainCanvas;
        start.introCanvas = introCanvas;
        start.crashCanvas = crashCanvas;
        start.bg = bg;
        start.player = player;
        start.incasCar = incas;
        start.sayNice = nice;
        // The detonator gets its Animator only here, after Btn made it, and its Button component
        // is passed on as pushButton.
        start._detAnimator = detonator.AddComponent<Animator>();
        start.gameManager = gameManager;
        start.spawner = spawner;
        start.spawnerA = spawnerA;
        start.spawnerB = spawnerB;
        start.pushButton = detonator.GetComponent<Button>();
        start.leftGuide = Label("Left Guide", mainCanvas, "hold to steer left").gameObject;
        start.rightGuide = Label("Right Guide", mainCanvas, "hold to steer right").gameObject;
        start._cam = cam;

        incasController.explosionPrefab = explosion;
        incasController.moneyPrefab = coin;
        incasController.explosionSound = Clip("explosion");
        incasController._audio = sound;

        pc.steeringSpeed = 6;
        pc.carSprites = icon.carSprites;
        pc._gpg = gpg;
        var shield = Obj("Shield", player, 0, -3);
        shield.AddComponent<Animator>();
        Look(shield, "shield");
        var nitro = Obj("Nitro", player, 0, -3);
        nitro.AddComponent<ParticleSystem>();
        var magnet = Obj("Magnet", player, 0, -3);
        Look(magnet, "magnet");
        // Only Magnet is built hidden; puEffects follows the same shield, nitro, magnet order as
        // powerUpSounds.
        magnet.SetActive(false);
        pc.puEffects = new[] { shield, nitro, magnet };
        pc.particleDust = dust;
        pc.explosionPrefab = explosion;
        pc.crashedSprite = new Sprite { name = "crashed" };
        pc._audioSound = sound;
        pc.explosionSound = incasController.explosionSound;
        pc.steerSound = Clip("steer");
        pc.moneySound = Clip("coin");
        pc.powerUpSounds = new[] { Clip("shield"), Clip("nitro"), Clip("magnet") };
        pc.moneyFloating = Floating("+10 coins");
        pc.scoreFloating = Floating("+10 points");
        pc._moneyScript = moneyController;
        pc._scoreScript = gameScore;
        pc._cam = cam;
        pc.spawnerA = spawnerA;
        pc.spawnerB = spawnerB;
        pc.spawner = spawner;
        pc.mainCanvas = mainCanvas;
        pc.crashCanvas = crashCanvas;
    }

    static void Shop()
    {
        Host.Clear();
        var canvas = Canvas("Shop Canvas");
        var sounds = canvas.AddComponent<ShopSounds>();
        sounds.clickSound = Clip("click");
        sounds._uiSound = Obj("UI Sound").AddComponent<AudioSource>();
        var shop = canvas.AddComponent<ShopController>();
        shop.moneyText = Label("Money", canvas, "0");
        // Index i of take and buy belongs to car i; buy[0] is null because car 0 has no buy
        // button.
        Action[] take = { shop.SetZero, shop.SetOne, shop.SetTwo, shop.SetThree, shop.SetFour, shop.SetFive, shop.SetSix, shop.SetSeven };
        Action[] buy = { null, shop.BuyOne, shop.BuyTwo, shop.BuyThree, shop.BuyFour, shop.BuyFive, shop.BuySix, shop.BuySeven };
        shop.usedButtons = new GameObject[8];
        shop.takeButtons = new GameObject[8];
        shop.buyButtons = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            shop.usedButtons[i] = Label("Car " + i, canvas, "in use").gameObject;
            // Commands are take-0 to take-7 and buy-1 to buy-7; the gold car's take button below
            // is take-8.
            shop.takeButtons[i] = Btn("Take " + i, canvas, "take-" + i, Click(sounds, take[i]));
            // Car 0 gets a plain object named Buy 0 with no Button, so the buyButtons array still
            // has eight entries.
            shop.buyButtons[i] = i == 0 ? Obj("Buy 0", canvas) : Btn("Buy " + i, canvas, "buy-" + i, Click(sounds, buy[i]));
        }
        // GetComponent finds no Button on Buy 0, so element 0 of buyButtonsBut is null, while
        // elements 1 to 7 hold Button components.
        shop.buyButtonsBut = shop.buyButtons.Select(o => o.GetComponent<Button>()).ToArray();
        // Premium slots go in-use label, take button, buy label; the buy slot is only a label, so
        // it has no command.
        shop.premiumButtons = new[]
        {
            Label("Gold Car", canvas, "in use").gameObject,
            Btn("Take Gold", canvas, "take-8", Click(sounds, shop.SetGold)),
            Label("Buy Gold", canvas, "premium, in the store").gameObject,
        };
        // The effect starts hidden and its Ok button is its child, so ok is refused as hidden
        // until reward shows the effect.
        var effect = Obj("Reward Effect", canvas);
        Label("Reward Text", effect, "+200 coins!");
        effect.SetActive(false);
        var disabler = canvas.AddComponent<RewardEffectDisabler>();
        disabler.rewardEffect = effect;
        Btn("Ok", effect, "ok", Click(sounds, disabler.SwitchOff));
        // RewardPlayer runs before the effect is shown, and Click plays the sound last.
        Btn("Reward", canvas, "reward", Click(sounds, () => { shop.RewardPlayer(); effect.SetActive(true); }));
        Btn("Reset", canvas, "reset", Click(sounds, shop.AllReset));
        Btn("Back", canvas, "back", Click(sounds, shop.BackToMenu));
    }

    static void About()
    {
        Host.Clear();
        var canvas = Canvas("About Canvas");
        var about = canvas.AddComponent<AboutController>();
        Label("About Text", canvas, "A car game. Made with Unity.");
        Btn("Back", canvas, "back", about.ExitAbout);
        Btn("Link", canvas, "link", about.LinkToPixel);
    }

    /// <summary>
    /// The position is set before the parent, and setting a parent does not move the object, so x
    /// and y are world coordinates. A later object with the same name replaces the earlier one in
    /// Host.objects.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, y, 0);
        o.transform.parent = parent?.transform;
        Host.objects[name] = o;
        return o;
    }

    /// <summary>
    /// The Canvas component marks a root that Host.Screen prints as one line, with everything
    /// beneath it.
    /// </summary>
    static GameObject Canvas(string name)
    {
        var canvas = Obj(name);
        canvas.AddComponent<Canvas>();
        return canvas;
    }

    static Text Label(string name, GameObject parent, string text)
    {
        var label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The command is tied to this object, so Host.Press checks this object's activity and its
    /// Button; registering the same command again replaces the earlier entry.
    /// </summary>
    static GameObject Btn(string name, GameObject parent, string command, Action press)
    {
        var button = Obj(name, parent);
        button.AddComponent<Button>();
        Host.Button(command, button, press);
        return button;
    }

    /// <summary>
    /// The press runs first and the click sound after it, for every shop button wrapped here.
    /// </summary>
    static Action Click(ShopSounds sounds, Action press) => () => { press(); sounds.ClickSound(); };

    /// <summary>
    /// An inactive template is skipped by the engine loop, FindObjectsOfType and Host.Screen; only
    /// copies made from it become active.
    /// </summary>
    static GameObject Prefab(string name, string tag = "Untagged")
    {
        var prefab = Obj(name, null, 0, 0, tag);
        prefab.SetActive(false);
        return prefab;
    }

    /// <summary>
    /// Art is a named placeholder only; Host.Screen prints the sprite's name in square brackets.
    /// </summary>
    static void Look(GameObject o, string sprite) => o.AddComponent<SpriteRenderer>().sprite = new Sprite { name = sprite };

    static Sprite[] Sprites(string name, int count) => Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();

    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// The defaults give the same 0.9 by 1.8 solid box as the player; trigger is set only for the
    /// Bridge.
    /// </summary>
    static GameObject Car(string name, string tag, float speed, bool heading, GameObject explosion, float width = 0.9f, float height = 1.8f, bool trigger = false)
    {
        var car = Prefab(name, tag);
        Look(car, name);
        car.AddComponent<Rigidbody2D>();
        var box = car.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        var ai = car.AddComponent<AiCarController>();
        ai.speed = speed;
        ai.heading = heading;
        ai.explosionPrefab = explosion;
        return car;
    }

    /// <summary>A pickup that the road carries down with FlotingsMover, back to the pool at the bottom despawner.</summary>
    static GameObject Mover(GameObject o, float size, int speed)
    {
        Look(o, o.name);
        o.AddComponent<Rigidbody2D>();
        o.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
        o.AddComponent<FlotingsMover>().speed = speed;
        o.AddComponent<Despawner>();
        return o;
    }

    /// <summary>
    /// A power-up is tagged with its own name, so PowerUp1 carries the tag PowerUp1.
    /// </summary>
    static GameObject PowerUp(string name) => Mover(Prefab(name, name), 0.8f, -10);

    /// <summary>
    /// Unlike Mover, a floating text gets no box and no Despawner, and moves at speed 4 instead of
    /// -10.
    /// </summary>
    static GameObject Floating(string name)
    {
        var floating = Prefab(name);
        Look(floating, name);
        floating.AddComponent<Rigidbody2D>();
        floating.AddComponent<FlotingsMover>().speed = 4;
        return floating;
    }
}
