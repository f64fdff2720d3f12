/*
 * Central router for web calls. Awake registers each child ICWebPage under its Function, loads or
 * creates the player's account and nickname in PlayerPrefs, and records the network type. Request
 * looks up the page for a requester's Function and queues the request there, so Awake must have
 * run and set CENTER first.
 */
using UnityEngine;
using System.Collections.Generic;

public enum ICNetState
{
    wsWIFI
    , wsMobile
    , wsNone
}

public class ICWebCenter : MonoBehaviour {

    /// <summary>
    /// 账户的唯一名称
    /// </summary>
    public string ACC = string.Empty;
    /// <summary>
    /// 昵称
    /// </summary>
    public string NICKY = string.Empty;
    /// <summary>
    /// 米站中的用户ID
    /// </summary>
    public string MZUserId;
    /// <summary>
    /// 米站中的用户名
    /// </summary>
    public string MZUserName;
    /// <summary>
    /// 米站验证签名
    /// </summary>
    public string MZSign;

    public string SP = "YOUR_SP_ID";
    public string KEY = "YOUR_API_KEY";

    public float MaxWait = 10;
    public ICNetState NetSate;
    public static ICWebCenter CENTER;

    public string ServerID = "1";
    public string ServerName = "倒霉熊";
    public int RoleLevel = 1;

    protected Dictionary<string, ICWebPage> mPages = new Dictionary<string, ICWebPage>();
    /// <summary>
    /// Returns null for an unregistered function instead of throwing.
    /// </summary>
    public ICWebPage this[string _funcion]
    {
        get
        {
            if (mPages.ContainsKey(_funcion)) { return mPages[_funcion]; }
            return null;
        }
    }
	// Use this for initialization
	void Awake () {
        CENTER = this;
        ICWebPage[] pages = GetComponentsInChildren<ICWebPage>();
        foreach (ICWebPage p in pages)
        {
            // Pages with an empty Function are skipped, and on a duplicate Function the first page
            // found keeps the slot.
            if (!string.IsNullOrEmpty(p.Function) && !mPages.ContainsKey(p.Function))
            {
                mPages.Add(p.Function, p);
            }
        }
        string _ACC = PlayerPrefs.GetString("ICIDNO_DMX");
        if (string.IsNullOrEmpty(_ACC))
        {
            ACC = SystemInfo.deviceUniqueIdentifier;
            // Random.Range with ints excludes the upper bound, so the suffix runs from 10000 to
            // 99998 and the nickname is always DMX plus five digits.
            NICKY = string.Format("DMX{0:D5}", Random.Range(10000, 99999));
            PlayerPrefs.SetString("ICIDNO_DMX", ACC);
            PlayerPrefs.SetString("ICIDNO_DMX_NICKY", NICKY);
            PlayerPrefs.Save();
        }
        else
        {
            ACC = _ACC;
            NICKY = PlayerPrefs.GetString("ICIDNO_DMX_NICKY");
            // A stored account with no saved nickname gets a fresh nickname, saved the same way as
            // on first run.
            if (string.IsNullOrEmpty(NICKY))
            {
                NICKY = string.Format("DMX{0:D5}", Random.Range(10000, 99999));
                PlayerPrefs.SetString("ICIDNO_DMX_NICKY", NICKY);
                PlayerPrefs.Save();
            }
        }

        // Reachability is read only here, so later changes in connectivity don't update NetSate.
        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            NetSate = ICNetState.wsMobile;
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            NetSate = ICNetState.wsWIFI;
        }
        else
        {
            NetSate = ICNetState.wsNone;
        }
    }

    public static int Request(ICWebRequester _req)
    {
        // Returns 1 once the request is queued on the page, and 0 when no page handles the
        // function.
        ICWebPage _page = CENTER[_req.Function];
        if (_page != null)
        {
            _page.PageOpen(_req);
            return 1;
        }
        return 0;
    }
}
