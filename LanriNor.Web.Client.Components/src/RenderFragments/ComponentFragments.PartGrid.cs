/*
 * Builds the three-cell read-only grid for a part form: an inserted-comment cell, a modified-date
 * cell and an ID cell, each wrapped in a MudItem and placed in a MudGrid with zero spacing.
 * PartGridRenderer is the entry point. It wraps each cell renderer in a MudItem renderer that
 * shares one attribute fragment, then hands the list to the grid's ChildContent. Cell values come
 * from the shared AdaptiveForm through UseFieldValue, and AValModule.bind chains them so a cell
 * re-renders when its field changes. Every renderer takes a Blazor sequence index and returns the
 * next free one, so the numbering must stay consecutive.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq.RuntimeHelpers;
using Microsoft.FSharp.Quotations;
using MudBlazor;
using static LanriNor.Client.Share.BasicControls;
using LanriNor.Share.Tool;

namespace RenderFragments {
internal static partial class ComponentFragments {
  internal sealed partial class FormDateBinderAlt : FSharpFunc<FSharpOption<DateTime>, IAdaptiveValue<NodeRenderFragment>> {
    /// <summary>
    /// Maps an optional date to an adaptive fragment by binding again, this time on a string field
    /// of the same form. DateSpanFactoryAlt is built with the date, and bind calls it with each new
    /// string value, so the result changes when either the outer date or that string field changes.
    /// The field selector is a serialized expression over PartCuo. It is turned into a LINQ lambda
    /// so UseFieldValue can tell which form field to watch.
    /// </summary>
    public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<DateTime> date) {
      return AValModule.bind<string, NodeRenderFragment>((FSharpFunc<string, IAdaptiveValue<NodeRenderFragment>>)new DateSpanFactoryAlt(date), partForm.UseFieldValue<string>(LeafExpressionConverter.QuotationToLambdaExpression<Func<PartCuo, string>>(FSharpExpr.Cast<Func<PartCuo, string>>(FSharpExpr.Deserialize40(typeof(ComponentFragments), new Type[]
      {
        typeof(PartCuo),
        typeof(Func<,>),
        typeof(string),
        typeof(Tuple<,>),
        typeof(Tuple<, , , , >),
        typeof(int),
      }, Array.Empty<Type>(), Array.Empty<FSharpExpr>(), new byte[]{ 1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 120, 1, 5, 85, 115, 105, 103, 110, 1, 1, 51, 1, 1, 52, 1, 1, 53, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 89, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 67, 111, 109, 112, 111, 110, 101, 110, 116, 115, 92, 80, 97, 114, 116, 92, 80, 97, 114, 116, 68, 101, 116, 97, 105, 108, 46, 102, 115, 0, 128, 211, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 5, 0, 1, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 6, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 7, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 0, 0, 0, 1, 0, 12, 9, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 7, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 12, 10, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 130, 135, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 20, 60, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 20, 130, 135, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 20, 78, 1, 1, 2, 8, 1, 0, 0, 0, 0, 0, 0})))));
    }
  }
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class ModifiedLabelField {
    /// <summary>
    /// Shared form that both the date field and the nested string field are read from; the same
    /// instance is passed down to FormDateBinderAlt.
    /// </summary>
    public AdaptiveForm<PartCuo, string> partForm;
    public I18n i18n;
    public ModifiedLabelField(AdaptiveForm<PartCuo, string> partForm, I18n i18n) {
      this.partForm = partForm;
      this.i18n = i18n;
    }
    /// <summary>
    /// Renders a LabelField with a translated caption and an adaptive body. The body binds the
    /// form's optional DateTime field to FormDateBinderAlt, which binds again on a string field,
    /// giving a two-level dependency. adapt.Run turns the resulting adaptive value into a fragment
    /// that re-renders as either value changes. All other LabelField options are left as None,
    /// apart from the fixed "80px" setting. The returned sequence number is whatever LabelField's
    /// renderer returns from the given index.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      return LabelField.Create(FSharpOption<string>.Some(i18n.tran("WT.Part.cmtModified")), (FSharpOption<NodeRenderFragment>)null, (FSharpOption<object>)null, FSharpOption<NodeRenderFragment>.Some(DslAdaptive.adapt.Run(AValModule.bind<FSharpOption<DateTime>, NodeRenderFragment>((FSharpFunc<FSharpOption<DateTime>, IAdaptiveValue<NodeRenderFragment>>)new FormDateBinderAlt(partForm), partForm.UseFieldValue<FSharpOption<DateTime>>(LeafExpressionConverter.QuotationToLambdaExpression<Func<PartCuo, FSharpOption<DateTime>>>(FSharpExpr.Cast<Func<PartCuo, FSharpOption<DateTime>>>(FSharpExpr.Deserialize40(typeof(ComponentFragments), new Type[]{typeof(PartCuo), typeof(Func<,>), typeof(FSharpOption<>), typeof(DateTime), typeof(Tuple<,>), typeof(string), typeof(Tuple<, , , , >), typeof(int)}, Array.Empty<Type>(), Array.Empty<FSharpExpr>(), new byte[]{ 1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 51, 1, 1, 120, 1, 6, 85, 109, 100, 97, 116, 101, 1, 1, 52, 1, 1, 53, 1, 1, 54, 1, 1, 55, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 89, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 67, 111, 109, 112, 111, 110, 101, 110, 116, 115, 92, 80, 97, 114, 116, 92, 80, 97, 114, 116, 68, 101, 116, 97, 105, 108, 46, 102, 115, 0, 128, 217, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 0, 0, 1, 2, 5, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 6, 0, 1, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 7, 1, 1, 1, 2, 8, 1, 0, 1, 1, 2, 9, 1, 1, 1, 2, 8, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 0, 0, 0, 1, 0, 12, 11, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 9, 1, 1, 1, 2, 8, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 12, 12, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 20, 130, 134, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 20, 59, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 20, 130, 134, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 20, 78, 1, 1, 2, 10, 1, 0, 0, 0, 0, 0, 0}))))))), (FSharpOption<NodeRenderFragment>)null, (FSharpOption<bool>)null, FSharpOption<string>.Some("80px"), (FSharpOption<string>)null, (FSharpOption<int>)null, (FSharpOption<Fun.Css.Internal.CombineKeyValue>)null).Invoke(comp, builder, index);
    }
  }
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class ChildContentInvoker2 {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment content;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IComponent comp;
    public ChildContentInvoker2(NodeRenderFragment content, IComponent comp) {
      this.content = content;
      this.comp = comp;
    }
    /// <summary>
    /// Child content is a separate render fragment with its own sequence space, so rendering starts
    /// at 0 there. The returned sequence number is not needed and is discarded.
    /// </summary>
    internal void Invoke(RenderTreeBuilder tb) {
      int next = content.Invoke(comp, tb, 0);
    }
  }
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class MudItemChildRenderer2 {
    /// <summary>
    /// Attribute fragment applied to the MudItem. It is the same instance PartGridRenderer passes
    /// to every cell, so all three cells get identical item attributes.
    /// </summary>
    public AttrRenderFragment itemAttrs;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment content;
    public MudItemChildRenderer2(AttrRenderFragment itemAttrs, NodeRenderFragment content) {
      this.itemAttrs = itemAttrs;
      this.content = content;
    }
    /// <summary>
    /// Opens a MudItem at the given index and lets the attribute fragment write its attributes
    /// starting at index + 1. ChildContent goes at the sequence number the attributes return.
    /// Example: index 0 and attributes that add two entries returning 3 give ChildContent at 3, and
    /// the method returns 4.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.OpenComponent<MudItem>(index);
      int next = itemAttrs.Invoke(comp, builder, index + 1);
      // The captured component is handed to the child so the inner content renders against the
      // same owner component as the item.
      builder.AddAttribute(next, "ChildContent", (MulticastDelegate)new RenderFragment(new ChildContentInvoker2(content, comp).Invoke));
      builder.CloseComponent();
      return next + 1;
    }
  }
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class SpanValueRenderer {
    public int Value;
    public SpanValueRenderer(int value) {
      this.Value = value;
    }
    /// <summary>
    /// Writes a span whose text is the stored integer, using two sequence numbers. Example: value
    /// 42 at index 5 gives the span at 5 and the text at 6, and the method returns 7.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
      builder.AddContent(index + 1, (object)Value);
      builder.CloseElement();
      return index + 2;
    }
  }
  [Serializable]
  internal sealed class ConstantFragmentFactory : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>> {
    [DebuggerNonUserCode]
    internal ConstantFragmentFactory() {
    }
    /// <summary>
    /// Each integer becomes a constant adaptive value wrapping a new span renderer. Change tracking
    /// therefore comes only from the field value this function is bound to, not from the result.
    /// </summary>
    public override IAdaptiveValue<NodeRenderFragment> Invoke(int value) {
      return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new SpanValueRenderer(value).Invoke));
    }
    /// <summary>
    /// Single shared instance; the function keeps no state, so one object serves every bind.
    /// </summary>
    internal static readonly ConstantFragmentFactory Instance = new ConstantFragmentFactory();
  }
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class IdLabelField {
    public AdaptiveForm<PartCuo, string> partForm;
    public IdLabelField(AdaptiveForm<PartCuo, string> partForm) {
      this.partForm = partForm;
    }
    /// <summary>
    /// Renders the "ID" cell: a LabelField with a fixed, untranslated caption whose body binds the
    /// form's integer field to ConstantFragmentFactory. Each new ID value yields a fresh span, and
    /// adapt.Run re-renders it. The "80px" setting matches the modified-date cell, so the two
    /// captions line up the same way.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      return LabelField.Create(FSharpOption<string>.Some("ID"), (FSharpOption<NodeRenderFragment>)null, (FSharpOption<object>)null, FSharpOption<NodeRenderFragment>.Some(DslAdaptive.adapt.Run(AValModule.bind<int, NodeRenderFragment>((FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>>)ConstantFragmentFactory.Instance, partForm.UseFieldValue<int>(LeafExpressionConverter.QuotationToLambdaExpression<Func<PartCuo, int>>(FSharpExpr.Cast<Func<PartCuo, int>>(FSharpExpr.Deserialize40(typeof(ComponentFragments), new Type[]{typeof(PartCuo), typeof(Func<,>), typeof(int), typeof(Tuple<,>), typeof(string), typeof(Tuple<, , , , >)}, Array.Empty<Type>(), Array.Empty<FSharpExpr>(), new byte[]{ 1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 120, 1, 2, 73, 100, 1, 1, 51, 1, 1, 52, 1, 1, 53, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 89, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 67, 111, 109, 112, 111, 110, 101, 110, 116, 115, 92, 80, 97, 114, 116, 92, 80, 97, 114, 116, 68, 101, 116, 97, 105, 108, 46, 102, 115, 0, 128, 211, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 5, 0, 1, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 6, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 8, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 0, 1, 0, 12, 9, 1, 1, 2, 7, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 12, 10, 1, 1, 2, 7, 1, 0, 0, 0, 1, 0, 20, 130, 150, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 59, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 130, 150, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 74, 1, 1, 2, 3, 1, 0, 0, 0, 0, 0, 0}))))))), (FSharpOption<NodeRenderFragment>)null, (FSharpOption<bool>)null, FSharpOption<string>.Some("80px"), (FSharpOption<string>)null, (FSharpOption<int>)null, (FSharpOption<Fun.Css.Internal.CombineKeyValue>)null).Invoke(comp, builder, index);
    }
  }
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class ChildContentInvokerAlt {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment content;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IComponent comp;
    public ChildContentInvokerAlt(NodeRenderFragment content, IComponent comp) {
      this.content = content;
      this.comp = comp;
    }
    /// <summary>
    /// As with the other child-content invoker, numbering restarts at 0 inside the nested fragment
    /// and the final sequence number is ignored.
    /// </summary>
    internal void Invoke(RenderTreeBuilder tb) {
      int next = content.Invoke(comp, tb, 0);
    }
  }
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class MudItemChildRendererAlt {
    public AttrRenderFragment itemAttrs;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment content;
    public MudItemChildRendererAlt(AttrRenderFragment itemAttrs, NodeRenderFragment content) {
      this.itemAttrs = itemAttrs;
      this.content = content;
    }
    /// <summary>
    /// Same sequence layout as MudItemChildRenderer2: the item at index, attributes from index + 1,
    /// and ChildContent at the number they return, which is then returned plus one.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.OpenComponent<MudItem>(index);
      int next = itemAttrs.Invoke(comp, builder, index + 1);
      builder.AddAttribute(next, "ChildContent", (MulticastDelegate)new RenderFragment(new ChildContentInvokerAlt(content, comp).Invoke));
      builder.CloseComponent();
      return next + 1;
    }
  }
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed partial class RenderListHolder {
    /// <summary>
    /// Ordered cell fragments for the grid body; the order they are listed in is the order the
    /// cells appear.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerable<NodeRenderFragment> renders;
    public RenderListHolder(IEnumerable<NodeRenderFragment> renders) {
      this.renders = renders;
    }
  }
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class OptionalComponentFragment2 {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment fragment;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<IComponent> comp;
    public OptionalComponentFragment2(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
      this.fragment = fragment;
      this.comp = comp;
    }
    /// <summary>
    /// Renders with the wrapped component if one was given, and with a null component when the
    /// option is None. Numbering starts at 0 because this runs as a separate child fragment.
    /// </summary>
    internal void Invoke(RenderTreeBuilder tb) {
      int next = fragment.Invoke(Operators.DefaultArg<IComponent>(comp, (IComponent)null), tb, 0);
    }
  }
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class PartGridRenderer {
    public AdaptiveForm<PartCuo, string> partForm;
    public I18n i18n;
    public AttrRenderFragment itemAttrs;
    public PartGridRenderer(AdaptiveForm<PartCuo, string> partForm, I18n i18n, AttrRenderFragment itemAttrs) {
      this.partForm = partForm;
      this.i18n = i18n;
      this.itemAttrs = itemAttrs;
    }
    /// <summary>
    /// Uses exactly three sequence numbers: MudGrid at index, Spacing at index + 1 and ChildContent
    /// at index + 2, returning index + 3. The cells are built here on each call, so every render
    /// creates new renderer objects that capture the current form, translator and item attributes.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.OpenComponent<MudGrid>(index);
      // Cell order is inserted comment, then modified date, then ID; all three share itemAttrs so
      // they get the same MudItem settings.
      NodeRenderFragment[] items = new NodeRenderFragment[] {
        new NodeRenderFragment(new ItemFragment(itemAttrs, new NodeRenderFragment(new InsertedCommentLabel(partForm, i18n).Invoke)).Invoke),
        new NodeRenderFragment(new MudItemChildRenderer2(itemAttrs, new NodeRenderFragment(new ModifiedLabelField(partForm, i18n).Invoke)).Invoke),
        new NodeRenderFragment(new MudItemChildRendererAlt(itemAttrs, new NodeRenderFragment(new IdLabelField(partForm).Invoke)).Invoke),
      };
      NodeRenderFragment content = new NodeRenderFragment(new RenderListHolder(items).Invoke);
      builder.AddAttribute(index + 1, "Spacing", (object)0);
      // The component is always wrapped as Some here, so the child fragment receives the real
      // owner component rather than null.
      builder.AddAttribute(index + 2, "ChildContent", (object)new RenderFragment(new OptionalComponentFragment2(content, FSharpOption<IComponent>.Some(comp)).Invoke));
      builder.CloseComponent();
      return index + 3;
    }
  }
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class ChildItemsHolder {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerable<NodeRenderFragment> childItems;
    public ChildItemsHolder(IEnumerable<NodeRenderFragment> childItems) {
      this.childItems = childItems;
    }
  }
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal static class PassThroughRenderer2 {
    /// <summary>
    /// Renders nothing and hands back the index unchanged, so it can stand in wherever a fragment
    /// is required without using up sequence numbers.
    /// </summary>
    internal static int Invoke(IComponent component, RenderTreeBuilder builder, int index) {
      return index;
    }
  }
  [Serializable]
  internal sealed partial class ToolbarFragmentFunc : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>> {
    /// <summary>
    /// Fragments captured for use when this function is invoked with an integer; they are set once
    /// in the constructor.
    /// </summary>
    public NodeRenderFragment toolShape;
    public NodeRenderFragment toolbar;
    [DebuggerNonUserCode]
    internal ToolbarFragmentFunc(NodeRenderFragment toolShape, NodeRenderFragment toolbar) {
      this.toolShape = toolShape;
      this.toolbar = toolbar;
    }
  }
}
}
