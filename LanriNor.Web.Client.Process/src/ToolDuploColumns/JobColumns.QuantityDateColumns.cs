/*
 * Builds MudBlazor data-grid columns over JobBrief rows by writing frames into a Blazor
 * RenderTreeBuilder. Each small class captures its inputs in fields and exposes an Invoke that
 * writes at a given sequence number and returns the next free one, so steps chain by passing that
 * number along. A column builder opens a PropertyColumn, runs a property binder and a title step
 * on it, sometimes adds a CellTemplate, and then closes the component. Attributes must be added
 * after the component is opened and before it is closed, and titles come from i18n.tran lookups by
 * key.
 */
using System;
using System.Linq.Expressions;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Process.Job;

namespace ToolDuploColumns
{
    internal static partial class JobColumns
    {
        internal sealed partial class NcFolderButtonColumnState
        {
            /// <summary>
            /// Builds the NC folder column: its Property binds to the folder name, a title comes
            /// from a translation, and a cell template uses the hideNCFolderBtn and cncComp fields
            /// together with the hosting component.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The column's value type is string because the bound expression reads the
                // navigation's Name.
                builder.OpenComponent<PropertyColumn<JobBrief, string>>(index);
                var index2 = index + 1;
                Expression<Func<JobBrief, string>> expression = x => x.NcfolderNrNavigationOrDefault.Name; // F# NcfolderNrNavigation': the default for a job without a folder
                var render = new AttrRenderFragment(new StringPropertyExpressionAttr(expression).Invoke);
                // Uses the i18n field of this class with no format arguments.
                string title = i18n.tran("NC.NCFolder.NCFolder", Array.Empty<object>());
                var render2 = new AttrRenderFragment(new NcTitledColumnRenderer(render, title).Invoke);
                // The chained renderer writes its attributes starting at index2 and returns the
                // number that the CellTemplate attribute then uses.
                int index3 = render2.Invoke(comp, builder, index2);
                // Wraps the hosting component in an F# option so the cell factory can carry it
                // into each cell's render.
                var compOption = FSharpOption<IComponent>.Some(comp);
                // The template is built once per column render, and the grid invokes it with each
                // row's CellContext.
                builder.AddAttribute(index3, "CellTemplate", (object)new RenderFragment<CellContext<JobBrief>>(new NcFolderButtonCellFactory(hideNCFolderBtn, cncComp, compOption).Invoke));
                int num = index3 + 1;
                // Closing the component after the last attribute ends the column's frame, and the
                // returned number is one past the CellTemplate attribute.
                builder.CloseComponent();
                return num;
            }
        }

        /// <summary>
        /// Writes one "Property" attribute holding a nullable-int selector, which PropertyColumn
        /// uses to read the cell value.
        /// </summary>
        internal sealed class IntPropertyBinder
        {
            public Expression<Func<JobBrief, int?>> property;

            public IntPropertyBinder(Expression<Func<JobBrief, int?>> property)
            {
                this.property = property;
            }

            /// <summary>
            /// Uses exactly one sequence number, so it returns index + 1.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", (object)property);
                return index + 1;
            }
        }

        /// <summary>
        /// Builds the quantity column. It writes the title directly instead of going through a
        /// title wrapper.
        /// </summary>
        internal sealed class QuantityColumnBuilder
        {
            public Fun.Blazor.I18n.I18n i18n;

            public QuantityColumnBuilder(Fun.Blazor.I18n.I18n i18n)
            {
                this.i18n = i18n;
            }

            /// <summary>
            /// Example: with index 5, the component opens at 5, Property goes at 6, Title at 7, and
            /// the method returns 8.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<PropertyColumn<JobBrief, int?>>(index);
                var index2 = index + 1;
                Expression<Func<JobBrief, int?>> expression = x => x.Qty;
                var render = new AttrRenderFragment(new IntPropertyBinder(expression).Invoke);
                string title = i18n.tran("PCS.frmJobs.lblQuantity", Array.Empty<object>());
                // The binder writes Property at index2 and returns index2 + 1, which Title then
                // takes.
                int index3 = render.Invoke(comp, builder, index2);
                // Title has to follow the binder because each attribute needs its own increasing
                // sequence number.
                builder.AddAttribute(index3, "Title", (object)title);
                int num = index3 + 1;
                builder.CloseComponent();
                return num;
            }
        }

        /// <summary>
        /// Same as IntPropertyBinder, but the selector is for a nullable DateTime, which matches
        /// PropertyColumn&lt;JobBrief, DateTime?&gt;.
        /// </summary>
        internal sealed class DatePropertyBinder
        {
            public Expression<Func<JobBrief, DateTime?>> property;

            public DatePropertyBinder(Expression<Func<JobBrief, DateTime?>> property)
            {
                this.property = property;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", (object)property);
                return index + 1;
            }
        }

        /// <summary>
        /// Runs the wrapped attribute step first, then adds "Title" at the number it returned, so
        /// the title always sits right after the wrapped attributes.
        /// </summary>
        internal sealed class TitledColumnFragment
        {
            public AttrRenderFragment render;

            public string title;

            public TitledColumnFragment(AttrRenderFragment render, string title)
            {
                this.render = render;
                this.title = title;
            }

            /// <summary>
            /// Example: if the wrapped step starts at 6 and uses one number, Title goes at 7 and
            /// the method returns 8.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var index2 = render.Invoke(comp, builder, index);
                builder.AddAttribute(index2, "Title", (object)title);
                return index2 + 1;
            }
        }

        /// <summary>
        /// Adds a captured value as content at one sequence number. AddContent with an object
        /// writes its string form as text.
        /// </summary>
        internal sealed class ContentWriter
        {
            public object content;

            public ContentWriter(object content)
            {
                this.content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, content);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment to a RenderFragment-style call that takes only the builder.
        /// </summary>
        internal sealed class ComponentRenderAction
        {
            public NodeRenderFragment render;

            public FSharpOption<IComponent> comp;

            public ComponentRenderAction(NodeRenderFragment render, FSharpOption<IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }

            /// <summary>
            /// The node's numbering always starts at 0 here, because the fragment writes into the
            /// builder it is given.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                // DefaultArg unwraps the option and falls back to null when it holds None, so the
                // node can receive a null component.
                var component = Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, (IComponent)null);
                var index = render.Invoke(component, tb, 0);
            }
        }

        internal sealed partial class CellTemplateFragment
        {
            /// <summary>
            /// Holds the hosting component for the per-cell template. PrepDateColumnBuilder always
            /// sets it to Some.
            /// </summary>
            public FSharpOption<IComponent> comp;

            public CellTemplateFragment(FSharpOption<IComponent> comp)
            {
                this.comp = comp;
            }
        }

        /// <summary>
        /// Builds the preparation-date column with a date binder, a translated title and a cell
        /// template.
        /// </summary>
        internal sealed class PrepDateColumnBuilder
        {
            public Fun.Blazor.I18n.I18n i18n;

            public PrepDateColumnBuilder(Fun.Blazor.I18n.I18n i18n)
            {
                this.i18n = i18n;
            }

            /// <summary>
            /// Example: with index 5, the component opens at 5, Property goes at 6, Title at 7,
            /// CellTemplate at 8, and the method returns 9.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<PropertyColumn<JobBrief, DateTime?>>(index);
                var index2 = index + 1;
                Expression<Func<JobBrief, DateTime?>> expression = x => x.PrepDate;
                var render = new AttrRenderFragment(new DatePropertyBinder(expression).Invoke);
                string title = i18n.tran("PCS.FindJob.PrepDate", Array.Empty<object>());
                var render2 = new AttrRenderFragment(new TitledColumnFragment(render, title).Invoke);
                // render2 wraps the date binder in TitledColumnFragment, so Property and Title are
                // written in that order.
                int index3 = render2.Invoke(comp, builder, index2);
                var compOption = FSharpOption<IComponent>.Some(comp);
                // The template gets the hosting component wrapped as Some so it can be used while
                // rendering each row's cell.
                builder.AddAttribute(index3, "CellTemplate", (object)new RenderFragment<CellContext<JobBrief>>(new CellTemplateFragment(compOption).Invoke));
                int num = index3 + 1;
                builder.CloseComponent();
                return num;
            }
        }

        /// <summary>
        /// Same behaviour as DatePropertyBinder: one "Property" attribute with a nullable-date
        /// selector, using one sequence number.
        /// </summary>
        internal sealed class DateExpressionBinder
        {
            public Expression<Func<JobBrief, DateTime?>> property;

            public DateExpressionBinder(Expression<Func<JobBrief, DateTime?>> property)
            {
                this.property = property;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", (object)property);
                return index + 1;
            }
        }

        /// <summary>
        /// Same pattern as TitledColumnFragment: the wrapped attributes go first, then "Title" at
        /// the returned number, and the result is one past it.
        /// </summary>
        internal sealed class TitledContentFragment
        {
            public AttrRenderFragment render;

            public string title;

            public TitledContentFragment(AttrRenderFragment render, string title)
            {
                this.render = render;
                this.title = title;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var index2 = render.Invoke(comp, builder, index);
                builder.AddAttribute(index2, "Title", (object)title);
                return index2 + 1;
            }
        }

        /// <summary>
        /// Same as ContentWriter: writes the captured object as content at index and returns index
        /// + 1.
        /// </summary>
        internal sealed class ObjectContentWriter
        {
            public object content;

            public ObjectContentWriter(object content)
            {
                this.content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, content);
                return index + 1;
            }
        }

        /// <summary>
        /// Same as ComponentRenderAction: it unwraps the optional component and renders the node
        /// from sequence number 0.
        /// </summary>
        internal sealed class ComponentRenderer
        {
            public NodeRenderFragment render;

            public FSharpOption<IComponent> comp;

            public ComponentRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // A None option becomes a null component.
                var component = Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, (IComponent)null);
                var index = render.Invoke(component, tb, 0);
            }
        }

        internal sealed partial class ComponentHolder
        {
            /// <summary>
            /// Stores the optional hosting component that is passed in at construction.
            /// </summary>
            public FSharpOption<IComponent> comp;

            public ComponentHolder(FSharpOption<IComponent> comp)
            {
                this.comp = comp;
            }
        }

        internal sealed partial class EndDateColumnBuilder
        {
            /// <summary>
            /// Keeps the translator that this builder uses to look up column title text.
            /// </summary>
            public Fun.Blazor.I18n.I18n i18n;

            public EndDateColumnBuilder(Fun.Blazor.I18n.I18n i18n)
            {
                this.i18n = i18n;
            }
        }
    }
}
