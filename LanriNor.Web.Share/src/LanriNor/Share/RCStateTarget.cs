/*
 * Represents a target as one of five cases (Part, Tool, ToolList, NCFolder or NCFile), each
 * wrapping a single int. It is laid out as an F# union, marked by the SumType mapping, with an
 * abstract base and one nested subclass per case. Callers build values only through the NewXxx
 * factories, which pick the subclass. Each subclass constructor stamps a fixed tag from 0 to 4
 * into the base, and the IsXxx properties, equality, hashing and comparison all read that tag
 * first. Equality and hashing depend only on the tag and the item, while ordering sorts by tag and
 * hands same-tag pairs to the CompareHelpers functions. The nested DebugView classes show each
 * item to the debugger, and both ToString and the debugger text go through F# printf formatting.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace LanriNor.Share
{
    /// <summary>
    /// The tag and each case's item are readonly and set only in constructors, so a value never
    /// changes after it is built. Equals and GetHashCode are sealed overrides, so no case class can
    /// depart from the tag-and-item rules defined here.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [Microsoft.FSharp.Core.RequireQualifiedAccess]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    public abstract class RCStateTarget : System.IEquatable<RCStateTarget>, System.Collections.IStructuralEquatable, System.IComparable<RCStateTarget>, System.IComparable, System.Collections.IStructuralComparable
    {
        /// <summary>
        /// Case discriminator, as passed by the nested constructors: 0 Part, 1 Tool, 2 ToolList, 3
        /// NCFolder, 4 NCFile. Every tag switch and tag test below relies on this mapping.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        /// <summary>
        /// Internal, so only this assembly can create instances; each nested case class calls it
        /// with its own fixed tag. DynamicDependency keeps the fields, properties and nested case
        /// types of RCStateTarget from being trimmed, so reflection over them, as the %A formatting
        /// below uses, still finds them.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RCStateTarget))]
        [System.Diagnostics.DebuggerNonUserCode]
        internal RCStateTarget(int _tag)
        {
            this._tag = _tag;
        }

        /// <summary>
        /// Factory for case 0 and the only public way to build a Part, since the Part constructor
        /// is internal. Any int, including zero or a negative value, is stored exactly as given.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
        [System.Diagnostics.DebuggerNonUserCode]
        public static RCStateTarget NewPart(int item)
        {
            return new LanriNor.Share.RCStateTarget.Part(item);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsPart
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                // A tag test rather than a type test, matching how Equals, GetHashCode and
                // CompareTo dispatch.
                return this.Tag == 0;
            }
        }

        /// <summary>
        /// Factory for case 1; the item is stored unchanged in a Tool.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
        [System.Diagnostics.DebuggerNonUserCode]
        public static RCStateTarget NewTool(int item)
        {
            return new LanriNor.Share.RCStateTarget.Tool(item);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsTool
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                // True only for tag 1, the tag the Tool constructor passes.
                return this.Tag == 1;
            }
        }

        /// <summary>
        /// Factory for case 2; the item is stored unchanged in a ToolList.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
        [System.Diagnostics.DebuggerNonUserCode]
        public static RCStateTarget NewToolList(int item)
        {
            return new LanriNor.Share.RCStateTarget.ToolList(item);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsToolList
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                // True only for tag 2, the tag the ToolList constructor passes.
                return this.Tag == 2;
            }
        }

        /// <summary>
        /// Factory for case 3; the item is stored unchanged in an NCFolder.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 3)]
        [System.Diagnostics.DebuggerNonUserCode]
        public static RCStateTarget NewNCFolder(int item)
        {
            return new LanriNor.Share.RCStateTarget.NCFolder(item);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsNCFolder
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                // True only for tag 3, the tag the NCFolder constructor passes.
                return this.Tag == 3;
            }
        }

        /// <summary>
        /// Factory for case 4; the item is stored unchanged in an NCFile.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 4)]
        [System.Diagnostics.DebuggerNonUserCode]
        public static RCStateTarget NewNCFile(int item)
        {
            return new LanriNor.Share.RCStateTarget.NCFile(item);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsNCFile
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                // True only for tag 4, the tag the NCFile constructor passes.
                return this.Tag == 4;
            }
        }

        /// <summary>
        /// Exposes the case number. Comparison orders by this value before anything else, so
        /// renumbering the tags in the case constructors would change sort order as well as the
        /// hash values.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public int Tag
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this._tag;
            }
        }

        /// <summary>
        /// Backs the DebuggerDisplay attribute on the base and on every case class. It builds an F#
        /// printf formatter from the format "%+0.8A" and applies it to this instance.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Runtime.CompilerServices.SpecialName]
        internal object __DebugDisplay()
        {
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<RCStateTarget, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<RCStateTarget, string>, Microsoft.FSharp.Core.Unit, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            // Renders through F# structured %A formatting with the + flag, which reads the union
            // case and its item by reflection. This is why the DynamicDependency attributes keep
            // those members.
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<RCStateTarget, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<RCStateTarget, string>, Microsoft.FSharp.Core.Unit, string, string>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders first by tag, then by a helper for equal tags. A null argument sorts before any
        /// instance, so x.CompareTo(null) is 1.
        /// </summary>
        public int CompareTo(RCStateTarget obj)
        {
            if (obj == null)
            {
                return 1;
            }

            int tag = this._tag;
            int tag2 = obj._tag;
            // Different cases never reach the helper; the tag difference decides. For example,
            // Part (0) against NCFile (4) gives 0 - 4 = -4, so every Part sorts before every
            // NCFile whatever their items. With tags kept to 0–4, the subtraction stays small.
            if (tag != tag2)
            {
                return tag - tag2;
            }

            // Same tag: the result comes from CompareHelpers.CompareStateTargets, which is passed
            // both instances and null.
            return Comparers.CompareHelpers.CompareStateTargets(this, obj, null);
        }

        public int CompareTo(object obj)
        {
            // Non-generic form. The cast throws InvalidCastException for an object that is not an
            // RCStateTarget, while a null object casts to null and gets 1 from the typed overload.
            return this.CompareTo((RCStateTarget)obj);
        }

        /// <summary>
        /// Structural comparison behind IStructuralComparable. It repeats the null and tag rules of
        /// CompareTo(RCStateTarget) but resolves ties with CompareStateTargetsDirect. The comp
        /// argument is not passed on; the helper receives null.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp)
        {
            // A direct cast, so an object of another type throws here before any tag check.
            RCStateTarget obj2 = (RCStateTarget)obj;
            if (obj2 == null)
            {
                return 1;
            }

            int tag = this._tag;
            int tag2 = obj2._tag;
            if (tag != tag2)
            {
                return tag - tag2;
            }

            return Comparers.CompareHelpers.CompareStateTargetsDirect(this, obj2, null);
        }

        /// <summary>
        /// Builds the hash from the tag and the item only; comp is never read. Each case seeds num
        /// with its tag, mixes it as (num &lt;&lt; 6) + (num &gt;&gt; 2), then adds the constant
        /// and the item. Equal instances (same tag, same item) therefore always hash alike, as
        /// Equals requires.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            int num = 0;
            switch (this.Tag)
            {
                case 0:
                    {
                        RCStateTarget.Part part = (RCStateTarget.Part)this;
                        num = 0;
                        // Tag 0 mixes to 0, so a Part hashes to -1640531527 + item; for example,
                        // Part 5 gives -1640531522.
                        num = -1640531527 + part.item + ((num << 6) + (num >> 2));
                        break;
                    }
                case 1:
                    {
                        RCStateTarget.Tool tool = (RCStateTarget.Tool)this;
                        num = 1;
                        // Tag 1 mixes to (1 << 6) + (1 >> 2) = 64 + 0 = 64, so Tool 5 hashes to
                        // -1640531527 + 5 + 64 = -1640531458, distinct from Part 5. Cases can
                        // still collide: Part 64 and Tool 0 both give -1640531463, and Equals then
                        // tells them apart by tag.
                        num = -1640531527 + tool.item + ((num << 6) + (num >> 2));
                        break;
                    }
                case 2:
                    {
                        RCStateTarget.ToolList toolList = (RCStateTarget.ToolList)this;
                        num = 2;
                        // Tag 2 mixes to 128; for example, ToolList 5 gives -1640531527 + 5 + 128
                        // = -1640531394.
                        num = -1640531527 + toolList.item + ((num << 6) + (num >> 2));
                        break;
                    }
                case 3:
                    {
                        RCStateTarget.NCFolder ncFolder = (RCStateTarget.NCFolder)this;
                        num = 3;
                        // Tag 3 mixes to (3 << 6) + (3 >> 2) = 192 + 0 = 192, added on top of the
                        // item.
                        num = -1640531527 + ncFolder.item + ((num << 6) + (num >> 2));
                        break;
                    }
                case 4:
                    {
                        RCStateTarget.NCFile ncFile = (RCStateTarget.NCFile)this;
                        num = 4;
                        // Tag 4 mixes to (4 << 6) + (4 >> 2) = 256 + 1 = 257, the first tag where
                        // the right shift adds anything.
                        num = -1640531527 + ncFile.item + ((num << 6) + (num >> 2));
                        break;
                    }
            }

            // A tag outside 0–4 matches no case and hashes to 0.
            return num;
        }

        public sealed override int GetHashCode()
        {
            // Delegates to the structural overload with the F# generic equality comparer. That
            // overload does not read its comparer, so both forms give the same number.
            return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Structural equality: null or a different tag is unequal, and otherwise the cases compare
        /// their single items with ==. The comp argument is not consulted, so the result always
        /// matches Equals(RCStateTarget).
        /// </summary>
        public bool Equals(RCStateTarget obj, System.Collections.IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }

            int tag = this._tag;
            int tag2 = obj._tag;
            // Checking the tag first makes the casts below valid. Given the fixed tag-to-subclass
            // mapping set by the constructors, both sides are then the same case class.
            if (tag != tag2)
            {
                return false;
            }

            switch (this.Tag)
            {
                case 0:
                    {
                        RCStateTarget.Part part = (RCStateTarget.Part)this;
                        RCStateTarget.Part part2 = (RCStateTarget.Part)obj;
                        return part.item == part2.item;
                    }
                case 1:
                    {
                        RCStateTarget.Tool tool = (RCStateTarget.Tool)this;
                        RCStateTarget.Tool tool2 = (RCStateTarget.Tool)obj;
                        return tool.item == tool2.item;
                    }
                case 2:
                    {
                        RCStateTarget.ToolList toolList = (RCStateTarget.ToolList)this;
                        RCStateTarget.ToolList toolList2 = (RCStateTarget.ToolList)obj;
                        return toolList.item == toolList2.item;
                    }
                case 3:
                    {
                        RCStateTarget.NCFolder ncFolder = (RCStateTarget.NCFolder)this;
                        RCStateTarget.NCFolder ncFolder2 = (RCStateTarget.NCFolder)obj;
                        return ncFolder.item == ncFolder2.item;
                    }
                case 4:
                    {
                        RCStateTarget.NCFile ncFile = (RCStateTarget.NCFile)this;
                        RCStateTarget.NCFile ncFile2 = (RCStateTarget.NCFile)obj;
                        return ncFile.item == ncFile2.item;
                    }
                // Reached only when both tags match but fall outside 0–4, which none of the case
                // constructors produce. Such pairs count as equal.
                default:
                    {
                        return true;
                    }
            }
        }

        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
            // Uses as rather than a cast, so a null or foreign object yields false instead of
            // throwing.
            RCStateTarget rCStateTarget2 = obj as RCStateTarget;
            return rCStateTarget2 != null && this.Equals(rCStateTarget2, comp);
        }

        /// <summary>
        /// Typed equality behind IEquatable&lt;RCStateTarget&gt; and the sealed Equals(object),
        /// with the same rule as the structural form. For example, Tool 3 equals Tool 3 but not
        /// Part 3 or Tool 4.
        /// </summary>
        public bool Equals(RCStateTarget obj)
        {
            if (obj == null)
            {
                return false;
            }

            int tag = this._tag;
            int tag2 = obj._tag;
            if (tag != tag2)
            {
                return false;
            }

            switch (this.Tag)
            {
                case 0:
                    {
                        RCStateTarget.Part part = (RCStateTarget.Part)this;
                        RCStateTarget.Part part2 = (RCStateTarget.Part)obj;
                        return part.item == part2.item;
                    }
                case 1:
                    {
                        RCStateTarget.Tool tool = (RCStateTarget.Tool)this;
                        RCStateTarget.Tool tool2 = (RCStateTarget.Tool)obj;
                        return tool.item == tool2.item;
                    }
                case 2:
                    {
                        RCStateTarget.ToolList toolList = (RCStateTarget.ToolList)this;
                        RCStateTarget.ToolList toolList2 = (RCStateTarget.ToolList)obj;
                        return toolList.item == toolList2.item;
                    }
                case 3:
                    {
                        RCStateTarget.NCFolder ncFolder = (RCStateTarget.NCFolder)this;
                        RCStateTarget.NCFolder ncFolder2 = (RCStateTarget.NCFolder)obj;
                        return ncFolder.item == ncFolder2.item;
                    }
                case 4:
                    {
                        RCStateTarget.NCFile ncFile = (RCStateTarget.NCFile)this;
                        RCStateTarget.NCFile ncFile2 = (RCStateTarget.NCFile)obj;
                        return ncFile.item == ncFile2.item;
                    }
                default:
                    {
                        return true;
                    }
            }
        }

        /// <summary>
        /// Sealed so every case class shares this definition, keeping it consistent with the sealed
        /// GetHashCode.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            RCStateTarget rCStateTarget = obj as RCStateTarget;
            return rCStateTarget != null && this.Equals(rCStateTarget);
        }

        /// <summary>
        /// Case 0: holds one int, readable through Item. The debugger shows it through
        /// PartDebugView and labels it with the base formatter.
        /// </summary>
        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerTypeProxy(typeof(RCStateTarget.PartDebugView))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Part : LanriNor.Share.RCStateTarget
        {
            /// <summary>
            /// Set once by the constructor. It is internal, so the base class's equality and
            /// hashing and the debug view can read it directly.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly int item;

            /// <summary>
            /// Passes tag 0 to the base, which ties this class to the value that IsPart, the tag
            /// switches and CompareTo test.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RCStateTarget))]
            [System.Diagnostics.DebuggerNonUserCode]
            internal Part(int item) : base(0)
            {
                this.item = item;
            }

            /// <summary>
            /// The Field mapping (case 0, field 0) marks this as the union field that F#
            /// reflection, and therefore %A formatting, reads.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public int Item
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get => 
                    this.item;
            }
        }

        /// <summary>
        /// Case 1: the Tool case, holding one int. It has the same shape as Part but is bound to
        /// tag 1.
        /// </summary>
        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerTypeProxy(typeof(RCStateTarget.ToolDebugView))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Tool : LanriNor.Share.RCStateTarget
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly int item;

            /// <summary>
            /// Passes tag 1 to the base; the factory NewTool is the public way in.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RCStateTarget))]
            [System.Diagnostics.DebuggerNonUserCode]
            internal Tool(int item) : base(1)
            {
                this.item = item;
            }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public int Item
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get => 
                    this.item;
            }
        }

        /// <summary>
        /// Case 2: the ToolList case, holding one int and bound to tag 2.
        /// </summary>
        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerTypeProxy(typeof(RCStateTarget.ToolListDebugView))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class ToolList : LanriNor.Share.RCStateTarget
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly int item;

            /// <summary>
            /// Passes tag 2 to the base, matching IsToolList and the case-2 branches.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RCStateTarget))]
            [System.Diagnostics.DebuggerNonUserCode]
            internal ToolList(int item) : base(2)
            {
                this.item = item;
            }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public int Item
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get => 
                    this.item;
            }
        }

        /// <summary>
        /// Case 3: the NCFolder case, holding one int and bound to tag 3.
        /// </summary>
        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerTypeProxy(typeof(RCStateTarget.NCFolderDebugView))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class NCFolder : LanriNor.Share.RCStateTarget
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly int item;

            /// <summary>
            /// Passes tag 3 to the base, matching IsNCFolder and the case-3 branches.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RCStateTarget))]
            [System.Diagnostics.DebuggerNonUserCode]
            internal NCFolder(int item) : base(3)
            {
                this.item = item;
            }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public int Item
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get => 
                    this.item;
            }
        }

        /// <summary>
        /// Case 4: the NCFile case, holding one int and bound to tag 4, the highest tag and
        /// therefore the last in sort order.
        /// </summary>
        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerTypeProxy(typeof(RCStateTarget.NCFileDebugView))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class NCFile : LanriNor.Share.RCStateTarget
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly int item;

            /// <summary>
            /// Passes tag 4 to the base, matching IsNCFile and the case-4 branches.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RCStateTarget))]
            [System.Diagnostics.DebuggerNonUserCode]
            internal NCFile(int item) : base(4)
            {
                this.item = item;
            }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public int Item
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get => 
                    this.item;
            }
        }

        /// <summary>
        /// Debugger proxy for Part. The debugger builds it from the inspected instance and lists
        /// Item in place of the hidden field.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class PartDebugView
        {
            /// <summary>
            /// The inspected case instance; hidden so that only Item appears in the debugger.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal RCStateTarget.Part _obj;

            [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RCStateTarget))]
            [System.Diagnostics.DebuggerNonUserCode]
            public PartDebugView(RCStateTarget.Part obj)
            {
                _obj = obj;
            }

            /// <summary>
            /// Reads the field directly, giving the same value as Part.Item.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public int Item 
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get => 
                    this._obj.item;
            }
        }

        /// <summary>
        /// Debugger proxy for Tool, working like PartDebugView over a Tool instance.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class ToolDebugView
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal RCStateTarget.Tool _obj;

            [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RCStateTarget))]
            [System.Diagnostics.DebuggerNonUserCode]
            public ToolDebugView(RCStateTarget.Tool obj)
            {
                _obj = obj;
            }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public int Item 
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get => 
                    this._obj.item;
            }
        }

        /// <summary>
        /// Debugger proxy for ToolList, working like PartDebugView over a ToolList instance.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class ToolListDebugView
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal RCStateTarget.ToolList _obj;

            [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RCStateTarget))]
            [System.Diagnostics.DebuggerNonUserCode]
            public ToolListDebugView(RCStateTarget.ToolList obj)
            {
                _obj = obj;
            }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public int Item 
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get => 
                    this._obj.item;
            }
        }

        /// <summary>
        /// Debugger proxy for NCFolder, working like PartDebugView over an NCFolder instance.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class NCFolderDebugView
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal RCStateTarget.NCFolder _obj;

            [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RCStateTarget))]
            [System.Diagnostics.DebuggerNonUserCode]
            public NCFolderDebugView(RCStateTarget.NCFolder obj)
            {
                _obj = obj;
            }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public int Item 
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get => 
                    this._obj.item;
            }
        }

        /// <summary>
        /// Debugger proxy for NCFile, working like PartDebugView over an NCFile instance.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class NCFileDebugView
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal RCStateTarget.NCFile _obj;

            [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RCStateTarget))]
            [System.Diagnostics.DebuggerNonUserCode]
            public NCFileDebugView(RCStateTarget.NCFile obj)
            {
                _obj = obj;
            }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            public int Item 
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get => 
                    this._obj.item;
            }
        }
    }
}
