using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.CNC.NCMachine
{
    // The bodies Selector's two closures lost (written from the closures beside them): the select
    // over the machine numbers and its items.
    public static partial class Selector
    {
        internal sealed partial class MachinesState
        {
            /// <summary>One item per machine, its number as value and text; none while the list loads.</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                if (isLoadingMachines)
                {
                    return index;
                }
                foreach (var machine in machines)
                {
                    builder.OpenComponent<MudSelectItem<FSharpOption<int>>>(index);
                    int next = new PlainValueFragment(FSharpOption<int>.Some(machine.Nr)).Invoke(comp, builder, index + 1);
                    builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentBodyRenderer(comp,
                        new NodeRenderFragment(new ContentFragment(machine.Nr.ToString()).Invoke)).Invoke));
                    builder.CloseComponent();
                    index = next + 1;
                }
                return index;
            }
        }

        internal sealed partial class CombinedFragment
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudSelect<FSharpOption<int>>>(index);
                int next = attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new NodeBodyRenderer(nodes, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }
    }
}
