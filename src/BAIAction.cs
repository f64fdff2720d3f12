/*
 * Base class for actions fired by a BAINerve. Action restarts a coroutine that can pause the
 * owning step, sets up facing on the AI's owner transform and can wait until facing finishes. It
 * then runs DoAction and holds for Life seconds before resuming the step and clearing Running.
 * Subclasses supply DoAction.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(BAINerve))]
public class BAIAction : MonoBehaviour {
	protected BAINerve Owner;
	protected BAIStep StepOwner;
	public float Life;
	public bool PauseDrive;
	public BPFaceType FacerType;
	public Vector3 FaceDenst;
	public bool WaitingFacer;
	protected BPFacer mFacer;
	public bool Running=false;
	void Awake()
	{
		StepOwner = transform.GetComponentInParent<BAIStep>();
		Owner = transform.GetComponentInParent<BAINerve>();
	}
	public void Action()
	{
		// A repeated call restarts the sequence from the beginning.
		StopAllCoroutines();
		StartCoroutine(Actioner());
	}
	

	IEnumerator Actioner()
	{
		Running=true;


        if (PauseDrive)
		{
			StepOwner.Pause();
		}
		mFacer=BPFacer.AddFace(StepOwner.AI.OwnerTrans, FacerType, FaceDenst, Owner.AI.Target);
        if (WaitingFacer)
		{
			// Waits briefly before polling Facing, then yields each frame until facing stops.
			yield return new WaitForSeconds(0.05f);
			while (mFacer.Facing )
			{
				yield return null;
			}
		}
		DoAction();
		yield return new WaitForSeconds(Life);
		if (PauseDrive)
		{
			StepOwner.Resume();
		}
		Running=false;
		yield return 1;
	}

	virtual protected void DoAction()
	{
	}

	protected void RequestAction()
	{
		Action();
	}

}
