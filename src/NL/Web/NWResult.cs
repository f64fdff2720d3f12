// Reply format of the game's web server, as FromString(text, sep) reads it (ICWebPage passes '\n'):
//   line 1   Error: a whole number; 0 is success (every caller checks Error == 0 first)
//   line 2   Result: a one-line status word (ICWebShop/ICDemo_PageCall keep it, e.g. "OK")
//   line 3   Log: a one-line message the game shows the player when Error is not 0 (BUIModeItem)
//   the rest ResultText: everything after the third separator, unchanged; per page one value (the
//            PayRequest order id), key=value lines (PayCheck: state=1, goods=101=10;106=5; the
//            user's board entry; Active), or a tab table whose first line names the columns
//            (board list, Actives, Shop, BoardRequest).
// A leading byte-order mark and a trailing '\r' on lines 1-3 are dropped; missing lines read as "".
// Empty text, or a first line that is not a whole number, is not a reply: FromString gives null.
// Example: "0\nOK\n\nstate=1\ngoods=101=10" or "1\nERR\nOrder not found".
using System.Globalization;

namespace NL.Web
{
    public class NWResult
    {
        public int Error;
        public string Result = string.Empty;
        public string Log = string.Empty;
        public string ResultText = string.Empty;

        public static NWResult FromString(string _text, char _sep)
        {
            if (string.IsNullOrEmpty(_text))
            {
                return null;
            }
            string[] _parts = _text.TrimStart('\uFEFF').Split(new char[] { _sep }, 4);
            int _error = 0;
            if (!int.TryParse(_parts[0].TrimEnd('\r'), NumberStyles.Integer, CultureInfo.InvariantCulture, out _error))
            {
                return null;
            }
            NWResult _result = new NWResult();
            _result.Error = _error;
            if (_parts.Length > 1)
            {
                _result.Result = _parts[1].TrimEnd('\r');
            }
            if (_parts.Length > 2)
            {
                _result.Log = _parts[2].TrimEnd('\r');
            }
            if (_parts.Length > 3)
            {
                _result.ResultText = _parts[3];
            }
            return _result;
        }
    }
}
