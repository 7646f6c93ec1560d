/*
 * Runs one stage's scene. Start creates the shared canvas UI, finds the item and event popup
 * panels and wires their close buttons. The On* methods take a step number: most open a popup on 0
 * and change that object's state on higher values. Popups show objects from gPopupChild, and
 * OnEventPopupClose hands them back to gPopupObjRetnParent through popupInItemMgr. Collected items
 * go into itemPanelMgr, and the is* flags record which drop items are already taken so they are
 * not shown again. The stage clears through OnRagDoll.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Scene4Mgr : MonoBehaviour {

	public ItemPanelMgr itemPanelMgr;
	public PopupInItemMgr popupInItemMgr;
	/// <summary>
	/// These are the objects moved into the event popup body. Methods index them by fixed position,
	/// and some positions are used by more than one method.
	/// </summary>
	public GameObject[] gPopupChild;
	public GameObject[] gDestroy;
	/// <summary>
	/// gDropItem holds pickups that events reveal with SetActive and OnOneTapItemGet destroys when
	/// taken; gDestroy holds scene objects that OnRagDoll and OnTsubomaru destroy.
	/// </summary>
	public GameObject[] gDropItem;
	public GameObject[] gOtherItem;
	public GameObject gPopupObjRetnParent;
	public GameObject gGetItemImagePrefab;
	GameObject gGetItemImageClone;

	public PopupMgr popupMgrItem;
	public PopupMgr popupMgrEvent;
	public GameObject gPopupObjParent;
	public Image gPopupInImg;
	public StageClearMgr StageClearMgr;
	public PopupMgr popupMgrClear;

	bool isLight = false;
	bool isKey = false;
	bool bBoxOpen = false;
	bool bSetBtn = false;
	bool bFinish = false;
	bool bUFOChatch = false;
	bool isHat    = false;
	bool isScrewdriver = false;
	bool isTrimming = false;
	bool bCylinder = false;

	void Start () {
		// The canvas prefab is created before the lookups below. GameObject.Find only returns
		// active objects, so each named object must exist and be active by then, or the following
		// member access throws.
		Instantiate(Resources.Load("Prefabs/CanvasUI"),new Vector3(	-50.0f,0.0f,0.0f),Quaternion.identity);
		CanvasUIMgr.Instance.Initialize();
		CanvasUIMgr.Instance.wallNo = CanvasUIMgr.WallType.Niku;
		CanvasUIMgr.Instance.DisplayWall();

		popupMgrEvent = GameObject.Find("EventPopupPanel").GetComponent<PopupMgr>();
		popupMgrItem = GameObject.Find("ItemPopupPanel").GetComponent<PopupMgr>();

		gPopupInImg = GameObject.Find("ItemPopupPanel").transform.FindChild("Window/Body/PopupInImg").GetComponent<Image>();
		gPopupObjParent = GameObject.Find("EventPopupPanel").transform.FindChild("Window/Body").gameObject;
		StageClearMgr = GameObject.Find("StageClear").GetComponent<StageClearMgr>();
		popupMgrClear = GameObject.Find("StageClear").transform.FindChild("StageClearPopup").GetComponent<PopupMgr>();

		Button bt = GameObject.Find("ItemPopupPanel").transform.FindChild("Window/BtnClose").GetComponent<Button>();
		// Closing the item popup clears its image; closing the event popup returns the moved
		// object to its holder.
		bt.onClick.AddListener(() => OnItemPopupClose());

		Button bt1 = GameObject.Find("EventPopupPanel").transform.FindChild("Window/BtnClose").GetComponent<Button>();
		bt1.onClick.AddListener(() => OnEventPopupClose());
	}

	void Update () {

	}

	public void OnTitleScene(){
		SceneManager.LoadScene("Title");
	}

	public void StageClear(){ StageClearMgr.StageClear(); }

	public void OnItemPopupClose(){
		gPopupInImg.sprite = null;
	}

	public void OnEventPopupClose(){
		popupInItemMgr.ReturnPopupObject(gPopupObjRetnParent,gPopupObjParent);
	}

	public void OnRock(int i){
		if(i == 0){ 
			popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
			popupInItemMgr.SetPopupInObj(gPopupObjParent,gPopupChild[6]);
		}
		if(i == 1){ 
			popupInItemMgr.SetPopupChildImg(gPopupChild[6],"Rock","Rock1");
			gDropItem[3].SetActive(true);
			gDestroy[7].SetActive(true);
			gDestroy[8].SetActive(true);
			gOtherItem[5].SetActive(true);
		}
	}

	public void OnLamp(int i){
		// This runs before the step checks. Once isLight is set, every later call first switches
		// to Lamp2_S4, and only a step 1 call replaces it again with Lamp1_S4.
		if(isLight){ 
			popupInItemMgr.SetPopupChildImg(gPopupChild[7],"Lamp","Lamp2_S4"); 
		}

		if(i == 0){
			popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
			popupInItemMgr.SetPopupInObj(gPopupObjParent,gPopupChild[7]);
		}
		if(i == 1){
			popupInItemMgr.SetPopupChildImg(gPopupChild[7],"Lamp","Lamp1_S4");
			isLight = true;
			gOtherItem[0].SetActive(true);
			CanvasUIMgr.Instance.bHintArr[8] = true;
		}
	}

	public void OnBalance(int i){
		if(i == 0){
			popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
			popupInItemMgr.SetPopupInObj(gPopupObjParent,gPopupChild[5]);
		}
		if(i == 1){ 
			popupInItemMgr.SetPopupChildImg(gPopupChild[5],"Balance","Balance0_S4"); 
		}
		// Step 2 shows Balance1_S4 and reveals gDropItem[4]; steps 10 and 11 show the left and
		// right images and hide it. Each of these only happens until the key is taken (isKey).
		if(i == 2){ 
			popupInItemMgr.SetPopupChildImg(gPopupChild[5],"Balance","Balance1_S4"); 
			popupInItemMgr.SetPopupInObj(gPopupObjParent,gPopupChild[5]);
			if(!isKey)gDropItem[4].SetActive(true);
		}
		if(i == 10){ 
			popupInItemMgr.SetPopupChildImg(gPopupChild[5],"Balance","BalanceL_S4"); 
			if(!isKey)gDropItem[4].SetActive(false);
		}
		if(i == 11){ 
			popupInItemMgr.SetPopupChildImg(gPopupChild[5],"Balance","BalanceR_S4"); 
			if(!isKey)gDropItem[4].SetActive(false);
		}
	}

	public void OnRecordRack(int i){
		if(i == 0){
			popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
			popupInItemMgr.SetPopupInObj(gPopupObjParent,gPopupChild[8]);
		}
	}

	public void OnRecordPlayer(int i){
		if(i == 0){
			popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
			popupInItemMgr.SetPopupInObj(gPopupObjParent,gPopupChild[9]);
		}
		if(i == 1){
			popupInItemMgr.SetPopupChildImg(gPopupChild[9],"Player","RecordPlayer1");
			gOtherItem[3].SetActive(true);
			CanvasUIMgr.Instance.bHintArr[14] = true;
		}
		if(i == 2){
			// Step 2 blanks the player image and swaps gOtherItem[3] for gOtherItem[4].
			popupInItemMgr.SetPopupChildImg(gPopupChild[9],"Player","1px");
			gOtherItem[3].SetActive(false);
			gOtherItem[4].SetActive(true);
		}
	}

	public void OnWoodBox(int i){
		if(i == 0){
			// Any object already in the event popup is returned first, then the box is moved in.
			OnEventPopupClose();
			popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
			popupInItemMgr.SetPopupInObj(gPopupObjParent,gPopupChild[3]);
		}
		if(i == 1){
			popupInItemMgr.SetPopupChildImg(gPopupChild[3],"WoodBox","WoodBox/WoodBox1");
			popupInItemMgr.SetPopupInObj(gPopupObjParent,gPopupChild[3]);
			gDropItem[6].SetActive(true);
		}
	}

	public void OnRefrigerator(int i){
		if(i == 0){
			popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
			popupInItemMgr.SetPopupInObj(gPopupObjParent,gPopupChild[4]);
		}
		if(i == 1){
			popupInItemMgr.SetPopupChildImg(gPopupChild[4],"Refrigerator","Refrigerator/Refrigerator1");
			// Disabling the Button stops the opened refrigerator from being triggered again.
			gPopupChild[4].transform.FindChild("Refrigerator").GetComponent<Button>().enabled = false;
			gDropItem[1].SetActive(true);
		}
	}

	public void OnTsubomaru(int i){
		if(i == 0){
			popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
			popupInItemMgr.SetPopupInObj(gPopupObjParent,gPopupChild[2]);
		}
		if(i == 1){
			// bSetBtn lets step 1 run only once, so the jump and the two Destroy calls happen a
			// single time.
			if(bSetBtn == true) return;
			bSetBtn = true;
			CanvasUIMgr.Instance.TsubomaruJumpUp(gDestroy[6]);
			Destroy(gDestroy[4]);
			Destroy(gDestroy[5]);
		}
	}

	public void TsuboOnFinish(){
		if(bFinish == false){
			// Closes the event popup with its reverse animation, returns the popup object, then
			// grants OnRagDoll case 4.
			popupMgrEvent.PopupPlayReverse();
			OnEventPopupClose();
			bFinish = false;
			OnRagDoll(4);
		}
	}

	public void OnUFOCatcher(int i){
		if(i == 0){
			popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
			popupInItemMgr.SetPopupInObj(gPopupObjParent,gPopupChild[1]);
		}
		if(i == 1){
			OnRagDoll(3);
		}
	}

	public void OnRagDoll(int i){
		string sprite = null;
		// Each case destroys its scene objects, picks its sprite and sets its hint flag; case 4
		// sets no hint. An i outside 0 to 4 leaves sprite null.
		switch(i){
		case 0:
			Destroy(gDestroy[0]);
			sprite = "RagDoll/RagDoll_5_0";
			CanvasUIMgr.Instance.bHintArr[0] = true;
			break;
		case 1:
			Destroy(gDestroy[1]);
			sprite = "RagDoll/RagDoll_4_0";
			CanvasUIMgr.Instance.bHintArr[1] = true;
			break;
		case 2:
			Destroy(gDestroy[7]);
			Destroy(gDestroy[8]);
			sprite = "RagDoll/RagDoll_1_0";
			CanvasUIMgr.Instance.bHintArr[11] = true;
			break;
		case 3:
			Destroy(gDestroy[2]);
			Destroy(gDestroy[3]);
			sprite = "RagDoll/RagDoll_3_0";
			CanvasUIMgr.Instance.bHintArr[6] = true;
			break;
		case 4:
			Destroy(gDestroy[6]);
			sprite = "RagDoll/RagDoll_2_0";
			break;
		}
		popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
		popupInItemMgr.SetPopupInImage(gPopupInImg,sprite);
		itemPanelMgr.PutItemInTopFrame(sprite);
		// This is checked after each pickup, so the stage clears on the call where the item
		// panel's count equals 5. There are five cases above.
		if(itemPanelMgr.RagDollGetCount == 5) StageClear();
	}

	public void OnOneTapItemGet(int i){
		string sprite = null;
		// Only step 3 shows the item popup, and it destroys nothing; the other steps put the item
		// straight into the frame.
		bool bGetItem = false;
		switch(i){
		case 0:
			Destroy(gDropItem[0]);
			sprite = "LampLight";
			CanvasUIMgr.Instance.bHintArr[7] = true;
			break;
		case 1:
			Destroy(gDropItem[1]);
			sprite = "Cloth0";
			CanvasUIMgr.Instance.bHintArr[2] = true;
			break;
		case 2:
			Destroy(gDropItem[2]);
			sprite = "ThreadTrimming";
			// The is* flags set here stop OnShelf, OnDrawerBrown, OnShelfWhite, OnBalance and
			// OnHat from showing a drop item again after it has been taken.
			isTrimming = true;
			CanvasUIMgr.Instance.bHintArr[3] = true;
			break;
		case 3:
			sprite = "Cloth1";
			bGetItem = true;
			CanvasUIMgr.Instance.bHintArr[4] = true;
			break;
		case 4:
			Destroy(gDropItem[3]);
			isScrewdriver = true;
			sprite = "Screwdriver";
			CanvasUIMgr.Instance.bHintArr[12] = true;
			break;
		case 5:
			Destroy(gDropItem[4]);
			isKey = true;
			sprite = "Key";
			CanvasUIMgr.Instance.bHintArr[9] = true;
			break;
		case 6:
			Destroy(gDropItem[5]);
			isHat = true;
			sprite = "Coin";
			CanvasUIMgr.Instance.bHintArr[5] = true;
			break;
		case 7:
			Destroy(gDropItem[6]);
			sprite = "Hammer";
			CanvasUIMgr.Instance.bHintArr[10] = true;
			break;
		case 8:
			Destroy(gDropItem[7]);
			Destroy(gDropItem[8]);
			sprite = "Record";
			CanvasUIMgr.Instance.bHintArr[13] = true;
			break;
		}
		if(bGetItem == true){
			popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
			popupInItemMgr.SetPopupInImage(gPopupInImg,sprite);
		}
		itemPanelMgr.PutItemInFrame(sprite);
	}

	public void OnTapImageDisp(int i){
		string sprite = null;
		// Only 0 has a sprite; any other value opens the popup with sprite null.
		switch(i){
		case 0:
			sprite = "PictS4";
			break;
		}
		popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
		popupInItemMgr.SetPopupInImage(gPopupInImg,sprite);
	}

	public void OnCashRegister(int i){
		if(i == 0){
			popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
			popupInItemMgr.SetPopupInObj(gPopupObjParent,gPopupChild[0]);
		}
		if(i == 1){
			popupInItemMgr.SetPopupChildImg(gPopupChild[0],"CashRegister","CashRegister/CashRegister1");
			// OnHat reveals this same gDropItem[5], and step 6 of OnOneTapItemGet takes it.
			gDropItem[5].SetActive(true);
		}
	}

	public void OnHat(int i){
		if(i == 0){
			popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
			popupInItemMgr.SetPopupInObj(gPopupObjParent,gPopupChild[7]);
		}
		if(i == 1){
			popupInItemMgr.SetPopupChildImg(gPopupChild[7],"Hat","Hat1");
			// The drop item shows each time the hat is opened, until it is taken (isHat).
			if(!isHat) gDropItem[5].SetActive(true);
		}
	}

	public void OnDrawerBrown(int i){
		popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
		popupInItemMgr.SetPopupInObj(gPopupObjParent,gPopupChild[5]);
		// Works as a toggle. Tapping drawer i loads Drawer_B_i unless that sprite is already
		// showing, in which case the image goes back to Drawer_B_0. For example, with Drawer_B_0
		// showing and i=2 the loop picks Drawer_B_2, and a second tap on 2 finds the names equal
		// and keeps Drawer_B_0. An i above childCount also stays at Drawer_B_0.
		int childCount     = gPopupChild[5].transform.FindChild("Drawer").transform.childCount;
		Image childitemImage  = gPopupChild[5].transform.FindChild("Drawer").GetComponent<Image>();
		string itemPictName   = "Drawer_B_0";
		for(int  j = 0 ; childCount + 1 > j ; j++){
			// The image must already hold a sprite, or .name throws.
			if(i == j && childitemImage.sprite.name != "Drawer_B_" + i){
				itemPictName    = "Drawer_B_" + i;
			}
		}
		// Until the screwdriver is taken, its drop item is shown only while drawer 2 is open.
		if(!isScrewdriver){
			if(i == 2 && itemPictName != "Drawer_B_0")gDropItem[3].SetActive(true);
			else                                       gDropItem[3].SetActive(false);
		}
		childitemImage.sprite = Resources.Load<Sprite>("Textures/Game/DrawerB/" + itemPictName);
	}

	public void OnShelf(int i){
		popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
		popupInItemMgr.SetPopupInObj(gPopupObjParent,gPopupChild[4]);
		// Uses the same toggle as OnDrawerBrown, with Shelf0 as the closed image.
		int childCount     = gPopupChild[4].transform.FindChild("Shelf").transform.childCount;
		Image childitemImage = gPopupChild[4].transform.FindChild("Shelf").GetComponent<Image>();
		string itemPictName  = "Shelf0";
		for(int  j = 0 ; childCount + 1 > j ; j++){
			if(i == j && childitemImage.sprite.name != "Shelf" + i){
				itemPictName = "Shelf" + i;
			}
		}
		// gDropItem[2] is shown only while shelf 4 is open and isTrimming is false.
		if(!isTrimming){
			if(i == 4 && itemPictName != "Shelf0")gDropItem[2].SetActive(true);
			else                                     gDropItem[2].SetActive(false);
		}
		childitemImage.sprite = Resources.Load<Sprite>("Textures/Game/Shelf/" + itemPictName);
	}
	
	public void OnShelfWhite(int i){
		popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
		popupInItemMgr.SetPopupInObj(gPopupObjParent,gPopupChild[5]);
		// Uses the same toggle, loading from the ShelfW textures and sharing gPopupChild[5] with
		// OnBalance and OnDrawerBrown.
		int childCount     = gPopupChild[5].transform.FindChild("Shelf").transform.childCount;
		Image childitemImage  = gPopupChild[5].transform.FindChild("Shelf").GetComponent<Image>();
		string itemPictName   = "Shelf0";
		for(int  j = 0 ; childCount + 1 > j ; j++){
			if(i == j && childitemImage.sprite.name != "Shelf" + i){
				itemPictName    = "Shelf" + i;
			}
		}
		// gDropItem[4] is shown only while shelf 2 is open and the key is not yet taken; OnBalance
		// also switches this drop item.
		if(!isKey){
			if(i == 2 && itemPictName != "Shelf0")gDropItem[4].SetActive(true);
			else                                     gDropItem[4].SetActive(false);
		}
		childitemImage.sprite = Resources.Load<Sprite>("Textures/Game/ShelfW/" + itemPictName);
	}
}
