using System.Collections;

namespace NL
{
    public class NLHash
    {
        /// <summary>
        /// Builds a Hashtable from alternating keys and values: Hash("Event", e, "Value", 3).
        /// Values keep their boxed type (an enum stays an enum). A later pair with the same key
        /// replaces the earlier one, a pair with a null key is skipped, and an odd last item is
        /// ignored.
        /// </summary>
        public static Hashtable Hash(params object[] _keyValues)
        {
            Hashtable _table = new Hashtable();
            if (_keyValues == null)
            {
                return _table;
            }
            for (int i = 0; i + 1 < _keyValues.Length; i += 2)
            {
                if (_keyValues[i] != null)
                {
                    _table[_keyValues[i]] = _keyValues[i + 1];
                }
            }
            return _table;
        }
    }
}
