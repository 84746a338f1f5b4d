/*
 * Builds the Blazor render tree for a dashboard manager: a list of dashboards beside a DevExpress
 * dashboard pane, a toolbar, per-item copy and edit buttons, and a dialog that asks for the name
 * of a copy. Most small classes are closure objects. Render classes take a component, a
 * RenderTreeBuilder and a starting sequence number, write their frames and return the next free
 * number, so attribute fragments chain by running the wrapped chain first and appending after it.
 * FSharpFunc subclasses feed FSharp.Data.Adaptive map and bind, so fragments are rebuilt when the
 * loading state from DashboardsHook, the selected id or the working mode changes. The selected-id
 * and working-mode stores are shared by the list, toolbar and item handlers, which write them only
 * inside transactions.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using DashboardList = Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.WTDashboard.WTDashboardInfo>;
using DashboardsState = Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.WTDashboard.WTDashboardInfo>>;
using DashboardManager = LanriNor.Client.Components.WTDashboard.WTDashboardManager;
using DashboardUtils = LanriNor.Client.Components.WTDashboard.Utils;
using FunDialogProps = LanriNor.Client.Share.Dialogs.FunDialogProps;
using ShareDialogs = LanriNor.Client.Share.Dialogs;
using WorkingMode = DevExpress.DashboardWeb.WorkingMode;
using WTDashboardInfo = LanriNor.Share.WTDashboard.WTDashboardInfo;
using CopyServices = System.Tuple<LanriNor.Client.Components.WTDashboardApi, MudBlazor.IDialogService, Fun.Blazor.IShareStore>;
using NameBinding = System.Tuple<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>>;
using ModeBinding = System.Tuple<DevExpress.DashboardWeb.WorkingMode, Microsoft.FSharp.Core.FSharpFunc<DevExpress.DashboardWeb.WorkingMode, Microsoft.FSharp.Core.Unit>>;
using SelectionBinding = System.Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.Unit>>;

namespace RenderFragments
{
    internal static partial class DashboardRenderers
    {
        /// <summary>
        /// Shared by both close-button renderers. Absolute top/right placement puts the button in
        /// the corner of its nearest positioned ancestor, and the palette background stops content
        /// beneath it from showing through.
        /// </summary>
        private const string CloseButtonStyle = "position: absolute; top: 0px; right: 0px; background-color: var(--mud-palette-background); ";
        /// <summary>
        /// The icon constants hold only path elements with no enclosing svg element, which is the
        /// form MudIconButton takes for its Icon parameter.
        /// </summary>
        private const string CloseIconSvg = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>";
        private const string CopyIconSvg = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M16 1H4c-1.1 0-2 .9-2 2v14h2V3h12V1zm-1 4H8c-1.1 0-1.99.9-1.99 2L6 21c0 1.1.89 2 1.99 2H19c1.1 0 2-.9 2-2V11l-6-6zM8 21V7h6v5h5v9H8z\"/>";
        private const string EditIconSvg = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3 17.25V21h3.75L17.81 9.94l-3.75-3.75L3 17.25zM20.71 7.04c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.39-.39-1.02-.39-1.41 0l-1.83 1.83 3.75 3.75 1.83-1.83z\"/>";
        private const string AddIconSvg = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 3H5c-1.11 0-2 .9-2 2v14c0 1.1.89 2 2 2h14c1.1 0 2-.9 2-2V5c0-1.1-.9-2-2-2zm-2 10h-4v4h-2v-4H7v-2h4V7h2v4h4v2z\"/>";
        private const string RefreshIconSvg = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17.65 6.35C16.2 4.9 14.21 4 12 4c-4.42 0-7.99 3.58-7.99 8s3.57 8 7.99 8c3.73 0 6.84-2.55 7.73-6h-2.08c-.82 2.33-3.04 4-5.65 4-3.31 0-6-2.69-6-6s2.69-6 6-6c1.66 0 3.14.69 4.22 1.78L13 11h7V4l-2.35 2.35z\"/>";
        /// <summary>
        /// Relative path given to every DxDashboard as its Endpoint in RefreshableContainer;
        /// changing it moves all dashboards rendered here to another server route at once.
        /// </summary>
        private const string DashboardEndpoint = "/api/dashboard";

        /// <summary>
        /// Returns the dashboard list while data is loaded or reloading, so the list stays visible
        /// during a refresh; every other state gives None.
        /// </summary>
        internal static FSharpOption<DashboardList> LoadedItemsOrNone(DashboardsState state)
        {
            if (state is DashboardsState.Loaded loaded)
            {
                return FSharpOption<DashboardList>.Some(loaded.Item);
            }
            if (state is DashboardsState.Reloading reloading)
            {
                return FSharpOption<DashboardList>.Some(reloading.Item);
            }
            // Returning null is how F# None is represented in C#, so callers test the result
            // against null rather than calling a method on it.
            return null;
        }

        /// <summary>
        /// Wraps a render key as a fragment so it can sit in a render chain. SetKey applies to the
        /// component or element currently open, which is why DeferredComponentRenderer calls it
        /// right after OpenComponent.
        /// </summary>
        internal sealed class KeyFragment
        {
            public string key;

            public KeyFragment(string key)
            {
                this.key = key;
            }

            /// <summary>
            /// Sets only the render key and writes no frame, so the sequence number is returned
            /// unchanged.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.SetKey(key);
                return index;
            }
        }

        /// <summary>
        /// Adapts an F# unit function to the Action&lt;MouseEventArgs&gt; that EventCallback needs.
        /// The click arguments are ignored, and the close function receives F# unit, which is null
        /// in C#.
        /// </summary>
        internal sealed class CloseIconHandler
        {
            public FSharpFunc<Unit, Unit> close;

            public CloseIconHandler(FSharpFunc<Unit, Unit> close)
            {
                this.close = close;
            }

            internal void Invoke(MouseEventArgs args)
            {
                close.Invoke(null);
            }
        }

        internal sealed class CloseIconButtonRenderer
        {
            public FSharpFunc<Unit, Unit> close;

            public CloseIconButtonRenderer(FSharpFunc<Unit, Unit> close)
            {
                this.close = close;
            }

            /// <summary>
            /// Uses four sequence numbers in a row (component, style, icon, click), so the caller
            /// must continue at index + 4.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudIconButton>(index);
                builder.AddAttribute(index + 1, "style", CloseButtonStyle);
                builder.AddAttribute(index + 2, "Icon", CloseIconSvg);
                // Using comp as the receiver of EventCallback.Factory.Create makes that component
                // handle the click and re-render after the close function runs.
                builder.AddAttribute(index + 3, "OnClick",
                    EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseIconHandler(close).Invoke)));
                builder.CloseComponent();
                // Example: starting at 5, the button uses 5 to 8 and returns 9.
                return index + 4;
            }
        }

        /// <summary>
        /// Turns a NodeRenderFragment, which needs a component and a starting number, into a plain
        /// Blazor RenderFragment that takes only a builder. The fragment starts at 0 because a
        /// RenderFragment passed as a parameter is rendered by the child component in a numbering
        /// of its own.
        /// </summary>
        internal sealed class ComponentFragmentRunner
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public ComponentFragmentRunner(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            /// <summary>
            /// A None component is passed on as null, so the fragment must accept a null component.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(comp != null ? comp.Value : null, tb, 0);
            }
        }

        internal sealed class TitleContentRenderer
        {
            public NodeRenderFragment fragment;

            public TitleContentRenderer(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            /// <summary>
            /// The title is wrapped in a RenderFragment that captures this component, so event
            /// callbacks inside the title bind to the caller.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // comp is always wrapped as Some here, so on this path the runner never takes its
                // null branch.
                var runner = new ComponentFragmentRunner(fragment, FSharpOption<IComponent>.Some(comp));
                builder.AddAttribute(index, "TitleContent", (object)new RenderFragment(runner.Invoke));
                // Only the TitleContent attribute is written, so exactly one number is used.
                return index + 1;
            }
        }

        /// <summary>
        /// Adds no frames of its own and returns whatever the wrapped attribute fragment returns.
        /// It is the title chain used when the translation is empty.
        /// </summary>
        internal sealed class TitleAttrForwarder
        {
            public AttrRenderFragment render2;

            public TitleAttrForwarder(AttrRenderFragment render2)
            {
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, index);
            }
        }

        /// <summary>
        /// Because text is typed object, the AddContent(int, object) overload is chosen, which
        /// writes the value as text and not as markup.
        /// </summary>
        internal sealed class TextContentRenderer
        {
            public object text;

            public TextContentRenderer(object text)
            {
                this.text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, text);
                return index + 1;
            }
        }

        /// <summary>
        /// Same shape as CloseIconHandler: the click arguments are dropped and the close function
        /// is called with unit.
        /// </summary>
        internal sealed class DialogCloseHandler
        {
            public FSharpFunc<Unit, Unit> close;

            public DialogCloseHandler(FSharpFunc<Unit, Unit> close)
            {
                this.close = close;
            }

            internal void Invoke(MouseEventArgs args)
            {
                close.Invoke(null);
            }
        }

        internal sealed class DialogTitleRenderer
        {
            public FSharpFunc<Unit, Unit> close;
            public NodeRenderFragment title;

            public DialogTitleRenderer(FSharpFunc<Unit, Unit> close, NodeRenderFragment title)
            {
                this.close = close;
                this.title = title;
            }

            /// <summary>
            /// Opens a region so the inner sequence numbers restart at 0 and cannot clash with the
            /// caller's; only one outer slot is used, hence sequence + 1.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
            {
                builder.OpenRegion(sequence);
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "dialog-title");
                // The title fragment starts at 2, after the div and its class, and the close
                // button continues from whatever sequence number it returns.
                var next = title.Invoke(comp, builder, 2);
                // The div is closed before the button opens, so the close button is a sibling of
                // the title div inside the region, not its child.
                builder.CloseElement();
                // The title fragment's result sets the button's numbers. For example,
                // TextContentRenderer starting at 2 returns 3, so the button takes 3 to 6.
                builder.OpenComponent<MudIconButton>(next);
                builder.AddAttribute(next + 1, "style", CloseButtonStyle);
                builder.AddAttribute(next + 2, "Icon", CloseIconSvg);
                builder.AddAttribute(next + 3, "OnClick",
                    EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new DialogCloseHandler(close).Invoke)));
                builder.CloseComponent();
                builder.CloseRegion();
                return sequence + 1;
            }
        }

        /// <summary>
        /// Same pattern as ComponentFragmentRunner: a None component reaches the fragment as null,
        /// and numbering starts at 0.
        /// </summary>
        internal sealed class OptionalComponentRunner
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public OptionalComponentRunner(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(comp != null ? comp.Value : null, tb, 0);
            }
        }

        /// <summary>
        /// Same as TitleContentRenderer: one TitleContent slot whose fragment runs with this
        /// component. It carries the title chain when the translation is not empty.
        /// </summary>
        internal sealed class TitleContentWrapper
        {
            public NodeRenderFragment fragment;

            public TitleContentWrapper(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var runner = new OptionalComponentRunner(fragment, FSharpOption<IComponent>.Some(comp));
                builder.AddAttribute(index, "TitleContent", (object)new RenderFragment(runner.Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Passes through to the wrapped attribute fragment without adding frames, and returns its
        /// next number unchanged.
        /// </summary>
        internal sealed class FieldAttrForwarder
        {
            public AttrRenderFragment render2;

            public FieldAttrForwarder(AttrRenderFragment render2)
            {
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, index);
            }
        }

        /// <summary>
        /// Adapts an F# string function to an Action&lt;string&gt;; the Unit the function returns
        /// is discarded.
        /// </summary>
        internal sealed class StringCallbackInvoker
        {
            public FSharpFunc<string, Unit> callback;

            public StringCallbackInvoker(FSharpFunc<string, Unit> callback)
            {
                this.callback = callback;
            }

            internal void Invoke(string value)
            {
                callback.Invoke(value);
            }
        }

        internal sealed class ValueBinding
        {
            public string value;
            public FSharpFunc<string, Unit> callback;

            public ValueBinding(string value, FSharpFunc<string, Unit> callback)
            {
                this.value = value;
                this.callback = callback;
            }

            /// <summary>
            /// Two-way binding: Value carries the current text and ValueChanged sends edits back,
            /// so the field only shows what the store holds.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Value", (object)value);
                // Create<string> builds an EventCallback<string>, which matches the ValueChanged
                // parameter type of MudTextField<string>.
                builder.AddAttribute(index + 1, "ValueChanged",
                    EventCallback.Factory.Create<string>(comp, new Action<string>(new StringCallbackInvoker(callback).Invoke)));
                return index + 2;
            }
        }

        internal sealed class FullWidthAttr
        {
            public AttrRenderFragment render2;

            public FullWidthAttr(AttrRenderFragment render2)
            {
                this.render2 = render2;
            }

            /// <summary>
            /// FullWidth takes this slot and the wrapped attributes continue at index + 1.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // FullWidth is written as a plain bool and is always on for this field.
                builder.AddAttribute(index, "FullWidth", true);
                return render2.Invoke(comp, builder, index + 1);
            }
        }

        internal sealed class LabelledTextField
        {
            public I18n i18n;
            public NameBinding binding;

            public LabelledTextField(I18n i18n, NameBinding binding)
            {
                this.i18n = i18n;
                this.binding = binding;
            }

            /// <summary>
            /// The label is added after the wrapped attributes, using the next sequence number they
            /// return.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudTextField<string>>(index);
                // The chain runs FullWidth first, then Value and ValueChanged. With index 2, the
                // component is at 2, FullWidth at 3, Value at 4, ValueChanged at 5, Label at 6,
                // and 7 is returned.
                var valueAttrs = new AttrRenderFragment(new ValueBinding(binding.Item1, binding.Item2).Invoke);
                var attrs = new AttrRenderFragment(new FullWidthAttr(valueAttrs).Invoke);
                // The label is looked up on every render with no format arguments, so a language
                // change shows on the next render; no fallback text is applied here.
                var label = i18n.tran("Domain.WTDashboard.Name", Array.Empty<object>());
                var next = attrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "Label", (object)label);
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Second stage of the name field: NameFieldRenderer maps the name store to a (name,
        /// setter) tuple and binds it through this factory to get a text-field fragment.
        /// </summary>
        internal sealed class BindingFragmentFactory : FSharpFunc<NameBinding, IAdaptiveValue<NodeRenderFragment>>
        {
            public I18n i18n;

            internal BindingFragmentFactory(I18n i18n)
            {
                this.i18n = i18n;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(NameBinding binding)
            {
                // A constant, because the binding tuple already changes with the name; a new field
                // is produced only when the name changes.
                return AValModule.constant(new NodeRenderFragment(new LabelledTextField(i18n, binding).Invoke));
            }
        }

        /// <summary>
        /// Transaction body used by NewNameSetter. It returns null, the C# form of F# unit, which
        /// transact passes back as its result.
        /// </summary>
        internal sealed class SetNewNameAction : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<string> newName;
            public string value;

            internal SetNewNameAction(ChangeableValue<string> newName, string value)
            {
                this.newName = newName;
                this.value = value;
            }

            public override Unit Invoke(Unit unit)
            {
                newName.Value = value;
                return null;
            }
        }

        internal sealed class NewNameSetter : FSharpFunc<string, Unit>
        {
            public ChangeableValue<string> newName;

            internal NewNameSetter(ChangeableValue<string> newName)
            {
                this.newName = newName;
            }

            public override Unit Invoke(string x)
            {
                // The write runs inside a transaction so dependent adaptive values see the new
                // name and re-evaluate.
                return TransactionModule.transact<Unit>(new SetNewNameAction(newName, x));
            }
        }

        /// <summary>
        /// Builds the (current name, setter) tuple that ValueBinding splits into Value and
        /// ValueChanged. The same setter instance goes into every tuple.
        /// </summary>
        internal sealed class BindingTupleFactory : FSharpFunc<string, NameBinding>
        {
            public FSharpFunc<string, Unit> setValue;

            internal BindingTupleFactory(FSharpFunc<string, Unit> setValue)
            {
                this.setValue = setValue;
            }

            public override NameBinding Invoke(string x)
            {
                return new NameBinding(x, setValue);
            }
        }

        internal sealed class NameFieldRenderer
        {
            public I18n i18n;
            public ChangeableValue<string> newName;

            public NameFieldRenderer(I18n i18n, ChangeableValue<string> newName)
            {
                this.i18n = i18n;
                this.newName = newName;
            }

            /// <summary>
            /// Uses index and index + 1 for the div and its style; the field starts at index + 2.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The min-width keeps the dialog wide enough for the name field even when the name
                // is empty.
                builder.OpenElement(index, "div");
                builder.AddAttribute(index + 1, "style", "min-width: 300px; ");
                // Pairs the current name with its setter, so each edit is written back and
                // produces a new binding.
                var binding = AValModule.map<string, NameBinding>(new BindingTupleFactory(new NewNameSetter(newName)), newName);
                // adapt.Run wraps the adaptive fragment so the field follows newName by itself as
                // the user types.
                var field = DslAdaptive.adapt.Run(AValModule.bind<NameBinding, NodeRenderFragment>(new BindingFragmentFactory(i18n), binding));
                var next = field.Invoke(comp, builder, index + 2);
                builder.CloseElement();
                // The number the field returns is passed straight back, so the caller continues
                // after the field's last frame.
                return next;
            }
        }

        /// <summary>
        /// Same pattern as ComponentFragmentRunner; used to build the DialogContent parameter.
        /// </summary>
        internal sealed class ContentFragmentRunner
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public ContentFragmentRunner(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(comp != null ? comp.Value : null, tb, 0);
            }
        }

        /// <summary>
        /// Runs the wrapped title attributes first, then appends DialogContent at the number they
        /// return, so title and content share one chain of numbers.
        /// </summary>
        internal sealed class DialogContentRenderer
        {
            public AttrRenderFragment render;
            public NodeRenderFragment fragment;

            public DialogContentRenderer(AttrRenderFragment render, NodeRenderFragment fragment)
            {
                this.render = render;
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var next = render.Invoke(comp, builder, index);
                var runner = new ContentFragmentRunner(fragment, FSharpOption<IComponent>.Some(comp));
                // The content fragment runs with this component wrapped as Some, so it never sees
                // a null component.
                builder.AddAttribute(next, "DialogContent", (object)new RenderFragment(runner.Invoke));
                return next + 1;
            }
        }

        /// <summary>
        /// Fixed styling for the dialog's copy button. For example, index 1 fills 1 to 3 with
        /// Color, Variant and Disabled and returns 4.
        /// </summary>
        internal sealed class CopyButtonAttrs
        {
            public bool disabled;

            public CopyButtonAttrs(bool disabled)
            {
                this.disabled = disabled;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Color", (object)Color.Primary);
                builder.AddAttribute(index + 1, "Variant", (object)Variant.Filled);
                // Disabled follows the value computed in CopyButtonFactory, so it is true exactly
                // when the name typed at this render is null or empty.
                builder.AddAttribute(index + 2, "Disabled", disabled);
                return index + 3;
            }
        }

        internal sealed partial class CopyDashboardContext
        {
            /// <summary>
            /// Values the copy click needs, collected in one object. newName is a plain string
            /// taken at render time, not the live store.
            /// </summary>
            public string dashboardId;
            public FSharpFunc<string, Unit> onCopied;
            public WTDashboardApi wtDashboardApi;
            public FunDialogProps ctx;
            public string newName;

            public CopyDashboardContext(string dashboardId, FSharpFunc<string, Unit> onCopied, WTDashboardApi wtDashboardApi, FunDialogProps ctx, string newName)
            {
                this.dashboardId = dashboardId;
                this.onCopied = onCopied;
                this.wtDashboardApi = wtDashboardApi;
                this.ctx = ctx;
                this.newName = newName;
            }
        }

        internal sealed class CopyButtonRenderer
        {
            public string dashboardId;
            public FSharpFunc<string, Unit> onCopied;
            public WTDashboardApi wtDashboardApi;
            public FunDialogProps ctx;
            public string newName;
            public AttrRenderFragment render;

            public CopyButtonRenderer(string dashboardId, FSharpFunc<string, Unit> onCopied, WTDashboardApi wtDashboardApi, FunDialogProps ctx, string newName, AttrRenderFragment render)
            {
                this.dashboardId = dashboardId;
                this.onCopied = onCopied;
                this.wtDashboardApi = wtDashboardApi;
                this.ctx = ctx;
                this.newName = newName;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The style attributes come first; OnClick takes the number they return.
                var next = render.Invoke(comp, builder, index);
                var context = new CopyDashboardContext(dashboardId, onCopied, wtDashboardApi, ctx, newName);
                builder.AddAttribute(next, "OnClick",
                    EventCallback.Factory.Create<MouseEventArgs>(comp, new Func<MouseEventArgs, Task>(context.Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Same as TextContentRenderer, but typed string, so AddContent(int, string) writes plain
        /// text; markup in the label is not interpreted.
        /// </summary>
        internal sealed class StaticTextRenderer
        {
            public string text;

            public StaticTextRenderer(string text)
            {
                this.text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, text);
                return index + 1;
            }
        }

        /// <summary>
        /// Unlike the option-based runners, this holds the component directly and passes it to the
        /// child unchanged.
        /// </summary>
        internal sealed class ButtonChildRunner
        {
            public NodeRenderFragment child;
            public IComponent comp;

            public ButtonChildRunner(NodeRenderFragment child, IComponent comp)
            {
                this.child = child;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                child.Invoke(comp, tb, 0);
            }
        }

        internal sealed class ButtonRenderer
        {
            public AttrRenderFragment attrs;
            public NodeRenderFragment child;

            public ButtonRenderer(AttrRenderFragment attrs, NodeRenderFragment child)
            {
                this.attrs = attrs;
                this.child = child;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Layout: the component at index, its attributes from index + 1, then ChildContent
                // at the number they return.
                builder.OpenComponent<MudButton>(index);
                var next = attrs.Invoke(comp, builder, index + 1);
                // The cast to MulticastDelegate selects the AddAttribute overload for delegate
                // values, which is how the RenderFragment is passed as ChildContent.
                builder.AddAttribute(next, "ChildContent", (MulticastDelegate)new RenderFragment(new ButtonChildRunner(child, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal sealed class CopyButtonFactory : FSharpFunc<string, IAdaptiveValue<NodeRenderFragment>>
        {
            public string dashboardId;
            public FSharpFunc<string, Unit> onCopied;
            public WTDashboardApi wtDashboardApi;
            public I18n i18n;
            public FunDialogProps ctx;

            internal CopyButtonFactory(string dashboardId, FSharpFunc<string, Unit> onCopied, WTDashboardApi wtDashboardApi, I18n i18n, FunDialogProps ctx)
            {
                this.dashboardId = dashboardId;
                this.onCopied = onCopied;
                this.wtDashboardApi = wtDashboardApi;
                this.i18n = i18n;
                this.ctx = ctx;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(string newName)
            {
                // Copying is blocked while the new name is null or empty; the button re-renders as
                // each keystroke changes the name.
                var btnDisable = string.IsNullOrEmpty(newName);
                var styleAttrs = new AttrRenderFragment(new CopyButtonAttrs(btnDisable).Invoke);
                // The click context captures newName as it is at this render, so a click copies
                // under the name shown at that moment.
                var attrs = new AttrRenderFragment(new CopyButtonRenderer(dashboardId, onCopied, wtDashboardApi, ctx, newName, styleAttrs).Invoke);
                // Uses the same translation key as the dialog title in CopyDialogRenderer, so the
                // title and the button show the same text.
                var label = i18n.tran("Common.BtnCopy", Array.Empty<object>());
                var child = new NodeRenderFragment(new StaticTextRenderer(label).Invoke);
                // Constant, because the surrounding bind in CopyDialogRenderer already makes a new
                // button for each name; nothing inside it changes on its own.
                return AValModule.constant(new NodeRenderFragment(new ButtonRenderer(attrs, child).Invoke));
            }
        }

        internal sealed partial class FragmentList
        {
            /// <summary>
            /// Holds the dialog's action fragments; CopyDialogRenderer passes a one-element array
            /// containing only the copy button.
            /// </summary>
            public IEnumerable<NodeRenderFragment> fragments;

            public FragmentList(IEnumerable<NodeRenderFragment> fragments)
            {
                this.fragments = fragments;
            }
        }

        /// <summary>
        /// Same pattern as ComponentFragmentRunner; used to build the DialogActions parameter.
        /// </summary>
        internal sealed class ActionsFragmentRunner
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public ActionsFragmentRunner(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(comp != null ? comp.Value : null, tb, 0);
            }
        }

        internal sealed class CopyDialogRenderer
        {
            public string dashboardId;
            public FSharpFunc<string, Unit> onCopied;
            public WTDashboardApi wtDashboardApi;
            public I18n i18n;
            public ChangeableValue<string> newName;
            public FunDialogProps ctx;

            public CopyDialogRenderer(string dashboardId, FSharpFunc<string, Unit> onCopied, WTDashboardApi wtDashboardApi, I18n i18n, ChangeableValue<string> newName, FunDialogProps ctx)
            {
                this.dashboardId = dashboardId;
                this.onCopied = onCopied;
                this.wtDashboardApi = wtDashboardApi;
                this.i18n = i18n;
                this.newName = newName;
                this.ctx = ctx;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // MudDialog takes its title, content and actions as separate RenderFragment
                // parameters, added below in that order.
                builder.OpenComponent<MudDialog>(index);
                var title = i18n.tran("Common.BtnCopy", Array.Empty<object>());
                // Read once and given to whichever close button the chosen title variant renders.
                var close = ctx.Close;
                AttrRenderFragment titleAttrs;
                // With an empty translation, only a close icon is shown as the title; otherwise
                // the text is followed by a close button.
                if (string.IsNullOrEmpty(title))
                {
                    // This branch shows only the icon button, with no text and no dialog-title div
                    // around it.
                    var closeButton = new NodeRenderFragment(new CloseIconButtonRenderer(close).Invoke);
                    var titleContent = new AttrRenderFragment(new TitleContentRenderer(closeButton).Invoke);
                    titleAttrs = new AttrRenderFragment(new TitleAttrForwarder(titleContent).Invoke);
                }
                else
                {
                    // This branch wraps the translated text and a close button in the region
                    // written by DialogTitleRenderer.
                    var titleText = new NodeRenderFragment(new TextContentRenderer(title).Invoke);
                    var dialogTitle = new NodeRenderFragment(new DialogTitleRenderer(close, titleText).Invoke);
                    var titleContent = new AttrRenderFragment(new TitleContentWrapper(dialogTitle).Invoke);
                    titleAttrs = new AttrRenderFragment(new FieldAttrForwarder(titleContent).Invoke);
                }

                // The dialog body is only the name field, bound to the store made when the dialog
                // was opened.
                var content = new NodeRenderFragment(new NameFieldRenderer(i18n, newName).Invoke);
                var attrs = new AttrRenderFragment(new DialogContentRenderer(titleAttrs, content).Invoke);

                // Bound to newName so the button's disabled state and captured name follow each
                // keystroke.
                var copyButton = DslAdaptive.adapt.Run(AValModule.bind<string, NodeRenderFragment>(
                    new CopyButtonFactory(dashboardId, onCopied, wtDashboardApi, i18n, ctx), newName));
                var actions = new NodeRenderFragment(new FragmentList(new NodeRenderFragment[] { copyButton }).Invoke);

                // Both title branches use one slot. With index 0, TitleContent is at 1,
                // DialogContent at 2 and DialogActions at 3, and 4 is returned.
                var next = attrs.Invoke(comp, builder, index + 1);
                var runner = new ActionsFragmentRunner(actions, FSharpOption<IComponent>.Some(comp));
                builder.AddAttribute(next, "DialogActions", (object)new RenderFragment(runner.Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Given to ShowFunDialog as a function from the dialog props to the dialog fragment. The
        /// same newName store is captured for every call.
        /// </summary>
        internal sealed class CopyDialogFactory : FSharpFunc<FunDialogProps, NodeRenderFragment>
        {
            public string dashboardId;
            public FSharpFunc<string, Unit> onCopied;
            public WTDashboardApi wtDashboardApi;
            public I18n i18n;
            public ChangeableValue<string> newName;

            internal CopyDialogFactory(string dashboardId, FSharpFunc<string, Unit> onCopied, WTDashboardApi wtDashboardApi, I18n i18n, ChangeableValue<string> newName)
            {
                this.dashboardId = dashboardId;
                this.onCopied = onCopied;
                this.wtDashboardApi = wtDashboardApi;
                this.i18n = i18n;
                this.newName = newName;
            }

            public override NodeRenderFragment Invoke(FunDialogProps ctx)
            {
                return new NodeRenderFragment(new CopyDialogRenderer(dashboardId, onCopied, wtDashboardApi, i18n, newName, ctx).Invoke);
            }
        }

        internal sealed class OpenCopyDialogAction : FSharpFunc<Unit, Unit>
        {
            public string dashboardId;
            public FSharpFunc<string, Unit> onCopied;
            public FSharpOption<string> name;
            public WTDashboardApi wtDashboardApi;
            public IDialogService dialog;
            public IShareStore store;

            internal OpenCopyDialogAction(string dashboardId, FSharpFunc<string, Unit> onCopied, FSharpOption<string> name, WTDashboardApi wtDashboardApi, IDialogService dialog, IShareStore store)
            {
                this.dashboardId = dashboardId;
                this.onCopied = onCopied;
                this.name = name;
                this.wtDashboardApi = wtDashboardApi;
                this.dialog = dialog;
                this.store = store;
            }

            public override Unit Invoke(Unit unit)
            {
                // Reads the current I18n when the dialog opens; the dialog keeps that instance for
                // its texts.
                var i18n = ShareStore.GetI18n(store).Value;
                // A fresh store per opening, so an abandoned edit does not carry over; with no
                // name given the field starts empty and Copy is disabled.
                var newName = new ChangeableValue<string>(name != null ? name.Value : string.Empty);
                var options = new DialogOptions();
                // Backdrop clicks do not close the dialog, so typed text is not lost by an
                // accidental click; closing goes through the close button.
                options.BackdropClick = false;
                // The action returns at once after showing the dialog; the copy itself happens
                // only from the dialog's button click.
                ShareDialogs.ShowFunDialog(dialog, options, new CopyDialogFactory(dashboardId, onCopied, wtDashboardApi, i18n, newName));
                return null;
            }
        }

        /// <summary>
        /// Render function for the DIComponent in DeferredComponentRenderer. It receives the
        /// resolved services and returns the icon button that opens the copy dialog.
        /// </summary>
        internal sealed class CopyIconButtonFactory : FSharpFunc<CopyServices, Task<NodeRenderFragment>>
        {
            public string dashboardId;
            public FSharpFunc<string, Unit> onCopied;
            public FSharpOption<string> name;
            public FSharpOption<Variant> variant;
            public FSharpOption<Color> color;
            public FSharpOption<Size> size;
            public FSharpOption<bool> vertical;

            internal CopyIconButtonFactory(string dashboardId, FSharpFunc<string, Unit> onCopied, FSharpOption<string> name, FSharpOption<Variant> variant, FSharpOption<Color> color, FSharpOption<Size> size, FSharpOption<bool> vertical)
            {
                this.dashboardId = dashboardId;
                this.onCopied = onCopied;
                this.name = name;
                this.variant = variant;
                this.color = color;
                this.size = size;
                this.vertical = vertical;
            }

            public override Task<NodeRenderFragment> Invoke(CopyServices services)
            {
                // Item1 to Item3 of the DI tuple are the dashboard API, the dialog service and the
                // share store.
                var openDialog = new OpenCopyDialogAction(dashboardId, onCopied, name, services.Item1, services.Item2, services.Item3);
                // null arguments are F# None for the options not set here; variant, color, size
                // and vertical are forwarded as the caller passed them, and CopyIconSvg is the
                // icon.
                var button = LanriNor.Client.Share.BasicControls.IconButton.Create(
                    openDialog,
                    null,
                    variant,
                    color,
                    FSharpOption<string>.Some(CopyIconSvg),
                    size,
                    vertical,
                    null,
                    null,
                    FSharpOption<bool>.Some(true));
                // Task.FromResult returns a task that has already completed, because building the
                // button needs no awaiting but the render function type must return a Task.
                return Task.FromResult(button);
            }
        }

        internal sealed class DeferredComponentRenderer
        {
            public string dashboardId;
            public FSharpFunc<string, Unit> onCopied;
            public FSharpOption<string> name;
            public FSharpOption<Variant> variant;
            public FSharpOption<Color> color;
            public FSharpOption<Size> size;
            public FSharpOption<bool> vertical;

            public DeferredComponentRenderer(string dashboardId, FSharpFunc<string, Unit> onCopied, FSharpOption<string> name, FSharpOption<Variant> variant, FSharpOption<Color> color, FSharpOption<Size> size, FSharpOption<bool> vertical)
            {
                this.dashboardId = dashboardId;
                this.onCopied = onCopied;
                this.name = name;
                this.variant = variant;
                this.color = color;
                this.size = size;
                this.vertical = vertical;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // DIComponent<CopyServices> resolves the tuple of services and passes it to the
                // render function, so the API, dialog service and store do not have to be handed
                // down.
                builder.OpenComponent<DIComponent<CopyServices>>(index);
                // A new GUID key on each render makes Blazor treat every render as a new component
                // instance, so the DI component is recreated each time.
                var key = "DIComponent-" + Guid.NewGuid().ToString();
                // The key adds no frames, so next equals index + 1.
                var next = new KeyFragment(key).Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "RenderFn", (object)new CopyIconButtonFactory(dashboardId, onCopied, name, variant, color, size, vertical));
                // Non-static, so the render function runs again when the parent re-renders.
                builder.AddAttribute(next + 1, "IsStatic", (object)false);
                builder.CloseComponent();
                // Numbers: the component at index, RenderFn at index + 1, IsStatic at index + 2,
                // and index + 3 is returned.
                return next + 2;
            }
        }

        internal sealed class OptionalListUnwrapper : FSharpFunc<FSharpOption<DashboardList>, DashboardList>
        {
            public DashboardList value;

            internal OptionalListUnwrapper(DashboardList value)
            {
                this.value = value;
            }

            public override DashboardList Invoke(FSharpOption<DashboardList> option)
            {
                // Falls back to the captured default list when there are no loaded items.
                return option != null ? option.Value : value;
            }
        }

        /// <summary>
        /// Composes LoadedItemsOrNone with an unwrapper, giving the list for Loaded and Reloading
        /// and the unwrapper's fallback for any other state.
        /// </summary>
        internal sealed class LoadingStateUnwrapper : FSharpFunc<DashboardsState, DashboardList>
        {
            public FSharpFunc<FSharpOption<DashboardList>, DashboardList> unwrap;

            internal LoadingStateUnwrapper(FSharpFunc<FSharpOption<DashboardList>, DashboardList> unwrap)
            {
                this.unwrap = unwrap;
            }

            public override DashboardList Invoke(DashboardsState state)
            {
                return unwrap.Invoke(LoadedItemsOrNone(state));
            }
        }

        internal sealed class WorkingModeHandler : FSharpFunc<WorkingMode, Unit>
        {
            public IComponentHook hook;

            internal WorkingModeHandler(IComponentHook hook)
            {
                this.hook = hook;
            }

            public override Unit Invoke(WorkingMode mode)
            {
                // Going back to Viewer mode reloads the dashboard list (argument true), so changes
                // saved in the designer appear.
                if (mode == WorkingMode.Viewer)
                {
                    Hooks_AppBasic.DashboardsHook(hook, FSharpOption<bool>.Some(true));
                }
                // Any other mode, such as Designer, leaves the list as it is.
                return null;
            }
        }

        internal sealed class NameSearchMatcher : OptimizedClosures.FSharpFunc<string, WTDashboardInfo, bool>
        {
            internal NameSearchMatcher()
            {
            }

            public override bool Invoke(string q, WTDashboardInfo item)
            {
                // A null or empty query matches every item; otherwise a case-insensitive substring
                // of the name.
                if (string.IsNullOrEmpty(q))
                {
                    return true;
                }
                // OrdinalIgnoreCase compares characters without culture rules. For example, "sal"
                // matches "Monthly Sales", but "sales " with a trailing space does not.
                return item.Name.Contains(q, StringComparison.OrdinalIgnoreCase);
            }

            /// <summary>
            /// One shared instance is enough, because the matcher captures nothing.
            /// </summary>
            internal static readonly NameSearchMatcher SearchMatcherInstance = new NameSearchMatcher();
        }

        internal sealed class ItemNameSpan
        {
            public WTDashboardInfo item;

            public ItemNameSpan(WTDashboardInfo item)
            {
                this.item = item;
            }

            /// <summary>
            /// Two numbers: the span at index and its text at index + 1.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "span");
                builder.AddContent(index + 1, item.Name);
                builder.CloseElement();
                return index + 2;
            }
        }

        internal sealed class DashboardItemRenderer : FSharpFunc<WTDashboardInfo, NodeRenderFragment>
        {
            internal DashboardItemRenderer()
            {
            }

            public override NodeRenderFragment Invoke(WTDashboardInfo item)
            {
                return new NodeRenderFragment(new ItemNameSpan(item).Invoke);
            }

            /// <summary>
            /// Stateless, so a single instance serves every item.
            /// </summary>
            internal static readonly DashboardItemRenderer DashboardItemRendererInstance = new DashboardItemRenderer();
        }

        internal sealed class SelectedIdMatcher : FSharpFunc<FSharpOption<string>, IAdaptiveValue<bool>>
        {
            public WTDashboardInfo item;

            internal SelectedIdMatcher(WTDashboardInfo item)
            {
                this.item = item;
            }

            public override IAdaptiveValue<bool> Invoke(FSharpOption<string> selectedId)
            {
                if (selectedId != null)
                {
                    // Ordinal comparison; a null selection never marks an item as selected.
                    return AValModule.constant(string.Equals(selectedId.Value, item.Id));
                }
                // Each result is a constant; the dependency on the selection comes from the bind
                // in SelectedStateFactory, which runs this again on each change.
                return AValModule.constant(false);
            }
        }

        internal sealed class SelectedStateFactory : FSharpFunc<WTDashboardInfo, IAdaptiveValue<bool>>
        {
            public ChangeableValue<FSharpOption<string>> selectedDashboardIdStore;

            internal SelectedStateFactory(ChangeableValue<FSharpOption<string>> selectedDashboardIdStore)
            {
                this.selectedDashboardIdStore = selectedDashboardIdStore;
            }

            public override IAdaptiveValue<bool> Invoke(WTDashboardInfo item)
            {
                // Gives each item an adaptive flag that is true only while the selected id equals
                // that item's id.
                return AValModule.bind<FSharpOption<string>, bool>(new SelectedIdMatcher(item), selectedDashboardIdStore);
            }
        }

        internal sealed class SelectDashboardAction : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<FSharpOption<string>> selectedDashboardIdStore;
            public ChangeableValue<WorkingMode> workingMode;
            public string id;

            internal SelectDashboardAction(ChangeableValue<FSharpOption<string>> selectedDashboardIdStore, ChangeableValue<WorkingMode> workingMode, string id)
            {
                this.selectedDashboardIdStore = selectedDashboardIdStore;
                this.workingMode = workingMode;
                this.id = id;
            }

            public override Unit Invoke(Unit unit)
            {
                // Both values are set in the same transaction body, so dependents see the new id
                // and Designer mode together, not one after the other.
                selectedDashboardIdStore.Value = FSharpOption<string>.Some(id);
                workingMode.Value = WorkingMode.Designer;
                return null;
            }
        }

        internal sealed class CopyDashboardHandler : FSharpFunc<string, Unit>
        {
            public IComponentHook hook;
            public ChangeableValue<FSharpOption<string>> selectedDashboardIdStore;
            public ChangeableValue<WorkingMode> workingMode;

            internal CopyDashboardHandler(IComponentHook hook, ChangeableValue<FSharpOption<string>> selectedDashboardIdStore, ChangeableValue<WorkingMode> workingMode)
            {
                this.hook = hook;
                this.selectedDashboardIdStore = selectedDashboardIdStore;
                this.workingMode = workingMode;
            }

            public override Unit Invoke(string id)
            {
                // Reloads the list first, then selects the new copy and opens it in Designer mode
                // in one transaction.
                Hooks_AppBasic.DashboardsHook(hook, FSharpOption<bool>.Some(true));
                return TransactionModule.transact<Unit>(new SelectDashboardAction(selectedDashboardIdStore, workingMode, id));
            }
        }

        /// <summary>
        /// Writes the same two values as SelectDashboardAction, but takes the id from the captured
        /// item.
        /// </summary>
        internal sealed class SelectItemAction : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<FSharpOption<string>> selectedDashboardIdStore;
            public ChangeableValue<WorkingMode> workingMode;
            public WTDashboardInfo item;

            internal SelectItemAction(ChangeableValue<FSharpOption<string>> selectedDashboardIdStore, ChangeableValue<WorkingMode> workingMode, WTDashboardInfo item)
            {
                this.selectedDashboardIdStore = selectedDashboardIdStore;
                this.workingMode = workingMode;
                this.item = item;
            }

            public override Unit Invoke(Unit unit)
            {
                selectedDashboardIdStore.Value = FSharpOption<string>.Some(item.Id);
                workingMode.Value = WorkingMode.Designer;
                return null;
            }
        }

        internal sealed class SelectItemClickHandler
        {
            public ChangeableValue<FSharpOption<string>> selectedDashboardIdStore;
            public ChangeableValue<WorkingMode> workingMode;
            public WTDashboardInfo item;

            public SelectItemClickHandler(ChangeableValue<FSharpOption<string>> selectedDashboardIdStore, ChangeableValue<WorkingMode> workingMode, WTDashboardInfo item)
            {
                this.selectedDashboardIdStore = selectedDashboardIdStore;
                this.workingMode = workingMode;
                this.item = item;
            }

            internal void Invoke(MouseEventArgs args)
            {
                // The result of transact is discarded, because the click handler returns void.
                TransactionModule.transact<Unit>(new SelectItemAction(selectedDashboardIdStore, workingMode, item));
            }
        }

        internal sealed class EditIconButton
        {
            public ChangeableValue<FSharpOption<string>> selectedDashboardIdStore;
            public ChangeableValue<WorkingMode> workingMode;
            public WTDashboardInfo item;

            public EditIconButton(ChangeableValue<FSharpOption<string>> selectedDashboardIdStore, ChangeableValue<WorkingMode> workingMode, WTDashboardInfo item)
            {
                this.selectedDashboardIdStore = selectedDashboardIdStore;
                this.workingMode = workingMode;
                this.item = item;
            }

            /// <summary>
            /// Four numbers: the component, Icon, OnClick and Size. For example, index 4 uses 4 to
            /// 7 and returns 8.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudIconButton>(index);
                builder.AddAttribute(index + 1, "Icon", EditIconSvg);
                builder.AddAttribute(index + 2, "OnClick",
                    EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new SelectItemClickHandler(selectedDashboardIdStore, workingMode, item).Invoke)));
                builder.AddAttribute(index + 3, "Size", (object)Size.Small);
                builder.CloseComponent();
                return index + 4;
            }
        }

        internal sealed partial class NodeList
        {
            /// <summary>
            /// Holds the per-item action fragments built by DashboardItemActions; the list is empty
            /// when the manager is not editable.
            /// </summary>
            public IEnumerable<NodeRenderFragment> nodes;

            public NodeList(IEnumerable<NodeRenderFragment> nodes)
            {
                this.nodes = nodes;
            }
        }

        internal sealed class DashboardItemActions : FSharpFunc<WTDashboardInfo, NodeRenderFragment>
        {
            public IComponentHook hook;
            public bool editable;
            public ChangeableValue<FSharpOption<string>> selectedDashboardIdStore;
            public ChangeableValue<WorkingMode> workingMode;

            internal DashboardItemActions(IComponentHook hook, bool editable, ChangeableValue<FSharpOption<string>> selectedDashboardIdStore, ChangeableValue<WorkingMode> workingMode)
            {
                this.hook = hook;
                this.editable = editable;
                this.selectedDashboardIdStore = selectedDashboardIdStore;
                this.workingMode = workingMode;
            }

            public override NodeRenderFragment Invoke(WTDashboardInfo item)
            {
                var nodes = new List<NodeRenderFragment>();
                // When not editable, nothing is added and an empty NodeList is returned, so the
                // item shows no actions.
                if (editable)
                {
                    // The suggested copy name is the item name with " copy" appended, so "Sales"
                    // becomes "Sales copy". The null arguments leave the other button options as
                    // None.
                    nodes.Add(DashboardManager.Copy(
                        item.Id,
                        new CopyDashboardHandler(hook, selectedDashboardIdStore, workingMode),
                        FSharpOption<string>.Some(item.Name + " copy"),
                        null,
                        null,
                        FSharpOption<Size>.Some(Size.Small),
                        null));
                    // The edit button is shown only for ids with the "USER-" prefix; other
                    // dashboards can only be copied.
                    if (item.Id.StartsWith("USER-"))
                    {
                        nodes.Add(new NodeRenderFragment(new EditIconButton(selectedDashboardIdStore, workingMode, item).Invoke));
                    }
                }
                // ToArray copies the list into the array the NodeList keeps.
                return new NodeRenderFragment(new NodeList(nodes.ToArray()).Invoke);
            }
        }

        internal static class SizeAttr
        {
            /// <summary>
            /// Captures nothing: a single Size.Small attribute in one slot.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Size", (object)Size.Small);
                return index + 1;
            }
        }

        internal static class SystemLabel
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Writes the literal text SYS in one slot.
                builder.AddContent(index, "SYS");
                return index + 1;
            }
        }

        /// <summary>
        /// Same as ButtonChildRunner: passes the held component unchanged and starts at 0.
        /// </summary>
        internal sealed class ChipChildRunner
        {
            public NodeRenderFragment child;
            public IComponent comp;

            public ChipChildRunner(NodeRenderFragment child, IComponent comp)
            {
                this.child = child;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                child.Invoke(comp, tb, 0);
            }
        }

        internal sealed class ChipRenderer
        {
            public AttrRenderFragment attrs;
            public NodeRenderFragment child;

            public ChipRenderer(AttrRenderFragment attrs, NodeRenderFragment child)
            {
                this.attrs = attrs;
                this.child = child;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Same layout as ButtonRenderer, but for MudChip<string>: attributes from index +
                // 1, then ChildContent.
                builder.OpenComponent<MudChip<string>>(index);
                var next = attrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", (MulticastDelegate)new RenderFragment(new ChipChildRunner(child, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal sealed partial class NodeCollection
        {
            /// <summary>
            /// Fragment list held by this class for rendering as a group.
            /// </summary>
            public IEnumerable<NodeRenderFragment> nodes;

            public NodeCollection(IEnumerable<NodeRenderFragment> nodes)
            {
                this.nodes = nodes;
            }
        }

        internal sealed partial class EmptyDashboardRenderer : FSharpFunc<WTDashboardInfo, NodeRenderFragment>
        {
            internal EmptyDashboardRenderer()
            {
            }

            /// <summary>
            /// Captures nothing, so one shared instance serves every use.
            /// </summary>
            internal static readonly EmptyDashboardRenderer EmptyRendererInstance = new EmptyDashboardRenderer();
        }

        internal sealed class TitleTextRenderer
        {
            public string text;

            public TitleTextRenderer(string text)
            {
                this.text = text;
            }

            /// <summary>
            /// Same as StaticTextRenderer; used for the toolbar title.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, text);
                return index + 1;
            }
        }

        internal sealed class ClearSelectionAction : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<FSharpOption<string>> selectedDashboardIdStore;
            public ChangeableValue<WorkingMode> workingMode;

            internal ClearSelectionAction(ChangeableValue<FSharpOption<string>> selectedDashboardIdStore, ChangeableValue<WorkingMode> workingMode)
            {
                this.selectedDashboardIdStore = selectedDashboardIdStore;
                this.workingMode = workingMode;
            }

            public override Unit Invoke(Unit unit)
            {
                // Some("") stands for a new, unsaved dashboard: the list binder turns it into an
                // empty placeholder item opened in the designer. None would mean no selection.
                selectedDashboardIdStore.Value = FSharpOption<string>.Some("");
                workingMode.Value = WorkingMode.Designer;
                return null;
            }
        }

        internal sealed class ClearSelectionClickHandler
        {
            public ChangeableValue<FSharpOption<string>> selectedDashboardIdStore;
            public ChangeableValue<WorkingMode> workingMode;

            public ClearSelectionClickHandler(ChangeableValue<FSharpOption<string>> selectedDashboardIdStore, ChangeableValue<WorkingMode> workingMode)
            {
                this.selectedDashboardIdStore = selectedDashboardIdStore;
                this.workingMode = workingMode;
            }

            internal void Invoke(MouseEventArgs args)
            {
                // Runs ClearSelectionAction in a transaction, so the new-dashboard marker and
                // Designer mode change together.
                TransactionModule.transact<Unit>(new ClearSelectionAction(selectedDashboardIdStore, workingMode));
            }
        }

        internal sealed class RefreshClickHandler
        {
            public IComponentHook hook;

            public RefreshClickHandler(IComponentHook hook)
            {
                this.hook = hook;
            }

            internal void Invoke(MouseEventArgs args)
            {
                // Same reload request that follows a copy and a return to Viewer mode; the click
                // arguments are ignored.
                Hooks_AppBasic.DashboardsHook(hook, FSharpOption<bool>.Some(true));
            }
        }

        internal sealed class DashboardToolbarRenderer
        {
            public IComponentHook hook;
            public I18n i18n;
            public bool editable;
            public ChangeableValue<FSharpOption<string>> selectedDashboardIdStore;
            public ChangeableValue<WorkingMode> workingMode;

            public DashboardToolbarRenderer(IComponentHook hook, I18n i18n, bool editable, ChangeableValue<FSharpOption<string>> selectedDashboardIdStore, ChangeableValue<WorkingMode> workingMode)
            {
                this.hook = hook;
                this.i18n = i18n;
                this.editable = editable;
                this.selectedDashboardIdStore = selectedDashboardIdStore;
                this.workingMode = workingMode;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
            {
                // Inside the region, sequence numbers restart at 0; each button takes four slots.
                builder.OpenRegion(sequence);
                var title = i18n.tran("Widgets.WTDashboard.Title", Array.Empty<object>());
                // The title takes 0 and returns 1, and the spacer takes 1. In editable mode the
                // add button then uses 2 to 5 and refresh uses 6 to 9.
                var next = new TitleTextRenderer(title).Invoke(comp, builder, 0);
                // MudSpacer fills the free space in the row, which pushes the buttons that follow
                // to the far end.
                builder.OpenComponent<MudSpacer>(next);
                builder.CloseComponent();
                next++;
                // The add and refresh buttons appear only in editable mode.
                if (editable)
                {
                    builder.OpenComponent<MudIconButton>(next);
                    builder.AddAttribute(next + 1, "Icon", AddIconSvg);
                    builder.AddAttribute(next + 2, "Size", (object)Size.Small);
                    builder.AddAttribute(next + 3, "OnClick",
                        EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new ClearSelectionClickHandler(selectedDashboardIdStore, workingMode).Invoke)));
                    builder.CloseComponent();
                    next += 4;

                    builder.OpenComponent<MudIconButton>(next);
                    builder.AddAttribute(next + 1, "Icon", RefreshIconSvg);
                    builder.AddAttribute(next + 2, "Size", (object)Size.Small);
                    builder.AddAttribute(next + 3, "OnClick",
                        EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new RefreshClickHandler(hook).Invoke)));
                    builder.CloseComponent();
                    next += 4;
                }
                builder.CloseRegion();
                // Only one outer number is used however many buttons were drawn, because
                // everything sits inside the region.
                return sequence + 1;
            }
        }

        internal static class PassthroughRenderer
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Adds nothing and returns index unchanged, so it can be used as an empty fragment
                // in a chain.
                return index;
            }
        }

        internal sealed partial class LoadingStateRendererFactory : FSharpFunc<DashboardsState, IAdaptiveValue<NodeRenderFragment>>
        {
            internal LoadingStateRendererFactory()
            {
            }

            /// <summary>
            /// Captures nothing, so one shared instance is kept.
            /// </summary>
            internal static readonly LoadingStateRendererFactory LoadingStateRendererInstance = new LoadingStateRendererFactory();
        }

        internal sealed class SelectDashboardAndMode : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<FSharpOption<string>> selectedDashboardIdStore;
            public ChangeableValue<WorkingMode> workingMode;
            public WTDashboardInfo dashboard;

            internal SelectDashboardAndMode(ChangeableValue<FSharpOption<string>> selectedDashboardIdStore, ChangeableValue<WorkingMode> workingMode, WTDashboardInfo dashboard)
            {
                this.selectedDashboardIdStore = selectedDashboardIdStore;
                this.workingMode = workingMode;
                this.dashboard = dashboard;
            }

            public override Unit Invoke(Unit unit)
            {
                // Picking from the list opens the dashboard read-only; the edit paths set Designer
                // mode instead.
                selectedDashboardIdStore.Value = FSharpOption<string>.Some(dashboard.Id);
                workingMode.Value = WorkingMode.Viewer;
                return null;
            }
        }

        internal sealed class DashboardSelectHandler : FSharpFunc<WTDashboardInfo, Unit>
        {
            public ChangeableValue<FSharpOption<string>> selectedDashboardIdStore;
            public ChangeableValue<WorkingMode> workingMode;

            internal DashboardSelectHandler(ChangeableValue<FSharpOption<string>> selectedDashboardIdStore, ChangeableValue<WorkingMode> workingMode)
            {
                this.selectedDashboardIdStore = selectedDashboardIdStore;
                this.workingMode = workingMode;
            }

            public override Unit Invoke(WTDashboardInfo x)
            {
                // Wraps SelectDashboardAndMode in a transaction, so the selection and Viewer mode
                // change together.
                return TransactionModule.transact<Unit>(new SelectDashboardAndMode(selectedDashboardIdStore, workingMode, x));
            }
        }

        internal static class MarginStyleRenderer
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // height: 100% fills the parent only when the parent has a definite height.
                builder.AddAttribute(index, "style", "margin: 10px; padding: 10px; height: 100%; ");
                return index + 1;
            }
        }

        internal sealed class SelectedIdEquality : FSharpFunc<WTDashboardInfo, bool>
        {
            public FSharpOption<string> selectedDashboardId;

            internal SelectedIdEquality(FSharpOption<string> selectedDashboardId)
            {
                this.selectedDashboardId = selectedDashboardId;
            }

            public override bool Invoke(WTDashboardInfo x)
            {
                // False whenever there is no selection.
                return selectedDashboardId != null && string.Equals(x.Id, selectedDashboardId.Value);
            }
        }

        internal sealed class UnselectAction : FSharpFunc<Unit, Unit>
        {
            public FSharpFunc<FSharpOption<string>, Unit> setSelectedDashboardId;

            internal UnselectAction(FSharpFunc<FSharpOption<string>, Unit> setSelectedDashboardId)
            {
                this.setSelectedDashboardId = setSelectedDashboardId;
            }

            public override Unit Invoke(Unit unit)
            {
                // Unselecting sets the id to None, which the list binder maps to no selected item.
                return setSelectedDashboardId.Invoke(null);
            }
        }

        internal sealed class UnselectAttr
        {
            public FSharpFunc<Unit, Unit> unselectHandler;

            public UnselectAttr(FSharpFunc<Unit, Unit> unselectHandler)
            {
                this.unselectHandler = unselectHandler;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The handler is passed as the F# function itself, not as an EventCallback, so
                // ListDetail's UnSelect parameter has to be of that function type.
                builder.AddAttribute(index, "UnSelect", (object)unselectHandler);
                return index + 1;
            }
        }

        internal sealed class SelectedItemAttr
        {
            public FSharpOption<WTDashboardInfo> selectedDashboard;
            public AttrRenderFragment render;

            public SelectedItemAttr(FSharpOption<WTDashboardInfo> selectedDashboard, AttrRenderFragment render)
            {
                this.selectedDashboard = selectedDashboard;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Appends SelectedItem after the chain it wraps; a None option is written as a
                // null attribute value.
                var next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "SelectedItem", (object)selectedDashboard);
                return next + 1;
            }
        }

        internal sealed class NameSelector : FSharpFunc<WTDashboardInfo, string>
        {
            internal NameSelector()
            {
            }

            public override string Invoke(WTDashboardInfo x)
            {
                // Passed to TitleStr in DashboardListDetailRenderer; it gives a dashboard's name.
                return x.Name;
            }

            internal static readonly NameSelector NameSelectorInstance = new NameSelector();
        }

        internal sealed class ListAttr
        {
            public NodeRenderFragment dashboardListView;
            public AttrRenderFragment render;

            public ListAttr(NodeRenderFragment dashboardListView, AttrRenderFragment render)
            {
                this.dashboardListView = dashboardListView;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var next = render.Invoke(comp, builder, index);
                // List is the caller's list fragment, passed to ListDetail without change.
                builder.AddAttribute(next, "List", (object)dashboardListView);
                return next + 1;
            }
        }

        internal sealed class ListWidthAttr
        {
            public AttrRenderFragment render;
            public FSharpOption<int> width;

            public ListWidthAttr(AttrRenderFragment render, FSharpOption<int> width)
            {
                this.render = render;
                this.width = width;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var next = render.Invoke(comp, builder, index);
                // The option is passed as it is, so ListDetail receives Some(250) and not a plain
                // int.
                builder.AddAttribute(next, "ListWidth", (object)width);
                return next + 1;
            }
        }

        internal sealed class WorkingModeCallback
        {
            public FSharpFunc<WorkingMode, Unit> OnWorkingModeChanged;

            public WorkingModeCallback(FSharpFunc<WorkingMode, Unit> onWorkingModeChanged)
            {
                OnWorkingModeChanged = onWorkingModeChanged;
            }

            /// <summary>
            /// Adapts the F# mode setter to the Action that EventCallback&lt;WorkingMode&gt; needs.
            /// </summary>
            internal void Invoke(WorkingMode mode)
            {
                OnWorkingModeChanged.Invoke(mode);
            }
        }

        internal sealed class WorkingModeAttr
        {
            public WorkingMode value;
            public FSharpFunc<WorkingMode, Unit> callback;

            public WorkingModeAttr(WorkingMode value, FSharpFunc<WorkingMode, Unit> callback)
            {
                this.value = value;
                this.callback = callback;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // A two-way pair for DxDashboard: WorkingMode carries the store's value, and
                // WorkingModeChanged writes a switch made in the dashboard back through the
                // setter.
                builder.AddAttribute(index, "WorkingMode", (object)value);
                builder.AddAttribute(index + 1, "WorkingModeChanged",
                    EventCallback.Factory.Create<WorkingMode>(comp, new Action<WorkingMode>(new WorkingModeCallback(callback).Invoke)));
                return index + 2;
            }
        }

        internal sealed class RefreshableContainer
        {
            public int refreshKey;
            public AttrRenderFragment render2;

            public RefreshableContainer(int refreshKey, AttrRenderFragment render2)
            {
                this.refreshKey = refreshKey;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "style", "height: 100%; width: 100%; background-color: #fafafa; ");
                // Keyed by refreshKey, so a change of that value replaces the DevExpress dashboard
                // with a fresh instance and reloads it from the endpoint.
                builder.SetKey(refreshKey);
                builder.AddAttribute(index + 1, "Endpoint", DashboardEndpoint);
                // The style takes index, Endpoint index + 1 and the key none, so the mode
                // attributes start at index + 2.
                return render2.Invoke(comp, builder, index + 2);
            }
        }

        internal sealed class DashboardIdAttr
        {
            public AttrRenderFragment render;
            public string dashboardId;

            public DashboardIdAttr(AttrRenderFragment render, string dashboardId)
            {
                this.render = render;
                this.dashboardId = dashboardId;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var next = render.Invoke(comp, builder, index);
                // For a new dashboard the placeholder item's empty id is passed here unchanged.
                builder.AddAttribute(next, "DashboardId", (object)dashboardId);
                return next + 1;
            }
        }

        internal sealed class ConfirmationAttr
        {
            public AttrRenderFragment render;

            public ConfirmationAttr(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var next = render.Invoke(comp, builder, index);
                // The last attribute before ChildContent; it has the dashboard ask for
                // confirmation when the browser page is being closed.
                builder.AddAttribute(next, "ShowConfirmationOnBrowserClosing", true);
                return next + 1;
            }
        }

        internal sealed class DxJsRenderer
        {
            public IComponent comp;

            public DxJsRenderer(IComponent comp)
            {
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // DxDashboard's child content runs the shared dxJs fragment with the outer
                // component, starting at 0.
                DashboardUtils.dxJs.Invoke(comp, tb, 0);
            }
        }

        internal sealed class DxDashboardRenderer
        {
            public AttrRenderFragment attrs;

            public DxDashboardRenderer(AttrRenderFragment attrs)
            {
                this.attrs = attrs;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DevExpress.DashboardBlazor.DxDashboard>(index);
                // Each wrapper runs its inner chain first, so the order is style, Endpoint,
                // WorkingMode, WorkingModeChanged, DashboardId, then
                // ShowConfirmationOnBrowserClosing. With index 0 these take 1 to 6, ChildContent
                // takes 7, and 8 is returned.
                var next = attrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", (MulticastDelegate)new RenderFragment(new DxJsRenderer(comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal sealed class DashboardItemBinder : FSharpFunc<ModeBinding, IAdaptiveValue<NodeRenderFragment>>
        {
            public WTDashboardInfo item;
            public int refreshKey;

            internal DashboardItemBinder(WTDashboardInfo item, int refreshKey)
            {
                this.item = item;
                this.refreshKey = refreshKey;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(ModeBinding workingModeBinding)
            {
                var modeAttrs = new AttrRenderFragment(new WorkingModeAttr(workingModeBinding.Item1, workingModeBinding.Item2).Invoke);
                var containerAttrs = new AttrRenderFragment(new RefreshableContainer(refreshKey, modeAttrs).Invoke);
                var idAttrs = new AttrRenderFragment(new DashboardIdAttr(containerAttrs, item.Id).Invoke);
                var attrs = new AttrRenderFragment(new ConfirmationAttr(idAttrs).Invoke);
                // Constant, because the bind on the mode binding already makes a new dashboard
                // fragment whenever the mode changes.
                return AValModule.constant(new NodeRenderFragment(new DxDashboardRenderer(attrs).Invoke));
            }
        }

        internal sealed class SetWorkingModeAction : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<WorkingMode> workingMode;
            public WorkingMode mode;

            internal SetWorkingModeAction(ChangeableValue<WorkingMode> workingMode, WorkingMode mode)
            {
                this.workingMode = workingMode;
                this.mode = mode;
            }

            public override Unit Invoke(Unit unit)
            {
                // Transaction body for WorkingModeSetter; it returns null as F# unit.
                workingMode.Value = mode;
                return null;
            }
        }

        internal sealed class WorkingModeSetter : FSharpFunc<WorkingMode, Unit>
        {
            public ChangeableValue<WorkingMode> workingMode;

            internal WorkingModeSetter(ChangeableValue<WorkingMode> workingMode)
            {
                this.workingMode = workingMode;
            }

            public override Unit Invoke(WorkingMode x)
            {
                // Gives every mode change its own transaction, so an update from the dashboard is
                // applied at once.
                return TransactionModule.transact<Unit>(new SetWorkingModeAction(workingMode, x));
            }
        }

        internal sealed class WorkingModeTupleFactory : FSharpFunc<WorkingMode, ModeBinding>
        {
            public FSharpFunc<WorkingMode, Unit> setValue;

            internal WorkingModeTupleFactory(FSharpFunc<WorkingMode, Unit> setValue)
            {
                this.setValue = setValue;
            }

            public override ModeBinding Invoke(WorkingMode x)
            {
                // Builds the (current mode, setter) pair that WorkingModeAttr splits into
                // WorkingMode and WorkingModeChanged.
                return new ModeBinding(x, setValue);
            }
        }

        internal sealed class RefreshKeyBinder : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>>
        {
            public ChangeableValue<WorkingMode> workingMode;
            public WTDashboardInfo item;

            internal RefreshKeyBinder(ChangeableValue<WorkingMode> workingMode, WTDashboardInfo item)
            {
                this.workingMode = workingMode;
                this.item = item;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(int refreshKey)
            {
                // Inner stage of the detail: the mode store is mapped to a pair and bound to the
                // dashboard fragment, so a change of either the refresh key or the mode rebuilds
                // the dashboard.
                var binding = AValModule.map<WorkingMode, ModeBinding>(new WorkingModeTupleFactory(new WorkingModeSetter(workingMode)), workingMode);
                return AValModule.bind<ModeBinding, NodeRenderFragment>(new DashboardItemBinder(item, refreshKey), binding);
            }
        }

        internal sealed class DetailRendererFactory : FSharpFunc<WTDashboardInfo, NodeRenderFragment>
        {
            public FSharpOption<IAdaptiveValue<int>> refreshKey;
            public ChangeableValue<WorkingMode> workingMode;

            internal DetailRendererFactory(FSharpOption<IAdaptiveValue<int>> refreshKey, ChangeableValue<WorkingMode> workingMode)
            {
                this.refreshKey = refreshKey;
                this.workingMode = workingMode;
            }

            public override NodeRenderFragment Invoke(WTDashboardInfo item)
            {
                // With no external refresh key, a constant 0 is used, so the dashboard is never
                // keyed into a reload.
                IAdaptiveValue<int> key = refreshKey != null ? refreshKey.Value : new ChangeableValue<int>(0);
                // Not static: the detail shows the item chosen now (another one, or the copy just made).
                return new DslAdaptive.AdaptiviewBuilder(null, FSharpOption<bool>.Some(false), null).Run(AValModule.bind<int, NodeRenderFragment>(new RefreshKeyBinder(workingMode, item), key));
            }
        }

        internal sealed class DashboardListDetailRenderer
        {
            public FSharpOption<IAdaptiveValue<int>> refreshKey;
            public ChangeableValue<WorkingMode> workingMode;
            public NodeRenderFragment dashboardListView;
            public FSharpFunc<FSharpOption<string>, Unit> setSelectedDashboardId;
            public FSharpOption<WTDashboardInfo> selectedDashboard;
            public ListDetailBuilder<WTDashboardInfo> listDetailBuilder;

            public DashboardListDetailRenderer(FSharpOption<IAdaptiveValue<int>> refreshKey, ChangeableValue<WorkingMode> workingMode, NodeRenderFragment dashboardListView, FSharpFunc<FSharpOption<string>, Unit> setSelectedDashboardId, FSharpOption<WTDashboardInfo> selectedDashboard, ListDetailBuilder<WTDashboardInfo> listDetailBuilder)
            {
                this.refreshKey = refreshKey;
                this.workingMode = workingMode;
                this.dashboardListView = dashboardListView;
                this.setSelectedDashboardId = setSelectedDashboardId;
                this.selectedDashboard = selectedDashboard;
                this.listDetailBuilder = listDetailBuilder;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<ListDetail<WTDashboardInfo>>(index);
                // The chain starts with UnSelect, then SelectedItem, then whatever TitleStr adds,
                // then List and ListWidth; Detail goes at the number the chain returns.
                var unselectAttrs = new AttrRenderFragment(new UnselectAttr(new UnselectAction(setSelectedDashboardId)).Invoke);
                var selectedAttrs = new AttrRenderFragment(new SelectedItemAttr(selectedDashboard, unselectAttrs).Invoke);
                // TitleStr takes the chain so far and the name selector and returns the extended
                // chain; the later attributes continue from where it ends.
                var titleAttrs = listDetailBuilder.TitleStr(selectedAttrs, NameSelector.NameSelectorInstance);
                var listAttrs = new AttrRenderFragment(new ListAttr(dashboardListView, titleAttrs).Invoke);
                // The list column is fixed at 250 pixels.
                var attrs = new AttrRenderFragment(new ListWidthAttr(listAttrs, FSharpOption<int>.Some(250)).Invoke);
                var detail = new DetailRendererFactory(refreshKey, workingMode);
                var next = attrs.Invoke(comp, builder, index + 1);
                // Detail is the factory itself, a function from an item to its pane fragment,
                // which ListDetail is given to call.
                builder.AddAttribute(next, "Detail", (object)detail);
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal sealed class DashboardListBinder : FSharpFunc<SelectionBinding, IAdaptiveValue<NodeRenderFragment>>
        {
            public FSharpOption<IAdaptiveValue<int>> refreshKey;
            public ChangeableValue<WorkingMode> workingMode;
            public NodeRenderFragment dashboardListView;
            public DashboardsState dashboards;

            internal DashboardListBinder(FSharpOption<IAdaptiveValue<int>> refreshKey, ChangeableValue<WorkingMode> workingMode, NodeRenderFragment dashboardListView, DashboardsState dashboards)
            {
                this.refreshKey = refreshKey;
                this.workingMode = workingMode;
                this.dashboardListView = dashboardListView;
                this.dashboards = dashboards;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(SelectionBinding selection)
            {
                var setSelectedDashboardId = selection.Item2;
                var selectedDashboardId = selection.Item1;

                var loaded = LoadedItemsOrNone(dashboards);
                // While not yet loaded, the list is empty, so any selected id falls to the
                // placeholder below.
                var items = loaded != null ? loaded.Value : DashboardList.Empty;

                FSharpOption<WTDashboardInfo> selectedDashboard;
                // With no selection, SelectedItem is passed as None.
                if (selectedDashboardId == null)
                {
                    selectedDashboard = null;
                }
                else if (string.Equals(selectedDashboardId.Value, ""))
                {
                    // Some("") is the new-dashboard marker: an empty placeholder item, so the
                    // detail pane opens without a saved id.
                    selectedDashboard = FSharpOption<WTDashboardInfo>.Some(new WTDashboardInfo("", ""));
                }
                else
                {
                    var id = selectedDashboardId.Value;
                    // Matches by id with SelectedIdEquality; if ids repeat, TryFind returns the
                    // first match.
                    var found = SeqModule.TryFind<WTDashboardInfo>(new SelectedIdEquality(selectedDashboardId), items);
                    // An id not found in the list, such as a copy made before the list reload
                    // finishes, still opens with an item whose id and name are both that id.
                    selectedDashboard = FSharpOption<WTDashboardInfo>.Some(found != null ? found.Value : new WTDashboardInfo(id, id));
                }

                // A new builder is made for each evaluation; here it is used only to add the title
                // attributes.
                var listDetailBuilder = new ListDetailBuilder<WTDashboardInfo>();
                return AValModule.constant(new NodeRenderFragment(
                    new DashboardListDetailRenderer(refreshKey, workingMode, dashboardListView, setSelectedDashboardId, selectedDashboard, listDetailBuilder).Invoke));
            }
        }

        internal sealed class AssignSelectionAction : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<FSharpOption<string>> selectedDashboardIdStore;
            public FSharpOption<string> selection;

            internal AssignSelectionAction(ChangeableValue<FSharpOption<string>> selectedDashboardIdStore, FSharpOption<string> selection)
            {
                this.selectedDashboardIdStore = selectedDashboardIdStore;
                this.selection = selection;
            }

            public override Unit Invoke(Unit unit)
            {
                // Transaction body for SelectionSetter; it stores None, the marker or an id
                // exactly as given.
                selectedDashboardIdStore.Value = selection;
                return null;
            }
        }

        internal sealed class SelectionSetter : FSharpFunc<FSharpOption<string>, Unit>
        {
            public ChangeableValue<FSharpOption<string>> selectedDashboardIdStore;

            internal SelectionSetter(ChangeableValue<FSharpOption<string>> selectedDashboardIdStore)
            {
                this.selectedDashboardIdStore = selectedDashboardIdStore;
            }

            public override Unit Invoke(FSharpOption<string> x)
            {
                // Every selection write, including the None from UnselectAction, goes through its
                // own transaction.
                return TransactionModule.transact<Unit>(new AssignSelectionAction(selectedDashboardIdStore, x));
            }
        }

        internal sealed class SelectionTupleFactory : FSharpFunc<FSharpOption<string>, SelectionBinding>
        {
            public FSharpFunc<FSharpOption<string>, Unit> setValue;

            internal SelectionTupleFactory(FSharpFunc<FSharpOption<string>, Unit> setValue)
            {
                this.setValue = setValue;
            }

            public override SelectionBinding Invoke(FSharpOption<string> x)
            {
                // Builds the (current id, setter) pair that DashboardListBinder reads as Item1 and
                // Item2.
                return new SelectionBinding(x, setValue);
            }
        }

        internal sealed class DashboardLoadingBinder : FSharpFunc<DashboardsState, IAdaptiveValue<NodeRenderFragment>>
        {
            public FSharpOption<IAdaptiveValue<int>> refreshKey;
            public ChangeableValue<FSharpOption<string>> selectedDashboardIdStore;
            public ChangeableValue<WorkingMode> workingMode;
            public NodeRenderFragment dashboardListView;

            internal DashboardLoadingBinder(FSharpOption<IAdaptiveValue<int>> refreshKey, ChangeableValue<FSharpOption<string>> selectedDashboardIdStore, ChangeableValue<WorkingMode> workingMode, NodeRenderFragment dashboardListView)
            {
                this.refreshKey = refreshKey;
                this.selectedDashboardIdStore = selectedDashboardIdStore;
                this.workingMode = workingMode;
                this.dashboardListView = dashboardListView;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(DashboardsState dashboards)
            {
                // Nested binds: the outer one runs again on each loading-state change and the
                // inner one on each selection change, so either change builds a new list-detail
                // fragment.
                var selection = AValModule.map<FSharpOption<string>, SelectionBinding>(
                    new SelectionTupleFactory(new SelectionSetter(selectedDashboardIdStore)), selectedDashboardIdStore);
                return AValModule.bind<SelectionBinding, NodeRenderFragment>(
                    new DashboardListBinder(refreshKey, workingMode, dashboardListView, dashboards), selection);
            }
        }

        internal sealed class DashboardHostRenderer
        {
            public FSharpOption<IAdaptiveValue<int>> refreshKey;
            public IComponentHook hook;
            public ChangeableValue<FSharpOption<string>> selectedDashboardIdStore;
            public ChangeableValue<WorkingMode> workingMode;
            public NodeRenderFragment dashboardListView;

            public DashboardHostRenderer(FSharpOption<IAdaptiveValue<int>> refreshKey, IComponentHook hook, ChangeableValue<FSharpOption<string>> selectedDashboardIdStore, ChangeableValue<WorkingMode> workingMode, NodeRenderFragment dashboardListView)
            {
                this.refreshKey = refreshKey;
                this.hook = hook;
                this.selectedDashboardIdStore = selectedDashboardIdStore;
                this.workingMode = workingMode;
                this.dashboardListView = dashboardListView;
            }

            internal int Invoke(IComponent c, RenderTreeBuilder b, int i)
            {
                b.OpenElement(i, "script");
                // Clears window.define before the dashboard scripts load, so they do not register
                // as AMD modules and skip setting their globals.
                b.AddMarkupContent(i + 1, "window.define = undefined;");
                b.CloseElement();
                // Calling the hook with None reads the list state without forcing a reload; it
                // re-renders as the state moves through loading and reloading.
                var dashboards = Hooks_AppBasic.DashboardsHook(hook, null);
                var content = DslAdaptive.adapt.Run(AValModule.bind<DashboardsState, NodeRenderFragment>(
                    new DashboardLoadingBinder(refreshKey, selectedDashboardIdStore, workingMode, dashboardListView), dashboards));
                // The script takes i and i + 1, so the content starts at i + 2.
                return content.Invoke(c, b, i + 2);
            }
        }

        internal sealed class PaperChildRunner
        {
            public NodeRenderFragment child;
            public IComponent comp;

            public PaperChildRunner(NodeRenderFragment child, IComponent comp)
            {
                this.child = child;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // Same as ButtonChildRunner: passes the held component unchanged and starts at 0.
                child.Invoke(comp, tb, 0);
            }
        }

        internal sealed class PaperRenderer
        {
            public AttrRenderFragment attrs;
            public NodeRenderFragment child;

            public PaperRenderer(AttrRenderFragment attrs, NodeRenderFragment child)
            {
                this.attrs = attrs;
                this.child = child;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Same layout as ButtonRenderer, but for MudPaper: attributes from index + 1, then
                // ChildContent.
                builder.OpenComponent<MudPaper>(index);
                var next = attrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", (MulticastDelegate)new RenderFragment(new PaperChildRunner(child, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal sealed partial class DashboardManagerFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
        {
            /// <summary>
            /// Option arguments captured for the render function; null here is F# None.
            /// </summary>
            public FSharpOption<bool> editable;
            public FSharpOption<IAdaptiveValue<int>> refreshKey;
            public FSharpOption<string> defaultDashboardId;

            internal DashboardManagerFactory(FSharpOption<bool> editable, FSharpOption<IAdaptiveValue<int>> refreshKey, FSharpOption<string> defaultDashboardId)
            {
                this.editable = editable;
                this.refreshKey = refreshKey;
                this.defaultDashboardId = defaultDashboardId;
            }
        }

        internal sealed class DashboardManagerRenderer
        {
            public FSharpOption<bool> editable;
            public FSharpOption<IAdaptiveValue<int>> refreshKey;
            public FSharpOption<string> defaultDashboardId;

            public DashboardManagerRenderer(FSharpOption<bool> editable, FSharpOption<IAdaptiveValue<int>> refreshKey, FSharpOption<string> defaultDashboardId)
            {
                this.editable = editable;
                this.refreshKey = refreshKey;
                this.defaultDashboardId = defaultDashboardId;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Blazor rejects duplicate keys among siblings, so the fixed key below allows only
                // one such manager under the same parent.
                builder.OpenComponent<DIComponent<IComponentHook>>(index);
                // A fixed key keeps one manager instance across parent re-renders.
                builder.SetKey("WTDashboards-Manager");
                builder.AddAttribute(index + 1, "RenderFn", (object)new DashboardManagerFactory(editable, refreshKey, defaultDashboardId));
                // Static, so the render function runs once and later updates come only from its
                // adaptive values.
                builder.AddAttribute(index + 2, "IsStatic", (object)true);
                builder.CloseComponent();
                // Three numbers: the component at index, RenderFn at index + 1 and IsStatic at
                // index + 2; the key takes none.
                return index + 3;
            }
        }
    }
}
