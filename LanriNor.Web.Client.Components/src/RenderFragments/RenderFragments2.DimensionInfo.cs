/*
 * Builds Blazor render fragments for a tool detail view: a MudGrid of two MudItem cells, the
 * second holding a localized "modified" label whose value reacts to fields of an adaptive ToolCuo
 * form, plus small attribute, text and title fragments. Every Invoke taking (component, builder,
 * index) writes frames starting at sequence number index and returns the next free number, so
 * callers chain them by feeding each result into the next call. Component wrappers open a
 * component, let an attribute fragment add its parameters, then attach a ChildContent delegate
 * that later renders the inner fragment from sequence 0 with the captured component.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Css.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq.RuntimeHelpers;
using Microsoft.FSharp.Quotations;
using MudBlazor;
using static LanriNor.Client.Share.BasicControls;
using LanriNor.Share.Tool;

namespace RenderFragments;

internal static partial class RenderFragments2 {
  internal sealed partial class DateFieldBinderFactory : FSharpFunc<FSharpOption<DateTime>, IAdaptiveValue<NodeRenderFragment>> {
    /// <summary>
    /// Runs each time the optional date read from the form changes; v is that current date, or None
    /// when the field is empty.
    /// </summary>
    public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<DateTime> v) {
      // Reads a string field of the ToolCuo form, selected by a lambda built from a serialized F#
      // quotation, and binds it so DateConstantFactory receives both the captured date v and the
      // current string; the resulting fragment is rebuilt whenever either value changes.
      return AValModule.bind((FSharpFunc<string, IAdaptiveValue<NodeRenderFragment>>) new RenderFragments2.DateConstantFactory(v), this.toolForm.UseFieldValue<string>(LeafExpressionConverter.QuotationToLambdaExpression<Func<ToolCuo, string>>(FSharpExpr.Cast<Func<ToolCuo, string>>(FSharpExpr.Deserialize40(typeof(RenderFragments2), new Type[6]
      {
        typeof (ToolCuo),
        typeof (Func<,>),
        typeof (string),
        typeof (Tuple<,>),
        typeof (Tuple<,,,,>),
        typeof (int)
      }, Array.Empty<Type>(), Array.Empty<FSharpExpr>(), new byte[] { 1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 120, 1, 5, 77, 115, 105, 103, 110, 1, 1, 51, 1, 1, 52, 1, 1, 53, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 89, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 67, 111, 109, 112, 111, 110, 101, 110, 116, 115, 92, 84, 111, 111, 108, 92, 84, 111, 111, 108, 68, 101, 116, 97, 105, 108, 46, 102, 115, 0, 128, 211, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 5, 0, 1, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 6, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 7, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 0, 0, 0, 1, 0, 12, 9, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 7, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 12, 10, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 130, 15, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 20, 60, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 20, 130, 15, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 20, 78, 1, 1, 2, 8, 1, 0, 0, 0, 0, 0, 0 })))));
    }
  }

  /// <summary>
  /// Renders the label cell for the modification date, combining a date field and a string field of
  /// the form into one adaptive value.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class ModifiedLabelFragment {
    /// <summary>
    /// Shared form state; every field read here goes through UseFieldValue so changes re-render the
    /// label.
    /// </summary>
    public AdaptiveForm<ToolCuo, string> toolForm;
    /// <summary>
    /// Supplies the translated caption; a missing key yields whatever tran returns for it.
    /// </summary>
    public I18n Localizer;

    public ModifiedLabelFragment(AdaptiveForm<ToolCuo, string> toolForm, I18n i18n) {
      this.toolForm = toolForm;
      this.Localizer = i18n;
    }

    /// <summary>
    /// Returns the next free sequence number produced by the LabelField fragment, so a caller can
    /// keep chaining after it.
    /// </summary>
    internal int Invoke(IComponent c, RenderTreeBuilder b, int i) {
      // The caption comes from the key "WT.Tool.cmtModified" and the value slot holds adapt.Run
      // over the bound date; the date field feeds DateFieldBinderFactory, which in turn binds the
      // string field. Null arguments are F# None, so those LabelField options stay unset, and
      // "80px" fills one of the string options.
      return LabelField.Create(FSharpOption<string>.Some(this.Localizer.tran("WT.Tool.cmtModified")), (FSharpOption<NodeRenderFragment>) null, (FSharpOption<object>) null, FSharpOption<NodeRenderFragment>.Some(DslAdaptive.adapt.Run(AValModule.bind<FSharpOption<DateTime>, NodeRenderFragment>((FSharpFunc<FSharpOption<DateTime>, IAdaptiveValue<NodeRenderFragment>>) new RenderFragments2.DateFieldBinderFactory(this.toolForm), this.toolForm.UseFieldValue<FSharpOption<DateTime>>(LeafExpressionConverter.QuotationToLambdaExpression<Func<ToolCuo, FSharpOption<DateTime>>>(FSharpExpr.Cast<Func<ToolCuo, FSharpOption<DateTime>>>(FSharpExpr.Deserialize40(typeof (RenderFragments2), new Type[8]
      {
        typeof (ToolCuo),
        typeof (Func<,>),
        typeof (FSharpOption<>),
        typeof (DateTime),
        typeof (Tuple<,>),
        typeof (string),
        typeof (Tuple<,,,,>),
        typeof (int)
      }, Array.Empty<Type>(), Array.Empty<FSharpExpr>(), new byte[] { 1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 51, 1, 1, 120, 1, 5, 77, 100, 97, 116, 101, 1, 1, 52, 1, 1, 53, 1, 1, 54, 1, 1, 55, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 89, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 67, 111, 109, 112, 111, 110, 101, 110, 116, 115, 92, 84, 111, 111, 108, 92, 84, 111, 111, 108, 68, 101, 116, 97, 105, 108, 46, 102, 115, 0, 128, 217, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 0, 0, 1, 2, 5, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 6, 0, 1, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 7, 1, 1, 1, 2, 8, 1, 0, 1, 1, 2, 9, 1, 1, 1, 2, 8, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 0, 0, 0, 1, 0, 12, 11, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 9, 1, 1, 1, 2, 8, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 12, 12, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 20, 130, 14, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 20, 59, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 20, 130, 14, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 20, 77, 1, 1, 2, 10, 1, 0, 0, 0, 0, 0, 0 }))))))), (FSharpOption<NodeRenderFragment>) null, (FSharpOption<bool>) null, FSharpOption<string>.Some("80px"), (FSharpOption<string>) null, (FSharpOption<int>) null, (FSharpOption<CombineKeyValue>) null).Invoke(c, b, i);
    }
  }

  /// <summary>
  /// ChildContent body for a MudItem: renders the stored fragment with the component captured when
  /// the item was opened.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class MudItemContentRenderer {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment content;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IComponent comp;

    public MudItemContentRenderer(NodeRenderFragment content, IComponent comp) {
      this.content = content;
      this.comp = comp;
    }

    /// <summary>
    /// Starts at sequence 0 because child content runs inside the MudItem's own render tree, so
    /// numbering there is independent of the outer builder; the returned index is discarded since
    /// nothing follows it.
    /// </summary>
    internal void Invoke(RenderTreeBuilder tb) {
      _ = this.content.Invoke(this.comp, tb, 0);
    }
  }

  /// <summary>
  /// Wraps a fragment in a MudItem whose parameters come from mudItemAttrs.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class MudItemFragment2 {
    public AttrRenderFragment mudItemAttrs;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment content;

    public MudItemFragment2(AttrRenderFragment mudItemAttrs, NodeRenderFragment content) {
      this.mudItemAttrs = mudItemAttrs;
      this.content = content;
    }

    /// <summary>
    /// Example with index 5: MudItem opens at 5, the attributes start at 6 and return, say, 8;
    /// ChildContent takes 8 and the method returns 9.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.OpenComponent<MudItem>(index);
      // Attributes must be added right after OpenComponent and before any child content, so the
      // attribute fragment runs first and its returned index places ChildContent.
      int index1 = this.mudItemAttrs.Invoke(comp, builder, index + 1);
      // The content is not rendered now; the delegate is handed to MudItem, which calls it during
      // its own render.
      builder.AddAttribute(index1, "ChildContent", (MulticastDelegate) new RenderFragment(new RenderFragments2.MudItemContentRenderer(this.content, comp).Invoke));
      builder.CloseComponent();
      // Skips past the ChildContent slot so the next sibling does not reuse its sequence number.
      return index1 + 1;
    }
  }

  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed partial class RenderSequence2 {
    /// <summary>
    /// Holds the child fragments MudGridFragment passes in.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerable<NodeRenderFragment> renders;

    public RenderSequence2(IEnumerable<NodeRenderFragment> renders) {
      this.renders = renders;
    }
  }

  /// <summary>
  /// ChildContent body that falls back to a null component when comp is None; MudGridFragment
  /// always passes Some.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class OptionalComponentRenderer {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment fragment;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<IComponent> comp;

    public OptionalComponentRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
      this.fragment = fragment;
      this.comp = comp;
    }

    internal void Invoke(RenderTreeBuilder tb) {
      // DefaultArg unwraps comp, giving null for None, and rendering starts at 0 inside the child
      // component's tree.
      _ = this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, (IComponent) null), tb, 0);
    }
  }

  /// <summary>
  /// Renders a zero-spacing MudGrid containing two MudItem cells that share the same mudItemAttrs:
  /// the first wraps InsertedLabelRenderer, the second wraps ModifiedLabelFragment.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class MudGridFragment {
    public AdaptiveForm<ToolCuo, string> toolForm;
    public I18n Localizer;
    public AttrRenderFragment mudItemAttrs;

    public MudGridFragment(AdaptiveForm<ToolCuo, string> toolForm, I18n i18n, AttrRenderFragment mudItemAttrs) {
      this.toolForm = toolForm;
      this.Localizer = i18n;
      this.mudItemAttrs = mudItemAttrs;
    }

    /// <summary>
    /// Example with index 10: MudGrid opens at 10, Spacing takes 11, ChildContent takes 12, and 13
    /// is returned.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.OpenComponent<MudGrid>(index);
      int index1 = index + 1;
      // Array order sets display order; both cells get the same form and localizer, so they read
      // the same form state.
      IEnumerable<NodeRenderFragment> childItems = new NodeRenderFragment[2]
      {
        new NodeRenderFragment(new RenderFragments2.ItemWrapperRenderer(this.mudItemAttrs, new NodeRenderFragment(new RenderFragments2.InsertedLabelRenderer(this.toolForm, this.Localizer).Invoke)).Invoke),
        new NodeRenderFragment(new RenderFragments2.MudItemFragment2(this.mudItemAttrs, new NodeRenderFragment(new RenderFragments2.ModifiedLabelFragment(this.toolForm, this.Localizer).Invoke)).Invoke)
      };
      // The sequence fragment is only built here; it runs when MudGrid invokes its ChildContent.
      NodeRenderFragment content = new NodeRenderFragment(new RenderFragments2.RenderSequence2(childItems).Invoke);
      // Spacing is boxed as an int 0, matching MudGrid's integer parameter.
      builder.AddAttribute(index1, "Spacing", (object) 0);
      int index2 = index1 + 1;
      // Captures the outer component so the cells render with the same component context as the
      // grid.
      RenderFragments2.OptionalComponentRenderer contentRenderer = new RenderFragments2.OptionalComponentRenderer(content, FSharpOption<IComponent>.Some(comp));
      builder.AddAttribute(index2, "ChildContent", (object) new RenderFragment(contentRenderer.Invoke));
      int index3 = index2 + 1;
      builder.CloseComponent();
      // CloseComponent must follow every attribute; the returned number is one past ChildContent.
      return index3;
    }
  }

  /// <summary>
  /// Holds a sequence of child fragments for later use.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class ChildItemsHolder {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerable<NodeRenderFragment> childItems;

    public ChildItemsHolder(IEnumerable<NodeRenderFragment> childItems) {
      this.childItems = childItems;
    }
  }

  /// <summary>
  /// Adds no frames and consumes no sequence numbers.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal static class EmptyRenderer {
    /// <summary>
    /// Returning i unchanged lets this stand in wherever a fragment is required without shifting
    /// the caller's numbering.
    /// </summary>
    internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i) {
      return i;
    }
  }

  [Serializable]
  internal sealed partial class ToolShapeToolbarFunc : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>> {
    /// <summary>
    /// Two fragments held together for the int-keyed adaptive function; toolShape and toolbar keep
    /// whatever fragments the constructor received.
    /// </summary>
    public NodeRenderFragment toolShape;
    public NodeRenderFragment toolbar;

    [DebuggerNonUserCode]
    internal ToolShapeToolbarFunc(NodeRenderFragment toolShape, NodeRenderFragment toolbar) {
      this.toolShape = toolShape;
      this.toolbar = toolbar;
    }
  }

  /// <summary>
  /// Attribute fragment; it must run while a component that accepts MultiExpansion is open.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal static class MultiExpansionRenderer {
    /// <summary>
    /// Uses one sequence number: writes at index and returns index + 1.
    /// </summary>
    internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.AddAttribute(index, "MultiExpansion", true);
      return index + 1;
    }
  }

  /// <summary>
  /// Attribute fragment setting Color to Color.Primary on the currently open component.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal static class ColorAttributeRenderer {
    /// <summary>
    /// Color is boxed as the MudBlazor Color enum value; one sequence number is consumed.
    /// </summary>
    internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.AddAttribute(index, "Color", (object) Color.Primary);
      return index + 1;
    }
  }

  /// <summary>
  /// Writes a single text frame; the text is fixed when the renderer is constructed and does not
  /// react to later changes.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class TextContentRenderer {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public string text;

    public TextContentRenderer(string text) {
      this.text = text;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.AddContent(index, this.text);
      return index + 1;
    }
  }

  /// <summary>
  /// ChildContent body for MudText, rendering the stored content from sequence 0 with the captured
  /// component.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class MudTextContentRenderer {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment content;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IComponent comp;

    public MudTextContentRenderer(NodeRenderFragment content, IComponent comp) {
      this.content = content;
      this.comp = comp;
    }

    internal void Invoke(RenderTreeBuilder tb) {
      _ = this.content.Invoke(this.comp, tb, 0);
    }
  }

  /// <summary>
  /// Same open, attributes, ChildContent, close pattern as MudItemFragment2, but for a MudText
  /// component.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class MudTextFragment {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AttrRenderFragment attrs;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment content;

    public MudTextFragment(AttrRenderFragment attrs, NodeRenderFragment content) {
      this.attrs = attrs;
      this.content = content;
    }

    /// <summary>
    /// Example with index 3 and an attribute fragment returning 5: MudText opens at 3, ChildContent
    /// takes 5 and 6 is returned.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.OpenComponent<MudText>(index);
      int index1 = this.attrs.Invoke(comp, builder, index + 1);
      builder.AddAttribute(index1, "ChildContent", (MulticastDelegate) new RenderFragment(new RenderFragments2.MudTextContentRenderer(this.content, comp).Invoke));
      builder.CloseComponent();
      return index1 + 1;
    }
  }

  /// <summary>
  /// Like OptionalComponentRenderer, passes null to the fragment when comp is None.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class OptionalFragmentRenderer {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment fragment;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<IComponent> comp;

    public OptionalFragmentRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
      this.fragment = fragment;
      this.comp = comp;
    }

    internal void Invoke(RenderTreeBuilder tb) {
      _ = this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, (IComponent) null), tb, 0);
    }
  }

  /// <summary>
  /// Attribute fragment, not a component: it adds a TitleContent parameter, so it must run while
  /// the target component is open and before its closing.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class TitleContentFragment {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment fragment;

    public TitleContentFragment(NodeRenderFragment fragment) {
      this.fragment = fragment;
    }

    /// <summary>
    /// Only the TitleContent slot is consumed; the title fragment itself renders later when the
    /// open component calls the delegate.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      RenderTreeBuilder builder1 = builder;
      int index1 = index;
      string str = "TitleContent";
      FSharpOption<IComponent> comp1 = FSharpOption<IComponent>.Some(comp);
      // The current component is wrapped in Some, so the title fragment always receives it rather
      // than null.
      builder1.AddAttribute(index1, str, (object) new RenderFragment(new RenderFragments2.OptionalFragmentRenderer(this.fragment, comp1).Invoke));
      // Returns index + 1 whatever the title fragment writes, because that fragment's frames
      // belong to the delegate, not to this builder.
      return index + 1;
    }
  }

  /// <summary>
  /// ChildContent body rendering the dimension-info fragment from sequence 0 with the captured
  /// component.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class DimensionInfoRenderer {
    public NodeRenderFragment toolDimentionInfo;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IComponent comp;

    public DimensionInfoRenderer(NodeRenderFragment toolDimentionInfo, IComponent comp) {
      this.toolDimentionInfo = toolDimentionInfo;
      this.comp = comp;
    }

    internal void Invoke(RenderTreeBuilder tb) {
      _ = this.toolDimentionInfo.Invoke(this.comp, tb, 0);
    }
  }

  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed partial class DimensionInfoHolder {
    /// <summary>
    /// Dimension-info fragment paired with the attribute fragment meant for its enclosing
    /// component.
    /// </summary>
    public NodeRenderFragment toolDimentionInfo;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AttrRenderFragment attrs;

    public DimensionInfoHolder(NodeRenderFragment toolDimentionInfo, AttrRenderFragment attrs) {
      this.toolDimentionInfo = toolDimentionInfo;
      this.attrs = attrs;
    }
  }
}
