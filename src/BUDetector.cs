/*
 * Finds an opposing unit with a trigger circle and reports it to the parent. When a body of
 * another camp enters, it becomes the target and the collider switches off. The parent then
 * receives RequestTargetDetect via SendMessage. Every SmartTime seconds Update re-enables the
 * collider, reapplies SmartRange and re-sends the current target. Factory methods reuse an
 * existing child detector or create one that shares the owner's layer.
 */
using UnityEngine;


[RequireComponent(typeof(CircleCollider2D))]
public class BUDetector : MonoBehaviour
{
	/// <summary>
	/// 侦测目标
	/// </summary>
	public BUUnit mTarget;
	
	/// <summary>
	/// 碰撞组件
	/// </summary>
	protected CircleCollider2D mCollider;
	
	/// <summary>
	/// 阵营属性
	/// </summary>
	public BUCamp.CampType SelfCamp;
	
	/// <summary>
	/// 上次侦探时间
	/// </summary>
	private float _last;
	
	/// <summary>
	/// 侦探间隔 ： 单位 - S
	/// </summary>
	public float SmartTime = 0.5f;
	
	/// <summary>
	/// 侦探范围
	/// </summary>
	public float SmartRange = 10.0f;
	
	
	private void Awake()
	{
		mCollider = GetComponent<CircleCollider2D>();
		// Awake runs during AddComponent, so a new detector starts with the default range of 10.
		// Values set afterwards by AddDetact reach the collider at the next interval in Update.
		mCollider.radius = SmartRange;
		mCollider.isTrigger = true;
		_last = Time.time;
	}
	
	private void Update()
	{
		// Scanning is throttled; with SmartTime 0.5, work happens at most every half second.
		if (Time.time - _last < SmartTime)
			return;
		
		mCollider.radius = SmartRange;
		// Turns the circle back on after OnTriggerEnter2D disabled it on a hit.
		mCollider.enabled = true;
		_last = Time.time;

		if (mTarget != null)
		{
			transform.parent.SendMessage("RequestTargetDetect", mTarget.transform, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	private void OnTriggerEnter2D(Collider2D collision)
	{
		BUBody _body = collision.GetComponent<BUBody>();
		if (_body != null)
		{
			// Ignores a body whose owner is this detector's own GameObject.
			if (_body.Owner.gameObject == gameObject)
				return;
			
			//阵营不同，目标才是合法的
			if (!BUCamp.CampFriend(_body.Owner.Camp, SelfCamp))
			{
				mTarget = _body.Owner;
				// Disabling the circle after the first valid hit keeps the target fixed until the
				// next interval.
				mCollider.enabled = false;
				transform.parent.SendMessage("RequestTargetDetect", mTarget.transform, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	//敌人步入探测
	public BUDetector Reset()
	{
		// Backdating _last makes the next Update scan at once. With SmartTime 0.5, _last becomes
		// now minus 0.51, and 0.51 is not below 0.5.
		_last = Time.time - SmartTime - 0.01f;
		mTarget = null;
		return this;
	}
	
	/// <summary>
	/// 获取锁定目标
	/// </summary>
	public Transform Target
	{
		get
		{
			// Reading the target while none is held also re-enables the circle.
			if (mTarget == null)
			{
				mCollider.enabled = true;
				return null;
			}
			return mTarget.transform;
		}
	}
	
	/// <summary>
	/// 检测配置阵营
	/// </summary>
	public BUDetector SetCamp(BUCamp.CampType _self)
	{
		SelfCamp = _self;
		return this;
	}
	
	/// <summary>
	/// 检测配置范围
	/// </summary>
	public BUDetector SetSmartRange(float _range)
	{
		SmartRange = _range;
		return this;
	}
	
	/// <summary>
	/// 检测配置时间
	/// </summary>
	public BUDetector SetSmartTime(float _time)
	{
		SmartTime = _time;
		return this;
	}
	
	/// <summary>
	/// An existing child detector is reused, so repeated calls on one owner share a single
	/// detector.
	/// </summary>
	public static BUDetector AddDetact(Transform _owner)
	{
		BUDetector _dec = _owner.GetComponentInChildren<BUDetector>();
		
		if (_dec == null)
		{
			GameObject _go = new GameObject("Detector");
			_go.transform.SetParent(_owner);
			_go.transform.localPosition = Vector3.zero;
			_go.transform.localRotation = Quaternion.identity;
			
			_dec = _go.gameObject.AddComponent<BUDetector>();
		}
		
		_dec.gameObject.layer = _owner.gameObject.layer;
		return _dec;
	}
	
	
	/// <summary>
	/// Like the other overload, but it also resets local scale. It then sets camp, interval and
	/// range, overwriting any earlier values on a reused detector.
	/// </summary>
	public static BUDetector AddDetact(Transform _owner, BUCamp.CampType _self, float _range, float _smartime)
	{
		BUDetector _dec = _owner.GetComponentInChildren<BUDetector>();
		
		if (_dec == null)
		{
			GameObject _go = new GameObject("Detector");
			_go.transform.SetParent(_owner);
			_go.transform.localPosition = Vector3.zero;
			_go.transform.localRotation = Quaternion.identity;
			_go.transform.localScale = Vector3.one;
			
			_dec = _go.gameObject.AddComponent<BUDetector>();
		}
		
		_dec.gameObject.layer = _owner.gameObject.layer;
		
		_dec.SelfCamp = _self;
		_dec.SmartTime = _smartime;
		_dec.SmartRange = _range;
		
		return _dec;
	}
}
