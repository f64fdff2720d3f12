/*
 * Moves a unit through its DOTweenPath segments in order, each as a relative, speed-based tween;
 * after each one it tells the owner, waits Times seconds and starts the next. After the last
 * segment, or when there are no paths, it switches to auto movement, translating every frame along
 * the unit's up axis or along a heading that turns towards dir at turnSpeed. The state field
 * decides what Update does, and facing follows pathFace or autoFace. StartMove begins movement;
 * OnDisable resets the state and kills the tween.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;

/// <summary>
/// 单位移动
/// </summary>
[AddComponentMenu("Unit/Path/UnitMover")]
public class UnitMover : BASub<BUUnit>
{
	public enum FaceType
	{
		fixedDir,
		moveDir,
		targetDir
	}

	public enum AutoMoveType
	{
		fixedDir,
		faceDir
	}

	#region Status
	enum MoverState
	{
		none,
		path,
		auto,
	}
	
	private MoverState state = MoverState.none;
	public void OnDisable()
	{
		state = MoverState.none;
		if (tweener != null)
		{
			tweener.Kill();
			tweener = null;
		}
	}
	#endregion
	#region Path data
	public DOTweenPath[] pathes;
	public FaceType pathFace;
	public float Times=0;//每趟等几秒
	/// <summary>
	/// Copies configuration only; pathes ends up as the same array object, not a copy.
	/// </summary>
	public void CloneData(UnitMover _other)
	{
		pathes = _other.pathes;
		dir = _other.dir;
		turnSpeed = _other.turnSpeed;
		Times = _other.Times;
		autoMoveType = _other.autoMoveType;
		pathFace = _other.pathFace;
		autoFace = _other.autoFace;
	}

	#endregion

	#region Move
	private int index = 0;
	[HideInInspector]
	public Transform target;
	[HideInInspector]
	public float speed;
	Vector3 lastPos;
	Vector3 calcDir;
	public void StartMove(Transform _target, float _speed)
	{

		// An inactive object cannot start coroutines, so the call is ignored.
		if(!this.gameObject.activeInHierarchy)
		{
			return;
		}
	    StopAllCoroutines();
	    index = 0;
		this.target = _target;
		this.speed = _speed;
	    lastPos = transform.position;
	    // Resetting to none first lets AutoMove's fixedDir branch seed curMDir from transform.up.
	    state = MoverState.none;
        if (tweener != null&&tweener.IsPlaying ())
        {
            tweener.Kill();
            tweener = null;
            

        }
	    if (pathes!=null && pathes.Length >= 1)
        {
            MoveOnPath();

        }
        else
		{
            AutoMove();

        }

    }

    public void OnUntiyDead()
    {

        if (tweener != null && tweener.IsPlaying())
        {
            tweener.Kill();
            tweener = null;
        }
    }
    
    Tweener tweener;
	private void MoveOnPath()
	{
		var nowPath = pathes[index];
	    // A null entry counts as finished, so the wait and advance still happen.
	    if (nowPath == null)
	    {
	        OnPathFin();
	        return;
	    }

	    // SetRelative makes the waypoints offsets from where the unit stands, and SetSpeedBased
	    // makes speed a rate rather than a duration.
	    var pathTween = transform.DOLocalPath(nowPath.wps.ToArray(), speed, nowPath.pathType, PathMode.Sidescroller2D, nowPath.pathResolution).SetSpeedBased(true).
        SetRelative(true )
	    .OnComplete(OnPathFin);
		pathTween.SetEase(nowPath.easeType);
		// Loops are set only for counts above 1 or negative (infinite); with infinite loops
		// OnComplete never fires and the unit stays on this path.
		if (nowPath.loops > 1 || nowPath.loops<0)
		{
			pathTween.SetLoops(nowPath.loops, nowPath.loopType);
			pathTween.SetOptions(nowPath.isClosedPath);
		}

		tweener = pathTween;
		state = MoverState.path;

	}

    public IEnumerator StartTime()
	{


        Owner.OnMoveStepBegin(index);
        yield return new WaitForSeconds(Times);

        // The index advances only after the wait; reaching pathes.Length hands over to auto
        // movement.
        index++;
        
        if (index >= pathes.Length)
		{
			AutoMove();
		}
		else
		{
			MoveOnPath();
		}

	}


	private void OnPathFin()
    {

        if (this.gameObject.activeInHierarchy)
        {
            StartCoroutine(StartTime());
        }
		
	}
    #endregion

    #region Auto Move
    public AutoMoveType autoMoveType;
	public Vector2 dir;
	public float turnSpeed;
	public FaceType autoFace;
	private void AutoMove()
	{
		ProcessFace(autoFace);
        switch (autoMoveType)
		{
			case AutoMoveType.fixedDir:
				tarMDir = dir;
				// Coming off a path, fixedDir keeps the current heading and turns gradually
				// towards dir; starting from rest, the heading starts at transform.up.
				if (state == MoverState.none)
				{
					curMDir = transform.up;
				}
				break;
			case AutoMoveType.faceDir:
				tarMDir =transform.up;
				curMDir = transform.up;
				break;
		}
		state = MoverState.auto;
	}

	Vector2 curMDir;
	Vector2 tarMDir;
	public void Update()
	{
		if (state == MoverState.none)
		{
			return;
		}

		if (state == MoverState.path)
		{
			// On a path the heading is estimated from each frame's displacement; a frame with no
			// movement gives a zero vector.
			curMDir = (transform.position - lastPos).normalized;
			lastPos = transform.position;
			ProcessFace(pathFace);

		}
		else
		{
			if (autoMoveType == AutoMoveType.faceDir)
			{
				curMDir = transform.up;
			}
			else
			{
				// turnSpeed is in degrees per second, converted to radians: 90 over 0.02 seconds
				// allows about 0.031 rad of turn.
				var curMDirV3 = Vector3.RotateTowards(curMDir, tarMDir, Mathf.PI / 180 * turnSpeed * Time.deltaTime, 1);
				curMDir = curMDirV3;

            }

			// The heading is normalized so speed is in units per second along it.
			transform.Translate(curMDir.normalized * speed * Time.deltaTime, Space.World);
			ProcessFace(autoFace);
        }


	}

	#endregion

	#region Face
	void ProcessFace(FaceType _type)
	{
		switch (_type)
		{
			case FaceType.moveDir:
				RotateTo(curMDir);
				break;
			case FaceType.targetDir:
                // targetDir needs a target; fixedDir falls through without rotating.
                if (target != null)
                {

                    RotateTo((target.transform.position - transform.position));

                }
                break;
		}
	}

	private void RotateTo(Vector3 _dir)
	{
		// Turns the up axis towards the direction by at most turnSpeed degrees per second, then
		// zeroes x and y so only the z rotation of a 2D unit remains.
		Vector3 ea = Quaternion.RotateTowards(transform.rotation, Quaternion.FromToRotation(Vector3.up, _dir), turnSpeed * Time.deltaTime).eulerAngles;
		ea.x = 0;
		ea.y = 0;
		transform.eulerAngles = ea;
	}
	#endregion
}
