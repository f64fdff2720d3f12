using UnityEngine;
using System.Collections.Generic;


public class BUFacer : MonoBehaviour
{
	/// <summary>
	/// 方向绘制方式
	/// </summary>
	public BUFaceType FaceType;
	
	/// <summary>
	/// 设定方向
	/// </summary>
	public Vector3 FaceDenst;
	
	/// <summary>
	/// 对象位置信息
	/// </summary>
	protected Transform OwnerTrans;
	/// <summary>
	/// 正在转向中
	/// </summary>
	public bool Facing;
	
	/// <summary>
	/// 转向速度
	/// </summary>
	public float FaceSpeed = 180.0f;

	protected List<Vector3> _paths = new List<Vector3> ();
	protected bool mStill;

	private void Awake()
	{
		OwnerTrans = transform;
	}
	
	/// <summary>
	/// 移动方向
	/// </summary>
	public Vector3 MoveDir
	{
		get
		{
			if(_paths.Count > 1)
			{
				// Below 0.003 units of travel across the stored points, the facing is kept rather
				// than normalising a near-zero vector.
				if(Vector3.Distance(_paths[_paths.Count - 1], _paths[0]) < 0.003f)
				{
					return OwnerTrans.up;
				}
				return (_paths[_paths.Count - 1] - _paths[0]).normalized;
			}

			return OwnerTrans.up;
		}
	}

	/// <summary>
	/// 最后所处位置
	/// </summary>
	public Vector3 LastPoint
	{
		get
		{
			if(_paths.Count > 0)
			{
				return _paths[_paths.Count - 1];
			}
			return OwnerTrans.position;
		}
	}

	/// <summary>
	/// 是否正在静止
	/// </summary>
	public bool IsStoping
	{
		get
		{
			if(_paths.Count > 1)
			{
				// Set when the last node added no point because the owner had not moved.
				if(mStill)
				{
					return true;
				}
				return Vector3.Distance(_paths[1], _paths[0]) < 0.03f;
			}
			return true;
		}
	}

	private void AddMoveNode(Vector3 _new)
	{
		if(_paths.Count > 1)
		{
			// Points closer than 0.003 to the newest are skipped once two exist, so standing still
			// does not fill the history.
			mStill = Vector3.Distance(_paths[_paths.Count - 1], _new) <= 0.003f;
			if(!mStill)
			{
				_paths.Add(_new);
			}
		}
		else 
		{
			_paths.Add(_new);
		}
		
		// Keeps at most three recent positions, oldest first.
		if(_paths.Count > 3)
		{
			_paths.RemoveAt(0);
		}
	}

	private void Update()
	{
		AddMoveNode(OwnerTrans.position);

		Vector3 _dir = GetDir();
		
		// A near-zero direction, as from ftNone at rest or a target at the owner's position, stops
		// turning.
		if(_dir.magnitude < 0.1f)
		{
			Facing = false;
			return ;
		}
		
		float _step = FaceSpeed * Time.deltaTime;
		
		float _angle = Vector3.Angle(OwnerTrans.up, _dir);//两个方向夹角
		
		// Snaps when within two frame steps; at 180 degrees per second and 60 fps the snap angle
		// is 6 degrees.
		if(_angle < _step * 2)//当两个角度差转向速度很小
		{
			OwnerTrans.up = _dir;
			Facing = false;
			return;
		}
		
		Facing = true;
		
		if(_step > _angle)
		{
			_step = _angle;
		}
		
		Quaternion _quat = Quaternion.AngleAxis(_step, Vector3.forward);//旋转朝向
		
		// The cross product's z sign picks clockwise or counter-clockwise, so the turn takes the
		// shorter way.
		if(Vector3.Cross(OwnerTrans.up, _dir).z < 0)
		{
			_quat = Quaternion.AngleAxis(-1 * _step, Vector3.forward);
		}
		
		OwnerTrans.up = _quat * OwnerTrans.up;
	}
	
	/// <summary>
	/// 获取方向
	/// </summary>
	protected Vector3 GetDir()
	{
		Vector3 _d = FaceDenst;
		Vector3 _dir = OwnerTrans.up;
		// Sets z to the owner's depth so targeting stays in the 2D plane.
		_d.z = OwnerTrans.position.z;
		switch(FaceType)
		{
		case BUFaceType.ftNone:
			break;
		case BUFaceType.ftFixed://改变方向
			// Fixed mode treats FaceDenst as a direction, so its z is dropped to stay in the
			// 2D plane.
			_dir = new Vector3(FaceDenst.x, FaceDenst.y, 0).normalized;
			break;
		case BUFaceType.ftTarget://方向是物体和方向的线段
			_dir = (_d - OwnerTrans.position).normalized;
			break;
		case BUFaceType.ftTargetVertical://垂直方向
			_d.x = OwnerTrans.position.x;
			_dir = (_d - OwnerTrans.position).normalized;
			break;
		case BUFaceType.ftMoveDir://跟随移动方向
			_dir = MoveDir;
			break;
		}
		return _dir;
	}

	public static BUFacer AddFace(Transform _owner, BUFaceType _type, Vector3 _denst)
	{
		BUFacer _fac = _owner.GetComponent<BUFacer>();
		
		if(_fac == null)
		{
			_fac = _owner.gameObject.AddComponent<BUFacer>();
		}
		_fac.FaceType = _type;
		_fac.FaceDenst = _denst;
		
		_fac.Facing = true;//立刻旋转
		
		return _fac;
	}
}
