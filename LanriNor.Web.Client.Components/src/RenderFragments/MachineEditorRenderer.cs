/*
 * Edits a machine's name and remark in a dialog and saves them through the machines API.
 * MachineDIComponent renders a DIComponent that resolves the shared store and the API and hands
 * them to MachineFormFactory. That factory creates one changeable value for the name and one for
 * the remark, and builds the fields and Cancel/Save actions as adaptive fragments over those
 * values. Typing writes back through SetStringAction, which re-renders the fields and updates
 * Save's disabled state. DialogDIComponent renders a button through EditButtonFactory, and each
 * click shows the editor in a dialog.
 */
using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Components.Machine;
using LanriNor.Client.Share;
using LanriNor.Share.Machine;
using static Fun.Blazor.Utils.Internal;

namespace RenderFragments
{
    /// <summary>
    /// The machine editor's closures (missing from the first commit; written from MachineEditor's
    /// Dialog and Btn and the machine dialog that uses them): a dialog with the machine's name and
    /// remark that saves through the machines API (Nr 0 adds a machine, another Nr updates it),
    /// and the button that opens it.
    /// </summary>
    internal static class MachineEditorRenderer
    {
        internal sealed class TextFieldStep
        {
            public string label;
            public string value;
            public FSharpFunc<string, Unit> setValue;
            public bool required;

            public TextFieldStep(string label, string value, FSharpFunc<string, Unit> setValue, bool required)
            {
                this.label = label;
                this.value = value;
                this.setValue = setValue;
                this.required = required;
            }

            /// <summary>
            /// Uses sequence numbers index through index + 5 for the component and its five
            /// attributes.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudTextField<string>>(index);
                builder.AddAttribute(index + 1, "Label", label);
                builder.AddAttribute(index + 2, "Value", value);
                // Every change goes to setValue, which in this file is a SetStringAction writing
                // the shared cell. With Immediate set, the value updates on each input rather than
                // only when the field loses focus.
                builder.AddAttribute(index + 3, "ValueChanged", EventCallback.Factory.Create<string>(comp, new Action<string>(x => setValue.Invoke(x))));
                builder.AddAttribute(index + 4, "Required", required);
                builder.AddAttribute(index + 5, "Immediate", true);
                builder.CloseComponent();
                return index + 6;
            }
        }

        /// <summary>
        /// Writes the cell inside a transaction, because a ChangeableValue may only be changed
        /// within one. The adaptive fragments mapped over the cell recompute once the transaction
        /// ends.
        /// </summary>
        internal sealed class SetStringAction : FSharpFunc<string, Unit>
        {
            public ChangeableValue<string> cell;

            internal SetStringAction(ChangeableValue<string> cell)
            {
                this.cell = cell;
            }

            public override Unit Invoke(string x)
            {
                return TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(_ =>
                {
                    cell.Value = x;
                    return null;
                }));
            }
        }

        /// <summary>
        /// Reads the name and remark cells only when clicked, so the values saved are the ones
        /// present at that moment.
        /// </summary>
        internal sealed class SaveClickHandler
        {
            public MachineApi api;
            public int nr;
            public ChangeableValue<string> name;
            public ChangeableValue<string> rem;
            public FSharpFunc<Unit, Unit> onClose;
            public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

            public SaveClickHandler(MachineApi api, int nr, ChangeableValue<string> name, ChangeableValue<string> rem, FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<Unit, Unit>> onSaved)
            {
                this.api = api;
                this.nr = nr;
                this.name = name;
                this.rem = rem;
                this.onClose = onClose;
                this.onSaved = onSaved;
            }

            /// <summary>
            /// Posts a new machine or puts the edited one; on success the caller hears of it and
            /// the dialog closes. A failed save leaves the dialog open (the http helper reports the
            /// error).
            /// </summary>
            internal async Task Invoke(MouseEventArgs args)
            {
                // The remark goes as Some even when empty, as the machine list hands it on.
                var machine = new MachineCuo(nr, name.Value, FSharpOption<string>.Some(rem.Value));
                // Nr 0 posts to the collection. Any other Nr puts to that machine's path, so Nr 7
                // goes to /api/v1/Machines/7. Both calls return an int result.
                FSharpResult<int, AppHttpClientExtensions.HttpError> result = nr == 0
                    ? await api.http.Post<MachineCuo, int>("/api/v1/Machines", machine, null, null)
                    : await api.http.Put<MachineCuo, int>("/api/v1/Machines/" + nr, machine, null, null);
                // onSaved runs before onClose, so the caller can refresh before the dialog closes.
                // On a failed result neither one runs.
                if (result.IsOk)
                {
                    if (onSaved != null)
                    {
                        onSaved.Value.Invoke(null);
                    }
                    onClose.Invoke(null);
                }
            }
        }

        /// <summary>
        /// Builds the dialog once the DIComponent has resolved the shared store and the machine
        /// API.
        /// </summary>
        internal sealed class MachineFormFactory : FSharpFunc<Tuple<IShareStore, MachineApi>, Task<NodeRenderFragment>>
        {
            public FSharpFunc<Unit, Unit> onClose;
            public FSharpOption<MachineCuo> machine;
            public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

            internal MachineFormFactory(FSharpFunc<Unit, Unit> onClose, FSharpOption<MachineCuo> machine, FSharpOption<FSharpFunc<Unit, Unit>> onSaved)
            {
                this.onClose = onClose;
                this.machine = machine;
                this.onSaved = onSaved;
            }

            /// <summary>
            /// The fields start from the given machine (empty for a new one); Save stays disabled
            /// while the name is empty.
            /// </summary>
            public override Task<NodeRenderFragment> Invoke(Tuple<IShareStore, MachineApi> deps)
            {
                IShareStore store = deps.Item1;
                MachineApi api = deps.Item2;
                Fun.Blazor.I18n.I18n i18n = ShareStore.GetI18n(store).Value;
                // A missing machine gives Nr 0, and both cells start empty. A machine whose remark
                // is None starts with an empty remark.
                int nr = machine == null ? 0 : machine.Value.Nr;
                var name = new ChangeableValue<string>(machine == null ? "" : machine.Value.Name);
                var rem = new ChangeableValue<string>(machine == null ? "" : Operators.DefaultArg(machine.Value.Rem, ""));
                string title = i18n.tran("WTT.frmRoleRights.lblMachines", Array.Empty<object>());
                string nameLabel = i18n.tran("Common.Name", Array.Empty<object>());
                string remLabel = i18n.tran("Common.Remark", Array.Empty<object>());
                string saveText = i18n.tran("Common.BtnSave", Array.Empty<object>());
                string cancelText = i18n.tran("Common.BtnCancel", Array.Empty<object>());

                // The field is rebuilt whenever the name cell changes. Because the field writes
                // into that same cell, each keystroke re-renders it with the new value.
                NodeRenderFragment nameField = DslAdaptive.adapt.Run(AValModule.map<string, NodeRenderFragment>(
                    FuncConvert.FromFunc<string, NodeRenderFragment>(n => new NodeRenderFragment(new TextFieldStep(nameLabel, n, new SetStringAction(name), true).Invoke)), name));
                NodeRenderFragment remField = DslAdaptive.adapt.Run(AValModule.map<string, NodeRenderFragment>(
                    FuncConvert.FromFunc<string, NodeRenderFragment>(r => new NodeRenderFragment(new TextFieldStep(remLabel, r, new SetStringAction(rem), false).Invoke)), rem));
                // The remark field starts at the index the name field returned, so the two fields
                // never share a sequence number.
                NodeRenderFragment fields = new NodeRenderFragment((comp, builder, index) => remField.Invoke(comp, builder, nameField.Invoke(comp, builder, index)));

                // The actions depend on the name cell, so Save's disabled flag is recomputed as
                // the user types. A name made only of spaces, such as "  ", also keeps Save
                // disabled.
                NodeRenderFragment actions = DslAdaptive.adapt.Run(AValModule.map<string, NodeRenderFragment>(
                    FuncConvert.FromFunc<string, NodeRenderFragment>(n => new NodeRenderFragment((comp, builder, index) =>
                    {
                        builder.OpenComponent<MudButton>(index);
                        // Cancel only closes the dialog. The edited values are dropped with the
                        // cells and are never sent.
                        builder.AddAttribute(index + 1, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(_ => onClose.Invoke(null))));
                        builder.AddAttribute(index + 2, "ChildContent", (RenderFragment)(tb => tb.AddContent(0, cancelText)));
                        builder.CloseComponent();
                        builder.OpenComponent<MudButton>(index + 3);
                        builder.AddAttribute(index + 4, "Color", Color.Primary);
                        builder.AddAttribute(index + 5, "Variant", Variant.Filled);
                        builder.AddAttribute(index + 6, "Disabled", string.IsNullOrWhiteSpace(n));
                        // Every render builds a new handler over the same cells, nr and callbacks.
                        builder.AddAttribute(index + 7, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Func<MouseEventArgs, Task>(new SaveClickHandler(api, nr, name, rem, onClose, onSaved).Invoke)));
                        builder.AddAttribute(index + 8, "ChildContent", (RenderFragment)(tb => tb.AddContent(0, saveText)));
                        builder.CloseComponent();
                        // Uses nine sequence numbers: three for Cancel and six for Save.
                        return index + 9;
                    })), name));

                // The result is already complete, so the task is returned finished. The title,
                // fields and actions each render into their own RenderFragment, which is why the
                // fields and actions start at sequence number 0.
                return Task.FromResult(new NodeRenderFragment((comp, builder, index) =>
                {
                    builder.OpenComponent<MudDialog>(index);
                    builder.AddAttribute(index + 1, "TitleContent", (RenderFragment)(tb => tb.AddContent(0, title)));
                    builder.AddAttribute(index + 2, "DialogContent", (RenderFragment)(tb => fields.Invoke(comp, tb, 0)));
                    builder.AddAttribute(index + 3, "DialogActions", (RenderFragment)(tb => actions.Invoke(comp, tb, 0)));
                    builder.CloseComponent();
                    return index + 4;
                }));
            }
        }

        /// <summary>
        /// Asks the DIComponent for the shared store and the machine API and hands them to the form
        /// factory. IsStatic is set to true here.
        /// </summary>
        internal sealed class MachineDIComponent
        {
            public FSharpFunc<Unit, Unit> onClose;
            public FSharpOption<MachineCuo> machine;
            public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

            public MachineDIComponent(FSharpFunc<Unit, Unit> onClose, FSharpOption<MachineCuo> machine, FSharpOption<FSharpFunc<Unit, Unit>> onSaved)
            {
                this.onClose = onClose;
                this.machine = machine;
                this.onSaved = onSaved;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<Tuple<IShareStore, MachineApi>>>(index);
                builder.AddAttribute(index + 1, "RenderFn", new MachineFormFactory(onClose, machine, onSaved));
                builder.AddAttribute(index + 2, "IsStatic", true);
                builder.CloseComponent();
                return index + 3;
            }
        }

        internal sealed class EditButtonFactory : FSharpFunc<IDialogService, Task<NodeRenderFragment>>
        {
            public FSharpOption<MachineCuo> machine;
            public FSharpOption<FSharpFunc<Unit, Unit>> onChanged;
            public FSharpOption<string> icon;
            public FSharpOption<Size> size;
            public FSharpOption<Variant> variant;
            public FSharpOption<Color> color;

            internal EditButtonFactory(FSharpOption<MachineCuo> machine, FSharpOption<FSharpFunc<Unit, Unit>> onChanged, FSharpOption<string> icon, FSharpOption<Size> size, FSharpOption<Variant> variant, FSharpOption<Color> color)
            {
                this.machine = machine;
                this.onChanged = onChanged;
                this.icon = icon;
                this.size = size;
                this.variant = variant;
                this.color = color;
            }

            /// <summary>An icon button (Edit unless another icon is given) that opens the editor.</summary>
            public override Task<NodeRenderFragment> Invoke(IDialogService dialog)
            {
                // The editor is built from each dialog's own Close, so the editor closes the
                // dialog it is shown in. onChanged becomes the editor's onSaved callback.
                FSharpFunc<Dialogs.FunDialogProps, NodeRenderFragment> editor = FuncConvert.FromFunc<Dialogs.FunDialogProps, NodeRenderFragment>(props =>
                    MachineEditor.Dialog(props.Close, machine, onChanged));
                return Task.FromResult(new NodeRenderFragment((comp, builder, index) =>
                {
                    builder.OpenComponent<MudIconButton>(index);
                    // An unset icon, size, variant or color falls back to the Edit icon, Small,
                    // Text and Default respectively.
                    builder.AddAttribute(index + 1, "Icon", Operators.DefaultArg(icon, Icons.Material.Filled.Edit));
                    builder.AddAttribute(index + 2, "Size", Operators.DefaultArg(size, Size.Small));
                    builder.AddAttribute(index + 3, "Variant", Operators.DefaultArg(variant, Variant.Text));
                    builder.AddAttribute(index + 4, "Color", Operators.DefaultArg(color, Color.Default));
                    // Every click opens a new dialog that closes on Escape and fills a small
                    // maximum width.
                    builder.AddAttribute(index + 5, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(_ =>
                        Dialogs.ShowFunDialog(dialog, new DialogOptions { CloseOnEscapeKey = true, MaxWidth = MaxWidth.Small, FullWidth = true }, editor))));
                    builder.CloseComponent();
                    // The icon button and its five attributes use index through index + 5.
                    return index + 6;
                }));
            }
        }

        /// <summary>
        /// The button factory is created once here and the same instance is handed to the
        /// DIComponent on every render, with IsStatic false.
        /// </summary>
        internal sealed class DialogDIComponent
        {
            public EditButtonFactory renderFn;

            public DialogDIComponent(FSharpOption<MachineCuo> machine, FSharpOption<FSharpFunc<Unit, Unit>> onChanged, FSharpOption<string> icon, FSharpOption<Size> size, FSharpOption<Variant> variant, FSharpOption<Color> color)
            {
                renderFn = new EditButtonFactory(machine, onChanged, icon, size, variant, color);
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<IDialogService>>(index);
                builder.AddAttribute(index + 1, "RenderFn", renderFn);
                builder.AddAttribute(index + 2, "IsStatic", false);
                builder.CloseComponent();
                return index + 3;
            }
        }
    }
}
