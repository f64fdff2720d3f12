/*
 * Two bounds that each keep their own static instance, set by whichever of that type last ran
 * Awake, so a world point can be tested against either one through its IN. With no instance
 * present, IN returns true.
 */
using System;

using UnityEngine;


public class BGBound : BPBound
{
    protected static BGBound mBOUND;

    protected override void Awake()
    {
        base.Awake();
        mBOUND = this;
    }

    public static bool IN(Vector3 P)
    {
        if (null == mBOUND)
        {
            return true;
        }
        return mBOUND.Contains(P);
    }
}

public class BGEatLevelDeadBound : BPBound
{
    protected static BGEatLevelDeadBound mBOUND;

    protected override void Awake()
    {
        base.Awake();
        mBOUND = this;
    }

    public static bool IN(Vector3 P)
    {
        if (null == mBOUND)
        {
            return true;
        }
        return mBOUND.Contains(P);
    }
}
