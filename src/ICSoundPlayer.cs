/*
 * Plays one-shot sounds as children of this object, each tagged in its name with its level as
 * *S<level>S*. That tag lets an existing sound of a level block a new one of the same level, and
 * lets ClearSound remove sounds by level. The static MAXVOLUMN follows MaxVolumn on every physics
 * step and scales each sound's volume; at zero, nothing plays. Sounds played from an ICSoundEFF
 * must first pass its scene filter against BAScense.CURRENT. Start creates a default AudioListener
 * under this object if none is set yet.
 */
using UnityEngine;
using System.Collections;

public class ICSoundPlayer : MonoBehaviour
{
    static ICSoundPlayer mIntance;
    public float MinestSoundDeay = 0.1f;
    public float MaxVolumn = 1f;
    public static AudioListener m_CurrentListener;

    /// <summary>
    ///声音播放层级以规范播放行为
    ///(实作上不进行强制操作，因为声音行为可能有很多种变化，只提供强制检查的工具，根据实际需求自行选择是否使用)
    /// </summary>
    public enum ICSoundLevel
    {
        /// <summary>
        /// Only the names matter in the code shown: they form the child-name tags, and only
        /// slDontCare gets special handling.
        /// </summary>
        slWeather       = 1,    // 天气
        slEnviron       = 4,    // 环境音效
        slUnit          = 6,    // 单位
        slHeroState     = 7,    // 主角状态
        slHeroWeapon    = 8,    // 主角武器
        slHeroSkill     = 9,    // 主角技能
        slEnemyState    = 10,   // 可战对像状态
        slEnemyWeapon   = 11,   // 可战对像武器
        slEatItem       = 12,   // 吃东西
        slEvaluate      = 13,   // 连击分数
        slAddScore      = 14,   // 增加分数
        slDontCare      = 15,   // 不管是什么
    }
    // Use this for initialization
    private void Start()
    {
        //建立预设的音效聆听者
        if (null == m_CurrentListener)
        {
            GameObject DefaultMusicListener = new GameObject("AudioListener");
            m_CurrentListener = DefaultMusicListener.AddComponent<AudioListener>();
            DefaultMusicListener.transform.parent = this.transform;
        }
    }
    public static float MAXVOLUMN = 1f;
    public void SetVolumn(float _vol)
    {
        // Clamped to the range 0 to 1, so 1.5 becomes 1 and -0.2 becomes 0. MaxVolumn is written
        // too, because FixedUpdate copies it back into the static.
        MAXVOLUMN = _vol;
        if (MAXVOLUMN <= 0)
        {
            MAXVOLUMN = 0;
        }
        else if(MAXVOLUMN > 1)
        {
            MAXVOLUMN = 1;
        }
        MaxVolumn = MAXVOLUMN;
    }
    public static ICSoundPlayer Instance
    {
        get
        {
            if (mIntance != null)
            {
                return mIntance;
            }
            if (FindObjectOfType(typeof(ICSoundPlayer)) != null)
            {
                // An existing player found in the scene is reused before a new one is created.
                mIntance = (ICSoundPlayer)FindObjectOfType(typeof(ICSoundPlayer));
                return mIntance;
            }
            mIntance = new GameObject("ICSoundPlayer").AddComponent<ICSoundPlayer>();
            return mIntance;
        }
    }

    void FixedUpdate()
    {
        // The inspector field wins on every physics step, so a direct write to MAXVOLUMN lasts
        // only until the next one.
        MAXVOLUMN = MaxVolumn;
    }

    //播放声音前需先将指定层级判断是否已经有存在的声音
    public AudioSource PlaySound(ICSoundEFF EFF)
    {
        if (null == EFF)
        {
            return null;
        }
        // Every bit of CURRENT must be in the filter: with CURRENT stCombat (4), a filter of 6
        // passes because 4 & 6 = 4, while a filter of 2 fails because 2 & 4 = 0.
        if ((BAScense.CURRENT & EFF.ScenseFilter) != BAScense.CURRENT)
        {
            return null;
        }
        AudioSource sound = EFF.GetComponent<AudioSource>();
        if (null == sound)
        {
            return null;
        }
        return PlaySound(sound, EFF.Level);

    }
    public AudioSource PlaySound(AudioSource sound, ICSoundPlayer.ICSoundLevel soundLevel)
    {
        if (MAXVOLUMN <= 0)
        {
            return null;
        }
        if (sound == null)
        {
            return null;
        }
        if (sound.clip == null)
        {
            return null;
        }

        if (!CanSoundLevelPlay(soundLevel))
        {
            return null;
        }

        AudioSource soud = null;
        // An active source is used as it is and moved under this player; an inactive one is
        // cloned. A reused source has its volume multiplied and its name prefixed again on each
        // call.
        if (sound.gameObject.activeInHierarchy == true)
        {
            soud = sound;

        }
        else
        {
            soud = (AudioSource)GameObject.Instantiate(sound);
        }
        // Parenting under this player lets CanSoundLevelPlay and ClearSound find the sound by its
        // tag.
        soud.transform.parent = this.transform;
        soud.transform.position = Vector3.zero;
        soud.name = "*S" + soundLevel.ToString() + "S*" + soud.name;
        // Volumes combine: a source at 0.8 with MAXVOLUMN 0.5 plays at 0.4.
        soud.volume *= MAXVOLUMN;
        soud.Play();



        return soud;
    }

    //指定声音层级进行删除
    public static void StopSound(ICSoundLevel soundLevel)
    {
        // Does nothing if no player exists yet, and does not create one.
        if (mIntance != null)
        {
            mIntance.ClearSound(soundLevel);
        }
    }

    private bool CanSoundLevelPlay(ICSoundLevel _lvl)
    {
        if (_lvl == ICSoundLevel.slDontCare)
        {
            return true;
        }
        if ((int)_lvl < 0)
        {
            return false;
        }
        //由于音效数量并不多，而且播出间会有一定的延迟间隔
        //故每次播放前会先做是否正在播放的检测
        for (int _i = 0; _i < transform.childCount; _i++ )
        {
            // slUnit gives the tag "*SslUnitS*". Any child carrying it blocks the level, whether
            // or not it is still playing, until that child is destroyed.
            if ( 0 <= transform.GetChild(_i).name.IndexOf("*S" + _lvl.ToString() + "S*") )
            {
                return false;
            }
        }
        return true;
    }
    public void ClearSound(ICSoundLevel _lvl)
    {
        Transform _Tx = null;
        // Walks the children from last to first.
        for (int _i = transform.childCount - 1; 0 <= _i; _i--)
        {
            _Tx = transform.GetChild(_i);
            if (_Tx == null)
            {
                continue;
            }
            if (_Tx.gameObject == null)
            {
                continue;
            }
            // slDontCare matches every child, including the default AudioListener object created
            // in Start; ResetAudioListener can create a new one.
            if (_lvl != ICSoundLevel.slDontCare)
            {
                if (_Tx.name.IndexOf("*S" + _lvl.ToString() + "S*") < 0)
                {
                    continue;
                }
            }
            Destroy(_Tx.gameObject);
        }
    }
    public static void ClearAll()
    {
        // The getter creates a player when none exists, so this check never returns early.
        if(Instance == null)
        {
            return;
        }
        Instance.ClearSound(ICSoundLevel.slDontCare);
    }

    /// <summary>
    /// Every 5 seconds, destroys each child sound that is not playing, including inactive ones,
    /// waiting 0.2 seconds between checks; this frees their level tags.
    /// </summary>
    IEnumerator DeleteEndSound()
    {
        while(true){
            yield return new WaitForSeconds(5.0f);
            AudioSource[] Sounds = GetComponentsInChildren<AudioSource>(true);
            yield return 0;
            if(Sounds == null){ continue; }
            for(int i = 0,imax = Sounds.Length; i < imax; ++i){
                if(Sounds[i] != null && !Sounds[i].isPlaying){
                    GameObject.Destroy(Sounds[i].gameObject);
                }
                yield return new WaitForSeconds(0.2f);
            }
        }
    }

    /// <summary>
    /// Puts the listener under the current player, creating it if it is gone or making it active if
    /// it exists.
    /// </summary>
    public static void ResetAudioListener()
    {
        if (null == m_CurrentListener)
        {
            GameObject DefaultMusicListener = new GameObject("AudioListener");
            m_CurrentListener = DefaultMusicListener.AddComponent<AudioListener>();
            DefaultMusicListener.transform.parent = ICSoundPlayer.Instance.transform;
        }
        else
        {
            m_CurrentListener.transform.parent = ICSoundPlayer.Instance.transform;
            m_CurrentListener.gameObject.SetActive(true);
        }
    }
}
