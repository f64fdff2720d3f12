/*
 * Sends a payment-completion request with the order id, goods name and goods count to
 * WebPayRequestPage, then passes the first non-null response to the caller's callback and clears
 * it. When ICWebCenter.CENTER is null nothing is sent, and the callback is never stored or called.
 */
using System;
using UnityEngine;
using NL.Web;
using NL.Message;

public class BKAStorePayFinish : MonoBehaviour 
{
    public string WebPayRequestPage;
    private System.Action<NWResult> mCallback_Result;

    public void FinishPay(string _OrdId,string _GoodName,int _GoodCount, System.Action<NWResult> _CallbackResult)
    {
        if (object.ReferenceEquals(ICWebCenter.CENTER, null))
        {
            return;
        }
        
        string goodCount = _GoodCount.ToString();
        
        mCallback_Result = _CallbackResult;
        ICWebCenter.Request(new ICWebRequester(WebPayRequestPage,
            new ICWebCallBack(CallBack_FinishPay),
            new string[]
		    {
			    "_order", _OrdId
                , "_name", _GoodName
                , "_count", goodCount
		    }));
    }

    private void CallBack_FinishPay(string url, NL.Web.NWResult result)
    {
        if (object.ReferenceEquals(result, null))
        {
            return;
        }
        if (mCallback_Result != null)
        {
            mCallback_Result(result);
        }
        mCallback_Result = null;
    }
}
