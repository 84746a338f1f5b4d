/*
 * Builds OData query pieces for places and locations once, in the static constructor. The expand
 * contexts carry nested expand queries made by Expand, while the builders and the parameterless
 * contexts are built with no arguments. The two selector expressions name the Location and
 * UpLocation navigations. Both expand contexts reuse the same UpLocation list.
 */
using System;
using System.Linq.Expressions;
using Fun.OData.Query;
using Fun.OData.Query.DslCE;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Client.Process.MachiningToolLean;

namespace g.o.Client.Process.MachiningToolLean;

/// <summary>
/// Storage of the planner hooks' module values (missing from the first commit; written from their
/// readers in MachiningToolLean/Hooks.cs): the places come with their location (and its upper
/// location), the locations with their upper location.
/// </summary>
static class Hooks
{
  internal static readonly ODataQueryContext<LocationPlace> LocationPlaceExpandContext;
  internal static readonly ODataQueryBuilder<LocationPlace> LocationPlaceQueryBuilder;
  internal static readonly ODataQueryContext<LocationPlace> LocationPlaceQueryContext;
  internal static readonly Expression<Func<LocationPlace, Location>> LocationPlaceToLocationExpression;
  internal static readonly ODataQueryContext<Location> LocationExpandContext;
  internal static readonly ODataQueryBuilder<Location> LocationQueryBuilder;
  internal static readonly ODataQueryContext<Location> LocationQueryContext;
  internal static readonly Expression<Func<Location, FSharpOption<Location>>> LocationOptionalSelector;

  /// <summary>
  /// Wraps one navigation name and its nested queries in a single-item ExpandEx query; an empty
  /// nested list expands only that navigation.
  /// </summary>
  static Query Expand(string name, FSharpList<Query> nested) =>
    Query.NewExpandEx(ListModule.Singleton(new Tuple<string, FSharpList<Query>>(name, nested)));

  static Hooks()
  {
    LocationPlaceToLocationExpression = x => x.Location;
    LocationOptionalSelector = x => x.UpLocation;
    // Shared by the place context, as the nested expand under Location, and by the location
    // context, as its top level; editing it changes both.
    FSharpList<Query> upLocation = ListModule.Singleton(Expand("UpLocation", FSharpList<Query>.Empty));
    LocationPlaceExpandContext = new ODataQueryContext<LocationPlace>(ListModule.Singleton(Expand("Location", upLocation)));
    LocationPlaceQueryBuilder = new ODataQueryBuilder<LocationPlace>();
    LocationPlaceQueryContext = new ODataQueryContext<LocationPlace>();
    LocationExpandContext = new ODataQueryContext<Location>(upLocation);
    LocationQueryBuilder = new ODataQueryBuilder<Location>();
    LocationQueryContext = new ODataQueryContext<Location>();
  }
}
