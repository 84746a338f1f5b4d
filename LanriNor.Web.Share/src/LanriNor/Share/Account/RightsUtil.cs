using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace LanriNor.Share.Account
{

public static partial class RightsUtil
{
  /// <summary>
  /// The name a right is stored under: the first SystemRight name declared for its value. The
  /// names other parts use share the value of a stored right and are declared after it, so
  /// storedName(SystemRight.ToolReadDuplos) is "PCS_Duplos_R"; Enum.ToString may give either name.
  /// </summary>
  public static string storedName(SystemRight r)
  {
    string name;
    return StoredNames.TryGetValue(r, out name) ? name : r.ToString();
  }

  /// <summary>
  /// The user holds every right of the list (List.forall, so an empty list gives true).
  /// </summary>
  [CompilationArgumentCounts(new int[] {1, 1})]
  public static bool hasRights(FSharpList<SystemRight> rights, IEnumerable<AppUserRights> userRights)
  {
    return new RightsUtil.RequiredRightsMatcher(rights).Invoke(userRights);
  }

  [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
  internal static readonly Dictionary<SystemRight, string> StoredNames = BuildStoredNames();

  private static Dictionary<SystemRight, string> BuildStoredNames()
  {
    // Fields come back in declaration order, so the first name seen for a value is the stored one.
    Dictionary<SystemRight, string> names = new Dictionary<SystemRight, string>();
    foreach (FieldInfo field in typeof(SystemRight).GetFields(BindingFlags.Public | BindingFlags.Static))
    {
      SystemRight value = (SystemRight)field.GetValue(null);
      if (!names.ContainsKey(value))
        names.Add(value, field.Name);
    }
    return names;
  }

  internal sealed partial class CandidateRightsMatcher
  {
    public override bool Invoke(SystemRight r)
    {
      return RightsUtil.checkRightExist(this.userRights, r);
    }
  }

  internal sealed partial class PredicateWrapper
  {
    public override bool Invoke(SystemRight r)
    {
      return this.func1.Invoke(r);
    }
  }

  internal sealed partial class AnyRightMatcher
  {
    public override bool Invoke(SystemRight r)
    {
      return RightsUtil.checkRightExist(this.userRights, r);
    }
  }

  internal sealed partial class RequiredRightsMatcher
  {
    public override bool Invoke(IEnumerable<AppUserRights> userRights)
    {
      return SeqModule.ForAll<SystemRight>(new RightsUtil.PredicateWrapper(new RightsUtil.CandidateRightsMatcher(userRights)), this.rights);
    }
  }
}
}
