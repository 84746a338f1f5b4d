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
    // The tool selector dialog's lost Invoke bodies: the dialog (title with close, the tool
    // explorer in dialog mode, the select button for the first selected tool) and its fragments.
    internal static partial class SelectHelpers
    {
        internal sealed partial class FragmentsHolder
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FragmentLoop.Render(fragments, comp, builder, index);
        }

        internal sealed partial class SelectSettings
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudDialog>(index);
                var title = new NodeRenderFragment(new DialogTitle(onClose, new NodeRenderFragment(new ContentWriter(I18n.tran("WT.Menu.meTools", Array.Empty<object>())).Invoke)).Invoke);
                var titleAttrs = new AttrRenderFragment(new RenderForwarder(new AttrRenderFragment(new TitleContentBuilder(title).Invoke)).Invoke);
                var explorer = new NodeRenderFragment(new PaperBuilder(new AttrRenderFragment(StyleFillAttribute.Invoke), new NodeRenderFragment(new ExplorerHost(enableMutiSelect).Invoke)).Invoke);
                var attrs = new AttrRenderFragment(new DialogBuilder(titleAttrs, explorer).Invoke);
                var selected = ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<FSharpList<int>>("tool-SelectedToolNrs", FSharpList<int>.Empty);
                var selectButton = DslAdaptive.adapt.Run(AValModule.bind<FSharpOption<int>, NodeRenderFragment>(new SelectRenderFactory(onSelect, onClose, I18n),
                    AValModule.map<FSharpList<int>, FSharpOption<int>>(FirstValueSelector.Instance, selected)));
                var actions = new NodeRenderFragment(new FragmentsHolder(new[] { selectButton }).Invoke);
                int next = attrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "DialogActions", new RenderFragment(new OptionalFragmentInvoker(actions, FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }
    }
}
