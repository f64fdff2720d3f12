/*
 * Exposes the NIWindow that owns this job, looked up once from OwnerTrans and cached, or assigned
 * directly.
 */
using UnityEngine;
public class NIWindowJob : NSJob, IWindowOwnerBy
{
    protected NIWindow mOwner;
    public NIWindow Owner
    {
        get
        {
            if (mOwner == null && OwnerTrans != null)
            {
                mOwner = OwnerTrans.GetComponent<NIWindow>();
            }
            return mOwner;
        }
        set { mOwner = value; }
    }
}
