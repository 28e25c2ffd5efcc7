using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes as a player would: a fresh start with its own save folder, button
/// presses, taps and waits.
/// </summary>
static class Play
{
    public static string Folder;

    public static void Start(string folder = null)
    {
        GameManager.GM = null;
        SoundManager.instance = null;
        MenuManager.menu = null;
        MainMenuManager.instance = null;
        KnifePlayer.player = null;
        AdManager1.instance = null;
        Host.Reset();
        Host.ScreenSize(1080, 1920);
        Advertisement.result = ShowResult.Finished;
        UnityEngine.Random.InitState(7);
        Folder = folder ?? Directory.CreateTempSubdirectory().FullName;
        Host.SaveFolder = Folder;
        Session.Start();
    }

    public static void Press(string name, string method)
    {
        Assert.Equal("", Session.Press(name, method, null));
        Assert.Empty(Host.Errors);
    }

    public static bool Active(string name)
    {
        return GameObject.Find(name) != null;
    }

    public static T Get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public static string Text(string name)
    {
        return Get<Component>(name).GetComponentInChildren<Text>().text;
    }

    public static int Lives
    {
        get { return MainMenuManager.instance.AdditionalChance; }
        set { MainMenuManager.instance.AdditionalChance = value; }
    }

    // From the menu into a running round of the mode, with only the named items spawned.
    public static void Round(string mode, params string[] items)
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != mode)
        {
            Press(mode + "Button", mode);
        }
        if (items.Length > 0)
        {
            ObjectSpawner spawner = Get<ObjectSpawner>("Spawner");
            spawner.Objects = Array.FindAll(spawner.Objects, o => Array.IndexOf(items, o.name) >= 0);
        }
        Press("PlayButton", "StartGame");
        if (Active("TutorialButton"))
        {
            Press("TutorialButton", "TutorialDone");
        }
        Session.Wait(0.5f);
    }

    // Waits for the next item to come under the blade, taps, and lets the blade return.
    public static void Strike()
    {
        Transform spawner = GameObject.Find("Spawner").transform;
        for (int i = 0; i < 600 && !Coming(spawner); i++)
        {
            Host.Frame(Session.FrameTime);
        }
        Session.Tap();
        Session.Wait(0.5f);
        Assert.Empty(Host.Errors);
    }

    static bool Coming(Transform spawner)
    {
        foreach (Transform item in spawner)
        {
            if (item.tag != "Destroyed" && item.position.z <= 0.2f && item.position.z > -0.3f) return true;
        }
        return false;
    }

    // Throws a knife and waits until it has landed and the wheel has turned on.
    public static void Throw()
    {
        Session.Tap();
        Transform player = GameObject.Find("Player").transform;
        for (int i = 0; i < 120 && player.childCount > 0; i++)
        {
            Host.Frame(Session.FrameTime);
        }
        Session.Wait(0.2f);
        Assert.Empty(Host.Errors);
    }
}

static class Fields
{
    public static object Get(object target, string name)
    {
        return target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(target);
    }

    public static void Set(object target, string name, object value)
    {
        target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).SetValue(target, value);
    }
}
