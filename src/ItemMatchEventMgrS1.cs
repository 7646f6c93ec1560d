/*
 * Handles using an item on an open popup: for a known item name it checks which item that popup
 * shows, removes the item, fires the matching scene event and returns true; every other case
 * returns false.
 */
using UnityEngine;

public class ItemMatchEventMgrS1 : ItemMatchEventMgr
{
    public Scene1Mgr SceneMgr;

    void Start()
    {
    }

    void Update()
    {

    }

	public override bool EventChkAndExcute (string imgName) {
		switch (imgName) {
		case "Walnut0":
			if ("NutcrackerS1" == SceneMgr.popupInItemMgr.ActiveObjPopupItemName(SceneMgr.gPopupChild[3], "Nutcracker")) {
				SceneMgr.itemPanelMgr.DestroyItemInFrame (imgName);
				SceneMgr.OnNutcracker (1);
				return true;
			}
			break;
		case "Iron":
			if ("Memo0_S1" == SceneMgr.popupInItemMgr.ActivePopupItemName ()) {
				SceneMgr.itemPanelMgr.DestroyItemInFrame ("Iron");
				// This combination removes both the used item and the note shown in the popup.
				SceneMgr.itemPanelMgr.DestroyItemInFrame ("Memo0_S1");
				SceneMgr.OnOneTapItemGet(3);
				return true;
			}
			break;
		case "Coin":
			if ("UFOS1RagDoll" == SceneMgr.popupInItemMgr.ActiveObjPopupItemName(SceneMgr.gPopupChild[1], "Des5_RagDoll")) {
				SceneMgr.itemPanelMgr.DestroyItemInFrame (imgName);
				SceneMgr.OnRagDoll (3);
				return true;
			}
			break;
		}

		return false;
    }
}
