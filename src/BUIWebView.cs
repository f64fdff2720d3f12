/*
 * Web page panel built on ICWebView. Start resets the scale and opens URL, so a URL stored by Open
 * takes effect only if Open runs before Start. Close shuts the page and destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUIWebView : ICWebView
{
    public Text Caption;

    public string URL = "http://game.example/welcome.html";

    #region Unity methods

    // Use this for initialization
    void Start()
    {
        transform.localScale = Vector3.one;
        OpenWeb(URL);
    }
    #endregion

    public void Open(string _url,string _caption)
    {
        URL = _url;
        if (Caption != null)
        {
            Caption.text = _caption;
        }


    }

    public void Close()
    {
        CloseWeb();
        Destroy(gameObject);
    }
}
