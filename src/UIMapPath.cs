/*
 * A path node that owns a set of child nodes and belongs to one level button. Init runs once: it
 * stores the window and the button and collects every UIMapNode beneath it. It then sets its local
 * rotation from the given Euler angles and initialises each collected node with itself as the
 * path. ShowThePath and HideThePath afterwards switch those nodes' game objects on and off.
 */
using UnityEngine;

/// <summary>
/// 地图路径
/// </summary>
public class UIMapPath : UIMapNode
{
    public UIMapNode[] pathNodes;
     
    UIMapBt mapBt;

    /// <summary>
    /// Guards Init so that rotation and node setup happen once; later calls with other values are
    /// ignored.
    /// </summary>
    private bool isInited = false;

    void Awake()
    {
    }

    void OnEnable () {
    }
	
    void Start()
    {
    }
	// Update is called once per frame
	void Update () {
    }

    public void Init(BUIMap _win,UIMapBt _mapBt , Vector3 _rotate)
    {
        if (!isInited)
        {
            win = _win;
            mapBt = _mapBt;
            // Includes this object, since it is itself a UIMapNode, so it also receives the
            // two-argument node Init with itself as the path.
            pathNodes = GetComponentsInChildren<UIMapNode>();
            RectTransform rect = this.transform as RectTransform;
            // Rotation and node setup need a RectTransform; without one the path is still marked
            // initialised, with its nodes collected.
            if (rect != null)
            {
                Quaternion quater;
                quater = new Quaternion();
                quater.eulerAngles = _rotate;
                rect.localRotation = quater;

                if (pathNodes != null)
                {
                    foreach (var item in pathNodes)
                    {
                        item.Init(win, this);
                    }
                }
            }
            isInited = true;
        }
    }

    void InitPathLine()
    {
    }

    /// <summary>
    /// 获取关卡
    /// </summary>
    /// <returns></returns>
    public UIMapBt GetMapBt()
    {
        return mapBt;
    }

    public void BeginDrawThePath(float _speed)
    {
        // Nodes stay null only before Init; InitPathLine leaves them unset, so these methods
        // return in that case.
        if (pathNodes == null)
        {
            InitPathLine();
            if (pathNodes == null)
            {
                return;
            }
        }
    }

    public void ShowThePath()
    {
        if (pathNodes == null)
        {
            InitPathLine();
            if (pathNodes == null)
            {
                return;
            }
        }
        foreach (var point in pathNodes)
        {
            // Only nodes whose activeInHierarchy differs from the wanted state are switched.
            if (!point.gameObject.activeInHierarchy)
            {
                point.gameObject.SetActive(true);
            }
        }
    }

    public void HideThePath()
    {
        if (pathNodes == null)
        {
            InitPathLine();
            if (pathNodes == null)
            {
                return;
            }
        }
        foreach (var point in pathNodes)
        {
            if (point.gameObject.activeInHierarchy)
            {
                point.gameObject.SetActive(false);
            }
        }
    }
}
