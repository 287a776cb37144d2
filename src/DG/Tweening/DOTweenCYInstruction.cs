/*
 * Unity coroutine wait objects that pause until a tween reaches a chosen state. Each nested class
 * keeps the tween given to its constructor, plus any target value, and overrides keepWaiting.
 * Unity checks keepWaiting every frame and resumes the coroutine once it returns false. Every
 * condition starts with t.active, so killing the tween ends any of these waits at once. Nothing
 * else is cached, so each check reads the tween's current state.
 */
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Custom yield instructions used to wait for tween completion
    /// </summary>
    public static class DOTweenCYInstruction
    {
        public class WaitForCompletion : CustomYieldInstruction
        {
            readonly Tween t;

            public WaitForCompletion(Tween tween)
            {
                t = tween;
            }

            /// <summary>
            /// Stays true while the tween is alive and not complete, so either completion or a kill
            /// releases the coroutine.
            /// </summary>
            public override bool keepWaiting
            {
                get { return t.active && !t.IsComplete(); }
            }
        }
        public class WaitForRewind : CustomYieldInstruction
        {
            readonly Tween t;

            public WaitForRewind(Tween tween)
            {
                t = tween;
            }

            /// <summary>
            /// Holds until the tween has played at least once and the scaled position is back at
            /// zero. For example, position 0 after 2 completed loops gives 0 × 3 = 0, and the wait
            /// ends.
            /// </summary>
            public override bool keepWaiting
            {
                // Careful with loop tweens: their position keeps resetting when they go back
                get { return t.active && (!t.playedOnce || t.position * (t.CompletedLoops() + 1) > 0); }
            }
        }
        public class WaitForKill : CustomYieldInstruction
        {
            readonly Tween t;

            public WaitForKill(Tween tween)
            {
                t = tween;
            }

            public override bool keepWaiting
            {
                get { return t.active; }
            }
        }
        public class WaitForElapsedLoops : CustomYieldInstruction
        {
            readonly Tween t;
            readonly int elapsedLoops;

            public WaitForElapsedLoops(Tween tween, int elapsedLoops)
            {
                t = tween;
                this.elapsedLoops = elapsedLoops;
            }

            /// <summary>
            /// An elapsedLoops of 0 or less ends the wait on the first check.
            /// </summary>
            public override bool keepWaiting
            {
                get { return t.active && t.CompletedLoops() < elapsedLoops; }
            }
        }
        public class WaitForPosition : CustomYieldInstruction
        {
            readonly Tween t;
            readonly float position;

            public WaitForPosition(Tween tween, float position)
            {
                t = tween;
                this.position = position;
            }

            /// <summary>
            /// Compares position times (completed loops + 1) with the target. For example, position
            /// 0.5 after 2 completed loops gives 1.5, which meets a target of 1.
            /// </summary>
            public override bool keepWaiting
            {
                get { return t.active && t.position * (t.CompletedLoops() + 1) < position; }
            }
        }
        public class WaitForStart : CustomYieldInstruction
        {
            readonly Tween t;

            public WaitForStart(Tween tween)
            {
                t = tween;
            }

            public override bool keepWaiting
            {
                get { return t.active && !t.playedOnce; }
            }
        }
    }
}
