/*
 * An overridable item-click check; the default returns true, which makes ItemPanelMgr skip its
 * popup.
 */
using UnityEngine;

public class ItemMatchEventMgr : MonoBehaviour {

	public virtual bool EventChkAndExcute (string imgName) 
	{
		return true;
	}
}
