/*
 * Builds a MudBlazor data-grid column for a place's Dim1 value, plus matching change-handling
 * pieces for Dim2, from small fragment objects that write attributes into a RenderTreeBuilder.
 * Each such fragment takes a sequence number, writes at that number and the ones after it, and
 * returns the next free one. Chained fragments pass that result into the next one, so the order of
 * calls fixes every number. Dim1ColumnFragment opens a PropertyColumn with a translated title and
 * a CellTemplate. Dim1EditorFragment opens a MudInput<int?> that is read-only without edit rights.
 * On change, a commit object passes the grid row, a mapper that rebuilds a LocationPlaceCuo and a
 * setter that updates the Place to Hooks.fbj along with the new value.
 */
using System;
using System.Diagnostics;
using System.Linq.Expressions;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq.RuntimeHelpers;
using Microsoft.FSharp.Quotations;
using MudBlazor;
using LanriNor.Client.Process.ToolDuplo;
using LanriNor.Share.Process;

namespace ToolDuploColumns
{
    internal static partial class ColumnFragments
    {
        internal sealed partial class ReadOnlyFlag
        {
            /// <summary>
            /// Writes two attributes on consecutive sequence numbers and returns the next free one;
            /// for example, index 5 puts InputType at 5 and ReadOnly at 6, and returns 7.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // InputType.Number makes the MudInput treat its text as a number.
                builder.AddAttribute(index, "InputType", InputType.Number);
                var index1 = index + 1;
                builder.AddAttribute(index1, "ReadOnly", this.IsReadOnly);

                // Callers must continue from this value; reusing index or index1 would give two
                // attributes the same sequence number.
                return index1 + 1;
            }
        }

        /// <summary>
        /// Runs an inner attribute fragment first and then adds Value after it, so the inner
        /// fragment's attributes keep the lower numbers.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class OptionalValueFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            /// <summary>
            /// Passed to the input unchanged, so null gives an empty input.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int? Value;

            public OptionalValueFragment(AttrRenderFragment render, int? value)
            {
                this.render = render;
                this.Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                AttrRenderFragment render = this.render;
                // The inner fragment returns the first number it did not use, and Value takes that
                // number.
                var index1 = render.Invoke(comp, builder, index);
                builder.AddAttribute(index1, "Value", this.Value);

                return index1 + 1;
            }
        }

        /// <summary>
        /// Two-argument F# function that rebuilds a LocationPlaceCuo with a new Dim1 and copies
        /// every other constructor field from x.
        /// </summary>
        [Serializable]
        internal sealed class Dim1Mapper : OptimizedClosures.FSharpFunc<LocationPlaceCuo, int?, LocationPlaceCuo>
        {
            [DebuggerNonUserCode]
            internal Dim1Mapper()
            {
            }

            /// <summary>
            /// Null maps to 0, so clearing the input stores 0; for example, v = 7 gives Dim1 7 and
            /// v = null gives Dim1 0. The editor shows a stored 0 as an empty input again, so the
            /// two rules match.
            /// </summary>
            public override LocationPlaceCuo Invoke(LocationPlaceCuo x, int? v)
            {
                var id = x.Id;
                var locationId = x.LocationId;
                int num;

                if (v.HasValue)
                    num = v.Value;
                else
                    num = 0;

                // LocationPlaceCuo is built anew here and x is never changed; the argument order
                // follows its constructor, with Dim1 in third place.
                return new LocationPlaceCuo(id, locationId, num, x.Dim2, x.Dim3, x.Name, x.DefTool, x.DefDuploNr);
            }

            /// <summary>
            /// Holds no state, so one shared instance serves every cell.
            /// </summary>
            internal static readonly ColumnFragments.Dim1Mapper Instance = new ColumnFragments.Dim1Mapper();
        }

        /// <summary>
        /// Writes the edited value onto the Place that the editor reads, keeping null as null,
        /// unlike Dim1Mapper.
        /// </summary>
        [Serializable]
        internal sealed class Dim1Setter : FSharpFunc<int?, Unit>
        {
            public Place place;

            [DebuggerNonUserCode]
            internal Dim1Setter(Place place)
            {
                this.place = place;
            }

            public override Unit Invoke(int? v)
            {
                this.place.Dim1 = v;

                // F# represents unit as null, so this is the normal return value.
                return null;
            }
        }

        /// <summary>
        /// Captures everything Hooks.fbj needs for one row, so the value-changed handler only has
        /// to supply the new value.
        /// </summary>
        [Serializable]
        internal sealed class Dim1Commit : FSharpFunc<int?, Unit>
        {
            public IComponentHook hook;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public LocationPlaceDuplo placeAndDuplo;

            /// <summary>
            /// Curried form of the mapper; Dim1Mapper.Instance is passed here and is an optimized
            /// two-argument closure.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<LocationPlaceCuo, FSharpFunc<int?, LocationPlaceCuo>> map;

            /// <summary>
            /// Called with the raw value; here it is the Dim1Setter for the same Place.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int?, Unit> finish;

            [DebuggerNonUserCode]
            internal Dim1Commit(IComponentHook hook,
                LocationPlaceDuplo placeAndDuplo,
                FSharpFunc<LocationPlaceCuo, FSharpFunc<int?, LocationPlaceCuo>> map,
                FSharpFunc<int?, Unit> finish)
            {
                this.hook = hook;
                this.placeAndDuplo = placeAndDuplo;
                this.map = map;
                this.finish = finish;
            }

            public override Unit Invoke(int? value)
            {
                // The row, mapper, setter and new value are handed on as they are; this class adds
                // no logic of its own.
                Hooks.fbj(this.hook, this.placeAndDuplo, this.map, this.finish, value);

                return null;
            }
        }

        /// <summary>
        /// Turns the F# function into an instance method, so it can be wrapped in an
        /// Action&lt;int?&gt; for EventCallback.Factory.Create.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class Dim1ActionAdapter
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int?, Unit> Fn;

            public Dim1ActionAdapter(FSharpFunc<int?, Unit> fn)
            {
                this.Fn = fn;
            }

            internal void Invoke(int? delegateArg0)
            {
                // The unit result of the F# function is discarded, because Action returns void.
                this.Fn.Invoke(delegateArg0);
            }
        }

        /// <summary>
        /// Renders the Dim1 editor for one grid cell, using the row from ctx and the Place that
        /// backs it.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class Dim1EditorFragment
        {
            public IComponentHook hook;

            public bool hasRightsForEditPlace;

            public CellContext<LocationPlaceDuplo> ctx;

            public Place place;

            public Dim1EditorFragment(IComponentHook hook, bool hasRightsForEditPlace, CellContext<LocationPlaceDuplo> ctx,
                Place place)
            {
                this.hook = hook;
                this.hasRightsForEditPlace = hasRightsForEditPlace;
                this.ctx = ctx;
                this.place = place;
            }

            /// <summary>
            /// Sequence layout, traced with index 0: MudInput at 0, InputType at 1, ReadOnly at 2,
            /// Value at 3, ValueChanged at 4, and the return value is 5.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudInput<int?>>(index);
                int index1;
                var index2 = index + 1;
                AttrRenderFragment render, render1;
                // The input is read-only exactly when the user lacks the right to edit places.
                AttrRenderFragment render2 = new AttrRenderFragment(new ColumnFragments.ReadOnlyFlag(!this.hasRightsForEditPlace).Invoke);
                render1 = render2;

                // A stored 0 is shown as an empty input, and any other value, including null,
                // passes through; for example, 0 gives null and 4 gives 4.
                var x = this.place.dim1Value is { } value && value == 0 ? null : this.place.dim1Value;

                // Value is added after InputType and ReadOnly because this fragment wraps the
                // read-only fragment.
                render = new AttrRenderFragment(new ColumnFragments.OptionalValueFragment(render1, x).Invoke);

                FSharpFunc<int?, Unit> fSharpFunc;
                var loc = this.ctx.Item;
                var mapper = ColumnFragments.Dim1Mapper.Instance;
                FSharpFunc<int?, Unit> fSharpFunc1 = new ColumnFragments.Dim1Setter(this.place);
                // The change handler is built from the row in ctx, the shared Dim1Mapper and a
                // setter for this Place.
                fSharpFunc = new ColumnFragments.Dim1Commit(this.hook, loc, mapper, fSharpFunc1);
                // Attributes start at index + 1, because index itself belongs to the MudInput
                // component frame.
                var index3 = render.Invoke(comp, builder, index2);
                // comp is the receiver that Blazor notifies when the event fires; the adapter
                // forwards the new value to the commit closure.
                builder.AddAttribute(index3, "ValueChanged",
                    EventCallback.Factory.Create(comp, new Action<int?>(new ColumnFragments.Dim1ActionAdapter(fSharpFunc).Invoke)));
                index1 = index3 + 1;
                // CloseComponent must follow the last attribute; attributes added after it would
                // belong to no component.
                builder.CloseComponent();

                return index1;
            }
        }

        /// <summary>
        /// Writes nothing and returns the sequence number unchanged, so it can stand in a fragment
        /// chain without shifting later numbers.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class NoOpFragment
        {
            internal static int Invoke(IComponent _arg2, RenderTreeBuilder _arg1, int i)
            {
                return i;
            }
        }

        /// <summary>
        /// Wraps a NodeRenderFragment as a plain RenderTreeBuilder callback that always starts
        /// numbering at 0.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class OptionalComponentRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public OptionalComponentRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // An absent component becomes null; the returned sequence number is not needed
                // once the fragment has run.
                var index = this.render.Invoke(
                    Operators.DefaultArg(this.comp, null),
                    tb,
                    0);
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class CellTemplateState
        {
            public IComponentHook hook;

            public bool hasRightsForEditPlace;

            /// <summary>
            /// comp is an F# option holding the component that owns the column.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public CellTemplateState(IComponentHook hook, bool hasRightsForEditPlace, FSharpOption<IComponent> comp)
            {
                this.hook = hook;
                this.hasRightsForEditPlace = hasRightsForEditPlace;
                this.comp = comp;
            }
        }

        /// <summary>
        /// Renders the Dim1 column, with the user's edit right passed down to the cell template.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class Dim1ColumnFragment
        {
            public IComponentHook hook;

            /// <summary>
            /// Supplies the localized column title.
            /// </summary>
            public I18n Translator;

            public bool hasRightsForEditPlace;

            public Dim1ColumnFragment(IComponentHook hook, I18n translator, bool hasRightsForEditPlace)
            {
                this.hook = hook;
                this.Translator = translator;
                this.hasRightsForEditPlace = hasRightsForEditPlace;
            }

            /// <summary>
            /// Layout with index n: PropertyColumn at n; the chained Property and title fragments
            /// write from n + 1; CellTemplate takes the number they return; the result is that
            /// number plus one.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<PropertyColumn<LocationPlaceDuplo, int?>>(index);
                int index1;
                var index2 = index + 1;
                AttrRenderFragment render, render1;
                // The column's Property is an expression tree (the quotation's Place' is PlaceOrDefault).
                // MudBlazor reads it both to get the cell value and for sorting and filtering on
                // this column.
                AttrRenderFragment render2 = new AttrRenderFragment(new ColumnFragments.NullablePropertyWriter(
                    (System.Linq.Expressions.Expression<System.Func<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, int?>>)(x => x.PlaceOrDefault.Dim1)).Invoke);
                render1 = render2;
                // The key selects the localized Dim1 label, and an empty argument array means
                // nothing is formatted into it.
                var text = this.Translator.tran("PCS.frmPlaces.Dim1", new object[0]);
                render = new AttrRenderFragment(new ColumnFragments.TitledFragmentWriterAlt(render1, text).Invoke);
                var index3 = render.Invoke(comp, builder, index2);
                RenderTreeBuilder renderTreeBuilder = builder;
                var index4 = index3;
                string name = "CellTemplate";
                // The component is wrapped in Some, so the cell template state receives an F#
                // option.
                FSharpOption<IComponent> some = FSharpOption<IComponent>.Some(comp);
                // CellTemplate takes a RenderFragment<CellContext<LocationPlaceDuplo>>, so
                // CellTemplateState.Invoke is called once for each row's cell.
                renderTreeBuilder.AddAttribute(index4, name,
                    new RenderFragment<CellContext<LocationPlaceDuplo>>(
                        new ColumnFragments.CellTemplateState(this.hook, this.hasRightsForEditPlace, some).Invoke));
                index1 = index3 + 1;
                builder.CloseComponent();

                return index1;
            }
        }

        /// <summary>
        /// Writes only the Property attribute at the given number and uses one number.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class Dim1PropertyFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Expression<Func<LocationPlaceDuplo, int?>> PropertyExpression;

            public Dim1PropertyFragment(Expression<Func<LocationPlaceDuplo, int?>> propertyExpression)
            {
                this.PropertyExpression = propertyExpression;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The expression is stored as given; the column reads it for values and for
                // sorting and filtering.
                builder.AddAttribute(index, "Property", this.PropertyExpression);

                return index + 1;
            }
        }

        /// <summary>
        /// Runs the inner fragment and then adds a Title string after it, in the same way
        /// OptionalValueFragment adds Value.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TitleAttrWriter
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string Title;

            public TitleAttrWriter(AttrRenderFragment render, string title)
            {
                this.render = render;
                this.Title = title;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                AttrRenderFragment render = this.render;
                var index1 = render.Invoke(comp, builder, index);
                builder.AddAttribute(index1, "Title", this.Title);

                return index1 + 1;
            }
        }

        /// <summary>
        /// In spite of its name, it writes ReadOnly and not Disabled, with the same two attributes
        /// and numbering as ReadOnlyFlag.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DisabledFlagWriter
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsReadOnly;

            public DisabledFlagWriter(bool isReadOnly)
            {
                this.IsReadOnly = isReadOnly;
            }

            /// <summary>
            /// For example, index 2 puts InputType at 2 and ReadOnly at 3, and returns 4.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "InputType", InputType.Number);
                var index1 = index + 1;
                builder.AddAttribute(index1, "ReadOnly", this.IsReadOnly);

                return index1 + 1;
            }
        }

        /// <summary>
        /// Same layout as OptionalValueFragment: the inner attributes come first, then Value,
        /// including null, at the returned number.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class NullableValueFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int? Value;

            public NullableValueFragment(AttrRenderFragment render, int? value)
            {
                this.render = render;
                this.Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                AttrRenderFragment render = this.render;
                var index1 = render.Invoke(comp, builder, index);
                builder.AddAttribute(index1, "Value", this.Value);

                return index1 + 1;
            }
        }

        /// <summary>
        /// Counterpart of Dim1Mapper for Dim2: it copies Dim1 and every other field, and replaces
        /// only Dim2.
        /// </summary>
        [Serializable]
        internal sealed class Dim2Mapper : OptimizedClosures.FSharpFunc<LocationPlaceCuo, int?, LocationPlaceCuo>
        {
            [DebuggerNonUserCode]
            internal Dim2Mapper()
            {
            }

            /// <summary>
            /// For example, Dim1 3 with v = null gives Dim1 3 and Dim2 0.
            /// </summary>
            public override LocationPlaceCuo Invoke(LocationPlaceCuo x, int? v)
            {
                var id = x.Id;
                var locationId = x.LocationId;
                var dim1 = x.Dim1;
                int num;

                if (v.HasValue)
                    num = v.Value;
                else
                    num = 0;

                // Dim2 is the fourth constructor argument, right after Dim1.
                return new LocationPlaceCuo(id, locationId, dim1, num, x.Dim3, x.Name, x.DefTool, x.DefDuploNr);
            }

            internal static readonly ColumnFragments.Dim2Mapper Instance = new ColumnFragments.Dim2Mapper();
        }

        /// <summary>
        /// Writes the new Dim2 onto the Place without changing it, so null stays null.
        /// </summary>
        [Serializable]
        internal sealed class Dim2Setter : FSharpFunc<int?, Unit>
        {
            public Place place;

            [DebuggerNonUserCode]
            internal Dim2Setter(Place place)
            {
                this.place = place;
            }

            public override Unit Invoke(int? v)
            {
                this.place.Dim2 = v;

                return null;
            }
        }

        /// <summary>
        /// Same role as Dim1Commit; which dimension changes depends only on the mapper and setter
        /// it is given.
        /// </summary>
        [Serializable]
        internal sealed class Dim2Commit : FSharpFunc<int?, Unit>
        {
            public IComponentHook hook;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public LocationPlaceDuplo placeAndDuplo;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<LocationPlaceCuo, FSharpFunc<int?, LocationPlaceCuo>> map;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int?, Unit> finish;

            [DebuggerNonUserCode]
            internal Dim2Commit(IComponentHook hook,
                LocationPlaceDuplo placeAndDuplo,
                FSharpFunc<LocationPlaceCuo, FSharpFunc<int?, LocationPlaceCuo>> map,
                FSharpFunc<int?, Unit> finish)
            {
                this.hook = hook;
                this.placeAndDuplo = placeAndDuplo;
                this.map = map;
                this.finish = finish;
            }

            public override Unit Invoke(int? value)
            {
                // The new value goes to Hooks.fbj together with the row, mapper and setter
                // captured at construction.
                Hooks.fbj(this.hook, this.placeAndDuplo, this.map, this.finish, value);

                return null;
            }
        }

        /// <summary>
        /// Lets a Dim2 change handler be wrapped in an Action&lt;int?&gt;; the unit result is
        /// dropped.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class Dim2ActionAdapter
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int?, Unit> Fn;

            public Dim2ActionAdapter(FSharpFunc<int?, Unit> fn)
            {
                this.Fn = fn;
            }

            internal void Invoke(int? delegateArg0)
            {
                this.Fn.Invoke(delegateArg0);
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class Dim1EditorState
        {
            /// <summary>
            /// Holds the same four values as Dim1EditorFragment: hook, edit right, cell context and
            /// Place.
            /// </summary>
            public IComponentHook hook;

            public bool hasRightsForEditPlace;

            public CellContext<LocationPlaceDuplo> ctx;

            public Place place;

            public Dim1EditorState(IComponentHook hook, bool hasRightsForEditPlace, CellContext<LocationPlaceDuplo> ctx,
                Place place)
            {
                this.hook = hook;
                this.hasRightsForEditPlace = hasRightsForEditPlace;
                this.ctx = ctx;
                this.place = place;
            }
        }
    }
}
