/*
 * Defines three immutable record types for state changes: a requested change (target, new state
 * code, reason), one history entry per revision, and a state with an id and a name. Each type sets
 * its fields only in its constructor and exposes them through read-only properties. Each also
 * implements structural equality, ordering and hashing field by field, and delegates ToString to
 * FSharp.Core's "%+A" formatter. Ordering compares fields in declaration order and stops at the
 * first difference, while hashing folds the same fields in reverse order. Rcstate also maps its id
 * to a color pair and a short label through two static functions that all instances share.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;

namespace LanriNor.Share
{
    /// <summary>
    /// A requested state change: a target, the state code to move it to, and a reason. It is
    /// immutable after construction, and all three fields take part in equality, ordering and
    /// hashing.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class RCStateChangeDto : IEquatable<RCStateChangeDto>, IStructuralEquatable, IComparable<RCStateChangeDto>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// A mixing constant added at every step of the hash fold in
        /// GetHashCode(IEqualityComparer).
        /// </summary>
        private const int HashStep = -1640531527;

        internal RCStateTarget stateTarget;
        internal short changeToStateValue;
        internal string changeReasonText;

        /// <summary>
        /// DynamicDependency keeps every field and property of this type when the app is trimmed,
        /// so reflection over the record, such as the "%+A" printer in ToString, still finds them.
        /// </summary>
        [DynamicDependency(
            DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
            DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof(RCStateChangeDto))]
        public RCStateChangeDto(RCStateTarget target, short changeToState, string changeReason)
        {
            stateTarget = target;
            changeToStateValue = changeToState;
            changeReasonText = changeReason;
        }

        /// <summary>
        /// The CompilationMapping index is the field's position in the record, which FSharp.Core
        /// reflection uses to read fields in order; keep indexes 0 to 2 matching the constructor
        /// parameter order.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public RCStateTarget Target => stateTarget;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public short ChangeToState => changeToStateValue;

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public string ChangeReason => changeReasonText;

        public override string ToString()
        {
            // "%+A" prints the record together with its field names, reading the fields marked by
            // CompilationMapping above.
            return ExtraTopLevelOperators
                .PrintFormatToString(new PrintfFormat<FSharpFunc<RCStateChangeDto, string>, Unit, string, string>("%+A"))
                .Invoke(this);
        }

        public int CompareTo(RCStateChangeDto obj)
        {
            return CompareCore(obj, LanguagePrimitives.GenericComparer);
        }

        /// <summary>
        /// A null argument casts to null and so compares as less than this instance (CompareCore
        /// returns 1); an object of another type throws InvalidCastException at the cast.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((RCStateChangeDto)obj);
        }

        /// <summary>
        /// Unlike the one-argument overloads, this passes the caller's comparer through to the
        /// nested target.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            return CompareCore((RCStateChangeDto)obj, comp);
        }

        /// <summary>
        /// Lexicographic: target first, then state code, then reason, and the first nonzero result
        /// wins. Any instance sorts after null.
        /// </summary>
        private int CompareCore(RCStateChangeDto other, IComparer comp)
        {
            if (other == null)
            {
                return 1;
            }

            // Delegates to RCStateTarget's structural comparison with the given comparer, so a
            // custom comparer reaches the nested target.
            int result = stateTarget.CompareTo(other.stateTarget, comp);
            if (result != 0)
            {
                return result;
            }

            // short.CompareTo can return any signed magnitude, so the result is clamped here; for
            // example, 7 against 3 gives a positive value, returned as 1.
            result = changeToStateValue.CompareTo(other.changeToStateValue);
            if (result != 0)
            {
                return result < 0 ? -1 : 1;
            }

            // Ordinal comparison works by UTF-16 code units, not culture, and its result is not
            // clamped, so callers should test only the sign. A null reason sorts before a non-null
            // one.
            return string.CompareOrdinal(changeReasonText, other.changeReasonText);
        }

        /// <summary>
        /// Folds fields in reverse declaration order. Each step computes HashStep + fieldHash +
        /// (hash &lt;&lt; 6) + (hash &gt;&gt; 2) with unchecked int wraparound; the first step
        /// starts from 0, so it yields HashStep + fieldHash.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            // A null reason contributes 0. The string's own GetHashCode is used rather than comp,
            // matching the ordinal string.Equals used in Equals.
            hash = HashStep + ((changeReasonText == null ? 0 : changeReasonText.GetHashCode()) + ((hash << 6) + (hash >> 2)));
            // Widens the short to an int by putting its unsigned 16 bits in the low half and the
            // value shifted left by 16 in the high half. For example, 5 becomes 5 | 327680 =
            // 327685, and -1 becomes 65535 | -65536 = -1.
            hash = HashStep + (((ushort)changeToStateValue | changeToStateValue << 16) + ((hash << 6) + (hash >> 2)));
            hash = HashStep + (stateTarget.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            // Uses FSharp.Core's generic equality comparer, so the nested target hashes the same
            // way it does under structural equality.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Passes comp down only to the target's equality. The state code is compared directly and
        /// the reason by ordinal string equality; null never equals an instance.
        /// </summary>
        public bool Equals(RCStateChangeDto obj, IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }

            return stateTarget.Equals(obj.stateTarget, comp)
                && changeToStateValue == obj.changeToStateValue
                && string.Equals(changeReasonText, obj.changeReasonText);
        }

        /// <summary>
        /// Any object that is not an RCStateChangeDto, including null, is unequal.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            RCStateChangeDto other = obj as RCStateChangeDto;
            if (other != null)
            {
                return Equals(other, comp);
            }
            return false;
        }

        /// <summary>
        /// Checks the same fields as the comparer overload, but the target uses its own Equals
        /// without a comparer.
        /// </summary>
        public bool Equals(RCStateChangeDto obj)
        {
            if (obj == null)
            {
                return false;
            }

            return stateTarget.Equals(obj.stateTarget)
                && changeToStateValue == obj.changeToStateValue
                && string.Equals(changeReasonText, obj.changeReasonText);
        }

        public override bool Equals(object obj)
        {
            RCStateChangeDto other = obj as RCStateChangeDto;
            if (other != null)
            {
                return Equals(other);
            }
            return false;
        }
    }

    /// <summary>
    /// One revision in a state history: revision number, change time, optional reason, the state
    /// codes before and after, and an optional user. All six fields take part in equality, ordering
    /// and hashing.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class RCHistory : IEquatable<RCHistory>, IStructuralEquatable, IComparable<RCHistory>, IComparable, IStructuralComparable
    {
        private const int HashStep = -1640531527;

        /// <summary>
        /// The field order here fixes the sort order in CompareCore and, reversed, the order of the
        /// hash fold.
        /// </summary>
        internal int revisionNumber;
        internal DateTime changedOn;
        /// <summary>
        /// An optional string, where a null reference is the empty option (None); CompareOption and
        /// HashOption handle that case explicitly.
        /// </summary>
        internal FSharpOption<string> reasonText;
        internal short fromStateCode;
        internal short toStateCode;
        internal FSharpOption<string> userName;

        [DynamicDependency(
            DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
            DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof(RCHistory))]
        public RCHistory(
            int revision,
            DateTime changeDate,
            FSharpOption<string> changeReason,
            short changeFromState,
            short changeToState,
            FSharpOption<string> lanriNorUser)
        {
            revisionNumber = revision;
            changedOn = changeDate;
            reasonText = changeReason;
            fromStateCode = changeFromState;
            toStateCode = changeToState;
            userName = lanriNorUser;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int Revision => revisionNumber;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public DateTime ChangeDate => changedOn;

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpOption<string> ChangeReason => reasonText;

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public short ChangeFromState => fromStateCode;

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public short ChangeToState => toStateCode;

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public FSharpOption<string> LanriNorUser => userName;

        public override string ToString()
        {
            return ExtraTopLevelOperators
                .PrintFormatToString(new PrintfFormat<FSharpFunc<RCHistory, string>, Unit, string, string>("%+A"))
                .Invoke(this);
        }

        public int CompareTo(RCHistory obj)
        {
            return CompareCore(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((RCHistory)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            return CompareCore((RCHistory)obj, comp);
        }

        /// <summary>
        /// Orders by revision, then change date, reason, from state, to state and user. The first
        /// nonzero result wins, so two entries with the same revision sort by date.
        /// </summary>
        private int CompareCore(RCHistory other, IComparer comp)
        {
            if (other == null)
            {
                return 1;
            }

            int result = revisionNumber.CompareTo(other.revisionNumber);
            if (result != 0)
            {
                return result < 0 ? -1 : 1;
            }

            // DateTime.Compare and DateTime.Equals look only at ticks, so the same clock time with
            // a different Kind counts as equal.
            result = DateTime.Compare(changedOn, other.changedOn);
            if (result != 0)
            {
                return result;
            }

            result = CompareOption(reasonText, other.reasonText, comp);
            if (result != 0)
            {
                return result;
            }

            result = fromStateCode.CompareTo(other.fromStateCode);
            if (result != 0)
            {
                return result < 0 ? -1 : 1;
            }

            result = toStateCode.CompareTo(other.toStateCode);
            if (result != 0)
            {
                return result < 0 ? -1 : 1;
            }

            return CompareOption(userName, other.userName, comp);
        }

        /// <summary>
        /// An empty (null) option sorts before any present value, two empty ones are equal, and two
        /// present values compare their contents. For example, None against Some "a" gives -1.
        /// </summary>
        private static int CompareOption(FSharpOption<string> left, FSharpOption<string> right, IComparer comp)
        {
            if (left == null)
            {
                return right == null ? 0 : -1;
            }
            if (right == null)
            {
                return 1;
            }
            // The cast to IStructuralComparable lets comp reach the wrapped string.
            return ((IStructuralComparable)left).CompareTo(right, comp);
        }

        /// <summary>
        /// An empty option hashes to 0, the same as a null reason in RCStateChangeDto.
        /// </summary>
        private static int HashOption(FSharpOption<string> value, IEqualityComparer comp)
        {
            if (value == null)
            {
                return 0;
            }
            return ((IStructuralEquatable)value).GetHashCode(comp);
        }

        /// <summary>
        /// Uses the same fold as RCStateChangeDto, starting from the user name and ending with the
        /// revision, which is added as its raw int value.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = HashStep + (HashOption(userName, comp) + ((hash << 6) + (hash >> 2)));
            hash = HashStep + (((ushort)toStateCode | toStateCode << 16) + ((hash << 6) + (hash >> 2)));
            hash = HashStep + (((ushort)fromStateCode | fromStateCode << 16) + ((hash << 6) + (hash >> 2)));
            hash = HashStep + (HashOption(reasonText, comp) + ((hash << 6) + (hash >> 2)));
            hash = HashStep + (changedOn.GetHashCode() + ((hash << 6) + (hash >> 2)));
            hash = HashStep + (revisionNumber + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(RCHistory obj, IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }

            // The options go through comp, while revision, date and both state codes use fixed
            // equality.
            return revisionNumber == obj.revisionNumber
                && DateTime.Equals(changedOn, obj.changedOn)
                && comp.Equals(reasonText, obj.reasonText)
                && fromStateCode == obj.fromStateCode
                && toStateCode == obj.toStateCode
                && comp.Equals(userName, obj.userName);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            RCHistory other = obj as RCHistory;
            if (other != null)
            {
                return Equals(other, comp);
            }
            return false;
        }

        public bool Equals(RCHistory obj)
        {
            if (obj == null)
            {
                return false;
            }

            // object.Equals returns true when both options are null (empty) and false when only
            // one is. Otherwise it calls the option's own Equals, which compares the wrapped
            // strings.
            return revisionNumber == obj.revisionNumber
                && DateTime.Equals(changedOn, obj.changedOn)
                && object.Equals(reasonText, obj.reasonText)
                && fromStateCode == obj.fromStateCode
                && toStateCode == obj.toStateCode
                && object.Equals(userName, obj.userName);
        }

        public override bool Equals(object obj)
        {
            RCHistory other = obj as RCHistory;
            if (other != null)
            {
                return Equals(other);
            }
            return false;
        }
    }

    /// <summary>
    /// A state id with its name, plus lookups from the id to a color pair and a short label.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class Rcstate : IEquatable<Rcstate>, IStructuralEquatable, IComparable<Rcstate>, IComparable, IStructuralComparable
    {
        private const int HashStep = -1640531527;

        /// <summary>
        /// Built once per type from ColorForState. getColorById exposes it so callers can map an id
        /// to colors without creating an Rcstate.
        /// </summary>
        private static readonly FSharpFunc<short, Tuple<string, string>> colorById =
            FSharpFunc<short, Tuple<string, string>>.FromConverter(ColorForState);

        /// <summary>
        /// Built once from BriefNameForState and exposed through getBriefName, so callers can map a
        /// raw id without an instance.
        /// </summary>
        private static readonly FSharpFunc<short, string> briefNameById =
            FSharpFunc<short, string>.FromConverter(BriefNameForState);

        internal short stateCode;
        internal string stateLabel;

        [DynamicDependency(
            DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
            DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof(Rcstate))]
        public Rcstate(short id, string name)
        {
            stateCode = id;
            stateLabel = name;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public short Id => stateCode;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string Name => stateLabel;

        public static FSharpFunc<short, Tuple<string, string>> getColorById => colorById;

        public static FSharpFunc<short, string> getBriefName => briefNameById;

        /// <summary>
        /// Computed on every read from stateCode alone; the name has no effect on the color or the
        /// brief name.
        /// </summary>
        public Tuple<string, string> Color => getColorById.Invoke(stateCode);

        public string BriefName => getBriefName.Invoke(stateCode);

        /// <summary>
        /// Returns a pair of color strings for the listed ids and a default pair for any other id.
        /// Ids -1 and 11 share a pair, as do ids -2 and 13.
        /// </summary>
        private static Tuple<string, string> ColorForState(short id)
        {
            switch (id)
            {
                case 4:
                    return Tuple.Create("#28A745", "#ffffff");
                case -1:
                case 11:
                    return Tuple.Create("#DC3545", "#ffffff");
                case -2:
                case 13:
                    return Tuple.Create("#f4e23a", "#000000");
                case 1:
                    return Tuple.Create("#FFC128", "#b3b030");
                case 2:
                    return Tuple.Create("#939a4d", "#ffffff");
                default:
                    return Tuple.Create("#6C757D", "#ffffff");
            }
        }

        /// <summary>
        /// Ids -6, 5 and 6 get "Run" here but have no case in ColorForState. For example, id 5
        /// reads BriefName "Run" with the default color pair. Unlisted ids give "?".
        /// </summary>
        private static string BriefNameForState(short id)
        {
            switch (id)
            {
                case 4:
                    return "Ok";
                case -1:
                case 11:
                    return "Err";
                case -2:
                case 13:
                    return "Appr";
                case -6:
                case 5:
                case 6:
                    return "Run";
                case 1:
                    return "Edit";
                case 2:
                    return "Check";
                default:
                    return "?";
            }
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators
                .PrintFormatToString(new PrintfFormat<FSharpFunc<Rcstate, string>, Unit, string, string>("%+A"))
                .Invoke(this);
        }

        public int CompareTo(Rcstate obj)
        {
            return CompareCore(obj);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((Rcstate)obj);
        }

        /// <summary>
        /// The comparer is ignored; id and name are compared directly.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            return CompareCore((Rcstate)obj);
        }

        /// <summary>
        /// Compares the id first, clamped to -1 or 1, then the name ordinally. For example, (2,
        /// "b") against (3, "a") gives -1 because the ids already differ.
        /// </summary>
        private int CompareCore(Rcstate other)
        {
            if (other == null)
            {
                return 1;
            }

            int result = stateCode.CompareTo(other.stateCode);
            if (result != 0)
            {
                return result < 0 ? -1 : 1;
            }

            return string.CompareOrdinal(stateLabel, other.stateLabel);
        }

        /// <summary>
        /// comp is ignored. The name is folded first and the id second, in the same reverse order
        /// used by the other types.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = HashStep + ((stateLabel == null ? 0 : stateLabel.GetHashCode()) + ((hash << 6) + (hash >> 2)));
            hash = HashStep + (((ushort)stateCode | stateCode << 16) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Ignores comp and falls back to the plain field comparison.
        /// </summary>
        public bool Equals(Rcstate obj, IEqualityComparer comp)
        {
            return Equals(obj);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            Rcstate other = obj as Rcstate;
            if (other != null)
            {
                return Equals(other, comp);
            }
            return false;
        }

        public bool Equals(Rcstate obj)
        {
            if (obj == null)
            {
                return false;
            }

            // The name comparison is ordinal, and two null names are equal.
            return stateCode == obj.stateCode && string.Equals(stateLabel, obj.stateLabel);
        }

        public override bool Equals(object obj)
        {
            Rcstate other = obj as Rcstate;
            if (other != null)
            {
                return Equals(other);
            }
            return false;
        }
    }
}
