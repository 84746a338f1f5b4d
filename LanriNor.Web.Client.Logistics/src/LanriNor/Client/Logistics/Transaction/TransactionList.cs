/*
 * Builds a role-specific list of account transactions as a Fun.Blazor render fragment on MudBlazor
 * controls. transactionList returns a fragment that mounts a keyed DIComponent whose render
 * function, PageRenderFactory, reads the role's transactions through Hooks. It keeps those whose
 * accounts lie in the selected site, turns them into RoleActionAccountCuo items sorted by caption
 * and hands them to ListView.WithFilter with a header, a loading fragment and per-row buttons. The
 * FSharpFunc subclasses are the closures that list calls to filter, map, label, test selection and
 * render rows. Selection lives in the ChangeableValue from Hooks.SelectedTransaction: the add
 * button and row clicks write it inside transact, and each row's selected flag is bound to it.
 */
namespace LanriNor.Client.Logistics.Transaction;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Fun.Blazor;
using Fun.Result;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;
using LanriNor.Share;
using LanriNor.Share.Logistics;

public static partial class TransactionList
{
    /// <summary>
    /// Entry point that returns a fragment rendering this list for one role; isDisabled is passed
    /// down to the add and delete buttons.
    /// </summary>
    public static NodeRenderFragment transactionList(bool isDisabled, int roleId)
    {
        // The key embeds the role, so role 7 gives "TransactionList-7"; invariant culture keeps
        // the digits the same under any UI culture.
        string key = "TransactionList-" + roleId.ToString(CultureInfo.InvariantCulture);
        // The renderer opens a component keyed by this string. Blazor then treats a different role
        // as a different component and builds new hook state for it.
        return new NodeRenderFragment(new KeyedComponentRenderer(isDisabled, roleId, key).Invoke);
    }

    /// <summary>
    /// Sort key for the list: returns an item's Caption. It holds no state, so the one shared
    /// Instance is reused.
    /// </summary>
    internal sealed class CaptionSelector : FSharpFunc<RoleActionAccountCuo, string>
    {
        internal static readonly CaptionSelector Instance = new CaptionSelector();

        internal CaptionSelector()
        {
        }

        public override string Invoke(RoleActionAccountCuo x)
        {
            return x.Caption;
        }
    }

    /// <summary>
    /// Projects a loaded transaction into the item type the list displays, through ToTransaction.
    /// </summary>
    internal sealed class TransactionToRoleAction : FSharpFunc<TransactionWithCostCenter, RoleActionAccountCuo>
    {
        internal static readonly TransactionToRoleAction Instance = new TransactionToRoleAction();

        internal TransactionToRoleAction()
        {
        }

        public override RoleActionAccountCuo Invoke(TransactionWithCostCenter x)
        {
            return x.ToTransaction();
        }
    }

    /// <summary>
    /// Site predicate that keeps a transaction when either its source or its target account belongs
    /// to the selected site.
    /// </summary>
    internal sealed class SiteFilter : FSharpFunc<TransactionWithCostCenter, bool>
    {
        public SiteBrief selectedSite;

        internal SiteFilter(SiteBrief selectedSite)
        {
            this.selectedSite = selectedSite;
        }

        public override bool Invoke(TransactionWithCostCenter x)
        {
            // The source account is checked first; if its site matches, the target is not
            // examined. For site 3, a transfer from site 3 to site 5 is kept, and so is one from 5
            // to 3.
            if (x.AccountNrFromNavigation.SiteNr == selectedSite.Nr)
            {
                return true;
            }
            return x.AccountNrToNavigation.SiteNr == selectedSite.Nr;
        }
    }

    /// <summary>
    /// Converts the loading state of a role's transactions into the item list shown by the
    /// ListView. It captures the site given at construction, so the filter uses that site until a
    /// new instance is made.
    /// </summary>
    internal sealed class LoadingStateToActions : FSharpFunc<LoadingState<FSharpList<TransactionWithCostCenter>>, FSharpList<RoleActionAccountCuo>>
    {
        public SiteBrief selectedSite;

        internal LoadingStateToActions(SiteBrief selectedSite)
        {
            this.selectedSite = selectedSite;
        }

        public override FSharpList<RoleActionAccountCuo> Invoke(LoadingState<FSharpList<TransactionWithCostCenter>> transactions)
        {
            CaptionSelector caption = CaptionSelector.Instance;
            TransactionToRoleAction toTransaction = TransactionToRoleAction.Instance;

            FSharpList<TransactionWithCostCenter> list;
            // Both Loaded and Reloading carry a list. Reading Reloading too keeps the previous
            // rows on screen while fresh data is fetched.
            if (transactions is LoadingState<FSharpList<TransactionWithCostCenter>>.Loaded loaded)
            {
                list = loaded.Item;
            }
            else if (transactions is LoadingState<FSharpList<TransactionWithCostCenter>>.Reloading reloading)
            {
                list = reloading.Item;
            }
            else
            {
                // Any other state has no data yet and yields an empty list, so the ListView shows
                // no rows rather than failing.
                list = FSharpList<TransactionWithCostCenter>.Empty;
            }

            // Filter, then map, then sort. The result is materialised with ToList, so the lazy
            // sequences run once per new loading state.
            IEnumerable<TransactionWithCostCenter> filtered = SeqModule.Filter(new SiteFilter(selectedSite), list);
            IEnumerable<RoleActionAccountCuo> mapped = SeqModule.Map(toTransaction, filtered);
            // SortBy is a stable sort, so items with equal captions keep the order in which the
            // transactions arrived.
            return SeqModule.ToList(SeqModule.SortBy(caption, mapped));
        }
    }

    /// <summary>
    /// Renders nothing and returns the sequence number it was given, so the next fragment can use
    /// the same number.
    /// </summary>
    internal static class EmptyRenderer
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return index;
        }
    }

    internal sealed partial class LoadingStateToFragment : FSharpFunc<LoadingState<FSharpList<TransactionWithCostCenter>>, IAdaptiveValue<NodeRenderFragment>>
    {
        internal static readonly LoadingStateToFragment Instance = new LoadingStateToFragment();

        internal LoadingStateToFragment()
        {
        }

        /// <summary>
        /// The fragment for each loading state is produced by LoadingFragments.ForState.
        /// PageRenderFactory binds it adaptively, so the fragment changes whenever the state does.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<FSharpList<TransactionWithCostCenter>> state) => LoadingFragments.ForState(state);
    }

    /// <summary>
    /// Writes one text frame at the given sequence number and reports the next free number. The
    /// header uses it for the localized add caption.
    /// </summary>
    internal sealed class ContentRenderer
    {
        public object content;

        public ContentRenderer(object content)
        {
            this.content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, content);
            return index + 1;
        }
    }

    internal sealed partial class SetSelectionAction : FSharpFunc<Unit, Unit>
    {
        /// <summary>
        /// The selection cell to write and the value to put in it, captured so the write can run
        /// later inside a transaction.
        /// </summary>
        public ChangeableValue<FSharpOption<RoleActionAccountCuo>> @this;
        public FSharpOption<RoleActionAccountCuo> x;

        internal SetSelectionAction(ChangeableValue<FSharpOption<RoleActionAccountCuo>> thisArg, FSharpOption<RoleActionAccountCuo> xArg)
        {
            this.@this = thisArg;
            this.x = xArg;
        }

        /// <summary>
        /// Sets the cell and returns null, which is how F# represents unit.
        /// </summary>
        public override Unit Invoke(Unit unit)
        {
            this.@this.Value = x;
            return null;
        }
    }

    /// <summary>
    /// Click handler for the add button. It replaces the current selection with a fresh item tied
    /// to this role.
    /// </summary>
    internal sealed class SelectRoleHandler
    {
        public int roleId;
        public IComponentHook hook;

        public SelectRoleHandler(int roleId, IComponentHook hook)
        {
            this.roleId = roleId;
            this.hook = hook;
        }

        internal void Invoke(MouseEventArgs args)
        {
            // Reads the same shared selection cell that the row highlighting and row clicks use.
            ChangeableValue<FSharpOption<RoleActionAccountCuo>> selected = Hooks.SelectedTransaction(hook);
            // Builds the item from zeros, this roleId and an empty string. It does not come from
            // the loaded list.
            RoleActionAccountCuo newItem = new RoleActionAccountCuo(0, 0, roleId, 0, 0, "");
            FSharpOption<RoleActionAccountCuo> value = FSharpOption<RoleActionAccountCuo>.Some(newItem);
            // The write goes through transact so that adaptive values depending on the selection
            // see the change and are re-evaluated.
            TransactionModule.transact(new SetSelectionAction(selected, value));
        }
    }

    /// <summary>
    /// Renders the small add icon button in the list header. A click runs SelectRoleHandler for
    /// this role and hook.
    /// </summary>
    internal sealed class AddButtonRenderer
    {
        public bool isDisabled;
        public int roleId;
        public IComponentHook hook;

        public AddButtonRenderer(bool isDisabled, int roleId, IComponentHook hook)
        {
            this.isDisabled = isDisabled;
            this.roleId = roleId;
            this.hook = hook;
        }

        /// <summary>
        /// Takes five sequence numbers: index for the component and index+1..index+4 for its
        /// attributes. Starting at 10, it returns 15.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudIconButton>(index);
            // EventCallback.Factory.Create binds the handler to comp, so Blazor re-renders that
            // component after the click.
            builder.AddAttribute(index + 1, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new SelectRoleHandler(roleId, hook).Invoke)));
            builder.AddAttribute(index + 2, "Disabled", isDisabled);
            builder.AddAttribute(index + 3, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm5 11h-4v4h-2v-4H7v-2h4V7h2v4h4v2z\"/>");
            builder.AddAttribute(index + 4, "Size", Size.Small);
            builder.CloseComponent();
            return index + 5;
        }
    }

    internal sealed partial class FragmentSequence
    {
        public IEnumerable<NodeRenderFragment> nodes;

        public FragmentSequence(IEnumerable<NodeRenderFragment> nodes)
        {
            this.nodes = nodes;
        }

        /// <summary>
        /// Renders the header nodes in order by passing them, with the current sequence number, to
        /// LoadingFragments.Sequence.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LanriNor.Client.Logistics.LoadingFragments.Sequence(nodes, comp, builder, index);
    }

    /// <summary>
    /// Text filter for the ListView, comparing ordinally and ignoring case. An empty string matches
    /// every item, because string.Contains returns true for it.
    /// </summary>
    internal sealed class CaptionContainsFilter : OptimizedClosures.FSharpFunc<string, RoleActionAccountCuo, bool>
    {
        internal static readonly CaptionContainsFilter Instance = new CaptionContainsFilter();

        internal CaptionContainsFilter()
        {
        }

        public override bool Invoke(string str, RoleActionAccountCuo item)
        {
            // Example: "ab" matches the caption "Cab", but "ba" does not.
            return item.Caption.Contains(str, StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// Writes an item's caption as a single text frame and returns index+1.
    /// </summary>
    internal sealed class LabelRenderer
    {
        public object content;

        public LabelRenderer(object content)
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
    /// Builds the visible label of each row from its Caption.
    /// </summary>
    internal sealed class ItemLabelFragmentFactory : FSharpFunc<RoleActionAccountCuo, NodeRenderFragment>
    {
        internal static readonly ItemLabelFragmentFactory Instance = new ItemLabelFragmentFactory();

        internal ItemLabelFragmentFactory()
        {
        }

        public override NodeRenderFragment Invoke(RoleActionAccountCuo item)
        {
            object caption = item.Caption;
            return new NodeRenderFragment(new LabelRenderer(caption).Invoke);
        }
    }

    /// <summary>
    /// Holds one row's item. For a given selection it yields a constant true or false, depending on
    /// whether that selection has the same Nr.
    /// </summary>
    internal sealed class MatchesSelectedItem : FSharpFunc<FSharpOption<RoleActionAccountCuo>, IAdaptiveValue<bool>>
    {
        public RoleActionAccountCuo item;

        internal MatchesSelectedItem(RoleActionAccountCuo item)
        {
            this.item = item;
        }

        public override IAdaptiveValue<bool> Invoke(FSharpOption<RoleActionAccountCuo> selected)
        {
            // No selection is a null FSharpOption (None), so it is checked before Value is read
            // and then counts as not selected.
            if (selected != null)
            {
                RoleActionAccountCuo current = selected.Value;
                return AValModule.constant(current.Nr == item.Nr);
            }
            return AValModule.constant(false);
        }
    }

    /// <summary>
    /// Supplies each row's selected flag by binding the shared selection cell to
    /// MatchesSelectedItem.
    /// </summary>
    internal sealed class ItemSelectionState : FSharpFunc<RoleActionAccountCuo, IAdaptiveValue<bool>>
    {
        public IComponentHook hook;

        internal ItemSelectionState(IComponentHook hook)
        {
            this.hook = hook;
        }

        public override IAdaptiveValue<bool> Invoke(RoleActionAccountCuo item)
        {
            IAdaptiveValue<FSharpOption<RoleActionAccountCuo>> selected = Hooks.SelectedTransaction(hook);
            // Because this is a bind over the selection cell, changing the selection re-evaluates
            // every row's flag.
            return AValModule.bind(new MatchesSelectedItem(item), selected);
        }
    }

    /// <summary>
    /// Click handler for a row's delete button. It passes only the item's Nr to
    /// Hooks.ConfirmDeleteTransaction.
    /// </summary>
    internal sealed class ItemClickHandler
    {
        public IComponentHook hook;
        public RoleActionAccountCuo item;

        public ItemClickHandler(IComponentHook hook, RoleActionAccountCuo item)
        {
            this.hook = hook;
            this.item = item;
        }

        internal void Invoke(MouseEventArgs args)
        {
            Hooks.ConfirmDeleteTransaction(hook, item.Nr);
        }
    }

    /// <summary>
    /// Renders a row's small delete icon button, inheriting the row's colour. isDisabled turns it
    /// off together with the add button.
    /// </summary>
    internal sealed class DeleteButtonRenderer
    {
        public bool isDisabled;
        public IComponentHook hook;
        public RoleActionAccountCuo item;

        public DeleteButtonRenderer(bool isDisabled, IComponentHook hook, RoleActionAccountCuo item)
        {
            this.isDisabled = isDisabled;
            this.hook = hook;
            this.item = item;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudIconButton>(index);
            builder.AddAttribute(index + 1, "Icon", "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M16 9v10H8V9h8m-1.5-6h-5l-1 1H5v2h14V4h-3.5l-1-1zM18 7H6v12c0 1.1.9 2 2 2h8c1.1 0 2-.9 2-2V7z\"/>");
            builder.AddAttribute(index + 2, "Size", Size.Small);
            builder.AddAttribute(index + 3, "Color", Color.Inherit);
            builder.AddAttribute(index + 4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new ItemClickHandler(hook, item).Invoke)));
            builder.AddAttribute(index + 5, "Disabled", isDisabled);
            builder.CloseComponent();
            // Uses six sequence numbers: index for the component and index+1..index+5 for its
            // attributes.
            return index + 6;
        }
    }

    /// <summary>
    /// Draws the trailing chevron icon of a row, which has no handler. It uses four sequence
    /// numbers and returns index+4.
    /// </summary>
    internal static class ChevronIconRenderer
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudIcon>(index);
            builder.AddAttribute(index + 1, "Icon", "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M8.59 16.59L13.17 12 8.59 7.41 10 6l6 6-6 6-1.41-1.41z\"/>");
            builder.AddAttribute(index + 2, "Size", Size.Small);
            builder.AddAttribute(index + 3, "Color", Color.Inherit);
            builder.CloseComponent();
            return index + 4;
        }
    }

    internal sealed partial class FragmentContainer
    {
        public IEnumerable<NodeRenderFragment> nodes;

        public FragmentContainer(IEnumerable<NodeRenderFragment> nodes)
        {
            this.nodes = nodes;
        }

        /// <summary>
        /// Renders a row's trailing nodes in order through the same LoadingFragments.Sequence
        /// helper the header uses.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LanriNor.Client.Logistics.LoadingFragments.Sequence(nodes, comp, builder, index);
    }

    internal sealed partial class ItemRenderFactory : FSharpFunc<RoleActionAccountCuo, NodeRenderFragment>
    {
        public bool isDisabled;
        public IComponentHook hook;

        internal ItemRenderFactory(bool isDisabled, IComponentHook hook)
        {
            this.isDisabled = isDisabled;
            this.hook = hook;
        }

        /// <summary>Each row ends with its delete button and a chevron.</summary>
        public override NodeRenderFragment Invoke(RoleActionAccountCuo item)
        {
            // Each item gets its own DeleteButtonRenderer, so the delete click is bound to that
            // row's Nr.
            IEnumerable<NodeRenderFragment> nodes = new NodeRenderFragment[]
            {
                new NodeRenderFragment(new DeleteButtonRenderer(isDisabled, hook, item).Invoke),
                new NodeRenderFragment(ChevronIconRenderer.Invoke),
            };
            return new NodeRenderFragment(new FragmentContainer(nodes).Invoke);
        }
    }

    /// <summary>
    /// Transaction body that sets the selection cell to the value captured when it was constructed.
    /// </summary>
    internal sealed class SetValueAction : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<FSharpOption<RoleActionAccountCuo>> Target;
        public FSharpOption<RoleActionAccountCuo> NewValue;

        internal SetValueAction(ChangeableValue<FSharpOption<RoleActionAccountCuo>> target, FSharpOption<RoleActionAccountCuo> newValue)
        {
            this.Target = target;
            this.NewValue = newValue;
        }

        public override Unit Invoke(Unit unit)
        {
            // Assigns the value and returns null as unit; SetValueHandler runs it inside transact.
            Target.Value = NewValue;
            return null;
        }
    }

    /// <summary>
    /// Sets the selection cell to any option value, wrapping each write in a transaction.
    /// </summary>
    internal sealed class SetValueHandler : FSharpFunc<FSharpOption<RoleActionAccountCuo>, Unit>
    {
        public ChangeableValue<FSharpOption<RoleActionAccountCuo>> Target;

        internal SetValueHandler(ChangeableValue<FSharpOption<RoleActionAccountCuo>> target)
        {
            this.Target = target;
        }

        public override Unit Invoke(FSharpOption<RoleActionAccountCuo> value)
        {
            return TransactionModule.transact(new SetValueAction(Target, value));
        }
    }

    /// <summary>
    /// Adapts the ListView's select callback, which passes a bare item, to the option-taking
    /// SetValueHandler.
    /// </summary>
    internal sealed class SelectItemAdapter : FSharpFunc<RoleActionAccountCuo, Unit>
    {
        public FSharpFunc<FSharpOption<RoleActionAccountCuo>, Unit> SetValue;

        internal SelectItemAdapter(FSharpFunc<FSharpOption<RoleActionAccountCuo>, Unit> setValue)
        {
            this.SetValue = setValue;
        }

        public override Unit Invoke(RoleActionAccountCuo x)
        {
            // Wraps the clicked item in Some, so a row click always leaves a selection in place.
            return SetValue.Invoke(FSharpOption<RoleActionAccountCuo>.Some(x));
        }
    }

    /// <summary>
    /// Render function for the keyed DIComponent. It builds the ListView once from the hook's
    /// stores and returns it as an already completed task.
    /// </summary>
    internal sealed class PageRenderFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
    {
        public bool isDisabled;
        public int roleId;

        internal PageRenderFactory(bool isDisabled, int roleId)
        {
            this.isDisabled = isDisabled;
            this.roleId = roleId;
        }

        public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
        {
            // The localizer is read once, here; it is used below for the add caption.
            var localizer = LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
            // The selected site is read from the share store here and fixed for the item filter
            // built from it.
            SiteBrief site = LanriNor.Client.Components.Stores.GetSelectedSite(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value.Value;
            IAdaptiveValue<LoadingState<FSharpList<TransactionWithCostCenter>>> transactions = Hooks.TransactionsForRole(hook, roleId);
            // Items are derived adaptively, so each new loading state for this role re-runs
            // filter, map and sort.
            IAdaptiveValue<FSharpList<RoleActionAccountCuo>> items = AValModule.map(new LoadingStateToActions(site), transactions);
            // Tracks the loading state separately from the items. The fragment shows progress or
            // status while the item list may still be empty.
            NodeRenderFragment loadingFragment = DslAdaptive.adapt.Run(AValModule.bind(LoadingStateToFragment.Instance, transactions));

            // The header holds the localized add caption followed by the add button, rendered in
            // that order.
            NodeRenderFragment[] headerNodes = new NodeRenderFragment[2];
            object addCaption = localizer.tran("Common.BtnAdd", Array.Empty<object>());
            headerNodes[0] = new NodeRenderFragment(new ContentRenderer(addCaption).Invoke);
            headerNodes[1] = new NodeRenderFragment(new AddButtonRenderer(isDisabled, roleId, hook).Invoke);
            NodeRenderFragment header = new NodeRenderFragment(new FragmentSequence(headerNodes).Invoke);

            // Each row's highlight comes from comparing it by Nr with the shared selection.
            FSharpOption<FSharpFunc<RoleActionAccountCuo, IAdaptiveValue<bool>>> isSelected =
                FSharpOption<FSharpFunc<RoleActionAccountCuo, IAdaptiveValue<bool>>>.Some(new ItemSelectionState(hook));
            FSharpOption<FSharpFunc<RoleActionAccountCuo, NodeRenderFragment>> itemRender =
                FSharpOption<FSharpFunc<RoleActionAccountCuo, NodeRenderFragment>>.Some(new ItemRenderFactory(isDisabled, hook));
            // This is the same cell the add button and the row highlighting use, so all three stay
            // consistent.
            ChangeableValue<FSharpOption<RoleActionAccountCuo>> selected = Hooks.SelectedTransaction(hook);
            SetValueHandler setSelected = new SetValueHandler(selected);

            // Arguments passed as null are None for those optional ListView settings. The Some
            // values supply the selection test, row trailer, header, loading fragment and select
            // callback.
            return Task.FromResult(ListView.WithFilter<RoleActionAccountCuo>(
                items,
                CaptionContainsFilter.Instance,
                ItemLabelFragmentFactory.Instance,
                null,
                isSelected,
                itemRender,
                null,
                FSharpOption<NodeRenderFragment>.Some(header),
                FSharpOption<NodeRenderFragment>.Some(loadingFragment),
                FSharpOption<FSharpFunc<RoleActionAccountCuo, Unit>>.Some(new SelectItemAdapter(setSelected)),
                null,
                null));
        }
    }

    /// <summary>
    /// Renders the hook-backed host component for one role, using the key built by transactionList.
    /// </summary>
    internal sealed class KeyedComponentRenderer
    {
        public bool isDisabled;
        public int roleId;
        public string Key;

        public KeyedComponentRenderer(bool isDisabled, int roleId, string key)
        {
            this.isDisabled = isDisabled;
            this.roleId = roleId;
            this.Key = key;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DIComponent<IComponentHook>>(index);
            // Keying the component makes Blazor dispose the old instance and create a new one when
            // the role, and so the key, changes.
            builder.SetKey(Key);
            // PageRenderFactory receives the component's IComponentHook and builds the list from
            // it.
            builder.AddAttribute(index + 1, "RenderFn", new PageRenderFactory(isDisabled, roleId));
            builder.AddAttribute(index + 2, "IsStatic", true);
            builder.CloseComponent();
            // Uses three sequence numbers: the component and its two attributes.
            return index + 3;
        }
    }
}
