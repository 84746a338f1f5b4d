/*
 * Renders the machine-picking dialog: a MudDialog with a translated title, a list of machine
 * cards, and Cancel and select buttons. DialogContentState builds two adaptive views. One is the
 * cards, rebuilt from the selected machine together with the machines the hook loads. The other is
 * the select button, rebuilt from the selected machine. MachinesLoadingMapper turns the pair
 * (current selection, selection setter) into a constant node: a loader while loading, then one
 * MudPaper card per machine showing its number and its command tooltip. Child and Text are shared
 * helpers that wrap a node as child content and write a MudText. Both follow the chained
 * sequence-number convention.
 */
using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Share.Machine;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.CNC.NCMachine;

// The bodies NCMachineDialog's closures lost (written from the closures beside them): the dialog
// (title, machine list, close and select buttons), the machine cards and the select button.
public static partial class NCMachineDialog
{
    /// <summary>
    /// Wraps a node as a RenderFragment bound to comp, so it can be passed as a component's
    /// child-content parameter.
    /// </summary>
    static RenderFragment Child(NodeRenderFragment node, IComponent comp) =>
        new RenderFragment(new ComponentFragmentInvoker(node, comp).Invoke);

    /// <summary>
    /// Writes a MudText with the given typography attributes and the text as its child. It returns
    /// the number after ChildContent, so several Text calls can follow one another.
    /// </summary>
    static int Text(IComponent comp, RenderTreeBuilder builder, int index, NodeRenderFragment typo, string text)
    {
        builder.OpenComponent<MudText>(index);
        int next = typo.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "ChildContent", Child(new NodeRenderFragment(new TextContentRenderer(text).Invoke), comp));
        builder.CloseComponent();
        return next + 1;
    }

    internal sealed partial class AttrAndNodeChain
    {
        /// <summary>
        /// A MudButton: the held attributes go from index + 1, and the held node becomes the
        /// button's content at the number they return.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudButton>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentFragmentDispatcher(node, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed partial class MachinesLoadingMapper
    {
        /// <summary>A card per machine (its number, its command tooltip); the selected one is raised and coloured.</summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpOption<NCMachineBrief>, FSharpFunc<FSharpOption<NCMachineBrief>, Unit>> selection)
        {
            FSharpOption<NCMachineBrief> selected = selection.Item1;
            FSharpFunc<FSharpOption<NCMachineBrief>, Unit> selectMachine = selection.Item2;
            // Any state other than WithItem gives an empty list, so only the loader (if any) is
            // drawn.
            FSharpList<NCMachineBrief> list = machines is LoadingState<FSharpList<NCMachineBrief>>.WithItem withItem ? withItem.Item : FSharpList<NCMachineBrief>.Empty;
            // The loader shows both during the first load and during a reload. While reloading, it
            // appears above whatever list WithItem carries.
            bool isLoading = machines.IsLoading || machines.IsReloading;
            return AValModule.constant(new NodeRenderFragment((comp, builder, index) =>
            {
                // The region gives the loader its own sequence space starting at 0. Whether it is
                // present or not, the cards' numbers do not shift. The cards start at index + 1.
                builder.OpenRegion(index);
                if (isLoading) Loader.linearLoader.Invoke(comp, builder, 0);
                builder.CloseRegion();
                int next = index + 1;
                foreach (NCMachineBrief item in list)
                {
                    // A None selection marks no card. Otherwise the card whose brief Equals the
                    // selected one is marked.
                    bool isSelected = selected != null && selected.Value.Equals(item);
                    // The attributes nest from the inside out. The item attributes get the
                    // primary-theme class when selected. The elevation is 4 when selected and 0
                    // otherwise. The outline applies only when the card is not selected.
                    var attrs = new AttrRenderFragment(new OutlinedAttribute(new AttrRenderFragment(new ElevationAttribute(
                        new AttrRenderFragment(new MachineItemAttributes(selectMachine, item, isSelected ? "mud-theme-primary pa-2 ma-2" : "pa-2 ma-2").Invoke),
                        isSelected ? 4 : 0).Invoke), !isSelected).Invoke);
                    builder.OpenComponent<MudPaper>(next);
                    // Keying by machine number lets Blazor match cards across re-renders. The
                    // numbers must therefore be unique among the cards.
                    builder.SetKey(item.Nr);
                    int n = attrs.Invoke(comp, builder, next + 1);
                    // This child content runs in its own builder, so its numbering starts again at
                    // 0.
                    builder.AddAttribute(n, "ChildContent", (RenderFragment)(tb =>
                    {
                        int i = Text(comp, tb, 0, new NodeRenderFragment(TypoEightAttribute.Invoke), item.Nr.ToString());
                        // A machine with no command tooltip shows an empty second line.
                        Text(comp, tb, i, new NodeRenderFragment(TypoTenAttribute.Invoke), item.CommandToolTip == null ? "" : item.CommandToolTip.Value);
                    }));
                    builder.CloseComponent();
                    // The next card starts after the last number this card used, so the numbers
                    // keep rising through the loop.
                    next = n + 1;
                }
                return next;
            }));
        }
    }

    internal sealed partial class DialogContentState
    {
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The cards view depends on both the selected machine and the hook's machine list. A
            // change in either rebuilds it.
            var machinesView = DslAdaptive.adapt.Run(AValModule.bind(new SelectionBinder(selectedMachine), Hooks_AppBasic.NCMachinesHook(hook, null)));
            // The select button is rebuilt only when the selected machine changes.
            var selectButton = DslAdaptive.adapt.Run(AValModule.bind(new SelectButtonFactory(onSelect, i18n), selectedMachine));
            builder.OpenComponent<MudDialog>(index);
            // The title, content and actions slots take index + 1 to index + 3, and the method
            // returns index + 4.
            builder.AddAttribute(index + 1, "TitleContent", Child(new NodeRenderFragment((c, b, i) =>
                Text(c, b, i, new NodeRenderFragment(TypoSevenAttribute.Invoke), i18n.tran("WTT.frmRoleRights.lblMachines", Array.Empty<object>()))), comp));
            builder.AddAttribute(index + 2, "DialogContent", Child(machinesView, comp));
            builder.AddAttribute(index + 3, "DialogActions", Child(new NodeRenderFragment((c, b, i) =>
            {
                b.OpenComponent<MudButton>(i);
                // The Cancel button gets only the close-click attribute, which calls onClose.
                int n = new AttrRenderFragment(new CloseClickAttribute(onClose).Invoke).Invoke(c, b, i + 1);
                b.AddAttribute(n, "ChildContent", new RenderFragment(new ComponentFragmentWrapper(new NodeRenderFragment(new TextNodeEmitter(i18n.tran("Common.BtnCancel", Array.Empty<object>())).Invoke), c).Invoke));
                b.CloseComponent();
                // The select button follows Cancel at n + 1, and its returned number ends the
                // actions fragment.
                return selectButton.Invoke(c, b, n + 1);
            }), comp));
            builder.CloseComponent();
            return index + 4;
        }
    }
}
