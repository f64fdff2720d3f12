using UnityEngine;
using UnityEngine.UI;

public class ICWebView : MonoBehaviour
{

    public ICWebViewCore WebCore;


	/// Start connection to the url by WebCore.Show(url)
	protected void OpenWeb(string url)
    {
        WebCore.Show(url);
    }
	
	/// Hide webView in scene through WebCore.Hide(nil).
    protected void CloseWeb()
    {
        WebCore.Hide(null);
    }

	/// This method preview receive message from web to unity by PollMessage(). 
    private void ProcessMessages()
    {
        for (; ; )
        {
            WebMediatorMessage message = WebCore.PollMessage();
            
            if(message == null)
            {
                break;
            }

            Debug.Log(message.path);
            Debug.Log(message.args[@"msg"].ToString());
        }
    }

	/// Under version preview how to send message from unity to web by using CallJavascript(string method, object arg).
    public void SendMsg()
    {
        WebCore.CallJavascript(@"callForUnity", string.Empty);
    }

	/// Receive messages from web while the webview is visible.
    protected virtual void Update()
    {
        if (WebCore.IsVisible())
        {
            ProcessMessages();
        }
    }
}
