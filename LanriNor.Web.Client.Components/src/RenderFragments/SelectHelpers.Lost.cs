/*
 * Builds the tool selector dialog as a MudDialog. Its title holds the translated title text with a
 * close control that calls onClose, and its content is a filled paper holding the explorer host,
 * which gets the multi-select flag. When autoSelect is off, the dialog also gets an actions slot:
 * a select button rebuilt from the shared store's selected tool numbers. SelectSettings.Invoke
 * passes one running sequence number through each builder, and FragmentsHolder renders its
 * fragments one after another.
 */
using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using IComponent = Microsoft.AspNetCore.Components.IComponent;

namespace RenderFragments
{
    // The tool selector dialog's body, lost from the first commit: the tool explorer in dialog mode
    // under the dialog's title; without auto-select, a select button for the first selected tool.
    internal static partial class SelectHelpers
    {
        internal sealed partial class FragmentsHolder
        {
            /// <summary>
            /// Renders the held fragments in order through FragmentSequencing.RenderAll, which
            /// continues from index and returns the next free sequence number.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => RenderFragments.FragmentSequencing.RenderAll(fragments, comp, builder, index);
        }

        internal sealed partial class SelectSettings
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The dialog takes index, DialogBuilder writes from index + 1 and returns the next
                // free number, and the optional actions attribute uses that number and then
                // advances it, so the returned value lies past every number used here.
                builder.OpenComponent<MudDialog>(index);
                string title = I18n.tran("Widgets.Toolassembly.Title", Array.Empty<object>());
                NodeRenderFragment titleText = new ContentWriter(title).Invoke;
                AttrRenderFragment titleAttr = new RenderForwarder(new TitleContentBuilder(new DialogTitle(onClose, titleText).Invoke).Invoke).Invoke;
                NodeRenderFragment explorer = new PaperBuilder(StyleFillAttribute.Invoke, new ExplorerHost(enableMutiSelect).Invoke).Invoke;
                int next = new DialogBuilder(titleAttr, explorer).Invoke(comp, builder, index + 1);
                if (!autoSelect)
                {
                    // The shared store value under "tool-SelectedToolNrs" starts as an empty list,
                    // so before anything is selected the button is built from an empty selection.
                    var selected = ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<FSharpList<int>>("tool-" + "SelectedToolNrs", FSharpList<int>.Empty);
                    // The list is mapped through FirstValueSelector and then bound to
                    // SelectRenderFactory; adapt.Run turns that adaptive fragment into one that
                    // renders again whenever the stored selection changes.
                    NodeRenderFragment selectBtn = DslAdaptive.adapt.Run(AValModule.bind(new SelectRenderFactory(onSelect, onClose, I18n), AValModule.map(FirstValueSelector.Instance, selected)));
                    NodeRenderFragment actions = new FragmentsHolder(new[] { selectBtn }).Invoke;
                    builder.AddAttribute(next, "DialogActions", new RenderFragment(new OptionalFragmentInvoker(actions, FSharpOption<IComponent>.Some(comp)).Invoke));
                    // Advancing past the actions attribute keeps the returned number unused when
                    // autoSelect is off and nothing was added.
                    next++;
                }
                builder.CloseComponent();
                return next;
            }
        }
    }
}
