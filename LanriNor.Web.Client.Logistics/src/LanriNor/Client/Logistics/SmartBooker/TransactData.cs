/*
 * Defines a two-case union that says what to do with a record: ShouldIgnore pairs an Article with
 * a list of reason strings, and ReadyForTransact wraps an UnValidatedActionDto. Callers create
 * values only through the static New factories, because the case constructors are internal. They
 * tell the cases apart with Tag, IsShouldIgnore/IsReadyForTransact or a type test. Equality,
 * ordering and hashing first separate values by Tag and then pass the work to the payload fields,
 * so two values match only when they are the same case with matching payloads. Nested debug-view
 * classes and DebuggerDisplay control how values appear in the debugger.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace LanriNor.Client.Logistics.SmartBooker {
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public abstract class TransactData : IEquatable<TransactData>, System.Collections.IStructuralEquatable, IComparable<TransactData>, IComparable, System.Collections.IStructuralComparable {
        /// <summary>
        /// Hashes with the F# generic equality comparer so the result lines up with Equals(object).
        /// Any change to the fields compared in Equals must be mirrored in
        /// GetHashCode(IEqualityComparer), or hashed collections will file equal values apart.
        /// </summary>
        public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Comparer-aware structural equality: Tag is checked first, then the payloads are compared
        /// with the supplied comparer. For ShouldIgnore that means item1 and then the reason list;
        /// for ReadyForTransact it is the single item.
        /// </summary>
        public bool Equals(TransactData obj, System.Collections.IEqualityComparer comp) {
            if ((this is null)) {
                return obj is null;
            }

            // Equal tags already mean both sides are the same subclass, so at most one branch of
            // the OR can match.
            return ( !(obj is null) && (this.Tag == obj.Tag)
                    && ((this is ShouldIgnore shouldIgnore && obj is ShouldIgnore shouldIgnore2 && shouldIgnore.item1.Equals(shouldIgnore2.item1, comp) && shouldIgnore._ignoreReasons.Equals(shouldIgnore2._ignoreReasons, comp))
                        || (this is ReadyForTransact readyForTransact && obj is ReadyForTransact readyForTransact2 && readyForTransact.item.Equals(readyForTransact2.item, comp)))
                );
        }

        /// <summary>
        /// An argument that is not a TransactData, null included, gives false instead of throwing.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp) => (obj is TransactData transactData) && Equals(transactData, comp);

        public bool Equals(TransactData obj) {
            if ((this is null)) {
                return obj is null;
            }

            // Same shape as the comparer overload, but the article uses its own Equals and the
            // reason list uses F# generic equality, which compares the strings element by element
            // in order.
            return ( !(obj is null) && (this.Tag == obj.Tag)
                && ((this is ShouldIgnore shouldIgnore && obj is ShouldIgnore shouldIgnore2 && shouldIgnore.item1.Equals(shouldIgnore2.item1) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(shouldIgnore._ignoreReasons, shouldIgnore2._ignoreReasons))
                    || (this is ReadyForTransact readyForTransact && obj is ReadyForTransact readyForTransact2 && readyForTransact.item.Equals(readyForTransact2.item)))
                );
        }

        public sealed override bool Equals(object obj) => (obj is TransactData transactData) && Equals(transactData);

        /// <summary>
        /// Orders first by case and then by payload. A null argument counts as smaller than any
        /// value, so this returns 1.
        /// </summary>
        public int CompareTo(TransactData obj) {
            if ((this is null)) {

                return obj is null ? 0 : -1;
            }

            if (obj is null) {
                return 1;
            }

            var tag = this.Tag;
            var tag2 = obj.Tag;
            if (tag == tag2) {
                if ((this is ShouldIgnore)) {
                    var shouldIgnore = (ShouldIgnore)this;
                    var shouldIgnore2 = (ShouldIgnore)obj;

                    // A nonzero article comparison decides the order; only an exact tie falls
                    // through to comparing the reason lists.
                    var num = shouldIgnore.item1.CompareTo(shouldIgnore2.item1, LanguagePrimitives.GenericComparer);
                    if (num < 0)
                    {
                        return num;
                    }

                    if (num > 0)
                    {
                        return num;
                    }

                    return shouldIgnore._ignoreReasons.CompareTo(shouldIgnore2._ignoreReasons, LanguagePrimitives.GenericComparer);
                }

                ReadyForTransact readyForTransact = (ReadyForTransact)this;
                ReadyForTransact readyForTransact2 = (ReadyForTransact)obj;
                return readyForTransact.item.CompareTo(readyForTransact2.item, LanguagePrimitives.GenericComparer);
            }

            // Different cases: Tag is 0 for ShouldIgnore and 1 for ReadyForTransact. So a
            // ShouldIgnore compared with a ReadyForTransact gives 0 - 1 = -1 and sorts first, and
            // the reverse gives 1.
            return tag - tag2;
        }

        /// <summary>
        /// The cast throws InvalidCastException when obj is not a TransactData. A null obj casts to
        /// null and returns 1 through the null check.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((TransactData)obj);

        /// <summary>
        /// Same ordering as CompareTo(TransactData), except the caller's comparer is passed to the
        /// payloads instead of F# generic comparison. A foreign type fails the cast in the same
        /// way.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp) {
            var other = (TransactData)obj;
            if ((this is null)) {

                return other is null ? 0 : -1;
            }

            if (other is null) {
                return 1;
            }

            var tag = this.Tag;
            var tag2 = other.Tag;
            if (tag == tag2) {
                if ((this is ShouldIgnore)) {
                    var shouldIgnore = (ShouldIgnore)this;
                    var shouldIgnore2 = (ShouldIgnore)other;

                    var num = shouldIgnore.item1.CompareTo(shouldIgnore2.item1, comp);
                    if (num < 0)
                    {
                        return num;
                    }

                    if (num > 0)
                    {
                        return num;
                    }

                    return shouldIgnore._ignoreReasons.CompareTo(shouldIgnore2._ignoreReasons, comp);
                }

                var readyForTransact = (ReadyForTransact)this;
                var readyForTransact2 = (ReadyForTransact)other;
                return readyForTransact.item.CompareTo(readyForTransact2.item, comp);
            }

            return tag - tag2;
        }
    
        /// <summary>
        /// Mixes field hashes step by step: each step adds the fixed constant C, the field hash,
        /// and the previous value shifted left by 6 plus shifted right by 2.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp) {
            if ((this is null)) {
                return 0;
            }

            int num = 0;
            if ((this is ShouldIgnore)) {
                var shouldIgnore = (ShouldIgnore)this;
                // ShouldIgnore starts from 0, so for reasons hash r and article hash a it gives
                // num = C + r, then C + a + ((C + r) << 6) + ((C + r) >> 2).
                num = 0;
                num = (-1640531527 + shouldIgnore._ignoreReasons.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = (-1640531527 + shouldIgnore.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
            }

            var readyForTransact = (ReadyForTransact)this;
            // Starting from 1 keeps this case distinct: for item hash h the result is C + h + (1
            // << 6) + (1 >> 2) = C + h + 64.
            num = 1;

            num = (-1640531527 + readyForTransact.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            return num;
        }
        /// <summary>
        /// Debugger text built with F# %A structured formatting; the DebuggerDisplay attributes on
        /// this class and on both cases refer to it.
        /// </summary>
        internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TransactData, string>>(new PrintfFormat<FSharpFunc<TransactData, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);

        /// <summary>
        /// Renders the case name and its fields using F# %+A structured formatting.
        /// </summary>
        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TransactData, string>>(new PrintfFormat<FSharpFunc<TransactData, string>, Unit, string, string, TransactData>("%+A")).Invoke(this);

        /// <summary>
        /// The reason list is stored as passed, with no check for empty or null.
        /// </summary>
        public static TransactData NewShouldIgnore(Article item1, FSharpList<string> _ignoreReasons) => new ShouldIgnore(item1, _ignoreReasons);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsShouldIgnore => this is ShouldIgnore;

        /// <summary>
        /// Stores the DTO as passed; nothing validates it here.
        /// </summary>
        public static TransactData NewReadyForTransact(LanriNor.Share.LogisticsTransaction.UnValidatedActionDto item) => new ReadyForTransact(item);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsReadyForTransact => this is ReadyForTransact;

        /// <summary>
        /// Computed from the runtime type, not stored: 1 for ReadyForTransact and 0 otherwise.
        /// Equality, comparison and hashing rely on it to separate the cases.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag => (this is ReadyForTransact) ? (1) : (0);

        /// <summary>
        /// The internal constructor keeps the set of cases closed to this assembly.
        /// DynamicDependency keeps TransactData's fields, properties and nested types from being
        /// trimmed.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TransactData))]
        internal TransactData() { }

        /// <summary>
        /// Case with tag 0 that carries an Article and the reasons to skip it. Both fields are
        /// readonly and are set only in the constructor.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(ShouldIgnoreDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class ShouldIgnore : TransactData {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Article item1;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpList<string> _ignoreReasons;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TransactData))]
            internal ShouldIgnore(Article item1, FSharpList<string> _ignoreReasons) {
                this.item1 = item1;
                this._ignoreReasons = _ignoreReasons;
            }

            public Article Item1 => item1;

            public FSharpList<string> ignoreReasons => _ignoreReasons;
        }

        /// <summary>
        /// Case with tag 1 that wraps a single UnValidatedActionDto, set once in the constructor.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(ReadyForTransactDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class ReadyForTransact : TransactData {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly LanriNor.Share.LogisticsTransaction.UnValidatedActionDto item;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TransactData))]
            internal ReadyForTransact(LanriNor.Share.LogisticsTransaction.UnValidatedActionDto item) {
                this.item = item;
            }

            public LanriNor.Share.LogisticsTransaction.UnValidatedActionDto Item => item;
        }

        /// <summary>
        /// Debugger proxy for ShouldIgnore. It shows Item1 and ignoreReasons as properties because
        /// the raw fields are hidden from the debugger.
        /// </summary>
        internal class ShouldIgnoreDebugView {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ShouldIgnore _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TransactData))]
            public ShouldIgnoreDebugView(ShouldIgnore obj) {
                _obj = obj;
            }

            public Article Item1 => _obj.item1;

            public FSharpList<string> ignoreReasons => _obj._ignoreReasons;

        }

        /// <summary>
        /// Debugger proxy for ReadyForTransact. It shows the wrapped DTO as Item because the field
        /// itself is hidden from the debugger.
        /// </summary>
        internal class ReadyForTransactDebugView {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ReadyForTransact _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TransactData))]
            public ReadyForTransactDebugView(ReadyForTransact obj) {
                _obj = obj;
            }

            public LanriNor.Share.LogisticsTransaction.UnValidatedActionDto Item => _obj.item;

        }

    }
}
