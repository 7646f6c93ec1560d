/*
 * Decides what happens when an inventory item named imgName is used in scene 2. Most cases succeed
 * only if a specific item or object is shown in the open popup. On a match, the used item, and
 * often its partner, are removed from the item frame, and a Scene2Mgr event is called with a stage
 * number. It returns true when a case acts and false otherwise, including for any unlisted name.
 */
using UnityEngine;

public class ItemMatchEventMgrS2 : ItemMatchEventMgr
{
    public Scene2Mgr SceneMgr;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    // アイテムの使用結果
    public override bool EventChkAndExcute(string imgName)
    {

        switch (imgName)
        {
            case "Spray":
                // The spray works only on the balloon shown in the item popup; both items are
                // consumed and one-tap item 2 is granted.
                if ("Balloon0_S2" == this.SceneMgr.popupInItemMgr.ActivePopupItemName())
                {
                    this.SceneMgr.itemPanelMgr.DestroyItemInFrame(imgName);
                    this.SceneMgr.itemPanelMgr.DestroyItemInFrame("Balloon0_S2");
                    this.SceneMgr.OnOneTapItemGet(2);
                    return true;
                }
                break;
            case "Balloon1_S2":
                if ("Basket" == this.SceneMgr.popupInItemMgr.ActivePopupItemName())
                {
                    this.SceneMgr.itemPanelMgr.DestroyItemInFrame(imgName);
                    this.SceneMgr.OnBascket(1);
                    return true;
                }
                break;
            case "Corkscrew":
                if ("WaterBottle0" == this.SceneMgr.popupInItemMgr.ActivePopupItemName())
                {
                    this.SceneMgr.itemPanelMgr.DestroyItemInFrame(imgName);
                    this.SceneMgr.itemPanelMgr.DestroyItemInFrame("WaterBottle0");
                    this.SceneMgr.OnOneTapItemGet(5);
                    return true;
                }
                break;
            case "WaterBottle1":
                // Here the target is looked up inside a specific event-popup child,
                // gPopupChild[6], by the object name "Cylinder", not in the item popup.
                if ("Cylinder0" == this.SceneMgr.popupInItemMgr.ActiveObjPopupItemName(this.SceneMgr.gPopupChild[6],"Cylinder"))
                {                           
                    this.SceneMgr.itemPanelMgr.DestroyItemInFrame(imgName);
                    this.SceneMgr.itemPanelMgr.DestroyItemInFrame("Cylinder0");
                    this.SceneMgr.OnOneTapItemGet(7);
                    return true;
                }
                break;

            // Either cylinder item always succeeds with stage 0, keeps the item and needs no popup
            // match. ShellDirection0 below behaves the same way.
            case "Cylinder0":
            case "Cylinder1":
                this.SceneMgr.OnCylinder(0);
                return true;

            case "ShellDirection0":
                this.SceneMgr.OnShellDirection(0);
                return true;
            case "ShellDirection1":
                if ("Shell0" == this.SceneMgr.popupInItemMgr.ActiveObjPopupItemName(this.SceneMgr.gPopupChild[8], "Shell"))
                {
                    this.SceneMgr.itemPanelMgr.DestroyItemInFrame(imgName);
                    this.SceneMgr.itemPanelMgr.DestroyItemInFrame("ShellDirection1");
                    this.SceneMgr.OnShell(1);
                    return true;
                }
                break;
            case "Coin":
                /*コイン→ラダドル*/
                if ("UFOS2RagDoll" == this.SceneMgr.popupInItemMgr.ActiveObjPopupItemName(this.SceneMgr.gPopupChild[1], "Des3_RagDoll"))
                {
                    this.SceneMgr.itemPanelMgr.DestroyItemInFrame(imgName);
                    this.SceneMgr.OnUFOCatcher(1);
                    return true;
                }
                break;
        }

        // Also reached when a case's popup check fails and it breaks out of the switch.
        return false;

    }
}
