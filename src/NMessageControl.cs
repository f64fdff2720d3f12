/*
 * Connects an NControl to the message pool: it registers in Start after the base has set its id,
 * unregisters on destroy, and forwards interest lists and messages to virtual hooks that
 * subclasses override.
 */
using UnityEngine;
using NL.Message;
using System.Collections.Generic;

public class NMessageControl : NControl , IMessageReceiver
{
    public void OnHandleMSG(int _ID, string _Sender, string _Reciver, int _LParam, int _HParam, object _Data)
    {
        HandleMessage(_ID, _Sender, _Reciver, _LParam, _HParam, _Data);
    }

    public int[] GetInterestMSGsID()
    {
        List<int> _list = new List<int>();
        InterestAdd(ref _list);
        // The list is rebuilt from InterestAdd on each call.
        return _list.ToArray();
    }

    protected override void Start()
    {
        base.Start();
        NFrame.MessagePool.Register(this);
    }

    protected virtual void OnDestroy()
    {
        NFrame.MessagePool.Unregister(this);
    }

    protected virtual bool HandleMessage(int _MessageID, string _Sender, string _Reciver, int _L, int _H, object _Data)
    {
        return true;
    }

    protected virtual void InterestAdd(ref List<int> _ListOfID)
    {

    }
}
