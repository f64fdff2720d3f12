/*
 * Applies contact damage to the owning unit. Physical collisions trigger it in two ways: hits from
 * an attack object (BCAttacky) and body-on-body contact between units of different camps. Both
 * paths share one defence record whose HurtCD limits how often real damage lands. Colliders are
 * forced to be solid in Start so that collision callbacks fire, and they can be switched on and
 * off as a group.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(Collider2D))]
public class BUBody : BASub<BUUnit>
{
	/// <summary>
	/// 防御模块 
	/// </summary>
	private BCDenfency mDefen;

	/// <summary>
	/// 碰撞器队列
	/// </summary>
	protected Collider2D[] mColliders;

	/// <summary>
	/// 最后碰撞时间
	/// </summary>
	public float LastCollisonTime;
	
	/// <summary>
	/// 碰撞时间
	/// </summary>
	public void OnCollisionEnter2D(Collision2D collision)
	{
		// Recorded for every collision, including ones that cause no damage.
		LastCollisonTime = Time.time;
		BCAttacky _collider = collision.gameObject.GetComponent<BCAttacky>();
		if(_collider!=null)
		{
			if (Owner == _collider.Owner)return ;
			if(_collider.CanHitSome(Owner))
			{
				//下面是一个简易的队伍判断内容，不同阵营之间才产生碰撞伤害
				bool _isFriend = BUCamp.CampFriend(_collider.Owner, Owner);
				
				if(_isFriend == false)
				{
					Vector3 _hitPos = Vector3.zero;
					if (collision.contacts != null && collision.contacts.Length > 0)
					{
						_hitPos = collision.contacts[0].point;
						// The first contact point is stored in the owner's local space; it stays
						// at the origin when no contacts are reported.
						_hitPos = Owner.transform.InverseTransformPoint(_hitPos);//局部坐标
					}

					BCHurt _haut;
					// During the cooldown OnBeat is still called, but with zero damage, so hit
					// reactions still fire.
					if (Time.time - mDefen.LastHurt > mDefen.HurtCD)
					{
						_haut = BCombatMath.Attack(_collider, mDefen);
						mDefen.LastHurt = Time.time;
					}
					else
					{
						_haut = new BCHurt();
						_haut.dHP = 0;
					}
					Owner.OnBeat(_haut.dHP, _collider.Owner, _hitPos);

					if (_collider.Owner != null)
					{
						_collider.Owner.OnHitSome(Owner);
					}
				}
			}
		}

		//BUBody 相撞
		BUBody _body = collision.gameObject.GetComponent<BUBody>();
		if(_body!=null)
		{
			if (Owner == _body.Owner)return ;//碰撞自己

			//下面是一个简易的队伍判断内容，不同阵营之间才产生碰撞伤害
			bool _isFriend = BUCamp.CampFriend(_body.Owner, Owner);
			
			if(_isFriend == false)
			{
				Vector3 _hitPos2 = Vector3.zero;
				if (collision.contacts != null && collision.contacts.Length > 0)
				{
					_hitPos2 = collision.contacts[0].point;
					_hitPos2 = Owner.transform.InverseTransformPoint(_hitPos2);//局部坐标
				}

				//单位自己受到的碰撞伤害
				if (Time.time - mDefen.LastHurt > mDefen.HurtCD)
				{
					mDefen.LastHurt = Time.time;

					// Damage is a fraction of max HP. For example, with MaxHP 100 and BodyHurt
					// 0.1, the owner takes 10. The other unit takes its own MaxHP times this
					// owner's CollisionHurt, and both hits are credited to this owner.
					float _dhp = Owner.MaxHP * Owner.BodyHurt;
					Owner.OnBeat(_dhp, Owner, _hitPos2);

					//单位敌人受到的碰撞伤害
					_dhp = _body.Owner.MaxHP * Owner.CollisionHurt;
					_body.Owner.OnBeat(_dhp, Owner, _hitPos2);
				}

				if (_body.Owner != null)
				{
					_body.Owner.OnHitSome(Owner);
				}
			}
		}
	}

	/// <summary>
	/// 唤醒
	/// </summary>
	private void Start()
	{
		// The defence is built from the owner's info in Start, so collisions before Start have no
		// defence record yet.
		mDefen = BCDenfency.AddDenfency(this, Owner.Info.denf, Owner.Info.lim, Owner.MaxHP);
		mColliders = GetComponents<Collider2D>();
		foreach(Collider2D _collider in mColliders)
		{
			// Forcing solid colliders makes Unity raise OnCollisionEnter2D, not trigger events.
			_collider.isTrigger = false;
		}
	}
	
	/// <summary>
	/// 打开碰撞
	/// </summary>
	public void OpenTrigger()
	{
		// This toggles enabled, not isTrigger, so disabling it removes the body from physics
		// entirely.
		foreach(Collider2D _collider in mColliders)
		{
			_collider.enabled = true;
		}
	}
	
	/// <summary>
	/// 关闭碰撞
	/// </summary>
	public void CloseTrigger()
	{
		foreach(Collider2D _collider in mColliders)
		{
			_collider.enabled = false;
		}
	}
}
