/*
 * Gathers the BResourceBook components under this object into a tag-keyed table on Awake and
 * serves prefabs by tag and name through the static GetMod.
 */
using UnityEngine;
using System.Collections.Generic;

public class BRResourceMan : MonoBehaviour 
{
	public static BRResourceMan Instance;


	public Dictionary<string,BResourceBook> Books=new Dictionary<string, BResourceBook>();

	public BResourceBook this[string _tag]
	{
		get
		{
			if(Books.ContainsKey(_tag))
			{
				return Books[_tag];
			}
			return null;
		}
	}


	void Awake()
	{
		// GetMod reads Instance, so it works only after this Awake has run.
		Instance = this;
		Load();
	}

	void Load()
	{
		Books.Clear();
		BResourceBook [] temp= GetComponentsInChildren<BResourceBook>();
		for(int i=0;i< temp.Length;i++)
		{
			temp[i].Init();
			// When two books share a tag, the first one found is kept.
			if(!Books.ContainsKey(temp[i].ResourceTag))
			{
				Books.Add(temp[i].ResourceTag, temp[i]);

			}
		}
	}

	public static GameObject GetMod(string _tag,string _name)
	{
		BResourceBook book =Instance[_tag];

		if(book!=null)
		{

			return book[_name];
		}
		return null;
	}
}
