/*
 * Component that wraps a MessageCenterCore and exposes registration, posting, and queue and pool
 * counts. The core is created in Awake, so the wrappers need Awake to have run; it is initialised
 * in Start and advanced once per frame in Update.
 */
using UnityEngine;
using NL.Message;

[AddComponentMenu("NFrame/MessagePool")]
public class NFMessagePool : MonoBehaviour
{
    MessageCenterCore m_Center;    
    public int QueueCount
    {
        get { return m_Center.GetMessageQueueNumber(); }
    }

    public int PoolCount
    {
        get { return m_Center.GetMessagePoolNumber(); }
    }

    void Awake()
    {
        m_Center = new MessageCenterCore();
    }
  
    // Use this for initialization
    void Start()
    {
        m_Center.InitCenter();
    }

    // Update is called once per frame
    void Update()
    {
        if (m_Center != null)
            m_Center.Update();
    }

    public void Register(IMessageReceiver _Receiver)
    {
        m_Center.Register(_Receiver);
    }

    public void Unregister(IMessageReceiver _Receiver)
    {
        m_Center.Unregister(_Receiver);
    }

    public void Add(int _ID, string _Sender, string _Reciver, int _LParam, int _HParam, System.Object _Data)
    {
        // Arguments pass through in the same order.
        m_Center.PostMSG(_ID, _Sender, _Reciver, _LParam, _HParam, _Data);
    }
}
