/*
 * Groups all attack points found under a unit and fans commands out to them. Name-filtered calls
 * lower-case the request and pick each point whose name appears inside it, or every point for
 * "all". Timed and aimed variants forward the duration and direction to each chosen point.
 */
using UnityEngine;


using System;


public class BUAttacker : BASub<BUUnit>
{
	/// <summary>
	/// 战斗物融合点
	/// </summary>
	public BUAttackPoint[] FPoints;

	/// <summary>
	/// 唤醒
	/// </summary>
	protected  override  void Awake()
	{
		// Collected once in Awake, so points added later are not driven by this attacker.
		FPoints = GetComponentsInChildren<BUAttackPoint>();
	}

	/// <summary>
	/// [i]
	/// </summary>
	public BUAttackPoint this[int _index]
	{
		get
		{
			// An index past the end, or any index when there are no points, gives null instead of
			// throwing.
			if(FPoints.Length<1||_index>=FPoints.Length)
			{
				return null;
			}
			return FPoints[_index];
		}
	}
	
	/// <summary>
	/// 开启攻击
	/// </summary>
	public void Open()
	{
		foreach(BUAttackPoint _point in FPoints)
		{
			_point.Open();
		}
	}

	/// <summary>
	/// 开启攻击
	/// </summary>
	public void Open(float _time)
	{
		foreach(BUAttackPoint _point in FPoints)
		{
			_point.Open(_time);
		}
	}

	/// <summary>
	/// 开启攻击
	/// </summary>
	public void Open(string _name)
	{
		string _n = _name.ToLower();
		foreach(BUAttackPoint _point in FPoints)
		{
			// This is a substring test: with the request "left right", points named "Left" and
			// "Right" both open.
			if(_n.IndexOf(_point.name.ToLower())>=0||_n=="all")
			{
				_point.Open();
			}
		}
	}

	/// <summary>
	/// 开启攻击
	/// </summary>
	public void Open(string _name, float _time)
	{
		string _n = _name.ToLower();
		foreach(BUAttackPoint _point in FPoints)
		{
			if(_n.IndexOf(_point.name.ToLower())>=0||_n=="all")
			{
				_point.Open(_time);
			}
		}
	}

	/// <summary>
	/// 开启攻击
	/// </summary>
	public void Open(string _name, float _time, Vector2 _dir)
	{
		string _n = _name.ToLower();
		foreach(BUAttackPoint _point in FPoints)
		{
			if(_n.IndexOf(_point.name.ToLower())>=0||_n=="all")
			{
				// Each point is aimed before it opens, so its combater starts out facing _dir.
				_point.Face(_dir);
				_point.Open(_time);
			}
		}
	}
	
	/// <summary>
	/// 关闭攻击
	/// </summary>
	public bool Close()
	{
		foreach(BUAttackPoint _point in FPoints)
		{
			_point.Close();
		}
		// The return value is always true.
		return true;
	}

	/// <summary>
	/// 关闭攻击
	/// </summary>
	public  void Close(string _name)
	{
		string _n = _name.ToLower();
		foreach(BUAttackPoint _point in FPoints)
		{
			if(_n.IndexOf(_point.name.ToLower())>=0||_n=="all")
			{
				_point.Close();
			}
		}
	}

	/// <summary>
	/// Destroys each point's combater GameObject; the points themselves remain.
	/// </summary>
	public void ClearWeapon()
	{
		foreach(BUAttackPoint _point in FPoints)
		{
			_point.Clear();
		}
	}
}
