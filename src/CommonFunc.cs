/*
 * Static helpers for parsing numbers and vectors from text and for small vector tests. Parsing
 * helpers never throw on bad numbers: they fall back to zero or to a given default.
 */
using System;
using System.Xml.Serialization;

using UnityEngine;

public class CommonFunc
{
    /// <summary>
    /// 字符串转Vector3
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static Vector3 StrToVector(String s)
    {
        // Missing or unparsable parts stay 0. For example, "1,abc" gives (1,0,0).
        string[] values = s.Split(new char[] { ',' });
        Vector3 result = Vector3.zero;
        if (values.Length > 0)
            float.TryParse(values[0], out result.x);
        if (values.Length > 1)
            float.TryParse(values[1], out result.y);
        if (values.Length > 2)
            float.TryParse(values[2], out result.z);

        return result;
    }

    public static bool IsSameDir(Vector3 Dir1, Vector3 Dir2)
    {
        Dir1.Normalize();
        Dir2.Normalize();
        // A zero vector stays zero after Normalize, so a zero direction counts as the same as any
        // direction.
        if (Dir1.magnitude * Dir2.magnitude == 0)
            return true;

        // For unit vectors, the squared distance equals 2 − 2cos(angle), so under 2 means an angle
        // below 90 degrees. At 60 degrees it is 1, which returns true.
        float dis = (Dir1 - Dir2).sqrMagnitude;
        return (dis < 2);
    }

    public static bool PathNodeNear(Vector3 now, Vector3 target)
    {
        // Height is ignored by copying now.y, and the limit of 64 on the squared distance means
        // within 8 units horizontally.
        target.y = now.y;
        return (target - now).sqrMagnitude < 64;
    }

    public static bool IsIn(Vector3 P, Vector3 From, Vector3 End)
    {
        // Each dot product tests one end: both positive means P projects strictly between From and
        // End. A zero at either end counts as inside, which also covers P equal to an endpoint.
        float t1 = Vector3.Dot(P - From, End - From);
        if (t1 == 0)
            return true;
        float t2 = Vector3.Dot(P - End, From - End);
        if (t2 == 0)
            return true;

        return (t1 > 0) && (t2 > 0);
    }

    public static bool IsIn(float P, float From, float End)
    {
        // This works for either order of From and End but excludes both ends. When From equals
        // End, it is always false.
        float f_e = End - From;
        float f_p = P - From;
        if (f_e > 0)
        {
            if (f_p > 0 && f_p < f_e)
                return true;
        }
        else if (f_e < 0)
        {
            if (f_p < 0 && f_p > f_e)
                return true;
        }
        return false;
    }

    public static Vector3 ProjectOntoPlane(Vector3 v,Vector3 normal)
    {
        return v - Vector3.Project(v, normal);
    }

    public static Vector3 ConstantSlerp(Vector3 _From, Vector3 _To, float _Angle)
    {
        // This caps the turn at _Angle degrees: from 90 degrees apart with _Angle 30, t is 1/3.
        // Once the remaining angle is at most _Angle, t is 1 and the result is _To.
        float t = Mathf.Min(1, _Angle / Vector3.Angle(_From, _To));
        return Vector3.Slerp(_From, _To, t);
    }


    public static bool IsSamlarSame(Vector3 a,Vector3 b)
    {
        return (a - b).magnitude < 0.009f ;
    }
    public static Vector3 VectorNull
    {
        get
        {
            // This is a marker value that IsNull compares against, used to mean "no position".
            return new Vector3(0, 9999, 0);
        }        
    }

    public static bool IsNull(Vector3 P)
    {
        // A squared distance below 0.1 means within about 0.32 units of the marker.
        return (P - VectorNull).sqrMagnitude < 0.1f;
    }

    public static uint UintFromHex(string hex)
    {
        uint result = 0;
        // Every "0x" is removed, and a failed parse returns 0.
        hex = hex.Replace("0x", string.Empty);
        System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("en-US");
        uint.TryParse(hex, System.Globalization.NumberStyles.HexNumber, ci, out result);
        return result;
    }
    public static int FromStringToInt(string num)
    {
        int a=0 ;
        int.TryParse(num ,out a);
        return a;

    }

    public static float FromStringToFloat(string num)
    {
        float a=0 ;
        float.TryParse(num ,out a);
        return a;

    }

    /// <summary>
    /// 计算  Angle的值为   [-1，1]
    /// </summary>
    /// <param name="Vec1"></param>
    /// <param name="Vec2"></param>
    /// <returns></returns>
    public static float CalcCosAngle(Vector3 Vec1, Vector3 Vec2)
    {
        // Height is dropped first, so this is the cosine of the horizontal angle. A vector with no
        // horizontal part normalizes to zero and gives 0.
        Vec1.y = 0;
        Vec2.y = 0;
        Vec1.Normalize();
        Vec2.Normalize();
        return Vector3.Dot(Vec1, Vec2);
    }

    public static float ForceIn01(float factor)
    {
        if (factor < 0)
        {
            return 0;
        }
        if (factor > 1)
        {
            return 1;
        }
        return factor;
    }

    public static bool IsNumInString(int num, String S)
    {
        int n0 = 0;
        // A plain integer is an exact match test.
        if (int.TryParse(S, out n0))
        {
            return num == n0;
        }

        // Otherwise the text is read as a "low~high" range with both ends included. For example,
        // "3~7" accepts 3 to 7, "3~" has only a lower bound, and a bound that does not parse is
        // left open.
        string[] strs = S.Split(new char[] { '~' });
        if (strs != null)
        {
            if (strs.Length >= 1 && int.TryParse(strs[0], out n0))
            {
                if (num < n0)
                    return false;
            }

            if (strs.Length >= 2 && int.TryParse(strs[1], out n0))
            {
                if (num > n0)
                    return false;
            }
            return true;
        }
        S = "," + S + ",";
        return (S.IndexOf("," + num.ToString() + ",") >= 0);
    }

    public static string NumToMinuteStr(int _seconds)
    {
        // This pads minutes to three digits: 125 seconds gives "002:05".
        int min = _seconds / 60;
        int sec = _seconds % 60;
        return( min.ToString("D3") + ":" + sec.ToString("D2"));
    }


    public static float[] StringToFloatList(String s, string split, float _default)
    {
        // An empty s gives one element equal to _default, because splitting an empty string
        // returns one empty part.
        string[] strs = s.Split(split.ToCharArray());
        float[] result = new float[strs.Length] ;
        for (int i = 0; i < strs.Length; i++)
        {
            float w = _default;
            // A failed parse falls back to _default.
            if (!float.TryParse(strs[i], out w))
                w = _default;
            result[i] = w;
        }        
        return result;
    }

    public static int[] StringTointList(String s, string split, int _default)
    {
        string[] strs;
        // Unlike StringToFloatList, a null or empty s gives an empty array.
        if (string.IsNullOrEmpty(s))
        {
            strs = new string[0];
        }
        else {
            strs = s.Split(split.ToCharArray());
        }


        int[] result = new int[strs.Length];
        for (int i = 0; i < strs.Length; i++)
        {
            int w = _default;
            if (!int.TryParse(strs[i], out w))
                w = _default;
            result[i] = w;
        }
        return result;
    }
}
