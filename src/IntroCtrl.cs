using UnityEngine;
using UnityEngine.SceneManagement;
using NL.U3D.Frame;

public class IntroCtrl : MonoBehaviour
{
    /// <summary>
    /// 本场景管理器
    /// </summary>
    public NFSLocalSceneManager introSceneManager;
    /// <summary>
    /// 开始按钮绑定的Mod点击音效
    /// </summary>
    public ICSoundEFF Mod_SoundEffectBt;
    // Use this for initialization
    void Start()
    {

    }
    /// <summary>
    /// 开始游戏按钮
    /// </summary>
    public void GoToMainScene()
    {
        if (Mod_SoundEffectBt != null)
        {
            ICSpeaker.SOUND.PlaySound(Mod_SoundEffectBt);
        }
        // Starts loading "sc_main" asynchronously and then also calls BAScense.Load for the main
        // scene type.
        SceneManager.LoadSceneAsync("sc_main");
        BAScense.Load(BAScense.ScenseType.stMain, null);
    }



}
