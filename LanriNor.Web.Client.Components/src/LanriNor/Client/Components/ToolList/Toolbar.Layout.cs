/*
 * Lays out the tool-list toolbar as one wrapping flex row. Filter and selection come from the hook
 * as adaptive values. The search fields and the machine selector each read their own slice of the
 * filter, and the selection feeds both the count chip and the report print button. The create
 * button is added only for users with the create right. All parts render inside a region, so their
 * own sequence numbers start at 0 however many there are.
 */
using System;
using System.Collections.Generic;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Share;
using static LanriNor.Share.Reports;

namespace LanriNor.Client.Components.ToolList
{
    // The toolbar's layout, lost from the first commit: search fields, machine filter, the
    // selection count, the print button and the new-list button, from the closures beside it.
    public static partial class Toolbar
    {
        internal sealed partial class ListIndexRenderer
        {
            /// <summary>The number of selected lists; nothing when none is selected.</summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<int> nrs)
            {
                // With nothing selected, the chip is left out entirely rather than showing zero.
                if (nrs.IsEmpty)
                {
                    return AValModule.constant(new NodeRenderFragment(IdentityRender.Invoke));
                }
                // The count is captured once; bind recomputes this whole value when the selection
                // changes, so a constant is enough.
                int count = nrs.Length;
                return AValModule.constant(new NodeRenderFragment((comp, builder, index) =>
                {
                    builder.OpenComponent<MudChip<string>>(index);
                    builder.AddAttribute(index + 1, "Size", (object)Size.Small);
                    builder.AddAttribute(index + 2, "ChildContent", (RenderFragment)(tb => tb.AddContent(0, count)));
                    builder.CloseComponent();
                    // The chip used index, index + 1 and index + 2, so the next free number is
                    // index + 3.
                    return index + 3;
                }));
            }
        }

        internal sealed partial class ToolbarRenderContext
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var filter = Hooks.GetToolListFilter(hook);
                var selected = Hooks.GetSelectedToolListNrs(hook);
                // The selector pulls the machine option out of the filter, and CountStateFactory
                // pairs that value with a setter, giving the (value, callback) binding that
                // MachineSelector takes.
                var machine = AValModule.map<FSharpOption<int>, Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>>(new CountStateFactory(hook),
                    AValModule.map<ToolListFilter, FSharpOption<int>>(CountSelector.CountSelectorInstance, filter));
                // The order in this list is the order on screen; the spacer pushes the chip, the
                // print button and the create button to the right end.
                var parts = new List<NodeRenderFragment>
                {
                    DslAdaptive.adapt.Run(AValModule.bind<FSharpOption<string>, NodeRenderFragment>(new SearchFieldRenderer(hook, i18n, generalLabel),
                        AValModule.map<ToolListFilter, FSharpOption<string>>(SearchTextSelector.SearchTextSelectorInstance, filter))),
                    DslAdaptive.adapt.Run(AValModule.bind<FSharpOption<string>, NodeRenderFragment>(new ToolSearchFieldRenderer(hook, i18n, toolGeneralLabel),
                        AValModule.map<ToolListFilter, FSharpOption<string>>(ToolFilterSelector.ToolFilterSelectorInstance, filter))),
                    sysComp.MachineSelector(machine, FSharpOption<Variant>.Some(Variant.Outlined), FSharpOption<Margin>.Some(Margin.Dense)),
                    new NodeRenderFragment(SpacerComponent.Invoke),
                    DslAdaptive.adapt.Run(AValModule.bind<FSharpList<int>, NodeRenderFragment>(ListIndexRenderer.ListIndexRendererInstance, selected)),
                    sysComp.ReportPrinterBtn(ReportsCategory.ToolList, selected, null, null, null, null, null, null, null, null),
                };
                // Without the right, the button is simply not rendered.
                if (Stores.HasAnyRight(store, SystemRight.ToolListCreate))
                {
                    parts.Add(ToolListDetail.Btn(null, null, null, FSharpOption<Color>.Some(Color.Primary), FSharpOption<Variant>.Some(Variant.Filled), null, null));
                }
                builder.OpenElement(index, "div");
                builder.AddAttribute(index + 1, "style", "display: flex; align-items: center; gap: 8px; flex-wrap: wrap; ");
                builder.OpenRegion(index + 2);
                int next = 0;
                foreach (var part in parts) next = part.Invoke(comp, builder, next);
                builder.CloseRegion();
                builder.CloseElement();
                // The div, its style and the region use three numbers, so the caller continues at
                // index + 3 however many parts were drawn.
                return index + 3;
            }
        }
    }
}
