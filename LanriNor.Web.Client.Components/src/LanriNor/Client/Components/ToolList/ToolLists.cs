/*
 * An immutable record with five integers (Nr, ToolListNr, ToolNr, Pos, T), the Rem and How
 * strings, the doubles Time and ToolQuantity, and a nested ToolBrief. HiddenFields turns
 * ToolBrief's hidden field names into paths under ToolNrNavigation. Hashing and equality check a
 * few numbers locally and hand the remaining work to helpers in ColumnFactories.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using RenderFragments;
using LanriNor.Share.Tool;

namespace LanriNor.Client.Components.ToolList
{
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ToolLists : IEquatable<ToolLists>, IStructuralEquatable
    {
        internal int nr;
        internal int toolListNr;
        internal int toolNr;
        internal int pos;
        internal int t;
        internal string rem;
        internal string how;
        internal double time;
        internal double toolQuantity;
        internal ToolBrief toolNrNavigation;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int Nr
        {
            get { return nr; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int ToolListNr
        {
            get { return toolListNr; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int ToolNr
        {
            get { return toolNr; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public int Pos
        {
            get { return pos; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public int T
        {
            get { return t; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public string Rem
        {
            get { return rem; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public string How
        {
            get { return how; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 7)]
        public double Time
        {
            get { return time; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 8)]
        public double ToolQuantity
        {
            get { return toolQuantity; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 9)]
        public ToolBrief ToolNrNavigation
        {
            get { return toolNrNavigation; }
        }

        /// <summary>
        /// Every value is stored exactly as given; Rem, How and ToolNrNavigation are not checked
        /// for null.
        /// </summary>
        public ToolLists(int nr, int toolListNr, int toolNr, int pos, int t, string rem, string how, double time, double toolQuantity, ToolBrief toolNrNavigation)
        {
            this.nr = nr;
            this.toolListNr = toolListNr;
            this.toolNr = toolNr;
            this.pos = pos;
            this.t = t;
            this.rem = rem;
            this.how = how;
            this.time = time;
            this.toolQuantity = toolQuantity;
            this.toolNrNavigation = toolNrNavigation;
        }

        /// <summary>
        /// Builds a new list on each read. Every name from ToolBrief.HiddenFields gets the prefix
        /// "ToolNrNavigation.", the name of this record's nested ToolBrief property, so an entry
        /// Foo becomes ToolNrNavigation.Foo. Order is kept, and an empty source gives an empty
        /// list.
        /// </summary>
        public static FSharpList<string> HiddenFields
        {
            get
            {
                var fields = new List<string>();
                foreach (string @field in ToolBrief.HiddenFields)
                {
                    fields.Add(string.Concat("ToolNrNavigation.", @field));
                }
                // OfSeq copies the buffer into an immutable F# list, so the returned value cannot
                // be changed through the List<string>.
                return ListModule.OfSeq(fields);
            }
        }

        public override string ToString()
        {
            var format = new PrintfFormat<FSharpFunc<ToolLists, string>, Unit, string, string, ToolLists>("%+A");
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ToolLists, string>>(format).Invoke(this);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            // The hash comes entirely from ColumnFactories.GetToolListsHashCode. It must stay
            // consistent with ToolListsEqualsWithComparer so that equal records land in the same
            // hash bucket.
            return ColumnFactories.GetToolListsHashCode(comp, this, null);
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(ToolLists obj, IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }
            // With a comparer, only Nr is checked here, and a differing Nr returns false before
            // ColumnFactories.ToolListsEqualsWithComparer is called.
            if (nr != obj.nr)
            {
                return false;
            }
            return ColumnFactories.ToolListsEqualsWithComparer(this, obj, comp, null);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is ToolLists other && Equals(other, comp);
        }

        public bool Equals(ToolLists obj)
        {
            if (obj == null)
            {
                return false;
            }
            // Without a comparer, Nr, ToolListNr and ToolNr are all checked up front, so a record
            // that differs in any of them returns false without reaching
            // ColumnFactories.ToolListsEquals.
            if (nr != obj.nr || toolListNr != obj.toolListNr || toolNr != obj.toolNr)
            {
                return false;
            }
            return ColumnFactories.ToolListsEquals(this, obj, null);
        }

        public override bool Equals(object obj)
        {
            // Null or an object of another type fails the pattern match and gives false before the
            // typed overload runs.
            return obj is ToolLists other && Equals(other);
        }
    }
}
