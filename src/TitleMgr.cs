using UnityEngine;
using uTools;
using UnityEngine.SceneManagement;

public class TitleMgr : MonoBehaviour {

	/// <summary>
	/// スクリーンタップ時にアニメーションするオブジェクト
	/// </summary>
	public GameObject gTitle;

	/// <summary>
	/// AdMob表示用
	/// </summary>
	AdMobMgr admob;

	// Use this for initialization
	void Start () {
		SoundMgr.Instance.PlayBGM (true, SoundID.BGM_MENU);
		admob = GameObject.Find ("AdMobMgr").GetComponent<AdMobMgr> ();
		admob.ShowBanner ();
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// ゲーム開始ボタンクリック
	/// </summary>
	public void OnStart () {
		int clearStage = PlayerPrefs.GetInt ("clearStage");

		// A clearStage of 0 (never cleared or unset) opens Opening. Otherwise play resumes after
		// the furthest cleared stage, e.g. 2 loads Scene3.
		int stage = clearStage == 0 ? 0 : clearStage + 1;

		if(stage == 0)
		{
			SceneManager.LoadScene( "Opening" );
			AdBrixManager.Instance.AdbrxfirstTimeExperience( "Opening" );
		} else {

			//バグ防止用
			if (stage > 5) {
				stage = 5;
			}
			SceneManager.LoadScene ("Scene" + stage);
			AdBrixManager.Instance.AdbrxfirstTimeExperience ("Scene" + stage);
		}

	}

	/// <summary>
	/// ステージからゲームを始める
	/// 1. ステージセレクト画面に遷移ボタン追加
	/// </summary>
	public void OnSelectStage()
	{
		AdBrixManager.Instance.AdbrxfirstTimeExperience ("SelectScene");
		SceneManager.LoadScene ("SelectScene");
	}

	public void OnNext()
	{
		SceneManager.LoadScene ("Scene1");
	}
}
