/*
 * A rectangle in world space, taken from the inspector's Bound plus this object's position when
 * Awake runs. Contains and the center properties read only that cached rectangle, so later
 * movement of the object does not shift it. Subclasses change mNowRect to reshape the area.
 */
using System;

using UnityEngine;


public class BPBound : MonoBehaviour
{
    public Rect Bound;

    protected Rect mNowRect;

    public bool TestDraw = true;

    protected virtual void Awake()
    {
        // Bound.position is an offset from the transform; for example, Bound at (-5,-5) with size
        // 10 on an object at (2,0) covers x from -3 to 7.
        mNowRect = new Rect(Bound.position + (Vector2)transform.position, Bound.size);
    }

    public bool Contains(Vector3 P)
    {
        // The Vector3 is tested by x and y only, so z plays no part. Before Awake, mNowRect is the
        // zero rectangle and contains nothing.
        return mNowRect.Contains(P);
    }


    public Vector2 Center
    {
        get
        {
            return mNowRect.center;
        }
    }

    public Vector2 BottomCenter
    {
        get
        {
            // The points sit 20 percent of the height below and above the center. For a height of
            // 10, they are 2 units from the center.
            return Center - new Vector2(0, mNowRect.height * 0.2f);
        }
    }

    public Vector2 TopCenter
    {
        get
        {
            return Center + new Vector2(0, mNowRect.height * 0.2f);
        }
    }


    private void OnDrawGizmos()
    {
        if (!TestDraw) { return; }
        Gizmos.color = new Color(0.8f, 0.0f, 0.3f, 0.6f);
        Gizmos.DrawCube(mNowRect.center + (Vector2)transform.position, mNowRect.size);
    }
}
