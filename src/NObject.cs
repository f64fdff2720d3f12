/*
 * Clickable object that receives pool messages the same way as NMessageControl, registering in
 * Start and unregistering on destroy; both steps are skipped when NFrame.MessagePool is null.
 */
using UnityEngine;
using System.Collections.Generic;
using NL.Message;

public class NObject : NEventObject , IMessageReceiver
{

    public void OnHandleMSG(int _ID, string _Sender, string _Reciver, int _LParam, int _HParam, object _Data)
    {
        // The bool HandleMessage returns is discarded here.
        HandleMessage(_ID, _Sender, _Reciver, _LParam, _HParam, _Data);
    }

    public int[] GetInterestMSGsID()
    {
        List<int> _list = new List<int>();
        // Subclasses add their ids through InterestAdd; the base adds none, so the array is empty.
        InterestAdd(ref _list);
        return _list.ToArray();
    }

    protected  override void Start()
    {
        base.Start();
		if(NFrame.MessagePool != null)
        	NFrame.MessagePool.Register(this);
    }

    protected virtual void OnDestroy()
    {
		if(NFrame.MessagePool != null)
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
