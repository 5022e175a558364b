/*
 * Stand-in for the Unity player: the host runner. It creates the "GameMain" object with the
 * GameMain component, runs frames of 1/30 s of game time, and reads typed commands (stdin in Main,
 * or Command(line) from tests): show [path], click <path>, key <KeyCode>, hold/release <KeyCode>,
 * mouse <button>, wait <seconds>, quit. After each command it runs 0.1 s of frames. Paths are
 * relative to GameMain's UIRoot, or start with "GameMain/" for the whole game object tree; the
 * n-th of several children with one name is "name#n" (n from 2), as show prints it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HostRunner
{
    GameObject hovered;
    public bool Quitted { get; private set; }

    public static void Main()
    {
        HostRunner r = new HostRunner();
        r.Start();
        string line;
        while (!r.Quitted && (line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            Console.Write(r.Command(line));
        }
    }

    public HostRunner() { Engine.Reset(); }

    public void Start()
    {
        // The scene: GameMain with its UI root and level root, whose authored children the
        // placeholder rule stands in for.
        GameObject main = new GameObject("GameMain");
        GameObject uiRoot = new GameObject("UIRoot").MarkAuto();
        uiRoot.transform.SetParent(main.transform, false);
        // The scene keeps the loading image hidden until a load shows it.
        GameObject loading = new GameObject("LoadingImage").MarkAuto();
        loading.transform.SetParent(uiRoot.transform, false);
        loading.SetActive(false);
        new GameObject("LevelManager").MarkAuto().transform.SetParent(main.transform, false);
        main.AddComponent<GameMain>();
        Frames(1);
    }

    // Runs one command; returns what it (and the game meanwhile) printed.
    public string Command(string line)
    {
        TextWriter old = Console.Out;
        StringWriter sw = new StringWriter();
        Console.SetOut(sw);
        try { Run(line.Trim()); }
        catch (Exception e) { Engine.LogException(e); }
        finally { Console.SetOut(old); }
        return sw.ToString();
    }

    void Run(string line)
    {
        if (line.Length == 0) return;
        if (Quitted) { Console.WriteLine("the game has ended"); return; }
        int sp = line.IndexOf(' ');
        string cmd = (sp < 0 ? line : line.Substring(0, sp)).ToLowerInvariant(), arg = sp < 0 ? "" : line.Substring(sp + 1).Trim();
        KeyCode k;
        switch (cmd)
        {
            case "show": Show(arg); break;
            case "click": Click(arg); break;
            case "key":
                if (!Key(arg, out k)) return;
                Input.Press(k); Frames(1); Input.Release(k);
                break;
            case "hold": if (!Key(arg, out k)) return; Input.Press(k); break;
            case "release": if (!Key(arg, out k)) return; Input.Release(k); break;
            case "mouse":
                int b = arg == "left" ? 0 : arg == "right" ? 1 : arg == "middle" ? 2 : -1;
                if (b < 0 && (!int.TryParse(arg, out b) || b < 0 || b > 6)) { Console.WriteLine("mouse: unknown button '" + arg + "'"); return; }
                Input.Press(KeyCode.Mouse0 + b); Frames(1); Input.Release(KeyCode.Mouse0 + b);
                break;
            case "wait":
                float s;
                if (!float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out s) || s < 0)
                { Console.WriteLine("wait: bad number of seconds '" + arg + "'"); return; }
                Frames((int)Math.Ceiling(s / Time.Step - 1e-3));
                break;
            case "quit": Quitted = true; return;
            default: Console.WriteLine("unknown command '" + cmd + "' (show, click, key, hold, release, mouse, wait, quit)"); return;
        }
        Frames(3);
    }

    void Frames(int n)
    {
        for (int i = 0; i < n && !Quitted; i++)
        {
            try { Engine.Frame(); }
            catch (Exception e) { Engine.LogException(e); }
            if (Application.quitting) { Quitted = true; Console.WriteLine("(the game quit)"); }
        }
    }

    static bool Key(string arg, out KeyCode k)
    {
        if (Enum.TryParse(arg, true, out k) && Enum.IsDefined(typeof(KeyCode), k)) return true;
        Console.WriteLine("unknown KeyCode '" + arg + "'");
        return false;
    }

    // Resolves a typed path without creating anything; shown is the path as printed.
    static Transform Resolve(string path, out string shown)
    {
        shown = path.Trim('/');
        GameMain gm = GameMain.Instance;
        if (gm == null) return null;
        if (shown == "GameMain") return gm.transform;
        if (shown.StartsWith("GameMain/")) return Engine.FindPath(gm.transform, shown.Substring(9));
        if (gm.UIRoot == null) return null;
        return shown.Length == 0 ? gm.UIRoot.transform : Engine.FindPath(gm.UIRoot.transform, shown);
    }

    void Show(string arg)
    {
        string shown;
        Transform t = Resolve(arg, out shown);
        if (t == null) { Console.WriteLine("show: no object at '" + arg + "'"); return; }
        if (!t.gameObject.activeInHierarchy) { Console.WriteLine(shown + " (inactive)"); return; }
        Walk(t, shown);
    }

    static void Walk(Transform t, string path)
    {
        if (!t.gameObject.activeSelf) return;
        CanvasGroup g = t.gameObject.Get(typeof(CanvasGroup)) as CanvasGroup;
        bool hidden = g != null && g.enabled && g.alpha <= 0f;
        if (path.Length > 0) Console.WriteLine(path + Describe(t.gameObject) + Cell(t) + (hidden ? " (hidden)" : ""));
        if (hidden) return;
        Dictionary<string, int> seen = new Dictionary<string, int>();
        foreach (Transform k in t)
        {
            int n;
            seen[k.name] = n = seen.TryGetValue(k.name, out n) ? n + 1 : 1;
            string name = n == 1 ? k.name : k.name + "#" + n;
            Walk(k, path.Length == 0 ? name : path + "/" + name);
        }
    }

    // What the screen shows of the level: the map cell each piece on the level root stands on.
    static string Cell(Transform t)
    {
        if (t.parent == null || t.parent.name != "LevelRoot" || t.name == "MapBG" || t.name.Contains("ID:")) return "";
        float size = Singletone<LevelManager>.Instance.LevelNormalCount;
        return " at (" + Math.Round(t.localPosition.x / size) + "," + Math.Round(t.localPosition.y / size) + ")";
    }

    static string Describe(GameObject go)
    {
        StringBuilder sb = new StringBuilder();
        foreach (Component c in go.GetComponents<Component>())
        {
            Behaviour b = c as Behaviour;
            if (b != null && !b.enabled) continue;
            if (c is Toggle) sb.Append(" [Toggle " + (((Toggle)c).isOn ? "on" : "off") + "]");
            else if (c is Slider) sb.Append(" [Slider " + ((Slider)c).value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + "]");
            else if (c is Dropdown) sb.Append(" [Dropdown " + ((Dropdown)c).value + "]");
            else if (c is IPointerClickHandler || c is IPointerDownHandler || c is IPointerUpHandler || c is IPointerEnterHandler || c is IPointerExitHandler)
                sb.Append(" [" + c.GetType().Name + "]");
            Text tx = c as Text;
            if (tx != null && !string.IsNullOrEmpty(tx.text)) sb.Append(" \"" + tx.text.Replace("\n", "\\n") + "\"");
        }
        return sb.ToString();
    }

    // A click as the EventSystem delivers it: the object gets pointer enter (after exit on the
    // object hovered before) and down with the mouse button going down, a frame runs with the
    // button held, then the button is released and the object gets up and click.
    void Click(string arg)
    {
        string shown;
        Transform t = Resolve(arg, out shown);
        if (t == null) { Console.WriteLine("click: no object at '" + arg + "'"); return; }
        GameObject go = t.gameObject;
        if (!go.activeInHierarchy) { Console.WriteLine("click: '" + shown + "' is not active"); return; }
        for (Transform x = t; x != null; x = x.parent)
        {
            CanvasGroup g = x.gameObject.Get(typeof(CanvasGroup)) as CanvasGroup;
            if (g == null || !g.enabled) continue;
            if (!g.blocksRaycasts) { Console.WriteLine("click: '" + shown + "' does not take clicks now (CanvasGroup)"); return; }
            if (g.ignoreParentGroups) break;
        }
        if (go.GetComponents<IEventSystemHandler>().Length == 0) { Console.WriteLine("click: '" + shown + "' has no pointer handler"); return; }
        PointerEventData e = new PointerEventData(null) { button = PointerEventData.InputButton.Left, position = Input.mousePosition };
        Input.Press(KeyCode.Mouse0);
        if (hovered != go)
        {
            if (hovered != null && hovered.activeInHierarchy) Send<IPointerExitHandler>(hovered, h => h.OnPointerExit(e));
            hovered = go;
            Send<IPointerEnterHandler>(go, h => h.OnPointerEnter(e));
        }
        Send<IPointerDownHandler>(go, h => h.OnPointerDown(e));
        Frames(1);
        Input.Release(KeyCode.Mouse0);
        Send<IPointerUpHandler>(go, h => h.OnPointerUp(e));
        Send<IPointerClickHandler>(go, h => h.OnPointerClick(e));
    }

    static void Send<T>(GameObject go, Action<T> call) where T : class
    {
        if (!go.activeInHierarchy) return;
        foreach (T h in go.GetComponents<T>())
        {
            Behaviour b = h as Behaviour;
            if (b != null && !b.isActiveAndEnabled) continue;
            try { call(h); }
            catch (Exception ex) { Engine.LogException(ex); }
        }
    }
}
