/*
 * Builds MudBlazor data-grid columns for LocationPlaceDuplo rows by chaining small attribute
 * writers onto a RenderTreeBuilder. Most writers take a sequence index, add their attributes
 * starting there and return the next free index. A wrapping writer runs the writer it wraps first
 * and then writes its own attribute, so the sequence numbers of a chain stay consecutive. The
 * column builders open a PropertyColumn, run the Property and Title chain, add a CellTemplate and
 * close the component. For the editable place name, a MudInput's ValueChanged goes through
 * ActionAdapter into ValueChangedHandler, which hands the row, PlaceNameMapper and a
 * PlaceNameSetter bound to the cell's Place to Hooks.fbj.
 */
using System;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Process.ToolDuplo;

namespace ToolDuploColumns
{
    internal static partial class ColumnFragments
    {
        internal sealed partial class CellTemplateClosure
        {
            /// <summary>
            /// Called once per grid cell. It wraps the captured optional component and the cell
            /// context into the RenderFragment that PlaceDuplicateSpanRenderer produces.
            /// </summary>
            internal RenderFragment Invoke(CellContext<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo> ctx)
            {
                // DefaultArg unwraps the option and gives null when comp is None.
                IComponent component = Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null);
                // The unwrapped value is wrapped again with Some. When comp was None, this is Some
                // of null rather than None.
                FSharpOption<IComponent> someComponent = FSharpOption<IComponent>.Some(component);
                return new RenderFragment(new global::ToolDuploColumns.ColumnFragments.PlaceDuplicateSpanRenderer(ctx, someComponent).Invoke);
            }
        }

        /// <summary>
        /// Renders the integer id column. The column is sorted and filtered through an expression
        /// on PlaceOrDefault.Id, and its cells come from CellTemplateClosure.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class PropertyColumnBuilder
        {
            /// <summary>
            /// Returns the first sequence index after everything this column wrote. The caller
            /// continues numbering from that index.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The component itself takes the incoming index. Its attributes therefore start at
                // index + 1.
                builder.OpenComponent<PropertyColumn<LocationPlaceDuplo, int>>(index);
                int result;
                int nextIndex = index + 1;
                AttrRenderFragment titled;
                AttrRenderFragment property;
                // The column reads its int value through this lambda expression (the quotation's
                // Place' is the C# record's PlaceOrDefault). Its type arguments must stay
                // Func<LocationPlaceDuplo, int> to match the column's generic type.
                Expression<global::System.Func<LocationPlaceDuplo, int>> expression =
                    (System.Linq.Expressions.Expression<System.Func<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, int>>)(x => x.PlaceOrDefault.Id);
                property = new AttrRenderFragment(new global::ToolDuploColumns.ColumnFragments.NumberPropertyAttributeRenderer(expression).Invoke);
                titled = new AttrRenderFragment(new global::ToolDuploColumns.ColumnFragments.TitledRenderFragment(property).Invoke);
                // The titled writer runs the property writer before its own attribute. attrIndex
                // is the first index that neither of them used.
                int attrIndex = titled.Invoke(comp, builder, nextIndex);
                RenderTreeBuilder target = builder;
                int templateIndex = attrIndex;
                // CellTemplate must be a RenderFragment<CellContext<LocationPlaceDuplo>>. A
                // fragment of any other shape would not match the column's parameter type.
                string attributeName = "CellTemplate";
                FSharpOption<IComponent> component = FSharpOption<IComponent>.Some(comp);
                // The template closure keeps comp as Some(comp). Each cell later unwraps it and
                // wraps it again.
                target.AddAttribute(templateIndex, attributeName, new RenderFragment<CellContext<LocationPlaceDuplo>>(new global::ToolDuploColumns.ColumnFragments.CellTemplateClosure(component).Invoke));
                // CellTemplate used attrIndex, so the next free index is attrIndex + 1.
                result = attrIndex + 1;
                // CloseComponent has to come after every attribute. Blazor rejects an attribute
                // that is added once child content has started or the component is closed.
                builder.CloseComponent();
                return result;
            }
        }

        /// <summary>
        /// Writes a string-valued lambda expression as the column's Property parameter and uses
        /// exactly one sequence index.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ValueExpressionWriter
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public Expression<global::System.Func<LocationPlaceDuplo, string>> ValueExpression;

            public ValueExpressionWriter(Expression<global::System.Func<LocationPlaceDuplo, string>> valueExpression)
            {
                this.ValueExpression = valueExpression;
            }

            /// <summary>
            /// Puts the expression at index and returns index + 1. For example, called with 1 it
            /// writes Property at 1 and returns 2.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", ValueExpression);
                return index + 1;
            }
        }

        /// <summary>
        /// Adds a Title after whatever the wrapped writer adds.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TitledFragmentWriter
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public string Title;

            public TitledFragmentWriter(AttrRenderFragment render, string title)
            {
                this.render = render;
                this.Title = title;
            }

            /// <summary>
            /// Example: if the wrapped writer starts at 1, writes Property at 1 and returns 2, then
            /// Title goes to 2 and the method returns 3.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // Title is written only after render.Invoke so that the two never share a sequence
                // index.
                builder.AddAttribute(next, "Title", Title);
                return next + 1;
            }
        }

        /// <summary>
        /// Writes the fixed input type and the read-only flag of a MudInput. It uses two
        /// consecutive indices.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ReadOnlyInputWriter2
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public bool IsReadOnly;

            public ReadOnlyInputWriter2(bool isReadOnly)
            {
                this.IsReadOnly = isReadOnly;
            }

            /// <summary>
            /// Called with 1, it writes InputType at 1 and ReadOnly at 2 and returns 3.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "InputType", InputType.Text);
                int next = index + 1;
                // The flag is written as given. The caller passes the negation of the edit right,
                // so a user without that right gets a read-only input.
                builder.AddAttribute(next, "ReadOnly", IsReadOnly);
                return next + 1;
            }
        }

        /// <summary>
        /// Adds the input's Value after the attributes of the wrapped writer.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ValueAttributeWriter
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public string Value;

            public ValueAttributeWriter(AttrRenderFragment render, string value)
            {
                this.render = render;
                this.Value = value;
            }

            /// <summary>
            /// Same pattern as the Title writer. The wrapped attributes come first, then Value at
            /// the returned index, then that index + 1 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Value", Value);
                return next + 1;
            }
        }

        /// <summary>
        /// A two-argument F# function that takes an existing LocationPlaceCuo and a new name and
        /// builds a new LocationPlaceCuo. Only the name differs from the input.
        /// </summary>
        [Serializable]
        internal sealed class PlaceNameMapper :
            OptimizedClosures.FSharpFunc<global::LanriNor.Share.Process.LocationPlaceCuo, string,
                global::LanriNor.Share.Process.LocationPlaceCuo>
        {
            [DebuggerNonUserCode]
            internal PlaceNameMapper()
            {
            }

            /// <summary>
            /// Copies id, location id, the three dimensions, DefTool and DefDuploNr from current.
            /// current itself is left unchanged.
            /// </summary>
            public override global::LanriNor.Share.Process.LocationPlaceCuo Invoke(
                global::LanriNor.Share.Process.LocationPlaceCuo
                    current,
                string value)
            {
                int id = current.Id;
                int locationId = current.LocationId;
                int dim1 = current.Dim1;
                int dim2 = current.Dim2;
                int dim3 = current.Dim3;
                FSharpOption<string> name;
                // F# represents None as null. A null string becomes a missing name, and any other
                // string, including an empty one, becomes Some(value).
                if (value == null)
                {
                    name = null;
                }
                else
                {
                    name = FSharpOption<string>.Some(value);
                }

                // Argument order must follow the record's constructor. Swapping two of the int
                // fields would compile and still store wrong values.
                return new global::LanriNor.Share.Process.LocationPlaceCuo(id, locationId, dim1, dim2, dim3, name, current.DefTool, current.DefDuploNr);
            }

            /// <summary>
            /// The mapper captures no state, so a single shared instance serves every cell.
            /// </summary>
            internal static readonly PlaceNameMapper Instance = new PlaceNameMapper();
        }

        /// <summary>
        /// F# function that stores the typed text in the Name of the Place it was built with.
        /// </summary>
        [Serializable]
        internal sealed class PlaceNameSetter : FSharpFunc<string, Unit>
        {
            public Place place;

            [DebuggerNonUserCode]
            internal PlaceNameSetter(Place place)
            {
                this.place = place;
            }

            /// <summary>
            /// Each instance is bound to the Place given to its constructor. A setter built for one
            /// cell never writes to another cell's Place.
            /// </summary>
            public override Unit Invoke(string value)
            {
                place.Name = value;
                // null is how F# represents the unit result.
                return null;
            }
        }

        /// <summary>
        /// Captures everything a name edit needs and forwards it, together with the new text, to
        /// Hooks.fbj.
        /// </summary>
        [Serializable]
        internal sealed class ValueChangedHandler : FSharpFunc<string, Unit>
        {
            public IComponentHook hook;

            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public LocationPlaceDuplo placeAndDuplo;

            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpFunc<global::LanriNor.Share.Process.LocationPlaceCuo, FSharpFunc<string, global::LanriNor.Share.Process.LocationPlaceCuo>> map;

            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> finish;

            [DebuggerNonUserCode]
            internal ValueChangedHandler(IComponentHook hook, LocationPlaceDuplo placeAndDuplo,
                FSharpFunc<global::LanriNor.Share.Process.LocationPlaceCuo, FSharpFunc<string, global::LanriNor.Share.Process.LocationPlaceCuo>> map, FSharpFunc<string, Unit> finish)
            {
                this.hook = hook;
                this.placeAndDuplo = placeAndDuplo;
                this.map = map;
                this.finish = finish;
            }

            /// <summary>
            /// Each ValueChanged event makes one call with the captured hook, row, mapper and
            /// setter plus the value just typed.
            /// </summary>
            public override Unit Invoke(string value)
            {
                global::LanriNor.Client.Process.ToolDuplo.Hooks.fbj<string>(hook, placeAndDuplo, map, finish, value);
                return null;
            }
        }

        /// <summary>
        /// Wraps an F# string function as an Action&lt;string&gt;, so that it can be turned into a
        /// Blazor EventCallback.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ActionAdapter
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> Function;

            public ActionAdapter(FSharpFunc<string, Unit> function)
            {
                this.Function = function;
            }

            /// <summary>
            /// The unit result of the F# function is discarded.
            /// </summary>
            internal void Invoke(string value)
            {
                Function.Invoke(value);
            }
        }

        /// <summary>
        /// Renders the name cell as a MudInput bound to one Place. Editing is allowed only when
        /// hasRightsForEditPlace is true.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class EditableInputBuilder
        {
            public IComponentHook hook;

            public bool hasRightsForEditPlace;

            public CellContext<LocationPlaceDuplo> ctx;

            public Place place;

            public EditableInputBuilder(IComponentHook hook, bool hasRightsForEditPlace, CellContext<LocationPlaceDuplo> ctx,
                Place place)
            {
                this.hook = hook;
                this.hasRightsForEditPlace = hasRightsForEditPlace;
                this.ctx = ctx;
                this.place = place;
            }

            /// <summary>
            /// Example with index 0: MudInput at 0, InputType at 1, ReadOnly at 2, Value at 3,
            /// ValueChanged at 4. The method returns 5.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudInput<string>>(index);
                int result;
                int nextIndex = index + 1;
                AttrRenderFragment valueAttr;
                AttrRenderFragment readOnlyAttr;
                // The flag is inverted because the writer takes a read-only flag, while this class
                // holds an edit right.
                bool readOnly = !hasRightsForEditPlace;
                readOnlyAttr = new AttrRenderFragment(new global::ToolDuploColumns.ColumnFragments.ReadOnlyInputWriter2(readOnly).Invoke);
                // The displayed value is read from place.placeName, while the setter below writes
                // place.Name.
                string name = place.placeName;
                valueAttr = new AttrRenderFragment(new global::ToolDuploColumns.ColumnFragments.ValueAttributeWriter(readOnlyAttr, name).Invoke);
                FSharpFunc<string, Unit> onChanged;
                global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo item = ctx.Item;
                FSharpFunc<global::LanriNor.Share.Process.LocationPlaceCuo,
                        FSharpFunc<string, global::LanriNor.Share.Process.LocationPlaceCuo>>
                    mapper = global::ToolDuploColumns.ColumnFragments.PlaceNameMapper.Instance;
                // Bound to this cell's place, so a change reaches only the Place that this builder
                // was created for.
                FSharpFunc<string, Unit> setter = new global::ToolDuploColumns.ColumnFragments.PlaceNameSetter(this.place);
                // ctx.Item gives the row of the current cell. The handler therefore edits the row
                // that is shown in this cell.
                onChanged = new global::ToolDuploColumns.ColumnFragments.ValueChangedHandler(hook, item, mapper, setter);
                // The Value writer runs the read-only writer first. Both start at nextIndex, and
                // attrIndex is the index after Value.
                int attrIndex = valueAttr.Invoke(comp, builder, nextIndex);
                // Creating the EventCallback with comp as receiver dispatches the change through
                // that component.
                builder.AddAttribute<string>(
                    attrIndex, "ValueChanged",
                    EventCallback.Factory.Create<string>(comp, new Action<string>(new global::ToolDuploColumns.ColumnFragments.ActionAdapter(onChanged).Invoke)));
                // ValueChanged took attrIndex, so the next free index is attrIndex + 1.
                result = attrIndex + 1;
                builder.CloseComponent();
                return result;
            }
        }

        /// <summary>
        /// An attribute writer that writes nothing. It returns the index it was given, so a chain
        /// that uses it keeps its numbering unchanged.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class PassThroughRenderer2
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return index;
            }
        }

        /// <summary>
        /// Turns a node fragment plus an optional component into a plain RenderTreeBuilder
        /// callback.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class NodeRenderer
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public NodeRenderFragment render;

            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public NodeRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }

            /// <summary>
            /// Sequence numbering starts at 0 for each fragment. The index that the node fragment
            /// returns is not used.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                // When comp is None, the node fragment receives null as its component.
                int next = render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class EditCellTemplate
        {
            /// <summary>
            /// Holds the state that each cell of the editable location column needs: the hook, the
            /// edit right and the optional component.
            /// </summary>
            public IComponentHook hook;

            public bool hasRightsForEditPlace;

            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public EditCellTemplate(IComponentHook hook, bool hasRightsForEditPlace, FSharpOption<IComponent> comp)
            {
                this.hook = hook;
                this.hasRightsForEditPlace = hasRightsForEditPlace;
                this.comp = comp;
            }
        }

        /// <summary>
        /// Renders the localized location column. Rows are sorted and filtered by
        /// PlaceOrDefault.Name, and each cell is rendered through EditCellTemplate.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DuplicateLocationColumnBuilder
        {
            public IComponentHook hook;

            public global::Fun.Blazor.I18n.I18n i18n;

            public bool hasRightsForEditPlace;

            public DuplicateLocationColumnBuilder(IComponentHook hook, global::Fun.Blazor.I18n.I18n i18n, bool hasRightsForEditPlace)
            {
                this.hook = hook;
                this.i18n = i18n;
                this.hasRightsForEditPlace = hasRightsForEditPlace;
            }

            /// <summary>
            /// Example with index 0: the column at 0, Property at 1, Title at 2 and CellTemplate at
            /// 3. The method returns 4.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<PropertyColumn<LocationPlaceDuplo, string>>(index);
                int result;
                int nextIndex = index + 1;
                AttrRenderFragment titled;
                AttrRenderFragment property;
                // The string lambda gives the column its value for sorting and filtering. The
                // shown cell content comes from the CellTemplate instead. The quotation's Place' is
                // the C# record's PlaceOrDefault.
                Expression<global::System.Func<LocationPlaceDuplo, string>> expression =
                    (System.Linq.Expressions.Expression<System.Func<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, string>>)(x => x.PlaceOrDefault.Name);
                property = new AttrRenderFragment(new global::ToolDuploColumns.ColumnFragments.ValueExpressionWriter(expression).Invoke);
                // The title is translated each time the column renders, so a language change shows
                // up on the next render.
                string title = i18n.tran("Domain.Duplicate.Location");
                titled = new AttrRenderFragment(new global::ToolDuploColumns.ColumnFragments.TitledFragmentWriter(property, title).Invoke);
                // TitledFragmentWriter writes Property at nextIndex and Title right after it, and
                // returns the first index that is still free.
                int attrIndex = titled.Invoke(comp, builder, nextIndex);
                RenderTreeBuilder target = builder;
                int templateIndex = attrIndex;
                string attributeName = "CellTemplate";
                FSharpOption<IComponent> component = FSharpOption<IComponent>.Some(comp);
                // hook and hasRightsForEditPlace are captured here. Every cell in the column
                // shares the same edit right.
                target.AddAttribute(templateIndex, attributeName,
                    new RenderFragment<CellContext<LocationPlaceDuplo>>(new global::ToolDuploColumns.ColumnFragments.EditCellTemplate(hook,
                        hasRightsForEditPlace, component).Invoke));
                // CellTemplate used attrIndex, so the next free index is attrIndex + 1.
                result = attrIndex + 1;
                builder.CloseComponent();
                return result;
            }
        }

        /// <summary>
        /// Like ValueExpressionWriter, but for a nullable int expression. It writes Property at
        /// index and returns index + 1.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class NullablePropertyWriter
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public Expression<global::System.Func<LocationPlaceDuplo, int?>> Expression;

            public NullablePropertyWriter(Expression<global::System.Func<LocationPlaceDuplo, int?>> expression)
            {
                this.Expression = expression;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", Expression);
                return index + 1;
            }
        }

        /// <summary>
        /// Works the same as TitledFragmentWriter: the wrapped attributes come first, then Title,
        /// and the index after Title is returned.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TitledFragmentWriterAlt
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public string Title;

            public TitledFragmentWriterAlt(AttrRenderFragment render, string title)
            {
                this.render = render;
                this.Title = title;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Title", Title);
                return next + 1;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class ReadOnlyFlag
        {
            /// <summary>
            /// The stored flag is kept as given. It is not negated here.
            /// </summary>
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public bool IsReadOnly;

            public ReadOnlyFlag(bool isReadOnly)
            {
                this.IsReadOnly = isReadOnly;
            }
        }
    }
}
