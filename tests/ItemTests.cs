/*
 * These tests cover the five-slot inventory. A picked item fills the first empty slot, tapping a
 * filled slot opens the item popup, and tapping a slot while a close-up is shown uses that item on
 * it when the pair matches. The theory writes its setup as commands split on '|' and its expected
 * result as a path, optionally followed by '=sprite'.
 */
using System.Linq;
using Xunit;

public class ItemTests
{
    const string Slot = "ItemPanels/ImgFrame";

    [Fact]
    public void PickedItemFillsTheFirstFreeSlotAndItsSlotShowsIt()
    {
        Play.Stage(1);
        Play.Do("tap Walnut0");
        Assert.Null(Play.Find("Walnut0"));
        Assert.Equal(new[] { "Walnut0", null, null, null, null }, Play.Slots());

        // Slot 2 is still empty, so tapping it leaves the item popup at NONE.
        Play.Do("tap " + Slot + "2");
        Assert.Equal(PopupMgr.POPUP.NONE, Play.Popup("ItemPopupPanel").popupState);
        Play.Do("tap " + Slot + "1");
        Assert.Equal(PopupMgr.POPUP.ITEM, Play.Popup("ItemPopupPanel").popupState);
        Assert.Equal("Walnut0", Play.Sprite("ItemPopupPanel/Window/Body/PopupInImg"));

        // The first four gets of index 2 fill slots 2 to 5 with Iron; the fifth finds no free
        // slot, and the slots stay as asserted.
        for (int i = 0; i < 5; i++) Play.Do("call Scene1Mgr.OnOneTapItemGet 2");
        Assert.Equal(new[] { "Walnut0", "Iron", "Iron", "Iron", "Iron" }, Play.Slots());
    }

    [Theory]
    [InlineData(1, "tap Walnut0|call Scene1Mgr.OnNutcracker 0", 1, "", "Memo0_S1")]
    [InlineData(1, "call Scene1Mgr.OnOneTapItemGet 1|call Scene1Mgr.OnOneTapItemGet 2|tap ItemPanels/ImgFrame1", 2, "Memo1_S1", "PopupInImg=Memo1_S1")]
    [InlineData(2, "call Scene2Mgr.OnOneTapItemGet 1|call Scene2Mgr.OnOneTapItemGet 0|tap ItemPanels/ImgFrame1", 2, "Balloon1_S2", "PopupInImg=Balloon1_S2")]
    [InlineData(3, "call Scene3Mgr.OnOneTapItemGet 6|call Scene3Mgr.OnWoodBox 0", 1, "", "WoodBoxUp/WoodBox=WoodBox1")]
    [InlineData(4, "call Scene4Mgr.OnOneTapItemGet 7|call Scene4Mgr.OnRock 0", 1, "", "Screwdriver")]
    [InlineData(5, "call Scene5Mgr.OnOneTapItemGet 9|call Scene5Mgr.OnTapImageDisp 5", 1, "", "ProjectorOnTable")]
    public void UsingAnItemOnWhatIsShownUsesThePairUp(int stage, string setup, int slot, string slotsAfter, string result)
    {
        Play.Stage(stage);
        Play.Do(setup.Split('|'));
        Play.Do("wait 0.3", "tap " + Slot + slot);
        Assert.Equal(slotsAfter, string.Join(",", Play.Slots().Where(s => s != null)));
        // Example: "WoodBoxUp/WoodBox=WoodBox1" checks that the object exists and shows WoodBox1,
        // while "Screwdriver" has one part and only checks existence.
        string[] check = result.Split('=');
        Assert.NotNull(Play.Find(check[0]));
        if (check.Length > 1) Assert.Equal(check[1], Play.Sprite(check[0]));
    }

    [Fact]
    public void AWrongPairOpensTheItemPopupInstead()
    {
        Play.Stage(3);
        Play.Do("call Scene3Mgr.OnOneTapItemGet 6", "call Scene3Mgr.OnClock 0", "wait 0.3", "tap " + Slot + "1");
        Assert.Equal(new[] { "Key", null, null, null, null }, Play.Slots());
        Assert.Equal(PopupMgr.POPUP.ITEM, Play.Popup("ItemPopupPanel").popupState);
        Assert.Equal("Key", Play.Sprite("PopupInImg"));
        Assert.Equal("Clock0", Play.Sprite("ClockUp/Clock"));
    }

    [Fact]
    public void TheTwoNetHalvesCombineIntoOneNet()
    {
        Play.Stage(3);
        // Net1 goes to slot 1 and the other half to slot 2. Tapping slot 2 and then slot 1 leaves
        // a single Net2 in slot 1 with the rest empty.
        Play.Do("tap Net1", "call Scene3Mgr.OnOneTapItemGet 5", "tap " + Slot + "2", "wait 0.3", "tap " + Slot + "1");
        Assert.Equal(new[] { "Net2", null, null, null, null }, Play.Slots());
    }
}
