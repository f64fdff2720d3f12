/*
 * Captures Unity log messages and direct Log calls into a bounded on-screen list that OnGUI draws,
 * next to a system info summary. A message is kept only while the panel is open (Debuging),
 * LogTrancing is on and its level is at most the shared m_CurrentLevel. Evicted entries go to a
 * pool and are reused for new messages. A coroutine started in Awake drops the oldest entry every
 * DeletingDuration seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace NL.U3D.Utilities
{
    /// <summary>
    /// A Console Output For Unity (NFramework1.5)
    /// 
    /// </summary>
    [AddComponentMenu("NFrame/Debug")]
    public class NFDebug : MonoBehaviour
    {
        /// <summary>
        /// Off means messages are not recorded at all, not just hidden; the on-screen button sets
        /// it.
        /// </summary>
        public bool Debuging = false;

        /// <summary>
        /// Seconds between automatic removals of the oldest entry.
        /// </summary>
        public float DeletingDuration = 15f;
        /// <summary>
        /// A new entry evicts one only when the count is above this, so a busy list settles at
        /// MaxLog + 1 entries, 16 by default.
        /// </summary>
        public int MaxLog = 15;
        public enum DebugType : int
        {
            dtLog = 1,
            dtWarning = 2,
            dtError = 3,
            dtSuccess = 4
        }
        /// <summary>
        /// One captured message; instances are recycled through LogPool and refreshed by
        /// UpdateInfo.
        /// </summary>
        public class DebugNode
        {
            /// <summary>
            /// 信息类型
            /// </summary>
            public DebugType Type;
            /// <summary>
            /// 编号
            /// </summary>
            public int Index;
            /// <summary>
            /// 文字
            /// </summary>
            public string LogString;
            /// <summary>
            /// 物体名字
            /// </summary>
            public string ObjName;
            /// <summary>
            /// 来自的物体
            /// </summary>
            public GameObject From;
            /// <summary>
            ///  物体当前坐标
            /// </summary>
            public Vector3 ObjPos;

            /// <summary>
            /// 行号
            /// </summary>
            public int Lines;

            /// <summary>
            /// 当前等级
            /// </summary>
            public int Level;
            /// <summary>
            /// 节点
            /// </summary>
            /// <param name="_index"></param>
            /// <param name="_type"></param>
            /// <param name="_log"></param>
            /// <param name="_from"></param>
            public DebugNode(int _index, DebugType _type,
                string _log, GameObject _from)
            {
                UpdateInfo(_index, _type, _log, _from);
            }
            public void UpdateInfo(int _index, DebugType _type,
                string _log, GameObject _from)
            {
                this.Index = _index;
                this.Type = _type;
                this.LogString = _log;
                this.From = _from;
                // Name and position are copied at capture time; a missing source gives an empty
                // name and zero position.
                if (this.From != null)
                {
                    ObjName = From.name;
                    ObjPos = From.transform.position;
                }
                else
                {
                    ObjName = string.Empty;
                    ObjPos = Vector3.zero;
                }
            }
            public override string ToString()
            {
                return string.Format("{0}:[{1}]_{2}<<{3}", Index.ToString(),
                    Type.ToString(), LogString, ObjName);
            }
        }

        /// <summary>
        /// Logs holds what is shown, oldest first; LogPool holds evicted nodes waiting for reuse.
        /// </summary>
        private Queue<DebugNode> Logs = new Queue<DebugNode>();
        private Queue<DebugNode> LogPool = new Queue<DebugNode>();

        /// <summary>
        /// Static, so numbering is shared by every NFDebug instance and keeps rising across Clear.
        /// </summary>
        private static int iCOUNT = 0;
        #region 调试等级
        /// <summary>
        /// Messages with a level above this are dropped, so lower values show fewer messages;
        /// static, so all instances share it.
        /// </summary>
        public static int m_CurrentLevel = 5;
        #endregion

        private void Awake()
        {
            this.StartCoroutine(this.SyncDeleting());
            // Routes Unity's own log output into LogCallback.
            Application.logMessageReceived += LogCallback;
        }
        /// <summary>
        /// 监听unity自带log工具
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="stackTrace"></param>
        /// <param name="type"></param>
        private void LogCallback(string condition, string stackTrace, LogType type)
        {
            // Maps Unity types to levels: plain logs 5, errors 1, warnings 3. At the default level
            // 5 all pass. At level 3 plain logs are dropped, and at level 0 all three are dropped.
            // Other types, such as exceptions and asserts, are ignored.
            switch (type)
            {
                case LogType.Log:
                    {
                        Log(condition);
                    }
                    break;
                case LogType.Error:
                    {
                        Log(DebugType.dtError, 1, null, condition);
                    }
                    break;
                case LogType.Warning:
                    {
                        Log(DebugType.dtWarning, 3, null, condition);
                    }
                    break;
                default: break;
            }
        }

        /// <summary>
        /// 同步删除数据
        /// </summary>
        /// <returns></returns>
        private IEnumerator SyncDeleting()
        {
            // While capture is paused it keeps waiting but removes nothing; removed entries are
            // discarded, not pooled.
            while (true)
            {
                yield return new WaitForSeconds(DeletingDuration);
                if (!LogTrancing) continue;
                if (Logs.Count >= 1)
                {
                    Logs.Dequeue();
                }
            }
        }

        /// <summary>
        /// 父对象与log分离
        /// </summary>
        /// <param name="o"></param>
        /// <param name="logs"></param>
        public void Log(GameObject o, params string[] logs)
        {
            // Each piece gets a trailing '_', so ("a","b") logs "a_b_"; no pieces means nothing is
            // logged.
            if (logs == null || logs.Length < 1)
            {
                return;
            }
            StringBuilder sb = new StringBuilder();
            foreach (string s in logs)
            {
                sb.AppendFormat("{0}_", s);
            }
            this.Log(DebugType.dtLog, 5, o, sb.ToString());
        }
        /// <summary>
        /// 记录打印一条log信息
        /// </summary>
        /// <param name="log"></param>
        public void Log(string log)
        {
            this.Log(DebugType.dtLog, 5, null, log);
        }
        /// <summary>
        /// 保存log信息
        /// </summary>
        /// <param name="type"></param>
        /// <param name="level"></param>
        /// <param name="obj"></param>
        /// <param name="log"></param>
        public void Log(DebugType type, int level, GameObject obj, string log)
        {
            // While the panel is closed, messages are lost rather than buffered.
            if (!Debuging)
            {
                return;
            }
            if (!LogTrancing) return;
            //超出调试等级，不打印
            if (level > m_CurrentLevel) return;
            //超出最大列表数，移到对象池中
            if (Logs.Count > MaxLog)
            {
                // The evicted node goes to the pool and is normally taken straight back below for
                // the new message.
                DebugNode dn = Logs.Dequeue();
                LogPool.Enqueue(dn);
            }
            //实例化信息对象
            DebugNode node = null;
            // Once the list is full, each new message reuses the evicted node instead of
            // allocating a new one.
            if (LogPool.Count < 1)
            {
                node = new DebugNode(iCOUNT++, type, log, obj);
            }
            else
            {
                node = LogPool.Dequeue();
                node.UpdateInfo(iCOUNT++, type, log, obj);
            }
            //添加静态成员
            this.Logs.Enqueue(node);
        }
        /// <summary>
        /// 打印日志开关
        /// </summary>
        public bool LogTrancing = true;

        /// <summary>
        /// 打印等级统一设置
        /// </summary>
        public static void MoreDetails()
        {
            // No upper limit; going past 5 changes nothing for the levels this class itself uses.
            m_CurrentLevel += 1;
        }
        public static void LessDetails()
        {
            m_CurrentLevel -= 1;
            // Clamped at 0, where every message logged at level 1 or above is dropped.
            if (m_CurrentLevel < 0)
                m_CurrentLevel = 0;
        }

        /// <summary>
        /// 绘制界面唯一顶点
        /// </summary>
        Rect m_DebugButtonRect;

        Rect m_SystemInfoRect;

        NLSystemInfo m_SystemInfo = new NLSystemInfo();
        String m_SystemInfoString;

        void Start()
        {
            // Toggle button 60×15 centred at the top edge; system info box 300×100 in the top
            // right corner; both use the screen width at Start only.
            m_DebugButtonRect = new Rect(Screen.width / 2f - 30, 0, 60, 15);
            m_SystemInfoRect = new Rect(Screen.width - 300, 0, 300, 100);
            // System info is read once, so later changes are not shown.
            m_SystemInfo.GetInfo();
            m_SystemInfoString = m_SystemInfo.ToString();
        }

        /// <summary>
        /// The toggle is always drawn and reads V when closed and A when open; the controls and log
        /// list are drawn only while Debuging is on.
        /// </summary>
        void OnGUI()
        {
            if (!Debuging)
            {
                if (GUI.Button(m_DebugButtonRect, "V"))
                {
                    Debuging = true;
                }
            }
            else
            {
                if (GUI.Button(m_DebugButtonRect, "A"))
                {
                    Debuging = false;
                }
            }
            if (!Debuging)
            {
                return;
            }
            GUILayout.Space(20f);
            GUILayout.BeginHorizontal();
            if (GUILayout.Button("Clear Logs"))
            {
                // Cleared nodes are dropped, not returned to LogPool.
                this.Logs.Clear();
            }
            if (LogTrancing)
            {
                if (GUILayout.Button("LogTrancing"))
                {
                    this.LogTrancing = false;
                }
            }
            else
            {
                if (GUILayout.Button("LogStoping"))
                {
                    this.LogTrancing = true;
                }
            }
            if (GUILayout.Button(" << "))
            {
                NFDebug.LessDetails();
            }
            GUILayout.Label("DBLvl:" + m_CurrentLevel.ToString());
            if (GUILayout.Button(" >> "))
            {
                NFDebug.MoreDetails();
            }
            GUILayout.EndHorizontal();
            foreach (DebugNode node in this.Logs)
            {
                string type = string.Empty;
                // An unrecognised type keeps white and an empty tag.
                Color c = Color.white;
                switch (node.Type)
                {
                    case DebugType.dtLog:
                        {
                            c = Color.cyan;
                            type = "Log ";
                        } break;
                    case DebugType.dtWarning:
                        {
                            c = Color.yellow;
                            type = "warn";
                        } break;
                    case DebugType.dtError:
                        {
                            c = Color.red;
                            type = "ERR";
                        } break;
                    case DebugType.dtSuccess:
                        {
                            c = Color.green;
                            type = "O  K";
                        } break;
                    default: break;
                }

                GUI.color = c;
                string s = "[" + type + "]:";
                if (node.From != null && node.From.activeSelf)
                {
                    s += node.ObjName + "<<<" + node.LogString;
                }
                else
                {
                    s += node.ObjName + "<<<" + node.LogString;
                }
                // Index padded to at least three digits: 7 shows as "007", 1234 as "1234".
                GUILayout.Label(node.Index.ToString("D3") + "  :" + s);

            }
            GUI.color = Color.white;

            GUI.Label(m_SystemInfoRect, m_SystemInfoString);
        }
        /// <summary>
        /// Snapshot of Unity SystemInfo values, filled by GetInfo and printed one per line.
        /// </summary>
        public struct NLSystemInfo
        {
            /// <summary>
            /// System,Server和操作系统版本
            /// 包括操作系统的类型和版本
            /// </summary>
            public String Dily;
            /// <summary>
            /// CPU信息
            /// 包括CPU类型和物理核心个数
            /// </summary>
            public String Cily;
            /// <summary>
            /// GPU信息
            /// x包括GPU的建议和名称
            /// </summary>
            public String Gily;
            /// <summary>
            /// 内存信息
            /// 包括系统内存，GPU内存和贴图尺寸
            /// </summary>
            public String Mily;

            public void GetInfo()
            {
                Dily = SystemInfo.operatingSystem;
                Gily = SystemInfo.graphicsDeviceVendor + "_" + SystemInfo.graphicsDeviceName;
                Cily = SystemInfo.processorType + "_CoreX" + SystemInfo.processorCount;
                // Memory sizes are reported in megabytes and shown with an M suffix.
                Mily = "RAM:" + SystemInfo.systemMemorySize + "M GRAM:" + SystemInfo.graphicsMemorySize + "M TextureSize:" + SystemInfo.maxTextureSize;
            }

            public override string ToString()
            {
                // Line order is OS, CPU, GPU, then memory.
                return string.Format("{0}\n{1}\n{2}\n{3}", Dily, Cily, Gily, Mily);
            }
        }
    }
}
