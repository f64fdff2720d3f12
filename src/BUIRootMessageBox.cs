/*
 * Shows a pop-up message that grows in with a tween, then shrinks to zero and destroys its own
 * GameObject. Callers set it up with InitMessageBox, which stores the close delay and sets the
 * scale to zero. Only after that should they call ShowMessageBox, because its tween start reads
 * the stored delay to begin the countdown. Confirm and cancel clicks run the stored callback
 * before closing, and the Set…CallbackFunc methods return the box so calls can be chained.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;


/// <summary>
/// BUI根消息弹窗.
/// </summary>
public class BUIRootMessageBox : MonoBehaviour
{
    //消息标题
    public Text TitleTx;
    //消息正文
    public Text ContentTx;
    //确认按钮
    public Button ConfirmBtn;
    //取消按钮
    public Button CancelBtn;
    [Header("显示弹窗动画参数：")]
    public float ShowDurationTime = 0.25f;
    public Ease ShowEase = Ease.OutBack;

    [Header("关闭弹窗动画参数：")]
    public float CloseDurationTime = 0.2f;
    public Ease CloseEase = Ease.Linear;

    [Header("关闭按钮的动画参数：")]
    public float ScaleValue = 1.2f;
    public float ConfirmBtnDurationTime = 0.2f;
    public Ease ConfirmBtnEase = Ease.Linear;

    public DTOCC OCC;

    public GameObject TitlePanelGo;
    public GameObject CancelPanelGo;

    public ICSoundEFF Mod_SE_NormalBtn;

    public ICSoundEFF Mod_SE_ReturnBtn;

    //消息弹窗类型
    private EMessageBoxType mType;
    private UnityAction mOnClickConfirmBtn;
    private UnityAction mOnClickCancelBtn;
    private float mDelayCloseTime = 0;
    #region monobehaviour function

    /// <summary>
    /// The listeners are added once. The handlers read the callback fields at click time, so a
    /// callback set after Awake still runs.
    /// </summary>
    private void Awake()
    {
        if (ConfirmBtn != null)
        {
            ConfirmBtn.onClick.AddListener(ClickConfirmBtn);
        }
        if (CancelBtn != null)
        {
            CancelBtn.onClick.AddListener(ClickCancelBtn);
        }
    }

    private void Start()
    {

    }

    #endregion

    /// <summary>
    /// 初始化消息弹窗信息.
    /// </summary>
    /// <param name="_Content">Content.</param>
    /// <param name="_Title">Title.</param>
    /// <param name="_DelayCloseTime">_Delay close time.</param>
    public void InitMessageBox(string _Content, string _Title = "", float _DelayCloseTime = 0)
    {
        //初始化标题
        if (TitleTx != null)
        {
            // A null or empty title hides the title text instead of showing a blank line.
            if (!string.IsNullOrEmpty(_Title))
            {
                TitleTx.gameObject.SetActive(true);
                //显示标题
                TitleTx.text = _Title;
            }
            else
            {
                TitleTx.gameObject.SetActive(false);
            }
        }
        //初始化正文
        if (ContentTx != null)
        {
            //显示正文
            ContentTx.text = _Content;
        }

        this.mDelayCloseTime = _DelayCloseTime;

        //显示确认按钮
        if (ConfirmBtn != null)
        {
            // Only a delay of exactly 0 keeps the confirm button. A delay of 2 hides it and closes
            // the box 2 seconds after the show tween starts. A negative delay also hides it, and
            // since ShowMessageBox only counts down above 0, no automatic close follows.
            ConfirmBtn.gameObject.SetActive(this.mDelayCloseTime == 0);
        }
        //隐藏数据交互控制组件
        if (OCC != null)
        {
            OCC.gameObject.SetActive(false);
        }
        //将消息框的大小设置为最小
        transform.localScale = Vector3.zero;
    }
    #region click event

    //开始启动关闭弹窗倒计时
    private IEnumerator StartCloseCountDown()
    {
        // WaitForSeconds uses scaled time, so the wait stretches or stops along with
        // Time.timeScale.
        yield return new WaitForSeconds(mDelayCloseTime);

        CloseMessageBox();
    }

    /// <summary>
    /// 显示消息弹窗动画.
    /// </summary>
    public void ShowMessageBox()
    {
        // The countdown and the OCC activation happen when the tween starts, not when it
        // completes. This means the delay is counted from the moment the box begins to grow.
        transform.DOScale(1.0f, ShowDurationTime).SetEase(ShowEase).OnStart(() =>
        {
            //弹窗正式播放启动倒计时关闭弹窗功能
            if (this.mDelayCloseTime >0)
            {
                StartCoroutine(StartCloseCountDown());
            }
            //显示数据交互
            if (OCC != null)
            {
                OCC.gameObject.SetActive(true);
            }
        }).OnComplete(() =>
        {

        });
    }

    /// <summary>
    /// 点击确认操作按钮.
    /// </summary>
    public void ClickConfirmBtn()
    {
        // The callback runs before the close tween begins, while the box is still at full size.
        if (this.mOnClickConfirmBtn != null)
        {
            this.mOnClickConfirmBtn();
        }

        CloseMessageBox();
    }

    /// <summary>
    /// 点击取消操作按钮.
    /// </summary>
    public void ClickCancelBtn()
    {
        if (this.mOnClickCancelBtn != null)
        {
            this.mOnClickCancelBtn();
        }

        CloseMessageBox();
    }

    /// <summary>
    /// 设置消息框确认按钮的回调方法.
    /// </summary>
    /// <returns>The confirm callback func.</returns>
    /// <param name="_OnConfirmBtn">_On confirm button.</param>
    public BUIRootMessageBox SetConfirmCallbackFunc(UnityAction _OnConfirmBtn)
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
    public BUIRootMessageBox SetCancelCallbackFunc(UnityAction _OnCancelBtn)
    {
        //注册回调方法
        this.mOnClickCancelBtn = _OnCancelBtn;

        return this;
    }
    /// <summary>
    /// 设置消息弹窗类型.
    /// </summary>
    /// <param name="_MessageBoxType">_Message box type.</param>
    public void SetMessageBoxType(EMessageBoxType _MessageBoxType)
    {
        //依次确定是否显示对应的按钮
        if(TitlePanelGo != null)
        {
            // Only bit 1 of the enum's integer value controls the title panel, and only bit 2
            // controls the cancel panel. A value of 3 shows both, 2 shows only cancel, and 0 hides
            // both.
            if(((int)_MessageBoxType & 1) > 0)
            {
                TitlePanelGo.gameObject.SetActive(true);
            }
            else
            {
                TitlePanelGo.gameObject.SetActive(false);
            }
        }
        if(CancelPanelGo != null)
        {
            if(((int)_MessageBoxType & 2) > 0)
            {
                CancelPanelGo.gameObject.SetActive(true);
            }
            else
            {
                CancelPanelGo.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 关闭消息窗口动画.
    /// </summary>
    public void CloseMessageBox()
    {
        // OCC is hidden as soon as the shrink starts. The GameObject is destroyed only on
        // completion, so the box stays visible while it shrinks over CloseDurationTime.
        transform.DOScale(0, CloseDurationTime).SetEase(CloseEase).OnStart(() =>
        {
            //隐藏数据交互
            if (OCC != null)
            {
                OCC.gameObject.SetActive(false);
            }
        }).OnComplete(() =>
        {
            //删除消息框
            Destroy(gameObject);
        });
    }

    /// <summary>
    /// Pulses the confirm button up to ScaleValue and back, each half taking half of
    /// ConfirmBtnDurationTime (0.1 s each with the default 0.2), and only then closes. No confirm
    /// callback runs here, and if ConfirmBtn is null nothing happens at all.
    /// </summary>
    public void OnClickCloseBtn()
    {
        if (ConfirmBtn != null)
        {
            ConfirmBtn.transform.DOScale(ScaleValue, ConfirmBtnDurationTime / 2).SetEase(ConfirmBtnEase).OnComplete(() =>
            {
                ConfirmBtn.transform.DOScale(1.0f, ConfirmBtnDurationTime / 2).SetEase(ConfirmBtnEase).OnComplete(() =>
                {
                    CloseMessageBox();
                });
            });
        }
    }
    #endregion
}
