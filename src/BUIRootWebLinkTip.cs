/*
 * Shows a connecting prompt whose text counts down from ICWebCenter.CENTER.MaxWait in steps of
 * about one second, with animated dots refreshed every 0.25 s. ShowWebLinkTip hides both buttons,
 * stops any earlier countdown coroutine, activates OCC and starts a new coroutine. The cancel
 * button appears once less than half the count remains. At zero the text switches to a timeout
 * message and only the confirm button is shown. Either button plays its sound, runs its stored
 * callback and destroys the prompt.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

/// <summary>
/// BUI根网页链接提示类.
/// </summary>
public class BUIRootWebLinkTip : MonoBehaviour
{
    //确认按钮
    public Button ConfirmBtn;
    //取消按钮
    public Button CancelBtn;
    //连接状态文本对象
    public Text ContentTx;
    //显示弹窗动画参数：
    [Header("显示弹窗动画参数：")]
    public float ShowDurationTime = 0.25f;
    public Ease ShowEase = Ease.OutBack;

    //关闭弹窗动画参数：
    [Header("关闭弹窗动画参数：")]
    public float CloseDurationTime = 0.2f;
    public Ease CloseEase = Ease.Linear;

    //关闭按钮的动画参数：
    [Header("关闭按钮的动画参数：")]
    public float ScaleValue = 1.2f;
    public float ConfirmBtnDurationTime = 0.2f;
    public Ease ConfirmBtnEase = Ease.Linear;

    public DTOCC OCC;

    public ICSoundEFF Mod_SE_NormalBtn;

    public ICSoundEFF Mod_SE_ReturnBtn;

    //默认连接倒计时次数
    private int mDefaultCountDownNum = 0;
    /// <summary>
    /// Kept so that a repeated ShowWebLinkTip can stop the running countdown before starting
    /// another one on the same counter.
    /// </summary>
    private Coroutine mCurCoroutine = null;

    //连接倒计时次数
    private int mCountDownNum = 0;

    private UnityAction mOnClickConfirmBtn;
    private UnityAction mOnClickCancelBtn;
    #region monobehaviour function

    // Use this for initialization
    protected void Start()
    {
        mDefaultCountDownNum = (int)ICWebCenter.CENTER.MaxWait;
    }

    #endregion

    /// <summary>
    /// 显示网页链接提示框.
    /// </summary>
    public void ShowWebLinkTip()
    {
        if(ConfirmBtn != null)
        {
            ConfirmBtn.gameObject.SetActive(false);
        }

        if(CancelBtn != null)
        {
            CancelBtn.gameObject.SetActive(false);
        }

        if (mCurCoroutine != null)
        {
            StopCoroutine(mCurCoroutine);
        }
        //打开网页连接提示框
        OpenLinkTip();
        //发起连接操作
        AttemptingConnection();
    }

    /// <summary>
    /// 确认按钮点击响应方法.
    /// </summary>
    public void OnClickConfirm()
    {
        if(Mod_SE_NormalBtn != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBtn);
        }

        if(!Object.ReferenceEquals(this.mOnClickConfirmBtn,null))
        {
            this.mOnClickConfirmBtn();
        }

        CloseLinkTip();
        
    }

    /// <summary>
    /// 取消按钮点击响应方法.
    /// </summary>
    public void OnClickCancel()
    {
        if (Mod_SE_ReturnBtn != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_ReturnBtn);
        }

        if (!Object.ReferenceEquals(this.mOnClickCancelBtn, null))
        {
            this.mOnClickCancelBtn();
        }

        CloseLinkTip();

    }
    /// <summary>
    /// 设置消息框确认按钮的回调方法.
    /// </summary>
    /// <returns>The confirm callback func.</returns>
    /// <param name="_OnConfirmBtn">_On confirm button.</param>
    public BUIRootWebLinkTip SetConfirmCallbackFunc(UnityAction _OnConfirmBtn)
    {
        //注册回调方法
        this.mOnClickConfirmBtn = _OnConfirmBtn;

        return this;
    }

    /// <summary>
    /// 设置消息框取消按钮的回调方法.
    /// </summary>
    /// <returns>The cancel callback func.</returns>
    /// <param name="_OnCancelBtn">_On cancel button.</param>
    public BUIRootWebLinkTip SetCancelCallbackFunc(UnityAction _OnCancelBtn)
    {
        //注册回调方法
        this.mOnClickCancelBtn = _OnCancelBtn;

        return this;
    }
    #region functional method

    //尝试连接
    private void AttemptingConnection()
    {
        //近似倒计时赋值
        this.mDefaultCountDownNum = (int)ICWebCenter.CENTER.MaxWait;
        // The count is reread on every show, and the int cast drops any fraction of MaxWait (for
        // example, 5.9 becomes 5).
        this.mCountDownNum = this.mDefaultCountDownNum;
        mCurCoroutine=StartCoroutine(StartConnnectionCoroutine());
    }

    //提示正在连接中，线程具有倒计时，倒计时结束表示连接失败
    //启动携程，倒计时跳转的页面
    private IEnumerator StartConnnectionCoroutine()
    {
        //开始提示连接提示框
        int tmpWaitCount = 1;
        // The threshold is fixed from the starting count. With a count of 10 it is 5, so the
        // cancel button appears once the count falls to 4.
        int tmpHalfCount = mCountDownNum / 2;
        string tmpPoints = string.Empty;

        // Waits one frame before the first text update.
        yield return 0;

        // A count of 0 or less skips the loop and goes straight to the timeout state.
        while (mCountDownNum > 0)
        {
            //读取连接时候的点
            tmpPoints = GetLoadingPoint(tmpWaitCount++);

            if (CancelBtn != null && mCountDownNum < tmpHalfCount && 
                !CancelBtn.gameObject.activeInHierarchy && !CancelBtn.gameObject.activeInHierarchy)
            {
                CancelBtn.gameObject.SetActive(true);
            }

            if (this.ContentTx != null)
            {
                this.ContentTx.text = string.Format("连接中，请稍等" + tmpPoints + "\n" + mCountDownNum);
            }

            // Four passes take about one second, and GetLoadingPoint lowers the count on every
            // fourth pass. The displayed number therefore drops roughly once per second.
            yield return new WaitForSeconds(0.25f);
        }

        if (this.ContentTx != null)
        {
            this.ContentTx.text = string.Format("连接超时，请稍后再试");
        }

        if(CancelBtn != null && CancelBtn.gameObject.activeInHierarchy)
        {
            CancelBtn.gameObject.SetActive(false);
        }

        if(ConfirmBtn != null)
        {
            ConfirmBtn.gameObject.SetActive(true);
        }
    }

    //更新连接中的小圆点,0.25 更新一次
    private string GetLoadingPoint(int _Count)

    {
        // The tick counter starts at 1, so the dots cycle ".", "..", "..." and then empty. The
        // empty step is the one that decrements mCountDownNum, so the first decrement happens on
        // the fourth call. For positive counts the remainder is always 0 to 3.
        switch (_Count % 4)
        {
            case 0:
                this.mCountDownNum--;
                return string.Empty;
            case 1:
                return ".";
            case 2:
                return "..";
            case 3:
                return "...";
            default:
                return string.Empty;
        }
    }

    //打开链接网页对话框
    private void OpenLinkTip()
    {
        if (!Object.ReferenceEquals(OCC, null))
        {
            OCC.gameObject.SetActive(true);
        }
    }

    //关闭链接网页对话框
    private void CloseLinkTip()
    {
        if (!Object.ReferenceEquals(this.OCC, null))
        {
            this.OCC.gameObject.SetActive(false);
        }

        // Destroying the GameObject also ends the countdown coroutine this component started.
        Destroy(this.gameObject);
    }
    #endregion
}
