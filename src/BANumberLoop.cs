/*
 * Parses a list of numbers and hands them out one per read of Num, going round in a repeating
 * cycle.
 */
using UnityEngine;
using System;

public class BANumberLoop
{
    public BANumberLoop(string _Nums,float _default)
    {
        if (!string.IsNullOrEmpty(_Nums))
        {
            // Semicolons and the full-width comma and semicolon are all turned into plain commas,
            // so any mix of them splits alike.
            _Nums = _Nums.Replace(";", ",");
            _Nums = _Nums.Replace("，", ",");
            _Nums = _Nums.Replace("；", ",");
            string[] _ns = _Nums.Split(new char[] { ',' });
            if (_ns.Length > 0)
            {
                mNums = new float[_ns.Length];
                for (int _i = 0; _i < _ns.Length; _i++)
                {
                    // A part that fails to parse takes _default: "1;x,3" with default 0 gives [1,
                    // 0, 3].
                    float _n = _default;
                    if (float.TryParse(_ns[_i], out _n))
                    {
                        mNums[_i] = _n;
                    }
                    else//致命性解析失败时使用指定值
                    {
                        mNums[_i] = _default;
                    }
                }
            }
        }
        // A null or empty input leaves the array unset, so it falls back to a single-element array
        // holding _default.
        if (mNums == null || mNums.Length < 1)
        {
            mNums = new float[] { _default };
        }
        // Starting at -1 makes the first read return element 0.
        mNowIndex = -1;


    }

    protected float[] mNums;
    protected int mNowIndex;
    public float Num
    {
        get
        {
            // Num advances before reading and wraps at the end: for [1, 0, 3], reads return 1, 0,
            // 3, 1, 0 and so on.
            if ((++mNowIndex) >= mNums.Length)
            {
                mNowIndex = 0;
            }
            return mNums[mNowIndex];
        }
    }

}
