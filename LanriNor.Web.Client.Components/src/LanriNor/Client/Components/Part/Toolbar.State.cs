using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.Components.Part
{
    // The part toolbar's render body, lost from the first commit; written from the closures it
    // composed (search field, tool type, current-site box, spacer, tooltip).
    public static partial class Toolbar
    {
        internal sealed partial class ToolbarState
        {
            /// <summary>
            /// In a row: the search box (its tooltip names the fields searched), the tool-type
            /// picker, the "current site only" box, then on the right the new-part button. Each
            /// part follows the stored filter.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
                builder.AddAttribute(index + 1, "style", "display: flex; align-items: center; flex-wrap: wrap; gap: 8px; ");
                var searchField = DslAdaptive.adapt.Run(AValModule.bind(new SearchFieldFactory(hook, filter, i18n, generalLabel), AValModule.map(SearchTextSelector.Instance, filter)));
                var tooltip = new TooltipRenderer(new AttrRenderFragment(new TextAttribute(generalLabel).Invoke), searchField);
                int next = tooltip.Invoke(comp, builder, index + 2);
                var toolType = AValModule.map(new PageTupleFactory(hook, filter), AValModule.map(PageSelector.Instance, filter));
                next = toolComp.TypeSelectorBtn(toolType, null, null, FSharpOption<Variant>.Some(Variant.Outlined), null, FSharpOption<Size>.Some(Size.Medium)).Invoke(comp, builder, next);
                next = DslAdaptive.adapt.Run(AValModule.bind(new CurrentSiteCheckBoxFactory(hook, filter, i18n), AValModule.map(SiteOnlySelector.Instance, filter))).Invoke(comp, builder, next);
                next = SpacerRenderer.Invoke(comp, builder, next);
                next = toolComp.PartDetailDialogBtn(null, FSharpOption<string>.Some(i18n.tran("Common.BtnNew", Array.Empty<object>())), FSharpOption<Variant>.Some(Variant.Filled), FSharpOption<Color>.Some(Color.Primary), FSharpOption<string>.Some(Icons.Material.Filled.Add), null, null, null).Invoke(comp, builder, next);
                builder.CloseElement();
                return next;
            }
        }
    }
}
