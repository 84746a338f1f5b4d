// Stands in for FSharp.Data.Adaptive (not served here): the change-propagation core behind
// cval/aval. Adaptive objects remember which objects read them; a change marks those readers
// out of date (transitively) and queues their callbacks, which run when the transaction ends.
// Reading an out-of-date value re-evaluates it. Written from the repository's call sites.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace FSharp.Data.Adaptive
{
    /// <summary>An adaptive value (aval): read it with GetValue(AdaptiveToken.Top).</summary>
    public interface IAdaptiveValue<T>
    {
        T GetValue(AdaptiveToken token);
    }

    /// <summary>
    /// Passed to GetValue: names the object that is reading, so that the value read can tell it
    /// when it changes. Top is the token of a reader outside the dependency graph.
    /// </summary>
    public sealed class AdaptiveToken
    {
        internal readonly AdaptiveObject Caller;

        internal AdaptiveToken(AdaptiveObject caller)
        {
            Caller = caller;
        }

        public static AdaptiveToken Top { get; } = new AdaptiveToken(null);
    }

    /// <summary>
    /// Base of every adaptive object here (only this library derives from it). Readers are held weakly: whoever wants to hear about
    /// changes (a callback, a rendered view) holds its inputs strongly, so unused derived values
    /// can be collected even while the value they read lives on.
    /// </summary>
    public abstract class AdaptiveObject
    {
        internal AdaptiveObject()
        {
        }

        /// <summary>One lock for the whole graph: evaluation and marking never interleave.</summary>
        internal static readonly object Lock = new object();

        private static long nextId;
        private readonly long id = Interlocked.Increment(ref nextId);
        private Dictionary<long, WeakReference<AdaptiveObject>> outputs;
        private int pruneAt = 16;

        internal bool outOfDate = true;

        /// <summary>Registers the reader named by the token (if any) as depending on this object.</summary>
        internal void AddOutput(AdaptiveToken token)
        {
            var caller = token?.Caller;
            if (caller == null) return;
            outputs ??= new Dictionary<long, WeakReference<AdaptiveObject>>();
            outputs[caller.id] = new WeakReference<AdaptiveObject>(caller);
            if (outputs.Count >= pruneAt)
            {
                var dead = new List<long>();
                foreach (var kv in outputs)
                    if (!kv.Value.TryGetTarget(out _)) dead.Add(kv.Key);
                foreach (var k in dead) outputs.Remove(k);
                pruneAt = Math.Max(16, outputs.Count * 2);
            }
        }

        internal void RemoveOutput(AdaptiveObject o)
        {
            outputs?.Remove(o.id);
        }

        /// <summary>Called when this object becomes out of date; callbacks queue themselves here.</summary>
        internal virtual void OnMarked(Transaction transaction)
        {
        }

        /// <summary>
        /// Marks every object that read this one (and, transitively, their readers) out of date.
        /// Their registrations are dropped: they register again when they re-evaluate.
        /// </summary>
        internal void MarkOutputs(Transaction transaction)
        {
            var stack = new Stack<AdaptiveObject>();
            PushOutputs(this, stack);
            while (stack.Count > 0)
            {
                var o = stack.Pop();
                if (o.outOfDate) continue;
                o.outOfDate = true;
                o.OnMarked(transaction);
                PushOutputs(o, stack);
            }
        }

        private static void PushOutputs(AdaptiveObject o, Stack<AdaptiveObject> stack)
        {
            if (o.outputs == null) return;
            foreach (var w in o.outputs.Values)
                if (w.TryGetTarget(out var target)) stack.Push(target);
            o.outputs.Clear();
        }
    }

    /// <summary>
    /// A value computed from other adaptive values. It is cached until one of the values it read
    /// changes; the next GetValue then computes it again.
    /// </summary>
    internal abstract class DerivedValue<T> : AdaptiveObject, IAdaptiveValue<T>
    {
        private T cache;

        protected abstract T Compute(AdaptiveToken token);

        public T GetValue(AdaptiveToken token)
        {
            lock (Lock)
            {
                if (outOfDate)
                {
                    cache = Compute(new AdaptiveToken(this));
                    outOfDate = false;
                }
                AddOutput(token);
                return cache;
            }
        }
    }

    /// <summary>
    /// A group of changes. Changes mark their readers at once; the callbacks they trigger run
    /// once the outermost transaction ends.
    /// </summary>
    public sealed class Transaction
    {
        [ThreadStatic]
        private static Transaction current;

        private readonly List<CallbackObject> pending = new List<CallbackObject>();

        internal static Transaction Current => current;

        internal void Enqueue(CallbackObject callback)
        {
            pending.Add(callback);
        }

        /// <summary>Runs f inside the current transaction, or inside a new one that is committed after it.</summary>
        internal static TResult Run<TResult>(Func<TResult> f)
        {
            if (current != null) return f();
            var transaction = new Transaction();
            current = transaction;
            try
            {
                return f();
            }
            finally
            {
                current = null;
                transaction.RunCallbacks();
            }
        }

        private void RunCallbacks()
        {
            // Callbacks run outside any transaction: a change made by a callback is a new
            // transaction of its own, whose callbacks run before this loop goes on. A callback
            // that throws does not keep the others from running; its exception is rethrown after.
            ExceptionDispatchInfo first = null;
            foreach (var callback in pending)
            {
                try
                {
                    callback.Run();
                }
                catch (Exception e)
                {
                    first ??= ExceptionDispatchInfo.Capture(e);
                }
            }
            pending.Clear();
            first?.Throw();
        }
    }
}
