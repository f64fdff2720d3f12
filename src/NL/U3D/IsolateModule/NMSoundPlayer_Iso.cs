/*
 * Plays one clip through the audio manager, either on enable when auto play is set or when Play is
 * called. It waits for the manager to be ready and for an optional delay, and plays at this object
 * in 3D or without a position in 2D.
 */
using UnityEngine;
using System.Collections;

namespace NL.U3D.IsolateModule
{
	[AddComponentMenu("ICEModule-IsolateVer/Audio/SimpleSoundPlayer")]
	public class NMSoundPlayer_Iso : MonoBehaviour
	{
		public bool m_AutoPlay = false;
		public AudioClip m_SoundClip = null;
		public bool m_3D = false;
		public float m_Delay = 0.0f;
		/// <summary>
		/// The default of -1 takes the manager's unpooled path: a one-shot on this object's source
		/// in 3D, or on the shared free source in 2D.
		/// </summary>
		public int m_Layer = -1;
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
			if (NMAudioManager_Iso.Instance == null || m_SoundClip == null) yield break;
			while (!NMAudioManager_Iso.Instance.IsReady()) yield return null;
			if (m_Delay > 0.0f) yield return new WaitForSeconds(m_Delay);
			if (m_3D)
				NMAudioManager_Iso.Instance.Play3DSound(m_Layer, m_SoundClip, gameObject);
			else
				NMAudioManager_Iso.Instance.Play2DSound(m_Layer, m_SoundClip);
		}
	}

}
