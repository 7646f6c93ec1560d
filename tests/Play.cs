using System;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The engine stand-in's state is static: one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game as the host does: boots at Title and types the host's commands.</summary>
static class Play
{
    static readonly string resources = FindResources();

    static string FindResources()
    {
        for (string dir = AppContext.BaseDirectory; dir != null; dir = Path.GetDirectoryName(dir))
            if (File.Exists(Path.Combine(dir, "Game.csproj"))) return Path.Combine(dir, "Resources");
        throw new DirectoryNotFoundException("Resources/");
    }

    /// <summary>Boots at Title with this progress saved, then types the commands.</summary>
    public static void Start(int clearStage = 0, params string[] commands)
    {
        Host.Boot(resources, null);
        if (clearStage > 0) PlayerPrefs.SetInt("clearStage", clearStage);
        Do(commands);
    }

    /// <summary>From Title to the start of stage n, through the game's own calls.</summary>
    public static void Stage(int n)
    {
        Start(n - 1, "call TitleMgr.OnStart", "wait 0.1");
        if (n == 1) Do("call OpenAndEndingMgr.OnNext", "wait 0.1");
        Xunit.Assert.Equal("Scene" + n, Scene);
    }

    public static void Do(params string[] commands)
    {
        foreach (string c in commands) Host.Execute(c);
        Xunit.Assert.Empty(Player.Errors);
    }

    public static string Scene { get { return SceneManager.GetActiveScene().name; } }

    public static T Live<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    public static GameObject Find(string path) { return GameObject.Find(path); }

    public static string Sprite(string path)
    {
        Image img = Find(path).GetComponent<Image>();
        return img.enabled && img.sprite != null ? img.sprite.name : null;
    }

    /// <summary>The item names in the five inventory slots (null where a slot is empty).</summary>
    public static string[] Slots()
    {
        return Enumerable.Range(1, 5).Select(k => Sprite("CanvasUI(Clone)/ItemPanels/ImgFrame" + k + "/imgItem")).ToArray();
    }

    public static PopupMgr Popup(string name) { return Find(name).GetComponent<PopupMgr>(); }

    public static AudioSource Music { get { return Source("bgmSource"); } }

    public static AudioSource Sounds { get { return Source("seSource"); } }

    static AudioSource Source(string field)
    {
        return (AudioSource)typeof(SoundMgr).GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .GetValue(SoundMgr.Instance);
    }

    public static bool BannerShown { get { return BannerView.All.Any(b => b.Shown); } }
}
