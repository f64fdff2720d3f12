using System.Text;

namespace NL
{
    public class NLTextFile
    {
        /// <summary>
        /// Encoding for table text read from or written to files. The readers set it before each
        /// table (ASCII for bundled text, UTF8 for downloaded text). NLTable is handed text that
        /// is already decoded, so it does not use this.
        /// </summary>
        public static Encoding DefaultEncode = Encoding.UTF8;
    }
}
