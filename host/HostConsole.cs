// The engine's part, as a device and its player would do it: loads a scene, runs frames and turns input lines into
// touches, keys, pauses and OnGUI presses (the line format is in README.md, "Input lines").
// Program reads the lines from stdin; tests drive the same class with the same lines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class HostConsole
{
    /// <summary>Frame length: 60 fps.</summary>
    public const float FrameTime = 1f / 60f;

    /// <summary>Game time run after each command (about 0.1 s).</summary>
    public const float StepTime = 0.1f;

    private readonly TextWriter output;

    public HostConsole(TextWriter output = null)
    {
        this.output = output ?? Console.Out;
    }

    /// <summary>Starts the app: a clean engine, the scene loaded, and the first frames run.</summary>
    public void Start(string scene = "UIMenu2")
    {
        Engine.Reset();
        Engine.LoadScene(scene);
        Run(StepTime);
    }

    /// <summary>Runs one input line; false once the app has quit (the line "quit" or Application.Quit).</summary>
    public bool Execute(string line)
    {
        string[] words = (line ?? "").Trim().Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return !Engine.QuitRequested;
        string command = words[0].ToLowerInvariant();
        string rest = words.Length > 1 ? words[1].Trim() : "";

        switch (command)
        {
            case "tap": Tap(rest); break;
            case "down": Finger(rest, true); break;
            case "drag": Finger(rest, false); break;
            case "up": Up(); break;
            case "key": Key(rest); break;
            case "pause": Engine.SendApplicationPause(true); return !Engine.QuitRequested;   // in the background: no frames
            case "resume": Engine.SendApplicationPause(false); break;
            case "wait": Run(Number(rest, 0f)); return !Engine.QuitRequested;
            case "gui": GUI.PressButton(rest); break;
            case "add": Add(rest); break;
            case "set": Set(rest); break;
            case "show": output.Write(Show()); return !Engine.QuitRequested;
            case "quit": Quit(); return false;
            default: output.WriteLine("[host] unknown command: " + line); return !Engine.QuitRequested;
        }
        Run(StepTime);
        return !Engine.QuitRequested;
    }

    /// <summary>Ends the app as the device does: OnApplicationQuit (once) and the PlayerPrefs written.</summary>
    public void Quit()
    {
        if (!Engine.QuitRequested) Application.Quit();
    }

    /// <summary>The active object of that name (or ending with that path, "a/b"); the most recently created if several.</summary>
    public GameObject Find(string name)
    {
        return Engine.AllObjects.LastOrDefault(g => g.name == name || name.Contains('/') && ("/" + PathOf(g)).EndsWith("/" + name.Trim('/')));
    }

    // ---- frames ----

    /// <summary>Runs 1/60 s frames until that much game time has passed (real time while Time.timeScale is 0), as Engine.Run.</summary>
    public void Run(float seconds)
    {
        float passed = 0f;
        for (int i = 0, cap = (int)(seconds * 1200f) + 10; passed < seconds - 1e-4f && i < cap && !Engine.QuitRequested; i++)
        {
            Engine.Frame(FrameTime);
            passed += Time.timeScale > 0f ? Time.deltaTime : Time.unscaledDeltaTime;
        }
    }

    // ---- touches ----

    // A uGUI Button or Toggle gets its click; any other object a press and, a frame later, a release at its position.
    private void Tap(string name)
    {
        GameObject target = Find(name);
        if (target == null)
        {
            output.WriteLine("[host] no active object " + name);
            return;
        }
        Button button = target.GetComponent<Button>();
        Toggle toggle = target.GetComponent<Toggle>();
        if (button != null || toggle != null)
        {
            if (!(button != null ? button.Click() : toggle.Click())) output.WriteLine("[host] " + name + " can't be clicked now");
            return;
        }

        Camera camera = TouchCamera(target);
        if (camera == null)
        {
            output.WriteLine("[host] no camera");
            return;
        }
        Collider2D collider = target.GetComponent<Collider2D>();
        Vector3 world = collider != null ? collider.bounds.center : target.transform.position;
        Vector3 screen = camera.WorldToScreenPoint(world);
        Vector3 viewport = camera.ScreenToViewportPoint(screen);
        if (viewport.x < 0f || viewport.x > 1f || viewport.y < 0f || viewport.y > 1f) output.WriteLine("[host] " + name + " is off screen");
        Input.SetMouse(screen);
        Input.PressMouse(0);
        Engine.Frame(FrameTime);
        Input.ReleaseMouse(0);
        Engine.Frame(FrameTime);
    }

    // ListButton reads touches through its list's own camera (the child "Camera" of its grandparent); the rest use the main camera.
    private static Camera TouchCamera(GameObject target)
    {
        Transform list = target.GetComponent<ListButton>() != null ? target.transform.parent?.parent : null;
        Camera own = list?.Find("Camera")?.GetComponent<Camera>();
        return own != null ? own : Camera.main;
    }

    // down X Y / drag X Y: the finger at a world point of the main camera, pressed or moved. In the game scene the play area's
    // touch area hands the press to MainController (OnDown), as its touch item does.
    private void Finger(string args, bool press)
    {
        string[] xy = args.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        Camera camera = Camera.main;
        if (xy.Length < 2 || camera == null)
        {
            output.WriteLine(camera == null ? "[host] no camera" : "[host] usage: " + (press ? "down" : "drag") + " X Y");
            return;
        }
        Input.SetMouse(camera.WorldToScreenPoint(new Vector3(Number(xy[0], 0f), Number(xy[1], 0f), 0f)));
        if (!press) return;
        Input.PressMouse(0);
        PlayerControl()?.SendMessage("OnDown", SendMessageOptions.DontRequireReceiver);
    }

    private void Up()
    {
        Input.ReleaseMouse(0);
        PlayerControl()?.SendMessage("OnUp", SendMessageOptions.DontRequireReceiver);
    }

    private static GameObject PlayerControl()
    {
        MainController controller = UnityEngine.Object.FindObjectOfType<MainController>();
        return controller != null && controller.isActiveAndEnabled ? controller.gameObject : null;
    }

    private void Key(string name)
    {
        if (Enum.TryParse(name, true, out KeyCode key)) Input.PressKey(key);
        else output.WriteLine("[host] unknown key " + name);
    }

    private static float Number(string text, float fallback)
    {
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : fallback;
    }

    // ---- placing and wiring (the editor's part) ----

    // add VIEW [PARENT]: the view from Resources put in the scene (under PARENT), named as its file, as when a prefab is
    // dragged into the scene.
    private void Add(string args)
    {
        string[] words = args.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || !(Resources.Load(words[0]) is GameObject view)) { output.WriteLine("[host] no view " + args); return; }
        GameObject placed = (GameObject)UnityEngine.Object.Instantiate(view);
        placed.name = view.name;
        if (words.Length > 1) placed.transform.parent = Find(words[1])?.transform;
    }

    // set OBJECT COMPONENT.FIELD VALUE: the inspector. VALUE is a number, true/false or an enum name, or for a
    // GameObject/Transform/component field the name or path of an active object.
    private void Set(string args)
    {
        string[] words = args.Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
        string[] member = words.Length == 3 ? words[1].Split('.') : new string[0];
        GameObject target = words.Length == 3 ? Find(words[0]) : null;
        Component component = target != null && member.Length == 2 ? target.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == member[0]) : null;
        FieldInfo field = component?.GetType().GetField(member[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (field == null) { output.WriteLine("[host] usage: set OBJECT COMPONENT.FIELD VALUE"); return; }
        Type type = field.FieldType;
        string value = words[2];
        object result;
        if (typeof(UnityEngine.Object).IsAssignableFrom(type))
        {
            GameObject found = Find(value);
            result = found == null ? null : type == typeof(GameObject) ? found : (object)found.GetComponent(type);
        }
        else if (type.IsEnum) result = Enum.Parse(type, value, true);
        else if (type == typeof(bool)) result = bool.Parse(value);
        else result = Convert.ChangeType(Number(value, 0f), type, CultureInfo.InvariantCulture);
        field.SetValue(component, result);
    }

    // ---- show ----

    /// <summary>One line per active object: its path, then its world position if it collides, texts, sprites and state.</summary>
    public string Show()
    {
        var text = new StringBuilder();
        bool menu = UnityEngine.Object.FindObjectOfType<UIMenuController>() != null;
        text.AppendLine("[show] scene " + Application.loadedLevelName + (menu ? ", menu " + UIMenuController.menuCursor : "") +
                        ", time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture));
        foreach (GameObject g in Engine.AllObjects)
        {
            List<string> notes = Notes(g);
            text.AppendLine("  " + PathOf(g) + (notes.Count > 0 ? "  " + string.Join(" ", notes) : ""));
        }
        return text.ToString();
    }

    private static List<string> Notes(GameObject g)
    {
        var notes = new List<string>();
        if (g.GetComponent<Collider2D>() != null || g.GetComponent<Rigidbody2D>() != null)
        {
            Vector3 p = g.transform.position;
            notes.Add("@" + p.x.ToString("0.##", CultureInfo.InvariantCulture) + "," + p.y.ToString("0.##", CultureInfo.InvariantCulture));
        }
        foreach (Component c in g.GetComponents<Component>())
        {
            switch (c)
            {
                case Text t: notes.Add(Quote(t.text, t.enabled)); break;
                case TextMesh t: notes.Add(Quote(t.text, true)); break;
                case tk2dTextMesh t: notes.Add(Quote(t.text, t.enabled)); break;
                case SpriteRenderer r: if (r.sprite != null || !r.enabled) notes.Add("sprite=" + (r.sprite != null ? r.sprite.name : "-") + Off(r.enabled)); break;
                case Image i: notes.Add("image=" + (i.sprite != null ? i.sprite.name : "-") + Off(i.enabled)); break;
                case Button b: notes.Add("[button" + (b.IsInteractable() ? "]" : " disabled]")); break;
                case Toggle t: notes.Add("[toggle " + (t.isOn ? "on]" : "off]")); break;
                case CustomButton b: notes.Add("[tap" + Off(b.enabled) + "]"); break;
                case ListButton b: notes.Add("[list tap" + Off(b.enabled) + "]"); break;
                case AudioSource a: if (a.clip != null) notes.Add("audio=" + a.clip.name + (a.isPlaying ? " playing" : "") + " vol " + a.volume.ToString("0.##", CultureInfo.InvariantCulture)); break;
                case NendUnityPlugin.AD.NendAdBanner b: notes.Add("banner " + (b.enabled ? "shown" : "hidden")); break;
                case Camera cam: if (cam == Camera.main) notes.Add("main camera"); break;
                case CanvasGroup cg: if (cg.alpha < 1f) notes.Add("alpha " + cg.alpha.ToString("0.##", CultureInfo.InvariantCulture)); break;
            }
        }
        return notes;
    }

    private static string Quote(string s, bool enabled)
    {
        s = (s ?? "").Replace("\r", "").Replace("\n", "\\n");
        if (s.Length > 60) s = s.Substring(0, 57) + "...";
        return "\"" + s + "\"" + Off(enabled);
    }

    private static string Off(bool enabled) => enabled ? "" : " (off)";

    private static string PathOf(GameObject g)
    {
        string path = g.name;
        for (Transform t = g.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
        return path;
    }
}
