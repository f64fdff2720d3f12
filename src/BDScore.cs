/*
 * Collects per-level counters through the Set methods: stars, treasures, kills, lost health and
 * base score. ScorePer later turns a final Score into bonus parts. The last BDScore to run Awake
 * is reachable as the static instance. ScorePer scales Score by a star rate, a treasure rate, a
 * fixed kill rate and a no-damage rate, and the read-only properties then expose the parts.
 * Nothing here resets the counters, so they keep adding up for the life of the component.
 */
using UnityEngine;


public class BDScore : MonoBehaviour
{
    public enum State
    {
       Special_one,
       Special_two,
       Special_three,
       Special_four,
       None
    }
    public  int BaseScore
    {
        get
        {
            return BaseScores;
        }

    }
    public int cimeliaScor
    {
        get
        {
            return cimeliaScore;
        }

    }
    public int StarScoreS
    {
        get
        {
            return StarScore;
        }

    }
    public int KillScor
    {
        get
        {
            return KillScore;
        }

    }
    public int NonHurtScore
    {
        get
        {
            return stNonHurtScore;

        }

    }
    public int cimeliCounts
    {
        get
        {
            return cimeliCount;
            
        }
    }
    public int StarCount
    {
        get
        {
            return NowStar;
        }
        set
        {
            NowStar = value;
        }
    }
    public int LoseHps
    {
        get
        {
            return Losehp;
        }
        set {

            Losehp = value;
        }
    }
    public int KillEnemy
    {
        get
        {
            return NowKillEnemy;

        }
    }
    int BaseScores = 0;
    int cimeliaScore = 0;
    int StarScore = 0;
    int KillScore = 0;
    int stNonHurtScore = 0;
    int cimeliCount = 0;


    public bool NoperfectEndGame;
    public int Score;
    private int NowStar ; 
    private int Losehp ; 
    private int NowKillEnemy ; 

    private int  MaxSrar;
    private int MaxKillEnemy; 
    
    public State _State;
    //攻击无伤
    float NoHurtPer = 0.0f;
    //击败敌人
    float KillPer = 0.0f;
    //获得宝物
    float CimeliasPer = 0.0f;
    //花费宝石
    
    int ExpenseStar = 0;
    float StarAddPercentage = 0;

    public static BDScore instance;
    public void Awake()
    {
        instance = this;

    }
    /// <summary>
    /// Call once Score is final. It overwrites every breakdown field, including cimeliaScore.
    /// The switch below reads the collected treasure count.
    /// </summary>
    public void ScorePer()
    {
        // The three checks run in order and a later one overrides an earlier one, so the highest
        // threshold passed wins: 120 stars gives 0.02 and 151 gives 0.04. With 50 or fewer stars
        // the rate keeps its previous value, which is 0 on first use.
        if (StarCount > 50)
        {

            StarAddPercentage = 0.01f;
            
        }
        if (StarCount > 100)
        {
            StarAddPercentage = 0.02f;

        }
        if (StarCount > 150)
        {
            StarAddPercentage = 0.04f;
        }

        // This reads the collected treasure count; 0 or more than 4 falls to
        // the default.
        switch (cimeliCount)
        {
            case 1:
                    CimeliasPer = 0.01f;
                break;
            case 2 :
                    CimeliasPer = 0.02f;
                break;
            case 3 :
                    CimeliasPer = 0.01f;
                break;
            case 4 :
                    CimeliasPer = 0.01f;
                break;
            default:
                    CimeliasPer = 0.01f;
                break;
        }
        KillPer = 0.1f;

        if (NoperfectEndGame)
        {
            NoHurtPer = 0.0f;

        }
        else {
            NoHurtPer = 0.2f;
        }


        // Example: Score 1000, 120 stars, two treasures and NoperfectEndGame false give
        // cimeliaScore 20, StarScore 20, KillScore 100 and stNonHurtScore 200. Each int cast drops
        // the fraction.
        BaseScores = Score;
        cimeliaScore = (int)(Score * CimeliasPer);
        StarScore = (int)(Score * StarAddPercentage);

        KillScore = (int)(Score * KillPer);
        stNonHurtScore = (int)(Score * NoHurtPer);

    }
    /// <summary>
    /// The State argument is not read, and each call adds exactly one. SetMibao, SetScore(State)
    /// and SetKill work the same way on their own counters.
    /// </summary>
    public void SetStar(State _temp)
    {
        int cout = 1;
        NowStar += cout;

    }
    public void SetMibao(State _temp)
    {
        int cout = 1;

        cimeliCount += cout;

    }
    public void SetScore(State _temp)
    {
        int cout = 1;
        BaseScores += cout;
    }
    /// <summary>
    /// Adds any amount, negative included, to BaseScores, but ScorePer replaces BaseScores with
    /// Score.
    /// </summary>
    public void SetScore(State _temp,int _cout)
  {
        BaseScores += _cout;
  }   
    public void SetKill (State _temp )
    {
        int cout = 1;

        NowKillEnemy += cout;
    }

    /// <summary>
    /// Adds through the LoseHps setter and returns the running total of lost health.
    /// </summary>
    public int SetLosehp(int _hp)
    {
        LoseHps += _hp;
        return LoseHps ;
    }
    public enum EvaState
    {
        ES_None = 0,
        ES_Good = 1,
        ES_Nice = 2,
        ES_Great = 3,
        ES_Super = 4,
        ES_Excellent = 5,
    };
    EvaState evaState = EvaState.ES_None;

};
