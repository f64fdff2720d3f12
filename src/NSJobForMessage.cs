/*
 * A job that waits until a matching message arrives through the shared message pool, checking
 * every 0.1 seconds. It registers in Start and unregisters on destroy. A message counts only if
 * its ID equals MessageID, its sender matches SenderNamle when that is set, and its low parameter
 * equals Param when Param is zero or more.
 */
using UnityEngine;
using System.Collections;
using NL.Message;

public class NSJobForMessage : NSJob,IMessageReceiver
{
    public int MessageID;
    public string SenderNamle;
    public int Param;

    protected bool mGetMessage = false;

    public void OnHandleMSG(int _ID, string _Sender, string _Reciver, int _LParam, int _HParam, object _Data)
    {
        if (_ID != MessageID)
        {
            return;
        }

        if (string.IsNullOrEmpty(SenderNamle) == false && SenderNamle != _Sender)
        {
            return;
        }

        if (Param >= 0 && Param != _LParam)
        {
            return;
        }

        mGetMessage = true;
    }

    public int[] GetInterestMSGsID()
    {
        return new int[]{ MessageID };
    }

    override protected void Start()
    {
        base.Start();

        NFrame.MessagePool.Register(this);
    }

    void OnDestroy()
    {
        NFrame.MessagePool.Unregister( this);
    }

    override public IEnumerator JobRuner()
    {
        while (mGetMessage == false)
        {
            yield return new WaitForSeconds(0.1f);
        }
    }
}
