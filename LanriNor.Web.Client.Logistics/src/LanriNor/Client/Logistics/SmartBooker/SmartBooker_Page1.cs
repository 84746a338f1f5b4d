/*
 * Builds the first smart booker page as a Blazor render tree: a centered card with an optional
 * user row and then from, to and reason rows. page1 mounts a DI component whose factory takes the
 * hook and share store, creates a shared Steps changeable value, and chains adaptive values
 * (translations, loaded users, general config, from cost centers) into one layout fragment. Each
 * row pairs a button that opens a selection dialog with an autocomplete field. Both controls write
 * back into the Steps value through Update, and each button's disabled state is mapped from that
 * same value. The nested helper classes hold captured values for render delegates and add MudGrid
 * item attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;
using LanriNor.Share.Account;
using LanriNor.Share.Logistics;
using I18n = Fun.Blazor.I18n.I18n;
using Dialogs = LanriNor.Client.Share.Dialogs;
using ShareHooks = LanriNor.Client.Share.Hooks;

namespace LanriNor.Client.Logistics.SmartBooker;
using CostCenter = LanriNor.Share.Logistics.CostCenter; // the folder namespace Logistics.CostCenter hides the record

[AutoOpen]
public static partial class SmartBooker_Page1 {
    /// <summary>
    /// Places two fragments in a MudGrid, with GridRowChildren building the grid's child content
    /// from both nodes and the owning component. It uses sequence numbers index and index+1 and
    /// returns index+2, so callers must continue from the returned value to avoid reusing sequence
    /// numbers.
    /// </summary>
    internal static NodeRenderFragment lineSection(NodeRenderFragment node1, NodeRenderFragment node2) =>
        new NodeRenderFragment((comp, builder, index) => {
            builder.OpenComponent<MudGrid>(index);
            builder.AddAttribute(index + 1, "ChildContent", new RenderFragment(new GridRowChildren(node1, node2, comp).Invoke));
            builder.CloseComponent();
            return index + 2;
        });

    /// <summary>
    /// Public page fragment that mounts the DI component and uses three sequence numbers, returning
    /// index+3.
    /// </summary>
    public static NodeRenderFragment page1 { get; } = new NodeRenderFragment((comp, builder, index) => {
        builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore>>>(index);
        // The key is a new GUID on every render of this fragment. Blazor's diff therefore never
        // matches the previous key and recreates the DI component instead of updating it.
        builder.SetKey($"DIComponent-{Guid.NewGuid()}");
        builder.AddAttribute(index + 1, "RenderFn", SmartBookerFactory);
        builder.AddAttribute(index + 2, "IsStatic", false);
        builder.CloseComponent();
        return index + 3;
    });

    /// <summary>
    /// Builder typed for the same DI component that page1 mounts.
    /// </summary>
    internal static ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IShareStore>>> DIComponentBuilder { get; } =
        new ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IShareStore>>>();

    /// <summary>
    /// Start of the adaptive chain. It creates the Steps cell and binds the store's translations,
    /// so a language change rebuilds everything produced by UsersLoading. adapt.Run turns the
    /// resulting adaptive fragment into a plain NodeRenderFragment.
    /// </summary>
    static readonly FSharpFunc<Tuple<IComponentHook, IShareStore>, Task<NodeRenderFragment>> SmartBookerFactory =
        FuncConvert.FromFunc<Tuple<IComponentHook, IShareStore>, Task<NodeRenderFragment>>(x => {
            var hook = x.Item1;
            var store = x.Item2;
            // nameof makes the key "smart-booker-Steps", so renaming the Steps type changes the
            // store key. The initial value is Steps.DefaultValue.
            var steps = ShareHooks.GetShareStore(hook).CreateCVal($"smart-booker-{nameof(Steps)}", Steps.DefaultValue);

            return Task.FromResult(Fun.Blazor.DslAdaptive.adapt.Run(
                AValModule.bind(
                    FuncConvert.FromFunc<I18n, IAdaptiveValue<NodeRenderFragment>>(i18n => UsersLoading(hook, store, steps, i18n)),
                    LanriNor.Client.Share.ShareStore.GetI18n(store))));
        });

    /// <summary>
    /// Maps the users loading state to a plain list and binds it, so UsersConfig runs again
    /// whenever that list changes. Until users are loaded, the layout is built with an empty list.
    /// </summary>
    static IAdaptiveValue<NodeRenderFragment> UsersLoading(IComponentHook hook, IShareStore store, ChangeableValue<Steps> steps, I18n i18n) {
        var users = LanriNor.Client.Components.Hooks_AppBasic.AppUsersHook(hook, null);

        return AValModule.bind(
            FuncConvert.FromFunc<FSharpList<AppUser>, IAdaptiveValue<NodeRenderFragment>>(loadedUsers => UsersConfig(hook, steps, i18n, loadedUsers)),
            AValModule.map(FuncConvert.FromFunc<LoadingState<FSharpList<AppUser>>, FSharpList<AppUser>>(LoadedUsers), users));
    }

    /// <summary>
    /// During a reload, Reloading's item keeps the previous list visible. Every other state yields
    /// an empty list, never null.
    /// </summary>
    static FSharpList<AppUser> LoadedUsers(LoadingState<FSharpList<AppUser>> state) =>
        state switch {
            LoadingState<FSharpList<AppUser>>.Loaded loaded => loaded.Item,
            LoadingState<FSharpList<AppUser>>.Reloading reloading => reloading.Item,
            _ => FSharpList<AppUser>.Empty
        };

    /// <summary>
    /// Two nested binds make the layout depend on GeneralConfig and the from cost centers, and a
    /// change in either rebuilds the whole fragment through constant. Steps changes do not pass
    /// through here, because each section maps steps itself.
    /// </summary>
    static IAdaptiveValue<NodeRenderFragment> UsersConfig(IComponentHook hook, ChangeableValue<Steps> steps, I18n i18n, FSharpList<AppUser> users) =>
        AValModule.bind(
            FuncConvert.FromFunc<GeneralConfig, IAdaptiveValue<NodeRenderFragment>>(generalConfig =>
                AValModule.bind(
                    FuncConvert.FromFunc<FSharpList<CostCenter>, IAdaptiveValue<NodeRenderFragment>>(fromCostCenters =>
                        AValModule.constant(SmartBookerLayout(hook, steps, i18n, users, generalConfig, fromCostCenters))),
                    Hooks_Steps.FromCostCenters(hook))),
            Hooks.GeneralConfigValue(hook));

    static NodeRenderFragment SmartBookerLayout(
        IComponentHook hook,
        ChangeableValue<Steps> steps,
        I18n i18n,
        FSharpList<AppUser> users,
        GeneralConfig generalConfig,
        FSharpList<CostCenter> fromCostCenters) =>
        new NodeRenderFragment((comp, builder, index) => {
            // A full-size flex column that centers the card both horizontally and vertically.
            builder.OpenElement(index, "div");
            builder.AddAttribute(index + 1, "style", "height: 100%; width: 100%; display: flex; flex-direction: column; align-items: center; justify-content: center; ");

            builder.OpenComponent<MudPaper>(index + 2);
            IEnumerable<NodeRenderFragment> renders = new[] {
                new NodeRenderFragment((c, b, sequence) => {
                    b.OpenRegion(sequence);
                    if (generalConfig.requireSelectUser) {
                        UserSection(steps, i18n, users).Invoke(c, b, 0);
                    }
                    b.CloseRegion();
                    return sequence + 1;
                }),
                FromSection(hook, steps, i18n, fromCostCenters),
                ToSection(hook, steps, i18n),
                ReasonSection(hook, steps, i18n)
            };
            // RenderFragmentList renders the four rows. The list is invoked at sequence 0 inside
            // the paper's child content, which has a separate sequence space.
            var content = new NodeRenderFragment(new RenderFragmentList(renders).Invoke);

            // The div takes index and its style takes index+1; MudPaper takes index+2 and its
            // attributes index+3 to index+5, so the fragment returns index+6.
            builder.AddAttribute(index + 3, "Elevation", 2);
            builder.AddAttribute(index + 4, "style",
                "background-color: var(--mud-palette-drawer-background); max-width: 300px; display: flex; flex-direction: column; gap: 10px; padding: 24px; border-radius: 4px; ");
            builder.AddAttribute(index + 5, "ChildContent", new RenderFragment(tb => { content.Invoke(comp, tb, 0); }));
            builder.CloseComponent();

            builder.CloseElement();
            return index + 6;
        });

    /// <summary>
    /// FSharp.Data.Adaptive requires a cval to be changed inside transact, which marks dependent
    /// buttons and fields out of date so they re-evaluate. change receives the current value and
    /// must return a full new Steps, so every caller rebuilds the record with one field replaced.
    /// </summary>
    static void Update(ChangeableValue<Steps> steps, Func<Steps, Steps> change) =>
        TransactionModule.transact(FuncConvert.FromAction<Unit>(_ => steps.Value = change(steps.Value)));

    /// <summary>
    /// An outlined, small, full-width MudButton that uses index to index+6 and returns index+7. The
    /// click callback is created with comp as its receiver, so Blazor dispatches the click through
    /// that component.
    /// </summary>
    static NodeRenderFragment SelectButton(bool isDisabled, string text, Action<MouseEventArgs> onClick) =>
        new NodeRenderFragment((comp, builder, index) => {
            builder.OpenComponent<MudButton>(index);
            builder.AddAttribute(index + 1, "Variant", Variant.Outlined);
            builder.AddAttribute(index + 2, "Size", Size.Small);
            builder.AddAttribute(index + 3, "Disabled", isDisabled);
            builder.AddAttribute(index + 4, "FullWidth", true);
            builder.AddAttribute(index + 5, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, onClick));
            builder.AddAttribute(index + 6, "ChildContent", new RenderFragment(tb => tb.AddContent(0, text)));
            builder.CloseComponent();
            return index + 7;
        });

    /// <summary>
    /// A null or empty query lists every user name; any other query is narrowed by Utils.filterStr.
    /// </summary>
    internal static IEnumerable<string> SearchUsers(FSharpList<AppUser> users, string q) =>
        string.IsNullOrEmpty(q)
            ? users.Select(x => x.Name)
            : Utils.filterStr(q, users.Select(x => x.Name));

    /// <summary>
    /// The autocomplete's value is the current user step, paired with a setter. Typed text q
    /// becomes a PreReady step holding q and a fresh random number, and every other Steps field is
    /// copied unchanged. Suggestions come from the user list captured when the layout was built.
    /// The label is the translated SelectUser text and the width is 100%.
    /// </summary>
    internal static NodeRenderFragment UserSection(ChangeableValue<Steps> steps, I18n i18n, FSharpList<AppUser> users) =>
        Steper.AutoComplete<string, string>(
            AValModule.map(
                FuncConvert.FromFunc<Step<string, string>, Tuple<Step<string, string>, FSharpFunc<string, Unit>>>(user =>
                    Tuple.Create(user, FuncConvert.FromAction<string>(q =>
                        Update(steps, a => new Steps(Step<string, string>.NewPreReady(q, Random.Shared.Next()), a.fromCostCenter, a.toCostCenter, a.reason, a.command))))),
                AValModule.map(FuncConvert.FromFunc<Steps, Step<string, string>>(x => x.user), steps)),
            FuncConvert.FromFunc<string, Task<IEnumerable<string>>>(q => Task.FromResult(SearchUsers(users, q))),
            FSharpOption<string>.Some(i18n.tran("Widgets.Logistics.SelectUser")),
            null,
            FSharpOption<Variant>.Some(Variant.Outlined),
            FSharpOption<string>.Some("100%"),
            null);

    /// <summary>
    /// With a query, the typed text comes first, followed by every caption that contains it,
    /// ignoring case. For example, q "ware" over "Warehouse A" and "Office" gives "ware" then
    /// "Warehouse A". If q equals a caption exactly, it appears twice. An empty query lists all
    /// captions.
    /// </summary>
    internal static IEnumerable<string> SearchFromCostCenters(FSharpList<CostCenter> fromCostCenters, string q) =>
        string.IsNullOrEmpty(q)
            ? fromCostCenters.Select(x => x.Caption)
            : new[] { q }.Concat(
                fromCostCenters
                    .Where(x => x.Caption.Contains(q, StringComparison.OrdinalIgnoreCase))
                    .Select(x => x.Caption));

    /// <summary>
    /// A From button paired with a free-text field. The button is disabled while fromCostCenter is
    /// disabled or staged. Clicking it opens an extra-large dialog with the selector in its true
    /// mode and hands the dialog's close function to the selector. A pick stores a Ready step
    /// holding both the caption and the cost center record. Typing stores only a PreReady step
    /// holding the text.
    /// </summary>
    internal static NodeRenderFragment FromSection(IComponentHook hook, ChangeableValue<Steps> steps, I18n i18n, FSharpList<CostCenter> fromCostCenters) =>
        lineSection(
            Fun.Blazor.DslAdaptive.adapt.Run(
                AValModule.bind(
                    FuncConvert.FromFunc<bool, IAdaptiveValue<NodeRenderFragment>>(isDisabled =>
                        AValModule.constant(SelectButton(isDisabled, i18n.tran("Common.From"), _ =>
                            Dialogs.ShowDialog(
                                hook,
                                new DialogOptions { MaxWidth = MaxWidth.ExtraLarge, FullWidth = true },
                                FuncConvert.FromFunc<Dialogs.FunDialogProps, NodeRenderFragment>(ctx =>
                                    CostCenterSelector.costCenterSelector(
                                        true,
                                        fromCostCenters,
                                        FuncConvert.FromAction<CostCenter>(c =>
                                            Update(steps, a => new Steps(a.user, Step<string, CostCenter>.NewReady(c.Caption, c, Random.Shared.Next()), a.toCostCenter, a.reason, a.command))),
                                        ctx.Close)))))),
                    AValModule.map(FuncConvert.FromFunc<Steps, bool>(x => x.fromCostCenter.IsDisabledOrStaged), steps))),
            Steper.AutoComplete<string, CostCenter>(
                AValModule.map(
                    FuncConvert.FromFunc<Step<string, CostCenter>, Tuple<Step<string, CostCenter>, FSharpFunc<string, Unit>>>(costCenter =>
                        Tuple.Create(costCenter, FuncConvert.FromAction<string>(q =>
                            Update(steps, a => new Steps(a.user, Step<string, CostCenter>.NewPreReady(q, Random.Shared.Next()), a.toCostCenter, a.reason, a.command))))),
                    AValModule.map(FuncConvert.FromFunc<Steps, Step<string, CostCenter>>(x => x.fromCostCenter), steps)),
                FuncConvert.FromFunc<string, Task<IEnumerable<string>>>(q => Task.FromResult(SearchFromCostCenters(fromCostCenters, q))),
                null,
                null,
                null,
                null,
                null));

    /// <summary>
    /// Returns the same shape of result as SearchFromCostCenters, but reads ToCostCenters at call
    /// time through AdaptiveToken.Top. That read takes the current value without registering a
    /// dependency, so each search sees the latest list without rebuilding the field.
    /// </summary>
    internal static IEnumerable<string> SearchHookCostCenters(IComponentHook hook, string q) {
        var costCenters = Hooks_Steps.ToCostCenters(hook).GetValue(AdaptiveToken.Top);
        if (string.IsNullOrEmpty(q)) {
            return costCenters.Select(x => x.Caption);
        }
        return new[] { q }.Concat(
            costCenters
                .Where(x => x.Caption.Contains(q, StringComparison.OrdinalIgnoreCase))
                .Select(x => x.Caption));
    }

    /// <summary>
    /// Mirrors FromSection for the destination. The button binds over ToCostCenters, so the dialog
    /// gets the current list, and maps toCostCenter's IsDisabledOrStaged to its disabled state. The
    /// selector is called with false. A pick sets a Ready step and typing sets a PreReady step,
    /// both only on toCostCenter.
    /// </summary>
    internal static NodeRenderFragment ToSection(IComponentHook hook, ChangeableValue<Steps> steps, I18n i18n) =>
        lineSection(
            Fun.Blazor.DslAdaptive.adapt.Run(
                AValModule.bind(
                    FuncConvert.FromFunc<FSharpList<CostCenter>, IAdaptiveValue<NodeRenderFragment>>(toCostCenters =>
                        AValModule.bind(
                            FuncConvert.FromFunc<bool, IAdaptiveValue<NodeRenderFragment>>(isDisabled =>
                                AValModule.constant(SelectButton(isDisabled, i18n.tran("Common.To"), _ =>
                                    Dialogs.ShowDialog(
                                        hook,
                                        new DialogOptions { MaxWidth = MaxWidth.ExtraLarge, FullWidth = true },
                                        FuncConvert.FromFunc<Dialogs.FunDialogProps, NodeRenderFragment>(ctx =>
                                            CostCenterSelector.costCenterSelector(
                                                false,
                                                toCostCenters,
                                                FuncConvert.FromAction<CostCenter>(c =>
                                                    Update(steps, a => new Steps(a.user, a.fromCostCenter, Step<string, CostCenter>.NewReady(c.Caption, c, Random.Shared.Next()), a.reason, a.command))),
                                                ctx.Close)))))),
                            AValModule.map(FuncConvert.FromFunc<Steps, bool>(x => x.toCostCenter.IsDisabledOrStaged), steps))),
                    Hooks_Steps.ToCostCenters(hook))),
            Steper.AutoComplete<string, CostCenter>(
                AValModule.map(
                    FuncConvert.FromFunc<Step<string, CostCenter>, Tuple<Step<string, CostCenter>, FSharpFunc<string, Unit>>>(costCenter =>
                        Tuple.Create(costCenter, FuncConvert.FromAction<string>(q =>
                            Update(steps, a => new Steps(a.user, a.fromCostCenter, Step<string, CostCenter>.NewPreReady(q, Random.Shared.Next()), a.reason, a.command))))),
                    AValModule.map(FuncConvert.FromFunc<Steps, Step<string, CostCenter>>(x => x.toCostCenter), steps)),
                FuncConvert.FromFunc<string, Task<IEnumerable<string>>>(q => Task.FromResult(SearchHookCostCenters(hook, q))),
                null,
                null,
                null,
                null,
                null));

    /// <summary>
    /// Supplies suggestions for the reason field from the string list in StringListValue, read with
    /// AdaptiveToken.Top on each call. An empty query returns the whole list. Otherwise q comes
    /// first, followed by the matches from Utils.filterStr.
    /// </summary>
    internal static IEnumerable<string> SearchHookUsers(IComponentHook hook, string q) {
        if (string.IsNullOrEmpty(q)) {
            return Hooks.StringListValue(hook).GetValue(AdaptiveToken.Top);
        }
        var history = Hooks.StringListValue(hook).GetValue(AdaptiveToken.Top);
        var matches = Utils.filterStr(q, history);
        return new[] { q }.Concat(matches);
    }

    /// <summary>
    /// The reason button opens a medium-width dialog with reasonSelector. Unlike the cost center
    /// rows, typed text is stored at once as a Ready step with the text as both display and value,
    /// exactly as a dialog pick is.
    /// </summary>
    internal static NodeRenderFragment ReasonSection(IComponentHook hook, ChangeableValue<Steps> steps, I18n i18n) =>
        lineSection(
            Fun.Blazor.DslAdaptive.adapt.Run(
                AValModule.bind(
                    FuncConvert.FromFunc<bool, IAdaptiveValue<NodeRenderFragment>>(isDisabled =>
                        AValModule.constant(SelectButton(isDisabled, i18n.tran("Widgets.Logistics.Reason"), _ =>
                            Dialogs.ShowDialog(
                                hook,
                                new DialogOptions { MaxWidth = MaxWidth.Medium, FullWidth = true },
                                FuncConvert.FromFunc<Dialogs.FunDialogProps, NodeRenderFragment>(ctx =>
                                    ReasonSelector.reasonSelector(
                                        FuncConvert.FromAction<string>(x =>
                                            Update(steps, a => new Steps(a.user, a.fromCostCenter, a.toCostCenter, Step<string, string>.NewReady(x, x, Random.Shared.Next()), a.command))),
                                        ctx.Close)))))),
                    AValModule.map(FuncConvert.FromFunc<Steps, bool>(x => x.reason.IsDisabledOrStaged), steps))),
            Steper.AutoComplete<string, string>(
                AValModule.map(
                    FuncConvert.FromFunc<Step<string, string>, Tuple<Step<string, string>, FSharpFunc<string, Unit>>>(reason =>
                        Tuple.Create(reason, FuncConvert.FromAction<string>(q =>
                            Update(steps, a => new Steps(a.user, a.fromCostCenter, a.toCostCenter, Step<string, string>.NewReady(q, q, Random.Shared.Next()), a.command))))),
                    AValModule.map(FuncConvert.FromFunc<Steps, Step<string, string>>(x => x.reason), steps)),
                FuncConvert.FromFunc<string, Task<IEnumerable<string>>>(q => Task.FromResult(SearchHookUsers(hook, q))),
                null,
                null,
                null,
                null,
                null));

    /// <summary>
    /// Adds one style attribute that makes the target a flex column with its content pushed to the
    /// end, using one sequence number.
    /// </summary>
    internal static class FlexColumnEndAttrs {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.AddAttribute(index, "style", "display: flex; flex-direction: column; justify-content: flex-end; ");
            return index + 1;
        }
    }

    /// <summary>
    /// Holds node1 so it can serve as a render delegate. It passes the caller's index straight
    /// through and returns whatever node1 returns.
    /// </summary>
    internal sealed class FirstNodeRenderer {
        public NodeRenderFragment node1;

        public FirstNodeRenderer(NodeRenderFragment node1) {
            this.node1 = node1;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
            node1.Invoke(comp, builder, index);
    }

    /// <summary>
    /// Runs the wrapped attributes first, then adds xs 5 and md 4 at the next free sequence
    /// numbers. Together with ResponsiveSpanWide's 7 and 8, each breakpoint sums to 12, the width
    /// of a full MudGrid row.
    /// </summary>
    internal sealed class ResponsiveSpanAttrs {
        public AttrRenderFragment attrs;

        public ResponsiveSpanAttrs(AttrRenderFragment attrs) {
            this.attrs = attrs;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            int next = attrs.Invoke(comp, builder, index);
            builder.AddAttribute(next, "xs", 5);
            builder.AddAttribute(next + 1, "md", 4);
            return next + 2;
        }
    }

    /// <summary>
    /// Adapts a NodeRenderFragment to a plain RenderFragment by capturing the owning component. It
    /// starts at sequence 0 because a child content builder has its own sequence space.
    /// </summary>
    internal sealed class ChildContentRenderer {
        public NodeRenderFragment node;
        public IComponent comp;

        public ChildContentRenderer(NodeRenderFragment node, IComponent comp) {
            this.node = node;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb) {
            node.Invoke(comp, tb, 0);
        }
    }

    /// <summary>
    /// Opens a MudItem and lets attrs write from index+1, then adds the child content at the number
    /// attrs returned. It returns next+1, so the count it consumes depends on how many attributes
    /// attrs emits.
    /// </summary>
    internal sealed class MudItemWithChild {
        public NodeRenderFragment child;
        public AttrRenderFragment attrs;

        public MudItemWithChild(NodeRenderFragment child, AttrRenderFragment attrs) {
            this.child = child;
            this.attrs = attrs;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.OpenComponent<MudItem>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ChildContentRenderer(child, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Wide column span of xs 7 and md 8, using two sequence numbers.
    /// </summary>
    internal static class ResponsiveSpanWide {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.AddAttribute(index, "xs", 7);
            builder.AddAttribute(index + 1, "md", 8);
            return index + 2;
        }
    }

    /// <summary>
    /// Does for node2 what ChildContentRenderer does for its node, rendering at sequence 0 against
    /// the captured component.
    /// </summary>
    internal sealed class SecondNodeRenderer {
        public NodeRenderFragment node2;
        public IComponent comp;

        public SecondNodeRenderer(NodeRenderFragment node2, IComponent comp) {
            this.node2 = node2;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb) {
            node2.Invoke(comp, tb, 0);
        }
    }

    internal sealed partial class GridRowChildren {
        /// <summary>
        /// The two fragments of one grid row and the component they are rendered against.
        /// </summary>
        public NodeRenderFragment node1;
        public NodeRenderFragment node2;
        public IComponent comp;

        public GridRowChildren(NodeRenderFragment node1, NodeRenderFragment node2, IComponent comp) {
            this.node1 = node1;
            this.node2 = node2;
            this.comp = comp;
        }
    }

    internal sealed partial class RenderFragmentList {
        /// <summary>
        /// The card's row fragments in display order, as built by SmartBookerLayout: user region,
        /// from, to, reason.
        /// </summary>
        public IEnumerable<NodeRenderFragment> renders;

        public RenderFragmentList(IEnumerable<NodeRenderFragment> renders) {
            this.renders = renders;
        }
    }
}
