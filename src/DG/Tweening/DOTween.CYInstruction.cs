using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Coroutine yield instructions. Each keeps waiting only while the tween is active, so killing
    /// the tween always ends the wait.
    /// </summary>
    public static class DOTweenCYInstruction
    {
        /// <summary>Waits until the tween is killed or complete (loops included)</summary>
        public class WaitForCompletion : CustomYieldInstruction
        {
            readonly Tween t;

            public WaitForCompletion(Tween tween)
            {
                t = tween;
            }

            public override bool keepWaiting
            {
                // Ends on completion, including all loops, or on kill. A killed tween never leaves
                // the coroutine stuck.
                get { return t.active && !t.IsComplete(); }
            }
        }

        /// <summary>Waits until the tween is killed or rewinded</summary>
        public class WaitForRewind : CustomYieldInstruction
        {
            readonly Tween t;

            public WaitForRewind(Tween tween)
            {
                t = tween;
            }

            public override bool keepWaiting
            {
                // Waits until the tween has played once. After that, the product is zero whenever
                // position is zero, so the wait ends at position zero whatever the loop count.
                get { return t.active && (!t.playedOnce || t.position * (t.CompletedLoops() + 1) > 0); }
            }
        }

        /// <summary>Waits until the tween is killed</summary>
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

        /// <summary>Waits until the tween is killed or the tween's elapsed loops exceed the given amount</summary>
        public class WaitForElapsedLoops : CustomYieldInstruction
        {
            readonly Tween t;
            readonly int elapsedLoops;

            public WaitForElapsedLoops(Tween tween, int elapsedLoops)
            {
                t = tween;
                this.elapsedLoops = elapsedLoops;
            }

            public override bool keepWaiting
            {
                // Waits while fewer than elapsedLoops loops are done. An elapsedLoops of 0 or less
                // ends the wait on the first check.
                get { return t.active && t.CompletedLoops() < elapsedLoops; }
            }
        }

        /// <summary>Waits until the tween is killed or the tween's elapsed loops + current loop progress exceed the given amount</summary>
        public class WaitForPosition : CustomYieldInstruction
        {
            readonly Tween t;
            readonly float position;

            public WaitForPosition(Tween tween, float position)
            {
                t = tween;
                this.position = position;
            }

            public override bool keepWaiting
            {
                // Example: position 0.5 with 1 completed loop gives 0.5 × 2 = 1.0. Waiting ends
                // once that reaches the target.
                get { return t.active && t.position * (t.CompletedLoops() + 1) < position; }
            }
        }

        /// <summary>Waits until the tween is killed or started</summary>
        public class WaitForStart : CustomYieldInstruction
        {
            readonly Tween t;

            public WaitForStart(Tween tween)
            {
                t = tween;
            }

            public override bool keepWaiting
            {
                // playedOnce becomes true when the tween first starts, so this ends on start or on
                // kill.
                get { return t.active && !t.playedOnce; }
            }
        }
    }
}
