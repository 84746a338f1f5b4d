/*
 * Builds Blazor render-tree pieces for data-grid columns over predicted new duplo bundles: an
 * amount column, a location column whose cells show the location image beside its name, and parts
 * of a date column whose cells show a coloured chip followed by the timestamp. Each attribute or
 * column piece is a small class whose Invoke takes the builder and a starting sequence number and
 * returns the next free one, so pieces chain by feeding that result to the next. Cell fragments
 * receive one row's context and start their own numbering at zero. Column titles are translated
 * from resource keys.
 */
using System;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using Fun.Blazor;
using Fun.Blazor.I18n;
using LanriNor.Client.Process.PredictNewDuplos;
using LanriNor.Share.Process;
using static Fun.Blazor.CE;
using static Fun.Blazor.S;

using ToolDuploColumns;

namespace ToolDuploColumns {
    internal static partial class PredictNewDuplosRenderers {
        internal sealed partial class CountColumnFragment {
            /// <summary>
            /// Opens a typed property column at index, lets the expression fragment write its
            /// attributes from index+1, then puts Title at whatever slot that fragment returns; the
            /// result is one past Title, so a caller can keep numbering after the closed component.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.OpenComponent<PropertyColumn<PredictedFactoryNewDuploBundle, int>>(index);
                // Kept as an expression tree rather than a compiled delegate, so the column
                // receives the member access itself.
                Expression<Func<PredictedFactoryNewDuploBundle, int>> property = x => x.PredictedFactoryNewDuplo.Count;
                AttrRenderFragment render = new AttrRenderFragment(new PropertyExpressionColumnFragment(property).Invoke);
                string title = i18n.tran("Widgets.PredictNewDuplos.Amount", Array.Empty<object>());
                int next = render.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "Title", title);
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Writes only the Property attribute of a string column and uses exactly one sequence
        /// slot.
        /// </summary>
        internal sealed class NameExpressionFragment {
            public Expression<Func<PredictedFactoryNewDuploBundle, string>> NameExpression;

            public NameExpressionFragment(Expression<Func<PredictedFactoryNewDuploBundle, string>> nameExpression) {
                this.NameExpression = nameExpression;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddAttribute(index, "Property", NameExpression);
                return index + 1;
            }
        }

        /// <summary>
        /// Runs the wrapped attribute fragment first and adds Title at the slot it returns, so
        /// Title always comes after the wrapped attributes.
        /// </summary>
        internal sealed class LocationNameTitleFragment {
            public AttrRenderFragment render;
            public string TitleText;

            public LocationNameTitleFragment(AttrRenderFragment render, string titleText) {
                this.render = render;
                this.TitleText = titleText;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Title", TitleText);
                return next + 1;
            }
        }

        /// <summary>
        /// Renders one row's location cell as a flex row: the location image, then the location
        /// name.
        /// </summary>
        internal sealed class LocationImageCellFragment {
            public CellContext<PredictedFactoryNewDuploBundle> ctx;
            public FSharpOption<IComponent> comp;

            public LocationImageCellFragment(CellContext<PredictedFactoryNewDuploBundle> ctx, FSharpOption<IComponent> comp) {
                this.ctx = ctx;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb) {
                // A None component unwraps to null, and the viewer then receives null.
                IComponent component = Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null);
                tb.OpenElement(0, "div");
                tb.AddAttribute(1, "style", "display: flex; align-items: center; gap: 4px; ");
                // The image comes from the locations image endpoint, keyed by this row's location
                // key.
                NodeRenderFragment viewer = LanriNor.Client.Share.Photo.Viewer(
                    $"/api/v1/Locations/{ctx.Item.jobBrief.locationNavigation.locationKey}/Image",
                    60,
                    60,
                    FSharpOption<int>.Some(720),
                    FSharpOption<int>.Some(720),
                    null,
                    null,
                    null);
                // The viewer numbers from 2, after the div and its style attribute. The inner name
                // div and its text take the slot it returns and the one after.
                int next = viewer.Invoke(component, tb, 2);
                tb.OpenElement(next, "div");
                tb.AddContent(next + 1, ctx.Item.jobBrief.locationNavigation.nameText);
                tb.CloseElement();
                tb.CloseElement();
            }
        }

        internal sealed class LocationImageCellTemplate {
            public FSharpOption<IComponent> comp;

            public LocationImageCellTemplate(FSharpOption<IComponent> comp) {
                this.comp = comp;
            }

            /// <summary>
            /// Called once for each row. It unwraps the component and wraps it again, so the cell
            /// fragment always gets Some, holding null when none was given.
            /// </summary>
            internal RenderFragment Invoke(CellContext<PredictedFactoryNewDuploBundle> ctx) {
                IComponent component = Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null);
                return new RenderFragment(new LocationImageCellFragment(ctx, FSharpOption<IComponent>.Some(component)).Invoke);
            }
        }

        internal sealed class LocationNameColumnFragment {
            public Fun.Blazor.I18n.I18n i18n;

            public LocationNameColumnFragment(Fun.Blazor.I18n.I18n i18n) {
                this.i18n = i18n;
            }

            /// <summary>
            /// Sequence trace for index 0: column 0, Property 1, Title 2, CellTemplate 3, and the
            /// method returns 4.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.OpenComponent<PropertyColumn<PredictedFactoryNewDuploBundle, string>>(index);
                Expression<Func<PredictedFactoryNewDuploBundle, string>> property = x => x.jobBrief.locationNavigation.nameText;
                AttrRenderFragment propertyRender = new AttrRenderFragment(new NameExpressionFragment(property).Invoke);
                string title = i18n.tran("Widgets.PredictNewDuplos.LocationName", Array.Empty<object>());
                // The title decorator wraps the Property fragment, so both attributes come out in
                // one chained call.
                AttrRenderFragment render = new AttrRenderFragment(new LocationNameTitleFragment(propertyRender, title).Invoke);
                int next = render.Invoke(comp, builder, index + 1);
                // Replaces the default text cell with the image-plus-name template. The Property
                // attribute set above stays on the column.
                builder.AddAttribute(next, "CellTemplate", new RenderFragment<CellContext<PredictedFactoryNewDuploBundle>>(new LocationImageCellTemplate(FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// The DateTime counterpart of the name expression fragment: one Property attribute in one
        /// slot.
        /// </summary>
        internal sealed class DateExpressionFragment {
            public Expression<Func<PredictedFactoryNewDuploBundle, DateTime>> DateExpression;

            public DateExpressionFragment(Expression<Func<PredictedFactoryNewDuploBundle, DateTime>> dateExpression) {
                this.DateExpression = dateExpression;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddAttribute(index, "Property", DateExpression);
                return index + 1;
            }
        }

        /// <summary>
        /// Same ordering as the location title piece: the wrapped attributes first, then Title at
        /// the slot they return.
        /// </summary>
        internal sealed class DateColumnTitleFragment {
            public AttrRenderFragment render;
            public string TitleText;

            public DateColumnTitleFragment(AttrRenderFragment render, string titleText) {
                this.render = render;
                this.TitleText = titleText;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Title", TitleText);
                return next + 1;
            }
        }

        /// <summary>
        /// The size is always Small and only the colour varies. It uses two slots, so it returns
        /// index+2.
        /// </summary>
        internal sealed class SizeColorFragment {
            public Color Color;

            public SizeColorFragment(Color color) {
                this.Color = color;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddAttribute(index, "Size", Size.Small);
                builder.AddAttribute(index + 1, "Color", Color);
                return index + 2;
            }
        }

        /// <summary>
        /// Adds plain text content in a single slot.
        /// </summary>
        internal sealed class TextFragment {
            public string Text;

            public TextFragment(string text) {
                this.Text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddContent(index, Text);
                return index + 1;
            }
        }

        internal sealed class ChildContentFragment2 {
            public NodeRenderFragment content;
            public IComponent comp;

            public ChildContentFragment2(NodeRenderFragment content, IComponent comp) {
                this.content = content;
                this.comp = comp;
            }

            /// <summary>
            /// Child content gets its own sequence space, so numbering restarts at zero, and the
            /// returned index is not needed.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb) {
                content.Invoke(comp, tb, 0);
            }
        }

        internal sealed class ChipFragment {
            public AttrRenderFragment attributes;
            public NodeRenderFragment content;

            public ChipFragment(AttrRenderFragment attributes, NodeRenderFragment content) {
                this.attributes = attributes;
                this.content = content;
            }

            /// <summary>
            /// Numbering: the chip component at index, its attributes from index+1, and
            /// ChildContent at the slot they return. The result is one past ChildContent.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.OpenComponent<MudChip<string>>(index);
                int next = attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ChildContentFragment2(content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal sealed class DateStatusCellFragment {
            public CellContext<PredictedFactoryNewDuploBundle> ctx;
            public FSharpOption<IComponent> comp;

            public DateStatusCellFragment(CellContext<PredictedFactoryNewDuploBundle> ctx, FSharpOption<IComponent> comp) {
                this.ctx = ctx;
                this.comp = comp;
            }

            /// <summary>
            /// Renders one row's date cell as a span holding a status chip and then the prep
            /// timestamp.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb) {
                IComponent component = Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null);
                tb.OpenElement(0, "span");
                JobBrief job = ctx.Item.jobBrief;
                // Each comparison below reads the clock again, so the tests can see slightly
                // different current times.
                Color color;
                // A running job shows as primary, even when its prep started on an earlier day.
                // Otherwise it is overdue (red) when the job has already ended, or when its prep
                // day is before today.
                if (job.prepDateTime < DateTime.Now && job.endDateTime > DateTime.Now) {
                    color = Color.Primary;
                } else if (job.endDateTime < DateTime.Now || job.prepDateTime.Date < DateTime.Now.Date) {
                    // Example at 10:00: prep 09:00 and end 09:30 today means the end has passed,
                    // so Error. Prep 22:00 yesterday with an end still ahead was already caught as
                    // Primary above.
                    color = Color.Error;
                } else if (job.prepDateTime > DateTime.Now) {
                    // Example at 10:00: prep at 14:00 today, not yet started, gives Info.
                    color = Color.Info;
                } else {
                    // Reached only at exact boundaries: prep equal to now, or end equal to now
                    // while prep is earlier the same day.
                    color = Color.Default;
                }
                AttrRenderFragment chipAttributes = new AttrRenderFragment(new SizeColorFragment(color).Invoke);
                // Prep time minus now, which is negative once prep has passed. FormatTimeSpan
                // turns it into the chip text.
                string remaining = FormatTimeSpan(job.prepDateTime - DateTime.Now);
                NodeRenderFragment chipText = new NodeRenderFragment(new TextFragment(remaining).Invoke);
                NodeRenderFragment chip = new NodeRenderFragment(new ChipFragment(chipAttributes, chipText).Invoke);
                // The chip numbers from 1, after the span, and the full timestamp text goes at the
                // slot it returns.
                int next = chip.Invoke(component, tb, 1);
                tb.AddContent(next, job.prepDateTime.ToString("yyyy-MM-dd HH:mm:ss"));
                tb.CloseElement();
            }
        }

        internal sealed class CellTemplateFactory2 {
            public FSharpOption<IComponent> comp;

            public CellTemplateFactory2(FSharpOption<IComponent> comp) {
                this.comp = comp;
            }

            /// <summary>
            /// The date-cell counterpart of the location template: it unwraps the component and
            /// passes Some of it to a new status cell fragment for each row.
            /// </summary>
            internal RenderFragment Invoke(CellContext<PredictedFactoryNewDuploBundle> ctx) {
                IComponent component = Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null);
                return new RenderFragment(new DateStatusCellFragment(ctx, FSharpOption<IComponent>.Some(component)).Invoke);
            }
        }
    }
}
