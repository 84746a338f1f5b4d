/*
 * Builds MudBlazor PropertyColumn render fragments for a grid of ToolLists rows: one column for
 * LColl, one for CRadius, and a cell formatter for CmainArc. A column builder opens a
 * PropertyColumn and runs a chain of small holder objects. Each holder's Invoke takes (component,
 * builder, index), adds one attribute or content node and returns the next free sequence number,
 * which the caller must pass on. This fixes the order as Property, then Title, then CellTemplate.
 * Cell templates read a nullable float from the row's toolNrNavigation, format it with the
 * invariant culture and replay the text through a runner at sequence 0.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using Fun.Blazor;
using LanriNor.Client.Components.ToolList;

namespace RenderFragments
{
    internal static partial class ColumnFactories
    {
        internal sealed partial class CollColumnFragment
        {
            /// <summary>
            /// Emits a complete LColl column starting at index and returns the first unused
            /// sequence number; the title text is looked up through Localizer under key
            /// WT.Tool.cmtLColl.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<PropertyColumn<ToolLists, float?>>(index);
                Expression<Func<ToolLists, float?>> property = x => x.toolNrNavigation.LColl;
                var propertyFragment = new AttrRenderFragment(new LCollPropertyAttribute(property).Invoke);
                string title = Localizer.tran("WT.Tool.cmtLColl");
                var titleFragment = new AttrRenderFragment(new LCollTitleAttribute(propertyFragment, title).Invoke);
                // The title fragment runs the property fragment first at index + 1, so Property
                // and Title land on consecutive sequence numbers and next is the slot after Title.
                int next = titleFragment.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "CellTemplate", new RenderFragment<CellContext<ToolLists>>(new LCollCellTemplate(FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Carries a property expression so it can be emitted later as the PropertyColumn's
        /// Property parameter; it uses exactly one sequence slot.
        /// </summary>
        internal sealed class CollExpressionHolder
        {
            public Expression<Func<ToolLists, float?>> PropertyExpression;

            public CollExpressionHolder(Expression<Func<ToolLists, float?>> propertyExpression)
            {
                PropertyExpression = propertyExpression;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", PropertyExpression);
                return index + 1;
            }
        }

        /// <summary>
        /// Wraps another attribute fragment: it runs that fragment, then adds Title at whatever
        /// number it returned, taking one more slot.
        /// </summary>
        internal sealed class CollTitleFragment
        {
            public AttrRenderFragment render;
            public string Title;

            public CollTitleFragment(AttrRenderFragment render, string title)
            {
                this.render = render;
                Title = title;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Title", Title);
                return next + 1;
            }
        }

        /// <summary>
        /// Adds the stored object as a content node at the given sequence number and takes one
        /// slot.
        /// </summary>
        internal sealed class TextContentHolder
        {
            public object Content;

            public TextContentHolder(object content)
            {
                Content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment to a plain RenderFragment. The inner fragment starts at
        /// sequence 0 in its own fragment, and it receives the wrapped component, or null when the
        /// option is empty.
        /// </summary>
        internal sealed class ComponentNodeRunner
        {
            public NodeRenderFragment render;
            public FSharpOption<IComponent> comp;

            public ComponentNodeRunner(NodeRenderFragment render, FSharpOption<IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                render.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        internal sealed class RadiusCellContext
        {
            public FSharpOption<IComponent> comp;

            public RadiusCellContext(FSharpOption<IComponent> comp)
            {
                this.comp = comp;
            }

            /// <summary>
            /// Builds one row's cell. A null CRadius yields an empty string. A value of 2.5 renders
            /// as "2.5" even under a culture with a comma decimal separator, because
            /// InvariantCulture is used.
            /// </summary>
            internal RenderFragment Invoke(CellContext<ToolLists> ctx)
            {
                // ctx.Item and toolNrNavigation are dereferenced without a check, so a row whose
                // navigation object is null throws here.
                string text = ctx.Item.toolNrNavigation.CRadius?.ToString(CultureInfo.InvariantCulture) ?? "";
                var content = new NodeRenderFragment(new TextContentHolder(text).Invoke);
                // The option is unwrapped and wrapped again in Some, so the runner gets the same
                // component, or null.
                IComponent component = Operators.DefaultArg<IComponent>(comp, null);
                return new RenderFragment(new ComponentNodeRunner(content, FSharpOption<IComponent>.Some(component)).Invoke);
            }
        }

        internal sealed class RadiusColumnFragment
        {
            public Fun.Blazor.I18n.I18n Translator;

            public RadiusColumnFragment(Fun.Blazor.I18n.I18n translator)
            {
                Translator = translator;
            }

            /// <summary>
            /// Trace: with index 10, PropertyColumn opens at 10, Property is added at 11, Title at
            /// 12 and CellTemplate at 13. The method returns 14 for the caller's next frame.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<PropertyColumn<ToolLists, float?>>(index);
                Expression<Func<ToolLists, float?>> property = x => x.toolNrNavigation.CRadius;
                var propertyFragment = new AttrRenderFragment(new CollExpressionHolder(property).Invoke);
                // The title key is resolved with the translator passed to the constructor, once
                // per Invoke rather than per cell.
                string title = Translator.tran("WT.Tool.cmtCRadius");
                var titleFragment = new AttrRenderFragment(new CollTitleFragment(propertyFragment, title).Invoke);
                int next = titleFragment.Invoke(comp, builder, index + 1);
                // The same comp is captured for the template, so every cell fragment in this
                // column is rendered with that component.
                builder.AddAttribute(next, "CellTemplate", new RenderFragment<CellContext<ToolLists>>(new RadiusCellContext(FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Has the same shape as CollExpressionHolder: it emits the stored expression as Property
        /// in one slot.
        /// </summary>
        internal sealed class RadiusExpressionHolder
        {
            public Expression<Func<ToolLists, float?>> PropertyExpression;

            public RadiusExpressionHolder(Expression<Func<ToolLists, float?>> propertyExpression)
            {
                PropertyExpression = propertyExpression;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", PropertyExpression);
                return index + 1;
            }
        }

        /// <summary>
        /// Runs the wrapped fragment, then adds Title after it; the returned number follows Title.
        /// </summary>
        internal sealed class RadiusTitleFragment
        {
            public AttrRenderFragment render;
            public string Title;

            public RadiusTitleFragment(AttrRenderFragment render, string title)
            {
                this.render = render;
                Title = title;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Title", Title);
                return next + 1;
            }
        }

        /// <summary>
        /// Adds the stored object as content in one slot and returns the following number.
        /// </summary>
        internal sealed class TextContentWriter
        {
            public object Content;

            public TextContentWriter(object content)
            {
                Content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        /// <summary>
        /// Replays a node fragment at sequence 0 with the unwrapped component, or null.
        /// </summary>
        internal sealed class TextNodeRunner
        {
            public NodeRenderFragment render;
            public FSharpOption<IComponent> comp;

            public TextNodeRunner(NodeRenderFragment render, FSharpOption<IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                render.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        internal sealed class ArcCellContext
        {
            public FSharpOption<IComponent> comp;

            public ArcCellContext(FSharpOption<IComponent> comp)
            {
                this.comp = comp;
            }

            /// <summary>
            /// Reads CmainArc instead of CRadius and formats it the same way; a null value shows as
            /// empty text.
            /// </summary>
            internal RenderFragment Invoke(CellContext<ToolLists> ctx)
            {
                string text = ctx.Item.toolNrNavigation.CmainArc?.ToString(CultureInfo.InvariantCulture) ?? "";
                var content = new NodeRenderFragment(new TextContentWriter(text).Invoke);
                IComponent component = Operators.DefaultArg<IComponent>(comp, null);
                return new RenderFragment(new TextNodeRunner(content, FSharpOption<IComponent>.Some(component)).Invoke);
            }
        }

        internal sealed partial class I18nHolder
        {
            public Fun.Blazor.I18n.I18n Translator;

            public I18nHolder(Fun.Blazor.I18n.I18n translator)
            {
                Translator = translator;
            }
        }
    }
}
