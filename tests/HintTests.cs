/*
 * The hint popup is opened from the menu, and its text is checked against the stage's hint lines
 * loaded from resources. ClosedHandlers reads a private static delegate by reflection and counts
 * only the handlers whose target is the live HintMgr. That count shows one subscription while the
 * popup is open and none after it closes.
 */
using System;
using System.Reflection;
using net.maio.api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HintTests
{
    static string HintText { get { return Play.Find("HintPopup/Window/HintText").GetComponent<Text>().text; } }

    static int ClosedHandlers
    {
        get
        {
            Delegate d = (Delegate)typeof(Maio).GetField("OnClosedAd", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            return d == null ? 0 : Array.FindAll(d.GetInvocationList(), h => h.Target == (object)Play.Live<HintMgr>()).Length;
        }
    }

    static string[] Lines(string scene)
    {
        // Trim removes a trailing newline before the split, which would otherwise leave an empty
        // last line and shift the index of the final hint.
        return Resources.Load<TextAsset>("Hint/" + scene).ToString().Trim().Split('\n');
    }

    [Fact]
    public void HintAsksFirstThenShowsTheNextStepNotReached()
    {
        Play.Stage(1);
        Play.Do("call MenuMgr.OnHint", "wait 0.5");
        Assert.Equal("短い動画を視聴して\nヒントを見ますか？", HintText);
        Assert.Equal(1, ClosedHandlers);
        Play.Do("tap BtnWatch");
        Assert.Equal(Lines("Scene1")[0], HintText);

        Play.Do("call Scene1Mgr.OnRagDoll 0", "tap BtnWatch");
        Assert.Equal(Lines("Scene1")[1], HintText);

        Play.Do("tap HintPopup/Window/BtnClose");
        Assert.Equal(0, ClosedHandlers);
    }

    [Fact]
    public void OnceEveryStepIsReachedTheLastHintStays()
    {
        Play.Stage(4);
        for (int i = 0; i < 15; i++) CanvasUIMgr.Instance.bHintArr[i] = true;
        Play.Do("call MenuMgr.OnHint", "wait 0.5", "tap BtnWatch");
        Assert.Equal(Lines("Scene4")[14], HintText);
    }
}
