/*
 * Builds the tool duplo editing dialog for a Fun.Blazor UI on top of MudBlazor.
 * ShowToolDuploDialogHandler opens a large full-width dialog whose body comes from
 * DialogBodyFactory, which wires closing through CloseDialogHandler into ToolDuploDialog.Create.
 * DialogComponentRenderer mounts a keyed DIComponent whose RenderFn, ToolDuploRenderFunc, resolves
 * the hook, store, tool component and ProcessApi, creates the shared form, loading flag and
 * rights, and builds the image, toolbar and form fragments. ToolDuploDialogContent then places
 * those fragments, an adaptive title and an action row inside a MudDialog, all sharing the same
 * AdaptiveForm and isLoading value.
 */
namespace ToolDuploColumns
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Threading.Tasks;
    using Fun.Blazor;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Quotations;

    internal static partial class BlazorDslHelpers
    {
        /// <summary>
        /// Renders the MudDialog for one dialog instance; every field is set once in the
        /// constructor and read by Invoke, and the same form and isLoading objects are shared with
        /// the toolbar, form view and action fragments built in ToolDuploRenderFunc.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class ToolDuploDialogContent
        {
            /// <summary>
            /// Called by the header's close control and passed on to the action fragments, so every
            /// close path runs the same handler.
            /// </summary>
            public FSharpFunc<Unit, Unit> onClose;

            /// <summary>
            /// None when the caller does not want to be told about a save; the action fragments
            /// receive it as an option and decide whether to call it.
            /// </summary>
            public FSharpOption<FSharpFunc<int, Unit>> onSaved;

            public FSharpOption<int> targetPlaceId;

            public FSharpOption<int> targetLocationId;

            public FSharpOption<string> titlePostfix;

            public Fun.Blazor.IComponentHook hook;

            public LanriNor.Client.Components.ProcessApi processApi;

            public Fun.Blazor.I18n.I18n Translations;

            /// <summary>
            /// Shared with the save-after-render task and the action binder, so a running request
            /// shows up in the content's loading view.
            /// </summary>
            public FSharp.Data.Adaptive.ChangeableValue<bool> isLoading;

            /// <summary>
            /// True when no toolDuploId was supplied, meaning the dialog creates rather than edits
            /// a record.
            /// </summary>
            public bool isNew;

            public bool hasAllWriteRight;

            /// <summary>
            /// The single form state shared by the title, toolbar, form view and actions; replacing
            /// it here would split their views of the data.
            /// </summary>
            public AdaptiveForm<LanriNor.Share.Process.ToolDuploCuo, string> toolDuploForm;

            /// <summary>
            /// These three fragments are built once per RenderFn call and only placed by Invoke,
            /// never rebuilt here.
            /// </summary>
            public NodeRenderFragment toolImage;

            public NodeRenderFragment toolbar;

            public NodeRenderFragment formView;

            public ToolDuploDialogContent(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<int, Unit>> onSaved, FSharpOption<int> targetPlaceId, FSharpOption<int> targetLocationId, FSharpOption<string> titlePostfix, Fun.Blazor.IComponentHook hook, LanriNor.Client.Components.ProcessApi processApi, Fun.Blazor.I18n.I18n i18n, FSharp.Data.Adaptive.ChangeableValue<bool> isLoading, bool isNew, bool hasAllWriteRight, AdaptiveForm<LanriNor.Share.Process.ToolDuploCuo, string> toolDuploForm, NodeRenderFragment toolImage, NodeRenderFragment toolbar, NodeRenderFragment formView)
            {
                this.onClose = onClose;
                this.onSaved = onSaved;
                this.targetPlaceId = targetPlaceId;
                this.targetLocationId = targetLocationId;
                this.titlePostfix = titlePostfix;
                this.hook = hook;
                this.processApi = processApi;
                this.Translations = i18n;
                this.isLoading = isLoading;
                this.isNew = isNew;
                this.hasAllWriteRight = hasAllWriteRight;
                this.toolDuploForm = toolDuploForm;
                this.toolImage = toolImage;
                this.toolbar = toolbar;
                this.formView = formView;
            }

            /// <summary>
            /// Writes the dialog into the render tree and returns the next free sequence number.
            /// The component opens at index, its attributes start at index + 1, the title and
            /// content attributes take whatever numbers dialogAttrs consumes, and DialogActions
            /// uses the number it returns. For index 0, if dialogAttrs returns 3, DialogActions
            /// goes at 3 and the method returns 4.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudBlazor.MudDialog>(index);
                int num;

                // Sequence numbers after the component's own number belong to its attributes.
                int contentIndex = index + 1;

                num = contentIndex;

                // The title re-renders whenever the locations hook's loading state changes, so it
                // can show location details for the target place and location once they arrive.
                Fun.Blazor.NodeRenderFragment titleView = Fun.Blazor.DslAdaptive.adapt.Run(FSharp.Data.Adaptive.AValModule.bind<Fun.Result.LoadingState<FSharpList<LanriNor.Share.Process.MlocationDetail>>, Fun.Blazor.NodeRenderFragment>(new BlazorDslHelpers.LoadingStateTitleBinder(targetPlaceId, targetLocationId, titlePostfix, toolDuploForm), LanriNor.Client.Components.Hooks_AppBasic.LocationsHook(hook, null)));

                // The header combines the adaptive title with onClose, giving the title bar its
                // own close action.
                Fun.Blazor.NodeRenderFragment headerView = new Fun.Blazor.NodeRenderFragment(new BlazorDslHelpers.DialogHeaderRenderer(onClose, titleView).Invoke);
                Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper titleWrapper = Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new Fun.Blazor.AttrRenderFragment(new BlazorDslHelpers.TitleContentRenderer(headerView).Invoke));

                Fun.Blazor.AttrRenderFragment titleAttr = titleWrapper.Item;

                // Wrapping again turns the title into an attribute fragment that
                // DialogContentRender can apply next to the body.
                Fun.Blazor.AttrRenderFragment titleContentAttr = new Fun.Blazor.AttrRenderFragment(new BlazorDslHelpers.AttrFragmentInvoker(titleAttr).Invoke);

                // Only the second constructor argument is set, to Some(true); the others are left
                // null.
                Fun.Blazor.DslAdaptive.AdaptiviewBuilder contentBuilder = new Fun.Blazor.DslAdaptive.AdaptiviewBuilder(null, FSharpOption<bool>.Some(true), null);

                // Body order is image, spacer, toolbar, spacer, loading view, spacer, form. The
                // loading view is the only adaptive entry and follows isLoading, so toggling the
                // flag refreshes just that slot.
                IEnumerable<Fun.Blazor.NodeRenderFragment> contentNodes = new Fun.Blazor.NodeRenderFragment[] { this.toolImage, LanriNor.Client.Share.BasicControls.spaceV5, this.toolbar, LanriNor.Client.Share.BasicControls.spaceV2, Fun.Blazor.DslAdaptive.adapt.Run(FSharp.Data.Adaptive.AValModule.bind<bool, Fun.Blazor.NodeRenderFragment>(BlazorDslHelpers.DefaultTitleBinder.Instance, this.isLoading)), LanriNor.Client.Share.BasicControls.spaceV4, this.formView };

                // The outer value is a constant, so this wrapper never re-renders on its own;
                // changes reach the page only through the adaptive parts inside the node list.
                Fun.Blazor.NodeRenderFragment contentView = contentBuilder.Run(FSharp.Data.Adaptive.AValModule.constant<Fun.Blazor.NodeRenderFragment>(new Fun.Blazor.NodeRenderFragment(new BlazorDslHelpers.ChildContentHolder(contentNodes).Invoke)));

                // Applies the title and body as attributes of the dialog when invoked with a
                // sequence number.
                Fun.Blazor.AttrRenderFragment dialogAttrs = new Fun.Blazor.AttrRenderFragment(new BlazorDslHelpers.DialogContentRender(titleContentAttr, contentView).Invoke);

                // Two action slots, filled below in order: the bound action view, then the
                // component-hosted action view.
                Fun.Blazor.NodeRenderFragment[] actions = new Fun.Blazor.NodeRenderFragment[2];

                // Slot 0 is rebuilt each time the form's integer field, selected by the
                // deserialized quotation, changes. LoadingStateBinder gets the callbacks, API,
                // translations, loading flag and write right to build the view for the current
                // value.
                actions[0] = Fun.Blazor.DslAdaptive.adapt.Run(FSharp.Data.Adaptive.AValModule.bind<int, Fun.Blazor.NodeRenderFragment>(new BlazorDslHelpers.LoadingStateBinder(onClose, onSaved, hook, processApi, Translations, this.isLoading, this.hasAllWriteRight), this.toolDuploForm.UseFieldValue<int>(Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression<Func<LanriNor.Share.Process.ToolDuploCuo, int>>(FSharpExpr.Cast<Func<LanriNor.Share.Process.ToolDuploCuo, int>>(FSharpExpr.Deserialize40(typeof(BlazorDslHelpers), new Type[] { typeof(LanriNor.Share.Process.ToolDuploCuo), typeof(Func<, >), typeof(int), typeof(Tuple<, >), typeof(string), typeof(Tuple<, , , , >) }, Type.EmptyTypes, Array.Empty<FSharpExpr>(), new byte[] { 1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 120, 1, 2, 73, 100, 1, 1, 51, 1, 1, 52, 1, 1, 53, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 96, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 80, 114, 111, 99, 101, 115, 115, 92, 84, 111, 111, 108, 68, 117, 112, 108, 111, 92, 84, 111, 111, 108, 68, 117, 112, 108, 111, 68, 105, 97, 108, 111, 103, 46, 102, 115, 0, 128, 211, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 5, 0, 1, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 6, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 8, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 0, 1, 0, 12, 9, 1, 1, 2, 7, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 12, 10, 1, 1, 2, 7, 1, 0, 0, 0, 1, 0, 20, 129, 160, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 62, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 129, 160, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 77, 1, 1, 2, 3, 1, 0, 0, 0, 0, 0, 0 }))))));
                Fun.Blazor.NodeRenderFragment[] actionSlots = actions;
                int slot = 1;

                // Captures the same state as the dialog itself so slot 1 acts on the identical
                // form, loading flag and callbacks.
                Fun.Blazor.NodeRenderFragment actionComponentView = new Fun.Blazor.NodeRenderFragment(new BlazorDslHelpers.DiComponentFragment(onClose, onSaved, targetPlaceId, targetLocationId, hook, processApi, Translations, isLoading, isNew, hasAllWriteRight, toolDuploForm).Invoke);

                // Slot 1 hosts that fragment through a separate node wrapper instead of inlining
                // it.
                actionSlots[slot] = new Fun.Blazor.NodeRenderFragment(new BlazorDslHelpers.DiComponentNodeFragment(actionComponentView).Invoke);

                // Only the local variable is reassigned; ChildContentHolder already holds the
                // earlier array, so the body content is not replaced by the actions.
                contentNodes = actions;

                Fun.Blazor.NodeRenderFragment actionsView = new Fun.Blazor.NodeRenderFragment(new BlazorDslHelpers.FragmentSequence(contentNodes).Invoke);

                // The title and body attributes must be written before DialogActions so sequence
                // numbers keep rising within the component.
                int nextIndex = dialogAttrs.Invoke(comp, builder, num);

                Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder target = builder;

                int attrIndex = nextIndex;

                // The attribute name must match the MudDialog parameter, or the action row will
                // not be shown.
                string attrName = "DialogActions";

                FSharpOption<Microsoft.AspNetCore.Components.IComponent> owner = FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp);

                // The actions fragment is turned into a plain Blazor RenderFragment bound to the
                // owning component, which is what a component parameter expects.
                target.AddAttribute(attrIndex, attrName, new Microsoft.AspNetCore.Components.RenderFragment(new BlazorDslHelpers.ComponentFragmentRunner(actionsView, owner).Invoke));

                // One number was used for DialogActions, so the next free one is nextIndex + 1.
                num = nextIndex + 1;
                builder.CloseComponent();
                return num;
            }
        }
        /// <summary>
        /// Serves as the DIComponent RenderFn; it holds the dialog arguments and, each time it is
        /// called with the injected services, builds the dialog's shared state and fragments.
        /// </summary>
        [Serializable]
        internal sealed class ToolDuploRenderFunc : FSharpFunc<Tuple<IComponentHook, Fun.Blazor.IShareStore, LanriNor.Client.Components.IToolComponent, LanriNor.Client.Components.ProcessApi>, Task<NodeRenderFragment>>
        {
            public FSharpFunc<Unit, Unit> onClose;

            public FSharpOption<FSharpFunc<int, Unit>> onSaved;

            public FSharpOption<int> toolNr;

            public FSharpOption<int> toolDuploId;

            public FSharpOption<int> targetPlaceId;

            public FSharpOption<int> targetLocationId;

            public FSharpOption<string> titlePostfix;

            [DebuggerNonUserCode]
            internal ToolDuploRenderFunc(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<int, Unit>> onSaved, FSharpOption<int> toolNr, FSharpOption<int> toolDuploId, FSharpOption<int> targetPlaceId, FSharpOption<int> targetLocationId, FSharpOption<string> titlePostfix)
            {
                this.onClose = onClose;
                this.onSaved = onSaved;
                this.toolNr = toolNr;
                this.toolDuploId = toolDuploId;
                this.targetPlaceId = targetPlaceId;
                this.targetLocationId = targetLocationId;
                this.titlePostfix = titlePostfix;
            }

            /// <summary>
            /// Makes one isLoading flag, one form and one set of rights per call, hands them to
            /// every fragment, and returns an already completed task because nothing here waits.
            /// </summary>
            public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, Fun.Blazor.IShareStore, LanriNor.Client.Components.IToolComponent, LanriNor.Client.Components.ProcessApi> x)
            {
                IComponentHook hook = x.Item1;

                Fun.Blazor.IShareStore store = x.Item2;

                LanriNor.Client.Components.IToolComponent toolComponent = x.Item3;

                LanriNor.Client.Components.ProcessApi processApi = x.Item4;

                // Translations come from the share store reached through the hook, not from the
                // injected store in Item2.
                Fun.Blazor.I18n.I18n i18n = LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;

                // Starts false; the save-after-render task and action fragments flip it while work
                // is running.
                FSharp.Data.Adaptive.ChangeableValue<bool> isLoading = new FSharp.Data.Adaptive.ChangeableValue<bool>(false);

                // An F# None option is null at runtime, so a missing toolDuploId marks a new
                // record.
                bool isNew = null == toolDuploId;

                // Checked once per RenderFn call against the injected store; rights that change
                // later are not re-read here.
                bool hasAllWriteRight = LanriNor.Client.Components.Stores.HasRights(store, new LanriNor.Share.SystemRight[] { LanriNor.Share.SystemRight.AllWrite });

                bool hasToolDuploRight = LanriNor.Client.Components.Stores.HasRights(store, new LanriNor.Share.SystemRight[] { LanriNor.Share.SystemRight.ToolDuploEdit });

                // The form starts from ToolDuploCuo.DefaultValue and is bound to this hook, so its
                // lifetime follows the DIComponent instance.
                Fun.Blazor.AdaptiveForm<LanriNor.Share.Process.ToolDuploCuo, string> toolDuploForm = Fun.Blazor.AdaptiveFormExtensions.UseAdaptiveForm<LanriNor.Share.Process.ToolDuploCuo, string>(hook, LanriNor.Share.Process.ToolDuploCuo.DefaultValue);

                // Handed only to the toolbar, which calls it with a tool number after its own
                // save.
                FSharpFunc<int, Unit> onToolDuploSaved = new ToolNrHandler(targetPlaceId, targetLocationId, processApi, toolDuploForm);

                // Registered to run after the first render, once the form exists, and given the
                // ids, API, loading flag and form to act on.
                hook.AddFirstAfterRenderTask(new BlazorDslHelpers.ToolDuploSaveClosure(toolNr, toolDuploId, targetPlaceId, targetLocationId, processApi, isLoading, toolDuploForm));

                Fun.Blazor.NodeRenderFragment toolImage = new Fun.Blazor.NodeRenderFragment(new BlazorDslHelpers.FlexCellRenderer(toolDuploForm).Invoke);

                Fun.Blazor.NodeRenderFragment toolbar = new Fun.Blazor.NodeRenderFragment(new BlazorDslHelpers.ToolDuploPaperRenderer(toolNr, targetPlaceId, targetLocationId, toolComponent, processApi, isNew, hasAllWriteRight, toolDuploForm, onToolDuploSaved).Invoke);

                // Only the form view receives the ToolDuploEdit right; the toolbar and actions
                // receive AllWrite alone.
                Fun.Blazor.NodeRenderFragment formView = new Fun.Blazor.NodeRenderFragment(new BlazorDslHelpers.DialogContext(processApi, i18n, hasAllWriteRight, hasToolDuploRight, toolDuploForm).Invoke);

                // Returns the dialog as a fragment whose Invoke is ToolDuploDialogContent.Invoke,
                // carrying all state built above.
                return Task.FromResult<NodeRenderFragment>(new Fun.Blazor.NodeRenderFragment(new BlazorDslHelpers.ToolDuploDialogContent(onClose, onSaved, targetPlaceId, targetLocationId, titlePostfix, hook, processApi, i18n, isLoading, isNew, hasAllWriteRight, toolDuploForm, toolImage, toolbar, formView).Invoke));
            }
        }
        /// <summary>
        /// Mounts the dialog through a DIComponent so its RenderFn receives the hook, share store,
        /// tool component and ProcessApi as one tuple.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class DialogComponentRenderer
        {
            public FSharpFunc<Unit, Unit> onClose;

            public FSharpOption<FSharpFunc<int, Unit>> onSaved;

            public FSharpOption<int> toolNr;

            public FSharpOption<int> toolDuploId;

            public FSharpOption<int> targetPlaceId;

            public FSharpOption<int> targetLocationId;

            public FSharpOption<string> titlePostfix;

            public DialogComponentRenderer(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<int, Unit>> onSaved, FSharpOption<int> toolNr, FSharpOption<int> toolDuploId, FSharpOption<int> targetPlaceId, FSharpOption<int> targetLocationId, FSharpOption<string> titlePostfix)
            {
                this.onClose = onClose;
                this.onSaved = onSaved;
                this.toolNr = toolNr;
                this.toolDuploId = toolDuploId;
                this.targetPlaceId = targetPlaceId;
                this.targetLocationId = targetLocationId;
                this.titlePostfix = titlePostfix;
            }

            /// <summary>
            /// Writes the DIComponent and its attributes and returns the next sequence number. For
            /// index 0: the component takes 0, the key step uses no number and returns 1, RenderFn
            /// takes 1, IsStatic takes 2, and 3 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<Fun.Blazor.DIComponent<Tuple<IComponentHook, Fun.Blazor.IShareStore, LanriNor.Client.Components.IToolComponent, LanriNor.Client.Components.ProcessApi>>>(index);
                int num;

                int startIndex = index + 1;

                num = startIndex;
                Fun.Blazor.AttrRenderFragment keyAttr;

                // The key is fixed, so Blazor keeps the component and its form across renders of
                // this fragment.
                keyAttr = new Fun.Blazor.AttrRenderFragment(new BlazorDslHelpers.KeyedRenderer("DIComponent-ToolDuploDialog").Invoke);
                // KeyedRenderer returns the index unchanged, so RenderFn gets the first attribute
                // number.
                int renderFnIndex = keyAttr.Invoke(comp, builder, num);

                // A new RenderFn object is passed each render, carrying the current dialog
                // arguments.
                builder.AddAttribute(renderFnIndex, "RenderFn", new ToolDuploRenderFunc(onClose, onSaved, toolNr, toolDuploId, targetPlaceId, targetLocationId, titlePostfix));

                int isStaticIndex = renderFnIndex + 1;

                // False is passed explicitly for IsStatic, instead of relying on the component's
                // default.
                builder.AddAttribute(isStaticIndex, "IsStatic", (false));

                // Moves past the IsStatic number so the caller continues with unused sequence
                // numbers.
                num = isStaticIndex + 1;
                builder.CloseComponent();
                return num;
            }
        }
        /// <summary>
        /// Attribute step that only sets the element key, letting Blazor match the element across
        /// renders by this string.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class KeyedRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string Key;

            public KeyedRenderer(string key)
            {
                this.Key = key;
            }

            /// <summary>
            /// SetKey does not use a sequence number, which is why the incoming index is returned
            /// unchanged.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.SetKey(this.Key);
                return index;
            }
        }
        /// <summary>
        /// Close action given to the dialog; it always dismisses the dialog first and only then
        /// calls the caller's optional onClose.
        /// </summary>
        [Serializable]
        internal sealed class CloseDialogHandler : FSharpFunc<Unit, Unit>
        {
            public FSharpOption<FSharpFunc<Unit, Unit>> onClose;

            public LanriNor.Client.Share.Dialogs.FunDialogProps ctx;

            [DebuggerNonUserCode]
            internal CloseDialogHandler(FSharpOption<FSharpFunc<Unit, Unit>> onClose, LanriNor.Client.Share.Dialogs.FunDialogProps ctx)
            {
                this.onClose = onClose;
                this.ctx = ctx;
            }

            /// <summary>
            /// Returns null as the F# unit value when no onClose was supplied; otherwise returns
            /// whatever onClose returns.
            /// </summary>
            public override Unit Invoke(Unit unitVar0)
            {
                // Closing through the dialog context happens before the caller's callback, so that
                // callback runs after the dialog has been asked to close.
                this.ctx.Close.Invoke(null);
                if (null != this.onClose)
                {
                }
                else
                {
                    return null;
                }

                FSharpOption<FSharpFunc<Unit, Unit>> close = this.onClose;

                return close.Value.Invoke(null);
            }
        }
        /// <summary>
        /// Body factory handed to ShowDialog; the dialog helper calls it with its context, and it
        /// forwards every stored argument to ToolDuploDialog.Create.
        /// </summary>
        [Serializable]
        internal sealed class DialogBodyFactory : FSharpFunc<LanriNor.Client.Share.Dialogs.FunDialogProps, NodeRenderFragment>
        {
            public FSharpOption<int> toolNr;

            public FSharpOption<int> toolDuploId;

            public FSharpOption<FSharpFunc<int, Unit>> onSaved;

            public FSharpOption<FSharpFunc<Unit, Unit>> onClose;

            public FSharpOption<int> targetPlaceId;

            public FSharpOption<int> targetLocationId;

            public FSharpOption<string> titlePostfix;

            [DebuggerNonUserCode]
            internal DialogBodyFactory(FSharpOption<int> toolNr, FSharpOption<int> toolDuploId, FSharpOption<FSharpFunc<int, Unit>> onSaved, FSharpOption<FSharpFunc<Unit, Unit>> onClose, FSharpOption<int> targetPlaceId, FSharpOption<int> targetLocationId, FSharpOption<string> titlePostfix)
            {
                this.toolNr = toolNr;
                this.toolDuploId = toolDuploId;
                this.onSaved = onSaved;
                this.onClose = onClose;
                this.targetPlaceId = targetPlaceId;
                this.targetLocationId = targetLocationId;
                this.titlePostfix = titlePostfix;
            }

            /// <summary>
            /// A new CloseDialogHandler is made for each context, so each opened dialog closes
            /// itself and not another.
            /// </summary>
            public override NodeRenderFragment Invoke(LanriNor.Client.Share.Dialogs.FunDialogProps ctx)
            {
                return LanriNor.Client.Process.ToolDuplo.ToolDuploDialog.Create(new BlazorDslHelpers.CloseDialogHandler(onClose, ctx), onSaved, toolNr, toolDuploId, targetPlaceId, targetLocationId, titlePostfix);
            }
        }
        /// <summary>
        /// Click handler that opens the dialog; it holds the arguments and the hook, because
        /// ShowDialog needs the hook to reach the dialog host.
        /// </summary>
        [Serializable]
        internal sealed class ShowToolDuploDialogHandler : FSharpFunc<Unit, Unit>
        {
            public FSharpOption<int> toolNr;

            public FSharpOption<int> toolDuploId;

            public FSharpOption<FSharpFunc<int, Unit>> onSaved;

            public FSharpOption<FSharpFunc<Unit, Unit>> onClose;

            public FSharpOption<int> targetPlaceId;

            public FSharpOption<int> targetLocationId;

            public FSharpOption<string> titlePostfix;

            public Fun.Blazor.IComponentHook hook;

            [DebuggerNonUserCode]
            internal ShowToolDuploDialogHandler(FSharpOption<int> toolNr, FSharpOption<int> toolDuploId, FSharpOption<FSharpFunc<int, Unit>> onSaved, FSharpOption<FSharpFunc<Unit, Unit>> onClose, FSharpOption<int> targetPlaceId, FSharpOption<int> targetLocationId, FSharpOption<string> titlePostfix, Fun.Blazor.IComponentHook hook)
            {
                this.toolNr = toolNr;
                this.toolDuploId = toolDuploId;
                this.onSaved = onSaved;
                this.onClose = onClose;
                this.targetPlaceId = targetPlaceId;
                this.targetLocationId = targetLocationId;
                this.titlePostfix = titlePostfix;
                this.hook = hook;
            }

            /// <summary>
            /// Fresh options are built on each call, so one opening never changes the settings of
            /// another.
            /// </summary>
            public override Unit Invoke(Unit unitVar0)
            {
                Fun.Blazor.IComponentHook currentHook = this.hook;

                MudBlazor.DialogOptions options = new MudBlazor.DialogOptions();

                // Large maximum width combined with full width makes the dialog fill the space up
                // to that limit.
                options.MaxWidth = new Nullable<MudBlazor.MaxWidth>(MudBlazor.MaxWidth.Large);
                options.FullWidth = new Nullable<bool>(true);

                // ShowDialog is given the factory rather than content, so the body is built only
                // when the dialog calls it with its context.
                LanriNor.Client.Share.Dialogs.ShowDialog(currentHook, options, new BlazorDslHelpers.DialogBodyFactory(toolNr, toolDuploId, onSaved, onClose, targetPlaceId, targetLocationId, titlePostfix));

                return null;
            }
        }
        [Serializable]
        internal sealed partial class IconButtonHook : FSharpFunc<Fun.Blazor.IComponentHook, Task<NodeRenderFragment>>
        {
            /// <summary>
            /// The first seven fields are the same arguments ShowToolDuploDialogHandler takes; the
            /// fields after titlePostfix are optional button settings, where None means the value
            /// was not given.
            /// </summary>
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

            public FSharpOption<MudBlazor.Variant> variant;

            public FSharpOption<bool> vertical;

            public FSharpOption<MudBlazor.Color> color;

            public FSharpOption<bool> disabled;

            public FSharpOption<MudBlazor.Size> size;
        }
    }
}
