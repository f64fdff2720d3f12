/*
 * In-game logger that keeps the most recent entries for an on-screen panel and, optionally,
 * appends every entry to a log file. Log filters by the Debuging and LogTrancing flags and a
 * static detail level, then pushes each entry both into a short display queue and into a pending
 * list. A coroutine started in Awake periodically drops the oldest displayed entry and writes
 * batches of pending entries to the file; OnGUI draws the toggle button, controls and queue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

[AddComponentMenu("NFrame/Debug")]
public class NFDebug : MonoBehaviour
{
    //========
    public class EGDictionaryDebuger
    {
        public object[] Values;
        public byte[] Keys;
        /// <summary>
        /// Copies keys and values into arrays in the dictionary's own enumeration order, so Keys[i]
        /// pairs with Values[i].
        /// </summary>
        public EGDictionaryDebuger(Dictionary<byte, object> Params)
        {
            Keys = new byte[Params.Keys.Count];
            Params.Keys.CopyTo(Keys, 0);

            Values = new object[Params.Values.Count];
            Params.Values.CopyTo(Values, 0);
        }
    }

    public class EGHashDebuger
    {
        public object[] Values;
        public object[] Keys;
        /// <summary>
        /// Hashtable keys and values enumerate in matching order, so the two arrays line up by
        /// index.
        /// </summary>
        public EGHashDebuger(Hashtable Params)
        {
            Keys = new object[Params.Keys.Count];
            Params.Keys.CopyTo(Keys, 0);


            Values = new object[Params.Values.Count];
            Params.Values.CopyTo(Values, 0);
        }
    }

    public enum EGDebugType
    {
        dtLog = 1,
        dtWarning,
        dtError,
        dtSuccess,
    }

    //用它来控制每一条Log的级别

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

        /// <summary>
        /// Object name and position are captured when the entry is made, so later moves or renames
        /// of the source do not change it; without a source they are empty and zero.
        /// </summary>
        public EGDebugNode(int _index, EGDebugType _type, string _log, GameObject _from)
        {
            Index = _index;
            Type = _type;
            LogString = _log;
            From = _from;
            if (From != null)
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
            return string.Format("{0}:[{1}]_{2}<<{3}",
            Index.ToString(), Type.ToString(), LogString, ObjName);
        }
    }

    /// <summary>
    /// An entry is kept only if its level is at most this value; plain Log calls use level 5, which
    /// passes at the default.
    /// </summary>
    public static int m_CurrentLevel = 5;
    private static int iCOUNT = 0;
    /// <summary>
    /// Entries shown on screen; Log keeps it at 16 or fewer by dropping the oldest first.
    /// </summary>
    private static Queue<EGDebugNode> Logs = new Queue<EGDebugNode>();
    /// <summary>
    /// Every accepted entry waits here until the coroutine moves it into a batch for the file.
    /// </summary>
    private static List<EGDebugNode> LogCash = new List<EGDebugNode>();
    public string LogFilePath;
    public string LogFileUploadURL;
    public bool SaveToFile;
    private DirectoryInfo m_LogFileDirtInfo;

    public bool Debuging;

    public float DeletingDuration = 15f;
    public float AutoSaveDuration = 10f;
    public bool LogTrancing = true;

    void Awake()
    {
        if (SaveToFile)
        {
            // DirectoryInfo is built on the full file path, so Parent names the folder and
            // FullName the file; the name embeds the current file time to keep runs apart.
            m_LogFileDirtInfo = new DirectoryInfo(
                Application.persistentDataPath + LogFilePath +
                "/Log" + System.DateTime.Now.ToFileTime().ToString() + ".log");
        }
        StartCoroutine(SyncDeleting());
    }

    private List<EGDebugNode> tempCash = new List<EGDebugNode>();
    IEnumerator SyncDeleting()
    {

        List<EGDebugNode> tempCash = new List<EGDebugNode>();
        // The file is created empty at startup, after making its folder if needed.
        if (SaveToFile)
        {
            if (!m_LogFileDirtInfo.Parent.Exists)
                m_LogFileDirtInfo.Parent.Create();
            File.Create(m_LogFileDirtInfo.FullName).Close();
            yield return 0;
        }
        float LastSaveTime = Time.time;
        while (true)
        {
            yield return new WaitForSeconds(DeletingDuration);
            // While tracing is paused nothing is dropped or saved, so pending entries accumulate.
            if (!LogTrancing) continue;
            if (Logs.Count >= 1) Logs.Dequeue();

            // A new batch is taken only once AutoSaveDuration has passed since the coroutine began
            // and the previous batch is done.
            if ((Time.time - LastSaveTime) > AutoSaveDuration
                &&
                tempCash.Count < 1)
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
                        // Yielding after every fifth entry spreads building a large batch over
                        // several frames.
                        if (Count % 5 == 0)
                        {
                            yield return 0;
                        }
                    }
                }
                if (SaveToFile)
                {
                    try
                    {
                        FileStream fs = File.Open(m_LogFileDirtInfo.FullName, FileMode.Append);
                        StreamWriter sw = new StreamWriter(fs);
                        sw.Write(SaveString);
                        sw.Close();
                    }
                    catch
                    {
                        // On a failed write the batch is not cleared, so the next pass rebuilds
                        // and retries it.
                        continue;
                    }
                }
                tempCash.Clear();
            }
        }
    }

    public void Log(string[] logs)
    {
        // Pieces are joined with a trailing underscore each, e.g. {"a","b"} logs "a_b_".
        if (logs == null) return;
        if (logs.Length < 1) return;

        System.Text.StringBuilder _sb = new System.Text.StringBuilder();

        foreach (string _s in logs)
            _sb.AppendFormat("{0}_", _s);
        Log(_sb.ToString());

    }


    public void Log(string log)
    {
        Log(log, null);
    }
    public void Log(string log, GameObject o)
    {
        Log(EGDebugType.dtLog, 5, log, o);
    }
    public void Log(EGDebugType type, int level, string log, GameObject obj)
    {
        if (!Debuging)
            return;
        if (!LogTrancing) return;

        // Example: after one LessDetails the level is 4, so level-5 entries are dropped.
        if (level > m_CurrentLevel) return;

        if (Logs.Count > 15)
        {
            Logs.Dequeue();
        }

        EGDebugNode _TE = new EGDebugNode(iCOUNT++, type, log, obj);

        Logs.Enqueue(_TE);

        LogCash.Add(_TE);
    }
    public static void MoreDetails()
    {
        m_CurrentLevel += 1;
    }
    public static void LessDetails()
    {
        // Lowering stops at 0, while MoreDetails has no upper bound.
        m_CurrentLevel -= 1;
        if (m_CurrentLevel < 0)
            m_CurrentLevel = 0;
    }
    Rect DebugButtonRect;

    // Use this for initialization
    void Start()
    {
        // A 60 by 15 button centred at the top edge, sized from the screen width at Start.
        DebugButtonRect = new Rect(Screen.width / 2f - 30, 0, 60, 15);
    }

    void OnGUI()
    {
        // One button toggles Debuging, with a different label in each state.
        if (!Debuging)
        {
            if (GUI.Button(DebugButtonRect, "V"))
                Debuging = true;
        }
        else
        {
            if (GUI.Button(DebugButtonRect, "A"))
                Debuging = false;
        }
        // Debuging also gates Log itself, so hiding the panel stops recording.
        if (!Debuging) return;
        GUILayout.Space(20);
        GUILayout.BeginHorizontal();
        {
            if (GUILayout.Button("Clear Logs"))
                Logs.Clear();
            if (LogTrancing)
            {
                if (GUILayout.Button("LogTrancing"))
                    LogTrancing = false;
            }
            else
            {
                if (GUILayout.Button("LogStoping"))
                    LogTrancing = true;
            }
            if (GUILayout.Button(" << "))
                LessDetails();
            GUILayout.Label("DBLvl:" + m_CurrentLevel.ToString());
            if (GUILayout.Button(" >> "))
                MoreDetails();
        }
        GUILayout.EndHorizontal();

        foreach (EGDebugNode E in Logs)
        {
            string _L = string.Empty;
            Color _C = Color.white;
            switch (E.Type)
            {
                case EGDebugType.dtLog:
                    _C = Color.cyan;
                    _L = "Log ";
                    break;
                case EGDebugType.dtWarning:
                    _C = Color.yellow;
                    _L = "warn";
                    break;
                case EGDebugType.dtError:
                    _C = Color.red;
                    _L = "ERR";
                    break;
                case EGDebugType.dtSuccess:
                    _C = Color.green;
                    _L = "O  K";
                    break;
            }
            GUI.color = _C;
            string _o = "[" + _L + "]:";
            if (E.From != null && (E.From.activeSelf))
            {
                _o += E.ObjName + "<<<" + E.LogString;
            }
            else
            {
                _o += E.ObjName + "<<<" + E.LogString;
            }
            // D3 pads the index to at least three digits, e.g. 7 shows as 007.
            GUILayout.Label( E.Index.ToString("D3") +"  :"+_o);
        }
        GUI.color = Color.white;
    }
}
