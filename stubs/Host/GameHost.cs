// The host's part (an example host, not the game's code): a console program that builds the start
// scene's objects, runs frames, and takes typed input as a player's fingers would:
//   click <path>         NGUI's click on the object (UIEventListener.onClick and SendMessage("OnClick"))
//   type <path> <text>   sets the UIInput's value
//   frames <n>           runs n frames
//   show <path>          prints the active labels, sprites, inputs and buttons under the object
//   quit
// A path names objects from a scene root down, as "UI Root (2D)/Camera/Anchor/Panel".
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
            default:
                return "unknown command: " + verb + " (click, type, frames, show, quit)";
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
        for (int i = 0; i < t.childCount; i++)
        {
            Transform c = t.GetChild(i);
            if (c.name != parts[index] || !c.gameObject.activeSelf)
                continue;
            Transform found = Walk(c, parts, index + 1);
            if (found != null)
                return found;
        }
        return null;
    }
}
