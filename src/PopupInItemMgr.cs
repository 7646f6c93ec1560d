/*
 * Helpers that fill the item and event popups with images and objects, and read back what they
 * show. Start finds both popup panels, the item popup's image and the event popup's Window/Body
 * object, and later calls depend on these. SetPopupInObj moves an object into a popup and shows
 * it, while ReturnPopupObject hides a popup's children and moves them back. Each name getter
 * returns the displayed sprite name only while its popup is in the matching state, and null
 * otherwise.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine.UI;

public class PopupInItemMgr : MonoBehaviour {

    private PopupMgr popupMgrItem;
    private PopupMgr popupMgrEvent;
    private Image PopupInImage;

    public List<System.Action> EndAct = new List<System.Action>();
    GameObject gPopupObj;

	// Use this for initialization
	void Start () {
        popupMgrEvent = GameObject.Find("EventPopupPanel").GetComponent<PopupMgr>();
        popupMgrItem = GameObject.Find("ItemPopupPanel").GetComponent<PopupMgr>();

        PopupInImage = GameObject.Find("ItemPopupPanel").transform.FindChild("Window/Body/PopupInImg").GetComponent<Image>();
        gPopupObj = GameObject.Find("EventPopupPanel").transform.FindChild("Window/Body").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetPopupInImage(Image imgObj, string imagename)
    {
        imgObj.sprite = Resources.Load<Sprite>("Textures/Game/" + imagename);
        imgObj.preserveAspect = true;
    }

    public void DeletePopupInImage(Image imgObj)
    {
        imgObj.sprite = null;
    }

    public void SetPopupInObj(GameObject parent, GameObject child)
    {
        child.SetActive(true);
        // Passing false keeps the child's local position, rotation and scale, so it is placed
        // relative to the popup.
        child.transform.SetParent(parent.transform, false);
    }

    public void ReturnPopupObject(GameObject parent, GameObject nowparent)
    {
        // Over a copy of the children: moving one away shifts the ones after it.
        foreach (Transform tfChild in nowparent.transform.Cast<Transform>().ToArray())
        {
            tfChild.gameObject.SetActive(false);
            // This SetParent call keeps the world transform; the local position and scale are then
            // overwritten.
            tfChild.SetParent(parent.transform);
            tfChild.transform.localPosition = parent.transform.localPosition;
            tfChild.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    public void SetPopupChildImg(GameObject parent, string childName,string imagename)
    {
        Image imgObj = parent.transform.FindChild(childName).GetComponent<Image>();
        imgObj.sprite = Resources.Load<Sprite>("Textures/Game/" + imagename);
        imgObj.preserveAspect = true;
    }

    public string ActivePopupItemName()
    {
        if (popupMgrItem.popupState != PopupMgr.POPUP.ITEM) return null;

        return PopupInImage.sprite.name;
    }

    public string ActiveObjPopupItemName(GameObject eventObj, string objName)
    {
        if (popupMgrEvent.popupState != PopupMgr.POPUP.ITEM_EVENT) return null;

        // An object counts as clicked inside the popup only when its direct parent has the same
        // name as the event popup's body.
        if (eventObj.transform.parent.name != gPopupObj.name) return null;

        string clickObjName = eventObj.transform.FindChild(objName).transform.GetComponent<Image>().sprite.name;

        return clickObjName;
    }
}
