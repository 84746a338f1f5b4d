/*
 * Defines ToolListBrief, an immutable-style record that pairs a number with an identifier string
 * and exposes them read-only through Nr and Ident. Records order by number first and then by
 * ordinal comparison of the identifier. Two records are equal only when both fields match, so
 * sorting, equality and hashing all rest on the same pair of fields. The non-generic and
 * comparer-taking overloads either forward to the typed methods or repeat their logic, so a change
 * to an ordering or equality rule has to be made in each copy.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Components.ToolList {

    [CompilationMapping(SourceConstructFlags.Module)]
    public static class QuickSearchModule {

        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class ToolListBrief : IEquatable<ToolListBrief>, IStructuralEquatable, IComparable<ToolListBrief>, IComparable, IStructuralComparable {

            /// <summary>
            /// Backing field for Nr, assigned by the constructor and read by every comparison,
            /// equality and hash method below.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int Number;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string Identity;
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public int Nr {

                [DebuggerNonUserCode]
                get => Number;
            }
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public string Ident {

                [DebuggerNonUserCode]
                get => Identity;
            }
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ToolListBrief))]
            public ToolListBrief(int nr, string ident) {
                Number = nr;
                Identity = ident;
            }

            public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ToolListBrief, string>>(new PrintfFormat<FSharpFunc<ToolListBrief, string>, Unit, string, string, ToolListBrief>("%+A")).Invoke(this);
            public int CompareTo(ToolListBrief obj) {
                // A null argument sorts before this record, so any non-null record compares
                // greater than null.
                if (obj is null) return 1;
                // Takes the sign of the number difference without subtracting, so extreme values
                // cannot overflow: Number 5 against 3 gives 1 - 0 = 1, and 3 against 5 gives 0 - 1
                // = -1.
                int num = ((Number > obj.Number) ? 1 : 0) - ((Number < obj.Number) ? 1 : 0);
                if (num < 0) return num;
                if (num > 0) return num;
                // Ties on the number fall back to ordinal, culture-independent string order, so
                // "B" sorts before "a".
                return string.CompareOrdinal(Identity, obj.Identity);
            }

            /// <summary>
            /// Casts without a type check, so an argument of another type throws
            /// InvalidCastException instead of returning a result, while null still reaches the
            /// null rule above.
            /// </summary>
            public int CompareTo(object obj) => CompareTo((ToolListBrief)obj);
            /// <summary>
            /// The comparer argument is never consulted, so the result is the same as
            /// CompareTo(ToolListBrief).
            /// </summary>
            public int CompareTo(object obj, IComparer comp) {
                ToolListBrief toolListBrief = (ToolListBrief)obj;
                if ((object)toolListBrief == null) {
                    return 1;
                }

                var number = this.Number;
                var number2 = toolListBrief.Number;
                int num = ((number > number2) ? 1 : 0) - ((number < number2) ? 1 : 0);
                if (num != 0) {
                    return num;
                }

                return string.CompareOrdinal(Identity, toolListBrief.Identity);
            }

            public int GetHashCode(IEqualityComparer comp) {
                int num = 0;
                // Folds the identifier in first and the number second, each time adding a fixed
                // constant and shifted copies of the running value; a null identifier contributes
                // 0, and the comparer argument is ignored.
                num = -1640531527 + ((Identity != null ? Identity.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (Number + ((num << 6) + (num >> 2)));
                return num;
            }
            public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            /// <summary>
            /// Compares the same two fields that ordering and hashing use, with ordinal string
            /// equality, so records that are equal here also compare as 0.
            /// </summary>
            public bool Equals(ToolListBrief obj, IEqualityComparer comp) {
                if ((object)obj == null) {
                    return false;
                }

                if (Number != obj.Number) {
                    return false;
                }

                return string.Equals(Identity, obj.Identity);
            }

            public bool Equals(object obj, IEqualityComparer comp) {
                // A null or differently typed object is never equal to a record.
                if (!(obj is ToolListBrief)) {
                    return false;
                }

                return Equals((ToolListBrief)obj, comp);
            }

            public bool Equals(ToolListBrief obj) {
                if ((object)obj == null) {
                    return false;
                }

                if (Number != obj.Number) {
                    return false;
                }

                return string.Equals(Identity, obj.Identity);
            }
            public sealed override bool Equals(object obj) {
                if (!(obj is ToolListBrief)) {
                    return false;
                }

                return Equals((ToolListBrief)obj);
            }
        }

    }
}
