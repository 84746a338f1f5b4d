/*
 * Renders the status and tool-list columns of the job grid. Each column builder opens a MudBlazor
 * column and runs a chain of attribute fragments. In that chain, each link calls the inner one and
 * appends its own attribute at the sequence number it gets back. The builder then attaches a
 * CellTemplate, closes the column and returns the next free sequence number. Cell templates create
 * one renderer per row that reads the JobBrief and treats null F# options as None.
 */
using System;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using MudBlazor;
using LanriNor.Client.Components;
using static LanriNor.Client.Share.Table;
using LanriNor.Client.Process.Job;
using LanriNor.Share.Process;

namespace ToolDuploColumns
{
    internal static partial class JobColumns
    {
        internal sealed partial class HookComponentHolder
        {
            /// <summary>
            /// Builds the status filter. The filter lives in the shared store under a key made with
            /// nameof, "process-job-JobFilter", and starts at JobFilter.DefaultValue, so renaming
            /// JobFilter changes the key. EciSelector maps the filter to the int list given to
            /// JobStepSelector.
            /// </summary>
            internal RenderFragment Invoke(MudBlazor.FilterContext<JobBrief> x)
            {
                IStoreManager store = LanriNor.Client.Share.Hooks.GetShareStore(hook);
                ChangeableValue<JobFilter> filter = store.CreateCVal<JobFilter>($"process-job-{nameof(JobFilter)}", JobFilter.DefaultValue);
                NodeRenderFragment selector = JobStepSelector.Create(
                    AValModule.map<JobFilter, FSharpList<int>>(EciSelector.Instance, filter),
                    new FilterInitializer2(hook),
                    null);
                // An F# None is null in C#, so ?. turns a missing component into null, and the
                // Some below then carries that null rather than None.
                IComponent component = comp?.Value;
                return new RenderFragment(new NodeRenderer(selector, FSharpOption<IComponent>.Some(component)).Invoke);
            }
        }

        /// <summary>
        /// Adds the FilterTemplate attribute after the inner chain's attributes. Each render builds
        /// a new HookComponentHolder around the component being rendered.
        /// </summary>
        internal sealed class FilterTemplateAttr
        {
            public IComponentHook hook;
            public AttrRenderFragment render;

            public FilterTemplateAttr(IComponentHook hook, AttrRenderFragment render)
            {
                this.hook = hook;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "FilterTemplate", new RenderFragment<MudBlazor.FilterContext<JobBrief>>(/* MudBlazor 7: the filter template takes the filter context */ new HookComponentHolder(hook, FSharpOption<IComponent>.Some(comp)).Invoke));
                // Returning one past the number it used keeps the chain rule that every link
                // returns the next free sequence number.
                return next + 1;
            }
        }

        /// <summary>
        /// Adapts I18n.tran to an F# function so F# helpers such as tranDoneStep can translate
        /// keys. No format arguments are ever passed.
        /// </summary>
        internal sealed class TranslateFunc : FSharpFunc<string, string>
        {
            public I18n i18n;

            internal TranslateFunc(I18n i18n)
            {
                this.i18n = i18n;
            }

            public override string Invoke(string key)
            {
                return i18n.tran(key, Array.Empty<object>());
            }
        }

        /// <summary>
        /// Refresh callback handed to the next-step button. It calls Hooks.elp on the hook with
        /// Some(true) and discards the result.
        /// </summary>
        internal sealed class RefreshAction : FSharpFunc<Unit, Unit>
        {
            public IComponentHook hook;

            internal RefreshAction(IComponentHook hook)
            {
                this.hook = hook;
            }

            public override Unit Invoke(Unit unit)
            {
                _ = LanriNor.Client.Process.Job.Hooks.elp(hook, null, FSharpOption<bool>.Some(true));
                // In C#, null is the value of F# unit.
                return null;
            }
        }

        internal sealed class JobCellRenderer
        {
            public IComponentHook hook;
            public I18n i18n;
            public CellContext<JobBrief> ctx;
            public FSharpOption<IComponent> comp;

            public JobCellRenderer(IComponentHook hook, I18n i18n, CellContext<JobBrief> ctx, FSharpOption<IComponent> comp)
            {
                this.hook = hook;
                this.i18n = i18n;
                this.ctx = ctx;
                this.comp = comp;
            }

            /// <summary>
            /// Sequence numbers start again at 0 because this is a separate RenderFragment.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                IComponent component = comp?.Value;

                // The flex row puts the step text on the left and the button on the right, with an
                // 8px gap between them.
                tb.OpenElement(0, ((IElementBuilder)DslElements_generated.div).Name);
                tb.AddAttribute(1, "style", "display: flex; align-items: center; justify-content: space-between; gap: 8px; ");

                tb.OpenElement(2, ((IElementBuilder)DslElements_generated.span).Name);
                FSharpOption<JTNrEnum> jobType = ctx.Item.JobType;
                // Both branches use sequence 3, so the tree has the same shape whether or not
                // JobType is set.
                if (jobType != null)
                {
                    tb.AddContent(3, LanriNor.Client.Process.Job.Utils.tranDoneStep(jobType.Value, new TranslateFunc(i18n), ctx.Item.status));
                }
                else
                {
                    tb.AddContent(3, "");
                }
                tb.CloseElement();

                FSharpOption<MlocationNavigation> location = ctx.Item.mlocation;
                // Only the location id is passed on. A job without mlocation gives None.
                FSharpOption<int> locationId = location == null ? null : FSharpOption<int>.Some(location.Value.locationId);

                // The button renders at sequence 4 inside the div. It gets the job's id, status
                // and type, the location id, the refresh callback and Size.Small, and the other
                // options are left None.
                GotoNextStep.Btn(
                    ctx.Item.id,
                    ctx.Item.status,
                    ctx.Item.JobType,
                    locationId,
                    null,
                    null,
                    FSharpOption<FSharpFunc<Unit, Unit>>.Some(new RefreshAction(hook)),
                    FSharpOption<Size>.Some(Size.Small),
                    null)
                    .Invoke(component, tb, 4);
                tb.CloseElement();
            }
        }

        internal sealed class JobCellFragment
        {
            public IComponentHook hook;
            public I18n i18n;
            public FSharpOption<IComponent> comp;

            public JobCellFragment(IComponentHook hook, I18n i18n, FSharpOption<IComponent> comp)
            {
                this.hook = hook;
                this.i18n = i18n;
                this.comp = comp;
            }

            /// <summary>
            /// The grid calls this once per cell, and each call wraps that row's context in a fresh
            /// JobCellRenderer.
            /// </summary>
            internal RenderFragment Invoke(CellContext<JobBrief> ctx)
            {
                IComponent component = comp?.Value;
                return new RenderFragment(new JobCellRenderer(hook, i18n, ctx, FSharpOption<IComponent>.Some(component)).Invoke);
            }
        }

        internal sealed class StatusColumnBuilder
        {
            public IComponentHook hook;
            public I18n i18n;

            public StatusColumnBuilder(IComponentHook hook, I18n i18n)
            {
                this.hook = hook;
                this.i18n = i18n;
            }

            /// <summary>
            /// The column opens at index. The chain of title, sortable(true) and filter template
            /// starts at index + 1, and CellTemplate takes the number that chain returns. The
            /// builder returns one past that.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DynamicColumn<JobBrief>>(index);
                string title = i18n.tran("PCS.frmJobs.lblStatus", Array.Empty<object>());
                var titleAttr = new AttrRenderFragment(new StatusFieldTitleWrapper(title).Invoke);
                var sortableAttr = new AttrRenderFragment(new SortableWrapper(titleAttr, (bool?)true).Invoke);
                var filterAttr = new AttrRenderFragment(new FilterTemplateAttr(hook, sortableAttr).Invoke);
                int next = filterAttr.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "CellTemplate", new RenderFragment<CellContext<JobBrief>>(new JobCellFragment(hook, i18n, FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Adds an int selector expression as the column's Property attribute and advances the
        /// sequence by one.
        /// </summary>
        internal sealed class PropertyAttr
        {
            public Expression<Func<JobBrief, int>> Selector;

            public PropertyAttr(Expression<Func<JobBrief, int>> selector)
            {
                this.Selector = selector;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", Selector);
                return index + 1;
            }
        }

        /// <summary>
        /// Runs the inner chain first, then adds Title at the number it returned, then returns one
        /// past it.
        /// </summary>
        internal sealed class TitledColumnAttr
        {
            public AttrRenderFragment render;
            public string Title;

            public TitledColumnAttr(AttrRenderFragment render, string title)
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

        internal sealed class ToolCountRenderer
        {
            public CellContext<JobBrief> ctx;
            public FSharpOption<IComponent> comp;

            public ToolCountRenderer(CellContext<JobBrief> ctx, FSharpOption<IComponent> comp)
            {
                this.ctx = ctx;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                tb.OpenElement(0, ((IElementBuilder)DslElements_generated.span).Name);
                // A job without a tool list leaves the span empty.
                FSharpOption<ToolListNrNavigation> toolList = ctx.Item.toolListNrNavigation;
                if (toolList != null)
                {
                    tb.AddContent(1, toolList.Value.nrValue);
                }
                tb.CloseElement();
            }
        }

        /// <summary>
        /// Called by the grid per cell and wraps that row's context in a fresh ToolCountRenderer.
        /// </summary>
        internal sealed class ToolCountFragment
        {
            public FSharpOption<IComponent> comp;

            public ToolCountFragment(FSharpOption<IComponent> comp)
            {
                this.comp = comp;
            }

            internal RenderFragment Invoke(CellContext<JobBrief> ctx)
            {
                IComponent component = comp?.Value;
                return new RenderFragment(new ToolCountRenderer(ctx, FSharpOption<IComponent>.Some(component)).Invoke);
            }
        }

        internal sealed class ToolListColumnBuilder
        {
            public I18n i18n;

            public ToolListColumnBuilder(I18n i18n)
            {
                this.i18n = i18n;
            }

            /// <summary>
            /// Example starting at index 10: the column opens at 10, Property goes at 11, Title at
            /// 12 and CellTemplate at 13, and 14 is returned for the next column.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<PropertyColumn<JobBrief, int>>(index);
                Expression<Func<JobBrief, int>> selector = x => x.ToolListNrNavigationOrDefault.Nr; // F# ToolListNrNavigation': the default for a job without a tool list
                var propertyAttr = new AttrRenderFragment(new PropertyAttr(selector).Invoke);
                string title = i18n.tran("WT.ToolList.ToolList", Array.Empty<object>()) + " #";
                var titledAttr = new AttrRenderFragment(new TitledColumnAttr(propertyAttr, title).Invoke);
                int next = titledAttr.Invoke(comp, builder, index + 1);
                // The cell shows nrValue of the row's toolListNrNavigation, while the Property
                // selector above reads Nr from the navigation or its default.
                builder.AddAttribute(next, "CellTemplate", new RenderFragment<CellContext<JobBrief>>(new ToolCountFragment(FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// String counterpart of PropertyAttr: it adds the selector as Property and advances the
        /// sequence by one.
        /// </summary>
        internal sealed class TextPropertyAttr
        {
            public Expression<Func<JobBrief, string>> Selector;

            public TextPropertyAttr(Expression<Func<JobBrief, string>> selector)
            {
                this.Selector = selector;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", Selector);
                return index + 1;
            }
        }

        /// <summary>
        /// Same sequence behaviour as TitledColumnAttr: inner chain first, then Title, then one
        /// past it.
        /// </summary>
        internal sealed class TitledColumnAttrFragment
        {
            public AttrRenderFragment render;
            public string Title;

            public TitledColumnAttrFragment(AttrRenderFragment render, string title)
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

        internal sealed class ToolListTextRenderer
        {
            public ToolListNrNavigation toolList;

            public ToolListTextRenderer(ToolListNrNavigation toolList)
            {
                this.toolList = toolList;
            }

            /// <summary>
            /// Writes identValue straight into the enclosing frame at sequence 0, with no wrapping
            /// element.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                tb.AddContent(0, toolList.identValue);
            }
        }

        internal sealed partial class ToolComponentContext
        {
            public IToolComponent toolComp;
            public CellContext<JobBrief> ctx;
            public FSharpOption<IComponent> comp;

            /// <summary>
            /// Per-cell state that holds the tool component together with the row's context and the
            /// component being rendered.
            /// </summary>
            public ToolComponentContext(IToolComponent toolComp, CellContext<JobBrief> ctx, FSharpOption<IComponent> comp)
            {
                this.toolComp = toolComp;
                this.ctx = ctx;
                this.comp = comp;
            }
        }
    }
}
