/*
 * Steers the object straight at Target each frame at a fixed speed until it is within MinDist. It
 * then schedules End and keeps moving along its forward axis.
 */
using UnityEngine;

public class NSTranser_Target : NSDoTweenTranser
{
    public float MinDist = 0.5f;
    public float TransLookDuratrion = 0.1f;
    public NSTranserLook TransLook;
    public Transform Target;
    private float mSpeed;
    private bool mArrived;
	// Use this for initialization
	void Start () 
    {
        if (Floater <= 0)
        {
            // Guards the division below by turning a zero or negative duration into 0.02 seconds.
            Floater = 0.02f;
        }
        if (SpeedBased)
        {
            mSpeed = Floater;
        }
        else
        {
            // The speed is set so the trip takes Floater seconds: a target 10 units away with
            // Floater 2 gives 5 units per second. Target must already be set at this point.
            mSpeed = Vector3.Distance(transform.position, Target.position) / Floater;
        }
	}
	

    public void SetTarget(Transform _target)
    {
        Target = _target;
    }
	// Update is called once per frame
	void Update () 
    {
        Vector3 dir = transform.forward;

        if (Target != null && !mArrived)
        {
            float dist = Vector3.Distance(Target.position, transform.position);

            if (dist > MinDist)
            {
                dir = (Target.position - transform.position).normalized;
            }
            else 
            {
                mArrived = true;
                Invoke("End", 0.2f);
            }
        }

            transform.position += dir * mSpeed * Time.deltaTime;
            if (TransLook == NSTranserLook.tlTransDir)
            {
                transform.LookAt(transform.position + dir * 2);
            }
	}
}
