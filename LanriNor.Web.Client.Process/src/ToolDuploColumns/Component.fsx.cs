/*
 * Builds the configuration for a MudBlazor data grid of LocationPlaceDuplo rows out of Fun.Blazor
 * attribute fragments, and keeps the selected rows as an adaptive list of row briefs. Most binder
 * classes wrap an earlier AttrRenderFragment: they let it write its attributes from the given
 * sequence index, add one grid parameter at the index it returns, and return the next free index,
 * so chained binders never reuse a sequence number. A row click first runs whichever selection
 * callbacks were supplied, then adds or removes the clicked row's brief in the selection list
 * inside a transaction. SelectedRowStyler styles each row against a selection list captured when
 * it is constructed.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.Process.ToolDuplo;

namespace ToolDuploColumns
{
    internal static partial class ColumnFragments
    {
        internal sealed partial class SelectedRowStyler
        {
            /// <summary>
            /// The captured list is an immutable F# list, so this styler keeps seeing the selection
            /// as it was when it was built; a new styler is needed to reflect later changes.
            /// </summary>
            public SelectedRowStyler(FSharpList<LocationPlaceDuploRowBrief> selectedRowBriefs)
            {
                this.selectedRowBriefs = selectedRowBriefs;
            }

            /// <summary>
            /// Has the shape Func&lt;LocationPlaceDuplo, int, string&gt; that RowStyleFuncBinder
            /// expects, and passes the row and its index to BuildRowStyle together with the
            /// captured selection.
            /// </summary>
            internal string Invoke(LocationPlaceDuplo delegateArg0, int delegateArg1)
            {
                return BuildRowStyle(selectedRowBriefs, delegateArg0, delegateArg1);
            }
        }

        /// <summary>
        /// Unlike the wrapping binders, this one runs no earlier fragment and writes at the
        /// incoming index, so it can start a chain: with index 0 it writes RowStyleFunc at 0 and
        /// returns 1.
        /// </summary>
        internal sealed class RowStyleFuncBinder
        {
            public Func<LocationPlaceDuplo, int, string> value;

            public RowStyleFuncBinder(Func<LocationPlaceDuplo, int, string> value)
            {
                this.value = value;
            }

            internal int Invoke(IComponent _arg1, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "RowStyleFunc", (object)value);
                return index + 1;
            }
        }

        /// <summary>
        /// Joins two fragments so that the second starts where the first stopped. If render writes
        /// three attributes starting at 5, it returns 8, and render2 begins at 8, so the sequence
        /// numbers stay unique and ascending.
        /// </summary>
        internal sealed class CombinedRenderFragment
        {
            public AttrRenderFragment render;
            public AttrRenderFragment render2;

            public CombinedRenderFragment(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Compares with F# structural equality, so filtering with it drops every entry equal to
        /// Target, not just the first one.
        /// </summary>
        internal sealed class NotEqualToRowPredicate : FSharpFunc<LocationPlaceDuploRowBrief, bool>
        {
            public LocationPlaceDuploRowBrief Target;

            internal NotEqualToRowPredicate(LocationPlaceDuploRowBrief target)
            {
                Target = target;
            }

            public override bool Invoke(LocationPlaceDuploRowBrief y)
            {
                return !LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(Target, y);
            }
        }

        /// <summary>
        /// Reads the selection and writes a new one; it is meant to run inside transact so the
        /// change reaches dependent adaptive values as a single update.
        /// </summary>
        internal sealed class ToggleRowSelection : FSharpFunc<Unit, Unit>
        {
            public LocationPlaceDuploRowBrief Row;
            public ChangeableValue<FSharpList<LocationPlaceDuploRowBrief>> State;

            internal ToggleRowSelection(LocationPlaceDuploRowBrief row, ChangeableValue<FSharpList<LocationPlaceDuploRowBrief>> state)
            {
                Row = row;
                State = state;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                // The result is built from the value read here; the new list replaces it as a
                // whole.
                FSharpList<LocationPlaceDuploRowBrief> current = State.Value;
                // If the brief is already present, every equal entry is removed; otherwise it is
                // put at the front. With [A; B], clicking B gives [A], and clicking C gives [C; A;
                // B].
                State.Value =
                    ContainsRowBriefById(Row, Row, current)
                        ? ListModule.Filter((FSharpFunc<LocationPlaceDuploRowBrief, bool>)new NotEqualToRowPredicate(Row), current)
                        : Operators.op_Append(FSharpList<LocationPlaceDuploRowBrief>.Cons(Row, FSharpList<LocationPlaceDuploRowBrief>.Empty), current);
                // F# represents the unit value as null.
                return null;
            }
        }

        /// <summary>
        /// Runs for each grid row click. The optional callbacks come first and the selection toggle
        /// comes last, so a callback that reads the selection still sees it as it was before the
        /// click.
        /// </summary>
        internal sealed class RowClickHandler
        {
            public FSharpOption<FSharpFunc<ToolDuplo, Unit>> onDuploSelected;
            public FSharpOption<FSharpFunc<Place, Unit>> onPlaceSelected;
            public FSharpOption<FSharpFunc<Location, Unit>> onLocationSelected;
            public IComponentHook hook;

            public RowClickHandler(FSharpOption<FSharpFunc<ToolDuplo, Unit>> onDuploSelected, FSharpOption<FSharpFunc<Place, Unit>> onPlaceSelected, FSharpOption<FSharpFunc<Location, Unit>> onLocationSelected, IComponentHook hook)
            {
                this.onDuploSelected = onDuploSelected;
                this.onPlaceSelected = onPlaceSelected;
                this.onLocationSelected = onLocationSelected;
                this.hook = hook;
            }

            internal void Invoke(DataGridRowClickEventArgs<LocationPlaceDuplo> e)
            {
                // Takes the brief before any callback runs; the toggle uses this value even if a
                // callback changes the row.
                LocationPlaceDuploRowBrief id = e.Item.Id;
                // An F# None option is null at runtime, so a missing callback is skipped.
                if (onDuploSelected != null)
                {
                    // The duplo and place callbacks fire only if the row actually has that value,
                    // while the location callback fires for every row once it is set.
                    FSharpOption<ToolDuplo> duplo = e.Item.toolDuplo;
                    if (duplo != null)
                    {
                        onDuploSelected.Value.Invoke(duplo.Value);
                    }
                }
                if (onPlaceSelected != null)
                {
                    FSharpOption<Place> place = e.Item.place;
                    if (place != null)
                    {
                        onPlaceSelected.Value.Invoke(place.Value);
                    }
                }
                if (onLocationSelected != null)
                {
                    onLocationSelected.Value.Invoke(e.Item.location);
                }
                // Gets the selection state through the component hook when the click happens, and
                // then toggles it inside one transaction.
                ChangeableValue<FSharpList<LocationPlaceDuploRowBrief>> selectedRowBriefs = Hooks.CreateSelectedRowBriefsState(hook);
                TransactionModule.transact((FSharpFunc<Unit, Unit>)new ToggleRowSelection(id, selectedRowBriefs));
            }
        }

        /// <summary>
        /// Adds the RowClick parameter after the wrapped fragment's attributes, capturing the
        /// callbacks and hook for the handler.
        /// </summary>
        internal sealed class RowClickBinder
        {
            public FSharpOption<FSharpFunc<ToolDuplo, Unit>> onDuploSelected;
            public FSharpOption<FSharpFunc<Place, Unit>> onPlaceSelected;
            public FSharpOption<FSharpFunc<Location, Unit>> onLocationSelected;
            public IComponentHook hook;
            public AttrRenderFragment render;

            public RowClickBinder(FSharpOption<FSharpFunc<ToolDuplo, Unit>> onDuploSelected, FSharpOption<FSharpFunc<Place, Unit>> onPlaceSelected, FSharpOption<FSharpFunc<Location, Unit>> onLocationSelected, IComponentHook hook, AttrRenderFragment render)
            {
                this.onDuploSelected = onDuploSelected;
                this.onPlaceSelected = onPlaceSelected;
                this.onLocationSelected = onLocationSelected;
                this.hook = hook;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // The EventCallback is created with comp as its receiver, so Blazor dispatches the
                // click through that component. A new handler object is built on every render.
                builder.AddAttribute(next, "RowClick", EventCallback.Factory.Create<DataGridRowClickEventArgs<LocationPlaceDuplo>>(comp, new Action<DataGridRowClickEventArgs<LocationPlaceDuplo>>(new RowClickHandler(onDuploSelected, onPlaceSelected, onLocationSelected, hook).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Switches on row hover highlighting. The binders below all follow the same pattern of
        /// running the wrapped fragment, adding one fixed grid parameter at its returned index, and
        /// returning that index plus one.
        /// </summary>
        internal sealed class HoverBinder
        {
            public AttrRenderFragment render;

            public HoverBinder(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Hover", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Sets the grid's elevation to 0. The int is boxed to object for AddAttribute.
        /// </summary>
        internal sealed class ElevationBinder
        {
            public AttrRenderFragment render;

            public ElevationBinder(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Elevation", (object)0);
                return next + 1;
            }
        }

        internal sealed class DenseBinder
        {
            public AttrRenderFragment render;

            public DenseBinder(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Dense", true);
                return next + 1;
            }
        }

        internal sealed class StripedBinder
        {
            public AttrRenderFragment render;

            public StripedBinder(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Striped", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Adds the Bordered flag after the wrapped fragment's attributes.
        /// </summary>
        internal sealed class BorderedBinder
        {
            public AttrRenderFragment render;

            public BorderedBinder(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Bordered", true);
                return next + 1;
            }
        }

        internal sealed class FixedHeaderBinder
        {
            public AttrRenderFragment render;

            public FixedHeaderBinder(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "FixedHeader", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Passes Breakpoint.None as the grid's Breakpoint parameter.
        /// </summary>
        internal sealed class BreakpointBinder
        {
            public AttrRenderFragment render;

            public BreakpointBinder(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Breakpoint", (object)Breakpoint.None);
                return next + 1;
            }
        }

        /// <summary>
        /// Selects the column filter row mode, in which filter inputs appear in a row under the
        /// headers.
        /// </summary>
        internal sealed class FilterModeBinder
        {
            public AttrRenderFragment render;

            public FilterModeBinder(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "FilterMode", (object)DataGridFilterMode.ColumnFilterRow);
                return next + 1;
            }
        }

        internal sealed class ColumnsPanelReorderingBinder
        {
            public AttrRenderFragment render;

            public ColumnsPanelReorderingBinder(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "ColumnsPanelReordering", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Sets the column resize mode to ResizeMode.Container.
        /// </summary>
        internal sealed class ColumnResizeModeBinder
        {
            public AttrRenderFragment render;

            public ColumnResizeModeBinder(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "ColumnResizeMode", (object)ResizeMode.Container);
                return next + 1;
            }
        }

        /// <summary>
        /// Maps a full grid row to its Id brief, the value the selection list stores.
        /// </summary>
        internal sealed class RowBriefSelector : FSharpFunc<LocationPlaceDuplo, LocationPlaceDuploRowBrief>
        {
            /// <summary>
            /// Holds no state, so one shared instance serves every caller.
            /// </summary>
            internal static readonly RowBriefSelector Instance = new RowBriefSelector();

            internal RowBriefSelector()
            {
            }

            public override LocationPlaceDuploRowBrief Invoke(LocationPlaceDuplo row)
            {
                return row.Id;
            }
        }

        /// <summary>
        /// Replaces the whole selection list with Rows instead of toggling single entries; like
        /// ToggleRowSelection, it expects to run inside a transaction.
        /// </summary>
        internal sealed class AssignRowBriefs : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<FSharpList<LocationPlaceDuploRowBrief>> objectArg;
            public FSharpList<LocationPlaceDuploRowBrief> Rows;

            internal AssignRowBriefs(ChangeableValue<FSharpList<LocationPlaceDuploRowBrief>> objectArg, FSharpList<LocationPlaceDuploRowBrief> rows)
            {
                this.objectArg = objectArg;
                Rows = rows;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                objectArg.Value = Rows;
                return null;
            }
        }

        /// <summary>
        /// Lets callers set the selection by passing a list directly; the parameter named fn is the
        /// new list, and the transaction is opened here.
        /// </summary>
        internal sealed class AssignRowBriefsAction : FSharpFunc<FSharpList<LocationPlaceDuploRowBrief>, Unit>
        {
            public ChangeableValue<FSharpList<LocationPlaceDuploRowBrief>> objectArg;

            internal AssignRowBriefsAction(ChangeableValue<FSharpList<LocationPlaceDuploRowBrief>> objectArg)
            {
                this.objectArg = objectArg;
            }

            public override Unit Invoke(FSharpList<LocationPlaceDuploRowBrief> fn)
            {
                return TransactionModule.transact((FSharpFunc<Unit, Unit>)new AssignRowBriefs(objectArg, fn));
            }
        }

        /// <summary>
        /// Starts a chain for the actions column: at index 0 it writes Field "Actions" at 0 and
        /// Filterable at 1, then returns 2.
        /// </summary>
        internal sealed class ActionsFilterableBinder
        {
            public bool? Filterable;

            public ActionsFilterableBinder(bool? filterable)
            {
                Filterable = filterable;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Field", (object)"Actions");
                int next = index + 1;
                // Boxing a nullable bool with no value gives a null object, so Filterable is
                // passed as null rather than false in that case.
                builder.AddAttribute(next, "Filterable", (object)Filterable);
                return next + 1;
            }
        }
    }
}
