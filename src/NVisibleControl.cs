/*
 * Control whose visibility and availability can be set directly or through messages 2001 and 2011
 * addressed to its id or to IDALL. Renderers stay hidden while the control is initialising and are
 * shown when it reaches its normal state. Each change runs a hook that may veto it and posts 2002
 * or 2012 with 1 or 0 in the low parameter and its NID as data.
 */
using UnityEngine;
using NL.Message;
using System.Collections.Generic;
public class NVisibleControl : NMessageControl 
{
   
    //显示
    protected bool mVisible = true;//用于默认值
    protected bool mAvailable = true;//用于默认值


    protected override bool HandleMessage(int _MessageID, string _Sender, string _Reciver, int _L, int _H, object _Data)
    {
        // Messages aimed at another control are declined with false.
        if (!IsMeByID(_Reciver)) return false;
        switch (_MessageID)
        {
            case 2001:
                // A low parameter of 1 turns it on; any other value turns it off.
                Visible = (_L == 1);
                break;
            case 2011:
                Available = (_L == 1);
                break;
        }
        return true;
    }
    protected override void InterestAdd(ref List<int> _ListOfID)
    {
        _ListOfID.Add(2001);
        _ListOfID.Add(2011);
    }

    protected override void OnInit()
    {
        base.OnInit();
        Visible = false;//用于显示
    }

    protected override void OnNormal()
    {
        base.OnNormal();
        Visible = true;//用于显示
    }
    
    /// <summary>
    /// 用于显示
    /// </summary>
    public bool Visible
    {
        get { return mVisible; }
        set { SetVisible(value); }
    }

    protected void SetVisible(bool _visible)
    {
        // The hook may set _accept to false to keep the stored flag unchanged; the base hooks
        // never do.
        bool _accept = true;
        if (_visible)
            OnVisible(ref _accept);
        else
            OnDisvisible(ref _accept);
        if (_accept)
            mVisible = _visible;
    }
    
    protected virtual void OnVisible(ref bool _accept)
    {
        // Passing false skips inactive children, so their renderers keep their state.
        Renderer[] _r = transform.GetComponentsInChildren<Renderer>(false);
        if (_r == null) return;
        foreach (Renderer _R in _r)
            _R.enabled = true;
        NFrame.MessagePool.Add(2002, NID, IDALL, 1, 0, NID);
    }

    /// <summary>
    /// 用于隐藏
    /// </summary>
    /// <param name="_accept"></param>
    protected virtual void OnDisvisible(ref bool _accept)
    {
        Renderer[] _r = transform.GetComponentsInChildren<Renderer>(false);
        if (_r == null) return;
        foreach (Renderer _R in _r)
            _R.enabled = false;
        NFrame.MessagePool.Add(2002, NID, IDALL, 0, 0, NID);
    }



    //可用
    public bool Available
    {
        get { return mAvailable; }
        set { SetAvailable(value); }
    }

    protected void SetAvailable(bool _available)
    {
        bool _accept = true;
        if (_available)
            OnAvailable(ref _accept);
        else
            OnDisavailable(ref _accept);
        if (_accept)
            mAvailable = _available;
    }

    protected virtual void OnAvailable(ref bool _accept)
    {
        gameObject.SetActive(true);
        NFrame.MessagePool.Add(2012, NID, IDALL, 1, 0, NID);
    }

    protected virtual void OnDisavailable(ref bool _accept)
    {
        // Deactivating the GameObject also stops coroutines running on it.
        gameObject.SetActive(false);
        NFrame.MessagePool.Add(2012, NID, IDALL, 0, 0, NID);
    }
}
