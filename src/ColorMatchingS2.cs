/*
 * Runs three scene puzzles: four wooden-box buttons, four pot buttons and an eight-digit register
 * keypad. Each box or pot button keeps its own counter that steps through a sprite sheet loaded in
 * Start. The box counters are checked after every press and call sceneMgr.OnWoodBox(2) on the
 * right combination. The pot counters are checked only when PushTsuboEnterButton is called, and
 * then fire sceneMgr.OnTsubomaru(1). Keypad digits collect in aPushNum, are drawn with the newest
 * in display slot 0, and PushEnterButton compares them with the expected code. Start must run
 * before any push handler, since it fills the object and sprite arrays those handlers index.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

/*========================================================================
    色
========================================================================*/
public class ColorMatchingS2 : MonoBehaviour {

    public Scene2Mgr sceneMgr;
    /* ツボボタン */
    public GameObject[] gTsuBtn = new GameObject[4];
    /// <summary>
    /// Pot counters: each array is read and written only at its own button's index (0 for l_, 1 for
    /// cl_, 2 for cr_, 3 for r_), matching the TSUB_ value passed through PushTsuboButton.
    /// </summary>
    int[] l_buttonColor = new int[5];
    Sprite[] l_buttonPicture = new Sprite[5];
    int[] cl_buttonColor = new int[5];
    Sprite[] cl_buttonPicture = new Sprite[5];
    int[] cr_buttonColor = new int[5];
    Sprite[] cr_buttonPicture = new Sprite[5];
    int[] r_buttonColor = new int[5];
    Sprite[] r_buttonPicture = new Sprite[5];

    /* 木箱ボタン */
    public GameObject[] gWoodBtn = new GameObject[4];
    public Image[] gWoodImg = new Image[4];
    /// <summary>
    /// Box counters follow the same pattern: wbtnInt0 is indexed at 0, wbtnInt1 at 1 and so on,
    /// each paired with the sprite sheet of the same number.
    /// </summary>
    int[] wbtnInt0 = new int[5];
    Sprite[] wbtnPict0 = new Sprite[5];
    int[] wbtnInt1 = new int[5];
    Sprite[] wbtnPict1 = new Sprite[5];
    int[] wbtnInt2 = new int[5];
    Sprite[] wbtnPict2 = new Sprite[5];
    int[] wbtnInt3 = new int[5];
    Sprite[] wbtnPict3 = new Sprite[5];
    int[] wbtnInt4 = new int[5];
    Sprite[] wbtnPict4 = new Sprite[5];

    /* オブジェクト */
    public const int TSUB_0 = 0;
    public const int TSUB_1 = 1;
    public const int TSUB_2 = 2;
    public const int TSUB_3 = 3;
    public const int TSUB_4 = 4;
    /* オブジェクト */
    public const int WOODB_0 = 0;
    public const int WOODB_1 = 1;
    public const int WOODB_2 = 2;
    public const int WOODB_3 = 3;

    //レジ
    public GameObject gImputResPanel;    //スクリーンキーボードの入力画面
    private GameObject[] gDispInt = new GameObject[8];    //入力画面内の数値表示
    private int iPushCnt;                 //　入力画面に入力された回数（桁数）
    private string sPushNum;              //　押された数値
    /// <summary>
    /// Entered digits as strings in entry order; null marks a slot not yet filled, and iPushCnt is
    /// the next free slot.
    /// </summary>
    string[] aPushNum = new string[8];

    
    // Use this for initialization
    void Start()
    {
        // Children are found by the names "btn (0)" to "btn (3)" and "img (0)" to "img (3)"; a
        // renamed child makes FindChild return null and this line throw.
        for (int i = 0; gWoodBtn.Length > i; i++)
        {
            string sBtn = "btn (" + i + ")";
            this.gWoodBtn[i] = (sceneMgr.gOtherItem[0].transform.FindChild(sBtn)).gameObject;
        }
        for (int i = 0; gWoodBtn.Length > i; i++)
        {
            string sBtn = "img (" + i + ")";
            this.gWoodImg[i] = (sceneMgr.gOtherItem[0].transform.FindChild(sBtn)).GetComponent<Image>();
        }

        /* ボタンカラー設定 */
        wbtnPict0 = SetBtnPict("WoodBox/WoodBtnS2_0");
        wbtnPict1 = SetBtnPict("WoodBox/WoodBtnS2_1");
        wbtnPict2 = SetBtnPict("WoodBox/WoodBtnS2_2");
        wbtnPict3 = SetBtnPict("WoodBox/WoodBtnS2_3");
        // Int arrays already start at zero, so every counter begins on sprite 0 of its sheet.
        wbtnInt0[0] = 0;        //初期化
        wbtnInt1[0] = 0;        //初期化
        wbtnInt2[0] = 0;        //初期化
        wbtnInt3[0] = 0;        //初期化


        /* レジ */
        for (int i = 0; gDispInt.Length > i; i++)
        {
            string sDisp = "int (" + i + ")";
            this.gDispInt[i] = (gImputResPanel.transform.FindChild(sDisp)).gameObject;
        }

        /* 初期化 */
        l_buttonPicture = SetBtnPict("Tsubo/TsuBtnS2_LT");
        cl_buttonPicture = SetBtnPict("Tsubo/TsuBtnS2_LB");
        r_buttonPicture = SetBtnPict("Tsubo/TsuBtnS2_RT");
        cr_buttonPicture = SetBtnPict("Tsubo/TsuBtnS2_RB");
        l_buttonColor[TSUB_0] = 0;
        cl_buttonColor[TSUB_1] = 0;
        cr_buttonColor[TSUB_2] = 0;
        r_buttonColor[TSUB_3] = 0;
    }

    // Update is called once per frame
    void Update ()
    {

    }

    /// <summary>
    /// Loads every sprite sliced from the named texture under Resources/Textures/Game. Counters
    /// index this array directly, so a sheet needs at least four sprites for box buttons and five
    /// for pot buttons.
    /// </summary>
    Sprite[] SetBtnPict(string sprite)
    {
        return Resources.LoadAll<Sprite>("Textures/Game/" + sprite);
    }

    /* 配列を使用してボタン押下時の色を制御（Intの配列は0初期化を1回かける） */
    public void PushWoodButton(int i)
    {
        // Values other than 0 to 3 match no case and change nothing.
        switch (i)
        {
            case WOODB_0:
                ChangeWoodBtnColor(i, wbtnInt0, wbtnPict0);
                break;
            case WOODB_1:
                ChangeWoodBtnColor(i, wbtnInt1, wbtnPict1);
                break;
            case WOODB_2:
                ChangeWoodBtnColor(i, wbtnInt2, wbtnPict2);
                break;
            case WOODB_3:
                ChangeWoodBtnColor(i, wbtnInt3, wbtnPict3);
                break;
        }
    }
    void ChangeWoodBtnColor(int buttonNo, int[] buttoncolor, Sprite[] buttonPicture)
    {
        // Cycles 0, 1, 2, 3, then back to 0. Example: box 1 pressed three times from the start
        // reaches 3, the value the combination needs for it.
        buttoncolor[buttonNo] += 1;
        if (buttoncolor[buttonNo] > 3) buttoncolor[buttonNo] = 0;
        Image img = gWoodImg[buttonNo];
        img.sprite = buttonPicture[buttoncolor[buttonNo]];
        img.preserveAspect = true;
        img.SetNativeSize();

        // Checked after every box press, so the event fires each time a press produces box0=0,
        // box1=3, box2=2, box3=1. Box 0 at 0 means it was never pressed or was pressed a multiple
        // of four times.
        if (( wbtnInt0[WOODB_0] == 0 ) && ( wbtnInt1[WOODB_1] == 3 ) && ( wbtnInt2[WOODB_2] == 2 ) && ( wbtnInt3[WOODB_3] == 1 ))
        {
            sceneMgr.OnWoodBox(2);
        }
    }

    /* 配列を使用してボタン押下時の色を制御（Intの配列は0初期化を1回かける） */
    public void PushTsuboButton(int i)
    {
        // Values outside 0 to 3, including TSUB_4, are ignored.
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
        }
    }
    void ChangeTsuBtnColor(int buttonNo, int[] buttoncolor, Sprite[] buttonPicture)
    {
        // Five states, 0 to 4 and then back to 0. For example, four presses from 0 give 4 and a
        // fifth gives 0.
        buttoncolor[buttonNo] += 1;
        if (buttoncolor[buttonNo] > 4) buttoncolor[buttonNo] = 0;
        Image img = gTsuBtn[buttonNo].GetComponent<Image>();
        img.sprite = buttonPicture[buttoncolor[buttonNo]];
        img.preserveAspect = true;
        img.SetNativeSize();
    }
    
    /* ツボ：決定ボタンを押したとき、ボタンが全て揃っていればツボのイベントを起動 */
    public void PushTsuboEnterButton()
    {
        // The required state is left 3, cl 2, cr 1, r 0. Unlike the boxes, pressing the pot
        // buttons alone never triggers this.
        if (( l_buttonColor[TSUB_0] == 3 ) && ( cl_buttonColor[TSUB_1] == 2 ) && ( cr_buttonColor[TSUB_2] == 1 ) && ( r_buttonColor[TSUB_3] == 0 ))
        {
            sceneMgr.OnTsubomaru(1);
        }
    }

    /* レジ */
    public void PushIntButton(int i)
    {

        // Stores the digit at the next free slot. The text must be a single digit, because the
        // sprite is found by the name "CashRegisterDispInt_" plus this text.
        aPushNum[iPushCnt] = i + "";
        Sprite[] spDispInt = Resources.LoadAll<Sprite>("Textures/Game/CashRegister/CashRegisterDispInt");
        // Every stored digit is redrawn on each press: digit j goes to slot iPushCnt - j, so the
        // newest lands in slot 0 and older ones move up. Example: after 2 then 1, "1" is in slot 0
        // and "2" in slot 1.
        for (int j = 0; aPushNum.Length > j; j++)
        {
            if (aPushNum[j] == null) continue;
            {
                //スプライト検索
                Sprite sp = Array.Find(spDispInt, (Sprite sprite) => sprite.name.Equals("CashRegisterDispInt_" + aPushNum[j]));
                //スプライトを設定
                Image chgImage = gDispInt[iPushCnt - j].GetComponent<Image>();
                chgImage.enabled = true;
                chgImage.preserveAspect = true;
                chgImage.sprite = sp;
            }
        }
        iPushCnt++;
        // The eighth digit is drawn and then cleared at once, so at most seven digits stay on
        // screen.
        if (iPushCnt == aPushNum.Length)
        {
            InitInputField();
        }
    }
    /* レジ：Enter */
    public void PushEnterButton()
    {

        // Starts null. Concatenating onto null yields just the digit text, and with no digits the
        // value stays null and cannot match.
        string strPushNum = null;
        for (int i = 0; aPushNum.Length > i; i++)
        {
            if (aPushNum[i] == null) continue;
            {
                strPushNum += aPushNum[i];
            }
        }

        // Digits are compared in entry order, so pressing 2, 1, 0, 0, 0 in that sequence opens the
        // register.
        if (strPushNum == "21000")
        {
            sceneMgr.OnCashRegister(1);
        }
    // Clears the entry whether or not the code matched.
    InitInputField();       //スクリーンキーボード初期化
    }
    /* キーボードの初期化：1文字消去ボタン */
    void InitInputField()
    {
        // Clears all digits at once: it resets the count, makes a fresh array of nulls, and
        // empties and hides all eight display images.
        iPushCnt = 0;
        aPushNum = new string[8];

        for (int i = 0; gDispInt.Length > i; i++)
        {
            Image chgImage = gDispInt[i].GetComponent<Image>();
            chgImage.sprite = null;
            chgImage.enabled = false;

        }
    }
}
