/*
 * Holds the pieces of a tool-list tool editor dialog: the save and load result handlers, an OData
 * filter on a tool number, and render fragments for the dialog header, title and optional numbers.
 * ToolLoadClosure holds the list and tool numbers, the API, notification, i18n and form, and
 * passes them to gqb when invoked with unit. ApplySingleToolOrError puts a loaded tool into the
 * shared AdaptiveForm. The render pieces are chained by sequence index: each takes the next free
 * index from its caller and returns the one after the slots it used.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Text;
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
using LanriNor.Share.Tool;

namespace RenderFragments
{
  internal static partial class BindingFragments
  {
    /// <summary>
    /// Shows a localized success snackbar, runs the optional save callback, then always calls
    /// onClose, so the dialog closes whether or not onSave was given.
    /// </summary>
    internal static void NotifySavedAndClose(FSharpOption<FSharpFunc<Unit, Unit>> onSave, FSharpFunc<Unit, Unit> onClose, ISnackbar snackbar, I18n i18n, Unit _arg1)
    {
      Snackbar snackbar1 = snackbar.Add(i18n.tran("Common.Msg.Success"), Severity.Success, null, "");
      // An F# None option is represented as null, so this check is what separates Some from None.
      if (onSave != null)
      {
        FSharpOption<FSharpFunc<Unit, Unit>> fsharpOption = onSave;
        fsharpOption.Value.Invoke(null);
      }
      onClose.Invoke(null);
    }

    /// <summary>
    /// Fills the form only when the envelope holds exactly one tool; an empty list or a list of two
    /// or more shows a localized not-found error and leaves the form unchanged.
    /// </summary>
    internal static void ApplySingleToolOrError(Notification notification, I18n i18n, AdaptiveForm<ToolListToolUpdateDto, object> toolForm, ToolListEnvelope<FSharpList<ToolListToolUpdateDto>> x)
    {
      FSharpList<ToolListToolUpdateDto> toolList = x.ToolList;
      // An empty F# list has a null tail. For [a] the tail is the empty list (non-null) and its
      // tail is null, so a is set; for [a; b] the second tail is [b], so control reaches the
      // error.
      if (toolList.TailOrNull != null)
      {
        FSharpList<ToolListToolUpdateDto> fsharpList = toolList;
        if (fsharpList.TailOrNull.TailOrNull == null)
        {
          ToolListToolUpdateDto headOrDefault = fsharpList.HeadOrDefault;
          toolForm.SetValue(headOrDefault);
          return;
        }
      }
      notification.DisplayError(i18n.tran("Common.Msg.NotFound"), null);
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class ToolNrFilter
    {
      /// <summary>
      /// The tool number that the filter compares against.
      /// </summary>
      public int toolListToolNr;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Fun.OData.Query.DslCE.ODataAndFilterBuilder<ToolListBrief> FilterBuilder;

      public ToolNrFilter(int toolListToolNr, Fun.OData.Query.DslCE.ODataAndFilterBuilder<ToolListBrief> a)
      {
        this.toolListToolNr = toolListToolNr;
        this.FilterBuilder = a;
      }

      /// <summary>
      /// Appends an equality condition to the shared query text, using the member name read from
      /// the x =&gt; x.Nr lambda and the captured number, and returns the same builder so further
      /// conditions can be chained.
      /// </summary>
      internal StringBuilder Invoke(StringBuilder sb)
      {
        Expression<Func<ToolListBrief, int>> andOptionalValue = x => x.Nr;
        return ((Fun.OData.Query.DslCE.ODataFilterBuilder<ToolListBrief>) this.FilterBuilder).EQ(Fun.OData.Query.DslCE.Internal.emptyFilterCombinator, Fun.OData.Query.Internal.Utils.getExpressionName(andOptionalValue), (object) this.toolListToolNr).Invoke(sb);
      }
    }

    [Serializable]
    internal sealed class ToolLoadClosure : FSharpFunc<Unit, System.Threading.Tasks.Task>
    {
      public int toolListNr;
      public int toolListToolNr;
      public ToolApi toolApi;
      public Notification notification;
      public I18n i18n;
      public AdaptiveForm<ToolListToolUpdateDto, object> toolForm;

      [DebuggerNonUserCode]
      internal ToolLoadClosure(int toolListNr, int toolListToolNr, ToolApi toolApi, Notification notification, I18n i18n, AdaptiveForm<ToolListToolUpdateDto, object> toolForm)
      {
        this.toolListNr = toolListNr;
        this.toolListToolNr = toolListToolNr;
        this.toolApi = toolApi;
        this.notification = notification;
        this.i18n = i18n;
        this.toolForm = toolForm;
      }

      /// <summary>
      /// The captured list and tool numbers are passed in swapped order compared with the
      /// constructor, to match gqb's parameter order; the trailing null is the unit argument.
      /// </summary>
      public override System.Threading.Tasks.Task Invoke(Unit _arg2) => BindingFragments.gqb(this.toolListToolNr, this.toolListNr, this.toolApi, this.notification, this.i18n, this.toolForm, null);
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class ContentAdder
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public object x;

      public ContentAdder(object x) => this.x = x;

      /// <summary>
      /// Writes the captured value as text content at the given index and returns the next free
      /// index, so it takes exactly one sequence slot.
      /// </summary>
      internal int Invoke(IComponent _arg7, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.x);
        return index + 1;
      }
    }

    [Serializable]
    internal sealed class ToolLabelFactory : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>>
    {
      public int toolListNr;

      [DebuggerNonUserCode]
      internal ToolLabelFactory(int toolListNr) => this.toolListNr = toolListNr;

      /// <summary>
      /// Builds a constant label from the captured list number and the given tool number, placed in
      /// order into the %P() slots; list 5 and tool 12 give "TL#5 - T#12".
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(int toolNr)
      {
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new BindingFragments.ContentAdder(PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, Tuple<int, int>>("TL#%P() - T#%P()", new object[2]
        {
          this.toolListNr,
          toolNr
        }, null))).Invoke));
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class CloseClickHandler
    {
      public FSharpFunc<Unit, Unit> onClose;

      public CloseClickHandler(FSharpFunc<Unit, Unit> onClose) => this.onClose = onClose;

      /// <summary>
      /// The mouse event details are ignored; any click just runs onClose.
      /// </summary>
      internal void Invoke(MouseEventArgs delegateArg0)
      {
        this.onClose.Invoke(null);
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class DialogHeaderRenderer
    {
      public FSharpFunc<Unit, Unit> onClose;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment title;

      public DialogHeaderRenderer(FSharpFunc<Unit, Unit> onClose, NodeRenderFragment title)
      {
        this.onClose = onClose;
        this.title = title;
      }

      /// <summary>
      /// Draws the title in a styled div followed by an icon button pinned to the top-right corner.
      /// Opening a region lets the inner sequence numbers restart at 0, so the outer caller gives
      /// up only the one slot, which is why sequence + 1 is returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
      {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, ((IElementBuilder) DslElements_generated.div).Name);
        NodeRenderFragment title = this.title;
        IComponent comp1 = comp;
        RenderTreeBuilder local1 = builder;
        // The class attribute must be added before the title writes any child content, because
        // attributes cannot follow child frames on an open element.
        builder.AddAttribute(1, "class", "dialog-title");
        // The title starts at inner index 2 and returns the next free index, which the button then
        // uses, so titles of any frame count fit.
        int num1 = title.Invoke(comp1, local1, 2);
        builder.CloseElement();
        int index1 = num1;
        builder.OpenComponent<MudIconButton>(index1);
        int seq = index1 + 1;
        // The builder is rented from a shared pool and returned in finally so it is not lost even
        // if AddAttribute throws; the result is "position: absolute; top: 0px; right: 0px;
        // background-color: var(--mud-palette-background); ".
        StringBuilder stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          builder.AddAttribute(seq, "style", stringBuilder.Append("position").Append(": ").Append("absolute").Append("; ").Append("top").Append(": ").Append(0).Append("px; ").Append("right").Append(": ").Append(0).Append("px; ").Append("background-color").Append(": ").Append("var(--mud-palette-background)").Append("; ").ToString());
        }
        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
        }
        int index2 = seq + 1;
        // Icon takes SVG path markup as a plain string.
        builder.AddAttribute(index2, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
        int local2 = index2 + 1;
        // Creating the callback with comp as receiver ties the click to the hosting component, so
        // Blazor handles the event through that component.
        builder.AddAttribute<MouseEventArgs>(local2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>((object) comp, new Action<MouseEventArgs>(new BindingFragments.CloseClickHandler(this.onClose).Invoke)));
        builder.CloseComponent();
        builder.CloseRegion();
        return sequence + 1;
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class FragmentRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public FragmentRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      /// <summary>
      /// A None component becomes null. The fragment starts at index 0 because this runs as a
      /// separate RenderFragment with its own sequence numbers, and the returned index is not
      /// needed.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        IComponent component = Operators.DefaultArg<IComponent>(this.comp, null);
        int index = this.fragment.Invoke(component, tb, 0);
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class TitleContentRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;

      public TitleContentRenderer(NodeRenderFragment fragment) => this.fragment = fragment;

      /// <summary>
      /// Passes the captured fragment to the enclosing component as its TitleContent parameter,
      /// wrapping comp as Some so the inner render sees the same component; it uses one outer slot.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        RenderTreeBuilder builder1 = builder;
        int sequence = index;
        string attributeName = "TitleContent";
        FSharpOption<IComponent> someComp = FSharpOption<IComponent>.Some(comp);
        builder1.AddAttribute(sequence, attributeName, (object) new RenderFragment(new BindingFragments.FragmentRenderer(this.fragment, someComp).Invoke));
        return index + 1;
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class RenderDelegate
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render2;

      public RenderDelegate(AttrRenderFragment render2) => this.render2 = render2;

      /// <summary>
      /// Forwards the call unchanged to the wrapped attribute fragment, letting it be used where a
      /// node-style render delegate is expected.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => this.render2.Invoke(comp, builder, index);
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class OptionalNumberRenderer
    {
      public FSharpOption<int> OptionalNumber;

      public OptionalNumberRenderer(FSharpOption<int> v) => this.OptionalNumber = v;

      /// <summary>
      /// Renders the number inside a span, using the invariant culture so digits are not formatted
      /// by locale; Some 42 gives "42" and None gives an empty span. It uses index and index + 1
      /// and returns index + 2.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((IElementBuilder) DslElements_generated.span).Name);
        int index1 = index + 1;
        FSharpOption<int> v1 = this.OptionalNumber;
        FSharpOption<string> text;
        if (v1 != null)
          text = FSharpOption<string>.Some(v1.Value.ToString(null, CultureInfo.InvariantCulture));
        else
          text = null;
        string content = text != null ? text.Value : string.Empty;
        builder.AddContent(index1, content);
        int num1 = index1 + 1;
        builder.CloseElement();
        return num1;
      }
    }

    [Serializable]
    internal sealed class OptionalNumberFragmentFactory : FSharpFunc<FSharpOption<int>, IAdaptiveValue<NodeRenderFragment>>
    {
      /// <summary>
      /// The factory captures nothing, so the single shared instance serves every call.
      /// </summary>
      internal static readonly BindingFragments.OptionalNumberFragmentFactory Instance = new BindingFragments.OptionalNumberFragmentFactory();

      [DebuggerNonUserCode]
      internal OptionalNumberFragmentFactory()
      {
      }

      /// <summary>
      /// Each value gets a constant adaptive fragment, so the rendered number changes only when a
      /// new value is passed in.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<int> v) => AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new BindingFragments.OptionalNumberRenderer(v).Invoke));
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class CallbackAdapter
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int?, Unit> Callback;

      public CallbackAdapter(FSharpFunc<int?, Unit> fn) => this.Callback = fn;

      /// <summary>
      /// Passes the nullable integer to the F# function and drops its unit result, so it can be
      /// used where an Action&lt;int?&gt; is expected.
      /// </summary>
      internal void Invoke(int? delegateArg0)
      {
        this.Callback.Invoke(delegateArg0);
      }
    }
  }
}
