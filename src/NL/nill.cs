using System.Globalization;

namespace NL
{
    /// <summary>
    /// One value of a table cell or a key=value entry, kept as text. A missing value reads as ""
    /// and as 0; text that is not a whole number (int.TryParse, invariant culture, surrounding
    /// white space allowed) also reads as 0. Two values are equal when their texts are.
    /// </summary>
    public struct nill
    {
        private string m_Value;

        public nill(string _value)
        {
            m_Value = _value;
        }

        public string AsString
        {
            get { return m_Value ?? string.Empty; }
        }

        public int AsInt
        {
            get
            {
                int _ret = 0;
                if (int.TryParse(AsString, NumberStyles.Integer, CultureInfo.InvariantCulture, out _ret))
                {
                    return _ret;
                }
                return 0;
            }
        }

        public override string ToString()
        {
            return AsString;
        }

        public override bool Equals(object _other)
        {
            return _other is nill && ((nill)_other).AsString == AsString;
        }

        public override int GetHashCode()
        {
            return AsString.GetHashCode();
        }

        public static bool operator ==(nill _a, nill _b)
        {
            return _a.AsString == _b.AsString;
        }

        public static bool operator !=(nill _a, nill _b)
        {
            return _a.AsString != _b.AsString;
        }

        public static implicit operator nill(string _value)
        {
            return new nill(_value);
        }

        public static implicit operator nill(int _value)
        {
            return new nill(_value.ToString(CultureInfo.InvariantCulture));
        }

        public static explicit operator string(nill _value)
        {
            return _value.AsString;
        }

        public static explicit operator int(nill _value)
        {
            return _value.AsInt;
        }
    }
}
