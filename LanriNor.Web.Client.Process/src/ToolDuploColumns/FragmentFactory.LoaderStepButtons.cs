/*
 * Builds parts of a job-detail screen as render fragments that write into a Blazor
 * RenderTreeBuilder. Each Invoke takes the component, the builder and a starting sequence number,
 * writes frames or attributes, and returns the next free sequence number, so fragments chain by
 * passing one result into the next. The attribute renderers add attributes to a component their
 * caller has already opened, while ButtonGroupRenderer opens a MudButtonGroup and wraps child
 * nodes through ChildContentRenderer. NextStepButtonRenderer renders a given fragment first, then
 * a GotoNextStep button whose callback starts eka with the job's stored id.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Microsoft.JSInterop;
using MudBlazor;
using LanriNor.Client.Process.Job;
using LanriNor.Share.Process;

namespace ToolDuploColumns;

/// <summary>
/// 任務詳細資訊畫面片段
/// </summary>
internal static partial class FragmentFactory
{
    /// <summary>
    /// 載入中顯示讀取動畫
    /// </summary>
    internal sealed class LoadingStateRenderer
    {
        public LoadingState<JobDetail> job;

        public LoadingStateRenderer(LoadingState<JobDetail> job)
        {
            this.job = job;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
        {
            // The region gives the loader its own sequence space, so the loader can start at 0
            // without clashing with sibling frames, and the caller only uses up one number.
            builder.OpenRegion(sequence);
            // A first load and a reload both show the loader. In any other state the region is
            // empty.
            if (job.IsLoading || job.IsReloading)
            {
                _ = LanriNor.Client.Share.Loader.circularLoader.Invoke(comp, builder, 0);
            }
            builder.CloseRegion();
            return sequence + 1;
        }
    }

    /// <summary>
    /// 不加任何屬性
    /// </summary>
    internal static class PassThroughRenderer
    {
        /// <summary>
        /// Returns the index unchanged and writes nothing, so it can stand in wherever an attribute
        /// fragment is required.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return index;
        }
    }

    /// <summary>
    /// 實心主色樣式
    /// </summary>
    internal static class VariantColorRenderer
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Variant", (object)Variant.Filled);
            // With index 5, Variant goes at 5, Color at 6, and 7 is returned.
            int next = index + 1;
            builder.AddAttribute(next, "Color", (object)Color.Primary);
            return next + 1;
        }
    }

    /// <summary>
    /// 重新讀取任務
    /// </summary>
    internal sealed class JobDetailSaveFunc : FSharpFunc<Unit, Unit>
    {
        public IComponentHook hook;
        public IJSRuntime js;
        public ChangeableValue<LoadingState<JobDetail>> jobDetail;
        public AdaptiveForm<JobCuo, string> jobForm;
        public JobDetail job;

        internal JobDetailSaveFunc(IComponentHook hook, IJSRuntime js, ChangeableValue<LoadingState<JobDetail>> jobDetail, AdaptiveForm<JobCuo, string> jobForm, JobDetail job)
        {
            this.hook = hook;
            this.js = js;
            this.jobDetail = jobDetail;
            this.jobForm = jobForm;
            this.job = job;
        }

        public override Unit Invoke(Unit unit)
        {
            // The returned task is not awaited, so Invoke returns before eka finishes. The F# unit
            // result is represented as null.
            Task<Unit> _ = eka(hook, js, jobDetail, jobForm, job.storedId);
            return null;
        }
    }

    /// <summary>
    /// 重新讀取任務
    /// </summary>
    internal sealed class JobDetailSaveAltFunc : FSharpFunc<Unit, Unit>
    {
        public IComponentHook hook;
        public IJSRuntime js;
        public ChangeableValue<LoadingState<JobDetail>> jobDetail;
        public AdaptiveForm<JobCuo, string> jobForm;
        public JobDetail job;

        internal JobDetailSaveAltFunc(IComponentHook hook, IJSRuntime js, ChangeableValue<LoadingState<JobDetail>> jobDetail, AdaptiveForm<JobCuo, string> jobForm, JobDetail job)
        {
            this.hook = hook;
            this.js = js;
            this.jobDetail = jobDetail;
            this.jobForm = jobForm;
            this.job = job;
        }

        public override Unit Invoke(Unit unit)
        {
            // Does the same as JobDetailSaveFunc: it starts eka with the job's stored id and does
            // not wait for it.
            Task<Unit> _ = eka(hook, js, jobDetail, jobForm, job.storedId);
            return null;
        }
    }

    /// <summary>
    /// 下一步按鈕
    /// </summary>
    internal sealed class NextStepButtonRenderer
    {
        public IComponentHook hook;
        public IJSRuntime js;
        public ChangeableValue<LoadingState<JobDetail>> jobDetail;
        public AdaptiveForm<JobCuo, string> jobForm;
        public JobDetail job;
        public JTNrEnum jobTy;
        public NodeRenderFragment render;

        public NextStepButtonRenderer(IComponentHook hook, IJSRuntime js, ChangeableValue<LoadingState<JobDetail>> jobDetail, AdaptiveForm<JobCuo, string> jobForm, JobDetail job, JTNrEnum jobTy, NodeRenderFragment render)
        {
            this.hook = hook;
            this.js = js;
            this.jobDetail = jobDetail;
            this.jobForm = jobForm;
            this.job = job;
            this.jobTy = jobTy;
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The supplied fragment writes first, and the button continues from the sequence
            // number it returns.
            int next = render.Invoke(comp, builder, index);
            FSharpOption<MlocationNavigation> location = job.storedMlocation;
            // An F# None option is null, so a missing location passes None on. Otherwise only the
            // location id is taken.
            FSharpOption<int> locationId = location == null ? null : FSharpOption<int>.Some(location.Value.locationId);
            // The returned fragment is invoked at once into the same builder. The flag argument is
            // Some(false) when storedStatus is 60, and Some(true) for any other status, such as
            // 40.
            return GotoNextStep.Btn(
                    job.storedId,
                    60,
                    FSharpOption<JTNrEnum>.Some(jobTy),
                    locationId,
                    null,
                    FSharpOption<bool>.Some(job.storedStatus != 60),
                    FSharpOption<FSharpFunc<Unit, Unit>>.Some(new JobDetailSaveAltFunc(hook, js, jobDetail, jobForm, job)),
                    null,
                    null)
                .Invoke(comp, builder, next);
        }
    }

    /// <summary>
    /// 子內容
    /// </summary>
    internal sealed class ChildContentRenderer
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public ChildContentRenderer(NodeRenderFragment content, IComponent comp)
        {
            this.content = content;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // Child content gets its own sequence space, so numbering restarts at 0, and the
            // returned number is not needed.
            _ = content.Invoke(comp, tb, 0);
        }
    }

    /// <summary>
    /// 按鈕群組
    /// </summary>
    internal sealed class ButtonGroupRenderer
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment content;

        public ButtonGroupRenderer(AttrRenderFragment attrs, NodeRenderFragment content)
        {
            this.attrs = attrs;
            this.content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The attributes start at index + 1, right after the component frame, because Blazor
            // needs attributes before any other frame of a component.
            builder.OpenComponent<MudButtonGroup>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            // ChildContent takes the number after the last attribute. With index 10 and two
            // attributes, the group is at 10, the attributes at 11 and 12, ChildContent at 13, and
            // 14 is returned.
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ChildContentRenderer(content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// 節點清單
    /// </summary>
    internal sealed class NodeListHolder
    {
        /// <summary>
        /// Only holds the sequence. It is not enumerated here, so a lazy sequence is not run by
        /// this class.
        /// </summary>
        public IEnumerable<NodeRenderFragment> nodes;

        public NodeListHolder(IEnumerable<NodeRenderFragment> nodes)
        {
            this.nodes = nodes;
        }
    }

    /// <summary>
    /// 字串回呼
    /// </summary>
    internal sealed class StringCallbackInvoker
    {
        public FSharpFunc<string, Unit> Handler;

        public StringCallbackInvoker(FSharpFunc<string, Unit> handler)
        {
            Handler = handler;
        }

        internal void Invoke(string value)
        {
            // Adapts the F# function to an Action<string> for EventCallback. The unit result is
            // discarded.
            Handler.Invoke(value);
        }
    }

    /// <summary>
    /// 值與值變更綁定
    /// </summary>
    internal sealed class ValueChangeBinder
    {
        public string value;
        public FSharpFunc<string, Unit> OnValueChanged;

        public ValueChangeBinder(string value, FSharpFunc<string, Unit> onValueChanged)
        {
            this.value = value;
            OnValueChanged = onValueChanged;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Value", (object)value);
            // With comp as receiver, Blazor re-renders that component after the handler runs.
            // Value and ValueChanged use two numbers, so index + 2 is returned.
            builder.AddAttribute<string>(index + 1, "ValueChanged", EventCallback.Factory.Create<string>(comp, new Action<string>(new StringCallbackInvoker(OnValueChanged).Invoke)));
            return index + 2;
        }
    }

    /// <summary>
    /// 屬性轉交
    /// </summary>
    internal sealed class AttributePassRenderer
    {
        public AttrRenderFragment render;

        public AttributePassRenderer(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Forwards unchanged, so this adds no attributes of its own.
            return render.Invoke(comp, builder, index);
        }
    }

    /// <summary>
    /// 錯誤狀態
    /// </summary>
    internal sealed class ErrorFlagRenderer
    {
        public bool HasError;

        public ErrorFlagRenderer(bool hasError)
        {
            HasError = hasError;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Always writes the flag, whether it is true or false, and uses one sequence number.
            builder.AddAttribute(index, "Error", HasError);
            return index + 1;
        }
    }

    /// <summary>
    /// 錯誤訊息
    /// </summary>
    internal sealed class ErrorTextRenderer
    {
        public AttrRenderFragment render;
        public string ErrorText;

        public ErrorTextRenderer(AttrRenderFragment render, string errorText)
        {
            this.render = render;
            ErrorText = errorText;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The wrapped attributes come first and ErrorText follows at the number they return.
            // For example, if render uses 3 and 4, ErrorText goes at 5 and 6 is returned.
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "ErrorText", (object)ErrorText);
            return next + 1;
        }
    }
}
