/*
 * Works like the normal level manager but for secret levels. Buttons below this object get ids
 * 20001, 20002 and so on in hierarchy order, matching the over-20000 check in BUIMapLevelInfoMod,
 * and each one refreshes on enable.
 */
using UnityEngine;
using System.Collections.Generic;

public class BUIMapStarLevelBtManager : MonoBehaviour
{
    public List<UIMapBt> StarLevelBtList = new List<UIMapBt>();

    void Awake()
    {
    }

    public void Init(BUIMap _win)
    {
        //初始化秘密关卡
        UIMapBt[] _tmpList = this.GetComponentsInChildren<UIMapBt>();
        StarLevelBtList.AddRange(_tmpList);
        if (StarLevelBtList != null && _win != null)
        {
            for (int i = 0; i < StarLevelBtList.Count; i++)
            {
                StarLevelBtList[i].Init(20000 + (i + 1), _win);
            }
        }
    }

    void OnEnable()
    {
		if (StarLevelBtList!=null)
		{
			for (int i=0; i<StarLevelBtList.Count; i++)
			{
                StarLevelBtList[i].RefreshMapBt();
			}
		}
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
