/*
 * Four record-style types hold rights data: a right with an integer id, a name and a description;
 * a link pairing a role id with one such right; a role id with an F# list of those links; and a
 * pair of integer lists. Each type orders and compares by its fields in declaration order, and
 * hands nested values to their own CompareTo, Equals and GetHashCode, so comparing two role-rights
 * values walks through their links down to each right's strings. RecordHash.Mix folds each field's
 * hash into a running value, and every type visits its fields in reverse declaration order when
 * hashing. ToString on every type goes through F#'s %+A structured formatter.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Share.Account
{
    /// <summary>
    /// Shared by the GetHashCode(IEqualityComparer) of all four types, so each folds its field
    /// hashes with the same step.
    /// </summary>
    internal static class RecordHash
    {
        /// <summary>
        /// Adds the next value to two shifted copies of the accumulator plus a fixed constant; for
        /// example Mix(0, 5) gives -1640531527 + 5 = -1640531522. Because &gt;&gt; on int is an
        /// arithmetic shift, a negative accumulator stays negative in that term.
        /// </summary>
        internal static int Mix(int accumulated, int value)
        {
            return -1640531527 + (value + ((accumulated << 6) + (accumulated >> 2)));
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class AppUserRights : IEquatable<AppUserRights>, IStructuralEquatable, IComparable<AppUserRights>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Backing fields are hidden from the debugger so inspection shows the public properties
        /// instead; they are assigned only in the constructor.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int appRightId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string description;

        /// <summary>
        /// The mapping index (0, 1, 2) records field order, which is also the order CompareTo and
        /// Equals check fields.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int AppRightId => appRightId;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string Name => name;

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public string Description => description;

        public AppUserRights(int appRightId, string name, string description)
        {
            this.appRightId = appRightId;
            this.name = name;
            this.description = description;
        }

        public override string ToString()
        {
            // %+A prints the record with its field names and values, so the text tracks the field
            // list without hand-written formatting.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AppUserRights, string>>(
                new PrintfFormat<FSharpFunc<AppUserRights, string>, Unit, string, string, AppUserRights>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders by id first, then name, then description, stopping at the first difference; for
        /// example (1, "a", "x") against (1, "b", "a") has equal ids, then "a" sorts before "b", so
        /// the result is negative and descriptions are never compared.
        /// </summary>
        public int CompareTo(AppUserRights obj)
        {
            // Any instance sorts after null.
            if (obj == null)
            {
                return 1;
            }
            int result = appRightId.CompareTo(obj.appRightId);
            if (result != 0)
            {
                return result;
            }
            // Ordinal comparison orders by character code and not by culture, and a null string
            // sorts before any non-null one.
            result = string.CompareOrdinal(name, obj.name);
            if (result != 0)
            {
                return result;
            }
            return string.CompareOrdinal(description, obj.description);
        }

        /// <summary>
        /// A value of another type throws InvalidCastException at the cast, while null passes the
        /// cast and reaches the null branch, returning 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((AppUserRights)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((AppUserRights)obj);
        }

        /// <summary>
        /// Hashes description, then name, then id; a null string contributes 0, matching Equals,
        /// which treats two nulls as equal.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = RecordHash.Mix(hash, description == null ? 0 : description.GetHashCode());
            hash = RecordHash.Mix(hash, name == null ? 0 : name.GetHashCode());
            hash = RecordHash.Mix(hash, appRightId);
            return hash;
        }

        /// <summary>
        /// Sealed so every caller, including dictionaries, gets the same hash as the comparer-based
        /// overload.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(AppUserRights obj, IEqualityComparer comp)
        {
            return Equals(obj);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is AppUserRights other && Equals(other, comp);
        }

        /// <summary>
        /// Static string.Equals is ordinal and null-tolerant, so two rights with the same id and
        /// both names null are equal.
        /// </summary>
        public bool Equals(AppUserRights obj)
        {
            return obj != null
                && appRightId == obj.appRightId
                && string.Equals(name, obj.name)
                && string.Equals(description, obj.description);
        }

        public sealed override bool Equals(object obj)
        {
            return obj is AppUserRights other && Equals(other);
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class AppRoleRightLinks : IEquatable<AppRoleRightLinks>, IStructuralEquatable, IComparable<AppRoleRightLinks>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Hidden from the debugger like the other records' fields; appRight must be non-null,
        /// because comparison, hashing and equality call its members directly.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int userRoleId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal AppUserRights appRight;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int UserRoleId => userRoleId;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public AppUserRights AppRight => appRight;

        public AppRoleRightLinks(int userRoleId, AppUserRights appRight)
        {
            this.userRoleId = userRoleId;
            this.appRight = appRight;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AppRoleRightLinks, string>>(
                new PrintfFormat<FSharpFunc<AppRoleRightLinks, string>, Unit, string, string, AppRoleRightLinks>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Uses the F# generic comparer so the nested right is compared the same way as in the
        /// comparer-taking overload.
        /// </summary>
        public int CompareTo(AppRoleRightLinks obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((AppRoleRightLinks)obj);
        }

        /// <summary>
        /// Role id decides first; only links with equal role ids are ordered by their right's id,
        /// name and description.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            AppRoleRightLinks other = (AppRoleRightLinks)obj;
            if (other == null)
            {
                return 1;
            }
            int result = userRoleId.CompareTo(other.userRoleId);
            if (result != 0)
            {
                return result;
            }
            return appRight.CompareTo((object)other.appRight, comp);
        }

        /// <summary>
        /// Folds the right's hash before the role id, so two links to the same right under
        /// different roles usually hash differently.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = RecordHash.Mix(hash, appRight.GetHashCode(comp));
            hash = RecordHash.Mix(hash, userRoleId);
            return hash;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Both role id and right must match; the right's check ignores comp and uses its own field
        /// equality.
        /// </summary>
        public bool Equals(AppRoleRightLinks obj, IEqualityComparer comp)
        {
            return obj != null
                && userRoleId == obj.userRoleId
                && appRight.Equals(obj.appRight, comp);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is AppRoleRightLinks other && Equals(other, comp);
        }

        public bool Equals(AppRoleRightLinks obj)
        {
            return obj != null
                && userRoleId == obj.userRoleId
                && appRight.Equals(obj.appRight);
        }

        public sealed override bool Equals(object obj)
        {
            return obj is AppRoleRightLinks other && Equals(other);
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class AppRoleRights : IEquatable<AppRoleRights>, IStructuralEquatable, IComparable<AppRoleRights>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int userRoleId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<AppRoleRightLinks> appRoleRightLinks;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int UserRoleId => userRoleId;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpList<AppRoleRightLinks> AppRoleRightLinks => appRoleRightLinks;

        public AppRoleRights(int userRoleId, FSharpList<AppRoleRightLinks> appRoleRightLinks)
        {
            this.userRoleId = userRoleId;
            this.appRoleRightLinks = appRoleRightLinks;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AppRoleRights, string>>(
                new PrintfFormat<FSharpFunc<AppRoleRights, string>, Unit, string, string, AppRoleRights>("%+A")).Invoke(this);
        }

        public int CompareTo(AppRoleRights obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((AppRoleRights)obj);
        }

        /// <summary>
        /// F# lists compare element by element and each link compares as above; when one list is a
        /// prefix of the other, the shorter sorts first, so [x] against [x; y] is negative.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            AppRoleRights other = (AppRoleRights)obj;
            if (other == null)
            {
                return 1;
            }
            int result = userRoleId.CompareTo(other.userRoleId);
            if (result != 0)
            {
                return result;
            }
            return appRoleRightLinks.CompareTo((object)other.appRoleRightLinks, comp);
        }

        /// <summary>
        /// The list hash combines each link's hash, so two lists holding the same links in a
        /// different order usually hash differently.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = RecordHash.Mix(hash, appRoleRightLinks.GetHashCode(comp));
            hash = RecordHash.Mix(hash, userRoleId);
            return hash;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(AppRoleRights obj, IEqualityComparer comp)
        {
            return obj != null
                && userRoleId == obj.userRoleId
                && appRoleRightLinks.Equals((object)obj.appRoleRightLinks, comp);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is AppRoleRights other && Equals(other, comp);
        }

        /// <summary>
        /// The list is checked element by element with each link's own equality, so lists need the
        /// same length and order to match.
        /// </summary>
        public bool Equals(AppRoleRights obj)
        {
            return obj != null
                && userRoleId == obj.userRoleId
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(appRoleRightLinks, obj.appRoleRightLinks);
        }

        public sealed override bool Equals(object obj)
        {
            return obj is AppRoleRights other && Equals(other);
        }
    }

    /// <summary>
    /// Holds two integer lists with no check that they are disjoint or free of duplicates.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class RoleRightsChangePayload : IEquatable<RoleRightsChangePayload>, IStructuralEquatable, IComparable<RoleRightsChangePayload>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<int> rightsToAdd;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<int> rightsToRemove;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public FSharpList<int> RightsToAdd => rightsToAdd;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpList<int> RightsToRemove => rightsToRemove;

        public RoleRightsChangePayload(FSharpList<int> rightsToAdd, FSharpList<int> rightsToRemove)
        {
            this.rightsToAdd = rightsToAdd;
            this.rightsToRemove = rightsToRemove;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<RoleRightsChangePayload, string>>(
                new PrintfFormat<FSharpFunc<RoleRightsChangePayload, string>, Unit, string, string, RoleRightsChangePayload>("%+A")).Invoke(this);
        }

        public int CompareTo(RoleRightsChangePayload obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((RoleRightsChangePayload)obj);
        }

        /// <summary>
        /// Compares the add lists first and the remove lists only on a tie; for example [1; 2]
        /// against [1; 3] is negative at the second element.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            RoleRightsChangePayload other = (RoleRightsChangePayload)obj;
            if (other == null)
            {
                return 1;
            }
            int result = rightsToAdd.CompareTo((object)other.rightsToAdd, comp);
            if (result != 0)
            {
                return result;
            }
            return rightsToRemove.CompareTo((object)other.rightsToRemove, comp);
        }

        /// <summary>
        /// Folds the remove list's hash before the add list's, so swapping the two lists usually
        /// changes the hash.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = RecordHash.Mix(hash, rightsToRemove.GetHashCode(comp));
            hash = RecordHash.Mix(hash, rightsToAdd.GetHashCode(comp));
            return hash;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(RoleRightsChangePayload obj, IEqualityComparer comp)
        {
            return obj != null
                && rightsToAdd.Equals((object)obj.rightsToAdd, comp)
                && rightsToRemove.Equals((object)obj.rightsToRemove, comp);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is RoleRightsChangePayload other && Equals(other, comp);
        }

        /// <summary>
        /// Both lists must match element by element and in order; [1; 2] and [2; 1] are not equal.
        /// </summary>
        public bool Equals(RoleRightsChangePayload obj)
        {
            return obj != null
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(rightsToAdd, obj.rightsToAdd)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(rightsToRemove, obj.rightsToRemove);
        }

        public sealed override bool Equals(object obj)
        {
            return obj is RoleRightsChangePayload other && Equals(other);
        }
    }
}
