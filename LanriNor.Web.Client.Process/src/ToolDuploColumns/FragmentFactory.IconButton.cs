/*
 * Builds the render pieces behind a job icon button that opens a job detail dialog.
 * JobIconButtonComponent writes a DIComponent, keyed by job and location, into the render tree,
 * and its RenderFn, JobIconButtonRenderer, receives the component hook, builds the button and
 * wires its click to OpenJobDetailDialog. That click shows a wide dialog whose content
 * JobDetailDialogRenderer produces by calling JobDetailDialog.Dialog with defaulted values and a
 * ChangeNotifier wrapping the optional change callback. JobDetailComponentBuilder and
 * ContentFragment write to the render tree in the same way: each takes a starting sequence number
 * and returns the next free one.
 */
using System;
using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Process.Job;
using static LanriNor.Client.Share.BasicControls;
using Dialogs = LanriNor.Client.Share.Dialogs;
using FSharpOperators = Microsoft.FSharp.Core.Operators;

namespace ToolDuploColumns
{
    internal static partial class FragmentFactory
    {
        /// <summary>
        /// Writes a keyed DIComponent whose dependency tuple supplies the hook, share store,
        /// process API and tool and system components, with JobDetailDialogFactory as its render
        /// function. All constructor values are passed on to that factory unchanged.
        /// </summary>
        internal sealed class JobDetailComponentBuilder
        {
            public FSharpFunc<Unit, Unit> onClose;
            public FSharpOption<int> jobId;
            public FSharpOption<bool> allowEdit;
            public FSharpOption<int> locationId;
            public FSharpOption<FSharpFunc<Unit, Unit>> onChanged;
            /// <summary>
            /// Used as the Blazor diffing key, so two builders with the same key are treated as the
            /// same component instance between renders.
            /// </summary>
            public string Key;

            public JobDetailComponentBuilder(FSharpFunc<Unit, Unit> onClose, FSharpOption<int> jobId, FSharpOption<bool> allowEdit, FSharpOption<int> locationId, FSharpOption<FSharpFunc<Unit, Unit>> onChanged, string key)
            {
                this.onClose = onClose;
                this.jobId = jobId;
                this.allowEdit = allowEdit;
                this.locationId = locationId;
                this.onChanged = onChanged;
                this.Key = key;
            }

            /// <summary>
            /// Uses three sequence numbers starting at index and returns index + 3, so a caller can
            /// chain further writes without reusing a number. For example, index 10 uses 10, 11 and
            /// 12 and returns 13.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore, ProcessApi, IToolComponent, ISystemComponent>>>(index);
                // SetKey must come directly after OpenComponent and before the attributes, because
                // Blazor expects the key on the frame that has just been opened.
                builder.SetKey(Key);
                builder.AddAttribute(index + 1, "RenderFn", new JobDetailDialogFactory(onClose, jobId, allowEdit, locationId, onChanged));
                // IsStatic is set to true for the DIComponent. The same flag is set on the icon
                // button component below.
                builder.AddAttribute(index + 2, "IsStatic", true);
                builder.CloseComponent();
                return index + 3;
            }
        }

        /// <summary>
        /// Adapts an optional callback into a plain unit function, so the dialog always receives a
        /// callback even when the caller gave none.
        /// </summary>
        internal sealed class ChangeNotifier : FSharpFunc<Unit, Unit>
        {
            public FSharpOption<FSharpFunc<Unit, Unit>> onChanged;

            internal ChangeNotifier(FSharpOption<FSharpFunc<Unit, Unit>> onChanged)
            {
                this.onChanged = onChanged;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                // F# represents None as null at runtime, so a missing callback does nothing and
                // returns unit, which is also null.
                if (onChanged == null)
                {
                    return null;
                }
                return onChanged.Value.Invoke(null);
            }
        }

        /// <summary>
        /// Produces the dialog body from the dialog context. The Close function from that context
        /// becomes the dialog's close action.
        /// </summary>
        internal sealed class JobDetailDialogRenderer : FSharpFunc<Dialogs.FunDialogProps, NodeRenderFragment>
        {
            public FSharpOption<int> jobId;
            public FSharpOption<int> locationId;
            public FSharpOption<bool> allowEdit;
            public FSharpOption<FSharpFunc<Unit, Unit>> onChanged;

            internal JobDetailDialogRenderer(FSharpOption<int> jobId, FSharpOption<int> locationId, FSharpOption<bool> allowEdit, FSharpOption<FSharpFunc<Unit, Unit>> onChanged)
            {
                this.jobId = jobId;
                this.locationId = locationId;
                this.allowEdit = allowEdit;
                this.onChanged = onChanged;
            }

            public override NodeRenderFragment Invoke(Dialogs.FunDialogProps ctx)
            {
                // Missing options are filled in before the call: jobId and locationId default to 0
                // and allowEdit defaults to true. For example, jobId None with allowEdit Some
                // false gives Some 0 and Some false. The change callback is always Some, wrapping
                // a ChangeNotifier.
                return JobDetailDialog.Dialog(
                    ctx.Close,
                    FSharpOption<int>.Some(FSharpOperators.DefaultArg(jobId, 0)),
                    FSharpOption<bool>.Some(FSharpOperators.DefaultArg(allowEdit, true)),
                    FSharpOption<int>.Some(FSharpOperators.DefaultArg(locationId, 0)),
                    FSharpOption<FSharpFunc<Unit, Unit>>.Some(new ChangeNotifier(onChanged)));
            }
        }

        /// <summary>
        /// Click handler for the button. It keeps the hook it was built with, because showing a
        /// dialog goes through that hook.
        /// </summary>
        internal sealed class OpenJobDetailDialog : FSharpFunc<Unit, Unit>
        {
            public FSharpOption<int> jobId;
            public FSharpOption<int> locationId;
            public FSharpOption<bool> allowEdit;
            public FSharpOption<FSharpFunc<Unit, Unit>> onChanged;
            public IComponentHook hook;

            internal OpenJobDetailDialog(FSharpOption<int> jobId, FSharpOption<int> locationId, FSharpOption<bool> allowEdit, FSharpOption<FSharpFunc<Unit, Unit>> onChanged, IComponentHook hook)
            {
                this.jobId = jobId;
                this.locationId = locationId;
                this.allowEdit = allowEdit;
                this.onChanged = onChanged;
                this.hook = hook;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                // Lets the dialog stretch to the full available width, up to the ExtraExtraLarge
                // limit.
                var options = new DialogOptions
                {
                    MaxWidth = MaxWidth.ExtraExtraLarge,
                    FullWidth = true
                };
                // Returns right after asking for the dialog to be shown. Edits made in the dialog
                // reach the caller only through onChanged, via ChangeNotifier.
                Dialogs.ShowDialog(hook, options, new JobDetailDialogRenderer(jobId, locationId, allowEdit, onChanged));
                return null;
            }
        }

        /// <summary>
        /// Writes one piece of arbitrary content, here a label string, as a single render-tree
        /// frame.
        /// </summary>
        internal sealed class ContentFragment
        {
            public object Content;

            public ContentFragment(object content)
            {
                this.Content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Content);
                // Only one sequence number is used, so the next free one is index + 1.
                return index + 1;
            }
        }

        /// <summary>
        /// Render function for the DIComponent. It gets the injected hook and builds the button
        /// synchronously, wrapping the result in a completed task.
        /// </summary>
        internal sealed class JobIconButtonRenderer : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
        {
            public FSharpOption<int> jobId;
            public FSharpOption<int> locationId;
            public FSharpOption<string> label;
            public FSharpOption<Variant> variant;
            public FSharpOption<Color> color;
            public FSharpOption<string> icon;
            public FSharpOption<Size> size;
            public FSharpOption<bool> vertical;
            public FSharpOption<bool> allowEdit;
            public FSharpOption<FSharpFunc<Unit, Unit>> onChanged;
            public FSharpOption<bool> useEndIcon;

            internal JobIconButtonRenderer(FSharpOption<int> jobId, FSharpOption<int> locationId, FSharpOption<string> label, FSharpOption<Variant> variant, FSharpOption<Color> color, FSharpOption<string> icon, FSharpOption<Size> size, FSharpOption<bool> vertical, FSharpOption<bool> allowEdit, FSharpOption<FSharpFunc<Unit, Unit>> onChanged, FSharpOption<bool> useEndIcon)
            {
                this.jobId = jobId;
                this.locationId = locationId;
                this.label = label;
                this.variant = variant;
                this.color = color;
                this.icon = icon;
                this.size = size;
                this.vertical = vertical;
                this.allowEdit = allowEdit;
                this.onChanged = onChanged;
                this.useEndIcon = useEndIcon;
            }

            public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
            {
                // A new click handler is built on every render, capturing the current values and
                // the hook.
                var onClick = new OpenJobDetailDialog(jobId, locationId, allowEdit, onChanged, hook);

                // With no label, null (None) is passed, so the button gets no label node.
                // Otherwise the label text is wrapped as a render fragment.
                FSharpOption<NodeRenderFragment> labelNode = null;
                if (label != null)
                {
                    labelNode = FSharpOption<NodeRenderFragment>.Some(new NodeRenderFragment(new ContentFragment(label.Value).Invoke));
                }

                // When no icon is given, the path from GetSvgIconPath(null) is used instead.
                FSharpOption<string> iconPath = icon ?? GetSvgIconPath(null);

                // The eighth argument is the negation of allowEdit, which defaults to true, so it
                // becomes false when allowEdit is None or true and true only when allowEdit is
                // false. useEndIcon defaults to false.
                return Task.FromResult(
                    IconButton.Build(
                        onClick,
                        labelNode,
                        variant,
                        color,
                        iconPath,
                        size,
                        vertical,
                        FSharpOption<bool>.Some(!FSharpOperators.DefaultArg(allowEdit, true)),
                        null,
                        FSharpOption<bool>.Some(FSharpOperators.DefaultArg(useEndIcon, false)),
                        null,
                        null));
            }
        }

        /// <summary>
        /// Entry point that places the job icon button into a render tree, creating a DIComponent
        /// that injects only the component hook.
        /// </summary>
        internal sealed class JobIconButtonComponent
        {
            public FSharpOption<int> jobId;
            public FSharpOption<int> locationId;
            public FSharpOption<string> label;
            public FSharpOption<Variant> variant;
            public FSharpOption<Color> color;
            public FSharpOption<string> icon;
            public FSharpOption<Size> size;
            public FSharpOption<bool> vertical;
            public FSharpOption<bool> allowEdit;
            public FSharpOption<FSharpFunc<Unit, Unit>> onChanged;
            public FSharpOption<bool> useEndIcon;
            /// <summary>
            /// Pair of jobId and locationId used as the diffing key. Buttons for the same job and
            /// location keep their component identity, and a change to either value makes Blazor
            /// treat the button as a new component.
            /// </summary>
            public Tuple<FSharpOption<int>, FSharpOption<int>> Key;

            public JobIconButtonComponent(FSharpOption<int> jobId, FSharpOption<int> locationId, FSharpOption<string> label, FSharpOption<Variant> variant, FSharpOption<Color> color, FSharpOption<string> icon, FSharpOption<Size> size, FSharpOption<bool> vertical, FSharpOption<bool> allowEdit, FSharpOption<FSharpFunc<Unit, Unit>> onChanged, FSharpOption<bool> useEndIcon, Tuple<FSharpOption<int>, FSharpOption<int>> key)
            {
                this.jobId = jobId;
                this.locationId = locationId;
                this.label = label;
                this.variant = variant;
                this.color = color;
                this.icon = icon;
                this.size = size;
                this.vertical = vertical;
                this.allowEdit = allowEdit;
                this.onChanged = onChanged;
                this.useEndIcon = useEndIcon;
                this.Key = key;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<IComponentHook>>(index);
                builder.SetKey(Key);
                builder.AddAttribute(index + 1, "RenderFn", new JobIconButtonRenderer(jobId, locationId, label, variant, color, icon, size, vertical, allowEdit, onChanged, useEndIcon));
                builder.AddAttribute(index + 2, "IsStatic", true);
                builder.CloseComponent();
                // Uses index, index + 1 and index + 2, so the next free sequence number is index +
                // 3.
                return index + 3;
            }
        }
    }
}
