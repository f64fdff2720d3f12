/*
 * Runs one combat level. BGLevel loads a level table from a text asset, groups its usable rows
 * into child BGLevelRound objects keyed by round ID, and steps CurrentRound upward through those
 * IDs, skipping gaps, until the hero dies or no round is found up to 999. BGLevelNode turns a row
 * into a timed spawner that queues unit names on a BGLevelHatch, which clones them one at a time
 * from resources and hands each clone back through a callback. Units registered through
 * RegistRoundHatch and RegistHero feed hatch, escape, kill, damage and pick records into a
 * BGLevelRecorder that End and Assess read for rewards. End picks its settlement by game mode, and
 * in most modes broadcasts RequestLevelEnd so child nodes stop spawning.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BGLevel : BCInfo<BGLevelRoundInfo>
{
    /// <summary>
    /// Static and shared by every level instance; here it is only read when a failed normal-mode
    /// level is reported to analytics.
    /// </summary>
    public static int NOWLEVEL = 1;

    public int LevelScore
    {
        get
        {
            // Returns 0 until Awake has created the recorder, so reading it before Awake is
            // harmless.
            return ( LevelRecorder != null ) ? LevelRecorder.BaseScore : 0;
        }
    }

    public BMLevel Data;
    public BULevel BUData;
    public BGLevelState LevelState;
    public BGLevelResultType LevelResult;
    public BGLevelRecorder LevelRecorder;
    public BGlevelDrop levelDrop = new BGlevelDrop();
    
    /// <summary>
    /// Item groups rolled from the matching BDDrop fields below; Init and UnlimitInit store each
    /// roll and also register it in levelDrop.Drops under its drop type.
    /// </summary>
    private BDItemGroup Once;
    private BDItemGroup Star;
    private BDItemGroup NDrop;
    private BDItemGroup ScoreDr;
    private BDItemGroup AchievementDr;

    public BDDrop OnceDrop;
    public BDDrop StarDrop;
    public BDDrop Drop;
    public BDDrop ScoreDrop;
    public BDDrop AchievementDrop;

    /// <summary>
    /// Both are written only by Assess and hold its last kill fraction and collected count.
    /// </summary>
    private float mKillPercent;
    private float mKillMB;

    public Bounds _bounds;

    public float Percent
    {
        // The small offsets keep the division defined when MaxRound is still 0 (giving 0.0001 /
        // 0.01 = 0.01). Example: CurrentRound 2, MaxRound 4 gives 2.0001 / 4.01, about 0.499, so
        // the value stays just under the plain ratio.
        get { return ( CurrentRound + 0.0001f ) / ( MaxRound + 0.01f ); }
    }

    /// <summary>
    /// Counterpart of Init that takes its id, drop names and factor from a BULevel. A non-empty URL
    /// base sets URL to "&lt;url&gt;/level_&lt;id&gt;.txt" and turns on UseWebText, yet the local
    /// resource is still loaded; if it is missing the method returns before any drop is built and
    /// Info stays unset.
    /// </summary>
    public void UnlimitInit( BULevel _info, string _mainpath, string _urlpath )
    {
        BUData = _info;

        if ( !string.IsNullOrEmpty( _urlpath ) )
        {
            string mathPath = string.Format( "{0}/level_{1}.txt", _urlpath, BUData.id.ToString() );
            URL = mathPath;
            this.UseWebText = true;
        }
        // Backslashes become forward slashes because Resources.Load expects slash-separated paths
        // without an extension. Example: main path "Levels\Main" with id 12 gives
        // "Levels/Main/level_12".
        string resPath = string.Format( "{0}/level_{1}", _mainpath.Replace('\\', '/'), BUData.id.ToString() );

        TextAsset txt = Resources.Load<TextAsset>( resPath );
        if ( txt == null )
        {
            return;
        }

        Info = txt;

        // Once and star drops are created with an empty factor, while normal, score and
        // achievement drops pass BUData.factor. Each drop is rolled at once with Drop() and the
        // result is added to levelDrop under its type; an empty drop name skips that type
        // entirely.
        if ( !string.IsNullOrEmpty( BUData.oncedrop ) )
        {
            OnceDrop = BDDrop.AddDrop( gameObject, BUData.oncedrop, string.Empty );
            Once = OnceDrop.Drop();
            levelDrop.Drops.Add( BGlevelDrop.DropType.OneDrop, Once );
        }

        if ( !string.IsNullOrEmpty( BUData.stardrop )  )
        {
            StarDrop = BDDrop.AddDrop( gameObject, BUData.stardrop, string.Empty );
            Star = StarDrop.Drop();
            levelDrop.Drops.Add( BGlevelDrop.DropType.StarDrop, Star );
        }

        if ( !string.IsNullOrEmpty( BUData.drop ) )
        {
            Drop = BDDrop.AddDrop( gameObject, BUData.drop, BUData.factor );
            NDrop = Drop.Drop();
            levelDrop.Drops.Add( BGlevelDrop.DropType.Drop, NDrop );
        }

        if ( !string.IsNullOrEmpty( BUData.scoredrop ) )
        {
            ScoreDrop = BDDrop.AddDrop( gameObject, BUData.scoredrop, BUData.factor );
            ScoreDr = ScoreDrop.Drop();
            levelDrop.Drops.Add( BGlevelDrop.DropType.ScoreDrop, ScoreDr );
        }

        if ( !string.IsNullOrEmpty( BUData.achievementdrop ) )
        {
            AchievementDrop = BDDrop.AddDrop( gameObject, BUData.achievementdrop, BUData.factor );
            AchievementDr = AchievementDrop.Drop();
            levelDrop.Drops.Add( BGlevelDrop.DropType.Achievementdrop, AchievementDr );
        }
    }
    /// <summary>
    /// Normal-mode setup, storing a BMLevel in Data. End in normal, eat and bonus modes parses
    /// Data.scorereward, and Assess reads Data.rewardenemy through BGCenter.LEVEL, so those paths
    /// rely on this method having set Data.
    /// </summary>
    public void Init( BMLevel _info, string _mainpath, string _urlpath )
    {
        Data = _info;

        if ( !string.IsNullOrEmpty( _urlpath ) )
        {
            string mathPath = string.Format( "{0}/level_{1}.txt", _urlpath, Data.id.ToString() );
            URL = mathPath;
            this.UseWebText = true;
        }
        // Same path rule as in UnlimitInit: the level id is appended as "level_<id>" under the
        // slash-normalised main path.
        string resPath = string.Format( "{0}/level_{1}", _mainpath.Replace('\\', '/'), Data.id.ToString() );

        TextAsset txt = Resources.Load<TextAsset>( resPath );
        if ( txt == null )
        {
            return;
        }

        Info = txt;

        if ( !string.IsNullOrEmpty( Data.oncedrop ) )
        {
            OnceDrop = BDDrop.AddDrop( gameObject, Data.oncedrop, string.Empty );
            Once = OnceDrop.Drop();
            levelDrop.Drops.Add( BGlevelDrop.DropType.OneDrop, Once );
        }

        if ( !string.IsNullOrEmpty( Data.stardrop ) )
        {
            StarDrop = BDDrop.AddDrop( gameObject, Data.stardrop, string.Empty );
            Star = StarDrop.Drop();
            levelDrop.Drops.Add( BGlevelDrop.DropType.StarDrop, Star );
        }

        if ( !string.IsNullOrEmpty( Data.drop ) )
        {
            Drop = BDDrop.AddDrop( gameObject, Data.drop, Data.factor );
            NDrop = Drop.Drop();
            levelDrop.Drops.Add( BGlevelDrop.DropType.Drop, NDrop );
        }

        if ( !string.IsNullOrEmpty( Data.scoredrop ) )
        {
            ScoreDrop = BDDrop.AddDrop( gameObject, Data.scoredrop, Data.factor );
            ScoreDr = ScoreDrop.Drop();
            levelDrop.Drops.Add( BGlevelDrop.DropType.ScoreDrop, ScoreDr );
        }

        if ( !string.IsNullOrEmpty( Data.achievementdrop ) )
        {
            AchievementDrop = BDDrop.AddDrop( gameObject, Data.achievementdrop, Data.factor );
            AchievementDr = AchievementDrop.Drop();
            levelDrop.Drops.Add( BGlevelDrop.DropType.Achievementdrop, AchievementDr );
        }

    }
    
    public void Awake()
    {
        // The recorder exists from Awake on; every record handler below still checks it for null
        // before use.
        LevelRecorder = BGLevelRecorder.AddRecorder( this );
    }
    protected override void Start()
    {
        base.Start();

        // Puts the game clock back to normal speed whenever a level starts, whatever timeScale was
        // before.
        Time.timeScale = 1.0f;
    }
    protected override void OnInited()
    {
        base.OnInited();

        // Rounds are built only after the base class reports it has initialised, since the loop
        // below reads rows through Count and the indexer.
        InitLevelNodes();
    }

    /// <summary>
    /// 以轮次区分关卡节点
    /// </summary>
    /// 
    public List<GameObject> LevelNode = new List<GameObject>();
    /// <summary>
    /// Keyed by roundsID; IDs need not be contiguous because the round requests step past missing
    /// keys.
    /// </summary>
    protected Dictionary<int, BGLevelRound> mRounds = new Dictionary<int, BGLevelRound>();

    /// <summary>
    /// For each row whose CanUse is true, finds or creates a child GameObject holding a
    /// BGLevelRound for that row's roundsID and adds the row to it. Example: usable rows with
    /// roundsID 1, 1 and 3 give two rounds (1 and 3) and MaxRound 3. MaxRound is raised but never
    /// reset here, so it only grows across calls.
    /// </summary>
    void InitLevelNodes()
    {
        mRounds.Clear();
        for ( int i = 0; i < Count; i++ )
        {
            BGLevelRoundInfo tLevelNode = this[i];
            if ( tLevelNode.CanUse() == true )
            {
                BGLevelRound tRound = GetRoundByID( tLevelNode.roundsID );
                if ( tRound == null )
                {
                    GameObject tNewRound = new GameObject( "Round:  " + tLevelNode.roundsID.ToString() );
                    tNewRound.transform.parent = transform;
                    tRound = tNewRound.AddComponent<BGLevelRound>();
                    tRound.RoundID = tLevelNode.roundsID;
                    mRounds.Add( tLevelNode.roundsID, tRound );
                }
                tRound.AddRoundNode( tLevelNode );
                // 设置一个最大轮次用于最终判定结果
                MaxRound = Mathf.Max( MaxRound, tLevelNode.roundsID );
            }
        }
    }

/// <summary>
/// Starts at 0; RequestNextRound increments before looking up, so the first Begin lands on round 1
/// or the next ID that exists.
/// </summary>
public int CurrentRound;

    /// <summary>
    /// 当前的轮次对象
    /// </summary>
    public BGLevelRound CurrentRoundS;
    
    /// <summary>
    /// 检索一个轮次
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    BGLevelRound GetRoundByID( int ID )
    {
        // Returns null for an unknown ID, which the round requests treat as a gap to step over.
        if ( mRounds.ContainsKey( ID ) )
        {
            return mRounds[ID];
        }
        return null;
    }

    /// <summary>
    /// 以杀戮数量来构建的普通关卡实体
    /// </summary>

    #region 

    public void OrdinaryEventsBegin()
    {
        Debug.Log( "dasdasd" );
    }

    IEnumerator EventRunning()
    {
        while ( true )
        {
            yield return null;
            break;
        }
        yield return null;
    }
    #endregion
    #region 无限关卡实体
    public void BossEventsBegin()
    {

    }
    #endregion

    #region 各种进程
    protected int MaxRound;
    /// <summary>
    /// Advances CurrentRound until an existing round is found, starts it, starts level events when
    /// the round is flagged for them, and plays the boss warning when it has a boss. Example:
    /// rounds {1, 2, 5} with CurrentRound 2 tries 3, 4, then starts 5. After the last round it
    /// keeps stepping; when the lookup misses at 999 the level ends as a success.
    /// </summary>
    protected void RequestNextRound()
    {
        while ( true )
        {
            CurrentRound++;
            BGLevelRound tCurrentRound = GetRoundByID( CurrentRound );
            // Assigned even when the lookup misses, so CurrentRoundS is null during gaps and after
            // the last round, and OnBossDead then does nothing.
            CurrentRoundS = tCurrentRound;
            if ( tCurrentRound != null )
            {
                tCurrentRound.RoundBegin();
                if ( tCurrentRound.EventsBegin == true )
                {
                    OrdinaryEventsBegin();
                }
                if ( tCurrentRound.HaveBoss == true )
                {
                    BGUIWarningMannager.instance.WarningPlay();
                }
                break;
            }
            // The check comes after the lookup, so a round with ID 999 still starts; IDs above 999
            // are never reached.
            if ( CurrentRound >= 999 )
            {
                End( BGLevelResultType.lrtSuccess );
                return;
            }
        }
    }
    /// <summary>
    /// Restarts the round at CurrentRound, stepping past IDs that have no round, without advancing
    /// otherwise, except when that round's boss is already dead. In that case it moves on to the
    /// next ID, or ends the level as a success if that ID has no round.
    /// </summary>
    protected void RequestNowRound()
    {
        while ( true )
        {
            BGLevelRound tCurrentRound = GetRoundByID( CurrentRound );
            if ( tCurrentRound != null )
            {
                if ( tCurrentRound.HaveBoss == true )
                {
                    if ( tCurrentRound.BossDead == true )
                    {
                        // In this branch CurrentRoundS is not updated and no boss warning or
                        // events start, unlike RequestNextRound; the 999 ceiling is also not
                        // checked before ending.
                        CurrentRound++;
                        BGLevelRound tNewCurrentRound = GetRoundByID( CurrentRound );
                        if ( tNewCurrentRound != null )
                        {
                            tNewCurrentRound.RoundBegin();
                            break;
                        }
                        End( BGLevelResultType.lrtSuccess );
                        return;
                    }
                    tCurrentRound.RoundBegin();
                    break;
                }
                tCurrentRound.RoundBegin();
                break;

            }
            // Unlike RequestNextRound, the increment comes after this check, so the current ID is
            // always tried first before moving on.
            if ( CurrentRound >= 999 )
            {
                End( BGLevelResultType.lrtSuccess );
                return;
            }
            CurrentRound++;

        }
    }
    #endregion

    #region GameObject 回调
    /// <summary>
    /// Wires the spawned unit's escape, kill and boss-death callbacks to this level, then records
    /// the hatch; a null unit is ignored. The sender node is not used here.
    /// </summary>
    public void RegistRoundHatch( BGLevelNode _sender, BUUnit _unit )
    {
        if ( _unit != null )
        {
            _unit.SetUnitEventCallBak( null, OnEnemyEscape, OnEnemyKilled );
            _unit.SetUnitBossDeadCallBack( OnBossDead );
            OnEnemyHatched( _unit );
        }
    }

    private void OnEnemyHatched( BUUnit _sender )
    {
        if ( LevelRecorder != null && _sender != null )
        {
            // Each hatch adds 1.0 to the rtEnemy record under the unit's info id, matching the 1.0
            // added per escape and per kill below.
            LevelRecorder.AddRecord( BGLevelRecordType.rtEnemy, 1.0f, _sender.Info.id );
        }
    }

    private void OnEnemyEscape( BUUnit _sender )
    {
        if ( LevelRecorder != null && _sender != null )
        {
            LevelRecorder.AddRecord( BGLevelRecordType.rtEnemyEscape, 1.0f, _sender.Info.id );
        }
    }

    private void OnEnemyKilled( BUUnit _sender )
    {
        if ( LevelRecorder != null && _sender != null )
        {
            LevelRecorder.AddRecord( BGLevelRecordType.rtEnemyKilled, 1.0f, _sender.Info.id );
            // Besides the kill record, adds the unit's BUEnemy Score to the recorder's score.
            LevelRecorder.AddScore( ( _sender as BUEnemy ).Score );
        }
    }
    /// <summary>
    /// Registers the hero with the recorder and hooks its combat, pick and death callbacks. It
    /// needs the recorder, so it must run after Awake; with no recorder or a null hero nothing is
    /// hooked.
    /// </summary>
    public void RegistHero( BUHero _hero )
    {
        
        if ( _hero != null && LevelRecorder != null )
        {
            LevelRecorder.Registr( _hero );

            _hero.SetUnitCombatCallBak( OnHeroHit, OnHeroBeated, OnHeroHeal );
            _hero.SetUnitPickCallBak( OnHeroPick );
            _hero.SetUnitEventCallBak( null, null, OnHeroKilled );
        }
    }

    /// <summary>
    /// Hero death flags the player position for reset and marks the player dead, closes the hero's
    /// attacker, then ends the level as a failure.
    /// </summary>
    private void OnHeroKilled( BUUnit _sender )
    {
        if ( _sender != null )
        {
            BGCenter.PLAYER.ResetPlayerPos = true;
            BGCenter.CENTER.PlayerDead = true;
            CloseAp();
            End( BGLevelResultType.lrtFaild );
        }
    }

    /// <summary>
    /// Reads the current round's BossDead flag rather than the sender, so the hero body's trigger
    /// is closed only once the current round reports its boss dead.
    /// </summary>
    private void OnBossDead( BUUnit _sender )
    {
        if ( CurrentRoundS != null )
        {
            if ( CurrentRoundS.BossDead == true )
            {
                BGCenter.CurrentHero.Body.CloseTrigger();
            }
        }
    }

    private void OnHeroHit( BUUnit _sender, BUUnit _who, float _point )
    {
        if ( LevelRecorder != null )
        {
            LevelRecorder.AddRecord( BGLevelRecordType.rtHeroDamage, _point, string.Empty );
        }
    }

    private void OnHeroBeated( BUUnit _sender, BUUnit _who, float _point )
    {
        if ( LevelRecorder != null )
        {
            LevelRecorder.AddRecord( BGLevelRecordType.rtHeroHurt, _point, string.Empty );

            // Moves NoHurt from true to false once the recorded hurt share exceeds 0.0001; nothing
            // in this class sets it back to true.
            if ( LevelRecorder.HurtPercent > 0.0001f && LevelRecorder.NoHurt == true )
            {
                LevelRecorder.NoHurt = false;
            }
        }
    }

    private void OnHeroHeal( BUUnit _sender, BUUnit _who, float _point )
    {
        if ( LevelRecorder != null )
        {
            LevelRecorder.AddRecord( BGLevelRecordType.rtHeroHeal, _point, string.Empty );
        }
    }

    private void OnHeroPick( BUUnit _sender, string _pickID, float _pickPoint )
    {
        if ( LevelRecorder != null )
        {
            LevelRecorder.AddRecord( BGLevelRecordType.rtDropPick, _pickPoint, _pickID );
        }
    }

    /// <summary>
    /// Counts one crit and adds its duration as a separate crit-time record.
    /// </summary>
    private void OnHeroCritle( float _time )
    {
        if ( LevelRecorder != null )
        {
            LevelRecorder.AddRecord( BGLevelRecordType.rtCrtCount, 1.0f );
            LevelRecorder.AddRecord( BGLevelRecordType.rtCrtTime, _time );
        }
    }

    #endregion

    /// <summary>
    /// 当检测到当前轮次结束后，请求下一个轮次事件
    /// </summary>
    /// <param name="_round"></param>
    public void OnRoundEnd( BGLevelRound _round )
    {
        // Once the level has ended, a round finishing late cannot start another round.
        if ( LevelState == BGLevelState.lsEnd )
        {
            return;
        }

        RequestNextRound();
    }

    /// <summary>
    /// 开始打怪
    /// </summary>
    public void Begin()
    {
        // Starts play by moving from CurrentRound to the next existing round.
        RequestNextRound();
    }

    /// <summary>
    /// 重新PK
    /// </summary>
    public void ResetFight()
    {
        // Retries from CurrentRound instead of advancing; see RequestNowRound for the boss-dead
        // case.
        RequestNowRound();
    }

    public void OpenAP()
    {
        // Reaches the hero's attacker through BBase.MY, so the player's role, fighter and hero
        // must all be set up.
        BBase.MY.NowMyRole.NowFighter.Hero.Attacker.Open();   
    }
    
    public void CloseAp()
    {
        BBase.MY.NowMyRole.NowFighter.Hero.Attacker.Close();
    }
    
    public void End( BGLevelResultType _result )
    {
        // Game modes with no case here do nothing except the save at the end.
        switch ( BGCenter.CENTER.GModeState)
        {
            //无限挑战或者连杀模式专用结算
            case GameModeType.gmtUnlimitLevel:
            // Both modes share one settlement, which has its own once-only guard.
            case GameModeType.gmtKillingBattle:
                Unlimited( _result );
                break;
            case GameModeType.gmtNormal://普通模式                
                // Normal mode ends only once; a second End returns here and also skips the save
                // below.
                if ( LevelState == BGLevelState.lsEnd )
                {
                    return;
                }
                LevelState = BGLevelState.lsEnd;
                LevelResult = _result;
                if ( LevelResult == BGLevelResultType.lrtSuccess )
                {
                    // Assess runs first because it sets KillAllEnemy and PickAllMiBao, which are
                    // passed to CompleteMyLevel. int.Parse throws a FormatException if
                    // Data.scorereward is not an integer string.
                    Assess();
                    BBase.MY.MyMap.CompleteMyLevel( BBase.MAP.CurrentLeve, 3, BGCenter.LEVEL.LevelRecorder.Score, 1, LevelRecorder.KillAllEnemy, LevelRecorder.PickAllMiBao, LevelRecorder.NoHurt, int.Parse( Data.scorereward ) );
                    BBase.MY.TaskEvent( BTaskData.TaskType.tpLevelFinished, BBase.MAP.CurrentLeve );
                    BBase.MY.TaskEvent( BTaskData.TaskType.tpLevelPass, BBase.MAP.CurrentLeve );
                    // Recorder settlement runs after the level is recorded as complete and before
                    // the success state is shown.
                    Settle();
                    BGCenter.ChangeState( BGState.gsSuccess );

                }
                else
                {
                    // On failure, sends one analytics event whose single parameter is NOWLEVEL,
                    // then switches to the failed state.
                    Dictionary<string, object> eventDict = new Dictionary<string, object>();
                    //非多功能事件
                    eventDict.Add( "普通模式：失败关卡", NOWLEVEL );
                    Debug.Log(string.Format("-=<Talkingdata : 普通模式：失败关卡:{0}>=-",NOWLEVEL));
                    //获得数据分析接口实例
                    CSdkDataListener.ScheduleFuncWithType( SdkDataListener.EnDataType.TalkingData ).SdkTrackEventWithParameters( eventDict, SdkDataListener.EventLabelType.eltLevel, SdkDataListener.EventIDType.eItGame );
                    BGCenter.ChangeState( BGState.gsFaild );
                }
                // Sent to this object and all its children; DontRequireReceiver keeps objects
                // without a handler from raising errors. BGLevelNode handles it by stopping its
                // spawn coroutines.
                base.BroadcastMessage( "RequestLevelEnd", SendMessageOptions.DontRequireReceiver );

                break;
            case GameModeType.gmtHangUpLevel://挂机挑战模式
                // Hang-up mode has no once-only guard and no broadcast, so spawning nodes keep
                // running; success only sets the outline challenge state before changing game
                // state.
                LevelState = BGLevelState.lsEnd;
                LevelResult = _result;
                if ( LevelResult == BGLevelResultType.lrtSuccess )
                {
                    BBase.MY.MyOutLineCtrl.ChallengeUnlockState = OutlineFightMapUnlockState.omsSuccess;
                    BGCenter.ChangeState( BGState.gsSuccess );
                }
                else
                {
                    BGCenter.ChangeState( BGState.gsFaild );
                }
                break;
            case GameModeType.gmtEatLevel://吃饭模式
                if ( LevelState == BGLevelState.lsEnd )
                {
                    return;
                }
                LevelState = BGLevelState.lsEnd;
                LevelResult = _result;
                if ( LevelResult == BGLevelResultType.lrtSuccess )
                {

                    // Eat mode runs the same success steps as normal mode but sends no analytics
                    // event on failure.
                    Assess();
                    BBase.MY.MyMap.CompleteMyLevel( BBase.MAP.CurrentLeve, 3, BGCenter.LEVEL.LevelRecorder.Score, 1, LevelRecorder.KillAllEnemy, LevelRecorder.PickAllMiBao, LevelRecorder.NoHurt, int.Parse( Data.scorereward ) );
                    BBase.MY.TaskEvent( BTaskData.TaskType.tpLevelFinished, BBase.MAP.CurrentLeve );
                    BBase.MY.TaskEvent( BTaskData.TaskType.tpLevelPass, BBase.MAP.CurrentLeve );
                    Settle();
                    BGCenter.ChangeState( BGState.gsSuccess );
                }
                else
                {
                    BGCenter.ChangeState( BGState.gsFaild );
                }
                base.BroadcastMessage( "RequestLevelEnd", SendMessageOptions.DontRequireReceiver );
                break;
            case GameModeType.gmtBonusLevel://抓红包模式
                if ( LevelState == BGLevelState.lsEnd )
                {
                    return;
                }
                LevelState = BGLevelState.lsEnd;
                LevelResult = _result;
                if ( LevelResult == BGLevelResultType.lrtSuccess )
                {
                    // Bonus mode skips Assess and the task events, so KillAllEnemy and
                    // PickAllMiBao are passed as the recorder already holds them.
                    BBase.MY.MyMap.CompleteMyLevel( BBase.MAP.CurrentLeve, 3, BGCenter.LEVEL.LevelRecorder.Score, 1, LevelRecorder.KillAllEnemy, LevelRecorder.PickAllMiBao, LevelRecorder.NoHurt, int.Parse( Data.scorereward ) );
                    Settle();
                    BGCenter.ChangeState( BGState.gsSuccess );
                }
                else
                {
                    BGCenter.ChangeState( BGState.gsFaild );
                }
                base.BroadcastMessage( "RequestLevelEnd", SendMessageOptions.DontRequireReceiver );
                break;

        }
        // Skipped by the guarded returns above, but a repeated End in unlimited or killing modes
        // still saves, because Unlimited's guard only leaves Unlimited.
        BBase.MY.Save();

    }

    /// <summary>
    /// 无限挑战或者连杀模式
    /// </summary>
    /// <param name="_result"></param>
    private void Unlimited( BGLevelResultType _result )
    {
        // Once-only: later calls leave LevelState and LevelResult as the first call set them.
        if ( LevelState == BGLevelState.lsEnd )
        {
            return;
        }
        LevelState = BGLevelState.lsEnd;
        LevelResult = _result;

        if ( LevelResult == BGLevelResultType.lrtSuccess )
        {
            // Success settles through the unlimited center instead of this level's recorder.
            BGCenter_Unlimited.UnlimitedCenter.UnlimitedSettle();
            BGCenter.ChangeState( BGState.gsSuccess );
        }
        else
        {
            BGCenter.ChangeState( BGState.gsFaild );
        }
        base.BroadcastMessage( "RequestLevelEnd", SendMessageOptions.DontRequireReceiver );

    }

    /// <summary>
    /// Turns recorder totals into the two reward flags. KillPercent times 100 must reach 100, so
    /// 0.995 gives 99.5 and KillAllEnemy false. MibaoCount is compared with the parsed rewardenemy
    /// of the current level; rewardenemy "3" with a count of 3 sets PickAllMiBao true.
    /// </summary>
    public void Assess()
    {
        mKillPercent = LevelRecorder.KillPercent;

        if ( mKillPercent * 100 >= 100 )
        {
            LevelRecorder.KillAllEnemy = true;
        }
        else
        {
            LevelRecorder.KillAllEnemy = false;
        }

        mKillMB = LevelRecorder.MibaoCount;

        if ( mKillMB >= int.Parse( BGCenter.LEVEL.Data.rewardenemy ) )
        {
            LevelRecorder.PickAllMiBao = true;
        }
        else
        {
            LevelRecorder.PickAllMiBao = false;
        }
    }


    /// <summary>
    /// 关卡结算
    /// </summary>
    void Settle()
    {

        // Only delegates; the recorder holds all the level totals being settled.
        LevelRecorder.Settle();
    }


    /// <summary>
    /// Clears the BAScense enter flag through both the setter and the field, settles and saves,
    /// then rolls the once, normal and star drops again and adds them to levelDrop. Any exception
    /// from the rolls or adds is caught and dropped, so the settle and save above still stand.
    /// </summary>
    void aggregate()
    {
        if ( BAScense.mInstance != null )
        {
            BAScense.mInstance.SetIsEnter( false );
            BAScense.mInstance.IsEnter = false;
        }

        Settle();
        BBase.MY.Save();

        try
        {
            if ( OnceDrop != null )
            {
                Once = OnceDrop.Drop();
            }
            if (Drop != null )
            {
                NDrop = Drop.Drop();
            }
            if ( StarDrop != null )
            {
                Star = StarDrop.Drop();
            }
            if ( levelDrop != null )
            {
                levelDrop.Drops.Add( BGlevelDrop.DropType.StarDrop, Star );
                levelDrop.Drops.Add( BGlevelDrop.DropType.OneDrop, Once );
                levelDrop.Drops.Add( BGlevelDrop.DropType.Drop, NDrop );
            }
        }
        catch
        {
        }

    }
}

#region 刷怪节点
/// 专用于关卡内刷怪节点
public class BGLevelHatch : MonoBehaviour
{
    public string ID = "1";

    /// <summary>
    /// 单位生成时间
    /// </summary>
    public float Duraion = 0.1f;

    /// <summary>
    /// Kept so OnDestroy can stop the runner.
    /// </summary>
    Coroutine CurCoroutine;

    /// <summary>
    /// 被动态加到池子里的单位单位名字
    /// </summary>
    List<string> mPool_UnitNames = new List<string>();
    /// <summary>
    /// 里面对应的单位返回时的调用者
    /// </summary>
    List<CALLBACK_OnUnitHatched> mPool_CallBack = new List<CALLBACK_OnUnitHatched>();

    /// <summary>
    /// Only queues the request; the clone is made later by the runner, at most one per Duraion.
    /// </summary>
    public void Hatch( string _name, CALLBACK_OnUnitHatched _on )
    {
        mPool_UnitNames.Add( _name );
        mPool_CallBack.Add( _on );
    }

    void Start()
    {
        CurCoroutine = StartCoroutine(HantchRunner());
    }
    /// <summary>
    /// Waits one frame, then each tick dequeues at most one name and callback and asks for a clone.
    /// Example: with Duraion 0.1 and five queued names, the requests go out over about half a
    /// second. An empty queue just waits for the next tick.
    /// </summary>
    IEnumerator HantchRunner()
    {
        yield return 0;

        string tString = string.Empty;
        CALLBACK_OnUnitHatched tCB = null;
        while ( true )
        {
            if ( mPool_UnitNames.Count > 0 )
            {
                tString = mPool_UnitNames[0];
                mPool_UnitNames.RemoveAt( 0 );

                tCB = mPool_CallBack[0];
                mPool_CallBack.RemoveAt( 0 );
                CALLBACK_OnUnitHatched tRequestCB = tCB;

                // The clone arrives in a callback, possibly after this hatch is gone; the captured
                // callback keeps each request paired with its own caller.
                BResourcesManager.GetCloneRes( "Unit", tString, ( _Data ) =>
                {
                    if ( _Data != null )
                    {
                        GameObject tObj = _Data.GetRes<Transform>().gameObject;

                        if ( tObj != null )
                        {
                            // Unity's null check is true once this component is destroyed; the
                            // clone is then destroyed at once, and the requester is not called
                            // because the destroyed object compares equal to null.
                            if ( this != null )
                            {
                                // The unit is placed at the hatch point with no local offset or
                                // rotation.
                                tObj.transform.parent = transform;
                                tObj.transform.localPosition = Vector3.zero;
                                tObj.transform.localRotation = Quaternion.identity;
                            }
                            else
                            {
                                DestroyImmediate( tObj );
                            }
                        }

                        if ( tRequestCB != null && tObj != null )
                        {
                            tRequestCB( tObj );
                        }
                    }

                } );

            }
            yield return new WaitForSeconds( Duraion );
        }

    }

    void OnDestroy()
    {
        if ( CurCoroutine != null )
        {
            StopCoroutine( CurCoroutine );
        }
    }

    /// <summary>
    /// Draws a small green sphere at the hatch so it can be seen in the scene view.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawSphere( this.transform.position, 0.1f );
    }

    /// <summary>
    /// Receives the cloned unit's GameObject once it has been placed under the hatch.
    /// </summary>
    public delegate void CALLBACK_OnUnitHatched( GameObject _new );

}
#endregion

#region 关卡回合节点
/// <summary>
/// Pairs a round number with a requesting node; the constructor leaves Sender null.
/// </summary>
public class BGLevelNodeRequester
{
    public int Round;
    public BGLevelNode Sender;
    public BGLevelNodeRequester( int _round )
    {
        Round = _round;
        Sender = null;
    }
}
/// <summary>
/// 主遍历关卡2.0节点
/// </summary>
public class BGLevelNode : MonoBehaviour
{
    /// <summary>
    /// 轮次
    /// </summary>
    public int RoundNo = 1;

    /// <summary>
    /// 当前节点是否有效可用
    /// </summary>
    public bool Avilable = false;

    /// <summary>
    /// 基本数据配置
    /// </summary>
    public BGLevelRoundInfo RoundInfo = null;

    /// <summary>
    /// 实际单位数据配置
    /// </summary>
    public IFUnit ArmyInfo = null;

    /// <summary>
    /// 刷新怪的模版单位 (废弃)
    /// </summary>
    public GameObject Mod_Unit = null;


    float temp;
    /// <summary>
    /// 刷怪前的延时
    /// </summary>
    public float Delay = 0f;

    /// <summary>
    /// 节点刷怪类型
    /// </summary>
    public LevelRoundType Key = LevelRoundType.rtNone;

    /// <summary>
    /// 刷怪个数
    /// </summary>
    public int Count = 1;

    /// <summary>
    /// 刷怪时间间隔
    /// </summary>
    public float Duration = 1.0f;


    /// <summary>
    /// 当前节点状态
    /// </summary>
    public BGLevelNodeState State = BGLevelNodeState.lnsInit;

    /// <summary>
    /// 生成实体刷新节点
    /// </summary>
    public BGLevelHatch Hatch;

    /// <summary>
    /// 已经刷了几个
    /// </summary>
    public int NowHatched;


    /// <summary>
    /// Validates the row step by step (army id, unit entry, born path, hatch); any missing piece
    /// returns early with Avilable still false, so Begin later ends the node at once. RoundInfo is
    /// stored before the unit lookup, so it can be set on a node that stays unavailable.
    /// </summary>
    public void Init( BGLevelRoundInfo _info )
    {

        if ( string.IsNullOrEmpty( _info.armyid ) )
        {
            return;
        }
        RoundInfo = _info;

        // Looks up the unit configuration by the row's army id; its res name is what the hatch
        // later clones.
        ArmyInfo = BCUnitDict.Instance[_info.armyid];
        if ( ArmyInfo == null )
        {
            return;
        }

        if ( !string.IsNullOrEmpty( ArmyInfo.res ) )
        {

        }

        if ( string.IsNullOrEmpty( _info.born ) )
        {
            return;
        }

        /// 获取刷新节点实体
        string tPath = _info.born;
        // The row's born value names the hatch point registered with BGHatchMan.
        Hatch = BGHatchMan.Instance[tPath];

        if ( Hatch == null )
        {
            return;
        }

        // Each setting is taken only when positive; otherwise the defaults stay (Count 1, RoundNo
        // 1, Delay 0, Duration 1.0). Example: a row count of 0 still spawns one unit.
        if ( _info.count > 0 )
        {
            Count = _info.count;
        }
        if ( _info.roundsID > 0 )
        {
            RoundNo = _info.roundsID;
        }
        if ( _info.delay > 0 )
        {
            Delay = _info.delay;
        }
        if ( _info.duration > 0 )
        {
            Duration = _info.duration;
        }

        // keynode is cast without a check, so values outside the enum become unnamed
        // LevelRoundType values. mOwner comes from Awake, so the node must already sit under a
        // BGLevelRound when Init runs.
        Key = (LevelRoundType)_info.keynode;
        if ( Key == LevelRoundType.rtFinnally )
        {
            mOwner.HaveBoss = true;
        }
        if ( Key == LevelRoundType.rtEventsNoede )
        {
            mOwner.EventsBegin = true;
        }

        Avilable = true;
    }

    /// <summary>
    /// Explicit values 11 and 15 must match the keynode numbers in the level table; rtKeyNode is 1
    /// and rtKillAll is 2.
    /// </summary>
    public enum LevelRoundType
    {
        rtNone = 0,
        rtKeyNode,
        rtKillAll,
        rtFinnally = 11,
        rtEventsNoede = 15,

    }

    protected BGLevelRound mOwner;
    void Awake()
    {
        // Finds a BGLevelRound on this object or any ancestor.
        mOwner = transform.GetComponentInParent<BGLevelRound>();
    }
    /// <summary>
    /// Waits Delay, queues Count spawn requests Duration apart, waits 0.1 s, then ends. Example:
    /// Delay 2, Count 3, Duration 1 queues at 2, 3 and 4 s and ends near 5.1 s. End follows the
    /// queueing, not the units actually appearing or dying.
    /// </summary>
    IEnumerator Runner()
    {
        yield return new WaitForSeconds( Delay );
        NowHatched = 0;
        while ( NowHatched < Count )
        {
            // Only queues the unit's res name on the hatch; the clone arrives later through
            // OnUnitHatched.
            Hatch.Hatch( ArmyInfo.res, OnUnitHatched );
            NowHatched++;
            yield return new WaitForSeconds( Duration );
        }

        yield return new WaitForSeconds( 0.1f );

        End();
    }



    /// <summary>
    /// 回调，用于放置Settle以及内容生成
    /// </summary>
    /// <param name="_new"></param>
    void OnUnitHatched( GameObject _new )
    {

        BUUnit BUHero = _new.GetComponent<BUUnit>();
        if ( BUHero != null )
        {
            BUHero.LoadInfo( ArmyInfo );
            BUHero.LoadAI( RoundInfo.ai );

            if (BUHero.Blood != null)
            {
                BKShowBloodVolume barGo = UnityEngine.Object.Instantiate( BUHero.Blood );

                barGo.transform.parent = GameObject.Find( "DTRoot_CombatScene" ).transform;
                barGo.transform.localRotation = new Quaternion( 0f , 0f , 0f , 0f );
                barGo.transform.localScale = Vector3.one;
                barGo.enemy = BUHero;
            }

            // The owning round receives both this node and the unit.
            mOwner.AddHatchUnit( this , BUHero );
        }
    }


    protected void RequestNodeActive()
    {
        Begin();
    }

    /// <summary>
    /// An unavailable node ends at once, which still reports key and final nodes to the round and
    /// destroys the node.
    /// </summary>
    public void Begin()
    {
        if ( Avilable == true )
        {
            State = BGLevelNodeState.lnsActive;
            StartCoroutine( Runner() );
        }
        else
        {
            End();
        }
    }

    /// <summary>
    /// 关卡结束请求
    /// </summary>
    protected void RequestLevelEnd()
    {
        StopAllCoroutines();
        State = BGLevelNodeState.lnsEnd;
    }

    /// <summary>
    /// Only key and final nodes ask the round whether it can end; every node then destroys its own
    /// GameObject.
    /// </summary>
    public void End()
    {
        State = BGLevelNodeState.lnsEnd;

        if ( Key == LevelRoundType.rtKeyNode || Key == LevelRoundType.rtFinnally )
        {
            mOwner.QueryEndFromNode( this );
        }

        Destroy( gameObject );
    }


}
#endregion

#region 单位拖杀回调
/// <summary>
/// 用于管理刷怪时候的生存周期
/// </summary>
public class BGLevelObject : MonoBehaviour
{
    /// <summary>
    /// 是否为boss
    /// </summary>
    public bool IsBoss;

    /// <summary>
    /// Multicast delegate; each SetCallBack adds another handler, so registering the same handler
    /// twice fires it twice.
    /// </summary>
    private CALLBACKUnitDead mOnDead;

    /// <summary>
    /// 注册回调
    /// </summary>
    /// <param name="_onDead"></param>
    public void SetCallBack( CALLBACKUnitDead _onDead )
    {
        // Null handlers are skipped.
        if ( _onDead != null)
            mOnDead += _onDead;
    }

    /// <summary>
    /// 单位生命周期没了
    /// </summary>
    void OnDisable()
    {
        if ( mOnDead != null )
        {
            mOnDead(this);
        }

        mOnDead = null;
    }

    /// <summary>
    /// Reuses an existing BGLevelObject if present, adds the callback and sets the boss flag on
    /// both this component and the object's BUEnemy, which must be on the same GameObject.
    /// </summary>
    public static BGLevelObject AddHatched( GameObject _ob, bool _isboss, CALLBACKUnitDead _callback )
    {
        BGLevelObject obj = _ob.GetComponent<BGLevelObject>();
        if ( obj == null ) {
            obj = _ob.AddComponent<BGLevelObject>();
        }
        obj.SetCallBack(_callback);
        obj.IsBoss = _isboss;

        var enemy = _ob.GetComponent<BUEnemy>();
        enemy.IsBoss = _isboss;

        return obj;
    }
}

#endregion
