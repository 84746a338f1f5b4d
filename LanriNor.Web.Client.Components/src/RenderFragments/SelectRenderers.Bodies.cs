/*
 * Renders the part picker as a MudDialog holding a translated title, a paper-wrapped part explorer
 * and, when autoSelect is off, a DialogActions slot. That slot holds a select button fed by the
 * shared selected-part list.
 */
using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using I18n = Fun.Blazor.I18n.I18n;

namespace RenderFragments
{
  // The part picker dialog's body, lost from the first commit (its closures keep their fields):
  // the dialog with its title and close button, the part explorer in a paper, and (unless a
  // selection is taken at once) the select button for the first selected part.
  internal static partial class SelectRenderers
  {
    internal sealed partial class FragmentsHolder
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Each fragment gets its own region at the same index, so its inner numbers restart at 0.
        // The caller always gets index + 1, even for an empty sequence.
        foreach (NodeRenderFragment fragment in fragments)
        {
          builder.OpenRegion(index);
          fragment.Invoke(comp, builder, 0);
          builder.CloseRegion();
        }
        return index + 1;
      }
    }

    internal sealed partial class SelectDialogState
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudDialog>(index);
        var header = new NodeRenderFragment(new DialogHeader(onClose, new NodeRenderFragment(new ContentWrapper(i18n.tran("WT.Menu.meParts", Array.Empty<object>())).Invoke)).Invoke);
        var title = new AttrRenderFragment(new AttrFragmentWrapper(new AttrRenderFragment(new TitleContentWrapper(header).Invoke)).Invoke);
        var body = new NodeRenderFragment(new PaperBuilder(new AttrRenderFragment(FlexColumnStyle.Invoke), new NodeRenderFragment(new ExplorerPart(enableMutiSelect).Invoke)).Invoke);
        // Title and body attributes start right after the dialog's own number, and next is the
        // first number they leave free.
        int next = new DialogContentBuilder(title, body).Invoke(comp, builder, index + 1);
        // With autoSelect on, no DialogActions slot is written and next is returned unchanged.
        if (!autoSelect)
        {
          var selected = ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<FSharpList<int>>("part-" + "SelectedPartIds", FSharpList<int>.Empty);
          // The shared list is narrowed to one value and bound to the button factory, so the
          // button is rebuilt whenever that list changes.
          var selectButton = DslAdaptive.adapt.Run(AValModule.bind(new SelectButtonFactory(onSelect, onClose, i18n), AValModule.map(FirstIdSelector.Instance, selected)));
          var actions = new NodeRenderFragment(new FragmentsHolder(new[] { selectButton }).Invoke);
          builder.AddAttribute(next, "DialogActions", new RenderFragment(new FragmentInvoker(actions, FSharpOption<IComponent>.Some(comp)).Invoke));
          // DialogActions took next, so the returned value moves one past it.
          next++;
        }
        builder.CloseComponent();
        return next;
      }
    }
  }
}
