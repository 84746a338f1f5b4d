/*
 * Builds a machine-picker dialog with MudBlazor and Fun.Blazor. MachineDialogFactory reads the
 * machines hook and the share store's translations and rights, and keeps the chosen machine in one
 * ChangeableValue that the row highlight, the row click handler and the select button all read or
 * write. The loading state flows through LoadingPipeline into a name-sorted list, which
 * ListView.WithFilter renders with a text filter, row fragments and a loading bar.
 * MachineDialogRenderer wraps that list in a MudDialog with a title, a close button and optional
 * action buttons. KeyedDialogStep mounts the whole thing, and most other classes are render steps
 * that write frames at a sequence number and return the next free one.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using Fun.Blazor;
using static Fun.Blazor.Utils.Internal;
using FSharp.Data.Adaptive;
using LanriNor.Share;
using LanriNor.Share.Machine;
using LanriNor.Client.Share;
using LanriNor.Client.Components;
using LanriNor.Client.Components.Machine;
using LoadingState = Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Machine.MachineBrief>>;

namespace RenderFragments
{
    internal static partial class MachineSelectClosures
    {
        /// <summary>
        /// Pins the close icon to the dialog's top-right corner and paints it with the theme
        /// background. Both close-button variants use it.
        /// </summary>
        private const string CloseButtonStyle =
            "position: absolute; top: 0px; right: 0px; background-color: var(--mud-palette-background); ";

        /// <summary>
        /// SVG path markup passed as the icon of each row's edit button in
        /// MachineRowFragmentFactory.
        /// </summary>
        private const string EditIcon =
            "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M14.06 9.02l.92.92L5.92 19H5v-.92l9.06-9.06M17.66 3c-.25 0-.51.1-.7.29l-1.83 1.83 3.75 3.75 1.83-1.83c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.2-.2-.45-.29-.71-.29zm-3.6 3.19L3 17.25V21h3.75L17.81 9.94l-3.75-3.75z\"/>";

        /// <summary>
        /// Reloading and Loaded both carry a list, so both give Some(list). That keeps the previous
        /// machines visible while a reload runs. Every other case gives null, which is how F#
        /// represents None, and OrDefaultMachines then turns that into its fallback list.
        /// </summary>
        internal static FSharpOption<FSharpList<MachineBrief>> TryGetLoaded(LoadingState x)
        {
            switch (x)
            {
                case LoadingState.Reloading reloading:
                    return FSharpOption<FSharpList<MachineBrief>>.Some(reloading.Item);
                case LoadingState.Loaded loaded:
                    return FSharpOption<FSharpList<MachineBrief>>.Some(loaded.Item);
                default:
                    return null;
            }
        }

        /// <summary>
        /// A node fragment that writes nothing and hands back the index it got. Used as the empty
        /// view once loading is over.
        /// </summary>
        internal static class IdentityRenderStep
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return index;
            }
        }

        internal sealed partial class LoadingStateAdapter : FSharpFunc<LoadingState, IAdaptiveValue<NodeRenderFragment>>
        {
            internal LoadingStateAdapter()
            {
            }

            /// <summary>
            /// The loading bar under the list while the machines load (also on a reload, when the
            /// old list stays shown); nothing once they are there.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState x)
            {
                // Loading and reloading both show the linear loader. The value is a constant, so
                // the view only changes when the bound loading state changes and bind runs this
                // again.
                if (x.IsLoading || x.IsReloading)
                {
                    return AValModule.constant<NodeRenderFragment>(Loader.linearLoader);
                }
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(IdentityRenderStep.Invoke));
            }

            /// <summary>
            /// Shared stateless instance; LoadingStateAdapter has no fields, so one object serves
            /// every dialog.
            /// </summary>
            internal static readonly LoadingStateAdapter Instance = new LoadingStateAdapter();
        }

        /// <summary>
        /// Unwraps an option, falling back to the list given at construction. MachineDialogFactory
        /// passes the empty list, so a state with no data yields zero machines.
        /// </summary>
        internal sealed class OrDefaultMachines : FSharpFunc<FSharpOption<FSharpList<MachineBrief>>, FSharpList<MachineBrief>>
        {
            public FSharpList<MachineBrief> value;

            internal OrDefaultMachines(FSharpList<MachineBrief> value)
            {
                this.value = value;
            }

            public override FSharpList<MachineBrief> Invoke(FSharpOption<FSharpList<MachineBrief>> option)
            {
                // A null option is None. Example: TryGetLoaded on a state that is still loading
                // returns null, and this returns the empty fallback list.
                return option != null ? option.Value : value;
            }
        }

        /// <summary>
        /// Maps a loading state to a plain list by composing TryGetLoaded with the supplied
        /// fallback function.
        /// </summary>
        internal sealed class LoadedListSelector : FSharpFunc<LoadingState, FSharpList<MachineBrief>>
        {
            public FSharpFunc<FSharpOption<FSharpList<MachineBrief>>, FSharpList<MachineBrief>> orDefault;

            internal LoadedListSelector(FSharpFunc<FSharpOption<FSharpList<MachineBrief>>, FSharpList<MachineBrief>> orDefault)
            {
                this.orDefault = orDefault;
            }

            public override FSharpList<MachineBrief> Invoke(LoadingState x)
            {
                return orDefault.Invoke(TryGetLoaded(x));
            }
        }

        /// <summary>
        /// Sort key for the machine list.
        /// </summary>
        internal sealed class MachineNameSelector : FSharpFunc<MachineBrief, string>
        {
            internal MachineNameSelector()
            {
            }

            public override string Invoke(MachineBrief x)
            {
                return x.Name;
            }

            internal static readonly MachineNameSelector Instance = new MachineNameSelector();
        }

        /// <summary>
        /// Sorts a list by whatever key the projection returns. The dialog passes
        /// MachineNameSelector, so machines are ordered by name.
        /// </summary>
        internal sealed class MachineListSorter : FSharpFunc<FSharpList<MachineBrief>, FSharpList<MachineBrief>>
        {
            public FSharpFunc<MachineBrief, string> projection;

            internal MachineListSorter(FSharpFunc<MachineBrief, string> projection)
            {
                this.projection = projection;
            }

            public override FSharpList<MachineBrief> Invoke(FSharpList<MachineBrief> list)
            {
                // F# List.sortBy is stable and compares strings ordinally, so "Press" comes before
                // "lathe" and machines with the same name keep their loaded order.
                return ListModule.SortBy<MachineBrief, string>(projection, list);
            }
        }

        /// <summary>
        /// Select-then-sort pipeline. The dialog maps it over the loading state, so every state
        /// change gives a freshly sorted list.
        /// </summary>
        internal sealed class LoadingPipeline : FSharpFunc<LoadingState, FSharpList<MachineBrief>>
        {
            public FSharpFunc<LoadingState, FSharpList<MachineBrief>> selectList;
            public FSharpFunc<FSharpList<MachineBrief>, FSharpList<MachineBrief>> sortList;

            internal LoadingPipeline(
                FSharpFunc<LoadingState, FSharpList<MachineBrief>> selectList,
                FSharpFunc<FSharpList<MachineBrief>, FSharpList<MachineBrief>> sortList)
            {
                this.selectList = selectList;
                this.sortList = sortList;
            }

            public override FSharpList<MachineBrief> Invoke(LoadingState x)
            {
                // Selection runs first, so sorting always gets a real list, possibly empty, and
                // never an option.
                return sortList.Invoke(selectList.Invoke(x));
            }
        }

        /// <summary>
        /// Two-argument predicate that ListView.WithFilter uses to match the typed text against a
        /// machine.
        /// </summary>
        internal sealed class MachineTextFilter : OptimizedClosures.FSharpFunc<string, MachineBrief, bool>
        {
            internal MachineTextFilter()
            {
            }

            public override bool Invoke(string str, MachineBrief x)
            {
                // Case-insensitive substring test on the name, then on the remark. Example: "pre"
                // matches a machine named "Press 2". An empty search string matches every machine,
                // because Contains("") is true.
                return x.Name.Contains(str, StringComparison.OrdinalIgnoreCase)
                    || x.Rem.Contains(str, StringComparison.OrdinalIgnoreCase);
            }

            internal static readonly MachineTextFilter Instance = new MachineTextFilter();
        }

        /// <summary>
        /// Attribute step that sets MudText's Typo to subtitle2, used for the machine name. It
        /// takes exactly one sequence slot.
        /// </summary>
        internal static class TypoEightStep
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Typo", Typo.subtitle2);
                return index + 1;
            }
        }

        /// <summary>
        /// Writes one text node and takes one sequence slot.
        /// </summary>
        internal sealed class TextContentStep
        {
            public string text;

            public TextContentStep(string text)
            {
                this.text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, text);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapts a node fragment to a Blazor RenderFragment for ChildContent. MudText renders its
        /// child content with its own builder, so numbering restarts at 0.
        /// </summary>
        internal sealed class FragmentRunner
        {
            public NodeRenderFragment content;
            public IComponent comp;

            public FragmentRunner(NodeRenderFragment content, IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                content.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Renders a MudText with the given attributes and child content. Example: at index 4 the
        /// component is at 4, a one-slot attrs step writes Typo at 5, ChildContent goes at 6, and
        /// the step returns 7.
        /// </summary>
        internal sealed class MudTextWithAttrStep
        {
            public AttrRenderFragment attrs;
            public NodeRenderFragment content;

            public MudTextWithAttrStep(AttrRenderFragment attrs, NodeRenderFragment content)
            {
                this.attrs = attrs;
                this.content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Attributes must follow OpenComponent and come before CloseComponent. Otherwise
                // the builder does not attach them to this MudText.
                builder.OpenComponent<MudText>(index);
                int next = attrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new FragmentRunner(content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Same as TypoEightStep but with body2, used for the smaller remark line.
        /// </summary>
        internal static class TypoTenStep
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Typo", Typo.body2);
                return index + 1;
            }
        }

        /// <summary>
        /// Same one-slot text writer as TextContentStep, used for the remark.
        /// </summary>
        internal sealed class TextContentRenderer
        {
            public string text;

            public TextContentRenderer(string text)
            {
                this.text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, text);
                return index + 1;
            }
        }

        /// <summary>
        /// Same as FragmentRunner, but for the remark's MudText.
        /// </summary>
        internal sealed class ButtonFragmentRunner
        {
            public NodeRenderFragment content;
            public IComponent comp;

            public ButtonFragmentRunner(NodeRenderFragment content, IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                content.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Same frame layout as MudTextWithAttrStep. Each MachineItemHolder row uses one of each.
        /// </summary>
        internal sealed class MudTextWithAttrRenderer
        {
            public AttrRenderFragment attrs;
            public NodeRenderFragment content;

            public MudTextWithAttrRenderer(AttrRenderFragment attrs, NodeRenderFragment content)
            {
                this.attrs = attrs;
                this.content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudText>(index);
                int next = attrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ButtonFragmentRunner(content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal sealed partial class MachineItemHolder
        {
            /// <summary>
            /// The machine whose name and remark this row shows. It is captured when
            /// MachineItemFragmentFactory builds the fragment.
            /// </summary>
            public MachineBrief item;

            public MachineItemHolder(MachineBrief item)
            {
                this.item = item;
            }

            /// <summary>
            /// One row of the list: the machine's name as a subtitle with its remark below it.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The name uses subtitle2 typography.
                var name = new NodeRenderFragment(new MudTextWithAttrStep(
                    new AttrRenderFragment(TypoEightStep.Invoke),
                    new NodeRenderFragment(new TextContentStep(item.Name).Invoke)).Invoke);
                // The remark uses body2 typography.
                var rem = new NodeRenderFragment(new MudTextWithAttrRenderer(
                    new AttrRenderFragment(TypoTenStep.Invoke),
                    new NodeRenderFragment(new TextContentRenderer(item.Rem).Invoke)).Invoke);
                // The remark starts where the name ended. Example: from index 0 the name takes 0
                // to 2, the remark takes 3 to 5, and the row returns 6.
                int next = name.Invoke(comp, builder, index);
                return rem.Invoke(comp, builder, next);
            }
        }

        /// <summary>
        /// Row renderer handed to ListView: one MachineItemHolder fragment per machine.
        /// </summary>
        internal sealed class MachineItemFragmentFactory : FSharpFunc<MachineBrief, NodeRenderFragment>
        {
            internal MachineItemFragmentFactory()
            {
            }

            public override NodeRenderFragment Invoke(MachineBrief item)
            {
                return new NodeRenderFragment(new MachineItemHolder(item).Invoke);
            }

            internal static readonly MachineItemFragmentFactory Instance = new MachineItemFragmentFactory();
        }

        /// <summary>
        /// Decides whether a row's machine is the current selection. It is rebuilt through bind
        /// whenever the selection changes.
        /// </summary>
        internal sealed class SelectedMachineMatcher : FSharpFunc<FSharpOption<MachineBrief>, IAdaptiveValue<bool>>
        {
            public MachineBrief item;

            internal SelectedMachineMatcher(MachineBrief item)
            {
                this.item = item;
            }

            public override IAdaptiveValue<bool> Invoke(FSharpOption<MachineBrief> selected)
            {
                // A null option means nothing is selected, so no row is highlighted.
                if (selected != null)
                {
                    // Compares through F# generic equality, so MachineBrief's own equality decides
                    // the match rather than object identity.
                    return AValModule.constant<bool>(selected.Value.Equals(item, LanguagePrimitives.GenericEqualityComparer));
                }
                return AValModule.constant<bool>(false);
            }
        }

        /// <summary>
        /// Gives ListView an adaptive flag per row. It is bound to the shared selectedMachine, so
        /// clicking one row updates the highlight on all of them.
        /// </summary>
        internal sealed class SelectedStateBinder : FSharpFunc<MachineBrief, IAdaptiveValue<bool>>
        {
            public ChangeableValue<FSharpOption<MachineBrief>> selectedMachine;

            internal SelectedStateBinder(ChangeableValue<FSharpOption<MachineBrief>> selectedMachine)
            {
                this.selectedMachine = selectedMachine;
            }

            public override IAdaptiveValue<bool> Invoke(MachineBrief item)
            {
                return AValModule.bind<FSharpOption<MachineBrief>, bool>(new SelectedMachineMatcher(item), selectedMachine);
            }
        }

        /// <summary>
        /// Callback for the per-row edit button. It calls the machines hook again with its flag set
        /// to Some(true), whereas the initial read in MachineDialogFactory passes None. The
        /// returned state is discarded.
        /// </summary>
        internal sealed class ReloadHookAction : FSharpFunc<Unit, Unit>
        {
            public IComponentHook hook;

            internal ReloadHookAction(IComponentHook hook)
            {
                this.hook = hook;
            }

            public override Unit Invoke(Unit unit)
            {
                Hooks_AppBasic.MachinesHook(hook, FSharpOption<bool>.Some(true));
                return null;
            }
        }

        /// <summary>
        /// Builds the per-row edit button through MachineEditor.Btn.
        /// </summary>
        internal sealed class MachineRowFragmentFactory : FSharpFunc<MachineBrief, NodeRenderFragment>
        {
            public IComponentHook hook;

            internal MachineRowFragmentFactory(IComponentHook hook)
            {
                this.hook = hook;
            }

            public override NodeRenderFragment Invoke(MachineBrief item)
            {
                // Passes the row's machine to the editor: its number, its name and its remark
                // wrapped in Some. Color.Inherit makes the icon take the row's text color.
                return MachineEditor.Btn(
                    FSharpOption<MachineCuo>.Some(new MachineCuo(item.Nr, item.Name, FSharpOption<string>.Some(item.Rem))),
                    FSharpOption<FSharpFunc<Unit, Unit>>.Some(new ReloadHookAction(hook)),
                    FSharpOption<string>.Some(EditIcon),
                    null,
                    null,
                    FSharpOption<Color>.Some(Color.Inherit));
            }
        }

        /// <summary>
        /// Writes a new selection into the ChangeableValue. It must run inside a transaction, as
        /// MachineSelectHandler does.
        /// </summary>
        internal sealed class SetSelectedMachineAction : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<FSharpOption<MachineBrief>> selectedMachine;
            public FSharpOption<MachineBrief> machine;

            internal SetSelectedMachineAction(ChangeableValue<FSharpOption<MachineBrief>> selectedMachine, FSharpOption<MachineBrief> machine)
            {
                this.selectedMachine = selectedMachine;
                this.machine = machine;
            }

            public override Unit Invoke(Unit unit)
            {
                selectedMachine.Value = machine;
                return null;
            }
        }

        /// <summary>
        /// Row click handler. It records the clicked machine as the selection and, in auto-select
        /// mode, also reports it to onSelect right away.
        /// </summary>
        internal sealed class MachineSelectHandler : FSharpFunc<MachineBrief, Unit>
        {
            public FSharpFunc<MachineBrief, Unit> onSelect;
            public bool autoSelect;
            public ChangeableValue<FSharpOption<MachineBrief>> selectedMachine;

            internal MachineSelectHandler(FSharpFunc<MachineBrief, Unit> onSelect, bool autoSelect, ChangeableValue<FSharpOption<MachineBrief>> selectedMachine)
            {
                this.onSelect = onSelect;
                this.autoSelect = autoSelect;
                this.selectedMachine = selectedMachine;
            }

            public override Unit Invoke(MachineBrief x)
            {
                // With autoSelect on, the click alone confirms the choice. With it off, the caller
                // only hears of it through the dialog's select button.
                if (autoSelect)
                {
                    onSelect.Invoke(x);
                }

                FSharpOption<MachineBrief> option = FSharpOption<MachineBrief>.Some(x);
                // FSharp.Data.Adaptive only accepts changes to a ChangeableValue inside transact.
                // When the transaction ends, dependents such as row highlights and the select
                // button are marked out of date.
                return TransactionModule.transact<Unit>(new SetSelectedMachineAction(selectedMachine, option));
            }
        }

        /// <summary>
        /// Bridges the close icon's mouse click to the F# onClose callback, which takes unit and
        /// gets null.
        /// </summary>
        internal sealed class CloseClickHandler
        {
            public FSharpFunc<Unit, Unit> onClose;

            public CloseClickHandler(FSharpFunc<Unit, Unit> onClose)
            {
                this.onClose = onClose;
            }

            internal void Invoke(MouseEventArgs args)
            {
                onClose.Invoke(null);
            }
        }

        /// <summary>
        /// Close button used when the dialog title text is empty. It writes four frames: component,
        /// style, icon and OnClick.
        /// </summary>
        internal sealed class CloseIconButtonStep
        {
            public FSharpFunc<Unit, Unit> onClose;

            public CloseIconButtonStep(FSharpFunc<Unit, Unit> onClose)
            {
                this.onClose = onClose;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudIconButton>(index);
                builder.AddAttribute(index + 1, "style", CloseButtonStyle);
                builder.AddAttribute(index + 2, "Icon", Icons.Material.Filled.Close);
                // Creating the callback with comp as receiver makes the event go through that
                // component.
                builder.AddAttribute<MouseEventArgs>(
                    index + 3,
                    "OnClick",
                    EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseClickHandler(onClose).Invoke)));
                builder.CloseComponent();
                // Four slots used: index through index + 3.
                return index + 4;
            }
        }

        /// <summary>
        /// Runs the title fragment as the TitleContent render fragment, numbering from 0.
        /// </summary>
        internal sealed class TitleFragmentRunner
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public TitleFragmentRunner(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // DefaultArg turns None into a null component. TitleContentStep always passes
                // Some(comp), so the original component is used.
                fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Sets MudDialog's TitleContent to the wrapped fragment. It takes one slot.
        /// </summary>
        internal sealed class TitleContentStep
        {
            public NodeRenderFragment fragment;

            public TitleContentStep(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(
                    index,
                    "TitleContent",
                    new RenderFragment(new TitleFragmentRunner(fragment, FSharpOption<IComponent>.Some(comp)).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Forwards to an attribute fragment unchanged. The dialog uses it to hold whichever title
        /// attribute was chosen.
        /// </summary>
        internal sealed class RenderDelegateStep
        {
            public AttrRenderFragment render;

            public RenderDelegateStep(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render.Invoke(comp, builder, index);
            }
        }

        /// <summary>
        /// Writes arbitrary content as one text frame. The dialog uses it for the translated title.
        /// </summary>
        internal sealed class TextStep
        {
            public object content;

            public TextStep(object content)
            {
                this.content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, content);
                return index + 1;
            }
        }

        /// <summary>
        /// Same as CloseClickHandler, used by the header that has a title.
        /// </summary>
        internal sealed class CloseClickHandlerSecond
        {
            public FSharpFunc<Unit, Unit> onClose;

            public CloseClickHandlerSecond(FSharpFunc<Unit, Unit> onClose)
            {
                this.onClose = onClose;
            }

            internal void Invoke(MouseEventArgs args)
            {
                onClose.Invoke(null);
            }
        }

        /// <summary>
        /// Header used when a title exists: a div with class dialog-title holding the title,
        /// followed by the close icon button.
        /// </summary>
        internal sealed class DialogHeaderStep
        {
            public FSharpFunc<Unit, Unit> onClose;
            public NodeRenderFragment title;

            public DialogHeaderStep(FSharpFunc<Unit, Unit> onClose, NodeRenderFragment title)
            {
                this.onClose = onClose;
                this.title = title;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
            {
                // The region gives its frames their own numbering starting at 0, so they cannot
                // clash with the caller's sequence numbers. The whole region takes one outer slot.
                builder.OpenRegion(sequence);
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "dialog-title");
                // The title starts at 2, after the div at 0 and its class at 1. With a one-slot
                // TextStep it returns 3, so the button gets 3 and its attributes 4 to 6.
                int next = title.Invoke(comp, builder, 2);
                builder.CloseElement();
                builder.OpenComponent<MudIconButton>(next);
                builder.AddAttribute(next + 1, "style", CloseButtonStyle);
                builder.AddAttribute(next + 2, "Icon", Icons.Material.Filled.Close);
                builder.AddAttribute<MouseEventArgs>(
                    next + 3,
                    "OnClick",
                    EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseClickHandlerSecond(onClose).Invoke)));
                builder.CloseComponent();
                builder.CloseRegion();
                // Only one outer slot is used, whatever the region holds.
                return sequence + 1;
            }
        }

        /// <summary>
        /// Same as TitleFragmentRunner, for the header with a title.
        /// </summary>
        internal sealed class TitleFragmentRunnerSecond
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public TitleFragmentRunnerSecond(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Same as TitleContentStep, for the header with a title.
        /// </summary>
        internal sealed class TitleContentStepSecond
        {
            public NodeRenderFragment fragment;

            public TitleContentStepSecond(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(
                    index,
                    "TitleContent",
                    new RenderFragment(new TitleFragmentRunnerSecond(fragment, FSharpOption<IComponent>.Some(comp)).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Same pass-through as RenderDelegateStep, for the header with a title.
        /// </summary>
        internal sealed class RenderDelegateStepSecond
        {
            public AttrRenderFragment render;

            public RenderDelegateStepSecond(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render.Invoke(comp, builder, index);
            }
        }

        /// <summary>
        /// Wraps the machine list in a flex column capped at 500px high, so long lists scroll
        /// within the dialog.
        /// </summary>
        internal sealed class DialogBodyStep
        {
            public NodeRenderFragment dialogContent;

            public DialogBodyStep(NodeRenderFragment dialogContent)
            {
                this.dialogContent = dialogContent;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "div");
                builder.AddAttribute(index + 1, "style", "max-height: 500px; display: flex; flex-direction: column; ");
                int next = dialogContent.Invoke(comp, builder, index + 2);
                builder.CloseElement();
                // CloseElement takes no sequence number, so the index after the content is
                // returned as is.
                return next;
            }
        }

        /// <summary>
        /// Runs the dialog body as the DialogContent render fragment, numbering from 0.
        /// </summary>
        internal sealed class DialogBodyFragmentRunner
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public DialogBodyFragmentRunner(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Writes the title attribute first, then DialogContent right after it. Example: from 1,
        /// TitleContent is at 1 and DialogContent at 2, and the step returns 3.
        /// </summary>
        internal sealed class DialogContentStep
        {
            public AttrRenderFragment render;
            public NodeRenderFragment fragment;

            public DialogContentStep(AttrRenderFragment render, NodeRenderFragment fragment)
            {
                this.render = render;
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(
                    next,
                    "DialogContent",
                    new RenderFragment(new DialogBodyFragmentRunner(fragment, FSharpOption<IComponent>.Some(comp)).Invoke));
                return next + 1;
            }
        }

        /// <summary>
        /// Callback for the add button. Like ReloadHookAction, it calls the machines hook with
        /// Some(true) and ignores the result.
        /// </summary>
        internal sealed class ReloadHookActionSecond : FSharpFunc<Unit, Unit>
        {
            public IComponentHook hook;

            internal ReloadHookActionSecond(IComponentHook hook)
            {
                this.hook = hook;
            }

            public override Unit Invoke(Unit unit)
            {
                Hooks_AppBasic.MachinesHook(hook, FSharpOption<bool>.Some(true));
                return null;
            }
        }

        /// <summary>
        /// Confirm-click handler. It captures the selection as it was when the button fragment was
        /// built.
        /// </summary>
        internal sealed class SelectClickHandler
        {
            public FSharpFunc<MachineBrief, Unit> onSelect;
            public FSharpOption<MachineBrief> selectedMachine;

            public SelectClickHandler(FSharpFunc<MachineBrief, Unit> onSelect, FSharpOption<MachineBrief> selectedMachine)
            {
                this.onSelect = onSelect;
                this.selectedMachine = selectedMachine;
            }

            internal void Invoke(MouseEventArgs args)
            {
                // With no selection there is nothing to report, so the click does nothing. The
                // button is also disabled in that case.
                if (selectedMachine == null)
                {
                    return;
                }

                onSelect.Invoke(selectedMachine.Value);
            }
        }

        /// <summary>
        /// Writes three attributes for the select button: Color, OnClick and Disabled.
        /// </summary>
        internal sealed class SelectButtonStep
        {
            public FSharpFunc<MachineBrief, Unit> onSelect;
            public FSharpOption<MachineBrief> selectedMachine;
            public bool disabled;

            public SelectButtonStep(FSharpFunc<MachineBrief, Unit> onSelect, FSharpOption<MachineBrief> selectedMachine, bool disabled)
            {
                this.onSelect = onSelect;
                this.selectedMachine = selectedMachine;
                this.disabled = disabled;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Color", Color.Primary);
                builder.AddAttribute<MouseEventArgs>(
                    index + 1,
                    "OnClick",
                    EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new SelectClickHandler(onSelect, selectedMachine).Invoke)));
                builder.AddAttribute(index + 2, "Disabled", disabled);
                return index + 3;
            }
        }

        /// <summary>
        /// Runs the inner attributes, then adds Variant.Filled in the next slot.
        /// </summary>
        internal sealed class VariantStep
        {
            public AttrRenderFragment render;

            public VariantStep(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Variant", Variant.Filled);
                return next + 1;
            }
        }

        /// <summary>
        /// One-slot writer for the select button's label.
        /// </summary>
        internal sealed class TextContentStepSecond
        {
            public string text;

            public TextContentStepSecond(string text)
            {
                this.text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, text);
                return index + 1;
            }
        }

        /// <summary>
        /// Runs the select button's label as its ChildContent, numbering from 0.
        /// </summary>
        internal sealed class NodeFragmentRunner
        {
            public NodeRenderFragment content;
            public IComponent comp;

            public NodeFragmentRunner(NodeRenderFragment content, IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                content.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Renders a MudButton with the given attributes and child content. Example: from 0, the
        /// button is at 0, Color/OnClick/Disabled at 1 to 3, Variant at 4, ChildContent at 5, and
        /// it returns 6.
        /// </summary>
        internal sealed class ButtonWithChildrenStep
        {
            public AttrRenderFragment attrs;
            public NodeRenderFragment content;

            public ButtonWithChildrenStep(AttrRenderFragment attrs, NodeRenderFragment content)
            {
                this.attrs = attrs;
                this.content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudButton>(index);
                int next = attrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new NodeFragmentRunner(content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Builds the select button for one selection value. It is bound to selectedMachine, so the
        /// button is rebuilt with the new handler and enabled state each time the selection
        /// changes.
        /// </summary>
        internal sealed class SelectedRowFragmentSelector : FSharpFunc<FSharpOption<MachineBrief>, IAdaptiveValue<NodeRenderFragment>>
        {
            public FSharpFunc<MachineBrief, Unit> onSelect;
            public Fun.Blazor.I18n.I18n i18n;

            internal SelectedRowFragmentSelector(FSharpFunc<MachineBrief, Unit> onSelect, Fun.Blazor.I18n.I18n i18n)
            {
                this.onSelect = onSelect;
                this.i18n = i18n;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<MachineBrief> selectedMachine)
            {
                // Disabled exactly when the selection is None.
                var buttonAttrs = new AttrRenderFragment(new SelectButtonStep(onSelect, selectedMachine, selectedMachine == null).Invoke);
                var attrs = new AttrRenderFragment(new VariantStep(buttonAttrs).Invoke);
                // Label text comes from the translation key for the common select button.
                string label = i18n.tran("Common.BtnSelect", Array.Empty<object>());
                var labelFragment = new NodeRenderFragment(new TextContentStepSecond(label).Invoke);
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new ButtonWithChildrenStep(attrs, labelFragment).Invoke));
            }
        }

        internal sealed partial class FragmentsHolder
        {
            /// <summary>
            /// Fragments rendered one after another, in enumeration order.
            /// </summary>
            public IEnumerable<NodeRenderFragment> fragments;

            public FragmentsHolder(IEnumerable<NodeRenderFragment> fragments)
            {
                this.fragments = fragments;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Each fragment starts where the one before it ended.
                int next = index;
                foreach (NodeRenderFragment node in fragments)
                {
                    next = node.Invoke(comp, builder, next);
                }
                return next;
            }
        }

        /// <summary>
        /// Runs the action buttons as the DialogActions render fragment, numbering from 0.
        /// </summary>
        internal sealed class DialogActionsFragmentRunner
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public DialogActionsFragmentRunner(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Builds the MudDialog with TitleContent, DialogContent and DialogActions. Example: from
        /// 0, the dialog is at 0, TitleContent at 1, DialogContent at 2, DialogActions at 3, and it
        /// returns 4.
        /// </summary>
        internal sealed class MachineDialogRenderer
        {
            public FSharpFunc<Unit, Unit> onClose;
            public FSharpFunc<MachineBrief, Unit> onSelect;
            public IComponentHook hook;
            public Fun.Blazor.I18n.I18n i18n;
            public bool autoSelect;
            public bool hasRights;
            public ChangeableValue<FSharpOption<MachineBrief>> selectedMachine;
            public NodeRenderFragment dialogContent;

            public MachineDialogRenderer(
                FSharpFunc<Unit, Unit> onClose,
                FSharpFunc<MachineBrief, Unit> onSelect,
                IComponentHook hook,
                Fun.Blazor.I18n.I18n i18n,
                bool autoSelect,
                bool hasRights,
                ChangeableValue<FSharpOption<MachineBrief>> selectedMachine,
                NodeRenderFragment dialogContent)
            {
                this.onClose = onClose;
                this.onSelect = onSelect;
                this.hook = hook;
                this.i18n = i18n;
                this.autoSelect = autoSelect;
                this.hasRights = hasRights;
                this.selectedMachine = selectedMachine;
                this.dialogContent = dialogContent;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudDialog>(index);

                // The dialog title is the translation of the machines label key.
                string title = i18n.tran("WTT.frmRoleRights.lblMachines", Array.Empty<object>());
                AttrRenderFragment titleAttrs;
                // When the translation is null or empty, TitleContent holds only the close button.
                // Otherwise it holds the titled header with its own close button.
                if (string.IsNullOrEmpty(title))
                {
                    var closeButton = new NodeRenderFragment(new CloseIconButtonStep(onClose).Invoke);
                    var wrapper = AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(
                        new AttrRenderFragment(new TitleContentStep(closeButton).Invoke));
                    titleAttrs = new AttrRenderFragment(new RenderDelegateStep(wrapper.Item).Invoke);
                }
                else
                {
                    var titleText = new NodeRenderFragment(new TextStep(title).Invoke);
                    var header = new NodeRenderFragment(new DialogHeaderStep(onClose, titleText).Invoke);
                    var wrapper = AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(
                        new AttrRenderFragment(new TitleContentStepSecond(header).Invoke));
                    titleAttrs = new AttrRenderFragment(new RenderDelegateStepSecond(wrapper.Item).Invoke);
                }

                // Wraps the bordered list body in an adaptive view built from a constant, so the
                // body itself never changes. The list inside it still updates on its own.
                NodeRenderFragment body = new DslAdaptive.AdaptiviewBuilder(null, FSharpOption<bool>.Some(true), null)
                    .Run(AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new DialogBodyStep(dialogContent).Invoke)));
                var contentAttrs = new AttrRenderFragment(new DialogContentStep(titleAttrs, body).Invoke);

                // Actions are collected in order, so the add button, when present, comes before
                // the select button.
                var actions = new List<NodeRenderFragment>();
                // Only users with the machine right get the add button. It passes no machine,
                // unlike the per-row edit button.
                if (hasRights)
                {
                    actions.Add(MachineEditor.Btn(
                        null,
                        FSharpOption<FSharpFunc<Unit, Unit>>.Some(new ReloadHookActionSecond(hook)),
                        FSharpOption<string>.Some(Icons.Material.Filled.Add),
                        FSharpOption<Size>.Some(Size.Medium),
                        FSharpOption<Variant>.Some(Variant.Filled),
                        FSharpOption<Color>.Some(Color.Secondary)));
                }

                // Without auto-select, a row click only marks the row, and this bound select
                // button reports the choice.
                if (!autoSelect)
                {
                    // 可以有选择二次确认的
                    actions.Add(DslAdaptive.adapt.Run(
                        AValModule.bind<FSharpOption<MachineBrief>, NodeRenderFragment>(
                            new SelectedRowFragmentSelector(onSelect, i18n),
                            selectedMachine)));
                }

                // The list is copied to an array, so the fragment keeps the actions gathered in
                // this render.
                var actionsFragment = new NodeRenderFragment(new FragmentsHolder(actions.ToArray()).Invoke);

                // The title and content attributes start right after the dialog component's own
                // slot.
                int next = contentAttrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(
                    next,
                    "DialogActions",
                    new RenderFragment(new DialogActionsFragmentRunner(actionsFragment, FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// The function DIComponent calls with its hook. It sets up translations, rights, loading
        /// state and selection, then returns the dialog fragment synchronously.
        /// </summary>
        internal sealed class MachineDialogFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
        {
            public FSharpOption<MachineBrief> defaultSelectedMachine;
            public FSharpFunc<Unit, Unit> onClose;
            public FSharpFunc<MachineBrief, Unit> onSelect;
            public FSharpOption<bool> autoSelect;

            internal MachineDialogFactory(
                FSharpOption<MachineBrief> defaultSelectedMachine,
                FSharpFunc<Unit, Unit> onClose,
                FSharpFunc<MachineBrief, Unit> onSelect,
                FSharpOption<bool> autoSelect)
            {
                this.defaultSelectedMachine = defaultSelectedMachine;
                this.onClose = onClose;
                this.onSelect = onSelect;
                this.autoSelect = autoSelect;
            }

            public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
            {
                Fun.Blazor.I18n.I18n i18n = ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;

                // Auto-select is on unless the caller passes Some(false).
                bool autoSelect2 = Operators.DefaultArg<bool>(autoSelect, true);

                // Checks the share store for the machine system right. That flag controls the add
                // button.
                bool hasRights = Stores.HasAnyRight(
                    LanriNor.Client.Share.Hooks.GetShareStore(hook),
                    new[] { SystemRight.SystemRight_Machine });

                // The adaptive loading state of the machine list. Every view below is derived from
                // it.
                ChangeableValue<LoadingState> loadingMachines = Hooks_AppBasic.MachinesHook(hook, null);

                // One selection cell per factory call, starting at the caller's default machine.
                // The row highlights, the click handler and the select button all share it.
                var selectedMachine = new ChangeableValue<FSharpOption<MachineBrief>>(defaultSelectedMachine);

                // The loading bar view, re-evaluated whenever the loading state changes.
                NodeRenderFragment loadingView = DslAdaptive.adapt.Run(
                    AValModule.bind<LoadingState, NodeRenderFragment>(LoadingStateAdapter.Instance, loadingMachines));

                // Maps the loading state to its list, or the empty list, then sorts by name.
                var selectList = new LoadedListSelector(new OrDefaultMachines(FSharpList<MachineBrief>.Empty));
                var sortList = new MachineListSorter(MachineNameSelector.Instance);
                IAdaptiveValue<FSharpList<MachineBrief>> machines =
                    AValModule.map<LoadingState, FSharpList<MachineBrief>>(new LoadingPipeline(selectList, sortList), loadingMachines);

                // Passes ListView the sorted machines, the text filter, the row renderer, the
                // selection binder, the per-row edit button factory, the loading bar and the click
                // handler. Each null argument stands for None.
                NodeRenderFragment machineList = ListView.WithFilter<MachineBrief>(
                    machines,
                    MachineTextFilter.Instance,
                    MachineItemFragmentFactory.Instance,
                    null,
                    FSharpOption<FSharpFunc<MachineBrief, IAdaptiveValue<bool>>>.Some(new SelectedStateBinder(selectedMachine)),
                    FSharpOption<FSharpFunc<MachineBrief, NodeRenderFragment>>.Some(new MachineRowFragmentFactory(hook)),
                    null,
                    null,
                    FSharpOption<NodeRenderFragment>.Some(loadingView),
                    FSharpOption<FSharpFunc<MachineBrief, Unit>>.Some(new MachineSelectHandler(onSelect, autoSelect2, selectedMachine)),
                    null,
                    null);

                // 弹窗
                return Task.FromResult(new NodeRenderFragment(
                    new MachineDialogRenderer(onClose, onSelect, hook, i18n, autoSelect2, hasRights, selectedMachine, machineList).Invoke));
            }
        }

        /// <summary>
        /// Mounts the dialog in a DIComponent that supplies the hook to MachineDialogFactory.
        /// </summary>
        internal sealed class KeyedDialogStep
        {
            public FSharpOption<MachineBrief> defaultSelectedMachine;
            public FSharpFunc<Unit, Unit> onClose;
            public FSharpFunc<MachineBrief, Unit> onSelect;
            public FSharpOption<bool> autoSelect;

            public KeyedDialogStep(
                FSharpOption<MachineBrief> defaultSelectedMachine,
                FSharpFunc<Unit, Unit> onClose,
                FSharpFunc<MachineBrief, Unit> onSelect,
                FSharpOption<bool> autoSelect)
            {
                this.defaultSelectedMachine = defaultSelectedMachine;
                this.onClose = onClose;
                this.onSelect = onSelect;
                this.autoSelect = autoSelect;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<IComponentHook>>(index);
                // The key is the default machine. When a different default arrives, Blazor treats
                // the component as new and rebuilds it, including a new selection cell, instead of
                // reusing the old one.
                builder.SetKey(defaultSelectedMachine);
                // MachineDialogFactory is the render function; DIComponent calls it with its own
                // IComponentHook.
                builder.AddAttribute(index + 1, "RenderFn", new MachineDialogFactory(defaultSelectedMachine, onClose, onSelect, autoSelect));
                builder.AddAttribute(index + 2, "IsStatic", true);
                builder.CloseComponent();
                // Three slots used: the component, RenderFn and IsStatic.
                return index + 3;
            }
        }
    }
}
