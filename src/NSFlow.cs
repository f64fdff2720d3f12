/*
 * Runs a chain of NSFlowNode steps one after another, starting at First and following each node's
 * NextJob until one is null. Now holds the running node. Each node is begun with EventOneEnd as
 * its end callback, and that callback moves on to the next node. Calling End while a node runs
 * sets mForceEnd and ends that node, so its callback finishes the flow instead of advancing.
 */
using UnityEngine;

[AddComponentMenu("NFrame/Flow/Job_Flow")]
public class NSFlow : MonoBehaviour,NL.U3D.IDo
{
    public NL.U3D.NLDoingState mState = NL.U3D.NLDoingState.jsInit;
    public bool AutoStart = true;
    public NSFlowNode First;
    public NSFlowNode Now;

    protected bool mForceEnd = false;

    public void Begin()
    {
        EnterNode(First);

        OnBegin();
    }

    public void OnBegin()
    {
        mState = NL.U3D.NLDoingState.jsDoing;
    }

    public void OnDoing()
    { 
    }

    public void End()
    {
        if (State == NL.U3D.NLDoingState.jsDoing && Now != null)
        {
            mForceEnd = true;
            Now.End(); 
        }
        else
        {
            OnEnd();
        }
    }

    public void OnEnd()
    {
        mState = NL.U3D.NLDoingState.jsDone;
        mForceEnd = false;
        Now = null;
    }

    public NL.U3D.NLDoingState State
    {
        get { return mState; }
    }

    protected void EnterNode(NSFlowNode _node)
    {
        Now = _node;

        if (Now == null)
        {
            OnEnd();
        }
        else
        {
            Now.Begin(EventOneEnd);
        }
    }

    protected void EventOneEnd(NSFlowNode _sender)
    {
        if (mForceEnd == true)
        {
            OnEnd();
        }
        else
        {
            // A null NextJob makes EnterNode finish the flow.
            EnterNode(_sender.NextJob);
        }
    }

    // Use this for initialization
    void Start()
    {
        if (AutoStart == true)
        {
            Begin();
        }
    }
}
