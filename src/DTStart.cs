/*
 * Plays title music when enabled. The start button plays an optional click sound, requests the
 * daily, achievement and chest lists, and records a login task event. It then loads the main
 * scene.
 */
using UnityEngine;
using NL.U3D;
using DG.Tweening;

public class DTStart : MonoBehaviour
{
    public ICSoundEFF Mod_NormalBt;
    void OnEnable()
    {
        ICMusicPlayer.PlayTitleMusic();
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnClickStartBtn()
    {
        if (Mod_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_NormalBt);
        }

        // 领取每日任务信息
        BBase.MY.GetDailyList();

        // 获取成就列表
        BBase.MY.GetAchievementList();

        // 获取宝箱列表
        BBase.MY.GetChestList();

        // 进行登陆玩家度量
        BBase.MY.TaskEvent(BTaskData.TaskType.tpLogin,1);

        // 跳转场景
        BAScense.Load(BAScense.ScenseType.stMain, null);
    }
}
