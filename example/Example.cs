// The host's part for the scripts in src/, on the engine's stand-in in stubs/: builds the scene
// "Main" in code, feeds keys from standard input and prints what the screen would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using DigitalRuby.WeatherMaker;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Example
{
    static readonly string[] HudSlots = { "HLP", "IN1", "IN2", "IN3", "IN4", "IN5", "IN6", "KBD", "OPT", "POS", "SCR", "TMR", "VER" };

    // Built with the scene; the host updates it each frame with the share of the first 10 s.
    static WeatherMakerTransitionGroupWeight BeaconTransition;

    public static void Main()
    {
        Start();
        Console.Write(Show());
        string line;
        while (!Host.Quitting && !string.IsNullOrEmpty(line = Console.ReadLine()))
        {
            Run(line);
            Console.Write(Show());
        }
    }

    /// <summary>
    /// Sets up the input axes, loads the scene "Main" and runs its first frame.
    /// </summary>
    public static void Start()
    {
        Input.Axes["Lateral"] = Input.Axes["Vertical"] = Input.Axes["Horizontal"] = 0;
        SceneManager.AddScene("Main", BuildScene);
        SceneManager.LoadScene("Main");
        Frame();
    }

    static void BuildScene()
    {
        GameObject ship = new GameObject("Ship") { tag = "Player" };
        ship.transform.position = new Vector3(-3, 0, -4);
        ship.AddComponent<Rigidbody>();
        ship.AddComponent<Collider>();
        Ship flight = ship.AddComponent<Ship>();
        flight.Force = 1;
        flight.Thrust = 1;
        flight.COM = Child(ship, "COM");
        flight.COM.transform.localPosition = new Vector3(0, -0.5f, 0);
        flight.ADI = new GameObject("ADI");

        GameObject target = new GameObject("Target") { tag = "Target" };
        target.AddComponent<CubeMover>();

        GameObject beacon = new GameObject("Beacon");
        LightControl flasher = beacon.AddComponent<LightControl>();
        Child(beacon, "Lamp").AddComponent<Light>();

        GameObject dialog = new GameObject("Dialog");
        dialog.AddComponent<AudioSource>();
        // Blank placeholder clips: only their names stand for the lines.
        dialog.AddComponent<RandomDialog>().Dialogs = new[] { "Welcome aboard", "Watch the cube", "Mind the light" }
            .Select(name => new AudioClip { name = name }).ToArray();
        GameObject trigger = new GameObject("Trigger");
        trigger.AddComponent<Collider>();
        trigger.AddComponent<DialogTrigger>();

        new GameObject("Terrain").AddComponent<Terrain>().gameObject.AddComponent<MassGrassPlacement.MassGrassPlacement>();

        GameObject hud = new GameObject("PNL_HUD");
        foreach (string slot in HudSlots) { Child(hud, "GUI_" + slot).AddComponent<Text>(); }

        GUI_Driver gui = new GameObject("GUI").AddComponent<GUI_Driver>();
        gui.Title = "Flight Test";
        gui.Version = "1.0";
        gui.RestartScene = "Main";
        gui.HelpText = "F1 help | F11 full screen | Q audio | R restart | X quit | = - F6 volume";
        gui.MsgColors = new[] { Color.white, new Color(1, 1, 0), new Color(1, 0, 0), new Color(0, 1, 1), new Color(1, 0.5f, 0) };
        // Far at the left (red), near at the right (green).
        gui.ColorGradient = new Texture2D(8, 1);
        for (int x = 0; x < 8; x++) { gui.ColorGradient.SetPixel(x, 0, new Color(1 - x / 7f, x / 7f, 0)); }
        gui.MaxRange = 20;
        gui.TargetTag = "Target";
        gui.PlayerObject = ship;
        gui.TargetObject = target;
        gui.UI_Mode = GUI_Driver.SceneModes.Introduction;

        // After the HUD, so that AudioControl loads the saved level after GUI_Driver sets the volume to 1.
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        gui.PlayerCamera = camera.AddComponent<Camera>();
        gui.Listener = camera.AddComponent<AudioListener>();
        camera.AddComponent<AudioControl>();

        BeaconTransition = new WeatherMakerTransitionGroupWeight
        {
            TransitionGroup = new WeatherMakerPropertyTransitionGroup
            {
                Title = "Beacon",
                Transitions = new List<WeatherMakerPropertyTransition>
                {
                    new WeatherMakerPropertyTransition { Target = flasher, FieldName = "FlashRateHz", StartValue = 1.5f, EndValue = 0 },
                },
            },
        };
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static void Frame()
    {
        if (Host.Quitting) { return; }
        Host.Frame();
        BeaconTransition.Update(Mathf.Clamp(Time.timeSinceLevelLoad / 10f, 0, 1));
    }

    /// <summary>
    /// One input line: "N NAME…" runs N frames with those keys and buttons held and each Axis=value
    /// set, then releases them in one more frame; "click L" is a UI button's SetSceneMode("L");
    /// "enter TAG" is a collider tagged TAG entering the dialogue trigger.
    /// </summary>
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words[0] == "click")
        {
            GUI_Driver.Instance.SetSceneMode(words[1]);
        }
        else if (words[0] == "enter")
        {
            GameObject visitor = new GameObject("Visitor") { tag = words[1] };
            GameObject.Find("Trigger").GetComponent<DialogTrigger>().OnTriggerEnter(visitor.AddComponent<Collider>());
            UnityEngine.Object.Destroy(visitor);
        }
        else
        {
            foreach (string name in words.Skip(1))
            {
                string[] axis = name.Split('=');
                if (axis.Length == 2) { Input.Axes[axis[0]] = float.Parse(axis[1], CultureInfo.InvariantCulture); }
                else { Input.Held.Add(name); }
            }
            for (int i = 0; i < int.Parse(words[0]); i++) { Frame(); }
            Input.Held.Clear();
            foreach (string axis in Input.Axes.Keys.ToList()) { Input.Axes[axis] = 0; }
            Frame();
        }
    }

    /// <summary>
    /// What the screen shows: the active HUD texts, then the volume, cube, beacon, ship and dialogue.
    /// </summary>
    public static string Show()
    {
        StringBuilder screen = new StringBuilder($"--- {Time.timeSinceLevelLoad:0.00} s\n");
        Transform hud = GUI_Driver.Instance.GuiObjects.PNL_HUD.transform;
        foreach (string slot in HudSlots)
        {
            Text text = hud.Find("GUI_" + slot).GetComponent<Text>();
            if (text.gameObject.activeInHierarchy && !string.IsNullOrEmpty(text.text))
            {
                screen.AppendLine($"TXT_{slot} #{Helper.ColorToHex(text.color)}: {text.text}");
            }
        }
        AudioControl audio = GameObject.Find("Main Camera").GetComponent<AudioControl>();
        screen.AppendLine($"Volume {AudioListener.volume:0.000}, muted {audio.Muted}");
        screen.AppendLine($"Cube at {GameObject.Find("Target").transform.position}");
        LightControl beacon = GameObject.Find("Beacon").GetComponent<LightControl>();
        screen.AppendLine($"Beacon light {(beacon.Source.enabled ? "on" : "off")}, {beacon.FlashRateHz:0.00} Hz");
        Transform ship = GameObject.Find("Ship").transform;
        screen.AppendLine($"Ship at {Helper.LatLngPosition(ship.position.z, ship.position.x)}, heading {Helper.ClampHeading(ship.eulerAngles.y, 0, 360):0.0}°, ADI {GameObject.Find("ADI").transform.eulerAngles}");
        AudioSource dialog = GameObject.Find("Dialog").GetComponent<AudioSource>();
        screen.AppendLine($"Dialogue: {(dialog.isPlaying ? dialog.clip.name : "none")}");
        return screen.ToString();
    }
}
