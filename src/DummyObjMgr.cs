/*
 * Handles clicks on furniture items by opening the item event popup, placing the matching gDummy
 * object in the popup body and swapping that object's sprite. Start looks up the popup managers
 * and the body parent by scene object name, so every handler depends on Start having run and on
 * those objects existing. The gDummy order is fixed by the handlers: 0 Drawer9, 1 brown drawer, 2
 * shelf, 3 hat, 4 white shelf, 5 refrigerator.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DummyObjMgr : MonoBehaviour
{
    public PopupInItemMgr popupInItemMgr;
    public PopupMgr popupMgrEvent;
    public GameObject gPopupObjParent;
    public GameObject[] gDummy;

	// Use this for initialization
	void Start () 
    {
        // These lookups overwrite any references assigned in the Inspector.
        popupInItemMgr = GameObject.Find("PopupInItemMgr").GetComponent<PopupInItemMgr>();
        popupMgrEvent = GameObject.Find("EventPopupPanel").GetComponent<PopupMgr>();
        gPopupObjParent = GameObject.Find("EventPopupPanel").transform.FindChild("Window/Body").gameObject;
    }
	
	// Update is called once per frame
	void Update () 
    {
	}

    public void OnDrawer9(int i)
    {
        popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
        popupInItemMgr.SetPopupInObj(gPopupObjParent, gDummy[0]);

        // The child count only limits which index may be selected; indices from 0 to childCount
        // inclusive are accepted.
        int childCount = gDummy[0].transform.FindChild("Drawer").transform.childCount;
        
        Image img = gDummy[0].transform.FindChild("Drawer").GetComponent<Image>();
        string str = "Drawer9_0";
        // The sprite toggles between variant i and variant 0. For example, with two children and i
        // = 1, a current sprite "Drawer9_0" becomes "Drawer9_1", and a second call with i = 1
        // finds the names equal and returns to "Drawer9_0". An out-of-range i also gives variant
        // 0.
        for ( int k = 0; childCount + 1 > k; k++ ) 
        {
            if (i == k && img.sprite.name != "Drawer9_" + i)
            {
                str = "Drawer9_" + i;
            }
            
        }
        img.sprite = Resources.Load<Sprite>("Textures/Game/Drawer9/" + str);
    }

    public void OnDrawerBrown(int i) 
    {
        popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
        popupInItemMgr.SetPopupInObj(gPopupObjParent, gDummy[1]);

        // Same toggle as OnDrawer9, using the "Drawer_B_" names under DrawerB.
        int childCount = gDummy[1].transform.FindChild("Drawer").transform.childCount;

        Image img = gDummy[1].transform.FindChild("Drawer").GetComponent<Image>();
        string str = "Drawer_B_0";
        for (int k = 0; childCount + 1 > k; k++)
        {
            if (i == k && img.sprite.name != "Drawer_B_" + i)
            {
                str = "Drawer_B_" + i;
            }
        }
        img.sprite = Resources.Load<Sprite>("Textures/Game/DrawerB/" + str);
    }

    public void OnShelf(int i) 
    {
        popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
        popupInItemMgr.SetPopupInObj(gPopupObjParent, gDummy[2]);

        // Same toggle pattern, using "Shelf" names under the Shelf folder.
        int childCount = gDummy[2].transform.FindChild("Shelf").transform.childCount;

        Image img = gDummy[2].transform.FindChild("Shelf").GetComponent<Image>();
        string str = "Shelf0";
        for (int k = 0; childCount + 1 > k; k++)
        {
            if (i==k && img.sprite.name != "Shelf" + i)
            {
                str = "Shelf" + i;
            }
        }
        img.sprite = Resources.Load<Sprite>("Textures/Game/Shelf/" + str);
    }

    public void OnHat(int i) 
    {
        // Index 0 opens the popup, and index 1 changes the image of the already placed hat without
        // replaying the popup.
        if (i == 0)
        {
            popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gDummy[3]);
        }

        if (i == 1)
        {
            popupInItemMgr.SetPopupChildImg(gDummy[3], "Hat", "Hat1");
        }
    }

    public void OnShelfWhite(int i)
    {
        popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
        popupInItemMgr.SetPopupInObj(gPopupObjParent, gDummy[4]);

        // Uses the same sprite names as OnShelf, but loads them from the ShelfW folder.
        int childCount = gDummy[4].transform.FindChild("Shelf").transform.childCount;

        Image img = gDummy[4].transform.FindChild("Shelf").GetComponent<Image>();
        string str = "Shelf0";
        for (int k = 0; childCount + 1 > k; k++)
        {
            if (i == k && img.sprite.name != "Shelf" + i)
            {
                str = "Shelf" + i;
            }
        }
        img.sprite = Resources.Load<Sprite>("Textures/Game/ShelfW/" + str);
    }

    public void OnRefrigerator(int i) 
    {
        if (i == 0)
        {
            popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gDummy[5]);
        }

        if (i == 1)
        {
            popupInItemMgr.SetPopupChildImg(gDummy[5], "Refrigerator", "Refrigerator/Refrigerator1");
            // Disabling the Button stops further clicks on the refrigerator once its image has
            // changed.
            gDummy[5].transform.FindChild("Refrigerator").GetComponent<Button>().enabled = false;
        }
    }
}
