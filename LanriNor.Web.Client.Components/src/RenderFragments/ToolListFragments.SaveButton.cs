/*
 * Builds Blazor render-tree pieces for a tool-list detail view: a DI-hosted loader that sets up
 * the form and its state, an adaptive save button, and a close icon button. ToolDetailHost mounts
 * a DIComponent whose RenderFn, ToolDetailLoader, receives the injected hook, store, API and
 * snackbar. The loader creates the loading and rcState cells and a validated form, queues a
 * first-after-render task, and hands everything to ToolDetailArgs. The save button flows
 * SaveButtonRenderer → HasChangesToSaveButton → ErrorsToSaveButton → AttrAndContentFragmentPair
 * and is rebuilt whenever the form's has-changes flag or error list changes. Invoke methods that
 * take a sequence index return the next free one, so callers chain them in order.
 */
using System;
using System.Linq.Expressions;
using System.Text;
using System.Threading.Tasks;
using Fun.Blazor;
using Fun.Blazor.I18n;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Share;
using LanriNor.Share.Tool;
using FieldValidator = Microsoft.FSharp.Core.FSharpFunc<Fun.Blazor.AdaptiveForm<LanriNor.Share.Tool.ToolListCuo, string>, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Collections.FSharpList<string>>>;

namespace RenderFragments;

internal static partial class ToolListFragments
{
    internal sealed partial class AttrAndContentFragmentPair
    {
        /// <summary>
        /// Emits a MudButton whose attributes come from the first fragment and whose ChildContent
        /// wraps the second. The returned index is one past the ChildContent slot.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudButton>(index);
            // Attributes start right after the component's own sequence number, and the attribute
            // fragment reports where it stopped, so ChildContent takes that number.
            int next = _arg1_0.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new RenderFragmentInvoker(_arg1_1, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Maps the form's current error list to a constant save-button fragment; the has-changes flag
    /// is fixed at construction by the outer bind.
    /// </summary>
    internal sealed class ErrorsToSaveButton : FSharpFunc<FSharpList<string>, IAdaptiveValue<NodeRenderFragment>>
    {
        public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;
        public IComponentHook hook;
        public IShareStore store;
        public ToolApi toolApi;
        public ISnackbar snackbar;
        public I18n i18n;
        public ChangeableValue<bool> isLoading;
        public ChangeableValue<short> rcState;
        public AdaptiveForm<ToolListCuo, string> toolListForm;
        public bool hasChanges;

        internal ErrorsToSaveButton(FSharpOption<FSharpFunc<Unit, Unit>> onSaved, IComponentHook hook, IShareStore store, ToolApi toolApi, ISnackbar snackbar, I18n i18n, ChangeableValue<bool> isLoading, ChangeableValue<short> rcState, AdaptiveForm<ToolListCuo, string> toolListForm, bool hasChanges)
        {
            this.onSaved = onSaved;
            this.hook = hook;
            this.store = store;
            this.toolApi = toolApi;
            this.snackbar = snackbar;
            this.i18n = i18n;
            this.isLoading = isLoading;
            this.rcState = rcState;
            this.toolListForm = toolListForm;
            this.hasChanges = hasChanges;
        }

        /// <summary>
        /// Enabled only when the store grants ToolEdit or ToolView, the error list is empty and the
        /// form has changes. For example, with the right granted and no errors but hasChanges
        /// false, disabled is true.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<string> errors)
        {
            bool disabled;
            if (Stores.HasAnyRight(store, new SystemRight[] { SystemRight.ToolEdit, SystemRight.ToolView }) && errors.IsEmpty)
            {
                disabled = !hasChanges;
            }
            else
            {
                disabled = true;
            }

            // The computed disabled flag and the shared isLoading and rcState cells go to
            // SaveButtonFragment, which supplies the button's attributes.
            var attrs = new AttrRenderFragment(new SaveButtonFragment(onSaved, hook, toolApi, snackbar, i18n, isLoading, rcState, toolListForm, disabled).Invoke);
            string saveText = i18n.tran("Common.BtnSave", Array.Empty<object>());
            var content = new NodeRenderFragment(new TextContentFragment2(saveText).Invoke);
            // The value is constant because the adaptivity lives in the enclosing binds; each new
            // error list or has-changes value produces a fresh fragment.
            return AValModule.constant(new NodeRenderFragment(new AttrAndContentFragmentPair(attrs, content).Invoke));
        }
    }

    /// <summary>
    /// Outer step of the nested bind: for each has-changes value it subscribes to the form's
    /// errors, so a change to either input rebuilds the button.
    /// </summary>
    internal sealed class HasChangesToSaveButton : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
    {
        public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;
        public IComponentHook hook;
        public IShareStore store;
        public ToolApi toolApi;
        public ISnackbar snackbar;
        public I18n i18n;
        public ChangeableValue<bool> isLoading;
        public ChangeableValue<short> rcState;
        public AdaptiveForm<ToolListCuo, string> toolListForm;

        internal HasChangesToSaveButton(FSharpOption<FSharpFunc<Unit, Unit>> onSaved, IComponentHook hook, IShareStore store, ToolApi toolApi, ISnackbar snackbar, I18n i18n, ChangeableValue<bool> isLoading, ChangeableValue<short> rcState, AdaptiveForm<ToolListCuo, string> toolListForm)
        {
            this.onSaved = onSaved;
            this.hook = hook;
            this.store = store;
            this.toolApi = toolApi;
            this.snackbar = snackbar;
            this.i18n = i18n;
            this.isLoading = isLoading;
            this.rcState = rcState;
            this.toolListForm = toolListForm;
        }

        /// <summary>
        /// A new ErrorsToSaveButton captures this hasChanges value; when the flag flips, the bind
        /// replaces the inner subscription.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(bool hasChanges)
        {
            return AValModule.bind<FSharpList<string>, NodeRenderFragment>(
                new ErrorsToSaveButton(onSaved, hook, store, toolApi, snackbar, i18n, isLoading, rcState, toolListForm, hasChanges),
                toolListForm.UseErrors());
        }
    }

    /// <summary>
    /// Renders a preceding fragment followed by the adaptive save button, sharing one builder and
    /// one sequence counter.
    /// </summary>
    internal sealed class SaveButtonRenderer
    {
        public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;
        public IComponentHook hook;
        public IShareStore store;
        public ToolApi toolApi;
        public ISnackbar snackbar;
        public I18n i18n;
        public ChangeableValue<bool> isLoading;
        public ChangeableValue<short> rcState;
        public AdaptiveForm<ToolListCuo, string> toolListForm;
        public NodeRenderFragment render1;

        public SaveButtonRenderer(FSharpOption<FSharpFunc<Unit, Unit>> onSaved, IComponentHook hook, IShareStore store, ToolApi toolApi, ISnackbar snackbar, I18n i18n, ChangeableValue<bool> isLoading, ChangeableValue<short> rcState, AdaptiveForm<ToolListCuo, string> toolListForm, NodeRenderFragment render1)
        {
            this.onSaved = onSaved;
            this.hook = hook;
            this.store = store;
            this.toolApi = toolApi;
            this.snackbar = snackbar;
            this.i18n = i18n;
            this.isLoading = isLoading;
            this.rcState = rcState;
            this.toolListForm = toolListForm;
            this.render1 = render1;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // render1 goes first, and its returned index becomes the starting sequence for the
            // adaptive button so the numbers don't overlap.
            int next = render1.Invoke(comp, builder, index);
            // adapt.Run turns the adaptive value into a render fragment that re-renders when
            // UseHasChanges or, through the inner bind, UseErrors changes.
            return DslAdaptive.adapt.Run(
                    AValModule.bind<bool, NodeRenderFragment>(
                        new HasChangesToSaveButton(onSaved, hook, store, toolApi, snackbar, i18n, isLoading, rcState, toolListForm),
                        toolListForm.UseHasChanges()))
                .Invoke(comp, builder, next);
        }
    }

    /// <summary>
    /// Adapts a node fragment to Blazor's RenderFragment delegate shape by fixing the component.
    /// </summary>
    internal sealed class RenderFragmentInvoker2
    {
        public IComponent comp;
        public NodeRenderFragment node;

        public RenderFragmentInvoker2(IComponent comp, NodeRenderFragment node)
        {
            this.comp = comp;
            this.node = node;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // A RenderFragment gets its own builder scope, so sequence numbering restarts at 0 and
            // the returned index is not needed.
            node.Invoke(comp, tb, 0);
        }
    }

    internal sealed partial class ToolDetailArgs
    {
        public FSharpOption<string> actionsSectionName;
        public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;
        public FSharpOption<FSharpFunc<Unit, Unit>> onDelete;
        public IComponentHook hook;
        public IShareStore store;
        public ToolApi toolApi;
        public ISnackbar snackbar;
        public I18n i18n;
        public bool showDeleteBtn;
        public ChangeableValue<bool> isLoading;
        public ChangeableValue<short> rcState;
        public FSharpOption<int> toolListNr;
        public AdaptiveForm<ToolListCuo, string> toolListForm;

        public ToolDetailArgs(FSharpOption<string> actionsSectionName, FSharpOption<FSharpFunc<Unit, Unit>> onSaved, FSharpOption<FSharpFunc<Unit, Unit>> onDelete, IComponentHook hook, IShareStore store, ToolApi toolApi, ISnackbar snackbar, I18n i18n, bool showDeleteBtn, ChangeableValue<bool> isLoading, ChangeableValue<short> rcState, FSharpOption<int> toolListNr, AdaptiveForm<ToolListCuo, string> toolListForm)
        {
            this.actionsSectionName = actionsSectionName;
            this.onSaved = onSaved;
            this.onDelete = onDelete;
            this.hook = hook;
            this.store = store;
            this.toolApi = toolApi;
            this.snackbar = snackbar;
            this.i18n = i18n;
            this.showDeleteBtn = showDeleteBtn;
            this.isLoading = isLoading;
            this.rcState = rcState;
            this.toolListNr = toolListNr;
            this.toolListForm = toolListForm;
        }
    }

    /// <summary>
    /// The RenderFn given to DIComponent: gets the injected services as a tuple and builds
    /// per-instance state before returning the detail fragment.
    /// </summary>
    internal sealed class ToolDetailLoader : FSharpFunc<Tuple<IComponentHook, IShareStore, ToolApi, ISnackbar>, Task<NodeRenderFragment>>
    {
        public FSharpOption<int> toolListNr;
        public FSharpOption<string> actionsSectionName;
        public FSharpOption<bool> showDeleteBtn;
        public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;
        public FSharpOption<FSharpFunc<Unit, Unit>> onDelete;

        internal ToolDetailLoader(FSharpOption<int> toolListNr, FSharpOption<string> actionsSectionName, FSharpOption<bool> showDeleteBtn, FSharpOption<FSharpFunc<Unit, Unit>> onSaved, FSharpOption<FSharpFunc<Unit, Unit>> onDelete)
        {
            this.toolListNr = toolListNr;
            this.actionsSectionName = actionsSectionName;
            this.showDeleteBtn = showDeleteBtn;
            this.onSaved = onSaved;
            this.onDelete = onDelete;
        }

        public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore, ToolApi, ISnackbar> x)
        {
            IComponentHook hook = x.Item1;
            IShareStore store = x.Item2;
            ToolApi toolApi = x.Item3;
            ISnackbar snackbar = x.Item4;
            // GetI18n returns an option; .Value assumes the store already holds an I18n instance.
            I18n i18n = ShareStore.GetI18n(store).Value;
            // With no value given, the delete button is shown.
            bool showDelete = Operators.DefaultArg(showDeleteBtn, true);
            var isLoading = new ChangeableValue<bool>(false);
            // The rcState cell starts at 1 and is shared with the after-render task and the save
            // button.
            var rcState = new ChangeableValue<short>(1);

            FSharpOption<int> nr;
            // F# None is represented as null, so both a missing number and 0 become None. For
            // example, Some 0 → None and Some 42 → Some 42.
            if (toolListNr == null || toolListNr.Value == 0)
            {
                nr = null;
            }
            else
            {
                nr = FSharpOption<int>.Some(toolListNr.Value);
            }

            // The form starts from ToolListCuo.defaultValue and is tied to the hook, so its
            // lifetime follows the component.
            AdaptiveForm<ToolListCuo, string> form = AdaptiveFormExtensions.UseAdaptiveForm<ToolListCuo, string>(hook, ToolListCuo.defaultValue);
            Expression<Func<ToolListCuo, string>> identField = m => m.Ident;
            string requiredMsg = i18n.tran("Validation.Required", Array.Empty<object>());
            // Attaches one required-field validator to Ident using the localized message; its
            // failures feed UseErrors and so disable the save button.
            AdaptiveForm<ToolListCuo, string> toolListForm = form.AddValidators(
                identField,
                false,
                FSharpList<FieldValidator>.Cons(new RequiredValidator(requiredMsg), FSharpList<FieldValidator>.Empty));

            // Runs once after the first render, with the same form, state cells and normalized
            // number the view uses, so anything it writes shows up in the rendered view.
            hook.AddFirstAfterRenderTask(new ToolListRenderClosure(hook, toolApi, isLoading, rcState, nr, toolListForm));

            // Everything is built synchronously, so an already completed task is returned.
            return Task.FromResult(new NodeRenderFragment(
                new ToolDetailArgs(actionsSectionName, onSaved, onDelete, hook, store, toolApi, snackbar, i18n, showDelete, isLoading, rcState, nr, toolListForm).Invoke));
        }
    }

    /// <summary>
    /// Mounts the DI-backed detail component, forwarding the optional parameters unchanged to a new
    /// ToolDetailLoader.
    /// </summary>
    internal sealed class ToolDetailHost
    {
        public FSharpOption<int> toolListNr;
        public FSharpOption<string> actionsSectionName;
        public FSharpOption<bool> showDeleteBtn;
        public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;
        public FSharpOption<FSharpFunc<Unit, Unit>> onDelete;

        public ToolDetailHost(FSharpOption<int> toolListNr, FSharpOption<string> actionsSectionName, FSharpOption<bool> showDeleteBtn, FSharpOption<FSharpFunc<Unit, Unit>> onSaved, FSharpOption<FSharpFunc<Unit, Unit>> onDelete)
        {
            this.toolListNr = toolListNr;
            this.actionsSectionName = actionsSectionName;
            this.showDeleteBtn = showDeleteBtn;
            this.onSaved = onSaved;
            this.onDelete = onDelete;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore, ToolApi, ISnackbar>>>(index);
            // A new Guid each time this fragment runs, so the key string differs on every render.
            string key = "DIComponent-" + Guid.NewGuid().ToString();
            var keyAttr = new AttrRenderFragment(new KeyedFragment(key).Invoke);
            // The key fragment starts after the component's sequence number and returns the index
            // for the next attributes.
            int next = keyAttr.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "RenderFn", new ToolDetailLoader(toolListNr, actionsSectionName, showDeleteBtn, onSaved, onDelete));
            // IsStatic false is passed to DIComponent alongside RenderFn; the returned index is
            // one past this last attribute.
            builder.AddAttribute(next + 1, "IsStatic", false);
            builder.CloseComponent();
            return next + 2;
        }
    }

    /// <summary>
    /// Applies a key to the element or component currently open in the builder.
    /// </summary>
    internal sealed class KeyAttributeWriter
    {
        public string Key;

        public KeyAttributeWriter(string key)
        {
            this.Key = key;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.SetKey(Key);
            // SetKey uses no sequence number, so the same index is handed back to the next
            // fragment.
            return index;
        }
    }

    internal sealed class CloseClickHandler
    {
        public FSharpFunc<Unit, Unit> onClose;

        public CloseClickHandler(FSharpFunc<Unit, Unit> onClose)
        {
            this.onClose = onClose;
        }

        /// <summary>
        /// The mouse event details are ignored; the callback takes F# unit, which is null in .NET.
        /// </summary>
        internal void Invoke(MouseEventArgs args)
        {
            onClose.Invoke(null);
        }
    }

    internal sealed class CloseIconButton
    {
        public FSharpFunc<Unit, Unit> onClose;

        public CloseIconButton(FSharpFunc<Unit, Unit> onClose)
        {
            this.onClose = onClose;
        }

        /// <summary>
        /// Emits a MudIconButton with an inline style, an SVG icon and a click callback, using four
        /// sequence numbers from index to index + 3.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudIconButton>(index);
            int seq = index + 1;
            // The StringBuilder comes from a shared pool and is returned in the finally block even
            // if building or adding the attribute throws.
            StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
            try
            {
                // The text is "position: absolute; top: 0px; right: 0px; background-color:
                // var(--mud-palette-background); ", which pins the button to the top-right corner
                // of its positioned container.
                builder.AddAttribute(seq, "style",
                    sb.Append("position").Append(": ").Append("absolute").Append("; ")
                      .Append("top").Append(": ").Append(0).Append("px; ")
                      .Append("right").Append(": ").Append(0).Append("px; ")
                      .Append("background-color").Append(": ").Append("var(--mud-palette-background)").Append("; ")
                      .ToString());
            }
            finally
            {
                Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
            }

            builder.AddAttribute(seq + 1, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
            // The callback is created with comp as receiver, so Blazor notifies that component
            // after the click, and onClose runs through CloseClickHandler.
            builder.AddAttribute(seq + 2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseClickHandler(onClose).Invoke)));
            builder.CloseComponent();
            return seq + 3;
        }
    }
}
