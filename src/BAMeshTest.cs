/*
 * In the scene view, draws a sphere of radius Size on each vertex of this object's mesh, placed in
 * world space.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
public class BAMeshTest : MonoBehaviour
{
    public Color DrawColor = Color.red;
    public float Size = 0.2f;


    protected MeshFilter Fiter;
    protected Mesh mMesh;
    // Use this for initialization
    void Awake()
    {
        Fiter = GetComponent<MeshFilter>();
        if (Fiter != null)
        {
            // The mesh is captured only here, so OnDrawGizmos draws nothing until Awake has run.
            mMesh = Fiter.mesh;
        }

    }

    void OnDrawGizmos()
    {
        if (mMesh == null || mMesh.vertices == null)
        {
            return;
        }
        Gizmos.color = Color.red;

        for (int i = 0; i < mMesh.vertices.Length; i++) 
		{ 
			Vector3 p = mMesh.vertices[i]; 
			Gizmos.DrawSphere(transform.TransformPoint(p), Size);
            // The first vertex is drawn red and all later ones yellow; the color is set back to
            // red at the start of every draw.
            Gizmos.color = Color.yellow;
		} 

    }


}
