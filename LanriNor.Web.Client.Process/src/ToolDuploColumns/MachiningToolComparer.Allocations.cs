using System.Collections;
using LanriNor.Client.Process.MachiningToolLean;
using Microsoft.FSharp.Core;

namespace ToolDuploColumns {
  internal static partial class MachiningToolComparer {
    /// <summary>
    /// The rest of Allocation's order after the offload flag: place, current copy, offload
    /// location, needed tool and needed copy, in field order (None before Some).
    /// </summary>
    internal static int CompareAllocationsWithComparer (IComparer comp, Allocation @this, Allocation obj, Unit unitVar) {
      var num = CompareOption(comp, @this.place, obj.place);
      if (num != 0) return num;
      num = CompareOption(comp, @this.currentToolDuplo, obj.currentToolDuplo);
      if (num != 0) return num;
      num = CompareOption(comp, @this.offloadLocationId, obj.offloadLocationId);
      if (num != 0) return num;
      num = CompareOption(comp, @this.neededTool, obj.neededTool);
      if (num != 0) return num;
      return CompareOption(comp, @this.neededToolDuplo, obj.neededToolDuplo);
    }

    internal static int CompareAllocations (Allocation @this, Allocation obj, Unit unitVar) =>
      CompareAllocationsWithComparer(LanguagePrimitives.GenericComparer, @this, obj, unitVar);

  }
}
