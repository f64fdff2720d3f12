/*
 * Popup module that shows a "connecting" countdown for its parent window. The parent opens it with
 * a uigmWebPoptipOpen message. That resets the confirm and cancel panels and restarts a coroutine,
 * which redraws animated dots every 0.25 seconds and lowers the count once every four ticks. Once
 * half the count has passed, the cancel panel appears. At zero, a timeout question and the confirm
 * panel are shown. Confirm reports uigmWebPoptipConfirm to the parent, which decides what follows.
 * Cancel only closes the popup.
 */
using System.Collections;
using System.Collections.Generic;
using NL.U3D.UI.WindowFram;
using UnityEngine;
using UnityEngine.UI;
using NL.Web;


public class BUIModeWebPopTipModule : BUIBaseModule
{
	/// <summary>
	/// Starting count; one unit is used up per four 0.25-second ticks, so 60 lasts about 60
	/// seconds.
	/// </summary>
	public int DefaultCountDownNum = 60;

	public GameObject ConfirmPanelGo;
	public GameObject CancelPanelGo;

    public Button ConfirmBtn;
    public Button CancelBtn;

    public Text DescriptionTx;

    public ICSoundEFF Mod_SE_NormalBtn;
    public ICSoundEFF Mod_SE_ReturnBtn;

    private Coroutine mCurCoroutine;
    private int mCountDownNum;

    #region UnityCall

    protected override void Awake()
    {
        base.Awake();
    }

    protected void OnEnable()
    {
    }

    protected void Start()
    {
    }

    #endregion

    #region UI脚本

    public override void InitBaseMoudle(WindowBehaviour _ParentWindow, object[] _Data)
    {
        base.InitBaseMoudle(_ParentWindow, _Data);

        // The module starts hidden until an open message arrives.
        CloseUIModule();
    }

    public override void CallUIModuleDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);

        DealWithMsg(_Msg, _HParam, _LParam, _Data);
    }

    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);

        // Component messages are handled here first and then passed on to the parent window.
        DealWithMsg(_Msg, _HParam, _LParam, _Data);

        if (m_ParentWindow != null)
        {
            m_ParentWindow.OnUIModuleCall(this, _Msg, _HParam, _LParam, _Data);
        }
    }

    public override void CloseUIModule()
    {
        // The mask catches clicks only while the popup is open.
        if (MaskPlane != null)
            MaskPlane.raycastTarget = false;
        base.CloseUIModule();
    }

    public override void OpenUIModule()
    {
        if (MaskPlane != null)
            MaskPlane.raycastTarget = true;
        base.OpenUIModule();
    }

    #endregion

    private void DealWithMsg(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        // _HParam carries the message type, and for an open message _Msg carries the text to show.
        UIModeData.ModeMsgType stEventType = (UIModeData.ModeMsgType)_HParam;
        switch (stEventType)
        {
            case UIModeData.ModeMsgType.uigmWebPoptipOpen:
                if (DescriptionTx != null)
                    DescriptionTx.text = _Msg;

                OpenUIModule();
                Init();
                break;

            case UIModeData.ModeMsgType.uigmWebPoptipClose:
                CloseUIModule();
                break;
        }
    }

    public void OnClickConfirm()
    {
        if (Mod_SE_NormalBtn != null)
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBtn);

        if (m_ParentWindow != null)
        {
            // Confirm does not close the popup; the parent window receives the confirm type in
            // _HParam and acts on it.
            m_ParentWindow.OnUIModuleCall(this, string.Empty, (int)UIModeData.ModeMsgType.uigmWebPoptipConfirm, 0, null);
        }
    }

    public void OnClickCancel()
    {
        if (Mod_SE_ReturnBtn != null)
            ICSoundPlayer.Instance.PlaySound(Mod_SE_ReturnBtn);

        CloseUIModule();
    }

    #region 连接倒计时相关协成

    // 开始连接
    private void AttemptingConnection()
    {
        mCountDownNum = DefaultCountDownNum;
        mCurCoroutine = StartCoroutine(StartConnnectionCoroutine());
    }

    // 协成方法
    private IEnumerator StartConnnectionCoroutine()
    {
        int aiWaitCount = 1;
        // The cancel option appears once the count drops below this, for example below 30 of 60.
        int aiHalfCount = mCountDownNum / 2;
        string asPoints = string.Empty;
        // Waits one frame before the first redraw.
        yield return 0;

        while (mCountDownNum > 0)
        {
            // The tick counter starts at 1, so the count drops on ticks 4, 8, 12 and so on. From
            // 60 the loop ends after 240 ticks, about 60 seconds.
            asPoints = GetLoadingPoint(aiWaitCount++);

            #region 多次连接失败
            if (CancelBtn != null && mCountDownNum < aiHalfCount && !CancelBtn.gameObject.activeInHierarchy)
            {
                if (CancelPanelGo.activeInHierarchy == false)
                    CancelPanelGo.SetActive(true);
                if(CancelBtn.gameObject.activeInHierarchy == false)
                    CancelBtn.gameObject.SetActive(true);
            }
            #endregion

            if (DescriptionTx != null)
                DescriptionTx.text = string.Format("连接中，请稍等" + asPoints + "\n" + mCountDownNum);

            yield return new WaitForSeconds(0.25f);
        }

        // 请求超时
        if (DescriptionTx != null)
            DescriptionTx.text = string.Format("连接超时，是否重试");

        #region 请求连接超时
        if (ConfirmPanelGo != null)
            ConfirmPanelGo.SetActive(true);
        if (ConfirmBtn != null)
            ConfirmBtn.gameObject.SetActive(true);
        #endregion
    }

    // 获取小点
    private string GetLoadingPoint(int _Count)
    {
        // Cycles ".", "..", "...", then empty; the empty step is also where the countdown is
        // decremented.
        switch (_Count % 4)
        {
            case 0: mCountDownNum--; return string.Empty;
            case 1: return ".";
            case 2: return "..";
            case 3: return "...";
        }

        return string.Empty;
    }

    private void Init()
    {
        if (ConfirmPanelGo != null)
            ConfirmPanelGo.SetActive(false);
        if (CancelPanelGo != null)
            CancelPanelGo.SetActive(false);

        if (ConfirmBtn != null)
            ConfirmBtn.gameObject.SetActive(false);
        if (CancelBtn != null)
            CancelBtn.gameObject.SetActive(false);

        // Stops any earlier countdown, so opening the popup again does not run two coroutines
        // against the same count.
        if (mCurCoroutine != null)
            StopCoroutine(mCurCoroutine);
        AttemptingConnection();
    }
    #endregion
}
