/// <summary>
/// IC音乐播放器。
/// 本播放器使用到了Unity的原生事件支持.
/// 
/// 使用方式很简单.添加ICMPlayer，挂载到场景里面
/// 并在音乐资源里面添加一定数量的音乐，这些音乐在Start的时候将自动添加.
/// 当然,也可以手动添加.
/// 在进行播放的时候，可以注册相关事件,指定是从0开始，还是依次播放或者随机等方式.
/// ===========
/// 有几个需要注意的
/// 1.播放器同一时刻只能播放一首歌曲.建议使用声音管理器来管理类.当调用Play方法的时候。
/// 会做以下动作
/// 如果这首歌曲是正在播放的歌曲，直接返回，如果正要淡出的歌曲又被添加进来，不淡出.
/// </summary>
using UnityEngine;


/// <summary>
/// Plays one background track at a time through static state: PlayMusic queues a source in
/// NextMusic and starts a fade-out, FixedUpdate lowers Factor, then OnMusicDispel destroys the old
/// copy, instantiates the queued source as a child and fades it back up to MAXVOLUMN.
/// </summary>
public class ICMusicPlayer : MonoBehaviour {
    //定义可以播放的状态的通用管理的状态类
    public enum AudioPlayState
    {
        /// <summary>
        /// asNone leaves Factor untouched, asJustPlay fades in, asPlaying holds full volume and
        /// asJustStop fades out toward the track swap.
        /// </summary>
        asNone,
        asJustPlay,
        asPlaying,
        asJustStop
    }
    //最大的音量
    public float MaxVolumn;
    [Header("Main BGM :")]
    public AudioSource Music_Title;
    public AudioSource Music_Loading;
    public AudioSource Music_MainMenu;
    public AudioSource Music_WorldMap;
    public AudioSource Music_JumpCombat;
    public AudioSource Music_UnlockNewLevel;

    [Header("FightScene BGM :")]
    public AudioSource Music_BuyItem;
    public AudioSource Music_Fighting;             //战斗场景的没有Boss的音乐
    public AudioSource Music_Victory;
    public AudioSource Music_Defeat;
    public AudioSource Music_Score;
    public AudioSource Music_BossBattle;
    public AudioClip Music_LevelWin;
    public AudioSource Music_DangerLevel;

    public AudioSource[] Misuc_Levels = new AudioSource[4];//关卡音乐，第一个标示城市，后面三个标示森林，沙漠，雪地。雪山？

    /// <summary>
    /// While true, PlayMusic queues nothing and returns 0, though callers that call StopMusic first
    /// still fade the current track out.
    /// </summary>
    public static bool m_Mute = false;
 


    /// <summary>
    /// Seconds for Factor to move by 1 during a fade; Start raises a value of 0 or below to 0.1.
    /// </summary>
    public float MusicDispelTim;//音乐消散，便音乐消失的时间。
    //首先取得本对象的默认组件
    void Start()
    {
        // Goes through the Volumn setter, which clamps to 0..1 and saves it back; a missing key
        // gives 1.
        Volumn = PlayerPrefs.GetFloat("Music", 1);
        if (MusicDispelTim <= 0)
        {
            MusicDispelTim = 0.1f;    
        }
        Factor = 0;
    }
    //某种意义上的单体模式
    public static ICMusicPlayer Instance
    {
        get
        {
            
            // Searches the scene on every access, so one static call can search several times; the
            // result is null when no player exists.
            return FindObjectOfType(typeof(ICMusicPlayer)) as ICMusicPlayer;
        }
    }



    //每一帧整体负责音乐的播放
    void FixedUpdate()
    {
        //Factor为播放的音量,Factor在什么状态下是最重要的因素了.
        MaxVolumn = MAXVOLUMN;
        switch (PlayState)
        {
            case AudioPlayState.asNone:
                break;
            case AudioPlayState.asJustPlay://开始播放到播放结束
                // Fade-in rises by 1/MusicDispelTim per second: with MusicDispelTim 0.5 and
                // MAXVOLUMN 1, Factor goes from 0.1 to 1 in about 0.45 s, then the state becomes
                // asPlaying.
                Factor += (1 / MusicDispelTim) * Time.deltaTime;
                if (Factor > MAXVOLUMN)
                {
                    Factor = MAXVOLUMN;
                    OnMusicPlaying();
                }
                break;
            case AudioPlayState.asPlaying://
                Factor = MAXVOLUMN;
                break;
            case AudioPlayState.asJustStop://
                Factor -= (1 / MusicDispelTim) * Time.deltaTime;
                // The fade-out floor is 0.1, not 0, so the next fade-in starts from 0.1; with
                // nothing queued the state stays asJustStop and OnMusicDispel runs on each later
                // fixed step.
                if (Factor < 0.1f)
                {
                    Factor = 0.1f;
                    OnMusicDispel();
                }
                break;
        }

        if (BackMusicPlayer != null)
        {
			// The heard volume is the fade factor times the queued source's own volume, captured
			// as NOWMAXVOL when the track started.
			BackMusicPlayer.volume = Factor*NOWMAXVOL; 
        }
    }
    /// <summary>
    /// 播放各种音乐--
    /// 主要问题是处理好音量。使用物体+更换一次的方式.
    /// </summary>
    public static float PlayTitleMusic()
    {
        // Each single-track Play method returns the clip length in seconds when a change is
        // queued, and 0 when that clip name is already current or the source or clip is missing.
        if (!Instance.CheckNeedChange(Instance.Music_Title)) return 0;

        StopMusic();
		
        return PlayMusic(Instance.Music_Title,true);
    }

    public static float PlayLoading()
    {
        if (!Instance.CheckNeedChange(Instance.Music_Loading)) return 0;

        StopMusic();

		return PlayMusic(Instance.Music_Loading,true);
    }

	public static float PlayMainMenuMusic()
    {
        if (!Instance.CheckNeedChange(Instance.Music_MainMenu)) return 0;

        StopMusic();
		return PlayMusic(Instance.Music_MainMenu,true);
    }

    public static float PlayWorldMapMusic()
    {
        if (!Instance.CheckNeedChange(Instance.Music_WorldMap)) return 0;

        StopMusic();
		return PlayMusic(Instance.Music_WorldMap,true);
    }
	
    public static float PlayJumpCombatMusic()
    {
        if (!Instance.CheckNeedChange(Instance.Music_JumpCombat)) return 0;

        StopMusic();
		return PlayMusic(Instance.Music_JumpCombat,true);
    }
	
	public static float PlayUnlockNewLevel()
	{
		if (!Instance.CheckNeedChange (Instance.Music_UnlockNewLevel))
			return 0;
		StopMusic ();
		return PlayMusic(Instance.Music_UnlockNewLevel,true);
	}
	
	public static float PlayBuyItem()
	{
		if (!Instance.CheckNeedChange (Instance.Music_BuyItem))
			return 0;
		StopMusic ();
		return PlayMusic (Instance.Music_BuyItem,true);
	}

	public static float PlayFighting()
	{
        // Among the single-track methods, only this one returns 0 when no player is in the scene.
        if (Instance == null) return 0;
		if (!Instance.CheckNeedChange (Instance.Music_Fighting))
			return 0;
		StopMusic ();
		return PlayMusic(Instance.Music_Fighting,true);
	}
	
	public static float PlayVictory()
	{
        if (!Instance.CheckNeedChange (Instance.Music_Victory)) return 0;
        StopMusic();
		return PlayMusic(Instance.Music_Victory,true);
	}
	
	public static float PlayDefeat()
	{
        if (!Instance.CheckNeedChange(Instance.Music_Defeat)) return 0;

        StopMusic();
		return PlayMusic(Instance.Music_Defeat,true);
	}

	public static float PlayScore()
	{
        if (!Instance.CheckNeedChange(Instance.Music_Score)) return 0;

        StopMusic();
		return PlayMusic(Instance.Music_Score,true);
	}

	public static float PlayBossBattleMusic()
	{
        if (!Instance.CheckNeedChange(Instance.Music_BossBattle)) return 0;

        StopMusic();

		return  PlayMusic(Instance.Music_BossBattle,true);
	}

	public static void PlayeLevelWinMusic()
	{
        
	}
	public static float PlayLevelMusic(int LevelIndex)
    {
        if (Instance == null) return 0;

        if (LevelIndex < 0)
            LevelIndex = Random.Range(0, Instance.Misuc_Levels.Length);

        if (LevelIndex >= Instance.Misuc_Levels.Length) return 0;

        if (Instance.Misuc_Levels[LevelIndex] == null) return 0;

        // Skips CheckNeedChange and passes ForceReplay false, so PlayMusic itself returns 0 when
        // the same clip name is already current.
        return PlayMusic(Instance.Misuc_Levels[LevelIndex],false);
    }

    /// <summary>
    /// Compares by clip name, so another AudioSource holding a clip with the same name counts as no
    /// change; a missing current player or clip counts as a change.
    /// </summary>
    public bool CheckNeedChange(AudioSource _NextMusic)
    {

        //此音乐为空。
        if (_NextMusic == null || _NextMusic.clip == null)
        {
            return false;
        }
        if (BackMusicPlayer == null ||
            BackMusicPlayer.clip == null)
        {
            return true;
        }

        if (BackMusicPlayer.clip.name == _NextMusic.clip.name)
        {
            return false;
        }
        else
        {
            return true;
        }
       
    }

    //播放音乐
    public static float PlayMusic(AudioSource _music,bool ForceReplay)
    {
        if (m_Mute)
        {
            return 0f;
        }
		if(_music==null||_music.clip==null)
		{
			return 0;
		}
        float BackTime = 0;

        //单体模式
        if (Instance==null)		
			return BackTime;


        if (BackMusicPlayer !=null )
        {
            // With ForceReplay true the name check is skipped and the same clip is queued again,
            // restarting it after the fade.
            if (!ForceReplay)
            {
                if (BackMusicPlayer.clip.name == _music.clip.name)
                {
                    return BackTime;
                }
            }

        }
        //获得时间不是第一次会有问题。
        BackTime = _music.clip.length;
		
        //设置要被播放的音乐
        NextMusic = _music;
        //停止所有的音乐
        StopMusic();
        // Nothing plays yet; the swap happens in FixedUpdate once the fade-out reaches its floor.
        return BackTime;
    }
    
	public static void Stop()
	{
		// Fades the current track out; a source still waiting in NextMusic from an earlier
		// PlayMusic will start after the fade.
		if (BackMusicPlayer == null)
			return;
		StopMusic();	
	
	}
	
    public static float  Volumn
    {
        set
        {
            // Clamped to 0..1, so 1.5 stores 1; the volume written to the current source lasts
            // only until the next FixedUpdate sets it to Factor*NOWMAXVOL.
            MAXVOLUMN = value;
            if(MAXVOLUMN<0)MAXVOLUMN=0;
            if(MAXVOLUMN>1) MAXVOLUMN=1;
            if (BackMusicPlayer != null)
            {
                BackMusicPlayer.volume = MAXVOLUMN;
            }
            PlayerPrefs.SetFloat("Music",MAXVOLUMN);
            if (Instance != null) Instance.MaxVolumn = MAXVOLUMN;
        }
        get
        {
            return MAXVOLUMN;
        }
    }

    /// <summary>
    ///  静态的变量，不在Update的范围内
    /// </summary>
    private static float MAXVOLUMN;
    /// <summary>
    /// Static, so playback state is shared by all ICMusicPlayer components and advanced by each
    /// running instance's FixedUpdate.
    /// </summary>
    private static AudioPlayState PlayState;
    private static AudioSource BackMusicPlayer;
    private static AudioSource NextMusic;//表示要将BackMusicPlayer换成NextMusic
    private float Factor;
    public float NOWMAXVOL;
    /// <summary>
    /// 动作
    /// </summary>
    private static void StopMusic()
    {
        // Only changes the state; the fade and the swap to NextMusic happen in FixedUpdate.
        PlayState = AudioPlayState.asJustStop;
    }
    /// <summary>
    /// 播放过期的音乐
    /// </summary>
    private void OnMusicDispel()
    {

        if (BackMusicPlayer != null)
        {
            // Each track plays from a copy made below, so the old copy is destroyed while the
            // serialized source fields stay untouched.
            Destroy(BackMusicPlayer.gameObject);
            BackMusicPlayer = null;

        }
        if (NextMusic != null)
        {
            //将源复制一份到自己的列表里面去。
            BackMusicPlayer =
                (AudioSource)GameObject.Instantiate(NextMusic);            
            NOWMAXVOL = NextMusic.volume;
            NextMusic = null;
            BackMusicPlayer.Play();
            PlayState = AudioPlayState.asJustPlay;            
            // Parenting under the player lets ClearMusic destroy it along with other children.
            BackMusicPlayer.transform.parent = this.transform;

        }
    }
    /// <summary>
    /// 音乐正在播放的时候
    /// </summary>
    private void OnMusicPlaying()
    {
        PlayState = AudioPlayState.asPlaying;
    }
    /// <summary>
    /// 清除音乐
    /// </summary>
    public void ClearMusic()
    {
		Transform bt=null;
        // Destroys every child, including the current track copy, without resetting PlayState or
        // NextMusic.
        for(int i=this.transform.childCount-1;i>=0;i--)
        {
			bt=this.transform.GetChild(i);
			if(bt==null)continue;
			if(bt.gameObject==null)continue;
            GameObject.Destroy(bt.gameObject);
        }
    }

    /// <summary>
    /// 清除全部声音，包括所有的声音
    /// </summary>
    public static void ClearAll()
    {
        if (Instance == null)return;
       Instance.ClearMusic();
       	
    }

    /// <summary>
    /// 设置是否关掉音乐,其实就是Volumn=0;
    /// </summary>
    /// <param name="_Mute"></param>
    public static void SetMute(bool _Mute)
    {
        m_Mute = _Mute;
        // Unmuting restarts nothing; music resumes only on the next Play call.
        if (m_Mute)
            StopMusic();
    }

}
