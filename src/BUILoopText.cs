/*
 * Scrolls a Text to the left when it is wider than its parent. Assigning new text stops any
 * scroll, restores the start position, writes the text and schedules SuitAnim 0.2 s later.
 * SuitAnim starts textruner only if this RectTransform is wider than the parent's rect. textruner
 * then moves the text left at Speed units per second for ShowingTime seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// UI滚动显示文本
/// </summary>
public class BUILoopText : MonoBehaviour
{
    public float Speed = 20f;
    public float ShowingTime = 5;
    public float Delay = 0;
    public Text Control;
    protected string mText;
    protected float FiexWidth;
    protected Coroutine mRunner;
    protected Vector3 mStartPos;

    public string Text
    {
        get { return mText; }
        set
        {
            if (value != mText)
                SetText(value);
        }
    }

    public Color Color
    {
        get { return Control.color; }
        set { Control.color = value; }
    }

    void Awake()
    {
        Control = GetComponent<Text>();
    }

    protected void SetText(string _v)
    {
        if (Control == null)
        {
            return;
        }

        if (string.IsNullOrEmpty(_v))
        {
            _v = "";
        }

        if (mRunner != null)
        {
            StopCoroutine(mRunner);
            transform.localPosition = mStartPos;
            mRunner = null;
        }
        // Cancelling first means several sets within 0.2 s leave only one pending SuitAnim.
        CancelInvoke("SuitAnim");
        Control.text = _v;
        Invoke( "SuitAnim",0.2f);
    }

    private void SuitAnim()
    {
        var _FiexWidth = (transform.parent as RectTransform).rect.width;
        if (transform is RectTransform)
        {
            if ((transform as RectTransform).rect.width > _FiexWidth)
            {
                // The position is saved before scrolling so the next SetText can put the text
                // back.
                mStartPos = transform.localPosition;
                mRunner = StartCoroutine(textruner());
            }
        }
    }

    IEnumerator textruner()
    {
        yield return 1;
        float _init = Time.time;
        var _last = Time.time;
        Vector3 _speed = new Vector3(-1 * Speed, 0, 0);
        while (Time.time - _init < ShowingTime)
        {
            // The step uses the time since the last frame, so Speed 20 over 5 s moves the text
            // about 100 units left. The text stays shifted when the loop ends.
            transform.localPosition += _speed * (Time.time - _last);
            _last = Time.time;
            yield return 0;
        }
    }
}
