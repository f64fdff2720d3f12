// Stand-in for the LinkImageText hyperlink text script (a UI Text whose <a href=...>...</a> links raise onHrefClick).
// No text is drawn: the shown text lies on one line from the object's position, fontSize pixels a character,
// and a pointer click on a link's characters raises onHrefClick with its href.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LinkImageText : Text, IPointerClickHandler
{
    [Serializable]
    public class HrefClickEvent : UnityEvent<string> { }

    /// <summary>One link: its href, the text it shows, and where that text sits in OutputText.</summary>
    public class HrefInfo
    {
        public string href;
        public string name;
        public int startIndex;
        public int endIndex;
    }

    static readonly Regex HrefRegex = new Regex("<a\\s+href\\s*=\\s*(?:\"([^\"]*)\"|'([^']*)'|([^>\\s]+))\\s*>(.*?)</a>", RegexOptions.Singleline);

    [SerializeField]
    HrefClickEvent m_OnHrefClick = new HrefClickEvent();

    string parsedFrom;
    string outputText = string.Empty;
    List<HrefInfo> hrefInfos = new List<HrefInfo>();

    public HrefClickEvent onHrefClick
    {
        get { if (m_OnHrefClick == null) m_OnHrefClick = new HrefClickEvent(); return m_OnHrefClick; }
        set { m_OnHrefClick = value; }
    }

    /// <summary>The text as shown: each link replaced by the text it shows.</summary>
    public string OutputText
    {
        get { Parse(); return outputText; }
    }

    /// <summary>The links in text, in order.</summary>
    public IList<HrefInfo> Links
    {
        get { Parse(); return hrefInfos.AsReadOnly(); }
    }

    /// <summary>The screen point of the middle of a link's shown text.</summary>
    public Vector2 PointOf(HrefInfo link)
    {
        Vector3 p = transform.position;
        return new Vector2(p.x + (link.startIndex + link.endIndex) * 0.5f * Mathf.Max(1, fontSize), p.y);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Parse();
        float at = (eventData.position.x - transform.position.x) / Mathf.Max(1, fontSize);
        foreach (HrefInfo info in hrefInfos)
        {
            if (at < info.startIndex || at >= info.endIndex) continue;
            onHrefClick.Invoke(info.href);
            return;
        }
    }

    void Parse()
    {
        string source = text ?? string.Empty;
        if (source == parsedFrom && hrefInfos != null) return;
        if (hrefInfos == null) hrefInfos = new List<HrefInfo>();
        parsedFrom = source;
        hrefInfos.Clear();
        StringBuilder sb = new StringBuilder();
        int last = 0;
        foreach (Match m in HrefRegex.Matches(source))
        {
            sb.Append(source, last, m.Index - last);
            Group g = m.Groups[1].Success ? m.Groups[1] : m.Groups[2].Success ? m.Groups[2] : m.Groups[3];
            HrefInfo info = new HrefInfo { href = g.Value, name = m.Groups[4].Value, startIndex = sb.Length };
            sb.Append(info.name);
            info.endIndex = sb.Length;
            hrefInfos.Add(info);
            last = m.Index + m.Length;
        }
        sb.Append(source, last, source.Length - last);
        outputText = sb.ToString();
    }
}
