// Stand-in for DOTween: the tween that the shortcut methods return.

namespace DG.Tweening
{
    /// <summary>
    /// A tween of one value of its target, read and written through the given delegates.
    /// </summary>
    public class Tweener : Tween
    {
        private readonly System.Action _Startup;
        private readonly System.Action<float> _Apply;

        internal Tweener(UnityEngine.Object target, float duration, System.Action startup, System.Action<float> apply)
            : base(target, duration)
        {
            _Startup = startup;
            _Apply = apply;
        }

        internal override void Startup()
        {
            _Startup();
        }

        internal override void Apply(float easedFraction)
        {
            _Apply(easedFraction);
        }

        /// <summary>
        /// Value at fraction t from a to b; exactly a at 0 and exactly b at 1, unclamped between.
        /// </summary>
        internal static float Lerp(float a, float b, float t)
        {
            return a * (1.0f - t) + b * t;
        }
    }
}
