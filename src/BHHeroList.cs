/*
 * Holds hero upgrade costs as nested lookups: a hero name maps to per-level entries, each with
 * coin, diam and debris amounts. Both indexers read the dictionaries directly, so an unknown name
 * or level throws KeyNotFoundException rather than returning null.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Random = System.Random;

public class BHCosts
{    
    public int coin;
    public int diam;
    public int debris;
    public BHCosts(int _coin,int _diam,int _debris)
    {
       coin = _coin;
       diam = _diam;
       debris = _debris;   
    }
    /// <summary>
    /// int.Parse throws on empty or non-numeric text, so each field must be a plain integer.
    /// </summary>
    public BHCosts(string _coin,string _diam,string _debris){
       coin = int.Parse(_coin);
       diam = int.Parse(_diam);
       debris = int.Parse(_debris);
    }
}
public class BHHeroLevelInfo
{
	//<等级级别,英雄培养资源需求>
	public Dictionary<int, BHCosts> costsDic = new Dictionary<int, BHCosts>();
	public BHHeroLevelInfo() {}
	public BHCosts this[int _level]{get{return costsDic[_level];}}
	
}
public class BHHeroList
{
	//<英雄名字,英雄信息>
	public Dictionary<string, BHHeroLevelInfo> herosInfoDic = new Dictionary<string, BHHeroLevelInfo>();
	public BHHeroList() {}
	public BHHeroLevelInfo this[string _name]{get{return herosInfoDic[_name];}}
}
