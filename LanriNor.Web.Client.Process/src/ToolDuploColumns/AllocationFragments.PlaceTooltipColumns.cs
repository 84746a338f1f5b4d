/*
 * Builds Blazor render-tree pieces for a MudBlazor grid of Allocation rows: a span showing a place
 * id, a tooltip with an error-coloured icon, and property columns for a place's Id and Name. Each
 * fragment class holds its inputs in fields and exposes an Invoke(comp, builder, index) that
 * writes frames starting at index and returns the next free sequence number. Callers chain
 * fragments by passing each return value to the next, so frame numbers stay increasing. Attribute
 * fragments must run between OpenComponent and CloseComponent of the component they configure.
 * Child-content wrappers adapt the three-argument form to a plain RenderFragment and restart
 * numbering at 0, since child content is its own render sequence.
 */
using System;
using System.Linq.Expressions;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq.RuntimeHelpers;
using Microsoft.FSharp.Quotations;
using MudBlazor;
using LanriNor.Client.Process.MachiningToolLean;
namespace ToolDuploColumns
{
    internal static partial class AllocationFragments
    {
        internal sealed partial class LocationPlaceHolder
        {
            /// <summary>
            /// Uses two sequence numbers, one for the span and one for its text, and returns index
            /// + 2. For example, index 5 puts the span at 5 and the text at 6, and returns 7.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The tag name is taken from the generated span element's Name, so the markup
                // follows that element definition.
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
                int contentIndex = index + 1;
                builder.AddContent(contentIndex, (object)Place.placeId);
                builder.CloseElement();
                return contentIndex + 1;
            }
        }

        /// <summary>
        /// Wraps any object as a single content frame, so the value can be passed around as a
        /// fragment.
        /// </summary>
        internal sealed class ContentFragment
        {
            public object Content;
            public ContentFragment(object content)
            {
                this.Content = content;
            }
            /// <summary>
            /// Writes one frame and returns index + 1.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapts a three-argument NodeRenderFragment to Blazor's RenderFragment, which receives
        /// only the builder.
        /// </summary>
        internal sealed class DefaultComponentFragment
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;
            public DefaultComponentFragment(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb)
            {
                // DefaultArg passes the wrapped component, or null when the option is None.
                // Numbering starts at 0 because this runs as a separate child-content sequence.
                fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Supplies the TooltipContent parameter of a tooltip from a node fragment.
        /// </summary>
        internal sealed class TooltipContentFragment
        {
            public NodeRenderFragment fragment;
            public TooltipContentFragment(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The current component is wrapped in Some so that DefaultComponentFragment hands
                // it unchanged to the inner fragment.
                FSharpOption<IComponent> component = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(index, "TooltipContent", (object)new RenderFragment(new DefaultComponentFragment(fragment, component).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Prepends the Arrow and Placement attributes, then continues with the wrapped attribute
        /// fragment.
        /// </summary>
        internal sealed class ArrowPlacementFragment
        {
            public AttrRenderFragment render2;
            public ArrowPlacementFragment(AttrRenderFragment render2)
            {
                this.render2 = render2;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                AttrRenderFragment next = render2;
                builder.AddAttribute(index, "Arrow", true);
                int placementIndex = index + 1;
                builder.AddAttribute(placementIndex, "Placement", (object)Placement.Top);
                // The inner fragment starts two slots later and its return value is passed back.
                // With index 3, Arrow takes 3, Placement takes 4, render2 starts at 5, and the
                // result is whatever render2 returns.
                return next.Invoke(comp, builder, placementIndex + 1);
            }
        }

        /// <summary>
        /// Appends Color = Error after the attributes written by the wrapped fragment.
        /// </summary>
        internal sealed class ColorFragment
        {
            public AttrRenderFragment render;
            public ColorFragment(AttrRenderFragment render)
            {
                this.render = render;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The inner fragment runs first, and the Color frame takes the slot it returns.
                // This keeps sequence numbers increasing whatever number of attributes the inner
                // fragment writes.
                int colorIndex = render.Invoke(comp, builder, index);
                builder.AddAttribute(colorIndex, "Color", (object)Color.Error);
                return colorIndex + 1;
            }
        }

        /// <summary>
        /// Renders a small MudIcon in the error colour and needs no captured state, so it is
        /// static.
        /// </summary>
        internal static class IconFragment
        {
            /// <summary>
            /// Uses four consecutive slots. With index 10, the component takes 10, Size 11, Color
            /// 12 and Icon 13, and the method returns 14.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudIcon>(index);
                int sizeIndex = index + 1;
                builder.AddAttribute(sizeIndex, "Size", (object)Size.Small);
                int colorIndex = sizeIndex + 1;
                builder.AddAttribute(colorIndex, "Color", (object)Color.Error);
                int iconIndex = colorIndex + 1;
                // The Icon parameter receives inline SVG markup as the string shown.
                builder.AddAttribute(iconIndex, "Icon", (object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm1 15h-2v-2h2v2zm0-4h-2V7h2v6z\"/>");
                builder.CloseComponent();
                return iconIndex + 1;
            }
        }

        /// <summary>
        /// Like DefaultComponentFragment, but holds the component directly instead of as an option.
        /// </summary>
        internal sealed class ComponentContentFragment
        {
            public NodeRenderFragment fragment;
            public IComponent comp;
            public ComponentContentFragment(NodeRenderFragment fragment, IComponent comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Wraps a MudTooltip around child content and applies attributes given by a chained
        /// attribute fragment.
        /// </summary>
        internal sealed class TooltipFragment
        {
            public AttrRenderFragment attributes;
            public NodeRenderFragment childContent;
            public TooltipFragment(AttrRenderFragment attributes, NodeRenderFragment childContent)
            {
                this.attributes = attributes;
                this.childContent = childContent;
            }
            /// <summary>
            /// Opens the tooltip at index and lets the attribute chain start at index + 1.
            /// ChildContent goes into the slot that chain returns, and the method returns the slot
            /// after it.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudTooltip>(index);
                int childIndex = attributes.Invoke(comp, builder, index + 1);
                // The child fragment gets this same component, with numbering restarted at 0
                // inside ChildContent.
                builder.AddAttribute(childIndex, "ChildContent", (MulticastDelegate)new RenderFragment(new ComponentContentFragment(childContent, comp).Invoke));
                builder.CloseComponent();
                return childIndex + 1;
            }
        }

        /// <summary>
        /// Same adapter shape as DefaultComponentFragment: it unwraps the optional component to
        /// null when absent and starts at sequence 0.
        /// </summary>
        internal sealed class DefaultRenderFragment
        {
            public NodeRenderFragment render;
            public FSharpOption<IComponent> comp;
            public DefaultRenderFragment(NodeRenderFragment render, FSharpOption<IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb)
            {
                render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        internal sealed partial class CellTemplateFragment
        {
            /// <summary>
            /// Holds the localizer and optional component that the per-row cell template of the Id
            /// column uses when rendering each cell.
            /// </summary>
            public Fun.Blazor.I18n.I18n Localizer;
            public FSharpOption<IComponent> comp;
            public CellTemplateFragment(Fun.Blazor.I18n.I18n localizer, FSharpOption<IComponent> comp)
            {
                this.Localizer = localizer;
                this.comp = comp;
            }
        }

        /// <summary>
        /// Renders a PropertyColumn that shows the place Id of each Allocation, with a title and a
        /// custom cell template.
        /// </summary>
        internal sealed class IndexColumnRenderer
        {
            private static readonly byte[] PropertyQuotation = new byte[]
            {
                1, 1, 50, 1, 0, 1, 1, 48, 1, 1, 51, 1, 1, 120, 1, 1, 49, 1, 2, 73, 100, 1, 6, 80, 108, 97, 99, 101, 39, 1, 1, 52, 1, 1, 53, 1, 1, 54, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 98, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 80, 114, 111, 99, 101, 115, 115, 92, 77, 97, 99, 104, 105, 110, 105, 110, 103, 84, 111, 111, 108, 76, 101, 97, 110, 92, 84, 111, 111, 108, 83, 101, 116, 117, 112, 46, 102, 115, 0, 128, 225, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 5, 1, 6, 0, 1, 0, 25, 2, 1, 7, 1, 2, 5, 1, 0, 0, 0, 1, 1, 0, 0, 0, 0, 1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2, 9, 1, 0, 1, 1, 2, 10, 1, 1, 1, 2, 9, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 0, 1, 0, 12, 11, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 10, 1, 1, 1, 2, 9, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 12, 12, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 20, 128, 245, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 40, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 128, 245, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 62, 1, 1, 2, 3, 1, 0, 0, 0, 0, 0, 0
            };

            /// <summary>
            /// The localizer is handed on to the cell template, so cell text can be translated.
            /// </summary>
            public Fun.Blazor.I18n.I18n Localizer;
            public IndexColumnRenderer(Fun.Blazor.I18n.I18n localizer)
            {
                this.Localizer = localizer;
            }
            /// <summary>
            /// Opens the column at index, then runs the property and title fragments from index +
            /// 1. CellTemplate takes the slot the title chain returns, and the method returns the
            /// slot after that.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<PropertyColumn<Allocation, int>>(index);
                Type[] referencedTypes = new Type[] { typeof(Allocation), typeof(LocationPlace), typeof(Func<,>), typeof(int), typeof(Tuple<,>), typeof(string), typeof(Tuple<,,,,>) };
                // PropertyColumn needs an Expression, not a compiled delegate, for its Property
                // parameter; the F# quotation names the place as Place', which the C# record has as
                // PlaceOrDefault (as the planner's sibling column reads it).
                Expression<Func<Allocation, int>> property = (System.Linq.Expressions.Expression<Func<Allocation, int>>)(x => x.PlaceOrDefault.Id);
                // The property fragment is the innermost link. TitleWrapper gets it so that both
                // attributes are written in one chained call.
                AttrRenderFragment propertyFragment = new AttrRenderFragment(new PropertyWrapper(property).Invoke);
                AttrRenderFragment titleFragment = new AttrRenderFragment(new TitleWrapper(propertyFragment).Invoke);
                int templateIndex = titleFragment.Invoke(comp, builder, index + 1);
                // The component is wrapped in Some because CellTemplateFragment stores it as an
                // option.
                FSharpOption<IComponent> component = FSharpOption<IComponent>.Some(comp);
                // CellTemplate is a generic RenderFragment over CellContext<Allocation>, so it is
                // invoked once per cell with that row's context.
                builder.AddAttribute(templateIndex, "CellTemplate", (object)new RenderFragment<CellContext<Allocation>>(new CellTemplateFragment(Localizer, component).Invoke));
                builder.CloseComponent();
                return templateIndex + 1;
            }
        }

        /// <summary>
        /// Supplies a string-valued Property expression as a single attribute frame.
        /// </summary>
        internal sealed class PropertyExpressionFragment
        {
            public Expression<Func<Allocation, string>> Expression;
            public PropertyExpressionFragment(Expression<Func<Allocation, string>> expression)
            {
                this.Expression = expression;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Writes one frame and returns index + 1. The expression object is passed as is,
                // so the grid can read member information from it.
                builder.AddAttribute(index, "Property", (object)Expression);
                return index + 1;
            }
        }

        /// <summary>
        /// Renders a PropertyColumn showing the place Name of each Allocation, with a translated
        /// title and default cell rendering.
        /// </summary>
        internal sealed class DescriptionColumnRenderer
        {
            private static readonly byte[] PropertyQuotation = new byte[]
            {
                1, 1, 50, 1, 0, 1, 1, 48, 1, 1, 51, 1, 1, 120, 1, 1, 49, 1, 4, 78, 97, 109, 101, 1, 6, 80, 108, 97, 99, 101, 39, 1, 1, 52, 1, 1, 53, 1, 1, 54, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 98, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 80, 114, 111, 99, 101, 115, 115, 92, 77, 97, 99, 104, 105, 110, 105, 110, 103, 84, 111, 111, 108, 76, 101, 97, 110, 92, 84, 111, 111, 108, 83, 101, 116, 117, 112, 46, 102, 115, 0, 128, 225, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 5, 1, 6, 0, 1, 0, 25, 2, 1, 7, 1, 2, 5, 1, 0, 0, 0, 1, 1, 0, 0, 0, 0, 1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 9, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 0, 0, 0, 1, 0, 12, 11, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 9, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 12, 12, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 129, 8, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 20, 40, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 20, 129, 8, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 20, 64, 1, 1, 2, 10, 1, 0, 0, 0, 0, 0, 0
            };

            public Fun.Blazor.I18n.I18n Localizer;
            public DescriptionColumnRenderer(Fun.Blazor.I18n.I18n localizer)
            {
                this.Localizer = localizer;
            }
            /// <summary>
            /// Uses three slots with no cell template. With index 0, the component takes 0,
            /// Property 1 and Title 2, and the method returns 3.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<PropertyColumn<Allocation, string>>(index);
                Type[] referencedTypes = new Type[] { typeof(Allocation), typeof(LocationPlace), typeof(Func<,>), typeof(string), typeof(Tuple<,>), typeof(Tuple<,,,,>), typeof(int) };
                Expression<Func<Allocation, string>> property = (System.Linq.Expressions.Expression<Func<Allocation, string>>)(x => x.PlaceOrDefault.Name);
                AttrRenderFragment propertyFragment = new AttrRenderFragment(new PropertyExpressionFragment(property).Invoke);
                // The title is looked up by resource key with no format arguments, before any
                // frame is written.
                string title = Localizer.tran("Domain.Location.Place.Name", Array.Empty<object>());
                // The Title frame takes the slot after the Property frame, so their order on the
                // component follows the sequence numbers.
                int titleIndex = propertyFragment.Invoke(comp, builder, index + 1);
                builder.AddAttribute(titleIndex, "Title", (object)title);
                builder.CloseComponent();
                return titleIndex + 1;
            }
        }

        /// <summary>
        /// The int counterpart of PropertyExpressionFragment, writing one Property frame and
        /// returning index + 1.
        /// </summary>
        internal sealed class IntPropertyFragment
        {
            public Expression<Func<Allocation, int>> Expression;
            public IntPropertyFragment(Expression<Func<Allocation, int>> expression)
            {
                this.Expression = expression;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", (object)Expression);
                return index + 1;
            }
        }

        internal sealed partial class Dim1ColumnBuilder
        {
            /// <summary>
            /// Keeps the localizer this builder uses for translated text.
            /// </summary>
            public Fun.Blazor.I18n.I18n Localizer;
            public Dim1ColumnBuilder(Fun.Blazor.I18n.I18n localizer)
            {
                this.Localizer = localizer;
            }
        }
    }
}
