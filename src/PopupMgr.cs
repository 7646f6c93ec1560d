/*
 * Drives one popup window. PopupPlay records the popup kind, plays a sound, shows the mask and
 * window, and plays the scale tween forward. PopupPlayReverse resets the kind to NONE and plays
 * the tween backwards. PopupTweenEnd runs and clears OpenAction while a kind is set; when the
 * state is NONE, it hides the window and mask and runs CloseAction. Each action list runs once and
 * is then emptied.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PopupMgr : MonoBehaviour
{
	public POPUP popupState;

	public GameObject gWindow;

	public GameObject gMask;

    public GameObject gParent;

	public List<Action> OpenAction = new List<Action>();
	public List<Action> CloseSeAction = new List<Action>();
	public List<Action> CloseAction = new List<Action>();

	public bool isClose = true;
	public void PopupPlay (POPUP state)
	{
		// Opening the popup that is already shown is ignored, so the sound and tween do not
		// replay.
		if (popupState == state) return; 

		SoundMgr.Instance.PlaySE(SoundID.SE_27);

		popupState = state;

		uTools.TweenScale myTween = gWindow.GetComponent<uTools.TweenScale>();

		gMask.SetActive(true);

        gWindow.SetActive(true);

		if (myTween != null)
		{
			myTween.PlayForward();
		}
	}

	public void OnCloseButton()
	{
		// When isClose is false, the close button does nothing at all.
		if (!isClose) return;

		if (CloseAction != null)
		{
			for (int i = 0; i < CloseAction.Count; ++i)
			{
				if (CloseAction[i] != null)
				{
					CloseAction[i]();
				}
			}
			// Clearing the list here stops these actions from running a second time when
			// PopupTweenEnd reaches its close branch.
			CloseAction.Clear();
		}

		if (CloseSeAction != null)
		{
			for (int i = 0; i < CloseSeAction.Count; ++i)
			{
				if (CloseSeAction[i] != null)
				{
					CloseSeAction[i]();
				}
			}
			CloseSeAction.Clear();

			
		}

		PopupPlayReverse();
	}

	public void PopupPlayReverse()
	{
		if (popupState == POPUP.NONE) return;

		popupState = POPUP.NONE;

		uTools.TweenScale myTween = gWindow.GetComponent<uTools.TweenScale>();

		if (myTween != null)
		{
			myTween.PlayReverse();
		}
	}

	public void PopupTweenEnd()
	{
		if (popupState != POPUP.NONE)
		{
			if (OpenAction != null)
			{
				for (int i = 0; i < OpenAction.Count; ++i)
				{
					if (OpenAction[i] != null)
					{
						OpenAction[i]();
					}
				}
				OpenAction.Clear();
			}
		}

		else
		{
            gWindow.SetActive(false);

			gMask.SetActive(false);

			if (CloseAction != null)
			{
				for (int i = 0; i < CloseAction.Count; ++i)
				{
					if (CloseAction[i] != null)
					{
						CloseAction[i]();
					}
				}
				CloseAction.Clear();
			}
		}
	}

	public void popupClose()
	{
		if (popupState == POPUP.NONE) return;

		popupState = POPUP.NONE;

        // Closes at once without the tween, and runs no action lists.
        gWindow.SetActive(false);

		gMask.SetActive(false);
	}

	public POPUP popStatus()
	{
		return popupState;
	}
	public enum POPUP
    {
        NONE = 0,
		ITEM,
        ITEM_EVENT,
        MENU,
        SETTING,
        INFO,
        HINT,
    }
}
