/*
 * Animates a displayed integer so it rolls toward a target value. Setting Num calls SetNum, which
 * works out a signed rate per second. FixedUpdate then steps the float mNowNum toward mNum on
 * every physics tick and passes its truncated integer to the overridable TextNumSet. While the
 * value rolls, an AudioSource found on the same object plays, and the control returned by
 * GetTextControl can pulse in scale. ResetNum jumps straight to a value without rolling.
 * BUIRockNum_Text writes the number, with a prefix and a postfix, into a Text on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUIRockNum : MonoBehaviour
{

    #region Unity Expand
    public int Speed = 10;
    public float MaxTime = 1.5f;
    public float AnimZoom = 2;
    public int Num
    {
        get
        {
            return mNum;
        }
        set
        {
            SetNum(value);
        }
    }
    protected float mNowNum;
    protected int mNum = -1;
    protected AudioSource mNumUp;
    public bool Running;

    public bool NeedAnimForChange;
    #endregion

    #region Using Mothed
    #endregion


    #region inline
    protected float dSpeed;

    private float _needBFrom;

    private float _last;
    // Use this for initialization
    protected virtual void Awake()
    {
        mNumUp = GetComponent<AudioSource>();
        if (mNumUp != null)
        {
            mNumUp.Stop();
        }
    }

    /// <summary>
    /// The rate is chosen so a roll never takes longer than MaxTime. With Speed 10 and MaxTime 1.5,
    /// going from 0 to 30 would take 3 s, so dSpeed becomes 30 / 1.5 = 20 per second. Going from 0
    /// to 5 takes 0.5 s, so dSpeed stays at 10. Passing the current target again returns early and
    /// keeps the running rate.
    /// </summary>
    protected void SetNum(int _num)
    {
        if (mNum == _num)
        {
            return;
        }
        mNum = _num;
        var tmpdif = mNum - mNowNum;
        float time = Mathf.Abs(tmpdif) / Speed;
        if (time > MaxTime)
        {
            dSpeed = Mathf.Abs(tmpdif) / MaxTime;
        }
        else
        {
            dSpeed = Speed;
        }

        // The sign is applied last, so FixedUpdate can add dSpeed directly when counting up or
        // down.
        dSpeed = (tmpdif > 0 ? 1 : -1) * dSpeed;
    }

    /// <summary>
    /// Target and current value are set together. FixedUpdate then sees no gap, and the text
    /// changes at once, with no roll or sound.
    /// </summary>
    public void ResetNum(int _num)
    {
        mNum = _num;
        mNowNum = _num;
        TextNumSet((int)mNowNum);
    }

    void FixedUpdate()
    {
        if (mNum != (int)mNowNum)
        {
            if (NeedAnimForChange)
            {
                // While a change is pending, each tick grows the text through PlayAnimA. Once the
                // values match, the else branch shrinks it back through PlayAnimB.
                _needBFrom = Time.time;
                PlayAnimA();
            }

            //检查是否需要进行速度修正
            if (Mathf.Abs(mNum - (int)mNowNum) > dSpeed * Time.fixedDeltaTime
                && !(dSpeed > 0 && mNowNum > mNum)
                && !(dSpeed < 0 && mNowNum < mNum))
            {
                // This step is reached only while the gap is larger than dSpeed times the fixed
                // step and mNowNum has not passed mNum in the direction of dSpeed. For example,
                // dSpeed 20 with a 0.02 s step adds 0.4 per tick.
                Running = true;
                mNowNum += dSpeed * Time.fixedDeltaTime;
                if (mNumUp != null)
                {
                    if (!mNumUp.isPlaying)
                    {
                        mNumUp.Play();
                    }
                }
            }
            else
            {
                Running = false;
                // Snapping to the exact target ends the roll and stops the sound, so a fractional
                // step never overshoots.
                mNowNum = mNum;
                if (mNumUp != null)
                {
                    mNumUp.Stop();
                }
            }

            TextNumSet((int)mNowNum);
        }
        else
        {
            mNowNum = mNum;
            Running = false;
            if (NeedAnimForChange)
            {
                PlayAnimB();
            }
            if (mNumUp != null)
            {
                mNumUp.Stop();
            }
        }
    }

    /// <summary>
    /// This hook receives the truncated current value. The base class does nothing with it; the
    /// subclass writes it into its Text.
    /// </summary>
    protected virtual void TextNumSet(int _num)
    {
    }

    /// <summary>
    /// The returned control's transform is scaled by the pulse animations. Returning null turns
    /// both animations off.
    /// </summary>
    protected virtual MonoBehaviour GetTextControl()
    {
        return null;
    }

    /// <summary>
    /// Each call adds 0.1 to every scale axis until x reaches AnimZoom, then clamps it there. Going
    /// from 1 to the default 2 takes about 10 ticks.
    /// </summary>
    void PlayAnimA()
    {
        Transform tmpAnimTransfrom = null;
        if (GetTextControl() != null)
        {
            tmpAnimTransfrom = GetTextControl().transform;
        }
        if (tmpAnimTransfrom == null)
            return;

        if (tmpAnimTransfrom.localScale.x < AnimZoom)
        {
            tmpAnimTransfrom.localScale += Vector3.one * 0.1f;
        }
        else
        {
            tmpAnimTransfrom.localScale = Vector3.one * AnimZoom;
            return;
        }
    }

    /// <summary>
    /// Each call takes 0.1 off every scale axis until x is 1 or less, then sets the scale back to
    /// one.
    /// </summary>
    void PlayAnimB()
    {
        Transform tmpAnimTransfrom = null;
        if (GetTextControl() != null)
        {
            tmpAnimTransfrom = GetTextControl().transform;
        }
        if (tmpAnimTransfrom == null)
        {
            return;
        }

        if (tmpAnimTransfrom.localScale.x > 1)
        {
            tmpAnimTransfrom.localScale -= Vector3.one * 0.1f;
        }
        else
        {
            tmpAnimTransfrom.localScale = Vector3.one;
        }
    }
    #endregion
}

[RequireComponent(typeof(Text))]
public class BUIRockNum_Text : BUIRockNum
{
    public Text UIText;
    public string Prefix = "";
    public string Postfix = "";
    public int AlignBit = 2;
    public ICSoundEFF SDD_NewText;

    /// <summary>
    /// The target is set to 0 and "0" is shown. This matches mNowNum's starting 0, so FixedUpdate
    /// starts idle.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        UIText = GetComponent<Text>();
        mNum = 0;
        if (UIText != null)
        {
            UIText.text = mNum.ToString();
        }
    }

    protected override MonoBehaviour GetTextControl()
    {
        return UIText;
    }
    
    protected override void TextNumSet(int _num)
    {
        if (UIText != null)
        {
            // Compares against the full shown text, so the sound plays only when it changes.
            if (UIText.text != Prefix + _num.ToString() + Postfix)
            {
                ICSpeaker.SOUND.PlaySound(SDD_NewText);
                UIText.text =  Prefix + _num.ToString() + Postfix;
            }
        }
    }
}
