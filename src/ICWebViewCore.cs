// The maker's web-view component: shows, hides and talks to the page through the web-view plugin (WebMediator).
using UnityEngine;

public class ICWebViewCore : MonoBehaviour
{
    public int MarginLeft;
    public int MarginTop;
    public int MarginRight;
    public int MarginBottom;

    /// <summary>
    /// Loads the url into the view inside this component's margins and shows it.
    /// </summary>
    public void Show(string url)
    {
        WebMediator.SetMargin(MarginLeft, MarginTop, MarginRight, MarginBottom);
        WebMediator.LoadUrl(url);
        WebMediator.Show();
    }

    /// <summary>
    /// Hides the view; a non-null url is loaded into it for the next showing.
    /// </summary>
    public void Hide(string url)
    {
        WebMediator.Hide();
        if (url != null)
        {
            WebMediator.LoadUrl(url);
        }
    }

    public bool IsVisible()
    {
        return WebMediator.IsVisible();
    }

    /// <summary>
    /// Next message the page sent, or null when none is waiting.
    /// </summary>
    public WebMediatorMessage PollMessage()
    {
        return WebMediator.PollMessage();
    }

    public void CallJavascript(string method, string arg)
    {
        WebMediator.CallJavascript(method, arg);
    }
}
