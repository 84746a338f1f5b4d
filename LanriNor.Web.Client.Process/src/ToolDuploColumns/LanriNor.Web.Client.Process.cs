/*
 * Builds MudBlazor data grid columns and a tooltip for MachiningToolLean.Allocation rows. It does
 * this with small closure classes whose Invoke methods take a component, a tree builder and a
 * starting sequence number, the shape of a Fun.Blazor fragment. Each column Invoke opens a
 * PropertyColumn and lets a binding or title fragment write attributes from the next sequence
 * number. It then adds any remaining attribute at the number that fragment returns, closes the
 * component and returns one past the last number used, so fragments can be chained. The capture
 * classes turn a Fun.Blazor node fragment into a plain Blazor RenderFragment whose numbering
 * restarts at zero.
 */
namespace ToolDuploColumns {
    internal static partial class AllocationColumns {
        /// <summary>
        /// Captures a node fragment and the component it renders for, so it can be passed where
        /// Blazor expects a RenderFragment, which takes only the tree builder.
        /// </summary>
        internal sealed class ChildContentCapture {
            public Fun.Blazor.NodeRenderFragment childContent;
            public Microsoft.AspNetCore.Components.IComponent comp;
            public ChildContentCapture(Fun.Blazor.NodeRenderFragment childContent, Microsoft.AspNetCore.Components.IComponent comp) {
                this.childContent = childContent;
                this.comp = comp;
            }
            /// <summary>
            /// Child content gets its own RenderFragment, so sequence numbering inside it starts
            /// again at 0 rather than continuing the parent's count.
            /// </summary>
            internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) {
                childContent.Invoke(comp, tb, 0);
            }
        }
        internal sealed class TooltipFragment {
            public Fun.Blazor.AttrRenderFragment attributes;
            public Fun.Blazor.NodeRenderFragment childContent;
            public TooltipFragment(Fun.Blazor.AttrRenderFragment attributes, Fun.Blazor.NodeRenderFragment childContent) {
                this.attributes = attributes;
                this.childContent = childContent;
            }
            /// <summary>
            /// Writes a MudTooltip at index, with the caller's attributes and the captured child
            /// content, and returns the next free sequence number. For example, with index 5 the
            /// component takes 5 and the attributes start at 6. If they use 6 and 7 they return 8,
            /// ChildContent takes 8 and the method returns 9.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                builder.OpenComponent<MudBlazor.MudTooltip>(index);
                // Attributes must follow OpenComponent directly, before the ChildContent
                // attribute. Blazor rejects an attribute written after other content, so this
                // order must hold.
                int next = attributes.Invoke(comp, builder, index + 1);
                // The captured comp is the same component passed to this Invoke, so the child
                // content renders for the tooltip's owner.
                builder.AddAttribute(next, "ChildContent", new Microsoft.AspNetCore.Components.RenderFragment(new AllocationColumns.ChildContentCapture(childContent, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }
        /// <summary>
        /// Like ChildContentCapture, but the component is an F# option and may be absent.
        /// </summary>
        internal sealed class OptionalComponentRender {
            public Fun.Blazor.NodeRenderFragment render;
            public Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;
            public OptionalComponentRender(Fun.Blazor.NodeRenderFragment render, Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp) {
                this.render = render;
                this.comp = comp;
            }
            internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) {
                // DefaultArg gives the wrapped component when the option is Some and null when it
                // is None. With None, the render fragment receives a null component.
                render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(comp, null), tb, 0);
            }
        }
        internal sealed partial class CellTemplateCapture {
            public Fun.Blazor.I18n.I18n Localizer;
            public Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;
            public CellTemplateCapture(Fun.Blazor.I18n.I18n localizer, Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp) {
                this.Localizer = localizer;
                this.comp = comp;
            }
        }
        internal sealed class IdColumn {
            public Fun.Blazor.I18n.I18n Localizer;
            public IdColumn(Fun.Blazor.I18n.I18n localizer) {
                this.Localizer = localizer;
            }
            /// <summary>
            /// Writes a PropertyColumn over the place Id of each allocation. Its attributes come
            /// from a TitleFragment that wraps the property fragment, and CellTemplate goes at the
            /// number that fragment returns. The return value is one past CellTemplate.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                builder.OpenComponent<MudBlazor.PropertyColumn<global::LanriNor.Client.Process.MachiningToolLean.Allocation, int>>(index);
                // The selector stays an expression tree, not a compiled delegate, because
                // PropertyColumn's Property parameter is typed as an Expression.
                global::System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Client.Process.MachiningToolLean.Allocation, int>> selector = (global::System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Client.Process.MachiningToolLean.Allocation, int>>)(x => x.PlaceOrDefault.Id);
                Fun.Blazor.AttrRenderFragment property = new Fun.Blazor.AttrRenderFragment(new AllocationColumns.PropertyFragment(selector).Invoke);
                Fun.Blazor.AttrRenderFragment title = new Fun.Blazor.AttrRenderFragment(new AllocationColumns.TitleFragment(property).Invoke);
                // How many sequence numbers the title and property fragments use is decided inside
                // them. The value they return fixes where CellTemplate goes.
                int next = title.Invoke(comp, builder, index + 1);
                // The component is wrapped as Some, so the template always receives the component
                // this Invoke was called with.
                builder.AddAttribute(next, "CellTemplate", (object)new Microsoft.AspNetCore.Components.RenderFragment<global::MudBlazor.CellContext<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>(new AllocationColumns.CellTemplateCapture(Localizer, Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }
        internal sealed class NameBinding {
            public global::System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Client.Process.MachiningToolLean.Allocation, string>> Selector;
            public NameBinding(global::System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Client.Process.MachiningToolLean.Allocation, string>> selector) {
                this.Selector = selector;
            }
            /// <summary>
            /// Adds the selector as the column's Property attribute at index and uses exactly one
            /// sequence number. The same shape is repeated in Dim1Binding, Dim2Binding and
            /// IntPropertyBinding, which differ only in the selector's result type.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                builder.AddAttribute(index, "Property", Selector);
                return index + 1;
            }
        }
        internal sealed class LabelColumnFragment {
            public Fun.Blazor.I18n.I18n Localizer;
            public LabelColumnFragment(Fun.Blazor.I18n.I18n localizer) {
                this.Localizer = localizer;
            }
            /// <summary>
            /// Writes a string PropertyColumn over the place name, with a translated Title. For
            /// example, with index 10 the component takes 10, Property takes 11, Title takes 12 and
            /// the method returns 13.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                builder.OpenComponent<MudBlazor.PropertyColumn<global::LanriNor.Client.Process.MachiningToolLean.Allocation, string>>(index);
                global::System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Client.Process.MachiningToolLean.Allocation, string>> selector = (global::System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Client.Process.MachiningToolLean.Allocation, string>>)(x => x.PlaceOrDefault.Name);
                Fun.Blazor.AttrRenderFragment property = new Fun.Blazor.AttrRenderFragment(new AllocationColumns.NameBinding(selector).Invoke);
                // The title is translated on each call to Invoke, so the column text follows the
                // localizer's current language on every render. It is computed before any
                // attribute is written.
                string title = Localizer.tran("Domain.Location.Place.Name", System.Array.Empty<object>());
                // Property must be written before Title, because Title's sequence number comes
                // from the value this call returns.
                int next = property.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "Title", (object)title);
                builder.CloseComponent();
                return next + 1;
            }
        }
        internal sealed class Dim1Binding {
            public global::System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Client.Process.MachiningToolLean.Allocation, int>> Selector;
            public Dim1Binding(global::System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Client.Process.MachiningToolLean.Allocation, int>> selector) {
                this.Selector = selector;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                builder.AddAttribute(index, "Property", Selector);
                return index + 1;
            }
        }
        internal sealed class Dim1Column {
            public Fun.Blazor.I18n.I18n Localizer;
            public Dim1Column(Fun.Blazor.I18n.I18n localizer) {
                this.Localizer = localizer;
            }
            /// <summary>
            /// Same layout as the name column, but over the integer Dim1 of the place, with its own
            /// translation key. Index n yields Property at n+1 and Title at n+2, and returns n+3.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                builder.OpenComponent<MudBlazor.PropertyColumn<global::LanriNor.Client.Process.MachiningToolLean.Allocation, int>>(index);
                global::System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Client.Process.MachiningToolLean.Allocation, int>> selector = (global::System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Client.Process.MachiningToolLean.Allocation, int>>)(x => x.PlaceOrDefault.Dim1);
                Fun.Blazor.AttrRenderFragment property = new Fun.Blazor.AttrRenderFragment(new AllocationColumns.Dim1Binding(selector).Invoke);
                string title = Localizer.tran("PCS.frmPlaces.Dim1", System.Array.Empty<object>());
                int next = property.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "Title", (object)title);
                builder.CloseComponent();
                return next + 1;
            }
        }
        internal sealed class Dim2Binding {
            public global::System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Client.Process.MachiningToolLean.Allocation, int>> Selector;
            public Dim2Binding(global::System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Client.Process.MachiningToolLean.Allocation, int>> selector) {
                this.Selector = selector;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                builder.AddAttribute(index, "Property", Selector);
                return index + 1;
            }
        }
        internal sealed class Dim2Column {
            public Fun.Blazor.I18n.I18n Localizer;
            public Dim2Column(Fun.Blazor.I18n.I18n localizer) {
                this.Localizer = localizer;
            }
            /// <summary>
            /// Same layout as Dim1Column, but over Dim2. Keeping the three-number pattern lets
            /// callers place columns one after another by feeding each return value into the next
            /// call.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                builder.OpenComponent<MudBlazor.PropertyColumn<global::LanriNor.Client.Process.MachiningToolLean.Allocation, int>>(index);
                global::System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Client.Process.MachiningToolLean.Allocation, int>> selector = (global::System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Client.Process.MachiningToolLean.Allocation, int>>)(x => x.PlaceOrDefault.Dim2);
                Fun.Blazor.AttrRenderFragment property = new Fun.Blazor.AttrRenderFragment(new AllocationColumns.Dim2Binding(selector).Invoke);
                string title = Localizer.tran("PCS.frmPlaces.Dim2", System.Array.Empty<object>());
                int next = property.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "Title", (object)title);
                builder.CloseComponent();
                return next + 1;
            }
        }
        /// <summary>
        /// Takes any integer selector on Allocation and writes it as the Property attribute, using
        /// one sequence number.
        /// </summary>
        internal sealed class IntPropertyBinding {
            public global::System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Client.Process.MachiningToolLean.Allocation, int>> Selector;
            public IntPropertyBinding(global::System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Client.Process.MachiningToolLean.Allocation, int>> selector) {
                this.Selector = selector;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                builder.AddAttribute(index, "Property", Selector);
                return index + 1;
            }
        }
        internal sealed partial class ActionsColumnFragment {
            public Fun.Blazor.I18n.I18n Localizer;
            public ActionsColumnFragment(Fun.Blazor.I18n.I18n localizer) {
                this.Localizer = localizer;
            }
        }
    }
}
