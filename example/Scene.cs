/*
 * Builds the game's one scene as a list of named GameObjects, wires their components and fields as
 * the inspector would, then sends Awake and then Start to every object. Loading is reached both
 * directly through Load and, via the static constructor, through SceneManager.LoadScene, and each
 * load replaces current with a freshly built scene. Handle turns one text command into one engine
 * callback on a chosen object, or into Update sent to all objects per frame. State reads the
 * ball's body, the panel, the sound control and the shared statics back into one line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for the one scene of the game: builds its objects from the scripts of
/// src/, sets what the inspector would set, calls the scripts' callbacks and delivers input.
/// </summary>
public class Scene
{
    /// <summary>
    /// The name Restart loads the scene by.
    /// </summary>
    public const string Name = "XBall_1";

    /// <summary>
    /// The scene loaded last.
    /// </summary>
    public static Scene current;

    /// <summary>
    /// Keeps the order objects are added in (Ball, Wood, Left, Right, PanelStart, Start, Sound,
    /// Rate, Restart), and Send walks it, so Awake, Start and Update reach the objects in that
    /// order.
    /// </summary>
    readonly List<GameObject> objects = new List<GameObject>();
    public readonly GameObject ball, wood, left, right, panel, startControl, sound, rate, restart;

    /// <summary>
    /// Restart's SceneManager.LoadScene reaches Load through the stand-in's event.
    /// </summary>
    static Scene()
    {
        // A static constructor runs on the first use of Scene other than its const, such as the
        // first Scene.Load, so a LoadScene before that finds no handler.
        SceneManager.sceneLoadRequested += Load;
    }

    public static void Load(string sceneName)
    {
        // Any other name leaves current untouched and only writes a message.
        if (sceneName == Name)
        {
            // The constructor resets no static state; whatever the scripts' Awake and Start set is
            // what the new scene starts with.
            current = new Scene();
        }
        else
        {
            Console.WriteLine("scene " + sceneName + " is not in the build");
        }
    }

    Scene()
    {
        ball = Add("Ball");
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<CheckGround>();
        wood = Add("Wood");
        // The ball and wood must exist first, because Control hands both to each MovingBall.
        left = Control("Left", Directions.LEFT);
        right = Control("Right", Directions.RIGHT);

        panel = Add("PanelStart");
        startControl = Add("Start");
        // Set before Send("Awake"), so the scripts' callbacks already see it.
        startControl.AddComponent<Start>().panelstart = panel;

        sound = Add("Sound");
        SoundControl soundControl = sound.AddComponent<SoundControl>();
        soundControl.soundison = true;
        soundControl.musicon = new Sprite { name = "musicon" };
        soundControl.musicoff = new Sprite { name = "musicoff" };
        // The image starts on the same sprite object as musicon, matching soundison being true.
        sound.AddComponent<Image>().sprite = soundControl.musicon;

        rate = Add("Rate");
        rate.AddComponent<Rating>();
        restart = Add("Restart");
        restart.AddComponent<Restart>();

        // Every object gets Awake before any object gets Start.
        Send("Awake");
        Send("Start");
    }

    GameObject Add(string name)
    {
        GameObject gameObject = new GameObject(name);
        objects.Add(gameObject);
        return gameObject;
    }

    GameObject Control(string name, Directions dir)
    {
        GameObject control = Add(name);
        control.AddComponent<AudioSource>();
        MovingBall movingBall = control.AddComponent<MovingBall>();
        movingBall.woodangle = wood;
        movingBall.movingclip = new AudioClip { name = "moving" };
        // Private [SerializeField] fields, set by reflection as the engine's loader does.
        typeof(MovingBall).GetField("xball", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(movingBall, ball);
        // GetField returns null for a name the class lacks, and SetValue on that null throws.
        typeof(MovingBall).GetField("dir", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(movingBall, dir);
        return control;
    }

    void Send(string methodName)
    {
        foreach (GameObject gameObject in objects)
        {
            // Objects whose behaviours lack the method are passed over without error.
            gameObject.SendMessage(methodName);
        }
    }

    /// <summary>
    /// Delivers one line of input as the engine would; false for a line it doesn't know.
    /// </summary>
    public bool Handle(string line)
    {
        // Runs of spaces collapse; an empty or blank line gives command "" and falls to default.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        // Only exactly two words give an argument; "frame 3 4" has none, fails the frame guard and
        // returns false.
        string argument = words.Length == 2 ? words[1] : null;
        // Any other argument leaves control null, so the when guards below send press, release,
        // drag and enter to default.
        GameObject control = argument == "left" ? left : argument == "right" ? right : null;
        int frames = 1;
        switch (command)
        {
            case "start":
                startControl.SendMessage("OnMouseEnter");
                return true;
            case "land":
                ball.SendMessage("OnCollisionEnter2D", new Collision2D());
                return true;
            case "leave":
                ball.SendMessage("OnCollisionExit2D", new Collision2D());
                return true;
            // Invariant culture parses "-33" and "1.5" alike; the transform wraps -33 to 327.
            case "tilt" when float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float degrees):
                wood.transform.localEulerAngles = new Vector3(0, 0, degrees);
                return true;
            case "press" when control != null:
                // Finds the first component implementing the interface, here the control's
                // MovingBall.
                control.GetComponent<IPointerDownHandler>().OnPointerDown(new PointerEventData());
                return true;
            case "release" when control != null:
                control.GetComponent<IPointerUpHandler>().OnPointerUp(new PointerEventData());
                return true;
            case "drag" when control != null:
                control.GetComponent<IDragHandler>().OnDrag(new PointerEventData());
                return true;
            case "enter" when control != null:
                control.SendMessage("OnMouseEnter");
                return true;
            // && binds tighter than ||: "frame" runs one frame, "frame 3" three, while "frame 0",
            // "frame -1" or "frame x" return false.
            case "frame" when words.Length == 1 || int.TryParse(argument, out frames) && frames > 0:
                for (int i = 0; i < frames; i++)
                {
                    Send("Update");
                }
                return true;
            case "sound":
                sound.GetComponent<SoundControl>().OnOffSound();
                return true;
            case "rate":
                rate.GetComponent<Rating>().OpenRate();
                return true;
            case "restart":
                // Program prints Scene.current after each line, so once restart loads a new scene
                // its state is what gets printed.
                restart.SendMessage("OnMouseEnter");
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// One line of the state the input changes.
    /// </summary>
    public string State()
    {
        Rigidbody2D body = ball.GetComponent<Rigidbody2D>();
        return "time scale " + Time.timeScale.ToString(CultureInfo.InvariantCulture)
            + ", panel " + (panel.activeSelf ? "shown" : "hidden")
            + ", velocity " + body.velocity + ", total force " + body.totalForce
            + ", sound " + (sound.GetComponent<SoundControl>().soundison ? "on" : "off")
            + ", sprite " + sound.GetComponent<Image>().sprite.name
            + ", pause " + AudioListener.pause;
    }
}
