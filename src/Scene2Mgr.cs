/*
 * Drives the scene's room puzzle through step-coded event methods, OnX(int i), each step opening
 * the event popup, swapping images, revealing pickups or granting items. Start instantiates the
 * CanvasUI prefab, sets the red wall, and finds the item, event and stage-clear popups by object
 * name, so those must exist before any event method runs. Found items go to itemPanelMgr through
 * OnOneTapItemGet or OnRagDoll, and the rag doll that brings the count to five calls StageClear.
 * Private flags record one-time steps and items already taken, so revealed pickups are not shown
 * again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene2Mgr MonoBehaviour クラス.
/// </summary>
public class Scene2Mgr : MonoBehaviour {
	public ItemPanelMgr itemPanelMgr;
	public PopupInItemMgr popupInItemMgr;
	public GameObject[] gPopupChild;
	public GameObject[] gDestroy;
	public GameObject[] gDropItem;
	public GameObject[] gOtherItem;
	public GameObject gPopupObjRetnParent;
	public GameObject gGetItemImagePrefab;
	private GameObject gGetItemImageClone;
	
	[HideInInspector]
	public PopupMgr popupMgrItem;
	[HideInInspector]
	public PopupMgr popupMgrEvent;
	[HideInInspector]
	public GameObject gPopupObjParent;
	[HideInInspector]
	public Image gPopupInImg;
	[HideInInspector]
	public StageClearMgr StageClearMgr;
	[HideInInspector]
	public PopupMgr popupMgrClear;

	/// <summary>
	/// bBoxOpen blocks WoodBox step 1 once the box is open, bSetBtn lets the Tsubomaru trigger run
	/// once, and isSpray, isCorkscrew and bCylinder stop the drawer and shelves from re-showing a
	/// pickup already taken.
	/// </summary>
	private bool bBoxOpen = false;
	private bool bSetBtn = false;
	private bool bFinish = false;
	private bool bUFOChatch = false;
	private bool isSpray = false;
	private bool isCorkscrew = false;
	private bool bCylinder = false;

	/// <summary>
	/// Starts this instance.
	/// </summary>
	private void Start () {
		// Must precede Initialize, which works on CanvasUIMgr.Instance; the prefab is placed at x
		// = -50.
		Instantiate(Resources.Load("Prefabs/CanvasUI"), new Vector3(-50f, 0f, 0f), Quaternion.identity);
		CanvasUIMgr.Instance.Initialize();

		CanvasUIMgr.Instance.wallNo = CanvasUIMgr.WallType.RED;
		CanvasUIMgr.Instance.DisplayWall();

		popupMgrEvent = GameObject.Find ("EventPopupPanel").GetComponent<PopupMgr>();
		popupMgrItem = GameObject.Find ("ItemPopupPanel").GetComponent<PopupMgr>();
		gPopupInImg = GameObject.Find("ItemPopupPanel").transform.FindChild("Window/Body/PopupInImg").GetComponent<Image>();
		gPopupObjParent = GameObject.Find ("EventPopupPanel").transform.FindChild("Window/Body").gameObject;

		/* stage clear */
		StageClearMgr = GameObject.Find ("StageClear").GetComponent<StageClearMgr> ();
		popupMgrClear = GameObject.Find ("StageClear").transform.FindChild("StageClearPopup").GetComponent<PopupMgr>();

		/* Button event */
		Button GetItemClose = GameObject.Find("ItemPopupPanel").transform.FindChild("Window/BtnClose").GetComponent<Button>();
		// Both close buttons also clear popup state: the item popup drops its sprite and the event
		// popup returns its mounted object.
		GetItemClose.onClick.AddListener (() => {
			OnItemPopupClose();
		});

		Button PopupClose = GameObject.Find("EventPopupPanel").transform.FindChild("Window/BtnClose").GetComponent<Button>();
		PopupClose.onClick.AddListener (() => {
			OnEventPopupClose();
		});
	}
		
	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update () {}

	/// <summary>
	/// タイトルシーンに移動するメソッド.
	/// </summary>
	public void OnTitleScene () {
		SceneManager.LoadScene ("Title");
	}

	public void StageClear() {
		StageClearMgr.StageClear ();
	}

	public void OnItemPopupClose() {
		gPopupInImg.sprite = null;
	}
	
	public void OnEventPopupClose() {
		popupInItemMgr.ReturnPopupObject(gPopupObjRetnParent, gPopupObjParent);
	}

	//--------------------------------------------
	// 【おもちゃ入れ(Bascket)】
	//--------------------------------------------
	/// <summary>
	/// おもちゃ入れイベント取得＆操作.
	/// </summary>
	public void OnBascket(int i) {
		if (i == 1) {
			popupMgrItem.popupClose();
			OnItemPopupClose ();

			// Step 1 shows the basket's next sprite, disables its button so it can't be tapped
			// again, and enables the tween so the basket starts moving.
			Image pictImg = gOtherItem[1].GetComponent<Image>();
			pictImg.sprite = Resources.Load<Sprite>("Textures/Game/Basket1_S2");
			pictImg.preserveAspect = true;
			gOtherItem[1].transform.FindChild("Basket_Btn").GetComponent<Button>().enabled = false;
			
			gOtherItem[1].GetComponent<uTools.TweenPosition>().enabled = true;
		}
		
		if (i == 2) {
			gDestroy[0].SetActive(true);
			Destroy(gOtherItem[2]);
			uTools.TweenPosition tween = gOtherItem[1].GetComponent<uTools.TweenPosition>();
			tween.PlayReverse();
			// Replacing onFinished with a new UnityEvent drops listeners left from an earlier
			// step, so only OnFinishTweenPosDown runs when this reverse play ends.
			tween.onFinished = new UnityEngine.Events.UnityEvent();
			tween.onFinished.AddListener(OnFinishTweenPosDown);
		}

		if (i == 3) {
			uTools.TweenPosition tween = gOtherItem[1].GetComponent<uTools.TweenPosition>();
			tween.onFinished = new UnityEngine.Events.UnityEvent();
			tween.onFinished.AddListener(OnFinishTweenPosUP);
			// Step 3 is reached from OnRagDoll(0); it retargets the tween to y = 800, and when
			// that play ends OnFinishTweenPosUP destroys the basket and grants item 11,
			// Basket3_S2.
			tween.to.y = 800f;
			tween.PlayForward();
		}
	}
	private void OnFinishTweenPosDown() {
		// gDestroy[0] becomes tappable only after the basket has come back down.
		gDestroy[0].GetComponent<Button>().enabled = true;
	}
	private void OnFinishTweenPosUP() {
		Destroy(gOtherItem[1]);
		OnOneTapItemGet(11);
	}


	//--------------------------------------------
	// 【紐(Cylinder)】
	//--------------------------------------------
	/// <summary>
	/// 紐取得＆操作.
	/// </summary>
	public void OnCylinder(int i) {
		//紐初期化.
		if (i == 0) {
			// Step 0 returns any object in the event popup, closes the item popup if it is open,
			// and opens the event popup only when it is not already showing, before mounting
			// gPopupChild[6].
			OnEventPopupClose ();
			if (popupMgrItem.popStatus() != PopupMgr.POPUP.NONE) {
				popupMgrItem.popupClose();
				OnItemPopupClose ();
			}
			if (popupMgrEvent.popStatus () == PopupMgr.POPUP.NONE) {
				popupMgrEvent.PopupPlay (PopupMgr.POPUP.ITEM_EVENT);
			}
			popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[6]);
		}

		//紐抜き取り.
		if (i == 10) {
			// OnOneTapItemGet(7) calls this step before OnCylinder(0), so the image is already
			// swapped when the popup opens.
			popupInItemMgr.SetPopupChildImg(gPopupChild [6], "Cylinder", "Cylinder1");
			gOtherItem [3].SetActive (true);
		}
	}

	/// <summary>
	/// 紐使用後の貝殻かざぐるま.
	/// </summary>
	public void OnShellDirection(int i) {
		if (i == 0) {
			if (popupMgrEvent.popStatus () != PopupMgr.POPUP.NONE) {
				OnEventPopupClose ();
			}
			popupMgrEvent.PopupPlay (PopupMgr.POPUP.ITEM_EVENT);
			popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[7]);
		}
		if (i == 1) {
			// Consumes ShellDirection0 from the panel and grants ShellDirection1 through
			// OnOneTapItemGet(9).
			itemPanelMgr.DestroyItemInFrame ("ShellDirection0");
			popupInItemMgr.SetPopupChildImg(gPopupChild [7], "ShellDirection", "ShellDirection1");
			gOtherItem [4].SetActive (false);
			OnOneTapItemGet(9);
		}
	}

	//--------------------------------------------
	// 【ボトル(Shell)】
	//--------------------------------------------
	/// <summary>
	/// ビン取得＆操作.
	/// </summary>
	public void OnShell(int i) {
		if (i == 0) {
			popupMgrEvent.PopupPlay (PopupMgr.POPUP.ITEM_EVENT);
			popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[8]);
		}
		if (i == 1) {
			popupInItemMgr.SetPopupChildImg(gPopupChild [8], "Shell", "Shell1");
			gDropItem [5].SetActive (true);
		}
	}

	//--------------------------------------------
	// 【箱(WoodBox)】
	//--------------------------------------------
	/// <summary>
	/// 箱イベント取得＆操作.
	/// </summary>
	public void OnWoodBox(int i) {
		if (i == 0) {
			OnEventPopupClose ();
			popupMgrEvent.PopupPlay (PopupMgr.POPUP.ITEM_EVENT);
			popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[3]);
		}
		
		// Once step 2 has set bBoxOpen, this step does nothing, so the box can't be shown closed
		// again.
		if (i == 1 && bBoxOpen == false) {
			gOtherItem [0].SetActive(true);
			popupInItemMgr.SetPopupChildImg (gPopupChild [3], "WoodBox", "1px");
		}
		
		if (i == 2) {
			// Reopens the popup with the open-box image and reveals the pickup gDropItem[0], which
			// OnOneTapItemGet(0) later destroys.
			bBoxOpen = true;
			popupInItemMgr.SetPopupChildImg (gPopupChild [3], "WoodBox", "WoodBox/WoodBox1_S2");
			popupMgrEvent.PopupPlay (PopupMgr.POPUP.ITEM_EVENT);
			popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[3]);
			gDropItem[0].SetActive(true);
			gOtherItem[0].SetActive(false);
		}
	}

	//--------------------------------------------
	// 【冷蔵庫(Refrigerator)】
	//--------------------------------------------
	/// <summary>
	/// 冷蔵庫イベント取得＆操作.
	/// </summary>
	public void OnRefrigerator(int i) {
		if (i == 0) {
			popupMgrEvent.PopupPlay (PopupMgr.POPUP.ITEM_EVENT);
			popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[4]);
		}

		if (i == 1) {
			popupInItemMgr.SetPopupChildImg(gPopupChild[4], "Refrigerator", "Refrigerator/Refrigerator1");
			gPopupChild[4].transform.FindChild("Refrigerator").GetComponent<Button>().enabled = false;
			gDropItem[2].SetActive (true);
		}
	}

	//--------------------------------------------
	// 【壺丸(Tsubomaru)】
	//--------------------------------------------
	/// <summary>
	/// 壺イベント取得＆操作.
	/// </summary>
	public void OnTsubomaru(int i) {
		if (i == 0) {
			popupMgrEvent.PopupPlay (PopupMgr.POPUP.ITEM_EVENT);
			popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[2]);
		}
		if (i == 1) {
			// The guard makes step 1 run once; a second call would reach gDestroy[5] and [6] after
			// they have been destroyed.
			if (bSetBtn == true) {
				return;
			}
			bSetBtn = true;
			CanvasUIMgr.Instance.TsubomaruJumpUp (gDestroy [7]);
			Destroy (gDestroy [5]);
			Destroy (gDestroy [6]);
		}
	}
	
	/// <summary>
	/// 壺丸（シーソー）.
	/// </summary>
	public void TsuboOnFinish() {
		if (bFinish == false) {
			// Closes the event popup by playing it in reverse, then grants rag doll 4, which
			// destroys gDestroy[7], the object given to TsubomaruJumpUp in OnTsubomaru(1).
			popupMgrEvent.PopupPlayReverse ();
			OnEventPopupClose ();
			bFinish = false;
			OnRagDoll (4);
		}
	}

	//--------------------------------------------
	// 【UFOキャッチャー(UFOCatcher)】
	//--------------------------------------------
	/// <summary>
	/// UFOキャッチャーイベント取得＆操作.
	/// </summary>
	public void OnUFOCatcher(int i) {
		if (i == 0) {
			popupMgrEvent.PopupPlay (PopupMgr.POPUP.ITEM_EVENT);
			popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[1]);
		}

		if (i == 1) {
			OnRagDoll (3);
		}
	}

	//--------------------------------------------
	// 【ラグドール(テレビ,かご,ストーブ,UFO？,シーソー)】
	//--------------------------------------------
	/// <summary>
	/// ラグドールイベント取得＆操作.
	/// </summary>
	public void OnRagDoll(int i) {
		string pictName = null;
	
		// Each case destroys the scene objects that hid the rag doll and picks its sprite; all but
		// case 4 also set a hint flag, and case 0 lifts the basket through OnBascket(3).
		switch (i) {
		case 0:
			Destroy (gDestroy [0]);
			pictName = "RagDoll/RagDoll_1_0";
			OnBascket(3);
			CanvasUIMgr.Instance.bHintArr[5] = true;
			break;

		case 1:
			Destroy (gDestroy [1]);
			pictName = "RagDoll/RagDoll_4_0";
			CanvasUIMgr.Instance.bHintArr[0] = true;
			break;

		case 2:
			Destroy (gDestroy [2]);
			pictName = "RagDoll/RagDoll_5_0";
			CanvasUIMgr.Instance.bHintArr[1] = true;
			break;

		case 3:
			Destroy (gDestroy [3]);
			Destroy (gDestroy [4]);
			pictName = "RagDoll/RagDoll_2_0";
			CanvasUIMgr.Instance.bHintArr[11] = true;
			break;

		case 4:
			Destroy(gDestroy[7]);
			pictName = "RagDoll/RagDoll_3_0";
			break;
		}

		popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
		popupInItemMgr.SetPopupInImage(gPopupInImg, pictName);
		itemPanelMgr.PutItemInTopFrame(pictName);

		// The check is ==, so StageClear fires only on the call where itemPanelMgr reports exactly
		// five rag dolls.
		if (itemPanelMgr.RagDollGetCount == 5) {
			StageClear ();
		}
	}

	//--------------------------------------------
	// 【ワンタップアイテム 取得(Spray,ギター,UFORagDoll)】
	//--------------------------------------------
	public void OnOneTapItemGet(int i) {
		string pictName = null;
		bool bImgDisp = false;

		// Cases 0, 4 and 6 set the flags that keep the drawer and shelves from re-showing the
		// taken pickup; case 8 removes Cylinder1 from the panel before opening the shell popup.
		switch (i) {
		case 0:
			Destroy(gDropItem[0]);
			isSpray = true;
			pictName = "Spray";
			CanvasUIMgr.Instance.bHintArr[2] = true;
			break;

		case 1:
			Destroy(gDropItem[1]);
			pictName = "Balloon0_S2";
			CanvasUIMgr.Instance.bHintArr[3] = true;
			break;

		case 2:
			pictName = "Balloon1_S2";
			bImgDisp = true;
			CanvasUIMgr.Instance.bHintArr[4] = true;
			break;

		case 3:
			Destroy(gDropItem[2]);
			pictName = "WaterBottle0";
			CanvasUIMgr.Instance.bHintArr[6] = true;
			break;

		case 4:
			Destroy(gDropItem[3]);
			isCorkscrew = true;
			pictName = "Corkscrew";
			CanvasUIMgr.Instance.bHintArr[7] = true;
			break;

		case 5:
			pictName = "WaterBottle1";
			bImgDisp = true;
			break;

		case 6:
			Destroy(gDropItem[4]);
			bCylinder = true;
			pictName = "Cylinder0";
			CanvasUIMgr.Instance.bHintArr[8] = true;
			break;

		case 7:
			pictName = "Cylinder1";
			OnCylinder(10);
			OnCylinder(0);
			CanvasUIMgr.Instance.bHintArr[9] = true;
			break;

		case 8:
			pictName = "ShellDirection0";
			itemPanelMgr.DestroyItemInFrame ("Cylinder1");
			OnShellDirection(0);
			break;

		case 9:
			pictName = "ShellDirection1";
			break;

		case 10:
			pictName = "Coin";
			Destroy(gDropItem[5]);
			CanvasUIMgr.Instance.bHintArr[10] = true;
			break;

		case 11:
			pictName = "Basket3_S2";
			break;
		}

		// Only cases 2 and 5 set bImgDisp, so only those items are also shown enlarged in the item
		// popup.
		if (bImgDisp) {
			popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
			popupInItemMgr.SetPopupInImage(gPopupInImg, pictName);
		}
		
		// Every case, with or without the popup, places its item in the panel.
		itemPanelMgr.PutItemInFrame(pictName);
	}

	//--------------------------------------------
	// 【背景配置 ペーパーバルーン，かご】
	//--------------------------------------------
	/// <summary>
	/// ペーパーバルーンの拡大画像表示.
	/// </summary>
	public void OnTapImageDisp(int i) {
		string pictName = null;

		switch(i) {
		case 0:
			pictName = "PaperBalloon";
			break;

		case 1:
			pictName = "Basket";
			break;
		}

		popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
		popupInItemMgr.SetPopupInImage(gPopupInImg, pictName);
	}

	//--------------------------------------------
	// 【レジスター(CashRegister)】
	//--------------------------------------------
	/// <summary>
	/// レジスターイベント取得＆操作.
	/// </summary>
	public void OnCashRegister(int i) {
		if (i == 0) {
			popupMgrEvent.PopupPlay (PopupMgr.POPUP.ITEM_EVENT);
			popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[0]);
		}

		if (i == 1) {
			// Step 1 opens the register image and reveals gDropItem[1], which OnOneTapItemGet(1)
			// later destroys.
			popupInItemMgr.SetPopupChildImg(gPopupChild[0], "CashRegister", "CashRegister/CashRegister1");
			gDropItem[1].SetActive (true);
		}
	}

	//--------------------------------------------
	// 【引き出し(DrawerBrown)】
	//--------------------------------------------
	/// <summary>
	/// 引き出しイベント取得＆操作.
	/// </summary>
	public void OnDrawerBrown(int i) {
		popupMgrEvent.PopupPlay (PopupMgr.POPUP.ITEM_EVENT);
		popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[6]);

		int childCount = gPopupChild [6].transform.FindChild ("Drawer").transform.childCount;
		Image img = gPopupChild [6].transform.FindChild ("Drawer").GetComponent<Image> ();
		string sImgName = "Drawer_B_0";

		// Works as a toggle. A tab index from 0 to childCount opens that drawer unless it is
		// already shown; otherwise the drawer stays closed as Drawer_B_0. For example, with
		// Drawer_B_2 shown, i=2 leaves sImgName as Drawer_B_0, closing it, and i=1 opens
		// Drawer_B_1.
		for (int j=0; j<childCount+1; j++) {
			if (i == j) {
				if (img.sprite.name != ("Drawer_B_" + i)) {
					sImgName = "Drawer_B_" + i;
				}
			}
		}
		
		// While isSpray is false, gDropItem[0] is visible only when drawer 2 is open and hidden
		// for every other state.
		if (isSpray == false) {
			if (i == 2 && sImgName != "Drawer_B_0") {
				gDropItem [0].SetActive (true);
			} else {
				gDropItem [0].SetActive (false);
			}
		}
		
		img.sprite = Resources.Load<Sprite> ("Textures/Game/DrawerB/" + sImgName);
	}

	//--------------------------------------------
	// 【棚(Shelf)】
	//--------------------------------------------
	/// <summary>
	/// 棚イベント取得＆操作.
	/// </summary>
	public void OnShelf(int i) {
		popupMgrEvent.PopupPlay (PopupMgr.POPUP.ITEM_EVENT);
		popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[1]);

		int childCount = gPopupChild [1].transform.FindChild ("Shelf").transform.childCount;
		Image img = gPopupChild [1].transform.FindChild ("Shelf").GetComponent<Image> ();
		string sImgName = "Shelf0";

		// Same toggle as the drawer: with Shelf4 shown, i=4 returns to Shelf0, while i=3 switches
		// to Shelf3.
		for (int j=0; j<childCount+1; j++) {
			if (i == j) {
				if (img.sprite.name != ("Shelf" + i)) {
					sImgName = "Shelf" + i;
				}
			}
		}

		// gDropItem[3] shows only while shelf 4 is open, as long as isCorkscrew is false.
		if (isCorkscrew == false) {
			if (i == 4 && sImgName != "Shelf0") {
				gDropItem [3].SetActive (true);
			} else {
				gDropItem [3].SetActive (false);
			}
		}

		img.sprite = Resources.Load<Sprite> ("Textures/Game/Shelf/" + sImgName);
	}

	//--------------------------------------------
	// 【棚2(Shelf2)】
	//--------------------------------------------
	/// <summary>
	/// 棚2イベント取得＆操作.
	/// </summary>
	public void OnShelfWhite(int i) {
		popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
		popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[5]);

		int childCount = gPopupChild [5].transform.FindChild ("Shelf").transform.childCount;
		Image img = gPopupChild [5].transform.FindChild ("Shelf").GetComponent<Image> ();
		string sImgName = "Shelf0";
		
		for (int j=0; j<childCount+1; j++) {
			if (i == j) {
				if (img.sprite.name != ("Shelf" + i)) {
					sImgName = "Shelf" + i;
				}
			}
		}
		
		// While bCylinder is false, gDropItem[4] is visible only while shelf 2 is open, and hidden
		// for every other state.
		if (bCylinder == false) {
			if (i == 2 && sImgName != "Shelf0") {
				gDropItem [4].SetActive (true);
			} else {
				gDropItem [4].SetActive (false);
			}
		}
		
		// The sprite is loaded from the ShelfW folder, so the white shelf's images stay separate
		// from the Shelf folder used by OnShelf.
		img.sprite = Resources.Load<Sprite> ("Textures/Game/ShelfW/" + sImgName);
	}
}
