/*
 * Places one Blazor component into a render tree, built from a status target and optional size,
 * variant, label and change-callback settings captured by RCStateRenderer. Invoke opens a
 * DIComponent that resolves RCStateApi, a share store, a component hook and the MudBlazor dialog
 * service. It keys that component by the target and hands it an RCStateRenderFn built from the
 * same five captured values.
 */
namespace RenderFragments
{
    internal static partial class DialogFragmentFactory
    {
        [global::System.Serializable()]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class RCStateRenderer
        {
            /// <summary>
            /// Used both as the component key and as the target given to the render function.
            /// </summary>
            public global::LanriNor.Share.RCStateTarget rcStateTarget;

            public global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.Size> size;

            public global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.Variant> variant;

            public global::Microsoft.FSharp.Core.FSharpOption<bool> noLabel;

            public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<short, global::Microsoft.FSharp.Core.Unit>> onStateChanged;

            /// <summary>
            /// The four option fields may be None; they are forwarded unchanged to RCStateRenderFn.
            /// </summary>
            public RCStateRenderer(global::LanriNor.Share.RCStateTarget rcStateTarget, global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.Size> size, global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.Variant> variant, global::Microsoft.FSharp.Core.FSharpOption<bool> noLabel, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<short, global::Microsoft.FSharp.Core.Unit>> onStateChanged)
            {
                this.rcStateTarget = rcStateTarget;
                this.size = size;
                this.variant = variant;
                this.noLabel = noLabel;
                this.onStateChanged = onStateChanged;
            }
            /// <summary>
            /// Writes three sequence numbers and returns the next free one: for index 10, the
            /// component opens at 10, its attributes take 11 and 12, and 13 is returned.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<global::Fun.Blazor.DIComponent<global::System.Tuple<global::LanriNor.Client.Components.RCStateApi, global::Fun.Blazor.IShareStore, global::Fun.Blazor.IComponentHook, global::MudBlazor.IDialogService>>>(index);
                // Keying by target makes Blazor rebuild the component, not reuse it, when the
                // target changes.
                builder.SetKey(rcStateTarget);
                int num = index + 1;
                builder.AddAttribute(num, "RenderFn", new global::RenderFragments.DialogFragmentFactory.RCStateRenderFn(rcStateTarget, size, variant, noLabel, onStateChanged));
                int num2 = num + 1;
                builder.AddAttribute(num2, "IsStatic", true);
                int result = num2 + 1;
                // Must pair with the OpenComponent above, or the render tree is left unbalanced.
                builder.CloseComponent();
                return result;
            }
        }
    }
}
