// Stand-in for the player's taps and for the screen: one action a line
// (click PATH, type PATH TEXT, key escape, drag DX DY, wait SECONDS, show [PATH], scene; # starts a comment).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Actions
{
    public static void Do(string line, TextWriter output)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#")) return;
        int sp = line.IndexOf(' ');
        string verb = sp < 0 ? line : line.Substring(0, sp);
        string arg = sp < 0 ? "" : line.Substring(sp + 1).Trim();
        switch (verb)
        {
            case "click": Click(arg, output); break;
            case "type":
                int at = arg.IndexOf(' ');
                Type(at < 0 ? arg : arg.Substring(0, at), at < 0 ? "" : arg.Substring(at + 1), output);
                break;
            case "key":
                if (arg != "escape") { output.WriteLine("key: only escape is known"); break; }
                Player.KeyDown(KeyCode.Escape);
                Player.Frame();
                break;
            case "drag":
                string[] d = arg.Split(' ');
                Drag(new Vector2(float.Parse(d[0], CultureInfo.InvariantCulture), float.Parse(d[1], CultureInfo.InvariantCulture)));
                break;
            case "wait": Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
            case "show": output.Write(Show(arg)); break;
            case "scene": output.WriteLine(Player.LoadedScene); break;
            default: output.WriteLine("unknown action: " + line); break;
        }
    }

    /// <summary>
    /// Set by the example: `wait` then also lets that much real time pass (one frame a Player.FrameDelta), as on a
    /// device, so the answers to the game's requests (or their failure, offline) arrive in it as in play; in tests
    /// the frames run at once.
    /// </summary>
    public static bool RealTime;

    static void Wait(float seconds)
    {
        if (!RealTime) { Player.Run(seconds); return; }
        var clock = System.Diagnostics.Stopwatch.StartNew();
        for (int n = 1; n <= (int)System.Math.Ceiling(seconds / Player.FrameDelta - 1e-3); n++)
        {
            Player.Frame();
            int ahead = (int)(n * Player.FrameDelta * 1000 - clock.ElapsedMilliseconds);
            if (ahead > 0) System.Threading.Thread.Sleep(ahead);
        }
    }

    /// <summary>One finger on the screen: it touches down, moves by delta and lifts, a frame each.</summary>
    static void Drag(Vector2 delta)
    {
        Player.TouchScreen(TouchPhase.Began, Vector2.zero);
        Player.Frame();
        Player.TouchScreen(TouchPhase.Moved, delta);
        Player.Frame();
        Player.TouchScreen(TouchPhase.Ended, Vector2.zero);
        Player.Frame();
    }

    /// <summary>True for the actions that change the game (the host runs a few frames after them).</summary>
    public static bool Acts(string line)
    {
        line = line.Trim();
        return line.StartsWith("click ") || line.StartsWith("type ") || line.StartsWith("key ") || line.StartsWith("drag ");
    }

    /// <summary>
    /// GameObject.Find(path); where siblings share a name (the map's 120 "Level(Clone)" buttons), a part "NAME#k"
    /// picks the k-th active one of that name, as `show` numbers them.
    /// </summary>
    public static GameObject Find(string path)
    {
        if (!path.Contains('#')) return GameObject.Find(path);
        List<Transform> level = Player.Roots.ConvertAll(g => g.transform);
        Transform found = null;
        foreach (string part in path.Split('/'))
        {
            int hash = part.LastIndexOf('#');
            string name = hash < 0 ? part : part.Substring(0, hash);
            int k = hash < 0 ? 1 : int.Parse(part.Substring(hash + 1));
            found = level.FindAll(t => t.gameObject.activeSelf && t.name == name).ElementAtOrDefault(k - 1);
            if (found == null) return null;
            level = Children(found);
        }
        return found.gameObject;
    }

    static List<Transform> Children(Transform t)
    {
        var list = new List<Transform>();
        for (int i = 0; i < t.childCount; i++) list.Add(t.GetChild(i));
        return list;
    }

    /// <summary>A tap reaches an interactable button unless a CanvasGroup above it blocks taps (as uGUI's raycaster).</summary>
    static bool Tappable(Button button)
    {
        if (!button.interactable) return false;
        for (Transform t = button.transform; t != null; t = t.parent)
            if (t.GetComponent<CanvasGroup>() is CanvasGroup g && (!g.interactable || !g.blocksRaycasts)) return false;
        return true;
    }

    static void Click(string path, TextWriter output)
    {
        GameObject go = Find(path);
        Button button = go == null ? null : go.GetComponent<Button>();
        if (go == null) output.WriteLine("click: no active object " + path);
        else if (button == null) output.WriteLine("click: " + path + " is not a button");
        else if (!Tappable(button)) output.WriteLine("click: " + path + " is not interactable");
        else
        {
            Player.Logged(button.onClick.Invoke);
            Player.Frame();
        }
    }

    static void Type(string path, string text, TextWriter output)
    {
        GameObject go = Find(path);
        InputField field = go == null ? null : go.GetComponent<InputField>();
        if (field == null) output.WriteLine("type: no active input field " + path);
        else if (!field.interactable) output.WriteLine("type: " + path + " is not interactable");
        else
        {
            field.text = text;
            // The field's child Text shows what was typed (uGUI's InputField.textComponent).
            Transform shown = go.transform.Find("Text");
            if (shown != null) shown.GetComponent<Text>().text = text;
        }
    }

    /// <summary>The active objects under path (all scene roots when path is empty), one a line, indented.</summary>
    public static string Show(string path)
    {
        var sb = new StringBuilder();
        if (path.Length == 0) WriteAll(Player.Roots.ConvertAll(g => g.transform), 0, sb);
        else if (Find(path) is GameObject go) Write(go.transform, "", 0, sb);
        else sb.AppendLine("show: no active object " + path);
        return sb.ToString();
    }

    // Active objects only; siblings sharing a name are numbered NAME#1, NAME#2, ... (the form `click` takes).
    static void WriteAll(List<Transform> siblings, int depth, StringBuilder sb)
    {
        List<Transform> active = siblings.FindAll(t => t.gameObject.activeSelf);
        foreach (Transform t in active)
        {
            List<Transform> same = active.FindAll(o => o.name == t.name);
            Write(t, same.Count > 1 ? "#" + (same.IndexOf(t) + 1) : "", depth, sb);
        }
    }

    static void Write(Transform t, string number, int depth, StringBuilder sb)
    {
        sb.Append(' ', depth * 2).Append(t.name).Append(number);
        if (t.GetComponent<Text>() is Text text) sb.Append(" \"").Append((text.text ?? "").Replace("\n", "\\n")).Append('"');
        if (t.GetComponent<InputField>() is InputField field) sb.Append(" input=\"").Append(field.text).Append('"');
        // A disabled Image is not drawn; a material (the technology screen's grey) follows the sprite in braces.
        if (t.GetComponent<Image>() is Image image && image.enabled && image.sprite != null)
            sb.Append(" [").Append(image.sprite.name).Append(']').Append(image.material != null ? " {" + image.material.name + "}" : "");
        // A sprite in the world: its sorting order (higher is drawn over lower) and its alpha when below 1.
        if (t.GetComponent<SpriteRenderer>() is SpriteRenderer sr && sr.enabled && sr.sprite != null)
            sb.Append(" [").Append(sr.sprite.name).Append(']').Append(sr.sortingOrder != 0 ? " order " + sr.sortingOrder : "")
              .Append(sr.color.a < 1 ? " alpha " + sr.color.a.ToString("0.00", CultureInfo.InvariantCulture) : "");
        if (t.GetComponent<Camera>() != null) sb.Append(" at ").Append(t.position);
        if (t.GetComponent<Button>() is Button button) sb.Append(Tappable(button) ? " <button>" : " <button off>");
        sb.AppendLine();
        WriteAll(Children(t), depth + 1, sb);
    }
}
