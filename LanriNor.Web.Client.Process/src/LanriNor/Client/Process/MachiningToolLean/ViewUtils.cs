/*
 * Builds the Blazor render fragments used by a machining-tool view from MudBlazor components:
 * three faded status icon buttons, a text form of a location place, tool cards, place or location
 * cards for a tool copy, and an allocation menu with a search field. Most nested classes are
 * closures with one of two shapes. Node or attribute writers take the next free sequence number,
 * write into a RenderTreeBuilder and return the number after what they wrote. Style appenders
 * first run an inner CombineKeyValue and then add one CSS declaration to a pooled StringBuilder.
 * Cards and the menu are hosted in a DIComponent whose RenderFn receives injected services; the
 * tool card is keyed on its tool, while the location card and the menu get a fresh Guid key on
 * every render. The menu's filter text lives in a ChangeableValue that is changed only inside a
 * transaction, and the menu content is bound to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.FSharp.Core;
using Fun.Result;
using Fun.Css.Internal;
using Microsoft.FSharp.Collections;
using Fun.OData.Query;
using Fun.Blazor.I18n;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using LanriNor.Share.Process;
using MudBlazor;
using LanriNor.Share;
using LanriNor.Client.Share;
using LanriNor.Client.Process;
using LanriNor.Client.Components;
using System.Text.Json;

namespace LanriNor.Client.Process.MachiningToolLean
{
  [AutoOpen]
  public static partial class ViewUtils
  {
    /// <summary>
    /// The three indicators are built once and shared, because they carry no per-call state.
    /// </summary>
    private static readonly NodeRenderFragment FirstFragment = new NodeRenderFragment(IconButtonLeftArrow.Invoke);
    private static readonly NodeRenderFragment SecondFragment = new NodeRenderFragment(IconButtonRightArrow.Invoke);
    private static readonly NodeRenderFragment ThirdFragment = new NodeRenderFragment(IconButtonCheck.Invoke);

    /// <summary>
    /// Each getter returns the shared field rather than building a new fragment, so repeated reads
    /// allocate nothing. This one draws the warning-coloured button from IconButtonLeftArrow.
    /// </summary>
    public static NodeRenderFragment fromIndicator
    {
      get { return FirstFragment; }
    }

    /// <summary>
    /// Returns the error-coloured button drawn by IconButtonRightArrow.
    /// </summary>
    public static NodeRenderFragment toIndicator
    {
      get { return SecondFragment; }
    }

    /// <summary>
    /// Returns the success-coloured button drawn by IconButtonCheck.
    /// </summary>
    public static NodeRenderFragment checkedIndicator
    {
      get { return ThirdFragment; }
    }

    /// <summary>
    /// Produces "location name dims" text such as "Hall A - 1/2/3". An empty or missing place name
    /// is replaced by "-" so the three dimensions never run into the location name.
    /// </summary>
    public static string placeToStr(LocationPlace place)
    {
      string name = string.IsNullOrEmpty(place.placeName) ? "-" : place.placeName;
      // placeLocation is dereferenced without a check, so a place passed here must carry a
      // location. The dimensions are joined by slashes with no padding, and the pieces are
      // separated by single spaces.
      return $"{place.placeLocation.locationName} {name} {place.firstDim}/{place.secondDim}/{place.thirdDim}";
    }

    /// <summary>
    /// The place is captured in a PlaceCardState when the fragment is made, and that state's Invoke
    /// becomes the fragment. Rendering the fragment again reuses the same captured place.
    /// </summary>
    public static NodeRenderFragment placeCard(LocationPlace place)
    {
      return new NodeRenderFragment(new PlaceCardState(place).Invoke);
    }

    /// <summary>
    /// The id is handed to LocationCardComponent. That component hosts a LocationHookState for this
    /// id inside a DIComponent that gets a new key on every render.
    /// </summary>
    public static NodeRenderFragment locationCard(int locationId)
    {
      return new NodeRenderFragment(new LocationCardComponent(locationId).Invoke);
    }

    /// <summary>
    /// The choice between a place card and a location card is not made here. DuploLocationRegion
    /// makes it each time the returned fragment is rendered, so it always reflects the duplo's
    /// fields at render time.
    /// </summary>
    public static NodeRenderFragment duploLocOrPlaceCard(ToolDuplo duplo)
    {
      return new NodeRenderFragment(new DuploLocationRegion(duplo).Invoke);
    }

    /// <summary>
    /// onClick is curried. AllocationClickHandler applies it first to currentAllocation and then to
    /// the clicked allocation. allAllocations is kept as the caller's IEnumerable reference.
    /// </summary>
    public static NodeRenderFragment allocationsMenu(IEnumerable<Allocation> allAllocations, Allocation currentAllocation, FSharpFunc<Allocation, FSharpFunc<Allocation, Unit>> onClick)
    {
      return new NodeRenderFragment(new AllocationMenuComponent(allAllocations, currentAllocation, onClick).Invoke);
    }

    /// <summary>
    /// Emits one MudIconButton that is filled, warning-coloured and large, with an inline SVG icon
    /// and an inert style. The comp parameter only fills the NodeRenderFragment signature here.
    /// </summary>
    internal static class IconButtonLeftArrow
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Each frame needs its own sequence number, so seq advances once after every attribute and
        // the next free number is returned to the caller.
        builder.OpenComponent<MudIconButton>(index);
        // index went to OpenComponent, so the attributes start at index + 1. With index 0 the six
        // attributes take 1 to 6, and 7 is returned.
        int seq = index + 1;
        builder.AddAttribute(seq, "DisableElevation", true);
        seq++;
        builder.AddAttribute(seq, "Variant", MudBlazor.Variant.Filled);
        seq++;
        builder.AddAttribute(seq, "Color", MudBlazor.Color.Warning);
        seq++;
        // The Icon attribute carries raw SVG markup, which MudIconButton draws as its icon.
        builder.AddAttribute(seq, "Icon", "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M6.83,11l1.59,1.59L7,14l-4-4l4-4l1.41,1.41L6.83,9L15,9c1.1,0,2,0.9,2,2v9h-2v-9L6.83,11z\"/></g>");
        seq++;
        builder.AddAttribute(seq, "Size", MudBlazor.Size.Large);
        seq++;
        // The builder comes from a shared pool and must go back even if AddAttribute throws; the
        // finally block guarantees that. The string is copied out before it is returned to the
        // pool.
        StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          // cursor: default keeps the ordinary arrow pointer over the button. Each declaration is
          // written as name, colon and space, value, and a trailing semicolon.
          sb.Append("cursor").Append(": ").Append("default").Append("; ");
          // Every indicator is drawn faded and with pointer-events disabled, so it shows status
          // only and cannot be clicked.
          sb.Append("opacity").Append(": ").Append(0.6).Append("; ").Append("pointer-events: none").Append("; ");
          builder.AddAttribute(seq, "style", sb.ToString());
        }
        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
        }
        // The style attribute used the last number, so seq is advanced once more before it is
        // returned as the next free number.
        seq++;
        builder.CloseComponent();
        return seq;
      }
    }

    /// <summary>
    /// Same frame layout as IconButtonLeftArrow, but with the error colour and its own SVG. Like
    /// the other two indicators it returns index + 7.
    /// </summary>
    internal static class IconButtonRightArrow
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudIconButton>(index);
        int seq = index + 1;
        builder.AddAttribute(seq, "DisableElevation", true);
        seq++;
        builder.AddAttribute(seq, "Variant", MudBlazor.Variant.Filled);
        seq++;
        builder.AddAttribute(seq, "Color", MudBlazor.Color.Error);
        seq++;
        builder.AddAttribute(seq, "Icon", "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M19 15l-6 6-1.42-1.42L15.17 16H4V4h2v10h9.17l-3.59-3.58L13 9l6 6z\"/>");
        seq++;
        builder.AddAttribute(seq, "Size", MudBlazor.Size.Large);
        seq++;
        StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          sb.Append("cursor").Append(": ").Append("default").Append("; ");
          sb.Append("opacity").Append(": ").Append(0.6).Append("; ").Append("pointer-events: none").Append("; ");
          builder.AddAttribute(seq, "style", sb.ToString());
        }
        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
        }
        seq++;
        builder.CloseComponent();
        return seq;
      }
    }

    /// <summary>
    /// Differs from the other two indicators only in its success colour and its icon. The sequence
    /// layout and the inert style are the same.
    /// </summary>
    internal static class IconButtonCheck
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudIconButton>(index);
        int seq = index + 1;
        builder.AddAttribute(seq, "DisableElevation", true);
        seq++;
        builder.AddAttribute(seq, "Variant", MudBlazor.Variant.Filled);
        seq++;
        builder.AddAttribute(seq, "Color", MudBlazor.Color.Success);
        seq++;
        builder.AddAttribute(seq, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M9 16.17L4.83 12l-1.42 1.41L9 19 21 7l-1.41-1.41z\"/>");
        seq++;
        builder.AddAttribute(seq, "Size", MudBlazor.Size.Large);
        seq++;
        StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          sb.Append("cursor").Append(": ").Append("default").Append("; ");
          sb.Append("opacity").Append(": ").Append(0.6).Append("; ").Append("pointer-events: none").Append("; ");
          builder.AddAttribute(seq, "style", sb.ToString());
        }
        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
        }
        seq++;
        builder.CloseComponent();
        return seq;
      }
    }

    /// <summary>
    /// Public entry point for tool cards. Create only packs its arguments into a ToolCardComponent.
    /// All values are derived later, in ToolCardRenderFunc, when the card renders.
    /// </summary>
    public class ToolCard
    {
      /// <summary>
      /// Every optional argument may be omitted. Duplo life and the life/operation pair feed the
      /// computed percentages, and showToolLife defaults to true.
      /// </summary>
      public static NodeRenderFragment Create(ToolSimple tool, [OptionalArgument] FSharpOption<int> duploId, [OptionalArgument] FSharpOption<string> duploText, [OptionalArgument] FSharpOption<double> duploLifeTime, [OptionalArgument] FSharpOption<double> lifeTime, [OptionalArgument] FSharpOption<double> operationTime, [OptionalArgument] FSharpOption<bool> showToolLife)
      {
        return new NodeRenderFragment(new ToolCardComponent(tool, duploId, duploText, duploLifeTime, lifeTime, operationTime, showToolLife).Invoke);
      }
    }

    internal static class ButtonDefaultAttributes
    {
      /// <summary>
      /// Gives buttons the default outlined, small, uncoloured look. It returns the next free
      /// sequence number after the three attributes.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // With index 4 the three attributes take 4, 5 and 6, and 7 is returned. No component is
        // opened here, so the caller must already have one open for these attributes to attach to.
        builder.AddAttribute(index, "Variant", MudBlazor.Variant.Outlined);
        int seq = index + 1;
        builder.AddAttribute(seq, "Color", MudBlazor.Color.Default);
        seq++;
        builder.AddAttribute(seq, "Size", MudBlazor.Size.Small);
        return seq + 1;
      }
    }

    internal sealed partial class DuploLabelContext
    {
      /// <summary>
      /// Bundles the optional copy id and text with render1 so that they can be captured together
      /// as one object.
      /// </summary>
      public FSharpOption<int> duploId;
      public FSharpOption<string> duploText;
      public NodeRenderFragment render1;

      public DuploLabelContext(FSharpOption<int> duploId, FSharpOption<string> duploText, NodeRenderFragment render1)
      {
        this.duploId = duploId;
        this.duploText = duploText;
        this.render1 = render1;
      }
    }

    /// <summary>
    /// Adapts a NodeRenderFragment to Blazor's RenderFragment delegate by supplying the captured
    /// component. The sequence number the child returns is dropped, because a RenderFragment
    /// returns nothing.
    /// </summary>
    internal sealed class ChildFragmentRenderer
    {
      public NodeRenderFragment child;
      public IComponent comp;

      public ChildFragmentRenderer(NodeRenderFragment child, IComponent comp)
      {
        this.child = child;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        // Child content always starts at sequence 0, since a RenderFragment has its own numbering
        // scope.
        child.Invoke(comp, tb, 0);
      }
    }

    /// <summary>
    /// Opens a MudButtonGroup, lets attrs write the group's attributes, and then passes child in as
    /// the group's ChildContent.
    /// </summary>
    internal sealed class ButtonGroupRenderer
    {
      public AttrRenderFragment attrs;
      public NodeRenderFragment child;

      public ButtonGroupRenderer(AttrRenderFragment attrs, NodeRenderFragment child)
      {
        this.attrs = attrs;
        this.child = child;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudButtonGroup>(index);
        // The attribute fragment receives the first number after the component and reports the
        // next free one, which the ChildContent attribute then uses.
        int seq = attrs.Invoke(comp, builder, index + 1);
        builder.AddAttribute(seq, "ChildContent", new RenderFragment(new ChildFragmentRenderer(child, comp).Invoke));
        builder.CloseComponent();
        // ChildContent used seq, so seq + 1 is the next free number. With index 0 and attrs
        // writing three attributes at 1 to 3, ChildContent takes 4 and 5 is returned.
        return seq + 1;
      }
    }

    /// <summary>
    /// Writes one style attribute at index and returns index + 1, so the caller's open element or
    /// component receives it.
    /// </summary>
    internal static class EllipsisStyleRenderer
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          // The text is limited to a 160px width and cut off with an ellipsis instead of wrapping.
          sb.Append("width").Append(": ").Append(160).Append("px; ");
          sb.Append("overflow").Append(": ").Append("hidden").Append("; ");
          sb.Append("text-overflow").Append(": ").Append("ellipsis").Append("; ");
          sb.Append("white-space").Append(": ").Append("nowrap").Append("; ");
          // The declarations are concatenated in order, so the attribute reads "width: 160px;
          // overflow: hidden; text-overflow: ellipsis; white-space: nowrap; ".
          builder.AddAttribute(index, "style", sb.ToString());
        }
        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
        }
        return index + 1;
      }
    }

    /// <summary>
    /// Writes the tool's description as a single text node and uses exactly one sequence number.
    /// </summary>
    internal sealed class ToolNameRenderer
    {
      public ToolSimple tool;

      public ToolNameRenderer(ToolSimple tool)
      {
        this.tool = tool;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, tool.description);
        return index + 1;
      }
    }

    /// <summary>
    /// Attribute decorator, the pattern shared by the wrappers below. The wrapped fragment writes
    /// first and reports its next number, and this class adds its own attribute at that number.
    /// Wrappers can therefore be nested to any depth, and each attribute still gets a distinct
    /// number.
    /// </summary>
    internal sealed class TypoWrapper
    {
      public AttrRenderFragment BaseRender;

      public TypoWrapper(AttrRenderFragment baseRender)
      {
        this.BaseRender = baseRender;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int seq = BaseRender.Invoke(comp, builder, index);
        // Typo is written after everything BaseRender added, so it takes the number BaseRender
        // handed back.
        builder.AddAttribute(seq, "Typo", MudBlazor.Typo.body2);
        return seq + 1;
      }
    }

    /// <summary>
    /// Same adapter as ChildFragmentRenderer, except that the constructor takes the component
    /// first.
    /// </summary>
    internal sealed class PatternFragmentRenderer
    {
      public IComponent comp;
      public NodeRenderFragment ChildRender;

      public PatternFragmentRenderer(IComponent comp, NodeRenderFragment childRender)
      {
        this.comp = comp;
        this.ChildRender = childRender;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        ChildRender.Invoke(comp, tb, 0);
      }
    }

    /// <summary>
    /// Starts the attribute set of a pie chart: the chart type at index and the data array at index
    /// + 1. The array is passed as a reference, so the chart receives the caller's own array.
    /// </summary>
    internal sealed class ChartDataRenderer
    {
      public double[] InputData;

      public ChartDataRenderer(double[] inputData)
      {
        this.InputData = inputData;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "ChartType", MudBlazor.ChartType.Pie);
        int seq = index + 1;
        builder.AddAttribute(seq, "InputData", InputData);
        return seq + 1;
      }
    }

    /// <summary>
    /// Adds InputLabels after the wrapped attributes. MudChart pairs these labels with the
    /// InputData entries by position.
    /// </summary>
    internal sealed class InputLabelsRenderer
    {
      public AttrRenderFragment render;
      public string[] Labels;

      public InputLabelsRenderer(AttrRenderFragment render, string[] labels)
      {
        this.render = render;
        this.Labels = labels;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int seq = render.Invoke(comp, builder, index);
        builder.AddAttribute(seq, "InputLabels", Labels);
        return seq + 1;
      }
    }

    /// <summary>
    /// Adds a fixed 50px Width after the wrapped attributes. When FixedHeightRenderer is also
    /// applied, the result is a 50px square.
    /// </summary>
    internal sealed class FixedWidthRenderer
    {
      public AttrRenderFragment render;

      public FixedWidthRenderer(AttrRenderFragment render)
      {
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int seq = render.Invoke(comp, builder, index);
        builder.AddAttribute(seq, "Width", "50px");
        return seq + 1;
      }
    }

    /// <summary>
    /// Adds a fixed 50px Height after the wrapped attributes.
    /// </summary>
    internal sealed class FixedHeightRenderer
    {
      public AttrRenderFragment render;

      public FixedHeightRenderer(AttrRenderFragment render)
      {
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int seq = render.Invoke(comp, builder, index);
        builder.AddAttribute(seq, "Height", "50px");
        return seq + 1;
      }
    }

    /// <summary>
    /// Puts the chart legend above the chart.
    /// </summary>
    internal sealed class LegendPositionRenderer
    {
      public AttrRenderFragment render;

      public LegendPositionRenderer(AttrRenderFragment render)
      {
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // In a chain that starts with ChartDataRenderer at 1, the data takes 1 and 2, labels 3,
        // width 4, height 5 and this legend 6, and 7 is returned.
        int seq = render.Invoke(comp, builder, index);
        builder.AddAttribute(seq, "LegendPosition", MudBlazor.Position.Top);
        return seq + 1;
      }
    }

    internal sealed partial class ToolCardState
    {
      /// <summary>
      /// rem and req hold percentages already computed by ToolCardRenderFunc. rem is an F# option,
      /// where null means None, while req is a value option tested through ValueNone, so absence is
      /// checked differently for the two.
      /// </summary>
      public ToolSimple tool;
      public FSharpOption<int> duploId;
      public FSharpOption<string> duploText;
      public IToolComponent toolComp;
      public Fun.Blazor.I18n.I18n i18n;
      public bool showToolLife;
      public FSharpOption<double> rem;
      public FSharpValueOption<double> req;

      public ToolCardState(ToolSimple tool, FSharpOption<int> duploId, FSharpOption<string> duploText, IToolComponent toolComp, Fun.Blazor.I18n.I18n i18n, bool showToolLife, FSharpOption<double> rem, FSharpValueOption<double> req)
      {
        this.tool = tool;
        this.duploId = duploId;
        this.duploText = duploText;
        this.toolComp = toolComp;
        this.i18n = i18n;
        this.showToolLife = showToolLife;
        this.rem = rem;
        this.req = req;
      }
    }

    /// <summary>
    /// F# function object passed as RenderFn. Its tuple input type matches the DIComponent type
    /// argument used in ToolCardComponent, which supplies the hook and the tool service.
    /// </summary>
    internal sealed class ToolCardRenderFunc : FSharpFunc<Tuple<IComponentHook, IToolComponent>, Task<NodeRenderFragment>>
    {
      public ToolSimple tool;
      public FSharpOption<int> duploId;
      public FSharpOption<string> duploText;
      public FSharpOption<double> duploLifeTime;
      public FSharpOption<double> lifeTime;
      public FSharpOption<double> operationTime;
      public FSharpOption<bool> showToolLife;

      internal ToolCardRenderFunc(ToolSimple tool, FSharpOption<int> duploId, FSharpOption<string> duploText, FSharpOption<double> duploLifeTime, FSharpOption<double> lifeTime, FSharpOption<double> operationTime, FSharpOption<bool> showToolLife)
      {
        this.tool = tool;
        this.duploId = duploId;
        this.duploText = duploText;
        this.duploLifeTime = duploLifeTime;
        this.lifeTime = lifeTime;
        this.operationTime = operationTime;
        this.showToolLife = showToolLife;
      }

      /// <summary>
      /// Resolves the hook and tool service from the injected tuple, derives the display numbers
      /// once and hands them to the card state. The result is already complete, so it is wrapped
      /// with Task.FromResult instead of awaiting anything.
      /// </summary>
      public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IToolComponent> services)
      {
        IComponentHook hook = services.Item1;
        IToolComponent toolComp = services.Item2;
        // The I18n is looked up through the hook's shared store, and its Value at this moment is
        // stored in the card state.
        Fun.Blazor.I18n.I18n i18n = global::LanriNor.Client.Share.ShareStore.GetI18n(global::LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
        // Tool life is shown unless the caller explicitly passes false; an omitted option counts
        // as true.
        bool showLife = showToolLife != null ? showToolLife.Value : true;
        // Remaining life arrives as a fraction and is turned into a rounded percentage: a
        // duploLifeTime of 0.437 becomes 44. With no duploLifeTime the remaining value stays None.
        FSharpOption<double> rem = duploLifeTime != null
          ? FSharpOption<double>.Some(Math.Round(100d * duploLifeTime.Value))
          : null;
        FSharpValueOption<double> req;
        // A requirement is computed only when both lifeTime and operationTime are given; if either
        // is missing the value is ValueNone rather than a guessed number.
        if (lifeTime != null && operationTime != null)
        {
          // With lifeTime 80 and operationTime 10 the ratio is 0.125, or 12.5 percent.
          // Math.Round's default half-to-even rule then gives 12, not 13.
          double life = lifeTime.Value;
          // The zero check matters because a double division by zero would not throw but would
          // give infinity or NaN, which would then be rounded and rendered.
          double ratio = life == 0d ? 0d : operationTime.Value / life;
          // The required-life percentage is operation time over tool life, rounded to a whole
          // percent: lifeTime 80 and operationTime 20 give 0.25, shown as 25. A zero life yields 0
          // instead of dividing by zero, so the card never receives an infinite or NaN value.
          req = FSharpValueOption<double>.NewValueSome(Math.Round(ratio * 100d));
        }
        else
        {
          req = FSharpValueOption<double>.ValueNone;
        }
        // All derived values go into a new ToolCardState, whose Invoke becomes the card fragment.
        // tool, duploId and duploText pass through unchanged.
        return Task.FromResult(new NodeRenderFragment(new ToolCardState(tool, duploId, duploText, toolComp, i18n, showLife, rem, req).Invoke));
      }
    }

    /// <summary>
    /// Holds the ToolCard.Create arguments until render time. It then opens a DIComponent for the
    /// hook and tool service and hands everything to ToolCardRenderFunc.
    /// </summary>
    internal sealed class ToolCardComponent
    {
      public ToolSimple tool;
      public FSharpOption<int> duploId;
      public FSharpOption<string> duploText;
      public FSharpOption<double> duploLifeTime;
      public FSharpOption<double> lifeTime;
      public FSharpOption<double> operationTime;
      public FSharpOption<bool> showToolLife;

      public ToolCardComponent(ToolSimple tool, FSharpOption<int> duploId, FSharpOption<string> duploText, FSharpOption<double> duploLifeTime, FSharpOption<double> lifeTime, FSharpOption<double> operationTime, FSharpOption<bool> showToolLife)
      {
        this.tool = tool;
        this.duploId = duploId;
        this.duploText = duploText;
        this.duploLifeTime = duploLifeTime;
        this.lifeTime = lifeTime;
        this.operationTime = operationTime;
        this.showToolLife = showToolLife;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<DIComponent<Tuple<IComponentHook, IToolComponent>>>(index);
        int seq = index + 1;
        // Keying on the tool makes Blazor replace the card when a different tool object is
        // rendered at this position, instead of reusing the old card state for the new tool.
        builder.SetKey(tool);
        // SetKey uses no sequence number, so RenderFn still takes index + 1. With index 0,
        // RenderFn takes 1, IsStatic takes 2, and 3 is returned.
        builder.AddAttribute(seq, "RenderFn", new ToolCardRenderFunc(tool, duploId, duploText, duploLifeTime, lifeTime, operationTime, showToolLife));
        seq++;
        // IsStatic is true, so the render function's result is treated as fixed for this component
        // instance; changed inputs reach the card through the tool key rather than through a
        // re-run.
        builder.AddAttribute(seq, "IsStatic", true);
        seq++;
        builder.CloseComponent();
        return seq;
      }
    }

    /// <summary>
    /// Makes text render as a block with body2 typography. The style takes index and Typo takes
    /// index + 1, so two numbers are used.
    /// </summary>
    internal static class BlockTypoRenderer
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          sb.Append("display").Append(": ").Append("block").Append("; ");
          builder.AddAttribute(index, "style", sb.ToString());
        }
        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
        }
        int seq = index + 1;
        builder.AddAttribute(seq, "Typo", MudBlazor.Typo.body2);
        return seq + 1;
      }
    }

    /// <summary>
    /// Writes its captured text as one text node and returns the next number.
    /// </summary>
    internal sealed class TextContentRenderer
    {
      public string Text;

      public TextContentRenderer(string text)
      {
        this.Text = text;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, Text);
        return index + 1;
      }
    }

    internal static class DashContentRenderer
    {
      /// <summary>
      /// Writes a literal "-" as a single node, the same dash placeToStr uses when a place has no
      /// name.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, "-");
        return index + 1;
      }
    }

    /// <summary>
    /// Decorates a node fragment rather than an attribute fragment, so the dimension text lands
    /// after whatever nodes render emits.
    /// </summary>
    internal sealed class PlaceLabelRenderer
    {
      public LocationPlace place;
      public NodeRenderFragment render;

      public PlaceLabelRenderer(LocationPlace place, NodeRenderFragment render)
      {
        this.place = place;
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // The label renders first, then the dimensions are appended as " a/b/c" using the sequence
        // number the label returned.
        int seq = render.Invoke(comp, builder, index);
        builder.AddContent(seq, $" {place.firstDim}/{place.secondDim}/{place.thirdDim}");
        return seq + 1;
      }
    }

    /// <summary>
    /// Another RenderFragment adapter that always starts the child at sequence 0.
    /// </summary>
    internal sealed class FragmentInvoker
    {
      public IComponent comp;
      public NodeRenderFragment child;

      public FragmentInvoker(IComponent comp, NodeRenderFragment child)
      {
        this.comp = comp;
        this.child = child;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        child.Invoke(comp, tb, 0);
      }
    }

    internal sealed partial class PlaceDataHolder
    {
      public LocationPlace place;

      public PlaceDataHolder(LocationPlace place)
      {
        this.place = place;
      }
    }

    /// <summary>
    /// Starts a style chain. It appends straight to sb with no inner CombineKeyValue, so it is the
    /// innermost step and its declaration comes first.
    /// </summary>
    internal sealed class BorderStyleAppender
    {
      public string style;

      public BorderStyleAppender(string style)
      {
        this.style = style;
      }

      internal StringBuilder Invoke(StringBuilder sb)
      {
        return sb.Append("border").Append(": ").Append(style).Append("; ");
      }
    }

    /// <summary>
    /// Runs the inner chain first and then appends display: flex. Declarations therefore come out
    /// in nesting order: Border wrapped by Flex gives "border: x; display: flex; ".
    /// </summary>
    internal sealed class FlexStyleAppender
    {
      public CombineKeyValue comb;

      public FlexStyleAppender(CombineKeyValue comb)
      {
        this.comb = comb;
      }

      internal StringBuilder Invoke(StringBuilder sb)
      {
        return comb.Invoke(sb).Append("display").Append(": ").Append("flex").Append("; ");
      }
    }

    internal sealed class CenterAlignAppender
    {
      public CombineKeyValue comb;

      public CenterAlignAppender(CombineKeyValue comb)
      {
        this.comb = comb;
      }

      internal StringBuilder Invoke(StringBuilder sb)
      {
        return comb.Invoke(sb).Append("align-items").Append(": ").Append("center").Append("; ");
      }
    }

    /// <summary>
    /// value is inserted verbatim, so it must carry its own unit. "8px" yields "gap: 8px; ".
    /// </summary>
    internal sealed class GapStyleAppender
    {
      public CombineKeyValue comb;
      public string value;

      public GapStyleAppender(CombineKeyValue comb, string value)
      {
        this.comb = comb;
        this.value = value;
      }

      internal StringBuilder Invoke(StringBuilder sb)
      {
        return comb.Invoke(sb).Append("gap").Append(": ").Append(value).Append("; ");
      }
    }

    /// <summary>
    /// Appends a fixed 4px left padding after the inner chain.
    /// </summary>
    internal sealed class PaddingLeftAppender
    {
      public CombineKeyValue comb;

      public PaddingLeftAppender(CombineKeyValue comb)
      {
        this.comb = comb;
      }

      internal StringBuilder Invoke(StringBuilder sb)
      {
        return comb.Invoke(sb).Append("padding-left").Append(": ").Append(4).Append("px; ");
      }
    }

    /// <summary>
    /// Appends a fixed 8px right padding after the inner chain, twice the left padding.
    /// </summary>
    internal sealed class PaddingRightAppender
    {
      public CombineKeyValue comb;

      public PaddingRightAppender(CombineKeyValue comb)
      {
        this.comb = comb;
      }

      internal StringBuilder Invoke(StringBuilder sb)
      {
        return comb.Invoke(sb).Append("padding-right").Append(": ").Append(8).Append("px; ");
      }
    }

    internal sealed partial class PlaceCardState
    {
      public LocationPlace place;

      public PlaceCardState(LocationPlace place)
      {
        this.place = place;
      }
    }

    /// <summary>
    /// Adapts SetKey to the attribute-fragment signature, so a key can be threaded through the same
    /// sequence chain as the attributes.
    /// </summary>
    internal sealed class KeySetter
    {
      public string Key;

      public KeySetter(string key)
      {
        this.Key = key;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Setting a key adds no frame, so the same sequence number is returned for the next
        // attribute to use.
        builder.SetKey(Key);
        return index;
      }
    }

    /// <summary>
    /// Predicate over location details. It is true only when LocationId equals the captured id, so
    /// with id 7 only details whose LocationId is 7 pass.
    /// </summary>
    internal sealed class LocationIdMatcher : FSharpFunc<MlocationDetail, bool>
    {
      public int locationId;

      internal LocationIdMatcher(int locationId)
      {
        this.locationId = locationId;
      }

      public override bool Invoke(MlocationDetail detail)
      {
        return detail.LocationId == locationId;
      }
    }

    /// <summary>
    /// Renders a div holding fixed text. The element takes index, the text takes index + 1, and
    /// index + 2 is returned.
    /// </summary>
    internal static class DivPlaceholder
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, "div");
        int seq = index + 1;
        builder.AddContent(seq, "XXX");
        seq++;
        builder.CloseElement();
        return seq;
      }
    }

    internal sealed partial class LocationAdaptiveFactory : FSharpFunc<Tuple<FSharpList<MlocationDetail>, bool>, IAdaptiveValue<NodeRenderFragment>>
    {
      /// <summary>
      /// The location this factory builds for. Its input tuple, a detail list with a loading flag,
      /// has the shape LoadingStateSplitter produces.
      /// </summary>
      public int locationId;

      internal LocationAdaptiveFactory(int locationId)
      {
        this.locationId = locationId;
      }
    }

    internal sealed class LoadingStateSplitter : FSharpFunc<LoadingState<FSharpList<MlocationDetail>>, Tuple<FSharpList<MlocationDetail>, bool>>
    {
      /// <summary>
      /// Stands in for the list whenever the state carries none, during a first load or in any
      /// other untyped state.
      /// </summary>
      public FSharpList<MlocationDetail> defaultValue;

      internal LoadingStateSplitter(FSharpList<MlocationDetail> defaultValue)
      {
        this.defaultValue = defaultValue;
      }

      public override Tuple<FSharpList<MlocationDetail>, bool> Invoke(LoadingState<FSharpList<MlocationDetail>> state)
      {
        // Splits a loading state into the list to show and an "is loading" flag. A reload keeps
        // the previously loaded items visible while flagging that loading is under way.
        if (state is LoadingState<FSharpList<MlocationDetail>>.Loaded loaded)
        {
          return Tuple.Create(loaded.Item, false);
        }
        // Both typed cases are matched before the IsLoading property is checked. As a result, a
        // state that carries items always returns those items.
        if (state is LoadingState<FSharpList<MlocationDetail>>.Reloading reloading)
        {
          return Tuple.Create(reloading.Item, true);
        }
        // An initial load has no data yet, so the default list is shown with the loading flag set.
        if (state.IsLoading)
        {
          return Tuple.Create(defaultValue, true);
        }
        // Any other state, such as a failure, falls back to the default list with no loading flag.
        return Tuple.Create(defaultValue, false);
      }
    }

    /// <summary>
    /// Produces exactly the same declaration as BorderStyleAppender. Each Writer class below
    /// matches its Appender counterpart one for one.
    /// </summary>
    internal sealed class BorderStyleWriter
    {
      public string style;

      public BorderStyleWriter(string style)
      {
        this.style = style;
      }

      internal StringBuilder Invoke(StringBuilder sb)
      {
        return sb.Append("border").Append(": ").Append(style).Append("; ");
      }
    }

    /// <summary>
    /// Like FlexStyleAppender, runs the inner chain before adding display: flex.
    /// </summary>
    internal sealed class FlexStyleWriter
    {
      public CombineKeyValue comb;

      public FlexStyleWriter(CombineKeyValue comb)
      {
        this.comb = comb;
      }

      internal StringBuilder Invoke(StringBuilder sb)
      {
        return comb.Invoke(sb).Append("display").Append(": ").Append("flex").Append("; ");
      }
    }

    /// <summary>
    /// Runs the inner chain and then adds align-items: center.
    /// </summary>
    internal sealed class CenterAlignWriter
    {
      public CombineKeyValue comb;

      public CenterAlignWriter(CombineKeyValue comb)
      {
        this.comb = comb;
      }

      internal StringBuilder Invoke(StringBuilder sb)
      {
        return comb.Invoke(sb).Append("align-items").Append(": ").Append("center").Append("; ");
      }
    }

    /// <summary>
    /// Runs the inner chain and then adds a gap with the verbatim value, which must include its
    /// unit.
    /// </summary>
    internal sealed class GapStyleWriter
    {
      public CombineKeyValue comb;
      public string value;

      public GapStyleWriter(CombineKeyValue comb, string value)
      {
        this.comb = comb;
        this.value = value;
      }

      internal StringBuilder Invoke(StringBuilder sb)
      {
        return comb.Invoke(sb).Append("gap").Append(": ").Append(value).Append("; ");
      }
    }

    /// <summary>
    /// Runs the inner chain and then adds a 4px left padding.
    /// </summary>
    internal sealed class PaddingLeftWriter
    {
      public CombineKeyValue comb;

      public PaddingLeftWriter(CombineKeyValue comb)
      {
        this.comb = comb;
      }

      internal StringBuilder Invoke(StringBuilder sb)
      {
        return comb.Invoke(sb).Append("padding-left").Append(": ").Append(4).Append("px; ");
      }
    }

    /// <summary>
    /// Runs the inner chain and then adds an 8px right padding.
    /// </summary>
    internal sealed class PaddingRightWriter
    {
      public CombineKeyValue comb;

      public PaddingRightWriter(CombineKeyValue comb)
      {
        this.comb = comb;
      }

      internal StringBuilder Invoke(StringBuilder sb)
      {
        return comb.Invoke(sb).Append("padding-right").Append(": ").Append(8).Append("px; ");
      }
    }

    internal sealed partial class LocationHookState
    {
      /// <summary>
      /// Pairs the location id with the hook that DIComponent supplied, so the state's Invoke can
      /// render with access to that hook.
      /// </summary>
      public int locationId;
      public IComponentHook hook;

      public LocationHookState(int locationId, IComponentHook hook)
      {
        this.locationId = locationId;
        this.hook = hook;
      }
    }

    /// <summary>
    /// Called with the resolved hook. It only captures the id and the hook into a
    /// LocationHookState, so no rendering work happens until that state's Invoke runs.
    /// </summary>
    internal sealed class LocationHookRenderFunc : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
    {
      public int locationId;

      internal LocationHookRenderFunc(int locationId)
      {
        this.locationId = locationId;
      }

      public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
      {
        return Task.FromResult(new NodeRenderFragment(new LocationHookState(locationId, hook).Invoke));
      }
    }

    internal sealed class LocationCardComponent
    {
      public int locationId;

      public LocationCardComponent(int locationId)
      {
        this.locationId = locationId;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<DIComponent<IComponentHook>>(index);
        // A fresh Guid key is generated on every render, so Blazor sees a new component each time
        // and rebuilds the location card from scratch rather than diffing it against the previous
        // one.
        string key = "DIComponent-" + Guid.NewGuid().ToString();
        AttrRenderFragment keyAttr = new AttrRenderFragment(new KeySetter(key).Invoke);
        // KeySetter uses no number, so seq equals index + 1. With index 0, RenderFn takes 1,
        // IsStatic takes 2, and 3 is returned.
        int seq = keyAttr.Invoke(comp, builder, index + 1);
        builder.AddAttribute(seq, "RenderFn", new LocationHookRenderFunc(locationId));
        seq++;
        builder.AddAttribute(seq, "IsStatic", false);
        seq++;
        builder.CloseComponent();
        return seq;
      }
    }

    internal sealed class DuploLocationRegion
    {
      public ToolDuplo duplo;

      public DuploLocationRegion(ToolDuplo duplo)
      {
        this.duplo = duplo;
      }

      /// <summary>
      /// Chooses what to show for a copy of a tool, checked in this order: its current place if it
      /// has one; otherwise, for a location of type 5 that has a parent, the parent location;
      /// otherwise its own current location.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
      {
        // A region gives the nested card its own sequence numbering, which is why the card can
        // start at 0 without colliding with the caller's sequence numbers.
        builder.OpenRegion(sequence);
        NodeRenderFragment card;
        // curPlace is an F# option in which null means None, so Value is read only after the null
        // check.
        if (duplo.curPlace != null)
        {
          card = placeCard(duplo.curPlace.Value);
        }
        else if (duplo.curLocation.locationTypeIdValue == 5 && duplo.curLocation.upLocationValue != null)
        {
          card = locationCard(duplo.curLocation.upLocationValue.Value.locationIdValue);
        }
        else
        {
          card = locationCard(duplo.curLocation.locationIdValue);
        }
        card.Invoke(comp, builder, 0);
        builder.CloseRegion();
        // The region occupies just one sequence slot in the outer builder, whatever the card emits
        // inside it.
        return sequence + 1;
      }
    }

    /// <summary>
    /// Behaves like KeySetter, returning index unchanged. AllocationMenuComponent uses it for its
    /// random key.
    /// </summary>
    internal sealed class DuploKeySetter
    {
      public string Key;

      public DuploKeySetter(string key)
      {
        this.Key = key;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.SetKey(Key);
        return index;
      }
    }

    /// <summary>
    /// Writes Dense and then Label. With index 2 they take 2 and 3, and 4 is returned.
    /// </summary>
    internal sealed class DenseLabelField
    {
      public string Label;

      public DenseLabelField(string label)
      {
        this.Label = label;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Dense", true);
        int seq = index + 1;
        builder.AddAttribute(seq, "Label", Label);
        return seq + 1;
      }
    }

    /// <summary>
    /// Adds an Icon attribute holding inline SVG after the wrapped attributes.
    /// </summary>
    internal sealed class IconRenderer
    {
      public AttrRenderFragment render;

      public IconRenderer(AttrRenderFragment render)
      {
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int seq = render.Invoke(comp, builder, index);
        builder.AddAttribute(seq, "Icon", "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M16 17.01V10h-2v7.01h-3L15 21l4-3.99h-3zM9 3L5 6.99h3V14h2V6.99h3L9 3zm7 14.01V10h-2v7.01h-3L15 21l4-3.99h-3zM9 3L5 6.99h3V14h2V6.99h3L9 3z\"/>");
        return seq + 1;
      }
    }

    /// <summary>
    /// Adds the outlined Variant after the wrapped attributes.
    /// </summary>
    internal sealed class VariantRenderer
    {
      public AttrRenderFragment render;

      public VariantRenderer(AttrRenderFragment render)
      {
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int seq = render.Invoke(comp, builder, index);
        builder.AddAttribute(seq, "Variant", MudBlazor.Variant.Outlined);
        return seq + 1;
      }
    }

    internal static class ClickEventHandlers
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Default handling and propagation of the click are both stopped, so clicks inside this
        // element do not reach or trigger the enclosing element.
        builder.AddEventPreventDefaultAttribute(index, "onclick", true);
        // Two attributes on the same event name still need distinct sequence numbers, so
        // prevent-default takes index and stop-propagation takes index + 1.
        int seq = index + 1;
        builder.AddEventStopPropagationAttribute(seq, "onclick", true);
        return seq + 1;
      }
    }

    /// <summary>
    /// Wraps the F# setter in a void method, so it can back an Action&lt;string&gt;. F#'s unit
    /// result is discarded.
    /// </summary>
    internal sealed class SetValueInvoker
    {
      public FSharpFunc<string, Unit> setF;

      public SetValueInvoker(FSharpFunc<string, Unit> setF)
      {
        this.setF = setF;
      }

      internal void Invoke(string value)
      {
        setF.Invoke(value);
      }
    }

    /// <summary>
    /// Renders a dense, outlined search field with a start adornment. With index 0 the seven
    /// attributes take 1 to 7, and 8 is returned.
    /// </summary>
    internal sealed class TextFieldRenderer
    {
      public FSharpFunc<string, Unit> setF;
      public string CurrentValue;

      public TextFieldRenderer(FSharpFunc<string, Unit> setF, string currentValue)
      {
        this.setF = setF;
        this.CurrentValue = currentValue;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudTextField<string>>(index);
        int seq = index + 1;
        builder.AddAttribute(seq, "Margin", MudBlazor.Margin.Dense);
        seq++;
        builder.AddAttribute(seq, "Variant", MudBlazor.Variant.Outlined);
        seq++;
        builder.AddAttribute(seq, "Adornment", MudBlazor.Adornment.Start);
        seq++;
        builder.AddAttribute(seq, "AdornmentIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/>");
        seq++;
        // The search field takes focus as soon as it is shown, so the user can begin typing
        // without clicking into it first.
        builder.AddAttribute(seq, "AutoFocus", true);
        seq++;
        // Value and ValueChanged form Blazor's binding pair. Edits go out through setF, and the
        // text comes back as CurrentValue when the caller renders again.
        builder.AddAttribute(seq, "Value", CurrentValue);
        seq++;
        // Each change in the text field is passed straight to setF, which lets the caller update
        // the filter on every keystroke.
        builder.AddAttribute<string>(seq, "ValueChanged", EventCallback.Factory.Create<string>(comp, new Action<string>(new SetValueInvoker(setF).Invoke)));
        seq++;
        builder.CloseComponent();
        return seq;
      }
    }

    /// <summary>
    /// RenderFragment adapter for menu item content, starting the child at sequence 0.
    /// </summary>
    internal sealed class MenuFragmentRenderer
    {
      public NodeRenderFragment child;
      public IComponent comp;

      public MenuFragmentRenderer(NodeRenderFragment child, IComponent comp)
      {
        this.child = child;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        child.Invoke(comp, tb, 0);
      }
    }

    /// <summary>
    /// Opens a MudMenuItem, lets attrs add its attributes, for example an OnClick from
    /// AllocationClickBinder, and then nests child as its ChildContent.
    /// </summary>
    internal sealed class MenuItemRenderer
    {
      public AttrRenderFragment attrs;
      public NodeRenderFragment child;

      public MenuItemRenderer(AttrRenderFragment attrs, NodeRenderFragment child)
      {
        this.attrs = attrs;
        this.child = child;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudMenuItem>(index);
        int seq = attrs.Invoke(comp, builder, index + 1);
        builder.AddAttribute(seq, "ChildContent", new RenderFragment(new MenuFragmentRenderer(child, comp).Invoke));
        builder.CloseComponent();
        return seq + 1;
      }
    }

    /// <summary>
    /// The MouseEventArgs are ignored, and only the two captured allocations reach onClick.
    /// </summary>
    internal sealed class AllocationClickHandler
    {
      public Allocation currentAllocation;
      public FSharpFunc<Allocation, FSharpFunc<Allocation, Unit>> onClick;
      public Allocation alloc;

      public AllocationClickHandler(Allocation currentAllocation, FSharpFunc<Allocation, FSharpFunc<Allocation, Unit>> onClick, Allocation alloc)
      {
        this.currentAllocation = currentAllocation;
        this.onClick = onClick;
        this.alloc = alloc;
      }

      internal void Invoke(MouseEventArgs args)
      {
        // The callback receives the allocation that was current when the menu was rendered,
        // followed by the allocation that was clicked, in that order.
        FSharpFunc<Allocation, Allocation>.InvokeFast<Unit>(onClick, currentAllocation, alloc);
      }
    }

    internal sealed class AllocationClickBinder
    {
      public Allocation currentAllocation;
      public FSharpFunc<Allocation, FSharpFunc<Allocation, Unit>> onClick;
      public Allocation alloc;

      public AllocationClickBinder(Allocation currentAllocation, FSharpFunc<Allocation, FSharpFunc<Allocation, Unit>> onClick, Allocation alloc)
      {
        this.currentAllocation = currentAllocation;
        this.onClick = onClick;
        this.alloc = alloc;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // comp is the callback's receiver, so Blazor routes the click through that component's
        // event handling. A new handler captures this specific alloc for each binder.
        builder.AddAttribute<MouseEventArgs>(index, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new AllocationClickHandler(currentAllocation, onClick, alloc).Invoke)));
        return index + 1;
      }
    }

    /// <summary>
    /// Writes its captured text as one node, the same as TextContentRenderer.
    /// </summary>
    internal sealed class TextContentWriter
    {
      public string Text;

      public TextContentWriter(string text)
      {
        this.Text = text;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, Text);
        return index + 1;
      }
    }

    internal sealed class IntContentRenderer
    {
      public int Number;

      public IntContentRenderer(int number)
      {
        this.Number = number;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // The cast to object selects the AddContent(int, object) overload, which renders the
        // number's string form as text.
        builder.AddContent(index, (object)Number);
        return index + 1;
      }
    }

    /// <summary>
    /// Writes the number as one node, the same as IntContentRenderer.
    /// </summary>
    internal sealed class IntContentWriter
    {
      public int Number;

      public IntContentWriter(int number)
      {
        this.Number = number;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, (object)Number);
        return index + 1;
      }
    }

    /// <summary>
    /// Writes the number as one node, the same as IntContentRenderer.
    /// </summary>
    internal sealed class IntContentEmitter
    {
      public int Number;

      public IntContentEmitter(int number)
      {
        this.Number = number;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, (object)Number);
        return index + 1;
      }
    }

    /// <summary>
    /// Uses three numbers for the icon (component, Size, Icon) and one for the tool number. With
    /// index 0 it returns 4.
    /// </summary>
    internal sealed class DuploIconRenderer
    {
      public ToolDuplo Duplo;

      public DuploIconRenderer(ToolDuplo duplo)
      {
        this.Duplo = duplo;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudIcon>(index);
        int seq = index + 1;
        builder.AddAttribute(seq, "Size", MudBlazor.Size.Small);
        seq++;
        builder.AddAttribute(seq, "Icon", "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M12 8c-2.21 0-4 1.79-4 4s1.79 4 4 4 4-1.79 4-4-1.79-4-4-4zm8.94 3c-.46-4.17-3.77-7.48-7.94-7.94V1h-2v2.06C6.83 3.52 3.52 6.83 3.06 11H1v2h2.06c.46 4.17 3.77 7.48 7.94 7.94V23h2v-2.06c4.17-.46 7.48-3.77 7.94-7.94H23v-2h-2.06zM12 19c-3.87 0-7-3.13-7-7s3.13-7 7-7 7 3.13 7 7-3.13 7-7 7z\"/>");
        seq++;
        builder.CloseComponent();
        // The tool number is added after the icon component is closed, so it appears beside the
        // icon rather than inside it.
        builder.AddContent(seq, (object)Duplo.toolNr);
        return seq + 1;
      }
    }

    internal static class NoOpRenderer
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Adds nothing and hands back the same sequence number, for places where an attribute
        // fragment is required but none is wanted.
        return index;
      }
    }

    internal sealed partial class AllocationPlaceState
    {
      /// <summary>
      /// Pairs an allocation with a place so both can be captured by one closure.
      /// </summary>
      public Allocation alloc;
      public LocationPlace place;

      public AllocationPlaceState(Allocation alloc, LocationPlace place)
      {
        this.alloc = alloc;
        this.place = place;
      }
    }

    /// <summary>
    /// RenderFragment adapter that supplies comp and starts the child at 0.
    /// </summary>
    internal sealed class ComponentFragmentRenderer
    {
      public IComponent comp;
      public NodeRenderFragment child;

      public ComponentFragmentRenderer(IComponent comp, NodeRenderFragment child)
      {
        this.comp = comp;
        this.child = child;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        child.Invoke(comp, tb, 0);
      }
    }

    internal sealed partial class AllocationMenuState
    {
      /// <summary>
      /// Carries the menu inputs together with a Label string and a render1 fragment as one
      /// captured object.
      /// </summary>
      public IEnumerable<Allocation> allAllocations;
      public Allocation currentAllocation;
      public FSharpFunc<Allocation, FSharpFunc<Allocation, Unit>> onClick;
      public string Label;
      public NodeRenderFragment render1;

      public AllocationMenuState(IEnumerable<Allocation> allAllocations, Allocation currentAllocation, FSharpFunc<Allocation, FSharpFunc<Allocation, Unit>> onClick, string label, NodeRenderFragment render1)
      {
        this.allAllocations = allAllocations;
        this.currentAllocation = currentAllocation;
        this.onClick = onClick;
        this.Label = label;
        this.render1 = render1;
      }
    }

    /// <summary>
    /// RenderFragment adapter for the menu's content.
    /// </summary>
    internal sealed class MenuChildRenderer
    {
      public NodeRenderFragment child;
      public IComponent comp;

      public MenuChildRenderer(NodeRenderFragment child, IComponent comp)
      {
        this.child = child;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        child.Invoke(comp, tb, 0);
      }
    }

    /// <summary>
    /// Same shape as MenuItemRenderer but opens a MudMenu, so the nodes written by child end up
    /// inside the menu.
    /// </summary>
    internal sealed class MenuRenderer
    {
      public AttrRenderFragment attrs;
      public NodeRenderFragment child;

      public MenuRenderer(AttrRenderFragment attrs, NodeRenderFragment child)
      {
        this.attrs = attrs;
        this.child = child;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudMenu>(index);
        int seq = attrs.Invoke(comp, builder, index + 1);
        builder.AddAttribute(seq, "ChildContent", new RenderFragment(new MenuChildRenderer(child, comp).Invoke));
        builder.CloseComponent();
        return seq + 1;
      }
    }

    internal sealed partial class AllocationMenuFactory : FSharpFunc<Tuple<string, FSharpFunc<string, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
      /// <summary>
      /// Turns the current filter text and its setter into an adaptive fragment. The i18n is fixed
      /// when AllocationStoreRenderFunc creates the factory.
      /// </summary>
      public IEnumerable<Allocation> allAllocations;
      public Allocation currentAllocation;
      public FSharpFunc<Allocation, FSharpFunc<Allocation, Unit>> onClick;
      public Fun.Blazor.I18n.I18n i18n;

      internal AllocationMenuFactory(IEnumerable<Allocation> allAllocations, Allocation currentAllocation, FSharpFunc<Allocation, FSharpFunc<Allocation, Unit>> onClick, Fun.Blazor.I18n.I18n i18n)
      {
        this.allAllocations = allAllocations;
        this.currentAllocation = currentAllocation;
        this.onClick = onClick;
        this.i18n = i18n;
      }
    }

    internal sealed partial class ChangeValueAction : FSharpFunc<Unit, Unit>
    {
      public ChangeableValue<string> @this;
      public string x;

      internal ChangeValueAction(ChangeableValue<string> @this, string x)
      {
        this.@this = @this;
        this.x = x;
      }

      public override Unit Invoke(Unit unitVar0)
      {
        this.@this.Value = x;
        // Returning null is how an F# unit result is expressed from C#.
        return null;
      }
    }

    internal sealed partial class TextChangeHandler : FSharpFunc<string, Unit>
    {
      /// <summary>
      /// The setter that reaches the search field through ValueTupleMapper. Each call opens its own
      /// transaction, so every keystroke is a separate change.
      /// </summary>
      public ChangeableValue<string> @this;

      internal TextChangeHandler(ChangeableValue<string> @this)
      {
        this.@this = @this;
      }

      public override Unit Invoke(string value)
      {
        // Changes to an adaptive value must happen inside a transaction; writing Value outside
        // transact is not allowed by FSharp.Data.Adaptive.
        return TransactionModule.transact<Unit>(new ChangeValueAction(this.@this, value));
      }
    }

    /// <summary>
    /// Pairs each filter string with the same setter, so the factory receives both the text to show
    /// and the way to change it. Only the string part varies between evaluations.
    /// </summary>
    internal sealed class ValueTupleMapper : FSharpFunc<string, Tuple<string, FSharpFunc<string, Unit>>>
    {
      public FSharpFunc<string, Unit> setValue;

      internal ValueTupleMapper(FSharpFunc<string, Unit> setValue)
      {
        this.setValue = setValue;
      }

      public override Tuple<string, FSharpFunc<string, Unit>> Invoke(string value)
      {
        return new Tuple<string, FSharpFunc<string, Unit>>(value, setValue);
      }
    }

    internal sealed class AllocationStoreRenderFunc : FSharpFunc<IShareStore, Task<NodeRenderFragment>>
    {
      public IEnumerable<Allocation> allAllocations;
      public Allocation currentAllocation;
      public FSharpFunc<Allocation, FSharpFunc<Allocation, Unit>> onClick;

      internal AllocationStoreRenderFunc(IEnumerable<Allocation> allAllocations, Allocation currentAllocation, FSharpFunc<Allocation, FSharpFunc<Allocation, Unit>> onClick)
      {
        this.allAllocations = allAllocations;
        this.currentAllocation = currentAllocation;
        this.onClick = onClick;
      }

      public override Task<NodeRenderFragment> Invoke(IShareStore store)
      {
        // The I18n is read once per RenderFn call and captured by the factory, not re-read on each
        // filter change.
        Fun.Blazor.I18n.I18n i18n = ShareStore.GetI18n(store).Value;
        // adapt is Fun.Blazor's adaptive view builder. Its Run turns the bound adaptive fragment
        // into a NodeRenderFragment that updates when the fragment changes.
        Fun.Blazor.DslAdaptive.AdaptiviewBuilder adaptive = Fun.Blazor.DslAdaptive.adapt;
        AllocationMenuFactory factory = new AllocationMenuFactory(allAllocations, currentAllocation, onClick, i18n);
        // The filter starts empty; each menu instance owns its own ChangeableValue, so typing in
        // one menu never affects another.
        ChangeableValue<string> filter = new ChangeableValue<string>("");
        FSharpFunc<string, Unit> setFilter = new TextChangeHandler(filter);
        // With filter text "ab" the mapped value is the tuple of "ab" and setFilter. A new tuple
        // is produced each time the filter changes.
        IAdaptiveValue<Tuple<string, FSharpFunc<string, Unit>>> filterState =
          AValModule.map<string, Tuple<string, FSharpFunc<string, Unit>>>(new ValueTupleMapper(setFilter), filter);
        // The menu is bound to the filter state, so every filter change rebuilds the menu content
        // through the factory.
        return Task.FromResult(adaptive.Run(AValModule.bind<Tuple<string, FSharpFunc<string, Unit>>, NodeRenderFragment>(factory, filterState)));
      }
    }

    internal sealed class AllocationMenuComponent
    {
      public IEnumerable<Allocation> allAllocations;
      public Allocation currentAllocation;
      public FSharpFunc<Allocation, FSharpFunc<Allocation, Unit>> onClick;

      public AllocationMenuComponent(IEnumerable<Allocation> allAllocations, Allocation currentAllocation, FSharpFunc<Allocation, FSharpFunc<Allocation, Unit>> onClick)
      {
        this.allAllocations = allAllocations;
        this.currentAllocation = currentAllocation;
        this.onClick = onClick;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<DIComponent<IShareStore>>(index);
        // Each render produces a new random key, so the menu component and its filter text are
        // recreated whenever the parent re-renders.
        string key = "DIComponent-" + Guid.NewGuid().ToString();
        AttrRenderFragment keyAttr = new AttrRenderFragment(new DuploKeySetter(key).Invoke);
        // DuploKeySetter uses no number, so seq is index + 1. With index 0, RenderFn takes 1,
        // IsStatic takes 2, and 3 is returned.
        int seq = keyAttr.Invoke(comp, builder, index + 1);
        builder.AddAttribute(seq, "RenderFn", new AllocationStoreRenderFunc(allAllocations, currentAllocation, onClick));
        seq++;
        builder.AddAttribute(seq, "IsStatic", false);
        seq++;
        builder.CloseComponent();
        return seq;
      }
    }
  }
}
