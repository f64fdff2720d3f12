/*
 * Attribute arithmetic built from a flat point and a growth factor. PAAnnex holds one pair,
 * evaluates to Point * (1 + Factor), converts from a "point,factor" string or a bare float, and
 * adds pairs field by field. PAAnnexs maps each PAAnnexType to one such pair and fills itself from
 * a ';'-separated list read by NLIni. It writes the same form back in ToString, returns an empty
 * annex for absent types and sums two sets type by type.
 */
using System.Collections.Generic;
using NL;

/// <summary>
/// 定义敌人的成本属性
/// </summary>
[System.Serializable]
public struct PAAnnex
{

    //Value = 1.01
    //[ID]     下级   上级    结果           实际AP生效
    //11	    0,1	    0,1.21	1.4411	        1.4411
    //12	    0,0	    0,1.21	1.2100	        1.2100
    //14	    0,1	    0,0	    1.0100	        1.0100
    //21	    1,0	    1.21,1.21	1.4641	        2.6752
    //22	    0,1	    1.21,0	    1.2100	        2.4750
    //23	    0,1	    1.21,-0.5	0.6050	        1.8851
    //24	    1,0	    1.21,0.1	1.3310	        2.7312
    //26	    1,0	    0,0	        1.0100	        2.0100
    //31	    1,0.5	1.21,1.21	1.4641	        3.8991
    //32	    0,0	    1.21,0	    1.2100	        2.4750
    //33	    0,1.01   1.21,1.21	1.4641	        2.8652
    //34	    1,0.01  1.21,-0.5	0.6050	        2.8794
    //35	    1,0	    1.21,0.1	1.3310	        3.5810
    //36	    1,1	    0,-0.5	    0.5000	        3.0300
    //
    //41	    0,1.5	1.21,1.21	1.4641	        4.5402
    //42	    1,2	    1.21,0	    1.2100	        5.6200
    //43	    0,1.01   1.21,1.1	1.4641	        2.9604

    //点附加值
    public float Point;
    //比例
    public float Factor;
    
    public PAAnnex(float p, float f)
    {
        Point = p;
        Factor = f;
    }
    //带增幅后的数值
    public float Value
    {
        // E.g. Point 10 and Factor 0.2 give 12; Factor 0 leaves the point unchanged and Factor -1
        // gives 0.
        get { return Point * (1 + Factor); }
    }

    public override string ToString()
    {
        return string.Format("{0},{1}", Point, Factor);
    }

    public static PAAnnex Enmpty
    {
        // All-zero pair, so its Value is 0.
        get { return new PAAnnex(); }
    }

    public static PAAnnex NewPoint(float p)
    {
        return new PAAnnex() { Point = p, Factor = 0 };
    }

    public static PAAnnex NewFactor(float f)
    {
        return new PAAnnex() { Point = 0, Factor = f };
    }

    public static implicit operator PAAnnex(string annex)
    {
        // Missing or unparseable parts stay 0, e.g. "5" gives (5, 0) and "5,0.1" gives (5, 0.1).
        string[] _args = annex.Split(new char[] { ',' });
        float _point = 0;
        float _factor = 0;
        if (_args.Length > 0) float.TryParse(_args[0], out _point);
        if (_args.Length > 1) float.TryParse(_args[1], out _factor);
        return new PAAnnex(_point, _factor);
    }

    public static implicit operator PAAnnex(float p)
    {
        return new PAAnnex(p, 0);
    }

    public static implicit operator float(PAAnnex AX)
    {
        // Lets an annex be used wherever a float is expected, through Value.
        return AX.Value;
    }

    public static PAAnnex operator +(PAAnnex A, PAAnnex B)
    {
        // Points and factors add separately, so (10, 0.1) + (5, 0.2) is (15, 0.3), whose Value
        // 19.5 differs from 17, the sum of the two Values 11 and 6.
        return new PAAnnex() { Point = A.Point + B.Point, Factor = A.Factor + B.Factor };
    }
}

/// <summary>
/// 单位属性类
/// </summary>
[System.Serializable]
public class PAAnnexs
{
    /// <summary>
    /// Holds at most one annex per type.
    /// </summary>
    private Dictionary<PAAnnexType, PAAnnex> mAnnexs = new Dictionary<PAAnnexType, PAAnnex>();
    /// <summary>
    /// 初始化属性，创建的时候是空的。
    /// </summary>
    public PAAnnexs()
    {
        
    }

    public PAAnnexs(PAAnnexType t, float p, float f)
    {
        this[t] = new PAAnnex(p, f);
    }

    public PAAnnexs(string axstr)
    {
        // Null or empty input leaves the set empty, and entries whose key is not a positive
        // integer are skipped.
        if (string.IsNullOrEmpty(axstr)) return;
        NLIni ini = new NLIni(axstr, ';');
        foreach (KeyValuePair<string, nill> _kv in ini.AsArray)
        {
            int _axkey = 0;
            int.TryParse(_kv.Key, out _axkey);
            if (_axkey > 0)
            {
                PAAnnexType _t = (PAAnnexType)_axkey;
                PAAnnex _ax = _kv.Value.AsString;
                // Dictionary.Add throws if the list yields the same type twice, whereas the
                // indexer setter overwrites.
                mAnnexs.Add(_t, _ax);
            }
        }
    }
    public static int mNowNewID = 0x00ff0000;
    /// <summary>
    /// Pre-increment, so each read returns a value one above the last.
    /// </summary>
    public static int NEWID { get { return ++mNowNewID; } }

    public override string ToString()
    {
        NLIni ini = new NLIni();
        foreach (PAAnnexType key in mAnnexs.Keys)
        {
            // Keys are written as their integer values, matching what the string constructor reads
            // back.
            ini[((int)key).ToString()] = mAnnexs[key].ToString();
        }
        return ini.ToString(';');
    }

    /// <summary>
    /// 静态的结果
    /// </summary>
    public PAAnnex this[PAAnnexType t]
    {
        get
        {
            // Absent types read as the empty annex instead of throwing.
            if (mAnnexs.ContainsKey(t)) return mAnnexs[t];
            return PAAnnex.Enmpty;
        }
        set
        {
            if (mAnnexs.ContainsKey(t))
                mAnnexs[t] = value;
            else
            {
                mAnnexs.Add(t, value);
            }
        }
    }

    /// <summary>
    /// 清空当前单位的所有属性
    /// </summary>
    public void Clear()
    {
        mAnnexs = new Dictionary<PAAnnexType, PAAnnex>();
        mAnnexs.Clear();
    }


    /// <summary>
    /// Removing an absent type does nothing.
    /// </summary>
    public void Clear(PAAnnexType t)
    {
        if (mAnnexs.ContainsKey(t)) mAnnexs.Remove(t);
    }

    /// <summary>
    /// 属性相加
    /// </summary>
    /// <param name="A">The first object</param>
    /// <param name="B">The second object</param>
    /// <returns>A PAAnnexs.object</returns>
    public static PAAnnexs operator +(PAAnnexs A, PAAnnexs B)
    {
        PAAnnexs _temp = new PAAnnexs();
        // Every enum value gets an entry in the result, including types absent from both sides,
        // which become empty annexes.
        foreach (PAAnnexType t in System.Enum.GetValues(typeof(PAAnnexType)))
        {
            _temp[t] = A[t] + B[t];
        }
        return _temp;
    }
}
