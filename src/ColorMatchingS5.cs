/*
 * Runs two puzzles: an eight-slot keypad whose digits are drawn as sprites and checked against a
 * fixed code, and four gTsuBtn buttons that each cycle through four sprites and are checked as a
 * combination. Keypad state lives in aPushNum and iPushCnt: PushIntButton fills them,
 * PushEnterButton reads them, and InitInputField clears both and hides the eight display images. A
 * correct code calls sceneMgr.OnCashRegister(1), and a correct button combination calls
 * sceneMgr.OnTsubomaru(1). Start must run before any button handler, because it finds the display
 * images and loads the button sprite sheets.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorMatchingS5 : MonoBehaviour {
	public Scene5Mgr sceneMgr;

	//---テンキー用-----------------------------------------------------------------------------------
	public GameObject    gImputResPanel;
	/// <summary>
	/// Number of digits entered so far, which is also the index where the next digit is stored; it
	/// stays between 0 and 7 between calls.
	/// </summary>
	private int             iPushCnt;
	private string          sPushNum; 

	//---ツボ押し用-----------------------------------------------------------------------------------
	public const int TSUB_0 =  0;
	public const int TSUB_1 =  1;
	public const int TSUB_2 =  2;
	public const int TSUB_3 =  3;
	
	/// <summary>
	/// Indexed by the TSUB constants; only the first four of the six slots are used here.
	/// </summary>
	public GameObject[] gTsuBtn = new GameObject[6];

	/// <summary>
	/// Each btnIntN array is only read and written at index TSUB_N, where it holds that button's
	/// current sprite index from 0 to 3; btnPictN is the matching sprite sheet.
	/// </summary>
	private int[]       btnInt0    = new int[4];
	private Sprite[] btnPict0 = new Sprite[4];

	private int[]       btnInt1    = new int[4];
	private Sprite[] btnPict1 = new Sprite[4];
	
	private int[]       btnInt2    = new int[4];
	private Sprite[] btnPict2 = new Sprite[4];
	
	private int[]       btnInt3    = new int[4];
	private Sprite[] btnPict3 = new Sprite[4];

	GameObject[] gDispInt = new GameObject[8];
	Button[] strBtns = new Button[10];

	//---絵合わせ用-----------------------------------------------------------------------------------
	public GameObject[] gPictBtn = new GameObject[6];

	private Button[] ftBtns   = new Button[6];

	private int[]    			b_Color   = new int[8];
	private Sprite[] 			b_Picture = new Sprite[8];
	private int[]    			p_Color   = new int[8];
	private Sprite[] 			p_Picture = new Sprite[8];

	private int[]    			r_Color   = new int[8];
	private Sprite[] 			r_Picture = new Sprite[8];
	private int[]    			y_Color   = new int[8];
	private Sprite[] 			y_Picture = new Sprite[8];
	private int[]    			o_Color   = new int[8];
	private Sprite[] 			o_Picture = new Sprite[8];
	private int[]    			g_Color   = new int[8];
	private Sprite[] 			g_Picture = new Sprite[8];

	//---絵合わせ答え格納-----------------------------------------------------------------------------
	private string[] aPushNum = new string[8];

	void Start () {
		for(int i = 0; gDispInt.Length > i; i++){
			string str = "int (" + i + ")";
			// Each child named "int (0)" to "int (7)" must exist under gImputResPanel, or the
			// .gameObject access throws.
			gDispInt[i] = gImputResPanel.transform.FindChild(str).gameObject;
		}
		btnPict0 = SetBtnPict("Tsubo/TsubtnS5_1"); // リソースの読み込み
		btnPict1 = SetBtnPict("Tsubo/TsubtnS5_2");
		btnPict2 = SetBtnPict("Tsubo/TsubtnS5_3");
		btnPict3 = SetBtnPict("Tsubo/TsubtnS5_4");

		// These are the starting sprite indices. PushTsuboEnterButton needs 2, 3, 1 and 0, so each
		// button must be cycled from here to reach it.
		btnInt0[TSUB_0] = 1;
		btnInt1[TSUB_1] = 0;
		btnInt2[TSUB_2] = 2;
		btnInt3[TSUB_3] = 3;

		//---forでstrBtnsの配列数だけ回す-------------------------
		for(int i = 0; strBtns.Length > i; i++){
			//---stirngにカウンター番にあたるboタンオブジェクトの名前を格納
			string str = "Str (" + i + ")"; 
		}
	}

	void Update () {
		
	}

	private Sprite[] SetBtnPict(string sprite){
		return Resources.LoadAll<Sprite>("Textures/Game/" + sprite);
	}

	public void PushIntButton(int i)
	{
		aPushNum[iPushCnt] = i + string.Empty;
		Sprite[] img =  Resources.LoadAll<Sprite>("Textures/Game/CashRegister/CashRegisterDispInt");
		// Redraws every entered digit with the newest in slot 0. After pressing 5 and then 6,
		// iPushCnt is 1, so the 5 (j=0) goes to slot 1 and the 6 (j=1) to slot 0. Entries past
		// iPushCnt are null, so iPushCnt-j never goes negative.
		for(int j = 0; aPushNum.Length > j ;j++){
			if(aPushNum[j] != null){
				// Array.Find gives null when no sprite has that name, which leaves the slot blank.
				Sprite pNimg = System.Array.Find(img,
					(Sprite sprite) => { return sprite.name.Equals("CashRegisterDispInt_" + aPushNum[j]); } );
				var PicNo = gDispInt[iPushCnt-j].GetComponent<Image>();
				PicNo.enabled = true;
				PicNo.preserveAspect = true; //画像のアスペクトでセット
				PicNo.sprite = pNimg;
			}
		}

		//---全桁数分数値を入力している時はフィールドをリセットを行う
		iPushCnt++;
		// The eighth digit fills the array, so the field is cleared at once, before enter can be
		// pressed.
		if (iPushCnt == aPushNum.Length) {
			InitInputField();
			return;
		}
	}

	public void PushEnterButton()
	{
		string sPushNum = null;
		// Joins the digits in the order they were pressed; starting from null is fine because C#
		// string concatenation treats null as empty.
		for(int i = 0; aPushNum.Length > i ;i++){
			if(aPushNum[i] != null){
				sPushNum += aPushNum[i];
			}
		}
		if(sPushNum == "569870") sceneMgr.OnCashRegister(1);
		// The field is cleared whether or not the code matched.
		InitInputField();
	}

	//---テンキー用入力フィールドリセット用関数----------------
	private void InitInputField()
	{
		iPushCnt = 0;
		// A new array sets every slot back to null, so the null checks in PushIntButton and
		// PushEnterButton skip them.
		aPushNum = new string[8];
		for(int j = 0; gDispInt.Length > j ;j++){
			var PicNo = gDispInt[j].GetComponent<Image>();
			PicNo.sprite = null;
			PicNo.enabled = false;
		}
	}

	//---ツボ用ボタン押された時の処理---------------------------------------
	public void PushTsuboButton(int i)
	{
		// Any value other than the four TSUB constants does nothing.
		switch(i){
		case TSUB_0:
			ChangeTsuBtnColor(i,btnInt0,btnPict0);
			break;
		case TSUB_1:
			ChangeTsuBtnColor(i,btnInt1,btnPict1);
			break;
		case TSUB_2:
			ChangeTsuBtnColor(i,btnInt2,btnPict2);
			break;
		case TSUB_3:
			ChangeTsuBtnColor(i,btnInt3,btnPict3);
			break;
		}
	}

	private void ChangeTsuBtnColor(int buttonNo,int[] buttonint,Sprite[] buttonPicture)
	{
		// Cycles the index 0→1→2→3→0, so each sprite sheet must hold at least four sprites.
		buttonint[buttonNo]++;
		if(buttonint[buttonNo] > 3)buttonint[buttonNo] = 0;
		Image intImg = gTsuBtn[buttonNo].GetComponent<Image>();
		intImg.sprite = buttonPicture[buttonint[buttonNo]];
		intImg.preserveAspect = true; //画像のアスペクトでセット
		intImg.SetNativeSize();                   //元画像カンバスのサイズに
	}
	
	public void PushTsuboEnterButton()
	{
		// The buttons are not reset here, so a wrong guess leaves them as they are.
		if(btnInt0[TSUB_0] == 2 && btnInt1[TSUB_1] == 3 && btnInt2[TSUB_2] == 1 && btnInt3[TSUB_3] == 0){
			sceneMgr.OnTsubomaru(1);
		}
	}	
}
