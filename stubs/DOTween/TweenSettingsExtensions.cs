// Stand-in for DOTween: the chainable settings of a tween.

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        /// <summary>Wait this many seconds before starting.</summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.Delay = delay;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.EaseType = ease;
            return t;
        }

        /// <summary>Set the callback run once at the end (replaces any earlier one).</summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        /// <summary>Set an id that DOTween.Kill can match.</summary>
        public static T SetId<T>(this T t, object id) where T : Tween
        {
            t.Id = id;
            return t;
        }
    }
}
