// Stand-in for the web-view plugin's WebMediator: no native web view, holds the URL, margins, visibility and the message queues.
using System.Collections.Generic;

public static class WebMediator
{
    static readonly Queue<WebMediatorMessage> messages = new Queue<WebMediatorMessage>();
    static bool visible;

    public static string Url { get; private set; }
    public static int MarginLeft { get; private set; }
    public static int MarginTop { get; private set; }
    public static int MarginRight { get; private set; }
    public static int MarginBottom { get; private set; }

    /// <summary>Every CallJavascript made: (method, argument), oldest first.</summary>
    public static readonly List<KeyValuePair<string, string>> JavascriptCalls = new List<KeyValuePair<string, string>>();

    public static void LoadUrl(string url)
    {
        Url = url;
    }

    public static void SetMargin(int left, int top, int right, int bottom)
    {
        MarginLeft = left;
        MarginTop = top;
        MarginRight = right;
        MarginBottom = bottom;
    }

    public static void Show()
    {
        visible = true;
    }

    public static void Hide()
    {
        visible = false;
    }

    public static bool IsVisible()
    {
        return visible;
    }

    /// <summary>Next message the page sent, or null when none is waiting.</summary>
    public static WebMediatorMessage PollMessage()
    {
        return messages.Count > 0 ? messages.Dequeue() : null;
    }

    public static void CallJavascript(string method, string arg)
    {
        JavascriptCalls.Add(new KeyValuePair<string, string>(method, arg));
    }

}
