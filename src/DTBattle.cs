/*
 * Battle HUD. Start zeroes the score, kill, star and current-gift counters and takes the gift goal
 * from the level data. Each physics step copies live values from the level, or from the
 * unlimited-mode center, into those counters, and OnEnable starts the fighting music.
 */
using UnityEngine;
using NL.U3D.UI.WindowFram;

public class DTBattle : DeskTop
{
    public BUIComFillHp HpFill;
    public BUIComFillEnergy EnergyFill;
    public BUIRockNum_Text ScoreText;
    public BUIRockNum_Text EnemyKill;
    public BUIRockNum_Text StarCount;
    public BUIRockNum_Text GiftCountCur;
    public BUIRockNum_Text GiftCountMax;
    void Awake()
    {
    
    }
    protected new void OnEnable()
    {
        ICMusicPlayer.PlayFighting();
    }
    public void Close()
    {
        if(this.gameObject.activeInHierarchy)
            this.gameObject.SetActive(false);
    }
    void Start ()
    {
        if (ScoreText != null)
        {
            ScoreText.Num = 0;
        }
        if (EnemyKill != null)
        {
            EnemyKill.Num = 0;
        }
        if (StarCount != null)
        {
            StarCount.Num = 0;
        }
        if (GiftCountCur != null)
        {
            GiftCountCur.Num = 0;
        }
        if (GiftCountMax != null && BGCenter.LEVEL != null)
        {
            int giftGoal = 0;
            // rewardenemy is stored as text; a value that doesn't parse as an integer shows a goal
            // of 0.
            if (int.TryParse(BGCenter.LEVEL.Data.rewardenemy, out giftGoal))
            {
                GiftCountMax.Num = giftGoal;
            }
            else
            {
                GiftCountMax.Num = 0;
            }
        }
	}

    /// <summary>
    /// Polling in FixedUpdate ties the HUD refresh rate to the physics step rather than to the
    /// frame rate.
    /// </summary>
    void FixedUpdate()
    {
        // In unlimited mode the score comes from the unlimited center and the level score is not
        // used.
        if (!BGCenter.CENTER.IsUnlimitLevel)
        {
            if (BGCenter.LEVEL != null && ScoreText != null)
            {
                ScoreText.Num = BGCenter.LEVEL.LevelScore;
            }
        }
        else if (ScoreText != null)
        {
            ScoreText.Num = BGCenter_Unlimited.UnlimitedCenter.CurrentUnilimtedScore;
        }
        if (BGCenter.LEVEL != null && BGCenter.LEVEL.LevelRecorder != null)
        {
            var recorder = BGCenter.LEVEL.LevelRecorder;
            if (EnemyKill != null)
            {
                // The recorder value is cast to int, so any fraction is dropped.
                EnemyKill.Num = (int)recorder[BGLevelRecordType.rtEnemyKilled];
            }
            if (StarCount != null)
            {
                StarCount.Num = recorder.StarCount;
            }
            if (GiftCountCur != null)
            {
                GiftCountCur.Num = recorder.MibaoCount;
            }
        }
    }
}
