/*
 * Builds two Blazor render fragments: a part edit form that runs inside a dialog, and an icon
 * button that opens part details. Each outer component opens a `DIComponent` under a fresh GUID
 * key and passes it a `RenderFn`. That function receives resolved services (hook, store, API,
 * snackbar or dialog service) and returns the real fragment. For the form, one set of state cells
 * and one adaptive form model are created per invocation and shared between the after-first-render
 * handler and the dialog builder. For the button, the click handler either navigates to the
 * selected part or shows the detail dialog.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Fun.Blazor;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Components.Part;
using LanriNor.Client.Share;
using LanriNor.Share.Tool;
using static LanriNor.Client.Share.Dialogs;

namespace RenderFragments {
    static partial class ComponentFragments {
        internal sealed partial class PartFormRenderer2 : FSharpFunc<Tuple<IComponentHook, IShareStore, ToolApi, MudBlazor.ISnackbar>, Task<NodeRenderFragment>> {
            [DebuggerNonUserCode]
            internal PartFormRenderer2(FSharpFunc<Unit, Unit> onClose, FSharpOption<int> partId, FSharpOption<FSharpFunc<Unit, Unit>> onSaved) {
                this.onClose = onClose;
                this.partId = partId;
                this.onSaved = onSaved;
            }

            public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore, ToolApi, ISnackbar> x) {
                IComponentHook hook = x.Item1;
                IShareStore store = x.Item2;
                ToolApi toolApi = x.Item3;
                ISnackbar snackbar = x.Item4;

                // The localized text source is read once here and reused for the validator message
                // and the dialog builder.
                var i18n = ShareStore.GetI18n(store).Value;

                // The tab state and the car type are `ChangeableValue` cells. The same instances
                // go to both `PartFormHandler` and `EditDialogBuilder`, so a change made by one is
                // seen by the other.
                var currentTabIndex = new ChangeableValue<bool>(false);

                // The car type starts at 1 as a `short`, before anything has loaded.
                var carType = new ChangeableValue<short>((short)1);

                FSharpOption<int> argP2;

                bool hasPartId;

                hasPartId = partId is not null;

                // Normalizes the id to three cases. `Some 5` becomes `Some 5`. `Some 0` becomes
                // null, which is how F# represents None. A missing id stays None. So an id of 0 is
                // treated the same as no id.
                argP2 = hasPartId ? partId.Value == 0 ? null : FSharpOption<int>.Some(partId.Value) : FSharpOption<int>.None;

                // The form starts from `PartCuo.defaultValue`, and its `Mid` field gets a single
                // required validator whose message is the localized "Validation.Required" text.
                var formModel = hook.UseAdaptiveForm<PartCuo, string>(PartCuo.defaultValue).AddValidators(x => x.Mid, false,
                        FSharpList<FSharpFunc<AdaptiveForm<PartCuo, string>, FSharpFunc<string, FSharpList<string>>>>.Cons(
                            new RequiredValidator(i18n.tran("Validation.Required", Array.Empty<object>())),
                            FSharpList<FSharpFunc<AdaptiveForm<PartCuo, string>, FSharpFunc<string, FSharpList<string>>>>.Empty)
                    );

                // Registered to run after the first render, so the handler works with the same
                // state cells and form model that the dialog builder below renders.
                hook.AddFirstAfterRenderTask(new PartFormHandler(hook, toolApi, currentTabIndex, carType, argP2, formModel));

                // Finishes synchronously; the fragment delegates all markup to
                // `EditDialogBuilder`.
                return Task.FromResult<NodeRenderFragment>(new NodeRenderFragment(new EditDialogBuilder(onClose, onSaved, hook, store, toolApi, snackbar, i18n, currentTabIndex, carType, argP2, formModel).Invoke));
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class PartFormComponent {
            public FSharpFunc<Unit, Unit> onClose;

            public FSharpOption<int> partId;

            public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

            public PartFormComponent(FSharpFunc<Unit, Unit> onClose, FSharpOption<int> partId, FSharpOption<FSharpFunc<Unit, Unit>> onSaved) {
                this.onClose = onClose;
                this.partId = partId;
                this.onSaved = onSaved;
            }

            /// <summary>
            /// The return value is the next free sequence number. It is taken from the key
            /// fragment's result, plus two for the attributes, so sequence numbers stay increasing.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore, ToolApi, MudBlazor.ISnackbar>>>(index);
                int num = index + 1;
                // A new GUID is generated on every call, so each render gives the `DIComponent` a
                // key it has not had before.
                string key = $"DIComponent-{Guid.NewGuid()}";
                AttrRenderFragment attrRenderFragment = new AttrRenderFragment(new KeyedFragment(key).Invoke);
                int num2 = attrRenderFragment.Invoke(comp, builder, num);
                // Each render passes a new `PartFormRenderer2` instance built from the current
                // field values.
                builder.AddAttribute(num2, "RenderFn", new PartFormRenderer2(onClose, partId, onSaved));
                int num3 = num2 + 1;
                builder.AddAttribute(num3, "IsStatic", false);
                int result = num3 + 1;
                builder.CloseComponent();
                return result;
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ComponentKeyRenderer {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string key;

            public ComponentKeyRenderer(string key) {
                this.key = key;
            }

            /// <summary>
            /// `SetKey` does not take a sequence number, so the incoming index is returned
            /// unchanged. The next attribute then reuses it.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.SetKey(key);
                return index;
            }
        }

        [Serializable]
        internal sealed class PartDetailDialogFactory : FSharpFunc<FunDialogProps, NodeRenderFragment> {
            public FSharpOption<int> partId;

            public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

            [DebuggerNonUserCode]
            internal PartDetailDialogFactory(FSharpOption<int> partId, FSharpOption<FSharpFunc<Unit, Unit>> onSaved) {
                this.partId = partId;
                this.onSaved = onSaved;
            }

            /// <summary>
            /// The dialog's own `ctx.Close` serves as the close callback. A present id is rewrapped
            /// as `Some`; otherwise null (None) is passed on.
            /// </summary>
            public override NodeRenderFragment Invoke(FunDialogProps ctx) {
                return partId != null ? PartDetail.Dialog(ctx.Close, FSharpOption<int>.Some(partId.Value), onSaved) : PartDetail.Dialog(ctx.Close, null, onSaved);
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class OpenPartDialogHandler {
            public FSharpOption<int> partId;

            public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

            public FSharpOption<bool> useNavigation;

            public IDialogService dialog;

            public IComponentHook hook;

            public OpenPartDialogHandler(FSharpOption<int> partId, FSharpOption<FSharpFunc<Unit, Unit>> onSaved, FSharpOption<bool> useNavigation, IDialogService dialog, IComponentHook hook) {
                this.partId = partId;
                this.onSaved = onSaved;
                this.useNavigation = useNavigation;
                this.dialog = dialog;
                this.hook = hook;
            }

            /// <summary>
            /// Navigation happens only when `partId` is present and `useNavigation` is `Some true`.
            /// For example, `partId` None, `useNavigation` None, or `useNavigation` `Some false`
            /// all fall through to the dialog below.
            /// </summary>
            internal void Invoke(MouseEventArgs delegateArg0) {
                if (partId is not null) {

                    if (useNavigation is not null) {
                        if (useNavigation.Value) {
                            LanriNor.Client.Components.Hooks.NavigateToSelectedPart(hook, FSharpOption<int>.Some(partId.Value));
                            return;
                        }
                    }

                }

                // The dialog is extra-large and full-width, and clicking the backdrop does not
                // close it. Neither option depends on whether a part id exists.
                LanriNor.Client.Share.Dialogs.ShowFunDialog(dialog, new DialogOptions() { MaxWidth = MaxWidth.ExtraLarge, FullWidth = true, BackdropClick = false }, new PartDetailDialogFactory(partId, onSaved));
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class IconButtonRenderer {
            public FSharpOption<int> partId;

            public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

            public FSharpOption<bool> useNavigation;

            public IDialogService dialog;

            public IComponentHook hook;

            public string icon2;

            public Size size2;

            public Color color2;

            public Variant variant2;

            public IconButtonRenderer(FSharpOption<int> partId, FSharpOption<FSharpFunc<Unit, Unit>> onSaved, FSharpOption<bool> useNavigation, IDialogService dialog, IComponentHook hook, string icon, Size size, Color color, Variant variant) {
                this.partId = partId;
                this.onSaved = onSaved;
                this.useNavigation = useNavigation;
                this.dialog = dialog;
                this.hook = hook;
                icon2 = icon;
                size2 = size;
                color2 = color;
                variant2 = variant;
            }

            /// <summary>
            /// Five attributes take consecutive sequence numbers after the component's own index.
            /// The method returns `index + 6` as the next free number.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.OpenComponent<MudIconButton>(index);
                int num = index + 1;
                // A new click handler is built on each render from the current fields.
                // `EventCallback.Factory.Create` ties it to `comp`, so the event is dispatched
                // through that component.
                builder.AddAttribute(num, "OnClick", EventCallback.Factory.Create(comp, new Action<MouseEventArgs>(new OpenPartDialogHandler(partId, onSaved, useNavigation, dialog, hook).Invoke)));
                int num2 = num + 1;
                builder.AddAttribute(num2, "Icon", icon2);
                int num3 = num2 + 1;
                builder.AddAttribute(num3, "Size", size2);
                int num4 = num3 + 1;
                builder.AddAttribute(num4, "Color", color2);
                int num5 = num4 + 1;
                builder.AddAttribute(num5, "Variant", variant2);
                int result = num5 + 1;
                builder.CloseComponent();
                return result;
            }
        }

        [Serializable]
        internal sealed class IconButtonFactory : FSharpFunc<Tuple<IDialogService, IComponentHook>, Task<NodeRenderFragment>> {
            public FSharpOption<int> partId;

            public FSharpOption<string> icon;

            public FSharpOption<Size> size;

            public FSharpOption<Color> color;

            public FSharpOption<Variant> variant;

            public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

            public FSharpOption<bool> useNavigation;

            [DebuggerNonUserCode]
            internal IconButtonFactory(FSharpOption<int> partId, FSharpOption<string> icon, FSharpOption<Size> size, FSharpOption<Color> color, FSharpOption<Variant> variant, FSharpOption<FSharpFunc<Unit, Unit>> onSaved, FSharpOption<bool> useNavigation) {
                this.partId = partId;
                this.icon = icon;
                this.size = size;
                this.color = color;
                this.variant = variant;
                this.onSaved = onSaved;
                this.useNavigation = useNavigation;
            }

            /// <summary>
            /// Any styling option that is None is replaced by a default: a built-in SVG path string
            /// for the icon, medium size, default colour and text variant.
            /// </summary>
            public override Task<NodeRenderFragment> Invoke(Tuple<IDialogService, IComponentHook> x) {
                IDialogService item = x.Item1;
                IComponentHook item2 = x.Item2;
                string argP = Microsoft.FSharp.Core.Operators.DefaultArg(icon,
                    "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M22 13h-8v-2h8v2zm0-6h-8v2h8V7zm-8 10h8v-2h-8v2zm-2-8v6c0 1.1-.9 2-2 2H4c-1.1 0-2-.9-2-2V9c0-1.1.9-2 2-2h6c1.1 0 2 .9 2 2zm-1.5 6l-2.25-3-1.75 2.26-1.25-1.51L3.5 15h7z\"/>");
                Size argP2 = Microsoft.FSharp.Core.Operators.DefaultArg(size, Size.Medium);
                Color argP3 = Microsoft.FSharp.Core.Operators.DefaultArg(color, Color.Default);
                Variant argP4 = Microsoft.FSharp.Core.Operators.DefaultArg(variant, Variant.Text);
                // The resolved dialog service and hook from the tuple become the renderer's
                // `dialog` and `hook`; the part id, saved callback and navigation flag pass
                // through unchanged.
                return Task.FromResult<NodeRenderFragment>(new NodeRenderFragment(new IconButtonRenderer(partId, onSaved, useNavigation, item, item2, argP, argP2, argP3, argP4).Invoke));
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class IconButtonComponent {
            public FSharpOption<int> partId;

            public FSharpOption<string> icon;

            public FSharpOption<Size> size;

            public FSharpOption<Color> color;

            public FSharpOption<Variant> variant;

            public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

            public FSharpOption<bool> useNavigation;

            public IconButtonComponent(FSharpOption<int> partId, FSharpOption<string> icon, FSharpOption<Size> size, FSharpOption<Color> color, FSharpOption<Variant> variant, FSharpOption<FSharpFunc<Unit, Unit>> onSaved, FSharpOption<bool> useNavigation) {
                this.partId = partId;
                this.icon = icon;
                this.size = size;
                this.color = color;
                this.variant = variant;
                this.onSaved = onSaved;
                this.useNavigation = useNavigation;
            }

            /// <summary>
            /// Mirrors `PartFormComponent.Invoke`, but it requests only the dialog service and the
            /// hook. It sets the key through `ComponentKeyRenderer`, whose index passes straight
            /// through, so `RenderFn` takes sequence `index + 1`.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.OpenComponent<DIComponent<Tuple<IDialogService, IComponentHook>>>(index);
                int num = index + 1;
                string key = $"DIComponent-{Guid.NewGuid()}";
                AttrRenderFragment attrRenderFragment = new AttrRenderFragment(new ComponentKeyRenderer(key).Invoke);
                int num2 = attrRenderFragment.Invoke(comp, builder, num);
                builder.AddAttribute(num2, "RenderFn", new IconButtonFactory(partId, icon, size, color, variant, onSaved, useNavigation));
                int num3 = num2 + 1;
                // `IsStatic` is set to false here, as in the part form component.
                builder.AddAttribute(num3, "IsStatic", false);
                int result = num3 + 1;
                builder.CloseComponent();
                return result;
            }
        }
    }
}
