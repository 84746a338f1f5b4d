/*
 * Builds parts of a MudBlazor data grid and tooltip as small render fragments that write frames
 * into a Blazor RenderTreeBuilder. Each Invoke takes the rendering component, the builder and a
 * starting sequence number, writes one or more frames, and returns the next free number so that
 * pieces can be chained without overlapping. Most wrapper classes run an inner AttrRenderFragment
 * first and then append one grid parameter, such as striping, borders, fixed header, filter
 * options, or column reordering and resizing. Nesting these wrappers therefore adds the settings
 * in order from the innermost outward. The column pieces set a Property expression and a header
 * title on an Allocation property column and attach a per-cell template. The tooltip pieces open a
 * MudTooltip, add arrow and placement, and pass child and tooltip content as RenderFragments whose
 * numbering restarts at zero.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using static Fun.Blazor.DslElements_generated;
using static MudBlazor.MudTooltip;
using Microsoft.FSharp.Linq.RuntimeHelpers;
using MudBlazor;
using Fun.Blazor;
using LanriNor.Client.Process.MachiningToolLean;
using Microsoft.FSharp.Quotations;
using System.Linq.Expressions;
using Fun.Blazor.I18n;
using static Fun.Blazor.I18n.I18n;

namespace ToolDuploColumns
{
    internal static partial class RenderFragments
    {
        internal sealed partial class GridStateAttribute
        {
            /// <summary>
            /// Takes the inner attribute fragment whose output comes before the Striped parameter.
            /// </summary>
            public GridStateAttribute(Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }
            /// <summary>
            /// Runs the inner fragment from index, then writes Striped = true at the number it
            /// returned. For example, index 5 with an inner fragment that writes two attributes
            /// returns 7, Striped goes at 7, and 8 is returned as the next free sequence number.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // The inner fragment must run first because its return value is where this
                // attribute's sequence number starts; appending first would give both the same
                // number.
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Striped", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Adds Bordered = true after whatever the wrapped fragment writes, following the same
        /// run-inner-then-append pattern as the striping wrapper.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.SpecialName]
        internal sealed class BorderedWrapper
        {
            /// <summary>
            /// The fragment whose attributes come before Bordered; it is set only by the
            /// constructor.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;
            public BorderedWrapper(Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }
            /// <summary>
            /// Returns one past the number the inner fragment gave back, so an outer wrapper can
            /// continue the numbering from there.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Bordered", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Appends FixedHeader = true to the grid parameters after the wrapped fragment's output.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.SpecialName]
        internal sealed class FixedHeaderWrapper2
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;
            public FixedHeaderWrapper2(Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }
            /// <summary>
            /// Same numbering as the other wrappers: inner result n holds FixedHeader, and n + 1 is
            /// returned.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "FixedHeader", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Appends the grid's FilterMode parameter, choosing the ColumnFilterRow mode.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.SpecialName]
        internal sealed class FilterModeWrapper
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;
            public FilterModeWrapper(Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // The value is a MudBlazor DataGridFilterMode member boxed into the attribute; the
                // grid parameter must accept that enum type for it to bind.
                builder.AddAttribute(next, "FilterMode", MudBlazor.DataGridFilterMode.ColumnFilterRow);
                return next + 1;
            }
        }

        /// <summary>
        /// Appends FilterCaseSensitivity set to CaseInsensitive, so text filters on the grid ignore
        /// letter case.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.SpecialName]
        internal sealed class FilterCaseSensitivityWrapper
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;
            public FilterCaseSensitivityWrapper(Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // Written at the number the inner fragment returned, and the result is that number
                // plus one.
                builder.AddAttribute(next, "FilterCaseSensitivity", MudBlazor.DataGridFilterCaseSensitivity.CaseInsensitive);
                return next + 1;
            }
        }

        /// <summary>
        /// Appends ColumnsPanelReordering = true after the wrapped fragment's attributes.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.SpecialName]
        internal sealed class ColumnsPanelReorderingWrapper
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;
            public ColumnsPanelReorderingWrapper(Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "ColumnsPanelReordering", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Appends ColumnResizeMode set to ResizeMode.Container after the wrapped fragment's
        /// attributes.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.SpecialName]
        internal sealed class ColumnResizeModeWrapper
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;
            public ColumnResizeModeWrapper(Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // Like the other wrappers, this adds one attribute, so the chain advances by
                // exactly one sequence number here.
                builder.AddAttribute(next, "ColumnResizeMode", MudBlazor.ResizeMode.Container);
                return next + 1;
            }
        }

        /// <summary>
        /// Writes only the Property parameter and wraps no inner fragment. It is the innermost link
        /// of the column chain built in PropertyColumnComponent.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.SpecialName]
        internal sealed class PropertyExpressionHolder
        {
            /// <summary>
            /// An expression tree that selects an int from an Allocation; it is passed as a tree,
            /// not as a compiled delegate, because the column's Property parameter takes an
            /// expression.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Client.Process.MachiningToolLean.Allocation, int>> PropertyExpression;
            public PropertyExpressionHolder(System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Client.Process.MachiningToolLean.Allocation, int>> propertyExpression)
            {
                this.PropertyExpression = propertyExpression;
            }
            /// <summary>
            /// Writes Property at index and returns index + 1; comp is not used.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", PropertyExpression);
                return index + 1;
            }
        }

        /// <summary>
        /// Appends the column header Title after the wrapped fragment's attributes.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.SpecialName]
        internal sealed class HashTitleWrapper
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;
            public HashTitleWrapper(Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // The header text is the literal "#" and is not localized.
                builder.AddAttribute(next, "Title", "#");
                return next + 1;
            }
        }

        /// <summary>
        /// Renders a span element whose only content is the placeId of the held LocationPlace.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.SpecialName]
        internal sealed class LocationSpan
        {
            /// <summary>
            /// The place whose placeId becomes the span text; it is read each time Invoke runs, so
            /// the current value is shown.
            /// </summary>
            public global::LanriNor.Client.Process.MachiningToolLean.LocationPlace Place;
            public LocationSpan(global::LanriNor.Client.Process.MachiningToolLean.LocationPlace place)
            {
                this.Place = place;
            }
            /// <summary>
            /// Uses index for the element frame and index + 1 for the text, and returns index + 2.
            /// For example, index 3 opens the span at 3, writes its content at 4, and returns 5.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // The tag name is read from the span element builder through IElementBuilder.Name
                // rather than written as a literal.
                builder.OpenElement(index, ((global::Fun.Blazor.IElementBuilder)span).Name);
                int next;
                int contentIndex = index + 1;
                int placeId = Place.placeId;
                // The int is written as text content inside the span.
                builder.AddContent(contentIndex, placeId);
                next = contentIndex + 1;
                // Must pair with the OpenElement above; without it, later frames would be nested
                // inside the span.
                builder.CloseElement();
                return next;
            }
        }

        /// <summary>
        /// Writes a single content frame holding any object at the given index and returns index +
        /// 1.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.SpecialName]
        internal sealed class ContentFragment
        {
            /// <summary>
            /// The object written as content; RenderTreeBuilder turns it into text.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public object Content;
            public ContentFragment(object content)
            {
                this.Content = content;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment into a plain RenderFragment so it can be passed as the
        /// tooltip's TooltipContent parameter.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.SpecialName]
        internal sealed class TooltipContentInvoker2
        {
            /// <summary>
            /// The node fragment that draws the tooltip content when MudTooltip invokes the
            /// delegate.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.NodeRenderFragment fragment;
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;
            public TooltipContentInvoker2(Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }
            /// <summary>
            /// Numbering starts at 0 for the delegated content, and the returned sequence number is
            /// discarded because nothing follows it in this delegate.
            /// </summary>
            internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                // DefaultArg unwraps Some to the captured component and maps None to null, which
                // is then handed to the fragment.
                int next = fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Writes the TooltipContent parameter as a RenderFragment that wraps a node fragment.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.SpecialName]
        internal sealed class TooltipContentAttributeWriter
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.NodeRenderFragment fragment;
            public TooltipContentAttributeWriter(Fun.Blazor.NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }
            /// <summary>
            /// Writes one attribute at index and returns index + 1. The component is captured
            /// together with the fragment so the content still receives it when MudTooltip renders
            /// the delegate later.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder target = builder;
                int attrIndex = index;
                string attrName = "TooltipContent";
                
                   // Wrapped in Some so that TooltipContentInvoker2 can unwrap it with DefaultArg.
                   global::Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> someComp = FSharpOption<IComponent>.Some(comp);
                   
                   target.
                   AddAttribute(attrIndex, attrName, new Microsoft.AspNetCore.Components.RenderFragment(new RenderFragments.TooltipContentInvoker2(fragment, someComp).Invoke));return index + 1;
            }
        }

        /// <summary>
        /// Unlike the other wrappers, this one writes its own attributes first and then lets the
        /// inner fragment continue the numbering.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.SpecialName]
        internal sealed class PlacementArrowFragment
        {
            /// <summary>
            /// The inner attribute fragment, which runs after Arrow and Placement.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render2;
            public PlacementArrowFragment(Fun.Blazor.AttrRenderFragment render2)
            {
                this.render2 = render2;
            }
            /// <summary>
            /// For example, index 2 puts Arrow at 2 and Placement at 3. The inner fragment then
            /// starts at 4, and its return value becomes the result.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                Fun.Blazor.AttrRenderFragment inner = render2;
                Microsoft.AspNetCore.Components.IComponent component = comp;
                Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder target = builder;
                builder.AddAttribute(index, "Arrow", true);
                int next = index + 1;
                // Placement.Start is passed as the tooltip's Placement parameter.
                builder.AddAttribute(next, "Placement", MudBlazor.Placement.Start);
                return inner.Invoke(component, target, next + 1);
            }
        }

        /// <summary>
        /// Appends Color = Color.Error after the wrapped fragment's attributes.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.SpecialName]
        internal sealed class ColorWrapper
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;
            public ColorWrapper(Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Color", MudBlazor.Color.Error);
                return next + 1;
            }
        }

        /// <summary>
        /// Has no state. It renders a small MudIcon in the Error color, using a fixed SVG markup
        /// string as the icon.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.SpecialName]
        internal static class MudIconBuilder
        {
            /// <summary>
            /// Places the component at index, Size at index + 1, Color at index + 2, and Icon at
            /// index + 3, then returns index + 4. For example, 10 returns 14.
            /// </summary>
            internal static int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<global::MudBlazor.MudIcon>(index);
                int next;
                int sizeIndex = index + 1;
                builder.AddAttribute(sizeIndex, "Size", MudBlazor.Size.Small);
                int iconIndex;
                int colorIndex = sizeIndex + 1;
                builder.AddAttribute(colorIndex, "Color", MudBlazor.Color.Error);
                iconIndex = colorIndex + 1;
                // The Icon parameter receives raw SVG path markup as a string rather than an icon
                // name.
                builder.AddAttribute(iconIndex, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm1 15h-2v-2h2v2zm0-4h-2V7h2v6z\"/>");
                next = iconIndex + 1;
                // Closes the component only after all three attributes, because attributes have to
                // come directly after the component frame.
                builder.CloseComponent();
                return next;
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment into a plain RenderFragment for a ChildContent parameter.
        /// Unlike the option-based invokers, it holds the component directly and passes it on
        /// unchanged.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.SpecialName]
        internal sealed class NodeFragmentInvoker
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.NodeRenderFragment childContent;
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.AspNetCore.Components.IComponent comp;
            public NodeFragmentInvoker(Fun.Blazor.NodeRenderFragment childContent, Microsoft.AspNetCore.Components.IComponent comp)
            {
                this.childContent = childContent;
                this.comp = comp;
            }
            /// <summary>
            /// Starts numbering at 0 inside the delegated content and ignores the returned number.
            /// </summary>
            internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                int next = childContent.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Renders a MudTooltip whose parameters come from an attribute fragment and whose
        /// ChildContent comes from a node fragment.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.SpecialName]
        internal sealed class TooltipComponent
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment attributes;
            
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.NodeRenderFragment childContent;
            
            /// <summary>
            /// Both fragments are kept until Invoke; the child content is wrapped again on each
            /// render.
            /// </summary>
            public TooltipComponent(Fun.Blazor.AttrRenderFragment attributes,Fun.Blazor.NodeRenderFragment childContent)
            {
                this.attributes = attributes;
                this.childContent = childContent;
            }
            
            /// <summary>
            /// For example, index 0 opens the tooltip at 0. If the attributes are the
            /// arrow-and-placement fragment around one more attribute, Arrow is at 1, Placement at
            /// 2 and the inner attribute at 3. ChildContent then goes at 4, and 5 is returned.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // ChildContent is added at the number the attribute fragment returned, so it
                // follows every attribute that fragment wrote, inside the same open component.
                builder.OpenComponent<global::MudBlazor.MudTooltip>(index);int next = attributes.Invoke(comp, builder, index + 1);builder.AddAttribute(next, "ChildContent", new Microsoft.AspNetCore.Components.RenderFragment(new RenderFragments.NodeFragmentInvoker(childContent, comp).Invoke));
                builder.CloseComponent();return next + 1;
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment and an optional component into a plain RenderFragment. It
        /// behaves like TooltipContentInvoker2.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.SpecialName]
        internal sealed class OptionalNodeFragment
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.NodeRenderFragment render;
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;
            public OptionalNodeFragment(Fun.Blazor.NodeRenderFragment render, global::Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }
            internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                // None maps to null through DefaultArg, and numbering starts at 0 inside the
                // delegate.
                int next = render.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(comp, null), tb, 0);
            }
        }

        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.SpecialName]
        internal sealed partial class I18nCellHolder
        {
            /// <summary>
            /// The localization service available to cell rendering when PropertyColumnComponent
            /// binds this holder's Invoke as the CellTemplate.
            /// </summary>
            public global::Fun.Blazor.I18n.I18n i18n;
            /// <summary>
            /// The rendering component, wrapped as an option and captured for the cell template.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;
            public I18nCellHolder(global::Fun.Blazor.I18n.I18n i18n, global::Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.i18n = i18n;
                this.comp = comp;
            }
        }

        /// <summary>
        /// Renders a PropertyColumn over Allocation rows with an int value, a "#" header and a
        /// per-cell template.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.SpecialName]
        internal sealed class PropertyColumnComponent
        {
            public global::Fun.Blazor.I18n.I18n i18n;
            public PropertyColumnComponent(global::Fun.Blazor.I18n.I18n i18n)
            {
                this.i18n = i18n;
            }
            /// <summary>
            /// For example, index 0 opens the column at 0, writes Property at 1 and Title at 2,
            /// puts CellTemplate at 3 and returns 4.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudBlazor.PropertyColumn<LanriNor.Client.Process.MachiningToolLean.Allocation, int>>(index);
                int next;
                int attrIndex = index + 1;
                // Each row's value is read through PlaceOrDefault.Id; as an expression, the column
                // gets the tree, not just a delegate.
                var expression = (System.Linq.Expressions.Expression<Func<LanriNor.Client.Process.MachiningToolLean.Allocation, int>>)(x => x.PlaceOrDefault.Id);
                var render2 = new AttrRenderFragment(new RenderFragments.PropertyExpressionHolder(expression).Invoke);
                // HashTitleWrapper wraps PropertyExpressionHolder, so Property is written before
                // Title.
                var render = new AttrRenderFragment(new RenderFragments.HashTitleWrapper(render2).Invoke);
                // cellIndex is attrIndex + 2, since each link of the chain writes exactly one
                // attribute.
                int cellIndex = render.Invoke(comp, builder, attrIndex);
                RenderTreeBuilder cellBuilder = builder;
                int cellAttrIndex = cellIndex;
                string cellAttrName = "CellTemplate";
                // Wraps the component in Some so the cell template can use the rendering component
                // once the grid calls it per cell.
                var someComp = FSharpOption<IComponent>.Some(comp);
                // CellTemplate is a RenderFragment<CellContext<Allocation>> that the grid calls
                // with each cell's context.
                cellBuilder.AddAttribute(cellAttrIndex, cellAttrName, new Microsoft.AspNetCore.Components.RenderFragment<CellContext<Allocation>>(new RenderFragments.I18nCellHolder(@i18n, someComp).Invoke));
                next = cellIndex + 1;
                // Must pair with OpenComponent above; any frames added after it belong to the
                // parent instead of the column.
                builder.CloseComponent();
                return next;
            }
        }

        /// <summary>
        /// Works like PropertyExpressionHolder, but for columns whose property selector returns a
        /// string.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.SpecialName]
        internal sealed class StringPropertyExpression
        {
            /// <summary>
            /// A selector from Allocation to string, passed as an expression tree to the Property
            /// parameter.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Expression<Func<Allocation, string>> PropertyExpression;
            public StringPropertyExpression(Expression<Func<Allocation, string>> propertyExpression)
            {
                this.PropertyExpression = propertyExpression;
            }
            /// <summary>
            /// Writes Property at index and returns index + 1; comp is not used.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", PropertyExpression);
                return index + 1;
            }
        }

        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.SpecialName]
        internal sealed partial class I18nHolder
        {
            /// <summary>
            /// The localization service this holder keeps for its other members.
            /// </summary>
            public global::Fun.Blazor.I18n.I18n i18n;
            /// <summary>
            /// Stores the given service without any checks, so a null argument is kept as null.
            /// </summary>
            public I18nHolder(global::Fun.Blazor.I18n.I18n i18n)
            {
                this.i18n = i18n;
            }
        }
    }
}
