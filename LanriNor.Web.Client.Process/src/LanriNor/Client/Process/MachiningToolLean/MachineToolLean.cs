/*
 * Holds two immutable records of machining tool data: Tool, with three integer numbers, two
 * optional double times and a ToolNrNavigation, and ToolList, which wraps an F# list of Tool. Each
 * value is set once through its constructor and read only through getters over internal backing
 * fields. Equality, hashing and ordering are structural. Tool walks its own fields in a fixed
 * order, and ToolList hands every decision to the F# list, which applies generic comparison to its
 * elements and so reaches Tool's members.
 */
namespace LanriNor.Client.Process.MachiningToolLean
{
    using System;
    using Microsoft.FSharp.Core;

    /// <summary>
    /// Two Tools are ordered and compared field by field in declaration order: Nr, T, ToolNr, Time,
    /// OperatingTime, then ToolNrNavigation. The first field that differs decides the result of
    /// both Equals and CompareTo, and the later fields are not read.
    /// </summary>
    [Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class Tool : IEquatable<Tool>, global::System.Collections.IStructuralEquatable, IComparable<Tool>, IComparable, global::System.Collections.IStructuralComparable
    {
        /// <summary>
        /// Backing fields are hidden from the debugger so that only the matching read-only property
        /// shows. The constructor is the only shown code that writes these fields.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int NrValue;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int TValue;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int ToolNrValue;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpOption<double> TimeValue;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpOption<double> OperatingTimeValue;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::LanriNor.Client.Process.MachiningToolLean.ToolNrNavigation ToolNrNavigationValue;

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        public int Nr
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return NrValue;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
        public int T
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return TValue;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
        public int ToolNr
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return ToolNrValue;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
        public global::Microsoft.FSharp.Core.FSharpOption<double> Time
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return TimeValue;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
        public global::Microsoft.FSharp.Core.FSharpOption<double> OperatingTime
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return OperatingTimeValue;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
        public global::LanriNor.Client.Process.MachiningToolLean.ToolNrNavigation ToolNrNavigation
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return ToolNrNavigationValue;
            }
        }

        /// <summary>
        /// Tells the trimmer to keep every field and property of Tool whenever this constructor is
        /// kept, so that reflection-based code such as the %+A formatting in ToString can still
        /// find them.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::LanriNor.Client.Process.MachiningToolLean.Tool))]
        public Tool(int nr, int t, int toolNr, global::Microsoft.FSharp.Core.FSharpOption<double> time, global::Microsoft.FSharp.Core.FSharpOption<double> operatingTime, global::LanriNor.Client.Process.MachiningToolLean.ToolNrNavigation toolNrNavigation)
        {
            // Arguments are stored exactly as given, with no range or null checks; any int and any
            // option, None included, is accepted.
            NrValue = nr;
            TValue = t;
            ToolNrValue = toolNr;
            TimeValue = time;
            OperatingTimeValue = operatingTime;
            ToolNrNavigationValue = toolNrNavigation;
        }

        public override string ToString()
        {
            // Builds the text with F# structured "%+A" formatting of the whole record, so the
            // output changes whenever a field is added or renamed.
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Process.MachiningToolLean.Tool, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::LanriNor.Client.Process.MachiningToolLean.Tool>("%+A")).Invoke(this);
        }

        public int CompareTo(Tool obj)
        {
            if (this == null)
            {
                if ((object)obj != null)
                {
                    return -1;
                }

                return 0;
            }

            if ((object)obj == null)
            {
                return 1;
            }

            // Integer fields compare with Operators.Compare. For example, Tool(1, 2, …) against
            // Tool(1, 3, …) ties on Nr, then gets a negative result from T and returns it without
            // reading ToolNr or the times.
            int num = Operators.Compare(NrValue, obj.NrValue);
            if (num < 0)
            {
                return num;
            }

            if (num > 0)
            {
                return num;
            }

            num = Operators.Compare(TValue, obj.TValue);
            if (num < 0)
            {
                return num;
            }

            if (num > 0)
            {
                return num;
            }

            num = Operators.Compare(ToolNrValue, obj.ToolNrValue);
            if (num < 0)
            {
                return num;
            }

            if (num > 0)
            {
                return num;
            }

            // F# generic comparison of options puts None before any Some, and compares two Somes
            // by their double values.
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, TimeValue, obj.TimeValue);
            if (num < 0)
            {
                return num;
            }

            if (num > 0)
            {
                return num;
            }

            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, OperatingTimeValue, obj.OperatingTimeValue);
            if (num < 0)
            {
                return num;
            }

            if (num > 0)
            {
                return num;
            }

            // ToolNrNavigation is the final tie-breaker, and its result is returned as it comes,
            // zero included.
            return ToolNrNavigationValue.CompareTo((object)obj.ToolNrNavigationValue, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer);
        }

        /// <summary>
        /// The cast throws InvalidCastException for a non-Tool argument. A null argument casts to a
        /// null Tool and yields 1 through the null check in CompareTo(Tool).
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((Tool)obj);
        }

        /// <summary>
        /// Same field order as CompareTo(Tool), but here the two options and ToolNrNavigation use
        /// the supplied comparer. The three int fields still use Operators.Compare whatever
        /// comparer is passed.
        /// </summary>
        public int CompareTo(object obj, global::System.Collections.IComparer comp)
        {
            Tool tool = (Tool)obj;
            if (this == null)
            {
                if ((object)(Tool)obj != null)
                {
                    return -1;
                }

                return 0;
            }

            if ((object)(Tool)obj == null)
            {
                return 1;
            }

            int num = Operators.Compare(NrValue, tool.NrValue);
            if (num < 0)
            {
                return num;
            }

            if (num > 0)
            {
                return num;
            }

            num = Operators.Compare(TValue, tool.TValue);
            if (num < 0)
            {
                return num;
            }

            if (num > 0)
            {
                return num;
            }

            num = Operators.Compare(ToolNrValue, tool.ToolNrValue);
            if (num < 0)
            {
                return num;
            }

            if (num > 0)
            {
                return num;
            }

            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, TimeValue, tool.TimeValue);
            if (num < 0)
            {
                return num;
            }

            if (num > 0)
            {
                return num;
            }

            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, OperatingTimeValue, tool.OperatingTimeValue);
            if (num < 0)
            {
                return num;
            }

            if (num > 0)
            {
                return num;
            }

            return ToolNrNavigationValue.CompareTo((object)tool.ToolNrNavigationValue, comp);
        }

        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            if (this == null)
            {
                return 0;
            }

            int num = 0;
            // Fields are mixed in reverse order, starting from ToolNrNavigation. At each step the
            // running value is shifted left by 6 and right by 2, the field's hash is added, and
            // the fixed constant is added. Because each step depends on the previous one, swapping
            // the values of two fields usually changes the hash.
            num = -1640531527 + (((ToolNrNavigationValue.GetHashCode(comp) + ((num << 6) + (num >> 2))) | 0) | 0);
            num = -1640531527 + (((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, OperatingTimeValue) + ((num << 6) + (num >> 2))) | 0) | 0);
            num = -1640531527 + (((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, TimeValue) + ((num << 6) + (num >> 2))) | 0) | 0);
            // Int fields contribute their raw value as their hash.
            num = -1640531527 + (((ToolNrValue + ((num << 6) + (num >> 2))) | 0) | 0);
            num = -1640531527 + (((TValue + ((num << 6) + (num >> 2))) | 0) | 0);
            return -1640531527 + (((NrValue + ((num << 6) + (num >> 2))) | 0) | 0);
        }

        /// <summary>
        /// Uses F# generic equality hashing, the counterpart of Equals(object). This keeps equal
        /// Tools on equal hashes, as Dictionary and HashSet keys require.
        /// </summary>
        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Compares the ints with == and hands the options and ToolNrNavigation to the given
        /// comparer. Whether two NaN times count as equal is therefore the comparer's decision.
        /// </summary>
        public bool Equals(Tool obj, global::System.Collections.IEqualityComparer comp)
        {
            if (this == null)
            {
                return (object)obj == null;
            }

            if ((object)obj == null)
            {
                return false;
            }

            if (NrValue == obj.NrValue)
            {
                if (TValue == obj.TValue)
                {
                    if (ToolNrValue == obj.ToolNrValue)
                    {
                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, TimeValue, obj.TimeValue))
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, OperatingTimeValue, obj.OperatingTimeValue))
                            {
                                return ToolNrNavigationValue.Equals(obj.ToolNrNavigationValue, comp);
                            }

                            return false;
                        }

                        return false;
                    }

                    return false;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// A non-Tool or null argument returns false instead of throwing, unlike CompareTo(object).
        /// </summary>
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        {
            if (!(obj is Tool tool))
            {
                return false;
            }

            return Equals(tool, comp);
        }

        /// <summary>
        /// Uses equivalence-relation equality for the options, under which a NaN time equals NaN. A
        /// Tool with a NaN Time therefore still equals itself and stays findable as a hash key.
        /// </summary>
        public bool Equals(Tool obj)
        {
            if (this == null)
            {
                return (object)obj == null;
            }

            if ((object)obj == null)
            {
                return false;
            }

            if (NrValue == obj.NrValue)
            {
                if (TValue == obj.TValue)
                {
                    if (ToolNrValue == obj.ToolNrValue)
                    {
                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(TimeValue, obj.TimeValue))
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(OperatingTimeValue, obj.OperatingTimeValue))
                            {
                                return ToolNrNavigationValue.Equals(obj.ToolNrNavigationValue);
                            }

                            return false;
                        }

                        return false;
                    }

                    return false;
                }

                return false;
            }

            return false;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is Tool tool))
            {
                return false;
            }

            return Equals(tool);
        }
    }

    /// <summary>
    /// Single-field record whose equality, hashing and ordering come entirely from the F# list of
    /// Tools, so the order of items matters. The same Tools in another order make a different
    /// ToolList.
    /// </summary>
    [Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class ToolList : IEquatable<ToolList>, global::System.Collections.IStructuralEquatable, IComparable<ToolList>, IComparable, global::System.Collections.IStructuralComparable
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Tool> ToolItems;

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        [global::System.Text.Json.Serialization.JsonPropertyName("ToolList")] // the field is ToolList (as the server's tool list holds it); C# names the property apart from its type
        public global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Tool> Tools
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return ToolItems;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::LanriNor.Client.Process.MachiningToolLean.ToolList))]
        public ToolList(global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Tool> toolList)
        {
            ToolItems = toolList;
        }

        public override string ToString()
        {
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Process.MachiningToolLean.ToolList, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::LanriNor.Client.Process.MachiningToolLean.ToolList>("%+A")).Invoke(this);
        }

        public int CompareTo(ToolList obj)
        {
            if (this == null)
            {
                if ((object)obj != null)
                {
                    return -1;
                }

                return 0;
            }

            if ((object)obj == null)
            {
                return 1;
            }

            // F# lists compare element by element through each Tool's comparison, and the shorter
            // list wins on a common prefix. For example, [a] against [a; b] is negative, and two
            // empty lists compare as 0.
            return ToolItems.CompareTo((object)obj.ToolItems, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer);
        }

        /// <summary>
        /// Same cast rule as Tool: a wrong type throws InvalidCastException, and null gives 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((ToolList)obj);
        }

        /// <summary>
        /// Passes the supplied comparer down to the list, which uses it for each pair of Tools.
        /// </summary>
        public int CompareTo(object obj, global::System.Collections.IComparer comp)
        {
            ToolList toolList = (ToolList)obj;
            if (this == null)
            {
                if ((object)(ToolList)obj != null)
                {
                    return -1;
                }

                return 0;
            }

            if ((object)(ToolList)obj == null)
            {
                return 1;
            }

            return ToolItems.CompareTo((object)toolList.ToolItems, comp);
        }

        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            if (this == null)
            {
                return 0;
            }

            int num = 0;
            // Only one field is mixed in, so with a start value of 0 the result is the constant
            // plus the list's hash. For example, a list hash of 5 gives -1640531527 + 5 =
            // -1640531522.
            num = -1640531527 + (((ToolItems.GetHashCode(comp) + ((num << 6) + (num >> 2))) | 0) | 0);
            return num;
        }

        public override int GetHashCode()
        {
            // F# generic equality hashing over the list, consistent with Equals(object).
            return GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(ToolList obj, global::System.Collections.IEqualityComparer comp)
        {
            if (this == null)
            {
                return (object)obj == null;
            }

            if ((object)obj != null)
            {
                // The comparer reaches each Tool's Equals(object, comp) through the list's
                // structural equality.
                return ToolItems.Equals((object)obj.ToolItems, comp);
            }

            return false;
        }

        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        {
            // A non-ToolList or null argument returns false rather than throwing.
            if (!(obj is ToolList toolList))
            {
                return false;
            }

            return Equals(toolList, comp);
        }

        public bool Equals(ToolList obj)
        {
            if (this == null)
            {
                return (object)obj == null;
            }

            if ((object)obj != null)
            {
                // F# equivalence-relation list equality: same length and pairwise-equal Tools in
                // the same order, with NaN times counting as equal.
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(ToolItems, obj.ToolItems);
            }

            return false;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is ToolList toolList))
            {
                return false;
            }

            return Equals(toolList);
        }
    }
}
