/*
 * Runs three input puzzles for the scene-4 manager held in sceneMgr. The first is a sequence of
 * two arrow buttons, the second an eight-slot number pad and the third four buttons that each
 * cycle through six sprites. Start must run before any handler, because it looks up the eight
 * digit Image slots under gImputResPanel and loads the four sprite sheets that the handlers index.
 * Each puzzle keeps its own state: pushstr for the arrows, aPushNum with iPushCnt for the pad and
 * the btnInt arrays for the buttons. Each reports success or failure back through a numbered call
 * on sceneMgr.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ColorMatchingS4 : MonoBehaviour
{
    public Scene4Mgr sceneMgr;

    /// <summary>
    /// Button numbers passed to PushTsuboButton; each one also picks the element of its own btnInt
    /// array that holds that button's current state.
    /// </summary>
    public const int TSUB_0 = 0;
    public const int TSUB_1 = 1;
    public const int TSUB_2 = 2;
    public const int TSUB_3 = 3;
    public const int TSUB_4 = 4;
    public const int TSUB_5 = 5;

    //入力値確認用パネル
    public GameObject gImputResPanel;
    //矢印ボタンの入力値を格納しておく変数
    private string pushstr;

    //インプットのカウント
    int iPushCnt = 0;
    //画像ナンバー
    string sPushNum = null;

    /// <summary>
    /// Images of the cycling buttons, indexed by button number 0 to 3 in ChangeTsuBtnColor.
    /// </summary>
    public GameObject[] gTsuBtn = new GameObject[4];

    //ボタンの数
    int[] btnInt0 = new int[4];
    //ボタンの画像
    Sprite[] btnPict0 = new Sprite[4];
    //ボタンの数
    int[] btnInt1 = new int[4];
    //ボタンの画像
    Sprite[] btnPict1 = new Sprite[4];
    //ボタンの数
    int[] btnInt2 = new int[4];
    //ボタンの画像
    Sprite[] btnPict2 = new Sprite[4];
    //ボタンの数
    int[] btnInt3 = new int[4];
    //ボタンの画像
    Sprite[] btnPict3 = new Sprite[4];

    //インプットフィールドの表示
    private GameObject[] gDispInt = new GameObject[8];

    //矢印ボタンの格納用
    private Button[] arrowsBtns = new Button[2];
    //カラーマッチングのステージ用オブジェクト
    public GameObject[] gPictBtn = new GameObject[6];
    //カラーマッチングのステージ用オブジェクト格納用
    private Button[] ftBtns = new Button[6];

    // RandomInt の戻り値の数
    private int[] b_Color = new int[8];
    //画像の格納 
    private Sprite[] b_Picture = new Sprite[8];

    // RandomInt の戻り値の数
    private int[] p_Color = new int[8];
    //画像の格納
    private Sprite[] p_Picture = new Sprite[8];

    // RandomInt の戻り値の数
    private int[] r_Color = new int[8];
    //画像の格納
    private Sprite[] r_Picture = new Sprite[8];

    // RandomInt の戻り値の数
    private int[] y_Color = new int[8];
    //画像の格納
    private Sprite[] y_Picture = new Sprite[8];

    // RandomInt の戻り値の数
    private int[] o_Color = new int[8];
    //画像の格納
    private Sprite[] o_Picture = new Sprite[8];

    // RandomInt の戻り値の数
    private int[] g_Color = new int[8];
    //画像の格納
    private Sprite[] g_Picture = new Sprite[8];

    //入力値格納用の変数
    private string[] aPushNum = new string[8];

    // Use this for initialization
    void Start ()
    {
        //インプットフィールドの検索　格納
        for (int j = 0; gDispInt.Length > j; j++)
        {
            // Children must be named "int (0)" to "int (7)"; FindChild returns null for a missing
            // name and reading .gameObject on it then throws.
            string name = "int (" + j + ")";
            gDispInt[j] = gImputResPanel.transform.FindChild(name).gameObject;
        }

        //画像格納
        btnPict0 = SetBtnPict("Tsubo/TsubtnS4_LT");
        btnPict1 = SetBtnPict("Tsubo/TsubtnS4_LB");
        btnPict2 = SetBtnPict("Tsubo/TsubtnS4_RT");
        btnPict3 = SetBtnPict("Tsubo/TsubtnS4_RB");
        //初期の色決め
        btnInt0[TSUB_0] = 3;
        // Start states are 3, 5, 4 and 1. Against the target 1, 4, 3, 0 in PushTsuboEnterButton,
        // button 0 needs four presses (3, 4, 5, 0, 1) and each of the other three needs five.
        btnInt1[TSUB_1] = 5;
        btnInt2[TSUB_2] = 4;
        btnInt3[TSUB_3] = 1;

        //子オブジェクトのボタンゲット（矢印ボタン）
        for (int j = 0; arrowsBtns.Length > j; j++)
        {
            string name = "Btn (" + j + ")";
            arrowsBtns[j] = sceneMgr.gOtherItem[1].transform.FindChild(name).GetComponent<Button>();
        }

    }

    // Update is called once per frame
    void Update ()
    {

    }

    Sprite[] SetBtnPict(string sprite)
    {
        // LoadAll returns every sprite stored at Resources/Textures/Game/ plus the given path.
        // ChangeTsuBtnColor indexes the result by state 0 to 5, so each sheet needs at least six
        // sprites.
        return Resources.LoadAll<Sprite>("Textures/Game/" + sprite);
    }
    /// <summary>
    /// 矢印ボタンがクリックされた
    /// </summary>
    public void PushArrowsButton(int i)
    {
        //押したボタンストリングを取得
        pushstr += i;
        // pushstr starts null, and concatenating an int onto a null string yields just the digit,
        // so the first press gives "0" or "1". Values other than 0 or 1 are still appended but
        // trigger no OnBalance call here.
        if (i == 0)
        {
            sceneMgr.OnBalance(10);
        }
        if (i == 1)
        {
            sceneMgr.OnBalance(11);
        }

        //設定パターンと同じかどうか
        if (pushstr == "001011")
        {
            // The pattern is tested before the length limit, so the sixth press that completes
            // 001011 counts as a success instead of a reset.
            sceneMgr.OnBalance(2);
            ArrowsBtnInit();
            return;
        }
        //文字列が長すぎたら打ち直し
        if (pushstr.Length > 5)
        {
            // Any other six-press sequence, for example 001010, ends here: the string is cleared
            // and OnBalance(1) is reported.
            ArrowsBtnInit();
            sceneMgr.OnBalance(1);
            return;
        }
    }
    /// <summary>
    /// 入力値を空にする
    /// </summary>
    void ArrowsBtnInit()
    {
        // Empty rather than null, so the next press appends onto "".
        pushstr = string.Empty;
    }

    /// <summary>
    /// ナンバーパッドの入力値
    /// </summary>
    public void PushIntButton(int i)
    {
        //入力値を格納する
        aPushNum[iPushCnt] = i + string.Empty;
        //画像を表示していく
        Sprite[] nums = Resources.LoadAll<Sprite>("Textures/Game/CashRegister/CashRegisterDispInt");

        for (int j = 0; aPushNum.Length > j; j++)
        {
            if (aPushNum[j] == null)
            {
                continue;
            }
            // Array.Find yields null when no sprite has that name, which leaves the slot enabled
            // but blank.
            Sprite nSprite = Array.Find<Sprite>(nums, sprite => sprite.name.Equals("CashRegisterDispInt_" + aPushNum[j]));

            // Slots are filled newest first, with digit j going to slot iPushCnt − j. After
            // pressing 2 then 1, iPushCnt is 1, so "2" lands in slot 1 and "1" in slot 0. Unfilled
            // entries stay null and are skipped above, so the index never goes negative.
            Image img = gDispInt[iPushCnt - j].GetComponent<Image>();
            img.enabled = true;
            img.preserveAspect = true;
            img.sprite = nSprite;
        }

        iPushCnt++;
        // When all eight entries are used the whole field is cleared at once, so an eighth digit
        // is never kept for PushEnterButton.
        if (iPushCnt == aPushNum.Length)
        {
            InitInputField();
            return;
        }
    }

    /// <summary>
    /// ナンバーパッドのエンターボタンinput確定
    /// </summary>
    public void PushEnterButton()
    {
        //入力した値を文字化して合致するか判断
        string iptNum = null;
        // Joins the entered digits in press order. With nothing entered, iptNum stays null and
        // cannot match.
        for (int i = 0; aPushNum.Length > i; i++)
        {
            if (aPushNum[i] == null)
            {
                continue;
            }
            iptNum += aPushNum[i];
        }
        // Only the four digits 2, 1, 5, 4 in that order succeed; the field is cleared either way.
        if (iptNum == "2154")
        {
            sceneMgr.OnCashRegister(1);
        }

        //インプットフィールドの値をクリア
        InitInputField();
        return;
    }
    /// <summary>
    /// InputFieldの数値を初期化
    /// </summary>
    private void InitInputField()
    {
        iPushCnt = 0; //格納してる配列の順番
        // A fresh array makes every entry null again, which PushIntButton and PushEnterButton
        // treat as empty.
        aPushNum = new string[8]; //入力の値
        //最初に番号を見えなくすれば大丈夫
        for (int j = 0; gDispInt.Length > j; j++)
        {
            Image img = gDispInt[j].GetComponent<Image>();
            img.sprite = null;
            img.enabled = false;
        }
    }
    /// <summary>
    /// つぼ切りボタン
    /// </summary>
    public void PushTsuboButton(int i)
    {
        // Any other value, including TSUB_4 and TSUB_5, matches no case and does nothing.
        switch (i)
        {
            case TSUB_0:
                ChangeTsuBtnColor(i, btnInt0, btnPict0);
                break;
            case TSUB_1:
                ChangeTsuBtnColor(i, btnInt1, btnPict1);
                break;
            case TSUB_2:
                ChangeTsuBtnColor(i, btnInt2, btnPict2);
                break;
            case TSUB_3:
                ChangeTsuBtnColor(i, btnInt3, btnPict3);
                break;
        }
    }
    // ツボ切り用 Buttonnoは何番ボタンかを入れる
    void ChangeTsuBtnColor(int buttonNo, int[] buttonint, Sprite[] buttonPicture)
    {
        //数値上げて確認
        buttonint[buttonNo]++;
        // States run 0 to 5 and wrap, so one press on a button at 5 gives 0.
        if (buttonint[buttonNo] > 5)
        {
            buttonint[buttonNo] = 0;
        }

        Image img = gTsuBtn[buttonNo].GetComponent<Image>();
        img.sprite = buttonPicture[buttonint[buttonNo]];
        img.preserveAspect = true;
        // Resizes the Image to the new sprite's own size after the swap.
        img.SetNativeSize();

    }

    /// <summary>
    /// つぼ切りエンターボタン
    /// </summary>
    public void PushTsuboEnterButton()
    {
        // Each button is checked at its own index, the same index ChangeTsuBtnColor writes. A
        // wrong combination does nothing and keeps the states.
        if (btnInt0[TSUB_0] == 1 && btnInt1[TSUB_1] == 4 && btnInt2[TSUB_2] == 3 && btnInt3[TSUB_3] == 0)
        {
            sceneMgr.OnTsubomaru(1);
        }
    }
}
