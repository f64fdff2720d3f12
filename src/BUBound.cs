/*
 * Keeps the most recently awakened BUBound in a static field; IN checks a point against it, or
 * returns true when none exists.
 */
using UnityEngine;

public class BUBound : BPBound
{
    protected static BPBound mBOUND;


    override protected void Awake()
    {
        base.Awake();
        mBOUND = this;
    }

    public static bool IN(Vector3 P)
    {
        if (mBOUND == null)
            return true;

        return mBOUND.Contains(P);
    }

}
