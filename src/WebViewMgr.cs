using UnityEngine;

/// <summary>
/// The in-app web view. There is no native web view here: it keeps the page and its margins and
/// shows its view object, which the host prints.
/// </summary>
public class WebViewMgr : MonoBehaviour
{
    public string url;
    public int left, top, right, bottom;

    public void ShowWebView(string url, int left, int top, int right, int bottom)
    {
        this.url = url;
        this.left = left;
        this.top = top;
        this.right = right;
        this.bottom = bottom;
        gameObject.SetActive(true);
    }
}
