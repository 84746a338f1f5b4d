using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Fun.Blazor;
using MudBlazor;
namespace AutocompleteRendering {
internal static partial class FragmentBuilders {
  internal sealed partial class XxlAttribute {
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      int next = render.Invoke(comp, builder, index);
      builder.AddAttribute(next, "xxl", Value);
      return next + 1;
    }
  }
  internal sealed class StrokeWidthAttribute {
    public AttrRenderFragment render;
    public int Value;
    public StrokeWidthAttribute(AttrRenderFragment render, int value) {
      this.render = render;
      this.Value = value;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      int next = render.Invoke(comp, builder, index);
      builder.AddAttribute(next, "StrokeWidth", Value);
      return next + 1;
    }
  }
  internal sealed class TextAttribute {
    public AttrRenderFragment render;
    public string Value;
    public TextAttribute(AttrRenderFragment render, string value) {
      this.render = render;
      this.Value = value;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      int next = render.Invoke(comp, builder, index);
      builder.AddAttribute(next, "Text", (object)Value);
      return next + 1;
    }
  }
  internal sealed class IconAttribute2 {
    public AttrRenderFragment render;
    public string Value;
    public IconAttribute2(AttrRenderFragment render, string value) {
      this.render = render;
      this.Value = value;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      int next = render.Invoke(comp, builder, index);
      builder.AddAttribute(next, "Icon", (object)Value);
      return next + 1;
    }
  }
  internal sealed class DisabledTrueAttribute2 {
    public AttrRenderFragment render;
    public DisabledTrueAttribute2(AttrRenderFragment render) {
      this.render = render;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      int next = render.Invoke(comp, builder, index);
      builder.AddAttribute(next, "Disabled", true);
      return next + 1;
    }
  }
  internal sealed class DisabledAttribute2 {
    public AttrRenderFragment render;
    public bool Value;
    public DisabledAttribute2(AttrRenderFragment render, bool value) {
      this.render = render;
      this.Value = value;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      int next = render.Invoke(comp, builder, index);
      builder.AddAttribute(next, "Disabled", Value);
      return next + 1;
    }
  }
  internal sealed class ShowCloseIconTrueAttribute {
    public AttrRenderFragment render;
    public ShowCloseIconTrueAttribute(AttrRenderFragment render) {
      this.render = render;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      int next = render.Invoke(comp, builder, index);
      builder.AddAttribute(next, "ShowCloseIcon", true);
      return next + 1;
    }
  }
  internal sealed class ShowCloseIconAttribute {
    public AttrRenderFragment render;
    public bool Value;
    public ShowCloseIconAttribute(AttrRenderFragment render, bool value) {
      this.render = render;
      this.Value = value;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      int next = render.Invoke(comp, builder, index);
      builder.AddAttribute(next, "ShowCloseIcon", Value);
      return next + 1;
    }
  }
  internal sealed class BadgeDataAttribute {
    public AttrRenderFragment render;
    public object Value;
    public BadgeDataAttribute(AttrRenderFragment render, object value) {
      this.render = render;
      this.Value = value;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      int next = render.Invoke(comp, builder, index);
      builder.AddAttribute(next, "BadgeData", Value);
      return next + 1;
    }
  }
  internal sealed class BadgeDotTrueAttribute {
    public AttrRenderFragment render;
    public BadgeDotTrueAttribute(AttrRenderFragment render) {
      this.render = render;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      int next = render.Invoke(comp, builder, index);
      builder.AddAttribute(next, "BadgeDot", true);
      return next + 1;
    }
  }
  internal sealed class BadgeDotAttribute {
    public AttrRenderFragment render;
    public bool Value;
    public BadgeDotAttribute(AttrRenderFragment render, bool value) {
      this.render = render;
      this.Value = value;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      int next = render.Invoke(comp, builder, index);
      builder.AddAttribute(next, "BadgeDot", Value);
      return next + 1;
    }
  }
  internal sealed class BadgeColorAttribute {
    public AttrRenderFragment render;
    public Color Value;
    public BadgeColorAttribute(AttrRenderFragment render, Color value) {
      this.render = render;
      this.Value = value;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      int next = render.Invoke(comp, builder, index);
      builder.AddAttribute(next, "BadgeColor", Value);
      return next + 1;
    }
  }
  internal sealed class IdAttribute {
    public AttrRenderFragment render;
    public object Value;
    public IdAttribute(AttrRenderFragment render, object value) {
      this.render = render;
      this.Value = value;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      int next = render.Invoke(comp, builder, index);
      builder.AddAttribute(next, "ID", Value);
      return next + 1;
    }
  }
  internal sealed class MouseClickAction {
    public FSharpFunc<MouseEventArgs, Unit> Handler;
    public MouseClickAction(FSharpFunc<MouseEventArgs, Unit> handler) {
      this.Handler = handler;
    }
    internal void Invoke(MouseEventArgs args) {
      Handler.Invoke(args);
    }
  }
  internal sealed class OnClickAttribute2 {
    public AttrRenderFragment render;
    public FSharpFunc<MouseEventArgs, Unit> Handler;
    public OnClickAttribute2(AttrRenderFragment render, FSharpFunc<MouseEventArgs, Unit> handler) {
      this.render = render;
      this.Handler = handler;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      int next = render.Invoke(comp, builder, index);
      builder.AddAttribute<MouseEventArgs>(next, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new MouseClickAction(Handler).Invoke)));
      return next + 1;
    }
  }
  internal sealed class MouseClickTaskAction {
    public FSharpFunc<MouseEventArgs, Task<Unit>> Handler;
    public MouseClickTaskAction(FSharpFunc<MouseEventArgs, Task<Unit>> handler) {
      this.Handler = handler;
    }
    internal Task Invoke(MouseEventArgs args) {
      return Handler.Invoke(args);
    }
  }
  internal sealed class OnClickTaskAttribute {
    public AttrRenderFragment render;
    public FSharpFunc<MouseEventArgs, Task<Unit>> Handler;
    public OnClickTaskAttribute(AttrRenderFragment render, FSharpFunc<MouseEventArgs, Task<Unit>> handler) {
      this.render = render;
      this.Handler = handler;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      int next = render.Invoke(comp, builder, index);
      builder.AddAttribute<MouseEventArgs>(next, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Func<MouseEventArgs, Task>(new MouseClickTaskAction(Handler).Invoke)));
      return next + 1;
    }
  }
  internal sealed class ComponentNodeRenderer3 {
    public NodeRenderFragment fragment;
    public FSharpOption<IComponent> comp;
    public ComponentNodeRenderer3(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
      this.fragment = fragment;
      this.comp = comp;
    }
    internal void Invoke(RenderTreeBuilder tb) {
      fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
    }
  }
  internal sealed class TabContentAttribute {
    public AttrRenderFragment render;
    public NodeRenderFragment fragment;
    public TabContentAttribute(AttrRenderFragment render, NodeRenderFragment fragment) {
      this.render = render;
      this.fragment = fragment;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      int next = render.Invoke(comp, builder, index);
      FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
      builder.AddAttribute(next, "TabContent", (object)new RenderFragment(new ComponentNodeRenderer3(fragment, owner).Invoke));
      return next + 1;
    }
  }
  internal sealed class FragmentList7 {
    public IEnumerable<NodeRenderFragment> fragments;
    public FragmentList7(IEnumerable<NodeRenderFragment> fragments) {
      this.fragments = fragments;
    }
  }
  internal sealed class ComponentNodeInvoker3 {
    public NodeRenderFragment fragment;
    public FSharpOption<IComponent> comp;
    public ComponentNodeInvoker3(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
      this.fragment = fragment;
      this.comp = comp;
    }
    internal void Invoke(RenderTreeBuilder tb) {
      fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
    }
  }
  internal sealed class TabContentNodeAttribute {
    public NodeRenderFragment fragment;
    public TabContentNodeAttribute(NodeRenderFragment fragment) {
      this.fragment = fragment;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
      builder.AddAttribute(index, "TabContent", (object)new RenderFragment(new ComponentNodeInvoker3(fragment, owner).Invoke));
      return index + 1;
    }
  }
  internal sealed class ChainedRenderFragment2 {
    public AttrRenderFragment render;
    public AttrRenderFragment render2;
    public ChainedRenderFragment2(AttrRenderFragment render, AttrRenderFragment render2) {
      this.render = render;
      this.render2 = render2;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
    }
  }
  internal sealed class ObjectContentAttribute {
    public object Value;
    public ObjectContentAttribute(object value) {
      this.Value = value;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.AddContent(index, Value);
      return index + 1;
    }
  }
  internal sealed class ComponentNodeRunner2 {
    public NodeRenderFragment fragment;
    public FSharpOption<IComponent> comp;
    public ComponentNodeRunner2(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
      this.fragment = fragment;
      this.comp = comp;
    }
    internal void Invoke(RenderTreeBuilder tb) {
      fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
    }
  }
  internal sealed class TabContentDeferredAttribute {
    public NodeRenderFragment fragment;
    public TabContentDeferredAttribute(NodeRenderFragment fragment) {
      this.fragment = fragment;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
      builder.AddAttribute(index, "TabContent", (object)new RenderFragment(new ComponentNodeRunner2(fragment, owner).Invoke));
      return index + 1;
    }
  }
  internal sealed class ChainedRenderFragmentPair {
    public AttrRenderFragment render;
    public AttrRenderFragment render2;
    public ChainedRenderFragmentPair(AttrRenderFragment render, AttrRenderFragment render2) {
      this.render = render;
      this.render2 = render2;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
    }
  }
  internal sealed class ObjectContentFragment5 {
    public object Value;
    public ObjectContentFragment5(object value) {
      this.Value = value;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.AddContent(index, Value);
      return index + 1;
    }
  }
  internal sealed partial class ComponentFragmentRenderer {
    public NodeRenderFragment fragment;
    public FSharpOption<IComponent> comp;
  }
}
}
