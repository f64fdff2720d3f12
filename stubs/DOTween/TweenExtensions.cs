// Stand-in for DOTween's TweenExtensions: controlling a tween (Kill, Pause, Play, IsPlaying).
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        /// <summary>complete: first sends the tween to its end and fires OnComplete.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t != null) t.Kill(complete);
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null && t.active) t.isPlaying = false;
            return t;
        }

        /// <summary>Resumes a paused tween; a completed one stays at its end.</summary>
        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && t.active && !t.isComplete) t.isPlaying = true;
            return t;
        }

        public static bool IsPlaying(this Tween t)
        {
            return t != null && t.active && t.isPlaying;
        }
    }
}
