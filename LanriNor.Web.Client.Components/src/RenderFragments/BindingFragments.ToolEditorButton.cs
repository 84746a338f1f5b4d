/*
 * Builds the render fragment for a tool editor button that opens a dialog.
 * ToolEditorButtonRenderer writes a DIComponent for IDialogService into the render tree and gives
 * it ToolEditorButtonFactory as its render function. The factory receives the resolved dialog
 * service and returns an icon button whose click handler is ToolEditorDialogOpener. The opener
 * shows a dialog whose content is DialogPropsHandler, and that handler finally builds
 * ToolListToolEditor.Dialog. The tool list number, tool number and optional onSave callback are
 * copied unchanged from each closure to the next, so all four classes carry the same three values.
 */
namespace RenderFragments {

    internal static partial class BindingFragments {
        internal sealed partial class DialogPropsHandler :
          global::Microsoft.FSharp.Core.FSharpFunc<LanriNor.Client.Share.Dialogs.FunDialogProps, Fun.Blazor.NodeRenderFragment> {

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal DialogPropsHandler(int toolListNr, int toolListToolNr, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSave)
                :
              base() {
                this.toolListNr = toolListNr;
                this.toolListToolNr = toolListToolNr;
                this.onSave = onSave;
            }

            /// <summary>
            /// Runs when the dialog content is rendered and hands the editor the captured numbers
            /// and onSave together with ctx.Close from the dialog props.
            /// </summary>
            public override global::Fun.Blazor.NodeRenderFragment Invoke(
              global::LanriNor.Client.Share.Dialogs.FunDialogProps ctx) {
                return global::LanriNor.Client.Components.ToolList.ToolListToolEditor.Dialog(
                  toolListNr, toolListToolNr, ctx.Close, onSave);
            }
        }

        [global::System.Serializable]
        internal sealed class ToolEditorDialogOpener :
          global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit,
            global::Microsoft.FSharp.Core.Unit> {
            public int toolListNr;
            public int toolListToolNr;
            public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSave;
            /// <summary>
            /// Dialog service taken from the factory's argument; it is used only when the button is
            /// clicked.
            /// </summary>
            public global::MudBlazor.IDialogService dialog;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ToolEditorDialogOpener(int toolListNr, int toolListToolNr, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSave, global::MudBlazor.IDialogService dialog)
                :
              base() {
                this.toolListNr = toolListNr;
                this.toolListToolNr = toolListToolNr;
                this.onSave = onSave;
                this.dialog = dialog;
            }

            /// <summary>
            /// Runs on every button click, and each click shows a new dialog; nothing is awaited
            /// here.
            /// </summary>
            public override global::Microsoft.FSharp.Core.Unit Invoke(
              global::Microsoft.FSharp.Core.Unit unitVar0) {
                global::MudBlazor.IDialogService dialogService = this.dialog;
                var dialogOptions = new MudBlazor.DialogOptions();
                // Backdrop clicks do not close the dialog, and the dialog takes the full available
                // width up to the medium limit.
                dialogOptions .BackdropClick = false;
                dialogOptions.MaxWidth=MudBlazor.MaxWidth.Medium;
                dialogOptions.FullWidth=true;
                LanriNor.Client.Share.Dialogs.ShowFunDialog(
                  dialogService,
                  dialogOptions,
                  new global::RenderFragments.BindingFragments.DialogPropsHandler(toolListNr, toolListToolNr, onSave));
                // F# represents the unit value as null, so returning null is the ordinary unit
                // result.
                return null;
            }
        }

        [global::System.Serializable]
        internal sealed class ToolEditorButtonFactory :
          global::Microsoft.FSharp.Core.FSharpFunc<global::MudBlazor.IDialogService,
            global::System.Threading.Tasks.Task<global::Fun.Blazor.NodeRenderFragment>> {
            public int toolListNr;
            public int toolListToolNr;
            public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSave;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ToolEditorButtonFactory(int toolListNr, int toolListToolNr, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSave)
                :
              base() {
                this.toolListNr = toolListNr;
                this.toolListToolNr = toolListToolNr;
                this.onSave = onSave;
            }

            /// <summary>
            /// The button is built synchronously, so the returned task has already completed.
            /// </summary>
            public override global::System.Threading.Tasks.Task<global::Fun.Blazor.NodeRenderFragment> Invoke(
              global::MudBlazor.IDialogService dialog) {

                // Apart from the click opener and the SVG path markup for the icon, every argument
                // of IconButton.Create is passed as null.
                return global::System.Threading.Tasks.Task.FromResult<global::Fun.Blazor.NodeRenderFragment>(
                  LanriNor.Client.Share.BasicControls.IconButton.Create(
                      new global::RenderFragments.BindingFragments.ToolEditorDialogOpener(toolListNr, toolListToolNr, onSave,
                        dialog), null, null, null, global::Microsoft.FSharp.Core.FSharpOption<string>.Some(
                    "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M14.06 9.02l.92.92L5.92 19H5v-.92l9.06-9.06M17.66 3c-.25 0-.51.1-.7.29l-1.83 1.83 3.75 3.75 1.83-1.83c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.2-.2-.45-.29-.71-.29zm-3.6 3.19L3 17.25V21h3.75L17.81 9.94l-3.75-3.75z\"/>"),
                    null, null, null, null, null));
            }
        }

        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto
          , CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ToolEditorButtonRenderer {
            public int toolListNr;
            public int toolListToolNr;
            public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSave;

            /// <summary>
            /// Used as the component's render key; the tuple is compared by value, so a new tuple
            /// holding the same two numbers counts as the same key.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Tuple<int, int> RenderKey;

            public ToolEditorButtonRenderer(int toolListNr, int toolListToolNr, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSave, global::System.Tuple<int, int> renderKey) {
                this.toolListNr = toolListNr;
                this.toolListToolNr = toolListToolNr;
                this.onSave = onSave;
                this.RenderKey = renderKey;
            }

            /// <summary>
            /// Emits one component on consecutive sequence numbers starting at i and returns the
            /// next free number. With i = 0, the component opens at 0, RenderFn is added at 1 and
            /// IsStatic at 2, and 3 is returned for the caller's next frame.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp,
              global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder b, int i) {
                b.OpenComponent<global::Fun.Blazor.DIComponent<global::MudBlazor.IDialogService>>(i);
                int tuple = default;
                i++;
                // Keys the component by RenderKey, so a changed key makes Blazor replace the
                // component instance instead of reusing it.
                b.SetKey((object)RenderKey);
                int num = i;
                // A new factory is created on every render; it carries the three captured values
                // but not the dialog service, which the DIComponent supplies when it calls the
                // factory.
                b.AddAttribute(num, "RenderFn", (object)new global::RenderFragments.BindingFragments.ToolEditorButtonFactory(toolListNr, toolListToolNr, onSave));
                i = num + 1;
                b.AddAttribute(i, "IsStatic", (object)true);
                tuple = i + 1;
                // Closes the component before returning, so the caller can continue its own frames
                // at the returned sequence number.
                b.CloseComponent();
                return tuple;
            }
        }
    }
}
