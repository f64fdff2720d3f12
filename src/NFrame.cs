/*
 * Publishes the child system, debug and message-pool components as static fields in Awake,
 * optionally caps the frame rate at 30, and in Start posts message 1001 addressed to NC_ALL
 * through the pool.
 */
using UnityEngine;

[AddComponentMenu("NFrame/Frame")]
public class NFrame : MonoBehaviour
{
    static public NFSystem System = null;
    static public NFDebug Debug = null;
    static public NFMessagePool MessagePool = null;

    public bool NeedFrameLimited = true;

    void Awake()
    {
        System = transform.GetComponentInChildren<NFSystem>();
        Debug = transform.GetComponentInChildren<NFDebug>();
        MessagePool = transform.GetComponentInChildren<NFMessagePool>();

        if (NeedFrameLimited == true)
        {
            Application.targetFrameRate = 30;
        }
    }

    void Start()
    {
        if (MessagePool != null)
        {
            MessagePool.Add(1001, string.Empty, "NC_ALL", 0, 0, null);
        }
    }
}
