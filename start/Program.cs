// The start: plays the host's part. It creates the Game object as the first scene would, then runs
// the engine stand-in's frame loop on the commands read from standard input, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("VirtualCat.Tests")]

public static class Program
{
    public static int Main(string[] args)
    {
        // --data takes the next argument as the save folder; when the flag is missing or is the
        // last argument, "data" under the current directory is used.
        int at = Array.IndexOf(args, "--data");
        string data = at >= 0 && at + 1 < args.Length ? args[at + 1] : "data";
        Directory.CreateDirectory(data);
        // The folder is created and made absolute before the Game object is created.
        Application.s_persistentDataPath = Path.GetFullPath(data);
        // Assets is looked for above the working directory, then above the program's own
        // directory, and is left as the relative "Assets" if neither has one.
        Application.s_assetsPath = FindAssets(Directory.GetCurrentDirectory()) ?? FindAssets(AppContext.BaseDirectory) ?? "Assets";

        new GameObject("Game").AddComponent<Game>();
        // One frame runs before any input is read, so the game's first frame is done before the
        // first command.
        RunFrames(1);

        string line;
        while ((line = Console.In.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0)
            {
                continue;
            }
            // Each command is echoed with "> " so the output shows which lines it produced.
            Console.Out.WriteLine("> " + line);
            if (line == "quit")
            {
                break;
            }
            // A failing command is reported and the loop goes on; only "quit" or the end of input
            // stops it.
            try
            {
                Execute(line);
            }
            catch (Exception e)
            {
                Console.Out.WriteLine("error: " + line + ": " + e.Message);
            }
        }
        Console.Out.Flush();
        return 0;
    }

    private static string FindAssets(string dir)
    {
        // Walks from dir itself up to the file system root and returns the first Assets folder
        // found.
        for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
        {
            string path = Path.Combine(d.FullName, "Assets");
            if (Directory.Exists(path))
            {
                return path;
            }
        }
        return null;
    }

    private static void RunFrames(int count)
    {
        for (int i = 0; i < count; ++i)
        {
            // An exception in one frame is logged and the remaining frames still run.
            try
            {
                Engine.RunFrame();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    internal static void Execute(string line)
    {
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
        switch (command)
        {
            case "wait":
                // "wait S" runs S / Time.kFrameStep frames rounded by Math.Round, which takes
                // halves to the even number, so a time under half a step runs none. The invariant
                // culture makes "0.5" parse the same in every locale.
                RunFrames((int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / Time.kFrameStep));
                return;
            case "show":
                foreach (GameObject root in Engine.Roots.ToArray())
                {
                    Show(root, 0);
                }
                return;
            case "click":
            case "press":
            case "release":
                // Only a target with an enabled collider counts here. click sends OnPress(true),
                // OnPress(false) and OnClick in that order, press sends only the first and release
                // only the second, and then one frame runs.
                GameObject target = Find(rest, true);
                if (target == null)
                {
                    Console.Out.WriteLine("error: no active object '" + rest + "' with an enabled collider");
                    return;
                }
                if (command != "release")
                {
                    Engine.SendMessage(target, "OnPress", new object[] { true }, false, true);
                }
                if (command != "press")
                {
                    Engine.SendMessage(target, "OnPress", new object[] { false }, false, true);
                }
                if (command == "click")
                {
                    Engine.SendMessage(target, "OnClick", null, false, true);
                }
                RunFrames(1);
                return;
            case "type":
            case "slide":
                // The name ends at the first space, and the rest, spaces included, is the text.
                // With no text, type sets an empty string, and slide fails in float.Parse, which
                // Main reports.
                int split = rest.IndexOf(' ');
                string name = split < 0 ? rest : rest.Substring(0, split);
                string text = split < 0 ? string.Empty : rest.Substring(split + 1);
                GameObject go = Find(name, false);
                if (command == "type" && go != null && go.GetComponent<UIInput>() != null)
                {
                    go.GetComponent<UIInput>().value = text;
                }
                else if (command == "slide" && go != null && go.GetComponent<UISlider>() != null)
                {
                    go.GetComponent<UISlider>().value = float.Parse(text, CultureInfo.InvariantCulture);
                }
                else
                {
                    Console.Out.WriteLine("error: no active " + (command == "type" ? "UIInput" : "UISlider") + " '" + name + "'");
                    return;
                }
                RunFrames(1);
                return;
            case "tap":
                GameObject tapped = Find(rest, false);
                Camera cam = Camera.main;
                if (tapped == null || cam == null)
                {
                    Console.Out.WriteLine("error: " + (tapped == null ? "no active object '" + rest + "'" : "no main camera"));
                    return;
                }
                // The object's world position goes through the main camera to a screen point, and
                // the tap is fed to Input there.
                Input.Tap(cam.WorldToScreenPoint(tapped.transform.position));
                RunFrames(2);
                return;
            default:
                // Nothing runs for an unknown command.
                Console.Out.WriteLine("error: unknown command '" + command + "'");
                return;
        }
    }

    /// <summary>The first active object, depth first from the roots, whose path ends with the
    /// given name path ("A/B"); with needCollider, only one that has an enabled Collider.</summary>
    private static GameObject Find(string path, bool needCollider)
    {
        // "NAME#N" is the Nth such object, for the rows a list clones under one name.
        int hash = path.LastIndexOf('#');
        // "Row#3" skips two matches and takes the third, while "Row#1" and a name without '#' skip
        // none. A '#' in the first place counts as part of the name, and "#0" makes the count
        // start below zero so nothing matches.
        s_skip = hash > 0 ? int.Parse(path.Substring(hash + 1)) - 1 : 0;
        string[] parts = (hash > 0 ? path.Substring(0, hash) : path).Split('/');
        foreach (GameObject root in Engine.Roots.ToArray())
        {
            GameObject found = Find(root, parts, needCollider);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// The matches still to skip, shared by the whole recursive search and reset at each top-level
    /// Find.
    /// </summary>
    private static int s_skip;

    private static GameObject Find(GameObject go, string[] parts, bool needCollider)
    {
        // An inactive object hides its whole subtree, children included.
        if (!go.activeSelf)
        {
            return null;
        }
        // The count drops only after the path and collider tests pass, so it counts matches in
        // depth-first order, the object before its children.
        if (Matches(go.transform, parts) && (!needCollider || Array.Exists(go.GetComponents<Collider>(), c => c.enabled))
            && s_skip-- == 0)
        {
            return go;
        }
        for (int i = 0; i < go.transform.childCount; ++i)
        {
            GameObject found = Find(go.transform.GetChild(i).gameObject, parts, needCollider);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    private static bool Matches(Transform t, string[] parts)
    {
        // The parts are compared from last to first while walking up the parents: "Panel/Button"
        // matches a Button whose parent is Panel, whatever lies above it. Running out of parents
        // fails.
        for (int i = parts.Length - 1; i >= 0; --i, t = t.parent)
        {
            if (t == null || t.name != parts[i])
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>One line per active object: its name, then what a player would see of it.</summary>
    private static void Show(GameObject go, int depth)
    {
        // An inactive object and everything under it are left out.
        if (!go.activeSelf)
        {
            return;
        }
        StringBuilder sb = new StringBuilder();
        // Two spaces of indent per level of depth.
        sb.Append(' ', depth * 2).Append(go.name);
        UILabel label = go.GetComponent<UILabel>();
        if (label != null && label.enabled)
        {
            // Newlines are written as a backslash and n, so each object stays on one line.
            sb.Append(" label=\"").Append((label.text ?? string.Empty).Replace("\n", "\\n")).Append('"');
        }
        UISprite sprite = go.GetComponent<UISprite>();
        if (sprite != null && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName))
        {
            sb.Append(" sprite=").Append(sprite.spriteName);
        }
        UIProgressBar bar = go.GetComponent<UIProgressBar>();
        if (bar != null)
        {
            // Up to three decimals in invariant form, so 0.5 prints as 0.5 and one third as 0.333.
            sb.Append(" value=").Append(bar.value.ToString("0.###", CultureInfo.InvariantCulture));
        }
        UIRect rect = go.GetComponent<UIRect>();
        // Alpha is printed only when the object is partly transparent.
        if (rect != null && rect.alpha < 1f)
        {
            sb.Append(" alpha=").Append(rect.alpha.ToString("0.###", CultureInfo.InvariantCulture));
        }
        Renderer renderer = go.GetComponent<Renderer>();
        if (renderer != null && renderer.enabled && renderer.sharedMaterial != null)
        {
            sb.Append(" material=").Append(renderer.sharedMaterial.name);
        }
        Animation animation = go.GetComponent<Animation>();
        string clip = animation != null && animation.enabled ? animation.PlayingClip() : null;
        if (clip != null)
        {
            sb.Append(" anim=").Append(clip);
        }
        AudioSource audio = go.GetComponent<AudioSource>();
        if (audio != null && audio.isPlaying && audio.clip != null)
        {
            sb.Append(" sound=").Append(audio.clip.name);
        }
        Console.Out.WriteLine(sb.ToString());
        for (int i = 0; i < go.transform.childCount; ++i)
        {
            Show(go.transform.GetChild(i).gameObject, depth + 1);
        }
    }
}
