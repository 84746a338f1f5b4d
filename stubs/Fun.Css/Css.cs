// Stands in for Fun.Css (not served here): the style-building types the repository uses.
// A style is a CombineKeyValue, a function that appends "key: value; " declarations to a
// StringBuilder after those of the style it extends; StyleBuilder is the receiver that style
// operations (the repository's own [CustomOperation] helpers) are written against.
// Written from the repository's call sites.
using System;
using System.Text;
using Microsoft.FSharp.Core;

namespace Fun.Css.Internal
{
    public delegate StringBuilder CombineKeyValue(StringBuilder sb);

    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public class StyleBuilder
    {
    }
}
