/*
 * Builds a MudBlazor edit form for a SupplierCuo value: seven text fields bound to an adaptive
 * form, then a right-aligned row with cancel and save buttons. supplierForm gives the renderer a
 * SupplierFormHost, which mounts a DIComponent keyed by the supplier. Its RenderFn,
 * SupplierFormTask, gets the translator and the adaptive form from the hook and returns
 * SupplierFormContext, which renders FormContext (the fields) and then SupplierFormState (the
 * buttons). Each field and button is a chain of AValModule.bind calls ending in a constant
 * fragment, so a change to a field, the errors, the change flag or the saving flag re-runs only
 * the steps after that input.
 */
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Result;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LanriNor.Client.Share;
using LanriNor.Share.Logistics;
using LanriNor.Share;

namespace LanriNor.Client.Logistics.Supplier
{
    [AutoOpen]
    public static partial class SupplierForm
    {
        /// <summary>
        /// Converts the text box's string into the F# option the form stores. null becomes None,
        /// because F# represents None as null, and any other string becomes Some. An empty string
        /// therefore stays Some("") rather than None.
        /// </summary>
        internal static FSharpOption<string> ToOption(string value)
        {
            if (value == null)
                return null;
            else
                return FSharpOption<string>.Some(value);
        }

        /// <summary>
        /// Renders one MudTextField&lt;string&gt; for an optional string property. binding pairs
        /// the current value with its setter, and errors holds that property's validation messages.
        /// Attributes are added by a chain of AttrRenderFragment closures; each calls the previous
        /// closure and writes one attribute at the number it returns. Traced from index n: the
        /// component opens at n, then Label n+1, Value n+2, ValueChanged n+3, Lines n+4, ReadOnly
        /// n+5, Error n+6, ErrorText n+7, and n+8 is returned as the next free number.
        /// </summary>
        internal static Fun.Blazor.NodeRenderFragment optionStringField(
          bool isDisabled
        , string label
        , Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>> binding
        , IEnumerable<string> errors
        , int lines
        )
        {
            // The tuple is split outside the render closure, so every closure below captures only
            // the plain value and the setter.
            FSharpFunc<FSharpOption<string>, Unit> setF = binding.Item2;
            FSharpOption<string> valueOpt = binding.Item1;

            return new NodeRenderFragment((comp, builder, index) =>
            {
                builder.OpenComponent<MudTextField<string>>(index);
                int index2 = index + 1;

                // None is shown as an empty text box. The stored option is not touched until the
                // user edits the text.
                string value22 = Microsoft.FSharp.Core.Operators.DefaultArg(valueOpt, "");
                // First link of the chain: writes Label and Value and returns the number after
                // them, which the next link starts from.
                AttrRenderFragment render22 = new AttrRenderFragment((comp, builder, index) =>
                {
                    builder.AddAttribute(index, "Label", label);
                    int res;
                    int index2 = index + 1;

                    builder.AddAttribute(index2, "Value", value22);
                    res = index2 + 1;
                    return res;
                });

                AttrRenderFragment mudTextField3;

                // Wraps the option setter so that each string from the text box passes through
                // ToOption before it reaches the form.
                FSharpFunc<string, Unit> fn = new OptionSetter(setF);
                mudTextField3 = new Fun.Blazor.AttrRenderFragment((comp, builder, index) =>
                {
                    int res;
                    int index2 = render22(comp, builder, index);
                    // Creating the EventCallback with comp as receiver makes Blazor re-render that
                    // component after the setter runs. StringCallbackInvoker supplies the
                    // Action<string> the factory needs.
                    builder.AddAttribute(index2, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(comp, new Action<string>(new StringCallbackInvoker(fn).Invoke)));
                    res = index2 + 1;
                    return res;
                });
                AttrRenderFragment mudTextField4;
                // The callers in this class pass 5 for address, text and remark, and 1 for tel,
                // fax and email.
                int lines2 = lines;

                mudTextField4 = new AttrRenderFragment((comp, builder, index) =>
                {
                    int res;
                    int index2 = mudTextField3(comp, builder, index);

                    builder.AddAttribute(index2, "Lines", lines2);
                    res = index2 + 1;
                    return res;
                });
                AttrRenderFragment mudTextField5;
                AttrRenderFragment readOnly;
                bool isDisabled2 = isDisabled;

                readOnly = new AttrRenderFragment((comp, builder, index) =>
                {
                    int res;
                    int index2 = mudTextField4(comp, builder, index);
                    
                    // isDisabled is applied as MudBlazor's ReadOnly, so the value stays visible
                    // but cannot be edited.
                    builder.AddAttribute(index2, "ReadOnly", isDisabled2);
                    res = index2 + 1;
                    return res;
                });
                AttrRenderFragment hasError;
                // Error is true when at least one message exists. An empty sequence leaves the
                // field unmarked.
                bool x = !SeqModule.IsEmpty(errors);

                hasError = new AttrRenderFragment((comp, builder, index) =>
                {
                    int res;
                    int index2 = readOnly(comp, builder, index);

                    builder.AddAttribute(index2, "Error", x);
                    res = index2 + 1;
                    return res;
                });
                // Messages are joined with ", ". For example, ["a", "b"] gives "a, b", and no
                // messages gives an empty ErrorText.
                string value3 = StringModule.Concat(", ", errors);
                mudTextField5 = new Fun.Blazor.AttrRenderFragment((comp, builder, index) =>
                {
                    int res;
                    int index2 = hasError(comp, builder, index);

                    builder.AddAttribute(index2, "ErrorText", value3);
                    res = index2 + 1;
                    return res;
                });
                // The chain starts at index + 1 because index was taken by OpenComponent. The
                // returned index + 8 is read before CloseComponent, which uses no sequence number.
                int res = mudTextField5(comp, builder, index2);

                builder.CloseComponent();
                return res;
            });
        }

        /// <summary>
        /// Public entry point. The returned fragment mounts the hook-driven component set up in
        /// SupplierFormHost.
        /// </summary>
        public static Fun.Blazor.NodeRenderFragment supplierForm(bool isDisabled, SupplierCuo supplier)
        {
            return new NodeRenderFragment(new SupplierFormHost(isDisabled, supplier).Invoke);
        }

        /// <summary>
        /// F# function adapter from a string to the form's option setter. optionStringField uses it
        /// as the ValueChanged target.
        /// </summary>
        internal sealed class OptionSetter : FSharpFunc<string, Unit>
        {
            private readonly FSharpFunc<FSharpOption<string>, Unit> setF;

            internal OptionSetter(FSharpFunc<FSharpOption<string>, Unit> setF)
            {
                this.setF = setF;
            }

            public override Unit Invoke(string x)
            {
                // Every edit goes through ToOption, so the form never receives a raw string from
                // an optional field.
                return setF.Invoke(SupplierForm.ToOption(x));
            }
        }

        /// <summary>
        /// Holds an F# callback so that its Invoke method can be passed as an Action&lt;string&gt;
        /// delegate to EventCallback.Factory.
        /// </summary>
        internal sealed class StringCallbackInvoker
        {
            private readonly FSharpFunc<string, Unit> Callback;

            public StringCallbackInvoker(FSharpFunc<string, Unit> callback)
            {
                this.Callback = callback;
            }

            internal void Invoke(string value)
            {
                Callback.Invoke(value);
            }
        }

        /// <summary>
        /// Same adapter as StringCallbackInvoker, used by the caption field, whose setter takes the
        /// string unchanged with no option conversion.
        /// </summary>
        internal sealed class ValueChangedInvoker
        {
            private readonly FSharpFunc<string, Unit> Callback;

            public ValueChangedInvoker(FSharpFunc<string, Unit> callback)
            {
                this.Callback = callback;
            }

            internal void Invoke(string value)
            {
                Callback.Invoke(value);
            }
        }

        /// <summary>
        /// Bind target for the caption field. The form supplies ((value, setter), errors), and the
        /// result is a constant adaptive value, so a new fragment is built only when that input
        /// changes. Unlike the other fields, the caption holds a plain string and is marked
        /// Required with a translated RequiredError text.
        /// </summary>
        internal sealed class AdaptiveCaptionField : FSharpFunc<Tuple<Tuple<string, FSharpFunc<string, Unit>>, FSharpList<string>>, IAdaptiveValue<NodeRenderFragment>>
        {
            private readonly bool isDisabled;
            private readonly I18n i18n;

            internal AdaptiveCaptionField(bool isDisabled, I18n i18n)
            {
                this.isDisabled = isDisabled;
                this.i18n = i18n;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<Tuple<string, FSharpFunc<string, Unit>>, FSharpList<string>> binding)
            {
                FSharpList<string> errors = binding.Item2;
                Tuple<string, FSharpFunc<string, Unit>> item = binding.Item1;
                bool isReadOnly = isDisabled;

                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment((comp, builder, index) =>
                {
                    builder.OpenComponent<MudTextField<string>>(index);
                    int index2 = index + 1;
                    // The label and required-error texts are translated inside the render closure,
                    // on every render of this fragment, not once per binding.
                    string label = i18n.tran("WT.Address.cmtCaption");
                    string value = item.Item1;
                    FSharpFunc<string, Unit> setX = item.Item2;
                    bool x = !SeqModule.IsEmpty(errors);
                    string errorText = StringModule.Concat(", ", errors);
                    string requiredError = i18n.tran("Validation.Required");

                    // Sequence numbers run from the component at index, through Label at index +
                    // 1, to RequiredError at index + 8. index + 9 is returned.
                    builder.AddAttribute(index2, "Label", label);
                    builder.AddAttribute(index2 + 1, "Value", value);
                    // The setter gets the text box string as it is; no ToOption conversion happens
                    // here.
                    builder.AddAttribute(index2 + 2, "ValueChanged", EventCallback.Factory.Create<string>(comp, new Action<string>(new ValueChangedInvoker(setX).Invoke)));
                    builder.AddAttribute(index2 + 3, "ReadOnly", isReadOnly);
                    builder.AddAttribute(index2 + 4, "Error", x);
                    builder.AddAttribute(index2 + 5, "ErrorText", errorText);
                    builder.AddAttribute(index2 + 6, "Required", true);
                    builder.AddAttribute(index2 + 7, "RequiredError", requiredError);
                    int res = index2 + 8;
                    builder.CloseComponent();
                    return res;
                }));
            }
        }

        /// <summary>
        /// Bind target for the address property: a five-line optional text box, rebuilt through
        /// optionStringField whenever the value or its errors change.
        /// </summary>
        internal sealed class AdaptiveAddressField : FSharpFunc<Tuple<Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>>, FSharpList<string>>, IAdaptiveValue<NodeRenderFragment>>
        {
            private readonly bool isDisabled;
            private readonly I18n i18n;

            internal AdaptiveAddressField(bool isDisabled, I18n i18n)
            {
                this.isDisabled = isDisabled;
                this.i18n = i18n;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>>, FSharpList<string>> binding)
            {
                return AValModule.constant<Fun.Blazor.NodeRenderFragment>(SupplierForm.optionStringField(isDisabled, i18n.tran("WT.Address.cmtAddress"), binding.Item1, binding.Item2, 5));
            }
        }

        /// <summary>
        /// Bind target for the tel property: a single-line optional text box built by
        /// optionStringField.
        /// </summary>
        internal sealed class AdaptiveTelField : FSharpFunc<Tuple<Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>>, FSharpList<string>>, IAdaptiveValue<NodeRenderFragment>>
        {
            private readonly bool isDisabled;
            private readonly I18n i18n;

            internal AdaptiveTelField(bool isDisabled, I18n i18n)
            {
                this.isDisabled = isDisabled;
                this.i18n = i18n;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>>, FSharpList<string>> binding)
            {
                return AValModule.constant<Fun.Blazor.NodeRenderFragment>(SupplierForm.optionStringField(isDisabled, i18n.tran("WT.Address.cmtTel"), binding.Item1, binding.Item2, 1));
            }
        }

        /// <summary>
        /// Bind target for the fax property: a single-line optional text box built by
        /// optionStringField.
        /// </summary>
        internal sealed class AdaptiveFaxField : FSharpFunc<Tuple<Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>>, FSharpList<string>>, IAdaptiveValue<NodeRenderFragment>>
        {
            private readonly bool isDisabled;
            private readonly I18n i18n;

            internal AdaptiveFaxField(bool isDisabled, I18n i18n)
            {
                this.isDisabled = isDisabled;
                this.i18n = i18n;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>>, FSharpList<string>> binding)
            {
                return AValModule.constant<Fun.Blazor.NodeRenderFragment>(SupplierForm.optionStringField(isDisabled, i18n.tran("WT.Address.cmtFax"), binding.Item1, binding.Item2, 1));
            }
        }

        /// <summary>
        /// Bind target for the email property: a single-line optional text box built by
        /// optionStringField.
        /// </summary>
        internal sealed class AdaptiveEmailField : FSharpFunc<Tuple<Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>>, FSharpList<string>>, IAdaptiveValue<NodeRenderFragment>>
        {
            private readonly bool isDisabled;
            private readonly I18n i18n;

            internal AdaptiveEmailField(bool isDisabled, I18n i18n)
            {
                this.isDisabled = isDisabled;
                this.i18n = i18n;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>>, FSharpList<string>> binding)
            {
                return AValModule.constant<Fun.Blazor.NodeRenderFragment>(SupplierForm.optionStringField(isDisabled, i18n.tran("WT.Address.cmtEMail"), binding.Item1, binding.Item2, 1));
            }
        }

        /// <summary>
        /// Renders the field fragments. Each entry selects one property with UseFieldWithErrors,
        /// binds it to its field class, and turns the adaptive fragment into a node with adapt.Run,
        /// so each field updates without rebuilding the others.
        /// </summary>
        internal sealed class FormContext
        {
            public bool isDisabled;
            public I18n i18n;
            public AdaptiveForm<SupplierCuo, string> supplierForm;

            public FormContext(bool isDisabled, I18n i18n, AdaptiveForm<SupplierCuo, string> supplierForm)
            {
                this.isDisabled = isDisabled;
                this.i18n = i18n;
                this.supplierForm = supplierForm;
            }

            /// <summary>The fields in form order: caption, address, tel, fax, email, text, remark.</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The array is built anew on each call, so every render of this fragment creates
                // fresh bindings over the same supplierForm.
                IEnumerable<NodeRenderFragment> fields = new NodeRenderFragment[]
                {
                    DslAdaptive.adapt.Run(AValModule.bind(new AdaptiveCaptionField(isDisabled, i18n), supplierForm.UseFieldWithErrors(x => x.Caption))),
                    DslAdaptive.adapt.Run(AValModule.bind(new AdaptiveAddressField(isDisabled, i18n), supplierForm.UseFieldWithErrors(x => x.Address))),
                    DslAdaptive.adapt.Run(AValModule.bind(new AdaptiveTelField(isDisabled, i18n), supplierForm.UseFieldWithErrors(x => x.Tel))),
                    DslAdaptive.adapt.Run(AValModule.bind(new AdaptiveFaxField(isDisabled, i18n), supplierForm.UseFieldWithErrors(x => x.Fax))),
                    DslAdaptive.adapt.Run(AValModule.bind(new AdaptiveEmailField(isDisabled, i18n), supplierForm.UseFieldWithErrors(x => x.Email))),
                    DslAdaptive.adapt.Run(AValModule.bind(new AdaptiveTextField(isDisabled, i18n), supplierForm.UseFieldWithErrors(x => x.Text))),
                    DslAdaptive.adapt.Run(AValModule.bind(new AdaptiveRemarkField(isDisabled, i18n), supplierForm.UseFieldWithErrors(x => x.Rem))),
                };
                // SupplierFormContext uses the returned number as the starting index of the button
                // row.
                return LanriNor.Client.Logistics.LoadingFragments.Sequence(fields, comp, builder, index);
            }
        }

        /// <summary>
        /// Bind target for the text property: a five-line optional text box built by
        /// optionStringField.
        /// </summary>
        internal sealed class AdaptiveTextField : FSharpFunc<Tuple<Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>>, FSharpList<string>>, IAdaptiveValue<NodeRenderFragment>>
        {
            private readonly bool isDisabled;
            private readonly I18n i18n;

            internal AdaptiveTextField(bool isDisabled, I18n i18n)
            {
                this.isDisabled = isDisabled;
                this.i18n = i18n;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>>, FSharpList<string>> binding)
            {
                return AValModule.constant<Fun.Blazor.NodeRenderFragment>(SupplierForm.optionStringField(isDisabled, i18n.tran("WT.Address.cmtText"), binding.Item1, binding.Item2, 5));
            }
        }

        /// <summary>
        /// Bind target for the remark property (selected as Rem): a five-line optional text box
        /// built by optionStringField.
        /// </summary>
        internal sealed class AdaptiveRemarkField : FSharpFunc<Tuple<Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>>, FSharpList<string>>, IAdaptiveValue<NodeRenderFragment>>
        {
            private readonly bool isDisabled;
            private readonly I18n i18n;

            internal AdaptiveRemarkField(bool isDisabled, I18n i18n)
            {
                this.isDisabled = isDisabled;
                this.i18n = i18n;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>>, FSharpList<string>> binding)
            {
                return AValModule.constant<Fun.Blazor.NodeRenderFragment>(SupplierForm.optionStringField(isDisabled, i18n.tran("WT.Address.cmtRem"), binding.Item1, binding.Item2, 5));
            }
        }

        /// <summary>
        /// Innermost step of the cancel button chain. isSaving is fixed when SaveStateBinder
        /// constructs this object, and hasChanges arrives from UseHasChanges.
        /// </summary>
        internal sealed class CancelButtonFactory : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
        {
            private readonly SupplierCuo supplier;
            private readonly I18n i18n;
            private readonly AdaptiveForm<SupplierCuo, string> supplierForm;
            private readonly bool isSaving;

            internal CancelButtonFactory(SupplierCuo supplier, I18n i18n, AdaptiveForm<SupplierCuo, string> supplierForm, bool isSaving)
            {
                this.supplier = supplier;
                this.i18n = i18n;
                this.supplierForm = supplierForm;
                this.isSaving = isSaving;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool hasChanges)
            {
                // Disabled when there is nothing to undo or a save is running. If hasChanges is
                // false, the result is true whatever isSaving is. If hasChanges is true and
                // isSaving is false, the result is false; that is the only enabled case.
                bool b = hasChanges ? isSaving : true;
                string _btnCancel_BtnName = i18n.tran("Common.BtnCancel");

                return AValModule.constant<Fun.Blazor.NodeRenderFragment>(new NodeRenderFragment((comp, builder, index) =>
                {
                    builder.OpenComponent<MudButton>(index);
                    builder.AddAttribute(index + 1, "Disabled", b);
                    // Cancel writes the supplier given to this form back into supplierForm,
                    // replacing the edited values.
                    builder.AddAttribute(index + 2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(_ => supplierForm.SetValue(supplier))));
                    // MudButton renders the label text through its own builder, so that sequence
                    // starts at 0.
                    builder.AddAttribute(index + 3, "ChildContent", new RenderFragment(tb => tb.AddContent(0, _btnCancel_BtnName)));
                    builder.CloseComponent();
                    // The component at index and three attributes at index + 1 to index + 3 leave
                    // index + 4 as the next number.
                    return index + 4;
                }));
            }
        }

        /// <summary>
        /// Receives the saving flag from Hooks.IsSavingState and nests a bind on UseHasChanges, so
        /// the cancel button is rebuilt when either flag changes.
        /// </summary>
        internal sealed class SaveStateBinder : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
        {
            private readonly SupplierCuo supplier;
            private readonly I18n i18n;
            private readonly AdaptiveForm<SupplierCuo, string> supplierForm;

            internal SaveStateBinder(SupplierCuo supplier, I18n i18n, AdaptiveForm<SupplierCuo, string> supplierForm)
            {
                this.supplier = supplier;
                this.i18n = i18n;
                this.supplierForm = supplierForm;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isSaving)
            {
                return AValModule.bind<bool, NodeRenderFragment>(new CancelButtonFactory(supplier, i18n, supplierForm, isSaving), supplierForm.UseHasChanges());
            }
        }

        /// <summary>
        /// Innermost step of the save chain. hasChanges and isErrorsEmpty are fixed by the outer
        /// binders, and isSaving arrives from the shared store value.
        /// </summary>
        internal sealed class SaveButtonFactory : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
        {
            private readonly bool isDisabled;
            private readonly IComponentHook hook;
            private readonly I18n i18n;
            private readonly AdaptiveForm<SupplierCuo, string> supplierForm;
            private readonly bool hasChanges;
            private readonly bool isErrorsEmpty;

            internal SaveButtonFactory(bool isDisabled, IComponentHook hook, I18n i18n, AdaptiveForm<SupplierCuo, string> supplierForm, bool hasChanges, bool isErrorsEmpty)
            {
                this.isDisabled = isDisabled;
                this.hook = hook;
                this.i18n = i18n;
                this.supplierForm = supplierForm;
                this.hasChanges = hasChanges;
                this.isErrorsEmpty = isErrorsEmpty;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isSaving)
            {
                // Save is enabled only when all four conditions hold: there are changes, no save
                // is running, there are no errors, and the form is not disabled. For example,
                // true, false, true, false for hasChanges, isSaving, isErrorsEmpty and isDisabled
                // gives false; flipping any one of them gives true.
                bool isSaveDisabled = !hasChanges || isSaving || !isErrorsEmpty || isDisabled;
                string _btnSave_BtnName = i18n.tran("Common.BtnSave");

                return AValModule.constant<Fun.Blazor.NodeRenderFragment>(new NodeRenderFragment((comp, builder, index) =>
                {
                    builder.OpenComponent<MudButton>(index);
                    builder.AddAttribute(index + 1, "Color", Color.Primary);
                    builder.AddAttribute(index + 2, "Variant", Variant.Filled);
                    builder.AddAttribute(index + 3, "Disabled", isSaveDisabled);
                    // The form value is read at click time, not at render time, and passed with
                    // the hook to Hooks.SaveSupplier.
                    builder.AddAttribute(index + 4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(_ => Hooks.SaveSupplier(hook, supplierForm.GetValue()))));
                    builder.AddAttribute(index + 5, "ChildContent", new RenderFragment(tb => tb.AddContent(0, _btnSave_BtnName)));
                    builder.CloseComponent();
                    // The component and five attributes leave index + 6 as the next number.
                    return index + 6;
                }));
            }
        }

        /// <summary>
        /// Second step of the save chain. Given whether the error list is empty, it binds the
        /// shared-store boolean under the key "logistics-supplier-IsSaving", which defaults to
        /// false, and hands all flags to SaveButtonFactory.
        /// </summary>
        internal sealed class SaveEnabledBinder : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
        {
            private readonly bool isDisabled;
            private readonly IComponentHook hook;
            private readonly I18n i18n;
            private readonly AdaptiveForm<SupplierCuo, string> supplierForm;
            private readonly bool hasChanges;

            internal SaveEnabledBinder(bool isDisabled, IComponentHook hook, I18n i18n, AdaptiveForm<SupplierCuo, string> supplierForm, bool hasChanges)
            {
                this.isDisabled = isDisabled;
                this.hook = hook;
                this.i18n = i18n;
                this.supplierForm = supplierForm;
                this.hasChanges = hasChanges;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isErrorsEmpty)
            {
                // The share store from the hook is cast to IStoreManager to reach CreateCVal. The
                // cast throws InvalidCastException if the store does not implement that interface.
                IStoreManager store = (IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook);
                return AValModule.bind<bool, NodeRenderFragment>(
                    new SaveButtonFactory(isDisabled, hook, i18n, supplierForm, hasChanges, isErrorsEmpty),
                    store.CreateCVal<bool>("logistics-supplier-IsSaving", false));
            }
        }

        /// <summary>
        /// Maps the form's error list to true when it has no entries. The single Instance is reused
        /// because it holds no state.
        /// </summary>
        internal sealed class EmptyListCheck : FSharpFunc<FSharpList<string>, bool>
        {
            internal static readonly EmptyListCheck Instance = new EmptyListCheck();

            internal EmptyListCheck()
            {
            }

            public override bool Invoke(FSharpList<string> list)
            {
                return list.IsEmpty;
            }
        }

        /// <summary>
        /// Step of the save chain that follows UseHasChanges. It maps UseErrors through
        /// EmptyListCheck and binds the result, so the save button receives hasChanges, then error
        /// emptiness, then isSaving.
        /// </summary>
        internal sealed class ErrorsBinder : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
        {
            private readonly bool isDisabled;
            private readonly IComponentHook hook;
            private readonly I18n i18n;
            private readonly AdaptiveForm<SupplierCuo, string> supplierForm;

            internal ErrorsBinder(bool isDisabled, IComponentHook hook, I18n i18n, AdaptiveForm<SupplierCuo, string> supplierForm)
            {
                this.isDisabled = isDisabled;
                this.hook = hook;
                this.i18n = i18n;
                this.supplierForm = supplierForm;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool hasChanges)
            {
                return AValModule.bind<bool, NodeRenderFragment>(
                    new SaveEnabledBinder(isDisabled, hook, i18n, supplierForm, hasChanges),
                    AValModule.map<FSharpList<string>, bool>(EmptyListCheck.Instance, supplierForm.UseErrors()));
            }
        }

        /// <summary>
        /// Renders the button row as a flex div aligned to the right, with spacing, holding the
        /// cancel and save fragments.
        /// </summary>
        internal sealed class SupplierFormState
        {
            public bool isDisabled;
            public SupplierCuo supplier;
            public IComponentHook hook;
            public I18n i18n;
            public AdaptiveForm<SupplierCuo, string> supplierForm;

            public SupplierFormState(bool isDisabled, SupplierCuo supplier, IComponentHook hook, I18n i18n, AdaptiveForm<SupplierCuo, string> supplierForm)
            {
                this.isDisabled = isDisabled;
                this.supplier = supplier;
                this.hook = hook;
                this.i18n = i18n;
                this.supplierForm = supplierForm;
            }

            /// <summary>The action row: cancel (follows the saving flag and the changes), then save (follows the changes and the errors).</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "div");
                builder.AddAttribute(index + 1, "style", "display: flex; justify-content: flex-end; gap: 8px; margin-top: 12px;");
                IEnumerable<NodeRenderFragment> buttons = new NodeRenderFragment[]
                {
                    DslAdaptive.adapt.Run(AValModule.bind(new SaveStateBinder(supplier, i18n, supplierForm), Hooks.IsSavingState(hook))),
                    DslAdaptive.adapt.Run(AValModule.bind(new ErrorsBinder(isDisabled, hook, i18n, supplierForm), supplierForm.UseHasChanges())),
                };
                // OpenRegion gives the buttons their own sequence-number space, so Sequence can
                // start at 0 whatever index is. The row itself uses index, index + 1 and index +
                // 2, and returns index + 3.
                builder.OpenRegion(index + 2);
                LanriNor.Client.Logistics.LoadingFragments.Sequence(buttons, comp, builder, 0);
                builder.CloseRegion();
                builder.CloseElement();
                return index + 3;
            }
        }

        internal sealed partial class SupplierFormContext
        {
            public bool isDisabled;
            public SupplierCuo supplier;
            public IComponentHook hook;
            public I18n i18n;
            public AdaptiveForm<SupplierCuo, string> supplierForm;

            public SupplierFormContext(bool isDisabled, SupplierCuo supplier, IComponentHook hook, I18n i18n, AdaptiveForm<SupplierCuo, string> supplierForm)
            {
                this.isDisabled = isDisabled;
                this.supplier = supplier;
                this.hook = hook;
                this.i18n = i18n;
                this.supplierForm = supplierForm;
            }

            /// <summary>The fields, then the cancel and save buttons.</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Fields come first, and the number they return is where the button row starts, so
                // both groups share one numbering range without overlap.
                int next = new FormContext(isDisabled, i18n, supplierForm).Invoke(comp, builder, index);
                return new SupplierFormState(isDisabled, supplier, hook, i18n, supplierForm).Invoke(comp, builder, next);
            }
        }

        /// <summary>
        /// RenderFn given to the DIComponent. Called with the component's hook, it reads the
        /// translator from the share store, creates the adaptive form from the hook and supplier
        /// with Hooks.CreateSupplierForm, and returns a completed task holding the fragment for the
        /// fields and buttons.
        /// </summary>
        internal sealed class SupplierFormTask : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
        {
            private readonly bool isDisabled;
            private readonly SupplierCuo supplier;

            internal SupplierFormTask(bool isDisabled, SupplierCuo supplier)
            {
                this.isDisabled = isDisabled;
                this.supplier = supplier;
            }

            public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
            {
                // The translator is read once here and captured by every field and button class
                // built below.
                I18n i18n = ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
                AdaptiveForm<SupplierCuo, string> supplierForm = Hooks.CreateSupplierForm(hook, supplier);

                // Task.FromResult is used because there is no asynchronous work; the fragment is
                // available as soon as the call returns.
                return Task.FromResult(new NodeRenderFragment(new SupplierFormContext(isDisabled, supplier, hook, i18n, supplierForm).Invoke));
            }
        }

        /// <summary>
        /// Render function that mounts the DIComponent supplying the IComponentHook and passes it
        /// SupplierFormTask as RenderFn.
        /// </summary>
        internal sealed class SupplierFormHost
        {
            private readonly bool isDisabled;
            private readonly SupplierCuo supplier;

            public SupplierFormHost(bool isDisabled, SupplierCuo supplier)
            {
                this.isDisabled = isDisabled;
                this.supplier = supplier;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<IComponentHook>>(index);
                int index2 = index + 1;
                // Keying by the supplier makes Blazor discard and recreate the component, and with
                // it the form, when a different supplier value is passed, instead of reusing the
                // state built for the previous one.
                builder.SetKey(supplier);
                builder.AddAttribute(index2, "RenderFn", new SupplierFormTask(isDisabled, supplier));
                builder.AddAttribute(index2 + 1, "IsStatic", true);
                // The component at index, with RenderFn and IsStatic at index + 1 and index + 2,
                // leaves index + 3 as the next number.
                int res = index2 + 2;
                builder.CloseComponent();
                return res;
            }
        }
    }
}
