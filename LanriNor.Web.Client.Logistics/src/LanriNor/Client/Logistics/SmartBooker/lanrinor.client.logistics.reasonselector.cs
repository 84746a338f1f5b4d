/*
 * Exposes reasonSelector, which wraps the dialog builders as a single node fragment, along with
 * the list lookup that the input handler uses to skip reasons already present.
 */
using System;
using Fun.Blazor;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Logistics.SmartBooker
{
  [AutoOpen]
  [CompilationMapping(SourceConstructFlags.Module)]
  public static partial class ReasonSelector
  {
    /// <summary>
    /// Walks the list from its head and returns true at the first entry equal to x by ordinal
    /// comparison. It returns false when the end of the list is reached, so an empty list gives
    /// false.
    /// </summary>
    internal static bool ContainsReason<T>(string x, T e, FSharpList<string> xs1)
    {
      while (true)
      {
        if (xs1.TailOrNull != null)
        {

        }
        else
        {
          return false;
        }

        FSharpList<string> xs = xs1;
        FSharpList<string> xs_tail = xs.TailOrNull;
        string x_ = xs.HeadOrDefault;
        if (string.Equals(x, x_))
        {
          return true;
        }

        string s = x;
        T rarg = e;
        xs1 = xs_tail;
        e = rarg;
        x = s;
      }
    }

    [CompilationArgumentCounts(new int[] {1, 1})]
    public static Fun.Blazor.NodeRenderFragment reasonSelector(FSharpFunc<string,Unit> onSelect, FSharpFunc<Unit,Unit> onClose)
    {
      return new NodeRenderFragment(new ReasonSelector.DIReasonSelectorBuilder(onSelect, onClose).Invoke);
    }
  }
}
