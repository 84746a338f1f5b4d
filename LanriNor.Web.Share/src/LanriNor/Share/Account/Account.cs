/*
 * Defines the shared account data: a user with an id and name, a request that creates or updates a
 * user with optional current and new passwords, a role, and a role that carries its list of right
 * links. Each type gives value equality, ordering and hashing over all its fields, always checking
 * the integer id first, then the name by ordinal comparison, then any further fields in field
 * order. UpsertUserDto and Role have parameterless constructors and property setters, so they can
 * be built empty and then filled property by property. AppUser and RoleWithRights get their values
 * only through their constructors. Because the hash includes every field, a mutable instance must
 * not be changed while it is a key in a hash-based collection.
 */
namespace LanriNor.Share.Account
{
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Collections;
    /// <summary>
    /// Read-only user record of an id and a name. Two instances are equal only when both the id and
    /// the exact, case-sensitive name match, and they sort by id first and name second.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    [global::System.Serializable]
    public sealed class AppUser : global::System.IEquatable<LanriNor.Share.Account.AppUser>, global::System.Collections.IStructuralEquatable, global::System.IComparable<LanriNor.Share.Account.AppUser>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int appUserId;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string userName;

        /// <summary>
        /// Field index 0 puts the id first in the record's field order, which is also the first key
        /// that CompareTo checks.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        public int AppUserId
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.appUserId;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
        public string Name
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.userName;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::LanriNor.Share.Account.AppUser))]
        public AppUser(int appUserId, string name)
        {
            this.appUserId = appUserId;
            this.userName = name;
        }

        public override string ToString()
        {
            // The "%+A" format writes each field with its name, so the text shows both the id and
            // the name. It is meant for display and logs, not for parsing back.
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Account.AppUser, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Account.AppUser, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::LanriNor.Share.Account.AppUser>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders users by id, then by name. A null argument returns 1, so a real user always sorts
        /// after null. For example, (1,"b") against (2,"a") returns -1, because the id decides
        /// before the name is looked at.
        /// </summary>
        public int CompareTo(global::LanriNor.Share.Account.AppUser obj)
        {
            if ((global::LanriNor.Share.Account.AppUser)this != null)
            {
                if (obj != null)
                {
                    int num = default(int);
                    global::System.Collections.IComparer gcomp = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                    int num2 = this.appUserId;
                    int num3 = obj.appUserId;
                    // Gives exactly -1, 0 or 1 without subtracting, so extreme ids cannot
                    // overflow. For example, int.MinValue against 1 gives 0 - 1 = -1, while a
                    // plain subtraction would wrap around to a positive result.
                    num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
                    // A non-zero id result ends the comparison early; the name is only read when
                    // the ids are equal.
                    if (num < 0)
                    {
                        return num;
                    }
                    else
                    {
                        if (num > 0)
                        {
                            return num;
                        }
                        else
                        {
                            gcomp = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                            // Ordinal comparison goes by character code and ignores culture and
                            // case rules, so "Zed" sorts before "adam" ('Z' is 90, 'a' is 97). The
                            // result may be any negative or positive number, not just -1 or 1, so
                            // callers must test only its sign.
                            return global::System.String.CompareOrdinal(this.userName, obj.userName);
                        }
                    }
                }
                else
                {
                    // A non-null instance compared with null counts as greater.
                    return 1;
                }
            }
            else
            {
                if (obj != null)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }

        public int CompareTo(object obj)
        {
            // The cast throws InvalidCastException when obj is some other type. A null obj casts
            // to null, so the typed overload returns 1.
            return this.CompareTo((global::LanriNor.Share.Account.AppUser)obj);
        }

        public int CompareTo(object obj, global::System.Collections.IComparer comp)
        {
            // The cast happens before any null check, so an object of the wrong type throws here.
            // The comp argument is never used: both fields have fixed comparisons, so the result
            // always matches CompareTo(AppUser).
            global::LanriNor.Share.Account.AppUser tupledArg = (global::LanriNor.Share.Account.AppUser)obj;
            if ((global::LanriNor.Share.Account.AppUser)this != null)
            {
                if ((global::LanriNor.Share.Account.AppUser)obj != null)
                {
                    int num = default(int);
                    int num2 = this.appUserId;
                    int num3 = tupledArg.appUserId;
                    num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
                    if (num < 0)
                    {
                        return num;
                    }
                    else
                    {
                        if (num > 0)
                        {
                            return num;
                        }
                        else
                        {
                            return global::System.String.CompareOrdinal(this.userName, tupledArg.userName);
                        }
                    }
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                if ((global::LanriNor.Share.Account.AppUser)obj != null)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Combines the name hash and then the id into one value, using the same step each time:
        /// add the constant, the field hash, and the running hash shifted left 6 and right 2. The
        /// comp argument is not used. The name part comes from string.GetHashCode, which can differ
        /// between processes on some runtimes, so these hashes should not be stored or sent
        /// anywhere.
        /// </summary>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            if ((global::LanriNor.Share.Account.AppUser)this != null)
            {
                int hash_1 = 0;
                // Constant that is added at every combining step. The same value appears in every
                // hash method in this file.
                int num = -1640531527;
                string str = this.userName;
                int num2;
                // A null name adds 0 instead of throwing, which matches Equals, where two null
                // names count as equal.
                if (str == null)
                {
                    num2 = 0;
                }
                else
                {
                    num2 = str.GetHashCode();
                }
                // Because hash_1 is still 0, its shifted terms add nothing here, so hash_2 is just
                // the constant plus the name hash.
                int hash_2 = num + (num2 + (((hash_1 << 6) + (hash_1 >> 2))));
                // The id is added last and linearly, on top of the mixed name hash. So (7,"x")
                // hashes to exactly one more than (6,"x"), wrapping around at the int limits in an
                // unchecked context.
                int hash_3 = -1640531527 + (this.appUserId + (((hash_2 << 6) + (hash_2 >> 2))));
                return hash_3;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Sends the plain hash through the comparer overload with F#'s generic equality comparer.
        /// That keeps it in line with Equals, which compares the same two fields.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Value equality on id and name. The comp argument is not used, because neither field
        /// needs a custom comparer.
        /// </summary>
        public bool Equals(global::LanriNor.Share.Account.AppUser obj, global::System.Collections.IEqualityComparer comp)
        {
            if ((global::LanriNor.Share.Account.AppUser)this != null)
            {
                if ((global::LanriNor.Share.Account.AppUser)obj != null)
                {
                    // The id is tested first and && stops there if it differs. The static
                    // string.Equals compares ordinally and case-sensitively, and treats two nulls
                    // as equal without throwing.
                    return (this.appUserId == obj.appUserId) && string.Equals(this.userName, obj.userName);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return (global::LanriNor.Share.Account.AppUser)obj == null;
            }
        }

        /// <summary>
        /// Returns false when obj is null or not an AppUser, and otherwise hands it to the typed
        /// overload.
        /// </summary>
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        {
            var that = this;
            var that2 = obj as global::LanriNor.Share.Account.AppUser;
            if (that2 != null)
                return that.Equals(that2, comp);
            return false;
        }

        /// <summary>
        /// Same field test as the comparer overload. A null argument gives false.
        /// </summary>
        public bool Equals(global::LanriNor.Share.Account.AppUser obj)
        {
            if ((global::LanriNor.Share.Account.AppUser)this != null)
            {
                if ((global::LanriNor.Share.Account.AppUser)obj != null)
                {
                    return (this.appUserId == obj.appUserId) && string.Equals(this.userName, obj.userName);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return (global::LanriNor.Share.Account.AppUser)obj == null;
            }
        }

        /// <summary>
        /// A null or differently typed argument gives false instead of throwing. This keeps it safe
        /// to use as the override that dictionaries and sets call.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            var that = this;
            var that2 = obj as global::LanriNor.Share.Account.AppUser;
            if (that2 != null)
                return that.Equals(that2);
            return false;
        }
    }

    /// <summary>
    /// Mutable request record for creating or updating a user. Password and NewPassword are F#
    /// options, where null is None and Some wraps a string. Equality, ordering and hashing cover
    /// all four fields.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CLIMutableAttribute]
    public sealed class UpsertUserDto : global::System.IEquatable<LanriNor.Share.Account.UpsertUserDto>, global::System.Collections.IStructuralEquatable, global::System.IComparable<LanriNor.Share.Account.UpsertUserDto>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int appUserId;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string userName;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal FSharpOption<string> password;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal FSharpOption<string> newPassword;

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        public int AppUserId
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.appUserId;
            }
            [global::System.Diagnostics.DebuggerNonUserCode]
            set
            {
                this.appUserId = value;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
        public string Name
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.userName;
            }
            [global::System.Diagnostics.DebuggerNonUserCode]
            set
            {
                this.userName = value;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
        public FSharpOption<string> Password
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.password;
            }
            [global::System.Diagnostics.DebuggerNonUserCode]
            set
            {
                this.password = value;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
        public FSharpOption<string> NewPassword
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.newPassword;
            }
            [global::System.Diagnostics.DebuggerNonUserCode]
            set
            {
                this.newPassword = value;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::LanriNor.Share.Account.UpsertUserDto))]
        public UpsertUserDto(int appUserId, string name, FSharpOption<string> password, FSharpOption<string> newPassword)
        {
            this.appUserId = appUserId;
            this.userName = name;
            this.password = password;
            this.newPassword = newPassword;
        }

        /// <summary>
        /// Leaves the id at 0, the name null and both options null, that is None, until the setters
        /// are called.
        /// </summary>
        public UpsertUserDto()
        {
        }

        public override string ToString()
        {
            // "%+A" prints every field with its name, so the output includes the contents of
            // Password and NewPassword whenever they are Some.
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Account.UpsertUserDto, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Account.UpsertUserDto, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::LanriNor.Share.Account.UpsertUserDto>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Compares the fields in order: id, name, password, new password. The first non-zero
        /// result is returned, so the passwords only matter between requests that share the same id
        /// and name.
        /// </summary>
        public int CompareTo(global::LanriNor.Share.Account.UpsertUserDto obj)
        {
            if ((global::LanriNor.Share.Account.UpsertUserDto)this != null)
            {
                if (obj != null)
                {
                    int num = default(int);
                    global::System.Collections.IComparer gcomp = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                    int num2 = this.appUserId;
                    int num3 = obj.appUserId;
                    num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
                    if (num < 0)
                    {
                        return num;
                    }
                    else
                    {
                        if (num > 0)
                        {
                            return num;
                        }
                        else
                        {
                            int num_1 = default(int);
                            gcomp = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                            // Ordinal and case-sensitive, as in AppUser, so "Bob" and "bob" count
                            // as different and are ordered by character code.
                            num_1 = global::System.String.CompareOrdinal(this.userName, obj.userName);
                            if (num_1 < 0)
                            {
                                return num_1;
                            }
                            else
                            {
                                if (num_1 > 0)
                                {
                                    return num_1;
                                }
                                else
                                {
                                    int num_2 = default(int);
                                    // F# generic comparison puts None before any Some, and
                                    // compares two Some values by their strings. For example, None
                                    // against Some "x" gives a negative result.
                                    num_2 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.password, obj.password);
                                    if (num_2 < 0)
                                    {
                                        return num_2;
                                    }
                                    else
                                    {
                                        if (num_2 > 0)
                                        {
                                            return num_2;
                                        }
                                        else
                                        {
                                            // This is only reached when the first three fields are
                                            // equal, so its result is the final answer.
                                            return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.newPassword, obj.newPassword);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                if (obj != null)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }

        public int CompareTo(object obj)
        {
            // The same cast rules as AppUser apply: a wrong type throws, and null returns 1.
            return this.CompareTo((global::LanriNor.Share.Account.UpsertUserDto)obj);
        }

        /// <summary>
        /// The comp argument is passed only to the two option comparisons. The id and the name
        /// always use the fixed integer and ordinal comparisons.
        /// </summary>
        public int CompareTo(object obj, global::System.Collections.IComparer comp)
        {
            global::LanriNor.Share.Account.UpsertUserDto tupledArg = (global::LanriNor.Share.Account.UpsertUserDto)obj;
            if ((global::LanriNor.Share.Account.UpsertUserDto)this != null)
            {
                if ((global::LanriNor.Share.Account.UpsertUserDto)obj != null)
                {
                    int num = default(int);
                    int num2 = this.appUserId;
                    int num3 = tupledArg.appUserId;
                    num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
                    if (num < 0)
                    {
                        return num;
                    }
                    else
                    {
                        if (num > 0)
                        {
                            return num;
                        }
                        else
                        {
                            int num_1 = default(int);
                            num_1 = global::System.String.CompareOrdinal(this.userName, tupledArg.userName);
                            if (num_1 < 0)
                            {
                                return num_1;
                            }
                            else
                            {
                                if (num_1 > 0)
                                {
                                    return num_1;
                                }
                                else
                                {
                                    int num_2 = default(int);
                                    // With a custom comparer, the order of two Some passwords
                                    // follows that comparer instead of the default.
                                    num_2 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.password, tupledArg.password);
                                    if (num_2 < 0)
                                    {
                                        return num_2;
                                    }
                                    else
                                    {
                                        if (num_2 > 0)
                                        {
                                            return num_2;
                                        }
                                        else
                                        {
                                            return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.newPassword, tupledArg.newPassword);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                if ((global::LanriNor.Share.Account.UpsertUserDto)obj != null)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Folds the fields from last to first: new password, password, name, id. Each step adds
        /// the constant, the field hash, and the running hash shifted left 6 and right 2. Only the
        /// option hashes use comp; the name hash always comes from string.GetHashCode.
        /// </summary>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            if ((global::LanriNor.Share.Account.UpsertUserDto)this != null)
            {
                int hash_1 = 0;
                // hash_1 is 0 on entry, so this step is simply the constant plus the hash of
                // NewPassword.
                hash_1 = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.newPassword) + (((hash_1 << 6) + (hash_1 >> 2))));
                // Password is mixed into the running value, so swapping the two passwords usually
                // changes the result.
                hash_1 = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.password) + (((hash_1 << 6) + (hash_1 >> 2))));
                int num = -1640531527;
                string str = this.userName;
                int num2;
                if (str == null)
                {
                    num2 = 0;
                }
                else
                {
                    num2 = str.GetHashCode();
                }
                // Same name step as AppUser, but here it is seeded with the running hash of both
                // options instead of 0.
                int hash_2 = num + (num2 + (((hash_1 << 6) + (hash_1 >> 2))));
                // The id is still added linearly at the end, so two requests that differ only by
                // id 1 differ in hash by exactly 1.
                int hash_3 = -1640531527 + (this.appUserId + (((hash_2 << 6) + (hash_2 >> 2))));
                return hash_3;
            }
            else
            {
                return 0;
            }
        }

        public sealed override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Checks the fields in declaration order and returns false at the first mismatch. comp is
        /// used only for the two option fields.
        /// </summary>
        public bool Equals(global::LanriNor.Share.Account.UpsertUserDto obj, global::System.Collections.IEqualityComparer comp)
        {
            if ((global::LanriNor.Share.Account.UpsertUserDto)this != null)
            {
                if ((global::LanriNor.Share.Account.UpsertUserDto)obj != null)
                {
                    if (this.appUserId == obj.appUserId)
                    {
                        if (string.Equals(this.userName, obj.userName))
                        {
                            // With F# generic equality, two None values are equal, None never
                            // equals Some, and two Some values are equal when their strings are
                            // equal.
                            if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.password, obj.password))
                            {
                                return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.newPassword, obj.newPassword);
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return (global::LanriNor.Share.Account.UpsertUserDto)obj == null;
            }
        }

        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        {
            var that = this;
            var that2 = obj as global::LanriNor.Share.Account.UpsertUserDto;
            if (that2 != null)
                return that.Equals(that2, comp);
            return false;
        }

        /// <summary>
        /// Same field order as the comparer overload, but the options are compared with F#'s
        /// default equivalence-relation equality instead of a supplied comparer.
        /// </summary>
        public bool Equals(global::LanriNor.Share.Account.UpsertUserDto obj)
        {
            if ((global::LanriNor.Share.Account.UpsertUserDto)this != null)
            {
                if ((global::LanriNor.Share.Account.UpsertUserDto)obj != null)
                {
                    if (this.appUserId == obj.appUserId)
                    {
                        if (string.Equals(this.userName, obj.userName))
                        {
                            if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(this.password, obj.password))
                            {
                                return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(this.newPassword, obj.newPassword);
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return (global::LanriNor.Share.Account.UpsertUserDto)obj == null;
            }
        }

        /// <summary>
        /// Returns false for null or for any other type. Otherwise the result matches the typed
        /// Equals.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            var that = this;
            var that2 = obj as global::LanriNor.Share.Account.UpsertUserDto;
            if (that2 != null)
                return that.Equals(that2);
            return false;
        }
    }

    /// <summary>
    /// Mutable role record of an id and a role name. It has settable properties and an empty
    /// constructor, so it can be built field by field. Equality is on both fields; ordering is by
    /// id and then by ordinal name.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    [global::Microsoft.FSharp.Core.CLIMutableAttribute]
    [global::System.Serializable]
    public sealed class Role : global::System.IEquatable<LanriNor.Share.Account.Role>, global::System.Collections.IStructuralEquatable, global::System.IComparable<LanriNor.Share.Account.Role>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int userRoleId;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string userRole;

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        public int UserRoleId
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.userRoleId;
            }
            [global::System.Diagnostics.DebuggerNonUserCode]
            set
            {
                this.userRoleId = value;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
        public string UserRole
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.userRole;
            }
            [global::System.Diagnostics.DebuggerNonUserCode]
            set
            {
                this.userRole = value;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::LanriNor.Share.Account.Role))]
        public Role(int userRoleId, string userRole)
        {
            this.userRoleId = userRoleId;
            this.userRole = userRole;
        }

        /// <summary>
        /// Passes on to the two-argument constructor, so an empty role has id 0 and a null name.
        /// </summary>
        public Role() : this(0, null)
        {
        }

        public override string ToString()
        {
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Account.Role, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Account.Role, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::LanriNor.Share.Account.Role>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders by id, then by role name compared ordinally. For example, (2,"admin") against
        /// (2,"Admin") is positive, because 'a' (97) comes after 'A' (65).
        /// </summary>
        public int CompareTo(global::LanriNor.Share.Account.Role obj)
        {
            if ((global::LanriNor.Share.Account.Role)this != null)
            {
                if (obj != null)
                {
                    int num = default(int);
                    global::System.Collections.IComparer gcomp = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                    int num2 = this.userRoleId;
                    int num3 = obj.userRoleId;
                    // The same sign-only three-way test as in AppUser, which cannot overflow for
                    // any pair of ids.
                    num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
                    if (num < 0)
                    {
                        return num;
                    }
                    else
                    {
                        if (num > 0)
                        {
                            return num;
                        }
                        else
                        {
                            gcomp = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                            // Only reached when the ids are equal. A null name sorts before any
                            // non-null name.
                            return global::System.String.CompareOrdinal(this.userRole, obj.userRole);
                        }
                    }
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                if (obj != null)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }

        public int CompareTo(object obj)
        {
            // A wrong type throws InvalidCastException, and null returns 1.
            return this.CompareTo((global::LanriNor.Share.Account.Role)obj);
        }

        /// <summary>
        /// comp is not used, so the result is always the same as CompareTo(Role).
        /// </summary>
        public int CompareTo(object obj, global::System.Collections.IComparer comp)
        {
            global::LanriNor.Share.Account.Role tupledArg = (global::LanriNor.Share.Account.Role)obj;
            if ((global::LanriNor.Share.Account.Role)this != null)
            {
                if ((global::LanriNor.Share.Account.Role)obj != null)
                {
                    int num = default(int);
                    int num2 = this.userRoleId;
                    int num3 = tupledArg.userRoleId;
                    num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
                    if (num < 0)
                    {
                        return num;
                    }
                    else
                    {
                        if (num > 0)
                        {
                            return num;
                        }
                        else
                        {
                            return global::System.String.CompareOrdinal(this.userRole, tupledArg.userRole);
                        }
                    }
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                if ((global::LanriNor.Share.Account.Role)obj != null)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Same two-step hash as AppUser, over the role name and then the id. The comparer argument
        /// is not used.
        /// </summary>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            if ((global::LanriNor.Share.Account.Role)this != null)
            {
                int hash_1 = 0;
                int num = -1640531527;
                string str = this.userRole;
                int num2;
                if (str == null)
                {
                    num2 = 0;
                }
                else
                {
                    num2 = str.GetHashCode();
                }
                int hash_2 = num + (num2 + (((hash_1 << 6) + (hash_1 >> 2))));
                // Roles that differ only in id by 1 differ in hash by exactly 1.
                int hash_3 = -1640531527 + (this.userRoleId + (((hash_2 << 6) + (hash_2 >> 2))));
                return hash_3;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Uses the same comparer-based hash so that it stays consistent with Equals.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(global::LanriNor.Share.Account.Role obj, global::System.Collections.IEqualityComparer comp)
        {
            if ((global::LanriNor.Share.Account.Role)this != null)
            {
                if ((global::LanriNor.Share.Account.Role)obj != null)
                {
                    // Case-sensitive, so Role(1,"Admin") and Role(1,"admin") are not equal even
                    // though their ids match.
                    return (this.userRoleId == obj.userRoleId) && string.Equals(this.userRole, obj.userRole);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return (global::LanriNor.Share.Account.Role)obj == null;
            }
        }

        /// <summary>
        /// Returns false for null or any other type, and passes other roles to the typed overload.
        /// </summary>
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        {
            var that = this;
            var that2 = obj as global::LanriNor.Share.Account.Role;
            if (that2 != null)
                return that.Equals(that2, comp);
            return false;
        }

        /// <summary>
        /// Same id and ordinal-name test as the comparer overload. A null argument gives false.
        /// </summary>
        public bool Equals(global::LanriNor.Share.Account.Role obj)
        {
            if ((global::LanriNor.Share.Account.Role)this != null)
            {
                if ((global::LanriNor.Share.Account.Role)obj != null)
                {
                    return (this.userRoleId == obj.userRoleId) && string.Equals(this.userRole, obj.userRole);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return (global::LanriNor.Share.Account.Role)obj == null;
            }
        }

        /// <summary>
        /// The Object override used by collections. It returns false for null and for other types.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            var that = this;
            var that2 = obj as global::LanriNor.Share.Account.Role;
            if (that2 != null)
                return that.Equals(that2);
            return false;
        }
    }

    /// <summary>
    /// Read-only role record that also carries its list of right links. Ordering and equality take
    /// in the whole list, so two roles with the same id and name but different links are neither
    /// equal nor tied.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    [global::System.Serializable]
    public sealed class RoleWithRights : global::System.IEquatable<LanriNor.Share.Account.RoleWithRights>, global::System.Collections.IStructuralEquatable, global::System.IComparable<LanriNor.Share.Account.RoleWithRights>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int userRoleId;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string userRole;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal FSharpList<global::LanriNor.Share.Account.AppRoleRightLinks> appRoleRightLinks;

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        public int UserRoleId
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.userRoleId;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
        public string UserRole
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.userRole;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
        public FSharpList<global::LanriNor.Share.Account.AppRoleRightLinks> AppRoleRightLinks
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.appRoleRightLinks;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::LanriNor.Share.Account.RoleWithRights))]
        public RoleWithRights(int userRoleId, string userRole, FSharpList<global::LanriNor.Share.Account.AppRoleRightLinks> appRoleRightLinks)
        {
            this.userRoleId = userRoleId;
            this.userRole = userRole;
            this.appRoleRightLinks = appRoleRightLinks;
        }

        public override string ToString()
        {
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Account.RoleWithRights, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Account.RoleWithRights, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::LanriNor.Share.Account.RoleWithRights>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Compares id, then role name, then the lists. It returns at the first field that differs.
        /// </summary>
        public int CompareTo(global::LanriNor.Share.Account.RoleWithRights obj)
        {
            if ((global::LanriNor.Share.Account.RoleWithRights)this != null)
            {
                if (obj != null)
                {
                    int num = default(int);
                    global::System.Collections.IComparer gcomp = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                    int num2 = this.userRoleId;
                    int num3 = obj.userRoleId;
                    num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
                    if (num < 0)
                    {
                        return num;
                    }
                    else
                    {
                        if (num > 0)
                        {
                            return num;
                        }
                        else
                        {
                            int num_1 = default(int);
                            gcomp = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                            // The role name is compared ordinally, with null sorting first.
                            num_1 = global::System.String.CompareOrdinal(this.userRole, obj.userRole);
                            if (num_1 < 0)
                            {
                                return num_1;
                            }
                            else
                            {
                                if (num_1 > 0)
                                {
                                    return num_1;
                                }
                                else
                                {
                                    gcomp = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                                    // List comparison goes element by element, and a list that is
                                    // a prefix of the other sorts first. For example, [a] against
                                    // [a; b] is negative.
                                    return this.appRoleRightLinks.CompareTo(obj.appRoleRightLinks, gcomp);
                                }
                            }
                        }
                    }
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                if (obj != null)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }

        public int CompareTo(object obj)
        {
            return this.CompareTo((global::LanriNor.Share.Account.RoleWithRights)obj);
        }

        public int CompareTo(object obj, global::System.Collections.IComparer comp)
        {
            global::LanriNor.Share.Account.RoleWithRights tupledArg = (global::LanriNor.Share.Account.RoleWithRights)obj;
            if ((global::LanriNor.Share.Account.RoleWithRights)this != null)
            {
                if ((global::LanriNor.Share.Account.RoleWithRights)obj != null)
                {
                    int num = default(int);
                    int num2 = this.userRoleId;
                    int num3 = tupledArg.userRoleId;
                    num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
                    if (num < 0)
                    {
                        return num;
                    }
                    else
                    {
                        if (num > 0)
                        {
                            return num;
                        }
                        else
                        {
                            int num_1 = default(int);
                            num_1 = global::System.String.CompareOrdinal(this.userRole, tupledArg.userRole);
                            if (num_1 < 0)
                            {
                                return num_1;
                            }
                            else
                            {
                                if (num_1 > 0)
                                {
                                    return num_1;
                                }
                                else
                                {
                                    // The supplied comparer is passed on to the element
                                    // comparisons in the list, while the id and name keep their
                                    // fixed comparisons.
                                    return this.appRoleRightLinks.CompareTo(tupledArg.appRoleRightLinks, comp);
                                }
                            }
                        }
                    }
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                if ((global::LanriNor.Share.Account.RoleWithRights)obj != null)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Folds the list hash first, then the role name, then the id. Only the list hash uses
        /// comp.
        /// </summary>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            if ((global::LanriNor.Share.Account.RoleWithRights)this != null)
            {
                int hash_1 = 0;
                // hash_1 starts at 0, so this is the constant plus the list's structural hash from
                // comp.
                hash_1 = -1640531527 + (this.appRoleRightLinks.GetHashCode(comp) + (((hash_1 << 6) + (hash_1 >> 2))));
                int num = -1640531527;
                string str = this.userRole;
                int num2;
                if (str == null)
                {
                    num2 = 0;
                }
                else
                {
                    num2 = str.GetHashCode();
                }
                // Mixes the name into the running list hash, using 0 for a null name.
                int hash_2 = num + (num2 + (((hash_1 << 6) + (hash_1 >> 2))));
                // The id goes in last and linearly, as in the other records.
                int hash_3 = -1640531527 + (this.userRoleId + (((hash_2 << 6) + (hash_2 >> 2))));
                return hash_3;
            }
            else
            {
                return 0;
            }
        }

        public sealed override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Compares id, then name, then the lists element by element using comp. The first mismatch
        /// returns false.
        /// </summary>
        public bool Equals(global::LanriNor.Share.Account.RoleWithRights obj, global::System.Collections.IEqualityComparer comp)
        {
            if ((global::LanriNor.Share.Account.RoleWithRights)this != null)
            {
                if ((global::LanriNor.Share.Account.RoleWithRights)obj != null)
                {
                    if (this.userRoleId == obj.userRoleId)
                    {
                        if (string.Equals(this.userRole, obj.userRole))
                        {
                            // The object cast selects the list's overload that takes a comparer,
                            // so the elements are compared with comp instead of their default
                            // equality.
                            return this.appRoleRightLinks.Equals((object)obj.appRoleRightLinks, comp);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return (global::LanriNor.Share.Account.RoleWithRights)obj == null;
            }
        }

        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        {
            var that = this;
            var that2 = obj as global::LanriNor.Share.Account.RoleWithRights;
            if (that2 != null)
                return that.Equals(that2, comp);
            return false;
        }

        /// <summary>
        /// Here the lists are compared with F#'s default generic equality instead of a supplied
        /// comparer.
        /// </summary>
        public bool Equals(global::LanriNor.Share.Account.RoleWithRights obj)
        {
            if ((global::LanriNor.Share.Account.RoleWithRights)this != null)
            {
                if ((global::LanriNor.Share.Account.RoleWithRights)obj != null)
                {
                    if (this.userRoleId == obj.userRoleId)
                    {
                        if (string.Equals(this.userRole, obj.userRole))
                        {
                            return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<global::LanriNor.Share.Account.AppRoleRightLinks>>(this.appRoleRightLinks, obj.appRoleRightLinks);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return (global::LanriNor.Share.Account.RoleWithRights)obj == null;
            }
        }

        /// <summary>
        /// Returns false for null or for another type. Otherwise it gives the same result as the
        /// typed Equals.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            var that = this;
            var that2 = obj as global::LanriNor.Share.Account.RoleWithRights;
            if (that2 != null)
                return that.Equals(that2);
            return false;
        }
    }
}
