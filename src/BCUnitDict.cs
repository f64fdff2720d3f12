/*
 * Resolves a numeric unit id to its info by choosing one of several unit tables from the id's
 * range and the current game mode.
 */
using UnityEngine;

public class BCUnitDict : MonoBehaviour
{
    public BCEnemyInfo Enemy;    
    public BCBossInfo Boss;
    public BCHeroInfo Hero;
    public BCUnlimitEnemyInfo UnilimitEnemy;//无尽模式下怪物
    public BCKillingEnemyInfo KillingEnemy;//死亡冲锋模式下怪物
    //static
    public static BCUnitDict Instance;

    void Awake()
    {
        // The last instance to awake becomes the shared one.
        Instance = this;
    }

    public IFUnit this[string _id]
    {
        get { return GetInfoByID(_id); }
    }

    /// <summary>
    /// Example: "250" reads Boss, "1500" in gmtKillingBattle reads KillingEnemy, and "abc" or "0"
    /// returns null because TryParse leaves 0.
    /// </summary>
    public IFUnit GetInfoByID(string _id)
    {        
        int i = 0;
        int.TryParse(_id, out i);
        if (i <= 0)
            return null;
        IFUnit _Info = null;
        if( i < 1000)//boss;
        {
            _Info = Boss[_id];
        }
        else if (i < int.MaxValue && BGCenter.CENTER != null)//Enemy;
        {
            // For ids of 1000 and up the game mode picks the table; a missing BGCenter.CENTER or
            // an unassigned table leaves the result null.
            switch(BGCenter.CENTER.GModeState)
            {
                case GameModeType.gmtUnlimitLevel:              
                    if (UnilimitEnemy != null)
                    {                       
                        _Info = UnilimitEnemy[_id];
                    }
                    break;
                case GameModeType.gmtKillingBattle:            
                    if (KillingEnemy != null)
                    {                      
                        _Info = KillingEnemy[_id];
                    }
                    break;
                default:
                    if (Enemy != null)
                    {
                        _Info = Enemy[_id];
                    }
                    break;
            }                  
        }
        
        return _Info;
    }
}
