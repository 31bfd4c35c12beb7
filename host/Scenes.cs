/*
 * Builds each scene in code instead of from a scene file. Register records every scene name and
 * hands PlayerLoop a builder for each. Each builder first creates a PlayerStats object when no
 * live one exists, then runs the scene's own builder. Scene builders create their manager through
 * Manager, which records it in the static manager field that GameHost.Show reads. Widgets then
 * gives the manager's empty public widget and GameObject fields new objects named after them.
 * Templates made through Prefab are collected in prefabs so Show can leave them out. The colour
 * materials are made once in Register and shared by PlayerStats and the enemy placer.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Builds what each scene file would hold: the scene's objects with their inspector values, and
/// the PlayerStats object when none is kept from an earlier scene.
/// </summary>
public static class Scenes
{
    public const string STOREKIT_TEST_SCENE_NAME = "StoreKitTest";
    /// <summary>
    /// The same two product identifiers are used by the store's entries and by the store-kit test
    /// scene.
    /// </summary>
    static readonly string[] productIdentifiers = { "coinpack1000", "gempack10" };

    /// <summary>
    /// GameHost.Load accepts only names in this list.
    /// </summary>
    public static readonly List<string> names = new List<string>();
    /// <summary>The behaviour that runs the loaded scene.</summary>
    public static MonoBehaviour manager;
    /// <summary>
    /// The templates of the current registration, kept so GameHost.Show does not report them as
    /// scene objects.
    /// </summary>
    public static readonly HashSet<GameObject> prefabs = new HashSet<GameObject>();
    /// <summary>
    /// One material per AircraftColor value, named after the value.
    /// </summary>
    static readonly Dictionary<AircraftColor, Material> colorMaterials = new Dictionary<AircraftColor, Material>();

    public static void Register()
    {
        // Clearing keeps a second Register from listing scenes twice. The materials are replaced
        // by key, so that dictionary needs no clearing.
        names.Clear();
        prefabs.Clear();
        foreach (AircraftColor color in Enum.GetValues(typeof(AircraftColor)))
            colorMaterials[color] = new Material(color.ToString());
        Register(SceneLoadHelper.MAIN_SCENE_NAME, MainMenu);
        Register(SceneLoadHelper.ABOUT_SCENE_NAME, () => Manager<AboutManager>());
        Register(SceneLoadHelper.OPTIONS_SCENE_NAME, OptionsScreen);
        Register(SceneLoadHelper.HANGAR_SCENE_NAME, Hangar);
        Register(SceneLoadHelper.PAINTSHOP_SCENE_NAME, PaintShop);
        Register(SceneLoadHelper.UPGRADES_SCENE_NAME, () => Widgets(Manager<UpgradesManager>()));
        Register(SceneLoadHelper.STORE_SCENE_NAME, Store);
        Register(SceneLoadHelper.LOADING_SCENE_NAME, Loading);
        Register(SceneLoadHelper.STAGE_SCENE_NAME, Stage);
        Register(STOREKIT_TEST_SCENE_NAME, () => Manager<JSSceneManager>().productIdentifiers = productIdentifiers);
    }

    static void Register(string name, Action builder)
    {
        names.Add(name);
        // The builder runs when the scene loads. A PlayerStats kept from an earlier scene is found
        // here, so only the first scene creates one, and it exists before the scene's own builder
        // runs.
        PlayerLoop.RegisterScene(name, () => {
            if (Object.FindObjectOfType(typeof(PlayerStats)) == null)
                CreatePlayerStats();
            builder();
        });
    }

    static void MainMenu()
    {
        Add<ChartboostHelper>(new GameObject("ChartboostHelper"));
        MainMenuManager menu = Manager<MainMenuManager>();
        // The main menu's rating threshold is set to 3 loads.
        menu.askForRatingAfterLoads = 3;
        Widgets(menu);
    }

    static void OptionsScreen()
    {
        OptionsManager options = Manager<OptionsManager>();
        Widgets(options);
        // Must follow Widgets, which creates the checkbox fields that are grouped here.
        RadioGroup("controlRadioRoot", options.accelerometerCheckBox, options.touchCheckBox);
        RadioGroup("sensitivityRadioRoot", options.lowCheckBox, options.mediumCheckBox, options.highCheckBox);
    }

    static void Hangar()
    {
        MainCamera(new Vector3(0, 10, 10));
        Widgets(Manager<HangarManager>());
    }

    static void PaintShop()
    {
        MainCamera(new Vector3(0, 10, 10));
        Add<ChartboostHelper>(new GameObject("ChartboostHelper"));
        Widgets(Manager<PaintShopManager>());
    }

    static void Store()
    {
        StoreManager store = Manager<StoreManager>();
        store.gemCostInCoins = 100;
        // Two products: one earns 1000 coins, the other 10 gems.
        store.identifiers = new IdentifierCoinsGems[] {
            new IdentifierCoinsGems { productIdentifier = productIdentifiers[0], coinsEarned = 1000 },
            new IdentifierCoinsGems { productIdentifier = productIdentifiers[1], gemsEarned = 10 } };
        store.gridRoot = new GameObject("gridRoot");
        Add<UIGrid>(store.gridRoot).cellHeight = 100;
        store.gridItemPrefab = Prefab("StoreGridItem");
        // With the template as parent, the entry's labels become children of the template, so each
        // entry made from it carries its own labels. productIdentifier is a string, so Widgets
        // leaves it for StoreManager to fill.
        Widgets(Add<StoreGridItem>(store.gridItemPrefab), "", store.gridItemPrefab);
        Widgets(store);
        // loadingLabel exists only after Widgets has run, so its text is set last.
        store.loadingLabel.text = "Loading";
    }

    static void Loading()
    {
        FakeLoaderManager loader = Manager<FakeLoaderManager>();
        loader.tips = new string[] {
            "Tap the left or right half of the screen to steer.",
            "Boosts, shields and magnets last longer with upgrades.",
            "Spend gems to continue after a crash." };
        loader.loadNextSceneAfter = 2;
        Widgets(loader);
    }

    /// <summary>
    /// The camera follows the player from behind and above; enemies, coins, powers, clouds and
    /// the ground are placed ahead of it.
    /// </summary>
    static void Stage()
    {
        // The camera starts 6 up and 12 behind, tilted 20 degrees down, and follows at that same
        // offset.
        GameObject camera = MainCamera(new Vector3(0, 6, -12));
        camera.transform.rotation = Quaternion.Euler(20, 0, 0);
        Add<Camera2DFollow>(camera).offset = new Vector3(0, 6, -12);

        GameController game = Manager<GameController>();
        Add<AudioSource>(game.gameObject);
        game.explosion = Prefab("Explosion");
        Widgets(game);
        // The "gameOver." prefix keeps these labels' names from clashing with the controller's own
        // fields.
        Widgets(game.gameOverUILabels, "gameOver.");
        // The notification label, made by Widgets above, fades in from 0 to 1 over 0.3 s and then
        // calls ResetNotificationLabel.
        TweenAlpha notificationTween = Add<TweenAlpha>(game.notificationLabel.gameObject);
        notificationTween.duration = 0.3f;
        notificationTween.from = 0;
        notificationTween.to = 1;
        notificationTween.callWhenFinished = "ResetNotificationLabel";

        EnemyPlacementController enemies = Add<EnemyPlacementController>(new GameObject("EnemyPlacementController"));
        enemies.enemyPrefabs = new GameObject[] { EnemyPrefab("Enemy1"), EnemyPrefab("Enemy2") };
        enemies.numberOfInstancesPerPrefab = 3;
        // The array is indexed by enum value. This works because the values run 0 to 5 and the
        // dictionary holds one entry for each.
        enemies.enemyColorMaterials = new ColorMaterial[colorMaterials.Count];
        foreach (AircraftColor color in colorMaterials.Keys)
            enemies.enemyColorMaterials[(int)color] = new ColorMaterial { color = color, material = colorMaterials[color] };
        // Enemies start 60 ahead and are then spaced 20 to 40 apart along z.
        enemies.enemyInitialPosition = new Vector3(0, 0, 60);
        enemies.minZDistance = 20;
        enemies.maxZDistance = 40;

        CoinPowerPlacementController pickups = Add<CoinPowerPlacementController>(new GameObject("CoinPowerPlacementController"));
        pickups.coinPrefab = Prefab("Coins");
        // The coin group and each of its five coins carry the Coin tag, so "hit Coin" finds a coin
        // either way.
        pickups.coinPrefab.tag = "Coin";
        Add<CoinPatternGenerator>(pickups.coinPrefab);
        for (int i = 0; i < 5; i++)
        {
            GameObject coin = Child(pickups.coinPrefab, "Coin");
            coin.tag = "Coin";
            // Coins start 2 apart along z, the same spacing CoinPatternGenerator uses when it lays
            // them out again.
            coin.transform.localPosition = new Vector3(0, 0, 2 * i);
            Add<Collider>(coin);
        }
        pickups.numberOfCoinInstances = 3;
        pickups.coinInitialPosition = new Vector3(0, 0, 40);
        pickups.coinMinDistance = 30;
        pickups.coinMaxDistance = 50;
        // Each power's name is also its tag, so "hit Boost", "hit Invincibility" and "hit
        // CoinMagnet" reach them.
        pickups.powerPrefabs = new GameObject[] { PickupPrefab("Boost"), PickupPrefab("Invincibility"), PickupPrefab("CoinMagnet") };
        pickups.powerInitialPosition = new Vector3(0, 0, 100);
        pickups.powerMinDistance = 80;
        pickups.powerMaxDistance = 120;

        InfiniteEnvironment environment = Add<InfiniteEnvironment>(new GameObject("InfiniteEnvironment"));
        environment.plane1Prefab = Prefab("Ground1");
        environment.plane2Prefab = Prefab("Ground2");
        // Both ground planes share one 3 by 1 by 10 scale.
        environment.plane1Prefab.transform.localScale = environment.plane2Prefab.transform.localScale = new Vector3(3, 1, 10);
        environment.cloudSystem = Prefab("Cloud");
        Add<ParticleSystem>(environment.cloudSystem);
        environment.cloudCount = 3;
        environment.cloudInitialPosition = new Vector3(0, 10, 30);

        Add<ChartboostHelper>(new GameObject("ChartboostHelper"));
    }

    static GameObject EnemyPrefab(string name)
    {
        // Enemies fly at forward speed 5 and sideways speed 4.
        Motor motor = FlyerPrefab(name, "Enemy");
        motor.forwardSpeed = 5;
        motor.sidewaysSpeed = 4;
        return motor.gameObject;
    }

    /// <summary>
    /// What the aircraft and the enemies share: a kinematic Rigidbody, a Collider, a Model child whose
    /// MeshRenderer the MaterialReplacer paints, and a Motor that banks the model and steers within
    /// viewport x 0.1 to 0.9.
    /// </summary>
    static Motor FlyerPrefab(string name, string tag)
    {
        GameObject flyer = Prefab(name);
        flyer.tag = tag;
        Add<Rigidbody>(flyer).isKinematic = true;
        Add<Collider>(flyer);
        GameObject model = Child(flyer, "Model");
        // The renderer sits on the Model child, and the replacer is given that renderer to paint.
        Add<MaterialReplacer>(flyer).meshRenderers = new MeshRenderer[] { Add<MeshRenderer>(model) };
        Motor motor = Add<Motor>(flyer);
        motor.leftViewportBound = 0.1f;
        motor.rightViewportBound = 0.9f;
        motor.modelToRotate = model.transform;
        return motor;
    }

    static GameObject PickupPrefab(string tag)
    {
        GameObject pickup = Prefab(tag);
        pickup.tag = tag;
        Add<Collider>(pickup);
        return pickup;
    }

    static void CreatePlayerStats()
    {
        PlayerStats stats = Add<PlayerStats>(new GameObject("PlayerStats"));
        // A new player starts with 500 coins and 5 gems.
        stats.defaultCoins = 500;
        stats.defaultGems = 5;
        stats.yellowMaterial = colorMaterials[AircraftColor.Yellow];
        stats.redMaterial = colorMaterials[AircraftColor.Red];
        stats.greenMaterial = colorMaterials[AircraftColor.Green];
        stats.orangeMaterial = colorMaterials[AircraftColor.Orange];
        stats.pinkMaterial = colorMaterials[AircraftColor.Pink];
        stats.blueMaterial = colorMaterials[AircraftColor.Blue];
        // All three aircraft share one prefab and differ only in their data.
        GameObject prefab = AircraftPrefab();
        stats.playerData.aircrafts = new Aircraft[] {
            new Aircraft { name = "Biplane", scoreBonus = 0, cost = 0, isPurchased = true, currentColor = AircraftColor.Yellow, prefab = prefab },
            new Aircraft { name = "Jet", scoreBonus = 10, cost = 400, currentColor = AircraftColor.Red, prefab = prefab },
            new Aircraft { name = "Racer", scoreBonus = 25, cost = 1500, currentColor = AircraftColor.Blue, prefab = prefab } };
        // Boost lasts 3, 4, up to 8 s over levels 0 to 5. The magnet goes 5, 6.5, up to 12.5 s.
        stats.powerDurations.boostCostDuration = Levels(3, 1);
        stats.powerDurations.coinMagnetCostDuration = Levels(5, 1.5f);
        stats.powerDurations.invincibleCostDuration = Levels(4, 1);
        stats.powerDurations.invincibleBoostGemCost = 10;
    }

    /// <summary>
    /// Levels 0 to 5 cost 0, 100, 200, 400, 800 and 1600 coins; each lasts step seconds longer.
    /// </summary>
    static LevelCostDurationMapping Levels(float firstDuration, float step)
    {
        CostDuration[] levels = new CostDuration[6];
        for (int i = 0; i < levels.Length; i++)
            levels[i] = new CostDuration { cost = i == 0 ? 0 : 100 << (i - 1), duration = firstDuration + step * i };
        return new LevelCostDurationMapping {
            level0 = levels[0], level1 = levels[1], level2 = levels[2],
            level3 = levels[3], level4 = levels[4], level5 = levels[5] };
    }

    static GameObject AircraftPrefab()
    {
        Motor motor = FlyerPrefab("Aircraft", "Player");
        GameObject aircraft = motor.gameObject;
        // Boosting multiplies the aircraft's speed by 1.5.
        motor.boostMultiplier = 1.5f;
        PlayerController controller = Add<PlayerController>(aircraft);
        // The two arrays have four entries each, one forward and one sideways speed for each step.
        controller.forwardSpeeds = new float[] { 20, 25, 30, 35 };
        controller.sidewaysSpeeds = new float[] { 10, 12, 14, 16 };
        controller.boostParticleEffects = new GameObject[] { Child(aircraft, "BoostParticlesLeft"), Child(aircraft, "BoostParticlesRight") };
        controller.shieldObject = Child(aircraft, "Shield");
        controller.playerMagnetMaterial = new Material("Magnet");
        // The propeller hangs under the Model child, so it banks with the model.
        Add<Propeller>(Child(motor.modelToRotate.gameObject, "Propeller"));
        return aircraft;
    }

    static GameObject MainCamera(Vector3 position)
    {
        GameObject camera = new GameObject("Main Camera");
        // The MainCamera tag is what lets Camera.main find this camera.
        camera.tag = "MainCamera";
        camera.transform.position = position;
        Add<Camera>(camera);
        return camera;
    }

    static void RadioGroup(string rootName, params UICheckbox[] checkboxes)
    {
        GameObject root = new GameObject(rootName);
        foreach (UICheckbox checkbox in checkboxes)
        {
            // Every box in a group gets the same new parent and the same radioButtonRoot, so NGUI
            // treats them as one radio group.
            checkbox.transform.parent = root.transform;
            checkbox.radioButtonRoot = root.transform;
        }
    }

    /// <summary>
    /// Gives each null public UILabel, UISlider, UICheckbox, UpgradeGridItem and GameObject field an
    /// object of its own, named after the field.
    /// </summary>
    static void Widgets(object target, string prefix = "", GameObject parent = null)
    {
        foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            Type type = field.FieldType;
            bool widget = type == typeof(UILabel) || type == typeof(UISlider) || type == typeof(UICheckbox) || type == typeof(UpgradeGridItem);
            // Fields already set before the call are kept, and fields of any other type are
            // ignored.
            if (field.GetValue(target) != null || !(widget || type == typeof(GameObject)))
                continue;
            // With a parent, new objects are made its children; without one, they are scene roots.
            GameObject gameObject = parent == null ? new GameObject(prefix + field.Name) : Child(parent, prefix + field.Name);
            if (!widget)
            {
                field.SetValue(target, gameObject);
                continue;
            }
            Component component = gameObject.AddComponent(type);
            field.SetValue(target, component);
            UpgradeGridItem item = component as UpgradeGridItem;
            if (item == null)
                continue;
            // An upgrade row's own fields are filled too, prefixed with the row's field name, e.g.
            // "boostItem.titleLabel". Its stars array is not a GameObject field, so five stars,
            // "boostItem.star1" to "boostItem.star5", are made here.
            Widgets(item, field.Name + ".");
            item.stars = new GameObject[5];
            for (int i = 0; i < item.stars.Length; i++)
                item.stars[i] = new GameObject(field.Name + ".star" + (i + 1));
        }
    }

    static T Manager<T>() where T : MonoBehaviour
    {
        T behaviour = Add<T>(new GameObject(typeof(T).Name));
        // Each call replaces the recorded manager. When a scene makes more than one manager, the
        // last one created is the one Show reads.
        manager = behaviour;
        return behaviour;
    }

    static T Add<T>(GameObject gameObject) where T : Component
    {
        return (T)gameObject.AddComponent(typeof(T));
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static GameObject Prefab(string name)
    {
        // Every template is recorded so Show can skip it.
        GameObject prefab = PlayerLoop.CreatePrefab(name);
        prefabs.Add(prefab);
        return prefab;
    }
}
