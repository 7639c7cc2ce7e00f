using System;
using System.Linq;
using Stubs;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The engine's part that the player drives: starts the game, carries out one typed command, runs
// a second of frames and says what shows.
public static class Game
{
    public static string Start()
    {
        Scenes.Register();
        Engine.Running = true;
        SceneManager.LoadScene("Main Menu");
        // A device gives the game the focus as it opens.
        Engine.Focus(true);
        Frames(1);
        return Status();
    }

    public static string Run(string line)
    {
        var words = line.Trim().Split(' ', 3);
        try
        {
            switch (words[0])
            {
                case "call":
                    var target = words[1].Split('.');
                    var script = Engine.Objects.Select(o => o.GetComponent(typeof(EggScript).Assembly.GetType(target[0], true))).First(s => s != null);
                    script.GetType().GetMethod(target[1]).Invoke(script, null);
                    break;
                case "click":
                    GameObject.Find(words[1]).GetComponent<Button>().onClick.Invoke();
                    break;
                case "type":
                    GameObject.Find(words[1]).GetComponent<InputField>().text = words.Length > 2 ? words[2] : "";
                    break;
                case "key" when words[1] == "space":
                    Engine.Press(KeyCode.Space);
                    break;
                case "land":
                    Land();
                    break;
                case "miss":
                    Miss();
                    break;
                case "focus" when words[1] == "on" || words[1] == "off":
                    Engine.Focus(words[1] == "on");
                    break;
                case "wait":
                    Frames(float.Parse(words[1]));
                    break;
                default:
                    return "Can't read: " + line;
            }
        }
        catch (Exception e)
        {
            return "Can't do \"" + line + "\": " + (e.InnerException ?? e).Message;
        }
        Frames(1);
        return Status();
    }

    static void Frames(float seconds)
    {
        for (int i = 0; i < seconds * 60 && Engine.Running; i++)
        {
            Engine.Step(1f / 60);
        }
    }

    // The physics is not here: the egg comes down into the nest that waits above it.
    static void Land()
    {
        var egg = GameObject.Find("Egg").transform;
        var nest = Engine.Objects
            .Where(o => o.activeInHierarchy && o.GetComponent<NestPlatformScript>() && o.transform.position.y > egg.position.y)
            .OrderBy(o => o.transform.position.y).FirstOrDefault();
        if (EggScript.isJumping && nest)
        {
            egg.position = nest.transform.position + new Vector3(0, 20, 0);
        }
    }

    // After a landing the egg drops into the fall zone; before one, back onto the starting platform.
    static void Miss()
    {
        var egg = GameObject.Find("Egg").transform;
        if (!EggScript.isJumping)
        {
            return;
        }
        if (EggScript.lastPlatform)
        {
            egg.position = EggScript.eggFallDetection.transform.position;
            return;
        }
        // Off the platform for a frame, so that the drop onto it is a new contact.
        var start = GameObject.Find("Starting Platform").transform.position;
        egg.position = start + new Vector3(0, 60, 0);
        Engine.Step(1f / 60);
        egg.position = start + new Vector3(0, 35, 0);
    }

    public static string Status()
    {
        var line = Engine.Scene + " | shown: " + string.Join(", ", Scenes.Screens.Where(o => o.activeInHierarchy).Select(o => o.name));
        foreach (var o in Engine.Objects.Where(o => o.activeInHierarchy && o.GetComponent<Text>()))
        {
            line += " | " + o.name + ": " + o.GetComponent<Text>().text;
        }
        if (Engine.Scene == "Egg")
        {
            line += " | egg: " + GameObject.Find("Egg").GetComponent<Image>().sprite.name;
        }
        return line;
    }
}
