// The engine's part that Unity's scene files and project settings would hold: the layers Road and
// Vehicle, the car prefabs, and scenes 1 (menu), 2 (race, day) and 3 (freestyle, night) as code.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityStandardAssets.ImageEffects;

public static class Scenes
{
    /// <summary>
    /// Layer numbers for the two names Register adds to Engine.layers, beside the five that
    /// Engine.Reset predefines (0, 1, 2, 4 and 5).
    /// </summary>
    const int Road = 8, Vehicle = 9;
    /// <summary>
    /// Car prefabs are built once by Register and kept out of every scene, so scripts reach them
    /// only through the array handed to each CarList.
    /// </summary>
    static GameObject[] cars;
    /// <summary>
    /// One mixer serves every scene. It is not a GameObject, so a level load does not kill it, and
    /// values set on it in the menu are still there in a level.
    /// </summary>
    static AudioMixer mixerAsset;

    /// <summary>
    /// Must run after Engine.Reset, which empties scenes and layers. Only indices 1 to 3 are
    /// registered; loading any other index throws when the level loads.
    /// </summary>
    public static void Register()
    {
        Engine.layers["Road"] = Road;
        Engine.layers["Vehicle"] = Vehicle;
        mixerAsset = new AudioMixer { name = "Master Mixer" };
        // Engine.Prefab builds with scene building on, so no script of a car wakes; scripts wake
        // only on clones made by Instantiate.
        cars = new[] { Engine.Prefab(() => Car("Car A", Color.red)), Engine.Prefab(() => Car("Car B", Color.blue)) };
        Engine.scenes[1] = Menu;
        // Lambdas, so each load runs Level again and builds fresh objects.
        Engine.scenes[2] = () => Level(true);
        Engine.scenes[3] = () => Level(false);
    }

    /// <summary>
    /// An object made inactive here gets no activation calls while a scene builds; its scripts wait
    /// until it is first set active.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// The setter runs right after AddComponent. While a scene or prefab builds, Awake is deferred,
    /// so scripts already see these fields in Awake; outside a build, an active object's Awake
    /// would run before the setter.
    /// </summary>
    static T Add<T>(GameObject g, Action<T> set = null) where T : Component, new()
    {
        var c = g.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    /// <summary>
    /// Each renderer gets a new Material named by the string, so changing one part's color touches
    /// no other renderer.
    /// </summary>
    static MeshRenderer Paint(GameObject g, string material, Color color) =>
        Add<MeshRenderer>(g, r => r.sharedMaterial = new Material(material) { color = color });

    static GameObject Button(string name, GameObject parent)
    {
        var button = Make(name, parent);
        Add<UIButton>(button, b => b.defaultColor = Color.gray);
        return button;
    }

    static UILabel Label(string name, GameObject parent) => Add<UILabel>(Make(name, parent));

    /// <summary>
    /// The Player tag is what Drive and tag searches find. The wheel order FL, FR, RL, RR sends
    /// colliders 0 to 3 to the controller's four slots. Chassis, window, wheel and smoke references
    /// point inside the prefab, and Instantiate remaps them to the clone's own parts.
    /// </summary>
    static GameObject Car(string name, Color paint)
    {
        var car = Make(name);
        car.tag = "Player";
        car.layer = Vehicle;
        Add<Rigidbody>(car);
        Add<Collider>(car);
        var chassis = Paint(Make("Chassis", car), "Paint", paint);
        var window = Paint(Make("Window", car), "Glass", new Color(0.2f, 0.2f, 0.2f, 0.5f));
        var wheels = new[] { "Wheel FL", "Wheel FR", "Wheel RL", "Wheel RR" }.Select(n => Paint(Make(n, car), "Rim", Color.gray)).ToArray();
        // Each wheel object carries both its renderer and its WheelCollider.
        var colliders = wheels.Select(w => Add<WheelCollider>(w.gameObject)).ToArray();
        var smoke = Make("Smoke", car);
        Add<ParticleSystem>(smoke);
        var stopLight = Paint(Make("Stop Light", car), "Brake Light", Color.red);
        Add<TrailRenderer>(Make("Trail Left", car));
        Add<TrailRenderer>(Make("Trail Right", car));
        Add<RCCCarControllerV2>(car, c =>
        {
            c.FrontLeftWheelCollider = colliders[0];
            c.FrontRightWheelCollider = colliders[1];
            c.RearLeftWheelCollider = colliders[2];
            c.RearRightWheelCollider = colliders[3];
        });
        Add<RCCLights>(car, l => l.stopLight = stopLight);
        Add<RCCDynamicWheelStiffness>(car);
        Add<ModificationApplier>(car, m => { m.chassis = chassis; m.window = window; m.wheel = wheels; m.smoke = smoke; });
        return car;
    }

    static void Menu()
    {
        var camera = Make("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 2, -8);
        Add<Camera>(camera);
        Add<Animator>(camera);
        Add<CameraOriantetionForAnimation>(camera);
        Add<cameraSettings>(camera);

        var main = Make("Main Menu");
        var handler = Add<MainMenuHandler>(main, h => h.mixer = mixerAsset);
        Add<BillingHandler>(main);

        // Only the car menu starts active. The level, modification, coins and options menus are
        // built inactive, so their scripts wake only when shown.
        handler.SelectCarMenu = Make("Select Car Menu");
        handler.SelectLevelMenu = Make("Select Level Menu", null, false);
        // Scene indices as Register sets them: 2 is the race, 3 the freestyle level.
        Add<SelectLevel>(Button("Race", handler.SelectLevelMenu), s => s.sceneIndex = 2);
        Add<SelectLevel>(Button("Freestyle", handler.SelectLevelMenu), s => s.sceneIndex = 3);

        var modification = handler.ModificationMenu = Make("Modification Menu", null, false);
        // The i-th name gets the modifierClass with number i, so this order pairs each button with
        // its value. The same array fills the handler's four button fields by index.
        var parts = new[] { "Chassis Button", "Wheel Button", "Smoke Button", "Window Button" }.Select((n, i) =>
            Add<ModificationClass>(Button(n, modification), m => m._modifierClass = (ModificationClass.modifierClass)i).GetComponent<UIButton>()).ToArray();
        Add<ModificationHandler>(Make("Modification", modification), h =>
        {
            h.chassisButton = parts[0];
            h.wheelButton = parts[1];
            h.smokeButton = parts[2];
            h.windowButton = parts[3];
        });
        // One swatch button per pickedColor value, named after it, with a child label named after
        // the value plus Price and a fixed price of 1000.
        foreach (ModificationColor.pickedColor color in Enum.GetValues(typeof(ModificationColor.pickedColor)))
        {
            var swatch = Button(color.ToString(), modification);
            Label(color + " Price", swatch);
            Add<ModificationColor>(swatch, c => { c._pickedColor = color; c.colorPrice = 1000; });
        }
        Add<ModificationSave>(Button("Save", modification));

        handler.GetCoinsMenu = Make("Get Coins Menu", null, false);
        handler.OptionsMenu = OptionsMenu();

        Add<ShowroomHandler>(Make("Showroom"));
        // The menu and both levels get the same prefab array.
        Add<CarList>(Make("Car List"), l => l.playerCars = cars);
        var stopLine = Make("Stop Line");
        stopLine.transform.position = new Vector3(0, 0, 10);
        Add<Collider>(stopLine);

        var neon = Make("Neon");
        var neonRenderer = Paint(neon, "Neon", Color.white);
        // The emission color is set on the material Paint made for this renderer alone.
        neonRenderer.sharedMaterial.SetColor("_EmissionColor", new Color(0, 0.5f, 1));
        Add<MainMenuLightsFlicker>(neon, f => f.illumin = neonRenderer);

        Music();
        EngineSound();

        var demo = Make("Paint Demo");
        Paint(demo, "Paint", Color.white);
        Add<materialChanger>(demo, m =>
        {
            m.flakesShader = new Material("Flakes");
            m.chromeShader = new Material("Chrome");
            m.metallicShader = new Material("Metallic");
            m.scratchShader = new Material("Scratches");
            m.unrealisticChromeShader = new Material("Chrome Flakes");
        });

        var playServices = Make("Play Services");
        Add<JSUseExample>(playServices);
        Add<PlayServiceSignIn>(playServices);
    }

    static GameObject OptionsMenu()
    {
        var options = Make("Options Menu", null, false);
        // SetVolume sits on each slider's own object. isMusic marks the music slider, while the
        // other keeps the default. The slide command sets a slider's value and then sends
        // OnChangeValue here.
        Add<SetVolume>(Add<UISlider>(Make("Music Slider", options)).gameObject, s => s.isMusic = true);
        Add<SetVolume>(Add<UISlider>(Make("Master Slider", options)).gameObject);
        // One button per graphicsLevel value, named after it.
        foreach (GraphicsLevel.graphicsLevel level in Enum.GetValues(typeof(GraphicsLevel.graphicsLevel)))
            Add<GraphicsLevel>(Button(level.ToString(), options), g => g._graphicsLevel = level);
        Add<ImageEffects_Bloom>(Button("Bloom", options));
        Add<ImageEffects_LensFlare>(Button("Lens Flare", options));
        Add<ImageEffects_Lights>(Button("HQ Lights", options));
        return options;
    }

    static void Music()
    {
        var music = Make("Music");
        Add<AudioSource>(music);
        Add<GetVolume>(music);
    }

    static void EngineSound() => Add<mixer>(Make("Engine Sound"), m =>
    {
        m.masterMixer = mixerAsset;
        // Both arrays are sized to match the two target RPMs.
        m.volumes = new float[2];
        m.pitches = new float[2];
        m.targetRPMs = new[] { 2500f, 6000f };
    });

    /// <summary>
    /// True builds scene 2 (race, day) and false builds scene 3 (freestyle, night). The gameplay
    /// and scoreboard handlers, labels, spawner settings and waypoints differ between them.
    /// </summary>
    static void Level(bool race)
    {
        var camera = Make("Main Camera");
        camera.tag = "MainCamera";
        Add<Camera>(camera);
        Add<Animator>(camera);
        Add<RCCCarCamera>(camera);
        // The manager's fixed camera is a separate object that starts inactive.
        var manager = Add<RCCCamManager>(camera);
        Add<ImageEffects>(camera);
        Add<BloomOptimized>(camera);
        Add<FlareLayer>(camera);

        var fixedCamera = Make("Fixed Camera", null, false);
        fixedCamera.transform.position = new Vector3(30, 15, 30);
        Add<Camera>(fixedCamera);
        Add<BloomOptimized>(fixedCamera);
        Add<FlareLayer>(fixedCamera);
        manager.fixedCamera = Add<RCCChildFixedCam>(fixedCamera);

        Add<CarList>(Make("Car List"), l => l.playerCars = cars);
        Add<Spawner>(Make("Spawner"), s =>
        {
            s._time = race ? Spawner.time.Day : Spawner.time.Night;
            s._GameType = race ? Spawner.GameType.Race : Spawner.GameType.Free;
        });

        var ui = Make("UI Root");
        foreach (var name in new[] { "Record Drift Points", "Drift Points", "Current Time", "Fastest Time", "Lap Counter" })
            if (race || !name.StartsWith("Fastest") && !name.StartsWith("Lap")) Label(name, ui);
        foreach (var name in new[] { "Drift Multiplier", "Current Drift Points" })
        {
            var label = Label(name, ui).gameObject;
            // Each tween starts disabled and, once enabled, scales toward 1.3 with a duration of
            // 0.2.
            Add<TweenScale>(label, t => { t.to = new Vector3(1.3f, 1.3f, 1.3f); t.duration = 0.2f; t.enabled = false; });
            Add<Label_TweenScale>(label);
        }
        // The three lights start inactive under UI Root and are handed to the gameplay handler in
        // red, yellow, green order.
        var lights = new[] { "Red Light", "Yellow Light", "Green Light" }.Select(n => Make(n, ui, false)).ToArray();

        Add<SkipIntro>(Make("Skip Intro"));
        var options = OptionsMenu();

        // The scoreboard's labels are named after the handler's fields.
        var scoreboard = Make("Scoreboard", null, false);
        MonoBehaviour board = race ? Add<ScoreboardHandler>(scoreboard) : Add<ScoreboardHandlerFreestyle>(scoreboard);
        // GetFields() with no flags returns public fields only. Each UILabel field gets a new
        // child label whose name is the field's name.
        foreach (var field in board.GetType().GetFields().Where(f => f.FieldType == typeof(UILabel)))
            field.SetValue(board, Label(field.Name, scoreboard));

        var gameplay = Make("Gameplay");
        // dynamic lets one block set the same member names on either handler type; a name missing
        // on one type throws only when that scene is built.
        dynamic handler = race ? Add<GameplayHandler>(gameplay) : Add<GameplayHandler_Freestyle>(gameplay);
        handler.animationStateName = "Intro";
        handler.countDown = 6f;
        handler.UIRoot = ui;
        handler.ScoreboardUIRoot = scoreboard;
        handler.redLight = lights[0];
        handler.yellowLight = lights[1];
        handler.greenLight = lights[2];
        handler.OptionsMenu = options;
        handler.mixer = mixerAsset;
        if (race)
        {
            // Three times, paired by index with three rewards.
            handler.medalTimes = new[] { 90, 75, 60 };
            handler.medalRewards = new[] { 500, 1000, 2000 };
        }

        var road = Make("Road");
        road.layer = Road;
        Add<Collider>(road);
        Add<Collider>(Make("Wall"));
        var thunder = Make("Thunder");
        Add<AudioSource>(thunder);
        Add<ThunderSound>(thunder);
        Music();
        EngineSound();

        // Freestyle stops here, since only the race has waypoints.
        if (!race) return;
        var waypoints = Make("Waypoints");
        var container = Add<WaypointsContainer>(waypoints);
        for (int i = 0; i < 4; i++)
        {
            var waypoint = Make("Waypoint " + i, waypoints);
            waypoint.transform.position = new Vector3(0, 0, 50 * i);
            Add<Collider>(waypoint);
            int number = i;
            // Four waypoints 50 apart along z (0, 50, 100, 150), each with a collider; waypoint 0
            // is the finish.
            Add<Waypoint>(waypoint, w => { w.wpContainer = container; w.waypointNo = number; w.isFinish = number == 0; });
        }
    }
}
