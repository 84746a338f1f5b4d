// Stands in for FSharp.Data.Adaptive (not served here): cval (ChangeableValue), aval constructors
// and combinators (AValModule: constant, map, bind; the C# Map) and transact (TransactionModule).
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace FSharp.Data.Adaptive
{
    /// <summary>
    /// cval: a value set from outside. Setting a different value (by equality) marks everything
    /// that read it out of date; set it inside transact to group changes.
    /// </summary>
    [Serializable]
    public sealed class ChangeableValue<T> : AdaptiveObject, IAdaptiveValue<T>
    {
        private T value;

        public ChangeableValue(T value)
        {
            this.value = value;
            outOfDate = false;
        }

        public T Value
        {
            get { return value; }
            set
            {
                Transaction.Run<Unit>(() =>
                {
                    lock (Lock)
                    {
                        if (EqualityComparer<T>.Default.Equals(this.value, value)) return null;
                        this.value = value;
                        MarkOutputs(Transaction.Current);
                    }
                    return null;
                });
            }
        }

        public T GetValue(AdaptiveToken token)
        {
            lock (Lock)
            {
                AddOutput(token);
                return value;
            }
        }

        public override string ToString() => $"cval({value})";
    }

    /// <summary>A value that never changes.</summary>
    internal sealed class ConstantValue<T> : IAdaptiveValue<T>
    {
        private readonly T value;

        internal ConstantValue(T value)
        {
            this.value = value;
        }

        public T GetValue(AdaptiveToken token) => value;
    }

    internal sealed class MapValue<A, B> : DerivedValue<B>
    {
        private readonly FSharpFunc<A, B> mapping;
        private readonly IAdaptiveValue<A> input;

        internal MapValue(FSharpFunc<A, B> mapping, IAdaptiveValue<A> input)
        {
            this.mapping = mapping;
            this.input = input;
        }

        protected override B Compute(AdaptiveToken token) => mapping.Invoke(input.GetValue(token));
    }

    /// <summary>
    /// Reads the outer value, builds the inner adaptive value from it (again only when the outer
    /// value changed) and reads that; a change of either re-evaluates.
    /// </summary>
    internal sealed class BindValue<A, B> : DerivedValue<B>
    {
        private readonly FSharpFunc<A, IAdaptiveValue<B>> mapping;
        private readonly IAdaptiveValue<A> input;
        private bool hasInner;
        private A lastInput;
        private IAdaptiveValue<B> inner;

        internal BindValue(FSharpFunc<A, IAdaptiveValue<B>> mapping, IAdaptiveValue<A> input)
        {
            this.mapping = mapping;
            this.input = input;
        }

        protected override B Compute(AdaptiveToken token)
        {
            A a = input.GetValue(token);
            if (!hasInner || !EqualityComparer<A>.Default.Equals(a, lastInput))
            {
                inner = mapping.Invoke(a);
                lastInput = a;
                hasInner = true;
            }
            return inner.GetValue(token);
        }
    }

    /// <summary>The aval module (AVal.constant, AVal.map, AVal.bind).</summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class AValModule
    {
        public static IAdaptiveValue<T> constant<T>(T value) => new ConstantValue<T>(value);

        public static IAdaptiveValue<B> map<A, B>(FSharpFunc<A, B> mapping, IAdaptiveValue<A> value) =>
            new MapValue<A, B>(mapping, value);

        public static IAdaptiveValue<B> bind<A, B>(FSharpFunc<A, IAdaptiveValue<B>> mapping, IAdaptiveValue<A> value) =>
            new BindValue<A, B>(mapping, value);
    }

    /// <summary>The C# form of AVal.map: value.Map(x => ...).</summary>
    public static class AdaptiveValueExtensions
    {
        public static IAdaptiveValue<B> Map<A, B>(this IAdaptiveValue<A> value, Func<A, B> mapping) =>
            new MapValue<A, B>(FSharpFunc<A, B>.FromConverter(new Converter<A, B>(mapping)), value);
    }

    /// <summary>transact: runs the function as one transaction; callbacks fire when it ends.</summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class TransactionModule
    {
        public static T transact<T>(FSharpFunc<Unit, T> action) => Transaction.Run(() => action.Invoke(null));
    }
}
