/*
 * An immutable record that pairs a dashboard Id with a Name; its equality, ordering and hashing
 * are all built on those two strings. Ordering and equality both look at Id first and Name second
 * and use ordinal rules, so values that are Equals also compare as 0 and share a hash. The
 * IComparer and IEqualityComparer overloads ignore the comparer they receive and behave like their
 * plain forms. Two helpers classify a dashboard by a fixed prefix on its Id.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace LanriNor.Share;

[CompilationMapping(SourceConstructFlags.Module)]
public static class WTDashboard
{
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class WTDashboardInfo : IEquatable<WTDashboardInfo>, IStructuralEquatable, IComparable<WTDashboardInfo>,
        IComparable, IStructuralComparable
    {
        /// <summary>
        /// The backing fields are set only by the constructor, and Id and Name expose them
        /// read-only.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] [CompilerGenerated]
        internal string dashboardId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] [CompilerGenerated]
        internal string dashboardName;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string Id
        {
            [DebuggerNonUserCode]
            [CompilerGenerated]
            get => dashboardId;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string Name
        {
            [DebuggerNonUserCode]
            [CompilerGenerated]
            get => dashboardName;
        }

        /// <summary>
        /// DynamicDependency keeps this type's fields and properties from being removed by
        /// trimming, so reflection-based formatting can still reach them.
        /// </summary>
        [DynamicDependency(
            DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
            DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof(WTDashboardInfo))]
        public WTDashboardInfo(string id, string name)
        {
            dashboardId = id;
            dashboardName = name;
        }

        public override string ToString()
        {
            // Formats with the F# %+A specifier, which prints the record structurally along with
            // its field names.
            return PrintFormatToString<FSharpFunc<WTDashboardInfo, string>>(
                new PrintfFormat<FSharpFunc<WTDashboardInfo, string>, Unit, string, string, WTDashboardInfo>("%+A")).Invoke(
                this);
        }

        /// <summary>
        /// Orders by Id, then Name, using string.CompareOrdinal, under which a null string sorts
        /// before any string. A null obj sorts below this instance, so the method returns 1.
        /// </summary>
        public int CompareTo(WTDashboardInfo obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    var comparer = LanguagePrimitives.GenericComparer;
                    int num = string.CompareOrdinal(dashboardId, obj.dashboardId);
                    if (num < 0)
                    {
                        return num;
                    }

                    if (num > 0)
                    {
                        return num;
                    }

                    comparer = LanguagePrimitives.GenericComparer;
                    return string.CompareOrdinal(dashboardName, obj.dashboardName);
                }

                return 1;
            }

            if (obj != null)
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Casts obj directly, so an argument of another type throws InvalidCastException; null
        /// passes through and is handled as above.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((WTDashboardInfo)obj);
        }

        /// <summary>
        /// comp is not read, and the result is the same as CompareTo(WTDashboardInfo).
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var wtdashboardInfo = (WTDashboardInfo)obj;
            if (this != null)
            {
                if ((WTDashboardInfo)obj != null)
                {
                    int num = string.CompareOrdinal(dashboardId, wtdashboardInfo.dashboardId);
                    if (num < 0)
                    {
                        return num;
                    }

                    if (num > 0)
                    {
                        return num;
                    }

                    return string.CompareOrdinal(dashboardName, wtdashboardInfo.dashboardName);
                }

                return 1;
            }

            if ((WTDashboardInfo)obj != null)
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Folds Name and then Id into the hash using the same shift-and-add step as the other
        /// records, with a null string contributing 0; comp is not read. Example: with a name hash
        /// of n, the first step gives C + n, and the second adds the hash of Id plus ((C + n)
        /// &lt;&lt; 6) + ((C + n) &gt;&gt; 2).
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int num = 0;
                num = -1640531527 + ((dashboardName?.GetHashCode() ?? 0) + ((num << 6) + (num >> 2)));
                num = -1640531527 + ((dashboardId?.GetHashCode() ?? 0) + ((num << 6) + (num >> 2)));
                return num;
            }

            return 0;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Requires an ordinal match on both Id and Name, where a null string equals only null;
        /// comp is not read.
        /// </summary>
        public bool Equals(WTDashboardInfo obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (string.Equals(dashboardId, obj.dashboardId))
                    {
                        return string.Equals(dashboardName, obj.dashboardName);
                    }

                    return false;
                }

                return false;
            }

            return obj == null;
        }

        /// <summary>
        /// Returns false when obj is null or of another type.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            var wtdashboardInfo = this;
            var wtdashboardInfo2 = obj as WTDashboardInfo;
            if (wtdashboardInfo2 != null)
            {
                return wtdashboardInfo.Equals(wtdashboardInfo2, comp);
            }

            return false;
        }

        /// <summary>
        /// StartsWith(string) compares using the current culture, and a null Id throws
        /// NullReferenceException.
        /// </summary>
        public bool IsSystemDashboard()
        {
            return dashboardId.StartsWith("SYSTEM-");
        }

        public bool IsUserDashboard()
        {
            return dashboardId.StartsWith("USER-");
        }

        public bool Equals(WTDashboardInfo obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (string.Equals(dashboardId, obj.dashboardId))
                    {
                        return string.Equals(dashboardName, obj.dashboardName);
                    }

                    return false;
                }

                return false;
            }

            return obj == null;
        }

        public sealed override bool Equals(object obj)
        {
            var wtdashboardInfo = obj as WTDashboardInfo;
            if (wtdashboardInfo != null)
            {
                return Equals(wtdashboardInfo);
            }

            return false;
        }
    }
}
