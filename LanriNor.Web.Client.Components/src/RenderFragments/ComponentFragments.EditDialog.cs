/*
 * Renders a MudBlazor edit dialog for a PartCuo form by chaining Fun.Blazor fragments.
 * EditDialogBuilder opens the MudDialog and gives it a title made of the localized edit title plus
 * the part id. Its body follows the shared isLoading flag, and DialogActions holds two adaptive
 * actions: one rebuilt from rcState and a form field, and a Save button rebuilt from the form's
 * has-changes flag, its error list and the user's rights. Each fragment takes a component, a
 * RenderTreeBuilder and a starting sequence index, and returns the next free index, so fragments
 * can be chained in order. The same onClose, onSaved, hook, toolApi, snackbar, isLoading, rcState
 * and partForm instances are passed down through every layer, so the Save click reaches
 * SavePartAsync with the dialog's own state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Sections;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq.RuntimeHelpers;
using Microsoft.FSharp.Quotations;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Share;
using LanriNor.Share.Tool;

namespace RenderFragments
{
    internal static partial class ComponentFragments
    {
        internal sealed partial class RcStateFragmentMapper : FSharpFunc<short, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// Runs with the new value each time rcState changes, and returns the adaptive fragment
            /// for the first slot of the dialog's action row.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(short state)
            {
                // Rebuilds a stored quotation into a Func<PartCuo, int> expression and asks the
                // form for that field as an adaptive int. The fragment below therefore follows
                // edits to that field as well as changes to rcState.
                var partId = partForm.UseFieldValue<int>(LeafExpressionConverter.QuotationToLambdaExpression(FSharpExpr.Cast<Func<PartCuo, int>>(FSharpExpr.Deserialize40(typeof(ComponentFragments), new Type[]
                    {
                        typeof(PartCuo), typeof(Func<,>), typeof(int), typeof(Tuple<,>), typeof(string), typeof(Tuple<,,,,>)
                    }, Array.Empty<Type>(),
                    Array.Empty<FSharpExpr>(),
                    new byte[] {
                        1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 120, 1, 2, 73, 100, 1, 1, 51, 1, 1, 52, 1, 1, 53, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101,
                        1, 89, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92,
                        83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116,
                        46, 67, 111, 109, 112, 111, 110, 101, 110, 116, 115, 92, 80, 97, 114, 116, 92, 80, 97, 114, 116, 68, 101, 116, 97, 105, 108, 46, 102, 115,
                        0, 128, 211, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 5, 0, 1, 1, 0, 0, 0,
                        1, 0, 8, 1, 1, 2, 6, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 8, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3,
                        1, 0, 0, 0, 0, 1, 0, 12, 9, 1, 1, 2, 7, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3,
                        1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 12, 10, 1, 1, 2, 7, 1, 0, 0, 0, 1, 0, 20, 131, 96, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 60, 1, 1, 2, 3, 1,
                        0, 0, 0, 1, 0, 20, 131, 96, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 75, 1, 1, 2, 3, 1, 0, 0, 0, 0, 0, 0
                    }))));

                // Binds on the field value, so each change of the int builds a fresh
                // ToolViewFactory that also holds the current state. The shared isLoading, store
                // and toolApi are handed through unchanged.
                return AValModule.bind<int, NodeRenderFragment>(
                    new ToolViewFactory(partForm, onClose, onSaved, hook, store, toolApi, isLoading, state),
                    partId);
            }
        }

        /// <summary>
        /// Closure behind the Save button's click; it holds the dialog's shared state so the click
        /// can start the save without looking anything up.
        /// </summary>
        [Serializable]
        internal sealed class SaveClickHandler
        {
            public FSharpFunc<Unit, Unit> onClose;
            public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;
            public IComponentHook hook;
            public ToolApi toolApi;
            public ISnackbar snackbar;
            /// <summary>
            /// The I18n instance handed on to SavePartAsync; it is set from the constructor's i18n
            /// argument.
            /// </summary>
            public I18n Localizer;
            /// <summary>
            /// Shared loading flag; the same instance drives the dialog body through LoadingBinder.
            /// </summary>
            public ChangeableValue<bool> isLoading;
            /// <summary>
            /// Shared state value; the same instance drives RcStateFragmentMapper in the dialog
            /// actions.
            /// </summary>
            public ChangeableValue<short> rcState;
            public AdaptiveForm<PartCuo, string> partForm;

            public SaveClickHandler(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<Unit, Unit>> onSaved, IComponentHook hook, ToolApi toolApi, ISnackbar snackbar, I18n i18n, ChangeableValue<bool> isLoading, ChangeableValue<short> rcState, AdaptiveForm<PartCuo, string> partForm)
            {
                this.onClose = onClose;
                this.onSaved = onSaved;
                this.hook = hook;
                this.toolApi = toolApi;
                this.snackbar = snackbar;
                this.Localizer = i18n;
                this.isLoading = isLoading;
                this.rcState = rcState;
                this.partForm = partForm;
            }

            /// <summary>
            /// The mouse event argument is ignored. The returned Task is the save itself, so the
            /// EventCallback built from this method awaits the save before the receiving component
            /// handles its render.
            /// </summary>
            internal Task Invoke(MouseEventArgs x)
            {
                return ComponentFragments.SavePartAsync(
                    onSaved,
                    onClose,
                    hook,
                    toolApi,
                    snackbar,
                    Localizer,
                    isLoading,
                    rcState, partForm,
                    null);
            }
        }

        /// <summary>
        /// Attribute fragment for the Save MudButton; it carries the same state as SaveClickHandler
        /// plus the disabled flag that ErrorsSaveButtonMapper works out.
        /// </summary>
        [Serializable]
        internal sealed class SaveButtonAttributes
        {
            public FSharpFunc<Unit, Unit> onClose;
            public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;
            public IComponentHook hook;
            public ToolApi toolApi;
            public ISnackbar snackbar;
            public I18n i18n;
            public ChangeableValue<bool> isLoading;
            public ChangeableValue<short> rcState;
            public AdaptiveForm<PartCuo, string> partForm;
            /// <summary>
            /// True disables the button. The value is fixed when the fragment is built, so a new
            /// value needs a new instance, which the adaptive binds above create.
            /// </summary>
            public bool IsDisabled;

            public SaveButtonAttributes(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<Unit, Unit>> onSaved, IComponentHook hook, ToolApi toolApi, ISnackbar snackbar, I18n i18n, ChangeableValue<bool> isLoading, ChangeableValue<short> rcState, AdaptiveForm<PartCuo, string> partForm, bool isDisabled)
            {
                this.onClose = onClose;
                this.onSaved = onSaved;
                this.hook = hook;
                this.toolApi = toolApi;
                this.snackbar = snackbar;
                this.i18n = i18n;
                this.isLoading = isLoading;
                this.rcState = rcState;
                this.partForm = partForm;
                this.IsDisabled = isDisabled;
            }

            /// <summary>
            /// Writes four attributes at consecutive sequence numbers starting at index and returns
            /// the next free one. For index 1 the attributes land on 1, 2, 3 and 4, and the method
            /// returns 5.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // A new click handler is made on every render. Binding it to comp makes that
                // component the receiver of the event, so a ComponentBase re-renders once the
                // returned task finishes.
                EventCallback<MouseEventArgs> invoke =
                    EventCallback.Factory.Create<MouseEventArgs>(
                        comp,
                        new Func<MouseEventArgs, Task>(new SaveClickHandler(onClose, onSaved, hook, toolApi, snackbar, i18n, isLoading, rcState, partForm).Invoke));
                builder.AddAttribute(index, "OnClick",
                    invoke);

                builder.AddAttribute(
                    index + 1,
                    "Variant",
                    (object)MudBlazor.Variant.Filled);
                builder.AddAttribute(
                    index + 1 + 1,
                    "Color",
                    (object)MudBlazor.Color.Primary);
                builder.AddAttribute(
                    index + 1 + 1 + 1,
                    "Disabled",
                    IsDisabled);

                // Must equal the number of attributes written above, or the next fragment would
                // reuse a sequence number.
                return index + 1 + 1 + 1 + 1;
            }
        }

        /// <summary>
        /// Text node fragment that holds the localized Save label.
        /// </summary>
        [Serializable]
        internal sealed class TextFragment3
        {
            public string Text;

            public TextFragment3(string text)
            {
                this.Text = text;
            }

            /// <summary>
            /// The component argument is unused. The text takes one sequence slot, so index 7
            /// yields 8.
            /// </summary>
            internal int Invoke(IComponent _arg19, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Text);

                return index + 1;
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment to Blazor's RenderFragment by fixing the component it
        /// renders against.
        /// </summary>
        [Serializable]
        internal sealed class ComponentFragmentInvoker2
        {
            public NodeRenderFragment _arg1_1;
            public IComponent comp;

            public ComponentFragmentInvoker2(NodeRenderFragment _arg1_1, IComponent comp)
            {
                this._arg1_1 = _arg1_1;
                this.comp = comp;
            }

            /// <summary>
            /// Child content is built in its own frame, so numbering restarts at 0 and the returned
            /// next index is not needed.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                int num = _arg1_1.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Combines an attribute fragment and a child fragment into one MudButton component.
        /// </summary>
        [Serializable]
        internal sealed class ButtonFragmentBuilder
        {
            public AttrRenderFragment _arg1_0;
            public NodeRenderFragment _arg1_1;

            public ButtonFragmentBuilder(AttrRenderFragment _arg1_0, NodeRenderFragment _arg1_1)
            {
                this._arg1_0 = _arg1_0;
                this._arg1_1 = _arg1_1;
            }

            /// <summary>
            /// Opens the button at index, writes its attributes from index+1, and puts ChildContent
            /// at the index they return. With index 0 and SaveButtonAttributes, the button opens at
            /// 0, the attributes use 1 to 4, ChildContent uses 5, and 6 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudButton>(index);
                int index2 = _arg1_0.Invoke(comp, builder, index + 1);
                RenderFragment value = new RenderFragment(
                    new ComponentFragmentInvoker2(_arg1_1, comp).Invoke);
                builder.AddAttribute(
                    index2,
                    "ChildContent",
                    (MulticastDelegate)value);
                // Closes the component opened at index; every attribute has to be added before
                // this call.
                builder.CloseComponent();
                return index2 + 1;
            }
        }

        /// <summary>
        /// Maps the form's current error list to the Save button for a known has-changes value;
        /// ChangesSaveMapper uses it as its inner step.
        /// </summary>
        [Serializable]
        internal sealed class ErrorsSaveButtonMapper : FSharpFunc<FSharpList<string>, IAdaptiveValue<NodeRenderFragment>>
        {
            public FSharpFunc<Unit, Unit> onClose;
            public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;
            public IComponentHook hook;
            public IShareStore store;
            public ToolApi toolApi;
            public ISnackbar snackbar;
            public I18n i18n;
            public ChangeableValue<bool> isLoading;
            public ChangeableValue<short> rcState;
            public AdaptiveForm<PartCuo, string> partForm;
            public bool hasChanges;

            internal ErrorsSaveButtonMapper(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<Unit, Unit>> onSaved, IComponentHook hook, IShareStore store, ToolApi toolApi, ISnackbar snackbar, I18n i18n, ChangeableValue<bool> isLoading, ChangeableValue<short> rcState, AdaptiveForm<PartCuo, string> partForm, bool hasChanges)
            {
                this.onClose = onClose;
                this.onSaved = onSaved;
                this.hook = hook;
                this.store = store;
                this.toolApi = toolApi;
                this.snackbar = snackbar;
                this.i18n = i18n;
                this.isLoading = isLoading;
                this.rcState = rcState;
                this.partForm = partForm;
                this.hasChanges = hasChanges;
            }

            /// <summary>
            /// Works out whether Save is disabled, then builds the button from fixed fragments.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<string> errors)
            {
                bool flag;
                // Save stays disabled when nothing has changed, when any error exists, or when the
                // user holds neither ToolPartEdit nor ToolPartAdmin. For example, changes with no
                // errors and the ToolPartEdit right make HasAnyRight return true, so the flag is
                // false and the button is enabled.
                if (hasChanges)
                {
                    if (errors.IsEmpty)
                    {
                        flag = !Stores.HasAnyRight(
                            store,
                            new SystemRight[] {
                                SystemRight.ToolPartEdit,
                                SystemRight.ToolPartAdmin
                            });
                    }
                    else
                    {
                        flag = true;
                    }
                }
                else
                {
                    flag = true;
                }

                AttrRenderFragment attrRenderFragment =
                    new AttrRenderFragment(
                        new SaveButtonAttributes(onClose, onSaved, hook, toolApi, snackbar, i18n, isLoading, rcState, partForm, flag)
                        .Invoke);
                // The label is read from I18n under the Common.BtnSave key each time this mapper
                // runs.
                string text = i18n.tran("Common.BtnSave");
                NodeRenderFragment nodeRenderFragment =
                    new NodeRenderFragment(
                        new TextFragment3(text).Invoke);

                // A constant value is enough here, because a change in errors or hasChanges
                // re-runs this mapper through the binds that call it and so produces a new
                // constant.
                return AValModule.constant<NodeRenderFragment>(
                    new NodeRenderFragment(new ButtonFragmentBuilder(attrRenderFragment, nodeRenderFragment).Invoke));
            }
        }

        /// <summary>
        /// Outer step of the Save button: maps the form's has-changes flag to an adaptive button.
        /// </summary>
        [Serializable]
        internal sealed class ChangesSaveMapper : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
        {
            public FSharpFunc<Unit, Unit> onClose;
            public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;
            public IComponentHook hook;
            public IShareStore store;
            public ToolApi toolApi;
            public ISnackbar snackbar;
            public I18n i18n;
            public ChangeableValue<bool> isLoading;
            public ChangeableValue<short> rcState;
            public AdaptiveForm<PartCuo, string> partForm;

            internal ChangesSaveMapper(FSharpFunc<Unit, Unit> onClose,
                FSharpOption<FSharpFunc<Unit, Unit>> onSaved,
                IComponentHook hook,
                IShareStore store, ToolApi toolApi, ISnackbar snackbar, I18n i18n, ChangeableValue<bool> isLoading, ChangeableValue<short> rcState, AdaptiveForm<PartCuo, string> partForm)
            {
                this.onClose = onClose;
                this.onSaved = onSaved;
                this.hook = hook;
                this.store = store;
                this.toolApi = toolApi;
                this.snackbar = snackbar;
                this.i18n = i18n;
                this.isLoading = isLoading;
                this.rcState = rcState;
                this.partForm = partForm;
            }

            /// <summary>
            /// Each change of hasChanges creates a new inner bind on the error list, so the button
            /// follows both values. The mapper carries hasChanges into ErrorsSaveButtonMapper.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool hasChanges)
            {
                return AValModule.bind<FSharpList<string>, NodeRenderFragment>(
                        new ErrorsSaveButtonMapper(onClose, onSaved, hook, store, toolApi, snackbar, i18n, isLoading, rcState, partForm, hasChanges),
                    partForm.UseErrors());
            }
        }

        /// <summary>
        /// Groups several fragments so they render as one NodeRenderFragment.
        /// </summary>
        [Serializable]
        internal sealed class FragmentsHolder
        {
            /// <summary>
            /// Enumerated on every render; in EditDialogBuilder it is a two-element array.
            /// </summary>
            public IEnumerable<NodeRenderFragment> fragments;

            public FragmentsHolder(IEnumerable<NodeRenderFragment> fragments)
            {
                this.fragments = fragments;
            }

            /// <summary>The fragments one after the other.</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => RenderAll(fragments, comp, builder, index);
        }

        /// <summary>
        /// Adapts a fragment to a RenderFragment that may or may not have a component.
        /// </summary>
        [Serializable]
        internal sealed class OptionalComponentFragment3
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public OptionalComponentFragment3(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            /// <summary>
            /// A missing component is passed on as null. The returned index is dropped because the
            /// content renders in its own frame, starting from 0.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                int num = fragment.Invoke(
                    FSharpOption<IComponent>.get_IsSome(comp) ?
                    comp.Value : null,
                    tb, 0);
            }
        }

        /// <summary>
        /// Holds every value that the dialog and its actions need; an instance is turned into the
        /// fragment that renders the whole dialog.
        /// </summary>
        [Serializable]
        internal sealed class EditDialogBuilder
        {
            public FSharpFunc<Unit, Unit> onClose;
            public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;
            public IComponentHook hook;
            public IShareStore store;
            public ToolApi toolApi;
            public ISnackbar snackbar;
            public I18n i18n;
            public ChangeableValue<bool> isLoading;
            public ChangeableValue<short> rcState;
            public FSharpOption<int> partId;
            public AdaptiveForm<PartCuo, string> partForm;

            public EditDialogBuilder(FSharpFunc<Unit, Unit> onClose,
                FSharpOption<FSharpFunc<Unit, Unit>> onSaved,
                IComponentHook hook,
                IShareStore store, ToolApi toolApi, ISnackbar snackbar, I18n i18n, ChangeableValue<bool> isLoading,
                ChangeableValue<short> rcState,
                FSharpOption<int> partId,
                AdaptiveForm<PartCuo, string> partForm)
            {
                this.onClose = onClose;
                this.onSaved = onSaved;
                this.hook = hook;
                this.store = store;
                this.toolApi = toolApi;
                this.snackbar = snackbar;
                this.i18n = i18n;
                this.isLoading = isLoading;
                this.rcState = rcState;
                this.partId = partId;
                this.partForm = partForm;
            }

            /// <summary>
            /// Opens the dialog at index and lets the title-and-content fragment write from
            /// index+1. It then adds DialogActions at the index that fragment returns, closes the
            /// dialog, and returns one past that index.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudDialog>(index);
                string text = i18n.tran("Widgets.Toolpart.EditTitle");
                // A None partId is null at runtime and gives an empty suffix. Some 42 gives "
                // #42", formatted with the invariant culture so the digits do not depend on the
                // user's locale; a title of "Edit part" then becomes "Edit part #42".
                string text2 = (object)partId != null
                    ? " #" + partId.Value.ToString(null, CultureInfo.InvariantCulture)
                    : "";
                string text3 = text + text2;

                AttrRenderFragment titleFragment;
                // The text is empty only when both the localized title and the suffix are empty.
                // In that case the title slot holds just the close button; otherwise it holds a
                // dialog header with the text and onClose.
                if (string.IsNullOrEmpty(text3))
                {
                    NodeRenderFragment closeButton = new NodeRenderFragment(new CloseButtonRenderer(onClose).Invoke);
                    Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper wrapper =
                        Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(
                            new AttrRenderFragment(new TitleContentRenderer(closeButton).Invoke));
                    titleFragment = new AttrRenderFragment(new AttrFragmentWrapper(wrapper.Item).Invoke);
                }
                else
                {
                    NodeRenderFragment titleText = new NodeRenderFragment(new ContentRenderer(text3).Invoke);
                    NodeRenderFragment header = new NodeRenderFragment(new DialogHeaderRenderer(onClose, titleText).Invoke);
                    Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper wrapper =
                        Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(
                            new AttrRenderFragment(new TitleFragmentRenderer(header).Invoke));
                    titleFragment = new AttrRenderFragment(new AttributeFragmentWrapper(wrapper.Item).Invoke);
                }

                // The body is rebuilt through LoadingBinder whenever isLoading changes.
                NodeRenderFragment content = new DslAdaptive.AdaptiviewBuilder(null, FSharpOption<bool>.Some(true), null).Run(
                    AValModule.bind<bool, NodeRenderFragment>(
                        new LoadingBinder(onSaved, hook, store, i18n, rcState, partId, partForm),
                        isLoading));
                AttrRenderFragment dialogAttributes = new AttrRenderFragment(new DialogContentRenderer(titleFragment, content).Invoke);

                // The order here is the order of the action row: the rcState-driven fragment comes
                // first and the Save button second.
                IEnumerable<NodeRenderFragment> actions = new NodeRenderFragment[]
                {
                    DslAdaptive.adapt.Run(AValModule.bind<short, NodeRenderFragment>(
                        new RcStateFragmentMapper(onClose, onSaved, hook, store, toolApi, isLoading, partForm),
                        rcState)),
                    DslAdaptive.adapt.Run(AValModule.bind<bool, NodeRenderFragment>(
                        new ChangesSaveMapper(onClose, onSaved, hook, store, toolApi, snackbar, i18n, isLoading, rcState, partForm),
                        partForm.UseHasChanges()))
                };
                NodeRenderFragment dialogActions = new NodeRenderFragment(new FragmentsHolder(actions).Invoke);

                // The title and content have to be written before DialogActions so the sequence
                // numbers keep increasing.
                int num = dialogAttributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(
                    num,
                    "DialogActions",
                    (object)new RenderFragment(new OptionalComponentFragment3(dialogActions, FSharpOption<IComponent>.Some(comp)).Invoke));

                // Closes the MudDialog opened at index.
                builder.CloseComponent();

                return num + 1;
            }
        }

        [Serializable]
        internal sealed partial class PartFormRenderer2 : FSharpFunc<Tuple<IComponentHook, IShareStore, ToolApi, ISnackbar>, Task<NodeRenderFragment>>
        {
            /// <summary>
            /// Callback passed on to the dialog builders to close the dialog.
            /// </summary>
            public FSharpFunc<Unit, Unit> onClose;
            /// <summary>
            /// Part id, when present; it is shown in the dialog title.
            /// </summary>
            public FSharpOption<int> partId;
            /// <summary>
            /// Optional callback that is passed on, together with onClose, to the save path.
            /// </summary>
            public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;
        }
    }
}
