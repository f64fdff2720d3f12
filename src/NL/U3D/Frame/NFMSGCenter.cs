/*
 * Wraps an NFMSGCoreProcesser in a MonoBehaviour so scene objects can post, send and register for
 * messages, which are distributed every frame. Start launches DoInit, which creates the processor,
 * calls Init, then polls IsInitDone each frame before marking the center ready. Every forwarding
 * method does nothing while the processor is still null. A separate int-keyed object buffer lets
 * callers park data by ID apart from the message flow.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NL.U3D.Frame.Message;


namespace NL.U3D.Frame
{
	//..MessageProcessor....facade....其实相当于此消息处理系统的管家....继承自MB原因是相对于其行为特性。但也不必如此.方便管理.......
	public class NFMSGCenter : MonoBehaviour
	{
        /// <summary>
        /// Used twice in Update: as the threshold for the processor's return value, and as the cap
        /// on extra calls per frame.
        /// </summary>
        public int MaxProcessMSG = 50;
        private NFMSGCoreProcesser m_Processer;
        private int m_ComInitState = 0;

		/// <summary>
		/// 通过此方法来检测消息中心核心是否已经完成过初始化
		/// </summary>
		public bool IsReady
		{
			get
			{
				return m_ComInitState > 0;
			}
		}


        public void Start()
        {
            m_ComInitState = 0;
            // StartCoroutine runs DoInit up to its first yield at once, so the processor exists as
            // soon as Start returns, even before it is ready.
            StartCoroutine(DoInit());
        }
        IEnumerator DoInit()
        {
            m_Processer = new NFMSGCoreProcesser();
            m_Processer.Init();

            while (!m_Processer.IsInitDone())
            {
                yield return null;
            }

            m_ComInitState = 1;
        }

		void Update () {
            if (m_Processer != null)
            {
                int _Count = 0;
                // Calls DoMSGDistribution at least once per frame, then repeats while its result
                // exceeds MaxProcessMSG. With 50 this means up to 51 calls; with 0, exactly one.
                while (m_Processer.DoMSGDistribution() > MaxProcessMSG && _Count < MaxProcessMSG)
                {
                    _Count++;
                }
            }
		}

        public void OnDestroy()
        {
            if (m_Processer != null)
            {
                m_Processer.ShutDown();
            }
        }

		public void PostMSG(int _ID,int _LParam,int _HParam,object _Data)
		{
			if(m_Processer != null)
			{
                m_Processer.PostMSG(_ID, Time.time, _LParam, _HParam, _Data);
			}
		}
        public void SendMSG(int _ID, int _LParam, int _HParam, object _Data)
        {
            if (m_Processer != null)
            {
                m_Processer.SendMSG(_ID, Time.time, _LParam, _HParam, _Data);
            }
        }

        public void RegisterDelegate(MSGDelegate _MSGD, params int[] _WatchIDs)
        {
            if (m_Processer != null)
            {
                m_Processer.RegisterDelegate(_MSGD,  _WatchIDs);
            }
        }

         /// <summary>
         /// 清除消息系统中所有现有的注册对象。
         /// </summary>
        public void Clear()
        {
            if (m_Processer != null)
            {
                m_Processer.Clear();
            }
        }

        /// <summary>
        /// 添加数据进缓存
        /// </summary>
        /// <param name="_id"></param>
        /// <param name="_data"></param>
        Dictionary<int, object> dataBuff = new Dictionary<int, object>();
        public void AddDataToBuff(int _id, object _data)
        {
            if (dataBuff == null)
            {
                dataBuff = new Dictionary<int, object>();
            }
            // The first value stored under an ID is kept. Later adds with the same ID are ignored
            // rather than overwriting it.
            if (dataBuff.ContainsKey(_id))
            {
                return;
            }
            dataBuff.Add(_id, _data);
        }
        public object GetDataFromBuff(int _id)
        {
            if (dataBuff == null || dataBuff.Count < 1)
            {
                return null;
            }
            // A missing ID yields null, the same as an ID whose stored value is null.
            if (!dataBuff.ContainsKey(_id))
            {
                return null;
            }
            return dataBuff[_id];
        }
        public void ClearBuff()
        {
            if (dataBuff != null)
            {
                dataBuff.Clear();
            }
        }
	}
}
