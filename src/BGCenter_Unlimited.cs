/*
 * Runs the tower mode, where levels chain without returning to the map. Each win calls
 * QuerySuccessNext, which banks the score, advances the level number, destroys the old level and
 * returns true so the base center starts the next one. FixedUpdate turns progress into a floor
 * number, five floors per chained level, saves and reports new highs, and passes the floor to
 * CALLBACK_OnChangeCurFloor subscribers. Start can resume from a saved level once, and
 * GameUnlimitedReset restarts from the saved restart floor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BGCenter_Unlimited : BGCenter
{
    public static BGCenter_Unlimited UnlimitedCenter;

    public int CurrentUnlimitFloor;
    public int RestartUnlimitFloor;
    public int NewUnlimitLevel;
    /// <summary>
    /// Number of the chained level, starting at 1; level n starts at floor (n - 1) * 5.
    /// </summary>
    public int UnlimitedLevel = 1;
    public int NowUnlimitLevel;
    public Action<int> CALLBACK_OnChangeCurFloor;
    /// <summary>
    /// Total score of completed levels; CurrentUnilimtedScore adds the running level's score to it.
    /// </summary>
    public int LastUnilimtedScore;
    public int CurrentUnilimtedScore;
    public int LevelFrom = 1;
    public BGLevel NextLevel;
    protected BDItemGroup LevelDrop;
    public List<BDItemGroup> LevelDrops = new List<BDItemGroup>();
    public float PowNumber;
    public bool EnemyLevelUp;
    public bool FirstPlayUnlimitLevel;

    protected override void Awake()
    {
        base.Awake();
        UnlimitedCenter = this;
    }

    private void InitUnlimitLevel()
    {
        //初始层数
        CurrentUnlimitFloor = RestartUnlimitFloor;
    }

    /// <summary>
    /// Level numbers run from 1 to 5 in order and are then drawn at random. Once NOWLEVEL passes 5
    /// it becomes Random.Range(5, 10), an int from 5 to 9, and that number is saved for resuming;
    /// clearing level 5 gives 6, which is replaced by, say, 7. UnlimitedLevel rises by one on every
    /// clear, while NOWLEVEL may repeat.
    /// </summary>
    protected override bool QuerySuccessNext()
    {
        Unlimitedreward(CurrentUnlimitFloor);
        LastUnilimtedScore = LastUnilimtedScore + NowLevel.LevelScore;
        BGLevel.NOWLEVEL++;//下一关卡
        BGCenter.CurrentHero.Body.OpenTrigger();
        NowUnlimitLevel++;
        if (BGLevel.NOWLEVEL > 5)
        {
            BGLevel.NOWLEVEL = UnityEngine.Random.Range(5, 10);
            NowUnlimitLevel = BGLevel.NOWLEVEL;
            BBase.MY.MyMap.NowUnlimitLevel = NowUnlimitLevel;
        }
        // Destroyed here because the true result makes GameSuccess enter gsGOGOGO, which builds a
        // new LEVEL.
        Destroy(LEVEL.gameObject);
        UnlimitedLevel++;
        PowNumber = UnlimitedLevel - 1;
        EnemyLevelUp = true;

        BBase.MY.Save();
        return true;
    }

    protected override void GORunnerMusic()
    {
        base.GORunnerMusic();
    }



    /// <summary>
    /// 爬塔模式奖励
    /// </summary>
    /// <param name="_index">当前层数</param>
    public void Unlimitedreward(int _index)
    {
        switch (_index)
        {
            case 10:
                Debug.Log(BGLevel.NOWLEVEL);
                break;
            case 20:
                Debug.Log(BGLevel.NOWLEVEL);
                break;
            case 30:
                Debug.Log(BGLevel.NOWLEVEL);
                break;
            case 50:

                break;
        }
    }

    //结算奖励池
    public void UnlimitedSettle()
    {
        // Collects the current level's Drop item group; GameUnlimitedReset empties the list.
        LevelDrop = LEVEL.levelDrop[BGlevelDrop.DropType.Drop];
        LevelDrops.Add(LevelDrop);
    }

    /// <summary>
    /// The floor is (UnlimitedLevel - 1) * 5 plus the truncated 5 * Percent, so the third chained
    /// level at Percent 0.45 gives 10 + 2 = 12.
    /// </summary>
    private void FixedUpdate()
    {
        if (BGCenter.LEVEL != null)
        {
            //层数发生变化时
            if (CurrentUnlimitFloor != ((UnlimitedLevel - 1) * 5) + ((int)(5 * BGCenter.LEVEL.Percent)))
            {
                CurrentUnlimitFloor = ((UnlimitedLevel - 1) * 5) + ((int)(5 * BGCenter.LEVEL.Percent));
            }
            //更新最高纪录
            if (CurrentUnlimitFloor > BBase.MY.MyMap.HighestUnlimitFloor)
            {
                // A new high is saved and sent both as a user score and as a TalkingData event.
                BBase.MY.MyMap.HighestUnlimitFloor = CurrentUnlimitFloor;
                BBase.SDKCenter.CommitUserScore ("1", BBase.MY.MyMap.HighestUnlimitFloor);
                //添加爬塔模式层数统计
                Dictionary<string, object> tmpParamDic = new System.Collections.Generic.Dictionary<string, object>();
                tmpParamDic.Add("挑战模式，最高层数", BBase.MY.MyMap.HighestUnlimitFloor);
                Debug.Log(string.Format("-=<Talkingdata : 挑战模式，最高层数{0}>=-", BBase.MY.MyMap.HighestUnlimitFloor));
                CSdkDataListener.ScheduleFuncWithType(SdkDataListener.EnDataType.TalkingData).SdkTrackEventWithParameters(tmpParamDic, SdkDataListener.EventLabelType.eltLevel, SdkDataListener.EventIDType.eItGame);
            }
            //层数变化调用
            if (CALLBACK_OnChangeCurFloor != null)
            {
                // Subscribers are called every physics step, not only when the floor changes.
                CALLBACK_OnChangeCurFloor(CurrentUnlimitFloor);
            }
            // The restart floor is the first floor of the current chained level, 10 on the third.
            // It is saved with UnlimitedLevel so a reset or a later run can resume there.
            if (RestartUnlimitFloor != (UnlimitedLevel - 1) * 5)
            {
                RestartUnlimitFloor = (UnlimitedLevel - 1) * 5;
                BBase.MY.MyMap.RestartUnlimitFloor = RestartUnlimitFloor;
                BBase.MY.MyMap.NewUnlimitLevel = UnlimitedLevel;
            }
            CurrentUnilimtedScore = LastUnilimtedScore + NowLevel.LevelScore;
        }
        PowNumber = UnlimitedLevel - 1;
    }

    /// <summary>
    /// base.Start sets the normal mode, which is overwritten here, and InitUnlimitLevel then
    /// replaces the floor of 1 with RestartUnlimitFloor. When the saved RestartUnlimitLevels flag
    /// is set, UnlimitedLevel is restored from the save. NOWLEVEL then takes the saved random
    /// number above level 5, or equals UnlimitedLevel otherwise. The flag is cleared so the resume
    /// happens once.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        FirstPlayUnlimitLevel = true;
        BBase.MY.MyMap.FirstPlayUnlimitLevel = FirstPlayUnlimitLevel;
        GModeState = GameModeType.gmtUnlimitLevel;
        BGLevel.NOWLEVEL = 1;
        UnlimitedLevel = 1;
        CurrentUnlimitFloor = 1;
        NewUnlimitLevel = 1;
        InitUnlimitLevel();
        if (BBase.MY.MyMap.RestartUnlimitLevels)
        {
            UnlimitedLevel = BBase.MY.MyMap.NewUnlimitLevel;
            BGLevel.NOWLEVEL = UnlimitedLevel > 5 ? BBase.MY.MyMap.NowUnlimitLevel : UnlimitedLevel;
            BBase.MY.MyMap.RestartUnlimitLevels = false;
        }
    }

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.O))
        {

        }
    }

    /// <summary>
    /// Empties the collected drops, resets the floor to the restart floor and replays
    /// NowUnlimitLevel through gsReset, which re-enters gsGOGOGO.
    /// </summary>
    public void GameUnlimitedReset()
    {
        //开始新挑战，将之前的关卡销毁
        if (LEVEL != null)
        {
            Destroy(LEVEL.gameObject);
        }

        DTRoot.CLEAR();
        PlayerDead = false;
        UnlimitGameOver = false;
        LevelDrops.Clear();
        InitUnlimitLevel();

        BGLevel.NOWLEVEL = NowUnlimitLevel;
        ChangeState(BGState.gsReset);
    }

    private void OnDestroy()
    {
        ClearAction();
    }

    /// <summary>
    /// Subtracting a delegate from itself removes its whole invocation list and leaves null, so the
    /// loop ends after one pass and the destroyed center keeps no subscribers.
    /// </summary>
    void ClearAction()
    {
        while (CALLBACK_OnChangeCurFloor != null)
        {
            CALLBACK_OnChangeCurFloor -= CALLBACK_OnChangeCurFloor;
        }
    }
}
