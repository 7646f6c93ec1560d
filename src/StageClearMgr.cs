using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using uTools;
using System.Text.RegularExpressions;
using UnityEngine.SceneManagement;
using net.maio.api;


public class StageClearMgr : MonoBehaviour {

	/// <summary>
	/// ImgItemのGameObject格納用
	/// </summary>
	GameObject objRagdolls;

	/// <summary>
	/// ステージクリア時のピカピカするマスク
	/// </summary>
	public GameObject gClearMask;

	/// <summary>
	/// 各アイテムのRagDoll
	/// </summary>
	public GameObject gRagDollParent;

	/// <summary>
	/// StageCrear時に表示される鍵
	/// </summary>
	public GameObject gKey;

	/// <summary>
	/// 鍵が表示された後に現実化するドア
	/// </summary>
	public GameObject gDoor;

	/// <summary>
	/// 開いたドア
	/// </summary>
	public GameObject gDoorOpen;

	/// <summary>
	/// 広告表示後に表示されるウィンドウ
	/// </summary>
	public GameObject gStageClearWindow;

	/// <summary>
	/// 広告表示後のアイテムクリア画面の背後のマスク
	/// </summary>
	public GameObject gStageClearMask;

	/// <summary>
	/// ドロップアイテムを表示する配列
	/// </summary>
	Image[] imgItem = new Image[5];

	/// <summary>
	/// ステージに応じて表示されるタイトルの画像
	/// </summary>
	public Image imgTitle; 
	//Main正常終了用　
	readonly Queue<Action> _mainQueue = new Queue<Action> ();


	/// <summary>
	/// NEXTボタン
	/// </summary>
	public GameObject gNextButton; 
	/// <summary>
	/// Noボタン
	/// </summary>
	public GameObject gNoButton; 

	/// <summary>
	/// AdMob表示用
	/// </summary>
	AdMobMgr AdMob;

	/// <summary>
	/// Set once the reward video is asked for; only then does an ad failure move on.
	/// </summary>
	bool bMovie = false;

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () {
		objRagdolls = GameObject.Find ("ItemPanelsTop");
		AdMob = GameObject.Find ("AdMobMgr").GetComponent<AdMobMgr>();
		SetiOSNexButton ();
	}

	// Update is called once per frame
	void Update () {
	}
	void SetiOSNexButton()
	{


	}

	/// <summary>
	/// ステージクリア時の処理
	/// </summary>
	public void StageClear() {
		// Each call adds the Maio handlers again. OnNext, or ClearPopup on the final stage, removes
		// one set before leaving the scene.
		HandleSet ();
		GameObject.Find("PopupCanvas").transform.FindChild("EventPopupPanel").GetComponent<PopupMgr>().PopupPlayReverse();
		GameObject.Find("PopupCanvas").transform.FindChild("ItemPopupPanel").GetComponent<PopupMgr>().PopupPlayReverse();

		gClearMask.SetActive (true);

		// The stage number is the scene name with every non-digit removed, e.g. "Scene3" gives 3.
		// A name without digits makes int.Parse throw.
		int stage = int.Parse( Regex.Replace( CanvasUIMgr.Instance.sceneName , @"[^\d]" , String.Empty ) );
		int clearStage = PlayerPrefs.GetInt( "clearStage" );
		// This only ever raises clearStage, so replaying an earlier stage never lowers the
		// furthest stage reached. GetInt returns 0 while the key is unset.
		if (stage > clearStage) {
			PlayerPrefs.SetInt( "clearStage" , stage );
		}

		//9/14 追加 クリアしたステージが変わった場合、imgTitleを変更する。
		imgTitle.sprite = Resources.Load<Sprite> ( "Textures/Common/StageClear_" + stage );

		//ステージクリアすると送信される
		AdBrixManager.Instance.AdbrxfirstTimeExperience ("Clear:" + stage);
	}

	/// <summary>
	/// ステージクリア画像のピカピカマスク終了
	/// </summary>
	public void OnMaskFinish() {
		SoundMgr.Instance.PlayBGM (false, SoundID.BGM_CLEAR);
		SoundMgr.Instance.PlaySE (SoundID.SE_CLEAR);
		StageClearImgs ();
	}

	/// <summary>
	/// 9/14 追加ステージクリア時にドロップしたアイテムへ、クリア演出を行う
	/// </summary>
	/// <param name="child">Child.</param>
	public void MoveObject(GameObject parent ,GameObject child){
		child.transform.SetParent (parent.transform);
		child.transform.localPosition = parent.transform.localPosition;
		child.transform.localScale = new Vector3 (1f, 1f, 1f);
	}

	/// <summary>
	/// アイテムがドロップした時の配列用object
	/// // Objectを引っ張ってくる
	/// </summary>
	public void StageClearImgs() {
		// Reparenting under gRagDollParent lets HiddenDolls hide every item by deactivating that
		// one parent.
		MoveObject (gRagDollParent , objRagdolls);
		objRagdolls.transform.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
		DollTweenPosition ();
	}
		
	/// <summary>
	/// ステージクリア時のDollへ付与された透明→不透明Tween各アイテムへColorのTWEENを付与する
	/// </summary>
	void DollTweenColor() {
		// This expects children ImgFrame1 to ImgFrame5, each with an imgItem child. A missing one
		// throws at .gameObject.
		for(int i = 0 ; i < imgItem.Length ; i++) {
			int count = i + 1;
			GameObject obj = objRagdolls.transform.FindChild( "ImgFrame" + count).gameObject;
			imgItem[i] = obj.transform.FindChild( "imgItem" ).
				gameObject.GetComponent<Image>();
			// AddComponent adds a new TweenColor on every call. It fades from opaque white to
			// alpha 0 over 1s.
			TweenColor col = obj.transform.FindChild ("imgItem").gameObject.AddComponent<TweenColor> ();
			col.from = new Color (1, 1,1);
			col.to = new Color (1, 1, 1, 0);
			col.duration = 1f;
		}
	}
	/// <summary>
	/// ステージクリア時のDollへ付与された移動用Tween各アイテムへPosition, Scaleを付与する
	/// </summary>
	void DollTweenPosition() {
		for(int i = 0 ; i < imgItem.Length ; i++) {
			int count = i + 1;
			GameObject obj = objRagdolls.transform.FindChild( "ImgFrame" + count).gameObject;
			imgItem[i] = obj.transform.FindChild( "imgItem" ).
				gameObject.GetComponent<Image>();
			TweenPosition tp = obj.transform.FindChild ("imgItem").gameObject.AddComponent<TweenPosition> ();
			TweenScale ts = obj.transform.FindChild ("imgItem").gameObject.AddComponent<TweenScale> ();
			//後から来たやつが上にくるように
			obj.transform.SetSiblingIndex( imgItem.Length - count);
			float moveX = 0f;
			float moveY = 0f;
			if (count == 1) { moveX = 120f; moveY = -450f; }
			if (count == 2) { moveX =  90f; moveY = -480f; }
			if (count == 3) { moveX =   0f; moveY = -450f; }
			if (count == 4) { moveX = -90f; moveY = -370f; }
			// Only the fifth item's position tween calls OnDollsFinish. Its delay is the longest
			// (2.5s), so it ends last, at 2.5 + 0.8 = 3.3s.
			if (count == 5) { moveX = -120f; moveY = -370f; 	tp.onFinished = new UnityEngine.Events.UnityEvent();
				tp.onFinished.AddListener(OnDollsFinish);
			}

			ts.from = new Vector3 (1, 1, 0f);
			// The scale targets follow the index: i 0 and 2 grow to 2x, i 1 stays 1x, and i 3 and
			// 4 grow to 4x.
			if (i > 2) {
				ts.to   = new Vector3 (4, 4, 0f);
			} else if (i == 1) {
				ts.to   = new Vector3 (1, 1, 0f);
			} else {
				ts.to   = new Vector3 (2, 2, 0f);
			}

			//9/14 追加　アイテムが動いて消えるときの速度、Scale　大きさ変更の際のDelayの時間調整が必要
			ts.delay = count * 0.5f;
			// The scale delay equals the position delay, so each item snaps to its size in 0.05s
			// just as it starts moving.
			ts.duration = 0.05f;

			tp.duration = 0.8f;
			tp.delay = count * 0.5f;
			tp.to = new Vector3 (moveX, moveY, 0f);
			tp.enabled = true;

		}
	}

	/// <summary>
	/// ステージクリア用のDollが動く動作が終わった場合
	/// </summary>
	public void OnDollsFinish() {
		StartCoroutine("HiddenDolls");
	}

	/// <summary>
	/// 画像を非表示化する
	/// </summary>
	IEnumerator HiddenDolls() {
		//超重要 非アクティブにしないと次のシーンへアイテムが持ち越しになる。
		DollTweenColor ();
		// The 2s wait outlasts the 1s fade before the parent is hidden and the key appears.
		yield return new WaitForSeconds(2.0f);
		gRagDollParent.SetActive (false);
		gKey.SetActive (true);

		for(int i = 0 ; i < imgItem.Length ; i++) {
			imgItem [i].enabled = false;
			imgItem [i].sprite = null;
		}
	}

	/// <summary>
	/// 鍵の表示が完了したので、ドアも表示する
	/// </summary>
	public void OnKeyFinished_DispDoor() {
		gDoor.SetActive (true);
	}

	/// <summary>
	/// ドアのTweenが終了したので、ドア開門
	/// </summary>
	public void OnDoorFinished_OpenDoor() {
		gDoorOpen.SetActive (true);
		gDoor.SetActive (false);
	}

	/// <summary>
	/// ドアオープン後にステージクリアポップアップを表示する
	/// </summary>
	public void ClearPopup() {
		// Scene5 is the final stage and goes to Ending without the ad window.
		if (CanvasUIMgr.Instance.sceneName == "Scene5") {
			HandleUnSet ();
			CanvasUIMgr.Instance.DestroyDropItemImageAll ();
			CanvasUIMgr.Instance.CanvasUI.SetActive (false);
			SceneManager.LoadScene ("Ending");
		} else {
		//広告などのミニゲーム画面を表示する
			gStageClearWindow.SetActive (true);
			gStageClearWindow.GetComponent<Transform> ().localScale = new Vector3 (1f, 1f, 1f);
		}

	}

	/// <summary>
	/// MOVIE再生
	/// </summary>
	public void OnPlayMovieReward () {
		AdMob.HideBanner ();
		OnDispMovie ();
		gStageClearWindow.SetActive (false);
		gStageClearMask.SetActive (false);
	}

	public void OnDispMovie() {
		// If no ad is ready, this moves straight to the next stage.
		if(Maio.CanShow()) {
			bMovie = true;
			Maio.Show();
		} else {
			OnNext ();
		}
	}
	/// <summary>
	/// Next
	/// </summary>
	public void OnNext() {
		// Maio's events are static. Removing the handlers here stops them referring to this object
		// after the scene changes.
		HandleUnSet ();
		// The next scene is the digits plus one, e.g. "Scene2" loads "Scene3".
		int stage = int.Parse( Regex.Replace( CanvasUIMgr.Instance.sceneName , @"[^\d]" , String.Empty ) ) + 1;
		SceneManager.LoadScene ("Scene" + stage);
	}

	// -----------------------------------------

	// 初期化処理
	public void HandleSet()
	{
		// delegate を設定
		Maio.OnInitialized         += HandleOnInitialized;
		Maio.OnChangedCanShow      += HandleOnChangedCanShow;
		Maio.OnStartAd             += HandleOnStartAd;
		Maio.OnFinishedAd          += HandleOnFinishedAd;
		Maio.OnClickedAd           += HandleOnClickedAd;
		Maio.OnClosedAd            += HandleOnClosedAd;
		Maio.OnFailed              += HandleOnFailed;

		// 起動時に mediaId を指定して、広告の初期化を行います
		Maio.Start(MaioMgr.MEDIA_ID);
	}

	void HandleUnSet() {

		Debug.Log(this + " Maio HandleUnSet");

		// delegate を解除
		Maio.OnInitialized         -= HandleOnInitialized;
		Maio.OnChangedCanShow      -= HandleOnChangedCanShow;
		Maio.OnStartAd             -= HandleOnStartAd;
		Maio.OnFinishedAd          -= HandleOnFinishedAd;
		Maio.OnClickedAd           -= HandleOnClickedAd;
		Maio.OnClosedAd            -= HandleOnClosedAd;
		Maio.OnFailed              -= HandleOnFailed;
	}


	// -----------------------------------------
	// SDK 初期化完了(Start が成功した場合に１度呼ばれる)
	public void HandleOnInitialized()
	{
		Debug.Log("Clear Maio.OnInitialized()");
	}

	// 動画広告の配信可能状態が変わったときに呼ばれる。
	// 引数の zoneId が nil だった場合は、全ての ZoneID の配信可能状態が変わったことを示す。
	public void HandleOnChangedCanShow(string zoneId, bool newValue)
	{
		Debug.LogFormat("Clear Maio.OnChangedCanShow('{0}', {1})", zoneId, newValue);
	}

	// 動画再生時に、動画再生が始まったときに呼ばれる
	public void HandleOnStartAd(string zoneId)
	{
		Debug.LogFormat("Clear Maio.OnStartAd('{0}')", zoneId);
	}

	// 動画再生時に、動画再生が終了したときに呼ばれる
	public void HandleOnFinishedAd(string zoneId, int playtime, bool skipped, string rewardParam)
	{
		Debug.LogFormat("Clear Maio.OnFinishedAd('{0}', {1}, {2}, '{3}')", zoneId, playtime, skipped, rewardParam);

		if(!skipped) {
		}
	}

	// 動画広告がクリックされたときに呼ばれる
	public void HandleOnClickedAd(string zoneId)
	{
		Debug.LogFormat("Clear Maio.OnClickedAd('{0}')", zoneId);
	}

	// 動画広告を閉じるときに呼ばれる
	public void HandleOnClosedAd(string zoneId)
	{
		Debug.LogFormat("Clear Maio.OnClosedAd('{0}')", zoneId);
		// Closing a played video is what advances to the next stage.
		OnNext ();
	}

	// SDK エラー時に呼ばれる。
	// e.g. zoneId: None なし, [reason]: NotExistZone ZoneIDがない、NotReady 準備できてない, ClosedByUser 閉じた
	public void HandleOnFailed(string zoneId, Maio.FailReason reason)
	{
		// nilを出力しようとすると赤文字で出ちゃうのでw
		Debug.LogFormat("Clear Maio.OnFailed({0}, {1})", zoneId == null ? "null" : "'" + zoneId + "'", reason);
		// A failed video also advances, so an ad error never blocks progress; a failure before the
		// video is asked for (such as at Start) leaves the clear sequence running.
		if (bMovie) OnNext ();
	}

}
