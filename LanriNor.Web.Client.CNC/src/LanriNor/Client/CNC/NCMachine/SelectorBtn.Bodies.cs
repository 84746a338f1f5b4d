/*
 * Renders the machine selector button, with a linear loader in front of it while the machines are
 * loading. SelectorState takes the pair (machine list, loading flag) and chooses the loader or a
 * pass-through fragment. It binds the button to the chosen machine through MachineSelectionBinder,
 * then combines the two through MapFragmentValue. CombinedFragmentPair writes the MudButton itself
 * from an attribute fragment and a content node.
 */
using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using LanriNor.Client.Share;
using LanriNor.Share.Machine;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.CNC.NCMachine;

// The bodies SelectorBtn's closures lost (written from the closures beside them): the button
// itself, and the loader in front of it while the machines load.
public static partial class SelectorBtn
{
    internal sealed partial class CombinedFragmentPair
    {
        /// <summary>
        /// The attributes start at index + 1, the content node becomes ChildContent at their
        /// returned number, and the method returns one past that.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudButton>(index);
            int next = attrFragment.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new NodeRenderAction(nodeFragment, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed partial class SelectorState
    {
        /// <summary>
        /// Item2 is the loading flag. The button stays adaptive on the selected machine while the
        /// loader choice is fixed for this machine list.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpList<NCMachineBrief>, bool> machines)
        {
            NodeRenderFragment loader = machines.Item2 ? Loader.linearLoader : new NodeRenderFragment(PassThroughFragment.Invoke);
            IAdaptiveValue<NodeRenderFragment> button = AValModule.bind(
                new MachineSelectionBinder(fullwidth, variant, hook, i18n, machines.Item1), machine);
            // The loader (or pass-through) is combined with the adaptive button into the value
            // returned.
            return new MapFragmentValue(button).Invoke(loader);
        }
    }
}
