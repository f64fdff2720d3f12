/*
 * A test component that refreshes its BGorgePath owner toward Target's position. In the scene view
 * it draws a red sphere at each path point, taking the points as local to this object's transform.
 */
using UnityEngine;

public class BGTT_GorgePath : NFTest<BGorgePath> {
	public Transform Target;
	public float Size=0.2f;
	protected override void DoTest(){
		Owner.Refresh(Target.position);
	}
	void OnDrawGizmos () {
		if(Owner==null || Owner.Vectors==null){
			return;
		}
		Gizmos.color=Color.red;
		for (int i=0;i<Owner.Vectors.Count;i++) {
			Gizmos.DrawSphere(transform.TransformPoint(Owner.Vectors[i]),Size);
		}
	}
}
