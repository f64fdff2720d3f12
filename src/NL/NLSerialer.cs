using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace NL
{
    /// <summary>
    /// Moves public instance fields to and from an NLIni by field name (exact case). Field types
    /// string, int, float and enums are handled; fields of other types are left alone.
    /// </summary>
    public class NLSerialer
    {
        /// <summary>
        /// A new T with each field whose name is a key set from the first entry with that key:
        /// string as written, int and float from invariant-culture text, an enum from its number
        /// or member name. A blank or unreadable number gives 0 (an enum its 0 value); a field with
        /// no key keeps the value T's constructor gave it. A null ini gives null.
        /// </summary>
        public static T DeSerial<T>(NLIni _ini) where T : new()
        {
            if (_ini == null)
            {
                return default(T);
            }
            Dictionary<string, nill> _values = new Dictionary<string, nill>();
            foreach (KeyValuePair<string, nill> _kv in _ini.AsArray)
            {
                if (!_values.ContainsKey(_kv.Key))
                {
                    _values.Add(_kv.Key, _kv.Value);
                }
            }
            object _obj = new T();
            foreach (FieldInfo _field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                nill _value;
                if (_field.IsInitOnly || !_values.TryGetValue(_field.Name, out _value))
                {
                    continue;
                }
                Type _type = _field.FieldType;
                if (_type == typeof(string))
                {
                    _field.SetValue(_obj, _value.AsString);
                }
                else if (_type == typeof(int))
                {
                    _field.SetValue(_obj, _value.AsInt);
                }
                else if (_type == typeof(float))
                {
                    float _f = 0;
                    if (!float.TryParse(_value.AsString, NumberStyles.Float, CultureInfo.InvariantCulture, out _f))
                    {
                        _f = 0;
                    }
                    _field.SetValue(_obj, _f);
                }
                else if (_type.IsEnum)
                {
                    _field.SetValue(_obj, ToEnum(_type, _value.AsString.Trim()));
                }
            }
            return (T)_obj;
        }

        /// <summary>
        /// The handled fields of _obj as entries, base class fields first, in declaration order;
        /// numbers in invariant culture, enums as their numbers, a null string as "". A field
        /// hidden by a derived one of the same name gives one entry with the derived value.
        /// </summary>
        public static NLIni Serial(object _obj)
        {
            NLIni _ini = new NLIni();
            if (_obj == null)
            {
                return _ini;
            }
            List<Type> _chain = new List<Type>();
            for (Type _t = _obj.GetType(); _t != null; _t = _t.BaseType)
            {
                _chain.Insert(0, _t);
            }
            foreach (Type _t in _chain)
            {
                foreach (FieldInfo _field in _t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    object _v = _field.GetValue(_obj);
                    Type _type = _field.FieldType;
                    if (_type == typeof(string))
                    {
                        _ini[_field.Name] = (string)_v;
                    }
                    else if (_type == typeof(int))
                    {
                        _ini[_field.Name] = (int)_v;
                    }
                    else if (_type == typeof(float))
                    {
                        _ini[_field.Name] = ((float)_v).ToString(CultureInfo.InvariantCulture);
                    }
                    else if (_type.IsEnum)
                    {
                        _ini[_field.Name] = Convert.ToInt64(_v).ToString(CultureInfo.InvariantCulture);
                    }
                }
            }
            return _ini;
        }

        private static object ToEnum(Type _type, string _text)
        {
            long _number = 0;
            if (long.TryParse(_text, NumberStyles.Integer, CultureInfo.InvariantCulture, out _number))
            {
                return Enum.ToObject(_type, _number);
            }
            if (_text.Length > 0 && Enum.IsDefined(_type, _text))
            {
                return Enum.Parse(_type, _text);
            }
            return Enum.ToObject(_type, 0);
        }
    }
}
