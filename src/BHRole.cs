/*
 * Role rows and per-role level rows. Each role owns its own Levels and Planes dictionaries,
 * created empty along with the instance.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BHRole : IFRoot 
{
	public int id;
	public string name;
	public string desc;
	public int unlocktype;
	public string res;
	public string spend;
	public string spend_special;
	
	/// <summary>
	/// Keyed by int; nothing here ties the key to a field of the stored rows.
	/// </summary>
	public Dictionary<int,BHRoleLevel> Levels = new Dictionary<int, BHRoleLevel>();
	public Dictionary<int,BHFighter> Planes = new Dictionary<int, BHFighter>();
}

[System.Serializable]
public class BHRoleLevel : IFRoot 
{
	public int id;
	public int roleid;
	public int level;
	public int star;
	public string name;
	public float att;
	public float hp;
	public string spend;
}
