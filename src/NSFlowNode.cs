/*
 * One step of a flow, wrapping the NSJob on the same object. Begin with a callback stores the
 * callback and starts the job with EventForJobEnd. When the job ends, the node marks itself done
 * and calls the stored callback, which is how NSFlow advances. Ending the node stops a running
 * job, and that job's end in turn ends the node.
 */
using UnityEngine;

[AddComponentMenu("NFrame/Flow/Job_FlowNode")]
[RequireComponent(typeof(NSJob))]
public class NSFlowNode : MonoBehaviour, NL.U3D.IDo
{
    public NL.U3D.NLDoingState mState = NL.U3D.NLDoingState.jsInit;
    public NSFlowNode NextJob;

    protected NSJob mJob;
    protected NSFlow mFlow;
    protected EventFlowNode mOnEnd;

    public void Begin()
    {
        mJob.Begin(EventForJobEnd);

        OnBegin();
    }

    public void OnBegin()
    {
        mState = NL.U3D.NLDoingState.jsDoing;
    }

    public void OnDoing()
    { 
    }

    public virtual void End()
    {
        if (mJob.mState == NL.U3D.NLDoingState.jsDoing)
        {
            mJob.End();
        }
        else
        {
            OnEnd();
        }
    }

    public virtual void OnEnd()
    {
        mState = NL.U3D.NLDoingState.jsDone;

        if (mOnEnd != null)
        {
            mOnEnd(this);
        }
    }

    public NL.U3D.NLDoingState State
    {
        get { return mState; }
    }

    protected virtual void Awake()
    {
        mJob = transform.GetComponent<NSJob>();
        mFlow = transform.GetComponentInParent<NSFlow>();
    }

    public virtual void Begin(EventFlowNode _onEnd)
    {
        mOnEnd = _onEnd;

        Begin();
    }

    protected void EventForJobEnd(NSJob _sender)
    {
        OnEnd();
    }
}
