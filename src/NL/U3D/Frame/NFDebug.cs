/*
 * On-screen log overlay: Awake hooks Unity's log callback and a timed trimming coroutine, Log
 * filters entries by level and keeps them in a bounded queue whose evicted nodes are reused, and
 * OnGUI draws a toggle button, controls for clearing, pausing and detail level, the entries
 * colored by type, and a system info block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using UnityEngine;


namespace NL.U3D.Frame
{
	[AddComponentMenu("NFrame/Debug")]
	public class NFDebug : MonoBehaviour 
	{
		public struct NLSystemInfo
		{
			public string Dily;
			public string Cily;
			public string Gily;
			public string Mily;
			
			
			
			public void GetInfo()
			{
				// Gathers device strings once; ToString joins the four fields on separate lines.
				Dily = SystemInfo.operatingSystem;
				Gily = SystemInfo.graphicsDeviceVendor+"_"+SystemInfo.graphicsDeviceName;
				Cily = SystemInfo.processorType + "_CoreX"+SystemInfo.processorCount;
				Mily = "RAM:"+SystemInfo.systemMemorySize.ToString() +"M GRAM:"+SystemInfo.graphicsMemorySize.ToString() + "M TextureSize:" + SystemInfo.maxTextureSize.ToString();
			}
			
			public override string ToString ()
			{
				return	string.Format("{0}\n{1}\n{2}\n{3}",Dily,Cily,Gily,Mily);
			}
		}
		
		public enum DebugType
		{
			dtLog = 1,
			dtWarning = 2,
			dtError = 3,
			dtSuccess = 4
		}
		public class DebugNode
		{
			public DebugNode(int _index, DebugType _type, string _log, GameObject _from)
			{
				UpdateInfo(_index,_type, _log, _from);
			}
			
			public void UpdateInfo(int _index, DebugType _type, string _log, GameObject _from)
			{
				Index = _index;
				Type = _type;
				LogString = _log;
				From= _from;
				// Name and position are copied now, so the entry still shows a name after From is
				// destroyed.
				if(From != null)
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
			
			public DebugType Type;
			public int Index;
			public string LogString;
			public string ObjName;
			public GameObject From;
			public Vector3 ObjPos;
			public int Lines;
			public int Level;

			public override string ToString ()
			{
				return string.Format("{0}:[{1}]_{2}<<{3}",Index.ToString(),Type.ToString(),LogString,ObjName);
			}
		}
		
		public bool Debuging;
		public float DeletingDuration = 15;
		public int MaxLog = 15;
		
		private Rect m_DebugButtonRect;
		/// <summary>
		/// Static, so numbering continues across every overlay instance; it is shown with at least
		/// three digits.
		/// </summary>
		private static int iCOUNT;
		private Queue<DebugNode> Logs = new Queue<DebugNode>();
		private Queue<DebugNode> LogPool = new Queue<DebugNode>();
		private NLSystemInfo m_SystemInfo = new NLSystemInfo();
		private Rect m_SystemInfoRect;
		private string m_SystemInfoString;
		public bool LogTrancing = true;
		
		
		/// <summary>
		/// Static threshold: a message is kept only if its level is at most this. Errors use 1,
		/// warnings 3 and plain logs 5, so at 2 only errors remain and at 0 nothing does.
		/// </summary>
		public static int m_CurrentLevel = 5;
		
		
		void Awake()
		{
			StartCoroutine(SyncDeleting());
			
			Application.logMessageReceived += LogCallback;
		}
		
		void LogCallback(string condition, string stackTrace, LogType type)
		{
			// Other log types, such as exceptions and asserts, are not recorded.
			switch(type)
			{
			case LogType.Log:
				Log(condition);break;
			case LogType.Error:
				Log(DebugType.dtError,1,null,condition);break;
			case LogType.Warning:
				Log(DebugType.dtWarning,3,null,condition);break;
			}
		}
		
		
		IEnumerator SyncDeleting()
		{
			while(true)
			{
				yield return new WaitForSeconds(DeletingDuration);
				// Every DeletingDuration seconds the oldest entry is dropped while tracing is on;
				// nodes dropped here are not returned to the pool.
				if(LogTrancing)
				if(Logs.Count >= 1)
					Logs.Dequeue();
			}
		}
		

		public void Log(GameObject o,params string[] logs )
		{
			if(logs==null || logs.Length <1)
				return;
			StringBuilder SB = new StringBuilder();
			foreach(var a in logs )
			{
				// Each part gets a trailing underscore: ("a","b") becomes "a_b_".
				SB.AppendFormat("{0}_",a);
			}
			Log(DebugType.dtLog,5,o,SB.ToString());
			
		}
		public void Log(string log)
		{
			Log(DebugType.dtLog,5,null,log);
		}

		public void Log(DebugType type, int level, GameObject	 obj, string log)
		{
			// Messages arriving while the overlay is closed or stopped are discarded, not
			// buffered.
			if(!Debuging)return;
			if(!LogTrancing)return;
			if(level >m_CurrentLevel) return;
				
			// Eviction happens before the add, so with MaxLog 15 the queue settles at 16 entries:
			// at 16 one node moves to the pool and the new one takes its place.
			if(Logs.Count > MaxLog)
			{
				var v = Logs.Dequeue();
				LogPool.Enqueue(v);
			}
			DebugNode v2 = null;
			// Reuses a pooled node when one exists instead of allocating.
			if(LogPool.Count < 1)
				v2 = new DebugNode(iCOUNT++, type, log, obj );
			else
			{
				v2 = LogPool.Dequeue();
				v2.UpdateInfo(iCOUNT ++, type, log, obj);
			}
			Logs.Enqueue(v2);
		}
		
		
		public static void MoreDetails()
		{
			m_CurrentLevel++;
		}
		public static void LessDetails()
		{
			m_CurrentLevel--;
			// Clamped at 0; MoreDetails has no upper bound.
			if(m_CurrentLevel < 0)
				m_CurrentLevel = 0;
		}
		
		void Start()
		{
			// Rects are sized from the screen at Start and not recomputed after a resize.
			m_DebugButtonRect = new Rect(Screen.width/2f-30, 0, 60, 15);
			
			m_SystemInfoRect = new Rect(Screen.width-300, 0,300,100);
			m_SystemInfo.GetInfo();
			m_SystemInfoString = m_SystemInfo.ToString();
		}
		void OnGUI()
		{
			
			if(!Debuging)
			{
				if(GUI.Button(m_DebugButtonRect,"V"))
				{
					Debuging = true;
				}
			}
			else
			{
				if(GUI.Button(m_DebugButtonRect,"A"))
				{
					Debuging = false;
				}
			}
			if(!Debuging)
				return;
			GUILayout.Space(20);
			GUILayout.BeginHorizontal();
			if(GUILayout.Button("Clear Logs"))
			{
				// Cleared nodes are dropped rather than pooled.
				Logs.Clear();
			}
			if(LogTrancing)
			{
				if(GUILayout.Button("LogTrancing"))
				{
					LogTrancing = false;
				}
			}
			else
			{
				if(GUILayout.Button("LogStoping"))
				{
					LogTrancing = true;
				}
			}
			if(GUILayout.Button(" << "))
			{
				LessDetails();
			}
			GUILayout.Label("DBLvl:" + m_CurrentLevel.ToString());
			if(GUILayout.Button(" >> "))
			{
				MoreDetails();
			}
			GUILayout.EndHorizontal();
			foreach(var v in Logs)
			{
				string prefix = string.Empty;
				Color curColor = Color.white;
				switch(v.Type)
				{
				case DebugType.dtLog:
					curColor = Color.cyan;
					prefix = "Log ";break;
				case DebugType.dtWarning:
					curColor = Color.yellow;
					prefix = "warn";break;
				case DebugType.dtError:
					curColor = Color.red;
					prefix = "ERR";break;
				case DebugType.dtSuccess:
					curColor = Color.green;
					prefix = "O  K";break;
				}
				GUI.color = curColor;

				string finalLog = "[" +prefix +"]:";
				if(v.From!= null && v.From.activeSelf )
					finalLog += v.ObjName + "<<<" + v.LogString;
				else
				{
					finalLog += v.ObjName + "<<<" + v.LogString;
				}
			
				GUILayout.Label(v.Index.ToString("D3") +"  :" + finalLog);
			}

			// Reset so the system info text is not tinted by the last entry's color.
			GUI.color= Color.white;
			
			GUI.Label(m_SystemInfoRect, m_SystemInfoString);
		}
		
		
		
	}
}
