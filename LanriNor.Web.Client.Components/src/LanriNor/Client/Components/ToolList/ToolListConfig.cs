/*
 * An immutable record with one setting, AutoPrintMarkReport, which DefaultValue turns on.
 * Equality, hashing and ordering all depend only on that flag. Two instances with the same flag
 * are therefore interchangeable as dictionary keys or in sorted collections.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Components.ToolList
{
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ToolListConfig : IEquatable<ToolListConfig>, IStructuralEquatable, IComparable<ToolListConfig>, IComparable, IStructuralComparable
    {
        internal bool autoPrintMarkReport;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public bool AutoPrintMarkReport
        {
            get { return autoPrintMarkReport; }
        }

        public ToolListConfig(bool autoPrintMarkReport)
        {
            this.autoPrintMarkReport = autoPrintMarkReport;
        }

        /// <summary>
        /// Each read builds a new instance with the flag set to true, so two reads are different
        /// references; compare them with Equals.
        /// </summary>
        public static ToolListConfig DefaultValue
        {
            get { return new ToolListConfig(true); }
        }

        public override string ToString()
        {
            var format = new PrintfFormat<FSharpFunc<ToolListConfig, string>, Unit, string, string, ToolListConfig>("%+A");
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ToolListConfig, string>>(format).Invoke(this);
        }

        /// <summary>
        /// Orders false before true by subtracting the flags taken as 0 or 1. True against false
        /// gives 1 - 0 = 1, false against true gives -1, and equal flags give 0. Any instance ranks
        /// above null.
        /// </summary>
        public int CompareTo(ToolListConfig obj)
        {
            if (obj == null)
            {
                return 1;
            }
            return (autoPrintMarkReport ? 1 : 0) - (obj.autoPrintMarkReport ? 1 : 0);
        }

        public int CompareTo(object obj)
        {
            // A non-null argument of another type throws InvalidCastException at the cast, while
            // null passes the cast and compares as 1.
            return CompareTo((ToolListConfig)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            var other = (ToolListConfig)obj;
            if (other == null)
            {
                return 1;
            }
            return (autoPrintMarkReport ? 1 : 0) - (other.autoPrintMarkReport ? 1 : 0);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            // The seed is 0, so both shift terms are 0 and the result is -1640531527 plus the
            // flag: -1640531526 for true and -1640531527 for false, which matches the flag-only
            // Equals.
            hash = -1640531527 + ((autoPrintMarkReport ? 1 : 0) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(ToolListConfig obj, IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }
            return autoPrintMarkReport == obj.autoPrintMarkReport;
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is ToolListConfig other && Equals(other, comp);
        }

        public bool Equals(ToolListConfig obj)
        {
            if (obj == null)
            {
                return false;
            }
            return autoPrintMarkReport == obj.autoPrintMarkReport;
        }

        public override bool Equals(object obj)
        {
            return obj is ToolListConfig other && Equals(other);
        }
    }
}
