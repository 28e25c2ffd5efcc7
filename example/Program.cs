using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host: starts the Menu scene, runs frames at 60 a second and plays the commands typed on
/// standard input, one a line: tap, wait SECONDS, press OBJECT METHOD [ARG], show.
/// An optional argument names the save folder.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 0)
        {
            Host.SaveFolder = args[0];
        }
        Session.Start();
        Console.Write(Session.Show());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.Write(Session.Run(line));
        }
    }
}

public static class Session
{
    public const float FrameTime = 1f / 60;

    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene("Menu");
        Host.Frame(FrameTime);
        Host.Frame(FrameTime);
    }

    public static string Run(string line)
    {
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        switch (words[0])
        {
            case "tap":
                Tap();
                return "";
            case "wait":
                Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                return "";
            case "press":
                return Press(words[1], words[2], words.Length > 3 ? words[3] : null);
            case "show":
                return Show();
        }
        return "unknown command: " + words[0] + "\n";
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
        {
            Host.Frame(FrameTime);
        }
    }

    // A touch in the lower half of the screen, began in one frame and ended in the next.
    public static void Tap()
    {
        Vector2 point = new Vector2(Screen.width / 2f, Screen.height / 4f);
        Host.Touch(point, TouchPhase.Began);
        Host.Frame(FrameTime);
        Host.Touch(point, TouchPhase.Ended);
        Host.Frame(FrameTime);
    }

    // A press on a button goes to its click target, and only while it is interactable.
    public static string Press(string name, string method, string arg)
    {
        GameObject go = GameObject.Find(name);
        if (go == null) return "no active object " + name + "\n";
        Button button = go.GetComponent<Button>();
        if (button != null && !button.interactable) return name + " is not interactable\n";
        string target;
        if (Scenes.ClickTargets.TryGetValue(go, out target) && target != null)
        {
            go = GameObject.Find(target);
        }
        int number;
        go.SendMessage(method, arg == null ? null : int.TryParse(arg, out number) ? (object)number : arg);
        Host.Frame(FrameTime);
        Host.Frame(FrameTime);
        return "";
    }

    // The scene, the coins, the mixer's levels, each active panel of the canvas with its active parts, and every
    // visible text other than a button's own name.
    public static string Show()
    {
        StringBuilder s = new StringBuilder();
        s.Append("scene " + SceneManager.GetActiveScene().name + "\n");
        s.Append("coins " + GameManager.GM.Coins + "\n");
        float sounds, music;
        SoundManager.instance.MasterMixer.GetFloat("SoundsVolume", out sounds);
        SoundManager.instance.MasterMixer.GetFloat("MusicVolume", out music);
        s.Append("sounds " + sounds + " dB, music " + music + " dB\n");
        GameObject canvas = GameObject.Find("Canvas");
        if (canvas != null)
        {
            foreach (Transform panel in canvas.transform)
            {
                if (!panel.gameObject.activeSelf) continue;
                s.Append("[" + panel.name + "]");
                foreach (Transform part in panel)
                {
                    if (!part.gameObject.activeSelf) continue;
                    Button button = part.GetComponent<Button>();
                    s.Append(" " + part.name + (button != null && !button.interactable ? "(disabled)" : ""));
                }
                s.Append("\n");
            }
        }
        foreach (GameObject go in Host.Objects)
        {
            Text text = go.GetComponent<Text>();
            if (text != null && go.activeInHierarchy && text.text != go.name) s.Append("  " + go.name + ": " + text.text.Replace("\n", " ") + "\n");
        }
        return s.ToString();
    }
}
