/*
 * Scene window manager: Awake publishes the instance as the static ROOT, and Start picks the
 * default window, preferring BBase.MY.DefaultWindow, which it then resets to EDT_None. Open asks
 * the overridable GetWindow for a window and hands it to SetNow, which closes the current one,
 * passes its close time as the new window's open delay, and shows the mask for OCC show models.
 * The remaining helpers instantiate popup prefabs as children of this object; subclasses supply
 * windows and Clear.
 */
using UnityEngine;
using NL.U3D.UI.WindowFram;
using NL;


public class DTRoot : WindowManager
{
    [Header("DTRoot:")]
    public EDTWindowType Default = EDTWindowType.EDT_None;
    public static DTRoot ROOT = null;
    //是否使用新管理模式，部分场景未能做到同一个管理，暂时并行v2 4.8
    public bool UseV2 = false;

    //遮罩
    public DTOCC OCC;
    //信息对话框
    public BUIRootMessageBox Mod_MessageBox_Title;
    public BUIRootMessageBox Mod_MessageBox_Notitle;
    //链接对话框
    public BUIRootWebLinkTip Mod_WebLinkTip;
    //单人礼包
    public BUISingleGift Mod_SingleGift;
    //多人礼包
    public BUIMultiGift Mod_MultiGift;
    public BUIWebView Mod_Web;

    protected DeskTop mDTLastWindow = null;
    /// <summary>
    /// Current window; SetNow returns early when asked for it again, so reopening it does nothing.
    /// </summary>
    private DeskTop Now = null;

    /// <summary>
    /// Last instance to wake becomes ROOT; overrides must call base to keep that.
    /// </summary>
    protected virtual void Awake()
    {
        ROOT = this;
    }

    protected override void Start()
    {
        base.Start();

        // E.g. a shared value of EDT_CS_Battle replaces Default once, and the reset keeps the next
        // root from reusing it.
        Default = BBase.MY.DefaultWindow != EDTWindowType.EDT_None ? BBase.MY.DefaultWindow : Default;
        BBase.MY.DefaultWindow = EDTWindowType.EDT_None;
        if (UseV2)
        {
            Open();
        }
        else
        {
            if (autoInit == true)
            {
                base.StartCoroutine(Init());
            }
        }
    }




    //显示默认窗口
    public DeskTop Open()
    {
        return Open(Default);
    }
    //显示给定窗口
    public DeskTop Open(EDTWindowType _windowtype)
    {
        DeskTop _real = GetWindow(_windowtype);
        if (_real != null)
        {
            return SetNow(_real);
        }
        return null;
    }
    private DeskTop SetNow(DeskTop _new)
    {
        if (_new == Now)
        {
            return Now;
        }

        // The mask is closed first and reopened below only for OCC show models; DTOCC.Open stops
        // the pending hide coroutine, so the mask is not deactivated between two OCC windows.
        OCCClose();

        float _delaybase = 0;
        if (Now != null)
        {
            // E.g. if the closing window returns 0.3, the new one opens with OpenDelay 0.3.
            _delaybase = Now.CloseWindow();
        }

        if (_new.ShowModel == DTShowModel.smModelWithOCC || _new.ShowModel == DTShowModel.smWindowWithOCC)
        {
            OCCShow();
        }

        _new.OpenDelay = _delaybase;
        _new.OpenWindow();
        mDTLastWindow = Now;
        Now = _new;
        return Now;
    }
    private void OCCShow()
    {
        if (OCC != null)
        {
            OCC.Open();
        }
    }
    private void OCCClose()
    {
        if (OCC != null)
        {
            OCC.Close();
        }
    }

    private void OpenWindow()
    {
    }

    /// <summary>
    /// Base returns null, so Open leaves the current window in place until a subclass maps types.
    /// </summary>
    protected virtual DeskTop GetWindow(EDTWindowType _windowtype)
    {
        return null;
    }

    protected DeskTop CreateWindow(DeskTop _mod)
    {
        DeskTop _real = null;
        // A null prefab yields null; copies are deactivated so they stay inactive until opened,
        // then parented here with zero anchored position and size delta, which makes a
        // stretch-anchored RectTransform fill this object.
        if (_mod != null)
        {
            _real = (DeskTop)GameObject.Instantiate(_mod);
        }
        if (_real != null)
        {
            if (_real.gameObject.activeInHierarchy)
            {
                _real.gameObject.SetActive(false);
            }
            _real.transform.SetParent(this.transform);
            _real.transform.localPosition = Vector3.zero;
            _real.transform.localScale = Vector3.one;
            (_real.transform as RectTransform).anchoredPosition = Vector2.zero;
            (_real.transform as RectTransform).sizeDelta = Vector2.zero;
        }
        return _real;
    }
    /// <summary>
    /// Static forwarders: without a ROOT they return null or do nothing.
    /// </summary>
    public static DeskTop OPEN()
    {
        if (ROOT != null)
        {
            return ROOT.Open();
        }
        return null;
    }
    public static DeskTop OPEN(EDTWindowType _type)
    {
        if (ROOT != null)
        {
            return ROOT.Open(_type);
        }
        return null;
    }
    public static void CLEAR()
    {
        if (ROOT != null)
        {
            ROOT.Clear();
        }
    }

    public void ShowSingleGift(int _type)
    {
        if (Mod_SingleGift == null)
        {
            return;
        }
        // RequestShow may refuse the type; a copy whose ShowShop returns false is destroyed at
        // once.
        if (BUISingleGift.RequestShow(_type) == false)
        {
            return;
        }
        BUISingleGift _gitf = GameObject.Instantiate(Mod_SingleGift);
        _gitf.transform.SetParent(this.transform);
        // Sets world position to the origin, unlike ShowMultiGift, which resets local rotation,
        // position and scale.
        _gitf.transform.position = Vector3.zero;
        if (_gitf.ShowShop(_type) == false)
        {

            GameObject.Destroy(_gitf.gameObject);
        }
    }
    public void ShowSingleGift(int _ID, bool _CallBack)
    {
        if (Mod_SingleGift == null)
        {
            return;
        }
        if (BUISingleGift.RequestShow(_ID) == false)
        {
            return;
        }
        BUISingleGift _gitf = GameObject.Instantiate(Mod_SingleGift);
        _gitf.transform.SetParent(this.transform);
        _gitf.transform.position = Vector3.zero;
        if (_gitf.ShowShop(_ID, _CallBack) == false)
        {

            GameObject.Destroy(_gitf.gameObject);
        }
    }
    public void ShowMultiGift(int _type)
    {
        if (Mod_MultiGift == null)
        {
            return;
        }
        BUIMultiGift _gitf = GameObject.Instantiate(Mod_MultiGift);
        _gitf.transform.SetParent(this.transform);
        _gitf.transform.localEulerAngles = Vector3.zero;
        _gitf.transform.localPosition = Vector3.zero;
        _gitf.transform.localScale = Vector3.one;
        if (_gitf.ShowShop(_type) == false)
        {
            GameObject.Destroy(_gitf.gameObject);
        }
    }
    public void ShowWeb(string _url, string _caption)
    {
        if (Mod_Web == null)
        {
            return;
        }
        BUIWebView _web = GameObject.Instantiate(Mod_Web);
        _web.transform.SetParent(this.transform);
        _web.Open(_url, _caption);
    }

    public BUIRootMessageBox ShowMessage(string _Text)
    {
        return this.ShowMessage(EMessageBoxType.EMBT_Default, _Text);
    }
    public BUIRootMessageBox ShowMessage(string _Title,string _Text)
    {
        //信息提示
        return this.ShowMessage(EMessageBoxType.EMBT_Title, _Text, _Title);

    }

    public BUIRootMessageBox ShowMessage(string _Title, string _Text, float _DelayCloseTime)
    {
        return this.ShowMessage(EMessageBoxType.EMBT_Title, _Text, _Title, _DelayCloseTime);
    }

    /// <summary>
    /// Every type, including EMBT_Default from the one-argument overload, is built from
    /// Mod_MessageBox_Title; the type is set before InitMessageBox and ShowMessageBox.
    /// </summary>
    public BUIRootMessageBox ShowMessage(EMessageBoxType _Type,string _Text,string _Title="", float _DelayCloseTime = 0)
    {
        if(Mod_MessageBox_Title==null)
        {
            return null;
        }

        BUIRootMessageBox _box = GameObject.Instantiate(Mod_MessageBox_Title);
        _box.transform.SetParent(this.transform);
        _box.transform.localEulerAngles = Vector3.zero;
        _box.transform.localPosition = Vector3.zero;

        _box.SetMessageBoxType(_Type);
        _box.InitMessageBox(_Text, _Title,_DelayCloseTime);
        _box.ShowMessageBox();
        return _box;
    }

    public BUIRootWebLinkTip ShowWebLinkTip()
    {
        // Compares the raw reference, bypassing Unity's overloaded null check; the copy is
        // returned unshown for the caller to set up.
        if (object.ReferenceEquals(Mod_WebLinkTip,null))
        {
            return null;
        }

        BUIRootWebLinkTip _web = GameObject.Instantiate(Mod_WebLinkTip);
        _web.transform.SetParent(this.transform);
        return _web;

    }

    /// <summary>
    /// Empty here; CLEAR calls it and subclasses destroy their windows.
    /// </summary>
    protected virtual void Clear()
    {

    }

}
