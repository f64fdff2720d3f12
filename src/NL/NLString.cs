using System;

namespace NL
{
    public class NLString
    {
        /// <summary>
        /// Splits _s at the first _sep: "1=a,b" with "=" gives "1" and "a,b". Without _sep the
        /// whole text is the left part and the right part is "". Nothing is trimmed.
        /// </summary>
        public static void LeftAndRight(string _s, string _sep, out nill _left, out nill _right)
        {
            if (_s == null)
            {
                _s = string.Empty;
            }
            int _at = string.IsNullOrEmpty(_sep) ? -1 : _s.IndexOf(_sep, StringComparison.Ordinal);
            if (_at < 0)
            {
                _left = _s;
                _right = string.Empty;
                return;
            }
            _left = _s.Substring(0, _at);
            _right = _s.Substring(_at + _sep.Length);
        }
    }
}
