/*
 * An immutable settings record for the smart booker. The constructor replaces a null list or null
 * sounds with defaults. Equality is field-wise and hashing follows the F# record scheme; no
 * ordering is defined.
 */
namespace LanriNor.Client.Logistics.SmartBooker;

using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

/// <summary>
/// The smart booker's shared settings (config key "smartbooker-general-config"): the cost centres of
/// each site, the sounds, the IFH and one-assembly switches, whether a user must be picked, and the
/// logout timeout in seconds.
/// </summary>
[Serializable, CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class GeneralConfig : IEquatable<GeneralConfig>, IStructuralEquatable
{
  /// <summary>
  /// Never null once constructed, because the constructor replaces null with the empty list.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpList<SiteCostCenterConfig> siteCostCenterConfigs;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal Sounds sounds;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal bool noSound;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal bool requireSelectUser;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal bool enableOneAssemblyOrToolListTransact;
  /// <summary>
  /// The logout timeout in seconds, exposed as LogoutTimeOut.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal int timeout;

  [CompilationMapping(SourceConstructFlags.Field, 0)]
  public FSharpList<SiteCostCenterConfig> SiteCostCenterConfig => siteCostCenterConfigs;
  [CompilationMapping(SourceConstructFlags.Field, 1)]
  public Sounds Sounds => sounds;
  [CompilationMapping(SourceConstructFlags.Field, 2)]
  public bool NoSound => noSound;
  [CompilationMapping(SourceConstructFlags.Field, 3)]
  public bool RequireSelectUser => requireSelectUser;
  [CompilationMapping(SourceConstructFlags.Field, 4)]
  public bool EnableOneAssemblyOrToolListTransact => enableOneAssemblyOrToolListTransact;
  [CompilationMapping(SourceConstructFlags.Field, 5)]
  public int LogoutTimeOut => timeout;

  public GeneralConfig(FSharpList<SiteCostCenterConfig> siteCostCenterConfig, Sounds sounds, bool noSound, bool requireSelectUser, bool enableOneAssemblyOrToolListTransact, int logoutTimeOut)
  {
    // Replacing nulls here lets Equals and GetHashCode call into sounds and the list without null
    // checks.
    this.siteCostCenterConfigs = siteCostCenterConfig ?? FSharpList<SiteCostCenterConfig>.Empty;
    // A null sounds value falls back to Sounds.DefaultValue.
    this.sounds = sounds ?? Sounds.DefaultValue;
    this.noSound = noSound;
    this.requireSelectUser = requireSelectUser;
    this.enableOneAssemblyOrToolListTransact = enableOneAssemblyOrToolListTransact;
    this.timeout = logoutTimeOut;
  }

  /// <summary>No site configured, default sounds, no user required, logout after 60 seconds.</summary>
  public static GeneralConfig DefaultValue => new(FSharpList<SiteCostCenterConfig>.Empty, Sounds.DefaultValue, false, false, false, 60);

  public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<GeneralConfig, string>, Unit, string, string, GeneralConfig>("%+A")).Invoke(this);

  /// <summary>
  /// Mixing starts with timeout and ends with the site list, and a bool counts as 0 or 1. With
  /// timeout 60 the first step gives -1640531527 + 60 = -1640531467. Unlike the history records, no
  /// constant is added after the last step.
  /// </summary>
  public int GetHashCode(IEqualityComparer comp)
  {
    int num = 0;
    num = -1640531527 + (timeout + (num << 6) + (num >> 2));
    num = -1640531527 + ((enableOneAssemblyOrToolListTransact ? 1 : 0) + (num << 6) + (num >> 2));
    num = -1640531527 + ((requireSelectUser ? 1 : 0) + (num << 6) + (num >> 2));
    num = -1640531527 + ((noSound ? 1 : 0) + (num << 6) + (num >> 2));
    num = -1640531527 + (sounds.GetHashCode(comp) + (num << 6) + (num >> 2));
    num = -1640531527 + (comp.GetHashCode(siteCostCenterConfigs) + (num << 6) + (num >> 2));
    return num;
  }
  public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  /// <summary>
  /// comp is ignored; the check is always the field-wise one below.
  /// </summary>
  public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as GeneralConfig);
  /// <summary>
  /// The site list uses F# structural equality and the sounds use their own Equals; the plain
  /// fields follow.
  /// </summary>
  public bool Equals(GeneralConfig obj) =>
    obj != null
    && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(siteCostCenterConfigs, obj.siteCostCenterConfigs)
    && sounds.Equals(obj.sounds)
    && noSound == obj.noSound
    && requireSelectUser == obj.requireSelectUser
    && enableOneAssemblyOrToolListTransact == obj.enableOneAssemblyOrToolListTransact
    && timeout == obj.timeout;
  public sealed override bool Equals(object obj) => Equals(obj as GeneralConfig);
}
