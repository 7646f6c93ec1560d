/*
 * Manages two sets of five item frames, ItemPanels and ItemPanelsTop, which Start finds by name;
 * Start also wires each ItemPanels button to OnButtonSetPopup. A click lets ItemMatchEventMgr
 * handle the item, or else opens the item popup showing that item's image. PutItemInFrame fills
 * the first empty slot, DestroyItemInFrame empties slots by sprite name, and PutItemInTopFrame
 * puts an item into the top frame whose number matches its own.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine.UI;

public class ItemPanelMgr : MonoBehaviour {

    private GameObject[] gTopItemFrames = new GameObject[5];

    private Image[] imgItem = new Image[5];
    public List<System.Action> EndAct = new List<System.Action>();

    private PopupMgr popupMgrItem;
    private Image PopupInImg;
    public ItemMatchEventMgr ItemMatchEventMgr;
    private int itmpBtnId = 6;

    /// <summary>
    /// PutItemInTopFrame increments this once for each item it places, even when the frame already
    /// held one.
    /// </summary>
    public int RagDollGetCount = 0;
    int iFlag;
    bool bPopup;

    // Use this for initialization
    void Start () {
        GameObject gItemFrameTop = GameObject.Find("ItemPanelsTop");
        for (int i = 0, length = gTopItemFrames.Length; i < length; i++ )
        {
            int iNum = i + 1;
            // The frames are named ImgFrame1 to ImgFrame5, so slot i maps to the child numbered i
            // + 1.
            gTopItemFrames[i] = gItemFrameTop.transform.FindChild("ImgFrame" + iNum).gameObject;
        }

        popupMgrItem = GameObject.Find("ItemPopupPanel").GetComponent<PopupMgr>();
        PopupInImg = GameObject.Find("ItemPopupPanel").transform.FindChild("Window/Body/PopupInImg").GetComponent<Image>();
        GameObject gItemFrame = GameObject.Find("ItemPanels");

        for ( int i = 0, length = imgItem.Count(); i < length; i ++)
        {
            int iNum = i + 1;
            GameObject itemFrame = gItemFrame.transform.FindChild("ImgFrame" + iNum).gameObject;

            imgItem[i] = itemFrame.transform.FindChild("imgItem").GetComponent<Image>();

            // This is copied on each iteration so every listener keeps its own slot index instead
            // of sharing the loop variable.
            int captureI = i;

            Button btn = itemFrame.transform.GetComponent<Button>();
            btn.onClick.AddListener(() => { OnButtonSetPopup(captureI); });
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnButtonSetPopup(int ibtnId)
    {
        string imgName = string.Empty;

        // A disabled image marks an empty slot, so clicking it does nothing.
        if (imgItem[ibtnId].enabled)
        {
            imgName = imgItem[ibtnId].sprite.name;

            if (ItemMatchEventMgr.EventChkAndExcute(imgName)) return;

            PopupInImg.sprite = Resources.Load<Sprite>("Textures/Game/" + imgName);
            popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
        }
    }

    public void PutItemInTopFrame(string imgName)
    {
        string[] name = imgName.Split('_');

        // Names are expected in the form prefix_number. For example, item_3 gives 3, which matches
        // a top frame whose bg sprite is named bg_3. A name with no underscore, or with no number
        // after it, throws.
        int iItemNum = int.Parse(name[1]);

        for ( int i = 0, length = gTopItemFrames.Length; i < length; i ++ )
        {
            string sImageName = gTopItemFrames[i].transform.FindChild("bg").GetComponent<Image>().sprite.name;
            string[] sName = sImageName.Split('_');
            int iName = int.Parse(sName[1]);

            Image imgTopSprite = gTopItemFrames[i].transform.FindChild("imgItem").GetComponent<Image>();

            if (iItemNum == iName)
            {
                imgTopSprite.sprite = Resources.Load<Sprite>("Textures/Game/" + imgName);
                imgTopSprite.enabled = true;
                imgTopSprite.preserveAspect = true;
                RagDollGetCount ++;
                break;
            }
        }
    }

    public void PutItemInFrame(string imgName)
    {
        for (int i = 0, length = imgItem.Count(); i < length; i++)
        {
            if (imgName == null) continue;

            if (!imgItem[i].enabled)
            {
                imgItem[i].enabled = true;
                imgItem[i].sprite = Resources.Load<Sprite>("Textures/Game/" + imgName);
                // The sprite is renamed to the requested name so that DestroyItemInFrame and
                // OnButtonSetPopup can find the item under it.
                imgItem[i].sprite.name = imgName;
                imgItem[i].preserveAspect = true;
                break;
            }
        }
    }

    public void DestroyItemInFrame(string sDeleteimgName)
    {
        for (int i = 0, length = imgItem.Count(); i < length; i++)
        {
            if (imgItem[i].enabled)
            {
                string scurImgName = imgItem[i].sprite.name;

                // Every enabled slot with this name is cleared, not only the first.
                if (sDeleteimgName == scurImgName)
                {
                    imgItem[i].enabled = false;
                    imgItem[i].sprite.name = null;
                }
            }
        }
    }
}
