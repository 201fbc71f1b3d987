// Stand-in for DOTween: the tween list, its updater and Kill.

using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Holds the live tweens and steps them once per frame from a hidden updater component.
    /// </summary>
    public static class DOTween
    {
        private static readonly List<Tween> _Tweens = new List<Tween>();
        private static DOTweenComponent _Updater;

        /// <summary>
        /// Kill every tween whose target is targetOrId or whose id equals it. Killed tweens stop
        /// where they are and do not call onComplete, unless complete is true: then they jump to
        /// their end value and call it. Returns how many tweens were killed.
        /// </summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int count = 0;
            foreach (Tween tween in _Tweens.ToArray())
            {
                if (!tween.active || !tween.Matches(targetOrId))
                {
                    continue;
                }
                count++;
                if (complete && tween.Target != null)
                {
                    tween.Complete();
                }
                else
                {
                    tween.active = false;
                }
            }
            _Tweens.RemoveAll(t => !t.active);
            return count;
        }

        /// <summary>
        /// Register a new tween; it starts on the updater's next update. The updater is created on
        /// the first tween, and again if the scene was reset and it was destroyed.
        /// </summary>
        internal static T Add<T>(T tween) where T : Tween
        {
            if (_Updater == null)
            {
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                _Updater = go.AddComponent<DOTweenComponent>();
            }
            _Tweens.Add(tween);
            return tween;
        }

        /// <summary>
        /// Step the tweens that exist now; tweens created meanwhile (in callbacks) wait for the next
        /// update. Tweens whose target was destroyed are dropped without a callback.
        /// </summary>
        internal static void Update(float deltaTime)
        {
            foreach (Tween tween in _Tweens.ToArray())
            {
                if (!tween.active)
                {
                    continue;
                }
                if (tween.Target == null)
                {
                    tween.active = false;
                    continue;
                }
                tween.Step(deltaTime);
            }
            _Tweens.RemoveAll(t => !t.active);
        }
    }
}
