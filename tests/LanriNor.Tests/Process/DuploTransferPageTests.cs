using System;
using System.Linq;
using Bunit;
using LanriNor.Client.Process.DuplicatesTransfer;
using LanriNor.Share.Process;
using LanriNor.Tests.ClientShare;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Xunit;

namespace LanriNor.Tests.Process;

/// The scanner transfer page over the server: the seed's copy 1 of tool 1001 (in the tool crib)
/// carries the scanned code "D-1001-1"; the target is the machine "DMU 50" or one of its places.
public class DuploTransferPageTests : LocationServerContext
{
   const string Code = "D-1001-1";

   MlocationDetail Mill()
   {
      var (id, typeId) = Db(db => db.Locations.Where(l => l.Name == "DMU 50").Select(l => ValueTuple.Create(l.LocationId, l.LocationTypeId)).Single());
      Db(db => db.ToolDuplos.Single(d => d.ToolNr == 1001 && d.DuploNr == 1).UniqueText = Code);
      return new MlocationDetail(id, 0, "DMU 50", null, typeId, new LocationType(typeId, "Machine"), null);
   }

   /// Where the copy lies on the server: (location, place).
   (int, int?) Copy(int toolNr) => Db(db => db.ToolDuplos.Where(d => d.ToolNr == toolNr && d.DuploNr == 1).Select(d => ValueTuple.Create(d.CurLoc, d.CurPlace)).Single());

   // A scanned code moves that copy to the chosen machine and logs it; an unknown code logs a
   // failure and moves nothing.
   [Fact]
   public void Scanned_copy_is_moved_to_the_target_and_logged()
   {
      var mill = Mill();
      var other = Copy(1002);
      var cut = Render<NodeHost>(p => p.Add(x => x.Node,
         Page2.page2(FSharpList<MlocationDetail>.Cons(mill, FSharpList<MlocationDetail>.Empty), SelectedTarget.NewLocation(mill))));

      cut.Find("input").Change(Code);
      cut.WaitForAssertion(() => Assert.Equal("1001-1 -> DMU 50", cut.Find(".mud-success-text").TextContent), TimeSpan.FromSeconds(30));
      Assert.Equal(mill.LocationId, Copy(1001).Item1);

      cut.Find("input").Change("nothing");
      cut.WaitForAssertion(() => Assert.Contains("nothing", cut.Find(".mud-error-text").TextContent), TimeSpan.FromSeconds(30));
      Assert.Equal(mill.LocationId, Copy(1001).Item1);
      Assert.Equal(other, Copy(1002));
   }

   // A place target sends the place (not its location) and logs the place by its name, or by its
   // dimensions when it has none.
   [Theory]
   [InlineData("T1", "1001-1 -> T1")]
   [InlineData(null, "1001-1 -> 1/2/3")]
   public void A_place_target_moves_the_copy_into_that_place(string name, string logged)
   {
      var mill = Mill();
      var row = Db(db =>
      {
         var named = db.LocationPlaces.SingleOrDefault(p => p.LocationId == mill.LocationId && p.Name == name);
         if (named != null)
            return named;
         var unnamed = new LanriNor.Data.LocationPlaces { LocationId = mill.LocationId, Dim1 = 1, Dim2 = 2, Dim3 = 3, Name = null };
         db.LocationPlaces.Add(unnamed);
         return unnamed;
      });
      var place = new LocationPlace(row.Id, row.LocationId, row.Dim1, row.Dim2, row.Dim3,
         row.Name == null ? null : FSharpOption<string>.Some(row.Name), 0, 0, FSharpList<IntPair<int, int>>.Empty);
      var cut = Render<NodeHost>(p => p.Add(x => x.Node,
         Page2.page2(FSharpList<MlocationDetail>.Cons(mill, FSharpList<MlocationDetail>.Empty), SelectedTarget.NewPlace(place))));

      cut.Find("input").Change(Code);

      cut.WaitForAssertion(() => Assert.Equal(logged, cut.Find(".mud-success-text").TextContent), TimeSpan.FromSeconds(30));
      Assert.Equal((mill.LocationId, (int?)row.Id), Copy(1001));
   }
}
