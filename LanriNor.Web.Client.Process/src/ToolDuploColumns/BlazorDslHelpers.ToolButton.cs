/*
 * Renders a tool button as a keyed DIComponent whose render function builds a MudBlazor-style icon
 * button. ToolButtonComponent stores fifteen optional settings and, when invoked, passes them
 * unchanged to an IconButtonHook. That hook receives an IComponentHook from the DIComponent and
 * produces the button. The button's click handler, ShowToolDuploDialogHandler, is built from the
 * tool and target identifiers, the save and close callbacks, the title postfix and that hook.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using Microsoft.Extensions.DependencyInjection;
using Blazored.LocalStorage;
using Fun.Blazor;
using FSharp.Data.Adaptive;
using static LanriNor.Client.Share.BasicControls;

namespace ToolDuploColumns
{
    internal static partial class BlazorDslHelpers
    {
        /// <summary>
        /// Holds every button setting as an FSharpOption, so an unset value is None rather than a
        /// default. None of these settings is read here; they are forwarded to IconButtonHook.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class ToolButtonComponent
        {
            public FSharpOption<int> toolNr;

            public FSharpOption<int> toolDuploId;

            public FSharpOption<FSharpFunc<int, Unit>> onSaved;

            public FSharpOption<FSharpFunc<Unit, Unit>> onClose;

            public FSharpOption<int> targetPlaceId;

            public FSharpOption<int> targetLocationId;

            public FSharpOption<string> titlePostfix;

            public FSharpOption<string> icon;

            public FSharpOption<bool> noIcon;

            public FSharpOption<string> label;

            public FSharpOption<Variant> variant;

            public FSharpOption<bool> vertical;

            public FSharpOption<Color> color;

            public FSharpOption<bool> disabled;

            public FSharpOption<Size> size;

            public ToolButtonComponent(FSharpOption<int> toolNr, FSharpOption<int> toolDuploId, FSharpOption<FSharpFunc<int, Unit>> onSaved, FSharpOption<FSharpFunc<Unit, Unit>> onClose, FSharpOption<int> targetPlaceId, FSharpOption<int> targetLocationId, FSharpOption<string> titlePostfix, FSharpOption<string> icon, FSharpOption<bool> noIcon, FSharpOption<string> label, FSharpOption<Variant> variant, FSharpOption<bool> vertical, FSharpOption<Color> color, FSharpOption<bool> disabled, FSharpOption<Size> size)
            {
                this.toolNr = toolNr;
                this.toolDuploId = toolDuploId;
                this.onSaved = onSaved;
                this.onClose = onClose;
                this.targetPlaceId = targetPlaceId;
                this.targetLocationId = targetLocationId;
                this.titlePostfix = titlePostfix;
                this.icon = icon;
                this.noIcon = noIcon;
                this.label = label;
                this.variant = variant;
                this.vertical = vertical;
                this.color = color;
                this.disabled = disabled;
                this.size = size;
            }

            /// <summary>
            /// Writes one DIComponent frame starting at sequence number index and returns the next
            /// free number for the caller. Example: with index 5, the component opens at 5 and the
            /// keyed renderer starts at 6. If it returns 7, RenderFn goes at 7 and IsStatic at 8,
            /// and the method returns 9.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<IComponentHook>>(index);
                int num = index + 1;
                // A new GUID makes the key differ on every call. Blazor's diff therefore never
                // matches this component to the previous render's instance.
                AttrRenderFragment attrRenderFragment = new BlazorDslHelpers.KeyedRenderer(new StringBuilder("DIComponent-").Append(System.Guid.NewGuid()).ToString()).Invoke;
                int num2 = attrRenderFragment(comp, builder, num);
                // Passes the stored settings in the same order the constructor received them, so
                // RenderFn sees the same values this component was built with.
                builder.AddAttribute(num2, "RenderFn", new BlazorDslHelpers.IconButtonHook(toolNr, toolDuploId, onSaved, onClose, targetPlaceId, targetLocationId, titlePostfix, icon, noIcon, label, variant, vertical, color, disabled, size));
                int num3 = num2 + 1;
                // IsStatic is set to false so the DIComponent is not marked static.
                builder.AddAttribute(num3, "IsStatic", false);
                int result = num3 + 1;
                builder.CloseComponent();
                return result;
            }
        }

        internal sealed partial class IconButtonHook : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
        {
            /// <summary>
            /// Captures the same settings as ToolButtonComponent so the render function can run
            /// later, when the DIComponent supplies its hook.
            /// </summary>
            [DebuggerNonUserCode]
            internal IconButtonHook(FSharpOption<int> toolNr, FSharpOption<int> toolDuploId, FSharpOption<FSharpFunc<int, Unit>> onSaved, FSharpOption<FSharpFunc<Unit, Unit>> onClose, FSharpOption<int> targetPlaceId, FSharpOption<int> targetLocationId, FSharpOption<string> titlePostfix, FSharpOption<string> icon, FSharpOption<bool> noIcon, FSharpOption<string> label, FSharpOption<Variant> variant, FSharpOption<bool> vertical, FSharpOption<Color> color, FSharpOption<bool> disabled, FSharpOption<Size> size)
            {
                this.toolNr = toolNr;
                this.toolDuploId = toolDuploId;
                this.onSaved = onSaved;
                this.onClose = onClose;
                this.targetPlaceId = targetPlaceId;
                this.targetLocationId = targetLocationId;
                this.titlePostfix = titlePostfix;
                this.icon = icon;
                this.noIcon = noIcon;
                this.label = label;
                this.variant = variant;
                this.vertical = vertical;
                this.color = color;
                this.disabled = disabled;
                this.size = size;
            }

            /// <summary>
            /// Builds the button synchronously and wraps it in a completed task, since nothing here
            /// awaits.
            /// </summary>
            public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
            {
                // Icon is always passed as Some. When no icon was given, the fixed SVG path markup
                // below is used, and noIcon is forwarded separately. The hook is captured by the
                // click handler rather than used during rendering.
                return Task.FromResult(IconButton.Create(new BlazorDslHelpers.ShowToolDuploDialogHandler(toolNr, toolDuploId, onSaved, onClose, targetPlaceId, targetLocationId, titlePostfix, hook), label, variant, color, FSharpOption<string>.Some(Operators.DefaultArg(icon, "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M22 18v-2H8V4h2L7 1 4 4h2v2H2v2h4v8c0 1.1.9 2 2 2h8v2h-2l3 3 3-3h-2v-2h4zM10 8h6v6h2V8c0-1.1-.9-2-2-2h-6v2z\"/>")), size, vertical, disabled, noIcon, null));
            }
        }
    }
}
