/*
 * Moves the AI owner along an arc: each frame the turned angle grows by a turn speed, both speeds
 * may accelerate, and the owner moves along the start direction rotated about z by that angle. On
 * reaching TurnAngle it reports a loop, then restarts the arc or ends after LoopCount loops.
 */
using UnityEngine;

[AddComponentMenu("SOLDANEX/AI/StepDriverTurn")]
public class BAIDriver_TurnAround : BAIDriver {

	public float SpeedUp=0f;
	public float TurnSpeedThis=0f;
	public float TurnSpeedUp=0f;
	public float TurnAngle=180.0f;
	public int LoopCount=1;
	public BAITurnDirection TurnDirection;

	protected Vector3 mBeginDir;
	protected float mNowSpeed;
	protected float mNowTurnSpeed;
	protected float AngleTurned;
	protected int Looped=0;
	//
	protected float LeftInt=1.0f;
	
	protected override void OnBegin ()
	{
		// No StepLife timer is scheduled here, so only the loop count ends this driver.
		mBeginDir=BPMoveDirector.AddDirector(Owner.AI.OwnerTrans).MoveDir;
		AngleTurned=0;
		Looped=0;
		mNowSpeed=Speed;
		if(TurnSpeedThis==0)
			mNowTurnSpeed=Owner.AI.TrunSpeed;
		else
			mNowTurnSpeed=TurnSpeedThis;
		LeftInt=CalculateDirection();
	}

	void Restart()
	{
		// Only the angle resets; the grown speeds and the start direction carry into the next
		// loop.
		AngleTurned=0;
	}
	
	void Update () {
		if (State != BAIDriveState.dsRuning)
			return;


		//协商状态下
		if(AngleTurned<TurnAngle)
		{
			//计数器
			mNowSpeed+=SpeedUp*Time.deltaTime;
			mNowTurnSpeed+=TurnSpeedUp*Time.deltaTime;
			AngleTurned+=mNowTurnSpeed*Time.deltaTime;
			
			// For example, with LeftInt 1 and 90 degrees turned, a start direction (0,1,0) becomes
			// (-1,0,0).
			Quaternion _xx=Quaternion.AngleAxis(LeftInt*AngleTurned,Vector3.forward);
			
			Vector3 xx2=_xx*mBeginDir;
			
			Owner.AI.OwnerTrans.position+=(xx2*mNowSpeed*Time.deltaTime);
		}
        else
        {
            OnLooped();
            if (++Looped>=LoopCount)
            {
                End();
            }
            else
            {
                Restart();
            }
        }
	}
	float CalculateDirection()
	{
		switch(TurnDirection)
		{
		case BAITurnDirection.tdLeft:
			return 1;
		case BAITurnDirection.tdRight:
			return -1;
		case BAITurnDirection.tdCenter:
			return (Owner.AI.OwnerTrans.position.x>0)?-1:1;
		case BAITurnDirection.tdWorldUp:
		{
				if(mBeginDir.x==0)
				{
					if(Owner.AI.OwnerTrans.position.x==0)
						return (UnityEngine.Random.Range(0f,1f)>0.5f)?1:-1;
					else
						return (Owner.AI.OwnerTrans.position.x<0)?-1:1;
				}
				else if(mBeginDir.x>0)
					return 1;
				else
					return -1;
		}
		case BAITurnDirection.tdWorldDown:
		{
				if(mBeginDir.x==0)
				{
					return (UnityEngine.Random.Range(0f,1f)>0.5f)?1:-1;
				}
				else if(mBeginDir.x>0)
					return -1;
				else
					return 1;
		}
		default:
			return 1f;
		}
	}
}
