/*
 * Builds a Blazor list of the cost centers that belong to the currently selected site, with a
 * caption text filter, an add button and a delete button on each row. The public costCenterList
 * returns a fragment that mounts a DI component; its render function, CostCenterListLoader, reads
 * translations, the selected site, the cost-center loading state and the shared selection from
 * hook-provided stores. The loading state is mapped through SiteCostCenterListSelector into the
 * item source for ListView.WithFilter, and LoadingFragmentMapper renders a status fragment from
 * the same state. Selection is shared through the SelectedCostCenter changeable value: the item
 * callback stores Some item, the add button stores Some blank cost center, and each row's flag
 * follows SelectedCostCenterNr. Every render helper takes a starting sequence number, emits its
 * frames and returns the next free number.
 */
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Share;
using LanriNor.Share.Logistics;
namespace LanriNor.Client.Logistics.CostCenter
{
    using CostCenter = LanriNor.Share.Logistics.CostCenter;

    [CompilationMapping(SourceConstructFlags.Module)]
    [AutoOpen]
    public static partial class CostCenterList
    {
        /// <summary>
        /// Render function that emits nothing and returns the incoming sequence number unchanged,
        /// so a caller's numbering continues as if it were absent.
        /// </summary>
        [Serializable]
        internal static class NoOpRenderer
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return index;
            }
        }

        [Serializable]
        internal sealed partial class LoadingFragmentMapper : FSharpFunc<LoadingState<FSharpList<CostCenter>>, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// Stateless, so a single shared instance is used wherever the mapper is passed.
            /// </summary>
            internal static readonly LoadingFragmentMapper Instance = new LoadingFragmentMapper();

            internal LoadingFragmentMapper()
            {
            }

            /// <summary>
            /// Turns each loading state into an adaptive fragment; because it is used through
            /// AValModule.bind, the rendered status switches whenever the loaded value changes
            /// state.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<FSharpList<CostCenter>> state) => LoadingFragments.ForState(state);
        }

        /// <summary>
        /// Wraps an arbitrary value, here a translated caption, so it can be emitted as text inside
        /// a fragment sequence.
        /// </summary>
        [Serializable]
        internal sealed class ContentRenderer
        {
            public object x;

            public ContentRenderer(object x)
            {
                this.x = x;
            }

            /// <summary>
            /// Consumes exactly one sequence number, for example index 7 writes content at 7 and
            /// returns 8.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, x);
                int result = index + 1;
                return result;
            }
        }

        [Serializable]
        internal sealed partial class SelectedCostCenterSetter : FSharpFunc<Unit, Unit>
        {
            /// <summary>
            /// Shared selection cell that the transaction writes into.
            /// </summary>
            public ChangeableValue<FSharpOption<CostCenter>> target;

            public FSharpOption<CostCenter> value;

            internal SelectedCostCenterSetter(ChangeableValue<FSharpOption<CostCenter>> targetArg, FSharpOption<CostCenter> valueArg)
            {
                this.target = targetArg;
                this.value = valueArg;
            }

            /// <summary>
            /// Runs inside TransactionModule.transact so that dependents of the changeable value
            /// are notified when the transaction ends; assigning outside a transaction is not
            /// permitted by FSharp.Data.Adaptive.
            /// </summary>
            public override Unit Invoke(Unit unit)
            {
                this.target.Value = value;
                // F# unit is represented as null in .NET, so null is the unit return value.
                return null;
            }
        }

        /// <summary>
        /// Handles a click on the add button by selecting a fresh, unsaved cost center instead of
        /// an existing one.
        /// </summary>
        [Serializable]
        internal sealed class NewCostCenterClickHandler
        {
            public IComponentHook hook;

            public NewCostCenterClickHandler(IComponentHook hook)
            {
                this.hook = hook;
            }

            internal void Invoke(MouseEventArgs delegateArg0)
            {
                ChangeableValue<FSharpOption<CostCenter>> selectedCostCenter = Hooks.SelectedCostCenter(hook);
                // A blank record: zeros for the numeric fields and an empty caption; the selection
                // shows it as the item being added.
                CostCenter newCostCenter = new CostCenter(0, 0, string.Empty, 0);
                FSharpOption<CostCenter> newSelection = FSharpOption<CostCenter>.Some(newCostCenter);
                // Putting Some blank into the shared selection is the whole effect of the click;
                // anything that edits the selection reacts to this change.
                TransactionModule.transact(new SelectedCostCenterSetter(selectedCostCenter, newSelection));
            }
        }

        /// <summary>
        /// Renders the small icon button that starts adding a cost center; it is disabled together
        /// with the rest of the list when isDisabled is set.
        /// </summary>
        [Serializable]
        internal sealed class AddButtonRenderer
        {
            public bool isDisabled;

            public IComponentHook hook;

            public AddButtonRenderer(bool isDisabled, IComponentHook hook)
            {
                this.isDisabled = isDisabled;
                this.hook = hook;
            }

            /// <summary>
            /// Uses five consecutive sequence numbers, one for the component and one for each of
            /// its four attributes; index 10 returns 15.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudIconButton>(index);
                int num = index + 1;
                // The callback is created against comp so Blazor re-renders that component after
                // the click; a new handler is built on every render with the current hook.
                builder.AddAttribute<MouseEventArgs>(num, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new NewCostCenterClickHandler(hook).Invoke)));
                int num2 = num + 1;
                builder.AddAttribute(num2, "Disabled", isDisabled);
                int num3 = num2 + 1;
                builder.AddAttribute(num3, "Icon", (object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm5 11h-4v4h-2v-4H7v-2h4V7h2v4h4v2z\"/>");
                int num4 = num3 + 1;
                builder.AddAttribute(num4, "Size", (object)Size.Small);
                int num5 = num4 + 1;
                builder.CloseComponent();
                int result = num5;
                return result;
            }
        }

        [Serializable]
        internal sealed partial class NodesRenderer
        {
            public IEnumerable<NodeRenderFragment> nodes;

            public NodesRenderer(IEnumerable<NodeRenderFragment> nodes)
            {
                this.nodes = nodes;
            }

            /// <summary>
            /// Delegates to LoadingFragments.Sequence, which renders the fragments in order and
            /// threads the sequence number through them.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LoadingFragments.Sequence(nodes, comp, builder, index);
        }

        /// <summary>
        /// Sort key for the visible list; ordering uses the caption text only.
        /// </summary>
        [Serializable]
        internal sealed class CaptionSelector : FSharpFunc<CostCenter, string>
        {
            internal static readonly CaptionSelector Instance = new CaptionSelector();

            internal CaptionSelector()
            {
            }

            public override string Invoke(CostCenter x)
            {
                return x.Caption;
            }
        }

        /// <summary>
        /// Keeps only cost centers whose SiteNr equals the Nr of the site captured when the loader
        /// ran.
        /// </summary>
        [Serializable]
        internal sealed class SiteFilter : FSharpFunc<CostCenter, bool>
        {
            public SiteBrief selectedSite;

            internal SiteFilter(SiteBrief selectedSite)
            {
                this.selectedSite = selectedSite;
            }

            public override bool Invoke(CostCenter x)
            {
                return x.SiteNr == selectedSite.Nr;
            }
        }

        /// <summary>
        /// Projects the loading state onto the list that ListView displays, filtered by site and
        /// sorted by caption.
        /// </summary>
        [Serializable]
        internal sealed class SiteCostCenterListSelector : FSharpFunc<LoadingState<FSharpList<CostCenter>>, FSharpList<CostCenter>>
        {
            public SiteBrief selectedSite;

            internal SiteCostCenterListSelector(SiteBrief selectedSite)
            {
                this.selectedSite = selectedSite;
            }

            public override FSharpList<CostCenter> Invoke(LoadingState<FSharpList<CostCenter>> costCenters)
            {
                CaptionSelector captionSelector = CaptionSelector.Instance;
                FSharpList<CostCenter> items;
                // Both Loaded and Reloading carry data, so during a reload the previous items stay
                // on screen instead of disappearing.
                if (costCenters is LoadingState<FSharpList<CostCenter>>.Loaded loaded)
                {
                    items = loaded.Item;
                }
                else if (costCenters is LoadingState<FSharpList<CostCenter>>.Reloading reloading)
                {
                    items = reloading.Item;
                }
                else
                {
                    // Any other state yields an empty list, so the list view shows no rows while
                    // nothing has been loaded.
                    items = FSharpList<CostCenter>.Empty;
                }

                // Filter first, then sort; for items with captions "B" on site 1, "A" on site 2
                // and "C" on site 1 and selected site 1 the result is "B", "C".
                return SeqModule.ToList(SeqModule.SortBy(captionSelector, SeqModule.Filter(new SiteFilter(selectedSite), items)));
            }
        }

        /// <summary>
        /// Two-argument filter handed to ListView: the search text first, the candidate item
        /// second.
        /// </summary>
        [Serializable]
        internal sealed class CaptionContainsFilter : OptimizedClosures.FSharpFunc<string, CostCenter, bool>
        {
            internal static readonly CaptionContainsFilter Instance = new CaptionContainsFilter();

            internal CaptionContainsFilter()
            {
            }

            public override bool Invoke(string str, CostCenter item)
            {
                // Case-insensitive ordinal substring test; the text "ab" matches a caption
                // "LAB-1", and an empty search text matches every caption.
                return item.Caption.Contains(str, StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Renders a caption inside a div whose style lets long captions break at any character and
        /// keeps whitespace, so the text wraps within the row.
        /// </summary>
        [Serializable]
        internal sealed class CaptionRenderer
        {
            public CostCenter costCenter;

            public CaptionRenderer(CostCenter costCenter)
            {
                this.costCenter = costCenter;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "div");
                int num = index + 1;
                builder.AddAttribute(num, "style", "line-break: anywhere; white-space: break-spaces; ");
                int num2 = num + 1;
                builder.AddContent(num2, costCenter.Caption);
                int num3 = num2 + 1;
                builder.CloseElement();
                int result = num3;
                return result;
            }
        }

        /// <summary>
        /// Stateless mapper from a cost center to its caption fragment, used as the main content of
        /// each list item.
        /// </summary>
        [Serializable]
        internal sealed class CostCenterRenderMapper : FSharpFunc<CostCenter, NodeRenderFragment>
        {
            internal static readonly CostCenterRenderMapper Instance = new CostCenterRenderMapper();

            internal CostCenterRenderMapper()
            {
            }

            public override NodeRenderFragment Invoke(CostCenter costCenter)
            {
                return new NodeRenderFragment(new CaptionRenderer(costCenter).Invoke);
            }
        }

        /// <summary>
        /// Decides from the currently selected number whether the captured item is the selected
        /// one.
        /// </summary>
        [Serializable]
        internal sealed class NrMatchMapper : FSharpFunc<FSharpOption<int>, IAdaptiveValue<bool>>
        {
            public CostCenter item;

            internal NrMatchMapper(CostCenter item)
            {
                this.item = item;
            }

            public override IAdaptiveValue<bool> Invoke(FSharpOption<int> selectedNr)
            {
                // None is represented as null in F# options, so a null check means no cost center
                // is selected.
                if (selectedNr != null)
                {
                    int value = selectedNr.Value;
                    // Compares by Nr only; selected number 5 and item Nr 5 give true, regardless
                    // of other fields.
                    return AValModule.constant(value == item.Nr);
                }

                return AValModule.constant(false);
            }
        }

        /// <summary>
        /// Produces the per-item selected flag for ListView, binding each item to the shared
        /// selected number.
        /// </summary>
        [Serializable]
        internal sealed class IsSelectedBinder : FSharpFunc<CostCenter, IAdaptiveValue<bool>>
        {
            public IComponentHook hook;

            internal IsSelectedBinder(IComponentHook hook)
            {
                this.hook = hook;
            }

            public override IAdaptiveValue<bool> Invoke(CostCenter item)
            {
                // Because of bind, every row's flag is recomputed when SelectedCostCenterNr
                // changes, without rebuilding the list itself.
                return AValModule.bind(new NrMatchMapper(item), Hooks.SelectedCostCenterNr(hook));
            }
        }

        /// <summary>
        /// Click handler for the row button; it passes the row's number to Hooks.ConfirmDelete.
        /// </summary>
        [Serializable]
        internal sealed class SelectCostCenterClickHandler
        {
            public IComponentHook hook;

            public CostCenter item;

            public SelectCostCenterClickHandler(IComponentHook hook, CostCenter item)
            {
                this.hook = hook;
                this.item = item;
            }

            internal void Invoke(MouseEventArgs delegateArg0)
            {
                Hooks.ConfirmDelete(hook, item.Nr);
            }
        }

        /// <summary>
        /// Renders the row's icon button with inherited colour; the click goes to
        /// SelectCostCenterClickHandler for this item.
        /// </summary>
        [Serializable]
        internal sealed class EditButtonRenderer
        {
            public bool isDisabled;

            public IComponentHook hook;

            public CostCenter item;

            public EditButtonRenderer(bool isDisabled, IComponentHook hook, CostCenter item)
            {
                this.isDisabled = isDisabled;
                this.hook = hook;
                this.item = item;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudIconButton>(index);
                int num = index + 1;
                builder.AddAttribute(num, "Icon", (object)"<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M16 9v10H8V9h8m-1.5-6h-5l-1 1H5v2h14V4h-3.5l-1-1zM18 7H6v12c0 1.1.9 2 2 2h8c1.1 0 2-.9 2-2V7z\"/>");
                int num2 = num + 1;
                builder.AddAttribute(num2, "Size", (object)Size.Small);
                int num3 = num2 + 1;
                builder.AddAttribute(num3, "Color", (object)Color.Inherit);
                int num4 = num3 + 1;
                // Created against comp so the owning component re-renders after the handler runs;
                // the handler captures this row's item.
                builder.AddAttribute<MouseEventArgs>(num4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new SelectCostCenterClickHandler(hook, item).Invoke)));
                int num5 = num4 + 1;
                builder.AddAttribute(num5, "Disabled", isDisabled);
                int num6 = num5 + 1;
                builder.CloseComponent();
                int result = num6;
                return result;
            }
        }

        /// <summary>
        /// Trailing decorative icon for each row; it has no click handler.
        /// </summary>
        [Serializable]
        internal static class ChevronIconRenderer
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudIcon>(index);
                int num = index + 1;
                builder.AddAttribute(num, "Size", (object)Size.Small);
                int num2 = num + 1;
                builder.AddAttribute(num2, "Color", (object)Color.Inherit);
                int num3 = num2 + 1;
                builder.AddAttribute(num3, "Icon", (object)"<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M8.59 16.59L13.17 12 8.59 7.41 10 6l6 6-6 6-1.41-1.41z\"/>");
                int num4 = num3 + 1;
                builder.CloseComponent();
                int result = num4;
                return result;
            }
        }

        [Serializable]
        internal sealed partial class ChildNodesRenderer
        {
            public IEnumerable<NodeRenderFragment> nodes;

            public ChildNodesRenderer(IEnumerable<NodeRenderFragment> nodes)
            {
                this.nodes = nodes;
            }

            /// <summary>
            /// Same sequencing as NodesRenderer, applied to the two fragments that make up a row's
            /// trailing part.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LoadingFragments.Sequence(nodes, comp, builder, index);
        }

        [Serializable]
        internal sealed partial class RowRenderFactory : FSharpFunc<CostCenter, NodeRenderFragment>
        {
            public bool isDisabled;

            public IComponentHook hook;

            internal RowRenderFactory(bool isDisabled, IComponentHook hook)
            {
                this.isDisabled = isDisabled;
                this.hook = hook;
            }

            /// <summary>Each row ends with its delete button and a chevron.</summary>
            public override NodeRenderFragment Invoke(CostCenter item)
            {
                // Order matters: the button is emitted before the icon, so it appears first in the
                // row.
                IEnumerable<NodeRenderFragment> nodes = new NodeRenderFragment[]
                {
                    new NodeRenderFragment(new EditButtonRenderer(isDisabled, hook, item).Invoke),
                    new NodeRenderFragment(ChevronIconRenderer.Invoke),
                };
                return new NodeRenderFragment(new ChildNodesRenderer(nodes).Invoke);
            }
        }

        /// <summary>
        /// Transaction body that assigns an option to the shared selection; behaves the same as
        /// SelectedCostCenterSetter.
        /// </summary>
        [Serializable]
        internal sealed class SetValueAction : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<FSharpOption<CostCenter>> target;

            public FSharpOption<CostCenter> value;

            internal SetValueAction(ChangeableValue<FSharpOption<CostCenter>> target, FSharpOption<CostCenter> value)
            {
                this.target = target;
                this.value = value;
            }

            public override Unit Invoke(Unit unit)
            {
                target.Value = value;
                return null;
            }
        }

        /// <summary>
        /// Wraps every selection change in its own transaction so observers of the changeable value
        /// are notified.
        /// </summary>
        [Serializable]
        internal sealed class SelectionTransactor : FSharpFunc<FSharpOption<CostCenter>, Unit>
        {
            public ChangeableValue<FSharpOption<CostCenter>> target;

            internal SelectionTransactor(ChangeableValue<FSharpOption<CostCenter>> target)
            {
                this.target = target;
            }

            public override Unit Invoke(FSharpOption<CostCenter> value)
            {
                return TransactionModule.transact(new SetValueAction(target, value));
            }
        }

        /// <summary>
        /// Adapts ListView's item callback, which receives a plain cost center, to the option-typed
        /// setter by wrapping the item in Some.
        /// </summary>
        [Serializable]
        internal sealed class SelectionAdapter : FSharpFunc<CostCenter, Unit>
        {
            public FSharpFunc<FSharpOption<CostCenter>, Unit> setSelected;

            internal SelectionAdapter(FSharpFunc<FSharpOption<CostCenter>, Unit> setSelected)
            {
                this.setSelected = setSelected;
            }

            public override Unit Invoke(CostCenter x)
            {
                return setSelected.Invoke(FSharpOption<CostCenter>.Some(x));
            }
        }

        /// <summary>
        /// Render function run by the DI component: it gathers the stores from the hook and builds
        /// the filtered list view.
        /// </summary>
        [Serializable]
        internal sealed class CostCenterListLoader : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
        {
            public bool isDisabled;

            internal CostCenterListLoader(bool isDisabled)
            {
                this.isDisabled = isDisabled;
            }

            public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
            {
                // Read once with .Value, so the translation function is the one current when the
                // loader runs.
                Fun.Blazor.I18n.I18n i18n = LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
                // The selected site is read once and captured into the site filter; a precondition
                // is that the store holds a site at this point.
                SiteBrief selectedSite = LanriNor.Client.Components.Stores.GetSelectedSite(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value.Value;
                // Adaptive loading state of all cost centers; both the status fragment and the
                // visible list are derived from it.
                ChangeableValue<LoadingState<FSharpList<CostCenter>>> costCenters = LanriNor.Client.Components.Hooks_AppBasic.CostCentersHook(hook, null);
                // Binding the loading state to LoadingFragmentMapper and running it through adapt
                // gives one fragment that follows every change of the loading state.
                NodeRenderFragment value = DslAdaptive.adapt.Run(AValModule.bind(LoadingFragmentMapper.Instance, costCenters));
                NodeRenderFragment[] nodes = new NodeRenderFragment[2];
                // Translated label shown before the add button in the header fragment.
                object addCaption = i18n.tran("Common.BtnAdd", Array.Empty<object>());
                nodes[0] = new NodeRenderFragment(new ContentRenderer(addCaption).Invoke);
                nodes[1] = new NodeRenderFragment(new AddButtonRenderer(isDisabled, hook).Invoke);
                // Caption and add button are combined into one fragment, which is passed to
                // ListView as header.
                NodeRenderFragment endRender = new NodeRenderFragment(new NodesRenderer(nodes).Invoke);
                // map rather than bind: a change of loading state only re-filters and re-sorts,
                // and the resulting list is adaptive for ListView.
                IAdaptiveValue<FSharpList<CostCenter>> adaptiveFilteredValue = AValModule.map(new SiteCostCenterListSelector(selectedSite), costCenters);
                CaptionContainsFilter labelMatch = CaptionContainsFilter.Instance;
                CostCenterRenderMapper itemRender = CostCenterRenderMapper.Instance;
                // Gives ListView a per-item selected flag bound to the shared selection.
                FSharpOption<FSharpFunc<CostCenter, IAdaptiveValue<bool>>> control = FSharpOption<FSharpFunc<CostCenter, IAdaptiveValue<bool>>>.Some(new IsSelectedBinder(hook));
                // Gives each item the trailing row fragment with its button and chevron.
                FSharpOption<FSharpFunc<CostCenter, NodeRenderFragment>> startRender = FSharpOption<FSharpFunc<CostCenter, NodeRenderFragment>>.Some(new RowRenderFactory(isDisabled, hook));
                // The names follow their use in the call below: header carries the add controls
                // and endFilter carries the loading-status fragment.
                FSharpOption<NodeRenderFragment> header = FSharpOption<NodeRenderFragment>.Some(endRender);
                FSharpOption<NodeRenderFragment> endFilter = FSharpOption<NodeRenderFragment>.Some(value);
                ChangeableValue<FSharpOption<CostCenter>> selectedCostCenter = Hooks.SelectedCostCenter(hook);
                FSharpFunc<FSharpOption<CostCenter>, Unit> setSelected = new SelectionTransactor(selectedCostCenter);
                // Each null stands for an F# None, leaving that ListView option unset; the result
                // is already available, so it is wrapped with Task.FromResult.
                return Task.FromResult(ListView.WithFilter<CostCenter>(adaptiveFilteredValue, labelMatch, itemRender, null, control, startRender, null, header, endFilter, FSharpOption<FSharpFunc<CostCenter, Unit>>.Some(new SelectionAdapter(setSelected)), null, null));
            }
        }

        /// <summary>
        /// Mounts the list inside a DIComponent so the loader receives an IComponentHook and its
        /// stores.
        /// </summary>
        [Serializable]
        internal sealed class CostCenterListHost
        {
            public bool isDisabled;

            public CostCenterListHost(bool isDisabled)
            {
                this.isDisabled = isDisabled;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<IComponentHook>>(index);
                int num = index + 1;
                // SetKey does not take a sequence number, which is why the next attribute reuses
                // num instead of advancing it.
                builder.SetKey((object)"CostCenterList");
                int num2 = num;
                // The loader instance carries isDisabled; the DI component calls it with its hook.
                builder.AddAttribute(num2, "RenderFn", (object)new CostCenterListLoader(isDisabled));
                int num3 = num2 + 1;
                // Marks the DI component as static, which is passed to DIComponent's IsStatic
                // parameter.
                builder.AddAttribute(num3, "IsStatic", true);
                int num4 = num3 + 1;
                builder.CloseComponent();
                int result = num4;
                return result;
            }
        }

        /// <summary>
        /// Public entry point; isDisabled is forwarded through the host and loader to the add
        /// button and every row button.
        /// </summary>
        public static NodeRenderFragment costCenterList(bool isDisabled)
        {
            return new NodeRenderFragment(new CostCenterListHost(isDisabled).Invoke);
        }
    }
}
