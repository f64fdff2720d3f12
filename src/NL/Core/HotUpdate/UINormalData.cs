namespace NL.Core.HotUpdate
{
    public static class UINormalData
    {
        /// <summary>
        /// Component message kinds; with Normal, _Msg carries a bool as text.
        /// </summary>
        public enum SMGT : int
        {
            Normal = 0,
        }
    }
}
