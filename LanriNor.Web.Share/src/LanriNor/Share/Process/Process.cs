/*
 * Defines three immutable records for the tool-duplo process: the full ToolDuploCuo record,
 * ToolDuploPartialDto carrying only tool life and the optional how-text, and ToolDuploTransferReq
 * pairing a transfer target with a duplo id. Each one takes all its values in its constructor and
 * exposes them through read-only properties. Each one also implements ordering, structural
 * equality and hashing against both its own type and the non-generic interfaces, with ToString
 * producing F#'s structured %+A text. ToolDuploCuo compares its two leading ints itself and passes
 * the remaining fields to RecordComparers. The other two records compare every field inline.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using Comparers;
using Microsoft.FSharp.Core;

namespace LanriNor.Share.Process
{
    /// <summary>
    /// Marked as an F# record. Properties carrying a Field index (0 to 9) are what F# reflection
    /// and printing treat as its fields, in that order.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ToolDuploCuo : IEquatable<ToolDuploCuo>, IStructuralEquatable, IComparable<ToolDuploCuo>, IComparable, IStructuralComparable
    {
        internal int RecordId;
        internal int ToolNumber;
        internal int DuploNumber;
        internal int KindCode;
        internal double LifeValue;
        /// <summary>
        /// The optional fields use FSharpOption, where None is represented by null, so a null here
        /// means "no value" rather than a missing object.
        /// </summary>
        internal FSharpOption<string> HowText;
        internal FSharpOption<int> DefPlaceValue;
        internal FSharpOption<int> CurPlaceValue;
        internal FSharpOption<int> CurLocValue;
        internal FSharpOption<string> UniqueTextValue;

        /// <summary>
        /// DynamicDependency tells the trimmer to keep this type's public and non-public fields and
        /// properties even though nothing references them directly. Constructor arguments map
        /// one-to-one onto fields, and the parameter t becomes KindCode.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ToolDuploCuo))]
        public ToolDuploCuo(int id,
            int toolNr,
            int duploNr,
            int t,
            double toolLife,
            FSharpOption<string> how,
            FSharpOption<int> defPlace,
            FSharpOption<int> curPlace,
            FSharpOption<int> curLoc,
            FSharpOption<string> uniqueText)
        {
            RecordId = id;
            ToolNumber = toolNr;
            DuploNumber = duploNr;
            KindCode = t;
            LifeValue = toolLife;
            HowText = how;
            DefPlaceValue = defPlace;
            CurPlaceValue = curPlace;
            CurLocValue = curLoc;
            UniqueTextValue = uniqueText;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int Id => RecordId;
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int ToolNr => ToolNumber;
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int DuploNr => DuploNumber;
        /// <summary>
        /// Returns the same KindCode as T, but it has no CompilationMapping index, so F# record
        /// reflection and %+A output list only T.
        /// </summary>
        public int Kind => KindCode;
        /// <summary>The record's field under its own name (constructor t; callers read .T).</summary>
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public int T => KindCode;
        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public double ToolLife => LifeValue;
        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public FSharpOption<string> How => HowText;
        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public FSharpOption<int> DefPlace => DefPlaceValue;
        [CompilationMapping(SourceConstructFlags.Field, 7)]
        public FSharpOption<int> CurPlace => CurPlaceValue;
        [CompilationMapping(SourceConstructFlags.Field, 8)]
        public FSharpOption<int> CurLoc => CurLocValue;
        [CompilationMapping(SourceConstructFlags.Field, 9)]
        public FSharpOption<string> UniqueText => UniqueTextValue;

        /// <summary>
        /// Builds a fresh instance on every read: ids 0, T of 1, ToolLife of 1.0, and every option
        /// None (null).
        /// </summary>
        public static ToolDuploCuo DefaultValue => new ToolDuploCuo(0, 0, 0, 1, 1d, null, null, null, null, null);

        /// <summary>
        /// Formats with F#'s "%+A" specifier, which prints the record's mapped fields by name.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<ToolDuploCuo, string>, Unit, string, string, ToolDuploCuo>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders by RecordId, then ToolNumber, and only on a tie in both hands the full comparison
        /// to RecordComparers. A null argument always sorts this instance after it (returns 1), so
        /// for example Id 3 vs Id 5 returns negative before any deep comparison runs.
        /// </summary>
        public int CompareTo(ToolDuploCuo obj)
        {
            if (obj == null)
            {
                return 1;
            }
            int result = RecordId.CompareTo(obj.RecordId);
            if (result != 0)
            {
                return result;
            }
            result = ToolNumber.CompareTo(obj.ToolNumber);
            if (result != 0)
            {
                return result;
            }
            return RecordComparers.CompareToolDuploDeep(this, obj, null);
        }

        /// <summary>
        /// The cast throws InvalidCastException for a non-ToolDuploCuo argument; a null argument
        /// casts to null and yields 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((ToolDuploCuo)obj);
        }

        /// <summary>
        /// Follows the same RecordId, then ToolNumber ladder as the typed overload, but threads the
        /// caller's comparer into the deep comparison.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            ToolDuploCuo other = (ToolDuploCuo)obj;
            if (other == null)
            {
                return 1;
            }
            int result = RecordId.CompareTo(other.RecordId);
            if (result != 0)
            {
                return result;
            }
            result = ToolNumber.CompareTo(other.ToolNumber);
            if (result != 0)
            {
                return result;
            }
            return RecordComparers.CompareToolDuploDeepWithComparer(comp, this, other, null);
        }

        /// <summary>
        /// The hash is computed entirely by RecordComparers.HashToolDuplo with the given comparer.
        /// The parameterless override uses F#'s generic equality comparer.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            return RecordComparers.HashToolDuplo(comp, this, null);
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Rejects early only on a RecordId mismatch; every other field, ToolNumber included, is
        /// judged by RecordComparers with the supplied comparer.
        /// </summary>
        public bool Equals(ToolDuploCuo obj, IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }
            if (RecordId != obj.RecordId)
            {
                return false;
            }
            return RecordComparers.ToolDuploEqualsWithComparer(this, obj, comp, null);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is ToolDuploCuo other && Equals(other, comp);
        }

        /// <summary>
        /// Short-circuits on RecordId or ToolNumber mismatch before the value comparison in
        /// RecordComparers, so cheap int checks run first.
        /// </summary>
        public bool Equals(ToolDuploCuo obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (RecordId != obj.RecordId || ToolNumber != obj.ToolNumber)
            {
                return false;
            }
            return RecordComparers.ToolDuploValueEquals(this, obj, null);
        }

        public override bool Equals(object obj)
        {
            return obj is ToolDuploCuo other && Equals(other);
        }
    }

    /// <summary>
    /// A two-field record of tool life and optional how-text, with DefaultValue giving life 1.0 and
    /// no text.
    /// </summary>
    [Serializable]
    public sealed class ToolDuploPartialDto : IEquatable<ToolDuploPartialDto>, IStructuralEquatable, IComparable<ToolDuploPartialDto>, IComparable, IStructuralComparable
    {
        internal double ToolLifeValue;
        internal FSharpOption<string> HowText;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ToolDuploPartialDto))]
        public ToolDuploPartialDto(double toolLife, FSharpOption<string> how)
        {
            ToolLifeValue = toolLife;
            HowText = how;
        }

        public double ToolLife => ToolLifeValue;
        public FSharpOption<string> How => HowText;
        public static ToolDuploPartialDto DefaultValue => new ToolDuploPartialDto(1d, null);

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<ToolDuploPartialDto, string>, Unit, string, string, ToolDuploPartialDto>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders two tool-life doubles. Only when none of &lt;, &gt; or == holds, meaning at least
        /// one side is NaN, does it fall back to the generic comparer, which decides where NaN
        /// sorts.
        /// </summary>
        private static int CompareLife(IComparer comp, double left, double right)
        {
            if (left < right)
            {
                return -1;
            }
            if (left > right)
            {
                return 1;
            }
            if (left == right)
            {
                return 0;
            }
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, left, right);
        }

        /// <summary>
        /// Orders by ToolLife first, then by HowText using F# generic comparison, where None (null)
        /// is handled by the comparer rather than dereferenced.
        /// </summary>
        public int CompareTo(ToolDuploPartialDto obj)
        {
            if (obj == null)
            {
                return 1;
            }
            int result = CompareLife(LanguagePrimitives.GenericComparer, ToolLifeValue, obj.ToolLifeValue);
            if (result != 0)
            {
                return result;
            }
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, HowText, obj.HowText);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((ToolDuploPartialDto)obj);
        }

        /// <summary>
        /// Same ordering as the typed overload, but both the NaN fallback and the HowText step use
        /// the caller's comparer.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            ToolDuploPartialDto other = (ToolDuploPartialDto)obj;
            if (other == null)
            {
                return 1;
            }
            int result = CompareLife(comp, ToolLifeValue, other.ToolLifeValue);
            if (result != 0)
            {
                return result;
            }
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, HowText, other.HowText);
        }

        /// <summary>
        /// Mixes each field into a running value as hash = -1640531527 + (fieldHash + (hash
        /// &lt;&lt; 6) + (hash &gt;&gt; 2)), starting from 0 and folding HowText before ToolLife.
        /// With hash at 0 the first step reduces to -1640531527 + hash(HowText).
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, HowText) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, ToolLifeValue) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Compares ToolLife with !=, so under this overload two NaN lives count as unequal.
        /// HowText is then compared with the supplied comparer.
        /// </summary>
        public bool Equals(ToolDuploPartialDto obj, IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }
            if (ToolLifeValue != obj.ToolLifeValue)
            {
                return false;
            }
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, HowText, obj.HowText);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is ToolDuploPartialDto other && Equals(other, comp);
        }

        /// <summary>
        /// Unlike the comparer overload, this one treats two NaN lives as equal. HowText then goes
        /// through F# generic equality, so None equals None.
        /// </summary>
        public bool Equals(ToolDuploPartialDto obj)
        {
            if (obj == null)
            {
                return false;
            }
            double left = ToolLifeValue;
            double right = obj.ToolLifeValue;
            bool lifeEqual = left == right || (double.IsNaN(left) && double.IsNaN(right));
            if (!lifeEqual)
            {
                return false;
            }
            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(HowText, obj.HowText);
        }

        public override bool Equals(object obj)
        {
            return obj is ToolDuploPartialDto other && Equals(other);
        }
    }

    /// <summary>
    /// A request naming a transfer target and a duplo id. Ordering, equality and hashing delegate
    /// to the target's own structural members for the first field.
    /// </summary>
    [Serializable]
    public sealed class ToolDuploTransferReq : IEquatable<ToolDuploTransferReq>, IStructuralEquatable, IComparable<ToolDuploTransferReq>, IComparable, IStructuralComparable
    {
        internal ToolDuploTransferTarget TargetValue;
        internal int DuploIdValue;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ToolDuploTransferReq))]
        public ToolDuploTransferReq(ToolDuploTransferTarget target, int duploId)
        {
            TargetValue = target;
            DuploIdValue = duploId;
        }

        public ToolDuploTransferTarget Target => TargetValue;
        public int DuploId => DuploIdValue;

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<ToolDuploTransferReq, string>, Unit, string, string, ToolDuploTransferReq>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders by target using its structural CompareTo with F#'s generic comparer, then by
        /// DuploId. A null argument returns 1.
        /// </summary>
        public int CompareTo(ToolDuploTransferReq obj)
        {
            if (obj == null)
            {
                return 1;
            }
            int result = TargetValue.CompareTo((object)obj.TargetValue, LanguagePrimitives.GenericComparer);
            if (result != 0)
            {
                return result;
            }
            return DuploIdValue.CompareTo(obj.DuploIdValue);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((ToolDuploTransferReq)obj);
        }

        /// <summary>
        /// Same as the typed overload except the caller's comparer is passed to the target
        /// comparison; DuploId still uses plain int ordering.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            ToolDuploTransferReq other = (ToolDuploTransferReq)obj;
            if (other == null)
            {
                return 1;
            }
            int result = TargetValue.CompareTo((object)other.TargetValue, comp);
            if (result != 0)
            {
                return result;
            }
            return DuploIdValue.CompareTo(other.DuploIdValue);
        }

        /// <summary>
        /// Uses the same mixing step as the partial DTO, folding DuploId (its raw int value) first
        /// and then the target's comparer-based hash.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = -1640531527 + (DuploIdValue + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (TargetValue.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Equal only when the targets are equal under the supplied comparer and the duplo ids
        /// match; the &amp;&amp; skips the id check once targets differ.
        /// </summary>
        public bool Equals(ToolDuploTransferReq obj, IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }
            return TargetValue.Equals(obj.TargetValue, comp) && DuploIdValue == obj.DuploIdValue;
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is ToolDuploTransferReq other && Equals(other, comp);
        }

        /// <summary>
        /// Uses the target's own typed Equals rather than a comparer, then the int id.
        /// </summary>
        public bool Equals(ToolDuploTransferReq obj)
        {
            if (obj == null)
            {
                return false;
            }
            return TargetValue.Equals(obj.TargetValue) && DuploIdValue == obj.DuploIdValue;
        }

        public override bool Equals(object obj)
        {
            return obj is ToolDuploTransferReq other && Equals(other);
        }
    }
}
