/*
 * Base timed job. Begin starts the Runner coroutine, which marks the job as doing, waits Delay
 * seconds, steps through JobRuner, then marks it done and calls the end callback passed to Begin.
 * Subclasses change the work by overriding JobRuner; the default just waits Duration seconds. End
 * stops a running coroutine and finishes at once, still calling the callback. With AutoStart, the
 * job begins itself in Start unless it has already begun.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("NFrame/Flow/Job")]
public class NSJob : MonoBehaviour, NL.U3D.IDo
{
    public NL.U3D.NLDoingState mState = NL.U3D.NLDoingState.jsInit;
    public bool AutoStart = true;

    public float Delay = 0.0f;
    public float Duration = 0.0f;

    public Transform OwnerTrans;

    protected EventForJob mOnEnd;

    protected Coroutine mRunner;

    public virtual void Begin()
    {
        Begin(null);
    }

    public virtual void OnBegin()
    {
        mState = NL.U3D.NLDoingState.jsDoing;
    }

    public virtual void OnDoing()
    {
        mState = NL.U3D.NLDoingState.jsDoing;
    }

    public virtual void End()
    {
        if (mState == NL.U3D.NLDoingState.jsDoing)
        {
            // StopCoroutine is handed the coroutine that StartCoroutine returned.
            if (mRunner != null)
            {
                StopCoroutine(mRunner);
                mRunner = null;
            }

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

    virtual public IEnumerator JobRuner()
    {
        yield return new WaitForSeconds(Duration);
    }

    // Use this for initialization
    virtual protected void Start()
    {
        if (AutoStart == true && mState == NL.U3D.NLDoingState.jsInit)
        {
            Begin();
        }
    }

    virtual public void Begin(EventForJob _event)
    {
        // Restarting stops the old coroutine without calling its callback, and the new callback
        // replaces the old one.
        if (mRunner != null)
        {
            StopCoroutine(mRunner);
        }
        mOnEnd = _event;
        mRunner = StartCoroutine(Runner());
    }

    void OnDestroy()
    {
        End();
    }

    protected IEnumerator Runner()
    { 
        OnBegin();

        if (Delay > 0.0f)
        {
            yield return new WaitForSeconds(Delay);
        }

        IEnumerator _jober = JobRuner();

        if (_jober != null)
        {
            // Driving JobRuner by hand lets OnDoing run before each yield. Whatever the job
            // yields, such as a WaitForSeconds, is passed straight on.
            while (_jober.MoveNext())
            {
                OnDoing();

                yield return _jober.Current;
            }
        }

        OnEnd();
 
        yield return 1;
    }
}
