/*
 * Runs one puzzle scene of a Unity game. Start creates the shared CanvasUI prefab, finds the popup
 * panels and the stage-clear objects by name, and hooks up both popup close buttons. The public
 * handlers take a step or index number and then open the event or item popup, move popup children
 * in, swap sprites loaded from Resources, destroy or reveal scene objects, set hint flags in
 * CanvasUIMgr.Instance.bHintArr, and pass collected items to ItemPanelMgr. Private booleans record
 * progress, such as items taken, projector placed, screen set and light state, so results depend
 * on the order of the player's actions. OnRagDoll ends the stage once the item panel counts five
 * rag dolls.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Scene5Mgr : MonoBehaviour
{
    //источники данных
    [SerializeField]
    public ShakeManager ShakeMgr;
    [SerializeField]
    public ItemPanelMgr itemPanelMgr;
    [SerializeField]
    public PopupInItemMgr popupInItemMgr;
    /// <summary>
    /// Shown while the light is on and hidden while it is off; OnLighting keeps it in step with
    /// isOn.
    /// </summary>
    [SerializeField]
    public GameObject gDummy;           //пустышка

    //ポップアップ表示-----------

    [SerializeField]
    public GameObject[] gPopupChild;    //ポップアップ画面子Obj格納
    /// <summary>
    /// Scene objects that OnRagDoll destroys when their rag doll is taken. OnBalloon and
    /// OnTsubomaru also animate or destroy entries 1, 5, 6 and 7.
    /// </summary>
    [SerializeField]
    public GameObject[] gDestroy;   //取得時消滅オブジェクト
    /// <summary>
    /// Hidden pickups that event handlers activate and OnOneTapItemGet destroys when they are
    /// taken.
    /// </summary>
    [SerializeField]
    public GameObject[] gDropItem;  //見えないアイテム
    /// <summary>
    /// Other scene objects, used by index 0 to 12 across the handlers, for example 9 as the screen
    /// and 12 as the light switch.
    /// </summary>
    [SerializeField]
    public GameObject[] gOtherItem;
    /// <summary>
    /// Where OnEventPopupClose puts popup children back when the event popup closes.
    /// </summary>
    [SerializeField]
    public GameObject gPopupObjRetnParent;  //ポップアップ画面子Objの戻し先(親)

    [SerializeField]
    public GameObject gGetItemImagePrefab;
    private GameObject gGetItemImageClone;


    /// <summary>
    /// Start replaces this and the other popup references below with name lookups, so any Inspector
    /// values are overwritten.
    /// </summary>
    [SerializeField]
    public PopupMgr popupMgrItem;   //ポップアップ画面Item用
    [SerializeField]
    public PopupMgr popupMgrEvent;  //ポップアップ画面イベント用
    [SerializeField]
    public GameObject gPopupObjParent;  //ポップアップ画面子Objの親
    [SerializeField]
    public Image gPopupInImg;       //ポップアップ内表示画像

    //--------------------

    [SerializeField]
    public StageClearMgr StageClearMgr;   //ｽﾃｰｼﾞｸﾘｱ
    [SerializeField]
    public PopupMgr popupMgrClear;   //ﾎﾟｯﾌﾟｱｯﾌﾟｸﾘｱ

    // Use this for initialization
    void Start()
    {
        // The CanvasUI prefab is created first, and only then are CanvasUIMgr.Instance and the
        // named popup panels used.
        Instantiate(Resources.Load("Prefabs/CanvasUI"), new Vector3(-50f, 0f), Quaternion.identity);
        CanvasUIMgr.Instance.Initialize();
        // The wall type is set before DisplayWall so that the S5 wall is the one drawn.
        CanvasUIMgr.Instance.wallNo = CanvasUIMgr.WallType.S5;
        CanvasUIMgr.Instance.DisplayWall();

        // GameObject.Find only returns active objects and returns null when no match exists, so a
        // renamed or inactive panel makes these lines throw.
        popupMgrEvent = GameObject.Find("EventPopupPanel").GetComponent<PopupMgr>();
        popupMgrItem = GameObject.Find("ItemPopupPanel").GetComponent<PopupMgr>();
        gPopupInImg = GameObject.Find("ItemPopupPanel").transform.FindChild("Window/Body/PopupInImg").GetComponent<Image>();
        gPopupObjParent = GameObject.Find("EventPopupPanel").transform.FindChild("Window/Body").gameObject;

        StageClearMgr = GameObject.Find("StageClear").GetComponent<StageClearMgr>();
        popupMgrClear = GameObject.Find("StageClear").transform.FindChild("StageClearPopup").GetComponent<PopupMgr>();

        //ボタン取得
        var _closeBtn = GameObject.Find("ItemPopupPanel").transform.FindChild("Window/BtnClose").GetComponent<Button>();
        // Each close button gets a listener here, so closing either popup also runs this class's
        // cleanup for it.
        _closeBtn.onClick.AddListener(() =>
        {
            OnItemPopupClose();
        });
        var _closeBtn2 = GameObject.Find("EventPopupPanel").transform.FindChild("Window/BtnClose").GetComponent<Button>();
        _closeBtn2.onClick.AddListener(() =>
        {
            OnEventPopupClose();
        });
    }

    // Update is called once per frame
    void Update()
    {

    }

    //*************************
    //*Title遷移用Back
    //画面遷移
    public void OnTitleScene()
    {
        SceneManager.LoadScene("Title");
    }
    //*************************

    public void StageClear()
    {
        StageClearMgr.StageClear();
    }

    //****************************************************
    //  イベントによってポップアップの中呼び出し
    //****************************************************

    //item
    public void OnItemPopupClose()
    {
        //** ポップアップ内に表示している画像の削除 **
        gPopupInImg.sprite = null;
    }

    /// <summary>
    /// Moves the event popup's children from gPopupObjParent back to gPopupObjRetnParent. Several
    /// handlers call this before they show a different child.
    /// </summary>
    public void OnEventPopupClose()
    {
        popupInItemMgr.ReturnPopupObject(gPopupObjRetnParent, gPopupObjParent);
    }


    /// <summary>
    /// Step 0 opens the event popup with gPopupChild[4], the same child OnShelf uses. Other values
    /// do nothing.
    /// </summary>
    public void OnPincushion(int i)
    {
        if (i == 0)
        {
            popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[4]);
        }
    }

    public void OnBalloon(int i)
    {
        if (i == 0)
        {
            popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[5]);
        }
        // Step 1 closes the popup, swaps gOtherItem 0 for 1 and shakes gDestroy[1]. It then starts
        // the delayed sprite change.
        if (i == 1)
        {
            OnEventPopupClose();
            popupMgrEvent.popupClose();
            Destroy(gOtherItem[0]);
            gOtherItem[1].SetActive(true);
            //棚
            StartCoroutine(ShakeMgr.RunAnime(gDestroy[1].transform, 1, 0.01f, 0.01f, null));
            // The coroutine is started by its string name, so renaming SunadrisanOpen without
            // updating this string stops it from starting.
            StartCoroutine("SunadrisanOpen");
        }
    }
    /// <summary>
    /// After two seconds it swaps the sprite and enables the TweenPosition. The tween's end is then
    /// handled by OnSunadoriTweenEnd.
    /// </summary>
    IEnumerator SunadrisanOpen()
    {
        yield return new WaitForSeconds(2.0f);
        //アニメーションを行いながら画像差し替え
        gDestroy[1].GetComponent<Image>().sprite = Resources.Load<Sprite>("Textures/Game/RagDoll_4_0_S5_1");
        gDestroy[1].GetComponent<uTools.TweenPosition>().enabled = true;
    }

    /// <summary>
    /// Sets the final sprite, resizes it with SetNativeSize and keeps its aspect. Only after that
    /// is the Button enabled, so the object cannot be tapped before the tween ends.
    /// </summary>
    public void OnSunadoriTweenEnd(int i)
    {
        //画像差し替え
        Image img = gDestroy[1].GetComponent<Image>();
        img.sprite = Resources.Load<Sprite>("Textures/Game/RagDoll_4_0_S5_2");
        img.SetNativeSize();
        img.preserveAspect = true;
        gDestroy[1].GetComponent<Button>().enabled = true;
    }

    /// <summary>
    /// Step 1 changes the popup child and the background sprite, destroys gOtherItem[4], and grants
    /// case 4 ("SweetPotato"). Case 4 does not set byStage, so no item popup opens.
    /// </summary>
    public void OnBasket(int i)
    {
        if (i == 0)
        {
            popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[6]);
        }
        if (i == 1)
        {
            popupInItemMgr.SetPopupChildImg(gPopupChild[6], "Basket", "Basket1_S5");
            gOtherItem[3].GetComponent<Image>().sprite = Resources.Load<Sprite>("Textures/Game/Basket1_S5_BG");
            Destroy(gOtherItem[4]);
            OnOneTapItemGet(4);
        }
    }

    /// <summary>
    /// Step 1 swaps objects 5 and 7 for 6 and 8. It reveals gDestroy[2] and the gDropItem[2] pickup
    /// and sets hint 8.
    /// </summary>
    public void OnBagHandle(int i)
    {
        if (i == 0)
        {
            popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[7]);
        }
        if (i == 1)
        {
            popupInItemMgr.SetPopupChildImg(gPopupChild[7], "Handle", "Bag3");
            Destroy(gOtherItem[5]);
            gOtherItem[6].SetActive(true);
            Destroy(gOtherItem[7]);
            gOtherItem[8].SetActive(true);
            gDestroy[2].SetActive(true);
            gDropItem[2].SetActive(true);
            CanvasUIMgr.Instance.bHintArr[8] = true;
        }
    }

    bool isWhiteScreen;
    /// <summary>
    /// Step 0 shows the Screen2 image, which also disables gOtherItem[8]'s button, and activates
    /// the screen. It sets isWhiteScreen, which OnLighting checks.
    /// </summary>
    public void OnScreen(int i)
    {
        if (i == 0)
        {
            OnTapImageDisp(4);
            gOtherItem[9].SetActive(true);
            isWhiteScreen = true;
            CanvasUIMgr.Instance.bHintArr[13] = true;
        }
    }

    /// <summary>
    /// The light starts on. iSwitch is 0 when the light is on and 1 when it is off, and picks the
    /// Light_ sprite.
    /// </summary>
    bool isOn = true;
    int iSwitch;

    public void OnLighting()
    {
        // Uses the value before the toggle. On the first call isOn is true, so object 11 is shown,
        // isOn becomes false, iSwitch becomes 1, gDummy is hidden and Light_1 is loaded.
        gOtherItem[11].SetActive(isOn);
        //Textures/Game/Light_0←onの時
        isOn = (isOn) ? false : true;
        iSwitch = (isOn) ? 0 : 1;
        // The screen becomes tappable only when the projector is placed, the screen is set and the
        // light is now off. Every other case restores Screen2_BG and disables the screen's button.
        // This is checked only when the light is toggled.
        if (isProjector && isWhiteScreen && !isOn)
        {
            gOtherItem[9].GetComponent<Image>().sprite = Resources.Load<Sprite>("Textures/Game/ScreenBG");
            gOtherItem[9].GetComponent<Button>().enabled = true;
            CanvasUIMgr.Instance.bHintArr[15] = true;
        }
        else
        {
            gOtherItem[9].GetComponent<Image>().sprite = Resources.Load<Sprite>("Textures/Game/Screen2_BG");
            gOtherItem[9].GetComponent<Button>().enabled = false;
        }
        //Switchの画像
        gOtherItem[12].GetComponent<Image>().sprite = Resources.Load<Sprite>("Textures/Game/Light_" + iSwitch);
        gDummy.SetActive(isOn);
    }

    /*********************************
     * 
     * 木箱
     * 
     *********************************/
    public void OnWoodBox(int i)
    {
        // Step 0 returns any current popup children before showing gPopupChild[3]. Step 1 opens
        // the box image and reveals gDropItem[5].
        if (i == 0)
        {
            OnEventPopupClose();
            popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[3]);
        }
        if (i == 1)
        {
            popupInItemMgr.SetPopupChildImg(gPopupChild[3], "WoodBox", "WoodBox/WoodBox1");
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[3]);
            gDropItem[5].SetActive(true);
        }
    }

    bool bBoxOpen;

    /*********************************
     * 
     * タコ
     * 
     *********************************/
    public void OnTsubomaru(int i)
    {
        if (i == 0)
        {
            popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[2]);
        }
        // bSetBtn is set before the jump starts, so later step-1 taps return early and the jump
        // and the destroys run only once.
        if (i == 1)
        {
            //ボタンセット済みなら再起動させない
            if (bSetBtn)
                return;

            bSetBtn = true;
            CanvasUIMgr.Instance.TsubomaruJumpUp(gDestroy[7]);

            Destroy(gDestroy[5]);
            Destroy(gDestroy[6]);
        }
    }
    bool bSetBtn;
    bool bFinish;
    /// <summary>
    /// Reverses the event popup, returns its children, and then grants rag doll 4.
    /// </summary>
    public void TsuboOnFinish()
    {
        if (!bFinish)
        {
            popupMgrEvent.PopupPlayReverse();
            OnEventPopupClose();//中身全非表示
            bFinish = false;
            OnRagDoll(4);
        }
    }

    /*********************************
     * 
     * UFOキャッチャー
     * 
     *********************************/
    bool bUFOChatch = false;
    public void OnUFOCatcher(int i)
    {
        if (i == 0)
        {
            popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[1]);
        }
        // Step 1 grants rag doll 3 directly.
        if (i == 1)
        {
            OnRagDoll(3);
        }
    }

    /*********************************
     * 
     * ClearCaseの上にある布類
     * 
     *********************************/
    public void OnRagDoll(int i)
    {
        // Each case destroys the matching scene object or objects, picks the image name and sets a
        // hint flag. Case 2 instead enables gOtherItem[8]'s button. An index outside 0 to 4 still
        // opens the popup and passes a null name on.
        string imgNameOrNum = null;

        switch (i)
        {
            case 0:
                Destroy(gDestroy[0]);
                imgNameOrNum = "RagDoll/RagDoll_3_0";
                CanvasUIMgr.Instance.bHintArr[0] = true;
                break;
            case 1:
                Destroy(gDestroy[1]);
                imgNameOrNum = "RagDoll/RagDoll_4_0";
                CanvasUIMgr.Instance.bHintArr[2] = true;
                break;
            case 2:
                Destroy(gDestroy[2]);
                imgNameOrNum = "RagDoll/RagDoll_5_0";
                gOtherItem[8].GetComponent<Button>().enabled = true;
                break;
            case 3:
                Destroy(gDestroy[3]);
                Destroy(gDestroy[4]);
                imgNameOrNum = "RagDoll/RagDoll_2_0";
                CanvasUIMgr.Instance.bHintArr[6] = true;
                break;
            case 4:
                Destroy(gDestroy[7]);
                imgNameOrNum = "RagDoll/RagDoll_1_0";
                break;
        }
        popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
        popupInItemMgr.SetPopupInImage(gPopupInImg, imgNameOrNum);
        itemPanelMgr.PutItemInTopFrame(imgNameOrNum);

        // Checked only after PutItemInTopFrame, so the call that adds the fifth rag doll is the
        // one that triggers StageClear.
        if (itemPanelMgr.RagDollGetCount == 5)
        {
            StageClear();
        }
    }

    /*********************************
     * 
     * タップで取れるアイテムの取得
     * 
     *********************************/
    public void OnOneTapItemGet(int i)
    {
        string _name = null;
        // Only cases 2, 3 and 5 set byStage and show the item popup. The other cases only put the
        // item into the panel.
        bool byStage = false;
        switch (i)
        {
            case 0:
                Destroy(gDropItem[0]);
                _name = "Screen0";
                CanvasUIMgr.Instance.bHintArr[12] = true;
                break;
            case 1:
                Destroy(gDropItem[1]);
                _name = "Bag0";
                CanvasUIMgr.Instance.bHintArr[3] = true;
                break;
            case 2:
                //針
                gOtherItem[2].GetComponent<Button>().enabled = false;
                _name = "Needle";
                byStage = true;
                CanvasUIMgr.Instance.bHintArr[1] = true;
                break;
            case 3:
                _name = "Bag1";
                byStage = true;
                CanvasUIMgr.Instance.bHintArr[4] = true;
                break;
            case 4:
                _name = "SweetPotato";
                CanvasUIMgr.Instance.bHintArr[7] = true;
                break;
            case 5:
                _name = "Bag2";
                byStage = true;
                break;
            case 6:
                // Cases 6 to 9 destroy their pickup and set a flag. Each flag stops OnShelf,
                // OnDrawerBrown, OnShelfWhite or OnHat from reactivating that pickup.
                Destroy(gDropItem[2]);
                isMagicHand = true;
                _name = "MagicHand";
                CanvasUIMgr.Instance.bHintArr[9] = true;
                break;
            case 7://1回タップで出現
                Destroy(gDropItem[3]);
                isCoin = true;
                _name = "Coin";
                CanvasUIMgr.Instance.bHintArr[5] = true;
                break;
            case 8:
                //棚画像の表示
                Destroy(gDropItem[4]);
                isKey = true;
                // Changes the item popup image without playing the popup.
                popupInItemMgr.SetPopupInImage(gPopupInImg, "WallShelfS5");
                _name = "Key";
                CanvasUIMgr.Instance.bHintArr[10] = true;
                break;
            case 9:
                Destroy(gDropItem[5]);
                isHat = true;
                _name = "Projector";
                CanvasUIMgr.Instance.bHintArr[11] = true;
                break;
        }
        //取れるアイテムがステージ外の時はポップアップ表示を行わないので、else回避用
        if (byStage)
        {
            popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
            popupInItemMgr.SetPopupInImage(gPopupInImg, _name);
        }
        // An index outside 0 to 9 leaves _name null and still calls PutItemInFrame.
        itemPanelMgr.PutItemInFrame(_name);
    }

    /// <summary>
    /// isProjector is set only by OnTapImageDisp(6). isHat, isCoin, isMagicHand and isKey are set
    /// by OnOneTapItemGet cases 9, 7, 6 and 8.
    /// </summary>
    bool isProjector = false;
    bool isHat = false;
    bool isCoin = false;
    bool isMagicHand = false;
    bool isKey = false;
    /*********************************
     * 
     * 画像をポップアップで表示
     * 
     *********************************/
    public void OnTapImageDisp(int i)
    {
        string _name = null;

        switch (i)
        {
            case 0:
                _name = "Balloon0S5";
                break;
            case 1:
                _name = "Sewingmachine";
                break;
            case 2:
                _name = "WallAndKey";
                break;
            case 3:
                _name = "Screen1";
                break;
            case 4:
                gOtherItem[8].GetComponent<Button>().enabled = false;
                _name = "Screen2";
                break;
            case 5:
                // The table image shows the projector once case 6 has run.
                if (isProjector)
                {
                    _name = "Table1S5";
                }
                else
                {
                    _name = "Table0S5";
                }
                break;
            case 6:
                // Places the projector by activating gOtherItem[10]. This is one of the conditions
                // OnLighting needs to make the screen tappable.
                isProjector = true;
                gOtherItem[10].SetActive(true);
                _name = "Table1S5";
                CanvasUIMgr.Instance.bHintArr[14] = true;
                break;
            case 7:
                _name = "Screen";
                break;
        }
        popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
        popupInItemMgr.SetPopupInImage(gPopupInImg, _name);
    }

    /*******************************
     * 
     * レジスター
     * 
     *******************************/
    public void OnCashRegister(int i)
    {
        if (i == 0)
        {
            popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[0]);
        }
        // Step 1 opens the register and reveals gDropItem[3], the same pickup that OnDrawerBrown
        // shows or hides.
        if (i == 1)
        {
            popupInItemMgr.SetPopupChildImg(gPopupChild[0], "CashRegister", "CashRegister/CashRegister1");
            gDropItem[3].SetActive(true);
        }
    }

    /*********************************
     * 
     * 不思議な帽子
     * 
     *********************************/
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
            // The pickup is revealed again only until case 9 of OnOneTapItemGet sets isHat.
            if (!isHat)
            {
                gDropItem[5].SetActive(true);
            }
        }
    }

    /*********************************
     * 
     * ドロワー引き出し
     * 
     *********************************/
    public void OnDrawerBrown(int i)
    {
        popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
        popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[5]);

        // Tapping drawer i opens it, and tapping the drawer that is already shown closes it again
        // to Drawer_B_0. Example: with 3 children and Drawer_B_0 shown, i = 2 gives Drawer_B_2,
        // and a second tap on 2 gives Drawer_B_0. An i outside 0 to childCount also gives
        // Drawer_B_0.
        int _childCount = gPopupChild[5].transform.FindChild("Drawer").transform.childCount;
        Image _drawer = gPopupChild[5].transform.FindChild("Drawer").GetComponent<Image>();
        string _name = "Drawer_B_0";
        for (int j = 0; _childCount + 1 > j; j++)
        {
            // Compares against the name of the loaded sprite asset, so this works only while the
            // asset file names keep the Drawer_B_<n> pattern.
            if (i == j && _drawer.sprite.name != "Drawer_B_" + i)
            {
                _name = "Drawer_B_" + i;
            }
        }
        // While isCoin is false, drop item 3 is visible only while drawer 2 is open. Any other
        // tap hides it again.
        if (!isCoin)
        {
            if (i == 2 && _name != "Drawer_B_0")
            {
                gDropItem[3].SetActive(true);
            }
            else
            {
                gDropItem[3].SetActive(false);
            }
        }
        // The sprite is loaded after the pickup visibility is decided, because that decision
        // compares the chosen name with Drawer_B_0.
        _drawer.sprite = Resources.Load<Sprite>("Textures/Game/DrawerB/" + _name);
    }

    /*********************************
     * 
     * 棚
     * 
     *********************************/
    public void OnShelf(int i)
    {
        popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
        popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[4]);

        // Same open-or-close logic as OnDrawerBrown, applied to the "Shelf" child of
        // gPopupChild[4] with the Shelf<n> sprites in Textures/Game/Shelf.
        int _childCount = gPopupChild[4].transform.FindChild("Shelf").transform.childCount;
        Image _shelf = gPopupChild[4].transform.FindChild("Shelf").GetComponent<Image>();
        string _name = "Shelf0";
        for (int j = 0; _childCount + 1 > j; j++)
        {
            if (i == j && _shelf.sprite.name != "Shelf" + i)
            {
                _name = "Shelf" + i;
            }
        }
        // While isMagicHand is false, drop item 2 is visible only while shelf 4 is open.
        if (!isMagicHand)
        {
            if (i == 4 && _name != "Shelf0")
            {
                gDropItem[2].SetActive(true);
            }
            else
            {
                gDropItem[2].SetActive(false);
            }
        }
        _shelf.sprite = Resources.Load<Sprite>("Textures/Game/Shelf/" + _name);
    }

    public void OnShelfWhite(int i)
    {
        popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
        popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[5]);

        // Same logic again, applied to the "Shelf" child of gPopupChild[5] with sprites from
        // Textures/Game/ShelfW. gPopupChild[5] is also the child used by OnBalloon and
        // OnDrawerBrown.
        int _childCount = gPopupChild[5].transform.FindChild("Shelf").transform.childCount;
        Image _shelf = gPopupChild[5].transform.FindChild("Shelf").GetComponent<Image>();
        string _name = "Shelf0";
        for (int j = 0; _childCount + 1 > j; j++)
        {
            if (i == j && _shelf.sprite.name != "Shelf" + i)
            {
                _name = "Shelf" + i;
            }
        }
        // While isKey is false, drop item 4 is visible only while shelf 2 is open.
        if (!isKey)
        {
            if (i == 2 && _name != "Shelf0")
            {
                gDropItem[4].SetActive(true);
            }
            else
            {
                gDropItem[4].SetActive(false);
            }
        }
        _shelf.sprite = Resources.Load<Sprite>("Textures/Game/ShelfW/" + _name);
    }
}
