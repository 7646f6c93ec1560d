/*
 * Exercises the title screen end to end through a Play harness that starts the game, runs scripted
 * steps ("call", "wait", "tap", "pause", "resume") and exposes the current scene, music, banner
 * and live objects. Each test presses a title or opening button, then checks the scene reached and
 * the side effects recorded by the ad and analytics plugins.
 */
using GoogleMobileAds.Api;
using IgaworksUnityAOS;
using UnityEngine;
using Xunit;

public class TitleTests
{
    [Fact]
    public void NewGameOpensTheOpeningWithMenuMusicAndBanner()
    {
        Play.Start();
        Assert.True(Play.BannerShown);
        Assert.Equal("BGM_MENU", Play.Music.clip.name);
        Assert.True(Play.Music.isPlaying && Play.Music.loop);
        // The short wait lets the scene load finish before Play.Scene is read.
        Play.Do("call TitleMgr.OnStart", "wait 0.1");
        Assert.Equal("Opening", Play.Scene);
        Assert.Contains("fte:Opening", IgaworksUnityPluginAOS.Events);
    }

    /// <summary>
    /// The cases show the resume target: clearing stage 2 loads Scene3, the next stage, while 5 and
    /// 9 both load Scene5, so the target stops there.
    /// </summary>
    [Theory]
    [InlineData(2, "Scene3")]
    [InlineData(5, "Scene5")]
    [InlineData(9, "Scene5")]
    public void ResumeGoesToTheStageAfterTheFurthestClearedCapped(int clearStage, string scene)
    {
        Play.Start(clearStage, "call TitleMgr.OnStart", "wait 0.1");
        Assert.Equal(scene, Play.Scene);
    }

    [Fact]
    public void StageSelectLoadsSelectScene()
    {
        Play.Start(0, "call TitleMgr.OnSelectStage", "wait 0.1");
        Assert.Equal("SelectScene", Play.Scene);
        Assert.Contains("fte:SelectScene", IgaworksUnityPluginAOS.Events);
    }

    [Fact]
    public void OpeningShowsItsTextThenGoesOnOrBack()
    {
        Play.Start(0, "call TitleMgr.OnStart", "wait 0.1");
        string text = Play.Find("TextView").GetComponent<UnityEngine.UI.Text>().text;
        Assert.Equal(Resources.Load<TextAsset>("OpeningText").ToString(), text);
        Play.Do("call OpenAndEndingMgr.OnNext", "wait 0.1");
        Assert.Equal("Scene1", Play.Scene);

        // A fresh Start checks the back path on its own, away from the state left by OnNext.
        Play.Start(0, "call TitleMgr.OnStart", "wait 0.1", "call OpenAndEndingMgr.OnTitle", "wait 0.1");
        Assert.Equal("Title", Play.Scene);
    }

    [Fact]
    public void OtherTitlesPageFromTheOpening()
    {
        // Back at the title once, so that a second title manager has come and gone.
        Play.Start(0, "call TitleMgr.OnStart", "wait 0.1", "call OpenAndEndingMgr.OnTitle", "wait 0.1",
            "call TitleMgr.OnStart", "wait 0.1", "call OpenAndEndingMgr.OnRecommend", "wait 0.5");
        Assert.Equal(PopupMgr.POPUP.MENU, Play.Popup("RecommendPopup").popupState);
        Assert.False(Play.BannerShown);
        WebViewMgr web = Play.Live<WebViewMgr>();
        Assert.EndsWith("other_title/android/index.html", web.url);
        // Expected web view margins, in left, top, right, bottom order.
        Assert.Equal(new[] { 50, 230, 50, 220 }, new[] { web.left, web.top, web.right, web.bottom });
        Play.Do("tap RecommendPopup/Window/BtnClose", "wait 0.5");
        Assert.True(Play.BannerShown);
        Assert.False(Play.Find("RecommendPopup/Window") != null);
        Assert.DoesNotContain("page:", Host.Show());
    }

    [Fact]
    public void BannerComesBackAfterEachSceneLoadAndSessionsFollowThePhone()
    {
        Play.Stage(2);
        Assert.True(Play.BannerShown);
        Play.Do("pause", "resume");
        // Pause then resume must add endSession then startSession, in that order, as the last two
        // events.
        Assert.Equal(new[] { "endSession", "startSession" }, IgaworksUnityPluginAOS.Events.GetRange(IgaworksUnityPluginAOS.Events.Count - 2, 2).ToArray());
        // The count is read first so that only the interstitial asked for by returning to the
        // title is counted.
        int asked = InterstitialAd.ShowAsked;
        Play.Do("call MenuMgr.OnTitle", "wait 0.1");
        Assert.Equal(asked + 1, InterstitialAd.ShowAsked);
        Assert.Equal("Title", Play.Scene);
        Assert.True(Play.BannerShown);
    }
}
