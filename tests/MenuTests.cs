/*
 * The stage menu is exercised from stage 1 in each test. The tests cover the other-titles page and
 * the banner, popup open and close timing through PopupMgr's actions, and the sound toggle with
 * its saved setting. They also cover leaving a stage, which tears down its canvas, and the store
 * link written to the console.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void OtherTitlesPageFromTheStageMenu()
    {
        Play.Stage(1);
        Play.Do("call MenuMgr.OnOther", "wait 0.5");
        Assert.Equal(PopupMgr.POPUP.MENU, Play.Popup("OtherPopup").popupState);
        Assert.False(Play.BannerShown);
        // While the page is shown with its fixed margins, no banner is shown. Closing the popup
        // brings the banner back and removes every page line from the host's output.
        Assert.Contains("page:https://lanledor-appli.jp/escGames/other_title/android/index.html margins:50,230,50,220", Host.Show("Menu"));
        Play.Do("tap OtherPopup/Window/BtnClose", "wait 0.5");
        Assert.True(Play.BannerShown);
        Assert.DoesNotContain("page:", Host.Show());
    }

    [Fact]
    public void MenuAndHelpPopupsOpenAfterTheirTweenAndClose()
    {
        Play.Stage(1);
        Play.Do("call MenuMgr.OnMenuButton");
        PopupMgr menu = Play.Popup("MenuPopup");
        bool opened = false, closed = false;
        // The flags are hooked after the open has started. They show that OpenAction fires only
        // once the 0.5 second wait ends, that CloseAction fires at the tap, and that the window
        // stays up until a later wait.
        menu.OpenAction.Add(() => opened = true);
        menu.CloseAction.Add(() => closed = true);
        Assert.True(menu.gWindow.activeSelf && menu.gMask.activeSelf);
        Assert.False(opened);
        Play.Do("wait 0.5");
        Assert.True(opened);

        Play.Do("tap MenuPopup/Window/BtnClose");
        Assert.True(closed);
        Assert.True(menu.gWindow.activeSelf);
        Play.Do("wait 0.5");
        Assert.False(menu.gWindow.activeSelf || menu.gMask.activeSelf);

        Play.Do("call MenuMgr.OnHelp", "wait 0.5");
        Assert.Equal(PopupMgr.POPUP.HINT, Play.Popup("HelpPopup").popupState);
        Assert.Equal("SE_27", Play.Sounds.Played.Last());
    }

    [Fact]
    public void ClosingThePopupWhileItsWindowIsShutDoesNothing()
    {
        Play.Stage(1);
        PopupMgr help = Play.Popup("HelpPopup");
        // With isClose false, OnCloseButton leaves the popup's state at HINT.
        help.isClose = false;
        Play.Do("call MenuMgr.OnHelp", "wait 0.5");
        help.OnCloseButton();
        Assert.Equal(PopupMgr.POPUP.HINT, help.popupState);
    }

    [Fact]
    public void SoundToggleStoresTheSettingAndStopsOrRestartsTheMusic()
    {
        Play.Stage(1);
        Play.Do("call MenuMgr.OnMenuButton", "wait 0.5", "tap SoundToggle");
        // setSound reads 2 after the toggle turns sound off and 1 after it turns sound back on.
        // While it is off, opening help adds no played sound effect.
        Assert.Equal(2, PlayerPrefs.GetInt("setSound"));
        Assert.False(Play.Music.isPlaying);
        int sounds = Play.Sounds.Played.Count;
        Play.Do("call MenuMgr.OnHelp");
        Assert.Equal(sounds, Play.Sounds.Played.Count);

        Play.Do("tap SoundToggle");
        Assert.Equal(1, PlayerPrefs.GetInt("setSound"));
        Assert.True(Play.Music.isPlaying);
        Assert.Equal("BGM_MENU", Play.Music.clip.name);

        Play.Do("tap SoundToggle", "call MenuMgr.OnTitle", "wait 0.1");
        Assert.False(Play.Music.isPlaying);
        // The off setting survives a trip to Title and back into stage 1: the new menu's toggle
        // starts off and setSound is still 2.
        Play.Do("call TitleMgr.OnStart", "wait 0.1", "call OpenAndEndingMgr.OnNext", "wait 0.1");
        Assert.False(Play.Live<MenuMgr>().toggleSound.isOn);
        Assert.Equal(2, PlayerPrefs.GetInt("setSound"));
    }

    [Theory]
    [InlineData("OnTitle", "Title")]
    [InlineData("OnStageSelect", "SelectScene")]
    public void LeavingAStageTearsDownItsCanvas(string method, string scene)
    {
        Play.Stage(1);
        Play.Do("tap Walnut0", "call Scene1Mgr.OnRagDoll 0", "call Scene1Mgr.OnCashRegister 0", "wait 0.5");
        BannerView banner = BannerView.All.Last();
        PopupMgr events = Play.Popup("EventPopupPanel");
        GameObject canvas = Play.Find("CanvasUI(Clone)");
        Image item = Play.Find("ItemPanels/ImgFrame1/imgItem").GetComponent<Image>();
        // Right after the call, the banner is destroyed, the event popup is back to NONE, the slot
        // image is disabled and the canvas is gone. The scene name changes only after the wait,
        // since a load takes effect at the end of the frame.
        Play.Do("call MenuMgr." + method);
        Assert.True(banner.Destroyed);
        Assert.Equal(PopupMgr.POPUP.NONE, events.popupState);
        Assert.False(item.enabled);
        Assert.True(canvas == null);
        Play.Do("wait 0.1");
        Assert.Equal(scene, Play.Scene);
    }

    [Fact]
    public void ReviewOpensTheStorePage()
    {
        Play.Stage(1);
        var output = new System.IO.StringWriter();
        // Console output is captured into a StringWriter. It is then replaced with a new
        // auto-flushing writer on standard output, so later tests still print.
        System.Console.SetOut(output);
        Play.Do("call MenuMgr.OnReview");
        System.Console.SetOut(new System.IO.StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", output.ToString());
    }
}
