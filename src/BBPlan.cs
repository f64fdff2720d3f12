/*
 * Builds a list of plane entries by merging hangar configuration with the fighters the player's
 * roles own, creating a hero per plane when needed. BBPlaneList.Load is an iterator, so nothing
 * runs unless it is stepped, for example through StartCoroutine. It clears the list, runs the
 * hangar pass, then the broadcast pass according to the BBPlaneFrom flags, and finally calls its
 * callback once. The hangar pass waits frame by frame for each hero creation to report back. The
 * broadcast pass hands a BBPlaneListRequester to receivers under BBase.MY and appends whatever
 * they add.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.Events;

[System.Serializable]
public class BBPlane
{
	public BUHero NowHero{get{return mNowHero;}}
	public int PlaneID;
	public string ID;
	public string RoleID;
	public string ICON;
	
	public BMyFighter My; 
	
	public BUHero mNowHero;
	
	/// <summary>
	/// With a cached hero the callback runs synchronously; otherwise creation is delegated to
	/// BUHero.Create with this plane's ID and My.
	/// </summary>
	public void GetNowHero(CreatHeroCallFunc _CallFunc)
	{
		if (mNowHero != null)
		{
			_CallFunc(mNowHero);
		}
		else
		{
			BUHero.Create(ID, My, _CallFunc,mNowHero);
		}
	}
	public void SetNowHero(BUHero _Hero)
	{
		mNowHero = _Hero;
	}

    /// <summary>
    /// Acts only while no hero is cached. The created hero is stored before _OnFinished runs, so
    /// the callback already sees NowHero set. If a hero exists, _OnFinished is never called.
    /// </summary>
    public void CreatHeroNow(BMyFighter _Fighter,UnityAction _OnFinished)
    {
        if (mNowHero == null)
        {
            BUHero.Create(ID, _Fighter, (_Hero) => {
                mNowHero = _Hero;
                if(_OnFinished != null)
                {
                    _OnFinished();
                }
            },mNowHero);
        }

    }
}
/// <summary>
/// Carries the role id as text to broadcast receivers and collects the planes they add. For
/// example, role 0 is sent as "0".
/// </summary>
public class BBPlaneListRequester{
    public List<BBPlane> mPlanes;
    public string RoleID = string.Empty;
    public BBPlaneListRequester(int _RoleId){
              RoleID = _RoleId.ToString();
              mPlanes = new List<BBPlane>();
    }
}
[System.Serializable]
public class BBPlaneList
{	
    public BBPlaneList()
    {
	}

	public List<BBPlane> mPlanes = new List<BBPlane>();
    public BBPlaneFrom From;

    public int Count
	{
		get { return mPlanes.Count; }
	}

    /// <summary>
    /// Out-of-range indexes, including negative ones, return null instead of throwing.
    /// </summary>
    public BBPlane this[int _index]
    {
        get
        {
           if(_index < 0 || _index >= mPlanes.Count)
                return null;
			return mPlanes[_index];
		}
    }

	/// <summary>
	/// Linear scan that returns the first plane with this PlaneID, or null when none matches.
	/// </summary>
	public BBPlane GetPlaneByPlaneID(int _PlaneID){
		foreach(var _plane in mPlanes){
              if(_plane.PlaneID == _PlaneID){
                 return _plane;
              }
		}
		return null;
	}

    public IEnumerator Load(BBPlaneFrom _from, int _RoleId ,UnityAction _OnFinished)
    {
        From = _from;

        // Clearing first makes each call rebuild the list rather than append to the previous load.
        mPlanes.Clear();

		// Flags are tested bitwise, so a value combining pfHangar and pfMy loads both sources,
		// hangar first.
		if((From & BBPlaneFrom.pfHangar) == BBPlaneFrom.pfHangar){
              
				// _OnFinished is invoked once, after every flagged source has loaded.
				IEnumerator IEN = Load_Hangar(_RoleId,()=>{
				});
				// Steps the inner iterator by hand, yielding one frame per step, so the pfMy pass
				// starts only after the hangar pass has finished.
				while(IEN.MoveNext())
					yield return 0;
		}
		
        if ((From & BBPlaneFrom.pfMy) == BBPlaneFrom.pfMy)
        {
             Load_MY(_RoleId);
        }
        if(_OnFinished != null)
        {
            _OnFinished();
        }
    }

	protected IEnumerator Load_Hangar(int _RoleId,UnityAction _OnFinished){
		if(BBase.HANGAR != null && BBase.HANGAR.mPlanes != null){
			foreach (var _kv in BBase.HANGAR.mPlanes)
			{
				// Role id 0 takes every hangar plane; any other id keeps only planes whose roleid
				// matches.
				if(_RoleId == 0 || _kv.Value.roleid ==  _RoleId){
					BBPlane _plane = new BBPlane();
					_plane.PlaneID = _kv.Key;
					_plane.ID = _kv.Value.id;
					_plane.RoleID = _kv.Value.roleid.ToString();
					_plane.ICON = _kv.Value.icon;
					
					mPlanes.Add(_plane);
				}
			}
			
			// For every owned fighter whose PlaneID matches a listed plane, start hero creation
			// and wait for its callback before moving on.
			foreach (var tmpPlane in mPlanes)
			{
			     foreach (var tmpRole in BBase.MY.MyRoles.Values)
			     {
			     	if(tmpRole != null)
			     	{
				        foreach (var tmpFighter in tmpRole.Planes.Values)
				        {
				            if (tmpFighter.PlaneID == tmpPlane.PlaneID)
				            {
				                // CreatHeroNow never calls back when a hero already exists, so the
				                // flag starts true in that case to skip the wait.
				                bool IsFinished = tmpPlane.NowHero != null;
				                tmpPlane.CreatHeroNow(tmpFighter,()=>{
                                                              IsFinished = true;
                                                          });
				                while(!IsFinished){
				                	yield return 0;
				                }				              
				            }
				        }
			     	}
			     }
			}
			// Runs only when hangar data was present; the final yield runs either way.
			_OnFinished();
		}
		yield return 0;
	}
	
    protected void Load_MY(int _RoleId)
    {
        var TmpRequester = new BBPlaneListRequester(_RoleId);
        // BroadcastMessage calls receivers immediately, so the requester is filled before AddRange
        // reads it. DontRequireReceiver keeps the call quiet when nothing handles it.
        BBase.MY.BroadcastMessage("RequestPanleList",
                                    TmpRequester,
                                  SendMessageOptions.DontRequireReceiver);
        
        mPlanes.AddRange(TmpRequester.mPlanes);
    }
}
