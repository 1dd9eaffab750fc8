// Does Unity's part for the game's scripts: builds the four scenes from them in code, as the
// editor's scenes hold them, and turns typed commands, one a line, into the taps, keys and physics
// that Unity would hand on. Start it with `dotnet run --project example`.
using System;
using System.Globalization;
using System.Linq;
using DorvaRa;
using SWS;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Example
{
    public static void Main()
    {
        // Registers the scenes and loads MainMenu before any command runs, because LoadScene finds
        // only the scenes registered in Start.
        Start();
        string line;
        while ((line = Console.ReadLine()) != null) Run(line);
    }

    /// <summary>Starts over at the main menu.</summary>
    public static void Start()
    {
        // Destroys every object, kept ones included, and clears prefs, remote settings, ad state
        // and pending routines. A destroyed singleton then compares equal to null, so
        // SoundManager's Awake lets the next copy take over.
        Host.Reset();
        Host.Scene("MainMenu", MainMenu);
        Host.Scene("LevelSelection", LevelSelection);
        Host.Scene("TruckSelection", TruckSelection);
        Host.Scene("GamePlayForest", GamePlayForest);
        SceneManager.LoadScene("MainMenu");
    }

    /// <summary>
    /// Each line is one command, with its first word choosing the case. A missing argument throws
    /// IndexOutOfRangeException, which the catch prints, and reading goes on.
    /// </summary>
    public static void Run(string line)
    {
        // RemoveEmptyEntries keeps doubled spaces from making empty words. A blank line gives an
        // empty array, so FirstOrDefault is null and nothing happens.
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (w.FirstOrDefault())
            {
                case null: break;
                // Sends the method named by the third word to every behaviour on the active object
                // named by the second. An optional fourth word goes in as a string, and
                // MonoBehaviour.Call converts it to the method's one parameter type, so "3"
                // reaches an int parameter as 3. If no behaviour has the method, SendMessage
                // prints a no-receiver line.
                case "click": Find(w[1]).SendMessage(w[2], w.Length > 3 ? w[3] : null); break;
                // Enum.Parse is case-sensitive, and the stub's KeyCode has only Escape. The key
                // counts as down for the single frame that Press runs.
                case "key": Host.Press(Enum.Parse<KeyCode>(w[1])); break;
                // Target's behaviours get OnTriggerEnter and then OnTriggerStay at once, with no
                // frame run. The second object is given a Collider if it has none.
                case "trigger": Host.Trigger(Find(w[1]), Find(w[2])); break;
                // Sets the position directly, without running a frame.
                case "move": Find(w[1]).transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4])); break;
                // Screen coordinates count y down from the top. The first GUI.Button containing
                // the point in that frame's OnGUI uses it up.
                case "tap": Host.Tap(Number(w[1]), Number(w[2])); break;
                case "remote": Host.Remote(w[1], w[2]); break;
                case "pref": PlayerPrefs.SetInt(w[1], int.Parse(w[2])); break;
                // Networks go by the names AdNetwork uses: AdMob, Chartboost, AppLovin, StartApp
                // or UnityAds. The setting affects only loads that run after it.
                case "noads": Host.NoAds(w[1], true); break;
                case "ads": Host.NoAds(w[1], false); break;
                // Runs round(seconds × 32) frames. "wait 1" runs 32 frames, while "wait 0.01"
                // rounds 0.32 down to 0 and runs none.
                case "wait": Host.Wait(Number(w[1])); break;
                case "show": Show(); break;
                default: Console.WriteLine("Unknown command " + w[0]); break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(e.GetType().Name + ": " + e.Message);
        }
    }

    /// <summary>
    /// Finds only active objects. Null becomes an exception whose message Run prints.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("No active object " + name);

    /// <summary>
    /// Invariant culture, so "1.5" parses the same in every locale.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static void Show()
    {
        Console.WriteLine("Scene " + SceneManager.GetActiveScene().name + ", timeScale " + Time.timeScale);
        foreach (var o in Host.Objects.Where(o => o.activeSelf))
        {
            Text text = o.GetComponent<Text>();
            Image image = o.GetComponent<Image>();
            // A Text's string wins over an Image's fillAmount, and objects with neither print
            // their name only.
            Console.WriteLine("  " + o.name + (text != null ? ": " + text.text : image != null ? ": " + image.fillAmount : ""));
        }
        foreach (var pref in Host.Prefs) Console.WriteLine("  pref " + pref.Key + " = " + pref.Value);
    }

    /// <summary>
    /// While a scene is being built, SetActive(false) only clears the flag. The object's scripts
    /// then get no Awake until it is activated.
    /// </summary>
    static GameObject Obj(string name, bool active = true, string tag = "Untagged", float x = 0, float y = 0, float z = 0)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, y, z);
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// Numbers from 1, so Objs("Lock", 5) gives Lock1 to Lock5.
    /// </summary>
    static GameObject[] Objs(string name, int count) => Enumerable.Range(1, count).Select(i => Obj(name + i)).ToArray();

    static Text Label(string name, string text = "")
    {
        Text label = Obj(name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static void MainMenu()
    {
        Obj("MainMenu").AddComponent<mainMenuScript>().Loading = Obj("Loading");
        Obj("AdsSDKManager").AddComponent<AdsSDKManager>();
        var sound = Obj("SoundManager");
        sound.AddComponent<AudioSource>();
        // Clips are named and ordered as the enum, so (int)sound indexes the matching clip. Awake
        // waits until the scene is whole, so the AudioSource is there when SoundManager looks it
        // up.
        sound.AddComponent<SoundManager>().sounds =
            Enum.GetNames(typeof(SoundManager.NameOfSounds)).Select(n => new AudioClip { name = n }).ToArray();
    }

    static void LevelSelection()
    {
        var levels = Obj("LevelSelection").AddComponent<levelSelectionScript>();
        levels.forestLevels = Objs("Lock", 5);
        levels.forestSelectedLevel = Objs("Selected", 5);
        levels.forestLevel = Obj("ForestLevels");
        levels.Loading = Obj("Loading");
    }

    static void TruckSelection()
    {
        var trucks = Obj("TruckSelection").AddComponent<truckSelection>();
        trucks.trucks = Objs("Truck", 3);
        trucks.speedBar = Obj("SpeedBar").AddComponent<Image>();
        trucks.brakeBar = Obj("BrakeBar").AddComponent<Image>();
        trucks.AccelerationBar = Obj("AccelerationBar").AddComponent<Image>();
        trucks.stabilityBar = Obj("StabilityBar").AddComponent<Image>();
        // Each array holds one entry per truck, index 0 for Truck1.
        trucks.speed = new[] { .5f, .7f, .9f };
        trucks.brake = new[] { .6f, .7f, .8f };
        trucks.acceleration = new[] { .4f, .6f, .8f };
        trucks.stability = new[] { .9f, .7f, .6f };
        trucks.cost = new[] { 0, 500, 1000 };
        trucks.lockStatus = new bool[3];
        trucks.CashText = Label("Cash");
        trucks.BuyDialogue = Obj("BuyDialogue");
        trucks.BuyButton = Obj("BuyButton");
        trucks.PlayButton = Obj("PlayButton");
        trucks.CostText = Label("Cost");
        trucks.Loading = Obj("Loading");
    }

    static void GamePlayForest()
    {
        var game = Obj("GamePlay").AddComponent<gamePlay>();
        // New trucks are built here, because loading the scene destroyed the ones from
        // TruckSelection.
        game.trucks = Objs("Truck", 3);
        foreach (var truck in game.trucks)
        {
            truck.tag = "Bus";
            truck.AddComponent<Rigidbody>();
            truck.AddComponent<setZaxisRotaion>();
        }
        // Start points sit at x = 100, 200, 300, 400 and 500.
        game.startPoints = Enumerable.Range(1, 5).Select(i => Obj("Start" + i, x: 100 * i)).ToArray();
        game.Levels = Objs("Level", 5);
        game.levelTimings = new float[] { 60, 90, 120, 150, 180 };
        game.PuaseDailogue = Obj("PauseDialogue", false);
        game.GamePlayControls = Obj("Controls");
        game.Levelfail = Obj("LevelFail", false);
        game.objectiveDialogue = Obj("Objective");
        game.watchVideo = Obj("WatchVideo");
        game.mainCamera = Obj("MainCamera");
        game.mainCamera.AddComponent<AudioListener>();
        game.timeBarText = Label("TimeBar");
        game.objectiveText = Label("ObjectiveText", "Deliver the cargo before the time runs out.");

        // Water and Cargo share one fail label.
        Text failText = Label("FailText");
        var water = Obj("Water").AddComponent<waterScript>();
        water.gamePlayScript = game;
        water.gameFailText = failText;
        var cargo = Obj("Cargo").AddComponent<objectDrop>();
        cargo.gamePlayScript = game;
        cargo.gameFailText = failText;
        Obj("Ground", tag: "Earth");

        var car = Obj("TrafficCar", tag: "Traffic", z: 100);
        // The car starts on the first waypoint, so its first Update snaps to that point and heads
        // for the second. At the default speed of 5, the 400-unit edge takes 80 s at timeScale 1.
        car.AddComponent<splineMove>().waypoints = new[] { new Vector3(0, 0, 100), new Vector3(400, 0, 100), new Vector3(400, 0, 200), new Vector3(0, 0, 200) };
        // Shares the gamePlay script's own array.
        car.AddComponent<trafficHandler>().trucks = game.trucks;

        var cameraSwitch = Obj("CameraTrigger").AddComponent<switchCamera>();
        cameraSwitch.changeCameraButton = Obj("CameraButton", false);
        cameraSwitch.changeCameraButton.AddComponent<Animator>().enabled = false;
        cameraSwitch.otherSideCollider = Obj("OtherSideTrigger");
        Obj("Slope").AddComponent<setXAxisForNavMesh>().transform.eulerAngles = new Vector3(0, 30, 0);
        Obj("Windmill").AddComponent<rotate>();
    }
}
