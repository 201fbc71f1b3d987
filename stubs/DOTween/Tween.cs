// Stand-in for DOTween: a running tween, stepped by the DOTween updater.

namespace DG.Tweening
{
    /// <summary>
    /// A tween: after its delay it moves its target from the value it has at start-up to the end
    /// value over the duration, through the ease curve, then calls onComplete once and is killed.
    /// </summary>
    public abstract class Tween
    {
        /// <summary>False once the tween is killed (completed tweens are killed too).</summary>
        public bool active = true;
        /// <summary>True once the delay has passed and the tween has started.</summary>
        public bool playedOnce;
        /// <summary>Elapsed time in seconds since start-up, not counting the delay.</summary>
        public float position;
        /// <summary>Called once when the tween reaches its end.</summary>
        public TweenCallback onComplete;

        internal readonly UnityEngine.Object Target;
        internal readonly float Duration;
        internal object Id;
        internal float Delay;
        internal Ease EaseType = Ease.OutQuad;
        internal bool Completed;

        private float _DelayElapsed;

        internal Tween(UnityEngine.Object target, float duration)
        {
            Target = target;
            Duration = duration;
        }

        /// <summary>Capture the start value from the target.</summary>
        internal abstract void Startup();

        /// <summary>Set the target at the given eased fraction between start and end.</summary>
        internal abstract void Apply(float easedFraction);

        internal bool Matches(object targetOrId)
        {
            return ReferenceEquals(Target, targetOrId) || (Id != null && Id.Equals(targetOrId));
        }

        /// <summary>
        /// Advance by deltaTime: first through the delay, the remainder into the tween itself.
        /// </summary>
        internal void Step(float deltaTime)
        {
            if (!playedOnce)
            {
                _DelayElapsed += deltaTime;
                if (_DelayElapsed < Delay)
                {
                    return;
                }
                deltaTime = _DelayElapsed - Delay;
                Startup();
                playedOnce = true;
            }

            position += deltaTime;
            if (position >= Duration)
            {
                Complete();
            }
            else
            {
                Apply(EaseCurves.Evaluate(EaseType, position / Duration));
            }
        }

        /// <summary>
        /// Jump to the end value, kill the tween and call onComplete. The tween is killed before the
        /// callback runs, so a Kill from inside the callback cannot complete it a second time.
        /// </summary>
        internal void Complete()
        {
            if (!playedOnce)
            {
                Startup();
                playedOnce = true;
            }
            position = Duration;
            Apply(1.0f);
            Completed = true;
            active = false;
            if (onComplete != null)
            {
                onComplete();
            }
        }
    }
}
