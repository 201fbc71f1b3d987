using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Manages custom yield instructions to use tweens as coroutines.
    /// </summary>
    public static class DOTweenCYInstruction
    {
        /// <summary>
        /// Wait until the tween is killed or complete.<para/>
        /// In case of infinite loops it will wait forever.
        /// </summary>
        public class WaitForCompletion : CustomYieldInstruction
        {
            /// <summary>
            /// Held for the lifetime of the instruction and polled every frame.
            /// </summary>
            private readonly Tween t;

            /// <param name="tween">Tween to wait and yield for</param>
            public WaitForCompletion(Tween tween) { t = tween; }
            public override bool keepWaiting
            {
                // Ends when the tween completes or is killed. Infinite loops never complete, so
                // only a kill ends it.
                get { return t.active && !t.IsComplete(); }
            }
        }

        /// <summary>
        /// Wait until the tween is killed or rewinded.<para/>
        /// In case of infinite loops it will stop only when the tween is killed.
        /// </summary>
        public class WaitForRewind : CustomYieldInstruction
        {
            private readonly Tween t;

            /// <param name="tween">Tween to wait and yield for</param>
            public WaitForRewind(Tween tween) { t = tween; }
            public override bool keepWaiting
            {
                // The product is above zero whenever position is above zero, so the wait ends once
                // a tween that has played sits at position 0, or is killed.
                get { return t.active && (!t.playedOnce || t.position * (t.CompletedLoops() + 1) > 0); }
            }
        }

        /// <summary>
        /// Wait until the tween is killed.
        /// </summary>
        public class WaitForKill : CustomYieldInstruction
        {
            private readonly Tween t;

            /// <param name="tween">Tween to wait and yield for</param>
            public WaitForKill(Tween tween) { t = tween; }
            public override bool keepWaiting
            {
                // A completed tween that is not auto-killed stays active, so this keeps waiting
                // until it is actually killed.
                get { return t.active; }
            }
        }

        /// <summary>
        /// Wait until the tween has elapsed a specific amount of loops.
        /// If the tween has infinite loops, it will wait forever.
        /// </summary>
        public class WaitForElapsedLoops : CustomYieldInstruction
        {
            private readonly Tween t;
            private readonly int elapsedLoops;

            /// <param name="tween">Tween to wait and yield for</param>
            /// <param name="elapsedLoops">Amount of loops that must be elapsed before the wait ends</param>
            public WaitForElapsedLoops(Tween tween, int elapsedLoops)
            {
                t = tween;
                this.elapsedLoops = elapsedLoops;
            }
            public override bool keepWaiting
            {
                // An elapsedLoops of zero or less ends the wait on the first check.
                get { return t.active && t.CompletedLoops() < elapsedLoops; }
            }
        }

        /// <summary>
        /// Wait until the tween has reached or passed a specified position,
        /// either forward for a positive position value or backwards for a negative position
        /// (does not work backwards in case of infinite loops).<para/>
        /// Positions take loops into account, meaning that:<para/>
        /// • positions up to 1 will refer to the first loop<para/>
        /// • positions between 1 and 2 will refer to the second loop<para/>
        /// • etc<para/>
        /// In case of infinite loops it will stop only when the tween is killed.
        /// </summary>
        public class WaitForPosition : CustomYieldInstruction
        {
            private readonly Tween t;
            private readonly float position;

            /// <param name="tween">Tween to wait and yield for</param>
            /// <param name="position">Position that must be reached (or passed) before the wait ends</param>
            public WaitForPosition(Tween tween, float position)
            {
                t = tween;
                this.position = position;
            }
            public override bool keepWaiting
            {
                // The position within the loop is scaled by completed loops plus one. For example,
                // 0.5 with 2 completed loops gives 1.5.
                get { return t.active && t.position * (t.CompletedLoops() + 1) < position; }
            }
        }

        /// <summary>
        /// Wait until the tween has reached its startup phase (after any eventual delay),
        /// meaning when it's ready to wait for loops/duration or to go to the next chained tween.
        /// </summary>
        public class WaitForStart : CustomYieldInstruction
        {
            private readonly Tween t;

            /// <param name="tween">Tween to wait and yield for</param>
            public WaitForStart(Tween tween) { t = tween; }
            public override bool keepWaiting
            {
                // playedOnce only becomes true after any start delay, so a delayed tween keeps
                // this waiting through the delay.
                get { return t.active && !t.playedOnce; }
            }
        }
    }
}
