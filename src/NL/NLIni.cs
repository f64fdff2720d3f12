using System.Collections.Generic;
using System.Text;

namespace NL
{
    /// <summary>
    /// Ordered key=value entries, read from text split by one separator: "101=2;102=5" with ';',
    /// or "state=1\ngoods=101=10" with '\n'. Each entry is split at its first '=', so a value may
    /// hold '=' itself; an entry without '=' is a key with an empty value. A trailing '\r' is
    /// dropped from each entry, keys are trimmed, values are kept as written, and blank entries
    /// (a trailing separator, an empty line) are skipped. A repeated key is kept as its own entry
    /// in AsArray, while the indexer reads and writes the first one. A missing key reads as "" / 0.
    /// </summary>
    public class NLIni
    {
        private List<KeyValuePair<string, nill>> m_Entries = new List<KeyValuePair<string, nill>>();

        public NLIni()
        {
        }

        public NLIni(string _text, char _sep)
        {
            if (string.IsNullOrEmpty(_text))
            {
                return;
            }
            foreach (string _part in _text.Split(_sep))
            {
                string _entry = _part.TrimEnd('\r');
                if (_entry.Trim().Length == 0)
                {
                    continue;
                }
                nill _key, _value;
                NLString.LeftAndRight(_entry, "=", out _key, out _value);
                m_Entries.Add(new KeyValuePair<string, nill>(_key.AsString.Trim(), _value));
            }
        }

        /// <summary>
        /// Every entry in text order, repeated keys included; a new array on each read.
        /// </summary>
        public KeyValuePair<string, nill>[] AsArray
        {
            get { return m_Entries.ToArray(); }
        }

        public nill this[string _key]
        {
            get
            {
                int _at = IndexOf(_key);
                return _at < 0 ? new nill() : m_Entries[_at].Value;
            }
            set
            {
                int _at = IndexOf(_key);
                KeyValuePair<string, nill> _entry = new KeyValuePair<string, nill>(_key ?? string.Empty, value);
                if (_at < 0)
                {
                    m_Entries.Add(_entry);
                }
                else
                {
                    m_Entries[_at] = _entry;
                }
            }
        }

        /// <summary>
        /// "key=value" entries joined by _sep, in order; reading the result back with the same
        /// separator gives the same entries as long as no value holds _sep.
        /// </summary>
        public string ToString(char _sep)
        {
            StringBuilder _sb = new StringBuilder();
            for (int i = 0; i < m_Entries.Count; i++)
            {
                if (i > 0)
                {
                    _sb.Append(_sep);
                }
                _sb.Append(m_Entries[i].Key).Append('=').Append(m_Entries[i].Value.AsString);
            }
            return _sb.ToString();
        }

        private int IndexOf(string _key)
        {
            if (_key == null)
            {
                _key = string.Empty;
            }
            for (int i = 0; i < m_Entries.Count; i++)
            {
                if (m_Entries[i].Key == _key)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
