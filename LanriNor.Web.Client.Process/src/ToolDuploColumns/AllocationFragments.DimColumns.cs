/*
 * Builds MudBlazor data-grid column markup for Allocation rows from small render-fragment objects,
 * each of which writes attributes into a Blazor RenderTreeBuilder. Every fragment takes a starting
 * sequence number and returns the next unused one, so fragments can be chained by passing each
 * result on to the next. The three Dim column builders open a PropertyColumn, apply a property
 * fragment pointing at the matching Dim field of PlaceOrDefault, add a translated Title and then
 * close the component. The other fragments either wrap an inner fragment and append one flag
 * attribute after it, or write fixed attributes, a render key, or nothing.
 */
using System;
using System.Diagnostics;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Process.MachiningToolLean;

namespace ToolDuploColumns;

static partial class AllocationFragments
{
    internal sealed partial class Dim1ColumnBuilder
    {
        /// <summary>
        /// Writes a whole column inside one open/close pair. With index 5, the component opens at
        /// 5, Property goes at 6 and Title at 7, and the method returns 8 for the caller's next
        /// frame.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<Allocation, int>>(index);
            int a;
            int b = index + 1;
            Fun.Blazor.AttrRenderFragment c;
            c = new Fun.Blazor.AttrRenderFragment(
                    (new IntPropertyFragment(
                       
                         (System.Linq.Expressions.Expression<Func<Allocation, int>>)(x => x.PlaceOrDefault.Dim1))).Invoke);
            // The key is translated with no format arguments, and the resulting text becomes the
            // column header.
            string d = Localizer.tran("PCS.frmPlaces.Dim1", new object[0]);
            int e = c.Invoke(comp, builder, b);
            // Title takes the index the property fragment returned, so the Property attribute
            // always comes before it in sequence order.
            builder.AddAttribute(e, "Title", (object)d);
            a = e + 1;
            // Attributes can only be added while the component frame is open, so closing has to
            // come after the Title attribute.
            builder.CloseComponent();
            return a;
        }
    }
    /// <summary>
    /// Holds the captured expression so that its Invoke can be handed to AttrRenderFragment as a
    /// delegate.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class Dim2PropertyFragment
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public System.Linq.Expressions.Expression<Func<Allocation, int>> PropertyExpression;
        public Dim2PropertyFragment(System.Linq.Expressions.Expression<Func<Allocation, int>> x)
        {
            this.PropertyExpression = x;
        }
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Uses exactly one sequence number, which lets the column builder place Title at the
            // returned index.
            builder.AddAttribute(index, "Property", (object)PropertyExpression);
            return index + 1;
        }
    }
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class Dim2ColumnBuilder
    {
        /// <summary>
        /// Used only to translate the header key when Invoke runs.
        /// </summary>
        public Fun.Blazor.I18n.I18n Localizer;
        public Dim2ColumnBuilder(Fun.Blazor.I18n.I18n i18n)
        {
            this.Localizer = i18n;
        }
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<Allocation, int>>(index);
            int a;
            int b = index + 1;
            Fun.Blazor.AttrRenderFragment c;
            // Cell values are read through PlaceOrDefault. The expression reaches the column
            // unchanged as its Property attribute.
            c = new Fun.Blazor.AttrRenderFragment(
                    (new Dim2PropertyFragment(
                       
                         (System.Linq.Expressions.Expression<Func<Allocation, int>>)(x => x.PlaceOrDefault.Dim2))).Invoke);
            string d = Localizer.tran("PCS.frmPlaces.Dim2", new object[0]);
            int e = c.Invoke(comp, builder, b);
            builder.AddAttribute(e, "Title", (object)d);
            a = e + 1;
            builder.CloseComponent();
            return a;
        }
    }
    /// <summary>
    /// Behaves the same as Dim2PropertyFragment. Only the expression that Dim3ColumnBuilder passes
    /// in is different.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class Dim3PropertyFragment
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public System.Linq.Expressions.Expression<Func<Allocation, int>> PropertyExpression;
        public Dim3PropertyFragment(System.Linq.Expressions.Expression<Func<Allocation, int>> x)
        {
            this.PropertyExpression = x;
        }
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Property", (object)PropertyExpression);
            return index + 1;
        }
    }
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class Dim3ColumnBuilder
    {
        public Fun.Blazor.I18n.I18n Localizer;
        public Dim3ColumnBuilder(Fun.Blazor.I18n.I18n i18n)
        {
            this.Localizer = i18n;
        }
        /// <summary>
        /// Same sequence layout as the Dim1 and Dim2 builders: open at index, Property at index+1,
        /// Title at index+2, return index+3.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<Allocation, int>>(index);
            int a;
            int b = index + 1;
            Fun.Blazor.AttrRenderFragment c;
            c = new Fun.Blazor.AttrRenderFragment(
                    (new Dim3PropertyFragment(
                       
                         (System.Linq.Expressions.Expression<Func<Allocation, int>>)(x => x.PlaceOrDefault.Dim3))).Invoke);
            string d = Localizer.tran("PCS.frmPlaces.Dim3", new object[0]);
            int e = c.Invoke(comp, builder, b);
            builder.AddAttribute(e, "Title", (object)d);
            a = e + 1;
            builder.CloseComponent();
            return a;
        }
    }
    /// <summary>
    /// Binds a column by the field name "CurrentTool" rather than by an expression, with a header
    /// text the caller supplies.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class CurrentToolFieldFragment
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public string TitleText;
        public CurrentToolFieldFragment(string x)
        {
            this.TitleText = x;
        }
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Field", (object)"CurrentTool");
            int d = index + 1;
            builder.AddAttribute(d, "Title", (object)TitleText);
            // Uses two sequence numbers. With index 4, Field is written at 4 and Title at 5, and
            // the method returns 6.
            return d + 1;
        }
    }
    /// <summary>
    /// Wraps another fragment and adds a Filterable flag after whatever that fragment writes.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class FilterableFragment
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Fun.Blazor.AttrRenderFragment render;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public bool? IsFilterable;
        public FilterableFragment(Fun.Blazor.AttrRenderFragment render, bool? x)
        {
            this.render = render;
            this.IsFilterable = x;
        }
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The inner fragment runs first so its attributes keep the lower sequence numbers, and
            // the flag goes at the first index it leaves free.
            int a = render.Invoke(comp, builder, index);
            // A null flag is boxed as a null reference, so the attribute is still written, with a
            // null value.
            builder.AddAttribute(a, "Filterable", (object)IsFilterable);
            return a + 1;
        }
    }
    /// <summary>
    /// Same wrapping pattern as FilterableFragment, adding a Sortable flag after the inner
    /// fragment's attributes.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class SortableFragment
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Fun.Blazor.AttrRenderFragment render;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public bool? IsSortable;
        public SortableFragment(Fun.Blazor.AttrRenderFragment render, bool? x)
        {
            this.render = render;
            this.IsSortable = x;
        }
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int a = render.Invoke(comp, builder, index);
            builder.AddAttribute(a, "Sortable", (object)IsSortable);
            return a + 1;
        }
    }
    /// <summary>
    /// Same wrapping pattern again, adding a Hideable flag. Wrappers can be nested, with each one
    /// adding one sequence number after its inner fragment.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class HideableFragment
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Fun.Blazor.AttrRenderFragment render;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public bool? IsHideable;
        public HideableFragment(Fun.Blazor.AttrRenderFragment render, bool? x)
        {
            this.render = render;
            this.IsHideable = x;
        }
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int a = render.Invoke(comp, builder, index);
            builder.AddAttribute(a, "Hideable", (object)IsHideable);
            return a + 1;
        }
    }
    /// <summary>
    /// Writes nothing and returns the index unchanged, so putting it in a chain shifts no sequence
    /// numbers.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal static class EmptyFragment2
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return index;
        }
    }
    /// <summary>
    /// Sets a render key on the frame that is currently open instead of adding an attribute.
    /// Because of this it uses no sequence number.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class IdAttributeFragment
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public string KeyValue;
        public IdAttributeFragment(string k)
        {
            this.KeyValue = k;
        }
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // A component or element frame must be open when this runs, because the key applies to
            // that frame.
            builder.SetKey((object)KeyValue);
            return index;
        }
    }
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class DisabledAttributeFragment
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public bool IsDisabled;
        public DisabledAttributeFragment(bool x)
        {
            this.IsDisabled = x;
        }
        /// <summary>
        /// Writes fixed icon, variant, colour and size attributes, then the captured Disabled flag.
        /// With index 10 these take 10 through 14, and the method returns 15.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The icon is given as a fixed SVG path markup string, not as a named icon.
            builder.AddAttribute(index, "Icon", (object)"<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M19 15l-6 6-1.42-1.42L15.17 16H4V4h2v10h9.17l-3.59-3.58L13 9l6 6z\"/>");
            int a, b, c;
            int d = index + 1;
            builder.AddAttribute(d, "Variant", (object)Variant.Filled);
            c = d + 1;
            builder.AddAttribute(c, "Color", (object)Color.Warning);
            b = c + 1;
            builder.AddAttribute(b, "Size", (object)Size.Large);
            a = b + 1;
            // This is the only attribute that differs between instances. The other four are
            // constants.
            builder.AddAttribute(a, "Disabled", IsDisabled);
            return a + 1;
        }
    }
}
