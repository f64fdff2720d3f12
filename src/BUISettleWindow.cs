/*
 * Drives the level settlement screen. Init hides every score row, reward panel and the button so
 * they start blank. Start reads the player's map and the current level's info, then Show copies
 * the level recorder's results and four drop groups into fields and starts ScoreItemShow. That
 * coroutine reveals the rows one at a time, waiting for each count-up to end, then scales the
 * reward panels in and fills the level, score and achievement drop lists. It then sets the check
 * or cross marks from each reward's receive state, turns an active reward to finished and pops in
 * the button. OnClick sets the map as the next window and leaves the level.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using NL.U3D.UI.WindowFram;
using System.Collections.Generic;
using DG.Tweening;


/// <summary>
/// 结算窗口
/// </summary>
public class BUISettleWindow : DeskTop
{
    #region Unity的生命周期方法

    public AnimationCurve Curve;
    public Text TXBaseScore;
    public BUIRockText TXLevelName;
    public DTComSoreItem ScoreKill;
    public DTComSoreItem ScoreHurt;
    public DTComSoreItem ScoreAddi;
    public DTComSoreItem ScoreStar;
    public DTComSoreItem AimScore;
    public DTComSoreItem FinallyScore;
    public Transform LevelRWD;
    public Transform ScoreRWD;
    public Transform ArchRWD;
    public ICSoundEFF SD_Welcome;
    public GameObject Button;
    public ICSoundEFF SD_Finnly;
    [Header("关卡界面标志")]
    public ICSoundEFF Mod_SE_Normal;

    public ICSoundEFF Mod_SE_Return;
    [HideInInspector]
    public BMyMap Map;
    public Text Text_MaxMB;
    public Image ScoreFailImage;

    public Image ScoreFinishImage;

    public Image ArchFailImage;

    public Image ArchFinishImage;

    /// <summary>
    /// Drop groups copied from the level in Show; they stay null when the level has no recorder,
    /// and a null score or achievement group leaves that list empty.
    /// </summary>
    protected BDItemGroup LevelDrop;
    protected BDItemGroup LevelOnceDrop;
    protected BDItemGroup LevelScoreDrop;
    protected BDItemGroup LevelArchDrop;

    public BUISettleDropCom LevelDropReward;
    public BUISettleDropCom ScoreDropReward;
    public BUISettleDropCom ArchDropReward;

    private BMyLevelInfo mLevelInfo;
    /// <summary>
    /// mAimScore is always replaced in Show; the other values keep these defaults only when the
    /// level has no recorder.
    /// </summary>
    private float mBaseScore = 898888;
    private float mScore = 898888;
    private float mAimScore = 898888;
    /// <summary>
    /// Kill and hurt values are fractions; the coroutine multiplies them by 100 for display.
    /// </summary>
    private float mKillPercent = 200;
    private float mCountEnemy = 200;
    private float mHurPercent = 60;
    public float mKillMB = 4;
    public float mCountStar = 123;
    public float Score_Killed = 20;
    public float Score_NonHurt = 20;
    public float Score_MiBao = 20;
    public float Score_Star = 20;


    private void Awake()
    {

    }

    private void Start()
    {
        // mLevelInfo must be set here, because the coroutine reads its receive states without a
        // null check.
        Map = BBase.MY.MyMap;
        mLevelInfo = BBase.MY.MyMap.GetMyLevelInfo(BBase.MAP.CurrentLeve);
        Show();
    }

    #endregion

    #region 组件的生命周期方法
    /// <summary>
    /// Clear runs before the base init so every row, panel and the button start hidden, ready for
    /// the coroutine to reveal them.
    /// </summary>
    protected override IEnumerator<int> Init()
    {
        //自身的Module初始化，调用自己的BuildInModule初始化
        this.InitAllUIModule();
        //初次化设置Text的默认值
        this.Clear();
        return base.Init();
    }

    public override void InitAllUIModule()
    {
        //Init Build-in Module Do Base Method
        base.InitAllUIModule();
    }
    #endregion


    private void Show()
    {
        // Without a level nothing is read and the coroutine never starts, so the screen is not
        // filled in.
        if (BGCenter.LEVEL == null)
        {
            return;
        }

        var levelRecorder= BGCenter.LEVEL.LevelRecorder;

        // Parsed before the recorder check, so the target score is set even without a recorder;
        // float.Parse throws if scorereward is not a number.
        this.mAimScore = float.Parse(BGCenter.LEVEL.Data.scorereward);
        if (levelRecorder != null)
        {
            //基础分数
            this.mBaseScore = levelRecorder.BaseScore;
            this.mScore = levelRecorder.Score;
            //敌人数量
            this.mCountEnemy = levelRecorder[BGLevelRecordType.rtEnemy];
            //击杀百分比
            this.mKillPercent = levelRecorder.KillPercent;
            //密报Num
            this.mKillMB = levelRecorder.MibaoCount;

            // Example: rewardenemy 5 makes the text read "/ 5".
            Text_MaxMB.text = "/ "+ BGCenter.LEVEL.Data.rewardenemy;
            //受伤百分比
            this.mHurPercent = levelRecorder.HurtPercent;
            // NoHurt sets the fraction to 0, so the hurt row shows 100; afterwards a recorder
            // value above 1 sets it to 1, which shows 0. Example: 0.25 shows 75.
            if (levelRecorder.NoHurt)
            {
                this.mHurPercent = 0;
            }
            if (levelRecorder.HurtPercent > 1)
            {
                mHurPercent = 1;
            }
            //星旗个数
            this.mCountStar = levelRecorder.StarCount;
            //关卡掉落
            LevelDrop = BGCenter.LEVEL.levelDrop[BGlevelDrop.DropType.Drop];
            //关卡掉落1次
            LevelOnceDrop = BGCenter.LEVEL.levelDrop[BGlevelDrop.DropType.OneDrop];
            //关卡分数掉落
            LevelScoreDrop = BGCenter.LEVEL.levelDrop[BGlevelDrop.DropType.ScoreDrop];
            LevelArchDrop = BGCenter.LEVEL.levelDrop[BGlevelDrop.DropType.Achievementdrop];
        }

        // Everything after this point is timed by the coroutine rather than done at once.
        StartCoroutine(this.ScoreItemShow()); //从头开始

    }

    /// <summary>
    /// Panels are hidden by zero scale instead of deactivation so DOScale can grow them back to
    /// full size.
    /// </summary>
    private void Clear()
    {
        if (TXLevelName != null)
        {
            TXLevelName.Text = string.Empty;
        }
        if (ScoreKill != null)
        {
            ScoreKill.gameObject.SetActive(false);
        }
        if (ScoreHurt != null)
        {
            ScoreHurt.gameObject.SetActive(false);
        }
        if (ScoreAddi != null)
        {
            ScoreAddi.gameObject.SetActive(false);
        }
        if (ScoreStar != null)
        {
            ScoreStar.gameObject.SetActive(false);
        }
        if (AimScore != null)
        {
            AimScore.gameObject.SetActive(false);
        }
        if (FinallyScore != null)
        {
            FinallyScore.gameObject.SetActive(false);
        }
        if (LevelRWD != null)
        {
            LevelRWD.localScale = Vector3.zero;
        }
        if (ScoreRWD != null)
        {
            ScoreRWD.localScale = Vector3.zero;
        }
        if (ArchRWD != null)
        {
            ArchRWD.localScale = Vector3.zero;
        }
        if (Button != null)
        {
            Button.gameObject.SetActive(false);
        }
    }

    IEnumerator ScoreItemShow()
    {
        // Waits one frame before the welcome sound and the first row.
        yield return 0;

        ICSpeaker.SOUND.PlaySound(this.SD_Welcome);

        if (TXLevelName != null)
        {
            // Example: id 12 shows the level number 12; ids 20001 to 29999 show the secret level
            // text, and any other id keeps the empty name Clear set.
            if (0 < BGCenter.LEVEL.Data.id && BGCenter.LEVEL.Data.id < 10000)
            {
                TXLevelName.Text = string.Format("第 {0} 关", BGCenter.LEVEL.Data.id);
            }
            else if (20000 < BGCenter.LEVEL.Data.id && BGCenter.LEVEL.Data.id < 30000)
            {
                TXLevelName.Text = string.Format("秘密关卡");
            }
        }

        if (TXBaseScore != null)
        {
            // The cast drops the fraction, so 1234.9 shows as 1234.
            TXBaseScore.text = ((int)mBaseScore).ToString();
        }

        if (ScoreKill != null)
        {
            // Each row counts up while the loop polls Runing every frame, so rows appear strictly
            // one after another. Example: a kill fraction of 0.8 shows 80.
            this.ScoreKill.ShowSore(mKillPercent * 100);
            while (this.ScoreKill.Runing)
            {
                yield return 0;
            }
        }
        if (ScoreHurt != null)
        {
            // The hurt row shows the unhurt share: a hurt fraction of 0.3 shows 70.
            this.ScoreHurt.ShowSore((1 - mHurPercent) * 100);
            while (this.ScoreHurt.Runing)
            {
                yield return 0;
            }
        }

        if (ScoreAddi != null)
        {
            this.ScoreAddi.ShowSore(this.mKillMB);
            while (this.ScoreAddi.Runing)
            {
                yield return 0;
            }
        }

        //成就奖励
        if (ArchRWD != null)
        {
            // Not awaited: the 0.2 second scale-in overlaps the star row, which starts one frame
            // later.
            ArchRWD.DOScale(Vector3.one, 0.2f);
        }

        yield return 0;

        if (ScoreStar != null)
        {
            this.ScoreStar.ShowSore(this.mCountStar);
            while (this.ScoreStar.Runing)
            {
                yield return 0;
            }
        }

        if (AimScore != null)
        {
            this.AimScore.ShowSore(mAimScore);
            while (this.AimScore.Runing)
            {
                yield return 0;
            }
            // SetScore is applied once the count-up has stopped, for both the target and final
            // rows.
            AimScore.SetScore(mAimScore);
        }

        if (FinallyScore != null)
        {
            this.FinallyScore.ShowSore(this.mScore);
            while (this.FinallyScore.Runing)
            {
                yield return 0;
            }
            FinallyScore.SetScore(mScore);
        }

        if (ScoreRWD != null)
        {
            ScoreRWD.DOScale(Vector3.one, 0.2f);
        }



        yield return 0;

        ICSpeaker.SOUND.PlaySound(this.SD_Finnly);

        if (LevelRWD != null)
        {
            LevelRWD.DOScale(Vector3.one, 0.2f);
        }

        yield return 0;
        // The extra 0.2 seconds lets the level panel's 0.2 second scale-in finish; the level list
        // then comes from the map's LevelDropGroup, not from LevelDrop.
        yield return new WaitForSeconds(0.2f);
        //掉落关卡奖励(配置与关卡中)
        OnLevelDrop(BBase.MY.MyMap.LevelDropGroup, LevelDropReward);

        //分数掉落
        if (mLevelInfo.ScoreRewardReceive == BGItemReceiveState.rsFinish)
        {
            //已经获得,展示UICheck标记
            if (ScoreFailImage != null)
            {
                ScoreFailImage.gameObject.SetActive(false);
            }
            if (ScoreFinishImage != null)
            {
                ScoreFinishImage.gameObject.SetActive(true);
            }
        }
        else if (mLevelInfo.ScoreRewardReceive == BGItemReceiveState.rsActive)
        {
            //可以领取
            if (LevelScoreDrop != null && ScoreDropReward != null)
            {
                // Only the active state fills the score reward list; finished shows the check
                // mark, locked shows the cross, active shows neither, and any other state changes
                // nothing.
                OnLevelDrop(LevelScoreDrop, ScoreDropReward);
            }
            if (ScoreFailImage != null)
            {
                ScoreFailImage.gameObject.SetActive(false);
            }
            if (ScoreFinishImage != null)
            {
                ScoreFinishImage.gameObject.SetActive(false);
            }
            // rsFinish is the state the first branch checks, so when this info is read again it
            // shows the check mark instead of listing the items.
            mLevelInfo.ScoreRewardReceive = BGItemReceiveState.rsFinish;
        }
        else if (mLevelInfo.ScoreRewardReceive == BGItemReceiveState.rsLock)
        {
            //不可领取，展示X标记
            if (ScoreFailImage != null)
            {
                ScoreFailImage.gameObject.SetActive(true);
            }
            if (ScoreFinishImage != null)
            {
                ScoreFinishImage.gameObject.SetActive(false);
            }
        }

        //成就掉落
        if (mLevelInfo.AchevenmentRewardReceive == BGItemReceiveState.rsFinish)
        {
            //已经获得,展示UICheck标记
            if (ArchFailImage != null)
            {
                ArchFailImage.gameObject.SetActive(false);
            }
            if (ArchFinishImage != null)
            {
                ArchFinishImage.gameObject.SetActive(true);
            }
        }
        else if (mLevelInfo.AchevenmentRewardReceive == BGItemReceiveState.rsActive)
        {
            //可以领取
            if (LevelArchDrop != null && ArchDropReward != null)
            {
                // Achievement rewards follow the same three states and the same flip from active
                // to finished as the score reward.
                OnLevelDrop(LevelArchDrop, ArchDropReward);
            }
            if (ArchFailImage != null)
            {
                ArchFailImage.gameObject.SetActive(false);
            }
            if (ArchFinishImage != null)
            {
                ArchFinishImage.gameObject.SetActive(false);
            }
            mLevelInfo.AchevenmentRewardReceive = BGItemReceiveState.rsFinish;
        }
        else if (mLevelInfo.AchevenmentRewardReceive == BGItemReceiveState.rsLock)
        {
            //不可领取，展示X标记
            if (ArchFailImage != null)
            {
                ArchFailImage.gameObject.SetActive(true);
            }
            if (ArchFinishImage != null)
            {
                ArchFinishImage.gameObject.SetActive(false);
            }
        }

        if (Button != null)
        {
            // Starting at zero scale keeps the button from flashing at full size before its 0.2
            // second grow.
            Button.transform.localScale = Vector3.zero;
            Button.gameObject.SetActive(true);
            Button.transform.DOScale(Vector3.one, 0.2f);
        }
        this.InitMappingNodeList();
    }

    public void OnClick()
    {
        //播放按钮点击效果
        if (Mod_SE_Normal != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_Normal);
        }

        // The next window is chosen before BGCenter.Exit leaves the level.
        BBase.MY.DefaultWindow = EDTWindowType.EDT_MS_Map;
        BGCenter.Exit();
    }

    /// <summary>
    /// 掉落物品
    /// </summary>
    /// <param name="_Group"></param>
    /// <param name="_UILevelDropReward"></param>
    private void OnLevelDrop(BDItemGroup _Group, BUISettleDropCom _UILevelDropReward)
    {
        // A missing list component is skipped; a null group is passed on, and InitDropItemList
        // returns on it.
        if (_UILevelDropReward == null)
        {
            return;
        }
        _UILevelDropReward.InitDropItemList(_Group);
    }
}
