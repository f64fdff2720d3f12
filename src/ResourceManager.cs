/*
 * Scene-wide store of inspector-assigned sprites and audio clips: the first enabled instance
 * becomes the static Instance, Start indexes the sound-effect and background-music lists by clip
 * name, and the getters return a clip by name or by list index.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResourceManager : MonoBehaviour {

    public static ResourceManager Instance;
    
    [Header("图片资源")]
    public List<Sprite> spriteList; //宠物资源列表
    public List<ItemImg> ItemImages = new List<ItemImg>();
    public List<Sprite> rankList; //rank资源列表
    public List<Sprite> RoleImageList; //角色立绘List
    public List<Sprite> RoleNameList; //角色名字List
    public List<Sprite> RoleIconList; //角色Icon List
    public List<Sprite> RoleChipIconList;   //角色碎片Icon List
    public List<Sprite> activeSkillList; //角色技能List
    public List<Sprite> activeSkillIconList; //角色技能icon List
    public List<Sprite> passiveSkillIconList; //角色被动技能icon List

    [Header("音频资源")]
    public List<AudioClip> soundEffectList; //语音列表
    public List<AudioClip> backgroundMusicList; //背景音乐列表

    private Dictionary<string, ItemImg> ItemImgDic = new Dictionary<string, ItemImg>();
    private Dictionary<string, AudioClip> soundEffectDic = new Dictionary<string, AudioClip>();       //语音词典
    private Dictionary<string, AudioClip> backgroundMusiciDic = new Dictionary<string, AudioClip>();  //背景音乐词典

	// Use this for initialization
	void Awake () {
     
	}

    /// <summary>
    /// Only the first enabled instance claims Instance; later ones leave it, and nothing here
    /// clears it.
    /// </summary>
    void OnEnable()
    {
        if (Instance == null)
        {
            Instance = this; 
        }
    }
	/// <summary>
	/// Dictionaries are filled here, so name lookups before Start return null.
	/// </summary>
	void Start () {

        //初始化背景音乐词典
        InitBackgroundMusicDic();

        //初始化语音词典
        InitSoundEffectDic();
    }
    
	// Update is called once per frame
	void Update () {
	
	}





    void InitSoundEffectDic()
    {
        if (soundEffectList.Count > 0)
        {
            if (soundEffectDic == null)
            {
                soundEffectDic = new Dictionary<string, AudioClip>();
            }
            // Duplicate names keep the first clip: with two clips named alike, the later one is
            // skipped and only reachable by index.
            foreach (AudioClip item in soundEffectList)
            {
                if (soundEffectDic.ContainsKey(item.name) == false)
                {
                    soundEffectDic.Add(item.name, item);
                }
            }
        }
    }

    void InitBackgroundMusicDic()
    {

        if (backgroundMusicList.Count > 0)
        {
            if (backgroundMusiciDic == null)
            {
                backgroundMusiciDic = new Dictionary<string, AudioClip>();
            }
            foreach (AudioClip item in backgroundMusicList)
            {
                if (backgroundMusiciDic.ContainsKey(item.name) == false)
                {
                    backgroundMusiciDic.Add(item.name, item);
                }
            }
        }
    }
    public AudioClip GetSoundEffect(string _name)
    {
        AudioClip _clip = null;

        // Missing names, or an empty dictionary, give null.
        if (soundEffectDic.Count > 0)
        {
            if (soundEffectDic.ContainsKey(_name))
            {
                _clip = soundEffectDic[_name];
            }
        }
        return _clip;
    }
    public AudioClip GetSoundEffect(int _index)
    {
        AudioClip _clip = null;

        // Only an empty list is checked; the index must lie in 0 to Count minus 1, or the List
        // indexer throws ArgumentOutOfRangeException.
        if (soundEffectList.Count > 0)
        {
            _clip = soundEffectList[_index];
        }
        return _clip;
    }
    public AudioClip GetBackgroundMusic(string _name)
    {
        AudioClip _clip = null;

        if (backgroundMusiciDic.Count > 0)
        {
            if (backgroundMusiciDic.ContainsKey(_name))
            {
                _clip = backgroundMusiciDic[_name];
            }
        }
        return _clip;
    }
    /// <summary>
    /// Same index rule as GetSoundEffect(int), applied to backgroundMusicList.
    /// </summary>
    public AudioClip GetBackgroundMusic(int _index)
    {
        AudioClip _clip = null;

        if (backgroundMusicList.Count > 0)
        {
            _clip = backgroundMusicList[_index];
        }

        return _clip;
    }
}



/// <summary>
/// Plain pair of a resource name and its sprite, as stored in ItemImages.
/// </summary>
public class ItemImg
{
    public string ResName;
    public Sprite ItemSprite;
}
