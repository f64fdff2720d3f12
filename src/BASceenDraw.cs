/*
 * Draws a wire rectangle at the origin, 6.75 units wide and twice Size tall.
 */
using UnityEngine;

public class BASceenDraw : MonoBehaviour {
    void OnDrawGizmos()
    {
        W = 3.375f;
        Gizmos.DrawWireCube(Vector3.zero, new Vector3(W * 2,Size * 2, 0));
    }

    public float W = 0;
    public float Size = 6;
}
