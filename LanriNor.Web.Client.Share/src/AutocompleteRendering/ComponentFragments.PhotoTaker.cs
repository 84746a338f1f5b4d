/*
 * Builds the pieces of a camera photo-taking view and a few dialog helpers in Fun.Blazor style.
 * Most pieces are an Invoke(comp, builder, index) that writes frames from a sequence number and
 * returns the next free one. PhotoTakerComponent opens a DI-resolved component keyed "photoTaker"
 * and hands it a PhotoTakerFactory. When the DI component calls the factory with its hook and
 * IJSRuntime, the factory creates fresh video and canvas reference cells and an error cell,
 * attaches a capture action to the first after-render event, and returns the PhotoTakerState
 * render function. VideoElement and CanvasElement fill reference cells through their setters once
 * Blazor captures the elements, while the style closures chain CSS declarations onto a
 * StringBuilder and the remaining types write dialog options, title content and a close button.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.JSInterop;
using MudBlazor;

namespace AutocompleteRendering
{
    internal static partial class ComponentFragments
    {
        internal sealed partial class ErrorMessageFunc : FSharpFunc<FSharpOption<string>, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// Single shared instance, so callers reuse one function object instead of allocating
            /// one per use.
            /// </summary>
            internal static readonly ErrorMessageFunc Instance = new ErrorMessageFunc();
        }

        /// <summary>
        /// Writes the autoplay attribute at the given sequence number and uses exactly one number,
        /// so the caller's next frame starts at index + 1; the component argument is ignored.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class AutoplayWriter
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool value;

            public AutoplayWriter(bool value)
            {
                this.value = value;
            }

            internal int Invoke(IComponent _arg1, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "autoplay", value);
                return index + 1;
            }
        }

        /// <summary>
        /// Emits an inline style of width: 100% and then runs the wrapped attribute fragment,
        /// threading the sequence number so both attributes sit in one contiguous range.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class WidthStyleWrapper
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            public WidthStyleWrapper(AttrRenderFragment render2)
            {
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                AttrRenderFragment attrRenderFragment = render2;
                IComponent comp2 = comp;
                RenderTreeBuilder builder2 = builder;
                // The StringBuilder is borrowed from a shared pool; ToString produces a new string
                // before the finally block hands the builder back, so the attribute value does not
                // depend on the pooled builder afterwards.
                StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                RenderTreeBuilder builder3 = builder2;
                IComponent comp3 = comp2;
                AttrRenderFragment render = attrRenderFragment;
                try
                {
                    builder.AddAttribute(index, "style", sb.Append("width").Append(": ").Append("100%").Append("; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
                }
                // The wrapped fragment starts at index + 1 because the style attribute took index,
                // and its return value is passed back as the next free number.
                return render.Invoke(comp3, builder3, index + 1);
            }
        }

        /// <summary>
        /// Callback Blazor invokes with the captured video element; it writes Some(reference) into
        /// the cell, which stays None until the element has rendered.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class VideoRefSetter
        {
            public FSharpRef<FSharpOption<ElementReference>> videoRef;

            public VideoRefSetter(FSharpRef<FSharpOption<ElementReference>> videoRef)
            {
                this.videoRef = videoRef;
            }

            internal void Invoke(ElementReference x)
            {
                ElementReference val = x;
                videoRef.contents = FSharpOption<ElementReference>.Some(val);
            }
        }

        /// <summary>
        /// Writes a video element whose attributes are the width style followed by autoplay, then
        /// registers reference capture. Traced from index 0: element at 0, style at 1, autoplay at
        /// 2, capture at 3, returning 4.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class VideoElement
        {
            public FSharpRef<FSharpOption<ElementReference>> videoRef;

            public VideoElement(FSharpRef<FSharpOption<ElementReference>> videoRef)
            {
                this.videoRef = videoRef;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.video).Name);
                int item;
                int item2 = index + 1;
                // DefaultArg of Some(true) always yields true, so autoplay is always written as
                // true.
                AttrRenderFragment attrRenderFragment = new AttrRenderFragment(new AutoplayWriter(Microsoft.FSharp.Core.Operators.DefaultArg<bool>(FSharpOption<bool>.Some(true), true)).Invoke);
                int num = new AttrRenderFragment(new WidthStyleWrapper(attrRenderFragment).Invoke).Invoke(comp, builder, item2);
                // Capture is added only after every attribute and before CloseElement, because
                // Blazor accepts attributes only directly after the element frame or other
                // attributes; an attribute added after this frame would throw.
                builder.AddElementReferenceCapture(num, new Action<ElementReference>(new VideoRefSetter(videoRef).Invoke));
                item = num + 1;
                builder.CloseElement();
                return item;
            }
        }

        /// <summary>
        /// Same pattern as the video setter, for the canvas cell: None until Blazor has rendered
        /// and captured the canvas.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class CanvasRefSetter
        {
            public FSharpRef<FSharpOption<ElementReference>> canvasRef;

            public CanvasRefSetter(FSharpRef<FSharpOption<ElementReference>> canvasRef)
            {
                this.canvasRef = canvasRef;
            }

            internal void Invoke(ElementReference x)
            {
                ElementReference val = x;
                canvasRef.contents = FSharpOption<ElementReference>.Some(val);
            }
        }

        /// <summary>
        /// Writes a canvas that is in the DOM but hidden with visibility: hidden, so it can be
        /// referenced without being seen. From index 0: element at 0, style at 1, capture at 2,
        /// returning 3.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class CanvasElement
        {
            public FSharpRef<FSharpOption<ElementReference>> canvasRef;

            public CanvasElement(FSharpRef<FSharpOption<ElementReference>> canvasRef)
            {
                this.canvasRef = canvasRef;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.canvas).Name);
                int item;
                int item2 = index + 1;
                int num;
                StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(item2, "style", sb.Append("visibility").Append(": ").Append("hidden").Append("; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
                }
                num = item2 + 1;
                builder.AddElementReferenceCapture(num, new Action<ElementReference>(new CanvasRefSetter(canvasRef).Invoke));
                item = num + 1;
                builder.CloseElement();
                return item;
            }
        }

        /// <summary>
        /// Appends a height declaration with the captured text as is, adding no unit, so "240px"
        /// yields "height: 240px; " while a bare "240" yields "height: 240; ".
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class HeightStyle2
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string value;

            public HeightStyle2(string value)
            {
                this.value = value;
            }

            internal StringBuilder Invoke(StringBuilder sb)
            {
                return sb.Append("height").Append(": ").Append(value).Append("; ");
            }
        }

        /// <summary>
        /// Runs the already combined declarations first and then appends width: 100%, so chained
        /// closures keep declarations in the order they were composed.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class FullWidthStyle
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Css.Internal.CombineKeyValue comb;

            public FullWidthStyle(Fun.Css.Internal.CombineKeyValue comb)
            {
                this.comb = comb;
            }

            internal StringBuilder Invoke(StringBuilder sb)
            {
                return comb.Invoke(sb).Append("width").Append(": ").Append("100%")
                    .Append("; ");
            }
        }

        /// <summary>
        /// Extends the chain with position: absolute after whatever comb has already written.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class AbsolutePositionStyle
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Css.Internal.CombineKeyValue comb;

            public AbsolutePositionStyle(Fun.Css.Internal.CombineKeyValue comb)
            {
                this.comb = comb;
            }

            internal StringBuilder Invoke(StringBuilder sb)
            {
                return comb.Invoke(sb).Append("position").Append(": ")
                    .Append("absolute")
                    .Append("; ");
            }
        }

        /// <summary>
        /// Appends the integer 0 followed by the literal px; , giving "left: 0px; " after the
        /// earlier declarations.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class LeftZeroStyle
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Css.Internal.CombineKeyValue comb;

            public LeftZeroStyle(Fun.Css.Internal.CombineKeyValue comb)
            {
                this.comb = comb;
            }

            internal StringBuilder Invoke(StringBuilder sb)
            {
                StringBuilder stringBuilder = comb.Invoke(sb);
                return stringBuilder.Append("left").Append(": ").Append(0)
                    .Append("px; ");
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class PhotoTakerState
        {
            /// <summary>
            /// Photo callback and option strings are passed through from the factory, so each
            /// render function keeps the values it was built with.
            /// </summary>
            public FSharpFunc<byte[], Unit> onPhotoTaken;

            public FSharpOption<string> PrimaryOption;

            public FSharpOption<string> SecondaryOption;

            public IJSRuntime JsRuntime;

            /// <summary>
            /// Reference cells created by PhotoTakerFactory for this instance; both start empty
            /// (None).
            /// </summary>
            public FSharpRef<FSharpOption<ElementReference>> videoRef;

            public FSharpRef<FSharpOption<ElementReference>> canvasRef;

            /// <summary>
            /// Error text cell, initially None, created per factory call and also handed to the
            /// capture action.
            /// </summary>
            public ChangeableValue<FSharpOption<string>> errorMsg;

            public PhotoTakerState(FSharpFunc<byte[], Unit> onPhotoTaken, FSharpOption<string> primaryOption, FSharpOption<string> secondaryOption, IJSRuntime jsRuntime, FSharpRef<FSharpOption<ElementReference>> videoRef, FSharpRef<FSharpOption<ElementReference>> canvasRef, ChangeableValue<FSharpOption<string>> errorMsg)
            {
                this.onPhotoTaken = onPhotoTaken;
                PrimaryOption = primaryOption;
                SecondaryOption = secondaryOption;
                JsRuntime = jsRuntime;
                this.videoRef = videoRef;
                this.canvasRef = canvasRef;
                this.errorMsg = errorMsg;
            }
        }

        /// <summary>
        /// Function the DI component calls with its hook and JS runtime; each call builds a new set
        /// of cells, so two instances of the view never share video, canvas or error state.
        /// </summary>
        [Serializable]
        internal sealed class PhotoTakerFactory : FSharpFunc<Tuple<IComponentHook, IJSRuntime>, Task<NodeRenderFragment>>
        {
            public FSharpFunc<byte[], Unit> onPhotoTaken;

            public FSharpOption<string> PrimaryOption;

            public FSharpOption<string> SecondaryOption;

            [DebuggerNonUserCode]
            internal PhotoTakerFactory(FSharpFunc<byte[], Unit> onPhotoTaken, FSharpOption<string> primaryOption, FSharpOption<string> secondaryOption)
            {
                this.onPhotoTaken = onPhotoTaken;
                PrimaryOption = primaryOption;
                SecondaryOption = secondaryOption;
            }

            public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IJSRuntime> x)
            {
                IComponentHook item = x.Item1;
                IJSRuntime item2 = x.Item2;
                // An FSharpRef holding null is an F# None, so both cells start empty.
                FSharpRef<FSharpOption<ElementReference>> videoRef = new FSharpRef<FSharpOption<ElementReference>>(null);
                FSharpRef<FSharpOption<ElementReference>> canvasRef = new FSharpRef<FSharpOption<ElementReference>>(null);
                ChangeableValue<FSharpOption<string>> errorMsg = new ChangeableValue<FSharpOption<string>>(null);
                // The capture action is attached to OnFirstAfterRender because element references
                // are only filled in after the element has rendered; it receives the video cell
                // and the error cell but not the canvas cell.
                CommonExtensions.AddToObservable<Unit>(item.OnFirstAfterRender, new PhotoCaptureAction(item, item2, videoRef, errorMsg));
                // Returns an already completed task, since building the render function needs no
                // awaiting.
                return Task.FromResult(new NodeRenderFragment(new PhotoTakerState(onPhotoTaken, PrimaryOption, SecondaryOption, item2, videoRef, canvasRef, errorMsg).Invoke));
            }
        }

        /// <summary>
        /// Emits the DI component that resolves the hook and JS runtime and renders through
        /// PhotoTakerFactory. From index 0: component at 0, RenderFn at 1, IsStatic at 2, returning
        /// 3.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class PhotoTakerComponent
        {
            public FSharpFunc<byte[], Unit> onPhotoTaken;

            public FSharpOption<string> PrimaryOption;

            public FSharpOption<string> SecondaryOption;

            public PhotoTakerComponent(FSharpFunc<byte[], Unit> onPhotoTaken, FSharpOption<string> primaryOption, FSharpOption<string> secondaryOption)
            {
                this.onPhotoTaken = onPhotoTaken;
                PrimaryOption = primaryOption;
                SecondaryOption = secondaryOption;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<Tuple<IComponentHook, IJSRuntime>>>(index);
                // A constant key keeps the same component instance across re-renders; Blazor
                // throws when two siblings share a key, so at most one such component may sit
                // under one parent.
                builder.SetKey("photoTaker");
                builder.AddAttribute(index + 1, "RenderFn", (object)new PhotoTakerFactory(onPhotoTaken, PrimaryOption, SecondaryOption));
                builder.AddAttribute(index + 2, "IsStatic", true);
                builder.CloseComponent();
                return index + 3;
            }
        }

        /// <summary>
        /// Sets a key on the frame just opened and returns index unchanged, because a key is not a
        /// frame and uses no sequence number.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class KeyedRenderer2
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string Key;

            public KeyedRenderer2(string key)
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
        /// Validator that accepts every input, null included, returning true with an empty message;
        /// shared through Instance.
        /// </summary>
        [Serializable]
        internal sealed class AlwaysValid : FSharpFunc<string, Tuple<bool, string>>
        {
            internal static readonly AlwaysValid Instance = new AlwaysValid();

            [DebuggerNonUserCode]
            internal AlwaysValid()
            {
            }

            public override Tuple<bool, string> Invoke(string _arg5)
            {
                return new Tuple<bool, string>(item1: true, item2: "");
            }
        }

        /// <summary>
        /// Writes the captured DialogOptions as the Options parameter at one sequence number.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DialogOptionsWriter
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public DialogOptions Options;

            public DialogOptionsWriter(DialogOptions options)
            {
                Options = options;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Options", Options);
                return index + 1;
            }
        }

        /// <summary>
        /// Drops the mouse event arguments and calls onClose with null, which is the runtime value
        /// of F# unit.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class CloseClickHandler2
        {
            public FSharpFunc<Unit, Unit> onClose;

            public CloseClickHandler2(FSharpFunc<Unit, Unit> onClose)
            {
                this.onClose = onClose;
            }

            internal void Invoke(MouseEventArgs args)
            {
                onClose.Invoke(null);
            }
        }

        /// <summary>
        /// Renders an icon button pinned to the top-right corner of its positioned container, using
        /// the palette background color. From index 0: component at 0, style at 1, Icon at 2,
        /// OnClick at 3, returning 4.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class CloseButton
        {
            public FSharpFunc<Unit, Unit> onClose;

            public CloseButton(FSharpFunc<Unit, Unit> onClose)
            {
                this.onClose = onClose;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudIconButton>(index);
                StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(index + 1, "style", sb.Append("position").Append(": ").Append("absolute").Append("; ")
                        .Append("top").Append(": ").Append(0).Append("px; ")
                        .Append("right").Append(": ").Append(0).Append("px; ")
                        .Append("background-color").Append(": ").Append("var(--mud-palette-background)").Append("; ")
                        .ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
                }
                // Icon is given as SVG path markup in a string.
                builder.AddAttribute(index + 2, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
                // Creating the callback with comp as receiver lets Blazor hand the event to that
                // component, so it can re-render after onClose has run.
                builder.AddAttribute(index + 3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseClickHandler2(onClose).Invoke)));
                builder.CloseComponent();
                return index + 4;
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment to a plain RenderFragment; a None owner becomes null through
        /// DefaultArg, and numbering restarts at 0 because the fragment writes its own content
        /// block.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ContentBodyRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public ContentBodyRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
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
        /// Supplies the fragment as the TitleContent parameter, with the current component wrapped
        /// in Some as the owner the fragment receives.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TitleContentWriter
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            public TitleContentWriter(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(index, "TitleContent", new RenderFragment(new ContentBodyRenderer(fragment, owner).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Composes two attribute fragments so the second starts at the number the first returns:
        /// if render writes two attributes from 5, it returns 7 and render2 starts at 7.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class SequentialRender
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            public SequentialRender(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }
    }
}
