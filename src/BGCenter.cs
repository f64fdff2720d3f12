/*
 * Runs one battle scene as a state machine: Awake caches the child managers in static fields,
 * Start picks the game mode from the current level number, and each assignment to State runs that
 * state's handler. A match goes from gsPrepare (ready window) through GameStart to gsGOGOGO, where
 * GoRunner builds the level, then to gsLeveling for the fight, and ends in gsSuccess or gsFaild.
 * On success, a subclass's QuerySuccessNext can chain straight back to gsGOGOGO; otherwise the
 * victory sequence and settlement play. On failure the revive window opens, and GameContinue or
 * GameReset re-enter through gsContinue or gsReset. The static fields and static methods only work
 * after Awake has run.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Subclasses change the mode after base.Start and override QuerySuccessNext and GORunnerMusic;
/// with the base QuerySuccessNext a won level always ends in SuccessRuner.
/// </summary>
public class BGCenter : MonoBehaviour
{
    public BGHatchMan     HatchMan;

    [Header("系统常量")]
    //level之间的事件间隔
    public float S1 = 0.1f;
    /// <summary>
    /// CENTER and the managers from DROPMAN to RedBox are assigned in Awake from this object's
    /// children, so each Awake overwrites them with the latest center.
    /// </summary>
    public static BGCenter CENTER;
    public static BGDropMan DROPMAN;
    public static BGMap MAP;
    public static BGCloud CLOUD;
    public static BPBound BOUND;
    /// <summary>
    /// The level object built by GoRunner for the current mode; it is replaced on each gsGOGOGO and
    /// destroyed by GameReset, GameUnlimitedReset or the unlimited QuerySuccessNext.
    /// </summary>
    public static BGLevel LEVEL;
    public static BGPlayer PLAYER;
    public static BGAppraise Appraise;
    public static BDRedBox RedBox;
    //当前关卡
    public BGLevel NowLevel;
    public BRResourceMan   ResourceMan;
    //无限模式结束
    public bool IsUnlimitLevel;
    /// <summary>
    /// Set at the end of the countdown in unlimited and killing modes; Start and the reset methods
    /// clear it.
    /// </summary>
    public bool UnlimitGameOver;
    //hero死亡
    public bool PlayerDead;
    //倒计时
    public int CountdownNumber;
    //模式
    public GameModeType GModeState = GameModeType.gmtNormal;

    /// <summary>
    /// GoGoGo, ContinueLevel and ResetsLevel do nothing while this is null.
    /// </summary>
    public static BUHero CurrentHero { get { return PLAYER.CurrentHero; } }
    /// <summary>
    /// Extra wait in SuccessRuner between FightOver and opening the success window.
    /// </summary>
    public float        SuffDelay = 2;
    public float        EndDelay  = 2;
    //进入无限关
    public int NextLevelsScore = 0;

	public  ICSoundEFF Mod_SE_Intro;

    /// <summary>
    /// Loop flag for Countdown; StopCountDown clears it to leave the loop early.
    /// </summary>
    private bool mIsCountDown;

    private BGState mState;

    public BGState State
    {
        get { return mState; }
        set { SetState(value); }
    }
    
    /// <summary>
    /// Runs the handler first and stores the state afterwards, so handlers still read the previous
    /// state through State. If a handler changes state synchronously, as GameSuccess does with
    /// ChangeState(gsGOGOGO), the inner assignment happens first and the final line then records
    /// the outer state. gsNone and gsLoad only record the state.
    /// </summary>
    private void SetState(BGState _state)
    {
        switch(_state)
        {
            case BGState.gsNone:
                break;
            case BGState.gsLoad:
                break;
            case BGState.gsPrepare:
                // Skill counters are reset before the ready window opens; gsSuccess records them
                // and then resets them again.
                PLAYER.InitSkillCount();
                Prepare();
                break;
            case BGState.gsGOGOGO:
                PLAYER.SetHeroSkillCount();
                GoGoGo();
                break;
            case BGState.gsLeveling:
                FightBegin();
                break;
            case BGState.gsSuccess:
                PLAYER.RecordSkillCount();
                PLAYER.InitSkillCount();
                GameSuccess();
                break;
            case BGState.gsFaild:
                GameFailed();
                break;
            case BGState.gsReset:
                ResetsLevel();
                break;
            case BGState.gsContinue:
                ContinueLevel();
                break;
        }
        mState = _state;
    }

    protected virtual void Awake()
    {
        CENTER = this;
        
        DROPMAN = GetComponentInChildren< BGDropMan>();
        BOUND = GetComponentInChildren < BPBound>();
        CLOUD = GetComponentInChildren<BGCloud>();
        RedBox = GetComponentInChildren< BDRedBox>();
        PLAYER = GetComponentInChildren< BGPlayer>();
        // Unlike the other managers, which stay null when no child has them, a missing BGPlayer is
        // created on a new child object named PLAYER.
        if( PLAYER == null )
        {
            GameObject tmpPlayerGo = new GameObject ("PLAYER");
            tmpPlayerGo.transform.SetParent (transform);
            PLAYER = tmpPlayerGo.AddComponent<BGPlayer> ();
        }

        MAP = GetComponentInChildren<BGMap>();
        Appraise = GetComponentInChildren<BGAppraise>();

        // gsLoad has no handler, so this only records the state.
        State = BGState.gsLoad;
    }

    /// <summary>
    /// The mode is chosen with strict comparisons. A level equal to a boundary, at or above
    /// KillingLevelStartNumber, or zero and below matches no branch and keeps gmtNormal. For
    /// example, with OutlineFightStartNumber 100 and StarLevelStartNumber 200, level 150 is hang-up
    /// but level 100 stays normal.
    /// </summary>
    protected virtual void Start()
    {
        BUISingleGift.ClearShowStates();
        // gsPrepare opens the ready window before the mode below is decided; Prepare does not read
        // the mode.
        State   = BGState.gsPrepare;
        BGLevel.NOWLEVEL = BMap.Instance.CurrentLeve;
        GModeState = GameModeType.gmtNormal;
        UnlimitGameOver = false;
        PlayerDead = false;
        ICMusicPlayer.PlayFighting();
        //关卡在领地范围，普通挑战
        if (0 < BMap.Instance.CurrentLeve && BMap.Instance.CurrentLeve < BMap.Instance.OutlineFightStartNumber)
        {
            GModeState = GameModeType.gmtNormal;
        }
        //关卡在自动挂机，挂机挑战
        else if (BMap.Instance.OutlineFightStartNumber < BMap.Instance.CurrentLeve && BMap.Instance.CurrentLeve < BMap.Instance.StarLevelStartNumber)
        {
            GModeState = GameModeType.gmtHangUpLevel;
        }
        //在星星模式，星星关卡
        else if (BMap.Instance.StarLevelStartNumber < BMap.Instance.CurrentLeve && BMap.Instance.CurrentLeve < BMap.Instance.BonusLevelStartNumber)
        {
            GModeState = GameModeType.gmtEatLevel;
        }
        //生益模式
        else if (BMap.Instance.BonusLevelStartNumber < BMap.Instance.CurrentLeve && BMap.Instance.CurrentLeve < BMap.Instance.KillingLevelStartNumber)
        {
            GModeState = GameModeType.gmtBonusLevel;
        }
    }

    private void Prepare()
    {
        BGOCC.PrepareOpen();
        DTRoot.OPEN (EDTWindowType.EDT_CS_Ready);
    }

    /// <summary>
    /// Without a registered hero nothing starts, yet State still becomes gsGOGOGO.
    /// </summary>
    private void GoGoGo()
    {
        if (CurrentHero == null)
        {
            return;
        }

        StartCoroutine (GoRunner());
    }

    /// <summary>
    /// Builds the level object for the current mode, parents it to this center and registers the
    /// hero. One frame later it plays the intro sound and slides the ready panel away, and after
    /// one more second it switches to gsLeveling, whose handler starts the fight.
    /// </summary>
    IEnumerator GoRunner()
    {
        switch( GModeState )
        {
            case GameModeType.gmtNormal:
                // Normal levels also raise the saved entry count for this level and report it to
                // TalkingData.
                LEVEL = BMap.CREATE( BGLevel.NOWLEVEL );

            //加入初始化进入该层的次数
            BBase.MY.MyMap.AddIntroCount(BGLevel.NOWLEVEL);
            //打印关卡重复次数
            BMyLevelInfo tmpMyLevelInfo = BBase.MY.MyMap.GetMyLevelInfo(BGLevel.NOWLEVEL);
            // The event is sent only when saved info for the level exists; its key embeds the
            // level number and its value is the repeat count.
            if(tmpMyLevelInfo != null)
            {
                System.Collections.Generic.Dictionary<string, object> tmpParamDic = new System.Collections.Generic.Dictionary<string, object> ();
                tmpParamDic.Add(string.Format("普通模式：关卡{0} 重复次数", BGLevel.NOWLEVEL), tmpMyLevelInfo.IntroCount);
                UnityEngine.Debug.Log(string.Format("-=<Talkingdata : 普通模式：关卡{0} 重复次数{1}>=-", BGLevel.NOWLEVEL, tmpMyLevelInfo.IntroCount));
                //添加npc挑战数统计
                CSdkDataListener.ScheduleFuncWithType (SdkDataListener.EnDataType.TalkingData)
                    .SdkTrackEventWithParameters (tmpParamDic, SdkDataListener.EventLabelType.eltLevel, SdkDataListener.EventIDType.eItGame);
            }
                break;
            case GameModeType.gmtEatLevel:
            case GameModeType.gmtHangUpLevel:
            case GameModeType.gmtBonusLevel:
                LEVEL = BMap.CREATE( BGLevel.NOWLEVEL );
                break;
            case GameModeType.gmtUnlimitLevel:
                LEVEL = BUnlimitMap.CREATE( BGLevel.NOWLEVEL );
                break;
            case GameModeType.gmtKillingBattle:
                LEVEL = BMapKilling.CREATE (BGLevel.NOWLEVEL);
                break;
        }

        if( LEVEL != null )
        {
            LEVEL.transform.parent = transform;
        }
        NowLevel = LEVEL;
        
        LEVEL.RegistHero(CurrentHero);
        // yield return 1 waits one frame, the same as yield return null.
        yield return 1;

        
		GORunnerMusic();

        // The ready panel moves to local y -20 over one second, and the one-second wait below lets
        // the tween finish before the panel is closed.
        BGOCC.OCC.Prepare.gameObject.transform.DOLocalMoveY(-20, 1);
        
        yield return new WaitForSeconds(1.0f);

        DTRoot.OPEN (EDTWindowType.EDT_CS_Battle);
        BGOCC.PrepareClose();

        // Triggers FightBegin: PLAYER.Fight first, then LEVEL.Begin.
        State   = BGState.gsLeveling;
    }

	/// <summary>
	/// Virtual hook for the intro sound; it plays Mod_SE_Intro only when one is assigned.
	/// </summary>
	protected virtual void GORunnerMusic()
	{
		if (Mod_SE_Intro != null)
		{
			ICSoundPlayer.Instance.PlaySound(Mod_SE_Intro);
		}
	}

    void FightBegin()
    {
        PLAYER.Fight();
        LEVEL.Begin();
    }

    /// <summary>
    /// StartCoroutine runs FailedRuner up to its first wait before returning, so the EP reset, time
    /// scale and defeat music all happen before the save.
    /// </summary>
    void GameFailed()
    {
        StartCoroutine (FailedRuner());
        BBase.MY.Save();
    }

    IEnumerator FailedRuner()
    {
        PLAYER.CurrentHero.NowEP = 0f;
        // Restored before waiting because WaitForSeconds uses scaled time, and a slowed or paused
        // scale would stretch or stall the 1.5 s delay.
        Time.timeScale = 1.0f;
        ICMusicPlayer.PlayDefeat();
        DTRoot.OPEN(EDTWindowType.EDT_CS_Battle);

        yield return new WaitForSeconds(1.5f);


        DTRoot.ROOT.Open(EDTWindowType.EDL_CS_Resurgence);

        yield return new WaitForSeconds (0.0f);
    }

    #region 倒计时

    /// <summary>
    /// Starts a 10-second countdown. _TickTime is called each frame with the whole seconds left and
    /// has no null check, so it must be supplied; _FinishCountDown may be null.
    /// </summary>
    public void StartCountdown(UnityAction _FinishCountDown, UnityAction<int> _TickTime)
    {
        StartCoroutine (Countdown(_FinishCountDown, _TickTime));
    }

    /// <summary>
    /// Stops every coroutine on this center, not only the countdown, so anything that must keep
    /// running has to be started after this call.
    /// </summary>
    void StopCountdown()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Counts down 10 s of scaled time, one frame at a time. The loop ends when time runs out,
    /// after calling _FinishCountDown, or when StopCountDown clears mIsCountDown. In both cases the
    /// failure sequence after the loop still runs; only StopCountdown, which halts the coroutine
    /// itself, prevents it.
    /// </summary>
    IEnumerator Countdown(UnityAction _FinishCountDown, UnityAction<int> _TickTime)
    {
        float _time = 10f;
        mIsCountDown = true;

        while (mIsCountDown)
        {
            _time -= Time.deltaTime;
            // Truncation toward zero turns 9.7 into 9 and 0.4 into 0, so ticks run from 9 down to
            // 0. The frame that reaches zero or below calls the finish callback instead of
            // ticking.
            CountdownNumber = (int)_time;
            if (_time <= 0)
            {
                if (_FinishCountDown != null)
                {
                    _FinishCountDown();
                }
                mIsCountDown = false;
                break;
            }
            _TickTime(((int)_time));
            yield return null;
        }

        // One second later the game-failed window opens. Three more seconds pass before the bound
        // is closed, progress is saved and the mode-specific result is shown.
        yield return new WaitForSeconds(1f);

        DTRoot.ROOT.Open (EDTWindowType.EDT_CS_GameFailed);

        yield return new WaitForSeconds(3f);

        BBBound.GetInstance().CloseBound();
        BBase.MY.Save ();

        // gmtEatLevel has no case, so in that mode the sequence ends after the save.
        switch (GModeState)
        {
            case GameModeType.gmtNormal:
            {
                // Normal and hang-up modes destroy the current round's key object before the fail
                // window.
                LEVEL.CurrentRoundS.DestroyKeyObject (true);
                DTRoot.ROOT.Open (EDTWindowType.EDT_CS_Fail);
            }
                break;
            case GameModeType.gmtUnlimitLevel:
            {
                UnlimitGameOver = true;

                // Reports the floor reached for the tower task; it needs
                // BGCenter_Unlimited.UnlimitedCenter, which that subclass's Awake sets.
                BBase.MY.TaskEvent (BTaskData.TaskType.tpPlayTowerLevel, BGCenter_Unlimited.UnlimitedCenter.CurrentUnlimitFloor);
                DTRoot.ROOT.Open(EDTWindowType.EDT_US_SettleUnlimited);
            }
                break;
            case GameModeType.gmtHangUpLevel:
            {
                // Marks the outline challenge as failed. When a current fight map exists, it also
                // counts the failure per map ID and reports the new count to TalkingData.
                BBase.MY.MyOutLineCtrl.ChallengeUnlockState = OutlineFightMapUnlockState.omsFail;
                LEVEL.CurrentRoundS.DestroyKeyObject(true);

                BUnlockOutlineMap tmpOutlineMap = BBase.MY.MyOutLineCtrl.GetCurFightMap ();
                if(tmpOutlineMap != null)
                {
                    System.Collections.Generic.Dictionary<string, object> tmpParamDic = new System.Collections.Generic.Dictionary<string, object> ();
                    BBase.MY.MyStatistic.AddOutlineFightFailCount(tmpOutlineMap.MapID);
                    tmpParamDic.Add(string.Format("领地挑战失败：领地{0} 失败次数", tmpOutlineMap.MapID), BBase.MY.MyStatistic.GetOutlineFightCount(tmpOutlineMap.MapID));
                    UnityEngine.Debug.Log(string.Format("-=<Talkingdata : 领地挑战失败：领地{0} 失败次数:{1}>=-", tmpOutlineMap.MapID, BBase.MY.MyStatistic.GetOutlineFightCount(tmpOutlineMap.MapID)));
                    //添加领地挑战数统计
                    CSdkDataListener.ScheduleFuncWithType (SdkDataListener.EnDataType.TalkingData)
                        .SdkTrackEventWithParameters (tmpParamDic, SdkDataListener.EventLabelType.eltLevel, SdkDataListener.EventIDType.eItGame);
                }

                DTRoot.OPEN (EDTWindowType.EDT_CS_Fail);
            }
                break;
            case GameModeType.gmtBonusLevel:
            {
                DTRoot.ROOT.Open (EDTWindowType.EDT_CS_Fail);
            }
                break;
            case GameModeType.gmtKillingBattle:
            {
                // Settles the level's Drop item group through AddReward and stores the level
                // recorder's kill count in the statistics before the killing fail window opens.
                UnlimitGameOver = true;

                //战斗结束结算代金券
                BBase.MY.AddReward (LEVEL.levelDrop [BGlevelDrop.DropType.Drop], 2);
                //记录存活时间
                BBase.MY.MyStatistic.KillingEnemyCount = LEVEL.LevelRecorder.KillingEnemyCount;

                DTRoot.ROOT.Open(EDTWindowType.EDT_KS_KillingFail);
            }
                break;
        }

    }

    #endregion

    /// <summary>
    /// A coroutine cannot start on an inactive object, so the follow-up runs only while this object
    /// is active in the hierarchy; the save happens either way. When QuerySuccessNext returns true,
    /// the next level starts at once through gsGOGOGO instead of the victory sequence.
    /// </summary>
    void GameSuccess()
    {
        if (gameObject.activeInHierarchy)
        {
            if (!QuerySuccessNext ())
            {
                StartCoroutine (SuccessRuner ());
            }
            else
            {
                ChangeState (BGState.gsGOGOGO);
            }
        }
        BBase.MY.Save();
    }


    /// <summary>
    /// Returns false here. BGCenter_Unlimited, and BGCenter_Killing through it, return true after
    /// preparing the next level, so a win chains into another gsGOGOGO.
    /// </summary>
    protected virtual bool QuerySuccessNext()
    {
        return false;
    }

    /// <summary>
    /// Closes the hero's trigger, plays the score music and shows the map's SL effect. It then
    /// waits 4 s, ends the player's fight, waits SuffDelay, opens the success window and routes by
    /// mode after 5 more seconds, which is 11 s after the win with the default SuffDelay of 2.
    /// GameReset and the unlimited QuerySuccessNext reopen the trigger closed here.
    /// </summary>
    IEnumerator SuccessRuner()
    {

        CurrentHero.Body.CloseTrigger();
        PLAYER.CurrentHero.NowEP = 0f;
        ICMusicPlayer.PlayScore();
        Time.timeScale = 1.0f;
        DTRoot.OPEN(EDTWindowType.EDT_CS_Battle);

        if( MAP != null  )
        {
            MAP.ShowSL();
        }

        yield return new WaitForSeconds (4.0f);
        PLAYER.FightOver();
        yield return new WaitForSeconds(SuffDelay);
        DTRoot.OPEN(EDTWindowType.EDT_CS_GameSuccess);

        yield return new WaitForSeconds(5f);

        // Normal and eat levels open the settlement window; hang-up and bonus levels set a
        // different default window and then load the main scene.
        switch (GModeState)
        {
            case GameModeType.gmtNormal:
            {
                DTRoot.OPEN(EDTWindowType.EDT_CS_Settle);
            }
                break;
            case GameModeType.gmtHangUpLevel:
            {
                //加载城镇
                BBase.MY.DefaultWindow = EDTWindowType.EDT_MS_Ligeance;
                BAScense.Load(BAScense.ScenseType.stMain);
            }
                break;
            case GameModeType.gmtEatLevel:
            {
                DTRoot.OPEN (EDTWindowType.EDT_CS_Settle);
            }
                break;
            case GameModeType.gmtBonusLevel:
            {
                BBase.MY.DefaultWindow = EDTWindowType.EDT_MS_Map;
                BAScense.Load(BAScense.ScenseType.stMain);
            }
                break;
        }

    }

    /// <summary>
    /// Either the map or the cloud may be absent, hence the null checks.
    /// </summary>
    public void GameInNormal()
    {
        if( MAP != null  )
        {
            MAP.ShowNorm();
        }

        if( CLOUD != null  )
        {
            CLOUD.ShowOut();
        }
    }

    /// <summary>
    /// Counterpart of GameInNormal: extended map look and clouds shown in.
    /// </summary>
    public void GameInCRT()
    {
        if( MAP != null  )
        {
            MAP.ShowEX();
        }

        if( CLOUD != null  )
        {
            CLOUD.ShowIn();
        }
    }

    /// <summary>
    /// Written only through SetGameCRT, so the flag and the visuals change together.
    /// </summary>
    protected bool mGameCRT = false;

    /// <summary>
    /// A value equal to the current one is ignored, so the map and cloud switch only on a real
    /// change.
    /// </summary>
    protected void SetGameCRT( bool crt )
    {
        if( mGameCRT == crt  )
        {
            return;
        }

        if( crt == true )
        {
            GameInCRT();
        }
        else
        {
            GameInNormal();
        }
        mGameCRT = crt;
    }

    public bool GameCRT
    {
        get{ return mGameCRT;}
        set{SetGameCRT( value );}
    }

    /// <summary>
    /// Static entry point for state changes; it relies on CENTER, which Awake sets.
    /// </summary>
    public static void ChangeState(BGState _state)
    {
        CENTER.State = _state;
    }

    /// <summary>
    /// Stores the chosen hero on the player's role and registers it with PLAYER, then enters
    /// gsGOGOGO to build the level.
    /// </summary>
    public static void GameStart(BUHero _hero)
    {
        BBase.MY.NowMyRole.NowFighter.Hero = _hero;

        PLAYER.Registry(_hero);

        ChangeState(BGState.gsGOGOGO);
    }

    /// <summary>
    /// Like GoGoGo, this does nothing without a hero, while State still becomes gsContinue.
    /// </summary>
    void ContinueLevel()
    {
        if (CurrentHero == null)
        {
            return;
        }

        StartCoroutine(ContinueRunner());
    }

    /// <summary>
    /// Revives the hero, restarts the player's fight and re-registers the hero with the existing
    /// level. It raises the shield skill count by one and starts the shield. After two frames the
    /// level returns to lsLeveling and its fight is reset.
    /// </summary>
    IEnumerator ContinueRunner()
    {
        CurrentHero.Live();

        PLAYER.Fight();

        LEVEL.RegistHero(CurrentHero);
        CurrentHero.skillShield.skillCount++;
        CurrentHero.skillShield.StartSkill();
        yield return 1;

        yield return null;
        LEVEL.LevelState = BGLevelState.lsLeveling;
        LEVEL.ResetFight();
    }

    /// <summary>
    /// 继续游戏.点了复活
    /// </summary>
    public static void GameContinue()
    {
        // StopCountdown must come before ChangeState(gsContinue) and OpenAP, because
        // StopAllCoroutines would otherwise also kill ContinueRunner and OpenAP. Stopping it also
        // keeps the countdown's failure sequence from running.
        ICMusicPlayer.PlayFighting();

        //清理倒计时
        CENTER.StopCountdown ();
        //清理结粒子特效
        LEVEL.CloseAp ();
        Time.timeScale = 1.0f;
        CENTER.PlayerDead   = false;
        BBase.MY.TaskEvent (BTaskData.TaskType.tpConsumeDiamond, 20);
        LEVEL.LevelState    = BGLevelState.lsLeveling;
        LEVEL.LevelResult   = BGLevelResultType.lrtNone;
        
        ChangeState(BGState.gsContinue);
        CENTER.StartCoroutine (CENTER.OpenAP ());
    }

    /// <summary>
    /// After 1.2 s, closes the level's AP effect and then opens it again.
    /// </summary>
    private IEnumerator OpenAP()
    {
        yield return new WaitForSeconds (1.2f);

        //关闭通关时的粒子特效
        LEVEL.CloseAp ();
        LEVEL.OpenAP ();
    }

    /// <summary>
    /// 游戏重新开始，点左上角重新开始，或者点击复活失败
    /// </summary>
    public static void GameReset()
    {
        // The old level is destroyed; gsReset then leads through ResetLevel to gsGOGOGO, which
        // creates a fresh LEVEL.
        if( LEVEL != null )
        {
            Destroy( LEVEL.gameObject );
        }

        DTRoot.CLEAR();
        CENTER.PlayerDead = false;
        // Reopens the trigger that SuccessRuner closes; CurrentHero must be set at this point.
        CurrentHero.Body.OpenTrigger();
        CENTER.UnlimitGameOver = false;

        // Goes back to the level chosen on the map, discarding any level number advanced during
        // play.
        BGLevel.NOWLEVEL = BMap.Instance.CurrentLeve;
        ChangeState(BGState.gsReset);
    }

    /// <summary>
    /// Reopens the bound that the countdown closed, then replays the revive steps and re-enters
    /// gsGOGOGO after two frames.
    /// </summary>
    void ResetsLevel()
    {
        if (CurrentHero == null )
        {
            return ;
        }

        BBBound.GetInstance().OpenBound();
        StartCoroutine ( ResetLevel() );
    }

    IEnumerator ResetLevel()
    {
        CurrentHero.Live();

        PLAYER.Fight();

        LEVEL.RegistHero(CurrentHero);
        yield return 1;

        yield return null;
        ChangeState(BGState.gsGOGOGO);

    }

    /// <summary>
    /// In hang-up mode, leaving counts as a failed outline challenge before the main scene loads.
    /// </summary>
    public static void Exit()
    {
        if (CENTER.GModeState == GameModeType.gmtHangUpLevel)
        {
            BBase.MY.MyOutLineCtrl.ChallengeUnlockState = OutlineFightMapUnlockState.omsFail;
        }
        BAScense.Load(BAScense.ScenseType.stMain);
    }

    /// <summary>
    /// Lets Countdown leave its loop without calling the finish callback.
    /// </summary>
    public void StopCountDown()
    {
        mIsCountDown = false;
    }
}
