/*
 * Controls the opening and ending screens. On start it fills the text view for the opening scene
 * and reports the scene name to an analytics manager. Buttons lead to the title, to the first
 * stage, or to a recommendation popup that swaps the banner for a web view.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenAndEndingMgr : MonoBehaviour {

	public Text gViewTextContent;
	public PopupMgr gReccomendPopup;
	public WebViewMgr webviewM;
	AdMobMgr AdMob;

	void Start () {
		AdMob = GameObject.Find ("AdMobMgr").GetComponent<AdMobMgr> ();
		SetTextView ();
	}
	
	void Update () {
		
	}
	public void SetTextView()
    {
		string SceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name;

		string path = "NoneText";

		// Only the opening scene loads text; other scenes keep whatever the view already holds.
		if (SceneName == "Opening") {
			path = "OpeningText";
            TextAsset TextObj = Resources.Load(path) as TextAsset;
            gViewTextContent.text = TextObj.ToString();
        }
		AdBrixManager.Instance.AdbrxfirstTimeExperience (SceneName);
    }

	public void	OnTitle(){
		UnityEngine.SceneManagement.SceneManager.LoadScene("Title");
	}

	public void	OnNext(){
		UnityEngine.SceneManagement.SceneManager.LoadScene("Scene1");
	}

	public void OnRecommend(){

		gReccomendPopup.OpenAction.Add(AdMob.HideBanner);
		gReccomendPopup.OpenAction.Add(SetWebView);
		gReccomendPopup.CloseAction.Add(AdMob.RequestBanner);
		gReccomendPopup.PopupPlay (PopupMgr.POPUP.MENU);
	}

	void			SetWebView(){
		Debug.Log ("SetWebView https://lanledor-appli.jp/escGames/other_title/android/index.html");
		webviewM.ShowWebView ("https://lanledor-appli.jp/escGames/other_title/android/index.html", 50, 230, 50, 220);
	}
}
