/*
 * Supplies ready-made F# function values for use as defaults: a handler that takes an optional
 * MlocationDetail and does nothing, and two predicates that accept every MlocationDetail. Each
 * class is used through its single shared static Instance.
 */
using System;
using System.Diagnostics;
using LanriNor.Share.Process;
using Microsoft.FSharp.Core;

namespace ToolDuploColumns;

static class DefaultFunctions
{
  [Serializable]
  internal sealed class NoOpHandler : FSharpFunc<FSharpOption<MlocationDetail>, Unit>
  {
    [DebuggerNonUserCode]
    internal NoOpHandler()
    {
    }

    public override Unit Invoke(FSharpOption<MlocationDetail> _arg1)
    {
      // F# represents the unit value as null, so returning null is the unit result.
      return null;
    }

    internal static readonly NoOpHandler Instance = new global::ToolDuploColumns.DefaultFunctions.NoOpHandler();
  }

  [Serializable]
  internal sealed class AcceptAllDetails : FSharpFunc<MlocationDetail, bool>
  {
    [DebuggerNonUserCode]
    internal AcceptAllDetails()
    {
    }

    public override bool Invoke(MlocationDetail _arg1)
    {
      return true;
    }

    internal static readonly AcceptAllDetails Instance = new global::ToolDuploColumns.DefaultFunctions.AcceptAllDetails();
  }

  [Serializable]
  internal sealed class AcceptAllDetailsSecond : FSharpFunc<MlocationDetail, bool>
  {
    [DebuggerNonUserCode]
    internal AcceptAllDetailsSecond()
    {
    }

    /// <summary>
    /// Behaves exactly like AcceptAllDetails but is a separate class with its own Instance.
    /// </summary>
    public override bool Invoke(MlocationDetail _arg2)
    {
      return true;
    }

    internal static readonly AcceptAllDetailsSecond Instance = new global::ToolDuploColumns.DefaultFunctions.AcceptAllDetailsSecond();
  }
}
