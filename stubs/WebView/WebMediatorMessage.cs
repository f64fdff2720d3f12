// Stand-in for the web-view plugin's WebMediatorMessage: a message the page sent to Unity ("unity:path?key=value&...").
using System;
using System.Collections;

public class WebMediatorMessage
{
    public string path;
    public Hashtable args;

    /// <summary>Parses "path?k=v&amp;k2=v2" (an optional "unity:" scheme is dropped; values are URL-decoded).</summary>
    public WebMediatorMessage(string rawMessage)
    {
        string s = rawMessage ?? string.Empty;
        if (s.StartsWith("unity:", StringComparison.Ordinal)) s = s.Substring(6);
        args = new Hashtable();
        int q = s.IndexOf('?');
        path = Decode(q < 0 ? s : s.Substring(0, q));
        if (q < 0) return;
        foreach (string pair in s.Substring(q + 1).Split('&'))
        {
            if (pair.Length == 0) continue;
            int e = pair.IndexOf('=');
            if (e < 0) args[Decode(pair)] = string.Empty;
            else args[Decode(pair.Substring(0, e))] = Decode(pair.Substring(e + 1));
        }
    }

    static string Decode(string s)
    {
        return Uri.UnescapeDataString(s.Replace('+', ' '));
    }
}
