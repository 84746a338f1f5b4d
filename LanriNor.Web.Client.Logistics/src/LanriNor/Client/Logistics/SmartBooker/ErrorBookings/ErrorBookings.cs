/*
 * Builds a MudBlazor widget that lists error bookings, out of Fun.Blazor render fragments. Many
 * nested classes are closures whose Invoke writes frames to a RenderTreeBuilder from a given
 * sequence number and returns the next free one, so fragments chain by passing that number along.
 * Two DIComponent builders are the roots: one binds the hook's HasSites and IsAnalysisCompleted
 * values into fragments, the other starts first-render loading and renders through HookI18nMapper.
 * HistoryRowsMapper flattens bundles into flagged rows with a None separator, and per-column
 * mappers turn each row into MudTd cells. Filter and cancellation-source cells change inside
 * transact, and filter changes are followed by LoadErrorBookings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using MudBlazor;
using MudBlazor.DslCE;
using LanriNor.Client.Share;
using I18n = Fun.Blazor.I18n;

namespace LanriNor.Client.Logistics.SmartBooker.ErrorBookings
{
  [AutoOpen]
  [CompilationMapping(SourceConstructFlags.Module)]
  public static partial class ErrorBookings
  {
    /// <summary>
    /// Module-level value that returns ErrorFragment from the ErrorBookings class in the d.l
    /// namespace; the getter reads that member on every access rather than storing it here.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    internal static NodeRenderFragment errorHooksHead
    {
      get
      {
        return global::d.l.Client.Logistics.SmartBooker.ErrorBookings.ErrorBookings.ErrorFragment;
      }
    }

    /// <summary>
    /// Typed as a builder for a DIComponent that injects only IComponentHook, the same component
    /// type DiComponentBuilder opens; its value is ErrorHookComponent from the d.l ErrorBookings
    /// class.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    internal static ComponentWithChildBuilder<DIComponent<IComponentHook>>
      HookComponentBuilder
    {
      get
      {
        return global::d.l.Client.Logistics.SmartBooker.ErrorBookings.ErrorBookings.ErrorHookComponent;
      }
    }

    /// <summary>
    /// The only public member of this module, and the fragment callers embed to show the widget; it
    /// resolves to ErrorListFragment in the d.l ErrorBookings class.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static NodeRenderFragment errorBookings
    {
      get
      {
        return global::d.l.Client.Logistics.SmartBooker.ErrorBookings.ErrorBookings.ErrorListFragment;
      }
    }

    /// <summary>
    /// Builder for a DIComponent that injects the hook, share store and dialog service together,
    /// matching the tuple ShareDialogTaskRenderer takes; resolves to ErrorDialogComponent in the
    /// d.l ErrorBookings class.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    internal static ComponentWithChildBuilder<
      DIComponent<Tuple<IComponentHook, IShareStore, IDialogService>>>
      HookShareDialogBuilder
    {
      get
      {
        return global::d.l.Client.Logistics.SmartBooker.ErrorBookings.ErrorBookings.ErrorDialogComponent;
      }
    }

    /// <summary>
    /// Produces a column header for Table.WithColumns: a MudTh whose text is looked up with the key
    /// x each time the header renders, so a changed translator shows up on the next render.
    /// </summary>
    internal static NodeRenderFragment TranslatedHeader(I18n.I18n i18n, string x)
    {
      return new NodeRenderFragment(new HeaderCellFragment(i18n, x).Invoke);
    }

    /// <summary>
    /// Returns a function that turns one value into a MudTd cell. isMain goes into MainFlagHolder,
    /// whose Invoke supplies the cell's attributes, and ValueToStringFragment prints the value.
    /// Each column mapper below calls this once per row with that row's main flag.
    /// </summary>
    internal static
      FSharpFunc<T, NodeRenderFragment> MainCellRendererFactory<T>(bool isMain)
    {
      return new CellRendererFactory<T>(isMain);
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class KeySetterFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Key;

      public KeySetterFragment(string key)
      {
        this.Key = key;
      }

      internal int Invoke(
        IComponent comp, RenderTreeBuilder builder, int index)
      {
        // SetKey adds no attribute frame and uses no sequence number, so the incoming index is
        // returned unchanged and the next attribute reuses it.
        builder.SetKey(((object)(Key)));
        return index;
      }
    }

    /// <summary>
    /// Adds Severity.Error as a single attribute and uses exactly one sequence number; called with
    /// 4, it writes at 4 and returns 5.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal static class SeverityAttrFragment
    {
      internal static int Invoke(
        IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Severity", ((object)(Severity.Error)));
        return index + 1;
      }
    }

    /// <summary>
    /// Writes a fixed string as a text frame at the given sequence number and returns the next one.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class TextContentFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Text;

      public TextContentFragment(string text)
      {
        this.Text = text;
      }

      internal int Invoke(
        IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, Text);
        return index + 1;
      }
    }

    /// <summary>
    /// Adapts a NodeRenderFragment to Blazor's RenderFragment delegate so that it can be passed as
    /// ChildContent. Child content is rendered by the receiving component in its own tree, so
    /// numbering starts again at 0 and the returned index is dropped.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class BodyRunner
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public BodyRunner(NodeRenderFragment fragment, IComponent comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        fragment.Invoke(comp, tb, 0);
      }
    }

    /// <summary>
    /// Opens a MudAlert, lets attrs add its attributes, then attaches childFragment as
    /// ChildContent. The component takes index, the attributes start at index + 1, ChildContent
    /// takes the number attrs returns, and the result is one past that. With index 5 and one
    /// attribute this is 5, 6 and 7, returning 8.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class AlertWithChildFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment attrs;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment childFragment;

      public AlertWithChildFragment(AttrRenderFragment attrs, NodeRenderFragment childFragment)
      {
        this.attrs = attrs;
        this.childFragment = childFragment;
      }

      internal int Invoke(
        IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudAlert>(index);

        int next = attrs.Invoke(comp, builder, index + 1);

        // BodyRunner captures comp, so the child fragment runs with the same owning component when
        // MudAlert renders its content.
        builder.AddAttribute(next, "ChildContent",
          new RenderFragment(new BodyRunner(childFragment, comp).Invoke));

        builder.CloseComponent();
        return next + 1;
      }
    }

    /// <summary>
    /// A fragment that writes nothing and returns i unchanged; it fills a NodeRenderFragment slot
    /// where no output is wanted.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal static class IdentityFragment
    {
      internal static int Invoke(
        IComponent comp, RenderTreeBuilder builder, int i)
      {
        return i;
      }
    }

    [Serializable]
    internal sealed partial class HookLoadingMapper
      : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
    {
      /// <summary>
      /// The hook and translator kept for mapping the hook's HasSites flag to a fragment;
      /// I18nAlertMapper binds that flag through this class.
      /// </summary>
      public IComponentHook hook;

      public I18n.I18n i18n;

      [DebuggerNonUserCode]
      internal HookLoadingMapper(IComponentHook hook, I18n.I18n i18n)
      {
        this.hook = hook;
        this.i18n = i18n;
      }
    }

    /// <summary>
    /// Same no-op as IdentityFragment: nothing is written and the sequence number passes through
    /// unchanged.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal static class IdentityNodeFragment
    {
      internal static int Invoke(
        IComponent comp, RenderTreeBuilder builder, int i)
      {
        return i;
      }
    }

    /// <summary>
    /// Shared attribute set for a small, filled, primary MudButton with an inline-block style. It
    /// uses four sequence numbers: called with 3 it writes style at 3, Variant at 4, Color at 5 and
    /// Size at 6, and returns 7.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal static class ButtonStyleFragment
    {
      internal static int Invoke(
        IComponent comp, RenderTreeBuilder builder, int index)
      {
        int variantIndex, colorIndex, sizeIndex;

        // The StringBuilder comes from Fun.Blazor's shared pool. The finally block returns it even
        // if building the string or adding the attribute throws, so a failure does not take
        // builders out of the pool.
        var stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();

        try
        {
          var str =
              stringBuilder.Append("display").Append(": ").Append("inline-block").Append("; ").ToString();

          builder.AddAttribute(index, "style", str);
        }
        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
        }

        variantIndex = index + 1;
        builder.AddAttribute(variantIndex, "Variant", ((object)(Variant.Filled)));
        colorIndex = variantIndex + 1;
        builder.AddAttribute(colorIndex, "Color", ((object)(Color.Primary)));
        sizeIndex = colorIndex + 1;
        builder.AddAttribute(sizeIndex, "Size", ((object)(Size.Small)));
        return sizeIndex + 1;
      }
    }

    /// <summary>
    /// Renders a span with a 10px right margin that holds the translated AnalysisNotCompleted text
    /// for loadedCount. The span takes index, the style index + 1 and the text index + 2, and index
    /// + 3 is returned after the span closes.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class AnalysisCountFragment
    {
      public I18n.I18n i18n;

      public int loadedCount;

      public AnalysisCountFragment(I18n.I18n i18n, int loadedCount)
      {
        this.i18n = i18n;
        this.loadedCount = loadedCount;
      }

      internal int Invoke(
        IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index,
          ((IElementBuilder)(Fun.Blazor.DslElements_generated.span)).Name);

        int styleIndex, i;

        styleIndex = index + 1;
        var stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();

        try
        {
          // Produces "margin-right: 10px; ". Each property is written as name, colon, value and a
          // trailing semicolon, the same pattern as the other inline styles here.
          var str =
              stringBuilder.Append("margin-right").Append(": ").Append(10).Append("px; ").ToString();

          builder.AddAttribute(styleIndex, "style", str);
        }
        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
        }

        i = styleIndex + 1;

        // loadedCount is handed to i18n.tran together with the key, so the translation entry
        // controls how the number appears in the text.
        var tran =
              i18n.tran("Widgets.ErrorBookings.AnalysisNotCompleted", loadedCount);

        builder.AddContent(i, tran);

        // styleIndex is reused to hold the next free number; CloseElement uses no sequence number.
        styleIndex = i + 1;
        builder.CloseElement();
        return styleIndex;
      }
    }

    /// <summary>
    /// Turns a count into a constant adaptive fragment. It is used through AValModule.bind, so each
    /// change of the count replaces the inner value with a new AnalysisCountFragment that carries
    /// the new number.
    /// </summary>
    [Serializable]
    internal sealed class LoadedCountMapper
      : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>>
    {
      public I18n.I18n i18n;

      [DebuggerNonUserCode]
      internal LoadedCountMapper(I18n.I18n i18n)
      {
        this.i18n = i18n;
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(
        int loadedCount)
      {
        return
          AValModule.constant(new
            NodeRenderFragment(new AnalysisCountFragment(i18n, loadedCount).Invoke));
      }
    }

    /// <summary>
    /// Counts the briefs list. SeqModule.Length walks the whole F# list, and an empty list gives 0,
    /// which is passed on to the count text.
    /// </summary>
    [Serializable]
    internal sealed class ListLengthSelector
      : FSharpFunc<FSharpList<TransactionHistoryBrief>, int>
    {
      [DebuggerNonUserCode]
      internal ListLengthSelector() { }

      public override int Invoke(FSharpList<TransactionHistoryBrief> source)
      {
        return SeqModule.Length(source);
      }

      /// <summary>
      /// One shared instance. The class has no fields, so a single object can serve every call.
      /// </summary>
      internal static readonly ListLengthSelector LengthSelectorInstance =
        new ListLengthSelector();
    }

    /// <summary>
    /// Label for the analysis button when no cancellation source exists. The key is translated on
    /// each render.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class AnalysisAllLabel
    {
      public I18n.I18n i18n;

      public AnalysisAllLabel(I18n.I18n i18n)
      {
        this.i18n = i18n;
      }

      internal int Invoke(
        IComponent c, RenderTreeBuilder b, int i)
      {
        var tran = i18n.tran("Widgets.ErrorBookings.AnalysisAll");
        b.AddContent(i, tran);
        return i + 1;
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed partial class CancelHandlerState
    {
      /// <summary>
      /// The hook and the setter for the current cancellation source, kept so that the click
      /// handler built in CancelButtonFragment can use them. The handler is wrapped as a Func
      /// returning Task, so Blazor's event dispatch waits for it.
      /// </summary>
      public IComponentHook hook;

      public
        FSharpFunc<FSharpOption<CancellationTokenSource>, Unit> setCancelToken;

      public CancelHandlerState(
        IComponentHook hook,
        FSharpFunc<FSharpOption<CancellationTokenSource>, Unit> setCancelToken)
      {
        this.hook = hook;
        this.setCancelToken = setCancelToken;
      }
    }

    /// <summary>
    /// Applies the shared button attributes and then binds OnClick to CancelHandlerState.Invoke.
    /// The callback is created with comp as its receiver, so Blazor sends the event through that
    /// component. Returns one past the OnClick number.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class CancelButtonFragment
    {
      public IComponentHook hook;

      public
        FSharpFunc<FSharpOption<CancellationTokenSource>, Unit> setCancelToken;

      public AttrRenderFragment btnAttrs;

      public CancelButtonFragment(
        IComponentHook hook,
        FSharpFunc<FSharpOption<CancellationTokenSource>,
          Unit> setCancelToken, AttrRenderFragment btnAttrs)
      {
        this.hook = hook;
        this.setCancelToken = setCancelToken;
        this.btnAttrs = btnAttrs;
      }

      internal int Invoke(
        IComponent comp, RenderTreeBuilder builder, int index)
      {
        // btnAttrs runs first, starting at index, and OnClick takes the number it returns. If
        // btnAttrs were ButtonStyleFragment started at 1, it would return 5, OnClick would go at
        // 5, and 6 would be returned.
        int next = btnAttrs.Invoke(comp, builder, index);

        builder.AddAttribute<MouseEventArgs>(next, "OnClick",
          EventCallback.Factory.Create<MouseEventArgs>(comp,
            new Func<MouseEventArgs, Task>(new
              CancelHandlerState(hook, setCancelToken).Invoke)));
        return next + 1;
      }
    }

    /// <summary>
    /// Same adapter as BodyRunner: runs the child fragment from sequence 0 with the captured owner.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class ChildContentRunner
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment childFragment;

      public ChildContentRunner(
        IComponent comp, NodeRenderFragment childFragment)
      {
        this.comp = comp;
        this.childFragment = childFragment;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        childFragment.Invoke(comp, tb, 0);
      }
    }

    /// <summary>
    /// Button text while a run can be cancelled, taken from the shared Common.BtnCancel key.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class CancelLabel
    {
      public I18n.I18n i18n;

      public CancelLabel(I18n.I18n i18n)
      {
        this.i18n = i18n;
      }

      internal int Invoke(
        IComponent c, RenderTreeBuilder b, int i)
      {
        var tran = i18n.tran("Common.BtnCancel");
        b.AddContent(i, tran);
        return i + 1;
      }
    }

    /// <summary>
    /// Click handler that requests cancellation on the captured source. It only calls Cancel; the
    /// source is neither replaced nor cleared here.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class CancelTokenHandler
    {
      public CancellationTokenSource tokenSource;

      public CancelTokenHandler(CancellationTokenSource tokenSource)
      {
        this.tokenSource = tokenSource;
      }

      internal void Invoke(MouseEventArgs args)
      {
        tokenSource.Cancel();
      }
    }

    /// <summary>
    /// Counterpart of CancelButtonFragment for when a source exists. It uses the same attributes,
    /// but OnClick is a synchronous Action that cancels that source. It uses one sequence number
    /// after the attributes.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class CancelButtonWithToken
    {
      public AttrRenderFragment btnAttrs;

      public CancellationTokenSource tokenSource;

      public CancelButtonWithToken(AttrRenderFragment btnAttrs, CancellationTokenSource tokenSource)
      {
        this.btnAttrs = btnAttrs;
        this.tokenSource = tokenSource;
      }

      internal int Invoke(
        IComponent comp, RenderTreeBuilder builder, int index)
      {
        int next = btnAttrs.Invoke(comp, builder, index);

        builder.AddAttribute<MouseEventArgs>(next, "OnClick",
          EventCallback.Factory.Create<MouseEventArgs>(comp,
            new Action<MouseEventArgs>(new
              CancelTokenHandler(tokenSource).Invoke)));
        return next + 1;
      }
    }

    /// <summary>
    /// Another ChildContent adapter, used for the cancel button's label; it runs from sequence 0
    /// with the captured owner.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class LoadingChildRunner
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment childFragment;

      public LoadingChildRunner(
        IComponent comp, NodeRenderFragment childFragment)
      {
        this.comp = comp;
        this.childFragment = childFragment;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        childFragment.Invoke(comp, tb, 0);
      }
    }

    /// <summary>
    /// Chooses one of two MudButtons based on tokenSource and wraps the choice in a region.
    /// Sequence numbers inside a region are local, which is why both branches use 0 and 1. The
    /// caller sees only one number used, because sequence + 1 is returned whichever branch runs.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class CancelRegionRenderer
    {
      public IComponentHook hook;

      public I18n.I18n i18n;

      public FSharpOption<CancellationTokenSource> tokenSource;

      public
        FSharpFunc<FSharpOption<CancellationTokenSource>, Unit> setCancelToken;

      public AttrRenderFragment btnAttrs;

      public CancelRegionRenderer(
        IComponentHook hook, I18n.I18n i18n,
        FSharpOption<CancellationTokenSource> tokenSource,
        FSharpFunc<FSharpOption<CancellationTokenSource>,
          Unit> setCancelToken, AttrRenderFragment btnAttrs)
      {
        this.hook = hook;
        this.i18n = i18n;
        this.tokenSource = tokenSource;
        this.setCancelToken = setCancelToken;
        this.btnAttrs = btnAttrs;
      }

      internal int Invoke(
        IComponent comp, RenderTreeBuilder builder, int sequence)
      {
        builder.OpenRegion(sequence);

        NodeRenderFragment btnChildFragment;
        AttrRenderFragment btnFragment;
        int next;
        // An F# None option is null, so this branch means there is no cancellation source. The
        // button shows AnalysisAll, and clicking it runs CancelHandlerState with the hook and the
        // setter.
        if(tokenSource is null)
        {
          btnChildFragment =
            new NodeRenderFragment(new AnalysisAllLabel(i18n).Invoke);

          btnFragment =
            new AttrRenderFragment(new
              CancelButtonFragment(hook, setCancelToken, btnAttrs).Invoke);

          // Both branches open MudButton at the same local number 0. When a source appears or goes
          // away, the diff finds a MudButton in the same slot and updates its attributes and
          // content.
          builder.OpenComponent<MudButton>(0);

          next = btnFragment.Invoke(comp, builder, 1);

          builder.AddAttribute(next, "ChildContent",
            new RenderFragment(new
              ChildContentRunner(comp, btnChildFragment).Invoke));

          builder.CloseComponent();
        }
        else
        {
          // A source exists: the button shows Common.BtnCancel, and clicking it cancels exactly
          // this captured source.
          var source = tokenSource.Value;

          btnChildFragment =
            new NodeRenderFragment(new CancelLabel(i18n).Invoke);

          btnFragment =
            new AttrRenderFragment(new CancelButtonWithToken(btnAttrs, source).Invoke);

          builder.OpenComponent<MudButton>(0);
          next = btnFragment.Invoke(comp, builder, 1);

          builder.AddAttribute(next, "ChildContent",
            new RenderFragment(new LoadingChildRunner(comp, btnChildFragment).Invoke));

          builder.CloseComponent();
        }

        builder.CloseRegion();
        return sequence + 1;
      }
    }

    /// <summary>
    /// Renders a list of fragments by passing the list and the current index to
    /// LoadingFragments.Sequence and returning what that call returns.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class RendersHolder
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IEnumerable<NodeRenderFragment> renders;

      public RendersHolder(IEnumerable<NodeRenderFragment> renders)
      {
        this.renders = renders;
      }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LanriNor.Client.Logistics.LoadingFragments.Sequence(renders, comp, builder, index);
    }

    /// <summary>
    /// ChildContent adapter that receives the owner as an option. DefaultArg replaces None with
    /// null, so the fragment would then run with a null component.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class OptionalComponentRunner
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public OptionalComponentRunner(
        NodeRenderFragment fragment, FSharpOption<IComponent> comp)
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
    /// Warning MudAlert whose content is two pieces in order: text bound to the length of the
    /// briefs cache, then the analysis/cancel button region. The alert takes index, Severity index
    /// + 1 and ChildContent index + 2, and index + 3 is returned.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class AlertListRenderer
    {
      public IComponentHook hook;

      public I18n.I18n i18n;

      public FSharpOption<CancellationTokenSource> tokenSource;

      public
        FSharpFunc<FSharpOption<CancellationTokenSource>, Unit> setCancelToken;

      public AttrRenderFragment btnAttrs;

      public AlertListRenderer(
        IComponentHook hook, I18n.I18n i18n,
        FSharpOption<CancellationTokenSource> tokenSource,
        FSharpFunc<FSharpOption<CancellationTokenSource>,
          Unit> setCancelToken, AttrRenderFragment btnAttrs)
      {
        this.hook = hook;
        this.i18n = i18n;
        this.tokenSource = tokenSource;
        this.setCancelToken = setCancelToken;
        this.btnAttrs = btnAttrs;
      }

      internal int Invoke(
        IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudAlert>(index);

        int severityIndex = index + 1;

        var countMapper = new LoadedCountMapper(i18n);

        var briefs = Hooks.CreateBriefsCacheState(hook);

        // The pipeline maps the list to its length, binds the length to a constant fragment
        // through LoadedCountMapper, and uses adapt.Run to get a fragment that re-renders on
        // change. Nothing is written to the builder while this list is built, so Severity can
        // still follow OpenComponent directly.
        IEnumerable<NodeRenderFragment> renders =
              FSharpList<NodeRenderFragment>.Cons(
                DslAdaptive.adapt.Run(
                  AValModule.bind<int, NodeRenderFragment>(countMapper,
                    AValModule.map<FSharpList<TransactionHistoryBrief>, int>(
                      ListLengthSelector.LengthSelectorInstance, briefs))),
                FSharpList<NodeRenderFragment>.Cons(new
                  NodeRenderFragment(new
                    CancelRegionRenderer(hook, i18n,
                    tokenSource, setCancelToken,
                    btnAttrs).Invoke),
                  FSharpList<NodeRenderFragment>.Empty));

        var fragment =
              new NodeRenderFragment(new RendersHolder(renders).Invoke);

        builder.AddAttribute(severityIndex, "Severity",
          ((object)(Severity.Warning)));
        int childIndex = severityIndex + 1;

        // Wrapped in Some, so the child content runs with this alert's owner rather than null.
        var someComp = FSharpOption<IComponent>.Some(comp);

        builder.AddAttribute(childIndex, "ChildContent",
          (object)new RenderFragment(new OptionalComponentRunner(fragment, someComp).Invoke));

        int result = childIndex + 1;
        builder.CloseComponent();
        return result;
      }
    }

    /// <summary>
    /// Same as RendersHolder: the node list and index go to LoadingFragments.Sequence, and its
    /// result is returned.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class NodesHolder
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IEnumerable<NodeRenderFragment> nodes;

      public NodesHolder(IEnumerable<NodeRenderFragment> nodes)
      {
        this.nodes = nodes;
      }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LanriNor.Client.Logistics.LoadingFragments.Sequence(nodes, comp, builder, index);
    }

    [Serializable]
    internal sealed partial class HookTupleMapper
      : FSharpFunc<
        Tuple<FSharpOption<CancellationTokenSource>,
          FSharpFunc<FSharpOption<CancellationTokenSource>, Unit>>,
        IAdaptiveValue<NodeRenderFragment>>
    {
      /// <summary>
      /// Hook and translator kept for a mapper whose input is the (current source, setter) pair,
      /// the same shape TokenSetterPair produces.
      /// </summary>
      public IComponentHook hook;

      public I18n.I18n i18n;

      [DebuggerNonUserCode]
      internal HookTupleMapper(IComponentHook hook, I18n.I18n i18n)
      {
        this.hook = hook;
        this.i18n = i18n;
      }
    }

    [Serializable]
    internal sealed partial class TokenSetAction
      : FSharpFunc<Unit, Unit>
    {
      /// <summary>
      /// The cell that holds the current cancellation source. Invoke stores NewValue into it, and
      /// TokenSetter runs it inside a transaction.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ChangeableValue<FSharpOption<CancellationTokenSource>> tokenCell;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<CancellationTokenSource> NewValue;

      /// <summary>
      /// Returns null because F# represents unit as null.
      /// </summary>
      public override Unit Invoke(Unit unitVar0)
      {
        tokenCell.Value = NewValue;
        return null;
      }
    }

    /// <summary>
    /// Setter function for the cancellation-source cell. Each call opens a transaction with
    /// TransactionModule.transact, stores x, and dependants see the change when the transaction
    /// ends. Passing None stores an empty source.
    /// </summary>
    [Serializable]
    internal sealed class TokenSetter
      : FSharpFunc<FSharpOption<CancellationTokenSource>, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ChangeableValue<FSharpOption<CancellationTokenSource>>
        tokenCell;

      public override Unit Invoke(FSharpOption<CancellationTokenSource> x)
      {
        return
          TransactionModule.transact<Unit>(new
            TokenSetAction(tokenCell, x));
      }
    }

    /// <summary>
    /// Applied to a source value, returns a (value, setter) tuple in the style of a state hook. The
    /// setter is fixed at construction, so every tuple from one instance shares the same setter
    /// object.
    /// </summary>
    [Serializable]
    internal sealed class TokenSetterPair
      : FSharpFunc<FSharpOption<CancellationTokenSource>,
        Tuple<FSharpOption<CancellationTokenSource>,
          FSharpFunc<FSharpOption<CancellationTokenSource>, Unit>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<FSharpOption<CancellationTokenSource>, Unit>
        setValue;

      [DebuggerNonUserCode]
      internal TokenSetterPair(
        FSharpFunc<FSharpOption<CancellationTokenSource>,
          Unit> setValue)
      {
        this.setValue = setValue;
      }

      public override
        Tuple<FSharpOption<CancellationTokenSource>,
          FSharpFunc<FSharpOption<CancellationTokenSource>, Unit>> Invoke(
          FSharpOption<CancellationTokenSource> x)
      {
        return new
          Tuple<FSharpOption<CancellationTokenSource>,
            FSharpFunc<FSharpOption<CancellationTokenSource>,
              Unit>>(x, setValue);
      }
    }

    [Serializable]
    internal sealed partial class HookCompletedMapper
      : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
    {
      /// <summary>
      /// Hook and translator kept for mapping the hook's IsAnalysisCompleted flag to a fragment;
      /// I18nAlertMapper binds that flag through this class.
      /// </summary>
      public IComponentHook hook;

      public I18n.I18n i18n;

      [DebuggerNonUserCode]
      internal HookCompletedMapper(IComponentHook hook, I18n.I18n i18n)
      {
        this.hook = hook;
        this.i18n = i18n;
      }
    }

    /// <summary>
    /// Renders the captured fragments in order through LoadingFragments.Sequence, starting at the
    /// given index.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class NodeListHolder
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IEnumerable<NodeRenderFragment> nodes;

      public NodeListHolder(IEnumerable<NodeRenderFragment> nodes)
      {
        this.nodes = nodes;
      }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LanriNor.Client.Logistics.LoadingFragments.Sequence(nodes, comp, builder, index);
    }

    /// <summary>
    /// For the current translator, builds two adaptive fragments: one driven by HasSites through
    /// HookLoadingMapper, one by IsAnalysisCompleted through HookCompletedMapper. They are returned
    /// as a constant two-item list fragment. Because this mapper is bound to the translator, a
    /// language change rebuilds both; flag changes are handled inside their own adapt.Run fragments
    /// without rebuilding the list.
    /// </summary>
    [Serializable]
    internal sealed class I18nAlertMapper
      : FSharpFunc<I18n.I18n, IAdaptiveValue<NodeRenderFragment>>
    {
      public IComponentHook hook;

      [DebuggerNonUserCode]
      internal I18nAlertMapper(IComponentHook hook)
      {
        this.hook = hook;
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(I18n.I18n i18n)
      {
        var hasSitesFragment =
              DslAdaptive.adapt.Run(AValModule.bind<bool, NodeRenderFragment>(new
                HookLoadingMapper(hook, i18n),
                LanriNor.Client.Logistics.SmartBooker.Hooks.HasSites(hook)));

        var allCompletedFragment =
              DslAdaptive.adapt.Run(AValModule.bind<bool, NodeRenderFragment>(new
                HookCompletedMapper(hook, i18n),
                Hooks.IsAnalysisCompleted(hook)));

        // List order is render order: the HasSites fragment first, the completion fragment second.
        IEnumerable<NodeRenderFragment> contents =
              FSharpList<NodeRenderFragment>.Cons(hasSitesFragment,
                FSharpList<NodeRenderFragment>.Cons(allCompletedFragment,
                  FSharpList<NodeRenderFragment>.Empty));

        var fragment =
              new NodeRenderFragment(new NodeListHolder(contents).Invoke);

        return AValModule.constant(fragment);
      }
    }

    /// <summary>
    /// RenderFn for the hook-only DIComponent. It gets the share store through the hook, takes the
    /// store's adaptive translator and binds it through I18nAlertMapper. The fragment is ready at
    /// once, so Task.FromResult wraps it and nothing is awaited.
    /// </summary>
    [Serializable]
    internal sealed class HookTaskRenderer
      : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
    {
      [DebuggerNonUserCode]
      internal HookTaskRenderer() { }

      public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
      {
        var shareStore = LanriNor.Client.Share.Hooks.GetShareStore(hook);

        var i18n = LanriNor.Client.Share.ShareStore.GetI18n(shareStore);

        var fragment =
              DslAdaptive.adapt.Run(AValModule.bind<I18n.I18n, NodeRenderFragment>(new
                I18nAlertMapper(hook), i18n));

        return Task.FromResult(fragment);
      }

      /// <summary>
      /// One shared instance with no state, passed as RenderFn by DiComponentBuilder.
      /// </summary>
      internal static readonly HookTaskRenderer HookTaskRendererInstance =
        new HookTaskRenderer();
    }

    /// <summary>
    /// Opens a DIComponent&lt;IComponentHook&gt; with RenderFn set to HookTaskRenderer and IsStatic
    /// false. The component takes index; the key uses no number, so RenderFn goes at index + 1 and
    /// IsStatic at index + 2, and index + 3 is returned.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal static class DiComponentBuilder
    {
      internal static int Invoke(
        IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<DIComponent<IComponentHook>>(index);

        int keyIndex = index + 1;
        // The key is "DIComponent-" followed by a new GUID made on every call, so each invocation
        // gives the component a different key. Blazor treats a changed key as a different
        // component and creates a new instance for it.
        var keyFragment =
          new AttrRenderFragment(new KeySetterFragment(
            string.Concat("DIComponent-",
              Guid.NewGuid().ToString())).Invoke);
        int i = keyFragment.Invoke(comp, builder, keyIndex);
        builder.AddAttribute(i, "RenderFn",
          ((object)(HookTaskRenderer.HookTaskRendererInstance)));

        int staticIndex = i + 1;

        builder.AddAttribute(staticIndex,
          "IsStatic", ((object)(false)));

        int result = staticIndex + 1;
        builder.CloseComponent();
        return result;
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class KeySetter
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Key;

      public KeySetter(string key)
      {
        this.Key = key;
      }

      internal int Invoke(
        IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.SetKey(((object)(Key)));
        return index;
      }
    }

    /// <summary>
    /// Callback for changes of the AreUsersLoaded flag. A true value returns at once. For false,
    /// LoadErrorBookings starts only when the error-bookings state holds no data (neither Loaded
    /// nor Reloading) and no load is running.
    /// </summary>
    [Serializable]
    internal sealed class LoadingCheckAction
      : FSharpFunc<bool, Unit>
    {
      public IComponentHook hook;

      [DebuggerNonUserCode]
      internal LoadingCheckAction(IComponentHook hook)
      {
        this.hook = hook;
      }

      public override Unit Invoke(bool x)
      {
        if(x)
        {
          return null;
        }

        // Take the current list if the state already has one: Reloading and Loaded both keep their
        // data in Item, and any other state gives None (null).
        var state = Hooks.CreateErrorBookingsState(hook).Value;

        FSharpOption<FSharpList<TransactHistoryBundle>> loadedItems;

        switch (state)
        {
          case LoadingState<FSharpList<TransactHistoryBundle>>.
                 Reloading reloading:
            loadedItems = FSharpOption<FSharpList<TransactHistoryBundle>>.Some(reloading.Item);
            break;
          case LoadingState<FSharpList<TransactHistoryBundle>>.
                 Loaded loaded:
            loadedItems = FSharpOption<FSharpList<TransactHistoryBundle>>.Some(loaded.Item);
            break;
          default:
            loadedItems = null;
            break;
        }

        if(loadedItems is null)
        {
          // The state is read again here instead of reusing the first read. A load starts only
          // when the state is neither Loading nor Reloading, so a request already in progress is
          // not started a second time.
          var current = Hooks.CreateErrorBookingsState(hook).Value;
          bool isLoading = current.IsLoading || current.IsReloading;

          if(!isLoading)
          {
            // The task is not awaited. The callback returns while the load continues, and the
            // outcome of the load stays with that task.
            Task<Unit> task = Hooks.LoadErrorBookings(hook);
            return null;
          }
        }

        return null;
      }
    }

    /// <summary>
    /// Empties the briefs cache and resets the filter to page 1, page size 10 and total count 0;
    /// the constructor order page, pageSize, totalCount is the one PageChangeHandler uses. It
    /// assigns the cells directly, and ResetAndReloadAction runs it inside transact.
    /// </summary>
    [Serializable]
    internal sealed class ResetFilterAction
      : FSharpFunc<Unit, Unit>
    {
      public IComponentHook hook;

      [DebuggerNonUserCode]
      internal ResetFilterAction(IComponentHook hook)
      {
        this.hook = hook;
      }

      public override Unit Invoke(Unit _)
      {
        Hooks.CreateBriefsCacheState(hook).Value =
          FSharpList<TransactionHistoryBrief>.Empty;

        Hooks.CreateFilterState(hook).Value =
          new ErrorBookingFilter(1, 10, 0);

        return null;
      }
    }

    /// <summary>
    /// Refresh action. The reset runs first as one transaction, so both cells change together.
    /// LoadErrorBookings then starts, without being awaited, after the cells already hold page 1
    /// and an empty cache.
    /// </summary>
    [Serializable]
    internal sealed class ResetAndReloadAction
      : FSharpFunc<Unit, Unit>
    {
      public IComponentHook hook;

      [DebuggerNonUserCode]
      internal ResetAndReloadAction(IComponentHook hook)
      {
        this.hook = hook;
      }

      public override Unit Invoke(Unit _)
      {
        TransactionModule.transact<Unit>(new ResetFilterAction(hook));
        Task<Unit> task = Hooks.LoadErrorBookings(hook);
        return null;
      }
    }

    /// <summary>
    /// 首次渲染的时候加载数据
    /// </summary>
    [Serializable]
    internal sealed class FirstRenderSubscription
      : FSharpFunc<Unit, Unit>
    {
      public IComponentHook hook;

      [DebuggerNonUserCode]
      internal FirstRenderSubscription(IComponentHook hook)
      {
        this.hook = hook;
      }

      /// <summary>
      /// The steps run in order: WatchValidity starts, LoadingCheckAction is subscribed to
      /// AreUsersLoaded, and ResetAndReloadAction is registered as the focused-widget refresher.
      /// The subscription's IDisposable goes to hook.AddDisposes, so it is released together with
      /// the hook.
      /// </summary>
      public override Unit Invoke(Unit _)
      {
        LanriNor.Client.Logistics.SmartBooker.Hooks.WatchValidity(hook);

        hook.AddDisposes((IEnumerable<IDisposable>)
          FSharpList<IDisposable>.Cons(
            EvaluationCallbackExtensions.AddCallback<bool>(
              LanriNor.Client.Logistics.SmartBooker.Hooks.AreUsersLoaded(hook),
              new LoadingCheckAction(hook)),
            FSharpList<IDisposable>.Empty));

        LanriNor.Client.Components.Hooks.RegisterFocusedWidgetRefresher(hook, new ResetAndReloadAction(hook));
        return null;
      }
    }

    /// <summary>
    /// ChildContent that writes the translation for TranslationKey. The key is looked up on every
    /// render, at sequence 0 because child content numbers start fresh.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class TranslatedTextFragment
    {
      public I18n.I18n i18n;

      public string TranslationKey;

      public TranslatedTextFragment(I18n.I18n i18n, string translationKey)
      {
        this.i18n = i18n;
        this.TranslationKey = translationKey;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        var tran = i18n.tran(TranslationKey);
        tb.AddContent(0, tran);
      }
    }

    /// <summary>
    /// 表列
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class HeaderCellFragment
    {
      public I18n.I18n i18n;

      public string TranslationKey;

      public HeaderCellFragment(I18n.I18n i18n, string translationKey)
      {
        this.i18n = i18n;
        this.TranslationKey = translationKey;
      }

      /// <summary>
      /// Opens a MudTh at index, puts the translated text as ChildContent at index + 1, and returns
      /// index + 2. Index 0 gives MudTh at 0, ChildContent at 1 and a result of 2.
      /// </summary>
      internal int Invoke(
        IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudTh>(index);
        builder.AddAttribute(index + 1,
          "ChildContent",
          new RenderFragment(new TranslatedTextFragment(i18n, TranslationKey).Invoke));

        builder.CloseComponent();
        return index + 2;
      }
    }

    /// <summary>
    /// Returns the StringBuilder it receives, unchanged.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal static class StringBuilderIdentity
    {
      internal static StringBuilder Invoke(StringBuilder sb)
      {
        return sb;
      }
    }

    /// <summary>
    /// Also returns its StringBuilder unchanged, with the same behaviour as StringBuilderIdentity.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal static class StringBuilderPassThrough
    {
      internal static StringBuilder Invoke(StringBuilder sb)
      {
        return sb;
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed partial class MainFlagHolder
    {
      /// <summary>
      /// Carries the main-row flag from MainCellRendererFactory. Its Invoke serves as the attribute
      /// fragment of every MudTd cell, so any difference between main and associated rows comes
      /// through it.
      /// </summary>
      public bool isMain;

      public MainFlagHolder(bool isMain)
      {
        this.isMain = isMain;
      }
    }

    /// <summary>
    /// Prints one value as text inside a span. The span takes i and the text i + 1, and i + 2 is
    /// returned after the span closes.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class ValueToStringFragment<T>
    {
      public T Value;

      public ValueToStringFragment(T value)
      {
        this.Value = value;
      }

      internal int Invoke(
        IComponent c, RenderTreeBuilder b, int i)
      {
        b.OpenElement(i,
          ((IElementBuilder)(Fun.Blazor.DslElements_generated.span)).Name);

        int contentIndex = i + 1;

        string str;
        object boxed = Value;

        // IFormattable values such as numbers and dates are printed with the invariant culture, so
        // 1234.5 shows as "1234.5" whatever the user's culture. A string is not IFormattable and
        // goes to the ToString branch.
        if(boxed is IFormattable formattable)
        {
          string text = formattable.ToString(null,
            CultureInfo.InvariantCulture);

          // A null result from ToString becomes an empty string, and so does a null value below,
          // so the cell never gets null text.
          str = text is null ? "" : text;
        }
        else if(boxed is null)
        {
          str = "";
        }
        else
        {
          string text2 = Value.ToString();

          str = text2 is null ? "" : text2;
        }

        b.AddContent(contentIndex, str);
        int result = contentIndex + 1;
        b.CloseElement();
        return result;
      }
    }

    /// <summary>
    /// ChildContent adapter for table cells: runs the cell's content from sequence 0 with the
    /// captured owner.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class CellChildRunner
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment childFragment;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public CellChildRunner(NodeRenderFragment childFragment, IComponent comp)
      {
        this.childFragment = childFragment;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        childFragment.Invoke(comp, tb, 0);
      }
    }

    /// <summary>
    /// MudTd version of AlertWithChildFragment. The cell takes index, the attributes start at index
    /// + 1, ChildContent takes the number they return, and the result is one past that.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class CellComponentFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment attrs;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment childFragment;

      public CellComponentFragment(AttrRenderFragment attrs, NodeRenderFragment childFragment)
      {
        this.attrs = attrs;
        this.childFragment = childFragment;
      }

      internal int Invoke(
        IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudTd>(index);

        int next = attrs.Invoke(comp, builder, index + 1);

        builder.AddAttribute(next, "ChildContent",
          new RenderFragment(new CellChildRunner(childFragment, comp).Invoke));

        builder.CloseComponent();
        return next + 1;
      }
    }

    /// <summary>
    /// The function that MainCellRendererFactory returns. Each call allocates new closures for a
    /// single cell, combining the MainFlagHolder attributes with the value's text.
    /// </summary>
    [Serializable]
    internal sealed class CellRendererFactory<T>
      : FSharpFunc<T, NodeRenderFragment>
    {
      public bool isMain;

      [DebuggerNonUserCode]
      internal CellRendererFactory(bool isMain)
      {
        this.isMain = isMain;
      }

      public override NodeRenderFragment Invoke(T v)
      {
        var attrs = new AttrRenderFragment(new MainFlagHolder(isMain).Invoke);
        var content = new NodeRenderFragment(new ValueToStringFragment<T>(v).Invoke);
        return new NodeRenderFragment(new CellComponentFragment(attrs, content).Invoke);
      }
    }

    /// <summary>
    /// An empty MudTd at 20% opacity with the table hover colour as background. It has a style
    /// attribute and no child content, uses index and index + 1, and returns index + 2.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal static class HoverRowStyleFragment
    {
      internal static int Invoke(
        IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudTd>(index);

        int styleIndex, i;

        styleIndex = index + 1;
        var stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();

        try
        {
          var str =
              stringBuilder.Append("opacity").Append(": ").Append(0.2).Append("; ").Append("background-color").
              Append(": ").Append("var(--mud-palette-table-hover)"
              ).
              Append("; ").ToString();

          builder.AddAttribute(styleIndex, "style", str);
        }
        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
        }

        i = styleIndex + 1;
        builder.CloseComponent();
        return i;
      }
    }

    /// <summary>
    /// A full-size flex column div that centres Loader.pureLoader on both axes. The div takes
    /// index, the style index + 1, and the loader starts at index + 2. The loader's returned number
    /// is passed back because closing the div uses no number.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal static class CenteredLoaderFragment
    {
      internal static int Invoke(
        IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index,
          ((IElementBuilder)(Fun.Blazor.DslElements_generated.div)).Name);

        int styleIndex, i;

        styleIndex = index + 1;
        var stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();

        try
        {
          var str =
              stringBuilder.Append("height").Append(": ").Append("100%").Append("; ").Append("width").Append(": ").
                Append("100%").Append("; ").Append("display"
                ).Append(": ").Append("flex").
                Append("; ").Append("flex-direction").Append(": ").
                Append("column").Append("; ").Append("align-items").Append(": ").Append("center").
                Append("; ").Append("justify-content").Append(": ").Append("center").Append("; ").
              ToString();

          builder.AddAttribute(styleIndex, "style", str);
        }
        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
        }

        i = styleIndex + 1;
        int result = LanriNor.Client.Share.Loader.pureLoader.Invoke(comp, builder, i);

        builder.CloseElement();
        return result;
      }
    }

    /// <summary>
    /// Tags a history entry as a main row: Some (true, x). The result is always Some, so the only
    /// None rows are the separators HistoryRowsMapper adds.
    /// </summary>
    [Serializable]
    internal sealed class MarkTrueMapper
      : FSharpFunc<HistoryWithPart,
        FSharpOption<Tuple<bool, HistoryWithPart>>>
    {
      [DebuggerNonUserCode]
      internal MarkTrueMapper() { }

      public override
        FSharpOption<Tuple<bool, HistoryWithPart>> Invoke(
          HistoryWithPart x)
      {
        return FSharpOption<Tuple<bool, HistoryWithPart>>.Some(new
          Tuple<bool, HistoryWithPart>(true, x));
      }

      internal static readonly MarkTrueMapper MarkTrueInstance =
        new MarkTrueMapper();
    }

    /// <summary>
    /// Tags a history entry as an associated row: Some (false, x).
    /// </summary>
    [Serializable]
    internal sealed class MarkFalseMapper
      : FSharpFunc<HistoryWithPart,
        FSharpOption<Tuple<bool, HistoryWithPart>>>
    {
      [DebuggerNonUserCode]
      internal MarkFalseMapper() { }

      public override
        FSharpOption<Tuple<bool, HistoryWithPart>> Invoke(
          HistoryWithPart x)
      {
        return FSharpOption<Tuple<bool, HistoryWithPart>>.Some(new
          Tuple<bool, HistoryWithPart>(false, x));
      }

      internal static readonly MarkFalseMapper MarkFalseInstance =
        new MarkFalseMapper();
    }

    /// <summary>
    /// Flattens one bundle into table rows: main items tagged true, then associated items tagged
    /// false, then one None that the cell mappers render as spliterTd. Two main items a and b with
    /// one associated c give Some(true,a), Some(true,b), Some(false,c), None. An empty bundle still
    /// gives one None.
    /// </summary>
    [Serializable]
    internal sealed class HistoryRowsMapper
      : FSharpFunc<TransactHistoryBundle,
        FSharpList<
          FSharpOption<Tuple<bool, HistoryWithPart>>>>
    {
      [DebuggerNonUserCode]
      internal HistoryRowsMapper() { }

      public override
        FSharpList<FSharpOption<Tuple<bool, HistoryWithPart>>>
        Invoke(TransactHistoryBundle x)
      {
        // ListCollector appends in call order, and Close returns the F# list built from those
        // additions.
        var listCollector =
              new ListCollector<FSharpOption<Tuple<bool, HistoryWithPart>>>();

        listCollector.AddMany(
          ((IEnumerable<FSharpOption<Tuple<bool, HistoryWithPart>>>)(
          ListModule.Map(MarkTrueMapper.MarkTrueInstance, x.mainItems))));

        listCollector.AddMany(((
        IEnumerable<FSharpOption<Tuple<bool, HistoryWithPart>>>)(
        ListModule.Map(MarkFalseMapper.MarkFalseInstance, x.associatedItems))));

        listCollector
          .Add((FSharpOption<Tuple<bool, HistoryWithPart>>)null);

        return listCollector.Close();
      }

      internal static readonly HistoryRowsMapper HistoryRowsMapperInstance =
        new HistoryRowsMapper();
    }

    /// <summary>
    /// Attributes for the MudTable: a style that makes it fill a relative box and scroll
    /// vertically, Height 100%, a fixed header, Breakpoint.None, a horizontal scrollbar, and the
    /// row sequence as Items. It uses six numbers: with index 1, style is at 1 and Items at 6, and
    /// 7 is returned.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class TableItemsFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public
        IEnumerable<FSharpOption<Tuple<bool, HistoryWithPart>>> Items;

      public TableItemsFragment(
        IEnumerable<FSharpOption<Tuple<bool, HistoryWithPart>>> items)
      {
        this.Items = items;
      }

      internal int Invoke(
        IComponent comp, RenderTreeBuilder builder, int index)
      {
        int heightIndex, fixedHeaderIndex, breakpointIndex, scrollIndex;

        var stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();

        try
        {
          var str =
              stringBuilder.Append(
                  "flex").Append(": ").Append("1").Append("; ")
              .Append("height").Append(": ").Append("100%").Append("; ").Append("width").
              Append(": ").Append("100%").Append("; ").Append("position").Append(": ").Append("relative").
                Append("; ").Append("overflow-x").Append(": ").Append("hidden").Append("; ").
                Append("overflow-y").Append(": ").Append("auto").Append("; ").Append("overflow-y").
                Append(": ").Append("auto").Append("; ").ToString();

          builder.AddAttribute(index, "style", str);
        }
        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
        }

        heightIndex = index + 1;
        builder.AddAttribute(heightIndex, "Height", "100%");
        fixedHeaderIndex = heightIndex + 1;
        builder.AddAttribute(fixedHeaderIndex, "FixedHeader", true);
        breakpointIndex = fixedHeaderIndex + 1;
        builder.AddAttribute(breakpointIndex, "Breakpoint", ((object)(
              Breakpoint.None)));

        scrollIndex = breakpointIndex + 1;
        builder.AddAttribute(scrollIndex, "HorizontalScrollbar", true);
        int itemsIndex = scrollIndex + 1;
        // Items is passed as the sequence of row options; its element type matches the
        // MudTable<FSharpOption<Tuple<bool, HistoryWithPart>>> that ErrorTableRenderer opens.
        builder.AddAttribute(itemsIndex, "Items", ((object)(Items)));
        return itemsIndex + 1;
      }
    }

    /// <summary>
    /// Decorator: runs the wrapped attributes first, then adds Hover true after them, using one
    /// more number.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class HoverAttrFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public HoverAttrFragment(AttrRenderFragment render)
      {
        this.render = render;
      }

      internal int Invoke(
        IComponent comp, RenderTreeBuilder builder, int index)
      {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Hover", true);
        return next + 1;
      }
    }

    /// <summary>
    /// Same decorator pattern, adding Elevation 0 after the wrapped attributes.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class ElevationAttrFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public ElevationAttrFragment(AttrRenderFragment render)
      {
        this.render = render;
      }

      internal int Invoke(
        IComponent comp, RenderTreeBuilder builder, int index)
      {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Elevation", (object)0);
        return next + 1;
      }
    }

    /// <summary>
    /// Same decorator pattern, adding Dense true after the wrapped attributes.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class DenseAttrFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public DenseAttrFragment(AttrRenderFragment render)
      {
        this.render = render;
      }

      internal int Invoke(
        IComponent comp, RenderTreeBuilder builder, int index)
      {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Dense", true);
        return next + 1;
      }
    }

    /// <summary>
    /// Last decorator in ErrorTableRenderer's chain; adds Loading from the captured flag. The full
    /// attribute order is therefore style to Items, then Hover, Elevation, Dense and Loading.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class LoadingAttrFragment
    {
      public bool isLoading;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public LoadingAttrFragment(bool isLoading, AttrRenderFragment render)
      {
        this.isLoading = isLoading;
        this.render = render;
      }

      internal int Invoke(
        IComponent comp, RenderTreeBuilder builder, int index)
      {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Loading", isLoading);
        return next + 1;
      }
    }

    /// <summary>
    /// Cell for the unit-number column. A None row is a bundle separator and gets the shared
    /// spliterTd. Otherwise the part's unitNumber is printed with the invariant culture, and a row
    /// without a part or without a number shows an empty string. The row's main flag selects the
    /// cell attributes.
    /// </summary>
    [Serializable]
    internal sealed class PartIndexCell
      : FSharpFunc<FSharpOption<Tuple<bool, HistoryWithPart>>,
        NodeRenderFragment>
    {
      public NodeRenderFragment spliterTd;

      [DebuggerNonUserCode]
      internal PartIndexCell(NodeRenderFragment spliterTd)
      {
        this.spliterTd = spliterTd;
      }

      public override NodeRenderFragment Invoke(
        FSharpOption<Tuple<bool, HistoryWithPart>> row)
      {
        if(!(row is null))
        {
          bool item = row.Value.Item1;

          HistoryWithPart item2 =
                            row.Value.Item2;

          var part = item2.part;
          // Example: unitNumber Some 7 prints "7"; a None part or a None unitNumber leaves the
          // option null, which prints "".
          var fSharpOption =
                ((part is null)
                  ? (FSharpOption<int>)(null)
                  : (FSharpOption<int>)(part.Value.unitNumber));

          var fSharpOption2 = ((fSharpOption is null)
                                 ? null
                                 : FSharpOption<string>.Some(
                                     ((IFormattable)(object)(fSharpOption.Value)).ToString(
                                       null, CultureInfo.InvariantCulture)));

          var item3 = ((fSharpOption2 is null)
                         ? ""
                         : fSharpOption2.Value);

          return MainCellRendererFactory<string>(item).Invoke(item3);
        }

        return spliterTd;
      }
    }

    /// <summary>
    /// Cell for the uid column. It follows the same separator and empty-string rules as
    /// PartIndexCell and reads part.uid.
    /// </summary>
    [Serializable]
    internal sealed class PartNameCell
      : FSharpFunc<FSharpOption<Tuple<bool, HistoryWithPart>>,
        NodeRenderFragment>
    {
      public NodeRenderFragment spliterTd;

      [DebuggerNonUserCode]
      internal PartNameCell(NodeRenderFragment spliterTd)
      {
        this.spliterTd = spliterTd;
      }

      public override NodeRenderFragment Invoke(
        FSharpOption<Tuple<bool, HistoryWithPart>> row)
      {
        if(!(row is null))
        {
          bool item = row.Value.Item1;

          HistoryWithPart item2 =
                            row.Value.Item2;

          var fSharpOption =
                ((item2.part is null)
                  ? (FSharpOption<string>)(null)
                  : (FSharpOption<string>)(item2.part.Value.uid));

          var item3 = ((fSharpOption is null)
                         ? ""
                         : fSharpOption.Value);

          return MainCellRendererFactory<string>(item).Invoke(item3);
        }

        return spliterTd;
      }
    }

    /// <summary>
    /// Source column: prints the Caption of accountFromCostCenter, or an empty string when there is
    /// none. It reads history rather than part, so rows whose part is None still show a value here.
    /// </summary>
    [Serializable]
    internal sealed class CostCenterCell
      : FSharpFunc<FSharpOption<Tuple<bool, HistoryWithPart>>,
        NodeRenderFragment>
    {
      public NodeRenderFragment spliterTd;

      [DebuggerNonUserCode]
      internal CostCenterCell(NodeRenderFragment spliterTd)
      {
        this.spliterTd = spliterTd;
      }

      public override NodeRenderFragment Invoke(
        FSharpOption<Tuple<bool, HistoryWithPart>> row)
      {
        if(!(row is null))
        {
          bool item = row.Value.Item1;

          HistoryWithPart item2 =
                            row.Value.Item2;

          var fSharpOption =
                ((item2.history.accountFromCostCenter is null)
                  ? (FSharpOption<string>)(null)
                  : FSharpOption<string>.Some(
                      item2.history.accountFromCostCenter.Value.Caption));

          var item3 = ((fSharpOption is null)
                         ? ""
                         : fSharpOption.Value);

          return MainCellRendererFactory<string>(item).Invoke(item3);
        }

        return spliterTd;
      }
    }

    /// <summary>
    /// Destination column: works like CostCenterCell but reads accountToCostCenter.
    /// </summary>
    [Serializable]
    internal sealed class SecondCostCenterCell
      : FSharpFunc<FSharpOption<Tuple<bool, HistoryWithPart>>,
        NodeRenderFragment>
    {
      public NodeRenderFragment spliterTd;

      [DebuggerNonUserCode]
      internal SecondCostCenterCell(NodeRenderFragment spliterTd)
      {
        this.spliterTd = spliterTd;
      }

      public override NodeRenderFragment Invoke(
        FSharpOption<Tuple<bool, HistoryWithPart>> row)
      {
        if(!(row is null))
        {
          bool item = row.Value.Item1;

          HistoryWithPart item2 =
                            row.Value.Item2;

          var fSharpOption =
                ((item2.history.accountToCostCenter is null)
                  ? (FSharpOption<string>)(null)
                  : FSharpOption<string>.Some(
                      item2.history.accountToCostCenter.Value.Caption));

          var item3 = ((fSharpOption is null)
                         ? ""
                         : fSharpOption.Value);

          return MainCellRendererFactory<string>(item).Invoke(item3);
        }

        return spliterTd;
      }
    }

    /// <summary>
    /// Predicate that is true when its input equals Target.
    /// </summary>
    [Serializable]
    internal sealed class IntEqualsPredicate
      : FSharpFunc<int, bool>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int Target;

      [DebuggerNonUserCode]
      internal IntEqualsPredicate(int target)
      {
        this.Target = target;
      }

      public override bool Invoke(int y)
      {
        return Target == y;
      }
    }

    /// <summary>
    /// Applies func2 to the first element of a pair. Combined with IntEqualsPredicate, it matches
    /// pairs whose number equals a given value.
    /// </summary>
    [Serializable]
    internal sealed class FirstItemPredicate
      : FSharpFunc<Tuple<int, string>, bool>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, bool> func2;

      [DebuggerNonUserCode]
      internal FirstItemPredicate(FSharpFunc<int, bool> func2)
      {
        this.func2 = func2;
      }

      public override bool Invoke(Tuple<int, string> x)
      {
        return func2.Invoke(x.Item1);
      }
    }

    /// <summary>
    /// Wear-part column: looks up the part's wearPart number in bookingTypes and prints the text
    /// paired with it. TryFind takes the first match in list order, so with [(1, "a"), (2, "b")]
    /// and wearPart 2 it prints "b". No match, or no part, prints an empty string.
    /// </summary>
    [Serializable]
    internal sealed class BookingTypeCell
      : FSharpFunc<FSharpOption<Tuple<bool, HistoryWithPart>>,
        NodeRenderFragment>
    {
      public NodeRenderFragment spliterTd;

      public FSharpList<Tuple<int, string>> bookingTypes;

      [DebuggerNonUserCode]
      internal BookingTypeCell(NodeRenderFragment spliterTd,
        FSharpList<Tuple<int, string>> bookingTypes)
      {
        this.spliterTd = spliterTd;
        this.bookingTypes = bookingTypes;
      }

      public override NodeRenderFragment Invoke(
        FSharpOption<Tuple<bool, HistoryWithPart>> row)
      {
        if(!(row is null))
        {
          bool item = row.Value.Item1;

          HistoryWithPart item2 =
                            row.Value.Item2;

          FSharpOption<string> fSharpOption;
          if(item2.part is null)
          {
            fSharpOption = null;
          }
          else
          {
            var bookingType =
                  SeqModule.TryFind(new FirstItemPredicate(
                    new IntEqualsPredicate(item2.part.Value.wearPart)), bookingTypes);

            fSharpOption =
                  ((bookingType is null)
                    ? (FSharpOption<string>)(null)
                    : FSharpOption<string>.Some(bookingType.Value.Item2));
          }

          var item3 = ((fSharpOption is null)
                         ? ""
                         : fSharpOption.Value);

          return MainCellRendererFactory<string>(item).Invoke(item3);
        }

        return spliterTd;
      }
    }

    /// <summary>
    /// Column headed by the PartSearchDescript filter key. It prints part.descript, or an empty
    /// string when the row has no part or no descript.
    /// </summary>
    [Serializable]
    internal sealed class PartCodeCell
      : FSharpFunc<FSharpOption<Tuple<bool, HistoryWithPart>>,
        NodeRenderFragment>
    {
      public NodeRenderFragment spliterTd;

      [DebuggerNonUserCode]
      internal PartCodeCell(NodeRenderFragment spliterTd)
      {
        this.spliterTd = spliterTd;
      }

      public override NodeRenderFragment Invoke(
        FSharpOption<Tuple<bool, HistoryWithPart>> row)
      {
        if(!(row is null))
        {
          bool item = row.Value.Item1;

          HistoryWithPart item2 =
                            row.Value.Item2;

          var fSharpOption =
                ((item2.part is null)
                  ? (FSharpOption<string>)(null)
                  : (FSharpOption<string>)(item2.part.Value.descript));

          var item3 = ((fSharpOption is null)
                         ? ""
                         : fSharpOption.Value);

          return MainCellRendererFactory<string>(item).Invoke(item3);
        }

        return spliterTd;
      }
    }

    /// <summary>
    /// Start-date column: formats history.dateStart with "yyyy-MM-dd HH:mm:ss", where HH is a
    /// 24-hour clock, so hour two in the afternoon shows as 14. It prints an empty string when
    /// there is no start date.
    /// </summary>
    [Serializable]
    internal sealed class DateCell
      : FSharpFunc<FSharpOption<Tuple<bool, HistoryWithPart>>,
        NodeRenderFragment>
    {
      public NodeRenderFragment spliterTd;

      [DebuggerNonUserCode]
      internal DateCell(NodeRenderFragment spliterTd)
      {
        this.spliterTd = spliterTd;
      }

      public override NodeRenderFragment Invoke(
        FSharpOption<Tuple<bool, HistoryWithPart>> row)
      {
        if(!(row is null))
        {
          bool item = row.Value.Item1;

          HistoryWithPart item2 =
                            row.Value.Item2;

          var fSharpOption =
                ((item2.history.dateStart is null)
                  ? (FSharpOption<string>)(null)
                  : FSharpOption<string>.Some(
                      item2.history.dateStart.Value.ToString(
                        "yyyy-MM-dd HH:mm:ss")));

          var item3 = ((fSharpOption is null)
                         ? ""
                         : fSharpOption.Value);

          return MainCellRendererFactory<string>(item).Invoke(item3);
        }

        return spliterTd;
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed partial class ErrorTableRenderer
    {
      /// <summary>
      /// Everything one table render needs: the translator for headers, the separator cell, the
      /// booking-type lookup list, the bundles to show, and whether a load is running.
      /// </summary>
      public I18n.I18n i18n;

      public NodeRenderFragment spliterTd;

      public FSharpList<Tuple<int, string>> bookingTypes;

      public FSharpList<TransactHistoryBundle> items;

      public bool isLoading;

      public ErrorTableRenderer(I18n.I18n i18n,
        NodeRenderFragment spliterTd, FSharpList<Tuple<int, string>> bookingTypes,
        FSharpList<TransactHistoryBundle> items, bool isLoading,
        DraftsBuilder<FSharpOption<Tuple<bool, HistoryWithPart>>> tableBuilder)
      {
        this.i18n = i18n;
        this.spliterTd = spliterTd;
        this.bookingTypes = bookingTypes;
        this.items = items;
        this.isLoading = isLoading;
        // The DraftsBuilder passed in is stored for Invoke, which hands it to Table.WithColumns.
        TableBuilder = tableBuilder;
      }

      /// <summary>
      /// Opens a MudTable of row options at index and flattens items into rows. It then builds the
      /// attribute chain TableItems, Hover, Elevation, Dense, Loading, and lets Table.WithColumns
      /// write those attributes and the columns starting at index + 1. The number WithColumns
      /// returns is the result, because closing the table uses no number.
      /// </summary>
      internal int Invoke(
        IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudTable<FSharpOption<Tuple<bool, HistoryWithPart>>>>(index);

        int attrIndex = index + 1;
        var tableBuilder = TableBuilder;
        AttrRenderFragment itemsAttrs, hoverAttrs, elevationAttrs, denseAttrs;
        IEnumerable<FSharpOption<Tuple<bool, HistoryWithPart>>>
          rows;

        // Map, then Concat: each bundle becomes its own row list ending in None, and the lists are
        // joined in bundle order. Separators therefore fall between bundles and after the last
        // one.
        var source =
              ListModule.Map(HistoryRowsMapper.HistoryRowsMapperInstance, items);

        rows = ListModule.Concat(source);
        itemsAttrs = new AttrRenderFragment(new TableItemsFragment(rows).Invoke);
        hoverAttrs = new AttrRenderFragment(new HoverAttrFragment(itemsAttrs).Invoke);
        elevationAttrs = new AttrRenderFragment(new ElevationAttrFragment(hoverAttrs).Invoke);
        denseAttrs = new AttrRenderFragment(new DenseAttrFragment(elevationAttrs).Invoke);

        // The column order here is the on-screen order: unit number, uid, from, to, wear part,
        // descript, start date. All seven cell mappers share spliterTd, so a separator row shows
        // that same cell in every column.
        int result = LanriNor.Client.Share.Table.WithColumns(tableBuilder,
          new AttrRenderFragment(new LoadingAttrFragment(isLoading, denseAttrs).Invoke),
          ((IEnumerable<
             Tuple<NodeRenderFragment,
               FSharpFunc<FSharpOption<Tuple<bool, HistoryWithPart>>, NodeRenderFragment>>>)(
          FSharpList<Tuple<NodeRenderFragment,
            FSharpFunc<FSharpOption<Tuple<bool, HistoryWithPart>>,
              NodeRenderFragment>>>.Cons(new
            Tuple<NodeRenderFragment,
              FSharpFunc<FSharpOption<Tuple<bool, HistoryWithPart>>,
                NodeRenderFragment>>(TranslatedHeader(i18n, "WT.Part.cmtUNr"),
                new
                  PartIndexCell(spliterTd)),
            FSharpList<Tuple<NodeRenderFragment,
              FSharpFunc<FSharpOption<Tuple<bool, HistoryWithPart>>,
                NodeRenderFragment>>>.Cons(new
              Tuple<NodeRenderFragment,
                FSharpFunc<FSharpOption<Tuple<bool, HistoryWithPart>>,
                  NodeRenderFragment>>(TranslatedHeader(i18n, "WT.Part.cmtUID"),
                  new
                    PartNameCell(spliterTd)),
              FSharpList<Tuple<NodeRenderFragment,
                FSharpFunc<FSharpOption<Tuple<bool, HistoryWithPart>>,
                  NodeRenderFragment>>>.Cons(new
                Tuple<NodeRenderFragment,
                  FSharpFunc<FSharpOption<Tuple<bool, HistoryWithPart>>,
                    NodeRenderFragment>>(TranslatedHeader(i18n, "Common.From"),
                    new
                      CostCenterCell(spliterTd)),
                FSharpList<Tuple<NodeRenderFragment,
                  FSharpFunc<FSharpOption<Tuple<bool, HistoryWithPart>>,
                    NodeRenderFragment>>>.Cons(new
                  Tuple<NodeRenderFragment,
                    FSharpFunc<FSharpOption<Tuple<bool, HistoryWithPart>>,
                      NodeRenderFragment>>(TranslatedHeader(i18n, "Common.To"),
                      new
                        SecondCostCenterCell(spliterTd)),
                  FSharpList<Tuple<NodeRenderFragment,
                    FSharpFunc<FSharpOption<Tuple<bool, HistoryWithPart>>,
                      NodeRenderFragment>>>.Cons(new
                    Tuple<NodeRenderFragment,
                      FSharpFunc<FSharpOption<Tuple<bool, HistoryWithPart>>,
                        NodeRenderFragment>>(TranslatedHeader(i18n, "WT.Part.lblWearPart"),
                        new
                          BookingTypeCell(spliterTd,
                            bookingTypes)),
                    FSharpList<Tuple<NodeRenderFragment,
                      FSharpFunc<FSharpOption<Tuple<bool, HistoryWithPart>>,
                        NodeRenderFragment>>>.Cons(new
                      Tuple<NodeRenderFragment,
                        FSharpFunc<FSharpOption<Tuple<bool, HistoryWithPart>>,
                          NodeRenderFragment>>(TranslatedHeader(i18n, "WT.PartSearchDescript.cmtFilter"),
                          new
                            PartCodeCell(spliterTd)),
                      FSharpList<Tuple<NodeRenderFragment,
                        FSharpFunc<FSharpOption<Tuple<bool, HistoryWithPart>>,
                          NodeRenderFragment>>>.Cons(new
                        Tuple<NodeRenderFragment,
                          FSharpFunc<FSharpOption<Tuple<bool, HistoryWithPart>>,
                            NodeRenderFragment>>(TranslatedHeader(i18n, "Common.StartDate"),
                            new
                              DateCell(spliterTd)),
                        FSharpList<Tuple<NodeRenderFragment,
                          FSharpFunc<FSharpOption<Tuple<bool, HistoryWithPart>>,
                            NodeRenderFragment>>>.Empty)))))))))).Invoke(comp, builder, attrIndex);

        builder.CloseComponent();
        return result;
      }
    }

    /// <summary>
    /// Turns an (items, isLoading) pair into a constant table fragment. A new DraftsBuilder is
    /// created on each call, so each new pair builds its table from scratch.
    /// </summary>
    [Serializable]
    internal sealed class LoadedItemsMapper
      : FSharpFunc<
        Tuple<FSharpList<TransactHistoryBundle>, bool>,
        IAdaptiveValue<NodeRenderFragment>>
    {
      public I18n.I18n i18n;

      public NodeRenderFragment spliterTd;

      public FSharpList<Tuple<int, string>> bookingTypes;

      [DebuggerNonUserCode]
      internal LoadedItemsMapper(I18n.I18n i18n, NodeRenderFragment spliterTd,
        FSharpList<Tuple<int, string>> bookingTypes)
      {
        this.i18n = i18n;
        this.spliterTd = spliterTd;
        this.bookingTypes = bookingTypes;
      }

      public override
        IAdaptiveValue<NodeRenderFragment> Invoke(
          Tuple<FSharpList<TransactHistoryBundle>,
            bool> state)
      {
        FSharpList<TransactHistoryBundle>
          items = state.Item1;

        // flag is the isLoading value; it becomes the table's Loading attribute through
        // LoadingAttrFragment.
        var flag = state.Item2;

        var tableBuilder =
              new DraftsBuilder<FSharpOption<Tuple<bool, HistoryWithPart>>>();

        return AValModule.constant(new
          NodeRenderFragment(new ErrorTableRenderer(i18n,
            spliterTd, bookingTypes,
          items, flag, tableBuilder).Invoke));
      }
    }

    /// <summary>
    /// Reduces a loading state to (items, isLoading). Reloading keeps its existing items and
    /// reports true; Loaded gives its items and false; Loading has no items, so it gives
    /// defaultValue and true; any other state gives defaultValue and false. Keeping Reloading's
    /// items lets a table stay filled while it refreshes.
    /// </summary>
    [Serializable]
    internal sealed class LoadingStateSplitter
      : FSharpFunc<LoadingState<FSharpList<TransactHistoryBundle>>,
        Tuple<FSharpList<TransactHistoryBundle>, bool>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpList<TransactHistoryBundle> defaultValue;

      [DebuggerNonUserCode]
      internal LoadingStateSplitter(FSharpList<TransactHistoryBundle> defaultValue)
      {
        this.defaultValue = defaultValue;
      }

      public override
        Tuple<FSharpList<TransactHistoryBundle>,
          bool> Invoke(
            LoadingState<FSharpList<TransactHistoryBundle>> x)
      {
        if(x is LoadingState<FSharpList<TransactHistoryBundle>>.Reloading reloading)
        {
          return new
            Tuple<FSharpList<TransactHistoryBundle>,
              bool>(reloading.Item, true);
        }

        if(x is LoadingState<FSharpList<TransactHistoryBundle>>.Loaded loaded)
        {
          return new
            Tuple<FSharpList<TransactHistoryBundle>,
              bool>(loaded.Item, false);
        }

        if(x.IsLoading)
        {
          return new
            Tuple<FSharpList<TransactHistoryBundle>,
              bool>(defaultValue, true);
        }

        return
          new Tuple<FSharpList<TransactHistoryBundle>, bool>(defaultValue, false);
      }
    }

    [Serializable]
    internal sealed partial class FilterSetAction
      : FSharpFunc<Unit, Unit>
    {
      /// <summary>
      /// The filter cell and the filter to store. Invoke only assigns the value, and
      /// PageChangeHandler runs it through transact.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ChangeableValue<ErrorBookingFilter> filterCell;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ErrorBookingFilter NewFilter;

      public override Unit Invoke(Unit unitVar0)
      {
        filterCell.Value = NewFilter;
        return null;
      }
    }

    /// <summary>
    /// Page-change callback. It replaces only the page, keeping pageSize and totalCount from the
    /// filter captured when the pagination was built, commits that in a transaction, then starts
    /// LoadErrorBookings without awaiting. With filter (1, 10, 57) and page 3, the stored filter
    /// becomes (3, 10, 57).
    /// </summary>
    [Serializable]
    internal sealed class PageChangeHandler
      : FSharpFunc<int, Unit>
    {
      public IComponentHook hook;

      public ErrorBookingFilter filter;

      [DebuggerNonUserCode]
      internal PageChangeHandler(IComponentHook hook, ErrorBookingFilter filter)
      {
        this.hook = hook;
        this.filter = filter;
      }

      public override Unit Invoke(int page)
      {
        var store =
              Hooks.CreateFilterState(hook);

        var value = new
          ErrorBookingFilter(page,
            filter.pageSize, filter.totalCount);

        TransactionModule.transact<Unit>(new
          FilterSetAction(store, value));

        // The load starts after transact has returned, so the new page is already in the cell when
        // the load begins.
        Task<Unit> task = Hooks.LoadErrorBookings(hook);
        return null;
      }
    }

    /// <summary>
    /// 表分页组件
    /// </summary>
    [Serializable]
    internal sealed class FilterPaginationMapper
      : FSharpFunc<ErrorBookingFilter, PaginationBundle>
    {
      public IComponentHook hook;

      [DebuggerNonUserCode]
      internal FilterPaginationMapper(IComponentHook hook)
      {
        this.hook = hook;
      }

      /// <summary>
      /// The argument order differs from ErrorBookingFilter's: PaginationBundle takes totalCount,
      /// pageSize and page, then the change handler, which keeps this filter for its pageSize and
      /// totalCount.
      /// </summary>
      public override PaginationBundle Invoke(ErrorBookingFilter filter)
      {
        return new PaginationBundle(filter.totalCount, filter.pageSize, filter.page, new PageChangeHandler(hook, filter));
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed partial class TableStateHolder
    {
      /// <summary>
      /// State kept for one table render: hook, translator, separator cell, and the loading flag
      /// that TableStateMapper passes in.
      /// </summary>
      public IComponentHook hook;

      public I18n.I18n i18n;

      public NodeRenderFragment spliterTd;

      public bool isLoading;

      public TableStateHolder(
        IComponentHook hook, I18n.I18n i18n,
        NodeRenderFragment spliterTd, bool isLoading)
      {
        this.hook = hook;
        this.i18n = i18n;
        this.spliterTd = spliterTd;
        this.isLoading = isLoading;
      }
    }

    /// <summary>
    /// Maps an isLoading flag to a constant fragment backed by TableStateHolder. Because it is
    /// bound adaptively, each change of the flag creates a new holder with the new value.
    /// </summary>
    [Serializable]
    internal sealed class TableStateMapper
      : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
    {
      public IComponentHook hook;

      public I18n.I18n i18n;

      public NodeRenderFragment spliterTd;

      [DebuggerNonUserCode]
      internal TableStateMapper(IComponentHook hook, I18n.I18n i18n,
        NodeRenderFragment spliterTd)
      {
        this.hook = hook;
        this.i18n = i18n;
        this.spliterTd = spliterTd;
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isLoading)
      {
        return AValModule.constant(new
          NodeRenderFragment(new TableStateHolder(hook, i18n, spliterTd,
            isLoading).Invoke));
      }
    }

    [Serializable]
    internal sealed partial class HookI18nMapper
      : FSharpFunc<I18n.I18n, IAdaptiveValue<NodeRenderFragment>>
    {
      /// <summary>
      /// The hook kept for mapping the adaptive translator to the widget's fragment in
      /// ShareDialogTaskRenderer.
      /// </summary>
      public IComponentHook hook;

      [DebuggerNonUserCode]
      internal HookI18nMapper(IComponentHook hook)
      {
        this.hook = hook;
      }
    }

    /// <summary>
    /// RenderFn for the DIComponent that injects the hook, share store and dialog service. It
    /// subscribes FirstRenderSubscription to the hook's OnFirstAfterRender, so the initial loading
    /// is tied to the first render finishing. It then binds the store's translator through
    /// HookI18nMapper and returns the fragment as an already completed task.
    /// </summary>
    [Serializable]
    internal sealed class ShareDialogTaskRenderer
      : FSharpFunc<Tuple<IComponentHook, IShareStore, IDialogService>,
        Task<NodeRenderFragment>>
    {
      [DebuggerNonUserCode]
      internal ShareDialogTaskRenderer() { }

      public override
        Task<NodeRenderFragment> Invoke(
          Tuple<IComponentHook, IShareStore,
            IDialogService> x)
      {
        IComponentHook item = x.Item1;
        IShareStore store = x.Item2;
        CommonExtensions.AddToObservable<Unit>((IObservable<Unit>)item.OnFirstAfterRender, new FirstRenderSubscription(item));

        var i18n = LanriNor.Client.Share.ShareStore.GetI18n(store);

        var fragment =
              DslAdaptive.adapt.Run(AValModule.bind<I18n.I18n, NodeRenderFragment>(new
                HookI18nMapper(item), i18n));

        return Task.FromResult(fragment);
      }

      /// <summary>
      /// One shared instance with no state, passed as RenderFn by ShareDialogComponentBuilder.
      /// </summary>
      internal static readonly ShareDialogTaskRenderer ShareDialogTaskRendererInstance = new ShareDialogTaskRenderer();
    }

    /// <summary>
    /// Counterpart of DiComponentBuilder for the three-service DIComponent. It uses the same
    /// new-GUID key on each call, sets RenderFn to ShareDialogTaskRenderer and IsStatic to false,
    /// and returns index + 3.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal static class ShareDialogComponentBuilder
    {
      internal static int Invoke(
        IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore,
          IDialogService>>>(index);

        int keyIndex = index + 1;
        var keyFragment =
          new AttrRenderFragment(new KeySetter(
            string.Concat("DIComponent-",
              Guid.NewGuid().ToString())).Invoke);
        int i = keyFragment.Invoke(comp, builder, keyIndex);
        builder.AddAttribute(i, "RenderFn",
          ((object)(ShareDialogTaskRenderer.ShareDialogTaskRendererInstance)));

        int staticIndex = i + 1;

        builder.AddAttribute(staticIndex,
          "IsStatic", ((object)(false)));

        int result = staticIndex + 1;
        builder.CloseComponent();
        return result;
      }
    }
  }
}
