/*
 * Codes and colour presses are entered through each stage's ColorMatching handlers, and the
 * register, doll, wood box and balance close-ups are checked. Type sends one digit call per
 * character. Display reads the input panel's eight digit images from index 0 up, with null for any
 * position showing nothing.
 */
using System.Linq;
using Xunit;

public class PuzzleTests
{
    static void Type(int stage, string digits)
    {
        foreach (char d in digits) Play.Do("call ColorMatchingS" + stage + ".PushIntButton " + d);
    }

    static string[] Display()
    {
        return Enumerable.Range(0, 8).Select(i => Play.Sprite("ImputResPanel/int (" + i + ")")).ToArray();
    }

    [Theory]
    [InlineData(1, "8647", "Coin")]
    [InlineData(2, "21000", "Balloon0_S2")]
    [InlineData(3, "9167", "Coin")]
    [InlineData(4, "2154", "Coin")]
    [InlineData(5, "569870", "Coin")]
    public void TheRightCodeOpensTheRegisterAndItsItemAppears(int stage, string code, string item)
    {
        Play.Stage(stage);
        Play.Do("call Scene" + stage + "Mgr.OnCashRegister 0", "wait 0.3");
        Assert.Null(Play.Find(item));
        Type(stage, code);
        Play.Do("call ColorMatchingS" + stage + ".PushEnterButton");
        Assert.Equal("CashRegister1", Play.Sprite("CashRegisterUp/CashRegister"));
        Assert.NotNull(Play.Find(item));
    }

    [Fact]
    public void DigitsShowNewestFirstAndAWrongCodeOrAnEighthDigitClearsTheField()
    {
        Play.Stage(1);
        Play.Do("call Scene1Mgr.OnCashRegister 0", "wait 0.3");
        Type(1, "86");
        // After typing 8 and then 6, index 0 shows 6 and index 1 shows 8: the newest digit goes
        // first and older ones move along.
        Assert.Equal(new[] { "CashRegisterDispInt_6", "CashRegisterDispInt_8", null, null, null, null, null, null }, Display());

        Play.Do("call ColorMatchingS1.PushEnterButton");
        Assert.All(Display(), Assert.Null);
        Assert.Equal("CashRegister0", Play.Sprite("CashRegisterUp/CashRegister"));

        // Seven digits fill indices 0 to 6, with the first one typed (8) ending at index 6. An
        // eighth digit clears all eight positions, and Enter then leaves the register shut with no
        // coin.
        Type(1, "8647111");
        Assert.Equal("CashRegisterDispInt_8", Display()[6]);
        Type(1, "1");
        Assert.All(Display(), Assert.Null);
        Play.Do("call ColorMatchingS1.PushEnterButton");
        Assert.Equal("CashRegister0", Play.Sprite("CashRegisterUp/CashRegister"));
        Assert.Null(Play.Find("Coin"));
    }

    [Theory]
    [InlineData(1, new[] { 1, 2, 3, 2 }, 2)]
    [InlineData(2, new[] { 3, 2, 1, 0 }, 3)]
    [InlineData(3, new[] { 1, 3, 1, 3 }, 3)]
    [InlineData(4, new[] { 4, 5, 5, 5 }, 2)]
    [InlineData(5, new[] { 1, 3, 3, 1 }, 1)]
    public void TheRightColoursLetTheDollJumpIntoTheTopFrame(int stage, int[] presses, int doll)
    {
        Play.Stage(stage);
        string color = "call ColorMatchingS" + stage + ".";
        // An Enter with no colour presses yet must not release the doll.
        Play.Do("call Scene" + stage + "Mgr.OnTsubomaru 0", "wait 0.3", color + "PushTsuboEnterButton");
        Assert.Null(Play.Find("TsuboDoll"));
        // presses[b] is the number of taps on colour button b. For stage 1, {1,2,3,2} taps button
        // 0 once, 1 twice, 2 three times and 3 twice.
        for (int button = 0; button < 4; button++)
            for (int i = 0; i < presses[button]; i++) Play.Do(color + "PushTsuboButton " + button);
        Play.Do(color + "PushTsuboEnterButton");
        Assert.NotNull(Play.Find("TsuboDoll"));
        Assert.Null(Play.Find("Lid"));
        Play.Do("wait 1.2");
        Assert.Equal(PopupMgr.POPUP.NONE, Play.Popup("EventPopupPanel").popupState);
        // doll is the top-frame slot the released doll lands in, and the same number appears in
        // its sprite name. The doll count becomes one.
        Assert.Equal("RagDoll_" + doll + "_0", Play.Sprite("ItemPanelsTop/ImgFrame" + doll + "/imgItem"));
        Assert.Equal(1, Play.Live<ItemPanelMgr>().RagDollGetCount);
    }

    [Fact]
    public void WoodBoxButtonsOpenTheBox()
    {
        Play.Stage(2);
        Play.Do("call Scene2Mgr.OnWoodBox 0", "call Scene2Mgr.OnWoodBox 1", "wait 0.3");
        Assert.Equal("1px", Play.Sprite("WoodBoxUp/WoodBox"));
        // Five taps leave the box shut. The sixth, on button 3, opens it, shows the spray and
        // removes the button group.
        foreach (int button in new[] { 1, 1, 1, 2, 2 }) Play.Do("tap WoodButtons/btn (" + button + ")");
        Assert.Null(Play.Find("Spray"));
        Play.Do("tap WoodButtons/btn (3)");
        Assert.Equal("WoodBox1_S2", Play.Sprite("WoodBoxUp/WoodBox"));
        Assert.NotNull(Play.Find("Spray"));
        Assert.Null(Play.Find("WoodButtons"));
    }

    [Fact]
    public void BalanceArrowsLevelTheBalanceAndASixthWrongArrowStartsOver()
    {
        Play.Stage(4);
        Play.Do("call Scene4Mgr.OnBalance 0", "wait 0.3");
        // Five taps on arrow 0 tip the balance to BalanceL_S4, and a sixth tap on arrow 1 resets
        // it to Balance0_S4. The sequence 001011 then levels it and shows the key.
        foreach (char a in "00000") Play.Do("tap Arrows/Btn (" + a + ")");
        Assert.Equal("BalanceL_S4", Play.Sprite("BalanceUp/Balance"));
        Play.Do("tap Arrows/Btn (1)");
        Assert.Equal("Balance0_S4", Play.Sprite("BalanceUp/Balance"));
        foreach (char a in "001011") Play.Do("tap Arrows/Btn (" + a + ")");
        Assert.Equal("Balance1_S4", Play.Sprite("BalanceUp/Balance"));
        Assert.NotNull(Play.Find("Key"));
    }
}
