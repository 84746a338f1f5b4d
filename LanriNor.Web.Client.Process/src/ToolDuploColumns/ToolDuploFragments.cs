/*
 * Renders the tool duplo screen and its pieces: a manager made of a toolbar over a location list
 * and a duplo table, a button that opens that manager in a dialog, the toolbar's add,
 * place-in-batch and reset actions, and the place-in-batch dialog. Every renderer writes into a
 * Blazor render tree through DIComponent, which hands its render function the hook and services it
 * asks for. The screen's filter state and reload come from DuploHooks through the hook, so the
 * manager's target location, the toolbar buttons and the table all see the same filter.
 * DuploLayout holds the plain div, DI and dialog writers they share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Process.ToolDuplo;
using LanriNor.Client.Share;
using LanriNor.Share.Process;
using RenderFragments;
using static AppHttpClientExtensions;
using DuploHooks = LanriNor.Client.Process.ToolDuplo.Hooks;

namespace ToolDuploColumns
{
    // The tool duplo manager (toolbar, location list, duplo table), its dialog button, the toolbar
    // and the place-in-batch dialog: their renderers were lost from the first commit (called as
    // AllocationWorkflows.ToolDuploFragments / DuploRenderHelpers, the mirror of this namespace);
    // written from their entries' arguments and the screen's shared state in ToolDuplo.Hooks.
    internal static class DuploLayout
    {
        /// <summary>
        /// The div takes index, its style takes index+1, and children are numbered from index+2.
        /// The returned value is the next free number after the last child, so callers chain
        /// fragments by passing it on.
        /// </summary>
        internal static NodeRenderFragment Div(string style, params NodeRenderFragment[] children) => (comp, builder, index) =>
        {
            builder.OpenElement(index, "div");
            builder.AddAttribute(index + 1, "style", style);
            int next = FragmentSequencing.RenderAll(children, comp, builder, index + 2);
            builder.CloseElement();
            return next;
        };

        /// <summary>A DIComponent over the given services whose render function is fn.</summary>
        internal static NodeRenderFragment Di<T>(FSharpFunc<T, Task<NodeRenderFragment>> fn, bool isStatic) => (comp, builder, index) =>
        {
            // Uses three sequence numbers (component, RenderFn, IsStatic) and returns index+3,
            // whatever the function renders later.
            builder.OpenComponent<DIComponent<T>>(index);
            builder.AddAttribute(index + 1, "RenderFn", fn);
            builder.AddAttribute(index + 2, "IsStatic", isStatic);
            builder.CloseComponent();
            return index + 3;
        };

        internal static NodeRenderFragment Dialog(string title, FSharpFunc<Unit, Unit> close, NodeRenderFragment content, NodeRenderFragment actions) => (comp, builder, index) =>
        {
            builder.OpenComponent<MudDialog>(index);
            // Title, content and actions are separate RenderFragment delegates, so their inner
            // numbering restarts at 0 without colliding with the outer index.
            builder.AddAttribute(index + 1, "TitleContent", (RenderFragment)(b =>
            {
                b.OpenElement(0, "div");
                b.AddAttribute(1, "class", "dialog-title");
                b.AddContent(2, title);
                b.CloseElement();
                // The close icon follows the title div at sequence 3 and calls the close function
                // passed in by the caller.
                BasicControls.IconButton.Create(close, null, null, null, FSharpOption<string>.Some(Icons.Material.Filled.Close), null, null, null, null, null).Invoke(comp, b, 3);
            }));
            builder.AddAttribute(index + 2, "DialogContent", (RenderFragment)(b => content.Invoke(comp, b, 0)));
            // Without actions, the DialogActions attribute is skipped. Index+3 still stays
            // reserved because the method always returns index+4, which keeps the numbers after it
            // stable.
            if (actions != null)
                builder.AddAttribute(index + 3, "DialogActions", (RenderFragment)(b => actions.Invoke(comp, b, 0)));
            builder.CloseComponent();
            return index + 4;
        };
    }

    internal static class ToolDuploFragments
    {
        /// <summary>
        /// The manager: the toolbar over the location list and the duplo table; a target location
        /// (or location type) given by the caller becomes the screen's filter.
        /// </summary>
        internal sealed class ToolDuploDiRenderer
        {
            readonly FSharpOption<int> toolNr, toolNrForCreating, targetLocationId, targetLocationTypeId, targetPlaceId;
            readonly FSharpOption<FSharpFunc<Unit, Unit>> onTransformed;
            readonly FSharpOption<FSharpFunc<LanriNor.Client.Process.ToolDuplo.ToolDuplo, Unit>> onDuploSelected;
            readonly FSharpOption<FSharpFunc<Place, Unit>> onPlaceSelected;
            readonly FSharpOption<FSharpFunc<Location, Unit>> onLocationSelected;
            readonly FSharpOption<bool> useSavedDataGrid;
            readonly FSharpOption<string> presettingFileForAutoRun;

            public ToolDuploDiRenderer(FSharpOption<int> toolNr, FSharpOption<int> toolNrForCreating, FSharpOption<int> targetLocationId, FSharpOption<int> targetLocationTypeId,
                FSharpOption<int> targetPlaceId, FSharpOption<FSharpFunc<Unit, Unit>> onTransformed, FSharpOption<FSharpFunc<LanriNor.Client.Process.ToolDuplo.ToolDuplo, Unit>> onDuploSelected,
                FSharpOption<FSharpFunc<Place, Unit>> onPlaceSelected, FSharpOption<FSharpFunc<Location, Unit>> onLocationSelected, FSharpOption<bool> useSavedDataGrid,
                FSharpOption<string> presettingFileForAutoRun)
            {
                this.toolNr = toolNr;
                this.toolNrForCreating = toolNrForCreating;
                this.targetLocationId = targetLocationId;
                this.targetLocationTypeId = targetLocationTypeId;
                this.targetPlaceId = targetPlaceId;
                this.onTransformed = onTransformed;
                this.onDuploSelected = onDuploSelected;
                this.onPlaceSelected = onPlaceSelected;
                this.onLocationSelected = onLocationSelected;
                this.useSavedDataGrid = useSavedDataGrid;
                this.presettingFileForAutoRun = presettingFileForAutoRun;
            }

            /// <summary>
            /// The DI tuple's first item, the hook, is what reaches the shared filter state; the
            /// render function is passed with isStatic true.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
                DuploLayout.Di(FuncConvert.FromFunc<Tuple<IComponentHook, ToolApi, ISnackbar>, Task<NodeRenderFragment>>(x =>
                {
                    IComponentHook hook = x.Item1;
                    // A caller-given target overrides the matching part of the shared filter, and
                    // a None target keeps the current value. Example: target location Some 5 with
                    // no type sets the filter location to 5 and leaves the location type and job
                    // steps untouched. With neither target, the filter is left as it is.
                    if (targetLocationId != null || targetLocationTypeId != null)
                    {
                        var filter = DuploHooks.CreateFilterState(hook);
                        // The write goes through transact, so adaptive values that read the
                        // filter, such as the toolbar's place-in-batch button, see the new value.
                        TransactionModule.transact(FuncConvert.FromAction(() =>
                            filter.Value = new ToolDuploFilter(filter.Value.jobSteps, targetLocationId ?? filter.Value.locationIdValue, targetLocationTypeId ?? filter.Value.locationTypeId)));
                    }
                    NodeRenderFragment table = ToolDuploTable.Create(null, targetPlaceId, targetLocationId, onTransformed, onDuploSelected, onPlaceSelected, onLocationSelected, useSavedDataGrid);
                    // The toolbar sits on top. Below it is a row where the list keeps 250px and
                    // the table takes the remaining width, each scrolling on its own. The toolbar
                    // creates duplos for toolNrForCreating, falling back to toolNr when that is
                    // None.
                    return Task.FromResult(DuploLayout.Div("display: flex; flex-direction: column; height: 100%; ",
                        ToolDuploToolbar.Create(toolNrForCreating ?? toolNr),
                        DuploLayout.Div("display: flex; flex: 1; overflow: hidden; ",
                            DuploLayout.Div("width: 250px; overflow: auto; ", ToolDuploList.toolDuploList),
                            DuploLayout.Div("flex: 1; overflow: auto; ", table))));
                }), true).Invoke(comp, builder, index);
        }

        /// <summary>The button that opens the manager in a dialog; closing it tells the caller.</summary>
        internal sealed class ToolDuploScopedRenderer
        {
            readonly FSharpOption<int> toolNr, toolNrForCreating, targetLocationId, targetLocationTypeId, targetPlaceId;
            readonly FSharpOption<bool> useSavedDataGrid;
            readonly FSharpOption<FSharpFunc<Unit, Unit>> onClose, onTransformed;
            readonly FSharpOption<FSharpFunc<LanriNor.Client.Process.ToolDuplo.ToolDuplo, Unit>> onDuploSelected;
            readonly FSharpOption<FSharpFunc<Place, Unit>> onPlaceSelected;
            readonly FSharpOption<FSharpFunc<Location, Unit>> onLocationSelected;
            readonly FSharpOption<string> label, icon;
            readonly FSharpOption<Variant> variant;
            readonly FSharpOption<bool> vertical, disabled, iconOnly;
            readonly FSharpOption<Color> color;
            readonly FSharpOption<Size> size;

            public ToolDuploScopedRenderer(FSharpOption<int> toolNr, FSharpOption<int> toolNrForCreating, FSharpOption<int> targetLocationId, FSharpOption<int> targetLocationTypeId,
                FSharpOption<int> targetPlaceId, FSharpOption<bool> useSavedDataGrid, FSharpOption<FSharpFunc<Unit, Unit>> onClose, FSharpOption<FSharpFunc<Unit, Unit>> onTransformed,
                FSharpOption<FSharpFunc<LanriNor.Client.Process.ToolDuplo.ToolDuplo, Unit>> onDuploSelected, FSharpOption<FSharpFunc<Place, Unit>> onPlaceSelected,
                FSharpOption<FSharpFunc<Location, Unit>> onLocationSelected, FSharpOption<string> label, FSharpOption<Variant> variant, FSharpOption<bool> vertical,
                FSharpOption<Color> color, FSharpOption<bool> disabled, FSharpOption<Size> size, FSharpOption<string> icon, FSharpOption<bool> iconOnly)
            {
                this.toolNr = toolNr;
                this.toolNrForCreating = toolNrForCreating;
                this.targetLocationId = targetLocationId;
                this.targetLocationTypeId = targetLocationTypeId;
                this.targetPlaceId = targetPlaceId;
                this.useSavedDataGrid = useSavedDataGrid;
                this.onClose = onClose;
                this.onTransformed = onTransformed;
                this.onDuploSelected = onDuploSelected;
                this.onPlaceSelected = onPlaceSelected;
                this.onLocationSelected = onLocationSelected;
                this.label = label;
                this.variant = variant;
                this.vertical = vertical;
                this.color = color;
                this.disabled = disabled;
                this.size = size;
                this.icon = icon;
                this.iconOnly = iconOnly;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
                DuploLayout.Di(FuncConvert.FromFunc<IComponentHook, Task<NodeRenderFragment>>(hook =>
                {
                    // The translator is read once when the button renders and is reused for the
                    // dialog title.
                    I18n i18n = ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
                    FSharpFunc<Unit, Unit> open = FuncConvert.FromAction(() =>
                        Dialogs.ShowDialog(hook, new DialogOptions { MaxWidth = MaxWidth.ExtraLarge, FullWidth = true }, FuncConvert.FromFunc<Dialogs.FunDialogProps, NodeRenderFragment>(ctx =>
                        {
                            // Closes the dialog first, then calls onClose only when the caller
                            // gave one; the dialog's close icon is wired to this.
                            FSharpFunc<Unit, Unit> close = FuncConvert.FromAction(() =>
                            {
                                ctx.Close.Invoke(null);
                                if (onClose != null) onClose.Value.Invoke(null);
                            });
                            // The dialog passes null actions, so it has no action row, and it
                            // passes no presetting file to the manager.
                            return DuploLayout.Dialog(i18n.tran("Widgets.DuplicatesManager", Array.Empty<object>()), close,
                                ToolDuploManager.Create(toolNr, toolNrForCreating, targetLocationId, targetLocationTypeId, targetPlaceId, onTransformed, onDuploSelected,
                                    onPlaceSelected, onLocationSelected, useSavedDataGrid, null), null);
                        })));
                    // The icon defaults to the Inventory icon when none is given; the label,
                    // variant, colour, size and the other options pass through unchanged.
                    return Task.FromResult(BasicControls.IconButton.Create(open, label, variant, color,
                        FSharpOption<string>.Some(icon != null ? icon.Value : Icons.Material.Filled.Inventory), size, vertical, disabled, null, iconOnly));
                }), false).Invoke(comp, builder, index);
        }
    }

    internal static class DuploRenderHelpers
    {
        /// <summary>
        /// The duplo screen's toolbar: a new duplo (of the given tool), the chosen location's
        /// duplos put into their default places, and the filter reset; each reloads the table.
        /// </summary>
        internal sealed class ToolbarComponentFragment
        {
            readonly FSharpOption<int> toolNrForCreating;

            public ToolbarComponentFragment(FSharpOption<int> toolNrForCreating) => this.toolNrForCreating = toolNrForCreating;

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
                DuploLayout.Di(FuncConvert.FromFunc<Tuple<IComponentHook, IShareStore>, Task<NodeRenderFragment>>(x =>
                {
                    IComponentHook hook = x.Item1;
                    I18n i18n = ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
                    // reload calls DuploHooks.resetOnce with Some(false) and discards its result.
                    // The add, place-in-batch and reset actions all end in this call.
                    FSharpFunc<Unit, Unit> reload = FuncConvert.FromAction(() => _ = DuploHooks.resetOnce(hook, FSharpOption<bool>.Some(false), null));
                    // The add dialog's callback receives an int, ignores it and just reloads.
                    NodeRenderFragment add = ToolDuploDialog.Btn(toolNrForCreating, null, FSharpOption<FSharpFunc<int, Unit>>.Some(FuncConvert.FromAction<int>(_ => reload.Invoke(null))),
                        null, null, null, null, FSharpOption<string>.Some(Icons.Material.Filled.Add), null, FSharpOption<string>.Some(i18n.tran("Common.BtnAdd", Array.Empty<object>())),
                        null, null, null, null, null);
                    // Built over the shared filter state, so the button is redrawn whenever the
                    // filter changes and its click handler captures the current location.
                    NodeRenderFragment batch = DslAdaptive.adapt.Run(AValModule.map(FuncConvert.FromFunc<ToolDuploFilter, NodeRenderFragment>(filter =>
                    {
                        FSharpFunc<Unit, Unit> open = FuncConvert.FromAction(() =>
                        {
                            // Returns without opening anything while no location is chosen; the
                            // button is also disabled in that case.
                            if (filter.locationIdValue == null) return;
                            Dialogs.ShowDialog(hook, new DialogOptions { MaxWidth = MaxWidth.Medium, FullWidth = true },
                                FuncConvert.FromFunc<Dialogs.FunDialogProps, NodeRenderFragment>(ctx => ToolDuploToolbar.CreatePlaceInBatchDialog(filter.locationIdValue.Value,
                                    FuncConvert.FromAction(() => { ctx.Close.Invoke(null); reload.Invoke(null); }))));
                        });
                        return BasicControls.IconButton.Create(open, FSharpOption<string>.Some(i18n.tran("Widgets.DuplicatesManager.PlaceInBatch", Array.Empty<object>())), null, null,
                            FSharpOption<string>.Some(Icons.Material.Filled.MoveDown), null, null, FSharpOption<bool>.Some(filter.locationIdValue == null), null, null);
                    }), DuploHooks.CreateFilterState(hook)));
                    // Reset runs the same reload as the other actions.
                    NodeRenderFragment reset = BasicControls.IconButton.Create(reload, FSharpOption<string>.Some(i18n.tran("Common.BtnReset", Array.Empty<object>())), null, null,
                        FSharpOption<string>.Some(Icons.Material.Filled.Refresh), null, null, null, null, null);
                    return Task.FromResult(DuploLayout.Div("display: flex; align-items: center; gap: 8px; padding: 4px; ", add, batch, reset));
                }), false).Invoke(comp, builder, index);
        }

        /// <summary>
        /// The place-in-batch dialog of a location: the duplos whose default place lies in it but
        /// that sit elsewhere; the button moves each into its default place, then closes.
        /// </summary>
        internal sealed class DiComponentFragment
        {
            readonly int locationId;
            readonly FSharpFunc<Unit, Unit> onClose;

            public DiComponentFragment(int locationId, FSharpFunc<Unit, Unit> onClose)
            {
                this.locationId = locationId;
                this.onClose = onClose;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
                DuploLayout.Di(FuncConvert.FromFunc<Tuple<IComponentHook, ProcessApi>, Task<NodeRenderFragment>>(x =>
                {
                    IComponentHook hook = x.Item1;
                    ProcessApi processApi = x.Item2;
                    I18n i18n = ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
                    // null means not loaded yet and draws the linear loader; an empty array means
                    // nothing is left to move.
                    var duplos = new ChangeableValue<JsonElement[]>(null);
                    var isMoving = new ChangeableValue<bool>(false);
                    // Loading starts after the first render, so the dialog first appears with the
                    // loader.
                    hook.AddFirstAfterRenderTask(FuncConvert.FromFunc<Unit, Task>(_ => LoadAsync(processApi, duplos)));
                    // Each row prints the tool number and duplo number joined by #, so toolNr 12
                    // and duploNr 3 give 12#3. Each row uses three sequence numbers.
                    NodeRenderFragment content = DslAdaptive.adapt.Run(AValModule.map(FuncConvert.FromFunc<JsonElement[], NodeRenderFragment>(rows =>
                        rows == null ? LanriNor.Client.Share.Loader.linearLoader
                        : DuploLayout.Div("display: flex; flex-direction: column; ", rows.Select(r => (NodeRenderFragment)((c, b, i) =>
                        {
                            b.OpenElement(i, "div");
                            b.AddAttribute(i + 1, "class", "place-in-batch-row");
                            b.AddContent(i + 2, r.GetProperty("toolNr").GetInt32() + "#" + r.GetProperty("duploNr").GetInt32());
                            b.CloseElement();
                            return i + 3;
                        })).ToArray())), duplos));
                    // Binds over duplos and then maps over isMoving, so the button is redrawn when
                    // either changes and its click handler always holds the current rows.
                    NodeRenderFragment actions = DslAdaptive.adapt.Run(AValModule.bind(FuncConvert.FromFunc<JsonElement[], IAdaptiveValue<NodeRenderFragment>>(rows => AValModule.map(FuncConvert.FromFunc<bool, NodeRenderFragment>(moving =>
                        (c, b, i) =>
                        {
                            b.OpenComponent<MudButton>(i);
                            b.AddAttribute(i + 1, "Variant", Variant.Filled);
                            b.AddAttribute(i + 2, "Color", Color.Primary);
                            // Disabled while loading, when there is nothing to move, and while a
                            // move runs, so a second click cannot start a parallel run.
                            b.AddAttribute(i + 3, "Disabled", rows == null || rows.Length == 0 || moving);
                            b.AddAttribute(i + 4, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(c, _ => MoveAllAsync(processApi, rows, isMoving)));
                            b.AddAttribute(i + 5, "ChildContent", (RenderFragment)(cb => cb.AddContent(0, i18n.tran("Widgets.DuplicatesManager.PlaceInBatch", Array.Empty<object>()))));
                            b.CloseComponent();
                            return i + 6;
                        }), isMoving)), duplos));
                    return Task.FromResult(DuploLayout.Dialog(i18n.tran("Widgets.DuplicatesManager.PlaceInBatch", Array.Empty<object>()), onClose, content, actions));
                }), true).Invoke(comp, builder, index);

            async Task LoadAsync(ProcessApi processApi, ChangeableValue<JsonElement[]> duplos)
            {
                // The OData query picks duplos whose default place lies in this location and whose
                // current place is unset or differs from the default, ordered by tool number then
                // duplo number. locationId is inserted as a plain integer.
                var found = await processApi.http.ODataQuery<JsonElement>(
                    "/api/v1/Tools/Duplos?$filter=DefPlaceNavigation/LocationId eq " + locationId + " and (CurPlace eq null or CurPlace ne DefPlace)&$orderby=ToolNr,DuploNr",
                    null, FSharpOption<bool>.Some(true), null, null, null);
                // A failed query becomes an empty array: the loader disappears and the button
                // stays disabled instead of an error being shown.
                JsonElement[] rows = found.IsOk ? found.ResultValue.Value.ToArray() : Array.Empty<JsonElement>();
                // Written in a transaction so both the content and actions fragments pick up the
                // new rows.
                TransactionModule.transact(FuncConvert.FromAction(() => duplos.Value = rows));
            }

            async Task MoveAllAsync(ProcessApi processApi, JsonElement[] rows, ChangeableValue<bool> isMoving)
            {
                TransactionModule.transact(FuncConvert.FromAction(() => isMoving.Value = true));
                // Moves run one at a time, each PUT awaited before the next. Each PUT asks to
                // transform the row's id into a Place target at its defPlace.
                foreach (JsonElement r in rows)
                    await processApi.http.Put<ToolDuploTransferReq, ToolDuploTransferResp>("/api/v1/Tools/Duplos/Transformation",
                        new ToolDuploTransferReq(ToolDuploTransferTarget.NewPlace(r.GetProperty("defPlace").GetInt32()), r.GetProperty("id").GetInt32()), null, null);
                // Clearing the busy flag comes before closing, so the dialog's close callback is
                // the last step of a run.
                TransactionModule.transact(FuncConvert.FromAction(() => isMoving.Value = false));
                onClose.Invoke(null);
            }
        }
    }
}
