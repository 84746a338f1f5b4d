/*
 * Keeps the position numbers of a tool's list links dense and in order. Removing a link takes it
 * out of the in-memory list and the tool database's ToolList set, then renumbers the remaining
 * links from zero in list order through PositionAssigner. NextPosition picks the slot after the
 * current highest position, using ToolListPositionComparer to sort in descending order. The
 * Task-returning methods complete synchronously with an Ok result.
 */
namespace StateMachines {
  internal static partial class ToolListOperations {
    /// <summary>
    /// Renumbers every link to its zero-based index in the list's current order, so positions [3,
    /// 7, 9] become [0, 1, 2].
    /// </summary>
    internal static void AssignPositions(
      global::System.Collections.Generic.List<global::LanriNor.Data.ToolList> links,
      global::Microsoft.FSharp.Core.Unit unitVar0)
    {
      global::Microsoft.FSharp.Collections.SeqModule.IterateIndexed<global::LanriNor.Data.ToolList>(ToolListOperations.PositionAssigner.Instance,
        links);
    }
    internal static global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Core.Unit, global::LanriNor.Server.ControllerExtensions.ResponseError<string>>> RemoveToolLink(
      global::LanriNor.Server.Tool.AddUpdateOrRemoveAssemblyFromToolListHandler handler,
      global::System.Collections.Generic.List<global::LanriNor.Data.ToolList> links,
      global::LanriNor.Data.ToolList link,
      global::Microsoft.FSharp.Core.Unit unitVar)
    {
      // The link is removed from both the working list and the database set, so the renumbering
      // below skips it while the database still sees it deleted.
      links.Remove(link);
      handler.toolDb.ToolList.Remove(link);
      // Renumbering after removal closes the gap, so a later NextPosition call returns the link
      // count rather than a number past a hole.
      ToolListOperations.AssignPositions(links, null);
      return global::System.Threading.Tasks.Task.FromResult<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Core.Unit, global::LanriNor.Server.ControllerExtensions.ResponseError<string>>>(global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Core.Unit, global::LanriNor.Server.ControllerExtensions.ResponseError<string>>.NewOk(
        null));
    }
    /// <summary>
    /// Returns one more than the highest Pos in the list, or 0 when the list is empty.
    /// </summary>
    internal static short NextPosition(
      global::System.Collections.Generic.List<global::LanriNor.Data.ToolList> links,
      global::Microsoft.FSharp.Core.Unit unitVar0)
    {
      global::Microsoft.FSharp.Core.FSharpOption<short> fsharpOption;
      global::System.Collections.Generic.IEnumerable<global::LanriNor.Data.ToolList> source = links;
      if (source == null)
        throw new global::System.ArgumentNullException(nameof (source));
      // Because the comparer sorts in descending order, the head is the link with the highest Pos,
      // whatever the list order is.
      global::Microsoft.FSharp.Core.FSharpOption<global::LanriNor.Data.ToolList> option =
        global::Microsoft.FSharp.Collections.SeqModule.TryHead<global::LanriNor.Data.ToolList>(
          global::Microsoft.FSharp.Collections.SeqModule.SortWith<global::LanriNor.Data.ToolList>(ToolListOperations.ToolListPositionComparer.Instance, source));
      if (option != null)
      {
        global::LanriNor.Data.ToolList toolList = option.Value;
        short num = toolList.Pos;
        // Positions 0, 4 and 2 give a head of 4, so this returns 5; a head of 32767 wraps to
        // -32768 through the short cast.
        fsharpOption = global::Microsoft.FSharp.Core.FSharpOption<short>.Some((short) (num + 1));
      }
      else
        fsharpOption = null;
      // An empty list gives no head, so numbering starts at 0.
      if (fsharpOption == null)
        return 0;
      return fsharpOption.Value;
    }
    internal static global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Core.Unit, global::LanriNor.Server.ControllerExtensions.ResponseError<string>>> TryMovePositionDown(
      global::LanriNor.Share.Tool.ToolListToolUpdateDto info,
      global::LanriNor.Data.ToolList link,
      global::Microsoft.FSharp.Core.Unit unitVar)
    {
      // The update is passed to ApplyToolUpdate only when MovePosDown is null; otherwise nothing
      // is changed and Ok is returned.
      if (info.MovePosDown == null)
        return ToolListOperations.ApplyToolUpdate(info, link, null);
      return global::System.Threading.Tasks.Task.FromResult<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Core.Unit, global::LanriNor.Server.ControllerExtensions.ResponseError<string>>>(global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Core.Unit, global::LanriNor.Server.ControllerExtensions.ResponseError<string>>.NewOk(
        null));
    }

    /// <summary>
    /// Per-index callback for SeqModule.IterateIndexed, shared as one stateless instance.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PositionAssigner : 
      global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, global::LanriNor.Data.ToolList, global::Microsoft.FSharp.Core.Unit>
    {
      internal static readonly ToolListOperations.PositionAssigner Instance = new ToolListOperations.PositionAssigner();

      public override global::Microsoft.FSharp.Core.Unit Invoke(
        int index,
        global::LanriNor.Data.ToolList link)
      {
        // The index is cast to short, so a list longer than 32767 entries would wrap to negative
        // positions.
        link.Pos = (short) index;
        return null;
      }
    }

    [global::System.Serializable]
    internal sealed class ToolListPositionComparer : 
      global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::LanriNor.Data.ToolList, global::LanriNor.Data.ToolList, int>
    {
      internal static readonly ToolListOperations.ToolListPositionComparer Instance = new ToolListOperations.ToolListPositionComparer();

      public override int Invoke(global::LanriNor.Data.ToolList a, global::LanriNor.Data.ToolList b)
      {
        short pos = b.Pos;
        short num = a.Pos;
        // Gives 1 when b.Pos exceeds a.Pos, -1 when it is lower and 0 when equal: a=2 and b=5
        // gives 1, so a sorts after b.
        return (pos > num ? 1 : 0) - (pos < num ? 1 : 0);
      }
    }
  }
}
