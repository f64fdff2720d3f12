/*
 * Demo component holding serialized data: a list of four-string records kept hidden in the
 * Inspector, a BADictionary, and a Count string logged on every assignment.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DMData
{
	public string A = string.Empty;
	public string B = string.Empty;
	public string C = string.Empty;
	public string D = string.Empty;
}

public class DMDemoA : MonoBehaviour 
{
	[SerializeField][HideInInspector]
	public List<DMData> Infos = new List<DMData>();
    private string mCount;
    public string Count
    {
        get
        {
            return mCount;
        }
        set
        {            
            mCount = value;
            Debug.Log(value);
        }
    }
	[SerializeField]
	public BADictionary Menus = new BADictionary();

}
