/*
 * Resolves using an inventory item on whatever a popup is showing. EventChkAndExcute gets the
 * item's image name and asks SceneMgr.popupInItemMgr which image is active, either in the item
 * popup or in a named child of one gPopupChild entry. On a matching pair it removes the item from
 * the item panel and fires the matching Scene3Mgr event. It returns true when the item was used
 * and false otherwise, so the caller can tell a use from a miss.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemMatchEventMgrS3 : ItemMatchEventMgr {
	public Scene3Mgr SceneMgr;

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start () {}

	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update () {}

	/// <summary>
	/// Each case pairs one dropped item with one expected popup image name; a wrong target falls
	/// through to break and returns false with nothing changed.
	/// </summary>
	public override bool EventChkAndExcute(string imgName) {
		switch (imgName) {
		case "MilkPitcher":
			// ActivePopupItemName reads the item popup, while the later cases read a named child
			// inside a given gPopupChild entry.
			if ("Coffee0" == SceneMgr.popupInItemMgr.ActivePopupItemName()) {
				this.SceneMgr.itemPanelMgr.DestroyItemInFrame("MilkPitcher");
				this.SceneMgr.OnTapImageDisp(1);
				return true;
			}
			break;

		case "Scissors":
			if ("Ladybug0" == SceneMgr.popupInItemMgr.ActiveObjPopupItemName(SceneMgr.gPopupChild[6], "Ladybug")) {
				this.SceneMgr.itemPanelMgr.DestroyItemInFrame("Scissors");
				this.SceneMgr.OnLadyBug(1);
				return true;
			}
			break;

		case "Star":
			if ("Nutcracker0_S3" == SceneMgr.popupInItemMgr.ActiveObjPopupItemName(SceneMgr.gPopupChild[8], "Nutcracker")) {
				this.SceneMgr.itemPanelMgr.DestroyItemInFrame("Star");
				this.SceneMgr.OnNutcracker(1);
				return true;
			}
			break;

		case "Key":
			if ("WoodBox0" == SceneMgr.popupInItemMgr.ActiveObjPopupItemName(SceneMgr.gPopupChild[3], "WoodBox")) {
				this.SceneMgr.itemPanelMgr.DestroyItemInFrame("Key");
				this.SceneMgr.OnWoodBox(1);
				return true;
			}
			break;

		case "Pendulum":
			if ("Clock0" == SceneMgr.popupInItemMgr.ActiveObjPopupItemName(SceneMgr.gPopupChild[9], "Clock")) {
				this.SceneMgr.itemPanelMgr.DestroyItemInFrame("Pendulum");
				this.SceneMgr.OnClock(1);
				return true;
			}
			break;

		// The two net halves combine in either order: dropping one while the other is shown
		// removes both from the panel and grants item 7.
		case "Net0":
			if ("Net1" == SceneMgr.popupInItemMgr.ActivePopupItemName()) {
				this.SceneMgr.itemPanelMgr.DestroyItemInFrame("Net0");
				this.SceneMgr.itemPanelMgr.DestroyItemInFrame("Net1");
				this.SceneMgr.OnOneTapItemGet(7);
				return true;
			}
			break;

		case "Net1":
			if ("Net0" == SceneMgr.popupInItemMgr.ActivePopupItemName()) {
				this.SceneMgr.itemPanelMgr.DestroyItemInFrame("Net1");
				this.SceneMgr.itemPanelMgr.DestroyItemInFrame("Net0");
				this.SceneMgr.OnOneTapItemGet(7);
				return true;
			}
			break;

		case "Net2":
			// Checks the "Wall" child of gPopupChild[10]; the net is accepted only while that
			// child shows ButterflyBG.
			if ("ButterflyBG" == this.SceneMgr.popupInItemMgr.ActiveObjPopupItemName(SceneMgr.gPopupChild[10], "Wall")) {
				this.SceneMgr.itemPanelMgr.DestroyItemInFrame("Net2");
				this.SceneMgr.OnOneTapItemGet(8);
				return true;
			}
			break;

		case "Coin":
			// The coin is accepted only while the Des2_RagDoll child of gPopupChild[1] shows
			// UFOS3RagDoll.
			if ("UFOS3RagDoll" == this.SceneMgr.popupInItemMgr.ActiveObjPopupItemName(SceneMgr.gPopupChild[1], "Des2_RagDoll")) {
				this.SceneMgr.itemPanelMgr.DestroyItemInFrame("Coin");
				this.SceneMgr.OnUFOCatcher(1);
				return true;
			}
			break;
		}

		return false;
	}
}
