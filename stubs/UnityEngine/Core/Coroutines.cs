// Stand-in for Unity's coroutine types: Coroutine, the yield instructions and AsyncOperation. Engine
// resumes a coroutine when what it yielded is done, on game time.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
        internal bool Done;
        internal bool EndOfFrame;
        internal Func<bool> Ready = () => true;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            Stack.Push(routine);
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> _predicate;

        public WaitUntil(Func<bool> predicate)
        {
            _predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return !_predicate(); }
        }
    }

    // An operation that finishes on a later frame: scene loads, resource loads, web requests.
    public class AsyncOperation : YieldInstruction
    {
        private bool _isDone;
        private float _progress;
        private Func<bool> _poll;

        public bool allowSceneActivation { get; set; } = true;

        /// <summary>
        /// A handler added after the operation has finished is never called in this stub, whereas
        /// Unity calls such a handler at once.
        /// </summary>
        public event Action<AsyncOperation> completed;

        public bool isDone
        {
            get { return _isDone; }
        }

        public float progress
        {
            get { return _progress; }
        }

        internal AsyncOperation()
        {
        }

        // Finishes the operation on the first frame where the condition holds.
        internal AsyncOperation(Func<bool> poll)
        {
            _poll = poll;
            Engine.Track(this);
        }

        internal void SetProgress(float value)
        {
            _progress = value;
        }

        internal bool Poll()
        {
            if (_poll != null && _poll())
            {
                Finish();
                return true;
            }
            return _isDone;
        }

        internal virtual void Finish()
        {
            if (_isDone)
            {
                return;
            }
            _isDone = true;
            _progress = 1f;
            completed?.Invoke(this);
        }
    }
}
