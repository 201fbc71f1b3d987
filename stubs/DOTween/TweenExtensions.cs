// Stand-in for DOTween: queries on a tween's state.

namespace DG.Tweening
{
    public static class TweenExtensions
    {
        /// <summary>True once the tween has reached its end.</summary>
        public static bool IsComplete(this Tween t)
        {
            return t.Completed;
        }

        /// <summary>Loops played to the end: tweens here play one loop, so 1 once complete.</summary>
        public static int CompletedLoops(this Tween t)
        {
            return t.Completed ? 1 : 0;
        }
    }
}
