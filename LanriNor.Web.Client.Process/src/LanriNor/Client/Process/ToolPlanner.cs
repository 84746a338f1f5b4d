/*
 * Builds a Fun.Blazor render fragment for an icon button that opens a medium-width, full-width
 * dialog showing ToolPlanner.Dialog for one location and job. The returned fragment mounts a
 * DIComponent and passes it a render function. That function builds the click handler, an optional
 * text label and the icon, then hands them to BasicControls.IconButton.Build. The dialog is closed
 * through its props' Close callback.
 */
using System;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;

using Fun.Blazor;

using MudBlazor;

using LanriNor.Client.Share;
using static LanriNor.Client.Share.Dialogs;

using ToolDuploColumns;

namespace LanriNor.Client.Process;

public partial class ToolPlanner
{
    public static NodeRenderFragment IconDialogButton(
        int mlocationId,
        int jobId,
        FSharpOption<FSharpFunc<Unit, Unit>> onFinished = null,
        FSharpOption<string> dialogTitle = null,
        FSharpOption<string> label = null,
        FSharpOption<Variant> variant = null,
        FSharpOption<Color> color = null,
        FSharpOption<string> icon = null,
        FSharpOption<Size> size = null,
        FSharpOption<bool> vertical = null,
        FSharpOption<bool> useRealDuplo = null,
        FSharpOption<bool> disableElevation = null,
        FSharpOption<bool> disabled = null)
    {
        // Keying on the job id and the useRealDuplo option makes Blazor replace the component when
        // either changes; the other arguments are not part of the key.
        var key = Tuple.Create(jobId, useRealDuplo);

        FSharpFunc<IComponentHook, Task<NodeRenderFragment>> renderFn =
            FuncConvert.FromFunc<IComponentHook, Task<NodeRenderFragment>>(hook =>
            {
                // The dialog always receives a Some value for useRealDuplo; a null (None) option
                // becomes true.
                FSharpFunc<Unit, Unit> onClick = FuncConvert.FromAction(() =>
                    LanriNor.Client.Share.Dialogs.ShowDialog(hook,
                        new DialogOptions { MaxWidth = MaxWidth.Medium, FullWidth = true },
                        FuncConvert.FromFunc<FunDialogProps, NodeRenderFragment>(props =>
                            ToolPlanner.Dialog(
                                mlocationId,
                                jobId,
                                props.Close,
                                FSharpOption<bool>.Some(useRealDuplo != null ? useRealDuplo.Value : true),
                                onFinished,
                                dialogTitle))));

                FSharpOption<NodeRenderFragment> labelFragment = null;
                if (label != null)
                {
                    object text = label.Value;
                    // The label fragment writes the text as a single frame and returns the next
                    // free sequence index.
                    labelFragment = FSharpOption<NodeRenderFragment>.Some(
                        new NodeRenderFragment((labelComp, labelBuilder, labelIndex) =>
                        {
                            labelBuilder.AddContent(labelIndex, text);
                            return labelIndex + 1;
                        }));
                }

                // With no icon given, the button falls back to the swap icon path.
                FSharpOption<string> buttonIcon = icon ?? AllocationColumns2.GetSwapIconPath(null);

                // A null disableElevation is passed as Some false, while the other options go
                // through unchanged.
                return Task.FromResult(
                    BasicControls.IconButton.Build(
                        onClick,
                        labelFragment,
                        variant,
                        color,
                        buttonIcon,
                        size,
                        vertical,
                        disabled,
                        FSharpOption<bool>.Some(disableElevation != null && disableElevation.Value),
                        null,
                        null,
                        null));
            });

        // The component takes sequence number index and its two attributes take index + 1 and
        // index + 2. Returning index + 3 lets the caller continue numbering after them.
        return new NodeRenderFragment((comp, builder, index) =>
        {
            builder.OpenComponent<DIComponent<IComponentHook>>(index);
            builder.SetKey(key);
            builder.AddAttribute(index + 1, "RenderFn", renderFn);
            builder.AddAttribute(index + 2, "IsStatic", true);
            builder.CloseComponent();
            return index + 3;
        });
    }
}
