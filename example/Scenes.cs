// The host's part: builds in code each scene that the scripts load or belong to, the way its
// scene file would, with blank placeholder art named after the field it fills.
using System.Linq;
using UnityEngine;

/// <summary>
/// Each registered builder runs inside Engine.Load while Engine.loading is set. The Awake of every
/// object it makes therefore waits until the whole scene is built, fields included.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Host.Start calls Register every time; this flag lets the registration run only once.
    /// </summary>
    static bool registered;
    /// <summary>
    /// The running x of button insets. It grows by 110 for each button and is not reset between
    /// scenes, so each button sits at its own spot: the first at x 110, the next at 220.
    /// </summary>
    static float buttonX;

    public static void Register()
    {
        if (registered) return;
        registered = true;
        Application.Register("_LiveScene", LiveScene);
        foreach (var level in new[] { "_GamePlayScene1", "_GamePlayScene2", "_GamePlayScene3", "_GamePlaySceneNightMode" })
            Application.Register(level, GamePlay);
        Application.Register("D_Scene1-GamePlay", SpawnScene);
        Application.Register("WaveManagerScene", WaveScene);
    }

    /// <summary>
    /// Parenting comes first so that x, y and z are local to the parent. Because builders run
    /// during a load, SetActive here wakes nothing.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged", bool active = true)
    {
        var g = new GameObject(name) { tag = tag };
        if (parent) g.transform.SetParent(parent.transform);
        g.transform.localPosition = new Vector3(x, y, z);
        g.SetActive(active);
        return g;
    }

    static T Art<T>(string name) where T : Object, new() => new T { name = name };

    /// <summary>
    /// Each still-null public field of type Texture or a subtype, AudioClip, Sprite or Material
    /// gets a blank asset of that field's type, named after the field. A script reading its onNorml
    /// texture therefore gets an object named "onNorml" that Show can print. Fields the component
    /// already fills itself are kept.
    /// </summary>
    static T Add<T>(GameObject g) where T : Component
    {
        var c = g.AddComponent<T>();
        foreach (var f in typeof(T).GetFields())
            if (f.GetValue(c) == null && (typeof(Texture).IsAssignableFrom(f.FieldType) || f.FieldType == typeof(AudioClip) || f.FieldType == typeof(Sprite) || f.FieldType == typeof(Material)))
            {
                var art = (Object)System.Activator.CreateInstance(f.FieldType);
                art.name = f.Name;
                f.SetValue(c, art);
            }
        return c;
    }

    static GUITexture Image(string name, GameObject parent = null, bool active = true)
    {
        var image = Add<GUITexture>(Obj(name, parent, active: active));
        image.texture = Art<Texture>(name);
        return image;
    }

    static GUIText Text(string name, GameObject parent = null) => Add<GUIText>(Obj(name, parent));

    // A GUITexture button: its GUITexture fields point at its own image, which shows its first texture.
    static T Button<T>(string name, GameObject parent) where T : Component
    {
        var g = Obj(name, parent);
        var image = g.AddComponent<GUITexture>();
        // The inset is 100 by 100 pixels at the next free x, with y 0.
        image.pixelInset = new Rect(buttonX += 110, 0, 100, 100);
        var c = Add<T>(g);
        foreach (var f in typeof(T).GetFields())
            if (f.FieldType == typeof(GUITexture)) f.SetValue(c, image);
            else if (image.texture == null && f.GetValue(c) is Texture t) image.texture = t;
        image.texture ??= Art<Texture>(name);
        return c;
    }

    /// <summary>
    /// The button sound and music sources are set after Add, which fills only asset fields. They
    /// are in place before the scene is woken, so the controller's Awake finds them.
    /// </summary>
    static void LiveScene()
    {
        var sound = Obj("GameSoundController");
        var controller = Add<GameSoundControllerScript>(sound);
        controller.ButtonSound = Add<AudioSource>(sound);
        controller.ButtonSound.clip = Art<AudioClip>("ButtonClick");
        controller.BgMusic = Add<AudioSource>(sound);
        Add<MainMenuScript>(Obj("MainMenuScript")).soundController = controller;
        Add<AdMobNorreRixController>(Obj("AdMobNorreRixController"));
        var main = Obj("MainMenu");
        // Starts hidden, so its buttons do not wake until it is activated.
        var levels = Obj("LevelMenu", active: false);
        foreach (var name in new[] { "PlayButton", "VolumeButton", "MusicButton", "RateButton", "MoreButton" })
        {
            var button = Button<TextureButtonControllerMainMenu>(name, main);
            button.ButtonName = name;
            button.MainMenu = main;
            button.LevelMenu = levels;
        }
        Button<VolumeButtonControllerMainMenu1>("VolumeButton1", main);
        var description = Image("Description", levels);
        // Level1Description to Level4Description, shared by every level button.
        var descriptions = Enumerable.Range(1, 4).Select(i => Art<Texture>("Level" + i + "Description")).ToArray();
        var loading = Text("Loading", levels);
        loading.text = "Loading...";
        loading.gameObject.SetActive(false);
        // Made before the loop so that each level button, Play included, can refer to it; the loop
        // reuses it for "Play" instead of making a second one.
        var play = Button<TextureButtonControllerLevelScene>("Play", levels);
        foreach (var name in new[] { "Level1", "Level2", "Level3", "Level4", "Play", "Back" })
        {
            var button = name == "Play" ? play : Button<TextureButtonControllerLevelScene>(name, levels);
            // "Play" becomes "PlayButton" and "Back" becomes "BackButton"; the level buttons keep
            // their own names.
            button.ButtonName = name == "Play" ? "PlayButton" : name == "Back" ? "BackButton" : name;
            button.Description = description;
            button.DescriptionTextArray = descriptions;
            button.PlayButtonTextureController = play;
            button.PlayButton = play.ButtonTextureRef;
            button.loading = loading.gameObject;
            button.MainMenu = main;
            button.LevelMenu = levels;
        }
    }

    /// <summary>
    /// The player stands at height 1, with a health bar of 11 textures, HealthBar0 to HealthBar10.
    /// The blood images start hidden.
    /// </summary>
    static GameObject Player()
    {
        var player = Obj("Player", y: 1, tag: "Player");
        Add<Collider>(player);
        Add<AudioSource>(player);
        Add<FPSinput>(player);
        var health = Add<PlayerHealth>(player);
        health.healthBar = Image("HealthBar").gameObject;
        health.healthBarList = Enumerable.Range(0, 11).Select(i => Art<Texture>("HealthBar" + i)).ToArray();
        health.bloodSplash = Image("BloodSplash", active: false).gameObject;
        health.bloodScreen = Image("BloodScreen", active: false).gameObject;
        health.showBloodSplash = health.showBloodScreen = true;
        return player;
    }

    static GameObject Bullet()
    {
        // An inactive template: Find and the frame loop pass it by, while a copy made by
        // Instantiate starts active.
        var bullet = Obj("Bullet", tag: "Enemybullet", active: false);
        Add<Rigidbody>(bullet);
        Add<Collider>(bullet).radius = 0.1f;
        Add<EnemyBullet>(bullet).step = 20;
        return bullet;
    }

    // An enemy that sees and shoots the player from its RayPoint; a soldier also bleeds and is animated.
    static Enemy Enemy(string name, GameObject parent, float x, float z, GameObject player, GameObject bullet, bool soldier = true)
    {
        // x and z are local to the wave parent, which sits at the origin, so an enemy at z 12
        // stands 12 ahead of the player's start.
        var e = Obj(name, parent, x, 1, z, "Enemy");
        Add<Collider>(e).radius = 0.6f;
        Add<AudioSource>(e);
        var enemy = Add<Enemy>(e);
        enemy.dieInTime = 2;
        enemy.bullet = bullet;
        enemy.SpriteImage = new[] { Art<Sprite>("HalfHealth") };
        enemy.EnemyHealthBar = Obj("EnemyHealthBar", e, y: 1.2f);
        // Renames the sprite the new renderer holds, so Show reports "sprite FullHealth".
        Add<SpriteRenderer>(enemy.EnemyHealthBar).sprite.name = "FullHealth";
        // The muzzle sits 0.6 toward -z, the side that faces the player's start.
        enemy.Muzzle = Obj("Muzzle", e, z: -0.6f, active: false);
        var ray = Add<EnemyRaycaster>(Obj("RayPoint", e, y: 0.5f));
        ray.target = player;
        ray.Range = 30;
        // -1 sets every bit, so the ray considers all layers.
        ray.layerMask = -1;
        // A non-soldier such as the tank gets no blood splash and no animation.
        if (!soldier) return enemy;
        enemy.bloodSplash = Obj("BloodSplash", e, active: false);
        Add<Animation>(e);
        var anim = Add<EnemyAnimationController>(e);
        (anim.before, anim.idle, anim.firing, anim.dying, anim.moveTo, anim.moveBack) = ("Before", "Idle", "Firing", "Dying", "MoveTo", "MoveBack");
        return enemy;
    }

    /// <summary>
    /// Shared by the four gameplay levels.
    /// </summary>
    static void GamePlay()
    {
        Add<AdMobNorreRixController>(Obj("AdMobNorreRixController"));
        var player = Player();
        var crosshair = Image("Crosshair");
        // The weapon manager and its guns ride on the player, 0.3 ahead. A shot's ray therefore
        // starts near the player and turns when "aim" rotates the player.
        var manager = Obj("WeaponManager", player, z: 0.3f, tag: "WeaponManager");
        var weapons = Add<WeaponManager>(manager);
        weapons.Weapons = new[] { "Pistol", "Rifle", "SniperRifle" }.Select(name => Obj(name, manager)).ToArray();
        foreach (var weapon in weapons.Weapons) Add<WeaponScript>(weapon);
        // Index 2 is the sniper rifle; its scope lists the crosshair among the objects to
        // deactivate.
        Add<SniperScope>(weapons.Weapons[2]).objectsToDeactivate = new[] { crosshair.gameObject };
        Add<ShowSelectedGun>(Obj("GunSelection")).GunDisplay = Image("GunDisplay").gameObject;
        var bullet = Bullet();
        var explosion = Obj("Explosion", active: false);
        Add<SM_destroyThisTimed>(explosion).destroyTime = 2;
        Add<Renderer>(explosion).material.name = "Fire";

        // Wave1 to Wave4 start hidden; the wave manager receives them at the end of this method.
        var waves = Enumerable.Range(1, 4).Select(i => Obj("Wave" + i, active: false)).ToArray();
        // The runner walks from its spawn point at z 14 to z 10.
        var runner = Enemy("Runner", waves[0], 4, 14, player, bullet).GetComponent<EnemyAnimationController>();
        runner.isMoving = true;
        runner.intialPosition = new Vector3(4, 1, 14);
        runner.targetPosition = new Vector3(4, 1, 10);
        // The patroller, at x -3, starts midway between PatrolA at x -5 and PatrolB at x -1.
        var patrol = Add<EnemyMovement>(Enemy("Patroller", waves[0], -3, 12, player, bullet).gameObject);
        patrol.Speed = 0.05f;
        patrol.Target1 = Obj("PatrolA", waves[0], -5, 1, 12);
        patrol.Target2 = Obj("PatrolB", waves[0], -1, 1, 12);
        var tank = Enemy("Tank", waves[0], 0, 15, player, bullet, false);
        tank.tankExplsoion = explosion;
        var paint = Add<TankDestroyed>(tank.gameObject);
        // Names TankDestroyed's material "Burnt"; both bodies start with a material named "Paint".
        paint.mat.name = "Burnt";
        paint.body_1 = Obj("Body1", tank.gameObject);
        paint.body_2 = Obj("Body2", tank.gameObject);
        foreach (var body in new[] { paint.body_1, paint.body_2 }) Add<Renderer>(body).material.name = "Paint";
        // A turret 1 above the tank, turned toward the player.
        var turret = Add<LookTowards>(Obj("Turret", tank.gameObject, y: 1));
        turret.Target = player;
        turret.RotationSpeed = 2;
        // The guard starts at z 20, and its post is at z 15. It finds its RayPoint, made in Enemy,
        // as a direct child by name.
        var guard = Enemy("Guard", waves[1], -4, 20, player, bullet).gameObject;
        var post = Add<EnemyMovementWithWaveManager>(guard);
        post.TargetSpawnPoint = Obj("GuardPost", waves[1], -4, 1, 15);
        post.Speed = 25;
        post.RayPointRef = guard.transform.FindChild("RayPoint").gameObject;
        Add<LookTowards>(guard).Target = player;
        Enemy("Soldier", waves[1], 3, 12, player, bullet);
        Enemy("Captain", waves[2], 2, 10, player, bullet);
        Enemy("Sergeant", waves[3], -2, 10, player, bullet);

        // A trigger pickup 5 behind the player's start.
        var medicine = Obj("Medicine", y: 1, z: -5);
        Add<Collider>(medicine).isTrigger = true;
        Add<Medicine>(medicine);
        var over = Obj("GameOverMenu", active: false);
        var mission = Image("MissionAccomplished", active: false);
        var controls = Obj("Controls");
        var waveManager = Add<WaveManagerByCalbetix>(Obj("WaveManager"));
        // The game-over buttons sit under the hidden menu, so they wake only when the menu is
        // shown.
        foreach (var name in new[] { "MainMenu", "Replay", "Exit" })
        {
            var button = Button<TextureButtonController>(name, over);
            button.ButtonName = name;
            button.GameOverMenu = over;
            button.WaveManagerRef = waveManager;
        }
        // Fire and Change share TouchButtons; btn_type tells them apart.
        foreach (var name in new[] { "Fire", "Change" })
        {
            var button = Button<TouchButtons>(name, controls);
            button.btn_type = name;
            button.WaveManagerRef = waveManager;
        }
        Button<GamePlayZoomController>("Zoom", controls).btn_type = "Zoom";
        Button<CrouchScript>("Crouch", controls);
        Button<PauseTextureontroller>("Pause", controls);
        waveManager.Text = Text("WaveText");
        waveManager.TotalEnemiesText = Text("TotalEnemies");
        waveManager.KilledEnemiesText = Text("KilledEnemies");
        waveManager.TimeText = Text("TimeText");
        waveManager.TotalTime = 180;
        waveManager.WavesArray = waves;
        waveManager.GameOverMenu = over;
        waveManager.ControlsRef = controls;
        waveManager.MissionAccomplished = mission.gameObject;
    }

    /// <summary>
    /// A hidden soldier template at the origin that dies after 0.5 instead of 2, plus three spawn
    /// points at x -4, 0 and 4, each at z 12.
    /// </summary>
    static void SpawnScene()
    {
        var player = Player();
        var prefab = Enemy("Soldier", null, 0, 0, player, Bullet());
        prefab.dieInTime = 0.5f;
        prefab.gameObject.SetActive(false);
        var spawning = Add<EnemySpawning>(Obj("EnemySpawning"));
        spawning.EnemysToSpawn = new[] { prefab.gameObject };
        // The index gives the names SpawnPoint1 to SpawnPoint3.
        spawning.SpawnPoints = new[] { -4, 0, 4 }.Select((x, i) => Obj("SpawnPoint" + (i + 1), x: x, y: 1, z: 12).transform).ToArray();
        spawning.Text = Text("WaveText");
    }

    /// <summary>
    /// Two hidden waves of one Enemy-tagged raider each, matching NumEenemyWave, plus an intro with
    /// text and a Scout. The player and the controls start hidden.
    /// </summary>
    static void WaveScene()
    {
        var root = Obj("WaveManager");
        var manager = Add<WaveManager>(root);
        manager.Waves = new[] { Obj("Wave1", root, active: false), Obj("Wave2", root, active: false) };
        manager.NumEenemyWave = new[] { 1, 1 };
        // wave.name[4] is the digit after "Wave", which gives Raider1 and Raider2.
        foreach (var wave in manager.Waves) Add<SM_destroyThisTimed>(Obj("Raider" + wave.name[4], wave, tag: "Enemy"));
        var intro = Obj("WaveIntro", root);
        Add<WaveIntro>(intro);
        Text("IntroText", intro).text = "Get ready";
        Add<SM_destroyThisTimed>(Obj("Scout", intro, tag: "Enemy"));
        manager.player = Obj("Player", tag: "Player", active: false);
        manager.controls = Obj("Controls", active: false);
        // A WaveEnd button with no parent.
        Button<WaveEndController>("WaveEnd", null);
    }
}
