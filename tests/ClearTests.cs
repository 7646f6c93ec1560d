/*
 * Each stage's clear path starts with five doll handler calls. Timed waits then step through the
 * clear sequence, checking saved progress, the analytics event list, music and which objects exist
 * at each point. The later tests reuse the same doll collection to reach the reward-button path
 * with no video and the ending that follows stage 5.
 */
using System;
using System.Linq;
using System.Reflection;
using net.maio.api;
using IgaworksUnityAOS;
using UnityEngine;
using Xunit;

public class ClearTests
{
    /// <summary>Collects the stage's five dolls through its own handlers.</summary>
    static void CollectDolls(int stage)
    {
        // Indices 0 to 4 go to the host's call command as text, and Play.Do asserts after each
        // call that the player logged no errors.
        for (int i = 0; i < 5; i++) Play.Do("call Scene" + stage + "Mgr.OnRagDoll " + i);
    }

    [Fact]
    public void TheFifthDollClearsTheStage()
    {
        Play.Stage(1);
        CollectDolls(1);
        Assert.Equal(1, PlayerPrefs.GetInt("clearStage"));
        Assert.Equal("StageClear_1", Play.Sprite("StageClear/Title"));
        Assert.Contains("fte:Clear:1", IgaworksUnityPluginAOS.Events);
        Assert.NotNull(Play.Find("ClearMask"));

        // The waits add up along the sequence: music and sound are checked at 1.1 seconds, and the
        // top panel's fifth item has left y 0 by 4.6. The dolls, key, door and window then appear
        // or vanish in the order asserted below.
        Play.Do("wait 1.1");
        Assert.Equal("BGM_CLEAR", Play.Music.clip.name);
        Assert.False(Play.Music.loop);
        Assert.Equal("SE_CLEAR", Play.Sounds.Played.Last());
        Assert.Equal("RagDolls", Play.Find("ItemPanelsTop").transform.parent.name);
        Play.Do("wait 3.5");
        Assert.NotEqual(0f, Play.Find("ItemPanelsTop/ImgFrame5/imgItem").transform.localPosition.y);
        Play.Do("wait 2");
        Assert.Null(Play.Find("RagDolls"));
        Assert.NotNull(Play.Find("Key"));
        Play.Do("wait 1");
        Assert.NotNull(Play.Find("Door"));
        Play.Do("wait 1");
        Assert.Null(Play.Find("Door"));
        Assert.NotNull(Play.Find("DoorOpen"));
        Assert.Null(Play.Find("StageClearWindow"));
        Play.Do("wait 1");
        Assert.NotNull(Play.Find("StageClearWindow"));
    }

    [Fact]
    public void ClearingAnEarlierStageNeverLowersProgress()
    {
        Play.Stage(1);
        // Saved progress higher than the stage being cleared (3 against 1) must survive the clear,
        // so the stored value is not overwritten downward.
        PlayerPrefs.SetInt("clearStage", 3);
        CollectDolls(1);
        Assert.Equal(3, PlayerPrefs.GetInt("clearStage"));
    }

    [Fact]
    public void WithNoVideoTheRewardButtonGoesToTheNextStage()
    {
        Play.Stage(2);
        CollectDolls(2);
        // A video that fails before it is asked for leaves the clear sequence running.
        Delegate failed = (Delegate)typeof(Maio).GetField("OnFailed", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        failed.DynamicInvoke(null, Maio.FailReason.NotReady);
        Assert.Equal("Scene2", Play.Scene);
        Play.Do("wait 10");
        Assert.NotNull(Play.Find("StageClearWindow"));
        Play.Do("call StageClearMgr.OnPlayMovieReward", "wait 0.1");
        Assert.Equal("Scene3", Play.Scene);
        // new string[5] holds five nulls, so the next stage must start with every inventory slot
        // empty.
        Assert.Equal(new string[5], Play.Slots());
    }

    [Fact]
    public void AfterTheLastStageTheEndingLoadsThenTheTitle()
    {
        Play.Stage(5);
        CollectDolls(5);
        Play.Do("wait 10");
        Assert.Equal("Ending", Play.Scene);
        Assert.NotEmpty(Play.Find("TextView").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Contains("fte:Ending", IgaworksUnityPluginAOS.Events);
        Assert.Equal(5, PlayerPrefs.GetInt("clearStage"));
        Play.Do("call OpenAndEndingMgr.OnTitle", "wait 0.1");
        Assert.Equal("Title", Play.Scene);
    }
}
