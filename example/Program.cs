// The host's part: registers the three scene builders, loads LEVEL (default 0) and plays the input
// script on standard input against it, one command a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        Engine.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length > 0 && !line.StartsWith("#"))
            {
                Run(line);
            }
        }
    }

    /// <summary>The object of that name, an active one first.</summary>
    public static GameObject Named(string name) =>
        Engine.objects.OrderBy(g => !g.activeInHierarchy).FirstOrDefault(g => g.name == name);

    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    public static void Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string name = line.Substring(w[0].Length).Trim();
        bool aims = w[0] == "clickon" || w[0] == "look";
        GameObject target = Named(name);
        if ((target == null || aims && !target.activeInHierarchy) && (aims || w[0] == "show"))
        {
            Console.WriteLine("no object named " + name);
            return;
        }
        switch (w[0])
        {
            case "frames":
                for (int i = 0; i < int.Parse(w[1]) && !Engine.quit; i++)
                {
                    Engine.Frame();
                }
                break;
            case "press": Input.Press(name); break;
            case "hold": Input.Hold(name); break;
            case "release": Input.Release(name); break;
            case "axis": Input.SetAxis(string.Join(" ", w.Skip(1).SkipLast(1)), F(w[^1])); break;
            case "click": Input.Click(F(w[1]), F(w[2])); break;
            case "touch": Input.SetTouch(Enum.Parse<TouchPhase>(w[1]), new Vector2(F(w[2]), F(w[3])), new Vector2(F(w[4]), F(w[5]))); break;
            case "gyro": Input.gyro.attitude = new Quaternion(F(w[1]), F(w[2]), F(w[3]), F(w[4])); break;
            case "clickon":
                Vector3 p = Camera.main.WorldToScreenPoint(target.transform.position);
                Input.Click(p.x, p.y);
                break;
            case "look":
                Transform cam = Camera.main.transform;
                cam.rotation = Quaternion.LookRotation(target.transform.position - cam.position);
                break;
            case "show": Show(target); break;
            case "texts": Texts(); break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
    }

    static string OneLine(string text) => text.Replace("\n", "\\n");

    static void Show(GameObject g)
    {
        Renderer r = g.GetComponent<Renderer>();
        TextMesh t = g.GetComponent<TextMesh>();
        Console.WriteLine("[show] " + g.name + ": active " + g.activeInHierarchy + ", position " + g.transform.position
            + ", rotation " + g.transform.rotation.eulerAngles + ", scale " + g.transform.localScale
            + (r == null ? "" : ", renderer " + (r.enabled ? "on" : "off") + ", colour " + r.sharedMaterial?.color)
            + (t == null ? "" : ", text \"" + OneLine(t.text) + "\""));
    }

    static void Texts()
    {
        foreach (TextMesh t in Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<TextMesh>()))
        {
            if (t != null && t.GetComponent<Renderer>().enabled)
            {
                Console.WriteLine("[text] " + t.name + ": \"" + OneLine(t.text) + "\"");
            }
        }
        foreach (string s in GUI.texts)
        {
            Console.WriteLine("[gui] " + OneLine(s));
        }
    }
}
