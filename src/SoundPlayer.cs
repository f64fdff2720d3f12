using UnityEngine;
public class SoundPlayer : MonoBehaviour
{
	public static SoundPlayer instance;
	//激发音效
	public AudioSource audioSource;

	private void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		if (audioSource == null)
		{
			audioSource = GetComponent<AudioSource>();
		}
	}
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// 播放一个音效
	/// </summary>
	/// <param name="_name"></param>
	public void PlaySoundEffect(string _name)
	{

	}
	/// <summary>
	/// 循环播放背景音乐
	/// </summary>
	/// <param name="_name"></param>
	/// <param name="_isLoop"></param>
	public void PlayBackgroundMusic(string _name, bool _isLoop = true)
	{

	}
	/// <summary>
	/// 循环播放音乐
	/// </summary>
	/// <param name="_clip"></param>
	/// <param name="_isLoop"></param>
	public void PlayBackgroundMusic(AudioClip _clip, bool _isLoop = true)
	{
		// Both must be null to return early; a null audioSource with a clip still reaches the next
		// line.
		if (_clip == null && audioSource == null)
		{
			return;
		}
		// Passing the clip already assigned does not restart it, and the loop flag is left
		// unchanged.
		if (audioSource.clip != _clip)
		{
			audioSource.clip = _clip;
			audioSource.loop = _isLoop;
			audioSource.Play();
		}
	}
}
