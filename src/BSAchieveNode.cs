/*
 * One achievement's definition and running progress. HandleEvent filters each incoming event by
 * type, magnitude and an optional CommonStatement, resets progress according to the valid scope,
 * and adds the event value or one occurrence until max is reached. SyncFromUserFile restores saved
 * progress, keeping partial counts only for event- and player-scoped nodes.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BSAchieveNode  {

	#region Private Properties
	[HideInInspector]
	public bool m_Synchronization =false;
	
	#endregion
	
	#region Public Properties
	
	public string id;
	
	public string name;
	
	public string desc;
	
	public BSAchieveType type;
	
	public int magn ;
	
	public BSValid valid;
	
	public bool AllowBeyond = false;
	
	public int max ;
	
	public BSCollectType collect;
	
	public CommonStatement Additional;
	
	public GameObject m_ModImidage;
	
	#endregion
	
	#region private property

	[HideInInspector]
	private int m_CurrentAmount;
	
	public BSAchieveNode()
	{
		m_CurrentAmount=0;
	}
	
	#endregion
	
	#region Methods
	public int CurrentAmount
	{
		get
		{
			return m_CurrentAmount;
		}
		set
		{
			SetCurrentAmount(value);
		}
	}
	
	/// <summary>
	/// Writes through the property clamp to max and skip unchanged values; direct writes to
	/// m_CurrentAmount bypass the clamp.
	/// </summary>
	private void SetCurrentAmount(int v)
	{
		if(m_CurrentAmount == v)
		{
			return ;
		}
		m_CurrentAmount=v;

		if(m_CurrentAmount >= max)
		{
			m_CurrentAmount =max;
		}
	}
	
	/// <summary>
	/// Progress as a fraction of max: 3 of 5 gives 0.6; at 1 or more HandleEvent ignores all
	/// events.
	/// </summary>
	public float Percent
	{
		get
		{
			return 1.0f*m_CurrentAmount/max;
		}
	}
	
	public virtual void HandleEvent(Hashtable _MsgEvent)
	{
		
		if(Percent >=1)
		{
			return;
		}
		#region Get Result
		BSAchieveType tp = BSAchieveType.etNone;
		int Tp = 0;
		int Vu = 0;
		
		if(_MsgEvent.Contains("Event"))
		{
			tp=(BSAchieveType)(int)_MsgEvent["Event"];
		}
		
		if(_MsgEvent.Contains("Type"))
		{
			Tp=(int)_MsgEvent["Type"];
		}

		if(_MsgEvent.Contains("Value"))
		{
			Vu=(int)_MsgEvent["Value"];
		}
		#endregion
		
		#region Reset
		
		// Scope resets run before the type check, so any app-start or level-start event clears
		// matching nodes whatever their own type.
		if(tp==BSAchieveType.etAppStart &&   valid == BSValid.eeProgram)
		{
			m_CurrentAmount=0;
		}
		
		if(tp==BSAchieveType.etLevelStart && valid==BSValid.eeLevel)
		{
			m_CurrentAmount=0;
		}
		#endregion
		
		#region Skip
		
		if(tp != type)
		{
			return ;
		}
		
		if(Vu <= 0)
		{
			return ;
		}
		if( Additional!=null && !Additional.StatementResult)
		{
			return;
		}
		
		#endregion
		
		#region Valid
		
		// For eeSameEvent a Type other than magn breaks the streak and zeroes progress.
		if(valid ==BSValid.eeSameEvent && magn != Tp)
		{
			m_CurrentAmount =0;
			return;
		}
		
		// magn 0 accepts any Type; with AllowBeyond, Type must not exceed magn (magn 3 accepts 1
		// or 3, rejects 5), otherwise it must equal magn.
		if(AllowBeyond)
		{
			if(magn > 0 && magn < Tp)
			{
				return ;
			}
		}
		else
		{
			if(magn > 0 && magn != Tp)
			{
				return ;
			}
		}		
		
		// eeEvent nodes count a single event only, so progress restarts before adding.
		if(valid==BSValid.eeEvent)
		{
			m_CurrentAmount =0;
		}
		
		#endregion
		
		#region Collect
		
		// ctAmount adds the event value and ctTimes adds one, both through the clamping setter.
		if(collect== BSCollectType.ctAmount)
		{
			CurrentAmount +=Vu;
		}
		else if(collect== BSCollectType.ctTimes)
		{
			CurrentAmount ++;
		}
		
		#endregion
		
		#region Over
		// Completion is reported once, since later events stop at the Percent check unless
		// progress is reset.
		if(m_CurrentAmount>=max)
		{
			BSAchieve.OneChieveComplete(this);
		}
		#endregion
	}
	
	
	public void Reset()
	{
		m_CurrentAmount =0;
		m_Synchronization = false;
	}
	
	/// <summary>
	/// Event- and player-scoped nodes restore any saved count; other nodes restore only a completed
	/// count, clamped to max, and otherwise start from 0.
	/// </summary>
	public void SyncFromUserFile(int Amout)
	{
		if(valid== BSValid.eeEvent || valid==BSValid.eePlayer)
		{
			CurrentAmount=Amout;
		}
		else if(Amout >= max)
		{
			CurrentAmount = Amout;
		}
		else
		{
			CurrentAmount=0;
		}
		
	}
	
	#endregion
}
