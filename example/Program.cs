// The host's part: starts a scene, feeds the player's clicks and button presses read from standard input,
// runs the frames and prints what the screen would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    // Each trooper's radio flag as the scripts saw it this frame, before Update clears it.
    public static List<bool> online = new List<bool>();

    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "menu");
        string line;
        while (!Application.quit && (line = Console.ReadLine()) != null)
            Run(line);
    }

    public static void Start(string scene)
    {
        Scenes.Register();
        PlayerLoop.beforeUpdate = () => online = Trooper.trooperList.ConvertAll(t => t.isOnline);
        SceneManager.LoadScene(scene);
        // One frame loads the scene, the next starts its scripts.
        PlayerLoop.Frame();
        PlayerLoop.Frame();
        Print();
    }

    // One command: click X Z [shift], rclick, press NAME, wait S.
    public static void Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        GameObject first = SceneManager.objects.Find(g => true);
        try
        {
            if (w.Length == 3 && w[0] == "click" || w.Length == 4 && w[0] == "click" && w[3] == "shift")
            {
                Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0);
                PlayerLoop.Frame(0, w.Length == 4);
            }
            else if (w.Length == 1 && w[0] == "rclick")
            {
                PlayerLoop.Frame(1);
            }
            else if (w.Length == 2 && w[0] == "press")
            {
                // A button sends its method to the scene's UI or Menu.
                GameObject buttons = GameObject.Find("UI") ?? GameObject.Find("Menu");
                PlayerLoop.Frame(0, false, () => buttons?.SendMessage(w[1]));
            }
            else if (w.Length == 2 && w[0] == "wait")
            {
                for (int i = (int)Math.Round(Number(w[1]) / PlayerLoop.step); i > 0; i--)
                    PlayerLoop.Frame();
            }
            else
            {
                throw new FormatException();
            }
        }
        catch (FormatException)
        {
            Console.WriteLine("can't read: " + line);
            return;
        }
        // A scene that the command loaded starts its scripts in one more frame.
        if (!first)
            PlayerLoop.Frame();
        Print();
    }

    static float Number(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static string Place(GameObject g)
    {
        return string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0})", g.transform.position.x, g.transform.position.z);
    }

    static string Shown(GameObject panel)
    {
        return panel.activeSelf ? "shown" : "hidden";
    }

    public static void Print()
    {
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[{0:0.00} s] {1}", Time.time, SceneManager.activeScene));
        if (GameObject.Find("unit"))
            Console.WriteLine("  unit " + Place(GameObject.Find("unit")));
        if (SceneManager.activeScene != "level")
            return;
        for (int i = 0; i < Trooper.trooperList.Count; i++)
        {
            Trooper t = Trooper.trooperList[i];
            string radio = i < online.Count && online[i] ? "online" : "offline";
            Console.WriteLine($"  {t.nick} {t.type} {Place(t.gameObject)} health {t.GetComponent<Health>().health} {radio} {t.model.GetComponent<Animator>().state}");
        }
        GameObject alien = GameObject.Find("alien");
        Console.WriteLine($"  alien {Place(alien)} health {alien.GetComponent<Health>().health} {alien.GetComponent<Animator>().state}");
        string antennas = "";
        foreach (string name in new[] { "antenna1", "antenna2" })
        {
            Antenna a = GameObject.Find(name).GetComponent<Antenna>();
            antennas += string.Format(CultureInfo.InvariantCulture, "{0} {1} area {2:0.0}, ", name, a.active ? "on" : "off", a.area.localScale.x);
        }
        Console.WriteLine($"  {antennas}activated {Antenna.activated} of {Antenna.total}");
        UI ui = UI._UI;
        int nodes = SceneManager.objects.FindAll(g => g.name == "node(Clone)").Count;
        Console.WriteLine($"  panel {ui.trooperPanel.GetComponent<Animator>().state ?? "none"} {ui.nick.text}, nowifi {Shown(ui.nowifi)}, "
            + $"congratulations {Shown(ui.congratulationsPanel)}, failure {Shown(ui.fracasoPanel)}, {nodes} order nodes");
    }
}
