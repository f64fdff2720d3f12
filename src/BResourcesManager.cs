/*
 * Loads BResourcesData objects asynchronously from Resources under "_Data/", caches each loaded
 * original by id, and gives callers instantiated copies parented under a shared root. Requests for
 * an id still loading are queued, so only one load runs per id, and each queued callback gets its
 * own copy. Every copy raises the original's reference count; destroying a copy lowers it. At zero
 * the original leaves the cache and unused assets are unloaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public delegate void OnGetData(BResourcesData _Data);

public class BResourcesManager : MonoBehaviour
{
	Dictionary<string, BResourcesData> ResDic;

	public float GCTime = 60;

	float StartTime = 0;

	static Transform mCurrentROOT;

	public static Transform CurrentROOT
	{
		get
		{
			// Creates a new [RESROOT] object whenever the previous one is missing or destroyed, so
			// copies always have a parent.
			if (mCurrentROOT == null || mCurrentROOT.gameObject == null)
			{
				GameObject _ddd = new GameObject("[RESROOT]");
				mCurrentROOT = _ddd.transform;
			}
			return mCurrentROOT;
		}
	}

	static BResourcesManager m_Instatnce;

	// Use this for initialization
	void Start ()
	{
		// Until Start sets the instance, GetCloneRes answers every request with a null callback
		// immediately.
		m_Instatnce = this;
		StartTime = Time.time;
	}

	/// <summary>
	/// Callbacks waiting per id while its load runs; an entry for an id marks that load as already
	/// started.
	/// </summary>
	Dictionary<string,List<OnGetData>> WaitingDic;

	public static void OnResDestory(BResourcesData _Data)
	{
		if (m_Instatnce != null)
		{
			m_Instatnce.CheckResUseState(_Data);
		}
	}

	public static void GetCloneRes(string _Tag,string _ID,OnGetData _CallFunc)
	{
		string _ConnectedID;
		// Tag and id join with "/", so ("UI", "Icon") loads "_Data/UI/Icon"; an empty tag uses the
		// id alone. Cached ids call back synchronously, others only after loading.
		if (!string.IsNullOrEmpty(_Tag))
			_ConnectedID = _Tag + "/" + _ID;
		else
			_ConnectedID = _ID;
		if (m_Instatnce != null)
		{
			if (m_Instatnce.ResDic == null)
			{
				m_Instatnce.ResDic = new Dictionary<string, BResourcesData>();
			}
			if (m_Instatnce.ResDic.ContainsKey(_ConnectedID))
			{
				if (_CallFunc != null)
					_CallFunc(m_Instatnce.CloneData(_ConnectedID));
			}
			else
			{
				m_Instatnce.StartLoadRes(_ConnectedID, _CallFunc);
			}
		}
		else
		{
			if (_CallFunc != null)
				_CallFunc(null);
		}
		return;
	}

	void StartLoadRes(string _ID, OnGetData _CallFunc)
	{
		if (WaitingDic == null)
		{
			WaitingDic = new Dictionary<string, List<OnGetData>>();
		}
		if (WaitingDic.ContainsKey(_ID))
		{
			WaitingDic[_ID].Add(_CallFunc);
		}
		else
		{
			List<OnGetData> _Callback = new List<OnGetData>();
			_Callback.Add(_CallFunc);
			WaitingDic.Add(_ID,_Callback);
			StartCoroutine(LoadRes(_ID));
		}
	}

	IEnumerator LoadRes(string _ID)
	{		
		ResourceRequest Req = Resources.LoadAsync<BResourcesData>("_Data/" + _ID);
		while (!Req.isDone)
		{
			yield return 0;
		}
		// A failed load caches nothing, so each waiting callback then receives null.
		if (Req.asset != null && ResDic != null)
		{
			BResourcesData tmp = (BResourcesData)Req.asset;
			tmp.ID = _ID;
			ResDic.Add(_ID,tmp);
		}
		if (WaitingDic.ContainsKey(_ID))
		{
			for (int i =0;i<WaitingDic[_ID].Count;i++)
			{
				if (WaitingDic[_ID][i] != null)
					WaitingDic[_ID][i](CloneData(_ID));
				// Yields a frame between callbacks, so copies are delivered one per frame.
				yield return 0;
			}
			WaitingDic[_ID].Clear();
			// Removing the entry lets a later request start a fresh load if the cache entry has
			// been dropped by then.
			WaitingDic.Remove(_ID);
		}
		yield return 0;
	}

	BResourcesData CloneData(string _ID)
	{
		if (ResDic != null && ResDic.ContainsKey(_ID))
		{
			BResourcesData tmp = (BResourcesData)GameObject.Instantiate(ResDic[_ID]);
            tmp.transform.SetParent(CurrentROOT);
			tmp.ID = _ID;
			// The count lives on the cached original, so all copies of one id share it; for
			// example, three copies give RefCount 3.
			ResDic[_ID].RefCount++; 
			return tmp;
		}
		return null;
	}

	void CheckResUseState(BResourcesData _Data)
	{
		if (_Data != null && !string.IsNullOrEmpty(_Data.ID) && ResDic != null)
		{
			if (ResDic.ContainsKey(_Data.ID))
			{
                // The count never goes below zero. For example, a count of 1 drops to 0, the id
                // leaves the cache, and the next request loads it again.
                if (ResDic[_Data.ID].RefCount > 0)
					ResDic[_Data.ID].RefCount--;
				if (ResDic[_Data.ID].RefCount <= 0)
				{
					ResDic.Remove(_Data.ID);
					Resources.UnloadUnusedAssets();
				}
			}
		}
	}

	public void CheckUnloadRes()
	{
		// Keys are collected first because a dictionary cannot be changed while it is being
		// enumerated.
		List<string> _dkey = new List<string>();
		foreach (var item in ResDic)
		{
			if (item.Value.RefCount <= 0)
			{
				_dkey.Add(item.Key);
			}
		}
		foreach (var item in _dkey)
		{
			Resources.UnloadAsset(ResDic[item]);
			ResDic.Remove(item);
		}
		Resources.UnloadUnusedAssets();
	}
}
