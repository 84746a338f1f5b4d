/*
 * Builds Fun.Blazor render fragments that show an STL file in three forms: an embedded viewer, an
 * icon button that opens the viewer in a full-screen MudBlazor dialog, and a fixed-height viewer
 * with that button overlaid in a corner. Each nested class is a closure that keeps its inputs in
 * fields and exposes an Invoke taking the owning component, the render tree builder and a starting
 * sequence number. Most of these Invoke methods return the next free sequence number, which lets
 * fragments be chained one after another. The viewer path goes through a DI component whose
 * factory creates a shared element-reference cell, renders a container div that fills that cell,
 * and registers an after-render task holding the cell and the JS runtime. The button path goes
 * through a DI component that resolves IDialogService; its click handler builds the dialog body
 * from the dialog's props each time the dialog opens.
 */
using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using Microsoft.JSInterop;
using MudBlazor;
using LanriNor.Client.Components;
using Color = MudBlazor.Color;
using Size = MudBlazor.Size;
using Variant = MudBlazor.Variant;

namespace RenderFragments
{
    internal static partial class StlFragments
    {
        /// <summary>
        /// Attribute fragment that only sets the key of the frame currently open on the builder.
        /// </summary>
        internal sealed class KeySetter
        {
            public string Key;

            public KeySetter(string key)
            {
                Key = key;
            }

            /// <summary>
            /// Uses no sequence number, so it returns the index it received; the next fragment in a
            /// chain starts at that same index.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.SetKey(Key);
                return index;
            }
        }

        internal sealed partial class AfterRenderTask : FSharpFunc<Unit, Task>
        {
            /// <summary>
            /// The file, JS runtime and container cell captured for the after-render step, which
            /// runs once the container div has been rendered and its reference captured.
            /// </summary>
            public string stlFile;
            public IJSRuntime js;
            public FSharpRef<FSharpOption<ElementReference>> containerRef;

            internal AfterRenderTask(string stlFile, IJSRuntime js, FSharpRef<FSharpOption<ElementReference>> containerRef)
            {
                this.stlFile = stlFile;
                this.js = js;
                this.containerRef = containerRef;
            }
        }

        /// <summary>
        /// Element-reference capture callback that writes the rendered element into the shared
        /// cell.
        /// </summary>
        internal sealed class ContainerRefCapture
        {
            public FSharpRef<FSharpOption<ElementReference>> containerRef;

            public ContainerRefCapture(FSharpRef<FSharpOption<ElementReference>> containerRef)
            {
                this.containerRef = containerRef;
            }

            internal void Invoke(ElementReference x)
            {
                // Stores Some, replacing the None the cell starts with, so the after-render task
                // can tell whether the div has been captured.
                containerRef.contents = FSharpOption<ElementReference>.Some(x);
            }
        }

        /// <summary>
        /// Renders the empty container div that the STL view is drawn into.
        /// </summary>
        internal sealed class ContainerDivFragment
        {
            public FSharpRef<FSharpOption<ElementReference>> containerRef;

            public ContainerDivFragment(FSharpRef<FSharpOption<ElementReference>> containerRef)
            {
                this.containerRef = containerRef;
            }

            /// <summary>
            /// Uses three sequence numbers (element, style, capture). For example, index 5 emits 5,
            /// 6 and 7 and returns 8.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "div");
                builder.AddAttribute(index + 1, "style", "width: 100%; height: 100%; ");
                // Blazor fills this capture after the element is rendered, so containerRef holds
                // None until the first render completes.
                builder.AddElementReferenceCapture(index + 2, new Action<ElementReference>(new ContainerRefCapture(containerRef).Invoke));
                builder.CloseElement();
                return index + 3;
            }
        }

        /// <summary>
        /// Factory passed as RenderFn to the DI component; it receives the component hook and JS
        /// runtime that the DI component resolved.
        /// </summary>
        internal sealed class StlDisplayFactory : FSharpFunc<Tuple<IComponentHook, IJSRuntime>, Task<NodeRenderFragment>>
        {
            public string stlFile;

            internal StlDisplayFactory(string stlFile)
            {
                this.stlFile = stlFile;
            }

            public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IJSRuntime> x)
            {
                IComponentHook hook = x.Item1;
                IJSRuntime js = x.Item2;
                // A fresh cell for each factory call; null is F#'s None. The div capture and the
                // after-render task share this cell.
                var containerRef = new FSharpRef<FSharpOption<ElementReference>>(null);
                // Registered before the fragment is returned, so the task is queued for the render
                // that first emits the div whose reference it needs.
                hook.AddFirstAfterRenderTask(new AfterRenderTask(stlFile, js, containerRef));
                // Wrapped in Task.FromResult because the factory signature is asynchronous even
                // though no awaiting happens here.
                return Task.FromResult(new NodeRenderFragment(new ContainerDivFragment(containerRef).Invoke));
            }
        }

        /// <summary>
        /// Hosts the STL viewer inside a DI component that resolves the component hook and JS
        /// runtime.
        /// </summary>
        internal sealed class DiStlDisplayFragment
        {
            public string stlFile;

            public DiStlDisplayFragment(string stlFile)
            {
                this.stlFile = stlFile;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<Tuple<IComponentHook, IJSRuntime>>>(index);
                // A new GUID on every invocation makes the key differ on each render. Blazor's
                // diff therefore treats the component as new, recreating it and running the
                // factory again.
                string key = string.Concat("DIComponent-", Guid.NewGuid().ToString());
                var keyFragment = new AttrRenderFragment(new KeySetter(key).Invoke);
                // KeySetter returns its input unchanged, so next equals index + 1. With index 0:
                // component 0, RenderFn 1, IsStatic 2, return 3.
                int next = keyFragment.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "RenderFn", (object)new StlDisplayFactory(stlFile));
                // IsStatic false, in contrast to the button's DI component, which passes true.
                builder.AddAttribute(next + 1, "IsStatic", (object)false);
                builder.CloseComponent();
                return next + 2;
            }
        }

        /// <summary>
        /// Innermost attribute fragment of the icon button chain; it emits Icon and Variant at two
        /// consecutive sequence numbers.
        /// </summary>
        internal sealed class IconVariantAttributes
        {
            public string Icon;
            public Variant Variant;

            public IconVariantAttributes(string icon, Variant variant)
            {
                Icon = icon;
                Variant = variant;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Icon", (object)Icon);
                builder.AddAttribute(index + 1, "Variant", (object)Variant);
                return index + 2;
            }
        }

        /// <summary>
        /// Decorator that runs the wrapped attribute fragment first, then appends Color at the
        /// sequence number that fragment returned.
        /// </summary>
        internal sealed class ColorAttribute
        {
            public Color Color;
            public AttrRenderFragment render;

            public ColorAttribute(Color color, AttrRenderFragment render)
            {
                Color = color;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Calling the inner fragment first fixes attribute order and keeps sequence
                // numbers increasing across the chain.
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Color", (object)Color);
                return next + 1;
            }
        }

        /// <summary>
        /// Same decorator pattern as ColorAttribute, appending Size after whatever the wrapped
        /// fragment emitted.
        /// </summary>
        internal sealed class SizeAttribute
        {
            public Size Size;
            public AttrRenderFragment render;

            public SizeAttribute(Size size, AttrRenderFragment render)
            {
                Size = size;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Size", (object)Size);
                return next + 1;
            }
        }

        /// <summary>
        /// Click handler that ignores the mouse event and runs the dialog's close function.
        /// </summary>
        internal sealed class CloseClickHandler
        {
            public FSharpFunc<Unit, Unit> close;

            public CloseClickHandler(FSharpFunc<Unit, Unit> close)
            {
                this.close = close;
            }

            internal void Invoke(MouseEventArgs args)
            {
                // null is the F# unit value expected by FSharpFunc<Unit, Unit>.
                close.Invoke(null);
            }
        }

        /// <summary>
        /// Renders a MudIconButton, pinned to the top-right corner, that closes the dialog; it is
        /// used when the dialog has no title text.
        /// </summary>
        internal sealed class CloseIconButton
        {
            public FSharpFunc<Unit, Unit> close;

            public CloseIconButton(FSharpFunc<Unit, Unit> close)
            {
                this.close = close;
            }

            /// <summary>
            /// Uses four sequence numbers: the component plus style, Icon and OnClick. It returns
            /// index + 4.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudIconButton>(index);
                builder.AddAttribute(index + 1, "style", "position: absolute; top: 0px; right: 0px; background-color: var(--mud-palette-background); ");
                builder.AddAttribute(index + 2, "Icon", (object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
                // Creating the callback with comp as receiver routes the click through that
                // component, so Blazor handles its re-render after the handler runs.
                builder.AddAttribute<MouseEventArgs>(index + 3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseClickHandler(close).Invoke)));
                builder.CloseComponent();
                return index + 4;
            }
        }

        /// <summary>
        /// Adapts a Fun.Blazor node fragment into a plain Blazor RenderFragment delegate for use as
        /// a component parameter.
        /// </summary>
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
                // The delegate gets its own builder scope, so sequence numbering restarts at 0; a
                // None component becomes null.
                fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Sets MudDialog's TitleContent parameter to the given node fragment, which is rendered
        /// with the current component as owner.
        /// </summary>
        internal sealed class TitleContentFragment
        {
            public NodeRenderFragment fragment;

            public TitleContentFragment(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var owner = FSharpOption<IComponent>.Some(comp);
                // One sequence number is used for the parameter, however much content the fragment
                // later renders.
                builder.AddAttribute(index, "TitleContent", (object)new RenderFragment(new FragmentInvoker(fragment, owner).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Forwards straight to the wrapped attribute fragment, keeping its sequence numbering.
        /// </summary>
        internal sealed class PassThroughFragment
        {
            public AttrRenderFragment render2;

            public PassThroughFragment(AttrRenderFragment render2)
            {
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, index);
            }
        }

        /// <summary>
        /// Node fragment that writes a single content value, such as the dialog title text.
        /// </summary>
        internal sealed class ContentFragment
        {
            public object Content;

            public ContentFragment(object content)
            {
                Content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        /// <summary>
        /// Same behaviour as CloseClickHandler, used by the titled header.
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

        /// <summary>
        /// Renders the titled dialog header: a div with class dialog-title holding the title,
        /// followed by the pinned close button.
        /// </summary>
        internal sealed class DialogTitleFragment
        {
            public FSharpFunc<Unit, Unit> close;
            public NodeRenderFragment title;

            public DialogTitleFragment(FSharpFunc<Unit, Unit> close, NodeRenderFragment title)
            {
                this.close = close;
                this.title = title;
            }

            /// <summary>
            /// Everything is emitted inside one region, so inner sequence numbers restart at 0 and
            /// the caller sees only one number consumed.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
            {
                builder.OpenRegion(sequence);
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "dialog-title");
                // The title starts at 2, after the div (0) and class (1). A ContentFragment title
                // returns 3, so the button takes 3 to 6.
                int next = title.Invoke(comp, builder, 2);
                builder.CloseElement();
                builder.OpenComponent<MudIconButton>(next);
                builder.AddAttribute(next + 1, "style", "position: absolute; top: 0px; right: 0px; background-color: var(--mud-palette-background); ");
                builder.AddAttribute(next + 2, "Icon", (object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
                builder.AddAttribute<MouseEventArgs>(next + 3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new DialogCloseHandler(close).Invoke)));
                builder.CloseComponent();
                builder.CloseRegion();
                // Returns sequence + 1, not next, because the region counts as a single frame in
                // the caller's numbering.
                return sequence + 1;
            }
        }

        /// <summary>
        /// Same adaptation as FragmentInvoker, used for the titled header.
        /// </summary>
        internal sealed class DefaultFragmentInvoker
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public DefaultFragmentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Same as TitleContentFragment, but it wraps the titled header built by
        /// DialogTitleFragment.
        /// </summary>
        internal sealed class DialogTitleContentFragment
        {
            public NodeRenderFragment fragment;

            public DialogTitleContentFragment(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var owner = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(index, "TitleContent", (object)new RenderFragment(new DefaultFragmentInvoker(fragment, owner).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Forwards to the wrapped attribute fragment like PassThroughFragment; used on the titled
        /// branch.
        /// </summary>
        internal sealed class DialogPassThroughFragment
        {
            public AttrRenderFragment render2;

            public DialogPassThroughFragment(AttrRenderFragment render2)
            {
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, index);
            }
        }

        /// <summary>
        /// Adapts the dialog body node fragment into the RenderFragment expected by MudDialog's
        /// DialogContent.
        /// </summary>
        internal sealed class DialogContentFragment
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public DialogContentFragment(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Renders the MudDialog shown when the button is clicked: a title area chosen by
        /// dialogTitle, and the STL viewer as content.
        /// </summary>
        internal sealed class StlDialogBody
        {
            public string stlFile;
            public string dialogTitle;
            /// <summary>
            /// Dialog props supplied when the dialog is shown; only its Close function is read
            /// here.
            /// </summary>
            public LanriNor.Client.Share.Dialogs.FunDialogProps ctx;

            public StlDialogBody(string stlFile, string dialogTitle, LanriNor.Client.Share.Dialogs.FunDialogProps ctx)
            {
                this.stlFile = stlFile;
                this.dialogTitle = dialogTitle;
                this.ctx = ctx;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudDialog>(index);
                FSharpFunc<Unit, Unit> close = ctx.Close;
                AttrRenderFragment title;
                // A null or empty title yields a header with only the close button. The factory
                // substitutes "" when no title is given, so untitled buttons take this branch.
                if (string.IsNullOrEmpty(dialogTitle))
                {
                    var closeButton = new NodeRenderFragment(new CloseIconButton(close).Invoke);
                    // Wrapping in the union case and reading Item back returns the same attribute
                    // fragment.
                    var wrapper = Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new AttrRenderFragment(new TitleContentFragment(closeButton).Invoke));
                    AttrRenderFragment wrapped = wrapper.Item;
                    title = new AttrRenderFragment(new PassThroughFragment(wrapped).Invoke);
                }
                else
                {
                    // The title string becomes dialog content inside the dialog-title div,
                    // followed by the close button.
                    var titleContent = new NodeRenderFragment(new ContentFragment(dialogTitle).Invoke);
                    var titleFragment = new NodeRenderFragment(new DialogTitleFragment(close, titleContent).Invoke);
                    var wrapper = Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new AttrRenderFragment(new DialogTitleContentFragment(titleFragment).Invoke));
                    AttrRenderFragment wrapped = wrapper.Item;
                    title = new AttrRenderFragment(new DialogPassThroughFragment(wrapped).Invoke);
                }
                // The viewer fragment is wrapped in a constant adaptive value, so the adaptive
                // view renders it once and has no changes to track.
                NodeRenderFragment content = new Fun.Blazor.DslAdaptive.AdaptiviewBuilder((FSharpOption<object>)null, FSharpOption<bool>.Some(true), (FSharpOption<bool>)null)
                    .Run(AValModule.constant<NodeRenderFragment>(STLDisplayer.Create(stlFile)));
                // Both title branches use one sequence number. For example, index 0: dialog 0,
                // TitleContent 1, DialogContent 2, return 3.
                int next = title.Invoke(comp, builder, index + 1);
                var owner = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(next, "DialogContent", (object)new RenderFragment(new DialogContentFragment(content, owner).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Builds the dialog body from the props the dialog service passes in, so each shown dialog
        /// gets its own Close function.
        /// </summary>
        internal sealed class StlDialogBodyFactory : FSharpFunc<LanriNor.Client.Share.Dialogs.FunDialogProps, NodeRenderFragment>
        {
            public string stlFile;
            public string dialogTitle;

            internal StlDialogBodyFactory(string stlFile, string dialogTitle)
            {
                this.stlFile = stlFile;
                this.dialogTitle = dialogTitle;
            }

            public override NodeRenderFragment Invoke(LanriNor.Client.Share.Dialogs.FunDialogProps ctx)
            {
                return new NodeRenderFragment(new StlDialogBody(stlFile, dialogTitle, ctx).Invoke);
            }
        }

        /// <summary>
        /// Opens the STL dialog when the icon button is clicked.
        /// </summary>
        internal sealed class OpenDialogClickHandler
        {
            public string stlFile;
            public IDialogService dialog;
            public string dialogTitle;

            public OpenDialogClickHandler(string stlFile, IDialogService dialog, string dialogTitle)
            {
                this.stlFile = stlFile;
                this.dialog = dialog;
                this.dialogTitle = dialogTitle;
            }

            internal void Invoke(MouseEventArgs args)
            {
                // The dialog fills the screen and can be dismissed with the Escape key as well as
                // the close button.
                var options = new DialogOptions
                {
                    FullScreen = true,
                    CloseOnEscapeKey = true
                };
                LanriNor.Client.Share.Dialogs.ShowFunDialog(dialog, options, new StlDialogBodyFactory(stlFile, dialogTitle));
            }
        }

        /// <summary>
        /// Renders the MudIconButton that opens the STL dialog, using already-resolved colour,
        /// size, title and icon.
        /// </summary>
        internal sealed class StlIconButtonFragment
        {
            public string stlFile;
            public FSharpOption<Variant> variant;
            public IDialogService dialog;
            public string dialogTitle;
            public Color Color;
            public Size Size;
            public string Icon;

            public StlIconButtonFragment(string stlFile, FSharpOption<Variant> variant, IDialogService dialog, string dialogTitle, Color color, Size size, string icon)
            {
                this.stlFile = stlFile;
                this.variant = variant;
                this.dialog = dialog;
                this.dialogTitle = dialogTitle;
                Color = color;
                Size = size;
                Icon = icon;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudIconButton>(index);
                // A None variant falls back to Outlined. StlDisplayWithButtons passes Filled
                // explicitly.
                Variant buttonVariant = Microsoft.FSharp.Core.Operators.DefaultArg<Variant>(variant, Variant.Outlined);
                var iconVariant = new AttrRenderFragment(new IconVariantAttributes(Icon, buttonVariant).Invoke);
                var withColor = new AttrRenderFragment(new ColorAttribute(Color, iconVariant).Invoke);
                var withSize = new AttrRenderFragment(new SizeAttribute(Size, withColor).Invoke);
                // The chain emits Icon and Variant, then Color, then Size. With index 0: button 0,
                // Icon 1, Variant 2, Color 3, Size 4, OnClick 5, return 6.
                int next = withSize.Invoke(comp, builder, index + 1);
                // The handler captures the dialog service resolved by the DI component, so each
                // click opens a new dialog.
                builder.AddAttribute<MouseEventArgs>(next, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new OpenDialogClickHandler(stlFile, dialog, dialogTitle).Invoke)));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// RenderFn for the button's DI component; it fills in defaults for every option except the
        /// variant, which is resolved when the button renders.
        /// </summary>
        internal sealed class StlIconButtonFactory : FSharpFunc<IDialogService, Task<NodeRenderFragment>>
        {
            public string stlFile;
            public FSharpOption<Variant> variant;
            public FSharpOption<Color> color;
            public FSharpOption<Size> size;
            public FSharpOption<string> title;
            public FSharpOption<string> icon;

            internal StlIconButtonFactory(string stlFile, FSharpOption<Variant> variant, FSharpOption<Color> color, FSharpOption<Size> size, FSharpOption<string> title, FSharpOption<string> icon)
            {
                this.stlFile = stlFile;
                this.variant = variant;
                this.color = color;
                this.size = size;
                this.title = title;
                this.icon = icon;
            }

            public override Task<NodeRenderFragment> Invoke(IDialogService dialog)
            {
                // A missing title becomes "", which the dialog body treats as untitled and shows
                // only the close button.
                string __title = Microsoft.FSharp.Core.Operators.DefaultArg<string>(title, "");
                // The defaults are Info colour and Medium size when the caller passes None (null).
                Color __color = Microsoft.FSharp.Core.Operators.DefaultArg<Color>(color, Color.Info);
                Size __size = Microsoft.FSharp.Core.Operators.DefaultArg<Size>(size, Size.Medium);
                string __icon = Microsoft.FSharp.Core.Operators.DefaultArg<string>(icon, "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M7.52 21.48C4.25 19.94 1.91 16.76 1.55 13H.05C.56 19.16 5.71 24 12 24l.66-.03-3.81-3.81-1.33 1.32zm.89-6.52c-.19 0-.37-.03-.52-.08-.16-.06-.29-.13-.4-.24-.11-.1-.2-.22-.26-.37-.06-.14-.09-.3-.09-.47h-1.3c0 .36.07.68.21.95.14.27.33.5.56.69.24.18.51.32.82.41.3.1.62.15.96.15.37 0 .72-.05 1.03-.15.32-.1.6-.25.83-.44s.42-.43.55-.72c.13-.29.2-.61.2-.97 0-.19-.02-.38-.07-.56-.05-.18-.12-.35-.23-.51-.1-.16-.24-.3-.4-.43-.17-.13-.37-.23-.61-.31.2-.09.37-.2.52-.33.15-.13.27-.27.37-.42.1-.15.17-.3.22-.46.05-.16.07-.32.07-.48 0-.36-.06-.68-.18-.96-.12-.28-.29-.51-.51-.69-.2-.19-.47-.33-.77-.43C9.1 8.05 8.76 8 8.39 8c-.36 0-.69.05-1 .16-.3.11-.57.26-.79.45-.21.19-.38.41-.51.67-.12.26-.18.54-.18.85h1.3c0-.17.03-.32.09-.45s.14-.25.25-.34c.11-.09.23-.17.38-.22.15-.05.3-.08.48-.08.4 0 .7.1.89.31.19.2.29.49.29.86 0 .18-.03.34-.08.49-.05.15-.14.27-.25.37-.11.1-.25.18-.41.24-.16.06-.36.09-.58.09H7.5v1.03h.77c.22 0 .42.02.6.07s.33.13.45.23c.12.11.22.24.29.4.07.16.1.35.1.57 0 .41-.12.72-.35.93-.23.23-.55.33-.95.33zm8.55-5.92c-.32-.33-.7-.59-1.14-.77-.43-.18-.92-.27-1.46-.27H12v8h2.3c.55 0 1.06-.09 1.51-.27.45-.18.84-.43 1.16-.76.32-.33.57-.73.74-1.19.17-.47.26-.99.26-1.57v-.4c0-.58-.09-1.1-.26-1.57-.18-.47-.43-.87-.75-1.2zm-.39 3.16c0 .42-.05.79-.14 1.13-.1.33-.24.62-.43.85-.19.23-.43.41-.71.53-.29.12-.62.18-.99.18h-.91V9.12h.97c.72 0 1.27.23 1.64.69.38.46.57 1.12.57 1.99v.4zM12 0l-.66.03 3.81 3.81 1.33-1.33c3.27 1.55 5.61 4.72 5.96 8.48h1.5C23.44 4.84 18.29 0 12 0z\"/>");
                return Task.FromResult(new NodeRenderFragment(new StlIconButtonFragment(stlFile, variant, dialog, __title, __color, __size, __icon).Invoke));
            }
        }

        /// <summary>
        /// Hosts the icon button in a DI component that resolves IDialogService.
        /// </summary>
        internal sealed class DiDialogServiceFragment
        {
            public string stlFile;
            public FSharpOption<Variant> variant;
            public FSharpOption<Color> color;
            public FSharpOption<Size> size;
            public FSharpOption<string> title;
            public FSharpOption<string> icon;

            public DiDialogServiceFragment(string stlFile, FSharpOption<Variant> variant, FSharpOption<Color> color, FSharpOption<Size> size, FSharpOption<string> title, FSharpOption<string> icon)
            {
                this.stlFile = stlFile;
                this.variant = variant;
                this.color = color;
                this.size = size;
                this.title = title;
                this.icon = icon;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<IDialogService>>(index);
                // The key is the file path, so it stays the same across renders; two such buttons
                // for the same file under one parent would share a key, which Blazor rejects among
                // siblings.
                builder.SetKey(stlFile);
                builder.AddAttribute(index + 1, "RenderFn", (object)new StlIconButtonFactory(stlFile, variant, color, size, title, icon));
                // Uses three sequence numbers, index to index + 2, and returns index + 3.
                builder.AddAttribute(index + 2, "IsStatic", (object)true);
                builder.CloseComponent();
                return index + 3;
            }
        }

        /// <summary>
        /// Renders a 200px-high STL viewer with the open-in-dialog button overlaid in its top-right
        /// corner.
        /// </summary>
        internal sealed class StlDisplayWithButtons
        {
            public string stlFile;

            public StlDisplayWithButtons(string stlFile)
            {
                this.stlFile = stlFile;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "div");
                // position relative makes this div the anchor for the absolutely positioned button
                // container below it.
                builder.AddAttribute(index + 1, "style", "width: 100%; height: 200px; position: relative; ");
                NodeRenderFragment display = STLDisplayer.Create(stlFile);
                // The viewer takes whatever sequence numbers it needs from index + 2, and the
                // overlay continues from the number it returns.
                int next = display.Invoke(comp, builder, index + 2);
                builder.OpenElement(next, "div");
                // z-index 1 keeps the button container above the viewer it overlaps.
                builder.AddAttribute(next + 1, "style", "position: absolute; right: 4px; top: 4px; z-index: 1; ");
                // The two nulls are None for size and title, so the factory applies Medium and an
                // empty title; colour and variant are set explicitly.
                int last = STLDisplayer.Btn(
                        stlFile,
                        FSharpOption<Variant>.Some(Variant.Filled),
                        FSharpOption<Color>.Some(Color.Default),
                        null,
                        null,
                        FSharpOption<string>.Some("<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M7 14H5v5h5v-2H7v-3zm-2-4h2V7h3V5H5v5zm12 7h-3v2h5v-5h-2v3zM14 5v2h3v3h2V5h-5z\"/>"))
                    .Invoke(comp, builder, next + 2);
                builder.CloseElement();
                builder.CloseElement();
                // Both divs are closed before returning, and the last sequence number used by the
                // button fragment is passed on to the caller.
                return last;
            }
        }
    }
}
