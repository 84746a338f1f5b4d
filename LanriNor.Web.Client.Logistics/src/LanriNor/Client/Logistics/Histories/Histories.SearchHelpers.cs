/*
 * These are the helpers behind the transaction-history screen. Pure functions look up or filter
 * cost centers and users by search text, factories wrap renderer objects as NodeRenderFragment
 * values, and small classes write MudBlazor attributes into a RenderTreeBuilder. Attribute writers
 * share one convention: they take the next sequence index, add attributes at consecutive indices,
 * and return the index after the last one so calls can be chained. Grid state lives in adaptive
 * ChangeableValue cells. The writes shown here run inside TransactionModule.transact, and
 * GridRefInitializer clears the local grid cell before the shared-store context cell.
 */
namespace LanriNor.Client.Logistics.Histories;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using MudBlazor.DslCE;
using FSharp.Data.Adaptive;
using LanriNor.Client.Share;
using LanriNor.Share.Account;
using LanriNor.Share.Logistics;

public static partial class Histories
{
    /// <summary>
    /// Each of these properties reads the member it names under global::d.l every time it is
    /// accessed; nothing is cached in this class.
    /// </summary>
    internal static AttrRenderFragment sharedAutoCompleteAttrs => global::d.l.Client.Logistics.Histories.Histories.AttributeFragment;

    internal static __n4a7d9b544acfec3a7200540e<object> ValueSlot => global::d.l.Client.Logistics.Histories.Histories.ValueSlot;

    internal static Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper AdornmentAttrs => global::d.l.Client.Logistics.Histories.Histories.PrimaryAttributeWrapper;

    internal static Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper ButtonAttrsSlot => global::d.l.Client.Logistics.Histories.Histories.SecondaryAttributeWrapper;

    public static NodeRenderFragment histories => global::d.l.Client.Logistics.Histories.Histories.BodyFragment;

    internal static ComponentWithChildBuilder<DIComponent<IComponentHook>> DIComponentBuilder => global::d.l.Client.Logistics.Histories.Histories.HookComponent;

    /// <summary>
    /// A None id (null in F#) short-circuits to None. Otherwise TryFind returns the first cost
    /// center accepted by a CostCenterIdPredicate built from the id value, or None if none matches.
    /// </summary>
    internal static FSharpOption<CostCenter> FindCostCenter(FSharpList<CostCenter> costCenters, FSharpOption<int> option)
    {
        return option is not null ? SeqModule.TryFind(new CostCenterIdPredicate(option.Value), costCenters) : null;
    }

    /// <summary>
    /// Null and empty search text both leave the sorted list untouched, so the caller's order is
    /// kept. Any other text goes through Choose, which is lazy and keeps only elements for which
    /// CaptionContainsSearch returns Some, in their original order.
    /// </summary>
    internal static IEnumerable<CostCenter> FilterCostCentersByCaption(FSharpList<CostCenter> sortedCostCenters, string searchText)
    {
        FSharpChoice<Unit, string> choice;
        if (string.IsNullOrEmpty(searchText))
        {
            choice = FSharpChoice<Unit, string>.NewChoice1Of2(null);
        }
        else
        {
            choice = FSharpChoice<Unit, string>.NewChoice2Of2(searchText);
        }

        var matched = choice;
        // Only the Choice2Of2 case carries text; Choice1Of2 falls through to return the whole
        // list.
        if (matched is FSharpChoice<Unit, string>.Choice2Of2 choice2Of2)
        {
            var text = choice2Of2.Item;
            return SeqModule.Choose(new CaptionContainsSearch(text), sortedCostCenters);
        }

        return sortedCostCenters;
    }

    /// <summary>
    /// This has the same shape as FindCostCenter but matches with CostCenterIdFinder: None in gives
    /// None out, Some id gives the first match or None.
    /// </summary>
    internal static FSharpOption<CostCenter> FindCostCenterById(FSharpList<CostCenter> costCenters, FSharpOption<int> option)
    {
        return option is not null ? SeqModule.TryFind(new CostCenterIdFinder(option.Value), costCenters) : null;
    }

    /// <summary>
    /// This maps Some cost center to Some of its Caption; None stays None.
    /// </summary>
    internal static FSharpOption<string> GetCostCenterCaption(FSharpOption<CostCenter> option)
    {
        return option is not null ? FSharpOption<string>.Some(option.Value.Caption) : null;
    }

    /// <summary>
    /// The string is boxed to object because ContentFragment takes content of any type.
    /// </summary>
    internal static NodeRenderFragment RenderText(string x)
    {
        object content = x;
        return new NodeRenderFragment(new ContentFragment(content).Invoke);
    }

    /// <summary>
    /// The list, search function and column context are captured now; nothing renders until the
    /// returned fragment is invoked.
    /// </summary>
    internal static NodeRenderFragment RenderCostCenterSearch(FSharpList<CostCenter> sortedCostCenters, FSharpFunc<string, Task<IEnumerable<CostCenter>>> searchCostCenter, Column<TransactionItem> ctx)
    {
        return new NodeRenderFragment(new CostCenterSearchRenderer(sortedCostCenters, searchCostCenter, ctx).Invoke);
    }

    /// <summary>
    /// Empty or null text returns every user. Otherwise Filter lazily keeps the users that
    /// UserNameFilter accepts, in list order, and re-runs each time the result is enumerated.
    /// </summary>
    internal static IEnumerable<AppUser> FilterUsers(FSharpList<AppUser> users, string searchText)
    {
        FSharpChoice<Unit, string> choice;
        if (string.IsNullOrEmpty(searchText))
        {
            choice = FSharpChoice<Unit, string>.NewChoice1Of2(null);
        }
        else
        {
            choice = FSharpChoice<Unit, string>.NewChoice2Of2(searchText);
        }

        var matched = choice;
        if (matched is FSharpChoice<Unit, string>.Choice2Of2 choice2Of2)
        {
            var text = choice2Of2.Item;
            return SeqModule.Filter(new UserNameFilter(text), users);
        }

        return users;
    }

    internal static NodeRenderFragment RenderUserSearch(FSharpFunc<string, Task<IEnumerable<string>>> searchUser, Column<TransactionItem> ctx)
    {
        return new NodeRenderFragment(new UserSearchContext(searchUser, ctx).Invoke);
    }

    /// <summary>
    /// Loading is delegated entirely to the grid context's loadData function, which receives a
    /// GridDataLoader bound to this hook.
    /// </summary>
    internal static Task<GridData<TransactionItem>> LoadGridData(IComponentHook hook, LanriNor.Client.Components.DataGridExtensions.DataGridContext<TransactionItem, Unit> dataGrid, GridState<TransactionItem> state)
    {
        return dataGrid.loadData.Invoke(new GridDataLoader(hook));
    }

    /// <summary>
    /// The cell is updated inside a transaction so adaptive values depending on gridRef are marked
    /// out of date consistently.
    /// </summary>
    internal static void SetGridRef(ChangeableValue<FSharpOption<MudDataGrid<TransactionItem>>> gridRef, FSharpOption<MudDataGrid<TransactionItem>> grid)
    {
        TransactionModule.transact<Unit>(new GridRefUpdater(gridRef, grid));
    }

    /// <summary>
    /// This writes seven attributes at index through index+6 and returns index+7. For example,
    /// index 3 fills sequence numbers 3 to 9 and returns 10.
    /// </summary>
    internal static class TextFieldAttrs
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Clearable", (object)true);
            builder.AddAttribute(index + 1, "Adornment", (object)Adornment.Start);
            // The icon is passed as raw SVG path markup in a string.
            builder.AddAttribute(index + 2, "AdornmentIcon", (object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M10 18h4v-2h-4v2zM3 6v2h18V6H3zm3 7h12v-2H6v2z\"/>");
            builder.AddAttribute(index + 3, "IconSize", (object)Size.Small);
            builder.AddAttribute(index + 4, "Margin", (object)Margin.Dense);
            builder.AddAttribute(index + 5, "Variant", (object)Variant.Text);
            builder.AddAttribute(index + 6, "FullWidth", true);
            return index + 7;
        }
    }

    /// <summary>
    /// SetKey keys whatever element or component is currently open, so this fragment must run right
    /// after an Open call.
    /// </summary>
    internal sealed class KeyedFragment
    {
        public string Key;

        public KeyedFragment(string key)
        {
            Key = key;
        }

        /// <summary>
        /// Setting a key consumes no sequence number, so the index is returned unchanged.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.SetKey(Key);
            return index;
        }
    }

    /// <summary>
    /// This returns the cell's current value at call time, without tracking it adaptively.
    /// </summary>
    internal sealed class GridRefGetter : FSharpFunc<Unit, FSharpOption<MudDataGrid<TransactionItem>>>
    {
        public ChangeableValue<FSharpOption<MudDataGrid<TransactionItem>>> gridRef;

        internal GridRefGetter(ChangeableValue<FSharpOption<MudDataGrid<TransactionItem>>> gridRef)
        {
            this.gridRef = gridRef;
        }

        public override FSharpOption<MudDataGrid<TransactionItem>> Invoke(Unit unit)
        {
            return gridRef.Value;
        }
    }

    /// <summary>
    /// Invoke is meant to run inside TransactionModule.transact, as GridRefInitializer does; it
    /// returns null, which is F# unit.
    /// </summary>
    internal sealed class GridRefSetter : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<FSharpOption<MudDataGrid<TransactionItem>>> gridRef;

        public FSharpOption<MudDataGrid<TransactionItem>> NewValue;

        internal GridRefSetter(ChangeableValue<FSharpOption<MudDataGrid<TransactionItem>>> gridRef, FSharpOption<MudDataGrid<TransactionItem>> newValue)
        {
            this.gridRef = gridRef;
            NewValue = newValue;
        }

        public override Unit Invoke(Unit unit)
        {
            gridRef.Value = NewValue;
            return null;
        }
    }

    internal sealed partial class ContextValueSetter : FSharpFunc<Unit, Unit>
    {
        /// <summary>
        /// Invoke overwrites this cell with NewValue. GridRefInitializer passes None here to clear
        /// the shared grid context.
        /// </summary>
        public ChangeableValue<FSharpOption<LanriNor.Client.Components.DataGridExtensions.DataGridContext<TransactionItem, Unit>>> Store;

        public FSharpOption<LanriNor.Client.Components.DataGridExtensions.DataGridContext<TransactionItem, Unit>> NewValue;

        public override Unit Invoke(Unit unit)
        {
            Store.Value = NewValue;
            return null;
        }
    }

    /// <summary>
    /// Invoke clears the local grid cell in one transaction and then clears the shared-store
    /// context cell in a second one.
    /// </summary>
    internal sealed class GridRefInitializer : FSharpFunc<Unit, Unit>
    {
        public IComponentHook hook;

        public ChangeableValue<FSharpOption<MudDataGrid<TransactionItem>>> gridRef;

        internal GridRefInitializer(IComponentHook hook, ChangeableValue<FSharpOption<MudDataGrid<TransactionItem>>> gridRef)
        {
            this.hook = hook;
            this.gridRef = gridRef;
        }

        public override Unit Invoke(Unit unit)
        {
            FSharpOption<MudDataGrid<TransactionItem>> emptyGrid = null;
            TransactionModule.transact<Unit>(new GridRefSetter(gridRef, emptyGrid));
            // The store key concatenates to "Logistics-History-GridRef", and null is the None
            // initial value given to CreateCVal.
            var contextStore = ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<FSharpOption<LanriNor.Client.Components.DataGridExtensions.DataGridContext<TransactionItem, Unit>>>(string.Concat("Logistics-History-", "GridRef"), null);
            FSharpOption<LanriNor.Client.Components.DataGridExtensions.DataGridContext<TransactionItem, Unit>> emptyContext = null;
            return TransactionModule.transact<Unit>(new ContextValueSetter(contextStore, emptyContext));
        }
    }

    /// <summary>
    /// The body is the same as ContextValueSetter: Invoke copies NewValue into Store and should run
    /// inside a transaction.
    /// </summary>
    internal sealed class ContextValueAssigner : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<FSharpOption<LanriNor.Client.Components.DataGridExtensions.DataGridContext<TransactionItem, Unit>>> Store;

        public FSharpOption<LanriNor.Client.Components.DataGridExtensions.DataGridContext<TransactionItem, Unit>> NewValue;

        public override Unit Invoke(Unit unit)
        {
            Store.Value = NewValue;
            return null;
        }
    }

    /// <summary>
    /// This writes four attributes at index through index+3 and returns index+4.
    /// </summary>
    internal static class ButtonStyleAttrs
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "style", (object)"display: inline-block; ");
            builder.AddAttribute(index + 1, "Variant", (object)Variant.Filled);
            builder.AddAttribute(index + 2, "Color", (object)Color.Primary);
            builder.AddAttribute(index + 3, "Size", (object)Size.Small);
            return index + 4;
        }
    }

    /// <summary>
    /// This writes two attributes and returns index+2.
    /// </summary>
    internal static class AlertAttrs
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "NoIcon", true);
            builder.AddAttribute(index + 1, "Severity", (object)Severity.Warning);
            return index + 2;
        }
    }

    /// <summary>
    /// The label is translated on every render, so it follows whatever the i18n instance currently
    /// resolves for "Common.BtnDownload".
    /// </summary>
    internal sealed class DownloadTextContent
    {
        public Fun.Blazor.I18n.I18n i18n;

        public DownloadTextContent(Fun.Blazor.I18n.I18n i18n)
        {
            this.i18n = i18n;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            string text = i18n.tran("Common.BtnDownload", Array.Empty<object>());
            // The content takes one sequence number, hence the return of index+1.
            builder.AddContent(index, text);
            return index + 1;
        }
    }

    internal sealed partial class CancelClickHandler
    {
        /// <summary>
        /// This holds the hook and the token setter captured for the cancel click;
        /// CancelButtonRenderer builds a fresh instance on each render.
        /// </summary>
        public IComponentHook hook;

        public FSharpFunc<FSharpOption<System.Threading.CancellationTokenSource>, Unit> setCancelToken;

        public CancelClickHandler(IComponentHook hook, FSharpFunc<FSharpOption<System.Threading.CancellationTokenSource>, Unit> setCancelToken)
        {
            this.hook = hook;
            this.setCancelToken = setCancelToken;
        }
    }

    /// <summary>
    /// This renders the cancel button's attributes followed by its OnClick callback.
    /// </summary>
    internal sealed class CancelButtonRenderer
    {
        public IComponentHook hook;

        public FSharpFunc<FSharpOption<System.Threading.CancellationTokenSource>, Unit> setCancelToken;

        public AttrRenderFragment btnAttrs;

        public CancelButtonRenderer(IComponentHook hook, FSharpFunc<FSharpOption<System.Threading.CancellationTokenSource>, Unit> setCancelToken, AttrRenderFragment btnAttrs)
        {
            this.hook = hook;
            this.setCancelToken = setCancelToken;
            this.btnAttrs = btnAttrs;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The caller-supplied attributes go first, and OnClick takes the index they return.
            int next = btnAttrs.Invoke(comp, builder, index);
            // comp is the callback receiver, so Blazor dispatches the click through that component
            // after the handler runs.
            builder.AddAttribute<MouseEventArgs>(next, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Func<MouseEventArgs, Task>(new CancelClickHandler(hook, setCancelToken).Invoke)));
            return next + 1;
        }
    }

    /// <summary>
    /// This adapts a NodeRenderFragment to Blazor's RenderFragment delegate for use as
    /// ChildContent.
    /// </summary>
    internal sealed class ChildContentRenderer
    {
        public NodeRenderFragment ContentFragment;

        public IComponent comp;

        public ChildContentRenderer(NodeRenderFragment contentFragment, IComponent comp)
        {
            ContentFragment = contentFragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // Child content is a separate fragment with its own sequence numbering, so it starts
            // at 0 and the returned index is discarded.
            ContentFragment.Invoke(comp, tb, 0);
        }
    }

    internal sealed class ButtonComponentRenderer
    {
        public NodeRenderFragment ContentFragment;

        public AttrRenderFragment ButtonAttrs;

        public ButtonComponentRenderer(NodeRenderFragment contentFragment, AttrRenderFragment buttonAttrs)
        {
            ContentFragment = contentFragment;
            ButtonAttrs = buttonAttrs;
        }

        /// <summary>
        /// This opens MudButton at index, fills attributes from index+1, adds ChildContent after
        /// them and returns one past that. For example, index 5 with ButtonStyleAttrs puts
        /// attributes at 6 to 9, ChildContent at 10, and returns 11.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudButton>(index);
            int next = ButtonAttrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", (MulticastDelegate)new RenderFragment(new ChildContentRenderer(ContentFragment, comp).Invoke));
            // The component must be closed after ChildContent, because attributes cannot be added
            // once it is closed.
            builder.CloseComponent();
            return next + 1;
        }
    }
}
