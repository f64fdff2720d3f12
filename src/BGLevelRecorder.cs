/*
 * Collects a level's score and event tallies for star rating. Callers post events through
 * AddRecord, which only queues a ReportItem. FixedUpdate drains that queue through HandlePoolItem,
 * which sums points per record type, counts pickups and kills by numeric ID and tracks the kill
 * combo. The read-only properties derive stars, hurt and kill ratios and the final score from
 * those sums, so a posted event shows up in them only after the next FixedUpdate. Settle closes
 * the recorder to further input.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// this class is an new model of level record
/// </summary>
public class BGLevelRecorder : BASub<BGLevel>
{
    /// <summary>
    /// Running sum of points per record type; a type never reported reads as 0 through the indexer.
    /// </summary>
    protected Dictionary<BGLevelRecordType, float> mRecorder = new Dictionary<BGLevelRecordType, float>();
    protected Dictionary<int, int> mPicks = new Dictionary<int, int>();
    protected Dictionary<int, int> mKills = new Dictionary<int, int>();
    protected float mBaseScore = 0.0f;
    protected float mFinnalScore = 0.0f;
    protected float mMaxHP = 0f;

    protected List<ReportItem> mReportPool = new List<ReportItem>();

    public int Combo = 0;
    public BGAppraiseType MaxAppr;
    public int MibaoCount = 0;
    public bool KillAllEnemy = false;
    public bool PickAllMiBao = false;

    /// <summary>
    /// open or closed for record for input
    /// </summary>
    public bool Opened = true;

    public bool NoHurt = true;

    public int StarCount { get { return ReportPickCount(BDepot.StarID); } }

    /// <summary>
    /// how many damged by mobs,float 0~1
    /// to determin the star get 
    /// </summary>
    public float HurtPercent
    {
        get
        {
            float fHurt = 0f;
            // Damage up to half of max HP is free, and only the excess is measured against the
            // other half. With max HP 100 and 70 hurt: (0.01 + 20) / (0.01 + 50) ≈ 0.4; at 50 hurt
            // or less the result is about 0.0002. The 0.01 terms keep the division defined when
            // max HP is 0.
            if (this[BGLevelRecordType.rtHeroHurt] < mMaxHP * 0.5f)
                fHurt = 0;
            else
                fHurt = this[BGLevelRecordType.rtHeroHurt] - mMaxHP * 0.5f;

            return (0.01f + fHurt) / (0.01f + mMaxHP * 0.5f);
        }
    }

    /// <summary>
    /// how clean the mobs
    /// to determin star get
    /// </summary>
    public float KillPercent { get { return (0.01f + this[BGLevelRecordType.rtEnemyKilled]) / (0.01f + this[BGLevelRecordType.rtEnemy]); } }

    public float mEnemyCount = 0;
    public float mKilled = 0;
    public float mEscape = 0;
    public float mHrut = 0;


    /// <summary>
    /// Supplies the max HP that HurtPercent measures against; until this is called mMaxHP is 0.
    /// </summary>
    public void Registr(BUHero _hero)
    {
        mMaxHP = _hero.MaxHP;
    }

    #region props

    public int KillingEnemyCount
    {
        get
        {
            return (int)this[BGLevelRecordType.rtEnemyKilled];
        }
    }
    public int BaseScore
    {
        get
        {
            return (int)mBaseScore;
        }
    }

    public int Score 
    {
        get
        {
            // Each collected star adds one percent: base 200 with 10 stars gives 200 * 1.1 = 220,
            // truncated to int.
            return (int)(mBaseScore * (1 + StarCount / 100f));
        }
    }

    public float this[BGLevelRecordType _type]
    {
        get
        {
            if (mRecorder.ContainsKey(_type))
                return mRecorder[_type];
            return 0;
        }
    }

    #endregion

    public void AddScore(float _d)
    {
        // Once Settle has closed the recorder, score changes are dropped.
        if (Opened == false) return;
        mBaseScore += _d;
    }


    public void AddRecord(BGLevelRecordType _type, float _point)
    {
        if (Opened == false) return;
        AddRecord(_type, _point,string.Empty);
    }

    public void AddRecord(BGLevelRecordType _type, float _point, string _ID)
    {
        if (Opened == false) return;
        // The item is only queued here; the sums change when FixedUpdate processes it.
        mReportPool.Add(new ReportItem(_type, _point, _ID));
    }

    /// <summary>
    /// settlement all data
    /// </summary>
    public void Settle()
    {
        // This only blocks new input; items already queued are still applied by the next
        // FixedUpdate.
        Opened = false;
    }

    #region process

    public int ReportKillCount(int _id)
    {
        if (mKills.ContainsKey(_id))
            return mKills[_id];
        return 0;
    }

    public int ReportPickCount(int _id)
    {
        if (mPicks.ContainsKey(_id))
            return mPicks[_id];
        return 0;
    }

    void HandlePoolItem(ReportItem _item)
    {
        BGLevelRecordType _type = _item.Type;
        float _point = _item.Point;
        string _ID = _item.ID;

        if (mRecorder.ContainsKey(_type))
        {
            mRecorder[_type] += _point;
        }
        else
            mRecorder.Add(_type, _point);

        int iID = 0;
        // A missing or non-numeric ID parses to 0. ID-less pickups are therefore counted under key
        // 0, and ID-less kills are not counted per ID.
        int.TryParse(_ID,out iID);

        if (_type == BGLevelRecordType.rtDropPick)
        {
            AddPick(iID, (int)_point);
        }

        if (_type == BGLevelRecordType.rtEnemyKilled)
        {
            Combo++;

            // Every kill extends the combo and asks the appraiser for a rating; MaxAppr keeps the
            // highest rating reached, and an escape resets the combo to 0.
            BGAppraiseType NappType =  BGCenter.Appraise.ShowCombo(Combo);
            if (NappType > MaxAppr) MaxAppr = NappType;

            if (iID > 0)
            {
                AddKill(iID, 1);
            }
        }

        if (_type == BGLevelRecordType.rtEnemyEscape)
        {
            Combo = 0;
        }
    }

    void AddPick(int _id, int _count)
    {
        if (mPicks.ContainsKey(_id))
        {
            mPicks[_id] += _count;
        }
        else
            mPicks.Add(_id, _count);
    }

    void AddKill(int _id, int _count)
    {
        // An ID ending in 99, such as 1099, also adds one to MibaoCount for each kill.
        if ((_id % 100) == 99) MibaoCount++;
        if (mKills.ContainsKey(_id))
        {
            mKills[_id] += _count;
        }
        else
            mKills.Add(_id, _count);
    }

    #endregion

    void FixedUpdate()
    {
        if(mEnemyCount != this[BGLevelRecordType.rtEnemy])
        {
            mEnemyCount = this[BGLevelRecordType.rtEnemy];
        }

        // Mirrors the current sums into public fields on every physics step.
        mKilled = this[BGLevelRecordType.rtEnemyKilled];
        mEscape = this[BGLevelRecordType.rtEnemyEscape];
        mHrut = this[BGLevelRecordType.rtHeroHurt];

        // change state
        if (mReportPool.Count > 0)
        {
            // Queued items are applied in posting order and the queue is then emptied, so no item
            // is applied twice.
            foreach (ReportItem _item in mReportPool)
            {
                HandlePoolItem(_item);
            }
            mReportPool.Clear();
        }
    }


    #region static

    public static BGLevelRecorder AddRecorder(BGLevel _owner)
    {
        // Creates a child object under the level and gives it the recorder component.
        GameObject _tmpGo = new GameObject("LevelRecorder");
        _tmpGo.transform.SetParent(_owner.transform);
        return _tmpGo.AddComponent<BGLevelRecorder>();
    }

    #endregion

    #region class

    public struct ReportItem
    {
        public BGLevelRecordType Type;
        public float Point;
        public string ID;

        public ReportItem(BGLevelRecordType _type, float _point, string _ID)
        {
            Type = _type;
            Point = _point;
            ID = _ID;
        }
    }

    #endregion
}
