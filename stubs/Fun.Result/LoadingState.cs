// Stands in for Fun.Result (not served here): LoadingState<T>, the F# union of a value being
// loaded (NotStartYet | Loading | Loaded of T | Reloading of T), in its compiled shape: Tag and
// Tags, singleton nullary cases, nested case classes with Item, New*/Is* members, structural
// equality. Written from the repository's call sites.
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Fun.Result
{
    /// <summary>
    /// The union compiled by F# also implements IComparable and IStructuralComparable, so its
    /// values can be ordered. This stub gives equality and hashing only.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public class LoadingState<T> : IEquatable<LoadingState<T>>, IStructuralEquatable
    {
        public static class Tags
        {
            public const int NotStartYet = 0;
            public const int Loading = 1;
            public const int Loaded = 2;
            public const int Reloading = 3;
        }

        private static readonly LoadingState<T> _unique_NotStartYet = new LoadingState<T>(Tags.NotStartYet);
        private static readonly LoadingState<T> _unique_Loading = new LoadingState<T>(Tags.Loading);

        private readonly int _tag;

        internal LoadingState(int tag)
        {
            _tag = tag;
        }

        public int Tag => _tag;

        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static LoadingState<T> NotStartYet => _unique_NotStartYet;

        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static LoadingState<T> Loading => _unique_Loading;

        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        public static LoadingState<T> NewLoaded(T item) => new Loaded(item);

        [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
        public static LoadingState<T> NewReloading(T item) => new Reloading(item);

        public bool IsNotStartYet => Tag == Tags.NotStartYet;
        public bool IsLoading => Tag == Tags.Loading;
        public bool IsLoaded => Tag == Tags.Loaded;
        public bool IsReloading => Tag == Tags.Reloading;

        /// <summary>The cases that carry a value (Loaded, Reloading).</summary>
        [Serializable]
        public abstract class WithItem : LoadingState<T>
        {
            internal WithItem(int tag, T item) : base(tag)
            {
                Item = item;
            }

            public T Item { get; }
        }

        [Serializable]
        public sealed class Loaded : WithItem
        {
            internal Loaded(T item) : base(Tags.Loaded, item)
            {
            }
        }

        [Serializable]
        public sealed class Reloading : WithItem
        {
            internal Reloading(T item) : base(Tags.Reloading, item)
            {
            }
        }

        private bool HasItem(out T item)
        {
            item = this is WithItem w ? w.Item : default;
            return this is WithItem;
        }

        public bool Equals(LoadingState<T> other, IEqualityComparer comp)
        {
            if (other is null) return false;
            if (ReferenceEquals(this, other)) return true;
            if (Tag != other.Tag) return false;
            HasItem(out T a);
            other.HasItem(out T b);
            return comp.Equals(a, b);
        }

        public bool Equals(LoadingState<T> other) =>
            Equals(other, LanguagePrimitives.GenericEqualityERComparer);

        public override bool Equals(object obj) => Equals(obj as LoadingState<T>);

        bool IStructuralEquatable.Equals(object other, IEqualityComparer comp) =>
            Equals(other as LoadingState<T>, comp);

        public int GetHashCode(IEqualityComparer comp) =>
            HasItem(out T item) ? (Tag * 397) ^ (item is null ? 0 : comp.GetHashCode(item)) : Tag;

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// F# formats a union case with %+A, so a string item prints quoted, as Loaded "x". This
        /// stub appends the item's own ToString unquoted, as Loaded x.
        /// </summary>
        public override string ToString()
        {
            string name = IsNotStartYet ? "NotStartYet" : IsLoading ? "Loading" : IsLoaded ? "Loaded" : "Reloading";
            return HasItem(out T item) ? name + " " + item : name;
        }
    }
}
