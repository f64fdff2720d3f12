/*
 * An image control that finds its child Image at Start and can stretch it to the screen size.
 * NSize and NColor keep their own stored values. Setting either one to a new value stores it and
 * calls a virtual hook, and NColor also pushes the colour to the Image.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[AddComponentMenu("NFrame/NI/Image")]
public class NIImage : NIControl
{
    public Image mUIControl;
    public RectTransform mRect;
    public bool AsScreenSize = false;

    protected Vector2 mNSize;
    protected Color mNColor;

    override protected void Start()
    {
        base.Start();

        mUIControl = transform.GetComponentInChildren<Image>();

        if (mUIControl != null)
        {
            mRect = mUIControl.transform as RectTransform;

            if (AsScreenSize == true)
            {
                // sizeDelta equals the rect's size only when the anchors are not stretched. On a
                // 1920 by 1080 screen it becomes (1920, 1080).
                mRect.sizeDelta = new Vector2(Screen.width, Screen.height);
            }
        }
    }

    protected override bool HandleMessage(int _MessageID, string _Sender, string _Reciver, int _L, int _H, object _Data)
    {
        if (base.HandleMessage(_MessageID, _Sender, _Reciver, _L, _H, _Data) == true)
        {
            switch (_MessageID)
            {
                default:
                    break;
            }
        }
        return true;
    }

    protected override void InterestAdd(ref List<int> _ListOfID)
    {
        base.InterestAdd(ref _ListOfID);

        _ListOfID.Add(3014);
        _ListOfID.Add(3016);
    }

    public Vector2 NSize
    {
        get { return mNSize; }
        set
        {
            SetNSize(value);
        }
    }

    /// <summary>
    /// Setting the same size again returns early, so OnReSize runs only on real changes. NSize
    /// never resizes the Image itself.
    /// </summary>
    protected void SetNSize(Vector2 _size)
    {
        if (mNSize == _size)
        {
            return;
        }

        mNSize = _size;

        OnReSize(mNSize);
    }

    virtual protected void OnReSize(Vector2 _new)
    { 
    }

    public Color NColor
    {
        get { return mNColor; }
        set
        {
            SetNColor(value);
        }
    }

    protected void SetNColor(Color _color )
    {
        if (mNColor == _color)
        {
            return;
        }

        mNColor = _color;

        if (mUIControl != null)
        {
            mUIControl.color = mNColor;
        }

        OnReColor(mNColor);
    }

    virtual protected void OnReColor(Color _new)
    { 
    }
}
