/*
 * Builds the save button of a tool form as adaptive render fragments, together with closures that
 * carry the form's shared state between parts of the class. SaveButtonBinding takes a has-changes
 * flag and binds it to the form's error list. SaveButtonRenderer then decides whether the button
 * is disabled and assembles a MudButton from SaveButtonAttributes and a translated text label
 * through MudButtonFragment. Each render creates a fresh SaveClickHandler, which hands the
 * captured callbacks, API, snackbar, loading flag and form to SubmitToolForm. The fragment classes
 * thread Blazor sequence numbers: each takes the next free index and returns the number after the
 * last one it used.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Share;
using LanriNor.Share.Tool;

namespace RenderFragments
{
    internal static partial class RenderFragments2
    {
        internal sealed partial class ToolFormFactory : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// Stores the row index next to the shared form state. The int this function is later
            /// invoked with is the form's Number field value, which ToolFormFieldBinding supplies.
            /// </summary>
            internal ToolFormFactory(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<Unit, Unit>> onSaved, IComponentHook hook, IShareStore store, ToolApi toolApi, ChangeableValue<bool> isLoading, short rowIndex)
            {
                this.onClose = onClose;
                this.onSaved = onSaved;
                this.hook = hook;
                this.store = store;
                this.toolApi = toolApi;
                this.isLoading = isLoading;
                RowIndex = rowIndex;
            }
        }

        /// <summary>
        /// Maps a row index to an adaptive fragment that is rebuilt whenever the form's Number
        /// field changes.
        /// </summary>
        [Serializable]
        internal sealed class ToolFormFieldBinding : FSharpFunc<short, IAdaptiveValue<NodeRenderFragment>>
        {
            public FSharpFunc<Unit, Unit> onClose;
            public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;
            public IComponentHook hook;
            public IShareStore store;
            public ToolApi toolApi;
            public ChangeableValue<bool> isLoading;
            public AdaptiveForm<ToolCuo, string> toolForm;

            internal ToolFormFieldBinding(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<Unit, Unit>> onSaved, IComponentHook hook, IShareStore store, ToolApi toolApi, ChangeableValue<bool> isLoading, AdaptiveForm<ToolCuo, string> toolForm)
            {
                this.onClose = onClose;
                this.onSaved = onSaved;
                this.hook = hook;
                this.store = store;
                this.toolApi = toolApi;
                this.isLoading = isLoading;
                this.toolForm = toolForm;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(short rowIndex)
            {
                // AValModule.bind runs a new ToolFormFactory each time Number changes, but the row
                // index stays fixed for the binding. For example, Invoke(3) gives a fragment whose
                // factory always sees row 3, and only the number varies.
                return AValModule.bind<int, NodeRenderFragment>(
                    new ToolFormFactory(onClose, onSaved, hook, store, toolApi, isLoading, rowIndex),
                    toolForm.UseFieldValue<int>(x => x.Number));
            }
        }

        /// <summary>
        /// Closure behind the save button's OnClick. It holds everything the submit path needs, so
        /// the event callback can be a plain Func delegate.
        /// </summary>
        [Serializable]
        internal sealed class SaveClickHandler
        {
            public FSharpFunc<Unit, Unit> onClose;
            public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;
            public IComponentHook hook;
            public ToolApi toolApi;
            public ISnackbar snackbar;
            public Fun.Blazor.I18n.I18n i18n;
            /// <summary>
            /// Shared loading flag that is passed through unchanged to the submit path.
            /// </summary>
            public ChangeableValue<bool> isLoading;
            public ChangeableValue<short> rcState;
            public AdaptiveForm<ToolCuo, string> toolForm;

            public SaveClickHandler(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<Unit, Unit>> onSaved, IComponentHook hook, ToolApi toolApi, ISnackbar snackbar, Fun.Blazor.I18n.I18n i18n, ChangeableValue<bool> isLoading, ChangeableValue<short> rcState, AdaptiveForm<ToolCuo, string> toolForm)
            {
                this.onClose = onClose;
                this.onSaved = onSaved;
                this.hook = hook;
                this.toolApi = toolApi;
                this.snackbar = snackbar;
                this.i18n = i18n;
                this.isLoading = isLoading;
                this.rcState = rcState;
                this.toolForm = toolForm;
            }

            internal Task Invoke(MouseEventArgs args)
            {
                // The mouse event arguments are ignored. The submit runs with the captured state
                // and null as its last argument, and Blazor's EventCallback awaits the returned
                // Task.
                return SubmitToolForm(onSaved, onClose, hook, toolApi, snackbar, i18n, isLoading, rcState, toolForm, null);
            }
        }

        /// <summary>
        /// Writes the MudButton parameters. IsDisabled is decided by SaveButtonRenderer before
        /// construction, so a different disabled state needs a new instance.
        /// </summary>
        [Serializable]
        internal sealed class SaveButtonAttributes
        {
            public FSharpFunc<Unit, Unit> onClose;
            public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;
            public IComponentHook hook;
            public ToolApi toolApi;
            public ISnackbar snackbar;
            public Fun.Blazor.I18n.I18n i18n;
            public ChangeableValue<bool> isLoading;
            public ChangeableValue<short> rcState;
            public AdaptiveForm<ToolCuo, string> toolForm;
            public bool IsDisabled;

            public SaveButtonAttributes(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<Unit, Unit>> onSaved, IComponentHook hook, ToolApi toolApi, ISnackbar snackbar, Fun.Blazor.I18n.I18n i18n, ChangeableValue<bool> isLoading, ChangeableValue<short> rcState, AdaptiveForm<ToolCuo, string> toolForm, bool isDisabled)
            {
                this.onClose = onClose;
                this.onSaved = onSaved;
                this.hook = hook;
                this.toolApi = toolApi;
                this.snackbar = snackbar;
                this.i18n = i18n;
                this.isLoading = isLoading;
                this.rcState = rcState;
                this.toolForm = toolForm;
                IsDisabled = isDisabled;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // A new handler is built on every render, so a click always submits with the state
                // captured in this instance.
                var clickHandler = new SaveClickHandler(onClose, onSaved, hook, toolApi, snackbar, i18n, isLoading, rcState, toolForm);
                // Sequence numbers run consecutively from index. With index 1, the four attributes
                // take 1 to 4 and the method returns 5, the next free number for the caller.
                int sequence = index;
                builder.AddAttribute<MouseEventArgs>(sequence++, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Func<MouseEventArgs, Task>(clickHandler.Invoke)));
                builder.AddAttribute(sequence++, "Variant", Variant.Filled);
                builder.AddAttribute(sequence++, "Color", Color.Primary);
                builder.AddAttribute(sequence++, "Disabled", IsDisabled);
                return sequence;
            }
        }

        /// <summary>
        /// Emits a single text node and consumes exactly one sequence number.
        /// </summary>
        [Serializable]
        internal sealed class TextContentFragment
        {
            public string Text;

            public TextContentFragment(string text)
            {
                Text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // With index 5 the text is added at 5 and the method returns 6.
                builder.AddContent(index, Text);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment to Blazor's RenderFragment delegate so it can be passed as a
        /// ChildContent parameter.
        /// </summary>
        [Serializable]
        internal sealed class NodeFragmentRenderer
        {
            public NodeRenderFragment childContent;
            public IComponent comp;

            public NodeFragmentRenderer(NodeRenderFragment childContent, IComponent comp)
            {
                this.childContent = childContent;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder builder)
            {
                // Child content is rendered into its own builder region, so numbering restarts at
                // 0 and the returned next index is discarded.
                childContent.Invoke(comp, builder, 0);
            }
        }

        [Serializable]
        internal sealed class MudButtonFragment
        {
            public AttrRenderFragment attributes;
            public NodeRenderFragment childContent;

            public MudButtonFragment(AttrRenderFragment attributes, NodeRenderFragment childContent)
            {
                this.attributes = attributes;
                this.childContent = childContent;
            }

            /// <summary>
            /// Opens the MudButton, lets the attribute fragment write its parameters, then adds the
            /// child content as a RenderFragment.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudButton>(index);
                // Trace with index 0: the component opens at 0 and the attributes start at 1. With
                // SaveButtonAttributes they return 5, ChildContent is added at 5, and the method
                // returns 6.
                int next = attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new NodeFragmentRenderer(childContent, comp).Invoke));
                // CloseComponent must come after every AddAttribute call. Attributes added after
                // closing would no longer belong to this MudButton.
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Produces the save button for one combination of the has-changes flag and the current
        /// error list.
        /// </summary>
        [Serializable]
        internal sealed class SaveButtonRenderer : FSharpFunc<FSharpList<string>, IAdaptiveValue<NodeRenderFragment>>
        {
            public FSharpFunc<Unit, Unit> onClose;
            public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;
            public IComponentHook hook;
            public IShareStore store;
            public ToolApi toolApi;
            public ISnackbar snackbar;
            public Fun.Blazor.I18n.I18n i18n;
            public ChangeableValue<bool> isLoading;
            public ChangeableValue<short> rcState;
            public AdaptiveForm<ToolCuo, string> toolForm;
            public bool hasChanges;

            internal SaveButtonRenderer(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<Unit, Unit>> onSaved, IComponentHook hook, IShareStore store, ToolApi toolApi, ISnackbar snackbar, Fun.Blazor.I18n.I18n i18n, ChangeableValue<bool> isLoading, ChangeableValue<short> rcState, AdaptiveForm<ToolCuo, string> toolForm, bool hasChanges)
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
                this.toolForm = toolForm;
                this.hasChanges = hasChanges;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<string> errors)
            {
                bool isDisabled;
                // The button is enabled only when there are unsaved changes, the form reports no
                // errors, and the store check below passes. For example, hasChanges true with one
                // error string gives a disabled button without consulting the store.
                if (hasChanges && errors.IsEmpty)
                {
                    // The store is asked only when the first two conditions hold. HasRights, given
                    // EditTool and ManageTool, then decides the result.
                    isDisabled = !LanriNor.Client.Components.Stores.HasRights(store, new SystemRight[] { SystemRight.EditTool, SystemRight.ManageTool });
                }
                else
                {
                    isDisabled = true;
                }

                var attributes = new AttrRenderFragment(new SaveButtonAttributes(onClose, onSaved, hook, toolApi, snackbar, i18n, isLoading, rcState, toolForm, isDisabled).Invoke);
                // The label is translated again on every invocation, so it follows the current
                // i18n state at that moment.
                string label = i18n.tran("Common.BtnSave", Array.Empty<object>());
                var content = new NodeRenderFragment(new TextContentFragment(label).Invoke);
                // A constant is enough here. The errors bind in SaveButtonBinding invokes this
                // again with a new list whenever the errors change, and that produces the new
                // value.
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new MudButtonFragment(attributes, content).Invoke));
            }
        }

        /// <summary>
        /// Turns a has-changes flag into the adaptive save button.
        /// </summary>
        [Serializable]
        internal sealed class SaveButtonBinding : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
        {
            public FSharpFunc<Unit, Unit> onClose;
            public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;
            public IComponentHook hook;
            public IShareStore store;
            public ToolApi toolApi;
            public ISnackbar snackbar;
            public Fun.Blazor.I18n.I18n i18n;
            public ChangeableValue<bool> isLoading;
            public ChangeableValue<short> rcState;
            public AdaptiveForm<ToolCuo, string> toolForm;

            internal SaveButtonBinding(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<Unit, Unit>> onSaved, IComponentHook hook, IShareStore store, ToolApi toolApi, ISnackbar snackbar, Fun.Blazor.I18n.I18n i18n, ChangeableValue<bool> isLoading, ChangeableValue<short> rcState, AdaptiveForm<ToolCuo, string> toolForm)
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
                this.toolForm = toolForm;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool hasChanges)
            {
                // Binding to UseErrors rebuilds the button, keeping the same hasChanges, each time
                // the form's error list changes. An empty list leaves only hasChanges and the
                // rights check to decide the disabled state.
                return AValModule.bind<FSharpList<string>, NodeRenderFragment>(
                    new SaveButtonRenderer(onClose, onSaved, hook, store, toolApi, snackbar, i18n, isLoading, rcState, toolForm, hasChanges),
                    toolForm.UseErrors());
            }
        }

        [Serializable]
        internal sealed partial class FragmentSequence
        {
            public IEnumerable<NodeRenderFragment> fragments;

            public FragmentSequence(IEnumerable<NodeRenderFragment> fragments)
            {
                this.fragments = fragments;
            }
        }

        /// <summary>
        /// Renders a node fragment for which the owning component may be absent.
        /// </summary>
        [Serializable]
        internal sealed class OptionalComponentFragment
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public OptionalComponentFragment(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder builder)
            {
                // DefaultArg passes null when comp is None, so the fragment must cope with a null
                // component. Numbering starts at 0 because this runs inside its own RenderFragment
                // region.
                fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), builder, 0);
            }
        }

        [Serializable]
        internal sealed partial class ToolDialogRenderer
        {
            public FSharpFunc<Unit, Unit> onClose;
            public FSharpOption<int> toolNr;
            public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;
            public IComponentHook hook;
            public IShareStore store;
            public ToolApi toolApi;
            public ISnackbar snackbar;
            public Fun.Blazor.I18n.I18n i18n;
            public ChangeableValue<bool> isLoading;
            public ChangeableValue<short> rcState;
            public FSharpOption<int> currentToolNr;
            public AdaptiveForm<ToolCuo, string> toolForm;

            /// <summary>
            /// Captures the dialog's state: two optional tool numbers, the close callback and
            /// optional save callback, the hook, store, API, snackbar and i18n, the shared
            /// isLoading and rcState values, and the form they all act on.
            /// </summary>
            public ToolDialogRenderer(FSharpFunc<Unit, Unit> onClose, FSharpOption<int> toolNr, FSharpOption<FSharpFunc<Unit, Unit>> onSaved, IComponentHook hook, IShareStore store, ToolApi toolApi, ISnackbar snackbar, Fun.Blazor.I18n.I18n i18n, ChangeableValue<bool> isLoading, ChangeableValue<short> rcState, FSharpOption<int> currentToolNr, AdaptiveForm<ToolCuo, string> toolForm)
            {
                this.onClose = onClose;
                this.toolNr = toolNr;
                this.onSaved = onSaved;
                this.hook = hook;
                this.store = store;
                this.toolApi = toolApi;
                this.snackbar = snackbar;
                this.i18n = i18n;
                this.isLoading = isLoading;
                this.rcState = rcState;
                this.currentToolNr = currentToolNr;
                this.toolForm = toolForm;
            }
        }
    }
}
