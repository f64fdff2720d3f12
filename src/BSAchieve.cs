/*
 * Scene-wide hub for achievements: it owns the AchieveList of BSAchieveNode entries, restores
 * their progress from the user file on Start, and passes every achievement event to each node.
 * Events enter through SendAchieveEvent as a hashtable with "Event", "Type" and "Value" entries.
 * Nodes report completion through OneChieveComplete, which schedules a delayed save of the user
 * file.
 */
using UnityEngine;
using System.Collections;
using NL;

public class BSAchieve : MonoBehaviour 
{
	
	private static BSAchieve m_Instance = null;
	/// <summary>
	/// Finds the component in the scene on first use and caches it; it stays null when none exists,
	/// and the static calls then do nothing.
	/// </summary>
	public static BSAchieve Instance
	{
		get
		{	
			if(m_Instance !=null)
			{
				return m_Instance;
			}
			m_Instance=(BSAchieve) FindObjectOfType(typeof(BSAchieve));
			return m_Instance;
		}
	}
	
	#region Property
	public AudioSource Mod_AD_AchGot;
	
	public BSAchieveNode[] AchieveList;

	[HideInInspector]
	public GameObject m_Window;
	
	#endregion
	
	void Start () 
	{
		Init();
		// Runs after Init, so the app-start event resets program-scoped nodes only after stored
		// progress has been applied.
		SendAchieveEvent(BSAchieveType.etAppStart,0,0);
	}

	/// <summary>
	/// Copies each node's saved count from the user file through SyncFromUserFile, skipping null
	/// nodes and empty IDs; nothing happens without a user or achieve record.
	/// </summary>
	public void Init()
	{
		if(BSUserFile.User==null)
		{
			return;
		}
		
		if(BSUserFile.User.UserAchieves==null)
		{
			return;
		}
		
		for(int i=0; i< AchieveList.Length ;i++)
		{
			BSAchieveNode node = AchieveList[i];
			if(node==null)
			{
				continue;	
			}
			if(node.id==string.Empty)
			{
				continue;
			}
			BSUserFile.UserAchieveNode userNode = BSUserFile.User.GetAchieveNodeForceOne(node.id) ;
			node.SyncFromUserFile(userNode.PersentCount);
		}
	}
	public static void SyncToGameCenter()
	{
		if(m_Instance==null)
		{
			return;	
		}
		for(int i=0; i< m_Instance.AchieveList.Length ;i++)
		{
			BSAchieveNode node = m_Instance.AchieveList[i];
			if(node==null)
			{
				continue;	
			}
			if(node.id==string.Empty)
			{
				continue;
			}
		}
	}
	
	#region Public User Functions
	
	#region Get Arrt
	
	public int GetAchieveCount()
	{
		return AchieveList.Length;
	}
	
	/// <summary>
	/// Out-of-range indexes return null.
	/// </summary>
	public BSAchieveNode GetAchieve(int _Index)
	{
		if(_Index <0 || _Index>=AchieveList.Length)
		{
			
			return null;	
		}
		return AchieveList[_Index];
	}
	
	public BSAchieveNode GetAchieveByID(string ID)
	{
		for(int i=0 ; i< AchieveList.Length;i++)
		{
			if(AchieveList[i] != null && AchieveList[i].id== ID)
			{
				return AchieveList[i];
			}
		}
		return null;
	}
	#endregion
	
	public void AchieveEventMSG(Hashtable _Event)
	{
		#region Result
		BSAchieveType tp = BSAchieveType.etNone;
		#endregion
		
		#region GetResult
		
		if(_Event.Contains("Event"))
		{
			// The (int) cast unboxes the stored enum value; a missing "Event" key leaves etNone.
			tp = (BSAchieveType)(int)_Event["Event"];
		}
		#endregion
		// App end and level end also trigger SyncToGameCenter before the nodes see the event.
		if(tp == BSAchieveType.etAppEnd || tp == BSAchieveType.etLevelEnd)
		{
			SyncToGameCenter();
		}
		for(int i=0;i<AchieveList.Length; i++)
		{
			if(AchieveList[i]!=null)
			{
				AchieveList[i].HandleEvent(_Event);
			}
		}
	}
	
	
	public void ResetAchieve()
	{
		if(AchieveList != null)
		{
			for(int i = 0; i < AchieveList.Length; i++)
			{
				if(AchieveList[i] != null)
				{
					AchieveList[i].Reset();
				}
			}
		}
	}

	#endregion
	#region Static Functions
	
	/// <summary>
	/// Packs the event into a hashtable through NLHash.Hash; does nothing when no BSAchieve is in
	/// the scene.
	/// </summary>
	public static void SendAchieveEvent(BSAchieveType eventType,int type,int Amount)
	{
		if(Instance==null)
		{
			return;	
		}
		Instance.AchieveEventMSG(NLHash.Hash(
			"Event",eventType,
			"Type",type,
			"Value",Amount
			));
	}

	/// <summary>
	/// Reapplies stored progress from the user file rather than zeroing nodes, which ResetAchieve
	/// does.
	/// </summary>
	public static void ResetAll()
	{
		if(Instance==null)
		{
			return;
		}
		Instance.Init();
	}
	
	/// <summary>
	/// Schedules a user file save 5 seconds out whenever an instance exists.
	/// </summary>
	public static void OneChieveComplete(BSAchieveNode Node)
	{
		
		if(Instance!=null)
		{
			BSUserFile.SaveFileForDelay(5f);
		}
		
	}
	
	#endregion
}
