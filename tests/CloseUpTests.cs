/*
 * Close-ups are opened through the stage managers' handler calls. The tests check the sprite each
 * compartment shows, which items exist while it is open, and how closing the popup puts objects
 * back. The theory runs one method over eleven combinations of stage, compartment, close-up and
 * item, and each 0.3 second wait lets the popup open before its sprites are read.
 */
using Xunit;

public class CloseUpTests
{
    [Fact]
    public void DecoyCloseUpsOpenAndCloseTheirCompartments()
    {
        Play.Stage(1);
        // Index 1 opens the drawer to Drawer9_1 and a second call with 1 closes it to Drawer9_0.
        // Index 2 switches straight to Drawer9_2, and 3 then brings back Drawer9_0.
        Play.Do("call DummyObjMgr.OnDrawer9 1", "wait 0.3");
        Assert.Equal(PopupMgr.POPUP.ITEM_EVENT, Play.Popup("EventPopupPanel").popupState);
        Assert.Equal("Drawer9_1", Play.Sprite("Drawer9Up/Drawer"));
        Play.Do("call DummyObjMgr.OnDrawer9 1");
        Assert.Equal("Drawer9_0", Play.Sprite("Drawer9Up/Drawer"));
        Play.Do("call DummyObjMgr.OnDrawer9 2");
        Assert.Equal("Drawer9_2", Play.Sprite("Drawer9Up/Drawer"));
        Play.Do("call DummyObjMgr.OnDrawer9 3");
        Assert.Equal("Drawer9_0", Play.Sprite("Drawer9Up/Drawer"));

        Play.Do("tap EventPopupPanel/Window/BtnClose", "wait 0.3");
        Assert.Null(Play.Find("Drawer9Up"));
        // After the popup closes, the close-up object is gone and the first decoy object is
        // parented under PopupObjects again.
        Assert.Equal("PopupObjects", Play.Live<DummyObjMgr>().gDummy[0].transform.parent.name);

        Play.Do("call DummyObjMgr.OnHat 0", "call DummyObjMgr.OnHat 1");
        Assert.Equal("Hat1", Play.Sprite("HatUp/Hat"));
    }

    [Fact]
    public void TheRefrigeratorOpensOnce()
    {
        Play.Stage(3);
        // The first tap opens the fridge to Refrigerator1. The second fridge tap comes after the
        // pitcher is taken, and the checks then cover only that the pitcher left the scene and
        // filled slot 1.
        Play.Do("call Scene3Mgr.OnRefrigerator 0", "wait 0.3", "tap RefrigeratorUp/Refrigerator");
        Assert.Equal("Refrigerator1", Play.Sprite("RefrigeratorUp/Refrigerator"));
        Play.Do("tap MilkPitcher", "tap RefrigeratorUp/Refrigerator");
        Assert.Null(Play.Find("MilkPitcher"));
        Assert.Equal(new[] { "MilkPitcher", null, null, null, null }, Play.Slots());
    }

    [Theory]
    [InlineData(2, "OnShelf", 4, "UFOCatcherUp", "Shelf", "Shelf", "Corkscrew", 4)]
    [InlineData(2, "OnDrawerBrown", 2, "CylinderUp", "Drawer", "Drawer_B_", "Spray", 0)]
    [InlineData(3, "OnDrawerBrown", 2, "DrawerBrownUp", "Drawer", "Drawer_B_", "Scissors", 3)]
    [InlineData(3, "OnShelf", 4, "UFOCatcherUp", "Shelf", "Shelf", "Scissors", 3)]
    [InlineData(3, "OnShelfWhite", 2, "DrawerBrownUp", "Shelf", "Shelf", "Star", 4)]
    [InlineData(4, "OnShelf", 4, "RefrigeratorUp", "Shelf", "Shelf", "ThreadTrimming", 2)]
    [InlineData(4, "OnDrawerBrown", 2, "BalanceUp", "Drawer", "Drawer_B_", "Screwdriver", 4)]
    [InlineData(4, "OnShelfWhite", 2, "BalanceUp", "Shelf", "Shelf", "Key", 5)]
    [InlineData(5, "OnDrawerBrown", 2, "BalloonUp", "Drawer", "Drawer_B_", "Coin", 7)]
    [InlineData(5, "OnShelf", 4, "PincushionUp", "Shelf", "Shelf", "MagicHand", 6)]
    [InlineData(5, "OnShelfWhite", 2, "BalloonUp", "Shelf", "Shelf", "Key", 8)]
    public void AHiddenItemShowsOnlyWhileItsCompartmentIsOpen(int stage, string method, int compartment, string closeUp, string child, string sprite, string item, int take)
    {
        Play.Stage(stage);
        // Example: stage 2, OnShelf, compartment 4 builds "call Scene2Mgr.OnShelf 4", reads
        // UFOCatcherUp/Shelf and expects Shelf4 with the Corkscrew present.
        string call = "call Scene" + stage + "Mgr." + method + " ";
        string image = closeUp + "/" + child;
        Play.Do(call + compartment, "wait 0.3");
        Assert.Equal(sprite + compartment, Play.Sprite(image));
        Assert.NotNull(Play.Find(item));
        // Switching to compartment 1 hides the item. Calling the open compartment twice shuts it
        // (suffix 0), and the item stays hidden.
        Play.Do(call + 1);
        Assert.Equal(sprite + 1, Play.Sprite(image));
        Assert.Null(Play.Find(item));
        Play.Do(call + compartment, call + compartment);
        Assert.Equal(sprite + 0, Play.Sprite(image));
        Assert.Null(Play.Find(item));

        // Once taken, the item is left alone and the compartments still open.
        Play.Do(call + compartment, "call Scene" + stage + "Mgr.OnOneTapItemGet " + take, call + 1);
        // take is the OnOneTapItemGet index for that stage's item. Once the item is taken,
        // compartment 1 still opens and the item sits in a slot instead of the compartment.
        Assert.Equal(sprite + 1, Play.Sprite(image));
        Assert.Contains(item, Play.Slots());
    }

    [Fact]
    public void StageCloseUpsChangeAsTheyAreUsed()
    {
        Play.Stage(4);
        // Index 1 puts the record on (RecordPlayer1 and RecordOnPlayer), and index 2 replaces it
        // with RecordPlayed.
        Play.Do("call Scene4Mgr.OnRecordPlayer 0", "call Scene4Mgr.OnRecordPlayer 1");
        Assert.Equal("RecordPlayer1", Play.Sprite("RecordPlayerUp/Player"));
        Assert.NotNull(Play.Find("RecordOnPlayer"));
        Play.Do("call Scene4Mgr.OnRecordPlayer 2");
        Assert.Null(Play.Find("RecordOnPlayer"));
        Assert.NotNull(Play.Find("RecordPlayed"));
        // The lamp shows Lamp1_S4 after its first use and Lamp2_S4 when reopened after a popup
        // close, so its state carries across closes.
        Play.Do("tap EventPopupPanel/Window/BtnClose", "wait 0.3", "call Scene4Mgr.OnLamp 0", "call Scene4Mgr.OnLamp 1");
        Assert.Equal("Lamp1_S4", Play.Sprite("LampUp/Lamp"));
        Play.Do("tap EventPopupPanel/Window/BtnClose", "wait 0.3", "call Scene4Mgr.OnLamp 0");
        Assert.Equal("Lamp2_S4", Play.Sprite("LampUp/Lamp"));
        Play.Do("call Scene4Mgr.OnHat 1");
        Assert.NotNull(Play.Find("Coin"));
        // Tapping the coin takes it, and the repeated OnHat 1 call must leave it in the slots.
        Play.Do("tap Coin", "call Scene4Mgr.OnHat 1");
        Assert.Contains("Coin", Play.Slots());
    }
}
