/*
 * Builds Blazor render fragments for an image box, a camera photo capture and an error alert,
 * using adaptive values to drive re-rendering. For the image, ImageComponentBuilder emits a
 * DIComponent whose RenderFn is an ImageTaskFactory. When that factory is given a hook, it creates
 * a changeable source value, resolves the fallback URL and returns an ImageRenderFragment. That
 * fragment draws a fixed-size div and binds the source value to an inner image renderer through
 * ImageSourcePairer and ImageBindingFunc, handing it a setter that writes new sources back inside
 * a transaction. The photo types share mutable element references (FSharpRef) for the video and
 * canvas, and the small style and alert renderers pass sequence numbers from one to the next.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Css;
using Heron.MudCalendar;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.JSInterop;
using MudBlazor;
using System.Linq.Expressions;
using Microsoft.Extensions.DependencyInjection;
using Fun.OData.Query;

namespace AutocompleteRendering;

internal static partial class ComponentFragments
  {
    /// <summary>
    /// Turns a (current source, setter) pair into a render fragment; the enclosing AValModule.bind
    /// calls it again whenever the source value changes.
    /// </summary>
    [Serializable]
    internal sealed class ImageBindingFunc : FSharpFunc<Tuple<string, FSharpFunc<string, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
      public int Width;

      public int Height;

      public FSharpOption<int> maxWidth;

      public FSharpOption<int> maxHeight;

      public FSharpOption<int> elevation;

      public FSharpOption<string> imgClass;

      public IComponentHook hook;

      /// <summary>
      /// Already resolved to a plain string by ImageTaskFactory, so here it is never absent.
      /// </summary>
      public string fallbackImageUrl;

      [DebuggerNonUserCode]
      internal ImageBindingFunc(int width, int height, FSharpOption<int> maxWidth, FSharpOption<int> maxHeight, FSharpOption<int> elevation, FSharpOption<string> imgClass, IComponentHook hook, string fallbackImageUrl)
      {
        Width = width;
        Height = height;
        this.maxWidth = maxWidth;
        this.maxHeight = maxHeight;
        this.elevation = elevation;
        this.imgClass = imgClass;
        this.hook = hook;
        this.fallbackImageUrl = fallbackImageUrl;
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<string, FSharpFunc<string, Unit>> pair)
      {
        FSharpFunc<string, Unit> setValue = pair.Item2;
        string x = pair.Item1;
        // The result is a constant because change tracking happens in the outer bind: each new
        // source gives a new pair, and this builds a fresh ImageComponentRenderer around it.
        return AValModule.constant(new NodeRenderFragment(new ImageComponentRenderer(Width, Height, maxWidth, maxHeight, elevation, imgClass, hook, fallbackImageUrl, setValue, x).Invoke));
      }
    }

    [Serializable]
    internal sealed class SetImageSourceAction : FSharpFunc<Unit, Unit>
    {
      public ChangeableValue<string> imgSrc;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string x;

      [DebuggerNonUserCode]
      internal SetImageSourceAction(ChangeableValue<string> imgSrc, string x)
      {
        this.imgSrc = imgSrc;
        this.x = x;
      }

      /// <summary>
      /// Writes the captured string into the shared source value; ImageSourceSetter runs this
      /// inside TransactionModule.transact so dependents of imgSrc are marked changed and the bound
      /// image fragment is rebuilt.
      /// </summary>
      public override Unit Invoke(Unit unit)
      {
        imgSrc.Value = x;
        // Null is how F# represents the unit value.
        return null;
      }
    }

    [Serializable]
    internal sealed class ImageSourceSetter : FSharpFunc<string, Unit>
    {
      public ChangeableValue<string> imgSrc;

      [DebuggerNonUserCode]
      internal ImageSourceSetter(ChangeableValue<string> imgSrc)
      {
        this.imgSrc = imgSrc;
      }

      /// <summary>
      /// Gives the inner renderer a plain string callback; every call opens its own transaction, so
      /// each new value commits separately.
      /// </summary>
      public override Unit Invoke(string x)
      {
        return TransactionModule.transact(new SetImageSourceAction(imgSrc, x));
      }
    }

    [Serializable]
    internal sealed class ImageSourcePairer : FSharpFunc<string, Tuple<string, FSharpFunc<string, Unit>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, Unit> setValue;

      [DebuggerNonUserCode]
      internal ImageSourcePairer(FSharpFunc<string, Unit> setValue)
      {
        this.setValue = setValue;
      }

      /// <summary>
      /// Every source value is paired with the same setter instance, so the renderer can always
      /// write back to the value it reads from.
      /// </summary>
      public override Tuple<string, FSharpFunc<string, Unit>> Invoke(string x)
      {
        return new Tuple<string, FSharpFunc<string, Unit>>(x, setValue);
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class ImageRenderFragment
    {
      public int Width;

      public int Height;

      public FSharpOption<int> maxWidth;

      public FSharpOption<int> maxHeight;

      public FSharpOption<int> elevation;

      public FSharpOption<string> imgClass;

      public IComponentHook hook;

      /// <summary>
      /// Holds the source shown by this component; it is both read through the adaptive pipeline
      /// and written through ImageSourceSetter.
      /// </summary>
      public ChangeableValue<string> imgSrc;

      public string fallbackImageUrl;

      public ImageRenderFragment(int width, int height, FSharpOption<int> maxWidth, FSharpOption<int> maxHeight, FSharpOption<int> elevation, FSharpOption<string> imgClass, IComponentHook hook, ChangeableValue<string> imgSrc, string fallbackImageUrl)
      {
        Width = width;
        Height = height;
        this.maxWidth = maxWidth;
        this.maxHeight = maxHeight;
        this.elevation = elevation;
        this.imgClass = imgClass;
        this.hook = hook;
        this.imgSrc = imgSrc;
        this.fallbackImageUrl = fallbackImageUrl;
      }

      /// <summary>
      /// Renders a div, its style and click attributes, then the adaptive image content, and
      /// returns the next free sequence number. For example, with index 0 the div takes 0, style 1,
      /// preventDefault 2, stopPropagation 3, and the content starts at 4.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((IElementBuilder)Fun.Blazor.DslElements_generated.div).Name);
        int index3;
        int num = index + 1;
        // Pipeline: imgSrc is mapped to (src, setter), then bound to ImageBindingFunc, and
        // adapt.Run turns the resulting adaptive fragment into one node fragment that re-renders
        // when imgSrc changes.
        NodeRenderFragment nodeRenderFragment = Fun.Blazor.DslAdaptive.adapt.Run(AValModule.bind(new ImageBindingFunc(Width, Height, maxWidth, maxHeight, elevation, imgClass, hook, fallbackImageUrl), AValModule.map(new ImageSourcePairer(new ImageSourceSetter(imgSrc)), imgSrc)));
        IComponent comp2 = comp;
        RenderTreeBuilder builder2 = builder;
        // A pooled StringBuilder is taken here and returned in the finally block, so it goes back
        // to the pool even if building the style throws.
        StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        RenderTreeBuilder arg = builder;
        IComponent arg2 = comp;
        NodeRenderFragment arg3 = nodeRenderFragment;
        try
        {
          RenderTreeBuilder renderTreeBuilder = builder;
          int sequence = num;
          string name = "style";
          // For Width 120 and Height 80, this produces "display: inline-flex; width: 120px;
          // height: 80px; ".
          StringBuilder obj = sb.Append("display").Append(": ").Append("inline-flex")
            .Append("; ");
          StringBuilder arg4 = obj.Append("width").Append(": ").Append(Width)
            .Append("px; ")
            .Append("height")
            .Append(": ");
          renderTreeBuilder.AddAttribute(sequence, name, arg4.Append(Height).Append("px; ").ToString());
        }
        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
        }
        NodeRenderFragment nodeRenderFragment2 = arg3;
        IComponent comp3 = arg2;
        RenderTreeBuilder builder3 = arg;
        int name2;
        int index2 = (name2 = num + 1);
        // Together with the next attribute, this stops a click on the image box from triggering
        // the browser's default action or bubbling to parent handlers.
        Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(builder, name2, "onclick", true);
        int num2 = index2 + 1;
        Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventStopPropagationAttribute(builder, num2, "onclick", true);
        // The child content starts after the last attribute's sequence number, and whatever number
        // it returns becomes this method's result.
        index3 = nodeRenderFragment2.Invoke(comp3, builder3, num2 + 1);
        builder.CloseElement();
        return index3;
      }
    }

    [Serializable]
    internal sealed class ImageTaskFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
    {
      public string imgSrc;

      public int Width;

      public int Height;

      public FSharpOption<int> maxWidth;

      public FSharpOption<int> maxHeight;

      public FSharpOption<int> elevation;

      public FSharpOption<string> imgClass;

      public FSharpOption<string> fallbackImageUrl;

      [DebuggerNonUserCode]
      internal ImageTaskFactory(string imgSrc, int width, int height, FSharpOption<int> maxWidth, FSharpOption<int> maxHeight, FSharpOption<int> elevation, FSharpOption<string> imgClass, FSharpOption<string> fallbackImageUrl)
      {
        this.imgSrc = imgSrc;
        Width = width;
        Height = height;
        this.maxWidth = maxWidth;
        this.maxHeight = maxHeight;
        this.elevation = elevation;
        this.imgClass = imgClass;
        this.fallbackImageUrl = fallbackImageUrl;
      }

      /// <summary>
      /// Runs once for each hook the DIComponent supplies and returns an already completed task,
      /// because nothing here waits.
      /// </summary>
      public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
      {
        // A new changeable value for each invocation, seeded with the initial source, so later
        // changes made through the setter stay local to this component instance.
        ChangeableValue<string> imgSrc = new ChangeableValue<string>(this.imgSrc);
        string fallbackImageUrl2;
        // A null reference is the F# representation of None, so this branch handles a missing
        // fallback URL.
        if ((object)fallbackImageUrl == null)
        {
          string name = "LanriNor.Web";
          // The default points at a static asset of the shared client library, with
          // SYS.cacheByAppVersion appended as a query string so the URL changes whenever that
          // value changes.
          fallbackImageUrl2 = "/_content/" + name + ".Client.Share/assets/broken-image.png?" + SYS.cacheByAppVersion;
        }
        else
        {
          fallbackImageUrl2 = fallbackImageUrl.Value;
        }

        string fallbackUrl = fallbackImageUrl2;
        return Task.FromResult(new NodeRenderFragment(new ImageRenderFragment(Width, Height, maxWidth, maxHeight, elevation, imgClass, hook, imgSrc, fallbackUrl).Invoke));
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class ImageComponentBuilder
    {
      public string imgSrc;

      public int Width;

      public int Height;

      public FSharpOption<int> maxWidth;

      public FSharpOption<int> maxHeight;

      public FSharpOption<int> elevation;

      public FSharpOption<string> imgClass;

      public FSharpOption<string> fallbackImageUrl;

      public ImageComponentBuilder(string imgSrc, int width, int height, FSharpOption<int> maxWidth, FSharpOption<int> maxHeight, FSharpOption<int> elevation, FSharpOption<string> imgClass, FSharpOption<string> fallbackImageUrl)
      {
        this.imgSrc = imgSrc;
        Width = width;
        Height = height;
        this.maxWidth = maxWidth;
        this.maxHeight = maxHeight;
        this.elevation = elevation;
        this.imgClass = imgClass;
        this.fallbackImageUrl = fallbackImageUrl;
      }

      /// <summary>
      /// Sequence flow: the component opens at index, the key fragment starts at index + 1 and
      /// returns n, RenderFn takes n, IsStatic takes n + 1, and n + 2 is returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<DIComponent<IComponentHook>>(index);
        int index2;
        int num = index + 1;
        string text = "DIComponent-";
        // The key text joins a fixed prefix with a fresh Guid, so it differs on every call to this
        // method.
        Guid guid = Guid.NewGuid();
        AttrRenderFragment attrRenderFragment = new AttrRenderFragment(new KeyedRenderer(text + guid).Invoke);
        IComponent comp2 = comp;
        RenderTreeBuilder builder2 = builder;
        int index3 = num;
        int num2 = attrRenderFragment.Invoke(comp2, builder2, index3);
        // The factory receives copies of the builder's settings; the source value itself is only
        // created later, inside ImageTaskFactory.Invoke.
        builder.AddAttribute(num2, "RenderFn", (object)new ImageTaskFactory(imgSrc, Width, Height, maxWidth, maxHeight, elevation, imgClass, fallbackImageUrl));
        int sequence = num2 + 1;
        builder.AddAttribute(sequence, "IsStatic", false);
        index2 = sequence + 1;
        builder.CloseComponent();
        return index2;
      }
    }

    [Serializable]
    internal sealed class ErrorMessageSetter : FSharpFunc<Unit, Unit>
    {
      public ChangeableValue<FSharpOption<string>> errorMsg;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<string> x;

      [DebuggerNonUserCode]
      internal ErrorMessageSetter(ChangeableValue<FSharpOption<string>> errorMsg, FSharpOption<string> x)
      {
        this.errorMsg = errorMsg;
        this.x = x;
      }

      /// <summary>
      /// Stores the captured optional message; None is the absent-message case.
      /// </summary>
      public override Unit Invoke(Unit unit)
      {
        errorMsg.Value = x;
        return null;
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class VideoStream : IDisposable
    {
      public IJSRuntime js;

      public FSharpRef<FSharpOption<ElementReference>> videoRef;

      /// <summary>
      /// Asks the page script to stop the video behind the stored element reference. It reads
      /// contents.Value, so the reference must already hold an element, and the returned ValueTask
      /// is not awaited, so Dispose returns without waiting for the script.
      /// </summary>
      void IDisposable.Dispose()
      {
        ValueTask<Unit> valueTask = js.InvokeAsync<Unit>("ioUtils.stopVideo", (object)videoRef.contents.Value);
      }
    }

    [Serializable]
    internal sealed partial class PhotoCaptureAction : FSharpFunc<Unit, Unit>
    {
      /// <summary>
      /// Holds the hook, JS runtime, shared video reference and error-message value that this
      /// action works with.
      /// </summary>
      public IComponentHook hook;

      public IJSRuntime js;

      public FSharpRef<FSharpOption<ElementReference>> videoRef;

      public ChangeableValue<FSharpOption<string>> errorMsg;

      [DebuggerNonUserCode]
      internal PhotoCaptureAction(IComponentHook hook, IJSRuntime js, FSharpRef<FSharpOption<ElementReference>> videoRef, ChangeableValue<FSharpOption<string>> errorMsg)
      {
        this.hook = hook;
        this.js = js;
        this.videoRef = videoRef;
        this.errorMsg = errorMsg;
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class PhotoClickHandler
    {
      public FSharpFunc<byte[], Unit> onPhotoTaken;

      public IJSRuntime js;

      /// <summary>
      /// Shared FSharpRef cells, so element references captured after this handler is built are
      /// still visible when it runs.
      /// </summary>
      public FSharpRef<FSharpOption<ElementReference>> videoRef;

      public FSharpRef<FSharpOption<ElementReference>> canvasRef;

      public PhotoClickHandler(FSharpFunc<byte[], Unit> onPhotoTaken, IJSRuntime js, FSharpRef<FSharpOption<ElementReference>> videoRef, FSharpRef<FSharpOption<ElementReference>> canvasRef)
      {
        this.onPhotoTaken = onPhotoTaken;
        this.js = js;
        this.videoRef = videoRef;
        this.canvasRef = canvasRef;
      }

      /// <summary>
      /// The mouse event data is ignored; all context comes from the captured fields, and the final
      /// argument passed to gqj is always null.
      /// </summary>
      internal void Invoke(MouseEventArgs args)
      {
        ComponentFragments.gqj(onPhotoTaken, js, videoRef, canvasRef, null);
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class WidthStyle
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string value;

      public WidthStyle(string value)
      {
        this.value = value;
      }

      /// <summary>
      /// Appends one CSS declaration; for example, the value "100%" yields "width: 100%; ".
      /// </summary>
      internal StringBuilder Invoke(StringBuilder sb)
      {
        return sb.Append("width").Append(": ").Append(value)
          .Append("; ");
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class HeightStyle
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Fun.Css.Internal.CombineKeyValue comb;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string value;

      public HeightStyle(Fun.Css.Internal.CombineKeyValue comb, string value)
      {
        this.comb = comb;
        this.value = value;
      }

      /// <summary>
      /// Runs the earlier combined declarations first, then appends the height, so declarations
      /// keep their order: with width "100%" before it and the value "50px", the result is "width:
      /// 100%; height: 50px; ".
      /// </summary>
      internal StringBuilder Invoke(StringBuilder sb)
      {
        return comb.Invoke(sb).Append("height").Append(": ")
          .Append(value)
          .Append("; ");
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal static class EmptyRenderer
    {
      /// <summary>
      /// Emits nothing and returns the index unchanged, so the next fragment reuses the same
      /// sequence number.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i)
      {
        return i;
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal static class SeverityAttribute
    {
      /// <summary>
      /// Sets the alert severity to Error and uses one sequence number.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Severity", Severity.Error);
        return index + 1;
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class ContentRenderer
    {
      public string x;

      public ContentRenderer(string x)
      {
        this.x = x;
      }

      /// <summary>
      /// Adds the string as text content, using one sequence number.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, x);
        return index + 1;
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class FragmentRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public FragmentRenderer(NodeRenderFragment content, IComponent comp)
      {
        this.content = content;
        this.comp = comp;
      }

      /// <summary>
      /// Adapts a node fragment to Blazor's RenderFragment delegate; numbering restarts at 0
      /// because child content is rendered as its own fragment, and the returned number is not
      /// needed.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        int _ = content.Invoke(comp, tb, 0);
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class AlertRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment attributes;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;

      public AlertRenderer(AttrRenderFragment attributes, NodeRenderFragment content)
      {
        this.attributes = attributes;
        this.content = content;
      }

      /// <summary>
      /// Sequence flow: MudAlert opens at index, attributes start at index + 1 and return k,
      /// ChildContent takes k, and k + 1 is returned. For example, with index 5 and
      /// SeverityAttribute, the alert takes 5, Severity 6, ChildContent 7, and 8 is returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudAlert>(index);
        int index2 = attributes.Invoke(comp, builder, index + 1);
        // The content is wrapped together with the current component, so the child fragment
        // renders with the same component context.
        builder.AddAttribute(index2, "ChildContent", new RenderFragment(new FragmentRenderer(content, comp).Invoke));
        builder.CloseComponent();
        return index2 + 1;
      }
    }

    [Serializable]
    internal sealed partial class ErrorMessageFunc : FSharpFunc<FSharpOption<string>, IAdaptiveValue<NodeRenderFragment>>
    {
      /// <summary>
      /// Captures no state, so the constructor stores nothing.
      /// </summary>
      [DebuggerNonUserCode]
      internal ErrorMessageFunc()
      {
      }
    }
  }
