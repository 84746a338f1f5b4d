/*
 * Defines two immutable record types, a numbered part entry and a list of such entries, with value
 * equality, hashing and %+A text, plus a factory that renders a tool's parts list as a Fun.Blazor
 * fragment. ToolParts also publishes field-name lists, where the required names join "Pos" with
 * the part's own required names under a "Part." prefix. Two ToolParts match when both position and
 * part match, and two ToolWithParts match when their lists match.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Collections;

using Fun.Blazor;

using LanriNor.Share.Tool;

namespace LanriNor.Client.Components.Tool
{
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ToolParts : IEquatable<ToolParts>, IStructuralEquatable
    {
        internal int position;
        internal PartBrief partBrief;

        public ToolParts(int pos, PartBrief part)
        {
            position = pos;
            partBrief = part;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int Pos => position;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public PartBrief Part => partBrief;

        public static FSharpList<string> RequiredFields
        {
            get
            {
                // The collector starts with "Pos", so it always heads the list; the part's names
                // follow in their original order, and a part field f becomes "Part.f", giving
                // ["Pos"; "Part.f"].
                var collector = default(ListCollector<string>);
                collector.Add("Pos");
                FSharpList<string> partFields = PartBrief.RequiredFields;
                FSharpFunc<string, string> format = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, string>>(
                    new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>("Part.%s"));
                return collector.AddManyAndClose(SeqModule.Map<string, string>(
                    new RenderFragments.ColumnFragments.StringFuncForwarder(format), partFields));
            }
        }

        /// <summary>
        /// Recomputed on every read by turning the sequence into a new list; RequiredFields is
        /// likewise rebuilt on each read.
        /// </summary>
        public static FSharpList<string> HiddenFields =>
            SeqModule.ToList<string>(new RenderFragments.ColumnFragments.PartPrefixSequence(0, null));

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ToolParts, string>>(
                new PrintfFormat<FSharpFunc<ToolParts, string>, Unit, string, string, ToolParts>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Mixes the part hash first, then the position: each step adds the field hash, the running
        /// hash shifted left 6 and right 2, and a fixed constant. Starting from 0, the first step
        /// is just the constant plus the part hash. Field order changes the hash value but not
        /// equality.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = -1640531527 + (partBrief.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (position + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Compares the int position before the part; a null argument gives false instead of
        /// throwing.
        /// </summary>
        public bool Equals(ToolParts obj, IEqualityComparer comp)
        {
            if (obj == null) return false;
            if (position != obj.position) return false;
            return partBrief.Equals((object)obj.partBrief, comp);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is ToolParts other && Equals(other, comp);
        }

        public bool Equals(ToolParts obj)
        {
            if (obj == null) return false;
            if (position != obj.position) return false;
            return partBrief.Equals(obj.partBrief);
        }

        public override bool Equals(object obj)
        {
            return obj is ToolParts other && Equals(other);
        }
    }

    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ToolWithParts : IEquatable<ToolWithParts>, IStructuralEquatable
    {
        internal FSharpList<ToolParts> parts;

        public ToolWithParts(FSharpList<ToolParts> toolParts)
        {
            parts = toolParts;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public FSharpList<ToolParts> ToolParts => parts;

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ToolWithParts, string>>(
                new PrintfFormat<FSharpFunc<ToolWithParts, string>, Unit, string, string, ToolWithParts>("%+A")).Invoke(this);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            // Mixes a single field: with hash 0 the shifts add nothing, so the result is the list
            // hash plus the constant.
            hash = -1640531527 + (parts.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(ToolWithParts obj, IEqualityComparer comp)
        {
            if (obj == null) return false;
            return parts.Equals((object)obj.parts, comp);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is ToolWithParts other && Equals(other, comp);
        }

        public bool Equals(ToolWithParts obj)
        {
            if (obj == null) return false;
            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<ToolParts>>(parts, obj.parts);
        }

        public override bool Equals(object obj)
        {
            return obj is ToolWithParts other && Equals(other);
        }
    }

    public class ToolPartsList
    {
        public static NodeRenderFragment Create(int toolNr, bool isEditable)
        {
            // The tuple packs both values and is passed to the component along with them as
            // separate arguments.
            var args = new Tuple<int, bool>(toolNr, isEditable);
            return new NodeRenderFragment(new RenderFragments.ColumnFragments.ToolPartsKeyedComponent(toolNr, isEditable, args).Invoke);
        }
    }
}
