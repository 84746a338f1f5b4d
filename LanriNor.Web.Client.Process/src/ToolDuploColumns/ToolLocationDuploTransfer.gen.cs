/*
 * Opens a full-width MudBlazor dialog for one tool duplo and builds the dialog's contents.
 * OpenTransferDialogAction shows the dialog. ToolDuploTransferDialogBuilder fills in the close
 * action and a default title, and ToolDuploTransferDialog.Create produces the content. Inside the
 * content, a DIComponent resolves a component hook, ProcessApi and IDialogService, keyed by the
 * duplo id. ToolDuploTransferLoader then sets up adaptive state, schedules the duplo load after
 * the first render, and chooses between two views driven by the filter. DialogRenderer and
 * DialogBodyFragment place a title row with a close control and a fixed-height body into
 * MudDialog, and each fragment takes a starting sequence number and returns the next free one.
 */
using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Process.ToolDuplo;
using LanriNor.Client.Process;
using LanriNor.Client.Components;
using Fun.Blazor.Utils;
using Fun.Result;
using Microsoft.FSharp.Reflection;
using Fun.OData.Query;
using LanriNor.Client.Share;
namespace ToolDuploColumns
{
    internal static partial class ColumnFragments2
    {
        internal sealed partial class DialogBodyFragment
        {
            /// <summary>
            /// Renders the fixed-height body: the dialog content first, then a hook-scoped
            /// DIComponent, continuing the sequence numbers that dialogContent hands back.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "div");
                // The height leaves 200px of the viewport for the dialog chrome, so the body fills
                // the rest of the screen.
                builder.AddAttribute(index + 1, "style", "height: calc(100vh - 200px); ");
                int next = dialogContent.Invoke(comp, builder, index + 2);

                NodeRenderFragment renderFn = new NodeRenderFragment(new DIComponentBuilder(scopedHook).Invoke);
                builder.OpenComponent<DIComponent<IComponentHook>>(next);
                // A new GUID is generated on every call, so the value given to DialogIdFragment
                // differs between renders.
                var puid = "DIComponent-" + Guid.NewGuid().ToString();
                AttrRenderFragment keyAttr = new AttrRenderFragment(new DialogIdFragment(puid).Invoke);
                int seq = keyAttr.Invoke(comp, builder, next + 1);
                // The attribute sequence continues from wherever the key fragment stopped, since
                // that fragment decides how many numbers it uses.
                builder.AddAttribute(seq, "RenderFn", (object)new RenderFnWrapper(renderFn));
                builder.AddAttribute(seq + 1, "IsStatic", (object)false);
                builder.CloseComponent();
                builder.CloseElement();
                // Both attributes used seq and seq + 1, so the next free number is seq + 2.
                return seq + 2;
            }
        }

        /// <summary>
        /// Turns a NodeRenderFragment plus an optional component into a plain Blazor RenderFragment
        /// delegate, so MudDialog can take it as a parameter.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FragmentInvoker
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public FragmentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // F# represents None as null, so the null check is the None case, and rendering
                // always starts at sequence 0 because the delegate has its own tree frame.
                fragment.Invoke(comp == null ? null : comp.Value, tb, 0);
            }
        }

        /// <summary>
        /// Renders the MudDialog itself: a title row built from the title text and the onClose
        /// callback, plus a DialogContent parameter holding the body.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DialogRenderer
        {
            public FSharpFunc<Unit, Unit> onClose;
            public string dialogTitle;
            public FSharpRef<FSharpOption<IComponentHook>> scopedHook;
            public NodeRenderFragment dialogContent;

            public DialogRenderer(FSharpFunc<Unit, Unit> onClose, string dialogTitle, FSharpRef<FSharpOption<IComponentHook>> scopedHook, NodeRenderFragment dialogContent)
            {
                this.onClose = onClose;
                this.dialogTitle = dialogTitle;
                this.scopedHook = scopedHook;
                this.dialogContent = dialogContent;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudDialog>(index);
                // The marker is appended at render time, so a title of "#42" is shown as "#42
                // ==>".
                string title = dialogTitle + " ==>";
                NodeRenderFragment titleText = new NodeRenderFragment(new ContentWrapper(title).Invoke);
                NodeRenderFragment titleWithClose = new NodeRenderFragment(new CloseWithTitleFragment(onClose, titleText).Invoke);
                // The combined title-and-close node is wrapped twice before becoming the attribute
                // fragment that fills the dialog's title area.
                AttrRenderFragment inner = Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new AttrRenderFragment(new ContentAttrFragment(titleWithClose).Invoke)).Item;
                AttrRenderFragment titleAttr = new AttrRenderFragment(new AttrFragmentWrapperAlt(inner).Invoke);

                DslAdaptive.AdaptiviewBuilder Adaptiview = new DslAdaptive.AdaptiviewBuilder(null, FSharpOption<bool>.Some(true), null);
                // The body is wrapped in a constant adaptive value, so this wrapper itself never
                // changes; updates come from the adaptive values inside dialogContent.
                NodeRenderFragment content = Adaptiview.Run(AValModule.constant(new NodeRenderFragment(new DialogBodyFragment(scopedHook, dialogContent).Invoke)));

                int seq = titleAttr.Invoke(comp, builder, index + 1);
                // The current component is passed along as Some so the body renders against the
                // same component that opened the MudDialog.
                builder.AddAttribute(seq, "DialogContent", (object)new RenderFragment(new FragmentInvoker(content, FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                return seq + 1;
            }
        }

        /// <summary>
        /// Runs once per DIComponent with the resolved hook, API and dialog service, and returns
        /// the fully wired dialog fragment.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ToolDuploTransferLoader : FSharpFunc<Tuple<IComponentHook, ProcessApi, IDialogService>, Task<NodeRenderFragment>>
        {
            public int toolDuploId;
            public FSharpFunc<Unit, Unit> onClose;
            public string dialogTitle;
            public FSharpOption<int> selectedLocationId;
            public FSharpOption<FSharpFunc<int, Unit>> onPlaceSelected;
            public FSharpOption<bool> locationPlacePickOnly;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ToolDuploTransferLoader(int toolDuploId, FSharpFunc<Unit, Unit> onClose, string dialogTitle, FSharpOption<int> selectedLocationId, FSharpOption<FSharpFunc<int, Unit>> onPlaceSelected, FSharpOption<bool> locationPlacePickOnly)
            {
                this.toolDuploId = toolDuploId;
                this.onClose = onClose;
                this.dialogTitle = dialogTitle;
                this.selectedLocationId = selectedLocationId;
                this.onPlaceSelected = onPlaceSelected;
                this.locationPlacePickOnly = locationPlacePickOnly;
            }

            /// <summary>
            /// Builds all shared state first and then the views that close over it. The result is
            /// wrapped with Task.FromResult, so nothing here awaits; the data arrives later through
            /// the after-render task.
            /// </summary>
            public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, ProcessApi, IDialogService> x)
            {
                IComponentHook hook = x.Item1;
                ProcessApi api = x.Item2;
                IDialogService dialog = x.Item3;

                // The i18n value is read once, when the loader runs.
                var i18n = LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
                // The duplo state starts as Loading and stays there until LoadDuploTask fills it
                // in after the first render.
                var toolDuplo = new ChangeableValue<LoadingState<ToolDuplo>>(LoadingState<ToolDuplo>.Loading);
                var pickOnly = new ChangeableValue<bool>(false);
                // An unset locationPlacePickOnly counts as false.
                bool placePickOnly = locationPlacePickOnly == null ? false : locationPlacePickOnly.Value;

                // The third filter field is set to Some 5 only when no location was preselected.
                // For example, selectedLocationId = Some 12 gives (default jobSteps, Some 12,
                // None), while None gives (default jobSteps, None, Some 5).
                ToolDuploFilter initialFilter = new ToolDuploFilter
                    (
                            ToolDuploFilter.DefaultValue.jobSteps,
                            selectedLocationId,
                            selectedLocationId != null ? null : FSharpOption<int>.Some(5)
                    );
                var filter = new ChangeableValue<ToolDuploFilter>(initialFilter);

                // This mutable cell starts empty. It is shared by both views and by the dialog
                // body, so a hook stored by one of them is visible to the others.
                var scopedHook = new FSharpRef<FSharpOption<IComponentHook>>(FSharpOption<IComponentHook>.None);
                // This mutable cell starts at AfterRenderTaskHolder.Instance. It is handed to both
                // views, so a value one of them stores is seen by the other.
                FSharpRef<FSharpFunc<Unit, Task>> dialogCloseCb = new FSharpRef<FSharpFunc<Unit, Task>>(AfterRenderTaskHolder.Instance);

                // The load is registered as the first after-render task, so it starts only once
                // the component has rendered its initial Loading state.
                hook.AddFirstAfterRenderTask(new LoadDuploTask(toolDuploId, selectedLocationId, api, toolDuplo, filter));

                NodeRenderFragment duploView = new NodeRenderFragment(new DuploRenderFragment(toolDuploId, onPlaceSelected, hook, api, dialog, i18n, toolDuplo, pickOnly, placePickOnly, filter, scopedHook, dialogCloseCb).Invoke);
                NodeRenderFragment dialogView = new NodeRenderFragment(new DuploDialogFragment(toolDuploId, onPlaceSelected, hook, api, dialog, i18n, toolDuplo, pickOnly, placePickOnly, initialFilter, filter, scopedHook, dialogCloseCb).Invoke);
                // The filter is projected through DzdSelector to an optional int, and the binding
                // then chooses between duploView and dialogView. The chosen view is rebuilt when
                // that projected value changes, rather than on every filter edit.
                NodeRenderFragment dialogContent = DslAdaptive.adapt.Run(
                    AValModule.bind<FSharpOption<int>, NodeRenderFragment>(
                        new FilterBindingFunc(pickOnly, filter, duploView, dialogView),
                        AValModule.map<ToolDuploFilter, FSharpOption<int>>(DzdSelector.Instance, filter)));

                return Task.FromResult(new NodeRenderFragment(new DialogRenderer(onClose, dialogTitle, scopedHook, dialogContent).Invoke));
            }
        }

        /// <summary>
        /// Renders the DIComponent that supplies the hook, ProcessApi and IDialogService to
        /// ToolDuploTransferLoader.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ToolDuploTransferComponent
        {
            public int toolDuploId;
            public FSharpFunc<Unit, Unit> onClose;
            public string dialogTitle;
            public FSharpOption<int> selectedLocationId;
            public FSharpOption<FSharpFunc<int, Unit>> onPlaceSelected;
            public FSharpOption<bool> locationPlacePickOnly;

            public ToolDuploTransferComponent(int toolDuploId, FSharpFunc<Unit, Unit> onClose, string dialogTitle, FSharpOption<int> selectedLocationId, FSharpOption<FSharpFunc<int, Unit>> onPlaceSelected, FSharpOption<bool> locationPlacePickOnly)
            {
                this.toolDuploId = toolDuploId;
                this.onClose = onClose;
                this.dialogTitle = dialogTitle;
                this.selectedLocationId = selectedLocationId;
                this.onPlaceSelected = onPlaceSelected;
                this.locationPlacePickOnly = locationPlacePickOnly;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<Tuple<IComponentHook, ProcessApi, IDialogService>>>(index);
                // Keying by toolDuploId makes Blazor create a new component instance when the id
                // changes, which drops the loader's state for the previous duplo.
                builder.SetKey(toolDuploId);
                builder.AddAttribute(index + 1, "RenderFn", (object)new ToolDuploTransferLoader(toolDuploId, onClose, dialogTitle, selectedLocationId, onPlaceSelected, locationPlacePickOnly));
                builder.AddAttribute(index + 2, "IsStatic", (object)true);
                builder.CloseComponent();
                // SetKey takes no sequence number, so three numbers were used: the component and
                // its two attributes.
                return index + 3;
            }
        }

        [global::System.Serializable]
        internal sealed class KeySetter
        {
            public string Key;

            public KeySetter(string key)
            {
                this.Key = key;
            }

            /// <summary>
            /// Only sets the key on the open element; index comes back unchanged because SetKey
            /// uses no sequence number.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.SetKey(Key);
                return index;
            }
        }

        [global::System.Serializable]
        internal sealed class CloseDialogAction : FSharpFunc<Unit, Unit>
        {
            public FSharpOption<FSharpFunc<Unit, Unit>> onClose;
            public Dialogs.FunDialogProps ctx;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal CloseDialogAction(FSharpOption<FSharpFunc<Unit, Unit>> onClose, Dialogs.FunDialogProps ctx)
            {
                this.onClose = onClose;
                this.ctx = ctx;
            }

            /// <summary>
            /// The dialog is closed through its context first, then the caller's onClose runs, if
            /// one was given.
            /// </summary>
            public override Unit Invoke(Unit unitVar0)
            {
                // Passing null here is the F# unit value.
                ctx.Close.Invoke(null);
                if (onClose == null)
                {
                    return null;
                }
                return onClose.Value.Invoke(null);
            }
        }

        [global::System.Serializable]
        internal sealed class ToolDuploTransferDialogBuilder : FSharpFunc<Dialogs.FunDialogProps, NodeRenderFragment>
        {
            public int toolDuploId;
            public FSharpOption<FSharpFunc<Unit, Unit>> onClose;
            public FSharpOption<int> selectedLocationId;
            public FSharpOption<bool> locationPlacePickOnly;
            public FSharpOption<FSharpFunc<int, Unit>> onPlaceSelected;
            /// <summary>
            /// Title of the dialog. If None, a default title will be used.
            /// </summary>
            public FSharpOption<string> dialogTitle;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ToolDuploTransferDialogBuilder(int toolDuploId, FSharpOption<FSharpFunc<Unit, Unit>> onClose, FSharpOption<int> selectedLocationId, FSharpOption<bool> locationPlacePickOnly, FSharpOption<FSharpFunc<int, Unit>> onPlaceSelected, FSharpOption<string> dialogTitle)
            {
                this.toolDuploId = toolDuploId;
                this.onClose = onClose;
                this.selectedLocationId = selectedLocationId;
                this.locationPlacePickOnly = locationPlacePickOnly;
                this.onPlaceSelected = onPlaceSelected;
                this.dialogTitle = dialogTitle;
            }

            /// <summary>
            /// Always supplies a close action, even when the caller gave no onClose, so the dialog
            /// can close itself either way.
            /// </summary>
            public override NodeRenderFragment Invoke(Dialogs.FunDialogProps ctx)
            {
                CloseDialogAction close = new CloseDialogAction(onClose, ctx);
                // Without a title, the duplo id is used instead; for example, id 42 gives "#42".
                string title = dialogTitle == null ? "#" + toolDuploId : dialogTitle.Value;
                return ToolDuploTransferDialog.Create(toolDuploId, close, title, selectedLocationId, onPlaceSelected, locationPlacePickOnly);
            }
        }

        [global::System.Serializable]
        internal sealed class OpenTransferDialogAction : FSharpFunc<Unit, Unit>
        {
            public int toolDuploId;
            public FSharpOption<FSharpFunc<Unit, Unit>> onClose;
            public FSharpOption<int> selectedLocationId;
            public FSharpOption<bool> locationPlacePickOnly;
            public FSharpOption<FSharpFunc<int, Unit>> onPlaceSelected;
            public FSharpOption<string> dialogTitle;
            public IComponentHook hook;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal OpenTransferDialogAction(int toolDuploId, FSharpOption<FSharpFunc<Unit, Unit>> onClose, FSharpOption<int> selectedLocationId, FSharpOption<bool> locationPlacePickOnly, FSharpOption<FSharpFunc<int, Unit>> onPlaceSelected, FSharpOption<string> dialogTitle, IComponentHook hook)
            {
                this.toolDuploId = toolDuploId;
                this.onClose = onClose;
                this.selectedLocationId = selectedLocationId;
                this.locationPlacePickOnly = locationPlacePickOnly;
                this.onPlaceSelected = onPlaceSelected;
                this.dialogTitle = dialogTitle;
                this.hook = hook;
            }

            /// <summary>
            /// Shows the dialog at extra-large maximum width, stretched to that width, and builds
            /// its content through ToolDuploTransferDialogBuilder.
            /// </summary>
            public override Unit Invoke(Unit unitVar0)
            {
                DialogOptions options = new DialogOptions
                {
                    MaxWidth = MaxWidth.ExtraLarge,
                    FullWidth = true
                };
                Dialogs.ShowDialog(hook, options, new ToolDuploTransferDialogBuilder(toolDuploId, onClose, selectedLocationId, locationPlacePickOnly, onPlaceSelected, dialogTitle));
                return null;
            }
        }

        [global::System.Serializable]
        internal sealed partial class IconButtonHook : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
        {
            public int toolDuploId;
            public FSharpOption<FSharpFunc<Unit, Unit>> onClose;
            public FSharpOption<int> selectedLocationId;
            public FSharpOption<bool> locationPlacePickOnly;
            public FSharpOption<FSharpFunc<int, Unit>> onPlaceSelected;
            public FSharpOption<string> dialogTitle;
            /// <summary>
            /// The fields from icon down hold the trigger button's appearance options, each None
            /// when the caller leaves it unset.
            /// </summary>
            public FSharpOption<string> icon;
            public FSharpOption<bool> iconOnly;
            public FSharpOption<string> label;
            public FSharpOption<Variant> variant;
            public FSharpOption<bool> vertical;
            public FSharpOption<Color> color;
            public FSharpOption<bool> disabled;
            public FSharpOption<Size> size;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal IconButtonHook(
                int toolDuploId,
                FSharpOption<FSharpFunc<Unit, Unit>> onClose,
                FSharpOption<int> selectedLocationId,
                FSharpOption<bool> locationPlacePickOnly,
                FSharpOption<FSharpFunc<int, Unit>> onPlaceSelected,
                FSharpOption<string> dialogTitle,
                FSharpOption<string> icon,
                FSharpOption<bool> iconOnly,
                FSharpOption<string> label,
                FSharpOption<Variant> variant,
                FSharpOption<bool> vertical,
                FSharpOption<Color> color,
                FSharpOption<bool> disabled,
                FSharpOption<Size> size)
            {
                this.toolDuploId = toolDuploId;
                this.onClose = onClose;
                this.selectedLocationId = selectedLocationId;
                this.locationPlacePickOnly = locationPlacePickOnly;
                this.onPlaceSelected = onPlaceSelected;
                this.dialogTitle = dialogTitle;
                this.icon = icon;
                this.iconOnly = iconOnly;
                this.label = label;
                this.variant = variant;
                this.vertical = vertical;
                this.color = color;
                this.disabled = disabled;
                this.size = size;
            }
        }
    }
}
