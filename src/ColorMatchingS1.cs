/*
 * Runs two puzzles on one screen: a digit keypad shown through eight number slots and checked as a
 * code on Enter, and four pot buttons that each cycle through four color sprites and are checked
 * together. PushIntButton and PushEnterButton share the press counter and digit array, and
 * InitInputField resets both along with the display. Start must run before any handler, because it
 * resolves the display slots and loads the sprite sheets the handlers index. A correct answer is
 * reported to the scene manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorMatchingS1 : MonoBehaviour {

    public Scene1Mgr sceneMgr;

    public const int TSUB_0 = 0;
    public const int TSUB_1 = 1;
    public const int TSUB_2 = 2;
    public const int TSUB_3 = 3;

    public GameObject gImputResPanel;  //表示親取得用
    public GameObject[] gTsuBtn = new GameObject[4];

    int iPushCnt;
    string sPushNum;         //入力状態取得用

    /// <summary>
    /// Each color array is indexed by button number, so only slot 0 of l_, 1 of cl_, 2 of cr_ and 3
    /// of r_ is ever read or changed; that value is also the index into the matching sprite array.
    /// </summary>
    int[] l_buttonColor = new int[4];
    Sprite[] l_buttonPicture = new Sprite[4];

    int[] cl_buttonColor = new int[4];
    Sprite[] cl_buttonPicture = new Sprite[4];

    int[] cr_buttonColor = new int[4];
    Sprite[] cr_buttonPicture = new Sprite[4];

    int[] r_buttonColor = new int[4];
    Sprite[] r_buttonPicture = new Sprite[4];

    /// <summary>
    /// Filled in Start from the panel's children named "int (0)" through "int (7)".
    /// </summary>
    GameObject[] gDispInt = new GameObject[8];
    string[] aPushNum = new string[8]; //入力番号
	void Start () {
        for (int iCnt = 0; gDispInt.Length > iCnt; iCnt++)
        {
            string strIName = "int (" + iCnt + ")";
            gDispInt[iCnt] = gImputResPanel.transform.FindChild(strIName).gameObject;
        }

        l_buttonPicture = SetBtnPict("Tsubo/TsuBtnS1_LT");
        cl_buttonPicture = SetBtnPict("Tsubo/TsuBtnS1_LB");
        // The right-top sheet feeds r_buttonPicture (button 3) and the right-bottom sheet feeds
        // cr_buttonPicture (button 2).
        r_buttonPicture = SetBtnPict("Tsubo/TsuBtnS1_RT");
        cr_buttonPicture = SetBtnPict("Tsubo/TsuBtnS1_RB");

        // Starting positions in each color cycle; no sprite is assigned here, so a button's image
        // changes only on its first press.
        l_buttonColor[TSUB_0] = 3;
        cl_buttonColor[TSUB_1] = 0;
        cr_buttonColor[TSUB_2] = 2;
        r_buttonColor[TSUB_3] = 1;  

	}
	
	void Update () {
	
	}

    /* ボタン画像のプリロード */
    private Sprite[] SetBtnPict(string sprite)
    {
        // ChangeTsuBtnColor indexes the returned sprites by color value 0 to 3, so each sheet
        // needs at least four sprites.
        return Resources.LoadAll<Sprite>("Textures/Game/"+ sprite);
    }

    /* Inputフィールド制御 */
    public void PushIntButton(int i)
    {
        //連想配列にボタン番号を格納
        aPushNum[iPushCnt] = i + string.Empty;

        Sprite[] spriteList = Resources.LoadAll<Sprite>("Textures/Game/CashRegister/CashRegisterDispInt");

        for (int iCnt = 0; aPushNum.Length > iCnt; iCnt++)
        {
            if (aPushNum[iCnt] == null)
            {
                continue;
            }

            //表示番号画像を取り出す
            Sprite sDispInt = System.Array.Find(spriteList, (sprite) => sprite.name.Equals("CashRegisterDispInt_" + aPushNum[iCnt]));

            //表示番号画像を切り替える
            Image img = gDispInt[iPushCnt - iCnt].GetComponent<Image>();
            img.enabled = true;
            img.preserveAspect = true;
            img.sprite = sDispInt;
        }

        //ゲートロック機能
        iPushCnt++;
        // The eighth press fills the last entry, so it is drawn and then the whole field is
        // cleared at once.
        if (iPushCnt == aPushNum.Length)
        {
            InitInputField();
            return;
        }

    }

    public void PushEnterButton()
    {
        string sResAllString = null;

        // Digits are joined in press order, skipping nulls; with no presses the string stays null
        // and cannot match.
        for (int iCnt = 0; aPushNum.Length > iCnt; iCnt++)
        {
            if (aPushNum[iCnt] == null)
            {
                continue;
            }
            sResAllString += aPushNum[iCnt];
        }

        //エンターボタンを押された時に判定を取る
        if (sResAllString == "8647")
        {
            // Reached only when the stored digits, joined, equal the fixed code exactly; extra or
            // missing digits fail.
            sceneMgr.OnCashRegister(1);
        }

        //非表示パネルを全て非表示にする
        InitInputField();
    }

    private void InitInputField()
    {
        //押下した場所記憶領域をクリア
        iPushCnt = 0;
        // A fresh array leaves every entry null, which both loops treat as unpressed.
        aPushNum = new string[8];

        //表示状態の画像をクリア
        for (int iCnt = 0; gDispInt.Length > iCnt; iCnt++)
        {
            Image img2 = gDispInt[iCnt].GetComponent<Image>();
            img2.sprite = null;
            img2.enabled = false;
        }
    }

    /* 壺の状態を切り替え*/
    public void PushTsuboButton(int i)
    {
        // Indices outside 0 to 3 fall to default and change nothing.
        switch (i)
        {
            case TSUB_0:
                ChangeTsuBtnColor(i, l_buttonColor, l_buttonPicture);
                break;
            case TSUB_1:
                ChangeTsuBtnColor(i, cl_buttonColor, cl_buttonPicture);
                break;
            case TSUB_2:
                ChangeTsuBtnColor(i, cr_buttonColor, cr_buttonPicture);
                break;
            case TSUB_3:
                ChangeTsuBtnColor(i, r_buttonColor, r_buttonPicture);
                break;
            default:
                break;
        }

    }

    private void ChangeTsuBtnColor(int buttonNo, int[] buttoncolor, Sprite[] buttonPicture)
    {
        //ボタンを押すごとに色が切り替わる処理
        buttoncolor[buttonNo] += 1;
        // Cycles 0, 1, 2, 3 and back: a color of 3 becomes 4 and wraps to 0.
        if (buttoncolor[buttonNo] > 3)
        {
            buttoncolor[buttonNo] = 0;
        }

        //カラーを切り替え　
        Image img = gTsuBtn[buttonNo].GetComponent<Image>();
        img.sprite = buttonPicture[buttoncolor[buttonNo]];
        img.preserveAspect = true;
        // The button is resized to the new sprite's own pixel size.
        img.SetNativeSize();
    }

    public void PushTsuboEnterButton()
    {
        // Solved only when all four pots show their target colors at once; a wrong set does
        // nothing and keeps the current colors.
        if ((l_buttonColor[TSUB_0] == 0
            && cl_buttonColor[TSUB_1] == 2
            && cr_buttonColor[TSUB_2] == 1
            && r_buttonColor[TSUB_3] == 3))
        {
            sceneMgr.OnTsubomaru(1);
        }
    }
}
