/*
 * Runs scene 3 of the game: it sets up the shared canvas UI and popup panels, then exposes
 * numbered handlers that the scene's buttons call. Most handlers follow one pattern: argument 0
 * opens the event popup with one of gPopupChild inside it, and 1 or higher changes that object's
 * image and activates an entry of gDropItem or gDestroy. Collecting a drop item goes through
 * OnOneTapItemGet, which destroys the item and puts it in the item panel. Collecting a rag doll
 * goes through OnRagDoll, which also shows it in the item popup and calls StageClear at a count of
 * five. Boolean fields record one-time events so that destroyed objects are not shown or touched
 * again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Scene3Mgr : MonoBehaviour
{
    public ItemPanelMgr itemPanelMgr;
    public PopupInItemMgr popupInItemMgr;
    //ポップアップの子
    public GameObject[] gPopupChild;

    public GameObject[] gDestroy;
    /// <summary>
    /// Indexed by OnOneTapItemGet: entries 0 to 6 belong to cases 0 to 6, entry 7 to case 8 and
    /// entry 8 to case 9. Handlers activate an entry to reveal it.
    /// </summary>
    public GameObject[] gDropItem;
    public GameObject[] gOtherItem;

    //ポップアップの親
    public GameObject gPopupObjRetnParent;
    //取得したアイテム用プレファブ
    public GameObject gGetItemImagePrefab;
    GameObject gGetItemImageClone;

    //アイテム名のイベント
    public PopupMgr popupMgrItem;
    //イベント名のイベント
    public PopupMgr popupMgrEvent;
    //ポップアップイベントの親
    public GameObject gPopupObjParent;
    //取得したアイテムのイメージ
    public Image gPopupInImg;

    //ステージクリア処理マネージャー
    public StageClearMgr StageClearMgr;
    //ステージクリアポップアップマネージャー
    public PopupMgr popupMgrClear;

    //アクティブフラグ
    private bool bBoxOpen = false;
    //フラグ
    private bool bSetBtn = false;
    //フラグ
    private bool bFinish = false;
    //UFOキャッチャー捕獲フラグ
    private bool bUFOChatch = false;

    //おまけフラグ
    private bool isMilk = false;
    /// <summary>
    /// Set when OnOneTapItemGet(5) collects the item; after that OnHat no longer activates the
    /// destroyed gDropItem[5].
    /// </summary>
    private bool isHat = false;
    /// <summary>
    /// Set by OnOneTapItemGet(3); OnDrawerBrown and OnShelf then leave the destroyed gDropItem[3]
    /// alone.
    /// </summary>
    private bool isScissors = false;
    private bool isCloth = false;
    /// <summary>
    /// Set by OnOneTapItemGet(4); OnShelfWhite then leaves the destroyed gDropItem[4] alone.
    /// </summary>
    private bool isStar = false;
    // Use this for initialization
    void Start ()
    {
        // The canvas prefab is created before the lookups below. GameObject.Find returns null for
        // a name it cannot find, and the chained calls would then throw.
        Instantiate(Resources.Load("Prefabs/CanvasUI"), new Vector3(-50f, 0, 0), Quaternion.identity);

        CanvasUIMgr.Instance.Initialize();
        // Selects the scene-3 wall before DisplayWall draws it.
        CanvasUIMgr.Instance.wallNo = CanvasUIMgr.WallType.SCENE_3;
        CanvasUIMgr.Instance.DisplayWall();

        // These lookups overwrite whatever was assigned to the public fields in the inspector.
        popupMgrEvent = GameObject.Find("EventPopupPanel").GetComponent<PopupMgr>();
        popupMgrItem = GameObject.Find("ItemPopupPanel").GetComponent<PopupMgr>();
        gPopupInImg = GameObject.Find("ItemPopupPanel").transform.FindChild("Window/Body/PopupInImg").GetComponent<Image>();
        gPopupObjParent = GameObject.Find("EventPopupPanel").transform.FindChild("Window/Body").gameObject;

        StageClearMgr = GameObject.Find("StageClear").GetComponent<StageClearMgr>();
        popupMgrClear = GameObject.Find("StageClear").transform.FindChild("StageClearPopup").GetComponent<PopupMgr>();

        Button btnClose = GameObject.Find("ItemPopupPanel").transform.FindChild("Window/BtnClose").GetComponent<Button>();
        // Closing the item popup only clears its image; closing the event popup also hands the
        // hosted object back through OnEventPopupClose.
        btnClose.onClick.AddListener(() =>
        {
            //ボタンクリック時の処理
            OnItemPopupClose();
        });

        Button btnEventClose = GameObject.Find("EventPopupPanel").transform.FindChild("Window/BtnClose").GetComponent<Button>();
        btnEventClose.onClick.AddListener(() =>
        {
            //ボタンクリック時の処理
            OnEventPopupClose();
        });
    }

    // Update is called once per frame
    void Update () {
    }

    public void OnTitleScene()
    {
        SceneManager.LoadScene("Title");
    }


    /// <summary>
    /// ステージクリアを検知する
    /// </summary>
    public void StageClear()
    {
        StageClearMgr.StageClear();
    }
    /// <summary>
    /// ポップアップを閉じる
    /// </summary>
    public void OnItemPopupClose()
    {
        //ポップアップ内の取得したアイテムの表示を消す
        gPopupInImg.sprite = null;
    }
    /// <summary>
    /// ポップアップイベントを閉じる
    /// </summary>
    public void OnEventPopupClose()
    {
        // The ladybug, nutcracker, clock, butterfly and wood box handlers call this first for
        // argument 0, so ReturnPopupObject runs on the popup body before another child is set into
        // it.
        popupInItemMgr.ReturnPopupObject(gPopupObjRetnParent, gPopupObjParent);
    }

    /// <summary>
    /// てんとうむしがクリックされた
    /// </summary>
    public void OnLadyBug(int i)
    {
        if (i == 0)
        {
            OnEventPopupClose();
            popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[6]);
        }
        if (i == 1)
        {
            popupInItemMgr.SetPopupChildImg(gPopupChild[6], "Ladybug", "Ladybug1");
            // Stage 1 opens the ladybug and reveals gDropItem[4]; stage 2 collects that same item
            // through OnOneTapItemGet(4).
            gDropItem[4].SetActive(true);
        }
        if (i == 2)
        {
            popupInItemMgr.SetPopupChildImg(gPopupChild[6], "Ladybug", "Ladybug2");
            OnOneTapItemGet(4);
        }
    }
    /// <summary>
    /// クルミ割り人形がクリックされた
    /// </summary>
    public void OnNutcracker(int i)
    {
        if (i == 0)
        {
            OnEventPopupClose();
            popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[8]);
        }
        if (i == 1)
        {
            popupInItemMgr.SetPopupChildImg(gPopupChild[8], "Nutcracker", "Nutcracker1_S3");
            // Alpha 0 hides the image while the object stays active.
            gOtherItem[1].GetComponent<Image>().color = new Color(1, 1, 1, 0);
            gDropItem[6].SetActive(true);
        }
    }

    /// <summary>
    /// 柱時計がクリックされた
    /// </summary>
    public void OnClock(int i)
    {
        if (i == 0)
        {
            OnEventPopupClose();
            popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[9]);

        }
        if (i == 1)
        {
            popupInItemMgr.SetPopupChildImg(gPopupChild[9], "Clock", "Clock1");
            gOtherItem[2].GetComponent<Image>().sprite = Resources.Load<Sprite>("Textures/Game/ClockBG");
            // gDestroy[7] becomes visible here and is destroyed later by OnRagDoll(2).
            gDestroy[7].SetActive(true);
        }
    }
    /// <summary>
    /// 蝶がクリックされた
    /// </summary>
    public void OnButterfly(int i)
    {
        if (i == 0)
        {
            OnEventPopupClose();
            popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[10]);
        }
    }
    /// <summary>
    /// 木箱がクリックされた
    /// </summary>
    public void OnWoodBox(int i)
    {
        if (i == 0)
        {
            OnEventPopupClose();
            popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[3]);
        }
        if (i == 1)
        {
            popupInItemMgr.SetPopupChildImg(gPopupChild[3], "WoodBox", "WoodBox/WoodBox1");
            // The child is set into the popup again after its image changes.
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[3]);
            gDropItem[2].SetActive(true);
        }
    }

    /// <summary>
    /// 冷蔵庫がクリックされた
    /// </summary>
    public void OnRefrigerator(int i)
    {
        if (i == 0)
        {
            popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[4]);
        }
        if (i == 1)
        {
            popupInItemMgr.SetPopupChildImg(gPopupChild[4], "Refrigerator", "Refrigerator/Refrigerator1");
            // Disables the refrigerator's button so the opening step cannot run a second time.
            gPopupChild[4].transform.FindChild("Refrigerator").GetComponent<Button>().enabled = false;
            gDropItem[1].SetActive(true);
        }
    }

    /// <summary>
    /// つぼまる君がクリックされた
    /// </summary>
    public void OnTsubomaru(int i)
    {
        if (i == 0)
        {
            popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[2]);
        }
        if (i == 1)
        {
            // bSetBtn lets the jump run once, so the two Destroy calls are not repeated on objects
            // that are already gone.
            if (bSetBtn) { return; }
            bSetBtn = true;
            CanvasUIMgr.Instance.TsubomaruJumpUp(gDestroy[6]);
            Destroy(gDestroy[4]);
            Destroy(gDestroy[5]);
        }
    }
    public void TsuboOnFinish()
    {
        // bFinish lets this run once. It reverses and closes the event popup, then calls
        // OnRagDoll(4), which destroys the gDestroy[6] object that TsubomaruJumpUp was given.
        if(!bFinish)
        {
            popupMgrEvent.PopupPlayReverse();
            OnEventPopupClose();
            bFinish = true;
            OnRagDoll(4);
        }
    }
    /// <summary>
    /// UFOキャッチャーがクリックされた
    /// </summary>
    public void OnUFOCatcher(int i)
    {
        if (i == 0)
        {
            popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[1]);
        }
        if (i == 1)
        {
            OnRagDoll(3);
        }
    }

    public void OnRagDoll(int i)
    {
        string eventImgName = null;
        // Each case destroys the scene object or objects for one rag doll, picks its sprite path
        // and sets its hint flag; case 4 sets no hint. An argument outside 0 to 4 leaves
        // eventImgName null.
        switch (i)
        {
            case 0:
                Destroy(gDestroy[0]);
                eventImgName = "RagDoll/RagDoll_5_0";
                CanvasUIMgr.Instance.bHintArr[0] = true;
                break;
            case 1:
                Destroy(gDestroy[1]);
                eventImgName = "RagDoll/RagDoll_4_0";
                CanvasUIMgr.Instance.bHintArr[1] = true;
                break;
            case 2:
                Destroy(gDestroy[7]);
                eventImgName = "RagDoll/RagDoll_2_0";
                CanvasUIMgr.Instance.bHintArr[10] = true;
                break;
            case 3:
                Destroy(gDestroy[2]);
                Destroy(gDestroy[3]);
                eventImgName = "RagDoll/RagDoll_1_0";
                CanvasUIMgr.Instance.bHintArr[5] = true;
                break;
            case 4:
                Destroy(gDestroy[6]);
                eventImgName = "RagDoll/RagDoll_3_0";
                break;
        }

        // The same path is both shown in the item popup and placed in the top frame of the item
        // panel.
        popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
        popupInItemMgr.SetPopupInImage(gPopupInImg, eventImgName);
        itemPanelMgr.PutItemInTopFrame(eventImgName);

        // Checked after PutItemInTopFrame, and only an exact count of 5 calls StageClear.
        if (itemPanelMgr.RagDollGetCount == 5)
        {
            StageClear();
        }
    }

    /// <summary>
    /// ワンタップでアイテムを取得できる場合はこのメソッドを実行してください
    /// </summary>
    public void OnOneTapItemGet(int i)
    {
        string getItem = null;
        bool bPopup = false;
        // Cases 0 to 6 destroy the gDropItem entry with the same index, and cases 8 and 9 destroy
        // entries 7 and 8. Case 7 destroys nothing and only sets the popup image.
        switch (i)
        {
            case 0:
                Destroy(gDropItem[0]);
                getItem = "Net1";
                CanvasUIMgr.Instance.bHintArr[12] = true;
                break;
            case 1:
                Destroy(gDropItem[1]);
                getItem = "MilkPitcher";
                CanvasUIMgr.Instance.bHintArr[2] = true;
                break;
            case 2:
                Destroy(gDropItem[2]);
                getItem = "Pendulum";
                CanvasUIMgr.Instance.bHintArr[9] = true;
                break;
            case 3:
                Destroy(gDropItem[3]);
                // Without this flag OnDrawerBrown and OnShelf would call SetActive on the
                // gDropItem[3] destroyed just above.
                isScissors = true;
                getItem = "Scissors";
                CanvasUIMgr.Instance.bHintArr[6] = true;
                break;
            case 4:
                Destroy(gDropItem[4]);
                // Guards OnShelfWhite from touching the destroyed gDropItem[4].
                isStar = true;
                getItem = "Star";
                CanvasUIMgr.Instance.bHintArr[7] = true;
                break;
            case 5:
                Destroy(gDropItem[5]);
                // Stops OnHat from re-activating the gDropItem[5] destroyed above.
                isHat = true;
                getItem = "Net0";
                CanvasUIMgr.Instance.bHintArr[11] = true;
                break;
            case 6:
                Destroy(gDropItem[6]);
                getItem = "Key";
                CanvasUIMgr.Instance.bHintArr[8] = true;
                break;
            case 7:
                getItem = "Net2";
                popupInItemMgr.SetPopupInImage(gPopupInImg, getItem);
                CanvasUIMgr.Instance.bHintArr[13] = true;
                break;
            case 8:
                Destroy(gDropItem[7]);
                // Collecting the butterfly also activates gOtherItem[0].
                gOtherItem[0].SetActive(true);
                getItem = "Butterfly";
                CanvasUIMgr.Instance.bHintArr[14] = true;
                break;
            case 9:
                Destroy(gDropItem[8]);
                getItem = "Coin";
                CanvasUIMgr.Instance.bHintArr[4] = true;
                break;
        }

        if (bPopup)
        {
            popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
            popupInItemMgr.SetPopupInImage(gPopupInImg, getItem);
        }
        // Every case ends here; an argument outside 0 to 9 passes a null name.
        itemPanelMgr.PutItemInFrame(getItem);
    }
    public void OnTapImageDisp(int i)
    {
        string getItem = null;
        switch (i)
        {
            case 0:
                // Once case 1 has set isMilk, case 0 shows Coffee1 as well.
                if (isMilk)
                {
                    getItem = "Coffee1";
                }
                else
                {
                    getItem = "Coffee0";
                }
                break;
            case 1:
                getItem = "Coffee1";
                CanvasUIMgr.Instance.bHintArr[3] = true;
                isMilk = true;
                break;
            case 2:
                getItem = "Pict0_S3";
                break;
        }

        // Only shows an image; nothing is added to the item panel.
        popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
        popupInItemMgr.SetPopupInImage(gPopupInImg, getItem);
    }

    /// <summary>
    /// レジスターがクリックされた
    /// </summary>
    public void OnCashRegister(int i)
    {
        if (i == 0)
        {
            popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[0]);
        }
        if (i == 1)
        {
            popupInItemMgr.SetPopupChildImg(gPopupChild[0], "CashRegister", "CashRegister/CashRegister1");
            // Reveals gDropItem[8], which OnOneTapItemGet(9) later collects as Coin.
            gDropItem[8].SetActive(true);
        }

    }
    /// <summary>
    /// おしゃれ帽子がクリックされた
    /// </summary>
    public void OnHat(int i)
    {
        if (i == 0)
        {
            popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[7]);
        }
        if (i == 1)
        {
            popupInItemMgr.SetPopupChildImg(gPopupChild[7], "Hat", "Hat1");
            if(!isHat)
            {
                gDropItem[5].SetActive(true);
            }
        }

    }
    /// <summary>
    /// 茶色い引き出しがクリックされた
    /// </summary>
    public void OnDrawerBrown(int i)
    {
        popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
        popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[5]);
        //中身の画像を変える（中身のGetComponentで引いてから、resourceで探索して差し替え）
        int drawerNum = gPopupChild[5].transform.FindChild("Drawer").transform.childCount;
        Image drawerImg = gPopupChild[5].transform.FindChild("Drawer").GetComponent<Image>();
        string drawerStr = "Drawer_B_0";
        //Drawer_B_数字　＋　Drawer_B_数字　itemが引数（i）
        for (int j = 0; drawerNum+1 > j; j++)
        {
            // Toggles the drawer. A new index opens Drawer_B_i, but clicking the index already
            // shown keeps Drawer_B_0. For example, while Drawer_B_0 is shown, i = 2 gives
            // Drawer_B_2, and i = 2 again gives Drawer_B_0. This relies on a loaded sprite's name
            // equaling its resource name.
            if (i == j && drawerImg.sprite.name != "Drawer_B_" + i)
            {
                drawerStr = "Drawer_B_" + i;
            }
        }
        if(!isScissors)
        {
            // The scissors show only while drawer state 2 is open and are hidden in every other
            // state.
            if(i == 2 && drawerStr != "Drawer_B_0")
            {
                gDropItem[3].SetActive(true);
            }
            else
            {
                gDropItem[3].SetActive(false);
            }
        }
        // Loads by name from Resources/Textures/Game/DrawerB; Resources.Load returns null for a
        // missing name.
        drawerImg.sprite = Resources.Load<Sprite>("Textures/Game/DrawerB/" + drawerStr);
    }

    /// <summary>
    /// 本棚がクリックされた
    /// </summary>
    public void OnShelf(int i)
    {
        popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
        popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[1]);

        //中身の画像を変える（中身のGetComponentで引いてから、resourceで探索して差し替え）
        int shelfNum = gPopupChild[1].transform.FindChild("Shelf").transform.childCount;
        Image shelfImg = gPopupChild[1].transform.FindChild("Shelf").GetComponent<Image>();
        string shelfStr = "Shelf0";
        for (int j = 0; shelfNum+1 > j; j++)
        {
            // Same toggle as the drawer: clicking the shelf index already shown returns to Shelf0.
            if (i == j && shelfImg.sprite.name != "Shelf" + i)
            {
                shelfStr = "Shelf" + i;
            }
        }
        // This shelf shares gDropItem[3], and its isScissors flag, with the brown drawer.
        if(!isScissors)
        {
            // The shared item shows only while Shelf4 is open.
            if(i == 4 && shelfStr != "Shelf0")
            {
                gDropItem[3].SetActive(true);
            }
            else
            {
                gDropItem[3].SetActive(false);
            }
        }
        // Loads from Resources/Textures/Game/Shelf.
        shelfImg.sprite = Resources.Load<Sprite>("Textures/Game/Shelf/" + shelfStr);
    }
    /// <summary>
    /// 白い本棚がクリックされた
    /// </summary>
    public void OnShelfWhite(int i)
    {
        popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
        popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[5]);

        //中身の画像を変える（中身のGetComponentで引いてから、resourceで探索して差し替え）
        int shelfNum = gPopupChild[5].transform.FindChild("Shelf").transform.childCount;
        Image shelfWImg = gPopupChild[5].transform.FindChild("Shelf").GetComponent<Image>();
        string shelfWStr = "Shelf0";
        for (int j = 0; shelfNum+1 > j; j++)
        {
            // Same toggle again, on the Shelf child of gPopupChild[5].
            if (i == j && shelfWImg.sprite.name != "Shelf" + i)
            {
                shelfWStr = "Shelf" + i;
            }
        }
        // The star shows only while Shelf2 is open and is hidden in every other state.
        if (!isStar)
        {
            if (i == 2 && shelfWStr != "Shelf0")
            {
                gDropItem[4].SetActive(true);
            }
            else
            {
                gDropItem[4].SetActive(false);
            }
        }
        // Loads from the ShelfW folder, a different set of sprites from OnShelf that uses the same
        // names.
        shelfWImg.sprite = Resources.Load<Sprite>("Textures/Game/ShelfW/" + shelfWStr);
    }


}
