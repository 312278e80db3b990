/*
 * Runs a single on-screen HUD. It finds named text elements under PNL_HUD, keeps two timed, fading
 * message slots, tracks a smoothed frame rate and the flat distance from player to target, and
 * handles keys for quit, restart, help, full screen and audio. Each Update runs in a fixed order:
 * read input, recompute the distance, redraw the timer and distance lines, then fade or clear both
 * message slots. UI_Mode is the requested mode and CurrentMode the applied one, and SetGuiMode
 * only reconfigures the HUD when they differ. Help, the mode changes and the timer text all share
 * the Paused flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GUI_Driver : MonoBehaviour
{
    /// <summary>
    /// Start overwrites PNL_HUD and every GUI_ field by name lookup; PNL_INT, PNL_OPT and PNL_SUM
    /// keep their inspector values.
    /// </summary>
    [System.Serializable]
    public class GuiObject
    {
        public GameObject GUI_HLP;
        public GameObject GUI_IN1;
        public GameObject GUI_IN2;
        public GameObject GUI_IN3;
        public GameObject GUI_IN4;
        public GameObject GUI_IN5;
        public GameObject GUI_IN6;
        public GameObject GUI_KBD;
        public GameObject GUI_OPT;
        public GameObject GUI_POS;
        public GameObject GUI_SCR;
        public GameObject GUI_TMR;
        public GameObject GUI_VER;
        public GameObject PNL_HUD;
        public GameObject PNL_INT;
        public GameObject PNL_OPT;
        public GameObject PNL_SUM;
    }

    [System.Serializable]
    public class TextObject
    {
        public Text TXT_HLP;
        public Text TXT_IN1;
        public Text TXT_IN2;
        public Text TXT_IN3;
        public Text TXT_IN4;
        public Text TXT_IN5;
        public Text TXT_IN6;
        public Text TXT_KBD;
        public Text TXT_OPT;
        public Text TXT_POS;
        public Text TXT_SCR;
        public Text TXT_TMR;
        public Text TXT_VER;
    }


    public enum AltModes { Feet, Meters, }
    public enum MsgModes { Note, Menu, Attention, Caution, Warning };
    public enum SceneModes { Introduction, Options, Play, Summary };

    /// <summary>
    /// Assigned in Start rather than Awake, so it is still null while other objects run Awake. A
    /// driver that starts later replaces it.
    /// </summary>
    public static GUI_Driver Instance;

    public bool DontDestroy;

    /// <summary>
    /// Starting at Summary means that a UI_Mode of Summary applies nothing in Start, because
    /// SetGuiMode there is not forced.
    /// </summary>
    [HideInInspector]
    public SceneModes CurrentMode = SceneModes.Summary;
    public SceneModes UI_Mode;

    public string Title;
    public string Version;
    public string RestartScene;

    [Multiline(5)]
    public string HelpText;

    [Tooltip("Total player health (default = 100)")]
    public float PlayerHealth = 100f;

    [Tooltip("Decrement Health over time (8 minutes = 0.2f)")]
    public float Decrement = 0.1f;

    public GameObject PlayerObject;
    public GameObject MainPanel;
    public Camera PlayerCamera;
    public AudioListener Listener;

    private bool AudioEnabled = true;
    private string HelpMsg = string.Empty;

    public AltModes Units;

    public GameObject TargetObject;
    public float HelpTimer = (60f);
    public float TargetRange = (00.0f);
    public string TargetTag;

    /// <summary>
    /// Horizontal player-to-target distance in metres, recomputed every frame. MaxRange divides in
    /// the colour step, so it must be non-zero.
    /// </summary>
    public float FireRange = 0f;
    public float MinRange = 0f;
    public float MaxRange;
    public Texture2D ColorGradient;

    public float DT;
    public float MS;
    public float FPS;

    public bool Paused;

    public GuiObject GuiObjects;
    public TextObject TextObjects;

    /// <summary>
    /// Read by GetMsgColor, so it needs at least five entries.
    /// </summary>
    public Color[] MsgColors;
    /// <summary>
    /// Reallocated with two entries in Awake, whatever the inspector holds. Slot 0 drives TXT_HLP
    /// and slot 1 drives TXT_KBD.
    /// </summary>
    public string[] MsgText;
    public float[] MsgTime;
    public float[] MsgTimer;
    public float[] MsgAlpha;
    public Color[] MsgColor;

    string LastTime;
    float ColorRange;

    private static string hr = "\n";


    void Awake()
    {
        MsgText = new string[2];
        MsgTime = new float[2];
        MsgTimer = new float[2];
        MsgAlpha = new float[2];
        MsgColor = new Color[2];

        if (DontDestroy) { DontDestroyOnLoad(transform.gameObject); }
    }


    /// <summary>
    /// Lookups go by name, so a missing PNL_HUD or missing child throws here and leaves every later
    /// call broken.
    /// </summary>
    void Start()
    {
        Instance = this;

        if (PlayerObject) { }

        GuiObjects.PNL_HUD = GameObject.Find("PNL_HUD");
        GuiObjects.GUI_HLP = GuiObjects.PNL_HUD.transform.Find("GUI_HLP").gameObject;
        GuiObjects.GUI_IN1 = GuiObjects.PNL_HUD.transform.Find("GUI_IN1").gameObject;
        GuiObjects.GUI_IN2 = GuiObjects.PNL_HUD.transform.Find("GUI_IN2").gameObject;
        GuiObjects.GUI_IN3 = GuiObjects.PNL_HUD.transform.Find("GUI_IN3").gameObject;
        GuiObjects.GUI_IN4 = GuiObjects.PNL_HUD.transform.Find("GUI_IN4").gameObject;
        GuiObjects.GUI_IN5 = GuiObjects.PNL_HUD.transform.Find("GUI_IN5").gameObject;
        GuiObjects.GUI_IN6 = GuiObjects.PNL_HUD.transform.Find("GUI_IN6").gameObject;
        GuiObjects.GUI_KBD = GuiObjects.PNL_HUD.transform.Find("GUI_KBD").gameObject;
        GuiObjects.GUI_OPT = GuiObjects.PNL_HUD.transform.Find("GUI_OPT").gameObject;
        GuiObjects.GUI_POS = GuiObjects.PNL_HUD.transform.Find("GUI_POS").gameObject;
        GuiObjects.GUI_SCR = GuiObjects.PNL_HUD.transform.Find("GUI_SCR").gameObject;
        GuiObjects.GUI_TMR = GuiObjects.PNL_HUD.transform.Find("GUI_TMR").gameObject;
        GuiObjects.GUI_VER = GuiObjects.PNL_HUD.transform.Find("GUI_VER").gameObject;

        TextObjects.TXT_HLP = GuiObjects.GUI_HLP.GetComponent<Text>();
        TextObjects.TXT_IN1 = GuiObjects.GUI_IN1.GetComponent<Text>();
        TextObjects.TXT_IN2 = GuiObjects.GUI_IN2.GetComponent<Text>();
        TextObjects.TXT_IN3 = GuiObjects.GUI_IN3.GetComponent<Text>();
        TextObjects.TXT_IN4 = GuiObjects.GUI_IN4.GetComponent<Text>();
        TextObjects.TXT_IN5 = GuiObjects.GUI_IN5.GetComponent<Text>();
        TextObjects.TXT_IN6 = GuiObjects.GUI_IN6.GetComponent<Text>();
        TextObjects.TXT_KBD = GuiObjects.GUI_KBD.GetComponent<Text>();
        TextObjects.TXT_OPT = GuiObjects.GUI_OPT.GetComponent<Text>();
        TextObjects.TXT_POS = GuiObjects.GUI_POS.GetComponent<Text>();
        TextObjects.TXT_SCR = GuiObjects.GUI_SCR.GetComponent<Text>();
        TextObjects.TXT_TMR = GuiObjects.GUI_TMR.GetComponent<Text>();
        TextObjects.TXT_VER = GuiObjects.GUI_VER.GetComponent<Text>();

        TextObjects.TXT_HLP.text = string.Empty;
        TextObjects.TXT_IN1.text = string.Empty;
        TextObjects.TXT_IN2.text = string.Empty;
        TextObjects.TXT_IN3.text = string.Empty;
        TextObjects.TXT_IN4.text = string.Empty;
        TextObjects.TXT_IN5.text = string.Empty;
        TextObjects.TXT_KBD.text = string.Empty;
        TextObjects.TXT_OPT.text = string.Empty;
        TextObjects.TXT_POS.text = string.Empty;
        TextObjects.TXT_SCR.text = string.Empty;
        TextObjects.TXT_TMR.text = string.Empty;

        HelpMsg = HelpText;
        TextObjects.TXT_VER.text = Title + " · Version " + Version;

        // SetPlayMode(false) runs after SetGuiMode, so the driver starts paused in any mode. Audio
        // is switched on without a message.
        SetGuiMode();
        SetPlayMode(false);
        SetAudio(true, false);
    }


    void Update()
    {
        // Exponential moving average with weight 0.1: DT 0.020 and a 0.030 s frame give DT 0.021,
        // so MS is 21 and FPS about 47.6.
        DT += (Time.deltaTime - DT) * 0.1f;
        MS = DT * 1000;
        FPS = 1 / DT;

        ProcessInputs();
        UpdatePlayerData();
        UpdateGUIs();
        UpdateMessages(0);
        UpdateMessages(1);
    }


    /// <summary>
    /// Within this class only TargetTag is read; it gates the distance line, and the distance shown
    /// comes from FireRange, not Range.
    /// </summary>
    public void UpdateRange(float Range, string Tag)
    {
        TargetRange = Range;
        TargetTag = Tag;
    }


    void UpdatePlayerData()
    {
        // Height is ignored, so a target straight overhead reads 0. PlayerObject and TargetObject
        // must both be assigned, or this throws every frame.
        FireRange = Helper.FlatDistance(PlayerObject.transform.position, TargetObject.transform.position);
    }


    /// <summary>
    /// Slot 1 counts as free only when its timer is exactly 0, which UpdateMessages sets after a
    /// message expires.
    /// </summary>
    void ToggleHelpMessage()
    {
        if (MsgTimer[1] == 0f)
        {
            SetMessage(MsgModes.Menu, HelpMsg, HelpTimer, 1);
            SetPlayMode(false);
        }
        else
        {
            // Pressing F1 sets the timer to this frame's delta. The same frame's UpdateMessages(1)
            // then brings it to 0 with alpha 0, and the next frame clears the text. Help that runs
            // out on its own leaves Paused set.
            MsgTimer[1] = Time.deltaTime; SetPlayMode(true);
        }
    }


    void ProcessInputs()
    {
        if (Input.GetKeyUp(KeyCode.X))
        {
            Application.Quit();
        }

        // R only reaches SetSceneMode in Play mode, where "R" restarts the scene named
        // RestartScene.
        if (Input.GetKeyUp(KeyCode.R) && UI_Mode == SceneModes.Play)
        {
            SetSceneMode("R");
        }

        if (Input.GetKeyUp(KeyCode.F1))
        {
            ToggleHelpMessage();
        }

        if (Input.GetKeyUp(KeyCode.F11))
        {
            Screen.fullScreen = !Screen.fullScreen;

            if (Screen.fullScreen)
            {
                SetMessage(MsgModes.Note, ">>> Full Screen ON <<<", 3f, 0);
            }
            else
            {
                SetMessage(MsgModes.Note, ">>> Full Screen OFF <<<", 3f, 0);
            }
        }

        if (Input.GetKeyUp(KeyCode.Q))
        {
            if (AudioEnabled) { SetAudio(false, true); } else { SetAudio(true, true); };
        }
    }


    void UpdateGUIs()
    {
        // The time is whole seconds, so the comparison limits rewrites to once per second. A
        // change to Paused therefore shows only at the next second boundary, and the clock keeps
        // counting either way.
        string ElapsedTime = Helper.FormatTime(Time.timeSinceLevelLoad);

        if (ElapsedTime != LastTime)
        {
            if (TextObjects.TXT_TMR)
            {
                if (!Paused)
                {
                    TextObjects.TXT_TMR.text = string.Format("{0:0} fps / {1} :Time", FPS, ElapsedTime);
                }
                else
                {
                    TextObjects.TXT_TMR.text = "PAUSED :Time";
                }
            }

            LastTime = ElapsedTime;
        }

        if (TextObjects.TXT_POS)
        {
            // For other tags the old distance text stays, but its colour below is still updated.
            if (TargetTag == "Target" || TargetTag == "Player")
            {
                if (Units == AltModes.Feet)
                {
                    TextObjects.TXT_POS.text = string.Format("Distance:  {0:0.0}'", Helper.M2F(FireRange));
                }
                else
                {
                    TextObjects.TXT_POS.text = string.Format("Distance:  {0:0.0} m", FireRange);
                }
            }


            // With MinRange 0 and MaxRange 100, FireRange 25 gives 0.25, so the gradient is
            // sampled at 0.75 of its width. The ratio divides by MaxRange alone, so with MinRange
            // 10 anything nearer samples at 0.9.
            ColorRange = Mathf.Clamp(FireRange, MinRange, MaxRange);
            TextObjects.TXT_POS.color = GetColorGradient(1f - Mathf.Clamp(ColorRange / MaxRange, 0.0f, 1.0f));
        }
    }


    // ==============================================================================
    // MESSAGE BLOCK >>>


    public Color GetMsgColor(MsgModes Mode)
    {
        // The palette order differs from the enum order; Color.white is returned only for values
        // outside the enum.
        switch (Mode)
        {
            case MsgModes.Note: return MsgColors[0];
            case MsgModes.Caution: return MsgColors[1];
            case MsgModes.Warning: return MsgColors[2];
            case MsgModes.Menu: return MsgColors[3];
            case MsgModes.Attention: return MsgColors[4];
        }
        return Color.white;
    }


    /// <summary>
    /// ID must be 0 or 1. The display uses TXT_KBD for any non-zero ID, but the arrays hold two
    /// entries. Setting the palette colour also restores full palette alpha after a fade.
    /// </summary>
    public void SetMessage(MsgModes Mode, string Message, float Duration, int ID)
    {
        if (ID == 0)
        {
            TextObjects.TXT_HLP.color = GetMsgColor(Mode);
            TextObjects.TXT_HLP.text = Message;
        }
        else
        {
            TextObjects.TXT_KBD.color = GetMsgColor(Mode);
            TextObjects.TXT_KBD.text = Message;
        }

        MsgText[ID] = Message;
        MsgTime[ID] = Duration;
        MsgTimer[ID] = Duration;
    }


    void UpdateMessages(int ID)
    {
        if (MsgTimer[ID] > 0)
        {
            MsgTimer[ID] -= Time.deltaTime;

            if (ID == 0)
            {
                MsgColor[ID] = TextObjects.TXT_HLP.color;
                // Alpha follows the remaining seconds: a 3 s note starts at alpha 3 and is at 0.5
                // half a second before it ends.
                MsgAlpha[ID] = MsgTimer[ID];
                MsgColor[ID].a = MsgAlpha[ID];
                TextObjects.TXT_HLP.color = MsgColor[ID];
            }
            else
            {
                MsgColor[ID] = TextObjects.TXT_KBD.color;
                MsgAlpha[ID] = MsgTimer[ID];
                MsgColor[ID].a = MsgAlpha[ID];
                TextObjects.TXT_KBD.color = MsgColor[ID];
            }
        }
        else
        {
            // Runs once after expiry: a timer that went slightly below 0 is reset to exactly 0.
            // The text check stops this from repeating on later frames.
            if (ID == 0 && !string.IsNullOrEmpty(TextObjects.TXT_HLP.text))
            {
                MsgText[ID] = string.Empty;
                MsgTime[ID] = 0;
                MsgTimer[ID] = 0;
                MsgAlpha[ID] = 1f;
                TextObjects.TXT_HLP.text = MsgText[ID];
            }

            if (ID == 1 && !string.IsNullOrEmpty(TextObjects.TXT_KBD.text))
            {
                MsgText[ID] = string.Empty;
                MsgTime[ID] = 0;
                MsgTimer[ID] = 0;
                MsgAlpha[ID] = 1f;
                TextObjects.TXT_KBD.text = MsgText[ID];
            }
        }
    }


    // MESSAGE BLOCK <<<
    // ==============================================================================


    // ==============================================================================
    // SCENE MODES BLOCK >>>


    public void SetSceneMode(string Mode)
    {
        // Matching is case-insensitive. Other letters leave UI_Mode unchanged, so the SetGuiMode
        // call then does nothing. R and X still reach SetGuiMode after starting the load or quit.
        switch (Mode.ToUpper())
        {
            case "I": UI_Mode = SceneModes.Introduction; break;
            case "O": UI_Mode = SceneModes.Options; break;
            case "P": UI_Mode = SceneModes.Play; break;
            case "R": SceneManager.LoadScene(RestartScene); break;
            case "S": UI_Mode = SceneModes.Summary; break;
            case "X": Application.Quit(); break;
        }

        SetGuiMode();
    }


    /// <summary>
    /// Without ForceUpdate, repeated calls with the same mode neither re-show messages nor toggle
    /// help again.
    /// </summary>
    public void SetGuiMode(bool ForceUpdate = false)
    {
        if (UI_Mode != CurrentMode || ForceUpdate)
        {
            CurrentMode = UI_Mode;

            switch (CurrentMode)
            {
                case SceneModes.Introduction:
                    SetMessage(MsgModes.Note, ">>> Introduction <<<", 3f, 0);
                    SetPlayMode(false);
                    // Each non-play mode pauses and hides the whole HUD; child states set for Play
                    // persist for when it is shown again.
                    GuiObjects.PNL_HUD.SetActive(false);
                    break;

                case SceneModes.Play:
                    // This toggles, it does not simply show: with no help up it shows HelpMsg and
                    // pauses, and otherwise it hides help and unpauses.
                    ToggleHelpMessage();
                    GuiObjects.GUI_HLP.SetActive(true);
                    GuiObjects.GUI_IN1.SetActive(true);
                    GuiObjects.GUI_IN2.SetActive(true);
                    GuiObjects.GUI_IN3.SetActive(true);
                    GuiObjects.GUI_IN4.SetActive(true);
                    GuiObjects.GUI_IN5.SetActive(false);
                    GuiObjects.GUI_IN6.SetActive(false);
                    GuiObjects.GUI_KBD.SetActive(true);
                    GuiObjects.GUI_POS.SetActive(true);
                    GuiObjects.GUI_SCR.SetActive(true);
                    GuiObjects.GUI_TMR.SetActive(true);
                    GuiObjects.GUI_VER.SetActive(true);
                    GuiObjects.PNL_HUD.SetActive(true);
                    break;

                case SceneModes.Options:
                    SetMessage(MsgModes.Note, ">>> Options <<<", 3f, 0);
                    SetPlayMode(false);
                    GuiObjects.PNL_HUD.SetActive(false);
                    break;

                case SceneModes.Summary:
                    SetMessage(MsgModes.Note, ">>> Summary <<<", 3f, 0);
                    SetPlayMode(false);
                    GuiObjects.PNL_HUD.SetActive(false);
                    break;
            }
        }
    }


    /// <summary>
    /// Time.timeScale is left alone, so anything that should stop must read Paused itself.
    /// </summary>
    public void SetPlayMode(bool Enabled)
    {
        if (Enabled == true)
        {
            Paused = false;
        }
        else
        {
            Paused = true;
        }
    }

    /// <summary>
    /// AudioListener.volume is the static master volume, so this affects all audio, not just the
    /// Listener field.
    /// </summary>
    public void SetAudio(bool TurnOn, bool ShowMessage = true)
    {
        AudioEnabled = TurnOn;

        if (TurnOn)
        {
            if (ShowMessage)
            {
                SetMessage(MsgModes.Note, ">>> Audio Enabled <<<", 3f, 0);
            }

            AudioListener.volume = 1f;
        }
        else
        {
            if (ShowMessage)
            {
                SetMessage(MsgModes.Note, ">>> Audio Disabled <<<", 3f, 0);
            }

            AudioListener.volume = 0f;
        }
    }

    // SCENE MODES BLOCK <<<
    // ==============================================================================


    /// <summary>
    /// Gets the color at Value along the ColorGradient texture.
    /// </summary>
    /// <returns>The gradient color, fully opaque.</returns>
    /// <param name="Value">Value ranging from 1.0 to 0.0.</param>
    private Color GetColorGradient(float Value)
    {
        float x = 0.0f;
        float y = 0.0f;
        int ix = 0;
        int iy = 10;
        float r = 0.0f;
        float g = 0.0f;
        float b = 0.0f;
        float a = 1.0f;

        // Samples the middle row; the column is width times Value, truncated, so 0.75 on a
        // 256-pixel texture reads column 192. GetPixel needs the texture marked readable.
        x = ColorGradient.width * Value;
        y = ColorGradient.height / 2f;
        ix = (int)x;
        iy = (int)y;

        r = ColorGradient.GetPixel(ix, iy).r;
        g = ColorGradient.GetPixel(ix, iy).g;
        b = ColorGradient.GetPixel(ix, iy).b;

        return new Color(r, g, b, a);
    }


}
