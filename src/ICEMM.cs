/*
 * Polls a web board service and shows its messages. Start requests once, and every Request
 * reschedules itself after Duration seconds, sending the highest message number seen as _num. A
 * response with Error 0 is stored in LastResult and parsed one invoke later. OnReadRow then shows
 * each message that has content and raises _lastNum.
 */
using NL;
using NL.Message;
using NL.Web;
using System;
using UnityEngine;

[Serializable]
public class ICMessageInfo : ICWebFormatInfo
{
    public string Num;
    public string Time;
    public string Sender;
    public string Reciver;
    public string Title;
    public string Content;
}

public class ICEMM : ICWebFormater<ICMessageInfo>
{
    public BUIBoardCast UI;
    public float Duration = 5;
    /// <summary>
    /// Starts at "0" and only grows, as compared in OnReadRow.
    /// </summary>
    private string _lastNum = "0";
    public string LastResult;

    void Start()
    {
        // Requests now and again after 2 s. Each Request replaces any pending one, so only a single
        // polling chain runs, repeating every Duration.
        Request();
        Invoke("Request", 2);
    }

    void Request()
    {
        ICWebRequester req = new ICWebRequester("BoardRequest", new ICWebCallBack(OnReponse), new string[] { "_num", _lastNum });
        ICWebCenter.Request(req);
        CancelInvoke("Request");
        Invoke("Request", Duration);
    }

    void OnReponse(string url, NWResult result)
    {
        if (result.Error != 0) return;
        LastResult = result.ResultText;
        // Parsing is deferred to an Invoke instead of running inside the web callback.
        Invoke("MessageFormat", 0);
    }

    void MessageFormat()
    {
        if (string.IsNullOrEmpty(LastResult)) return;
        Init(LastResult);
    }

    protected override void OnReadRow(string _key, ICMessageInfo _info)
    {
        // Rows without content are neither shown nor counted toward _lastNum.
        if (_info == null || string.IsNullOrEmpty(_info.Content))
            return;

        if (UI != null)
            UI.ShowBorad(_info);

        // Numbers are compared numerically when both parse, otherwise as strings.
        long cur, last;
        // For example, Num "12" against last "9" compares as 12 > 9 and updates; a string
        // comparison would rank "12" below "9".
        bool numeric = long.TryParse(_info.Num, out cur) && long.TryParse(_lastNum, out last);
        if (numeric ? cur > long.Parse(_lastNum) : string.Compare(_info.Num, _lastNum) > 0)
        {
            _lastNum = _info.Num;
        }
    }
}
