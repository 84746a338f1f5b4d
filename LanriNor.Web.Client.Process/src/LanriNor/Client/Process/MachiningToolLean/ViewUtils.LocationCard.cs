/*
 * Renders one location's card as an adaptive fragment. LocationHookState reads the client's
 * location list through Hooks_AppBasic.LocationsHook and maps its loading state to a (list, flag)
 * pair, with the empty list as the default. It then binds LocationAdaptiveFactory over that pair,
 * so the card is rebuilt whenever the list changes. The factory looks up locationId in the list
 * and returns either the placeholder fragment or a styled div holding the location's name.
 */
using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Css.Internal;
using Fun.Result;
using LanriNor.Client.Components;
using LanriNor.Share.Process;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Process.MachiningToolLean
{
  // The location card's lost bodies (ViewUtils.locationCard; its pieces stand in ViewUtils.cs):
  // the card reads the client's location list and shows the location's name in a bordered row;
  // a location not (yet) in the list shows the placeholder.
  public static partial class ViewUtils
  {
    internal sealed partial class LocationHookState
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // The hook gives the shared changeable loading state of all locations; nothing here loads
        // it, the card only observes it.
        ChangeableValue<LoadingState<FSharpList<MlocationDetail>>> locations = Hooks_AppBasic.LocationsHook(hook, null);
        // The splitter turns any loading state into a list, falling back to the given empty list,
        // so the lookup below always has a list to search.
        IAdaptiveValue<Tuple<FSharpList<MlocationDetail>, bool>> split = AValModule.map(new LoadingStateSplitter(FSharpList<MlocationDetail>.Empty), locations);
        // bind re-runs the factory on each new pair, and adapt turns the resulting adaptive
        // fragment into one that re-renders itself at this position.
        return DslAdaptive.adapt.Run(AValModule.bind(new LocationAdaptiveFactory(locationId), split)).Invoke(comp, builder, index);
      }
    }

    internal sealed partial class LocationAdaptiveFactory
    {
      public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpList<MlocationDetail>, bool> state)
      {
        // TryFind returns the first location whose id matches, so with duplicates in the list the
        // first one wins.
        FSharpOption<MlocationDetail> location = ListModule.TryFind(new LocationIdMatcher(locationId), state.Item1);
        // An unknown id, or a list that is still empty while loading, falls to the placeholder; F#
        // None is null here.
        if (location == null)
          return AValModule.constant(new NodeRenderFragment(DivPlaceholder.Invoke));
        string name = location.Value.Name;
        return AValModule.constant(new NodeRenderFragment((comp, builder, index) =>
        {
          // Each writer wraps the combination built so far, so one Invoke on the last writer
          // writes all six style declarations into a single string.
          CombineKeyValue style = new CombineKeyValue(new BorderStyleWriter("1px solid var(--mud-palette-lines-default)").Invoke);
          style = new CombineKeyValue(new FlexStyleWriter(style).Invoke);
          style = new CombineKeyValue(new CenterAlignWriter(style).Invoke);
          style = new CombineKeyValue(new GapStyleWriter(style, "4px").Invoke);
          style = new CombineKeyValue(new PaddingLeftWriter(style).Invoke);
          style = new CombineKeyValue(new PaddingRightWriter(style).Invoke);
          builder.OpenElement(index, "div");
          builder.AddAttribute(index + 1, "style", style.Invoke(new System.Text.StringBuilder()).ToString());
          builder.AddContent(index + 2, name);
          builder.CloseElement();
          // Three sequence numbers were used (element, style attribute and text), so the next
          // fragment starts at index + 3.
          return index + 3;
        }));
      }
    }
  }
}
