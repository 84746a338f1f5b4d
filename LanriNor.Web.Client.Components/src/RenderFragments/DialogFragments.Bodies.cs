/*
 * Renders the selection dialog as a MudDialog whose title row holds translated text and a close
 * action, whose body is an explorer inside a flex-column paper, and whose actions hold a select
 * button. The button depends on a list of numbers kept in the shared store under a fixed key. That
 * list is mapped to an option and then bound to a fragment, so the button is rebuilt whenever the
 * option changes. Every fragment takes a sequence index and returns the next free one, and the
 * steps are chained through those returned indexes.
 */
using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace RenderFragments
{
  // The tool-list selector dialog's lost Invoke bodies: the dialog (title with close, the explorer
  // in dialog mode, the select button for the first selected list) and its list of fragments.
  internal static partial class DialogFragments {
    internal sealed partial class FragmentsHolder {
      /// <summary>
      /// Renders every held fragment in array order. Each one starts at the index the previous one
      /// returned, and the last returned index is handed back.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FragmentSequencing.RenderAll(fragments, comp, builder, index);
    }

    internal sealed partial class SelectDialogState {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenComponent<MudDialog>(index);
        var title = new NodeRenderFragment(new DialogHeader(onClose, new NodeRenderFragment(new TextContent(i18n.tran("WT.Menu.meLists", Array.Empty<object>())).Invoke)).Invoke);
        var titleAttrs = new AttrRenderFragment(new AttrRenderPassthrough(new AttrRenderFragment(new TitleContentFragmentSetter(title).Invoke)).Invoke);
        var explorer = new NodeRenderFragment(new PaperContainer(new AttrRenderFragment(FlexColumnStyle.Invoke), new NodeRenderFragment(new ExplorerOptions(enableMutiSelect).Invoke)).Invoke);
        var attrs = new AttrRenderFragment(new DialogContentBuilder(titleAttrs, explorer).Invoke);
        // Reads a changeable value from the shared store under the given key, starting from an
        // empty list. Any other code that uses the same key and store works on this same
        // selection.
        var selected = ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<FSharpList<int>>("toolist-SelectedToolListNrs", FSharpList<int>.Empty);
        // The selected list is first mapped to an optional number through FirstItemSelector, and
        // that option is then bound to a button fragment built by SelectButtonFactory. The adapt
        // wrapper re-renders only the button when the option changes.
        var selectButton = DslAdaptive.adapt.Run(AValModule.bind<FSharpOption<int>, NodeRenderFragment>(new SelectButtonFactory(onSelect, onClose, i18n),
          AValModule.map<FSharpList<int>, FSharpOption<int>>(FirstItemSelector.Instance, selected)));
        var actions = new NodeRenderFragment(new FragmentsHolder(new[] { selectButton }).Invoke);
        // OpenComponent used index, so the title and content attributes start at index + 1. The
        // index they return is where DialogActions must go.
        int next = attrs.Invoke(comp, builder, index + 1);
        // Passing comp as Some binds the action button's callbacks to this component.
        builder.AddAttribute(next, "DialogActions", new RenderFragment(new ComponentFragmentHolder(actions, FSharpOption<IComponent>.Some(comp)).Invoke));
        builder.CloseComponent();
        // DialogActions took next, so the first free number is next + 1.
        return next + 1;
      }
    }
  }
}
