/*
 * Numbers the normal level buttons beneath this object 1, 2, 3 and so on in hierarchy order when
 * Init receives the map window, and refreshes each button from player progress whenever the object
 * is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class BUIMapNormalLevelBtManager : MonoBehaviour
{
    public List<UIMapBt> NormalLevelBtList = new List<UIMapBt>();

    void Awake()
    {
    }

    public void Init(BUIMap _win)
    {
        //初始化普通关卡
        UIMapBt[] _tmpList = this.GetComponentsInChildren<UIMapBt>();
        NormalLevelBtList.AddRange(_tmpList);
        if (NormalLevelBtList != null && _win != null)
        {
            for (int i = 0; i < NormalLevelBtList.Count; i++)
            {
                NormalLevelBtList[i].Init((i + 1), _win);
            }
        }
    }

    void OnEnable()
    {
        if (NormalLevelBtList != null)
        {
            for (int i = 0; i < NormalLevelBtList.Count; i++)
            {
                NormalLevelBtList[i].RefreshMapBt();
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
