/*
 * Builds the Blazor render tree for a tool editing dialog and for the icon button that opens it,
 * using hand-written render functions and F# function objects. ToolButtonHost and ToolDialogHost
 * each place a DIComponent whose RenderFn receives injected services. The factories then create
 * per-instance state and return a renderer that writes components into the builder. Clicking the
 * button either navigates with the selected tool number or shows a MudBlazor dialog whose body
 * comes from ToolDetail.Dialog. Inside the dialog, isLoading, rcState and the adaptive form are
 * shared by the after-render load task, the content binder and both action bindings, and each
 * Invoke returns the next free sequence number.
 */
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using LanriNor.Client.Components;
using LanriNor.Client.Components.Tool;
using LanriNor.Share.Tool;
using _other_root_ = global::LanriNor.Client.Share.Dialogs;


namespace RenderFragments;

internal static partial class RenderFragments2
{
    internal sealed partial class ToolDialogRenderer
    {
        /// <summary>
        /// Writes the MudDialog: a title attribute, content bound to isLoading, and the
        /// DialogActions fragment. Sequence numbers start at index for the component and continue
        /// from whatever dialogContent returns, so the final return is one past the DialogActions
        /// attribute.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudDialog>(index);
            int next = index + 1;
            string title = i18n.tran("Widgets.Toolassembly.Title", Array.Empty<object>());
            // The suffix appears only when a nonzero tool number was given, so tool 42 gives "
            // #42". Invariant culture keeps the number's formatting independent of the current
            // culture.
            string suffix = currentToolNr != null
                ? " #" + currentToolNr.Value.ToString(CultureInfo.InvariantCulture)
                : "";
            string fullTitle = title + suffix;

            AttrRenderFragment titleAttr;
            // An empty title (no translated text and no number) puts only the close button in the
            // title slot. Otherwise the text is placed in a dialog title together with the close
            // action.
            if (string.IsNullOrEmpty(fullTitle))
            {
                NodeRenderFragment closeButton = new NodeRenderFragment(new CloseIconButtonRenderer(onClose).Invoke);
                AttrRenderFragment titleContent = Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper
                    .NewAttrRenderFragmentWrapper(new AttrRenderFragment(new TitleContentRenderer(closeButton).Invoke)).Item;
                titleAttr = new AttrRenderFragment(new AttributeFragmentRenderer(titleContent).Invoke);
            }
            else
            {
                NodeRenderFragment titleText = new NodeRenderFragment(new ContentRenderer3(fullTitle).Invoke);
                NodeRenderFragment dialogTitle = new NodeRenderFragment(new DialogTitleRenderer(onClose, titleText).Invoke);
                AttrRenderFragment titleContent = Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper
                    .NewAttrRenderFragmentWrapper(new AttrRenderFragment(new TitleContentFragment2(dialogTitle).Invoke)).Item;
                titleAttr = new AttrRenderFragment(new AttrFragmentForwarder(titleContent).Invoke);
            }

            // The content is an adaptive view over isLoading: LoadingBinder picks the fragment
            // each time the flag changes, and it gets the same state and form that the load task
            // and the actions use.
            NodeRenderFragment content = new DslAdaptive.AdaptiviewBuilder(null, FSharpOption<bool>.Some(true), null)
                .Run(AValModule.bind<bool, NodeRenderFragment>(
                    new LoadingBinder(toolNr, onSaved, hook, store, i18n, rcState, toolForm),
                    isLoading));
            AttrRenderFragment dialogContent = new AttrRenderFragment(new DialogContentFragment(titleAttr, content).Invoke);

            // There are two action fragments. The first is re-evaluated when rcState changes and
            // the second when the form's has-changes flag changes; only the save binding also gets
            // the snackbar and i18n.
            IEnumerable<NodeRenderFragment> actions = new NodeRenderFragment[]
            {
                DslAdaptive.adapt.Run(AValModule.bind<short, NodeRenderFragment>(
                    new ToolFormFieldBinding(onClose, onSaved, hook, store, toolApi, isLoading, toolForm),
                    rcState)),
                DslAdaptive.adapt.Run(AValModule.bind<bool, NodeRenderFragment>(
                    new SaveButtonBinding(onClose, onSaved, hook, store, toolApi, snackbar, i18n, isLoading, rcState, toolForm),
                    toolForm.UseHasChanges()))
            };
            NodeRenderFragment actionsFragment = new NodeRenderFragment(new FragmentSequence(actions).Invoke);

            // dialogContent writes its attributes from next onward and returns the next free
            // sequence number, which DialogActions then takes.
            int afterContent = dialogContent.Invoke(comp, builder, next);
            // The actions fragment is wrapped as a RenderFragment with this component passed in,
            // so its callbacks are tied to comp.
            builder.AddAttribute(afterContent, "DialogActions",
                new RenderFragment(new OptionalComponentFragment(actionsFragment, FSharpOption<IComponent>.Some(comp)).Invoke));
            builder.CloseComponent();
            return afterContent + 1;
        }
    }

    /// <summary>
    /// This is the RenderFn handed to DIComponent. It receives the injected hook, store, tool API
    /// and snackbar, sets up per-dialog state, and returns the dialog renderer.
    /// </summary>
    internal sealed class ToolDialogContentFactory
        : FSharpFunc<Tuple<IComponentHook, IShareStore, ToolApi, ISnackbar>, Task<NodeRenderFragment>>
    {
        public FSharpFunc<Unit, Unit> onClose;
        public FSharpOption<int> toolNr;
        public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

        internal ToolDialogContentFactory(FSharpFunc<Unit, Unit> onClose, FSharpOption<int> toolNr, FSharpOption<FSharpFunc<Unit, Unit>> onSaved)
        {
            this.onClose = onClose;
            this.toolNr = toolNr;
            this.onSaved = onSaved;
        }

        public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore, ToolApi, ISnackbar> x)
        {
            var  hook = x.Item1;
            var store = x.Item2;
            var service = x.Item3;
            var mudMessage= x.Item4;
            var i18n = LanriNor.Client.Share.ShareStore.GetI18n(store).Value;
            // isLoading starts false and rcState starts at 1. These cells are shared with the load
            // task, the binders and the renderer.
            var isLoading = new ChangeableValue<bool>(false);
            var rcState= new ChangeableValue<short>(1);

            // A tool number of 0 is treated like none, so Some 0 and None both give no title
            // suffix, while Some 7 stays Some 7. The load task still receives the raw toolNr.
            FSharpOption<int> currentToolNr = toolNr == null  ? null : toolNr.Value == 0 ? null: FSharpOption<int>.Some(toolNr.Value) ;

            // The form starts from ToolCuo.defaultValue; filling it from the loaded tool is left
            // to the after-render task.
            var toolForm= AdaptiveFormExtensions.UseAdaptiveForm<ToolCuo, string>(hook, ToolCuo.defaultValue);

            // Registered as a first-after-render task, so loading starts after the dialog has
            // rendered once rather than during setup.
            hook.AddFirstAfterRenderTask(new ToolLoadClosure(toolNr, hook, service, isLoading, rcState, toolForm));

            return Task.FromResult(new NodeRenderFragment(
                new ToolDialogRenderer(onClose, toolNr, onSaved, hook, store, service, mudMessage, i18n, isLoading, rcState, currentToolNr, toolForm).Invoke));
        }
    }

    /// <summary>
    /// Places a DIComponent that supplies hook, store, tool API and snackbar to
    /// ToolDialogContentFactory.
    /// </summary>
    internal sealed class ToolDialogHost
    {
        public FSharpFunc<Unit, Unit> onClose;
        public FSharpOption<int> toolNr;
        public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

        public ToolDialogHost(FSharpFunc<Unit, Unit> onClose, FSharpOption<int> toolNr, FSharpOption<FSharpFunc<Unit, Unit>> onSaved)
        {
            this.onClose = onClose;
            this.toolNr = toolNr;
            this.onSaved = onSaved;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore, ToolApi, ISnackbar>>>(index);
            // A new Guid is generated on every call, so the key differs on each render of this
            // fragment. Blazor treats a changed key as a different element and creates a new
            // DIComponent instead of updating the previous one.
            string key = "DIComponent-" + Guid.NewGuid().ToString();
            AttrRenderFragment keyAttr = new AttrRenderFragment(new RenderKey(key).Invoke);
            // RenderKey writes no frame and returns the index unchanged, so RenderFn takes index +
            // 1 and IsStatic takes index + 2.
            int next = keyAttr.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "RenderFn", new ToolDialogContentFactory(onClose, toolNr, onSaved));
            builder.AddAttribute(next + 1, "IsStatic", false);
            builder.CloseComponent();
            // Returns index + 3, one past IsStatic.
            return next + 2;
        }
    }

    /// <summary>
    /// An attribute fragment that only sets the key on the currently open component; it consumes no
    /// sequence number.
    /// </summary>
    internal sealed class RenderKey
    {
        public string Key;

        public RenderKey(string key)
        {
            Key = key;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.SetKey(Key);
            return index;
        }
    }

    /// <summary>
    /// The dialog body function passed to ShowFunDialog. It hands the dialog's Close callback to
    /// ToolDetail.Dialog so the body can close its own dialog.
    /// </summary>
    internal sealed class ToolDetailDialogFn : FSharpFunc<_other_root_.FunDialogProps, NodeRenderFragment>
    {
        public FSharpOption<int> toolNr;
        public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

        internal ToolDetailDialogFn(FSharpOption<int> toolNr, FSharpOption<FSharpFunc<Unit, Unit>> onSaved)
        {
            this.toolNr = toolNr;
            this.onSaved = onSaved;
        }

        public override NodeRenderFragment Invoke(_other_root_.FunDialogProps ctx)
        {
            // A present tool number is passed on as Some; with none, ToolDetail.Dialog receives
            // null, which opens the dialog with no tool.
            if (toolNr != null)
            {
                return ToolDetail.Dialog(ctx.Close, FSharpOption<int>.Some(toolNr.Value), onSaved);
            }
            return ToolDetail.Dialog(ctx.Close, null, onSaved);
        }
    }

    internal sealed class ToolButtonClickHandler
    {
        public FSharpOption<int> toolNr;
        public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;
        public FSharpOption<bool> useNavigation;
        public IDialogService dialog;
        public IComponentHook hook;

        public ToolButtonClickHandler(FSharpOption<int> toolNr, FSharpOption<FSharpFunc<Unit, Unit>> onSaved, FSharpOption<bool> useNavigation, IDialogService dialog, IComponentHook hook)
        {
            this.toolNr = toolNr;
            this.onSaved = onSaved;
            this.useNavigation = useNavigation;
            this.dialog = dialog;
            this.hook = hook;
        }

        internal void Invoke(MouseEventArgs args)
        {
            // Navigation replaces the dialog only when a tool number exists and useNavigation is
            // Some true. A missing tool number always opens the dialog, even when navigation is
            // requested.
            if (toolNr != null && useNavigation != null && useNavigation.Value)
            {
                LanriNor.Client.Components.Tool.Hooks.NavigateWithSelectedToolNr(hook, FSharpOption<int>.Some(toolNr.Value));
                return;
            }

            // Medium max width stretched to full width. Backdrop clicks do not close it, so the
            // dialog is left through its own controls.
            var options = new DialogOptions
            {
                MaxWidth = MaxWidth.Medium,
                FullWidth = true,
                BackdropClick = false
            };
            _other_root_.ShowFunDialog(dialog, options, new ToolDetailDialogFn(toolNr, onSaved));
        }
    }

    internal sealed class ToolIconButtonRenderer
    {
        public FSharpOption<int> toolNr;
        public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;
        public FSharpOption<bool> useNavigation;
        public IDialogService dialog;
        public IComponentHook hook;
        public string Icon;
        public Size Size;
        public Color Color;
        public Variant Variant;

        public ToolIconButtonRenderer(FSharpOption<int> toolNr, FSharpOption<FSharpFunc<Unit, Unit>> onSaved, FSharpOption<bool> useNavigation, IDialogService dialog, IComponentHook hook, string icon, Size size, Color color, Variant variant)
        {
            this.toolNr = toolNr;
            this.onSaved = onSaved;
            this.useNavigation = useNavigation;
            this.dialog = dialog;
            this.hook = hook;
            Icon = icon;
            Size = size;
            Color = color;
            Variant = variant;
        }

        /// <summary>
        /// Writes a MudIconButton with five attributes; sequence numbers run from index to index +
        /// 5, and index + 6 is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudIconButton>(index);
            int next = index + 1;
            // A new click handler is built on each render from the current fields. comp is the
            // callback receiver, so the event is dispatched through that component.
            builder.AddAttribute<MouseEventArgs>(next, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(comp,
                    new Action<MouseEventArgs>(new ToolButtonClickHandler(toolNr, onSaved, useNavigation, dialog, hook).Invoke)));
            builder.AddAttribute(next + 1, "Icon", (object)Icon);
            builder.AddAttribute(next + 2, "Size", Size);
            builder.AddAttribute(next + 3, "Color", Color);
            builder.AddAttribute(next + 4, "Variant", Variant);
            builder.CloseComponent();
            return next + 5;
        }
    }

    internal sealed class ToolIconButtonFactory
        : FSharpFunc<Tuple<IDialogService, IComponentHook>, Task<NodeRenderFragment>>
    {
        public FSharpOption<int> toolNr;
        public FSharpOption<string> icon;
        public FSharpOption<Size> size;
        public FSharpOption<Color> color;
        public FSharpOption<Variant> variant;
        public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;
        public FSharpOption<bool> useNavigation;

        internal ToolIconButtonFactory(FSharpOption<int> toolNr, FSharpOption<string> icon, FSharpOption<Size> size, FSharpOption<Color> color, FSharpOption<Variant> variant, FSharpOption<FSharpFunc<Unit, Unit>> onSaved, FSharpOption<bool> useNavigation)
        {
            this.toolNr = toolNr;
            this.icon = icon;
            this.size = size;
            this.color = color;
            this.variant = variant;
            this.onSaved = onSaved;
            this.useNavigation = useNavigation;
        }

        /// <summary>
        /// Options that are not set fall back to a built-in SVG path icon, medium size, default
        /// color and text variant before the renderer is built.
        /// </summary>
        public override Task<NodeRenderFragment> Invoke(Tuple<IDialogService, IComponentHook> x)
        {
            IDialogService dialog = x.Item1;
            IComponentHook hook = x.Item2;
            string icon = Microsoft.FSharp.Core.Operators.DefaultArg(this.icon, "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M22 13h-8v-2h8v2zm0-6h-8v2h8V7zm-8 10h8v-2h-8v2zm-2-8v6c0 1.1-.9 2-2 2H4c-1.1 0-2-.9-2-2V9c0-1.1.9-2 2-2h6c1.1 0 2 .9 2 2zm-1.5 6l-2.25-3-1.75 2.26-1.25-1.51L3.5 15h7z\"/>");
            Size size = Microsoft.FSharp.Core.Operators.DefaultArg(this.size, Size.Medium);
            Color color = Microsoft.FSharp.Core.Operators.DefaultArg(this.color, Color.Default);
            Variant variant = Microsoft.FSharp.Core.Operators.DefaultArg(this.variant, Variant.Text);

            return Task.FromResult(new NodeRenderFragment(
                new ToolIconButtonRenderer(toolNr, onSaved, useNavigation, dialog, hook, icon, size, color, variant).Invoke));
        }
    }

    /// <summary>
    /// Same hosting pattern as ToolDialogHost, but the DIComponent injects only the dialog service
    /// and hook for ToolIconButtonFactory.
    /// </summary>
    internal sealed class ToolButtonHost
    {
        public FSharpOption<int> toolNr;
        public FSharpOption<string> icon;
        public FSharpOption<Size> size;
        public FSharpOption<Color> color;
        public FSharpOption<Variant> variant;
        public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;
        public FSharpOption<bool> useNavigation;

        public ToolButtonHost(FSharpOption<int> toolNr, FSharpOption<string> icon, FSharpOption<Size> size, FSharpOption<Color> color, FSharpOption<Variant> variant, FSharpOption<FSharpFunc<Unit, Unit>> onSaved, FSharpOption<bool> useNavigation)
        {
            this.toolNr = toolNr;
            this.icon = icon;
            this.size = size;
            this.color = color;
            this.variant = variant;
            this.onSaved = onSaved;
            this.useNavigation = useNavigation;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DIComponent<Tuple<IDialogService, IComponentHook>>>(index);
            // As in ToolDialogHost, a fresh key on each call means each render of this fragment
            // produces a new DIComponent instance.
            string key = "DIComponent-" + Guid.NewGuid().ToString();
            AttrRenderFragment keyAttr = new AttrRenderFragment(new RenderKey(key).Invoke);
            int next = keyAttr.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "RenderFn", new ToolIconButtonFactory(toolNr, icon, size, color, variant, onSaved, useNavigation));
            builder.AddAttribute(next + 1, "IsStatic", false);
            builder.CloseComponent();
            return next + 2;
        }
    }
}
