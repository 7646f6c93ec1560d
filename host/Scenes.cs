/*
 * Builds each scene's objects: Register maps every scene name, and the CanvasUI prefab path, to a
 * method that creates that content. Title holds three managers, Opening and Ending share one
 * builder that differs only in its text, and the stages come from Stages. CanvasUI builds the
 * stage canvas: wall, event and item popups, two rows of five item frames, the stage-clear
 * sequence, and the menu with its hint, help and other popups.
 */
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The scenes and the CanvasUI prefab, as the Unity project holds them: only the objects that the
/// scripts index or look up, created in the order Unity starts them.
/// </summary>
static class Scenes
{
    public static void Register()
    {
        Player.RegisterScene("Title", Title);
        Player.RegisterScene("Opening", () => OpenAndEnding(""));
        Player.RegisterScene("Ending", () => OpenAndEnding("五つの人形がそろい、最後の扉が開いた。\n外の光の中へ、ついに脱出した。"));
        // Its contents are scene data that no script names.
        Player.RegisterScene("SelectScene", () => { });
        Player.RegisterScene("Scene1", Stages.Scene1);
        Player.RegisterScene("Scene2", Stages.Scene2);
        Player.RegisterScene("Scene3", Stages.Scene3);
        Player.RegisterScene("Scene4", Stages.Scene4);
        Player.RegisterScene("Scene5", Stages.Scene5);
        // Stage managers instantiate this prefab, and CanvasUIMgr.Initialize then finds the copy
        // under the name CanvasUI(Clone).
        Player.RegisterPrefab("Prefabs/CanvasUI", CanvasUI);
    }

    static void Title()
    {
        Go("AdMobMgr").AddComponent<AdMobMgr>();
        Go("AdBrixManager").AddComponent<AdBrixManager>();
        Go("TitleMgr").AddComponent<TitleMgr>();
    }

    /// <summary>The Opening loads its text; the Ending shows the text its scene holds.</summary>
    static void OpenAndEnding(string text)
    {
        OpenAndEndingMgr mgr = Go("OpenAndEndingMgr").AddComponent<OpenAndEndingMgr>();
        mgr.gViewTextContent = Go("TextView").AddComponent<Text>();
        mgr.gViewTextContent.text = text;
        GameObject window;
        mgr.gReccomendPopup = Popup("RecommendPopup", Go("PopupCanvas"), out window);
        // The web view starts inactive inside the popup window, which itself stays hidden until
        // the popup opens.
        mgr.webviewM = Go("WebView", window, false).AddComponent<WebViewMgr>();
    }

    static GameObject CanvasUI()
    {
        GameObject root = Go("CanvasUI");
        // The wall starts with no sprite; CanvasUIMgr.DisplayWall fills it from Textures/Common by
        // wall type.
        Img(root, null, "Wall");

        GameObject window;
        GameObject popups = Go("PopupCanvas", root);
        Popup("EventPopupPanel", popups, out window);
        Go("Body", window);
        Popup("ItemPopupPanel", popups, out window);
        Img(Go("Body", window), null, "PopupInImg");

        // The top frames hold the dolls: each bg shows a sprite with that frame's doll number.
        GameObject top = Img(root, null, "ItemPanelsTop").gameObject;
        GameObject slots = Go("ItemPanels", root);
        // Both rows name their frames ImgFrame1 to ImgFrame5, each with a disabled imgItem, the
        // names CanvasUIMgr.DestroyDropItemImages looks up; for k = 3 the top bg shows
        // RagDoll/RagDoll_3_0.
        for (int k = 1; k <= 5; k++)
        {
            GameObject frame = Go("ImgFrame" + k, top);
            Img(frame, "RagDoll/RagDoll_" + k + "_0", "bg");
            Img(frame, null, "imgItem").enabled = false;
            GameObject slot = Go("ImgFrame" + k, slots);
            Btn(slot, null);
            Img(slot, null, "imgItem").enabled = false;
        }

        GameObject clear = Go("StageClear", root);
        StageClearMgr mgr = clear.AddComponent<StageClearMgr>();
        mgr.gClearMask = Img(clear, null, "ClearMask").gameObject;
        // Left enabled, the flash fades the mask from clear to opaque white over one second once
        // the mask is shown, then calls OnMaskFinish.
        uTools.TweenColor flash = Tween<uTools.TweenColor>(mgr.gClearMask, mgr.OnMaskFinish, 1f, true);
        flash.from = new Color(1f, 1f, 1f, 0f);
        flash.to = new Color(1f, 1f, 1f, 1f);
        mgr.gClearMask.SetActive(false);
        mgr.gRagDollParent = Go("RagDolls", clear);
        // Each clear step ends by calling the next: Key shows the door, Door opens it, and
        // DoorOpen brings up the clear popup.
        mgr.gKey = ClearStep(clear, "Key", mgr.OnKeyFinished_DispDoor);
        mgr.gDoor = ClearStep(clear, "Door", mgr.OnDoorFinished_OpenDoor);
        mgr.gDoorOpen = ClearStep(clear, "DoorOpen", mgr.ClearPopup);
        mgr.imgTitle = Img(clear, null, "Title");
        mgr.gStageClearWindow = Go("StageClearWindow", clear, false);
        mgr.gStageClearMask = Go("Mask", mgr.gStageClearWindow);
        Popup("StageClearPopup", clear, out window);

        GameObject menuObj = Go("Menu", root);
        MenuMgr menu = menuObj.AddComponent<MenuMgr>();
        HintMgr hint = menuObj.AddComponent<HintMgr>();
        menu.HintM = hint;
        menu.MenuPopupM = Popup("MenuPopup", menuObj, out window);
        menu.toggleSound = Go("SoundToggle", window).AddComponent<Toggle>();
        // The toggle's new value is dropped; OnSoundSet is called without it.
        menu.toggleSound.onValueChanged.AddListener(on => menu.OnSoundSet());
        menu.HintPopupM = Popup("HintPopup", menuObj, out window);
        // MenuMgr and HintMgr share one Text, so the hint HintMgr writes is the one MenuMgr holds.
        menu.HintText = hint.HintText = Go("HintText", window).AddComponent<Text>();
        Btn(Go("BtnWatch", window), hint.OnPlayMovie);
        // Popup already gave BtnClose the popup's own close handler; OnHintClose is added as a
        // second listener and runs after it.
        window.transform.FindChild("BtnClose").GetComponent<Button>().onClick.AddListener(menu.OnHintClose);
        menu.HelpPopupM = Popup("HelpPopup", menuObj, out window);
        menu.OtherPopupM = Popup("OtherPopup", menuObj, out window);
        menu.webviewM = Go("WebView", window, false).AddComponent<WebViewMgr>();
        return root;
    }

    /// <summary>A stage-clear picture that plays its scale tween once shown, then hands on.</summary>
    static GameObject ClearStep(GameObject parent, string name, UnityEngine.Events.UnityAction next)
    {
        GameObject g = Img(parent, null, name).gameObject;
        // The tween is enabled while its object is inactive, so it plays once the step is shown
        // and then calls next.
        Tween<uTools.TweenScale>(g, next, 1f, true);
        g.SetActive(false);
        return g;
    }
}
