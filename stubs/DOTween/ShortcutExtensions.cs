// Stand-in for DOTween: the Transform tween shortcuts.

using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Tweens a Transform's scale or position from its start-up value; DOMove lacks DOTween's
    /// snapping option.
    /// </summary>
    public static class ShortcutExtensions
    {
        /// <summary>Tween localScale to endValue.</summary>
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = new Vector3();
            return DOTween.Add(new Tweener(target, duration,
                () => start = target.localScale,
                t => target.localScale = Lerp(start, endValue, t)));
        }

        /// <summary>Tween the world position to endValue.</summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = new Vector3();
            return DOTween.Add(new Tweener(target, duration,
                () => start = target.position,
                t => target.position = Lerp(start, endValue, t)));
        }

        private static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(Tweener.Lerp(a.x, b.x, t), Tweener.Lerp(a.y, b.y, t), Tweener.Lerp(a.z, b.z, t));
        }
    }
}
