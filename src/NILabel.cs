/*
 * A text label control whose text, colour and font size can be set directly or by messages 3012,
 * 3016 and 3014. Its state lives on the Text found in Awake. Each setter does nothing when there
 * is no Text or the value is unchanged; otherwise it writes the value and calls a matching virtual
 * hook. Without a Text, the getters fall back to empty text, white and size 1.
 */
using UnityEngine;
using System.Collections.Generic; 
using UnityEngine.UI;

public class NILabel : NIControl
{
    public Text mUIControl;

    protected override bool HandleMessage(int _MessageID, string _Sender, string _Reciver, int _L,int _H, object _Data)
    {
        if (base.HandleMessage(_MessageID, _Sender, _Reciver, _L,_H,_Data) == true)
        {
            switch (_MessageID)
            {
                // Any data object is turned into text with ToString, so a number 5 shows as 5.
                case 3012:
                    if (_Data != null)
                    {
                        NText = _Data.ToString();
                    }
                    break;

                case 3016:
                    if (_Data != null)
                    {
                        // These casts expect the data to be a boxed Color for 3016 and a boxed int
                        // for 3014. Any other type throws InvalidCastException.
                        NColor = (Color)_Data;
                    }
                    break;

                case 3014:
                    if (_Data != null)
                    {
                        NSize = ((int)_Data);
                    }
                    break;

                default:
                    break;
            }
        }
        return true;
    }

    protected override void InterestAdd(ref List<int> _ListOfID)
    {
        base.InterestAdd(ref _ListOfID);

        _ListOfID.Add(3012);
        _ListOfID.Add(3014);
        _ListOfID.Add(3016);
    }

    // Use this for initialization
    protected override  void Awake ()
    {
 	    base.Start();

        // Takes the first Text on this object or any of its children.
        mUIControl = transform.GetComponentInChildren<Text>();
	}

    public string NText
    {
        get
        {
            if (mUIControl != null)
            {
                return mUIControl.text;
            }

            return string.Empty;
        }
        set
        {
            SetNText(value);
        }
    }

    protected void SetNText(string _v)
    {
        if (mUIControl == null)
        {
            return;
        }

        // Compares against the current text so that unchanged text skips the hook.
        if (mUIControl.text.Equals(_v ) == true)
        {
            return;
        }

        mUIControl.text = _v;

        OnReText(_v);
    }

    protected virtual void OnReText(string _new)
    { 
    }

    public Color NColor
    {
        get
        {
            if (mUIControl != null)
            {
                return mUIControl.color;
            }

            return Color.white;
        }
        set
        {
            SetNColor(value);
        }
    }

    protected void SetNColor(Color _v)
    {
        if (mUIControl == null)
        {
            return;
        }

        if (mUIControl.color == _v)
        {
            return;
        }

        mUIControl.color = _v;

        OnReColor(_v);
    }

    protected virtual void OnReColor(Color _new)
    { 
    }

    public int NSize
    {
        get
        {
            if (mUIControl != null)
            {
                return mUIControl.fontSize;
            }

            // Returns 1 when no Text exists, and setting NSize then has no effect.
            return 1;
        }
        set
        {
            SetNSize(value);
        }
    }

    protected void SetNSize(int _v)
    {
        if (mUIControl == null)
        {
            return;
        }

        if (mUIControl.fontSize == _v)
        {
            return;
        }

        mUIControl.fontSize = _v;

        OnReSize(_v);
    }

    protected virtual void OnReSize(int _new)
    { 
    } 
}
