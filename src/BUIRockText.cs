/*
 * Shows text with a typewriter effect. Setting Text, or calling SetTextWithCallCallBack, clears
 * the Text, turns each '|' into a line break and stores the string. If the object is active in the
 * hierarchy, it also restarts textruner. textruner waits Delay, reveals one more character every
 * 1/Speed seconds, waits ShowingTime and then calls the stored callback, if any. While the object
 * is inactive, the string is only stored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[RequireComponent(typeof(Text))]
public class BUIRockText : MonoBehaviour
{
    #region 定义
    public float Speed = 10f;
    public float ShowingTime = 10f;
    public float Delay = 0;

    public string Text
    {
        get { return mText; }
        set
        {
            if (value != mText)
                SetText(value);
        }
    }
    public Text Control;
    public Color Color
    {
        get { return Control.color; }
        set { Control.color = value; }
    }
    protected string mText;
    #endregion

    #region 事件
    void Awake()
    {
        Control = GetComponent<Text>();
    }

    protected void SetText(string _v)
    {
        if (Control == null)
            return;
        if (string.IsNullOrEmpty(_v))
        {
            _v = "";
        }

        Control.text = "";
        _v = _v.Replace('|', '\n');
        // The stored string already has its line breaks. A value containing '|' therefore never
        // equals it, and assigning that value again replays the effect.
        mText = _v;
        if (gameObject.activeInHierarchy)
        {
            StopAllCoroutines();
            StartCoroutine(textruner());
        }
    }

    private UnityAction m_Action;

    /// <summary>
    /// 带回调运行
    /// </summary>
    /// <param name="_v"></param>
    public void SetTextWithCallCallBack(string _v, UnityAction OnDescShowFinished = null)
    {
        if (Control == null)
            return;
        // The callback is replaced on every call here. Plain SetText keeps the previous callback,
        // so it also fires after later texts.
        m_Action = OnDescShowFinished;
        Control.text = "";
        _v = _v.Replace('|', '\n');
        mText = _v;
        if (gameObject.activeInHierarchy)
        {
            StopAllCoroutines();
            StartCoroutine(textruner());
        }
    }

    IEnumerator textruner()
    {
        yield return new WaitForSeconds(Delay);
        int len = mText.Length;
        for (int i = 1; i <= len; i++)
        {
            if (Control.text != null)
            {
                Control.text = mText.Substring(0, i);
            }
            // Speed 10 gives 0.1 s per character, so 20 characters take 2 s.
            yield return new WaitForSeconds(1 / Speed);
        }

        yield return new WaitForSeconds(ShowingTime);

        //此变量为回调函数，用于本文字播放结束以后回调上一次注册的方法
        if (m_Action != null)
        {
            m_Action();
        }
    }
    #endregion
}
