using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using LanriNor.Client.Share;

namespace ToolDuploColumns
{
    // The tool planner dialog's lost bodies (AllocationColumns2.AlertsPlannerHost.cs holds their
    // fields and the alert pieces they use): the job's warning, the missing tool cart notice, the
    // dialog content (warning, notice, toolbar, grid) and the dialog-service callback.
    internal static partial class AllocationColumns2
    {
        internal sealed partial class TitleFragmentSelector
        {
            /// <summary>The job's warning as an error alert; nothing when there is none.</summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<string> message) =>
                AValModule.constant(message == null
                    ? new NodeRenderFragment(EmptyAttrFragment2.Invoke)
                    : new NodeRenderFragment(new AlertFragment(new AttrRenderFragment(SeverityRenderer.Invoke), new NodeRenderFragment(new MessageRenderer(message.Value).Invoke)).Invoke));
        }

        internal sealed partial class ToolCartIdSelector
        {
            /// <summary>
            /// A job without a tool cart gets an error alert (nothing can be set up for it);
            /// with a tool cart nothing is shown. The message key is not in the first commit.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<int> toolCartId) =>
                AValModule.constant(toolCartId == null
                    ? new NodeRenderFragment(new AlertWithContent(new AttrRenderFragment(SeverityAttribute.Invoke), new NodeRenderFragment(new TextContent(i18n.tran("Domain.MachiningLean.NoToolCart", Array.Empty<object>())).Invoke)).Invoke)
                    : new NodeRenderFragment(EmptyNodeFragment2.Invoke));
        }

        internal sealed partial class PlannerState
        {
            /// <summary>The dialog content: the job's warning, the tool cart notice, the toolbar, the grid.</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "div");
                builder.AddAttribute(index + 1, "style", "display: flex; flex-direction: column; gap: 8px;");
                int seq = DslAdaptive.adapt.Run(AValModule.bind(TitleFragmentSelector.Instance, jobWarningMessage)).Invoke(comp, builder, index + 2);
                seq = DslAdaptive.adapt.Run(AValModule.bind(new ToolCartIdSelector(i18n), toolCartId)).Invoke(comp, builder, seq);
                seq = toolbar.Invoke(comp, builder, seq);
                seq = table.Invoke(comp, builder, seq);
                builder.CloseElement();
                return seq;
            }
        }

        internal sealed partial class DialogPropsFactory
        {
            internal DialogPropsFactory(int mlocationId, int jobId, FSharpOption<FSharpFunc<Unit, Unit>> onFinished, FSharpOption<string> dialogTitle, FSharpOption<bool> useRealDuplo)
            {
                this.mlocationId = mlocationId;
                this.jobId = jobId;
                this.onFinished = onFinished;
                this.dialogTitle = dialogTitle;
                this.useRealDuplo = useRealDuplo;
            }

            /// <summary>ToolPlanner.Dialog closed by the dialog's own Close; real duplos unless told otherwise.</summary>
            public override NodeRenderFragment Invoke(Dialogs.FunDialogProps ctx) =>
                LanriNor.Client.Process.ToolPlanner.Dialog(mlocationId, jobId, ctx.Close, FSharpOption<bool>.Some(Operators.DefaultArg(useRealDuplo, true)), onFinished, dialogTitle);
        }
    }
}
