/*
 * Defines two immutable summary records with F# runtime support: ToolBrief describes one tool with
 * its measurements, and ToolListBrief describes one tool list. Each is filled once through its
 * constructor and read through get-only properties, several of which use names unlike their
 * backing fields. Equality and hashing run through instance methods that check cheap fields
 * locally and hand the rest to Comparers.BriefEquality. The static HiddenFields and RequiredFields
 * lists name properties by plain strings, so the compiler does not check them against the real
 * property names and they must be kept in step by hand.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace LanriNor.Share.Tool
{
  /// <summary>
  /// Immutable summary of one tool; the CompilationMapping marks let F# reflection and printing
  /// treat it as a record whose fields 0 to 19 follow the constructor's parameter order.
  /// </summary>
  [Serializable()]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class ToolBrief : IEquatable<ToolBrief>, IStructuralEquatable
  {
    /// <summary>
    /// These fields are set only in the constructor, and several are exposed under other property
    /// names: toolPosition as TNumber, diameter as Dmc, pitch as P, overallLength as Length, and so
    /// on.
    /// </summary>
    internal readonly int toolNumber;
    internal readonly String descript;
    internal readonly String design;
    internal readonly String sort;
    internal readonly int? toolPosition;
    internal readonly String toolInfoLink2;
    /// <summary>
    /// An F# option, where null stands for None, as DefaultValue passes it; otherwise it holds a
    /// possibly empty list of RCHistory entries.
    /// </summary>
    internal readonly FSharpOption<FSharpList<RCHistory>> rcTools;
    internal readonly String oldName;
    internal readonly float? diameter;
    internal readonly float? cuttingLength;
    internal readonly float? collarRadius;
    internal readonly float? collarLength;
    internal readonly float? cornerRadius;
    internal readonly float? mainArcLength;
    internal readonly float? arcLength;
    internal readonly float? pitch;
    internal readonly float? overallLength;
    internal readonly double? toolLife;
    internal readonly DateTime? gdate;
    internal readonly DateTime? mdate;
    /// <summary>
    /// The number under the name the server's rows, the constructor and the client's readers use
    /// (ToolNumber is the same value).
    /// </summary>
    public int Nr => toolNumber;

    // The tool entity (and the record's constructor) name this field Nr.
    [System.Text.Json.Serialization.JsonPropertyName("Nr")]
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int ToolNumber
    {
      [DebuggerNonUserCode()]
      get
      {
        return toolNumber;
      }
    }

    /// <summary>
    /// The index on each property must match that field's position in the constructor, or F#
    /// reflection would pair values with the wrong fields.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string Descript
    {
      [DebuggerNonUserCode()]
      get
      {
        return descript;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public string Design
    {
      [DebuggerNonUserCode()]
      get
      {
        return design;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public string Sort
    {
      [DebuggerNonUserCode()]
      get
      {
        return sort;
      }
    }

    /// <summary>
    /// Returns toolPosition; index 4 ties it to the fifth constructor parameter, tNumber.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public int? TNumber
    {
      [DebuggerNonUserCode()]
      get
      {
        return toolPosition;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public string ToolInfoLink2
    {
      [DebuggerNonUserCode()]
      get
      {
        return toolInfoLink2;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public FSharpOption<FSharpList<RCHistory>> Rctools
    {
      [DebuggerNonUserCode()]
      get
      {
        return rcTools;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 7)]
    public string OldName
    {
      [DebuggerNonUserCode()]
      get
      {
        return oldName;
      }
    }

    /// <summary>
    /// Returns diameter, the value passed to the constructor as dmc.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 8)]
    public float? Dmc
    {
      [DebuggerNonUserCode()]
      get
      {
        return diameter;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 9)]
    public float? CLength
    {
      [DebuggerNonUserCode()]
      get
      {
        return cuttingLength;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 10)]
    public float? RColl
    {
      [DebuggerNonUserCode()]
      get
      {
        return collarRadius;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 11)]
    public float? LColl
    {
      [DebuggerNonUserCode()]
      get
      {
        return collarLength;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 12)]
    public float? CRadius
    {
      [DebuggerNonUserCode()]
      get
      {
        return cornerRadius;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 13)]
    public float? CmainArc
    {
      [DebuggerNonUserCode()]
      get
      {
        return mainArcLength;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 14)]
    public float? CArc
    {
      [DebuggerNonUserCode()]
      get
      {
        return arcLength;
      }
    }

    /// <summary>
    /// Returns pitch under the single-letter name P, which HiddenFields lists by that string.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 15)]
    public float? P
    {
      [DebuggerNonUserCode()]
      get
      {
        return pitch;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 16)]
    public float? Length
    {
      [DebuggerNonUserCode()]
      get
      {
        return overallLength;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 17)]
    public double? ToolLife
    {
      [DebuggerNonUserCode()]
      get
      {
        return toolLife;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 18)]
    public DateTime? Gdate
    {
      [DebuggerNonUserCode()]
      get
      {
        return gdate;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 19)]
    public DateTime? Mdate
    {
      [DebuggerNonUserCode()]
      get
      {
        return mdate;
      }
    }

    /// <summary>
    /// DynamicDependency keeps this type's fields and properties from being trimmed, so
    /// reflection-based serializers still find them; the arguments are stored as given without
    /// checks.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ToolBrief))]
    public ToolBrief(int nr, String descript, String design, String sort, int? tNumber, String toolInfoLink2, FSharpOption<FSharpList<RCHistory>> rctools, String oldName, float? dmc, float? cLength, float? rColl, float? lColl, float? cRadius, float? cmainArc, float? cArc, float? p, float? length, double? toolLife, DateTime? gdate, DateTime? mdate)
    {
      this.toolNumber = nr;
      this.descript = descript;
      this.design = design;
      this.sort = sort;
      this.toolPosition = tNumber;
      this.toolInfoLink2 = toolInfoLink2;
      this.rcTools = rctools;
      this.oldName = oldName;
      this.diameter = dmc;
      this.cuttingLength = cLength;
      this.collarRadius = rColl;
      this.collarLength = lColl;
      this.cornerRadius = cRadius;
      this.mainArcLength = cmainArc;
      this.arcLength = cArc;
      this.pitch = p;
      this.overallLength = length;
      this.toolLife = toolLife;
      this.gdate = gdate;
      this.mdate = mdate;
    }

    /// <summary>
    /// Renders the record with F#'s structured "%+A" format, listing field names with their values.
    /// </summary>
    override public string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ToolBrief, string>>(new PrintfFormat<FSharpFunc<ToolBrief, string>, Unit, string, string, ToolBrief>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Hashing is delegated to Comparers.BriefEquality.HashToolBrief with the caller's comparer.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null)
      {
        return Comparers.BriefEquality.HashToolBrief(comp, this, null);
      }

      return 0;
    }

    /// <summary>
    /// Passes F#'s generic equality comparer, so the parameterless hash goes through the same
    /// helper as the comparer overload.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Compares the number, then descript, design and sort by ordinal string equality, and stops at
    /// the first mismatch; only when all four agree does EqualToolBriefFields compare the remaining
    /// fields. Example: briefs numbered 5 and 7 return false without calling the helper.
    /// </summary>
    public bool Equals(ToolBrief obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        if (obj != null)
        {
          if (toolNumber == obj.toolNumber)
          {
            if (string.Equals(descript, obj.descript))
            {
              if (string.Equals(design, obj.design))
              {
                if (string.Equals(sort, obj.sort))
                {
                  return Comparers.BriefEquality.EqualToolBriefFields(this, obj, comp, null);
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
      else
      {
        return !(obj != null);
      }
    }

    /// <summary>
    /// A null argument or one of another type gives false, because the as-cast yields null for
    /// both.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      ToolBrief obj2 = obj as ToolBrief;
      if (obj2 != null)
      {
        return Equals(obj2, comp);
      }

      return false;
    }

    /// <summary>
    /// Builds a new eleven-name list on every read, in written order from RctoolLists to ToolLife.
    /// </summary>
    public static FSharpList<String> HiddenFields
    {
      get
      {
        return FSharpList<String>.Cons("RctoolLists", FSharpList<String>.Cons("OldName", FSharpList<String>.Cons("CLength", FSharpList<String>.Cons("RColl", FSharpList<String>.Cons("LColl", FSharpList<String>.Cons("CRadius", FSharpList<String>.Cons("CmainArc", FSharpList<String>.Cons("CArc", FSharpList<String>.Cons("P", FSharpList<String>.Cons("Length", FSharpList<String>.Cons("ToolLife", FSharpList<String>.Empty)))))))))));
      }
    }

    /// <summary>
    /// Builds a new two-element list, ToolNumber then Mdate, on every read.
    /// </summary>
    public static FSharpList<String> RequiredFields
    {
      get
      {
        return FSharpList<String>.Cons("ToolNumber", FSharpList<String>.Cons("Mdate", FSharpList<String>.Empty));
      }
    }

    /// <summary>
    /// Each read builds a new ToolBrief numbered 0, with empty strings for the text fields, None
    /// for the option and null for every nullable number and date.
    /// </summary>
    public static ToolBrief DefaultValue
    {
      get
      {
        int num = 0;
        String descript = string.Empty;
        String design = string.Empty;
        String sort = string.Empty;
        int? tNumber = null;
        String toolInfoLink = string.Empty;
        String oldName = string.Empty;
        float? dmc = null;
        float? cLength = null;
        float? rColl = null;
        float? lColl = null;
        float? cRadius = null;
        float? cmainArc = null;
        float? cArc = null;
        float? p = null;
        float? length = null;
        double? toolLife = null;
        DateTime? gdate = null;
        DateTime? mdate = null;
        return new ToolBrief(num, descript, design, sort, tNumber, toolInfoLink, null, oldName, dmc, cLength, rColl, lColl, cRadius, cmainArc, cArc, p, length, toolLife, gdate, mdate);
      }
    }

    /// <summary>
    /// Checks the tool number first so that differing numbers fail at once; ToolBriefEquals decides
    /// everything else and, unlike the overload that takes a comparer, receives no
    /// IEqualityComparer.
    /// </summary>
    public bool Equals(ToolBrief obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          if (toolNumber == obj.toolNumber)
          {
            return Comparers.BriefEquality.ToolBriefEquals(this, obj, null);
          }

          return false;
        }

        return false;
      }
      else
      {
        return !(obj != null);
      }
    }

    /// <summary>
    /// Routes any ToolBrief argument to the typed overload; null or another type gives false.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      ToolBrief obj2 = obj as ToolBrief;
      if (obj2 != null)
      {
        return Equals(obj2);
      }

      return false;
    }
  }

  /// <summary>
  /// Immutable summary of one tool list; unlike ToolBrief, it carries no CompilationMapping field
  /// marks and exposes the number only as Nr.
  /// </summary>
  [Serializable()]
  public sealed class ToolListBrief : IEquatable<ToolListBrief>, IStructuralEquatable
  {
    internal readonly int toolNumber;
    internal readonly String ident;
    internal readonly String descript;
    /// <summary>
    /// Exposed under the name Ncp.
    /// </summary>
    internal readonly String ncProgram;
    internal readonly String order;
    internal readonly FSharpOption<FSharpList<RCHistory>> rctoolLists;
    internal readonly DateTime? gdate;
    internal readonly DateTime? mdate;
    public int Nr
    {
      [DebuggerNonUserCode()]
      get
      {
        return toolNumber;
      }
    }

    public string Ident
    {
      [DebuggerNonUserCode()]
      get
      {
        return ident;
      }
    }

    public string Descript
    {
      [DebuggerNonUserCode()]
      get
      {
        return descript;
      }
    }

    public string Ncp
    {
      [DebuggerNonUserCode()]
      get
      {
        return ncProgram;
      }
    }

    public string Order
    {
      [DebuggerNonUserCode()]
      get
      {
        return order;
      }
    }

    public FSharpOption<FSharpList<RCHistory>> RctoolLists
    {
      [DebuggerNonUserCode()]
      get
      {
        return rctoolLists;
      }
    }

    public DateTime? Gdate
    {
      [DebuggerNonUserCode()]
      get
      {
        return gdate;
      }
    }

    public DateTime? Mdate
    {
      [DebuggerNonUserCode()]
      get
      {
        return mdate;
      }
    }

    /// <summary>
    /// As with ToolBrief, DynamicDependency keeps the members available to reflection after
    /// trimming; values are stored without validation.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ToolListBrief))]
    public ToolListBrief(int nr, String ident, String descript, String ncp, String order, FSharpOption<FSharpList<RCHistory>> rctoolLists, DateTime? gdate, DateTime? mdate)
    {
      this.toolNumber = nr;
      this.ident = ident;
      this.descript = descript;
      this.ncProgram = ncp;
      this.order = order;
      this.rctoolLists = rctoolLists;
      this.gdate = gdate;
      this.mdate = mdate;
    }

    /// <summary>
    /// Same structured "%+A" rendering as ToolBrief.
    /// </summary>
    override public string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ToolListBrief, string>>(new PrintfFormat<FSharpFunc<ToolListBrief, string>, Unit, string, string, ToolListBrief>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Hashing is delegated to Comparers.BriefEquality.HashToolListBrief with the given comparer.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null)
      {
        return Comparers.BriefEquality.HashToolListBrief(comp, this, null);
      }

      return 0;
    }

    /// <summary>
    /// Uses F#'s generic equality comparer as the default for the comparer-taking hash.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// With a comparer, the whole field comparison is left to EqualToolListBrief; no local checks
    /// run first, unlike ToolBrief's comparer overload.
    /// </summary>
    public bool Equals(ToolListBrief obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        return Comparers.BriefEquality.EqualToolListBrief(this, obj, comp, null);
      }
      else
      {
        return !(obj != null);
      }
    }

    /// <summary>
    /// A null argument or one of another type gives false before any fields are compared.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      ToolListBrief obj2 = obj as ToolListBrief;
      if (obj2 != null)
      {
        return Equals(obj2, comp);
      }

      return false;
    }

    /// <summary>
    /// Hides only RctoolLists, the property that holds the history entries.
    /// </summary>
    public static FSharpList<String> HiddenFields
    {
      get
      {
        return FSharpList<String>.Cons("RctoolLists", FSharpList<String>.Empty);
      }
    }

    /// <summary>
    /// Names the same two required properties as ToolBrief, ToolNumber then Mdate, in a new list on
    /// each read.
    /// </summary>
    public static FSharpList<String> RequiredFields
    {
      get
      {
        return FSharpList<String>.Cons("ToolNumber", FSharpList<String>.Cons("Mdate", FSharpList<String>.Empty));
      }
    }

    /// <summary>
    /// Compares all eight fields in declaration order and returns false at the first mismatch: the
    /// number, then ident, descript, ncProgram and order by ordinal string equality, then
    /// rctoolLists, gdate and mdate with F# generic equality. Example: two lists that differ only
    /// in Mdate pass seven checks and fail on the last.
    /// </summary>
    public bool Equals(ToolListBrief obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          if (toolNumber == obj.toolNumber)
          {
            if (string.Equals(ident, obj.ident))
            {
              if (string.Equals(descript, obj.descript))
              {
                if (string.Equals(ncProgram, obj.ncProgram))
                {
                  if (string.Equals(order, obj.order))
                  {
                    // Two None values count as equal; two Some lists are compared element by
                    // element using RCHistory's equality.
                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(rctoolLists, obj.rctoolLists))
                    {
                      // For nullable dates, two nulls are equal, while a null and a value are not.
                      if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(gdate, obj.gdate))
                      {
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(mdate, obj.mdate);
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

            return false;
          }

          return false;
        }

        return false;
      }
      else
      {
        return !(obj != null);
      }
    }

    /// <summary>
    /// Sends any ToolListBrief argument to the typed overload; null or another type gives false.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      ToolListBrief obj2 = obj as ToolListBrief;
      if (obj2 != null)
      {
        return Equals(obj2);
      }

      return false;
    }
  }
}
