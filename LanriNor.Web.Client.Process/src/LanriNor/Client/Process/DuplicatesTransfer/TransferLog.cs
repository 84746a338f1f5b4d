/*
 * Represents the outcome of one duplicate transfer as a closed set of three cases: a success with
 * a ToolDuplo and a LocationPlace, a success with a ToolDuplo and an MlocationDetail, and a
 * failure with a string. Every constructor is internal, so callers build values through the
 * NewSuccess, NewSuccessForLocation and NewFailed factories and branch on the Is properties or the
 * numeric Tag. Equality, hashing and ordering are structural: cases are first separated by Tag and
 * then the payload fields are compared in declaration order, using the payload types' own
 * comparer-aware methods. Nested debug-view classes control what a debugger shows for each case.
 */
namespace LanriNor.Client.Process.DuplicatesTransfer
{
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using Microsoft.FSharp.Core;
    using LanriNor.Share.Process;


    /// <summary>
    /// RequireQualifiedAccess and the SumType mapping let F# code treat this class as a union whose
    /// cases must be written with the type name, such as TransferLog.Failed.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [RequireQualifiedAccess]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class TransferLog :
        IEquatable<TransferLog>,
        IStructuralEquatable, IComparable<TransferLog>,
        IComparable, IStructuralComparable
    {
        /// <summary>
        /// Being internal, this constructor stops code outside the assembly from adding cases.
        /// DynamicDependency keeps the fields, nested types and properties from being trimmed, so
        /// reflection over them, such as the structured printing in ToString, still finds them.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields
            | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes
            | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TransferLog))]
        [DebuggerNonUserCode()]
        internal TransferLog()
        {
        }

        /// <summary>
        /// Case index 0 in the union mapping, which matches the 0 that Tag reports for Success.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static TransferLog NewSuccess(ToolDuplo item1, LocationPlace item2)
        {
            // Arguments are stored unchecked; later Equals, CompareTo and GetHashCode calls are
            // made on these payload values.
            return new TransferLog.Success(item1, item2);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        public bool IsSuccess
        {
            get
            {
                // A type test, so it is also true for any class derived from Success.
                return this is TransferLog.Success;
            }
        }

        /// <summary>
        /// Case index 1, matching the 1 that Tag reports.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static TransferLog NewSuccessForLocation(ToolDuplo item1, MlocationDetail item2)
        {
            return new TransferLog.SuccessForLocation(item1, item2);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        public bool IsSuccessForLocation
        {
            get
            {
                return this is TransferLog.SuccessForLocation;
            }
        }

        /// <summary>
        /// Case index 2. The string may be null: hashing maps a null to 0, and ordinal comparison
        /// puts null before any string.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        public static TransferLog NewFailed(string item)
        {
            return new TransferLog.Failed(item);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        public bool IsFailed
        {
            get
            {
                return this is TransferLog.Failed;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        public int Tag
        {
            get
            {
                // Tag is worked out by type tests, checking the later cases first; anything that
                // is neither Failed nor SuccessForLocation reports 0.
                if (this is TransferLog.Failed)
                {
                    return 2;
                }
                if (this is TransferLog.SuccessForLocation)
                {
                    return 1;
                }
                return 0;
            }
        }

        [DebuggerNonUserCode()]
        [SpecialName()]
        internal object __DebugDisplay()
        {
            // Debugger text comes from FSharp.Core structured formatting with the format string
            // "%+0.8A", which differs from the one ToString uses.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TransferLog, string>>(new PrintfFormat<FSharpFunc<TransferLog, string>, Unit, string, string,
               string>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            // Builds the text with FSharp.Core's %A structured formatter, which prints the case
            // name followed by its field values.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TransferLog, string>>(new PrintfFormat<FSharpFunc<TransferLog, string>, Unit, string, string,
           TransferLog>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders first by Tag, so Success comes before SuccessForLocation, which comes before
        /// Failed, and only then compares the payloads of two values of the same case.
        /// </summary>
        public int CompareTo(TransferLog obj)
        {
            if (this == null)
            {
                // A null sorts equal to null and before any value.
                return (obj == null) ? 0 : -1;
            }else if (obj == null)
                return 1;
            else
            {
                int thisTag = this.Tag;
                int objTag = obj.Tag;
                if (thisTag != objTag)
                {
                    // The result is the difference of the tags: Success against Failed gives 0 - 2
                    // = -2.
                    return thisTag - objTag;
                }

                if (this is TransferLog.Success obj1 && obj is TransferLog.Success obj2)
                {
                    // The first field decides the order unless it ties, and the generic comparer
                    // is handed to the payload's own CompareTo.
                    int num = obj1.item1.CompareTo(obj2.item1, LanguagePrimitives.GenericComparer);
                    // Both non-zero branches return num unchanged, so only a tie of 0 moves on to
                    // item2.
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    return obj1.item2.CompareTo(obj2.item2, LanguagePrimitives.GenericComparer);
                }
                else if (this is TransferLog.SuccessForLocation obj3 && obj is TransferLog.SuccessForLocation obj4)
                {
                    int num = obj3.item1.CompareTo(obj4.item1, LanguagePrimitives.GenericComparer);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    // item2 is reached only when the item1 values compare as 0.
                    return obj3.item2.CompareTo(obj4.item2, LanguagePrimitives.GenericComparer);
                }
                else if (this is TransferLog.Failed obj5 && obj is TransferLog.Failed obj6)
                {
                    // Ordinal comparison uses character codes without regard to culture, and a
                    // null string sorts first.
                    return string.CompareOrdinal(obj5.item, obj6.item);
                }
                // Reached only when the tags match but neither pair of case patterns matches.
                return 0;
            }
        }

        public int CompareTo(object obj)
        {
            // The direct cast throws InvalidCastException for a non-TransferLog argument, while a
            // null argument passes through and gives 1.
            return this.CompareTo((TransferLog)obj);
        }

        /// <summary>
        /// Works like the typed overload but passes the caller's comparer down to the payloads; it
        /// serves IStructuralComparable. The Failed case still compares strings ordinally and does
        /// not use comp.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            // A direct cast, so an argument of another type throws instead of returning a result.
            TransferLog obj2 = (TransferLog)obj;
            if (this == null)
            {
                return (obj2 == null) ? 0 : -1;
            }
            else if(obj2 == null) 
                return 1;
            else
            {
                int thisTag = this.Tag;
                int objTag = obj2.Tag;
                if (thisTag != objTag)
                {
                    return thisTag - objTag;
                }

                if (this is TransferLog.Success obj3 && obj2 is TransferLog.Success obj4)
                {
                    int num2 = obj3.item1.CompareTo(obj4.item1, comp);
                    if (num2 < 0)
                    {
                        return num2;
                    }
                    if (num2 > 0)
                    {
                        return num2;
                    }
                    return obj3.item2.CompareTo(obj4.item2, comp);
                }
                else if (this is TransferLog.SuccessForLocation obj5 && obj2 is TransferLog.SuccessForLocation obj6)
                {
                    int num3 = obj5.item1.CompareTo(obj6.item1, comp);
                    if (num3 < 0)
                    {
                        return num3;
                    }
                    if (num3 > 0)
                    {
                        return num3;
                    }
                    return obj5.item2.CompareTo(obj6.item2, comp);
                }
                else if (this is TransferLog.Failed obj7 && obj2 is TransferLog.Failed obj8)
                {
                    return string.CompareOrdinal(obj7.item, obj8.item);
                }
                return 0;
            }
        }

        /// <summary>
        /// Seeds the hash with the case's tag value and then folds in the fields last to first,
        /// using one shift-and-add step per field, so equal tags and fields always give equal
        /// hashes.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int num = 0;
                if (this is TransferLog.Success obj)
                {
                    num = 0;
                    // Each step computes -1640531527 + (fieldHash + (num << 6) + (num >> 2)); in
                    // the default unchecked context the addition wraps on overflow.
                    num = -1640531527 + (obj.item2.GetHashCode(comp) +
               ((num << 6) + (num >> 2)));
                    num = -1640531527 + (obj.item1.GetHashCode(comp) +
               ((num << 6) + (num >> 2)));
                    return num;
                }
                else if (this is TransferLog.SuccessForLocation obj2)
                {
                    // The seed 1 keeps this case's hashes apart from Success values that carry the
                    // same field hashes.
                    num = 1;
                    num = -1640531527 + (obj2.item2.GetHashCode(comp) +
               ((num << 6) + (num >> 2)));
                    num = -1640531527 + (obj2.item1.GetHashCode(comp) +
               ((num << 6) + (num >> 2)));
                    return num;
                }
                else if (this is TransferLog.Failed obj3)
                {
                    num = 2;
                    string item = obj3.item;
                    // A null string hashes as 0. Example: seed 2 gives (2 << 6) + (2 >> 2) = 128,
                    // so the result is -1640531527 + 128 = -1640531399.
                    num = -1640531527 + ((item == null ? 0 : item.GetHashCode()) +
               ((num << 6) + (num >> 2)));
                    return num;
                }
                // Fallback for a value that matches none of the three case types.
                return 0;
            }
            else
            {
                return 0;
            }
        }

        public sealed override int GetHashCode()
        {
            // Routes through the comparer-aware overload with FSharp.Core's generic equality
            // comparer, so both hash paths run the same steps.
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Two values are equal only when they are the same case and every field matches pairwise,
        /// with &amp;&amp; stopping at the first mismatch. The Failed case compares strings with
        /// string.Equals, which is ordinal and ignores comp.
        /// </summary>
        public bool Equals(TransferLog obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if(this is TransferLog.Success obj1)
                    {
                        if(obj is TransferLog.Success obj2)
                            return obj1.item1.Equals(obj2.item1, comp) &&
                                obj1.item2.Equals(obj2.item2, comp);
                    } else if (this is TransferLog.SuccessForLocation obj3)
                    {
                        if (obj is TransferLog.SuccessForLocation obj4)
                            return obj3.item1.Equals(obj4.item1, comp) &&
                                obj3.item2.Equals(obj4.item2, comp);
                    } else if (this is TransferLog.Failed obj5)
                    {
                        if(obj is TransferLog.Failed obj6)
                            return string.Equals(obj5.item, obj6.item);
                    }

                    // Reached when the two values are different cases, or when this value is none
                    // of the three cases.
                    return false;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // A null receiver is equal only to null.
                return obj == null;
            }
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            // The as-cast makes both null and a foreign type return false, whereas the comparison
            // overloads throw for a foreign type.
            TransferLog obj2 = obj as TransferLog;
            if (obj2 != null)
            {
                return this.Equals(obj2, comp);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Implements IEquatable with the same case-then-fields rule, but calls the payloads' plain
        /// Equals without any comparer.
        /// </summary>
        public bool Equals(TransferLog obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (this is TransferLog.Success obj1)
                    {
                        if (obj is TransferLog.Success obj2)
                            return obj1.item1.Equals(obj2.item1) &&
                                obj1.item2.Equals(obj2.item2);
                    }
                    else if (this is TransferLog.SuccessForLocation obj3)
                    {
                        if (obj is TransferLog.SuccessForLocation obj4)
                            return obj3.item1.Equals(obj4.item1) &&
                                obj3.item2.Equals(obj4.item2);
                    }
                    else if (this is TransferLog.Failed obj5)
                    {
                        if (obj is TransferLog.Failed obj6)
                            return string.Equals(obj5.item, obj6.item);
                    }

                    return false;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return obj == null;
            }
        }

        public sealed override bool Equals(object obj)
        {
            // As in the comparer overload, a null or non-TransferLog argument gives false rather
            // than throwing.
            TransferLog objA = obj as TransferLog;
            if (objA != null)
            {
                return this.Equals(objA);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Case 0. Its two fields are set once in the internal constructor and read through Item1
        /// and Item2, so a value never changes after NewSuccess creates it.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(SuccessDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [SpecialName()]
        public class Success : TransferLog
        {
            /// <summary>
            /// Hidden from the debugger because the type proxy already shows these fields as Item1
            /// and Item2.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly ToolDuplo item1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly LocationPlace item2;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields
                | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TransferLog))]
            [DebuggerNonUserCode()]
            internal Success(ToolDuplo item1, LocationPlace item2) : base()
            {
                this.item1 = item1;
                this.item2 = item2;
            }

            /// <summary>
            /// The mapping gives case 0 and field position 0, which F# uses to match the fields by
            /// position.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode()]
            public ToolDuplo Item1
            {
                get
                {
                    return this.item1;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
            [DebuggerNonUserCode()]
            public LocationPlace Item2
            {
                get
                {
                    return this.item2;
                }
            }
        }

        /// <summary>
        /// Case 1, with the same shape as Success except that the second field is an
        /// MlocationDetail; Tag, Equals and CompareTo tell the two cases apart by type.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(SuccessForLocationDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [SpecialName()]
        public class SuccessForLocation : TransferLog
        {
            /// <summary>
            /// Readonly and assigned only in the constructor, so the value cannot change after
            /// creation.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly ToolDuplo item1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly MlocationDetail item2;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields
                | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TransferLog))]
            [DebuggerNonUserCode()]
            internal SuccessForLocation(ToolDuplo item1, MlocationDetail item2) : base()
            {
                this.item1 = item1;
                this.item2 = item2;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode()]
            public ToolDuplo Item1
            {
                get
                {
                    return this.item1;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
            [DebuggerNonUserCode()]
            public MlocationDetail Item2
            {
                get
                {
                    return this.item2;
                }
            }
        }

        /// <summary>
        /// Case 2, which holds a single string that may be null.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(FailedDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [SpecialName()]
        public class Failed : TransferLog
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            /// <summary>
            /// The only way to reach this internal constructor from outside the assembly is
            /// NewFailed.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields
                | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TransferLog))]
            [DebuggerNonUserCode()]
            internal Failed(string item) : base()
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            [DebuggerNonUserCode()]
            public string Item
            {
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// The debugger shows this view in place of a Success, with Item1 and Item2 read straight
        /// from the wrapped instance's fields; the wrapped reference itself is hidden.
        /// </summary>
        [SpecialName()]
        internal class SuccessDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal TransferLog.Success _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields
                | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TransferLog))]
            [DebuggerNonUserCode()]
            public SuccessDebugView(TransferLog.Success obj)
            {
                this._obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode()]
            public ToolDuplo Item1
            {
                get
                {
                    return this._obj.item1;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
            [DebuggerNonUserCode()]
            public LocationPlace Item2
            {
                get
                {
                    return this._obj.item2;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for SuccessForLocation; it reads the fields of the instance passed to its
        /// constructor and keeps no copy of them.
        /// </summary>
        [SpecialName()]
        internal class SuccessForLocationDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal TransferLog.SuccessForLocation _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields
                | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TransferLog))]
            [DebuggerNonUserCode()]
            public SuccessForLocationDebugView(TransferLog.SuccessForLocation obj)
            {
                this._obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode()]
            public ToolDuplo Item1
            {
                get
                {
                    return this._obj.item1;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
            [DebuggerNonUserCode()]
            public MlocationDetail Item2
            {
                get
                {
                    return this._obj.item2;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for Failed, showing only the string through Item.
        /// </summary>
        [SpecialName()]
        internal class FailedDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal TransferLog.Failed _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields
                | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TransferLog))]
            [DebuggerNonUserCode()]
            public FailedDebugView(TransferLog.Failed obj)
            {
                this._obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            [DebuggerNonUserCode()]
            public string Item
            {
                get
                {
                    return this._obj.item;
                }
            }
        }
    }
}
