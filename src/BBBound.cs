/*
 * Keeps the last awakened BBBound as a static instance so any code can test a world point against
 * it with IN. CloseBound swaps in an empty rectangle and OpenBound restores the saved one.
 */
using System;

using UnityEngine;


public class BBBound : BPBound
{
    protected static BBBound mBOUND;

    protected Rect mOldBound;
    protected override void Awake()
    {
        base.Awake();
        mBOUND = this; 
    }

    public static bool IN(Vector3 P)
    {
        if (null == mBOUND)
        {
            // With no bound in the scene, every point counts as inside.
            return true;
        }
        return mBOUND.Contains(P);
    }

    public static BBBound GetInstance() 
    {
        return mBOUND; 
    }

    public  void CloseBound()
    {
        // Calling CloseBound twice saves the empty rectangle, so a later OpenBound cannot bring
        // back the original area.
        mOldBound = mNowRect; 
        // A zero-size Rect contains no point, so Contains and IN return false for every position
        // until OpenBound runs.
        mNowRect = new Rect(0.0f, 0.0f, 0.0f, 0.0f); 
    }

    public  void OpenBound()
    {
        // Without an earlier CloseBound, mOldBound is still the default zero rectangle, so this
        // empties the bound.
        mNowRect = mOldBound;
    }
}
