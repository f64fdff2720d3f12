/*
 * Rotates three layers (map, mountains and sky) about their z axes in response to horizontal
 * drags, each at its own factor. OnEnable restores their angles from tables indexed by the
 * player's last level, or from angles saved in the player's map data when that level is 10000 or
 * more. Drag events record pointer positions, and Update turns the latest step into a rotation
 * rate that decays after the drag ends. ComputeRange limits turning to the band between the two
 * bounds. Rotate applies the rate and writes the resulting angles back to the player's map data.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIRotatedMap : MonoBehaviour {

    /// <summary>
    /// 左侧边界
    /// </summary>
    public float rangeLeft;


    /// <summary>
    /// 右边边界
    /// </summary>
    public float rangeRight;

    /// <summary>
    /// 天空
    /// </summary>
    public RectTransform skySphere;
    /// <summary>
    /// 远山
    /// </summary>
    public RectTransform mountSphere;

    /// <summary>
    /// 地图
    /// </summary>
    public RectTransform map;

    /// <summary>
    /// 地图中心点
    /// </summary>
    [HideInInspector]
    public Vector2 ctrPoint;


    BUIMap win;

    /// <summary>
    /// Degrees per second before the layer factors apply; set from drag movement, then cut by a
    /// third each frame without a drag until it reaches 0.0001 or below, where it snaps to 0.
    /// </summary>
    public float rotateRate = 0;

    Vector2 curPoint = new Vector2();
    Vector2 lastPoint = new Vector2();

    public bool isDrag;
    /// <summary>
    /// -1 when the last drag step moved left, 1 otherwise, and 0 on every frame with no drag.
    /// </summary>
    public int direction;

    /// <summary>
    /// Each of the three tables holds 15 angles, read at index LastLevel - 1 in OnEnable, so level
    /// 1 uses the first entry.
    /// </summary>
    float[] SkyRotateList = {
        356.1556f,
        356.1556f,
        356.8487f,
        356.5143f,
        357.3649f,
        358.031f,
        359.0551f,
        359.3521f,
        0.09517896f,
        0.1882757f,
        0.9324588f,
        1.292813f,
        1.584327f,
        2.225006f,
        2.533319f
    };

    float[] MountRotateList = {
        352.389f,
        352.389f,
        354.1218f,
        353.2857f,
        355.4124f,
        357.0775f,
        359.6378f,
        0.3801766f,
        2.23793f,
        2.470674f,
        4.331127f,
        5.232014f,
        5.960796f,
        7.562501f,
        8.333284f
    };

    float[] MapRotateList = {
        344.7781f,
        344.7781f,
        348.2435f,
        346.5715f,
        350.8247f,
        354.1551f,
        359.2756f,
        0.7603461f,
        4.475855f,
        4.94134f,
        8.66225f,
        10.46402f,
        11.92159f,
        15.12497f,
        16.66654f
    };
    /// <summary>
    /// The last angles written by Rotate, mirrored into the player's map data so OnEnable can
    /// restore them.
    /// </summary>
    public float MapRota = 0;
    public float SkyRota = 0;

    public float MountRota = 0;

    /// <summary>
    /// Per-layer multipliers on the shared rate; with these defaults the mountains turn at half the
    /// map's speed and the sky at a fifth.
    /// </summary>
    public float skyRotafactor = 0.2f;

    public float mountRotafactor = 0.5f;

    public float mapRotafactor =1;

    /// <summary>
    /// Scales the pointer step: a 10-pixel step at 60 frames per second gives a rate of -10 × 9 /
    /// 60 = -1.5.
    /// </summary>
    public float DragSpeed = 9f;

    /// <summary>
    /// While false, ComputeRange rotates only when the map is within 2 degrees of a bound and the
    /// drag direction matches that bound's MySign value, which also sets this back to true.
    /// </summary>
    public bool CanRotate = true;

    private void OnEnable()
    {
        // Below 10000 the fixed tables are used; otherwise the angles saved by Rotate are
        // restored.
        if (BBase.MY.MyMap.LastLevel < 10000)
        {
            map.localRotation = Quaternion.Euler(0, 0, MapRotateList[BBase.MY.MyMap.LastLevel - 1]);
            skySphere.localRotation = Quaternion.Euler(0, 0, SkyRotateList[BBase.MY.MyMap.LastLevel - 1]);
            mountSphere.localRotation = Quaternion.Euler(0, 0, MountRotateList[BBase.MY.MyMap.LastLevel - 1]);
        }
        else
        {
            map.localRotation = Quaternion.Euler(0, 0, BBase.MY.MyMap.MapRota);
            skySphere.localRotation = Quaternion.Euler(0, 0, BBase.MY.MyMap.SkyRota);
            mountSphere.localRotation = Quaternion.Euler(0, 0, BBase.MY.MyMap.MountRota);
        }
    }
    // Use this for initialization
    void Start () {
	}

    // Update is called once per frame
    void Update () {
        ComputeRotateRate();
    }

    public void InitDegree()
    {
        // Each layer's new world angle is its current angle minus this button's local angle, times
        // the layer factor; for example a mountain layer at 30 and a button at 10 give 0.5 × 20 =
        // 10. The map's difference is measured from this component's own transform.
        Quaternion qua= win.manager.NormalLevelBtManager.NormalLevelBtList[BBase.MY.MyMap.LastLevel].transform.localRotation;
        float mdiff = this.transform.rotation.eulerAngles.z - qua.eulerAngles.z; 
        float mtdiff = mountSphere.transform.rotation.eulerAngles.z - qua.eulerAngles.z;
        float skdiff = skySphere.transform.rotation.eulerAngles.z - qua.eulerAngles.z;
        map.rotation = Quaternion.Euler(0,0, mapRotafactor * mdiff);
        mountSphere.rotation= Quaternion.Euler(0,0, mountRotafactor * mtdiff);
        skySphere.rotation = Quaternion.Euler(0, 0, skyRotafactor * skdiff);
    }
    public void Init(BUIMap _win)
    {
        win = _win;
        if(map != null)
        {
            // Captured once at Init; UIMapUnit orients itself against this point.
            ctrPoint = map.anchoredPosition;
        }
    }

    #region 事件处理

    public void OnDrag(BaseEventData _data)
    {
        // While the window reports IsLock, drag events change nothing, so isDrag and the stored
        // points keep their last values.
        if (win.IsLock)
        {
            return;
        }
        PointerEventData pData = _data as PointerEventData;
        if (pData != null)
        {
            // Only the last pair of positions is kept, so the rate in Update reflects the most
            // recent step rather than the whole drag.
            lastPoint = curPoint;
            curPoint = pData.position;
            if (lastPoint.x > curPoint.x)
            {
                direction = -1;
            }else
            {
                direction = 1;
            }
        }
    }

    public void OnBeginDrag(BaseEventData _data)
    {
        if (win.IsLock)
        {
            return;
        }
        isDrag = true;
        PointerEventData pData = _data as PointerEventData;
        if (pData != null)
        {
            lastPoint = pData.position;
            curPoint = pData.position;
        }
    }

    public void OnEndDrag(BaseEventData _data)
    {
        if (win.IsLock)
        {
            return;
        }
        isDrag = false;
        PointerEventData pData = _data as PointerEventData;
        if (pData != null)
        {
            // Setting both points to the release position zeroes the step, and isDrag false hands
            // the rate over to the decay.
            curPoint = pData.position;
            lastPoint = pData.position;
        }
    }
    #endregion


    #region 旋转相关

    void ComputeRotateRate()
    {
        if (isDrag)
        {
            Vector2 dir= curPoint - lastPoint;

            // Dragging right (positive x) gives a negative rate.
            rotateRate = -dir.x * DragSpeed * Time.deltaTime;
        }else
        {
            // Reset on every frame without a drag, so the bound checks see direction 0 once the
            // drag has ended.
            direction = 0;
            if (Mathf.Abs(rotateRate) > 0.0001f)
            {
                
                // Keeps two thirds each frame, e.g. 1.5, then 1.0, then about 0.67.
                rotateRate -= rotateRate / 3;
            }
            else
            {
                rotateRate = 0;
            }
        }
        ComputeRange();
    }

    /// <summary>
    /// 计算范围
    /// </summary>
    void ComputeRange()
    {
        Vector3 angles = map.localRotation.eulerAngles;
        // The z angle comes back between 0 and 360, so the band wraps through 0: with rangeLeft
        // 340 and rangeRight 20, angles 0 to 20 and 340 to 360 pass.
        if ((-1 <= angles.z && angles.z <= rangeRight && CanRotate)||(rangeLeft<= angles.z && angles.z <= 361 && CanRotate))
        {
            Rotate();
        }
        else
        {
            if (rangeLeft <= angles.z && angles.z <= 360 && direction == -1)
            {
            }
            // Within 2 degrees of a bound, rotation resumes only when direction equals that
            // bound's MySign value cast to int; any other direction, including 0 after a drag,
            // clears CanRotate.
            if (Mathf.Abs(angles.z-rangeLeft) <= 2)
            {
                angles.z = rangeLeft - 1;
                if (direction == (int)(MySign.Left))
                {
                    CanRotate = true;
                    Rotate();
                }
                else
                    CanRotate = false;
            }
            if (Mathf.Abs(angles.z - rangeRight) <= 2)
            {
                angles.z = rangeRight - 1;
                if (direction == (int)(MySign.Right))
                {
                    CanRotate = true;
                    Rotate();
                }
                else
                    CanRotate = false;
            }
        }
    }

    void Rotate()
    {
        // The angle step is factor × rate × deltaTime; for example map factor 1, rate -1.5 and
        // 1/60 s give -0.025 degrees this frame.
        map.Rotate(Vector3.forward, mapRotafactor * rotateRate * Time.deltaTime);
        mountSphere.Rotate(Vector3.forward,
            mountRotafactor * rotateRate * Time.deltaTime);
        skySphere.Rotate(Vector3.forward,
            skyRotafactor * rotateRate * Time.deltaTime);

        if (MapRota != map.localRotation.eulerAngles.z)
        {
            MapRota = map.localRotation.eulerAngles.z;
        }
        if (SkyRota != skySphere.localRotation.eulerAngles.z)
        {
            SkyRota = skySphere.localRotation.eulerAngles.z;
        }
        if (MountRota != mountSphere.localRotation.eulerAngles.z)
        {
            MountRota = mountSphere.localRotation.eulerAngles.z;
        }

        // Writing into BBase.MY.MyMap keeps the angles that OnEnable restores when the last level
        // is 10000 or more.
        if (BBase.MY.MyMap.MapRota != MapRota)
        {
            BBase.MY.MyMap.MapRota = MapRota;
        }
        if (BBase.MY.MyMap.SkyRota != SkyRota)
        {
            BBase.MY.MyMap.SkyRota = SkyRota;
        }
        if (BBase.MY.MyMap.MountRota != MountRota)
        {
            BBase.MY.MyMap.MountRota = MountRota;
        }

    }

    public void FocusMapMover()
    {
        if (win == null)
        {
            return;
        }
    }
    #endregion
}
