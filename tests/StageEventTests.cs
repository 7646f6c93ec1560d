using UnityEngine;
using Xunit;

public class StageEventTests
{
    [Fact]
    public void TheBasketLiftsLowersThenRisesAwayAndGivesItsItem()
    {
        Play.Stage(2);
        // Item 2 is taken and its popup closed, then slot 1 is used on the opened basket close-up.
        Play.Do("call Scene2Mgr.OnOneTapItemGet 2", "tap ItemPopupPanel/Window/BtnClose", "wait 0.3",
            "tap Basket/Basket_Btn", "wait 0.3", "tap ItemPanels/ImgFrame1");
        Assert.Equal("Basket1_S2", Play.Sprite("Basket"));
        // The basket's button is disabled while it lifts, and the basket rests at y 300 once the
        // lift ends.
        Assert.False(Play.Find("Basket/Basket_Btn").GetComponent<UnityEngine.UI.Button>().enabled);
        Play.Do("wait 1.1");
        Assert.Equal(300f, Play.Find("Basket").transform.localPosition.y);

        // Tapping the weight lowers the basket to y 0. The doll tapped at once, during that move,
        // is not collected, so the count stays 0.
        Play.Do("tap BasketWeight", "tap Doll0");
        Assert.Equal(0, Play.Live<ItemPanelMgr>().RagDollGetCount);
        Play.Do("wait 1.1");
        Assert.Equal(0f, Play.Find("Basket").transform.localPosition.y);

        // A tap after the basket is down collects the doll. The basket then leaves the scene, and
        // slot 1 holds Basket3_S2.
        Play.Do("tap Doll0", "wait 1.1");
        Assert.Null(Play.Find("Basket"));
        Assert.Equal(1, Play.Live<ItemPanelMgr>().RagDollGetCount);
        Assert.Equal(new[] { "Basket3_S2", null, null, null, null }, Play.Slots());
    }

    [Fact]
    public void TheNeedleBurstsTheBalloonTheShelfShakesAndTheDollSlidesOut()
    {
        Play.Stage(5);
        Play.Do("call Scene5Mgr.OnPincushion 0", "wait 0.3", "tap Needle", "tap ItemPopupPanel/Window/BtnClose",
            "tap EventPopupPanel/Window/BtnClose", "wait 0.3", "call Scene5Mgr.OnBalloon 0", "wait 0.3");
        Transform shelf = Play.Find("Doll1").transform;
        Vector3 start = shelf.localPosition;
        Play.Do("tap ItemPanels/ImgFrame1", "wait 0.1");
        Assert.NotNull(Play.Find("BalloonBurst"));
        Assert.Null(Play.Find("BalloonInRoom"));
        Assert.NotEqual(start, shelf.localPosition);
        // After 0.1 seconds the shelf has moved off its start by at most 0.01 on x and y, and
        // after another second it is back at its start.
        Assert.True(System.Math.Abs(shelf.localPosition.x - start.x) <= 0.01f && System.Math.Abs(shelf.localPosition.y - start.y) <= 0.01f);
        Play.Do("wait 1");
        Assert.Equal(start, shelf.localPosition);
        // The doll is not collectable right after the shake. After two more waits it shows
        // RagDoll_4_0_S5_2, and a tap places it in top frame 4.
        Play.Do("tap Doll1");
        Assert.Equal(0, Play.Live<ItemPanelMgr>().RagDollGetCount);

        Play.Do("wait 1", "wait 1.1");
        Assert.Equal("RagDoll_4_0_S5_2", Play.Sprite("Doll1"));
        Play.Do("tap Doll1");
        Assert.Equal("RagDoll_4_0", Play.Sprite("ItemPanelsTop/ImgFrame4/imgItem"));
    }

    [Fact]
    public void TheScreenLightsOnlyWithProjectorWhiteScreenAndLightsOff()
    {
        Play.Stage(5);
        // The first OnLighting call hides the screen and decor, shows the dark overlay and sets
        // the switch sprite to Light_1.
        Play.Do("call Scene5Mgr.OnLighting");
        Assert.Null(Play.Find("Screen"));
        Assert.NotNull(Play.Find("Dark"));
        Assert.Null(Play.Find("LightsOnDecor"));
        Assert.Equal("Light_1", Play.Sprite("LightSwitch"));
        // The white screen hangs where the bag's handle shows it, once that place's doll is taken.
        Play.Do("call Scene5Mgr.OnLighting", "tap Screen0", "call Scene5Mgr.OnBagHandle 1", "tap ScreenHanger");
        Assert.Null(Play.Find("PopupInImg"));
        // The hanger shows no popup image until Doll2 is taken. After that it shows Screen1, and
        // using slot 1 on it changes it to Screen2.
        Play.Do("tap Doll2", "tap ItemPopupPanel/Window/BtnClose", "wait 0.3", "tap ScreenHanger", "wait 0.3");
        Assert.Equal("Screen1", Play.Sprite("PopupInImg"));
        Play.Do("tap ItemPanels/ImgFrame1");
        Assert.Equal("Screen2", Play.Sprite("PopupInImg"));
        Play.Do("call Scene5Mgr.OnLighting", "tap Screen");
        Assert.Equal("Screen2_BG", Play.Sprite("Screen"));
        Assert.Equal("Screen2", Play.Sprite("PopupInImg"));

        // Each OnLighting call flips the lights. Once the projector is placed, the next flip shows
        // ScreenBG, and the flip after that shows Screen2_BG again.
        Play.Do("call Scene5Mgr.OnLighting", "call Scene5Mgr.OnOneTapItemGet 9", "call Scene5Mgr.OnTapImageDisp 5", "wait 0.3", "tap ItemPanels/ImgFrame1");
        Assert.NotNull(Play.Find("ProjectorOnTable"));
        Play.Do("call Scene5Mgr.OnLighting");
        Assert.Equal("ScreenBG", Play.Sprite("Screen"));
        Play.Do("tap Screen", "wait 0.3");
        Assert.Equal("Screen", Play.Sprite("PopupInImg"));
        Play.Do("call Scene5Mgr.OnLighting");
        Assert.Equal("Screen2_BG", Play.Sprite("Screen"));
    }

    [Fact]
    public void TheMaskTurnsOnlyOnXFromWhereItLies()
    {
        Play.Stage(3);
        Play.Do("collide Drop3_Mask Floor");
        uTools.TweenRotation tween = Play.Find("Drop3_Mask").GetComponent<uTools.TweenRotation>();
        Assert.True(tween.enabled);
        // The tween keeps the mask's y and z at 30 and 15 and turns only x, from 0 to 180. After
        // 0.6 seconds the transform holds the end angles.
        Assert.Equal(new Vector3(0f, 30f, 15f), tween.from);
        Assert.Equal(new Vector3(180f, 30f, 15f), tween.to);
        Play.Do("wait 0.6");
        Assert.Equal(new Vector3(180f, 30f, 15f), Play.Find("Drop3_Mask").transform.localEulerAngles);
    }
}
