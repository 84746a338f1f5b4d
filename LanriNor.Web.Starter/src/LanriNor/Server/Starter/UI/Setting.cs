/*
 * Holds one configuration as an immutable F#-style record: thirteen values are set once by the
 * constructor and read back through get-only properties. Optional values are FSharpOption, where
 * None is stored as null, so an absent setting is a null field. Equals and GetHashCode cover every
 * field structurally. CompareTo orders by the first eight fields and hands any remaining tie to
 * Comparers.SettingComparers. DefaultValue builds a new instance with a fresh random security key
 * on every read, and ToString prints the whole record with F# "%+A" formatting.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;

namespace LanriNor.Server.Starter.UI
{

    /// <summary>
    /// The type exposes only reads: every field is set in the constructor and no member of the
    /// class writes it afterwards, so changing a setting means building a new Setting. Equality and
    /// hashing span all thirteen fields, which lets instances serve as dictionary or set keys by
    /// value. Ordering is the field-by-field walk in CompareTo.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class Setting : IEquatable<Setting>, IStructuralEquatable, IComparable<Setting>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Security key. CompareTo and both Equals overloads test it first, and GetHashCode folds
        /// it in last, so two settings with different keys are ordered by the key alone, whatever
        /// the other fields hold.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Guid securityKeyValue;

        /// <summary>
        /// Optional flag; null means None. F# generic comparison puts None before any Some value,
        /// so a setting without this flag sorts ahead of one that has it when the keys tie.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<bool> strictSecurityFlag;

        /// <summary>
        /// Language code, a plain string rather than an option. CompareTo uses
        /// string.CompareOrdinal and Equals uses string.Equals, both ordinal, so "en-US" and
        /// "en-us" are different values and sort by raw character codes.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string langCode;

        /// <summary>
        /// Host configuration. Equals, CompareTo and GetHashCode call this field's own members
        /// directly, so it must be non-null for those members to run on this instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal HostSetting hostSetting;

        /// <summary>
        /// HTTP configuration; like hostSetting it is dereferenced directly in Equals, CompareTo
        /// and GetHashCode, so it must be non-null there.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal HttpSetting httpSetting;

        /// <summary>
        /// Database configuration; dereferenced directly in Equals, CompareTo and GetHashCode, so
        /// it must be non-null as well.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal DatabaseSetting databaseSetting;

        /// <summary>
        /// Optional reports directory; null means None. It is the seventh field compared inside
        /// CompareTo itself, so it affects ordering directly.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> reportsDirOverride;

        /// <summary>
        /// Optional dashboards directory. It is the last field CompareTo compares itself before
        /// passing a tie to Comparers.SettingComparers.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> dashboardsDir;

        /// <summary>
        /// Optional presetting directory. Equals and GetHashCode include it, but CompareTo does not
        /// read it directly; only the delegated comparer call can see it there.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> presettingDirectory;

        /// <summary>
        /// Optional presetting tool-list directory. Like presettingDirectory, it takes part in
        /// Equals and hashing but not in the inline part of CompareTo.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> presettingToolListDirectory;

        /// <summary>
        /// Optional custom title text; null means None. It counts for equality and hashing only,
        /// not for the inline comparison steps.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> customTitleText;

        /// <summary>
        /// Optional Windows login flag. DefaultValue sets it to Some(true), the only option that
        /// DefaultValue fills in.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<bool> windowsLoginEnabled;

        /// <summary>
        /// Optional flag named for Duplo transfer location verification. It is the last field
        /// tested in Equals and the first one folded into GetHashCode.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<bool> disableDuploVerification;

        /// <summary>
        /// Record field index 0; the indexes give the record's field order, which is also the
        /// constructor's parameter order and the order ToString prints.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public Guid SecurityKey
        {
            [DebuggerNonUserCode]
            get
            {
                return securityKeyValue;
            }
        }

        /// <summary>
        /// Field index 1; returns the stored option unchanged, so callers must treat null as None.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpOption<bool> StrictSecurity
        {
            [DebuggerNonUserCode]
            get
            {
                return strictSecurityFlag;
            }
        }

        /// <summary>
        /// Field index 2; may return null, since the constructor stores lang without checking it.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public string Lang
        {
            [DebuggerNonUserCode]
            get
            {
                return langCode;
            }
        }

        /// <summary>
        /// Field index 3; returns the same HostSetting reference the constructor received.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public HostSetting Host
        {
            [DebuggerNonUserCode]
            get
            {
                return hostSetting;
            }
        }

        /// <summary>
        /// Field index 4; returns the HttpSetting passed to the constructor.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public HttpSetting Http
        {
            [DebuggerNonUserCode]
            get
            {
                return httpSetting;
            }
        }

        /// <summary>
        /// Field index 5; returns the DatabaseSetting passed to the constructor.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public DatabaseSetting Database
        {
            [DebuggerNonUserCode]
            get
            {
                return databaseSetting;
            }
        }

        /// <summary>
        /// Field index 6; the backing field is reportsDirOverride, so the property and field names
        /// differ.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public FSharpOption<string> UserReportsDirOverride
        {
            [DebuggerNonUserCode]
            get
            {
                return reportsDirOverride;
            }
        }

        /// <summary>
        /// Field index 7; null means no dashboards directory was given.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 7)]
        public FSharpOption<string> UserDashboardsDir
        {
            [DebuggerNonUserCode]
            get
            {
                return dashboardsDir;
            }
        }

        /// <summary>
        /// Field index 8; null means no presetting directory was given.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 8)]
        public FSharpOption<string> PresettingDir
        {
            [DebuggerNonUserCode]
            get
            {
                return presettingDirectory;
            }
        }

        /// <summary>
        /// Field index 9; null means no tool-list directory was given.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 9)]
        public FSharpOption<string> PresettingToolListDir
        {
            [DebuggerNonUserCode]
            get
            {
                return presettingToolListDirectory;
            }
        }

        /// <summary>
        /// Field index 10; null means no custom title was given.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 10)]
        public FSharpOption<string> CustomTitle
        {
            [DebuggerNonUserCode]
            get
            {
                return customTitleText;
            }
        }

        /// <summary>
        /// Field index 11; null means None, as distinct from Some(false).
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 11)]
        public FSharpOption<bool> WindowsLogin
        {
            [DebuggerNonUserCode]
            get
            {
                return windowsLoginEnabled;
            }
        }

        /// <summary>
        /// Field index 12; null means None, as distinct from Some(false).
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 12)]
        public FSharpOption<bool> DisableDuploTransferLocationVerification
        {
            [DebuggerNonUserCode]
            get
            {
                return disableDuploVerification;
            }
        }

        /// <summary>
        /// Stores all thirteen arguments as given, with no null or range checks. DynamicDependency
        /// keeps every field and property of Setting when the app is trimmed, so reflection-based
        /// readers such as the "%+A" printer in ToString can still find them.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Setting))]
        public Setting(Guid securityKey, FSharpOption<bool> strictSecurity, string lang, HostSetting host, HttpSetting http, DatabaseSetting database, FSharpOption<string> userReportsDirOverride, FSharpOption<string> userDashboardsDir, FSharpOption<string> presettingDir, FSharpOption<string> presettingToolListDir, FSharpOption<string> customTitle, FSharpOption<bool> windowsLogin, FSharpOption<bool> disableDuploTransferLocationVerification)
        {
            // Assignments follow parameter order, which matches the CompilationMapping indexes on
            // the properties.
            securityKeyValue = securityKey;
            strictSecurityFlag = strictSecurity;
            langCode = lang;
            hostSetting = host;
            httpSetting = http;
            databaseSetting = database;
            // The parameter name and field name differ here; the value is the one
            // UserReportsDirOverride returns.
            reportsDirOverride = userReportsDirOverride;
            dashboardsDir = userDashboardsDir;
            presettingDirectory = presettingDir;
            presettingToolListDirectory = presettingToolListDir;
            customTitleText = customTitle;
            windowsLoginEnabled = windowsLogin;
            disableDuploVerification = disableDuploTransferLocationVerification;
        }

        /// <summary>
        /// Formats with F#'s "%+A" pattern, which prints the record structurally, field by field,
        /// including nested settings and options. The format object is rebuilt on every call.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Setting, string>, Unit, string, string, Setting>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders lexicographically: each field is compared in turn, and the first nonzero result
        /// is returned as is, so callers should test only its sign. For example, with equal keys
        /// and StrictSecurity None on this instance but Some(false) on obj, the result is negative
        /// and no later field is read.
        /// </summary>
        public int CompareTo(Setting obj)
        {
            if (this != null)
            {
                // A non-null instance compared with null returns 1, so null sorts before every
                // Setting.
                if (obj != null)
                {
                    // The key is compared with Guid.CompareTo directly, not through a comparer;
                    // the structural overload below routes it through its comp argument instead.
                    Guid item = securityKeyValue;
                    Guid item2 = obj.securityKeyValue;
                    int num = item.CompareTo(item2);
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
                            FSharpOption<bool> item3 = strictSecurityFlag;
                            FSharpOption<bool> item4 = obj.strictSecurityFlag;
                            // F# generic comparison handles the null (None) case itself, so no
                            // null check is needed around the options.
                            int num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(LanguagePrimitives.GenericComparer, item3, item4);
                            if (num2 < 0)
                            {
                                return num2;
                            }
                            else
                            {
                                if (num2 > 0)
                                {
                                    return num2;
                                }
                                else
                                {
                                    // Ordinal comparison: "de-DE" sorts before "en-US" because 'd'
                                    // comes before 'e', and a null code sorts before any non-null
                                    // code.
                                    int num3 = string.CompareOrdinal(langCode, obj.langCode);
                                    if (num3 < 0)
                                    {
                                        return num3;
                                    }
                                    else
                                    {
                                        if (num3 > 0)
                                        {
                                            return num3;
                                        }
                                        else
                                        {
                                            HostSetting item5 = hostSetting;
                                            HostSetting item6 = obj.hostSetting;
                                            // The nested comparison receives F#'s GenericComparer,
                                            // so its own generic fields are compared with the same
                                            // rules as the options here.
                                            int num4 = item5.CompareTo(item6, LanguagePrimitives.GenericComparer);
                                            if (num4 < 0)
                                            {
                                                return num4;
                                            }
                                            else
                                            {
                                                if (num4 > 0)
                                                {
                                                    return num4;
                                                }
                                                else
                                                {
                                                    HttpSetting item7 = httpSetting;
                                                    HttpSetting item8 = obj.httpSetting;
                                                    // Reached only when keys, strict flags, language
                                                    // codes and hosts all tie.
                                                    int num5 = item7.CompareTo(item8, LanguagePrimitives.GenericComparer);
                                                    if (num5 < 0)
                                                    {
                                                        return num5;
                                                    }
                                                    else
                                                    {
                                                        if (num5 > 0)
                                                        {
                                                            return num5;
                                                        }
                                                        else
                                                        {
                                                            DatabaseSetting item9 = databaseSetting;
                                                            DatabaseSetting item10 = obj.databaseSetting;
                                                            // Database settings decide the order only after the
                                                            // first five fields tie.
                                                            int num6 = item9.CompareTo(item10, LanguagePrimitives.GenericComparer);
                                                            if (num6 < 0)
                                                            {
                                                                return num6;
                                                            }
                                                            else
                                                            {
                                                                if (num6 > 0)
                                                                {
                                                                    return num6;
                                                                }
                                                                else
                                                                {
                                                                    FSharpOption<string> item11 = reportsDirOverride;
                                                                    FSharpOption<string> item12 = obj.reportsDirOverride;
                                                                    // The first optional directory comparison; None
                                                                    // sorts before Some, and two Some values compare by
                                                                    // their strings.
                                                                    int num7 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, item11, item12);
                                                                    if (num7 < 0)
                                                                    {
                                                                        return num7;
                                                                    }
                                                                    else
                                                                    {
                                                                        if (num7 > 0)
                                                                        {
                                                                            return num7;
                                                                        }
                                                                        else
                                                                        {
                                                                            // The last inline step. Past this point the
                                                                            // remaining fields (presettingDirectory,
                                                                            // presettingToolListDirectory, customTitleText,
                                                                            // windowsLoginEnabled, disableDuploVerification) are
                                                                            // not compared in this method.
                                                                            int num8 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, dashboardsDir, obj.dashboardsDir);
                                                                            if (num8 < 0)
                                                                            {
                                                                                return num8;
                                                                            }
                                                                            else
                                                                            {
                                                                                if (num8 > 0)
                                                                                {
                                                                                    return num8;
                                                                                }
                                                                                else
                                                                                {
                                                                                    // When the eight fields above all tie, the result
                                                                                    // comes entirely from
                                                                                    // Comparers.SettingComparers.CompareSettings, which
                                                                                    // receives both instances and null, and its value is
                                                                                    // returned unchanged.
                                                                                    return Comparers.SettingComparers.CompareSettings(this, obj, null);
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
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

        /// <summary>
        /// The cast throws InvalidCastException for any argument that is not a Setting. A null
        /// argument passes the cast and yields 1 from the typed overload.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((Setting)obj);
        }

        /// <summary>
        /// Structural overload with the same field order as CompareTo(Setting), except that the
        /// key, the options and the nested settings all go through the supplied comp. The language
        /// code is still compared ordinally, whatever comp is.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp)
        {
            // Casting up front means a non-Setting argument throws InvalidCastException before any
            // comparison runs.
            Setting setting = (Setting)obj;
            if (this != null)
            {
                // This cast yields the same reference as setting, so this test is equivalent to
                // checking setting for null.
                if ((Setting)obj != null)
                {
                    Guid item = securityKeyValue;
                    Guid item2 = setting.securityKeyValue;
                    // Unlike the typed overload, the key comparison here honours comp, so a custom
                    // comparer can change how keys order.
                    int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Guid>(comp, item, item2);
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
                            FSharpOption<bool> item3 = strictSecurityFlag;
                            FSharpOption<bool> item4 = setting.strictSecurityFlag;
                            int num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, item3, item4);
                            if (num2 < 0)
                            {
                                return num2;
                            }
                            else
                            {
                                if (num2 > 0)
                                {
                                    return num2;
                                }
                                else
                                {
                                    int num3 = string.CompareOrdinal(langCode, setting.langCode);
                                    if (num3 < 0)
                                    {
                                        return num3;
                                    }
                                    else
                                    {
                                        if (num3 > 0)
                                        {
                                            return num3;
                                        }
                                        else
                                        {
                                            HostSetting item5 = hostSetting;
                                            HostSetting item6 = setting.hostSetting;
                                            // Passing comp down lets the caller's comparer reach
                                            // the generic fields inside the nested host settings
                                            // as well.
                                            int num4 = item5.CompareTo(item6, comp);
                                            if (num4 < 0)
                                            {
                                                return num4;
                                            }
                                            else
                                            {
                                                if (num4 > 0)
                                                {
                                                    return num4;
                                                }
                                                else
                                                {
                                                    HttpSetting item7 = httpSetting;
                                                    HttpSetting item8 = setting.httpSetting;
                                                    // HTTP settings are compared with the same comp,
                                                    // after the host tie.
                                                    int num5 = item7.CompareTo(item8, comp);
                                                    if (num5 < 0)
                                                    {
                                                        return num5;
                                                    }
                                                    else
                                                    {
                                                        if (num5 > 0)
                                                        {
                                                            return num5;
                                                        }
                                                        else
                                                        {
                                                            DatabaseSetting item9 = databaseSetting;
                                                            DatabaseSetting item10 = setting.databaseSetting;
                                                            // Database settings are compared with comp, after
                                                            // the host and HTTP ties.
                                                            int num6 = item9.CompareTo(item10, comp);
                                                            if (num6 < 0)
                                                            {
                                                                return num6;
                                                            }
                                                            else
                                                            {
                                                                if (num6 > 0)
                                                                {
                                                                    return num6;
                                                                }
                                                                else
                                                                {
                                                                    FSharpOption<string> item11 = reportsDirOverride;
                                                                    FSharpOption<string> item12 = setting.reportsDirOverride;
                                                                    // The option comparison uses comp, so it can differ
                                                                    // from the typed overload if comp does not follow F#
                                                                    // generic ordering.
                                                                    int num7 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, item11, item12);
                                                                    if (num7 < 0)
                                                                    {
                                                                        return num7;
                                                                    }
                                                                    else
                                                                    {
                                                                        if (num7 > 0)
                                                                        {
                                                                            return num7;
                                                                        }
                                                                        else
                                                                        {
                                                                            FSharpOption<string> item13 = dashboardsDir;
                                                                            FSharpOption<string> item14 = setting.dashboardsDir;
                                                                            // The last inline field; the comparer-aware path
                                                                            // stops here just as the typed one does.
                                                                            int num8 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, item13, item14);
                                                                            if (num8 < 0)
                                                                            {
                                                                                return num8;
                                                                            }
                                                                            else
                                                                            {
                                                                                if (num8 > 0)
                                                                                {
                                                                                    return num8;
                                                                                }
                                                                                else
                                                                                {
                                                                                    // Ties fall through to
                                                                                    // Comparers.SettingComparers.CompareSettingsWith,
                                                                                    // which receives comp, both instances and null; its
                                                                                    // result is returned unchanged.
                                                                                    return Comparers.SettingComparers.CompareSettingsWith(comp, this, setting, null);
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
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
                if ((Setting)obj != null)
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
        /// Folds all thirteen fields into one int, in reverse declaration order, starting from 0.
        /// Each step computes num = C + (h + ((num &lt;&lt; 6) + (num &gt;&gt; 2))), where C is the
        /// constant shown and h is the field's hash. Overflow wraps because C# arithmetic is
        /// unchecked by default.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                int num = 0;
                // First step: num is still 0, so the shift terms vanish and num becomes C + h. The
                // next step then adds h2 + ((C + h) << 6) + ((C + h) >> 2) before adding C again,
                // so earlier fields are spread through later bits.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<bool>>(comp, disableDuploVerification) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<bool>>(comp, windowsLoginEnabled) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, customTitleText) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, presettingToolListDirectory) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, presettingDirectory) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, dashboardsDir) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, reportsDirOverride) + ((num << 6) + (num >> 2)));
                // The nested settings hash with the same comp, so the comparer passed in reaches
                // their fields too.
                num = -1640531527 + (databaseSetting.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (httpSetting.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (hostSetting.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                // The language code is hashed with string.GetHashCode rather than comp, and null
                // contributes 0. On .NET Core, string hashes vary between processes, so this value
                // must not be stored or compared across runs.
                num = -1640531527 + ((langCode == null ? 0 : langCode.GetHashCode()) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<bool>>(comp, strictSecurityFlag) + ((num << 6) + (num >> 2)));
                // The key is folded in last. Because DefaultValue draws a new GUID each time, two
                // default instances almost surely hash differently.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Guid>(comp, securityKeyValue) + ((num << 6) + (num >> 2)));
                return num;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Hashes through F#'s GenericEqualityComparer, so options and nested settings hash by
        /// their contents rather than by reference.
        /// </summary>
        public sealed override int GetHashCode()
        {
            System.Collections.IEqualityComparer genericEqualityComparer = LanguagePrimitives.GenericEqualityComparer;
            int hashCode = GetHashCode(genericEqualityComparer);
            return hashCode;
        }

        /// <summary>
        /// Compares all thirteen fields in declaration order and returns false at the first
        /// mismatch. Unlike CompareTo, it covers the presetting, title, login and verification
        /// fields itself. A null obj gives false.
        /// </summary>
        public bool Equals(Setting obj, System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    Guid item = securityKeyValue;
                    Guid item2 = obj.securityKeyValue;
                    // The key equality goes through comp, just as the options do.
                    bool flag = LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Guid>(comp, item, item2);
                    if (flag)
                    {
                        FSharpOption<bool> item3 = strictSecurityFlag;
                        FSharpOption<bool> item4 = obj.strictSecurityFlag;
                        bool flag2 = LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<bool>>(comp, item3, item4);
                        if (flag2)
                        {
                            string item5 = langCode;
                            string item6 = obj.langCode;
                            // The language code uses ordinal string.Equals regardless of comp; two
                            // null codes count as equal.
                            bool flag3 = string.Equals(item5, item6);
                            if (flag3)
                            {
                                HostSetting item7 = hostSetting;
                                HostSetting item8 = obj.hostSetting;
                                // Nested equality receives comp, so the comparer's rules apply
                                // inside the host settings too.
                                bool flag4 = item7.Equals(item8, comp);
                                if (flag4)
                                {
                                    HttpSetting item9 = httpSetting;
                                    HttpSetting item10 = obj.httpSetting;
                                    bool flag5 = item9.Equals(item10, comp);
                                    if (flag5)
                                    {
                                        DatabaseSetting item11 = databaseSetting;
                                        DatabaseSetting item12 = obj.databaseSetting;
                                        bool flag6 = item11.Equals(item12, comp);
                                        if (flag6)
                                        {
                                            FSharpOption<string> item13 = reportsDirOverride;
                                            FSharpOption<string> item14 = obj.reportsDirOverride;
                                            bool flag7 = LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, item13, item14);
                                            if (flag7)
                                            {
                                                FSharpOption<string> item15 = dashboardsDir;
                                                FSharpOption<string> item16 = obj.dashboardsDir;
                                                bool flag8 = LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, item15, item16);
                                                if (flag8)
                                                {
                                                    FSharpOption<string> item17 = presettingDirectory;
                                                    FSharpOption<string> item18 = obj.presettingDirectory;
                                                    bool flag9 = LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, item17, item18);
                                                    if (flag9)
                                                    {
                                                        FSharpOption<string> item19 = presettingToolListDirectory;
                                                        FSharpOption<string> item20 = obj.presettingToolListDirectory;
                                                        bool flag10 = LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, item19, item20);
                                                        if (flag10)
                                                        {
                                                            FSharpOption<string> item21 = customTitleText;
                                                            FSharpOption<string> item22 = obj.customTitleText;
                                                            bool flag11 = LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, item21, item22);
                                                            if (flag11)
                                                            {
                                                                FSharpOption<bool> item23 = windowsLoginEnabled;
                                                                FSharpOption<bool> item24 = obj.windowsLoginEnabled;
                                                                bool flag12 = LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<bool>>(comp, item23, item24);
                                                                if (flag12)
                                                                {
                                                                    FSharpOption<bool> item25 = disableDuploVerification;
                                                                    FSharpOption<bool> item26 = obj.disableDuploVerification;
                                                                    // The last field's result is the method's result, so
                                                                    // true here means every field matched.
                                                                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<bool>>(comp, item25, item26);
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
                    // A non-null instance never equals null.
                    return false;
                }
            }
            else
            {
                return obj == null;
            }
        }

        /// <summary>
        /// The as cast returns null for null or for any non-Setting, and both cases give false. So,
        /// unlike CompareTo(object, IComparer), this overload does not throw on a foreign type.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
            var that = obj as Setting;
            if (that != null)
            {
                return Equals(that, comp);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Every read builds a new instance with Guid.NewGuid(), so two reads differ in SecurityKey
        /// and are not Equal. Read once and keep the result if one key must be shared. The null
        /// arguments are None for the optional settings.
        /// </summary>
        public static Setting DefaultValue
        {
            get
            {
                // Language is "en-US", the host is the SelfHost case built from
                // SelfHostSetting(false), and HTTP and database use their own DefaultValue.
                // WindowsLogin is Some(true); every other option is None.
                return new Setting(Guid.NewGuid(), null, "en-US", HostSetting.NewSelfHost(new SelfHostSetting(false)), HttpSetting.DefaultValue, DatabaseSetting.DefaultValue, null, null, null, null, null, FSharpOption<bool>.Some(true), null);
            }
        }
        /// <summary>
        /// Same field order and early exit as the comparer overload, but the key uses Guid == and
        /// the options use F# generic equality with equivalence-relation semantics, with no
        /// comparer passed in.
        /// </summary>
        public bool Equals(Setting obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    Guid item = securityKeyValue;
                    Guid item2 = obj.securityKeyValue;
                    // The Guid == operator compares all 128 bits of the two keys.
                    bool flag = (item == item2);
                    if (flag)
                    {
                        FSharpOption<bool> item3 = strictSecurityFlag;
                        FSharpOption<bool> item4 = obj.strictSecurityFlag;
                        // This F# equality treats two None (null) values as equal and compares
                        // Some values by their contents.
                        bool flag2 = LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<bool>>(item3, item4);
                        if (flag2)
                        {
                            string item5 = langCode;
                            string item6 = obj.langCode;
                            // Ordinal and case-sensitive: "en-US" does not equal "en-us".
                            bool flag3 = string.Equals(item5, item6);
                            if (flag3)
                            {
                                HostSetting item7 = hostSetting;
                                HostSetting item8 = obj.hostSetting;
                                // Uses the nested type's own Equals(HostSetting); hostSetting must
                                // be non-null for this call.
                                bool flag4 = item7.Equals(item8);
                                if (flag4)
                                {
                                    HttpSetting item9 = httpSetting;
                                    HttpSetting item10 = obj.httpSetting;
                                    bool flag5 = item9.Equals(item10);
                                    if (flag5)
                                    {
                                        DatabaseSetting item11 = databaseSetting;
                                        DatabaseSetting item12 = obj.databaseSetting;
                                        bool flag6 = item11.Equals(item12);
                                        if (flag6)
                                        {
                                            FSharpOption<string> item13 = reportsDirOverride;
                                            FSharpOption<string> item14 = obj.reportsDirOverride;
                                            // The first optional directory check; None equals only
                                            // None.
                                            bool flag7 = LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(item13, item14);
                                            if (flag7)
                                            {
                                                FSharpOption<string> item15 = dashboardsDir;
                                                FSharpOption<string> item16 = obj.dashboardsDir;
                                                bool flag8 = LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(item15, item16);
                                                if (flag8)
                                                {
                                                    FSharpOption<string> item17 = presettingDirectory;
                                                    FSharpOption<string> item18 = obj.presettingDirectory;
                                                    bool flag9 = LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(item17, item18);
                                                    if (flag9)
                                                    {
                                                        FSharpOption<string> item19 = presettingToolListDirectory;
                                                        FSharpOption<string> item20 = obj.presettingToolListDirectory;
                                                        // The tool-list directory is checked here even
                                                        // though CompareTo does not compare it inline.
                                                        bool flag10 = LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(item19, item20);
                                                        if (flag10)
                                                        {
                                                            FSharpOption<string> item21 = customTitleText;
                                                            FSharpOption<string> item22 = obj.customTitleText;
                                                            bool flag11 = LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(item21, item22);
                                                            if (flag11)
                                                            {
                                                                FSharpOption<bool> item23 = windowsLoginEnabled;
                                                                FSharpOption<bool> item24 = obj.windowsLoginEnabled;
                                                                bool flag12 = LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<bool>>(item23, item24);
                                                                if (flag12)
                                                                {
                                                                    FSharpOption<bool> item25 = disableDuploVerification;
                                                                    FSharpOption<bool> item26 = obj.disableDuploVerification;
                                                                    // Reached only when all twelve earlier fields match;
                                                                    // the last flag decides the result.
                                                                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<bool>>(item25, item26);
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
                    // A non-null instance is not equal to null.
                    return false;
                }
            }
            else
            {
                return obj == null;
            }
        }

        /// <summary>
        /// Used by object.Equals and by collections such as Dictionary and HashSet; it pairs with
        /// the sealed GetHashCode above. Null or a non-Setting argument returns false instead of
        /// throwing.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            var that = obj as Setting;
            if (that != null)
            {
                return Equals(that);
            }
            else
            {
                return false;
            }
        }
    }

}
