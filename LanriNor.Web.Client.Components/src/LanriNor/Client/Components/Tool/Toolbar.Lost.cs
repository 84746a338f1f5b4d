using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using static LanriNor.Share.Reports;

namespace LanriNor.Client.Components.Tool
{
    // The tool toolbar's layout, lost from the first commit (the closures' Invoke bodies), written
    // from the pieces beside it: the two search fields bound to the page's filter, the tool type
    // and machine pickers, and on the right the selection's size, the print button for the
    // selected tools and the button that opens a new tool.
    public static partial class Toolbar
    {
        internal sealed partial class NumberListRenderer
        {
            /// <summary>The number of selected tools, when there are any.</summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<int> selected) =>
                AValModule.constant<NodeRenderFragment>(selected.IsEmpty
                    ? new NodeRenderFragment(EmptyRenderer.Invoke)
                    : new NodeRenderFragment((comp, builder, index) =>
                    {
                        builder.OpenComponent<MudChip<string>>(index);
                        builder.AddAttribute(index + 1, "T", typeof(string));
                        builder.AddAttribute(index + 2, "Text", (object)selected.Length.ToString());
                        builder.AddAttribute(index + 3, "Size", (object)Size.Small);
                        builder.CloseComponent();
                        return index + 4;
                    }));
        }

        internal sealed partial class HookStoreContext
        {
            /// <summary>The print button of the tool report, for the tools selected at click time.</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
                sysComp.ReportPrinterBtn(ReportsCategory.Assembly, Hooks.CreateSelectedToolNrsValue(hook), null, null, null, null, null, null, FSharpOption<Size>.Some(Size.Small), null)
                    .Invoke(comp, builder, index);
        }

        internal sealed partial class ToolbarContext
        {
            /// <summary>The tool type and machine pickers, each bound to its part of the filter.</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var toolType = AValModule.map(new FirstNumberBinder(hook, filter), AValModule.map(GetSecondNumber.Instance, filter));
                var machine = AValModule.map(new SecondNumberBinder(hook, filter), AValModule.map(GetFirstNumber.Instance, filter));
                int next = toolComp.TypeSelectorBtn(toolType, null, null, null, null, FSharpOption<Size>.Some(Size.Small)).Invoke(comp, builder, index);
                return sysComp.MachineSelectorBtn(machine, null, null, null, null, FSharpOption<Size>.Some(Size.Small), null).Invoke(comp, builder, next);
            }
        }

        internal sealed partial class FullToolbarContext
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "div");
                builder.AddAttribute(index + 1, "style", "display: flex; align-items: center; gap: 8px; flex-wrap: wrap; ");
                int next = index + 2;
                next = DslAdaptive.adapt.Run(AValModule.bind(new GeneralSearchFieldFactory(hook, filter, i18n, generalLabel), AValModule.map(GetGeneralTextFilter.Instance, filter))).Invoke(comp, builder, next);
                next = DslAdaptive.adapt.Run(AValModule.bind(new PartSearchFieldFactory(hook, filter, i18n, partGeneralLabel), AValModule.map(GetPartTextFilter.Instance, filter))).Invoke(comp, builder, next);
                next = new ToolbarContext(hook, toolComp, sysComp, filter, i18n, generalLabel, partGeneralLabel).Invoke(comp, builder, next);
                next = SpacerRenderer.Invoke(comp, builder, next);
                next = DslAdaptive.adapt.Run(AValModule.bind(NumberListRenderer.Instance, Hooks.CreateSelectedToolNrsValue(hook))).Invoke(comp, builder, next);
                next = new HookStoreContext(hook, store, sysComp).Invoke(comp, builder, next);
                next = toolComp.ToolDetailDialogBtn(null, FSharpOption<string>.Some(i18n.tran("Common.BtnAdd", Array.Empty<object>())), FSharpOption<Variant>.Some(Variant.Filled), FSharpOption<Color>.Some(Color.Primary), null, null, FSharpOption<Size>.Some(Size.Small), null).Invoke(comp, builder, next);
                builder.CloseElement();
                return next;
            }
        }
    }
}
