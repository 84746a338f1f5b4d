// Stands in for FSharp.Data.Adaptive (not served here): callbacks on adaptive values
// (EvaluationCallbackExtensions). A callback gets the current value when it is added and then
// every new value, after the transaction that changed it; disposing it stops it.
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace FSharp.Data.Adaptive
{
    internal abstract class CallbackObject : AdaptiveObject, IDisposable
    {
        protected bool disposed;

        internal override void OnMarked(Transaction transaction)
        {
            if (!disposed) transaction.Enqueue(this);
        }

        internal abstract void Run();

        public abstract void Dispose();
    }

    internal sealed class Callback<T> : CallbackObject
    {
        private readonly IAdaptiveValue<T> input;
        private readonly FSharpFunc<T, Unit> action;
        private T last;

        internal Callback(IAdaptiveValue<T> input, FSharpFunc<T, Unit> action)
        {
            this.input = input;
            this.action = action;
        }

        /// <summary>Reads the value (registering for its next change) and hands it on if it differs from the last one.</summary>
        internal override void Run()
        {
            if (disposed) return;
            T value;
            lock (Lock)
            {
                value = input.GetValue(new AdaptiveToken(this));
                outOfDate = false;
                if (EqualityComparer<T>.Default.Equals(value, last)) return;
                last = value;
            }
            action.Invoke(value);
        }

        internal void Start()
        {
            T value;
            lock (Lock)
            {
                value = input.GetValue(new AdaptiveToken(this));
                outOfDate = false;
                last = value;
            }
            action.Invoke(value);
        }

        public override void Dispose()
        {
            lock (Lock)
            {
                disposed = true;
                (input as AdaptiveObject)?.RemoveOutput(this);
            }
        }
    }

    public static class EvaluationCallbackExtensions
    {
        /// <summary>Calls action with the current value now and with each later value.</summary>
        public static IDisposable AddCallback<T>(this IAdaptiveValue<T> value, FSharpFunc<T, Unit> action)
        {
            var callback = new Callback<T>(value, action);
            callback.Start();
            return callback;
        }

        /// <summary>Same as AddCallback: evaluates now, then follows each change.</summary>
        public static IDisposable AddEvaluationCallback<T>(this IAdaptiveValue<T> value, FSharpFunc<T, Unit> action) =>
            AddCallback(value, action);

        /// <summary>Same as AddCallback: evaluates now, then follows each change.</summary>
        public static IDisposable AddEvaluateAndRegisterCallback<T>(this IAdaptiveValue<T> value, FSharpFunc<T, Unit> action) =>
            AddCallback(value, action);
    }
}
