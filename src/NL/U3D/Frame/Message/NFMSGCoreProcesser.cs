/*
 * Runs a three-stage message pipeline on background threads and leaves the final calls to
 * whichever thread calls DoMSGDistribution. PostMSG and SendMSG put pooled MSG nodes into a
 * buffer. The porter thread moves them to the main queue, with priority messages placed first. The
 * processor thread looks up the watchers registered for each message ID and queues one
 * MSGDstrbToken per watcher. Registration and removal requests are queued as well, and a third
 * thread applies them. Each shared collection has its own lock, and the public counts are
 * snapshots written under those locks. Init must run before messages are posted, because it
 * creates every queue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace NL.U3D.Frame.Message
{
    /// <summary>
    /// MSGDistriThreadProcesserc中执行的一个消息分发任务
    /// </summary>
    internal class MSGDstrbToken
    {
        private MSGDelegate m_Target;

        private MSG m_Msg;

        /// <summary>
        /// The message is copied because the processor thread returns and clears the source node
        /// right after building the tokens; m_Data is still shared by reference.
        /// </summary>
        public MSGDstrbToken(MSGDelegate _tar, MSG _msg)
        {
            m_Target = _tar;
            m_Msg = new MSG(_msg);
        }

        public MSG Msg
        {
            get { return m_Msg; }
            // A pooled token that already has an MSG copies the new values into it in place; only
            // a token with no MSG gets a new one.
            set
            {
                if (m_Msg == null)
                {
                    m_Msg = new MSG(value);

                }
                else
                {
                    m_Msg.Clone(value);
                }
            }
        }

        public MSGDelegate Target
        {
            get { return m_Target; }
            set { m_Target = value; }
        }

        public void DoDistribution()
        {
            // The watcher is called only when the delegate and its bound object pass these null
            // checks. For a Unity object, Equals(null) is true once the object is destroyed.
            if (m_Target != null && !m_Target.Equals(null) && !m_Target.Target.Equals(null))
            {
                m_Target(m_Msg.m_ID, m_Msg.m_TimeStamp, m_Msg.m_LParam, m_Msg.m_HParam, m_Msg.m_Data);
            }
        }
    }

    public class NFMSGCoreProcesser
    {
        #region Field
        /// <summary>
        ///消息池的缓冲池最大个数
        /// </summary>
        private const int MAXPoolCount = 500;
        /// <summary>
        /// 消息分发缓冲池的最大个数
        /// </summary>
        private const int MAXDSTRPoolCount = 500;

        #region WatcherRegisterThread

        /// <summary>
        /// Pending requests: a delegate with the IDs to add, or a delegate with a null list from
        /// RemoveWatcher.
        /// </summary>
        private int m_WatcherBufferCount;

        private Queue<KeyValuePair<MSGDelegate, List<int>>> m_WatcherRegisterBuffer;

        /// <summary>
        /// Maps a message ID to its watchers. The register thread writes it; the processor thread
        /// reads it under the same lock.
        /// </summary>
        private Dictionary<int, List<MSGDelegate>> m_WatcherDict;

        #endregion

        #region MSGDistributionThread

        private int m_MSGPoolCount;

        /// <summary>
        /// Recycled nodes. A LinkedListNode is pooled together with its MSG, so posting a message
        /// reuses both.
        /// </summary>
        private Queue<LinkedListNode<MSG>> m_MSGPool;

        private int m_MSGBufferCount;

        /// <summary>
        /// Messages posted from any thread wait here until the porter thread moves them.
        /// </summary>
        private LinkedList<MSG> m_MSGBuffer;

        private int m_MSGQueueCount;

        /// <summary>
        /// Read by the processor thread from its head, where the porter thread puts priority
        /// messages.
        /// </summary>
        private LinkedList<MSG> m_MainMSGQueue;

        #endregion

        #region MSGDistriThreadProcesserc

        private int m_DSTRPoolCount;

        /// <summary>
        /// Recycled dispatch tokens, capped the same way as the message pool.
        /// </summary>
        private Queue<LinkedListNode<MSGDstrbToken>> m_DistriTokenPool;

        private int m_DSTRListCount;

        /// <summary>
        /// Tokens ready to run; DoMSGDistribution takes one per call.
        /// </summary>
        private LinkedList<MSGDstrbToken> m_DistributionList;

        #endregion

        #region 波状监视线程

        private Thread m_RegisterThread;

        private Thread m_PorterThread;

        private Thread m_ProcesserThread;

        #endregion

        /// <summary>
        /// There is one lock per collection. Clear takes these locks one after another, so it does
        /// not empty all queues at a single instant.
        /// </summary>
        private object watcherRegBufferLocker = new object();
        private object watcherDictLokcer = new object();
        private object msgPoolLocker = new object();
        private object msgBufferLocker = new object();
        private object mainMSGQueueLocker = new object();
        private object distriTokenPoolLocker = new object();
        private object distributionListLocker = new object();

        /// <summary>
        /// ShutDown clears this flag. Each thread checks it once per pass of its loop and returns
        /// when it is false.
        /// </summary>
        private bool m_Continue = true;
        #endregion

        public NFMSGCoreProcesser()
        {
        }

        #region  PublicProperty

        /// <summary>
        /// 消息监视者Buffer的长度
        /// </summary>
        public int WatcherBuffCount
        {
            get { return m_WatcherBufferCount; }

        }

        public int MSGPoolCount
        {
            get { return m_MSGPoolCount; }
        }

        public int MSGBufferCount
        {
            get { return m_MSGBufferCount; }
        }

        public int MSGQueueCount
        {
            get { return m_MSGQueueCount; }
        }

        /// <summary>
        /// 消息分发池的长度
        /// </summary>
        public int DSTRPoolCount
        {
            get { return m_DSTRPoolCount; }
        }

        /// <summary>
        /// 消息分发队列长度
        /// </summary>
        public int DSTRListCount
        {
            get { return m_DSTRListCount; }
        }
       
        #endregion

        #region MSGMainMethod

        /// <summary>
        /// Every collection is created before any thread starts, because each thread touches them
        /// on its first pass.
        /// </summary>
        public void Init()
        {
            /*watcher register thread*/
            m_WatcherDict = new Dictionary<int, List<MSGDelegate>>(32);

            m_WatcherRegisterBuffer = new Queue<KeyValuePair<MSGDelegate, List<int>>>(4);

            /*msg porter thread*/
            m_MSGPool = new Queue<LinkedListNode<MSG>>(8);

            m_MSGBuffer = new LinkedList<MSG>();

            m_MainMSGQueue = new LinkedList<MSG>();

            /*msg distri thread*/
            m_DistriTokenPool = new Queue<LinkedListNode<MSGDstrbToken>>(8);

            m_DistributionList = new LinkedList<MSGDstrbToken>();

            /*线程*/
            m_RegisterThread = new Thread(RegisterThreadMain);
            // Background threads do not keep the process running after the foreground threads have
            // ended.
            m_RegisterThread.IsBackground = true;
            m_RegisterThread.Name = "MSGCoreThread_DelegateRegister";
            m_RegisterThread.Start();

            m_PorterThread = new Thread(PorterThreadMain);
            m_PorterThread.IsBackground = true;
            m_PorterThread.Name = "MSGCoreThread_MSGPorter";
            m_PorterThread.Start();

            m_ProcesserThread = new Thread(ProcesserThreadMain);
            m_ProcesserThread.IsBackground = true;
            m_ProcesserThread.Name = "MSGCoreThread_MSGProcesser";
            m_ProcesserThread.Start();
        }

        public bool IsInitDone()
        {
            // True only while all three worker threads are running; false before Init, and false
            // again once ShutDown lets the loops end.
            if (m_RegisterThread != null && m_RegisterThread.IsAlive
                && m_ProcesserThread != null && m_ProcesserThread.IsAlive
                && m_PorterThread != null && m_PorterThread.IsAlive)
            {
                return true;
            }
            return false;
        }

        public void ShutDown()
        {
            // The threads see this only at their next loop check, so an item already dequeued is
            // still finished.
            m_Continue = false;
        }

        /// <summary>
        /// 注册消息监听者
        /// </summary>
        public void RegisterDelegate(MSGDelegate _MSGD, params int[] _WatchIDs)
        {
            // A call made before Init is silently dropped.
            if (m_WatcherRegisterBuffer == null)
            {
                return;
            }
            if (_MSGD == null || _WatchIDs == null || _WatchIDs.Length < 1)
            {
                return;
            }
            // The IDs are copied into a new list, so later changes to the caller's array have no
            // effect.
            KeyValuePair<MSGDelegate, List<int>> _KSet = new KeyValuePair<MSGDelegate, List<int>>
                (
                       _MSGD, new List<int>(_WatchIDs)
                 );
            lock (watcherRegBufferLocker)
            {
                m_WatcherRegisterBuffer.Enqueue(_KSet);
                m_WatcherBufferCount = m_WatcherRegisterBuffer.Count;
            }
        }

        /// <summary>
        /// 删除监听者<para/>
        /// --********************注意！********************--<para/>
        /// 删除监视者之后！<para/>
        /// 请在下一帧使用前重新生成监视者代理<para/>
        /// --******************注意！END******************--
        /// </summary>
        public void RemoveWatcher(MSGDelegate _Wathcer)
        {
            // Queued with a null ID list. The register thread removes a delegate from every ID
            // list when the delegate's bound object is null or destroyed.
            KeyValuePair<MSGDelegate, List<int>> _KSet = new KeyValuePair<MSGDelegate, List<int>>(_Wathcer, null);
            lock (watcherRegBufferLocker)
            {
                m_WatcherRegisterBuffer.Enqueue(_KSet);
                m_WatcherBufferCount = m_WatcherRegisterBuffer.Count;
            }
        }

        /// <summary>
        /// 发送消息
        /// </summary>
        public void PostMSG(int _ID, float _TimeStamp, int _LParam, int _HParam, object _Data)
        {
            LinkedListNode<MSG> _MSGNode = GetNewMSGNode(_ID, _TimeStamp, _LParam, _HParam, _Data);
            lock (msgBufferLocker)
            {
                // Appending at the tail keeps normal messages in posting order.
                m_MSGBuffer.AddLast(_MSGNode);
                m_MSGBufferCount = m_MSGBuffer.Count;
            }
        }

        /// <summary>
        /// 发送高优先级消息
        /// </summary>
        public void SendMSG(int _ID, float _TimeStamp, int _LParam, int _HParam, object _Data)
        {
            LinkedListNode<MSG> _MSGNode = GetNewMSGNode(_ID, _TimeStamp, _LParam, _HParam, _Data);
            // Priority 100 places the message at the buffer head here and also makes the porter
            // thread put it at the head of the main queue.
            _MSGNode.Value.m_Priority = 100;

            lock (msgBufferLocker)
            {
                m_MSGBuffer.AddFirst(_MSGNode);
                m_MSGBufferCount = m_MSGBuffer.Count;
            }
        }

        public void Clear()
        {
            // Another thread may add work to one queue while a different queue is being cleared.
            lock (watcherRegBufferLocker)
            {
                m_WatcherRegisterBuffer.Clear();
            }
            lock (watcherDictLokcer)
            {
                m_WatcherDict.Clear();
            }
            lock (msgBufferLocker)
            {
                if (m_MSGBuffer.Count > 0)
                {
                    /*从队首删除，加入池*/
                    LinkedListNode<MSG> _Node = m_MSGBuffer.First;
                    while (_Node != null)
                    {
                        this.ReturnMSGNode(_Node);
                        _Node = _Node.Next;
                        m_MSGBuffer.RemoveFirst();
                    }
                }
            }
            lock (mainMSGQueueLocker)
            {
                if (m_MainMSGQueue.Count > 0)
                {
                    /*从队首删除，加入池*/
                    LinkedListNode<MSG> _Node = m_MainMSGQueue.First;
                    while (_Node != null)
                    {
                        this.ReturnMSGNode(_Node);
                        _Node = _Node.Next;
                        m_MainMSGQueue.RemoveFirst();
                    }
                }
            }
            lock (distributionListLocker)
            {
                if (m_DistributionList.Count > 0)
                {
                    /*从队首删除，加入池*/
                    LinkedListNode<MSGDstrbToken> _Node = m_DistributionList.First;
                    while (_Node != null)
                    {
                        this.ReturnDistrNode(_Node);
                        _Node = _Node.Next;
                        m_DistributionList.RemoveFirst();
                    }
                }
            }
        }

        /// <summary>
        /// 分发执行函数<para/>
        /// 该函数将会由主线程调用
        /// 执行m_DistributionList中从队首取出的第一个分发任务
        /// </summary>
        /// <returns>当前剩余任务数</returns>
        public int DoMSGDistribution()
        {
            LinkedListNode<MSGDstrbToken> _Node = null;
            int _Condition = 0;
            lock (distributionListLocker)
            {
                // Only one token is taken per call, so the caller decides how many watchers run
                // per frame; with three tokens queued, successive calls return 2, 1 and 0.
                if (m_DistributionList.Count > 0)
                {
                    _Node = this.m_DistributionList.First;
                    this.m_DistributionList.RemoveFirst();
                    _Condition = this.m_DistributionList.Count;
                }
            }
            m_DSTRListCount = _Condition;

            // The watcher runs outside the lock, so the processor thread can keep adding tokens
            // during the call.
            if (_Node != null)
            {
                if(_Node.Value != null && !_Node.Value.Equals(null))
                {
                    _Node.Value.DoDistribution();
                }
                // The token returns to the pool after it has run; its MSG copy is overwritten when
                // the token is reused.
                ReturnDistrNode(_Node);
            }

            return _Condition;
        }
        #endregion

        #region Private_Method
        /// <summary>
        /// 获取节点
        /// </summary>
        private LinkedListNode<MSG> GetNewMSGNode(int _ID, float _TimeStamp, int _LParam, int _HParam, object _Data)
        {
            LinkedListNode<MSG> _MSGNode = null;
            lock (msgPoolLocker)
            {
                // The pool lock is released before the node is filled, because only this caller
                // holds the dequeued node.
                if (m_MSGPool.Count > 0)
                {
                    _MSGNode = m_MSGPool.Dequeue();
                    m_MSGPoolCount = m_MSGPool.Count;
                }
            }

            if (_MSGNode == null||_MSGNode.Equals(null))
            {
                // The pool is empty, so a new node is allocated. Priority always starts at 0 here;
                // SendMSG raises it afterwards.
                _MSGNode = new LinkedListNode<MSG>(new MSG(_ID, 0, _TimeStamp, _LParam, _HParam, _Data));
            }
            else if(_MSGNode.Value == null || _MSGNode.Value.Equals(null))
            {
                _MSGNode.Value = new MSG(_ID, 0, _TimeStamp, _LParam, _HParam, _Data);
            }
            else
            {
                _MSGNode.Value.ReSetValue(_ID, 0, _TimeStamp, _LParam, _HParam, _Data);
            }

            return _MSGNode;
        }

        /// <summary>
        /// 归还节点到节点池,将MSG重置为空
        /// </summary>
        private void ReturnMSGNode(LinkedListNode<MSG> _msg)
        {
            // The size check reads the count without the lock. Once the pool holds more than 500
            // nodes, returned nodes are dropped for the garbage collector. Because the comparison
            // is strict, a pool of 500 still accepts one more node.
            if (m_MSGPoolCount > MAXPoolCount)
            {
                return;
            }
            if (_msg == null && _msg.Value != null)
            {
                return;
            }
            // Clearing the node drops the payload reference, so an idle pooled node does not keep
            // the payload alive.
            _msg.Value.ClearValue();
            lock (msgPoolLocker)
            {
                m_MSGPool.Enqueue(_msg);
                m_MSGPoolCount = m_MSGPool.Count;
            }
        }

        /// <summary>
        /// 从池中获取节点DistributionToken
        /// </summary>
        private LinkedListNode<MSGDstrbToken> GetDistrNode(MSGDelegate _Dele, MSG _msg)
        {
            LinkedListNode<MSGDstrbToken> _Node = null;
            lock (distriTokenPoolLocker)
            {
                if (m_DistriTokenPool.Count > 0)
                {
                    _Node = m_DistriTokenPool.Dequeue();
                    m_DSTRPoolCount = m_DistriTokenPool.Count;
                }
            }

            if (_Node == null || _Node.Equals(null))
            {
                _Node = new LinkedListNode<MSGDstrbToken>(new MSGDstrbToken(_Dele,_msg));
            }
            else if (_Node.Value == null || _Node.Value.Equals(null))
            {
                _Node.Value = new MSGDstrbToken(_Dele, _msg);
            }
            else
            {
                // A reused token is rewired in place: it gets the new target, and the message is
                // copied into its existing MSG.
                _Node.Value.Target = _Dele;
                _Node.Value.Msg = _msg;
            }

            return _Node;
        }

        /// <summary>
        /// 归还节点到节点池
        /// </summary>
        private void ReturnDistrNode(LinkedListNode<MSGDstrbToken> _Node)
        {
            // Same cap as the message pool: a token pool of 500 still accepts one more token.
            if (m_DSTRPoolCount > MAXDSTRPoolCount)
            {
                return;
            }
            if (_Node == null || _Node.Value == null)
            {
                return;
            }
            lock (distriTokenPoolLocker)
            {
                m_DistriTokenPool.Enqueue(_Node);
                m_DSTRPoolCount = m_DistriTokenPool.Count;
            }
        }

        /// <summary>
        /// 注册线程主函数
        /// </summary>
        private void RegisterThreadMain()
        {
            // Each pass handles one queued request, and the dictionary is updated outside the
            // buffer lock, so callers that queue requests are not blocked by those updates.
            MSGDelegate _Delegate = null;
            List<int> _RegistInt = new List<int>();
            while (m_Continue)
            {
                _Delegate = null;
                _RegistInt.Clear();
                lock (watcherRegBufferLocker)
                {
                    /*从工作缓冲队列中获取数据*/
                    if (m_WatcherRegisterBuffer.Count > 0)
                    {
                        KeyValuePair<MSGDelegate, List<int>> _KSet = m_WatcherRegisterBuffer.Dequeue();
                        _Delegate = _KSet.Key;
                        if (_KSet.Value != null && _KSet.Value.Count > 0)
                        {
                            _RegistInt.AddRange(_KSet.Value);
                        }
                        m_WatcherBufferCount = m_WatcherRegisterBuffer.Count;
                    }
                }
                /*判断是否有这条数据是否有效*/
                if (_Delegate == null)
                {
                    // With an empty queue the thread waits 100 ms. A message processed before a
                    // request is applied does not reach the newly registered watcher.
                    Thread.Sleep(100);
                    continue;
                }
                // A delegate to a static method has a null Target, so like a delegate whose object
                // is destroyed, it takes the removal branch below.
                if (_Delegate.Target != null && !_Delegate.Target.Equals(null))
                {
                    /*有效：尝试注册监听者*/
                    if (_RegistInt != null && _RegistInt.Count > 0)
                    {
                        foreach (int _WatchID in _RegistInt)
                        {
                            List<MSGDelegate> _WatcherList = null;
                            // IDs of zero or below are never registered, so messages with such IDs
                            // find no watchers.
                            if (_WatchID <= 0)
                            {
                                continue;
                            }
                            /*按监听的ID尝试获取监听者列表，没有的话，加一个新的列表进去*/
                            lock (watcherDictLokcer)
                            {
                                if (m_WatcherDict.TryGetValue(_WatchID, out _WatcherList))
                                {
                                    if (_WatcherList == null) _WatcherList = new List<MSGDelegate>();
                                }
                                else
                                {
                                    _WatcherList = new List<MSGDelegate>();
                                    m_WatcherDict.Add(_WatchID, _WatcherList);
                                }
                                /*在监听者列表中，加入注册的监听者*/
                                if (_WatcherList.Contains(_Delegate) == false)
                                {
                                    // The Contains check keeps a delegate from being listed twice
                                    // under one ID. Delegate equality compares target and method,
                                    // so a newly created delegate for the same method on the same
                                    // object also matches.
                                    _WatcherList.Add(_Delegate);
                                }
                            }
                            // The pause between IDs means a delegate that watches many IDs becomes
                            // registered over several passes, one ID at a time.
                            Thread.Sleep(1);
                        }
                    }
                    
                }

                else
                {
                    /*无效： 从监听者列表中删除对应监听者*/
                    lock (watcherDictLokcer)
                    {
                        // Removal scans every ID list, because the request carries no IDs.
                        foreach (List<MSGDelegate> _WatcherList in m_WatcherDict.Values)
                        {
                            if (_WatcherList != null && _WatcherList.Count > 0 && _WatcherList.Contains(_Delegate))
                            {
                                _WatcherList.Remove(_Delegate);
                            }
                        }
                    }
                }
                Thread.Sleep(1);
            }
        }

        /// <summary>
        /// 消息搬运线程<para/>
        /// 将消息缓冲区的消息搬运到主消息队列中
        /// </summary>
        private void PorterThreadMain()
        {
            LinkedListNode<MSG> _MSGNode;

            while (m_Continue)
            {
                _MSGNode = null;
                /*尝试从缓冲池头部获取数据*/
                lock (msgBufferLocker)
                {
                    // Messages are taken from the buffer head, where SendMSG puts priority
                    // messages.
                    if (m_MSGBuffer.Count > 0)
                    {
                        _MSGNode = this.m_MSGBuffer.First;
                        this.m_MSGBuffer.RemoveFirst();
                        m_MSGBufferCount = m_MSGBuffer.Count;
                    }
                }
                // Nothing to move, so the thread waits 10 ms before checking again.
                if (_MSGNode == null || _MSGNode.Equals(null) || _MSGNode.Value.Equals(null))
                {
                    Thread.Sleep(10);
                    continue;
                }
                /*将获取的数据放入主队列*/
                lock (mainMSGQueueLocker)
                {
                    // Priority messages go to the head of the main queue; the rest keep arrival
                    // order at the tail.
                    if (_MSGNode.Value.m_Priority > 0)
                    {
                        m_MainMSGQueue.AddFirst(_MSGNode);
                        m_MSGQueueCount = m_MainMSGQueue.Count;
                    }
                    else
                    {
                        m_MainMSGQueue.AddLast(_MSGNode);
                        m_MSGQueueCount = m_MainMSGQueue.Count;
                    }
                }
                // One message moves per pass, followed by a short pause, so a burst of posts
                // drains gradually.
                Thread.Sleep(1);
            }


        }

        /// <summary>
        /// 消息处理线程<para/>
        /// 该函数不直接处理消息，它负责从主消息队列中获取消息<para/>
        /// 然后将消息代入监听者列表，为每个消息生成分发任务MSGDsrbToken<para/>
        /// 再添加到分发队列
        /// </summary>
        private void ProcesserThreadMain()
        {
            LinkedListNode<MSG> _MSGNode = null;
            // Scratch list reused on every pass. The watchers are copied out under the dictionary
            // lock, so checking them and building tokens do not block the register thread.
            List<MSGDelegate> _WatcherList = new List<MSGDelegate>();
            while (m_Continue)
            {
                _MSGNode = null;
                /*从主消息队列中获取消息*/
                lock (mainMSGQueueLocker)
                {
                    if (m_MainMSGQueue.Count > 0)
                    {
                        _MSGNode = this.m_MainMSGQueue.First;
                        this.m_MainMSGQueue.RemoveFirst();
                        m_MSGQueueCount = m_MainMSGQueue.Count;
                    }
                }
                if (_MSGNode == null || _MSGNode.Equals(null) || _MSGNode.Value.Equals(null))
                {
                    Thread.Sleep(10);
                    continue;
                }
                _WatcherList.Clear();
                /*根据消息代入注册过的监听者列表*/
                lock (watcherDictLokcer)
                {
                    List<MSGDelegate> _List = null;
                    // A message ID with no entry produces no tokens, and its node goes straight
                    // back to the pool.
                    if (m_WatcherDict.TryGetValue(_MSGNode.Value.m_ID, out _List))
                    {
                        _WatcherList.AddRange(_List);
                    }
                }
                /*为每个消息生成分发任务添加到分发队列*/
                foreach (MSGDelegate _Watcher in _WatcherList)
                {
                    if (_Watcher == null)
                    {
                        continue;
                    }
                    // A watcher whose bound object is gone gets no token and is queued for
                    // removal; it stays listed until the register thread handles the request.
                    if (_Watcher.Target == null || _Watcher.Target.Equals(null))
                    {
                        RemoveWatcher(_Watcher);
                        continue;
                    }
                    // The token holds its own copy of the message, so returning the node below
                    // does not affect it.
                    LinkedListNode<MSGDstrbToken> _DSTRNode = GetDistrNode(_Watcher, _MSGNode.Value);
                    lock (distributionListLocker)
                    {
                        m_DistributionList.AddLast(_DSTRNode);
                        m_DSTRListCount = m_DistributionList.Count;
                    }
                }

                /*返还节点到池*/
                ReturnMSGNode(_MSGNode);

                Thread.Sleep(1);
            }


        }

        #endregion
    }
}
