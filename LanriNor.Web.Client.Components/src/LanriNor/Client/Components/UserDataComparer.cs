using System;
using System.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Client.Components;

// The field-by-field ordering of UserDataConfig (Components.Document.cs), missing from the first
// commit; kept in the closures' namespace its caller names.
namespace RenderFragments
{
  internal static class UserDataComparer
  {
    /// <summary>Id, label, user, data, then update time, each in turn.</summary>
    internal static int CompareUserData(UserDataConfig x, UserDataConfig y, Unit unitVar) =>
      CompareUserDataWith(LanguagePrimitives.GenericComparer, x, y, unitVar);

    /// <summary>As CompareUserData; comp orders the optional user id.</summary>
    internal static int CompareUserDataWith(IComparer comp, UserDataConfig x, UserDataConfig y, Unit unitVar)
    {
      int c = x.RowId.CompareTo(y.RowId);
      if (c != 0) return c;
      c = string.CompareOrdinal(x.LabelText, y.LabelText);
      if (c != 0) return c;
      c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, x.UserIdOption, y.UserIdOption);
      if (c != 0) return c;
      c = string.CompareOrdinal(x.DataText, y.DataText);
      if (c != 0) return c;
      return x.UpdatedAt.CompareTo(y.UpdatedAt);
    }
  }
}
