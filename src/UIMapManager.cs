/*
 * Keeps one shared instance that links the map window to its level buttons, its rotating map and
 * its map units. Awake takes the BUIMap on the same object, gathers the units and runs Init, which
 * hands that window to each part. Level ids above 20000 resolve into the star level list at id
 * minus 20000; other ids resolve into the normal list, and both are 1-based. GetMapLevel and
 * GetFullWayPoints use this scheme to fetch buttons and the first path node of each, which the
 * mover travels between.
 */
using System.Collections.Generic;
using UnityEngine;


public class UIMapManager : MonoBehaviour {

	/// <summary>
	/// Set by the first Awake only; later instances keep their own fields but do not replace it.
	/// </summary>
	public static UIMapManager Instance;

    public GameObject levelBtsParent;

    public GameObject pathUnit;

    public BUIMap win;

    public UIRotatedMap rotatedMap;
    public GameObject unitGroup;

    public GameObject buttonGroup;

    //普通关卡列表
    public BUIMapNormalLevelBtManager NormalLevelBtManager;

    //星级关卡列表
    public BUIMapStarLevelBtManager StarLevelBtManager;
    UIMapUnit[] mapUnits;

    void Awake () {
		if(Instance == null)
		{
			Instance = this;
		}
        win = GetComponent<BUIMap>();
        // Gathered before Init so the units receive the window in the same pass.
        mapUnits = unitGroup.GetComponentsInChildren<UIMapUnit>();
        Init();
        
    }

    private void OnEnable()
    {
        
    }

    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {

    }


    public void Init()
    {
        if (rotatedMap != null)
        {
            rotatedMap.Init(win);
        }

        if (NormalLevelBtManager != null)
        {
            NormalLevelBtManager.Init(win);
        }

        if (StarLevelBtManager != null)
        {
            StarLevelBtManager.Init(win);
        }

        if (mapUnits != null)
        {
            foreach (var item in mapUnits)
            {
                item.Init(win);
            }
        }
    }

    /// <summary>
    /// Returns two points, the first path node of the current level's button and then that of the
    /// target's. Returns null when either id is below 1, lies past its list, or both ids are equal.
    /// </summary>
    public List<Vector3> GetFullWayPoints(int _curLevel,int _targetLevel)
    {
        if (_curLevel < 1 || _targetLevel < 1)
        {
            return null;
        }
        // For 20003 the check compares 3 with the star count; for 5 it compares 5 with the normal
        // count.
        if (_curLevel > 20000)
        {
            if (_curLevel - 20000 > StarLevelBtManager.StarLevelBtList.Count)
            {
                return null;
            }
        }else
        {
            if (_curLevel > NormalLevelBtManager.NormalLevelBtList.Count)
            {
                return null;
            }
        }
        if (_targetLevel > 20000)
        {
            if (_targetLevel - 20000 > StarLevelBtManager.StarLevelBtList.Count)
            {
                return null;
            }
        }else
        {
            if (_targetLevel > NormalLevelBtManager.NormalLevelBtList.Count)
            {
                return null;
            }
        }
        if (_curLevel == _targetLevel)
        {
            return null;
        }
        List<Vector3> ret = new List<Vector3>();
        int less;
        int great;
        if (_curLevel < _targetLevel)
        {
            // Ids become 0-based indices, and star ids then subtract 20000, so 20001 gives star
            // index 0.
            less = _curLevel - 1;
            great = _targetLevel - 1;
            Vector3 lessPoint=Vector3.zero;
            Vector3 greatPoint= Vector3.zero;
            if (less >= 20000)
            {
                lessPoint = StarLevelBtManager.StarLevelBtList[less-20000].path.pathNodes[0].transform.position;
            }
            else
            {
                lessPoint = NormalLevelBtManager.NormalLevelBtList[less].path.pathNodes[0].transform.position;
            }

            if (great >= 20000)
            {
                greatPoint = StarLevelBtManager.StarLevelBtList[great - 20000].path.pathNodes[0].transform.position;
            }
            else
            {
                greatPoint = NormalLevelBtManager.NormalLevelBtList[great].path.pathNodes[0].transform.position;
            }
            ret.Add(lessPoint);
            ret.Add(greatPoint);
        }
        else
        {
            // Here the current level has the larger id, yet its point is still added first, so the
            // list always runs from current to target.
            less = _targetLevel - 1;
            great = _curLevel - 1;
            Vector3 lessPoint = Vector3.zero;
            Vector3 greatPoint = Vector3.zero;
            if (great >= 20000)
            {
                lessPoint = StarLevelBtManager.StarLevelBtList[great - 20000].path.pathNodes[0].transform.position;
            }
            else
            {
                lessPoint = NormalLevelBtManager.NormalLevelBtList[great].path.pathNodes[0].transform.position;
            }

            if (less >= 20000)
            {
                greatPoint = StarLevelBtManager.StarLevelBtList[less - 20000].path.pathNodes[0].transform.position;
            }
            else
            {
                greatPoint = NormalLevelBtManager.NormalLevelBtList[less].path.pathNodes[0].transform.position;
            }
            ret.Add(lessPoint);
            ret.Add(greatPoint);
        }
        return ret;
    }

    public UIMapBt GetMapLevel(int _levelID)
    {
        // Zero and negative ids return null before any list is touched.
        if (_levelID <= 0)
        {
            return null;
        }
        if (_levelID > 20000)
        {
            if (StarLevelBtManager.StarLevelBtList.Count < _levelID - 20000)
            {
                return null;
            }
            // Id 20002 returns the star entry at index 1, just as normal id 2 returns normal index
            // 1.
            return StarLevelBtManager.StarLevelBtList[_levelID - 20000 - 1];
        }
        else
        {
            if (NormalLevelBtManager.NormalLevelBtList.Count < _levelID)
            {
                return null;
            }
            return NormalLevelBtManager.NormalLevelBtList[_levelID - 1];
        }
    }


}
