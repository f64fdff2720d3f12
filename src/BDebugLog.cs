/*
 * An in-game debug console. Static Log calls are gated by the Debuging toggle, the LogTrancing
 * switch and a detail level, and they append entries both to a short on-screen queue and to a
 * pending buffer. A coroutine started in Awake wakes every DeletingDuration seconds to drop one
 * old on-screen entry. Once more than AutoSaveDuration seconds have passed since it began, it also
 * moves the buffer into a working list, formats it and, when SaveToFile is set, appends it to a
 * log file. OnGUI draws the toggle, the controls, the system info and the queued entries.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System.IO;

public class BDebugLog : MonoBehaviour
{
    /// <summary>
    /// Snapshots a byte-keyed dictionary into two arrays. Keys[i] pairs with Values[i] because
    /// Dictionary enumerates its keys and values in the same order.
    /// </summary>
    public class EGDictionaryDebuger
    {
        public object[] Values;
        public byte[] Keys;

        public EGDictionaryDebuger(Dictionary<byte, object> Params)
        {
            Keys = new byte[Params.Keys.Count];
            Params.Keys.CopyTo(Keys, 0);

            Values = new object[Params.Values.Count];
            Params.Values.CopyTo(Values, 0);
        }
    }

    /// <summary>
    /// The same snapshot for a Hashtable, which also keeps its keys and values in matching order.
    /// </summary>
    public class EGHashDebuger
    {
        public object[] Values;
        public object[] Keys;

        public EGHashDebuger(Hashtable Params)
        {
            Keys = new object[Params.Keys.Count];
            Params.Keys.CopyTo(Keys, 0);

            Values = new object[Params.Values.Count];
            Params.Values.CopyTo(Values, 0);
        }
    }

    /// <summary>
    /// Builds a one-time text summary of the OS, CPU, GPU and memory for the console header.
    /// </summary>
    public class EGSystemInfo
    {
        /// <summary>
        /// 硬件信息
        /// </summary>
        public static string m_DeviceInfo = string.Empty;
        /// <summary>
        /// CPU信息
        /// </summary>
        public static string m_CPUInfo = string.Empty;
        /// <summary>
        /// 显卡信息
        /// </summary>
        public static string m_GraphicsInfo = string.Empty;
        /// <summary>
        /// 内存信息
        /// </summary>
        public static string m_MemorySize = string.Empty;
        static string m_SystemInfo = string.Empty;

        public static string GetSystemInfo()
        {
            // Computed on the first call only; later calls return the cached string, and the
            // public fields keep their first values.
            if (string.IsNullOrEmpty(m_SystemInfo))
            {
                m_DeviceInfo = SystemInfo.operatingSystem;
                m_GraphicsInfo = SystemInfo.graphicsDeviceVendor + "_" + SystemInfo.graphicsDeviceName;
                m_CPUInfo = SystemInfo.processorType + "_CoreX" + SystemInfo.processorCount;
                // SystemInfo reports these sizes in megabytes, so 4096 prints as "RAM:4096M".
                m_MemorySize = "RAM:" + SystemInfo.systemMemorySize + "M" + " GRAM:" + SystemInfo.graphicsMemorySize + "M" + " TextureSize:" + SystemInfo.maxTextureSize;

                m_SystemInfo = string.Format("{0}\n{1}\n{2}\n{3}", m_DeviceInfo, m_CPUInfo, m_GraphicsInfo, m_MemorySize);
            }
            return m_SystemInfo;
        }
    }

    /// <summary>
    /// One console entry. The source object's name and position are copied at creation.
    /// </summary>
    public class EGDebugNode
    {
        public EGDebugType Type;
        public int Index;
        public string LogString;
        public string ObjName;
        public GameObject From;
        public Vector3 ObjPos;
        public int Lines;
        public int Level;
        public EGDebugNode(int _index, EGDebugType _type, string _log, GameObject _from)
        {
            Index = _index;
            Type = _type;
            LogString = _log;
            From = _from;
            // From must not be null, since its name and transform are read here.
            ObjName = From.name;
            ObjPos = From.transform.position;
        }
        public override string ToString()
        {
            // Index 7, dtError, "hit" and object "Ship" give "7:[dtError]_hit<<Ship".
            return string.Format("{0}:[{1}]_{2}<<{3}", Index.ToString(), Type.ToString(), LogString, ObjName);
        }
    }

    /// <summary>
    /// Numbering starts at 1, so the four types are 1 through 4.
    /// </summary>
    public enum EGDebugType
    {
        dtLog = 1,
        dtWarning,
        dtError,
        dtSuccess,
    }

    /// <summary>
    /// While false, Log ignores every call and OnGUI shows only the toggle button.
    /// </summary>
    public bool Debuging = false;

    public string LogFilePath;
    public string LogFileUploadURL;

    public bool SaveToFile = false;

    /// <summary>
    /// Set in Awake to the instance that woke last; Log returns early while it is null.
    /// </summary>
    public static BDebugLog mInstance; //instance

    DirectoryInfo m_LogFileDirtInfo;


    /// <summary>
    /// Entries with a level above this are dropped. LessDetails keeps it at 0 or more, and
    /// MoreDetails has no upper bound.
    /// </summary>
    public static int m_CurrentLevel = 5; //the level of debug
    /// <summary>
    /// Seconds between coroutine ticks; each tick removes at most one on-screen entry.
    /// </summary>
    public float DeletingDuration = 15; //one delete per 15s
    public float AutoSaveDuration = 10; //every 10s run save log one time
    /// <summary>
    /// Gives each entry its Index and is never reset.
    /// </summary>
    static int iCOUNT = 0;
    /// <summary>
    /// On-screen entries, held to at most 16 by Log and trimmed by one each tick.
    /// </summary>
    static Queue<EGDebugNode> Logs = new Queue<EGDebugNode>();
    /// <summary>
    /// Entries waiting to be written. Log adds every accepted entry, and only the coroutine clears
    /// it.
    /// </summary>
    static List<EGDebugNode> LogCash = new List<EGDebugNode>();

    /// <summary>
    /// When false, Log drops new entries and the coroutine skips all its work, so existing entries
    /// stay as they are.
    /// </summary>
    public static bool LogTrancing = true;

    void Awake()
    {
        mInstance = this;

        if (SaveToFile)
        {
            // Holds the log file's full path, and its Parent is the folder. LogFilePath is joined
            // without a separator, so it needs its own leading one.
            m_LogFileDirtInfo = new DirectoryInfo(Application.persistentDataPath + LogFilePath + "/Log" + System.DateTime.Now.ToFileTime().ToString() + ".log");
        }
        StartCoroutine(SyncDeleting());
    }

    List<EGDebugNode> tempCash = new List<EGDebugNode>();
    IEnumerator SyncDeleting()
    {
        List<EGDebugNode> tempCash = new List<EGDebugNode>();
        if (SaveToFile)
        {
            if (!m_LogFileDirtInfo.Parent.Exists)
            {
                m_LogFileDirtInfo.Parent.Create();
            }
            // File.Create empties any existing file, and Close releases the handle so later
            // appends can open it.
            File.Create(m_LogFileDirtInfo.FullName).Close();
            yield return 0;
        }

        float LastSaveTime = Time.time;
        while (true)
        {
            yield return new WaitForSeconds(DeletingDuration);
            if (!LogTrancing)
                continue;

            // Removes the oldest on-screen entry, so an idle console loses one line per tick.
            if (Logs.Count >= 1)
            {
                Logs.Dequeue();
            }

            // New entries are taken only when the working list is empty. LastSaveTime is set once,
            // so after the first AutoSaveDuration every tick qualifies.
            if (Time.time - LastSaveTime > AutoSaveDuration && tempCash.Count < 1)
            {
                tempCash.AddRange(LogCash);
                LogCash.Clear();
            }

            if (tempCash.Count > 0)
            {
                int Count = 0;
                string SaveString = string.Empty;
                foreach (EGDebugNode token in tempCash)
                {
                    if (token != null)
                    {
                        SaveString += token.ToString() + "\n";
                        Count++;
                        // Yields a frame after every five entries, so a large batch is formatted
                        // over several frames.
                        if (Count % 5 == 0)
                        {
                            yield return 0;
                        }
                    }
                }

                // Without SaveToFile the batch is formatted and then discarded.
                if (SaveToFile)
                {
                    try
                    {
                        FileStream fs = File.Open(m_LogFileDirtInfo.FullName, FileMode.Append);
                        StreamWriter sw = new StreamWriter(fs);
                        sw.WriteLine(SaveString);
                        sw.Close();
                    }
                    catch
                    {
                        // On an I/O failure the Clear below is skipped, so the whole batch is
                        // retried on a later tick.
                        continue;
                    }
                }
                tempCash.Clear();
            }
        }
    }
        
    public static void Log(string log, GameObject o)
    {
        Log(EGDebugType.dtLog, 5, log, o);
    }

    /// <summary>
    /// Accepted entries go to both the on-screen queue and the save buffer. At the default level 5,
    /// a call with level 6 is dropped and level 5 is kept.
    /// </summary>
    public static void Log(EGDebugType type, int level, string log, GameObject obj)
    {
        if (mInstance == null)
            return;

        if (!mInstance.Debuging)
            return;

        if (!LogTrancing)
            return;

        if (level > m_CurrentLevel)
            return;

        // Dequeuing before the enqueue keeps the queue at 16 entries at most.
        if (Logs.Count > 15)
        {
            Logs.Dequeue();
        }

        // Post-increment, so the first entry gets Index 0.
        EGDebugNode Node = new EGDebugNode(iCOUNT++, type, log, obj);
        Logs.Enqueue(Node);
        LogCash.Add(Node);
    }

    public static void MoreDetails() { m_CurrentLevel++; }
    public static void LessDetails() { m_CurrentLevel--; if (m_CurrentLevel < 0) { m_CurrentLevel = 0; } }

    /// <summary>
    /// Reads the whole file into memory and sends it. It does nothing when saving is off, the file
    /// is missing or no URL is set.
    /// </summary>
    public void UploadLogFile()
    {
        if (!SaveToFile) return;
        if (!File.Exists(m_LogFileDirtInfo.FullName)) return;
        
        byte[] ba = File.ReadAllBytes(m_LogFileDirtInfo.FullName);
        if (!string.IsNullOrEmpty(LogFileUploadURL))
        {
            WWWForm UpForm = new WWWForm();
            UpForm.AddBinaryData("Log", ba);
            // Constructing WWW with a form starts an HTTP POST that carries the file bytes in a
            // field named "Log".
            WWW TranDown = new WWW(LogFileUploadURL, UpForm);
        }
    }



    Rect DebugButtonRect;
    void Start()
    {
        // A 160x60 button centred horizontally at the top of the screen.
        DebugButtonRect = new Rect(Screen.width / 2f - 80, 0, 160, 60);
    }

    /// <summary>
    /// Runs on every GUI event; the toggle shows "V" to open the console and "A" to close it.
    /// </summary>
    void OnGUI()
    {
        if (!Debuging)
        {
            if (GUI.Button(DebugButtonRect, "V"))
            {
                Debuging = true;
            }
        }
        else
        {
            if (GUI.Button(DebugButtonRect, "A"))
            {
                Debuging = false;
            }
        }
        if (!Debuging) return;

        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Clear Logs"))
        {
            // Clears only the on-screen queue; entries waiting in the save buffer are kept.
            Logs.Clear();
        }

        if (LogTrancing)
        {
            if (GUILayout.Button("LogTrancing"))
            {
                LogTrancing = false;
            }
        }
        else
        {
            if (GUILayout.Button("LogStoping"))
            {
                LogTrancing = true;
            }
        }

        if (GUILayout.Button(" << "))
        {
            LessDetails();
        }
        GUILayout.Label("DBLvl:" + (m_CurrentLevel).ToString());
        if (GUILayout.Button(" >> "))
        {
            MoreDetails();
        }
        if (GUILayout.Button("Upload"))
        {
            UploadLogFile();
        }

        GUILayout.EndHorizontal();
        GUILayout.Label(EGSystemInfo.GetSystemInfo());
        foreach (EGDebugNode log in Logs)
        {
            string logFlag = string.Empty;
            Color c = Color.white;

            switch (log.Type)
            {
                case EGDebugType.dtLog:
                    c = Color.cyan;
                    logFlag = "Log ";
                    break;

                case EGDebugType.dtWarning:
                    c = Color.yellow;
                    logFlag = "warn";
                    break;

                case EGDebugType.dtError:
                    c = Color.red;
                    logFlag = "ERR";
                    break;

                case EGDebugType.dtSuccess:
                    c = Color.green;
                    logFlag = "O  K";
                    break;

            }
            GUI.color = c;
            string TempString = "[" + logFlag + "]:";
            if (log.From != null && log.From.activeSelf)
                TempString += log.ObjName + "<<<" + log.LogString;
            else
                TempString += log.ObjName + "<<<" + log.LogString;
            // D3 pads the index to three digits, so 7 shows as "007".
            GUILayout.Label(log.Index.ToString("D3") + "  :"+TempString);
        }
        GUI.color = Color.white;
    }
}
