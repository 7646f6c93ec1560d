/*
 * Drives scene 1. Start builds the shared UI canvas and looks up the popup panels and stage-clear
 * objects by name. The public On... methods are stage-numbered event handlers. They open the event
 * popup with one of the gPopupChild objects, reveal or destroy scene objects, set hint flags on
 * CanvasUIMgr, and hand items to itemPanelMgr. Collected ragdolls go to the top frame, and the
 * stage clears when itemPanelMgr counts five. bSetBtn and bFinish make the pot event and its
 * finish run only once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Scene1Mgr : MonoBehaviour
{
    public ItemPanelMgr itemPanelMgr;
    public PopupInItemMgr popupInItemMgr;
    public GameObject[] gPopupChild;
    public GameObject[] gDestroy;
    public GameObject[] gDropItem;      
    public GameObject[] gOtherItem;     
    public GameObject gPopupObjRetnParent;
    public GameObject gGetItemImagePrefab;  
    private GameObject gGetItemImageClone;  
    public PopupMgr popupMgrItem;       
    public PopupMgr popupMgrEvent;      
    public GameObject gPopupObjParent;      /* ポップアップ：オブジェクト配置用親 */
    public Image gPopupInImg;       
    public StageClearMgr StageClearMgr;
    public PopupMgr popupMgrClear;      

    private bool bSetBtn = false;          /* ツボのボタンについた（一画面1回のみ表示のため） */
    private bool bFinish = false;
    private bool bUFOChatch = false;

    // Use this for initialization
    void Start()
    {
        // キャンバス作成
        Instantiate(Resources.Load("Prefabs/CanvasUI"), new Vector3(-50f, 0f, 0f), Quaternion.identity);
        // The CanvasUIMgr singleton is used right after the canvas prefab is created, and wallNo
        // is set to S1 before DisplayWall runs.
        CanvasUIMgr.Instance.Initialize();
        CanvasUIMgr.Instance.wallNo = CanvasUIMgr.WallType.S1;
        CanvasUIMgr.Instance.DisplayWall();

        // GameObject.Find returns only active objects, so these panels must be active when Start
        // runs. These inspector fields are overwritten here.
        popupMgrEvent = GameObject.Find("EventPopupPanel").GetComponent<PopupMgr>();
        popupMgrItem = GameObject.Find("ItemPopupPanel").GetComponent<PopupMgr>();
        gPopupInImg = GameObject.Find("ItemPopupPanel").transform.FindChild("Window/Body/PopupInImg").GetComponent<Image>();
        gPopupObjParent = GameObject.Find("EventPopupPanel").transform.FindChild("Window/Body").gameObject;
        StageClearMgr = GameObject.Find("StageClear").GetComponent<StageClearMgr>();
        popupMgrClear = GameObject.Find("StageClear").transform.FindChild("StageClearPopup").GetComponent<PopupMgr>();

        Button btn = GameObject.Find("ItemPopupPanel").transform.FindChild("Window/BtnClose").GetComponent<Button>();
        // Closing the item popup clears its image; closing the event popup sends the placed object
        // back to gPopupObjRetnParent.
        btn.onClick.AddListener(() => OnItemPopupClose());
        Button btn2 = GameObject.Find("EventPopupPanel").transform.FindChild("Window/BtnClose").GetComponent<Button>();

        btn2.onClick.AddListener(() => OnEventPopupClose());
    }

    // Update is called once per frame
    void Update()
    {

    }

    /* --- シーンチェンジ(画面遷移) --- */
    public void OnTitleScene()
    {
        // シーンを読み込む
        SceneManager.LoadScene("Title");
    }

    public void StageClear()
    {
        StageClearMgr.StageClear();
    }

    /* ポップアップ：アイテムの閉じるボタン */
    public void OnItemPopupClose()
    {
        gPopupInImg.sprite = null;
    }

    /* ポップアップ：イベントポップアップの閉じるボタン */
    public void OnEventPopupClose()
    {
        // Moves the object in gPopupObjParent back to its return parent. It is also called between
        // stages when one popup object replaces another.
        popupInItemMgr.ReturnPopupObject(gPopupObjRetnParent, gPopupObjParent);
    }

    /// <summary>
    /// Stages: 0 opens the event popup with child 3, and 1 reveals drop item 1. Stage 2 swaps the
    /// popup content to child 4 without replaying the popup. Stage 3 removes the walnut object,
    /// changes the popup image and grants item 1.
    /// </summary>
    public void OnNutcracker(int i)
    {
        if (i == 0)
        {
            popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[3]);
        }
        if (i == 1)
        {
            gDropItem[1].SetActive(true);
        }
        if (i == 2)
        {
            OnEventPopupClose();
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[4]);
        }
        if (i == 3)
        {
            Destroy(gOtherItem[0]);
            popupInItemMgr.SetPopupChildImg(gPopupChild[4], "Walnut", "Walnut2");
            OnOneTapItemGet(1);
        }
    }

    public void OnTsubomaru(int i)
    {
        if (i == 0)
        {
            popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[2]);
        }
        if (i == 1)
        {
            // Later calls return at once, so the jump and the two Destroy calls happen only on the
            // first stage-1 call.
            if (bSetBtn)
            {
                return;
            }
            bSetBtn = true;
            CanvasUIMgr.Instance.TsubomaruJumpUp(gDestroy[7]);
            Destroy(gDestroy[6]);
            Destroy(gDestroy[8]);
        }
    }

    /* ツボ:つまようじを刺す演出終了 */
    public void TsuboOnFinish()
    {
        // Runs once: it reverses the event popup, returns its object, then grants ragdoll 4, which
        // destroys gDestroy[7], the object made to jump in OnTsubomaru(1).
        if (bFinish == false)
        {
            popupMgrEvent.PopupPlayReverse();
            OnEventPopupClose();
            bFinish = true;
            OnRagDoll(4);
        }
    }

    public void OnUFOCatcher(int i)
    {
        if (i == 0)
        {
            popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[1]);
        }

    }

    /// <summary>
    /// Each case removes the ragdoll's scene objects, picks its sprite path and, except in case 4,
    /// sets a hint flag. The shared code after the switch shows the ragdoll in the item popup and
    /// puts it in the top frame.
    /// </summary>
    public void OnRagDoll(int i)
    {
        string s = null;

        switch (i)
        {
            case 0:
                Destroy(gDestroy[0]);
                s = "RagDoll/RagDoll_1_0";
                CanvasUIMgr.Instance.bHintArr[(int)CanvasUIMgr.HintOrder.HAND_BALANCE_3] = true;
                break;
            case 1:
                Destroy(gDestroy[1]);
                s = "RagDoll/RagDoll_4_0";
                CanvasUIMgr.Instance.bHintArr[(int)CanvasUIMgr.HintOrder.SNORKEL_2] = true;
                break;
            case 2:
                Destroy(gDestroy[2]);
                s = "RagDoll/RagDoll_5_0";
                CanvasUIMgr.Instance.bHintArr[(int)CanvasUIMgr.HintOrder.AIR_PUMP_3] = true;
                break;
            case 3:
                Destroy(gDestroy[4]);
                Destroy(gDestroy[5]);
                s = "RagDoll/RagDoll_3_0";
                CanvasUIMgr.Instance.bHintArr[(int)CanvasUIMgr.HintOrder.GRAVE_FINGER_4] = true;
                break;
            case 4:
                Destroy(gDestroy[7]);
                s = "RagDoll/RagDoll_2_0";
                break;
        }

        this.popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
        this.popupInItemMgr.SetPopupInImage(gPopupInImg, s);
        this.itemPanelMgr.PutItemInTopFrame(s);

        // The stage clears only when the count is exactly 5, checked after each ragdoll is added.
        if (itemPanelMgr.RagDollGetCount == 5)
        {
            StageClear();
        }

    }

    public void OnOneTapItemGet(int i)
    {
        //ポップアップに表示するアイテム名
        string s = null;
        //ポップアップに表示するか
        bool pop = false;

        // Only cases 2 and 3 show the item popup, but every case adds its item to the regular
        // frame. Cases 1 and 3 both destroy gDropItem[1].
        switch (i)
        {
            case 0:
                Destroy(gDropItem[0]);
                s = "Walnut0";
                CanvasUIMgr.Instance.bHintArr[(int)CanvasUIMgr.HintOrder.WALNUT_3] = true;
                break;
            case 1:
                Destroy(gDropItem[1]);
                s = "Memo0_S1";
                CanvasUIMgr.Instance.bHintArr[(int)CanvasUIMgr.HintOrder.MEMO_1] = true;
                break;
            case 2:
                Destroy(gDropItem[2]);
                s = "Iron";
                pop = true;
                break;
            case 3:
                Destroy(gDropItem[1]);
                s = "Memo1_S1";
                pop = true;
                CanvasUIMgr.Instance.bHintArr[(int)CanvasUIMgr.HintOrder.MEMO_2] = true;
                break;
            case 4:
                Destroy(gDropItem[3]);              
                s = "Coin";
                CanvasUIMgr.Instance.bHintArr[(int)CanvasUIMgr.HintOrder.RABIT_JUMP_5] = true;
                break;

        }

        if (pop)
        {
            this.popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
            this.popupInItemMgr.SetPopupInImage(gPopupInImg, s);
        }
        this.itemPanelMgr.PutItemInFrame(s);
    }

    public void OnTapImageDisp(int i)
    {

        string s = null;

        // Only 0 is handled, setting the Balance image; the popup plays for any value.
        switch (i)
        {
            case 0:
                s = "Balance";
                break;

        }

        {
            this.popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
            this.popupInItemMgr.SetPopupInImage(gPopupInImg, s);
        }
        
    }

    /// <summary>
    /// Stage 1 changes the register image and reveals gDropItem[3], which OnOneTapItemGet(4) later
    /// collects as the coin.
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
            gDropItem[3].SetActive(true);
        }
    }
}
