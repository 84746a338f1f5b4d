using Fun.Blazor;
using Fun.Blazor.ApexCharts;
using Fun.Blazor.I18n;
using Fun.Blazor.MudBlazor;
using Fun.OData.Query;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.FSharp.Core;
using Microsoft.JSInterop;
using MudBlazor;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.Json;
using LanriNor.Share.Tool;
using IComponent = Microsoft.AspNetCore.Components.IComponent;

#pragma warning disable 1204

namespace RenderFragments {
  internal static partial class RenderFragments2 {
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class ToolFormCapture {
      public AdaptiveForm<ToolCuo, string> toolForm;
      public bool isEditable;
      public I18n i18n;

      public ToolFormCapture(AdaptiveForm<ToolCuo, string> toolForm, bool isEditable, I18n i18n) {
        this.toolForm = toolForm;
        this.isEditable = isEditable;
        this.i18n = i18n;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class BodyCapture {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment _arg1_1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public BodyCapture(NodeRenderFragment _arg1_1, IComponent comp) {
        this._arg1_1 = _arg1_1;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb) {
        int _ = _arg1_1.Invoke(comp, tb, 0);
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ItemWrapRender {
      public AttrRenderFragment mudItem4_3;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment _arg1_1;

      public ItemWrapRender(AttrRenderFragment mudItem4_3, NodeRenderFragment _arg1_1) {
        this.mudItem4_3 = mudItem4_3;
        this._arg1_1 = _arg1_1;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenComponent<MudItem>(index);
        int index_ = mudItem4_3.Invoke(comp, builder, index + 1);
        builder.AddAttribute(index_, "ChildContent", (RenderFragment)(new BodyCapture(_arg1_1, comp)).Invoke);
        builder.CloseComponent();
        return index_ + 1;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SpanValueRender {
      public FSharpOption<float> SpanValue;

      public SpanValueRender(FSharpOption<float> SpanValue) {
        this.SpanValue = SpanValue;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
        int index_;
        int index__ = index + 1;
        float value;
        if (SpanValue != null) {
          value = SpanValue.Value;
        } else {
          value = 0f;
        }
        string t_ = value.ToString(null, CultureInfo.InvariantCulture);
        builder.AddContent(index__, t_);
        index_ = index__ + 1;
        builder.CloseElement();
        return index_;
      }
    }

    [Serializable]
    internal sealed class SpanValueFactory : FSharpFunc<FSharpOption<float>, IAdaptiveValue<NodeRenderFragment>> {
      [DebuggerNonUserCode]
      internal SpanValueFactory() {
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<float> v) {
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment((new SpanValueRender(v)).Invoke));
      }

      internal static readonly SpanValueFactory Instance =
        new SpanValueFactory();
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class IdentityRender {
      internal static int Invoke(IComponent _arg2, RenderTreeBuilder _arg1, int i) {
        return i;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class FormEditorCapture {
      public AdaptiveForm<ToolCuo, string> toolForm;
      public bool isEditable;
      public I18n i18n;

      public FormEditorCapture(AdaptiveForm<ToolCuo, string> toolForm, bool isEditable, I18n i18n) {
        this.toolForm = toolForm;
        this.isEditable = isEditable;
        this.i18n = i18n;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class BodyCaptureTwo {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment _arg1_1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public BodyCaptureTwo(NodeRenderFragment _arg1_1, IComponent comp) {
        this._arg1_1 = _arg1_1;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb) {
        int _ = _arg1_1.Invoke(comp, tb, 0);
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ItemWrapRenderTwo {
      public AttrRenderFragment mudItem4_3;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment _arg1_1;

      public ItemWrapRenderTwo(AttrRenderFragment mudItem4_3, NodeRenderFragment _arg1_1) {
        this.mudItem4_3 = mudItem4_3;
        this._arg1_1 = _arg1_1;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenComponent<MudItem>(index);
        int index_ = mudItem4_3.Invoke(comp, builder, index + 1);
        builder.AddAttribute(index_, "ChildContent", (RenderFragment)(new BodyCaptureTwo(_arg1_1, comp)).Invoke);
        builder.CloseComponent();
        return index_ + 1;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SpanValueRenderTwo {
      public FSharpOption<float> SpanValue;

      public SpanValueRenderTwo(FSharpOption<float> SpanValue) {
        this.SpanValue = SpanValue;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
        int index_;
        int index__ = index + 1;
        float value;
        if (SpanValue != null) {
          value = SpanValue.Value;
        } else {
          value = 0f;
        }
        string t_ = value.ToString(null, CultureInfo.InvariantCulture);
        builder.AddContent(index__, t_);
        index_ = index__ + 1;
        builder.CloseElement();
        return index_;
      }
    }

    [Serializable]
    internal sealed class SpanValueFactoryTwo : FSharpFunc<FSharpOption<float>, IAdaptiveValue<NodeRenderFragment>> {
      [DebuggerNonUserCode]
      internal SpanValueFactoryTwo() {
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<float> v) {
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment((new SpanValueRenderTwo(v)).Invoke));
      }

      internal static readonly SpanValueFactoryTwo Instance =
        new SpanValueFactoryTwo();
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class IdentityRenderTwo {
      internal static int Invoke(IComponent _arg2, RenderTreeBuilder _arg1, int i) {
        return i;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class FormStateCapture {
      public AdaptiveForm<ToolCuo, string> toolForm;
      public bool isEditable;
      public I18n i18n;

      public FormStateCapture(AdaptiveForm<ToolCuo, string> toolForm, bool isEditable, I18n i18n) {
        this.toolForm = toolForm;
        this.isEditable = isEditable;
        this.i18n = i18n;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class BodyCaptureThree {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment _arg1_1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public BodyCaptureThree(NodeRenderFragment _arg1_1, IComponent comp) {
        this._arg1_1 = _arg1_1;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb) {
        int _ = _arg1_1.Invoke(comp, tb, 0);
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ItemWrapRenderThree {
      public AttrRenderFragment mudItem4_3;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment _arg1_1;

      public ItemWrapRenderThree(AttrRenderFragment mudItem4_3, NodeRenderFragment _arg1_1) {
        this.mudItem4_3 = mudItem4_3;
        this._arg1_1 = _arg1_1;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenComponent<MudItem>(index);
        int index_ = mudItem4_3.Invoke(comp, builder, index + 1);
        builder.AddAttribute(index_, "ChildContent", (RenderFragment)(new BodyCaptureThree(_arg1_1, comp)).Invoke);
        builder.CloseComponent();
        return index_ + 1;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SpanValueRenderThree {
      public FSharpOption<float> SpanValue;

      public SpanValueRenderThree(FSharpOption<float> SpanValue) {
        this.SpanValue = SpanValue;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
        int index_;
        int index__ = index + 1;
        float value;
        if (SpanValue != null) {
          value = SpanValue.Value;
        } else {
          value = 0f;
        }
        string t_ = value.ToString(null, CultureInfo.InvariantCulture);
        builder.AddContent(index__, t_);
        index_ = index__ + 1;
        builder.CloseElement();
        return index_;
      }
    }

    [Serializable]
    internal sealed class SpanValueFactoryThree : FSharpFunc<FSharpOption<float>, IAdaptiveValue<NodeRenderFragment>> {
      [DebuggerNonUserCode]
      internal SpanValueFactoryThree() {
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<float> v) {
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment((new SpanValueRenderThree(v)).Invoke));
      }

      internal static readonly SpanValueFactoryThree Instance =
        new SpanValueFactoryThree();
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class IdentityRenderThree {
      internal static int Invoke(IComponent _arg2, RenderTreeBuilder _arg1, int i) {
        return i;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class EditorStateCapture {
      public AdaptiveForm<ToolCuo, string> toolForm;
      public bool isEditable;
      public I18n i18n;

      public EditorStateCapture(AdaptiveForm<ToolCuo, string> toolForm, bool isEditable, I18n i18n) {
        this.toolForm = toolForm;
        this.isEditable = isEditable;
        this.i18n = i18n;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ComponentBodyCapture {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment _arg1_1;

      public ComponentBodyCapture(IComponent comp, NodeRenderFragment _arg1_1) {
        this.comp = comp;
        this._arg1_1 = _arg1_1;
      }

      internal void Invoke(RenderTreeBuilder tb) {
        int _ = _arg1_1.Invoke(comp, tb, 0);
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FormLayoutRender {
      public AdaptiveForm<ToolCuo, string> toolForm;
      public bool isEditable;
      public I18n i18n;
      public AttrRenderFragment mudItem4_3;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment render1;

      public FormLayoutRender(AdaptiveForm<ToolCuo, string> toolForm, bool isEditable, I18n i18n, AttrRenderFragment mudItem4_3, NodeRenderFragment render1) {
        this.toolForm = toolForm;
        this.isEditable = isEditable;
        this.i18n = i18n;
        this.mudItem4_3 = mudItem4_3;
        this.render1 = render1;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int index_ = render1.Invoke(comp, builder, index);
        NodeRenderFragment f_;
        NodeRenderFragment f__ =
          new NodeRenderFragment((new ToolFormState3(toolForm, isEditable, i18n)).Invoke);
        f_ =
          new NodeRenderFragment((new MudItemWrapperTwo(mudItem4_3, f__)).Invoke);
        int index__ = f_.Invoke(comp, builder, index_);
        NodeRenderFragment f__2;
        NodeRenderFragment f__3 =
          new NodeRenderFragment((new ToolFormStateTwo(toolForm, isEditable, i18n)).Invoke);
        f__2 =
          new NodeRenderFragment((new MudItemWrapperThree(mudItem4_3, f__3)).Invoke);
        int index__2 = f__2.Invoke(comp, builder, index__);
        NodeRenderFragment f__4;
        NodeRenderFragment f__5 =
          new NodeRenderFragment((new ToolFormStateThree(toolForm, isEditable, i18n)).Invoke);
        f__4 =
          new NodeRenderFragment((new MudItemWrapperFour(mudItem4_3, f__5)).Invoke);
        int index__3 = f__4.Invoke(comp, builder, index__2);
        NodeRenderFragment f__6;
        NodeRenderFragment f__7 =
          new NodeRenderFragment((new ToolFormStateFour(toolForm, isEditable, i18n)).Invoke);
        f__6 =
          new NodeRenderFragment((new MudItemWrapperFive(mudItem4_3, f__7)).Invoke);
        int index__4 = f__6.Invoke(comp, builder, index__3);
        NodeRenderFragment f__8;
        NodeRenderFragment f__9 =
          new NodeRenderFragment((new ToolFormCapture(toolForm, isEditable, i18n)).Invoke);
        f__8 =
          new NodeRenderFragment((new ItemWrapRender(mudItem4_3, f__9)).Invoke);
        int index__5 = f__8.Invoke(comp, builder, index__4);
        NodeRenderFragment f__10;
        NodeRenderFragment f__11 =
          new NodeRenderFragment((new FormEditorCapture(toolForm, isEditable, i18n)).Invoke);
        f__10 =
          new NodeRenderFragment((new ItemWrapRenderTwo(mudItem4_3, f__11)).Invoke);
        int index__6 = f__10.Invoke(comp, builder, index__5);
        NodeRenderFragment f__12;
        NodeRenderFragment f__13 =
          new NodeRenderFragment((new FormStateCapture(toolForm, isEditable, i18n)).Invoke);
        f__12 =
          new NodeRenderFragment((new ItemWrapRenderThree(mudItem4_3, f__13)).Invoke);
        int index__7 = f__12.Invoke(comp, builder, index__6);
        NodeRenderFragment f__14 =
          new NodeRenderFragment((new EditorStateCapture(toolForm, isEditable, i18n)).Invoke);
        builder.OpenComponent<MudItem>(index__7);
        int index__8 = mudItem4_3.Invoke(comp, builder, index__7 + 1);
        builder.AddAttribute(index__8, "ChildContent", (RenderFragment)(new ComponentBodyCapture(comp, f__14)).Invoke);
        builder.CloseComponent();
        return index__8 + 1;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class BodyCaptureFour {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment _arg1_1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public BodyCaptureFour(NodeRenderFragment _arg1_1, IComponent comp) {
        this._arg1_1 = _arg1_1;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb) {
        int _ = _arg1_1.Invoke(comp, tb, 0);
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class GridRender {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment _arg1_0;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment _arg1_1;

      public GridRender(AttrRenderFragment _arg1_0, NodeRenderFragment _arg1_1) {
        this._arg1_0 = _arg1_0;
        this._arg1_1 = _arg1_1;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenComponent<MudGrid>(index);
        int index_ = _arg1_0.Invoke(comp, builder, index + 1);
        builder.AddAttribute(index_, "ChildContent", (RenderFragment)(new BodyCaptureFour(_arg1_1, comp)).Invoke);
        builder.CloseComponent();
        return index_ + 1;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class GridSpacingAttribute {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.AddAttribute(index, "Spacing", 0);
        return index + 1;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class OptionalFloatRenderer {
      public FSharpOption<float> SpanValue;

      public OptionalFloatRenderer(FSharpOption<float> SpanValue) {
        this.SpanValue = SpanValue;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
        int index_;
        int index__ = index + 1;
        float value;
        if (SpanValue != null) {
          value = SpanValue.Value;
        } else {
          value = 0f;
        }
        string t_ = value.ToString(null, CultureInfo.InvariantCulture);
        builder.AddContent(index__, t_);
        index_ = index__ + 1;
        builder.CloseElement();
        return index_;
      }
    }
  }
}

#pragma warning restore 1204
