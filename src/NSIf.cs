/*
 * A condition component that holds a success or failure state. Assigning a different value to
 * IfState calls Succed or Failed first, then stores the value. OnSucced and OnFailed set the state
 * directly without those calls, and If always returns false.
 */
using UnityEngine;

public class NSIf : MonoBehaviour,NL.U3D.IIf
{
    protected NL.U3D.NIfState mIfState = NL.U3D.NIfState.isInit;

    public bool If()
    {
        return false;
    }

    public void Failed()
    { 
    }

    public void OnFailed()
    {
        mIfState = NL.U3D.NIfState.isFailed;
    }

    public void Succed()
    { 
    }

    public void OnSucced()
    {
        mIfState = NL.U3D.NIfState.isSuccess;
    }

    public NL.U3D.NIfState IfState
    {
        get
        {
            return mIfState;
        }
        set
        {
            if (value != mIfState)
            {
                if(value == NL.U3D.NIfState.isSuccess)
                {
                    Succed();
                }
                else if (value == NL.U3D.NIfState.isFailed)
                {
                    Failed();
                }

                mIfState = value; 
            }
        }
    }
}
