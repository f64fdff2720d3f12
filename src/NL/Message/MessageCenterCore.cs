using System.Collections.Generic;

namespace NL.Message
{
    /// <summary>
    /// Single-threaded message queue. PostMSG queues; Update, once InitCenter has run, hands the
    /// messages queued before it began to every receiver registered for their id, in posting order
    /// and in registration order. Messages posted while handling wait for the next Update. The
    /// center does not filter by sender or receiver name: it passes both on and the receivers
    /// decide (NControl.IsMeByID, NSJobForMessage). Spent message records are kept in a pool for
    /// reuse.
    /// </summary>
    public class MessageCenterCore
    {
        private const int MAXPoolCount = 500;

        private class MSGNode
        {
            public int ID;
            public string Sender;
            public string Reciver;
            public int LParam;
            public int HParam;
            public object Data;
        }

        private bool m_Inited;
        private Queue<MSGNode> m_Queue = new Queue<MSGNode>();
        private Stack<MSGNode> m_Pool = new Stack<MSGNode>();
        private Dictionary<int, List<IMessageReceiver>> m_Receivers = new Dictionary<int, List<IMessageReceiver>>();

        /// <summary>
        /// Messages posted and not yet handed out.
        /// </summary>
        public int GetMessageQueueNumber()
        {
            return m_Queue.Count;
        }

        /// <summary>
        /// Spent message records waiting for reuse.
        /// </summary>
        public int GetMessagePoolNumber()
        {
            return m_Pool.Count;
        }

        /// <summary>
        /// Starts delivery. Messages posted before it stay queued and go out on the next Update.
        /// </summary>
        public void InitCenter()
        {
            m_Inited = true;
        }

        /// <summary>
        /// Listens for the ids the receiver gives now; registering twice adds nothing twice.
        /// </summary>
        public void Register(IMessageReceiver _Receiver)
        {
            if (_Receiver == null)
            {
                return;
            }
            int[] _ids = _Receiver.GetInterestMSGsID();
            if (_ids == null)
            {
                return;
            }
            foreach (int _id in _ids)
            {
                List<IMessageReceiver> _list;
                if (!m_Receivers.TryGetValue(_id, out _list))
                {
                    _list = new List<IMessageReceiver>();
                    m_Receivers.Add(_id, _list);
                }
                if (!_list.Contains(_Receiver))
                {
                    _list.Add(_Receiver);
                }
            }
        }

        public void Unregister(IMessageReceiver _Receiver)
        {
            if (_Receiver == null)
            {
                return;
            }
            foreach (List<IMessageReceiver> _list in m_Receivers.Values)
            {
                _list.Remove(_Receiver);
            }
        }

        public void PostMSG(int _ID, string _Sender, string _Reciver, int _LParam, int _HParam, object _Data)
        {
            MSGNode _msg = m_Pool.Count > 0 ? m_Pool.Pop() : new MSGNode();
            _msg.ID = _ID;
            _msg.Sender = _Sender;
            _msg.Reciver = _Reciver;
            _msg.LParam = _LParam;
            _msg.HParam = _HParam;
            _msg.Data = _Data;
            m_Queue.Enqueue(_msg);
        }

        /// <summary>
        /// A receiver that unregisters during delivery gets nothing more. A destroyed Unity
        /// object (Equals(null) is true) is dropped instead of called.
        /// </summary>
        public void Update()
        {
            if (!m_Inited)
            {
                return;
            }
            for (int _count = m_Queue.Count; _count > 0; _count--)
            {
                MSGNode _msg = m_Queue.Dequeue();
                List<IMessageReceiver> _list;
                if (m_Receivers.TryGetValue(_msg.ID, out _list))
                {
                    foreach (IMessageReceiver _receiver in _list.ToArray())
                    {
                        if (!_list.Contains(_receiver))
                        {
                            continue;
                        }
                        if (_receiver.Equals(null))
                        {
                            Unregister(_receiver);
                            continue;
                        }
                        _receiver.OnHandleMSG(_msg.ID, _msg.Sender, _msg.Reciver, _msg.LParam, _msg.HParam, _msg.Data);
                    }
                }
                _msg.Sender = null;
                _msg.Reciver = null;
                _msg.Data = null;
                if (m_Pool.Count < MAXPoolCount)
                {
                    m_Pool.Push(_msg);
                }
            }
        }
    }
}
