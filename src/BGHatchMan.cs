/*
 * Singleton registry of the BGLevelHatch components under this object, keyed by their ID.
 */
using System.Collections.Generic;
using UnityEngine;

//刷怪管理者
public class BGHatchMan : MonoBehaviour {

	public static BGHatchMan Instance;
    Dictionary<string, BGLevelHatch> mList = new Dictionary<string, BGLevelHatch>();

	private void Awake()
	{
		Instance = this;
	}

	void Load () {
        BGLevelHatch[] tmp = transform.GetComponentsInChildren<BGLevelHatch>();
        for(int i = 0 ; i < tmp.Length; i++)
        {
            // A duplicate ID makes Dictionary.Add throw, which stops the load.
            mList.Add(tmp[i].ID, tmp[i]);
        }
    }

    void Start()
    {
        Load();
    }

    public BGLevelHatch this[string _id]
    {
        get
        {
            // An unknown ID throws, and the dictionary stays empty until Start has run Load.
            return mList[_id];
        }
    }
}
