/*
 * Pairs a tool list number with an immutable F# list of ToolLists records. Equality and hashing
 * are structural. Two instances match when their numbers match and their lists hold equal entries
 * in the same order.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Components.ToolList
{
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ToolListWithTools : IEquatable<ToolListWithTools>, IStructuralEquatable
    {
        internal int nr;
        internal FSharpList<ToolLists> toolList;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int Nr
        {
            get { return nr; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpList<ToolLists> ToolList
        {
            get { return toolList; }
        }

        public ToolListWithTools(int nr, FSharpList<ToolLists> toolList)
        {
            this.nr = nr;
            this.toolList = toolList;
        }

        public override string ToString()
        {
            var format = new PrintfFormat<FSharpFunc<ToolListWithTools, string>, Unit, string, string, ToolListWithTools>("%+A");
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ToolListWithTools, string>>(format).Invoke(this);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            // The list is folded first and the number second. Starting from seed 0, the first step
            // gives h = -1640531527 + listHash, and the second adds nr + (h << 6) + (h >> 2) to
            // -1640531527 again. Overflow wraps in the default unchecked context, and toolList
            // must be non-null because its GetHashCode is called directly.
            hash = -1640531527 + (toolList.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (nr + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(ToolListWithTools obj, IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }
            // The integer check runs first, so the lists are only walked when the numbers already
            // agree.
            if (nr != obj.nr)
            {
                return false;
            }
            // The comparer is handed to the list, so each entry is compared with the same
            // comparer; toolList must be non-null here as well.
            return toolList.Equals((object)obj.toolList, comp);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is ToolListWithTools other && Equals(other, comp);
        }

        public bool Equals(ToolListWithTools obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (nr != obj.nr)
            {
                return false;
            }
            // Without a comparer, the lists are compared element by element using F# generic
            // structural equality.
            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(toolList, obj.toolList);
        }

        public override bool Equals(object obj)
        {
            return obj is ToolListWithTools other && Equals(other);
        }
    }
}
