using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using LanriNor.Client.Components;
using LanriNor.Share.Process;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using Allocation = LanriNor.Client.Process.MachiningToolLean.Allocation;
using AllocationsState = Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>;
using Hooks = LanriNor.Client.Process.MachiningToolLean.Hooks;
using LocationPlace = LanriNor.Client.Process.MachiningToolLean.LocationPlace;
using ToolDuplo = LanriNor.Client.Process.MachiningToolLean.ToolDuplo;
using ViewUtils = LanriNor.Client.Process.MachiningToolLean.ViewUtils;

namespace ToolDuploColumns
{
    // The grid cells of the planner and setup dialogs whose bodies the first commit lost (their
    // fields, hosts and the pieces they chain stand beside them): the place number cell, the
    // current and needed copy cells, and the transfer buttons with the moves they make.
    internal static partial class AllocationColumns
    {
        /// <summary>
        /// Moves a copy (to a place or a location) and then shows the copy where it now is: it
        /// becomes the current copy of the row at its new place and leaves the row it stood in;
        /// a row needing it gets the moved copy.
        /// </summary>
        internal static async Task TransferRowDuplo(IComponentHook hook, ChangeableValue<AllocationsState> allocations, ToolDuplo duplo, ToolDuploTransferTarget target)
        {
            var moved = await Hooks.TransferDuplo(hook, duplo.id, target);
            if (moved.IsError) { ShowError(hook, moved.ErrorValue); return; }
            var reread = await Hooks.LoadDuplo(Hooks.Http(hook), duplo.id);
            ToolDuplo now = reread.IsOk ? reread.ResultValue : duplo;
            int? placeId = target is ToolDuploTransferTarget.Place p ? p.Item : (int?)null;
            FSharpFunc<Allocation, Allocation> update = FuncConvert.FromFunc<Allocation, Allocation>(a =>
            {
                FSharpOption<ToolDuplo> current = a.currentToolDuplo;
                if (current != null && current.Value.id == duplo.id) current = null;
                if (placeId.HasValue && a.place != null && a.place.Value.placeId == placeId.Value) current = FSharpOption<ToolDuplo>.Some(now);
                FSharpOption<ToolDuplo> needed = a.neededToolDuplo != null && a.neededToolDuplo.Value.id == duplo.id ? FSharpOption<ToolDuplo>.Some(now) : a.neededToolDuplo;
                bool offload = a.offload && !(a.currentToolDuplo != null && a.currentToolDuplo.Value.id == duplo.id && !placeId.HasValue);
                return new Allocation(offload, a.place, current, a.offloadLocationId, a.neededTool, needed);
            });
            TransactionModule.transact(new UpdateAllocationsValue(allocations, new MapLoadingState(new MapAllocationList(update))));
        }

        internal sealed partial class CellTemplateCapture
        {
            /// <summary>The row's place number; a row without a place shows a dash.</summary>
            internal RenderFragment Invoke(CellContext<Allocation> ctx) => tb =>
            {
                if (ctx.Item.place != null) tb.AddContent(0, ctx.Item.place.Value.placeId);
                else tb.AddContent(0, "-");
            };
        }

        internal sealed partial class ActionsColumnFragment
        {
            /// <summary>The current copy column: the copy's tool card, or nothing for an empty place.</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<TemplateColumn<Allocation>>(index);
                builder.AddAttribute(index + 1, "Title", Localizer.tran("Domain.MachiningLean.CurrentTool", Array.Empty<object>()));
                builder.AddAttribute(index + 2, "CellTemplate", (RenderFragment<CellContext<Allocation>>)(ctx => tb =>
                {
                    FSharpOption<ToolDuplo> duplo = ctx.Item.currentToolDuplo;
                    if (duplo == null) return;
                    ViewUtils.ToolCard.Create(duplo.Value.toolNrNav, FSharpOption<int>.Some(duplo.Value.id), FSharpOption<string>.Some("#" + duplo.Value.duploNr), duplo.Value.toolLife, null, null, null).Invoke(comp, tb, 0);
                }));
                builder.CloseComponent();
                return index + 3;
            }
        }

        internal sealed partial class FragmentSequence
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => global::RenderFragments.FragmentSequencing.RenderAll(fragments, comp, builder, index);
        }

        /// <summary>The offloader's move button: the row's copy goes to the transfer target.</summary>
        [Serializable]
        internal sealed class DIComponentFragment
        {
            public IComponentHook hook;
            public ChangeableValue<AllocationsState> allocations;
            public CellContext<Allocation> ctx;
            public ToolDuplo duplo;
            public int targetLocation;

            public DIComponentFragment(IComponentHook hook, ChangeableValue<AllocationsState> allocations, CellContext<Allocation> ctx, ToolDuplo duplo, int targetLocation)
            {
                this.hook = hook;
                this.allocations = allocations;
                this.ctx = ctx;
                this.duplo = duplo;
                this.targetLocation = targetLocation;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudIconButton>(index);
                builder.AddAttribute(index + 1, "Icon", "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M19 15l-6 6-1.42-1.42L15.17 16H4V4h2v10h9.17l-3.59-3.58L13 9l6 6z\"/>");
                builder.AddAttribute(index + 2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, (Func<MouseEventArgs, Task>)(_ =>
                    TransferRowDuplo(hook, allocations, duplo, ToolDuploTransferTarget.NewLocation(targetLocation)))));
                builder.CloseComponent();
                return index + 3;
            }
        }
    }

    internal static partial class AllocationFragments
    {
        internal sealed partial class TransferClickHandler2
        {
            /// <summary>The tool setup's move: the needed copy goes to the transfer target (the tool cart).</summary>
            internal Task Invoke(MouseEventArgs _) =>
                AllocationColumns.TransferRowDuplo(hook, allocations, duplo, ToolDuploTransferTarget.NewLocation(transferTargetLoc));
        }

        internal sealed partial class CellTemplateFragment
        {
            /// <summary>The row's place number; a row whose tool found no place shows a red mark.</summary>
            internal RenderFragment Invoke(CellContext<Allocation> ctx)
            {
                NodeRenderFragment content = ctx.Item.place != null
                    ? new NodeRenderFragment(new LocationPlaceHolder(ctx.Item.place.Value).Invoke)
                    : new NodeRenderFragment(IconFragment.Invoke);
                return new RenderFragment(new DefaultRenderFragment(content, comp).Invoke);
            }
        }

        internal sealed partial class AllocationCellState
        {
            /// <summary>
            /// The needed copy: its tool card, then either its move button to the tool cart, or
            /// (already on the cart) the done mark with the copy's own transfer dialog.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                IComponent component = Microsoft.FSharp.Core.Operators.DefaultArg(comp, null);
                FSharpOption<ToolDuplo> needed = ctx.Item.neededToolDuplo;
                if (needed == null) return;
                ToolDuplo duplo = needed.Value;
                tb.OpenElement(0, "div");
                tb.AddAttribute(1, "style", "display: flex; align-items: center; gap: 8px; ");
                int seq = ViewUtils.ToolCard.Create(duplo.toolNrNav, FSharpOption<int>.Some(duplo.id), FSharpOption<string>.Some("#" + duplo.duploNr), duplo.toolLife, null, null, null).Invoke(component, tb, 2);
                bool onCart = toolCartId0 != null && duplo.curLocation != null && duplo.curLocation.locationIdValue == toolCartId0.Value;
                if (onCart)
                    seq = new AllocationLoadContext(mlocationId, jobId, hook, processApi, dialog, allocations, job, toolCartId, transferTargetLoc, duplo).Invoke(component, tb, seq);
                else if (transferTargetLoc0 != null)
                    seq = new TransferButtonComponentRenderer(hook, processApi, dialog, allowEdit, allocations, ctx, duplo, transferTargetLoc0.Value).Invoke(component, tb, seq);
                seq = ViewUtils.duploLocOrPlaceCard(duplo).Invoke(component, tb, seq);
                tb.CloseElement();
            }
        }
    }

    internal static partial class RenderFragments
    {
        internal sealed partial class TransferClickHandler2
        {
            /// <summary>The machine setup's move of a place's current copy out to the transfer target (the tool cart).</summary>
            internal Task Invoke(MouseEventArgs _) =>
                AllocationColumns.TransferRowDuplo(hook, allocations, duplo, ToolDuploTransferTarget.NewLocation(transferTargetLoc));
        }

        internal sealed partial class ToolDuploTransferState
        {
            /// <summary>
            /// The machine setup's load of a place: a copy standing there first goes out to the
            /// transfer target, then the needed copy goes into the place.
            /// </summary>
            internal async Task Invoke(MouseEventArgs _)
            {
                if (current != null && current.Value.id != need.id)
                {
                    if (transferTargetLoc == null) return;
                    await AllocationColumns.TransferRowDuplo(hook, allocations, current.Value, ToolDuploTransferTarget.NewLocation(transferTargetLoc.Value));
                }
                await AllocationColumns.TransferRowDuplo(hook, allocations, need, ToolDuploTransferTarget.NewPlace(place.placeId));
            }
        }

        internal sealed partial class I18nCellHolder
        {
            /// <summary>The row's place number; a row without a place shows a dash.</summary>
            internal RenderFragment Invoke(CellContext<Allocation> ctx) => tb =>
            {
                if (ctx.Item.place != null) tb.AddContent(0, ctx.Item.place.Value.placeId);
                else tb.AddContent(0, "-");
            };
        }

        internal sealed partial class AllocationEditState
        {
            /// <summary>
            /// The needed copy: its tool card and where it is now; when it is not yet in the row's
            /// place and editing is allowed, the button that loads it there.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                if (row.neededToolDuplo == null) return index;
                ToolDuplo need = row.neededToolDuplo.Value;
                builder.OpenElement(index, "div");
                builder.AddAttribute(index + 1, "style", "display: flex; align-items: center; gap: 8px; ");
                int seq = ViewUtils.ToolCard.Create(need.toolNrNav, FSharpOption<int>.Some(need.id), FSharpOption<string>.Some("#" + need.duploNr), need.toolLife, null, null, null).Invoke(comp, builder, index + 2);
                bool inPlace = row.place != null && need.curPlace != null && need.curPlace.Value.placeId == row.place.Value.placeId;
                if (inPlace)
                    seq = ViewUtils.checkedIndicator.Invoke(comp, builder, seq);
                else
                {
                    seq = ViewUtils.duploLocOrPlaceCard(need).Invoke(comp, builder, seq);
                    if (allowEdit && row.place != null)
                        seq = new TransferDIComponent(hook, processApi, dialog, allocations, transferTargetLoc0, row.place.Value, need, row.currentToolDuplo).Invoke(comp, builder, seq);
                }
                builder.CloseElement();
                return seq;
            }
        }

        /// <summary>A place's current copy: its tool card and the button that moves it out to the transfer target.</summary>
        internal static NodeRenderFragment RenderAllocationRow(IComponentHook hook, ProcessApi processApi, IDialogService dialog, bool allowEdit, ChangeableValue<AllocationsState> allocations, FSharpOption<int> transferTargetLoc, CellContext<Allocation> ctx, FSharpOption<ToolDuplo> duplo, Unit _) =>
            new NodeRenderFragment((comp, builder, index) =>
            {
                ToolDuplo current = duplo.Value;
                int seq = ViewUtils.ToolCard.Create(current.toolNrNav, FSharpOption<int>.Some(current.id), FSharpOption<string>.Some("#" + current.duploNr), current.toolLife, null, null, null).Invoke(comp, builder, index);
                bool stays = ctx.Item.neededToolDuplo != null && ctx.Item.neededToolDuplo.Value.id == current.id;
                if (!stays && allowEdit && transferTargetLoc != null)
                    seq = new DiComponentRenderer(hook, processApi, dialog, allocations, ctx, current, transferTargetLoc.Value).Invoke(comp, builder, seq);
                return seq;
            });
    }

    internal static partial class AllocationColumns2
    {
        internal sealed partial class CellTemplateClosure
        {
            /// <summary>The row's place number; a row without a place shows a red mark.</summary>
            internal RenderFragment Invoke(CellContext<Allocation> ctx)
            {
                NodeRenderFragment content = ctx.Item.place != null
                    ? new NodeRenderFragment(new LocationSpanFragment(ctx.Item.place.Value).Invoke)
                    : new NodeRenderFragment(MudIconFragment2.Invoke);
                return new RenderFragment(new NodeFragmentInvoker(content, comp).Invoke);
            }
        }

        internal sealed partial class CellRenderState
        {
            /// <summary>An offloaded row: where its copy goes, and the button that keeps the copy instead.</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                if (!row.offload) return index;
                int seq = index;
                if (row.offloadLocationId != null)
                    seq = ViewUtils.locationCard(row.offloadLocationId.Value).Invoke(comp, builder, seq);
                return new DeleteButtonRenderer(allocations, row).Invoke(comp, builder, seq);
            }
        }

        internal sealed partial class AllocationCellState
        {
            /// <summary>
            /// The needed copy of a row that needs a tool: the copy's card with the button that
            /// takes it back, or the choice of a copy of the tool (the duplo manager); and the
            /// menu that swaps the row with another.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "div");
                builder.AddAttribute(index + 1, "style", "display: flex; align-items: center; gap: 8px; ");
                int seq = index + 2;
                if (row.neededTool != null)
                {
                    if (row.neededToolDuplo != null)
                    {
                        ToolDuplo duplo = row.neededToolDuplo.Value;
                        seq = ViewUtils.ToolCard.Create(duplo.toolNrNav, FSharpOption<int>.Some(duplo.id), FSharpOption<string>.Some("#" + duplo.duploNr), duplo.toolLife, row.neededTool.Value.TimeValue, row.neededTool.Value.OperatingTimeValue, null).Invoke(comp, builder, seq);
                        builder.OpenComponent<MudIconButton>(seq);
                        builder.AddAttribute(seq + 1, "Icon", "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M16 9v10H8V9h8m-1.5-6h-5l-1 1H5v2h14V4h-3.5l-1-1zM18 7H6v12c0 1.1.9 2 2 2h8c1.1 0 2-.9 2-2V7z\"/>");
                        builder.AddAttribute(seq + 2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, (Func<MouseEventArgs, Task>)(_ => new AllocationReloadHandler(allocations, row).Invoke(null))));
                        builder.CloseComponent();
                        seq += 3;
                    }
                    else
                    {
                        seq = LanriNor.Client.Process.ToolDuplo.ToolDuploManager.DialogBtn(
                            FSharpOption<int>.Some(row.neededTool.Value.ToolNrValue), null, null, null, null, null, null, null,
                            FSharpOption<FSharpFunc<LanriNor.Client.Process.ToolDuplo.ToolDuplo, Unit>>.Some(new DuploSelectionHandler(processApi, dialog, i18n, allocations, toolCartId, row)),
                            null, null,
                            FSharpOption<string>.Some(i18n.tran("Domain.MachiningLean.NeededToolDuplo", Array.Empty<object>())),
                            FSharpOption<Variant>.Some(Variant.Outlined), null, FSharpOption<Color>.Some(Color.Error), null, null, null, null).Invoke(comp, builder, seq);
                    }
                }
                if (row.place != null)
                    seq = ViewUtils.allocationsMenu(allAllocations, row, swapAllocation).Invoke(comp, builder, seq);
                builder.CloseElement();
                return seq;
            }
        }
    }
}
