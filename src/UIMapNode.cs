/*
 * A point on a level path, with an optional image that is pushed outward from the map centre.
 * Init, called by the owning path, stores the window and the path. It then moves the image 160
 * units along the direction from the rotating map's position to the image.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMapNode : MonoBehaviour
{
    public Image image;

    protected BUIMap win;

    public Vector3 Pos
    {
        get
        {
            return this.transform.position;
        }
    }
    private UIMapPath mapPath;
    // Use this for initialization
    void Awake () {

    }
    void Start()
    {
        if (image != null)
        {
            RectTransform imgRect = image.transform as RectTransform;
            // Shifts the image one world unit down when the node starts.
            imgRect.position = imgRect.position + 1f * Vector3.down;
        }

    }
    void OnDrawGizmos()
    {
        //线的颜色
        Gizmos.color = Color.grey;
        Gizmos.DrawSphere(this.transform.position, 0.05f);
    }

    /// <summary>
    /// 获取地图路径
    /// </summary>
    public UIMapPath GetMapPath()
    {
        return mapPath;
    }

    public void Init(BUIMap _win , UIMapPath _mapPath)
    {
        win = _win;
        mapPath = _mapPath;
        if (image != null)
        {
            RectTransform imgRect = image.transform as RectTransform;
            Vector3 centerPos = imgRect.position - _win.manager.rotatedMap.map.transform.position;
            imgRect.position += 160 * centerPos.normalized;
        }
    }
}
