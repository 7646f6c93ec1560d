/*
 * Runs the game from a console. Main boots at Title, then reads commands until input ends or a
 * line reads quit. Execute splits each line into a command and its arguments: wait advances time
 * by itself, and every other command runs its action through Player.Frame. Tap, Call, Broadcast
 * and Collide play the role of the player's touches, scene listeners, pause events and physics
 * contacts. Show and Describe print the active object tree with sprites, texts, toggles, popups,
 * web pages, audio and disabled buttons.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using GoogleMobileAds.Api;
using IgaworksUnityAOS;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: plays the Unity player's part. It registers the scenes, loads Title and forwards the
/// player's commands, one a line, running one frame after each.
/// </summary>
public static class Host
{
    public static void Main()
    {
        // Booting before the loop means Title's objects exist and have had a frame before the
        // first command is read.
        Boot("Resources", "game.prefs");
        Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name + " (commands: tap, call, wait, show, pause, resume, collide, quit)");
        string line;
        // The loop ends at end of input, when ReadLine returns null, or at a line that reads quit
        // once trimmed; blank lines are skipped.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (line.Trim().Length > 0) Execute(line);
        }
    }

    /// <summary>Starts the game afresh at Title; prefsFile null keeps progress in memory only.</summary>
    public static void Boot(string resourcesRoot, string prefsFile)
    {
        // Player state is reset, and the recorded banners, interstitial count and analytics events
        // are cleared, so a repeated Boot in one process starts like a fresh launch.
        Player.Reset();
        BannerView.All.Clear();
        InterstitialAd.ShowAsked = 0;
        IgaworksUnityPluginAOS.Events.Clear();
        Player.ResourcesRoot = resourcesRoot;
        Player.PrefsFile = prefsFile;
        // Scenes must be registered before LoadScene can name Title; the frame after it lets
        // Title's components start.
        Scenes.Register();
        SceneManager.LoadScene("Title");
        Player.Frame();
    }

    public static void Execute(string line)
    {
        // The split keeps at most three words, and the third keeps any later spaces: "call A b c"
        // gives call, A and "b c".
        string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1] : null;
        // rest is everything after the command, inner spaces included, so tap and show accept
        // paths such as PopupObjects/WoodBoxUp/WoodButtons/btn (0).
        string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : null;
        switch (words[0])
        {
            case "wait":
                // Only wait runs outside Player.Frame; its seconds parse with the invariant
                // culture, so 0.5 means half a second in any locale.
                Player.RunFor(float.Parse(arg, CultureInfo.InvariantCulture));
                return;
            case "tap": Player.Frame(() => Tap(rest)); return;
            case "call": Player.Frame(() => Call(arg, words.Length > 2 ? words[2] : null)); return;
            case "show": Player.Frame(() => Console.Write(Show(rest))); return;
            // pause and resume send OnApplicationPause, true or false, to every object under every
            // root, active or not.
            case "pause": Player.Frame(() => Broadcast("OnApplicationPause", true)); return;
            case "resume": Player.Frame(() => Broadcast("OnApplicationPause", false)); return;
            case "collide": Player.Frame(() => Collide(arg, words[2])); return;
            default: Console.WriteLine("unknown command: " + words[0]); return;
        }
    }

    static void Tap(string path)
    {
        GameObject g = GameObject.Find(path);
        Button button = g == null ? null : g.GetComponent<Button>();
        Toggle toggle = g == null ? null : g.GetComponent<Toggle>();
        // A Button wins over a Toggle; a disabled Button, as Build.Btn makes with enabled false,
        // counts as absent, so an untappable doll reports nothing to tap.
        if (button != null && button.enabled) button.onClick.Invoke();
        else if (toggle != null && toggle.enabled) toggle.isOn = !toggle.isOn;
        else Console.WriteLine("nothing to tap at " + path);
    }

    /// <summary>What a scene's persistent listener does: a public method of the live component, with an int or a string.</summary>
    static void Call(string target, string arg)
    {
        // The type and method split at the last dot: Scene5Mgr.OnBasket gives the live Scene5Mgr
        // and its method OnBasket.
        int dot = target.LastIndexOf('.');
        MonoBehaviour c = Player.FindByTypeName(target.Substring(0, dot));
        if (c == null) { Console.WriteLine("no live " + target.Substring(0, dot)); return; }
        // The first public method with that name and a matching parameter count wins: none without
        // an argument, one with one.
        MethodInfo m = Array.Find(c.GetType().GetMethods(), x => x.Name == target.Substring(dot + 1) && x.GetParameters().Length == (arg == null ? 0 : 1));
        if (m == null) { Console.WriteLine("no method " + target); return; }
        // An int parameter gets the argument parsed as an int; any other parameter gets the raw
        // string.
        object[] args = arg == null ? new object[0]
            : new object[] { m.GetParameters()[0].ParameterType == typeof(int) ? (object)int.Parse(arg) : arg };
        // Reflection wraps the game's own exception, so the inner one is logged and the command
        // loop goes on.
        try { m.Invoke(c, args); }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
    }

    static void Broadcast(string message, object value)
    {
        // The roots are copied first so that a handler adding or removing roots does not change
        // the list being walked.
        foreach (GameObject root in Player.Roots.ToArray()) Each(root, g => g.SendMessage(message, value));
    }

    /// <summary>
    /// Parent before children, depth first, with no active check, so inactive close-ups get the
    /// message too.
    /// </summary>
    static void Each(GameObject g, Action<GameObject> action)
    {
        action(g);
        foreach (Transform child in g.transform) Each(child.gameObject, action);
    }

    /// <summary>Both sides of a 2D contact get OnCollisionStay2D with the other's collider, as in Unity.</summary>
    static void Collide(string a, string b)
    {
        GameObject ga = GameObject.Find(a), gb = GameObject.Find(b);
        // Both objects must be found; each side then gets the other's Collider2D, or null when the
        // other has none.
        if (ga == null || gb == null) { Console.WriteLine("no active object " + (ga == null ? a : b)); return; }
        ga.SendMessage("OnCollisionStay2D", new Collision2D { collider = gb.GetComponent<Collider2D>() });
        gb.SendMessage("OnCollisionStay2D", new Collision2D { collider = ga.GetComponent<Collider2D>() });
    }

    /// <summary>The active scene and the tree of active objects, with what a player would see.</summary>
    public static string Show(string path = null)
    {
        StringBuilder text = new StringBuilder("Scene: " + SceneManager.GetActiveScene().name + "\n");
        // With a path only that subtree is described; a path that finds nothing leaves just the
        // scene line.
        if (path != null) Describe(GameObject.Find(path), 0, text);
        else foreach (GameObject root in Player.Roots) Describe(root, 0, text);
        return text.ToString();
    }

    static void Describe(GameObject g, int depth, StringBuilder text)
    {
        // Returning here skips the whole subtree, so children of an inactive object are hidden
        // even when they are active.
        if (g == null || !g.activeSelf) return;
        text.Append(' ', depth * 2).Append(g.name);
        Image img = g.GetComponent<Image>();
        // Disabled or empty images, such as an item slot's imgItem before an item lands, show no
        // sprite name.
        if (img != null && img.enabled && img.sprite != null) text.Append(" [" + img.sprite.name + "]");
        Text label = g.GetComponent<Text>();
        // Newlines are escaped so that each object stays on one output line.
        if (label != null) text.Append(" \"" + (label.text ?? "").Replace("\n", "\\n") + "\"");
        Toggle toggle = g.GetComponent<Toggle>();
        if (toggle != null) text.Append(toggle.isOn ? " (on)" : " (off)");
        PopupMgr popup = g.GetComponent<PopupMgr>();
        if (popup != null) text.Append(" popup:" + popup.popupState);
        WebViewMgr web = g.GetComponent<WebViewMgr>();
        if (web != null) text.Append(" page:" + web.url + " margins:" + web.left + "," + web.top + "," + web.right + "," + web.bottom);
        // Played by Play() with a clip: music; by PlayOneShot alone: a sound.
        foreach (AudioSource source in g.GetComponents<AudioSource>().Where(x => x.Played.Count > 0))
        {
            if (source.clip == null) text.Append(" sound:" + source.Played.Last());
            else text.Append(" music:" + source.clip.name + (source.isPlaying ? " (playing" : " (stopped") + (source.loop ? ", loop)" : ")"));
        }
        Button button = g.GetComponent<Button>();
        if (button != null && !button.enabled) text.Append(" (disabled)");
        text.Append('\n');
        foreach (Transform child in g.transform) Describe(child.gameObject, depth + 1, text);
    }
}
