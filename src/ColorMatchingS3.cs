/*
 * Runs two code puzzles for Scene3Mgr. The first is an eight-slot digit pad whose digits are
 * compared with a fixed code on enter. The second is four buttons that each cycle through four
 * sprites and are checked as a combination. Digit presses append to aPushNum and redraw every
 * slot; PushEnterButton joins the digits, calls sceneMgr.OnCashRegister(1) on a match and then
 * clears. Tsubo presses go through PushTsuboButton to ChangeTsuBtnColor, and PushTsuboEnterButton
 * calls sceneMgr.OnTsubomaru(1) when all four counters hold the target values. Start must run
 * before any press, because it finds the display slots and loads the sprite sheets.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorMatchingS3 : MonoBehaviour {
	public Scene3Mgr sceneMgr;

	/// <summary>
	/// Images recoloured by ChangeTsuBtnColor, indexed by the TSUB_ constants.
	/// </summary>
	public GameObject[] gTsuBtn = new GameObject[4];
	public const int TSUB_0 = 0;
	public const int TSUB_1 = 1;
	public const int TSUB_2 = 2;
	public const int TSUB_3 = 3;
	/// <summary>
	/// Each btnIntN array is read and written only at index N, the button's own TSUB_ value, where
	/// it holds that button's current sprite index 0–3.
	/// </summary>
	private int[]    btnInt0  = new int[4];
	private Sprite[] btnPict0 = new Sprite[4];
	private int[]    btnInt1  = new int[4];
	private Sprite[] btnPict1 = new Sprite[4];
	private int[]    btnInt2  = new int[4];
	private Sprite[] btnPict2 = new Sprite[4];
	private int[]    btnInt3  = new int[4];
	private Sprite[] btnPict3 = new Sprite[4];
	
	public GameObject gImputResPanel;
	/// <summary>
	/// Digit display slots, found by child name in Start; slot 0 shows the newest digit.
	/// </summary>
	private GameObject[] gDispInt = new GameObject[8];
	int iPushCnt = 0;
	string sPushNum;
	private Button[] strBtns = new Button[10];
	public GameObject[] gPictBtn = new GameObject[6];
	private Button[] ftBtns = new Button[6];
	private int[]    b_Color  = new int[8];
	private Sprite[] b_Picture= new Sprite[8];
	private int[]    p_Color  = new int[8];
	private Sprite[] p_Picture= new Sprite[8];
	private int[]    r_Color  = new int[8];
	private Sprite[] r_Picture= new Sprite[8];
	private int[]    y_Color  = new int[8];
	private Sprite[] y_Picture= new Sprite[8];
	private int[]    o_Color  = new int[8];
	private Sprite[] o_Picture= new Sprite[8];
	private int[]    g_Color  = new int[8];
	private Sprite[] g_Picture= new Sprite[8];
	/// <summary>
	/// Digits entered so far as strings, in press order; null marks an unused entry, and iPushCnt
	/// is the next free index.
	/// </summary>
	string[] aPushNum        = new string[8];
	
	/// <summary>
	/// Starts this instance.
	/// </summary>
	private void Start () {
		// The panel needs children named "int (0)" through "int (7)", one for each of the eight
		// gDispInt entries.
		for (int i=0; gDispInt.Length>i; i++) {
			string strObj = "int (" + i + ")";
			gDispInt[i] = gImputResPanel.transform.FindChild(strObj).gameObject;
		}
		// Buttons 0 and 1 share one sheet and buttons 2 and 3 another; ChangeTsuBtnColor picks
		// sprites 0–3 from the array LoadAll returns.
		btnPict0 = SetBtnPict("Tsubo/TsubtnS3_L");
		btnPict1 = SetBtnPict("Tsubo/TsubtnS3_L");
		btnPict2 = SetBtnPict("Tsubo/TsubtnS3_R");
		btnPict3 = SetBtnPict("Tsubo/TsubtnS3_R");
		// Starting positions are 0, 3, 2, 1. Against the 1, 2, 3, 0 target, button 0 needs one
		// press (0→1), button 1 three (3→0→1→2), button 2 one (2→3) and button 3 three (1→2→3→0).
		btnInt0[TSUB_0] = TSUB_0;
		btnInt1[TSUB_1] = TSUB_3;
		btnInt2[TSUB_2] = TSUB_2;
		btnInt3[TSUB_3] = TSUB_1;
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update () {}
	
	/// <summary>
	/// Sets the button pict.
	/// </summary>
	/// <returns>The button pict.</returns>
	/// <param name="sprite">Sprite.</param>
	private Sprite[] SetBtnPict(string sprite) {
		return Resources.LoadAll<Sprite>("Textures/Game/" + sprite);
	}

	public void PushIntButton(int i) {
		aPushNum[iPushCnt] = "" + i;
		
		Sprite[] btnPict = Resources.LoadAll<Sprite>("Textures/Game/CashRegister/CashRegisterDispInt");
		
		// Every stored digit is redrawn shifted, so the newest lands in slot 0. After pressing 9
		// then 1, iPushCnt is 1: digit 9 (k=0) goes to slot 1 and digit 1 (k=1) to slot 0. Entries
		// past iPushCnt are still null, so iPushCnt-k never goes negative.
		for (int k=0; k<aPushNum.Length; k++) {
			if (aPushNum[k] != null) {
				// The sprite is matched by the digit suffix in its name; Array.Find returns null
				// when no name matches.
				Sprite spriteBtn = System.Array.Find(btnPict, (sprite) => sprite.name.Equals("CashRegisterDispInt_" + aPushNum[k]));
				Image img = gDispInt[iPushCnt-k].GetComponent<Image>();
				img.enabled = true;
				img.preserveAspect = true;
				img.sprite = spriteBtn;
			}
		}
		iPushCnt++;

		// Storing the eighth digit wipes the input at once, so at most seven digits ever reach
		// PushEnterButton.
		if (iPushCnt == aPushNum.Length) {
			InitInputField();
		}
	}
	
	public void PushEnterButton() {
		// Starts as null so that an empty buffer stays null and cannot match; in C#, appending a
		// string to null yields just that string.
		string str = null;
		
		for (int k=0; k<aPushNum.Length; k++) {
			if (aPushNum[k] != null) {
				str += aPushNum[k];
			}
		}

		if (str == "9167") {
			sceneMgr.OnCashRegister(1);
		}
		// Runs whether or not the code matched, so every attempt starts from an empty pad.
		InitInputField();
	}

	private void InitInputField() {
		iPushCnt = 0;
		// A fresh array resets every entry to null, which both loops treat as an empty slot.
		aPushNum = new string[8];

		Image img;
		for (int k=0; k<gDispInt.Length; k++) {
			img = gDispInt[k].GetComponent<Image>();
			img.sprite = null;
			img.enabled = false;
		}
	}


	//********** 照合機追加 **********//
	public void PushTsuboButton(int i) {
		switch (i) {
		case TSUB_0:
			ChangeTsuBtnColor(TSUB_0, btnInt0, btnPict0);
			break;
			
		case TSUB_1:
			ChangeTsuBtnColor(TSUB_1, btnInt1, btnPict1);
			break;
			
		case TSUB_2:
			ChangeTsuBtnColor(TSUB_2, btnInt2, btnPict2);
			break;
			
		case TSUB_3:
			ChangeTsuBtnColor(TSUB_3, btnInt3, btnPict3);
			break;
		}
	}

	private void ChangeTsuBtnColor(int buttonNo, int[] buttonint, Sprite[] buttonPicture) {
		// Wraps 3 back to 0, keeping the index within the first four sprites of the sheet.
		buttonint[buttonNo]++;
		if (buttonint[buttonNo] > 3) {
			buttonint[buttonNo] = 0;
		}
		
		Image tsuboimage = gTsuBtn[buttonNo].GetComponent<Image>();
		tsuboimage.sprite = buttonPicture[buttonint[buttonNo]];
		tsuboimage.preserveAspect = true;
		// Resizes the image to the new sprite's own pixel size, since the sprites in a sheet can
		// differ in size.
		tsuboimage.SetNativeSize ();
	}
	
	public void PushTsuboEnterButton() {
		// Each button's counter is read at its own index; the combination is 1, 2, 3, 0 for
		// buttons 0 to 3.
		if (btnInt0[TSUB_0] == 1 && btnInt1[TSUB_1] == 2 && btnInt2[TSUB_2] == 3 && btnInt3[TSUB_3] == 0) {
			sceneMgr.OnTsubomaru(1);
		}
	}
}
