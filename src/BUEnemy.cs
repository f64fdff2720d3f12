/*
 * Enemy unit logic. LoadInfo reads score, energy values and an optional drop table from string
 * fields. Live scales HP and attack in the unlimited and killing-battle modes. Each FixedUpdate
 * decides, from the game mode and bound checks, whether the enemy dies, loses its colliders and
 * attacks, or has collisions switched on. Death paths spawn drops through DROPMAN, and Dead
 * destroys the GameObject.
 */
using UnityEngine;


[AddComponentMenu("BackCom/Unit/ BUEnemy")]
public class BUEnemy : BUPlane
{
	/// <summary>
	/// 击杀分数
	/// </summary>
	public int Score;

	/// <summary>
	/// 被击杀能量点
	/// </summary>
	public float BeatEP;
	
	/// <summary>
	/// 打死后 产生的能量点
	/// </summary>
	public float DeadEP;
	
	/// <summary>
	/// 掉落系统
	/// </summary>
	protected BDDrop Drop;
	public bool UnlimtedLeveeUp = false;
	int KillCount = 0;

    /// <summary>
    /// 加载敌人信息
    /// </summary>
    public override void LoadInfo(IFUnit _info)
	{
        IFEnemy _enemy = _info as IFEnemy;

		// A BDDrop is attached or reused only when the info names drops; otherwise no drop
		// component is added here.
		if (!string.IsNullOrEmpty(_enemy.drop))
		{
			Drop = GetComponent<BDDrop>();
			if(Drop == null)
			{
				Drop = gameObject.AddComponent<BDDrop>();
			}
			Drop.ItemList = _enemy.drop;
			Drop.FactorList = _enemy.factor;
		}

		// int.Parse and float.Parse throw if these strings are empty or not numbers.
		Score = int.Parse(_enemy.score);
		BeatEP = float.Parse(_enemy.beatEP);
		DeadEP = float.Parse(_enemy.deadEP);

        base.LoadInfo(_info);
	}

	/// <summary>
	/// 活过来 复活
	/// </summary>
	public override void Live()
	{
		base.Live ();
		if(BGCenter.CENTER.GModeState == GameModeType.gmtUnlimitLevel)
		{
			// Scaling is exponential in PowNumber: at PowNumber 2, HP becomes 2.25 times and
			// attack 1.96 times its value after base Live.
			mNowHP = mNowHP * Mathf.Pow(1.5f,(BGCenter_Unlimited.UnlimitedCenter.PowNumber));
			NowATT = NowATT * Mathf.Pow(1.4f,(BGCenter_Unlimited.UnlimitedCenter.PowNumber));
		}
		else if (BGCenter.CENTER.GModeState == GameModeType.gmtKillingBattle)
		{
			mNowHP = mNowHP * Mathf.Pow(1.5f,(BGCenter_Unlimited.UnlimitedCenter.PowNumber));
			NowATT = NowATT * Mathf.Pow(1.4f,(BGCenter_Unlimited.UnlimitedCenter.PowNumber));
		}
    }

	/// <summary>
	/// 死掉产生掉落
	/// </summary>
	protected override void OnKilled()
	{
		BDDrop _drop = GetComponent<BDDrop>();
		//下面产生 物品掉落
		if(_drop!=null)
		{
			BDItemGroup _group = _drop.Drop();

			if(BGCenter.DROPMAN!=null)
			{
				BGCenter.DROPMAN.AddDrop(_group, transform.position);
			}
		}
		
		// Boss handling runs before base.OnKilled, so the boss's colliders are off and the round
		// is flagged first.
		BossDead();		
		//剩下的交给父类处理吧。。。我就不知道写。 。。
		base.OnKilled();
	}

	//Boss死亡要关闭碰撞器
	public void BossDead()
	{
		if(IsBoss)
		{
			Body.CloseTrigger();
			BGCenter.LEVEL.CurrentRoundS.BossDead = true;
		}
	}

	/// <summary>
	/// Spawns the same drops as OnKilled, but skips boss handling and base.OnKilled.
	/// </summary>
	public void OnKilleds()
	{
		BDDrop _drop = GetComponent<BDDrop>();
		//下面产生 物品掉落
		if(_drop!=null)
		{
			BDItemGroup _group = _drop.Drop();
			if(BGCenter.DROPMAN!=null)
			{
				BGCenter.DROPMAN.AddDrop(_group, transform.position);
			}
		}
	}

	void FixedUpdate()
	{
		// In eat-level mode, leaving the dead bound drops loot and kills the enemy; the other
		// checks are skipped that step.
		if(!BGEatLevelDeadBound.IN(transform.position)&&BGCenter.CENTER.GModeState == GameModeType.gmtEatLevel)
		{
			KillCount++;
			Debug.Log("KillCount ==========" + KillCount);
			OnKilleds ();
			Dead ();
		}
		else 
		{
			//英雄死亡后下面的状况敌机的运动
			if(BGCenter.CENTER.PlayerDead)
			{
				// Once the player is dead, enemies keep existing but can neither collide nor
				// attack.
				Body.CloseTrigger();
				
				CloseAttacker();
			}
			else 
			{
				if(BGCenter.CENTER.UnlimitGameOver)
				{
					Dead();
				}
				
				
				//清理出界的敌机
				if(!BUBound.IN(transform.position))
				{
					Dead();
				}
				else 
				{
					// Between BUBound and BGBound the enemy exists but cannot collide; it becomes
					// hittable only inside BGBound.
					if(BGBound.IN(transform.position))
					{
						Body.OpenTrigger();
					}
					else 
					{
						Body.CloseTrigger();
					}
				}
			}
		}
	}

	/// <summary>
	/// 死掉
	/// </summary>
	public override void Dead()
	{
		// The state check keeps repeated calls, such as every FixedUpdate while out of bounds,
		// from reclosing attacks or re-running base.Dead.
		if(PlaneState != BUPlaneState.PSDead)
		{
			RemoveAI();
			Attacker.Close();
			base.Dead();
			Destroy(gameObject);
        }
	}

	/// <summary>
	/// 打击造成的伤害
	/// </summary>
	public override void OnBeat(float _dHP, BUUnit _from, Vector3 _position)
	{
		// The score state is reset before the base damage is applied.
		if (BDScore.instance != null)
			BDScore.instance.SetScore(BDScore.State.None);

		base.OnBeat(_dHP, _from, _position);
	}
}
