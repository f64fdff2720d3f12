/*
 * Drop that flies out, drifts and is pulled toward the hero. OnEnable runs Prepareruner, which
 * swings the loot along a curve to its target, switches it to floating, allows eating and calls
 * Spilte to break a large stack into up to two extra drops. Update then moves it by state: lsFloat
 * drifts with random wind and lsMagneted accelerates toward the hero. A distance check every 0.2
 * to 0.5 seconds switches the loot to lsMagneted whenever the hero is inside MagnetSize.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// magnet
/// </summary>
public class BGLoot_Magnet : BGLoot
{
    public enum LootState
    {
        lsNone, lsPrepare, lsFloat, lsMagneted
    }

    public LootState State;
    public AnimationCurve SpliteCurve;
    public int MaxCount = 2;
    public float SpilteTime = 0.2f;


    public float Wind = 0.5f;
    public float FloatSpeed = 1.0f;
    public float FloatRange = 0.3f;
    public float MagnetSize = 4.0f;
    public float MagnetG = 800f;

    Vector2 _FloatSpeed = Vector2.zero;
    private Vector3 _Opos;
    private float _nextwindtime;
    private Vector2 _winspd;
    private float _nextRedir;
    private Vector2 _magnetDir;
    private float _magnetSpeed;
    private float _nextDetect;


    protected override void OnInited(Vector3 _pos)
    {
        mDestPos = _pos;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Size grows with stack count toward 1: a count of 1 gives 0.2 + 0.8 * 1/2 = 0.6, and a
        // count of 3 gives 0.8.
        StartCoroutine(Prepareruner(mDestPos, 0.2f + 0.8f * Data.Count / (Data.Count + 1)));
    }
   
    IEnumerator Prepareruner(Vector3 _denst,float _size)
    {
        transform.localRotation = Quaternion.AngleAxis(Random.Range(5f, 20f), Vector3.right) *
                                    Quaternion.AngleAxis(Random.Range(5f, 20f), Vector3.up);
        State = LootState.lsPrepare;
        float _begin = Time.time;
        Vector3 _beginpos = mTrans.position;
        Vector3 _dir = (_denst - mTrans.position).normalized;

        float _percent = 0f;
        do
        {
            // SpliteCurve maps the elapsed fraction of SpilteTime to both path progress and scale.
            // The loop ends once 90% has passed, and the final position and size are then set
            // exactly.
            float _factor = SpliteCurve.Evaluate(_percent);
            if (_percent > 1f) _factor = 1.0f;

            mTrans.position = Vector3.Slerp(_beginpos, _denst, _factor);
            mTrans.localScale = Vector3.one * _factor * _size;
            _percent = (Time.time - _begin) / SpilteTime;
            yield return 1;
        } while (_percent < 0.9f);

        mTrans.position = _denst;
        mTrans.localScale = Vector3.one * _size;
        yield return 1;
        _Opos = mTrans.position;

        State = LootState.lsFloat;
        // Eating becomes possible only after the fly-out has finished.
        CanEat = true;
        yield return 1;

        Spilte();
        yield return 1;
    }

    /// <summary>
    /// spilte to another
    /// </summary>
    void Spilte()
    {
        if(MOD == null)
            MOD = gameObject;
        // Stacks of MaxCount or fewer stay whole.
        if (Data.Count <= MaxCount)
            return;

        // Random.Range with int arguments excludes the upper bound, so with MaxCount 2 this drop
        // keeps 1. The rest is split in two: a count of 8 keeps 1, giving c1 = 3 and c2 = 4. Each
        // part becomes a pooled copy of MOD placed on opposite sides along _dir.
        int mult = Random.Range(1, MaxCount);
        int c1 = (Data.Count - mult) / 2;
        int c2 = Data.Count - mult - c1;

        Data.Count = mult;

        Vector3 _dir = new Vector3(Random.Range(-3.0f, 3.0f), Random.Range(-0.5f, 0.5f), 0f).normalized;

        if (c1 > 0)
        {
            GameObject iGo = BPoolMan.POOL["Drop"].Create(MOD);

            BGLoot _ld = iGo.GetComponent<BGLoot>();
            _ld.transform.SetParent(transform.parent);
            _ld.transform.position = transform.position;

            Vector3 _pos1 = transform.position + _dir * Random.Range(0.1f, 0.5f);
            _ld.Init(new BDItemData(Data.ID, c1), MOD, _pos1);
        }

        if (c2 > 0)
        {
            GameObject iGo = BPoolMan.POOL["Drop"].Create(MOD);

            BGLoot _ld = iGo.GetComponent<BGLoot>();
            _ld.transform.SetParent(transform.parent);
            _ld.transform.position = transform.position;
            _ld.Data.Count = c1;
            Vector3 _pos2 = transform.position + _dir * -1 * Random.Range(0.1f, 0.5f);
            _ld.Init(new BDItemData(Data.ID, c2), MOD, _pos2);
        }

        // Rescales this drop to its reduced count with the same size rule as OnEnable.
        transform.localScale = (0.2f + 0.8f * Data.Count / (Data.Count + 1)) * Vector3.one;
    }

    /// <summary>
    /// flot up or down,wind effect.
    /// </summary>
    void FloatUp()
    {
        if(Time.time > _nextwindtime)
        {
            // Every 0.3 to 0.6 seconds a new wind acceleration is chosen: a random direction minus
            // the current drift direction, scaled by Wind, so it pushes against the present drift.
            _winspd = (Random.insideUnitCircle.normalized - _FloatSpeed.normalized)*Wind;
            _nextwindtime = Time.time + Random.Range(0.3f, 0.6f);
        }

        _FloatSpeed += _winspd * Time.deltaTime;
        mTrans.position += (Vector3)_FloatSpeed * Time.deltaTime;
        // A constant downward drift of FloatSpeed per second is added on top of the wind.
        mTrans.position += Vector3.down * FloatSpeed * Time.deltaTime;
    }

    void MagnetUp()
    {
        if (BBase.MY == null||BBase.MY.MyHero==null)
            return;

        // Outside MagnetSize the loot falls back to lsPrepare, a state in which Update neither
        // floats nor pulls it.
        if (DistanceHero > MagnetSize)
        {
            State = LootState.lsPrepare;
            return;
        }

        if (Time.time > _nextRedir)
        {
            _magnetDir = (BBase.MY.MyHero.transform.position - mTrans.position).normalized;
            _nextwindtime = Time.time + Random.Range(0.1f, 0.4f);
        }

        // Pull acceleration falls with squared distance: with MagnetG 800 at 2 units it is 800 / 5
        // = 160 per second squared. Speed is capped at 25 units per second.
        float _aspd = (MagnetG) / (1 + (DistanceHero * DistanceHero));
        _magnetSpeed += Time.deltaTime * _aspd;
        if (_magnetSpeed > 25)
            _magnetSpeed = 25;
        mTrans.position += _magnetSpeed * Time.deltaTime * (Vector3)_magnetDir;
    }

    protected override void Update()
    {
        base.Update();

        if(Time.time > _nextDetect)
        {
            if (DistanceHero < MagnetSize)
            {
                // Each new capture restarts the pull from zero speed.
                _magnetSpeed = 0f;
                State = LootState.lsMagneted;
            }
            _nextDetect = Time.time + Random.Range(0.2f, 0.5f);
        }

        if (State == LootState.lsFloat)
        {
            FloatUp();
        }
        else if (State == LootState.lsMagneted)
        {
            MagnetUp();
        }
    }
    
}
