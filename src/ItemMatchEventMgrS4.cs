/*
 * Handles using a held item on an object in scene 4. EventChkAndExcute receives the name of the
 * item being used and, for seven known names, checks whether the popup currently shown holds the
 * matching target. On a match it removes the item from the panel through SceneMgr.itemPanelMgr,
 * triggers the matching SceneMgr event and returns true. Unknown names or a wrong popup return
 * false with nothing changed.
 */
using UnityEngine;

public class ItemMatchEventMgrS4 : ItemMatchEventMgr
{
    public Scene4Mgr SceneMgr;
    // Use this for initialization
    void Start ()
    {
    }

    // Update is called once per frame
    void Update () {}

    /// <summary>
    /// イベント成立可能なら実行して true、不可能なら false を返す
    /// </summary>
    public override bool EventChkAndExcute(string imgName)
    {
        // imgName is the item's name. Each case compares against a literal target name, so
        // renaming a sprite or object makes that case stop matching without any error.
        switch (imgName)
        {
            case "ThreadTrimming":
                // Unlike the other cases, this reads the active popup item directly rather than a
                // named child of a popup object. It also consumes both the thread item and Cloth0.
                if ("Cloth0" == SceneMgr.popupInItemMgr.ActivePopupItemName())
                {
                    SceneMgr.itemPanelMgr.DestroyItemInFrame(imgName);
                    SceneMgr.itemPanelMgr.DestroyItemInFrame("Cloth0");
                    SceneMgr.OnOneTapItemGet(3);
                    return true;
                }
                break;
            case "Key":
                // The gPopupChild index and the child name passed here select which popup object
                // is inspected.
                if ("WoodBox0" == SceneMgr.popupInItemMgr
                    .ActiveObjPopupItemName(SceneMgr.gPopupChild[3], "WoodBox"))
                {
                    SceneMgr.itemPanelMgr.DestroyItemInFrame(imgName);
                    SceneMgr.OnWoodBox(1);
                    return true;
                }
                break;
            case "LampLight":
                if ("Lamp0_S4" == SceneMgr.popupInItemMgr.ActiveObjPopupItemName(SceneMgr.gPopupChild[7], "Lamp"))
                {
                    SceneMgr.itemPanelMgr.DestroyItemInFrame(imgName);
                    SceneMgr.OnLamp(1);
                    return true;
                }
                break;
            case "Hammer":
                if ("Rock0" == SceneMgr.popupInItemMgr.ActiveObjPopupItemName(SceneMgr.gPopupChild[6], "Rock"))
                {
                    SceneMgr.itemPanelMgr.DestroyItemInFrame(imgName);
                    SceneMgr.OnRock(1);
                    return true;
                }
                break;
            case "Screwdriver":
                if ("RecordRack" == SceneMgr.popupInItemMgr.ActiveObjPopupItemName(SceneMgr.gPopupChild[8],"Rack"))
                {
                    SceneMgr.itemPanelMgr.DestroyItemInFrame(imgName);
                    SceneMgr.OnOneTapItemGet(8);
                    return true;
                }
                break;
            case "Record":
                if ("RecordPlayer0" == SceneMgr.popupInItemMgr.ActiveObjPopupItemName(SceneMgr.gPopupChild[9], "Player"))
                {
                    SceneMgr.itemPanelMgr.DestroyItemInFrame(imgName);
                    SceneMgr.OnRecordPlayer(1);
                    return true;
                }
                break;
            case "Coin":
                if ("UFOS1RagDoll" == SceneMgr.popupInItemMgr.ActiveObjPopupItemName(SceneMgr.gPopupChild[1], "Des2_RagDoll"))
                {
                    SceneMgr.itemPanelMgr.DestroyItemInFrame(imgName);
                    SceneMgr.OnUFOCatcher(1);
                    return true;
                }
                break;
        }
        // Reached when imgName matches no case or when its popup condition failed.
        return false;
    }
}
