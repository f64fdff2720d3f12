/*
 * ID2String writes bits 27–31, 22–26 and 17–21 of an ID as letters counted from 'A', followed by
 * the decimal value of the low 17 bits. String2ID reverses this. Example:
 * (1<<27)+(2<<22)+(3<<17)+42 becomes "BCD42" and back.
 */
using System.Text;
using UnityEngine;
namespace NL.U3D.Utilities
{
    public class IDConverter
    {
	    public static string ID2String(uint _id)
	    {
		    StringBuilder _sb = new StringBuilder(9);

		    _sb.Append((char)((_id >> 27) + 'A'));
		    _sb.Append((char)(((_id & 130023424) >> 22) + 'A'));
		    _sb.Append((char)(((_id & 4063232) >> 17) + 'A'));
		    _sb.Append((int)(_id & 131071));

		    return _sb.ToString();
	    }

	    public static uint String2ID(string _Str)
	    {
		    // Strings shorter than four characters give 0.
		    if(_Str.Length < 4)return 0;
		    uint _Ret = 0;
		    _Ret += ((uint)((_Str[0] - 'A') & 31) << 27);
            _Ret += ((uint)((_Str[1] - 'A') & 31) << 22);
            _Ret += ((uint)((_Str[2] - 'A') & 31) << 17);
		    int _tmp = 0;
		    // At most six digits after the letters are parsed, and the value is made positive and
		    // clamped to 131071. Parse failure throws, with a different message when the string is
		    // longer than nine characters.
		    if(int.TryParse(_Str.Substring(3,Mathf.Min(6,_Str.Length - 3)),out _tmp))
		    {
                _Ret += (uint)Mathf.Min(131071,Mathf.Abs(_tmp));
		    }else 
		    {
                if (_Str.Length > 9)
                {
                    throw new System.Exception("FullCode:" + _Str + "--SubCode is too lenth:" + (_Str.Length - 3) + "--sub code:" + _Str.Substring(3));
                }
                else
                {
                    throw new System.Exception("FullCode:" + _Str + "--Error SubCode:" + _Str.Substring(3));
                }
		    }
		    return _Ret;
	    }
    }
}
