/*
 * Singleton audio component that keeps one scene listener, plays background music with fade or
 * cross-fade, and hands out sound-effect sources from per-layer pools. Init runs DoInit over
 * several frames and sets the flag that IsReady reports, and callers wait on that flag before
 * playing anything. A music request loads the next track into m_NextBGM and sets m_Switching. It
 * then hands an iterator to BGMPlayIT, and Update steps that iterator by hand once per frame. When
 * the iterator succeeds, the new track moves into m_CurrentBGM. Sound effects go through
 * GetFreeAS: a negative layer uses a plain source, and any other layer draws from a SoundLayer
 * pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace NL.U3D.IsolateModule
{
	[AddComponentMenu("ICEModule-IsolateVer/Audio/AudioManager")]
	public class NMAudioManager_Iso : MonoBehaviour
	{
		static private NMAudioManager_Iso m_Instance = null;
		static public NMAudioManager_Iso Instance { get { return m_Instance; } }

		private AudioListener m_Listener = null;

		/// <summary>
		/// Fade rate in volume units per second. TryPlayBGM overwrites it with 2 / fade time, so a
		/// 0.5 s fade gives 4 per second: 0.25 s down from 1.0 and 0.25 s back up.
		/// </summary>
		public float m_VolumeDelta = 0.1f;
		
		public AudioSource m_BGMAS = null;
		public float m_MaxBGMVolume = 1.0f;
		/// <summary>
		/// True while a music change iterator runs. New play requests and SetBGMVolume are refused
		/// while it is set.
		/// </summary>
		private bool m_Switching = false;
		private IEnumerator m_BGMPlayIT = null;
		/// <summary>
		/// Holds the path and clip of one track. The expected order is Load, then polling
		/// IsResourceLoaded, then running Init to the end, then checking IsReady.
		/// </summary>
		private class BGMInfoContainer
		{
			public string m_Path = string.Empty;
			public AudioClip m_Clip = null;
			private ResourceRequest m_Loader = null;

			public bool IsReady { get { if (m_Clip == null) return false; return m_Clip.loadState == AudioDataLoadState.Loaded; } }
			/// <summary>
			/// Clearing the path here means TryPlayBGM no longer treats this track as already
			/// playing.
			/// </summary>
			public void Release() { m_Path = string.Empty; if (m_Clip != null) { m_Clip.UnloadAudioData(); m_Clip = null; } }

			/// <summary>
			/// Returns false for an empty path, or when the request finishes at once with no asset,
			/// and clears the path in both cases. It returns true while the load is still pending.
			/// </summary>
			public bool Load( string _Path ) 
			{ 
				if (!string.IsNullOrEmpty(_Path)) 
				{ 
					m_Path = _Path;
					m_Loader = Resources.LoadAsync<AudioClip>(_Path);
					if (m_Loader != null)
					{
						if (m_Loader.isDone && m_Loader.asset == null) { m_Path = string.Empty; return false; }
						return true;
					}
				} 
				m_Path = string.Empty; return false; 
			}

			public bool IsResourceLoaded() { if (m_Loader == null) return false; return m_Loader.isDone; }
			/// <summary>
			/// Exits without a result at each failure step, so the caller must check IsReady
			/// afterwards. If the clip's audio data is unloaded, it asks for the data and yields
			/// once per frame while the state is Loading.
			/// </summary>
			public IEnumerator Init()
			{
				if (m_Loader == null) yield break;
				if (!m_Loader.isDone || m_Loader.asset == null) yield break;
				m_Clip = m_Loader.asset as AudioClip;
				if (m_Clip == null) yield break;

				if ( m_Clip.loadState == AudioDataLoadState.Failed ) yield break;

				if (m_Clip.loadState != AudioDataLoadState.Loaded)
				{
					if ( m_Clip.loadState == AudioDataLoadState.Unloaded ) m_Clip.LoadAudioData();
					while (m_Clip.loadState == AudioDataLoadState.Loading) yield return null;
				}
				
			}

		}
		/// <summary>
		/// m_CurrentBGM and m_NextBGM work as a pair: a track that reaches IsReady has its path and
		/// clip moved from next to current, and next is emptied.
		/// </summary>
		private BGMInfoContainer m_CurrentBGM = new BGMInfoContainer();
		private BGMInfoContainer m_NextBGM = new BGMInfoContainer();

		public AudioSource m_FreeSoundAS = null;
		public Transform m_LayerRoot = null;
		/// <summary>
		/// Serializable so layers can be listed in the inspector. Each layer is a pool of at most
		/// m_MaxASCount sources.
		/// </summary>
		[System.Serializable]
		public class SoundLayer
		{
			public int m_Layer = 0;
			public GameObject m_ASRoot = null;
			public int m_MaxASCount = 5;

			private List<AudioSource> m_AS = null;

			protected SoundLayer() { }
			public SoundLayer( int _Layer, int _MaxASCount, Transform _LayerRoot ) 
			{
				if (m_AS == null) m_AS = new List<AudioSource>();

				m_ASRoot = new GameObject("SoundLayer-" + _Layer.ToString());
				m_ASRoot.transform.SetParent(_LayerRoot);
				m_ASRoot.transform.localPosition = Vector3.zero;
				m_ASRoot.transform.localScale = Vector3.one;

				m_Layer = _Layer;
				m_MaxASCount = _MaxASCount;
				// A pool always allows at least one source.
				if (m_MaxASCount < 1) m_MaxASCount = 1;
			
			}

			/// <summary>
			/// Scans the pool for the first slot that is idle or destroyed. An idle source on a
			/// different object than _Root is replaced by an idle or new source on _Root, or on the
			/// layer's own object when no root is given. If nothing is found and the pool is below
			/// its maximum, a new source is added. Otherwise the result is null and the caller
			/// drops the sound.
			/// </summary>
			public AudioSource GetFreeAS( GameObject _Root )
			{
				AudioSource ouResult = null;
				// Layers that came from m_SoundLayersSetting were not built by the three-argument
				// constructor, so the list may still be null.
				if (m_AS == null) m_AS = new List<AudioSource>();
				for (int i = 0, imax = m_AS.Count; i < imax; i++)
				{
					if (m_AS[i] != null && !m_AS[i].isPlaying) 
					{
						ouResult = m_AS[i];
						if (_Root != ouResult.gameObject)
						{
							if (_Root != null)
							{
								GameObject.Destroy(ouResult, 0.01f);
								ouResult = null;
								AudioSource[] TempAses = _Root.GetComponents<AudioSource>();
								if (TempAses != null || TempAses.Length > 0)
								{
									foreach (AudioSource tmpAS in TempAses)
										if (!tmpAS.isPlaying) { ouResult = tmpAS; break; }
								}
								if (ouResult == null) ouResult = _Root.AddComponent<AudioSource>();
								m_AS[i] = ouResult;
							}
							else if (m_ASRoot != null)
							{
								if (m_ASRoot != ouResult.gameObject)
								{
									GameObject.Destroy(ouResult, 0.01f);
									ouResult = m_ASRoot.AddComponent<AudioSource>();
									m_AS[i] = ouResult;
								}
							}

						}
						break;	
					}
					// Unity's == null is also true for a destroyed component, so a slot whose
					// source was destroyed elsewhere is refilled here.
					if (m_AS[i] == null)
					{
						if (_Root != null) 
						{
							ouResult = _Root.GetComponent<AudioSource>();
							if (ouResult == null) ouResult = _Root.AddComponent<AudioSource>();				
						}
						else if (m_ASRoot != null) ouResult = m_ASRoot.AddComponent<AudioSource>();
						m_AS[i] = ouResult;
						break;
					}
				}
				// The pool grows only when no slot could be reused. For example, with a maximum of
				// 5 and all 5 sources playing, the method returns null.
				if ( ouResult == null && m_AS.Count < m_MaxASCount)
				{
					if (_Root != null)
					{
						AudioSource[] TempAses = _Root.GetComponents<AudioSource>();
						if (TempAses != null || TempAses.Length > 0)
						{
							foreach (AudioSource tmpAS in TempAses)
								if (!tmpAS.isPlaying) { ouResult = tmpAS; break; }
						}
						if (ouResult == null) { ouResult = _Root.AddComponent<AudioSource>(); m_AS.Add(ouResult); }
					}
					else if (m_ASRoot != null) 
					{ 
						ouResult = m_ASRoot.AddComponent<AudioSource>();
						m_AS.Add(ouResult);
					}				
				}
				return ouResult;
			}
		}
		public List<SoundLayer> m_SoundLayersSetting = null;
		/// <summary>
		/// Null until InitSound runs inside DoInit, so layer lookups need Init to have reached that
		/// step.
		/// </summary>
		private Dictionary<int, SoundLayer> m_LayerDict = null;
		/// <summary>
		/// A null value is ignored. A non-null value replaces the stored iterator and re-enables
		/// the component so that Update starts stepping it.
		/// </summary>
		private IEnumerator BGMPlayIT { set { if (value == null) return;  m_BGMPlayIT = value; this.enabled = true; } }
		/// <summary>
		/// Lazily creates a child "BGMPlayer" object whose source loops and plays in 2D.
		/// </summary>
		private AudioSource BGMAS { get { if (m_BGMAS == null) { GameObject BGMPlayer = new GameObject("BGMPlayer"); BGMPlayer.transform.SetParent(this.transform); m_BGMAS = BGMPlayer.AddComponent<AudioSource>(); m_BGMAS.loop = true; m_BGMAS.playOnAwake = false; m_BGMAS.spatialBlend = 0.0f; } return m_BGMAS; } }

		public int m_DefMaxASCount = 10;
		public float m_SoundVolum = 0.0f;

		private void Awake()
		{
			if (m_Instance == null) m_Instance = this;
		}


		/// <summary>
		/// -1 means Init has not been called, 0 means DoInit is running, and 1 means the component
		/// is ready.
		/// </summary>
		private int m_ComInitState = -1;
		public void Init( float _GVolum, float _BGMVolum, float _SoundVolum )
		{
			m_ComInitState = 0;
			StartCoroutine(DoInit(_GVolum, _BGMVolum, _SoundVolum));
		}
		/// <summary>
		/// Yields one frame between steps: first the listener and global volume, then the music
		/// slots, then the sound layers, and only then the ready flag.
		/// </summary>
		private IEnumerator DoInit( float _GVolum, float _BGMVolum, float _SoundVolum )
		{
			CheckAudioLIstener();
			SetVolume(_GVolum);
			yield return null;
			InitBGN();
			SetBGMVolume(_BGMVolum);
			yield return null;
			InitSound();
			SetSoundVol(_SoundVolum);
			yield return null;
			m_ComInitState = 1;
		}
		public bool IsReady() { return m_ComInitState >= 1; }

		/// <summary>
		/// Reuses a child listener or creates one, then destroys every other AudioListener in the
		/// scene so that only one remains. OnLevelWasLoaded calls it again to remove listeners that
		/// a newly loaded scene brings in.
		/// </summary>
		public void CheckAudioLIstener()
		{
			if (m_Listener == null) m_Listener = GetComponentInChildren<AudioListener>();

			if (m_Listener == null)
			{
				GameObject listener = new GameObject("Listener");
				listener.transform.SetParent(this.transform);
				listener.transform.localPosition = Vector3.zero;
				listener.transform.localRotation = Quaternion.identity;

				m_Listener = listener.AddComponent<AudioListener>();
			}

			AudioListener[] others = FindObjectsOfType<AudioListener>();
			foreach (AudioListener other in others)
			{
				if (other != null && other != m_Listener)
					GameObject.Destroy(other);
			}
		}
		public void Mute()
		{
			SetVolume(0.0f);
		}
		/// <summary>
		/// Moves the listener under _Host at its origin so that 3D sounds are heard from there. The
		/// listener is enabled even when _Host is null.
		/// </summary>
		public void GetListener( Transform _Host )
		{
			if (_Host != null)
			{
				if (m_Listener == null)
				{
					GameObject listener = new GameObject("Listener");
					listener.transform.SetParent(this.transform);
					m_Listener = listener.AddComponent<AudioListener>();
				}

				m_Listener.transform.SetParent(_Host);
				m_Listener.transform.localPosition = Vector3.zero;
				m_Listener.transform.localRotation = Quaternion.identity;
			}
			if (m_Listener != null) m_Listener.enabled = true;
		}
		/// <summary>
		/// Puts the listener back at the manager's own origin and creates one first if it is
		/// missing.
		/// </summary>
		public void ResetListener()
		{
			if (m_Listener == null)
			{
				GameObject listener = new GameObject("Listener");
				listener.transform.SetParent(this.transform);
				m_Listener = listener.AddComponent<AudioListener>();
			}

			m_Listener.transform.SetParent(this.transform);
			m_Listener.transform.localPosition = Vector3.zero;
			m_Listener.transform.localRotation = Quaternion.identity;
		}
		/// <summary>
		/// Sets the global listener volume, clamped to 0..1. Below 0.01 the listener pauses and
		/// above it resumes, so SetVolume(0.005) pauses and SetVolume(0.5) resumes.
		/// </summary>
		public void SetVolume(float _Volume)
		{
			AudioListener.volume = Mathf.Clamp01(_Volume);
			if (!AudioListener.pause && AudioListener.volume < 0.01f)
				AudioListener.pause = true;
			else if (AudioListener.pause && AudioListener.volume > 0.01f)
				AudioListener.pause = false;
		}
		/// <summary>
		/// Advances the music iterator once per frame. Its yielded values are ignored, so every
		/// yield inside it waits exactly one frame.
		/// </summary>
		public void Update()
		{
			if (m_BGMPlayIT != null)
			{
				if (!m_BGMPlayIT.MoveNext()) { BGMPlayIT = null; enabled = false; }
			}
			else { enabled = false; }
		}
		public void OnLevelWasLoaded( int level )
		{
			CheckAudioLIstener();
		}

		#region BGM_Manager

		/// <summary>
		/// Empties both track slots and clears the switching flag. It also reapplies looping 2D
		/// settings when a music source already exists.
		/// </summary>
		private void InitBGN()
		{
			m_CurrentBGM.Release();
			m_NextBGM.Release();
			m_Switching = false;

			if (m_BGMAS != null)
			{
				m_BGMAS.loop = true;
				m_BGMAS.playOnAwake = false;
				m_BGMAS.spatialBlend = 0.0f;
			}
		}

		public bool TryPlayBGM(string _path) { return TryPlayBGM(_path, 0.5f); }
		/// <summary>
		/// Returns false while busy or when the load cannot start. It returns true without doing
		/// anything when the path is already current or the music volume is below 0.01. It fades
		/// only when the fade time is above zero and music is playing; otherwise it plays at full
		/// volume once the track loads.
		/// </summary>
		public bool TryPlayBGM( string _path, float _FadeTime )
		{
			if (m_Switching) return false;
			if (m_CurrentBGM.m_Path == _path || m_MaxBGMVolume < 0.01f) return true;
			bool bResult = m_NextBGM.Load(_path);
			if (!bResult) return false;
			m_Switching = true;
			if (_FadeTime > 0.0f && BGMAS.isPlaying)
			{
				m_VolumeDelta = 2.0f / _FadeTime;
				BGMPlayIT = SwitchBGM();
			}
			else
				BGMPlayIT = WaitForPlayBGM();

			return true;
		}
		/// <summary>
		/// Uses the same guards as TryPlayBGM, but overlaps the two tracks instead of fading out
		/// first.
		/// </summary>
		public bool TryCrossFadeBGM( string _path, float _FadeTime )
		{
			if (m_Switching) return false;
			if (m_CurrentBGM.m_Path == _path || m_MaxBGMVolume < 0.01f) return true;
			bool bResult = m_NextBGM.Load(_path);
			if (!bResult) return false;
			m_Switching = true;
			if (_FadeTime > 0.0f && BGMAS.isPlaying)
				BGMPlayIT = CrocessFade(_FadeTime);
			else
				BGMPlayIT = WaitForPlayBGM();

			return true;
		}

		/// <summary>
		/// Fades the current music down to 0 and stops it, waits for the next track, swaps it in,
		/// then fades from 0 up to m_MaxBGMVolume.
		/// </summary>
		private IEnumerator SwitchBGM()
		{
			float BGMVolume = 0.0f;
			if (BGMAS.isPlaying)
			{
				BGMVolume = BGMAS.volume;
				while (BGMVolume > 0.0f)
				{
					BGMVolume -= m_VolumeDelta * Time.deltaTime;
					BGMAS.volume = BGMVolume;
					yield return 0;
				}
				BGMAS.volume = 0.0f;
				BGMAS.Stop();
			}

			yield return 0;

			while (!m_NextBGM.IsResourceLoaded()) yield return 0;
			IEnumerator InitIT = m_NextBGM.Init();
			while (InitIT.MoveNext()) yield return 0;
			if (m_NextBGM.IsReady)
			{
				BGMAS.Stop();
				m_CurrentBGM.Release();
				m_CurrentBGM.m_Path = m_NextBGM.m_Path;
				m_CurrentBGM.m_Clip = m_NextBGM.m_Clip;

				m_NextBGM.m_Path = string.Empty;
				m_NextBGM.m_Clip = null;
			}

			// If the next track never became ready, the previous clip restarts here.
			if (m_CurrentBGM.m_Clip != null) BGMAS.clip = m_CurrentBGM.m_Clip;
			
			// The flag clears before the fade-in, so a new request can replace this iterator while
			// the volume is still rising.
			m_Switching = false;

			BGMAS.Play();
			BGMAS.volume = 0.0f;
			BGMVolume = 0.0f;
			while (BGMVolume < m_MaxBGMVolume)
			{
				BGMVolume += m_VolumeDelta * Time.deltaTime;
				BGMAS.volume = BGMVolume;
				yield return 0;
			}
			BGMAS.volume = m_MaxBGMVolume;
		}
		/// <summary>
		/// When the next track fails, it resumes the current source and raises it toward the
		/// maximum. Otherwise a second source plays the new clip while the old one falls by 1/_Time
		/// per second and the new one gets the difference. For example, starting at 0.8 with _Time
		/// 2, after 1 s the old source is at 0.3 and the new one at 0.5. The old source is then
		/// destroyed, and the new one becomes m_BGMAS and rises to the maximum at m_VolumeDelta.
		/// </summary>
		private IEnumerator CrocessFade( float _Time )
		{
			while (!m_NextBGM.IsResourceLoaded()) yield return 0;
			IEnumerator InitIT = m_NextBGM.Init();
			while (InitIT.MoveNext()) yield return 0;

			
			float currentVolume = 0.0f;

			if (!m_NextBGM.IsReady)
			{
				BGMAS.Play();
				currentVolume = BGMAS.volume;
				while (currentVolume < m_MaxBGMVolume)
				{
					currentVolume += m_VolumeDelta * Time.deltaTime;
					BGMAS.volume = currentVolume;
					yield return 0;
				}
				BGMAS.volume = m_MaxBGMVolume;
				m_Switching = false;
				yield break;
			}

			AudioSource tmpAS = m_BGMAS.gameObject.AddComponent<AudioSource>();
			tmpAS.clip = m_NextBGM.m_Clip;
			tmpAS.volume = 0.0f;
			tmpAS.loop = true;
			tmpAS.playOnAwake = false;
			tmpAS.spatialBlend = 0.0f;
			tmpAS.Play();


			currentVolume = m_BGMAS.volume;
			float DeltaVol = currentVolume;
			while (DeltaVol > 0.0f)
			{
				DeltaVol -= (1.0f / _Time) * Time.deltaTime;
				BGMAS.volume = DeltaVol;
				tmpAS.volume = currentVolume - DeltaVol;
				yield return null;
			}
			m_BGMAS.volume = 0.0f;
			m_BGMAS.Stop();
			yield return null;
			GameObject.Destroy(m_BGMAS);
			m_CurrentBGM.Release();
			m_CurrentBGM.m_Path = m_NextBGM.m_Path;
			m_CurrentBGM.m_Clip = m_NextBGM.m_Clip;

			m_NextBGM.m_Path = string.Empty;
			m_NextBGM.m_Clip = null;
			yield return null;

			m_BGMAS = tmpAS;
			currentVolume = BGMAS.volume;
			while (currentVolume < m_MaxBGMVolume)
			{
				currentVolume += m_VolumeDelta * Time.deltaTime;
				BGMAS.volume = currentVolume;
				yield return 0;
			}
			BGMAS.volume = m_MaxBGMVolume;
			yield return null;
			m_Switching = false;
		}
		/// <summary>
		/// Once the next track is ready, it stops every source on the music object, one per frame,
		/// and unloads their clips' data. It destroys all but the first source with staggered
		/// delays, then plays the new track at full volume with no fade.
		/// </summary>
		private IEnumerator WaitForPlayBGM()
		{
			while (!m_NextBGM.IsResourceLoaded()) yield return 0;
			IEnumerator InitIT = m_NextBGM.Init();
			while (InitIT.MoveNext()) yield return 0;
			if (m_NextBGM.IsReady)
			{
				AudioSource[] ASes = BGMAS.gameObject.GetComponents<AudioSource>();
				for (int i = 0, imax = ASes.Length; i < imax; i++)
				{
					yield return null;
					ASes[i].Stop();
					if (ASes[i].clip != null) ASes[i].clip.UnloadAudioData();
					if (i > 0) GameObject.Destroy(ASes[i], 0.02f + i * 0.01f);
				}

				m_CurrentBGM.m_Path = m_NextBGM.m_Path;
				m_CurrentBGM.m_Clip = m_NextBGM.m_Clip;

				m_NextBGM.m_Path = string.Empty;
				m_NextBGM.m_Clip = null;
			}
			if (m_CurrentBGM.m_Clip != null)
			{
				BGMAS.clip = m_CurrentBGM.m_Clip;
				BGMAS.Play();
				BGMAS.volume = m_MaxBGMVolume;
			}
			m_Switching = false;

		}

		/// <summary>
		/// Ignored during a switch, in which case it returns the unchanged maximum. Values below
		/// 0.01 become 0 and mute the source, and at 0 TryPlayBGM returns true without playing
		/// anything.
		/// </summary>
		public float SetBGMVolume( float _Volume )
		{
			if (m_Switching) return m_MaxBGMVolume;
			m_MaxBGMVolume = _Volume;
			if (m_MaxBGMVolume < 0.01f) { m_MaxBGMVolume = 0.0f; if (m_BGMAS != null) m_BGMAS.mute = true; }
			else if (m_BGMAS != null) { m_BGMAS.mute = false; m_BGMAS.volume = m_MaxBGMVolume; }
			return m_MaxBGMVolume;
		}
		#endregion BGM_Manager

		#region SOUND_Manager

		/// <summary>
		/// Values below 0.01 snap to 0, which makes both Play*Sound methods return at once.
		/// </summary>
		public void SetSoundVol( float _Volum )
		{
			m_SoundVolum = _Volum;
			if (m_SoundVolum < 0.01f) m_SoundVolum = 0.0f;
		}
		/// <summary>
		/// Null entries and negative layers are skipped. When two entries share a layer number, the
		/// first one is kept.
		/// </summary>
		private void InitSound()
		{
			m_LayerDict = new Dictionary<int, SoundLayer>();

			if (m_SoundLayersSetting != null && m_SoundLayersSetting.Count > 0)
			{
				foreach (var item in m_SoundLayersSetting) 
				{
					if (item != null && item.m_Layer >= 0 && !m_LayerDict.ContainsKey(item.m_Layer))
						m_LayerDict.Add(item.m_Layer, item);
				}
			}
		}
		/// <summary>
		/// Negative layers have no pool. An unknown layer gets a new pool of m_DefMaxASCount
		/// sources, and a root object is created at scene top level if none is set.
		/// </summary>
		private SoundLayer FindSoundLayer( int _Layer )
		{
			if (_Layer < 0) return null;
			SoundLayer ouResult = null;
			if (!m_LayerDict.TryGetValue(_Layer, out ouResult))
			{
				if (m_LayerRoot == null) 
				{ 
					GameObject root = new GameObject("SoundLayerRoot"); 
					m_LayerRoot = root.transform;
					m_LayerRoot.localPosition = Vector3.zero;
					m_LayerRoot.localScale = Vector3.one;
				}
				ouResult = new SoundLayer(_Layer, m_DefMaxASCount, m_LayerRoot);
				m_LayerDict.Add(_Layer, ouResult);
			}
			return ouResult;
		}

		/// <summary>
		/// A negative layer means no pooling: the root's first source (added if missing) is used,
		/// or m_FreeSoundAS when there is no root.
		/// </summary>
		private AudioSource GetFreeAS( int _Layer, GameObject _Root)
		{
			AudioSource ouResult = null;
			if (_Layer < 0)
			{
				if (_Root != null)
				{
					ouResult = _Root.GetComponent<AudioSource>();
					if (ouResult == null) ouResult = _Root.AddComponent<AudioSource>();

				}
				else ouResult = m_FreeSoundAS;
			}
			else
			{
				SoundLayer SoundLayer = FindSoundLayer(_Layer);
				if (SoundLayer != null) ouResult = SoundLayer.GetFreeAS(_Root);
			}
			
			return ouResult;
		}

		/// <summary>
		/// Needs a root object and makes the source fully 3D. A negative layer uses PlayOneShot, so
		/// shots overlap on one source. A layered source has its clip replaced and restarts.
		/// </summary>
		public void Play3DSound(int _Layer, AudioClip _Clip, GameObject _Root)
		{
			if (_Clip == null || _Root == null || m_SoundVolum < 0.01f) return;

			AudioSource targetAS = GetFreeAS(_Layer, _Root);
			if (targetAS == null) return;
			targetAS.spatialBlend = 1.0f;
			if ( _Layer < 0 ) 
				targetAS.PlayOneShot(_Clip, m_SoundVolum);
			else
			{
				targetAS.clip = (_Clip);
				targetAS.volume = (m_SoundVolum);
				targetAS.Play();
			}
		}
		/// <summary>
		/// Passes no root, so layered sources live on the layer's object. A negative layer uses
		/// m_FreeSoundAS, and the sound is dropped if that is unset.
		/// </summary>
		public void Play2DSound(int _Layer, AudioClip _Clip)
		{
			if (_Clip == null || m_SoundVolum < 0.01f) return;
			AudioSource targetAS = GetFreeAS( _Layer, null );
			if (targetAS == null) return;
			targetAS.spatialBlend = 0.0f;
			if ( _Layer < 0 ) 
				targetAS.PlayOneShot(_Clip, m_SoundVolum);
			else
			{
				targetAS.clip = (_Clip);
				targetAS.volume = (m_SoundVolum);
				targetAS.Play();
			}
		}
		#endregion SOUND_Manager
	}
}
