/*
 * Moves the object each frame at Speed units per second straight toward Destney, or along its
 * forward axis while Destney is the zero vector.
 */
using UnityEngine;

public class NSCurveTranser : NSprite {

    public AnimationCurve Curve;
    public float Speed = 10;
    public Vector3 Destney = Vector3.zero;

    
    // Update is called once per frame
     protected virtual void Update () 
     {
         Vector3 dir = transform.forward;
         if (Destney.magnitude > 0)
         {
             dir = (Destney - transform.position).normalized;
         }

            transform.position += dir * Time.deltaTime * Speed;
	}
}
