namespace NL
{
    public class NLRandom
    {
        private static System.Random mRandom = new System.Random();

        /// <summary>
        /// True with probability _chance, a fraction: 0.25 is one time in four, 0 or less never,
        /// 1 or more always (BDDrop passes 99 for a certain drop).
        /// </summary>
        public static bool Bingo(float _chance)
        {
            if (_chance <= 0)
            {
                return false;
            }
            return mRandom.NextDouble() < _chance;
        }
    }
}
