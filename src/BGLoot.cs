/*
 * Base behaviour for a pickup dropped on the battlefield. Each frame, Update measures the distance
 * from the player's hero to the loot. Once eating is allowed and the hero is within EatSize,
 * LootEat plays the pickup sound, hands Data to the hero and deactivates the object. Subclasses
 * change placement through OnInited and the aftermath of eating through OnEadted.
 */
using UnityEngine;

/// <summary>
/// ver2 - loot item base.
/// 战场掉落物，包括道具，金币，宝箱等
/// </summary>
public class BGLoot : MonoBehaviour
{
    public BDItemData Data;
    public float EatSize = 0.5f;

    protected GameObject MOD;
    protected Transform mTrans;

    protected bool CanEat = false;
    protected float DistanceHero = 0f;
    protected Vector3 mDestPos;

    public ICSoundEFF Mod_Sound_Eat;
    protected bool mInited = false;

    protected virtual void OnEnable()
    {
        mTrans = transform;
        // Without a prior Init the target is the current position; a loot that has been through
        // Init keeps the position it was given.
        if (mInited == false)
            mDestPos = transform.position;
    }

    protected virtual void OnDisable()
    {
    }

    protected virtual void Update()
    {
        if(BBase.MY != null && BBase.MY.MyHero != null)
        {
            DistanceHero = Vector3.Distance(BBase.MY.MyHero.transform.position, mTrans.position);

            if (CanEat == true)
                if (DistanceHero < EatSize)
                    LootEat(BBase.MY.MyHero);
        }
        else
            DistanceHero = float.MaxValue;
    }

    #region init

    public void Init(BDItemData _item,GameObject _MOD,Vector3 _pos)
    {
        Data = _item;
        MOD = _MOD;
        mDestPos = _pos;
        mInited = true;
        OnInited(_pos);
    }

    protected virtual void OnInited(Vector3 _pos)
    {
        // The base loot is placed directly at its target and can be eaten right after Init.
        CanEat = true;
        transform.position = _pos;
    }

    #endregion

    public void LootEat(BUHero _who)
    {
        if (Mod_Sound_Eat != null)
            ICSpeaker.SOUND.PlaySound(Mod_Sound_Eat);

        if (BBase.MY != null && BBase.MY.MyHero != null)
        {
            BBase.MY.MyHero.OnLevelDropEat(Data);
        }

        OnEadted(_who);
    }

    protected virtual void OnEadted(BUHero _who)
    {
        gameObject.SetActive(false);
    }
}
