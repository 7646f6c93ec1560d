/*
 * Decides what happens when an inventory item is used on the open popup. Each item name fits one
 * popup item: on a match the item is removed from the frame, the matching scene event runs, and
 * true is returned. Some cases check the generally active popup item, while others check a named
 * child of a fixed gPopupChild entry. Any mismatch or unknown item returns false.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemMatchEventMgrS5 : ItemMatchEventMgr {
	public Scene5Mgr SceneMgr;

	void Start () {
	
	}

	void Update () {
	
	}

	/// <summary>
	/// Every case runs in the same order: test the target, remove the used item, then fire the
	/// event. A failed test therefore leaves the inventory unchanged.
	/// </summary>
	public override bool EventChkAndExcute(string imgName)
	{
		switch(imgName){
		case"Needle":
			if("Balloon0S5" == SceneMgr.popupInItemMgr.ActiveObjPopupItemName(SceneMgr.gPopupChild[5],"Balloon")){
				SceneMgr.itemPanelMgr.DestroyItemInFrame(imgName);
				SceneMgr.OnBalloon(1);
				return true;
			}
			break;
		case"Bag0":
			if("Sewingmachine" == SceneMgr.popupInItemMgr.ActivePopupItemName()){
				SceneMgr.itemPanelMgr.DestroyItemInFrame(imgName);
				SceneMgr.OnOneTapItemGet(3);
				return true;
			}
			break;
		// A match here also removes Bag1 from the frame, so both items are used up.
		case"SweetPotato":
			if("Bag1" == SceneMgr.popupInItemMgr.ActivePopupItemName()){
				SceneMgr.itemPanelMgr.DestroyItemInFrame(imgName);
				SceneMgr.itemPanelMgr.DestroyItemInFrame("Bag1");
				SceneMgr.OnOneTapItemGet(5);
				return true;
			}
			break;
		case"Bag2":
			if("BagHandle" == SceneMgr.popupInItemMgr.ActiveObjPopupItemName(SceneMgr.gPopupChild[7],"Handle")){
				SceneMgr.itemPanelMgr.DestroyItemInFrame(imgName);
				SceneMgr.OnBagHandle(1);
				return true;
			}
			break;
		case"Coin":
			if("UFOS2RagDoll" == SceneMgr.popupInItemMgr.ActiveObjPopupItemName(SceneMgr.gPopupChild[1],"Des4_RagDoll")){
				SceneMgr.itemPanelMgr.DestroyItemInFrame(imgName);
				SceneMgr.OnUFOCatcher(1);
				return true;
			}
			break;
		case"MagicHand":
			if("WallAndKey" == SceneMgr.popupInItemMgr.ActivePopupItemName()){
				SceneMgr.itemPanelMgr.DestroyItemInFrame(imgName);
				SceneMgr.OnOneTapItemGet(8);
				return true;
			}
			break;
		case"Key":
			if("WoodBox0" == SceneMgr.popupInItemMgr.ActiveObjPopupItemName(SceneMgr.gPopupChild[3],"WoodBox")){
				SceneMgr.itemPanelMgr.DestroyItemInFrame(imgName);
				SceneMgr.OnWoodBox(1);
				return true;
			}
			break;
		case"Screen0":
			if("Screen1" == SceneMgr.popupInItemMgr.ActivePopupItemName()){
				SceneMgr.itemPanelMgr.DestroyItemInFrame(imgName);
				SceneMgr.OnScreen(0);
				return true;
			}
			break;
		case"Projector":
			if("Table0S5" == SceneMgr.popupInItemMgr.ActivePopupItemName()){
				SceneMgr.itemPanelMgr.DestroyItemInFrame(imgName);
				SceneMgr.OnTapImageDisp(6);
				return true;
			}
			break;
		default:
			return false;
		}
		return false;
	}

}
