/*
 * Builds an icon button that opens a popover holding a reports tree, out of small closure classes
 * that each write part of a Blazor render tree. ReportsTreeHost places a DIComponent keyed by
 * category, and its render function, ReportsTreeFactory, does three things: it creates a
 * per-instance open flag, schedules loading of report paths after the first render, and binds the
 * adaptive id list. Each new id list goes through OpenStateBinder to IconButtonBuilder.
 * IconButtonBuilder pairs the open flag with its transactional setter and produces the button,
 * popover and overlay. The fragment classes share one rule: take a starting sequence number, write
 * frames from it, and return the next free number.
 */
using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Components.Report;
using static LanriNor.Client.Share.BasicControls;
using static LanriNor.Share.Reports;

namespace RenderFragments
{
    internal static partial class ReportTreeFragments
    {
        /// <summary>
        /// Returns a fixed SVG path markup string wrapped in Some. IconButtonBuilder uses it as the
        /// button icon whenever no icon option is given. The Unit argument is ignored.
        /// </summary>
        internal static FSharpOption<string> PrintIconSvg(Unit _)
        {
            return FSharpOption<string>.Some("<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 8H5c-1.66 0-3 1.34-3 3v6h4v4h12v-4h4v-6c0-1.66-1.34-3-3-3zm-3 11H8v-5h8v5zm3-7c-.55 0-1-.45-1-1s.45-1 1-1 1 .45 1 1-.45 1-1 1zm-1-9H6v4h12V3z\"/>");
        }

        /// <summary>
        /// A Node counts as empty when its second item reports IsEmpty. A Leaf counts as empty when
        /// its FullPath is null.
        /// </summary>
        internal static bool IsEmptyTreeItem(ReportTreeItem item)
        {
            if (item is ReportTreeItem.Node node)
            {
                return node.Item2.IsEmpty;
            }

            // Any item that is not a Node is cast straight to Leaf, so an item of any other case
            // would make this cast throw InvalidCastException.
            var leaf = (ReportTreeItem.Leaf)item;
            return leaf.Item.FullPath == null;
        }

        /// <summary>
        /// Registered on the hook's first-after-render event by ReportsTreeFactory. The request for
        /// the category's report paths therefore starts after the component has rendered once, not
        /// while the render function is being set up.
        /// </summary>
        internal sealed class LoadReportsOnRender : FSharpFunc<Unit, Unit>
        {
            public ReportsCategory category;
            public IComponentHook hook;

            internal LoadReportsOnRender(ReportsCategory category, IComponentHook hook)
            {
                this.category = category;
                this.hook = hook;
            }

            public override Unit Invoke(Unit _)
            {
                Hooks_AppBasic.UseReportPaths(hook, category, null);
                // Null is how F# Unit is represented when returned from C#.
                return null;
            }
        }

        /// <summary>
        /// Click handler given to IconButton.Build. Setting the shared open flag to true makes
        /// OpenStateBinder rebuild the button with the popover open and the overlay visible.
        /// </summary>
        internal sealed class OpenPopoverAction : FSharpFunc<Unit, Unit>
        {
            public FSharpFunc<bool, Unit> setIsOpen;

            internal OpenPopoverAction(FSharpFunc<bool, Unit> setIsOpen)
            {
                this.setIsOpen = setIsOpen;
            }

            public override Unit Invoke(Unit _)
            {
                return setIsOpen.Invoke(true);
            }
        }

        /// <summary>
        /// Turns the optional label string into a node fragment by writing a single content frame.
        /// </summary>
        internal sealed class ContentFragment
        {
            public object Content;

            public ContentFragment(object content)
            {
                Content = content;
            }

            /// <summary>
            /// Consumes exactly one sequence number, so with index 4 it writes at 4 and returns 5.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        /// <summary>
        /// Supplies MudPopover's Open parameter from the flag value captured when the button was
        /// built. IconButtonOverlay creates a fresh instance each time it renders, so the value
        /// follows the current open state.
        /// </summary>
        internal sealed class OpenAttributeFragment
        {
            public bool isOpen;

            public OpenAttributeFragment(bool isOpen)
            {
                this.isOpen = isOpen;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Open", isOpen);
                return index + 1;
            }
        }

        /// <summary>
        /// Writes the style and an Elevation of 2 on two consecutive sequence numbers: with index
        /// 10 they land on 10 and 11 and the method returns 12.
        /// </summary>
        internal static class PaperStyleFragment
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "style", "height: 100%; display: flex; flex-direction: column; align-items: stretch; overflow: hidden; max-height: 300px; ");
                builder.AddAttribute(index + 1, "Elevation", (object)2);
                return index + 2;
            }
        }

        /// <summary>
        /// Passed to ReportsTree.Create as its callback, which lets the tree close the popover by
        /// setting the shared open flag to false.
        /// </summary>
        internal sealed class ClosePopoverAction : FSharpFunc<Unit, Unit>
        {
            public FSharpFunc<bool, Unit> setIsOpen;

            internal ClosePopoverAction(FSharpFunc<bool, Unit> setIsOpen)
            {
                this.setIsOpen = setIsOpen;
            }

            public override Unit Invoke(Unit _)
            {
                return setIsOpen.Invoke(false);
            }
        }

        /// <summary>
        /// Wraps the reports tree in a div that fills its parent and scrolls vertically, so a long
        /// tree stays inside the popover's bounds.
        /// </summary>
        internal sealed class ReportsTreeContainer
        {
            public ReportsCategory category;
            public FSharpOption<Guid> guid;
            public FSharpFunc<int, FSharpFunc<FileData, bool>> templateFilter;
            public FSharpList<int> ids;
            public FSharpFunc<bool, Unit> setIsOpen;

            public ReportsTreeContainer(ReportsCategory category, FSharpOption<Guid> guid, FSharpFunc<int, FSharpFunc<FileData, bool>> templateFilter, FSharpList<int> ids, FSharpFunc<bool, Unit> setIsOpen)
            {
                this.category = category;
                this.guid = guid;
                this.templateFilter = templateFilter;
                this.ids = ids;
                this.setIsOpen = setIsOpen;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "div");
                builder.AddAttribute(index + 1, "style", "flex: 1; height: 100%; width: 100%; position: relative; overflow-x: hidden; overflow-y: auto; overflow-y: auto; ");
                // The div takes index and its style takes index+1, so the tree starts at index+2.
                // CloseElement uses no sequence number, so the number the tree returns is passed
                // on unchanged.
                var next = ReportsTree.Create(category, ids, guid, templateFilter, new ClosePopoverAction(setIsOpen)).Invoke(comp, builder, index + 2);
                builder.CloseElement();
                return next;
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment to Blazor's RenderFragment delegate by fixing the component.
        /// Numbering restarts at 0 because the delegate renders its own region of frames.
        /// </summary>
        internal sealed class NodeFragmentHost
        {
            public IComponent comp;
            public NodeRenderFragment fragment;

            public NodeFragmentHost(IComponent comp, NodeRenderFragment fragment)
            {
                this.comp = comp;
                this.fragment = fragment;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(comp, tb, 0);
            }
        }

        internal sealed partial class ReportsTreeState
        {
            /// <summary>
            /// Carries everything the popover's tree content needs, including the open flag as it
            /// was when the button was built. IconButtonOverlay uses its Invoke as the popover's
            /// child content.
            /// </summary>
            public ReportsCategory category;
            public FSharpOption<Guid> guid;
            public FSharpFunc<int, FSharpFunc<FileData, bool>> templateFilter;
            public FSharpList<int> ids;
            public FSharpFunc<bool, Unit> setIsOpen;
            public bool isOpen;

            public ReportsTreeState(ReportsCategory category, FSharpOption<Guid> guid, FSharpFunc<int, FSharpFunc<FileData, bool>> templateFilter, FSharpList<int> ids, FSharpFunc<bool, Unit> setIsOpen, bool isOpen)
            {
                this.category = category;
                this.guid = guid;
                this.templateFilter = templateFilter;
                this.ids = ids;
                this.setIsOpen = setIsOpen;
                this.isOpen = isOpen;
            }
        }

        /// <summary>
        /// Same adapter as NodeFragmentHost with the fields in a different order. PopoverFragment
        /// uses it to hand its child content to MudPopover.
        /// </summary>
        internal sealed class ChildContentHost
        {
            public NodeRenderFragment fragment;
            public IComponent comp;

            public ChildContentHost(NodeRenderFragment fragment, IComponent comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(comp, tb, 0);
            }
        }

        internal sealed class PopoverFragment
        {
            public AttrRenderFragment attributes;
            public NodeRenderFragment childContent;

            public PopoverFragment(AttrRenderFragment attributes, NodeRenderFragment childContent)
            {
                this.attributes = attributes;
                this.childContent = childContent;
            }

            /// <summary>
            /// Opens a MudPopover and lets the attribute fragment number itself from index+1.
            /// ChildContent takes whatever number that fragment returns. For example, with index 5,
            /// OpenAttributeFragment writes Open at 6 and returns 7, ChildContent goes on 7, and
            /// the method returns 8.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudPopover>(index);
                var next = attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ChildContentHost(childContent, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Click handler for the backdrop overlay. Any click on it sets the open flag to false,
        /// which hides both the popover and the overlay on the next rebuild.
        /// </summary>
        internal sealed class CloseOnClickHandler
        {
            public FSharpFunc<bool, Unit> setIsOpen;

            public CloseOnClickHandler(FSharpFunc<bool, Unit> setIsOpen)
            {
                this.setIsOpen = setIsOpen;
            }

            internal void Invoke(MouseEventArgs _)
            {
                setIsOpen.Invoke(false);
            }
        }

        /// <summary>
        /// Renders the button and its popover inside a flex div, followed by a full-screen overlay.
        /// Every value is captured at build time, so a change in the open flag or the ids produces
        /// a new instance rather than mutating this one.
        /// </summary>
        internal sealed class IconButtonOverlay
        {
            public ReportsCategory category;
            public FSharpOption<Guid> guid;
            public FSharpFunc<int, FSharpFunc<FileData, bool>> templateFilter;
            public FSharpList<int> ids;
            public FSharpFunc<bool, Unit> setIsOpen;
            public bool isOpen;
            public NodeRenderFragment iconBtn;

            public IconButtonOverlay(ReportsCategory category, FSharpOption<Guid> guid, FSharpFunc<int, FSharpFunc<FileData, bool>> templateFilter, FSharpList<int> ids, FSharpFunc<bool, Unit> setIsOpen, bool isOpen, NodeRenderFragment iconBtn)
            {
                this.category = category;
                this.guid = guid;
                this.templateFilter = templateFilter;
                this.ids = ids;
                this.setIsOpen = setIsOpen;
                this.isOpen = isOpen;
                this.iconBtn = iconBtn;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "div");
                builder.AddAttribute(index + 1, "class", "d-flex");
                var next = iconBtn.Invoke(comp, builder, index + 2);

                // The open attribute, the tree content and the popover are wrapped as fresh
                // fragments on every render. The popover therefore always reflects the isOpen
                // value captured in this instance.
                var openAttribute = new AttrRenderFragment(new OpenAttributeFragment(isOpen).Invoke);
                var treeContent = new NodeRenderFragment(new ReportsTreeState(category, guid, templateFilter, ids, setIsOpen, isOpen).Invoke);
                var popover = new NodeRenderFragment(new PopoverFragment(openAttribute, treeContent).Invoke);
                next = popover.Invoke(comp, builder, next);

                // The overlay is visible exactly when the popover is open. LockScroll keeps the
                // page behind from scrolling while it shows, and its click closes the popover.
                builder.OpenComponent<MudOverlay>(next);
                builder.AddAttribute(next + 1, "Visible", isOpen);
                builder.AddAttribute<MouseEventArgs>(next + 2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseOnClickHandler(setIsOpen).Invoke)));
                builder.AddAttribute(next + 3, "LockScroll", true);
                builder.CloseComponent();
                builder.CloseElement();
                // The div is at index, its class at index+1 and the button starts at index+2. The
                // popover continues from the number the button returns, and the overlay uses next
                // to next+3, so next+4 is the first free number.
                return next + 4;
            }
        }

        internal static class EmptyFragment
        {
            /// <summary>
            /// Writes nothing and returns index unchanged, so it can sit in a fragment chain
            /// without consuming sequence numbers.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return index;
            }
        }

        internal sealed partial class PrinterButtonBinder : FSharpFunc<LoadingState<ReportsTreeBundle>, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// The finished button-and-popover fragment. IconButtonBuilder passes it to the bind
            /// over the reports tree's loading state.
            /// </summary>
            public NodeRenderFragment printerBtn;

            internal PrinterButtonBinder(NodeRenderFragment printerBtn)
            {
                this.printerBtn = printerBtn;
            }
        }

        /// <summary>
        /// Turns one (isOpen, setIsOpen) pair, together with the id list captured by
        /// OpenStateBinder, into an adaptive button fragment. A new instance is built for every id
        /// list, and its Invoke runs again for every open-flag change.
        /// </summary>
        internal sealed class IconButtonBuilder : FSharpFunc<Tuple<bool, FSharpFunc<bool, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            public ReportsCategory category;
            public FSharpOption<Guid> guid;
            public FSharpFunc<int, FSharpFunc<FileData, bool>> templateFilter;
            public FSharpOption<string> label;
            public FSharpOption<Variant> variant;
            public FSharpOption<Color> color;
            public FSharpOption<string> icon;
            public FSharpOption<Size> size;
            public FSharpOption<bool> vertical;
            public IComponentHook hook;
            public FSharpList<int> ids;

            internal IconButtonBuilder(ReportsCategory category, FSharpOption<Guid> guid, FSharpFunc<int, FSharpFunc<FileData, bool>> templateFilter, FSharpOption<string> label, FSharpOption<Variant> variant, FSharpOption<Color> color, FSharpOption<string> icon, FSharpOption<Size> size, FSharpOption<bool> vertical, IComponentHook hook, FSharpList<int> ids)
            {
                this.category = category;
                this.guid = guid;
                this.templateFilter = templateFilter;
                this.label = label;
                this.variant = variant;
                this.color = color;
                this.icon = icon;
                this.size = size;
                this.vertical = vertical;
                this.hook = hook;
                this.ids = ids;
            }

            /// <summary>
            /// Item1 is the current open flag and Item2 is the setter made by OpenStateSetter. Both
            /// come from PairWithSetter.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<bool, FSharpFunc<bool, Unit>> state)
            {
                var setIsOpen = state.Item2;
                var isOpen = state.Item1;
                var onClick = new OpenPopoverAction(setIsOpen);

                // F# None is null in C#, so a missing label yields no label node rather than an
                // empty one.
                FSharpOption<NodeRenderFragment> labelNode = label == null
                    ? null
                    : FSharpOption<NodeRenderFragment>.Some(new NodeRenderFragment(new ContentFragment(label.Value).Invoke));

                // A null icon option falls back to the built-in SVG path, so the button always has
                // an icon.
                var buttonIcon = icon ?? PrintIconSvg(null);

                // Some(ids.IsEmpty) is passed as the eighth argument, so an empty id list gives
                // Some(true) and a non-empty one gives Some(false). The four trailing nulls are
                // None for the remaining options.
                var iconBtn = IconButton.Build(onClick, labelNode, variant, color, buttonIcon, size, vertical, FSharpOption<bool>.Some(ids.IsEmpty), null, null, null, null);
                var overlay = new NodeRenderFragment(new IconButtonOverlay(category, guid, templateFilter, ids, setIsOpen, isOpen, iconBtn).Invoke);

                // Bound to the loading state of the reports tree, so the button is rendered again
                // as templates arrive. The overlay fragment built above goes into that binder; the
                // view is not static, so the overlay built for a new open state replaces the old.
                return AValModule.constant(new DslAdaptive.AdaptiviewBuilder(null, FSharpOption<bool>.Some(false), null).Run(AValModule.bind<LoadingState<ReportsTreeBundle>, NodeRenderFragment>(new PrinterButtonBinder(overlay), StoreAndHooks.BuildReportsTree(hook, category))));
            }
        }

        /// <summary>
        /// The body run inside a transaction. It writes the captured new value into the changeable
        /// open flag.
        /// </summary>
        internal sealed class SetOpenValue : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<bool> isOpen;
            public bool NewValue;

            internal SetOpenValue(ChangeableValue<bool> isOpen, bool newValue)
            {
                this.isOpen = isOpen;
                NewValue = newValue;
            }

            public override Unit Invoke(Unit _)
            {
                isOpen.Value = NewValue;
                return null;
            }
        }

        /// <summary>
        /// The setter every handler uses to change the open flag. Wrapping the write in a
        /// transaction is how FSharp.Data.Adaptive propagates changes: dependents such as the map
        /// in OpenStateBinder are marked out of date and re-evaluated.
        /// </summary>
        internal sealed class OpenStateSetter : FSharpFunc<bool, Unit>
        {
            public ChangeableValue<bool> isOpen;

            internal OpenStateSetter(ChangeableValue<bool> isOpen)
            {
                this.isOpen = isOpen;
            }

            public override Unit Invoke(bool value)
            {
                return TransactionModule.transact<Unit>(new SetOpenValue(isOpen, value));
            }
        }

        /// <summary>
        /// Pairs each new open-flag value with the same setter, so IconButtonBuilder receives the
        /// value and the means to change it as one tuple.
        /// </summary>
        internal sealed class PairWithSetter : FSharpFunc<bool, Tuple<bool, FSharpFunc<bool, Unit>>>
        {
            public FSharpFunc<bool, Unit> setValue;

            internal PairWithSetter(FSharpFunc<bool, Unit> setValue)
            {
                this.setValue = setValue;
            }

            public override Tuple<bool, FSharpFunc<bool, Unit>> Invoke(bool value)
            {
                return new Tuple<bool, FSharpFunc<bool, Unit>>(value, setValue);
            }
        }

        /// <summary>
        /// Bound over the adaptive id list. Each time the ids change, it builds a new
        /// IconButtonBuilder for them and rebinds it to the open flag. The ChangeableValue comes
        /// from ReportsTreeFactory, so every rebuild shares the same open state.
        /// </summary>
        internal sealed class OpenStateBinder : FSharpFunc<FSharpList<int>, IAdaptiveValue<NodeRenderFragment>>
        {
            public ReportsCategory category;
            public FSharpOption<Guid> guid;
            public FSharpFunc<int, FSharpFunc<FileData, bool>> templateFilter;
            public FSharpOption<string> label;
            public FSharpOption<Variant> variant;
            public FSharpOption<Color> color;
            public FSharpOption<string> icon;
            public FSharpOption<Size> size;
            public FSharpOption<bool> vertical;
            public IComponentHook hook;
            public ChangeableValue<bool> isOpen;

            internal OpenStateBinder(ReportsCategory category, FSharpOption<Guid> guid, FSharpFunc<int, FSharpFunc<FileData, bool>> templateFilter, FSharpOption<string> label, FSharpOption<Variant> variant, FSharpOption<Color> color, FSharpOption<string> icon, FSharpOption<Size> size, FSharpOption<bool> vertical, IComponentHook hook, ChangeableValue<bool> isOpen)
            {
                this.category = category;
                this.guid = guid;
                this.templateFilter = templateFilter;
                this.label = label;
                this.variant = variant;
                this.color = color;
                this.icon = icon;
                this.size = size;
                this.vertical = vertical;
                this.hook = hook;
                this.isOpen = isOpen;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<int> ids)
            {
                var buttonBuilder = new IconButtonBuilder(category, guid, templateFilter, label, variant, color, icon, size, vertical, hook, ids);
                FSharpFunc<bool, Unit> setIsOpen = new OpenStateSetter(isOpen);
                // Mapping the flag through PairWithSetter yields an adaptive tuple that changes
                // whenever isOpen changes. The bind below then reruns IconButtonBuilder with the
                // new pair.
                var openState = AValModule.map<bool, Tuple<bool, FSharpFunc<bool, Unit>>>(new PairWithSetter(setIsOpen), isOpen);
                return AValModule.bind<Tuple<bool, FSharpFunc<bool, Unit>>, NodeRenderFragment>(buttonBuilder, openState);
            }
        }

        /// <summary>
        /// The render function handed to DIComponent. It runs with the component's hook and sets up
        /// the per-instance state and the adaptive chain.
        /// </summary>
        internal sealed class ReportsTreeFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
        {
            public ReportsCategory category;
            public IAdaptiveValue<FSharpList<int>> ids;
            public FSharpOption<Guid> guid;
            public FSharpFunc<int, FSharpFunc<FileData, bool>> templateFilter;
            public FSharpOption<string> label;
            public FSharpOption<Variant> variant;
            public FSharpOption<Color> color;
            public FSharpOption<string> icon;
            public FSharpOption<Size> size;
            public FSharpOption<bool> vertical;

            internal ReportsTreeFactory(ReportsCategory category, IAdaptiveValue<FSharpList<int>> ids, FSharpOption<Guid> guid, FSharpFunc<int, FSharpFunc<FileData, bool>> templateFilter, FSharpOption<string> label, FSharpOption<Variant> variant, FSharpOption<Color> color, FSharpOption<string> icon, FSharpOption<Size> size, FSharpOption<bool> vertical)
            {
                this.category = category;
                this.ids = ids;
                this.guid = guid;
                this.templateFilter = templateFilter;
                this.label = label;
                this.variant = variant;
                this.color = color;
                this.icon = icon;
                this.size = size;
                this.vertical = vertical;
            }

            public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
            {
                // A fresh flag, closed at start, for each hook. Two instances of this control
                // never share open state.
                var isOpen = new ChangeableValue<bool>(false);

                // Deferring the report-path load to the first after-render event keeps it out of
                // the render-function setup; LoadReportsOnRender then calls UseReportPaths with
                // the captured category.
                CommonExtensions.AddToObservable<Unit>(hook.OnFirstAfterRender, new LoadReportsOnRender(category, hook));

                var binder = new OpenStateBinder(category, guid, templateFilter, label, variant, color, icon, size, vertical, hook, isOpen);
                // The whole chain is built synchronously, so the fragment is returned as an
                // already completed Task. adapt.Run turns the bound adaptive value into a node
                // fragment that re-renders when the ids or the open flag change.
                return Task.FromResult(DslAdaptive.adapt.Run(AValModule.bind<FSharpList<int>, NodeRenderFragment>(binder, ids)));
            }
        }

        /// <summary>
        /// Entry fragment that places the control in a render tree. It captures the options and
        /// passes them to ReportsTreeFactory.
        /// </summary>
        internal sealed class ReportsTreeHost
        {
            public ReportsCategory category;
            public IAdaptiveValue<FSharpList<int>> ids;
            public FSharpOption<Guid> guid;
            public FSharpFunc<int, FSharpFunc<FileData, bool>> templateFilter;
            public FSharpOption<string> label;
            public FSharpOption<Variant> variant;
            public FSharpOption<Color> color;
            public FSharpOption<string> icon;
            public FSharpOption<Size> size;
            public FSharpOption<bool> vertical;

            public ReportsTreeHost(ReportsCategory category, IAdaptiveValue<FSharpList<int>> ids, FSharpOption<Guid> guid, FSharpFunc<int, FSharpFunc<FileData, bool>> templateFilter, FSharpOption<string> label, FSharpOption<Variant> variant, FSharpOption<Color> color, FSharpOption<string> icon, FSharpOption<Size> size, FSharpOption<bool> vertical)
            {
                this.category = category;
                this.ids = ids;
                this.guid = guid;
                this.templateFilter = templateFilter;
                this.label = label;
                this.variant = variant;
                this.color = color;
                this.icon = icon;
                this.size = size;
                this.vertical = vertical;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // SetKey ties the DIComponent instance to the category. When the category changes,
                // Blazor treats it as a different component, so a new hook, a new open flag and a
                // new report-path load follow.
                builder.OpenComponent<DIComponent<IComponentHook>>(index);
                builder.SetKey(category);
                builder.AddAttribute(index + 1, "RenderFn", (object)new ReportsTreeFactory(category, ids, guid, templateFilter, label, variant, color, icon, size, vertical));
                builder.AddAttribute(index + 2, "IsStatic", (object)true);
                builder.CloseComponent();
                // OpenComponent takes index, and RenderFn and IsStatic take index+1 and index+2.
                // SetKey and CloseComponent use no sequence number, so index+3 is returned.
                return index + 3;
            }
        }
    }
}
