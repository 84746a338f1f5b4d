/*
 * Builds Blazor render fragments that show an RC state as a colored box. DiComponentElement opens
 * a DIComponent keyed by the state id. Its RenderFn, RenderFragmentFactory, reads the adaptive
 * state list from RCStatesHook and turns each LoadingState into an (items, loading) pair through
 * LoadingStateMapper. LoadedItemsFragment then turns that pair into either the circular loader or
 * a StateNameElement, which looks up the state's name with MatchesStateId. LabelElement instead
 * renders a text given by the caller. Each Invoke(comp, builder, index) starts at the given
 * sequence number and returns the number after the last one it used.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using LanriNor.Share;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Fun.Blazor;
using Fun.Result;
using FSharp.Data.Adaptive;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace RenderFragments {

  internal static class RcStateFragments {

    /// <summary>
    /// Appends background and text color declarations to the given builder and returns that same
    /// builder, so the call can be chained into a longer style string.
    /// </summary>
    internal sealed class ColorStyleBuilder {
      public string TextColor;
      public string bgColor;

      public ColorStyleBuilder(string textColor, string bgColor) {
        this.TextColor = textColor;
        this.bgColor = bgColor;
      }

      internal StringBuilder Invoke(StringBuilder x) {
        return x.Append("background-color").Append(": ").Append(this.bgColor).Append("; ").Append("color").Append(": ").Append(this.TextColor).Append("; ");
      }
    }

    internal sealed class LabelElement {
      public short StateId;
      public string Text;

      public LabelElement(short stateId, string text) {
        this.StateId = stateId;
        this.Text = text;
      }

      /// <summary>
      /// Uses index for the div, index+1 for the style attribute and index+2 for the text, then
      /// returns index+3 as the next free sequence number.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenElement(index, ((IElementBuilder) DslElements_generated.div).Name);
        int num = index + 1;
        StringBuilder stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try {
          Fun.Css.Internal.CombineKeyValue colorStyle = RCStateViewUtils.GetRCColorStyle(this.StateId);
          StringBuilder sw = stringBuilder.Append("text-align").Append(": ").Append("center").Append("; ").Append("font-weight").Append(": ").Append("bold").Append("; ");
          // The color style appends onto the same pooled builder, so ToString must run here,
          // before the finally block hands the builder back to the pool.
          builder.AddAttribute(num, "style", colorStyle.Invoke(sw.Append("min-width").Append(": ").Append(20).Append("px; ")).ToString());
        }
        finally {
          // Runs in finally, so the pool gets the builder back even if building the style throws.
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
        }
        int num2 = num + 1;
        builder.AddContent(num2, this.Text);
        int num3 = num2 + 1;
        builder.CloseElement();
        return num3;
      }
    }

    /// <summary>
    /// Predicate for SeqModule.TryFind that picks the state whose Id equals StateId.
    /// </summary>
    internal sealed class MatchesStateId : FSharpFunc<Rcstate, bool> {
      public short StateId;

      internal MatchesStateId(short stateId) {
        this.StateId = stateId;
      }

      public override bool Invoke(Rcstate x) {
        return x.Id == this.StateId;
      }
    }

    internal sealed class StateNameElement {
      public short StateId;
      public FSharpList<Rcstate> items;

      public StateNameElement(short stateId, FSharpList<Rcstate> items) {
        this.StateId = stateId;
        this.items = items;
      }

      /// <summary>
      /// Follows the same sequence numbering as LabelElement: index, index+1 and index+2 are used,
      /// and index+3 is returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenElement(index, ((IElementBuilder) DslElements_generated.div).Name);
        int num = index + 1;
        StringBuilder stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try {
          StringBuilder sw = stringBuilder.Append("padding: ").Append(2).Append("px ").Append(4).Append("px; ").Append("text-transform").Append(": ").Append("uppercase").Append("; ");
          builder.AddAttribute(num, "style", RCStateViewUtils.GetRCColorStyle(this.StateId).Invoke(sw).ToString());
        }
        finally {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
        }
        int num2 = num + 1;
        // TryFind stops at the first match, so if two states share an id, the one earlier in the
        // list wins.
        FSharpOption<Rcstate> found = SeqModule.TryFind<Rcstate>(new RcStateFragments.MatchesStateId(this.StateId), this.items);
        // An F# None option is null at runtime, so an unknown id or an empty list renders an empty
        // div.
        string str = found == null ? "" : found.Value.Name;
        builder.AddContent(num2, str);
        int num3 = num2 + 1;
        builder.CloseElement();
        return num3;
      }
    }

    internal sealed class LoadedItemsFragment : FSharpFunc<Tuple<FSharpList<Rcstate>, bool>, IAdaptiveValue<NodeRenderFragment>> {
      public short StateId;

      internal LoadedItemsFragment(short stateId) {
        this.StateId = stateId;
      }

      /// <summary>
      /// Item2 is the loading flag; while it is set the list is ignored and only the loader is
      /// shown.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpList<Rcstate>, bool> _arg2) {
        FSharpList<Rcstate> item = _arg2.Item1;
        if (_arg2.Item2) {
          return AValModule.constant<NodeRenderFragment>(Loader.circularLoader);
        }
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new RcStateFragments.StateNameElement(this.StateId, item).Invoke));
      }
    }

    internal sealed class LoadingStateMapper : FSharpFunc<LoadingState<FSharpList<Rcstate>>, Tuple<FSharpList<Rcstate>, bool>> {
      public FSharpList<Rcstate> defaultValue;

      internal LoadingStateMapper(FSharpList<Rcstate> defaultValue) {
        this.defaultValue = defaultValue;
      }

      /// <summary>
      /// Tags 0 and 1 use the empty default list. Reloading keeps its own list but still sets the
      /// loading flag, so LoadedItemsFragment shows the loader anyway. Any other tag is cast to
      /// Loaded.
      /// </summary>
      public override Tuple<FSharpList<Rcstate>, bool> Invoke(LoadingState<FSharpList<Rcstate>> x) {
        switch (x.Tag) {
          case 0:
            return Tuple.Create(this.defaultValue, false);
          case 1:
            return Tuple.Create(this.defaultValue, true);
          case 3:
            return Tuple.Create(((LoadingState<FSharpList<Rcstate>>.Reloading) x).Item, true);
          default:
            return Tuple.Create(((LoadingState<FSharpList<Rcstate>>.Loaded) x).Item, false);
        }
      }
    }

    internal sealed class RenderFragmentFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>> {
      public short StateId;

      internal RenderFragmentFactory(short stateId) {
        this.StateId = stateId;
      }

      public override Task<NodeRenderFragment> Invoke(IComponentHook hook) {
        DslAdaptive.AdaptiviewBuilder adapt = DslAdaptive.adapt;
        RcStateFragments.LoadedItemsFragment fragment = new RcStateFragments.LoadedItemsFragment(this.StateId);
        ChangeableValue<LoadingState<FSharpList<Rcstate>>> states = Hooks_AppBasic.RCStatesHook(hook, null);
        FSharpList<Rcstate> empty = FSharpList<Rcstate>.Empty;
        // Each change of the hook's value runs the mapper and then the bind, which swaps the shown
        // fragment. The task is already complete because nothing here awaits.
        return Task.FromResult<NodeRenderFragment>(adapt.Run(AValModule.bind<Tuple<FSharpList<Rcstate>, bool>, NodeRenderFragment>(fragment, AValModule.map<LoadingState<FSharpList<Rcstate>>, Tuple<FSharpList<Rcstate>, bool>>(new RcStateFragments.LoadingStateMapper(empty), states))));
      }
    }

    internal sealed class DiComponentElement {
      public short StateId;

      public DiComponentElement(short stateId) {
        this.StateId = stateId;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenComponent<DIComponent<IComponentHook>>(index);
        int num = index + 1;
        // SetKey takes no sequence number, so RenderFn reuses index+1. Keying by StateId ties the
        // component instance to that id across re-renders.
        builder.SetKey(this.StateId);
        int num2 = num;
        builder.AddAttribute(num2, "RenderFn", new RcStateFragments.RenderFragmentFactory(this.StateId));
        int num3 = num2 + 1;
        builder.AddAttribute(num3, "IsStatic", true);
        int num4 = num3 + 1;
        // Returns index+3, the same next free number that the element fragments return.
        builder.CloseComponent();
        return num4;
      }
    }
  }
}
