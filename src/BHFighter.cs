/*
 * Serializable data rows for fighters, their enhancements and their levels. A fighter owns three
 * enhancement dictionaries, ATTEnhance, HPEnhance and CRTEnhance, which the inline notes describe
 * as keyed by level.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BHFighter : IFPlane
{
	public string rank;
	public int roleid;
	public int unlocktype;
	public string unlockdesc;
	public string spend;
	public string spend_special;
	
	//new added
	public Dictionary<int,BHFighterEnhance> ATTEnhance = new Dictionary<int, BHFighterEnhance>(); //id is lv
	public Dictionary<int,BHFighterEnhance> HPEnhance = new Dictionary<int, BHFighterEnhance>();  //id is lv
	public Dictionary<int,BHFighterEnhance> CRTEnhance = new Dictionary<int, BHFighterEnhance>(); //id is lv
}

[System.Serializable]
public class BHFighterEnhance : IFRoot 
{
	public int id;
	public int planeid;
	public int level;
	public int max;
	public int ep;
	public string name;
	public string desc;
	public string res;
	public float point;
	public string spend;
	public int unlocktype;
	
	public string ap1;
	public string ap2;
	public string ap3;
	public string ap4;
	public string cp1;
	public string cp2;
	public string cp3;
	public string cp4;
}

/// <summary>
/// A level row for a plane, with its resource and spend strings.
/// </summary>
[System.Serializable]
public class BHFighterLevel : IFPlane
{
	public int planeid;
	public int level;
	public string res;
	public string spend;
	
}
