/*
 * Holds a tagged set of prefabs and, after Init, returns them by object name, giving null for
 * unknown names.
 */
using UnityEngine;
using System.Collections.Generic;

public class BResourceBook : MonoBehaviour 
{
	

	public string ResourceTag;

	public GameObject[] Mods;

	private Dictionary<string,GameObject> mGOes=new Dictionary<string,GameObject>();




	public GameObject this[string _name]
	{
		get
		{
			if(mGOes.ContainsKey(_name))
			{
				return mGOes[_name];
			}
			return null;
		}
	}
	public void Init()
	{
		// An empty tag falls back to the GameObject's name.
		if(string.IsNullOrEmpty(ResourceTag))
		{
			ResourceTag=name;
		}
		for(int i=0; i< Mods.Length;i++)
		{
			// Null slots are skipped and the first prefab with a given name wins.
			if(Mods[i]!=null)
				if(!mGOes.ContainsKey(Mods[i].name))
			{
				
				mGOes.Add(Mods[i].name,Mods[i]);
			}

		}
	}
}
