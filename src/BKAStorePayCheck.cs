/*
 * Polls a web page once per second for the result of a payment order and passes the first non-null
 * response to the caller's callback. CheckPay stores the callback, resets the tick counter and
 * starts the StartCheck coroutine. Each tick sends one request through ICWebCenter, up to
 * ICWebCenter.CENTER.MaxWait ticks. When a response reaches CallBack_CheckPay, it resets the
 * state, which ends the loop at its next check, and clears the callback so later responses are
 * dropped.
 */
using UnityEngine;
using System.Collections;
using NL.Web;
using NL.Message;

public class BKAStorePayCheck : MonoBehaviour
{
    public string WebPayRequestPage;

    private float mWaitTickTime = 0;
    private bool mIsWait = false;
    private System.Action<NWResult> mCallback_Result;

    public void CheckPay(string OrderId, System.Action<NWResult> _CallbackResult)
    {
        mCallback_Result = _CallbackResult;
        InitCheckState();
        StartCoroutine(StartCheck(OrderId));
    }

    private IEnumerator StartCheck(string OrderId)
    {
        mIsWait = true;
        while (mIsWait)
        {
            if (ICWebCenter.CENTER.MaxWait > mWaitTickTime)
            {
                //CheckPay
                DoCheck(OrderId);

                mWaitTickTime++;
                Debug.Log("CheckPay ----- TickTime" + mWaitTickTime);
            }
            else
            {
                mIsWait = false;                
            }
            yield return new WaitForSeconds(1.0f);
        }
    }

    private void DoCheck(string OrderId)
    {
        // An empty order id sends nothing, but the tick still counts toward MaxWait.
        if(string.IsNullOrEmpty(OrderId))
        {
            return;
        }
        ICWebCenter.Request(new ICWebRequester(WebPayRequestPage,
            new ICWebCallBack(CallBack_CheckPay),
            new string[]
		    {
			    "_order", OrderId
		    }));
    }

    private void CallBack_CheckPay(string url, NL.Web.NWResult result)
    {
        if (object.ReferenceEquals(result, null))
        {
            return;
        }
        InitCheckState();
        if (mCallback_Result != null)
        {
            mCallback_Result(result);
        }
        mCallback_Result = null;
    }

    private void InitCheckState()
    {
        mWaitTickTime = 0.0f;
        mIsWait = false;
    }
}
