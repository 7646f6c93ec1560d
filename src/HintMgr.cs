using UnityEngine;
using UnityEngine.UI;
using net.maio.api;

/// <summary>
/// The hint popup's video: after a short video (or at once when none can be shown) the popup shows
/// the hint for the first step of the stage that the player has not reached yet.
/// </summary>
public class HintMgr : MonoBehaviour
{
    public Text HintText;

    public void HandleSet()
    {
        Maio.OnClosedAd += HandleOnClosedAd;
        Maio.OnFailed += HandleOnFailed;
        Maio.Start(MaioMgr.MEDIA_ID);
    }

    public void HandleUnSet()
    {
        Maio.OnClosedAd -= HandleOnClosedAd;
        Maio.OnFailed -= HandleOnFailed;
    }

    /// <summary>
    /// The hint popup's watch button.
    /// </summary>
    public void OnPlayMovie()
    {
        if (Maio.CanShow())
        {
            Maio.Show();
        }
        else
        {
            ShowHint();
        }
    }

    void HandleOnClosedAd(string zoneId)
    {
        ShowHint();
    }

    void HandleOnFailed(string zoneId, Maio.FailReason reason)
    {
        ShowHint();
    }

    /// <summary>
    /// Line i of Hint/&lt;scene&gt;, i being the first step not reached; the last line once all are.
    /// </summary>
    void ShowHint()
    {
        CanvasUIMgr canvas = CanvasUIMgr.Instance;
        TextAsset asset = Resources.Load<TextAsset>("Hint/" + canvas.sceneName);
        string[] lines = asset.ToString().Trim().Split('\n');
        int i = System.Array.IndexOf(canvas.bHintArr, false);
        if (i < 0 || i >= lines.Length)
        {
            i = lines.Length - 1;
        }
        HintText.text = lines[i].Trim();
    }
}
