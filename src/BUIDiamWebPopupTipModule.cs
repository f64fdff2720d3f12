/*
 * A "connecting" popup that counts down while it waits. Each time it is enabled, it hides both
 * buttons and stops any earlier countdown coroutine. It then reads the wait length from
 * ICWebCenter and starts a new countdown. The coroutine redraws the text every 0.25 s with cycling
 * dots, and GetLoadingPoint lowers mCountDownNum once every fourth tick. Cancel appears after half
 * the count has passed. At zero the text turns to a timeout notice and only Confirm is shown. Open
 * and close messages and the Confirm and Cancel clicks are handled as in the plain tip popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using NL.U3D.UI.WindowFram;

public class BUIDiamWebPopupTipModule : BUIBaseModule
{
    public  Button   ConfirmBtn     = null;
    public  Button   CancelBtn = null;
    public  Text     DescriptionTx  = null;
    int              mDefaultCountDownNum = 0;
    public ICSoundEFF Mod_SE_NormalBtn = null;
    public ICSoundEFF Mod_SE_ReturnBtn = null;


    Coroutine       mCurCoroutine = null;
   private int mCountDownNum = 0;

    protected override void Awake()
    {
        base.Awake();
    }

    protected void OnEnable()
    {
        if (ConfirmBtn != null)
        {
            ConfirmBtn.gameObject.SetActive(false);
        }

        if (CancelBtn != null)
        {
            CancelBtn.gameObject.SetActive(false);
        }

        // Stopping the old coroutine keeps two countdowns from writing to the same text and
        // counter when the popup is re-enabled.
        if (mCurCoroutine != null)
        {
            StopCoroutine(mCurCoroutine);
        }
        // The cast to int drops any fraction of MaxWait.
        mDefaultCountDownNum = (int)ICWebCenter.CENTER.MaxWait;
        AttemptingConnection();
    }

    protected void Start()
    {
        // Start runs after the first OnEnable, so OnEnable also reads the wait length before each
        // countdown.
        mDefaultCountDownNum = (int)ICWebCenter.CENTER.MaxWait;
    }

    public override void InitBaseMoudle(WindowBehaviour _ParentWindow, object[] _Data = null)
    {
        base.InitBaseMoudle(_ParentWindow, _Data);

        CloseUIModule();
    }

    public override void CallUIModuleDo(string _Msg, int _HParam = 0, int _LParam = 0, object[] _Data = null)
    {
        base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);

        DealWithMsg(_Msg, _HParam, _LParam, _Data);

    }

    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, params object[] _Data)
    {
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);

        DealWithMsg(_Msg, _HParam, _LParam, _Data);

        if (m_ParentWindow != null)
        {
            m_ParentWindow.OnUIModuleCall(this, _Msg, _HParam, _LParam, _Data);
        }
    }

    public override void CloseUIModule()
    {
        if (MaskPlane != null)
        {
            MaskPlane.raycastTarget = false;
        }
        base.CloseUIModule();


    }
    public override void OpenUIModule()
    {
        if (MaskPlane != null)
        {
            MaskPlane.raycastTarget = true;
        }

        base.OpenUIModule();


    }

    void DealWithMsg(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        BUIGoodsData.BUIGoodsMsg tmpMsg = (BUIGoodsData.BUIGoodsMsg)(_HParam);

        switch (tmpMsg)
        {
            case BUIGoodsData.BUIGoodsMsg.uigmWebPoptipOpen:
                if (DescriptionTx != null)
                {
                    DescriptionTx.text = _Msg;
                }
                OpenUIModule();
                break;
            case BUIGoodsData.BUIGoodsMsg.uigmWebPoptipClose:
                CloseUIModule();
                break;

            default:
                break;
        }
    }

    public void OnClickConfirm()
    {
        if (Mod_SE_NormalBtn != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBtn);
        }

        CloseUIModule();
    }

    public void OnClickCancel()
    {
        if (Mod_SE_ReturnBtn != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_ReturnBtn);
        }

        CloseUIModule();
    }

    /// <summary>
    /// The counter is reset before the coroutine starts, because the coroutine reads mCountDownNum
    /// to fix its half-way mark.
    /// </summary>
    void AttemptingConnection()
    {
        mCountDownNum = mDefaultCountDownNum;
        mCurCoroutine = StartCoroutine(StartConnnectionCoroutine());
    }

    IEnumerator StartConnnectionCoroutine()
    {
        int tmpWaitCount = 1;
        // Integer halving: a start of 10 gives 5, so Cancel appears once the count drops to 4,
        // about 6 s in. With a start of 1 or less, the half is 0 and Cancel never appears.
        int tmpHalfCount = mCountDownNum / 2;
        string tmpPoints = string.Empty;

        // Waits one frame before the first tick.
        yield return 0;

        while (mCountDownNum > 0)
        {
            // GetLoadingPoint may lower mCountDownNum here, so the number drawn below is already
            // the lowered value.
            tmpPoints = GetLoadingPoint(tmpWaitCount++);
            if (CancelBtn != null && mCountDownNum < tmpHalfCount && !CancelBtn.gameObject.activeInHierarchy)
            {
                CancelBtn.gameObject.SetActive(true);
            }

            if (DescriptionTx != null)
            {
                DescriptionTx.text = string.Format("连接中，请稍等" + tmpPoints + "\n" + mCountDownNum);
            }

            // Four ticks of 0.25 s per decrement make the count roughly seconds; a start of 10
            // ends after about 40 ticks, or 10 s.
            yield return new WaitForSeconds(0.25f);

        }

        if (DescriptionTx != null)
        {
            DescriptionTx.text = string.Format("连接超时，请稍后再试");
        }
        if (CancelBtn != null && CancelBtn.gameObject.activeInHierarchy != false)
        {
            CancelBtn.gameObject.SetActive(false);
        }


        if (ConfirmBtn != null)
        {
            ConfirmBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Ticks 1, 2 and 3 return one, two and three dots. Every tick that is a multiple of 4 returns
    /// no dots and is the only place the countdown is lowered.
    /// </summary>
    string GetLoadingPoint(int _Count)
    {
        switch (_Count % 4)
        {
            case 0:
                mCountDownNum--;
                return string.Empty;

            case 1:
                return  ".";

            case 2:
                return "..";

            case 3:
                return "...";

            default:
                break;
        }

        return string.Empty;
    }
}
