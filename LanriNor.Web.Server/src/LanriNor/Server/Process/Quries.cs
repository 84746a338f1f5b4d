/*
 * Collects location ids by following UpLocationId links downward, with one child query per visited
 * location. Both methods list direct children, then each child's subtree; getLocationsIds also
 * puts the start id first. With root 1, children 2 and 3, and 4 under 2, they give [2;3;4] and
 * [1;2;3;4].
 */
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using LanriNor.Data;

namespace LanriNor.Server.Process;

public static partial class Quries {
  internal static FSharpList<int> getSubLocationIds(WTDataContext db, int locId) {
    // Skipping the row's own id stops a location recorded as its own parent from recursing into
    // itself.
    var childIds = db.Locations.Where(location => location.LocationId != locId && location.UpLocationId == locId).Select(location => location.LocationId).ToList();
    FSharpList<int> subIds = SeqModule.ToList(childIds);
    FSharpList<FSharpList<int>> nestedIds = ListModule.Map(FSharpFunc<int, FSharpList<int>>.FromConverter(childId => getSubLocationIds(db, childId)), subIds);
    return Operators.op_Append(subIds, ListModule.Concat(nestedIds));
  }
  
  public static FSharpList<int> getLocationsIds(WTDataContext db, int id) {
    var childIds = db.Locations.Where(location => location.LocationId != id && location.UpLocationId == id).Select(entity => entity.LocationId).ToList();
    var collector = new ListCollector<int>();
    collector.Add(id);
    collector.AddMany(SeqModule.ToList(childIds));
    // Distinct keeps each id's first occurrence, so the start, children, subtrees order is kept.
    return ListModule.Distinct(collector.AddManyAndClose(SeqModule.Concat<FSharpList<int>, int>(SeqModule.Map(FSharpFunc<int, FSharpList<int>>.FromConverter(childId => getLocationsIds(db, childId)), childIds))));
  }
}
