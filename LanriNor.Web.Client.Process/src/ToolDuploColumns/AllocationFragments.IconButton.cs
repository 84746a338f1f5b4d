/*
 * Renders an icon button that opens a tool setup dialog, using Fun.Blazor closures over MudBlazor.
 * IconButtonComponent writes a DIComponent frame and passes it an IconButtonRenderFn. When the
 * frame renders, that function receives the component hook and builds the button with
 * IconButton.Build. It wires a CloseHookHandler as the click action, and that handler shows the
 * dialog through Dialogs.ShowDialog with a ToolSetupDialogFactory. The same settings are copied
 * from the component into the render function, and the dialog-related subset goes on into the
 * click handler.
 */
using System;
using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;
using static LanriNor.Client.Share.BasicControls;

namespace ToolDuploColumns;

internal static partial class AllocationFragments
{
    internal sealed partial class CloseHookHandler : FSharpFunc<Unit, Unit>
    {
        public override Unit Invoke(Unit _)
        {
            // The dialog stretches to full width but is capped at the medium maximum width.
            var options = new DialogOptions { MaxWidth = MaxWidth.Medium, FullWidth = true };
            Dialogs.ShowDialog(hook, options, new ToolSetupDialogFactory(mlocationId, jobId, onFinished, dialogTitle, allowEdit));
            // F# represents the unit value as null at runtime, so returning null satisfies the
            // Unit return type.
            return null;
        }
    }

    internal sealed class ContentWriter
    {
        public object x;

        public ContentWriter(object x)
        {
            this.x = x;
        }

        /// <summary>
        /// Uses exactly one sequence number and returns the next one; for example, index 5 writes
        /// content at 5 and returns 6.
        /// </summary>
        internal int Invoke(IComponent _, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, x);
            return index + 1;
        }
    }

    internal sealed class IconButtonRenderFn : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
    {
        public int mlocationId;
        public int jobId;
        public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;
        public FSharpOption<string> dialogTitle;
        public FSharpOption<string> label;
        public FSharpOption<Variant> variant;
        public FSharpOption<Color> color;
        public FSharpOption<string> icon;
        public FSharpOption<Size> size;
        public FSharpOption<bool> vertical;
        public FSharpOption<bool> allowEdit;
        public FSharpOption<bool> disableElevation;
        public FSharpOption<bool> disabled;

        internal IconButtonRenderFn(int mlocationId, int jobId, FSharpOption<FSharpFunc<Unit, Unit>> onFinished, FSharpOption<string> dialogTitle,
            FSharpOption<string> label, FSharpOption<Variant> variant, FSharpOption<Color> color, FSharpOption<string> icon, FSharpOption<Size> size,
            FSharpOption<bool> vertical, FSharpOption<bool> allowEdit, FSharpOption<bool> disableElevation, FSharpOption<bool> disabled)
        {
            this.mlocationId = mlocationId;
            this.jobId = jobId;
            this.onFinished = onFinished;
            this.dialogTitle = dialogTitle;
            this.label = label;
            this.variant = variant;
            this.color = color;
            this.icon = icon;
            this.size = size;
            this.vertical = vertical;
            this.allowEdit = allowEdit;
            this.disableElevation = disableElevation;
            this.disabled = disabled;
        }

        public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
        {
            // A fresh handler is built on every render so that it captures this render's hook,
            // which ShowDialog uses to open the dialog.
            var onClick = new CloseHookHandler(mlocationId, jobId, onFinished, dialogTitle, allowEdit, hook);
            // F# None is null at runtime, so this null check tests for None; a present label
            // becomes a fragment backed by ContentWriter.Invoke.
            FSharpOption<NodeRenderFragment> labelNode = label == null
                ? null
                : FSharpOption<NodeRenderFragment>.Some(new NodeRenderFragment(new ContentWriter(label.Value).Invoke));
            // When no icon is given, falls back to GetSortIconSvg, with null passed as None.
            FSharpOption<string> iconOrDefault = icon ?? GetSortIconSvg(null);
            // A missing disableElevation is turned into an explicit false, and the three trailing
            // nulls pass None for the remaining options. Task.FromResult wraps the result because
            // building the button is synchronous.
            return Task.FromResult(IconButton.Build(onClick, labelNode, variant, color, iconOrDefault, size, vertical, disabled,
                FSharpOption<bool>.Some(Operators.DefaultArg(disableElevation, false)), null, null, null));
        }
    }

    internal sealed class IconButtonComponent
    {
        public int mlocationId;
        public int jobId;
        public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;
        public FSharpOption<string> dialogTitle;
        public FSharpOption<string> label;
        public FSharpOption<Variant> variant;
        public FSharpOption<Color> color;
        public FSharpOption<string> icon;
        public FSharpOption<Size> size;
        public FSharpOption<bool> vertical;
        public FSharpOption<bool> allowEdit;
        public FSharpOption<bool> disableElevation;
        public FSharpOption<bool> disabled;
        /// <summary>
        /// Passed to SetKey, so the renderer pairs old and new frames by this value rather than by
        /// position.
        /// </summary>
        public Tuple<int, FSharpOption<bool>> Key;

        public IconButtonComponent(int mlocationId, int jobId, FSharpOption<FSharpFunc<Unit, Unit>> onFinished, FSharpOption<string> dialogTitle,
            FSharpOption<string> label, FSharpOption<Variant> variant, FSharpOption<Color> color, FSharpOption<string> icon, FSharpOption<Size> size,
            FSharpOption<bool> vertical, FSharpOption<bool> allowEdit, FSharpOption<bool> disableElevation, FSharpOption<bool> disabled,
            Tuple<int, FSharpOption<bool>> key)
        {
            this.mlocationId = mlocationId;
            this.jobId = jobId;
            this.onFinished = onFinished;
            this.dialogTitle = dialogTitle;
            this.label = label;
            this.variant = variant;
            this.color = color;
            this.icon = icon;
            this.size = size;
            this.vertical = vertical;
            this.allowEdit = allowEdit;
            this.disableElevation = disableElevation;
            this.disabled = disabled;
            this.Key = key;
        }

        /// <summary>
        /// Consumes three sequence numbers: for index 10 it opens the component at 10, adds
        /// attributes at 11 and 12, and returns 13 for the next frame.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DIComponent<IComponentHook>>(index);
            // Blazor requires SetKey to come directly after OpenComponent and before any
            // attribute.
            builder.SetKey(Key);
            // Every render hands DIComponent a new render function holding copies of the current
            // field values.
            builder.AddAttribute(index + 1, "RenderFn", new IconButtonRenderFn(mlocationId, jobId, onFinished, dialogTitle, label, variant, color, icon, size, vertical, allowEdit, disableElevation, disabled));
            builder.AddAttribute(index + 2, "IsStatic", (object)true);
            builder.CloseComponent();
            return index + 3;
        }
    }
}
