/*
 * Downloads text from a URL and reports it through mOnLoaded as a success flag plus the text. Two
 * timeouts guard the download: the coroutine's own MaxWait check, and an Invoke of TimeWait at
 * MaxWait + 0.2 s that stops all coroutines and reports failure.
 */
using UnityEngine;
using System.Collections;

public class ICWebText : MonoBehaviour {

    /// <summary>
    /// 加载内容
    /// </summary>
    public string Text;

    public string URL;

    public float MaxWait = 3.0f;
    public CALLBACKWebLoad mOnLoaded;
    public void Load(string _url, CALLBACKWebLoad _onload)
    {
        URL = _url;
        mOnLoaded = _onload;
        if (!string.IsNullOrEmpty(URL))
        {
            StartCoroutine(Loader());
        }
        // Scheduled even when URL is empty, so an empty URL still gets a failure callback after
        // the wait.
        Invoke("TimeWait", MaxWait + 0.2f);
    }

    void TimeWait()
    {
        StopAllCoroutines();
        if (mOnLoaded != null)
        {
            mOnLoaded(false, string.Empty);
        }
    }

    private IEnumerator Loader()
    {
        float _A = Time.time;
        WWW www = new WWW(URL);
        yield return www;

        while (!www.isDone)
        {
            if (Time.time - _A > MaxWait)
            {
                if (mOnLoaded != null) { mOnLoaded(false, string.Empty); }
                CancelInvoke();
                yield break;
            }
            yield return 0;
        }
        if (www.isDone && string.IsNullOrEmpty(www.error))
        {
            if (!string.IsNullOrEmpty(www.text))
            {
                Text = www.text;

                // CancelInvoke without a name drops every pending Invoke on this component,
                // including TimeWait.
                CancelInvoke();
                if (mOnLoaded != null) { mOnLoaded(true, Text); }
            }
            else
            {
                CancelInvoke();
                if (mOnLoaded != null) { mOnLoaded(false, Text); }
            }
            yield return 0;
        }
        else { CancelInvoke(); if (mOnLoaded != null) { mOnLoaded(false, Text); } }
        yield return 1;
    }
}
