/*
 * Asks the audio manager to play one music path, either on enable when auto play is set or when
 * Play is called. It first waits for the manager to be ready and for an optional delay.
 */
using UnityEngine;
using System.Collections;

namespace NL.U3D.IsolateModule
{
	[AddComponentMenu("ICEModule-IsolateVer/Audio/SimpleBGMPlayer")]
	public class NMBGMPlayer_Iso : MonoBehaviour
	{
		public bool m_AutoPlay = false;
		public float m_Delay = 0.0f;
		public bool m_CorssFade = false;
		public float m_FadeTime = 0.0f;
		public string m_BMGPath = string.Empty;

		private void OnEnable()
		{
			if (m_AutoPlay)
				StartCoroutine(StartPlay());
		}
		public void Play()
		{
			StartCoroutine(StartPlay());
		}

		private IEnumerator StartPlay()
		{
			// Stops at once when no manager exists or the path is empty.
			if (NMAudioManager_Iso.Instance == null || string.IsNullOrEmpty(m_BMGPath)) yield break;
			while (!NMAudioManager_Iso.Instance.IsReady()) yield return null;
			if (m_Delay > 0.0f) yield return new WaitForSeconds(m_Delay);
			bool PlayRes = false;
			// Retries every 0.1 s until the manager accepts the request, which it refuses while
			// another switch runs or when the load cannot start.
			while (!PlayRes)
			{
				if (m_CorssFade)
					PlayRes = NMAudioManager_Iso.Instance.TryCrossFadeBGM(m_BMGPath, m_FadeTime);
				else
					PlayRes = NMAudioManager_Iso.Instance.TryPlayBGM(m_BMGPath, m_FadeTime);	
				yield return new WaitForSeconds(0.1f);
			}
		}
	}
}
