/*
 * Holds one message: an ID, a priority, a timestamp, two integer parameters and a payload object.
 * NFMSGCoreProcesser pools these objects. So ReSetValue, ClearValue and Clone rewrite an existing
 * instance in place instead of allocating a new one.
 */
namespace NL.U3D.Frame.Message
{
    internal class MSG
    {
        public int m_ID;
        /// <summary>
        /// 时间戳
        /// </summary>
        public float m_TimeStamp;
        /// <summary>
        /// 优先级
        /// </summary>
        public int m_Priority;
        /// <summary>
        /// The two integers and the payload are caller-defined and are passed unchanged to each
        /// watcher delegate.
        /// </summary>
        public int m_LParam;
        public int m_HParam;
        public object m_Data;

        /// <summary>
        /// 构造器
        /// </summary>
        public MSG(int _ID, int _Priority, float _TimeStamp, int _LParam, int _HParam, object _Data)
        {
            m_ID = _ID;
            m_Priority = _Priority;
            m_LParam = _LParam;
            m_HParam = _HParam;
            m_TimeStamp = _TimeStamp;
            m_Data = _Data;
        }

        /// <summary>
        /// 复制构造器
        /// </summary>
        public MSG(MSG _other)
        {
            // A null source leaves every field at its default, zero or null, instead of throwing.
            if (_other == null)
            {
                return;
            }
            this.m_ID = _other.m_ID;
            this.m_Priority = _other.m_Priority;
            this.m_TimeStamp = _other.m_TimeStamp;
            this.m_LParam = _other.m_LParam;
            this.m_HParam = _other.m_HParam;
            this.m_Data = _other.m_Data;
        }

        /// <summary>
        /// 重置
        /// </summary>
        public void ReSetValue(int _ID, int _Priority, float _TimeStamp, int _LParam, int _HParam, object _Data)
        {
            this.m_ID = _ID;
            this.m_Priority = _Priority;
            this.m_TimeStamp = _TimeStamp;
            this.m_LParam = _LParam;
            this.m_HParam = _HParam;
            this.m_Data = _Data;
        }

        /// <summary>
        /// 清空
        /// </summary>
        public void ClearValue()
        {
            // Called when a node goes back to the pool, so that the pooled object no longer holds
            // the m_Data reference.
            this.m_ID = 0;
            this.m_Priority = 0;
            this.m_TimeStamp = 0;
            this.m_LParam = 0;
            this.m_HParam = 0;
            this.m_Data = null;
        }

        /// <summary>
        ///拷贝
        /// </summary>
        public void Clone(MSG _other)
        {
            if (_other == null)
            {
                return;
            }
            // m_Data is copied by reference, so both messages share the same payload object.
            this.m_ID = _other.m_ID;
            this.m_Priority = _other.m_Priority;
            this.m_TimeStamp = _other.m_TimeStamp;
            this.m_LParam = _other.m_LParam;
            this.m_HParam = _other.m_HParam;
            this.m_Data = _other.m_Data;
        }

        public static MSG EmptyMSG
        {
            get
            {
                // Each access builds a new instance. No watcher can match int.MinValue, because
                // the register thread skips IDs of zero or below.
                return new MSG(int.MinValue, 0, 0, 0, 0, null);
            }
        }

    }
}
