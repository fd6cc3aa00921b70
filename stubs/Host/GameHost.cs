// The host's part (an example host, not the game's code): a console program that builds the start
// scene's objects, runs frames, and takes typed input as a player's fingers would:
//   click <path>         NGUI's click on the object (UIEventListener.onClick and SendMessage("OnClick"))
//   type <path> <text>   sets the UIInput's value
//   pick <path> <item>   picks an item of the NGUI popup list (UIPopupList) at the path; the item is the last word
//   press <path> [x y]   puts the finger down on the object (NGUI's OnPress(true)), at screen point x y if given
//   drag <x> <y>         moves the finger to screen point x y (NGUI's OnDrag on the pressed object)
//   release              lifts the finger (NGUI's OnPress(false) on the pressed object)
//   frames <n>           runs n frames
//   show <path>          prints the active labels, sprites, audio sources, bars, inputs and buttons under the object
//   sdk <message>        the phone SDK's native side sends a message of its own (off# when the user logs out
//                        in the SDK's user centre, pause#, play#)
//   quit
// A path names objects from a scene root down, as "UI Root (2D)/Camera/Anchor/Panel"; "name#2" in a path is the
// second active child of that name.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class GameHost
{
    public bool Done { get; private set; }

    // Starts the server stand-in on loopback, then builds the objects that the game's start scene holds: the UI roots that gameGlobal looks up, the
    // start object with GameStart, the game object with gameGlobal, its loaders and the network's main,
    // and the listener of the phone SDK. Their scripts then start the game over the frames that follow.
    public void Start()
    {
        string project = System.IO.Path.GetDirectoryName(System.IO.Path.GetDirectoryName(Application.dataPath));
        GameServer.StandInServer.Start(Application.dataPath + "/Resources/Config/GameConfig.txt",
            System.IO.Path.Combine(project, "stubs", "GameServer", "seed.json"));

        GameObject uiRoot = new GameObject("UI Root (2D)");
        uiRoot.AddComponent("UIRoot");
        GameObject camera = new GameObject("Camera");
        camera.transform.parent = uiRoot.transform;
        camera.AddComponent<Camera>();
        // the scene's sound keeper: drops the camera's finished sound-effect sources
        camera.AddComponent("MusicComponentMgr");
        GameObject panel = new GameObject("Anchor");
        panel.transform.parent = camera.transform;
        new GameObject("Panel").transform.parent = panel.transform;
        new GameObject("UI");

        new GameObject("GameStart").AddComponent("GameStart");
        GameObject game = new GameObject("GameMain");
        foreach (string script in new[] { "RescoureLoader", "RescourseMgr", "main", "gameGlobal" })
            game.AddComponent(script);
        new GameObject("SDKMesListen").AddComponent("SDKMesListen");
        EngineLoop.Frame();
    }

    public string Execute(string line)
    {
        line = line.Trim();
        int space = line.IndexOf(' ');
        string verb = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
        switch (verb)
        {
            case "":
                return "";
            case "quit":
                Done = true;
                return "bye";
            case "frames":
                int n;
                if (!int.TryParse(rest, out n) || n < 0)
                    return "frames needs a count";
                EngineLoop.Run(n);
                return "ran " + n + " frames";
            case "click":
                GameObject target = Find(rest);
                if (target == null)
                    return "no active object at " + rest;
                target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                EngineLoop.Frame();
                return "clicked " + rest;
            case "type":
                return Type(rest);
            case "show":
                return Show(rest);
            case "press":
                return Press(rest);
            case "drag":
                return Drag(rest);
            case "release":
                if (pressed == null)
                    return "nothing pressed";
                // Lifting the finger sends only OnPress(false); NGUI also sends OnClick when the
                // finger lifts on the pressed object without dragging past its threshold.
                Input.FingerUp();
                pressed.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
                pressed = null;
                EngineLoop.Frame();
                return "released";
            case "pick":
                return Pick(rest);
            case "sdk":
                PhoneSdk.Notify(rest);
                EngineLoop.Frame();
                return "sdk sent " + rest;
            default:
                return "unknown command: " + verb + " (click, type, pick, press, drag, release, frames, show, sdk, quit)";
        }
    }

    // The path is the longest part of the line that names an active object; the rest is the text.
    string Type(string rest)
    {
        for (int i = rest.Length; i > 0; i--)
        {
            if (i < rest.Length && rest[i] != ' ')
                continue;
            GameObject go = Find(rest.Substring(0, i));
            if (go == null)
                continue;
            string text = i < rest.Length ? rest.Substring(i + 1) : "";
            go.GetComponent<UIInput>().value = text;
            EngineLoop.Frame();
            return "typed into " + rest.Substring(0, i);
        }
        // An input that no script has asked for yet stands in the prefab all the same: the last part of
        // the path (up to the first space after the last '/') names it under an active parent.
        int slash = rest.LastIndexOf('/');
        int cut = rest.IndexOf(' ', slash + 1);
        GameObject parent = slash < 0 ? null : Find(rest.Substring(0, slash));
        if (parent == null || cut < 0)
            return "no active object at " + rest;
        GameObject field = parent.transform.Find(rest.Substring(slash + 1, cut - slash - 1)).gameObject;
        field.GetComponent<UIInput>().value = rest.Substring(cut + 1);
        EngineLoop.Frame();
        return "typed into " + rest.Substring(0, cut);
    }

    // Picks an item of a popup list, as a finger does in the list it opens. A popup list that no script has asked
    // for yet stands in the prefab all the same, under an active parent.
    string Pick(string rest)
    {
        int cut = rest.LastIndexOf(' ');
        if (cut < 0)
            return "pick needs a path and an item";
        string path = rest.Substring(0, cut);
        GameObject go = Find(path);
        if (go == null)
        {
            int slash = path.LastIndexOf('/');
            GameObject parent = slash < 0 ? null : Find(path.Substring(0, slash));
            if (parent == null)
                return "no active object at " + path;
            go = parent.transform.Find(path.Substring(slash + 1)).gameObject;
        }
        go.GetComponent<UIPopupList>().value = rest.Substring(cut + 1);
        EngineLoop.Frame();
        return "picked " + rest.Substring(cut + 1) + " in " + path;
    }

    GameObject pressed;

    // The finger goes down on an object (and at a screen point, if the line ends with two numbers).
    string Press(string rest)
    {
        string[] parts = rest.Split(' ');
        float x, y;
        string path = rest;
        Vector3 at = Input.mousePosition;
        if (parts.Length >= 3 && Number(parts[parts.Length - 2], out x) && Number(parts[parts.Length - 1], out y))
        {
            path = string.Join(" ", parts, 0, parts.Length - 2);
            at = new Vector3(x, y, 0f);
        }
        GameObject target = Find(path);
        if (target == null)
            return "no active object at " + path;
        pressed = target;
        Input.FingerDown(at);
        target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        EngineLoop.Frame();
        return "pressed " + path;
    }

    static bool Number(string text, out float value)
    {
        return float.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value);
    }

    string Drag(string rest)
    {
        string[] parts = rest.Split(' ');
        float x, y;
        if (parts.Length != 2 || !Number(parts[0], out x) || !Number(parts[1], out y))
            return "drag needs a screen point x y";
        Vector3 from = Input.mousePosition;
        Input.FingerMove(new Vector3(x, y, 0f));
        if (pressed != null && pressed)
            pressed.SendMessage("OnDrag", new Vector2(x - from.x, y - from.y), SendMessageOptions.DontRequireReceiver);
        EngineLoop.Frame();
        return "dragged to " + x + " " + y;
    }

    string Show(string path)
    {
        List<GameObject> tops = new List<GameObject>();
        if (path.Length == 0)
        {
            foreach (GameObject root in EngineLoop.Roots())
                if (root.activeSelf)
                    tops.Add(root);
        }
        else
        {
            GameObject go = Find(path);
            if (go == null)
                return "no active object at " + path;
            tops.Add(go);
        }
        StringBuilder sb = new StringBuilder();
        foreach (GameObject top in tops)
            Describe(top.transform, path.Length == 0 ? top.name : path, sb);
        return sb.ToString().TrimEnd('\n');
    }

    static void Describe(Transform t, string path, StringBuilder sb)
    {
        foreach (UILabel label in t.GetComponents<UILabel>())
            if (label.enabled)
                sb.Append(path).Append(": label \"").Append(label.text).Append("\"\n");
        foreach (UISprite sprite in t.GetComponents<UISprite>())
            if (sprite.enabled)
                sb.Append(path).Append(": sprite ").Append(sprite.spriteName).Append('\n');
        foreach (AudioSource source in t.GetComponents<AudioSource>())
            if (source.clip != null)
                sb.Append(path).Append(": audio ").Append(source.clip.name).Append(source.isPlaying ? " playing" : " stopped").Append('\n');
        foreach (UIProgressBar bar in t.GetComponents<UIProgressBar>())
            if (bar.enabled)
                sb.Append(path).Append(": bar ").Append(bar.value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture)).Append('\n');
        foreach (UIInput input in t.GetComponents<UIInput>())
            sb.Append(path).Append(": input \"").Append(input.value).Append("\"\n");
        foreach (UIEventListener listener in t.GetComponents<UIEventListener>())
            if (listener.onClick != null)
                sb.Append(path).Append(": button\n");
        for (int i = 0; i < t.childCount; i++)
        {
            Transform c = t.GetChild(i);
            if (c.gameObject.activeSelf)
                Describe(c, path + "/" + c.name, sb);
        }
    }

    // Finds an active object by its path from a scene root, without creating anything.
    public static GameObject Find(string path)
    {
        string[] parts = path.Trim('/').Split('/');
        foreach (GameObject root in EngineLoop.Roots())
        {
            if (root.name != parts[0] || !root.activeSelf)
                continue;
            Transform found = Walk(root.transform, parts, 1);
            if (found != null)
                return found.gameObject;
        }
        return null;
    }

    static Transform Walk(Transform t, string[] parts, int index)
    {
        if (index == parts.Length)
            return t;
        // "name#n" is the n-th active child of that name (the items of a list often share one name)
        string name = parts[index];
        int hash = name.LastIndexOf('#');
        int nth;
        if (hash <= 0 || !int.TryParse(name.Substring(hash + 1), out nth))
            nth = 0;
        else
            name = name.Substring(0, hash);
        int seen = 0;
        for (int i = 0; i < t.childCount; i++)
        {
            Transform c = t.GetChild(i);
            if (c.name != name || !c.gameObject.activeSelf)
                continue;
            seen++;
            if (nth > 0 && seen != nth)
                continue;
            Transform found = Walk(c, parts, index + 1);
            if (found != null)
                return found;
        }
        return null;
    }
}
