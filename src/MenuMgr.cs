/*
 * Drives the in-game menu, including the menu, hint, help and other-titles popups, the sound
 * toggle, and scene changes with ads around them. Most actions first close the event and item
 * popups so only one overlay stays open. Start must run first, since it looks up the ad manager
 * that other handlers call.
 */
using UnityEngine;
using UnityEngine.UI;
  
public class MenuMgr : MonoBehaviour {

	public WebViewMgr	 webviewM;
	public PopupMgr MenuPopupM;
	public PopupMgr HintPopupM;
	public Text HintText;
	public PopupMgr HelpPopupM;
	public PopupMgr OtherPopupM;
	public Toggle toggleSound;
	public GameObject gMenuPanel;
	AdMobMgr AdMob;
	void Start () {

		AdMob = GameObject.Find ("AdMobMgr").GetComponent<AdMobMgr> ();
		AdMob.RequestInterstitial ();

		int resultCode = PlayerPrefs.GetInt ("setSound");
		// A stored 2 means sound off; any other value, including 0 for a missing key, shows the
		// toggle on.
		toggleSound.isOn = (resultCode == 2)?false:true;
	}

	void Update () {
		
	}

    public HintMgr HintM;

	bool isMenuOpen;

	void CloseOtherPopup()
	{
		// Looked up by name on each call, so both panels must be active in the scene or Find
		// returns null.
		PopupMgr popupMgrEvent = GameObject.Find ("EventPopupPanel").GetComponent<PopupMgr>();
		PopupMgr popupMgrItem = GameObject.Find ("ItemPopupPanel").GetComponent<PopupMgr>();

		popupMgrEvent.PopupPlayReverse ();
		popupMgrItem.PopupPlayReverse ();
	}

	#region ゲームエンド クリア結果画面
	public void OnStageClear(){
	}
	#endregion

	#region  制御
	public	void		OnMenuButton(){
		MenuPopupM.PopupPlay (PopupMgr.POPUP.MENU);
	}

	public		void	OnTitle(){
		CloseOtherPopup ();
		ChangeScene ("Title");
		AdMob.ShowInterstitial();
	}

	public		void	OnHint(){
		CloseOtherPopup ();
		HintText.text = "短い動画を視聴して\n";
		HintText.text += "ヒントを見ますか？";
		HintPopupM.PopupPlay (PopupMgr.POPUP.HINT);

		HintM.HandleSet ();
	}

	public		void	OnHintClose(){
		HintM.HandleUnSet ();
	}

	public		void	OnStageSelect(){

		ChangeScene ("SelectScene");
		AdMob.ShowInterstitial();
	}

	public		void	OnHelp(){
		CloseOtherPopup ();
		HelpPopupM.PopupPlay (PopupMgr.POPUP.HINT);
	}

	public		void	OnReview(){

		Application.OpenURL("https://play.google.com/store/apps/details?id=jp.co.lanledor.escapebonobono");
	}

	void			SetWebView(string url){
		Debug.Log ("SetWebView https://lanledor-appli.jp/escGames/other_title/android/index.html");
		webviewM.ShowWebView ("https://lanledor-appli.jp/escGames/other_title/android/index.html", 50, 230, 50, 220);
	}

	public		void	OnOther(){
		CloseOtherPopup ();
		// On open the banner is hidden and the web view shown; on close the banner is requested
		// again.
		OtherPopupM.OpenAction.Add(AdMob.HideBanner);
		OtherPopupM.OpenAction.Add(otherWebview);
		OtherPopupM.CloseAction.Add(AdMob.RequestBanner);
		OtherPopupM.PopupPlay (PopupMgr.POPUP.MENU);
	}

	void otherWebview(){
		
		SetWebView ("https://lanledor-appli.jp/escGames/other_title/android/index.html");
	}

	public		void	OnSoundSet(){
		// Writes 1 for on and 2 for off, the values Start reads back, then passes true or false to
		// PlayBGM to match.
		int result = toggleSound.isOn ? 1 : 2 ;
		PlayerPrefs.SetInt ("setSound", result);

		if (result == 2) {
			SoundMgr.Instance.PlayBGM (false, SoundID.BGM_MENU);
		} else {
			SoundMgr.Instance.PlayBGM (true, SoundID.BGM_MENU);
		}
	}
	#endregion



	public		void	ChangeScene (string sceneName)
	{
		// Tears down the banner, open popups, dropped item images and the cloned UI canvas (only
		// if found) before loading the new scene.
		AdMob.DesBanner();
		CloseOtherPopup ();
		CanvasUIMgr.Instance.DestroyDropItemImageAll();
		GameObject g = GameObject.Find ("CanvasUI(Clone)");
		if (g != null) {
			Destroy (g);
		}
	
		UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
	}
}
