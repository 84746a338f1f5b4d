/*
 * SiteCostCenterConfig is an immutable per-site record holding a site number, seven integer cost
 * centers and an optional IFH flag. create seeds a record for a site with every cost center set to
 * -1 and no flag. Ordering compares SiteNr directly and passes ties to RecordComparers helpers.
 * Equality and hashing are delegated entirely to those helpers, with the comparer passed on where
 * one is supplied.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Logistics.SmartBooker;

[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class SiteCostCenterConfig : System.IEquatable<LanriNor.Client.Logistics.SmartBooker.SiteCostCenterConfig>, System.Collections.IStructuralEquatable, System.IComparable<LanriNor.Client.Logistics.SmartBooker.SiteCostCenterConfig>, System.IComparable, System.Collections.IStructuralComparable
{
  /// <summary>
  /// For example, create(12) gives SiteNr 12, CostCenterIFH -1 and all six other cost centers -1.
  /// Its null argument becomes EnableIFH, which is F#'s None for an option.
  /// </summary>
  public static LanriNor.Client.Logistics.SmartBooker.SiteCostCenterConfig create(int siteNr)
  {
    return new LanriNor.Client.Logistics.SmartBooker.SiteCostCenterConfig(siteNr, -1, -1, -1, -1, -1, -1, null, -1);
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal int siteNr;

  [CompilationMapping(SourceConstructFlags.Field, 0)]
  public int SiteNr
  {
    [DebuggerNonUserCode]
    get
    {
      return this.siteNr;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal int costCenterSpent;

  [CompilationMapping(SourceConstructFlags.Field, 1)]
  public int CostCenterSpent
  {
    [DebuggerNonUserCode]
    get
    {
      return this.costCenterSpent;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal int costCenterScrap;

  [CompilationMapping(SourceConstructFlags.Field, 2)]
  public int CostCenterScrap
  {
    [DebuggerNonUserCode]
    get
    {
      return this.costCenterScrap;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal int costCenterToolStore;

  [CompilationMapping(SourceConstructFlags.Field, 3)]
  public int CostCenterToolStore
  {
    [DebuggerNonUserCode]
    get
    {
      return this.costCenterToolStore;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal int costCenterRackStore;

  [CompilationMapping(SourceConstructFlags.Field, 4)]
  public int CostCenterRackStore
  {
    [DebuggerNonUserCode]
    get
    {
      return this.costCenterRackStore;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal int costCenterInspection;

  [CompilationMapping(SourceConstructFlags.Field, 5)]
  public int CostCenterInspection
  {
    [DebuggerNonUserCode]
    get
    {
      return this.costCenterInspection;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal int costCenterNotBookable;

  [CompilationMapping(SourceConstructFlags.Field, 6)]
  public int CostCenterNotBookable
  {
    [DebuggerNonUserCode]
    get
    {
      return this.costCenterNotBookable;
    }
  }

  /// <summary>
  /// As an FSharpOption, null here means None, so check for null or IsSome before reading Value.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpOption<bool> enableIfh;

  [CompilationMapping(SourceConstructFlags.Field, 7)]
  public FSharpOption<bool> EnableIFH
  {
    [DebuggerNonUserCode]
    get
    {
      return this.enableIfh;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal int costCenterIfh;

  [CompilationMapping(SourceConstructFlags.Field, 8)]
  public int CostCenterIFH
  {
    [DebuggerNonUserCode]
    get
    {
      return this.costCenterIfh;
    }
  }

  [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LanriNor.Client.Logistics.SmartBooker.SiteCostCenterConfig))]
  public SiteCostCenterConfig(int siteNr, int costCenterSpent, int costCenterScrap, int costCenterToolStore, int costCenterRackStore, int costCenterInspection, int costCenterNotBookable, FSharpOption<bool> enableIFH, int costCenterIFH)
  {
    this.siteNr = siteNr;
    this.costCenterSpent = costCenterSpent;
    this.costCenterScrap = costCenterScrap;
    this.costCenterToolStore = costCenterToolStore;
    this.costCenterRackStore = costCenterRackStore;
    this.costCenterInspection = costCenterInspection;
    this.costCenterNotBookable = costCenterNotBookable;
    this.enableIfh = enableIFH;
    this.costCenterIfh = costCenterIFH;
  }

  /// <summary>
  /// Prints the record with field names, using F#'s "%+A" format.
  /// </summary>
  public override string ToString()
  {
    return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LanriNor.Client.Logistics.SmartBooker.SiteCostCenterConfig, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<LanriNor.Client.Logistics.SmartBooker.SiteCostCenterConfig, string>, Microsoft.FSharp.Core.Unit, string, string, LanriNor.Client.Logistics.SmartBooker.SiteCostCenterConfig>("%+A")).Invoke(this);
  }

  /// <summary>
  /// The cast throws for a non-SiteCostCenterConfig object; null reaches the null branches of
  /// CompareTo.
  /// </summary>
  public int CompareTo(object obj)
  {
    return this.CompareTo((LanriNor.Client.Logistics.SmartBooker.SiteCostCenterConfig)obj);
  }

  /// <summary>
  /// Compares SiteNr first. For example, site 3 against site 7 returns a negative value at once and
  /// never calls the helper. Only equal site numbers pass both records on to
  /// CompareSiteCostCenterConfigs.
  /// </summary>
  public int CompareTo(LanriNor.Client.Logistics.SmartBooker.SiteCostCenterConfig obj)
  {
    if (this != null)
    {
      // When obj is null, a non-null record sorts after it and 1 is returned.
      if (obj != null)
      {
        int siteNr = this.siteNr;
        int num = obj.siteNr;
        int num2 = global::System.Collections.Generic.Comparer<int>.Default.Compare(siteNr, num);
        if (num2 < 0)
        {
          return num2;
        }
        else if (num2 > 0)
        {
          return num2;
        }
        else
        {
          LanriNor.Client.Logistics.SmartBooker.SiteCostCenterConfig siteCostCenterConfig = this;
          LanriNor.Client.Logistics.SmartBooker.SiteCostCenterConfig obj2 = obj;
          return global::App.Ordering.CostCenterViews.RecordComparers.CompareSiteCostCenterConfigs(siteCostCenterConfig, obj2, null);
        }
      }
      else
        return 1;
    }
    else if (obj != null)
    {
      return -1;
    }
    else
    {
      return 0;
    }
  }

  /// <summary>
  /// Matches CompareTo(SiteCostCenterConfig), but passes comp to the helper on a SiteNr tie. The
  /// cast runs before the null check, so null still works but an object of another type throws.
  /// </summary>
  public int CompareTo(object obj, global::System.Collections.IComparer comp)
  {
    LanriNor.Client.Logistics.SmartBooker.SiteCostCenterConfig siteCostCenterConfig = (LanriNor.Client.Logistics.SmartBooker.SiteCostCenterConfig)obj;
    if (this != null)
    {
      if (obj != null)
      {
        int siteNr = this.siteNr;
        int num = siteCostCenterConfig.siteNr;
        int num2 = global::System.Collections.Generic.Comparer<int>.Default.Compare(siteNr, num);
        if (num2 < 0)
        {
          return num2;
        }
        else if (num2 > 0)
        {
          return num2;
        }
        else
        {
          LanriNor.Client.Logistics.SmartBooker.SiteCostCenterConfig siteCostCenterConfig2 = this;
          LanriNor.Client.Logistics.SmartBooker.SiteCostCenterConfig obj2 = siteCostCenterConfig;
          return global::App.Ordering.CostCenterViews.RecordComparers.CompareSiteCostCenterConfigsWith(comp, siteCostCenterConfig2, obj2, null);
        }
      }
      else
        return 1;
    }
    else if (obj != null)
    {
      return -1;
    }
    else
    {
      return 0;
    }
  }

  /// <summary>
  /// The whole hash, comp included, comes from HashSiteCostCenterConfig; the branch returning 0 is
  /// never reached from an instance call.
  /// </summary>
  public int GetHashCode(global::System.Collections.IEqualityComparer comp)
  {
    if (this != null)
    {
      return global::App.Ordering.CostCenterViews.RecordComparers.HashSiteCostCenterConfig(comp, this, null);
    }
    else
    {
      return 0;
    }
  }

  /// <summary>
  /// Uses F#'s generic equality comparer, so it is consistent with the structural overload.
  /// </summary>
  public sealed override int GetHashCode()
  {
    return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  }

  /// <summary>
  /// Returns false for null or for another type before the typed overload runs.
  /// </summary>
  public sealed override bool Equals(object obj)
  {
    LanriNor.Client.Logistics.SmartBooker.SiteCostCenterConfig other = obj as LanriNor.Client.Logistics.SmartBooker.SiteCostCenterConfig;
    if (other != null)
    {
      return this.Equals(other);
    }
    else
    {
      return false;
    }
  }

  /// <summary>
  /// obj is passed on without a null check, so a null argument reaches
  /// EqualSiteCostCenterConfigsDefault.
  /// </summary>
  public bool Equals(LanriNor.Client.Logistics.SmartBooker.SiteCostCenterConfig obj)
  {
    if (this != null)
    {
      return global::App.Ordering.CostCenterViews.RecordComparers.EqualSiteCostCenterConfigsDefault(this, obj, null);
    }
    else
    {
      return obj == null;
    }
  }

  /// <summary>
  /// Unlike the overload without comp, a null obj returns false here before the helper is called.
  /// </summary>
  public bool Equals(LanriNor.Client.Logistics.SmartBooker.SiteCostCenterConfig obj, global::System.Collections.IEqualityComparer comp)
  {
    if (this != null)
    {
      if (obj != null)
      {
        return global::App.Ordering.CostCenterViews.RecordComparers.EqualSiteCostCenterConfigs(this, obj, comp, null);
      }
      else
        return false;
    }
    else
    {
      return obj == null;
    }
  }

  /// <summary>
  /// Returns false for a non-matching type; otherwise it passes comp on to the typed overload.
  /// </summary>
  public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
  {
    LanriNor.Client.Logistics.SmartBooker.SiteCostCenterConfig other = obj as LanriNor.Client.Logistics.SmartBooker.SiteCostCenterConfig;
    if (other != null)
    {
      return this.Equals(other, comp);
    }
    else
    {
      return false;
    }
  }
}
