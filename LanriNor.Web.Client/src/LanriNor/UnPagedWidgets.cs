/*
 * Builds the unpaged dashboard canvas in Blazor. unPagedWidgets mounts a DI component whose render
 * function binds three values in turn: the form's item list, then the editing flag, then the
 * store's page id. moveResizeWidget builds each card from a title bar, a move bar and a resizer
 * fragment, all sharing one DashboardItemConfig taken from the item. The move and resize handlers
 * snap pointer values to a 10 px grid and clamp them, serialize the new config into the item's
 * layout, and pass the rebuilt item to a setter from MakeItemUpdater. Attribute and style writers
 * return the next free render sequence number, so they can be chained.
 */
using System.Collections.Generic;
using System;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Share.Dashboard;
using CombineKeyValue = Fun.Css.Internal.CombineKeyValue;

namespace LanriNor
{
  namespace Client.Dashboard {
    [AutoOpen]
    public static partial class UnPagedWidgets {

      /// <summary>
      /// Looks up the widget definition whose Id equals item.WidgetGuid. The result stays None when
      /// none matches, and that option is passed on as is. titleBar is built first because the move
      /// bar state receives it. All three fragments go to ItemRenderContext together with the same
      /// config snapshot.
      /// </summary>
      internal static NodeRenderFragment moveResizeWidget(int index, IComponentHook hook, IShareStore store, bool isSelected, bool isEditing, DashboardItem item, FSharpFunc<DashboardItem, Unit> setItem, FSharpFunc<Unit, Unit> onSelect) {

        // Derived once here, so the move handler, the resizer and the card style all start from
        // the same width, height, left and top.
        var config = DashboardItemConfig.From(item);
        var widget = SeqModule.TryFind<WidgetDef>(new WidgetIdMatcher(item), LanriNor.Client.Widget.Widgets.widgets);

        var titleBar = new NodeRenderFragment(new ItemRenderState(hook, isSelected, isEditing, item, onSelect, widget).Invoke);
        var moveBar = new NodeRenderFragment(new ResizeBarState(isEditing, item, setItem, config, titleBar).Invoke);
        var resizer = new NodeRenderFragment(new ConfigRenderState(item, setItem, config).Invoke);
        return new NodeRenderFragment(new ItemRenderContext(index, store, isSelected, isEditing, item, config, widget, titleBar, moveBar, resizer).Invoke);
      }

      /// <summary>
      /// The setter captures this items snapshot. Each call replaces position i in that snapshot
      /// and passes the whole new list to setItems. i must be within the list bounds for
      /// ListModule.UpdateAt.
      /// </summary>
      internal static FSharpFunc<DashboardItem, Unit> MakeItemUpdater(FSharpFunc<FSharpList<DashboardItem>, Unit> setItems, FSharpList<DashboardItem> items, int i) {
        return new ItemUpdater(setItems, items, i);
      }

      /// <summary>
      /// Public entry point. The returned fragment opens a DI component keyed by this form, which
      /// resolves the hook and the store and renders the adaptive page.
      /// </summary>
      public static NodeRenderFragment unPagedWidgets(DashboardPageForm dashboardForm) {
        return new NodeRenderFragment(new PageRenderComponent(dashboardForm).Invoke);
      }

      /// <summary>
      /// Predicate for SeqModule.TryFind. It is true when the definition Id equals the item's
      /// WidgetGuid, so the first matching definition in the widget list is the one used.
      /// </summary>
      internal sealed class WidgetIdMatcher : FSharpFunc<WidgetDef, bool> {
        public DashboardItem item;
        internal WidgetIdMatcher(DashboardItem item) {
          this.item = item;
        }
        public override bool Invoke(WidgetDef x) {
          return x.Id == item.WidgetGuid;
        }
      }

      /// <summary>
      /// Appends a 30 px high flex row with centered content and the given background color. It
      /// returns the same builder so more declarations can follow.
      /// </summary>
      internal sealed class HeightStyleWriter {
        public string color;
        public HeightStyleWriter(string color) {
          this.color = color;
        }
        internal StringBuilder Invoke(StringBuilder sb) {
          return sb.Append("height").Append(": ").Append(30).Append("px; ")
            .Append("display").Append(": ").Append("flex").Append("; ")
            .Append("align-items").Append(": ").Append("center").Append("; ")
            .Append("background-color").Append(": ").Append(color).Append("; ");
        }
      }

      /// <summary>
      /// Runs comb first and then appends the text color, so comb's declarations come before
      /// "color: ...".
      /// </summary>
      internal sealed class ColorStyleWriter {
        public CombineKeyValue comb;
        public string color;
        public ColorStyleWriter(CombineKeyValue comb, string color) {
          this.comb = comb;
          this.color = color;
        }
        internal StringBuilder Invoke(StringBuilder sb) {
          return comb.Invoke(sb).Append("color").Append(": ").Append(color).Append("; ");
        }
      }

      /// <summary>
      /// Turns a mouse event into a call to onSelect. The event args are ignored, and F# unit is
      /// passed as null.
      /// </summary>
      internal sealed class SelectHandler {
        public FSharpFunc<Unit, Unit> onSelect;
        public SelectHandler(FSharpFunc<Unit, Unit> onSelect) {
          this.onSelect = onSelect;
        }
        internal void Invoke(MouseEventArgs args) {
          onSelect.Invoke(null);
        }
      }

      /// <summary>
      /// Writes inline padding of 2 px at index and the Src parameter at index + 1, then returns
      /// index + 2. The style is turned into a string before the pooled builder goes back in the
      /// finally block, so reusing the builder cannot change it.
      /// </summary>
      internal sealed class ImageSourceAttr {
        public string Source;
        public ImageSourceAttr(string source) {
          this.Source = source;
        }
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
          var sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
          try {
            var style = sb.Append("padding").Append(": ").Append(2).Append("px; ").ToString();
            builder.AddAttribute(index, "style", style);
          } finally {
            Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
          }
          builder.AddAttribute(index + 1, "Src", Source);
          return index + 2;
        }
      }

      /// <summary>
      /// Runs the wrapped writer first, then puts Width at the sequence number it returned. For
      /// example, if render starts at 5 and writes two attributes, Width goes at 7 and the method
      /// returns 8. Width is nullable, so a null value is passed through as is.
      /// </summary>
      internal sealed class WidthAttrWriter {
        public AttrRenderFragment render;
        public int? Width;
        public WidthAttrWriter(AttrRenderFragment render, int? width) {
          this.render = render;
          this.Width = width;
        }
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
          var next = render.Invoke(comp, builder, index);
          builder.AddAttribute(next, "Width", Width);
          return next + 1;
        }
      }

      /// <summary>
      /// Writes 5 px padding and Typo.subtitle2, using two sequence numbers and returning index +
      /// 2.
      /// </summary>
      internal static class TypoAttrWriter {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
          var sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
          try {
            var style = sb.Append("padding").Append(": ").Append(5).Append("px; ").ToString();
            builder.AddAttribute(index, "style", style);
          } finally {
            Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
          }
          builder.AddAttribute(index + 1, "Typo", Typo.subtitle2);
          return index + 2;
        }
      }

      /// <summary>
      /// Adds the text as a single content node and uses one sequence number.
      /// </summary>
      internal sealed class ContentWriter {
        public string text;
        public ContentWriter(string text) {
          this.text = text;
        }
        internal int Invoke(IComponent component, RenderTreeBuilder builder, int index) {
          builder.AddContent(index, text);
          return index + 1;
        }
      }

      /// <summary>
      /// Runs a NodeRenderFragment as a plain builder callback. The body starts at sequence 0, and
      /// the next index it returns is dropped.
      /// </summary>
      internal sealed class ComponentBodyWriter {
        public IComponent comp;
        public NodeRenderFragment body;
        public ComponentBodyWriter(IComponent comp, NodeRenderFragment body) {
          this.comp = comp;
          this.body = body;
        }
        internal void Invoke(RenderTreeBuilder tb) {
          body.Invoke(comp, tb, 0);
        }
      }

      internal sealed partial class ItemRenderState {
        /// <summary>
        /// Captured state for the title bar fragment. widget is None when no definition matched the
        /// item's WidgetGuid.
        /// </summary>
        public IComponentHook hook;
        public bool isSelected;
        public bool isEditing;
        public DashboardItem item;
        public FSharpFunc<Unit, Unit> onSelect;
        public FSharpOption<WidgetDef> widget;
        public ItemRenderState(IComponentHook hook, bool isSelected, bool isEditing, DashboardItem item, FSharpFunc<Unit, Unit> onSelect, FSharpOption<WidgetDef> widget) {
          this.hook = hook;
          this.isSelected = isSelected;
          this.isEditing = isEditing;
          this.item = item;
          this.onSelect = onSelect;
          this.widget = widget;
        }
      }

      /// <summary>
      /// Handles OnMoved for a card. Its geometry comes from the config captured when the card was
      /// built, not from any later state.
      /// </summary>
      internal sealed class MoveHandler : FSharpFunc<Tuple<int, int>, Unit> {
        public bool isEditing;
        public DashboardItem item;
        public FSharpFunc<DashboardItem, Unit> setItem;
        public DashboardItemConfig config;
        internal MoveHandler(bool isEditing, DashboardItem item, FSharpFunc<DashboardItem, Unit> setItem, DashboardItemConfig config) {
          this.isEditing = isEditing;
          this.item = item;
          this.setItem = setItem;
          this.config = config;
        }
        public override Unit Invoke(Tuple<int, int> position) {
          var x = position.Item1;
          var y = position.Item2;
          // When not editing, a move event is ignored and setItem is never called.
          if (!isEditing) {
            return null;
          }
          // Integer division truncates toward zero and then multiplies back, snapping to a 10 px
          // grid. For example, x = 57 gives 50, and y = -13 gives -10, which Max raises to 0.
          // Width and height are kept unchanged.
          var moved = new DashboardItemConfig(config.Width, config.Height, Math.Max(0, x / 10 * 10), Math.Max(0, y / 10 * 10));
          // The new geometry is stored as JSON in the item's layout field using the shared
          // jsonOptions. Id, name, WidgetGuid and configuration are copied unchanged.
          var layout = JsonSerializer.Serialize(moved, AppHttpClientExtensions.jsonOptions);
          return setItem.Invoke(new DashboardItem(item.Id, item.Name, layout, item.WidgetGuid, item.WidgetConfiguration));
        }
      }

      /// <summary>
      /// Passes the move handler as the OnMoved component parameter. The cast picks the object
      /// overload of AddAttribute. Uses one sequence number.
      /// </summary>
      internal sealed class OnMovedAttr {
        public FSharpFunc<Tuple<int, int>, Unit> Handler;
        public OnMovedAttr(FSharpFunc<Tuple<int, int>, Unit> handler) {
          this.Handler = handler;
        }
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
          builder.AddAttribute(index, "OnMoved", (object)Handler);
          return index + 1;
        }
      }

      /// <summary>
      /// Renders the title bar at sequence 0, passing null as the component when comp is None.
      /// </summary>
      internal sealed class TitleBarRender {
        public NodeRenderFragment titleBar;
        public FSharpOption<IComponent> comp;
        public TitleBarRender(NodeRenderFragment titleBar, FSharpOption<IComponent> comp) {
          this.titleBar = titleBar;
          this.comp = comp;
        }
        internal void Invoke(RenderTreeBuilder tb) {
          titleBar.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
      }

      internal sealed partial class ResizeBarState {
        /// <summary>
        /// Captured state for the move bar fragment, including the title bar fragment it receives
        /// from moveResizeWidget.
        /// </summary>
        public bool isEditing;
        public DashboardItem item;
        public FSharpFunc<DashboardItem, Unit> setItem;
        public DashboardItemConfig config;
        public NodeRenderFragment titleBar;
        public ResizeBarState(bool isEditing, DashboardItem item, FSharpFunc<DashboardItem, Unit> setItem, DashboardItemConfig config, NodeRenderFragment titleBar) {
          this.isEditing = isEditing;
          this.item = item;
          this.setItem = setItem;
          this.config = config;
          this.titleBar = titleBar;
        }
      }

      /// <summary>
      /// Handles OnResized for a card. It writes the new size into the item's layout and keeps the
      /// captured left and top.
      /// </summary>
      internal sealed class ResizeHandler : FSharpFunc<Tuple<int, int>, Unit> {
        public DashboardItem item;
        public FSharpFunc<DashboardItem, Unit> setItem;
        public DashboardItemConfig config;
        internal ResizeHandler(DashboardItem item, FSharpFunc<DashboardItem, Unit> setItem, DashboardItemConfig config) {
          this.item = item;
          this.setItem = setItem;
          this.config = config;
        }
        public override Unit Invoke(Tuple<int, int> size) {
          var x = size.Item1;
          var y = size.Item2;
          // Snaps each size to a 10 px grid with a 100 px minimum. For example, x = 257 gives 250,
          // while x = 95 gives 90 and is raised to 100.
          var resized = new DashboardItemConfig(Math.Max(100, x / 10 * 10), Math.Max(100, y / 10 * 10), config.Left, config.Top);
          var layout = JsonSerializer.Serialize(resized, AppHttpClientExtensions.jsonOptions);
          return setItem.Invoke(new DashboardItem(item.Id, item.Name, layout, item.WidgetGuid, item.WidgetConfiguration));
        }
      }

      /// <summary>
      /// Passes the resize handler as the OnResized component parameter and uses one sequence
      /// number.
      /// </summary>
      internal sealed class OnResizedAttr {
        public FSharpFunc<Tuple<int, int>, Unit> Handler;
        public OnResizedAttr(FSharpFunc<Tuple<int, int>, Unit> handler) {
          this.Handler = handler;
        }
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
          builder.AddAttribute(index, "OnResized", (object)Handler);
          return index + 1;
        }
      }

      /// <summary>
      /// Renders a 30 × 30 px div fixed to the bottom-right corner of its positioned parent, with
      /// z-index 1 so it sits above the card content. It holds a MudIcon whose Icon parameter is
      /// inline SVG markup.
      /// </summary>
      internal sealed class MoveIconRender {
        public FSharpOption<IComponent> comp;
        public MoveIconRender(FSharpOption<IComponent> comp) {
          this.comp = comp;
        }
        internal void Invoke(RenderTreeBuilder tb) {
          // Fixed sequence numbers 0 to 3 are used here because this callback fills its own
          // fragment scope, starting at 0.
          tb.OpenElement(0, ((IElementBuilder)DslElements_generated.div).Name);
          var sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
          try {
            var style = sb.Append("right").Append(": ").Append(0).Append("px; ")
              .Append("bottom").Append(": ").Append(0).Append("px; ")
              .Append("position").Append(": ").Append("absolute").Append("; ")
              .Append("height").Append(": ").Append(30).Append("px; ")
              .Append("width").Append(": ").Append(30).Append("px; ")
              .Append("z-index").Append(": ").Append(1).Append("; ")
              .ToString();
            tb.AddAttribute(1, "style", style);
          } finally {
            Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
          }
          tb.OpenComponent<MudIcon>(2);
          tb.AddAttribute(3, "Icon", "<rect fill=\"none\" height=\"24\" width=\"24\"/><path d=\"M20,6.83V20H6.83L20,6.83 M22,2L2,22h20V2L22,2z\"/>");
          tb.CloseComponent();
          tb.CloseElement();
        }
      }

      internal sealed partial class ConfigRenderState {
        /// <summary>
        /// Captured state for the resizer fragment: the item, its setter and the config snapshot.
        /// </summary>
        public DashboardItem item;
        public FSharpFunc<DashboardItem, Unit> setItem;
        public DashboardItemConfig config;
        public ConfigRenderState(DashboardItem item, FSharpFunc<DashboardItem, Unit> setItem, DashboardItemConfig config) {
          this.item = item;
          this.setItem = setItem;
          this.config = config;
        }
      }

      /// <summary>
      /// Start of the card style chain. It makes the card an absolutely positioned flex column with
      /// hidden overflow and grow 1, and sets its height in px from value.
      /// </summary>
      internal sealed class PositionStyleWriter {
        public int value;
        public PositionStyleWriter(int value) {
          this.value = value;
        }
        internal StringBuilder Invoke(StringBuilder sb) {
          return sb.Append("position").Append(": ").Append("absolute").Append("; ")
            .Append("overflow").Append(": ").Append("hidden").Append("; ")
            .Append("display").Append(": ").Append("flex").Append("; ")
            .Append("flex-direction").Append(": ").Append("column").Append("; ")
            .Append("flex-grow").Append(": ").Append(1).Append("; ")
            .Append("height").Append(": ").Append(value).Append("px; ");
        }
      }

      /// <summary>
      /// Runs the earlier writer in comb first and then appends the width. Nesting these writers
      /// fixes the order of the declarations.
      /// </summary>
      internal sealed class WidthStyleWriter {
        public CombineKeyValue comb;
        public int value;
        public WidthStyleWriter(CombineKeyValue comb, int value) {
          this.comb = comb;
          this.value = value;
        }
        internal StringBuilder Invoke(StringBuilder sb) {
          return comb.Invoke(sb).Append("width").Append(": ").Append(value).Append("px; ");
        }
      }

      /// <summary>
      /// Appends the left offset in px after the earlier writer's declarations.
      /// </summary>
      internal sealed class LeftStyleWriter {
        public CombineKeyValue comb;
        public int value;
        public LeftStyleWriter(CombineKeyValue comb, int value) {
          this.comb = comb;
          this.value = value;
        }
        internal StringBuilder Invoke(StringBuilder sb) {
          return comb.Invoke(sb).Append("left").Append(": ").Append(value).Append("px; ");
        }
      }

      /// <summary>
      /// Appends the top offset in px after the earlier writer's declarations.
      /// </summary>
      internal sealed class TopStyleWriter {
        public CombineKeyValue comb;
        public int value;
        public TopStyleWriter(CombineKeyValue comb, int value) {
          this.comb = comb;
          this.value = value;
        }
        internal StringBuilder Invoke(StringBuilder sb) {
          return comb.Invoke(sb).Append("top").Append(": ").Append(value).Append("px; ");
        }
      }

      /// <summary>
      /// Writes the card's inline style and then its Elevation, using two sequence numbers.
      /// </summary>
      internal sealed class ZIndexRender {
        public int zIndex;
        public DashboardItemConfig config;
        public int Elevation;
        public ZIndexRender(int zIndex, DashboardItemConfig config, int elevation) {
          this.zIndex = zIndex;
          this.config = config;
          this.Elevation = elevation;
        }
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
          var sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
          try {
            // The innermost writer's declarations come first. For example, with W=300, H=200,
            // L=40, T=60 and zIndex 2, the style ends "height: 200px; width: 300px; left: 40px;
            // top: 60px; z-index: 2; ".
            var positioned = new CombineKeyValue(new PositionStyleWriter(config.Height).Invoke);
            var sized = new CombineKeyValue(new WidthStyleWriter(positioned, config.Width).Invoke);
            var shifted = new CombineKeyValue(new LeftStyleWriter(sized, config.Left).Invoke);
            var placed = new CombineKeyValue(new TopStyleWriter(shifted, config.Top).Invoke);
            var style = placed.Invoke(sb).Append("z-index").Append(": ").Append(zIndex).Append("; ").ToString();
            builder.AddAttribute(index, "style", style);
          } finally {
            Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
          }
          builder.AddAttribute(index + 1, "Elevation", Elevation);
          return index + 2;
        }
      }

      /// <summary>
      /// Chooses the card header. While editing it shows the move bar, which received the title bar
      /// when it was built; otherwise it shows the plain title bar.
      /// </summary>
      internal sealed class HeaderRegion {
        public bool isEditing;
        public NodeRenderFragment titleBar;
        public NodeRenderFragment moveBar;
        public HeaderRegion(bool isEditing, NodeRenderFragment titleBar, NodeRenderFragment moveBar) {
          this.isEditing = isEditing;
          this.titleBar = titleBar;
          this.moveBar = moveBar;
        }
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence) {
          // A region gives the child its own sequence numbers, so either branch can start at 0
          // without clashing. The outer scope uses only one number.
          builder.OpenRegion(sequence);
          if (isEditing) {
            moveBar.Invoke(comp, builder, 0);
          } else {
            titleBar.Invoke(comp, builder, 0);
          }
          builder.CloseRegion();
          return sequence + 1;
        }
      }

      /// <summary>
      /// Writes nothing and returns the sequence number unchanged, so the render tree is left as it
      /// was.
      /// </summary>
      internal static class NoOpRender {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i) {
          return i;
        }
      }

      /// <summary>
      /// Render function for the widget's DI component. It builds the widget's view from the item's
      /// WidgetConfiguration string and returns it as an already completed Task.
      /// </summary>
      internal sealed class WidgetRenderFn : FSharpFunc<Unit, Task<NodeRenderFragment>> {
        public DashboardItem item;
        public WidgetDef Widget;
        internal WidgetRenderFn(DashboardItem item, WidgetDef widget) {
          this.item = item;
          this.Widget = widget;
        }
        public override Task<NodeRenderFragment> Invoke(Unit x) {
          return Task.FromResult(Widget.View.Invoke(new WidgetViewProp(item.WidgetConfiguration)));
        }
      }

      /// <summary>
      /// Mounts the widget in a DI component marked IsStatic and uses three sequence numbers.
      /// </summary>
      internal sealed class WidgetComponentRender {
        public DashboardItem item;
        public WidgetDef Widget;
        public Tuple<int, string, FSharpOption<int>> Key;
        public WidgetComponentRender(DashboardItem item, WidgetDef widget, Tuple<int, string, FSharpOption<int>> key) {
          this.item = item;
          this.Widget = widget;
          this.Key = key;
        }
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
          builder.OpenComponent<DIComponent<Unit>>(index);
          // The key must be set right after OpenComponent. When any part of the key tuple changes,
          // Blazor drops the old component instance and creates a new one instead of updating it.
          builder.SetKey(Key);
          builder.AddAttribute(index + 1, "RenderFn", new WidgetRenderFn(item, Widget));
          builder.AddAttribute(index + 2, "IsStatic", true);
          builder.CloseComponent();
          return index + 3;
        }
      }

      /// <summary>
      /// Maps an optional refresh key to a constant adaptive fragment. A different view appears
      /// only when this is called again with new inputs, not because the returned value changes.
      /// </summary>
      internal sealed class WidgetRenderFactory : FSharpFunc<FSharpOption<int>, IAdaptiveValue<NodeRenderFragment>> {
        public DashboardItem item;
        public WidgetDef Widget;
        internal WidgetRenderFactory(DashboardItem item, WidgetDef widget) {
          this.item = item;
          this.Widget = widget;
        }
        public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<int> refreshKey) {
          // For example, item 7 with configuration "cfg" and refresh Some 3 gives the key (7,
          // "cfg", Some 3). When the refresh becomes Some 4, the key differs and the widget is
          // mounted again.
          var key = new Tuple<int, string, FSharpOption<int>>(item.Id, item.WidgetConfiguration, refreshKey);
          return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new WidgetComponentRender(item, Widget, key).Invoke));
        }
      }

      /// <summary>
      /// Looks up the captured key in the map and returns None when it is absent.
      /// </summary>
      internal sealed class KeyLookup : FSharpFunc<FSharpMap<int, int>, FSharpOption<int>> {
        public int key;
        internal KeyLookup(int key) {
          this.key = key;
        }
        public override FSharpOption<int> Invoke(FSharpMap<int, int> table) {
          return MapModule.TryFind<int, int>(key, table);
        }
      }

      internal sealed partial class WidgetState {
        /// <summary>
        /// Captured state for one item's widget: the store, the item and the optional definition.
        /// </summary>
        public IShareStore store;
        public DashboardItem item;
        public FSharpOption<WidgetDef> widget;
        public WidgetState(IShareStore store, DashboardItem item, FSharpOption<WidgetDef> widget) {
          this.store = store;
          this.item = item;
          this.widget = widget;
        }
      }

      /// <summary>
      /// Renders the resizer only while editing. The region is opened and closed in both cases, so
      /// the outer scope always uses exactly one sequence number.
      /// </summary>
      internal sealed class ResizerRegion {
        public bool isEditing;
        public NodeRenderFragment resizer;
        public ResizerRegion(bool isEditing, NodeRenderFragment resizer) {
          this.isEditing = isEditing;
          this.resizer = resizer;
        }
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence) {
          builder.OpenRegion(sequence);
          if (isEditing) {
            resizer.Invoke(comp, builder, 0);
          }
          builder.CloseRegion();
          return sequence + 1;
        }
      }

      internal sealed partial class RendersList {
        /// <summary>
        /// Holds a sequence of fragments.
        /// </summary>
        public IEnumerable<NodeRenderFragment> renders;
        public RendersList(IEnumerable<NodeRenderFragment> renders) {
          this.renders = renders;
        }
      }

      /// <summary>
      /// Renders the fragment at sequence 0, passing null as the component when comp is None.
      /// </summary>
      internal sealed class FragmentRender {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;
        public FragmentRender(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
          this.fragment = fragment;
          this.comp = comp;
        }
        internal void Invoke(RenderTreeBuilder tb) {
          fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
      }

      internal sealed partial class ItemRenderContext {
        /// <summary>
        /// Everything the card needs: index0 is the item's position as given to moveResizeWidget,
        /// config is the shared geometry snapshot, and the three fragments are the header and
        /// resizer pieces.
        /// </summary>
        public int index0;
        public IShareStore store;
        public bool isSelected;
        public bool isEditing;
        public DashboardItem item;
        public DashboardItemConfig config;
        public FSharpOption<WidgetDef> widget;
        public NodeRenderFragment titleBar;
        public NodeRenderFragment moveBar;
        public NodeRenderFragment resizer;
        public ItemRenderContext(int index0, IShareStore store, bool isSelected, bool isEditing, DashboardItem item, DashboardItemConfig config, FSharpOption<WidgetDef> widget, NodeRenderFragment titleBar, NodeRenderFragment moveBar, NodeRenderFragment resizer) {
          this.index0 = index0;
          this.store = store;
          this.isSelected = isSelected;
          this.isEditing = isEditing;
          this.item = item;
          this.config = config;
          this.widget = widget;
          this.titleBar = titleBar;
          this.moveBar = moveBar;
          this.resizer = resizer;
        }
      }

      /// <summary>
      /// Setter for a single list position, built by MakeItemUpdater.
      /// </summary>
      internal sealed class ItemUpdater : FSharpFunc<DashboardItem, Unit> {
        public FSharpFunc<FSharpList<DashboardItem>, Unit> setItems;
        public FSharpList<DashboardItem> items;
        public int Index;
        internal ItemUpdater(FSharpFunc<FSharpList<DashboardItem>, Unit> setItems, FSharpList<DashboardItem> items, int index) {
          this.setItems = setItems;
          this.items = items;
          this.Index = index;
        }
        public override Unit Invoke(DashboardItem item) {
          // For example, with items [a; b; c], Index 1 and item b', setItems receives [a; b'; c].
          // The list is always the one captured when this updater was created.
          return setItems.Invoke(ListModule.UpdateAt<DashboardItem>(Index, item, items));
        }
      }

      internal static class EmptyRender {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i) {
          return i;
        }
      }

      /// <summary>
      /// Runs two fragments one after the other, passing the sequence number along. For example, if
      /// First starts at 0 and writes three entries, Second starts at 3, and the return value is
      /// wherever Second stops.
      /// </summary>
      internal sealed class RenderSequence {
        public NodeRenderFragment First;
        public NodeRenderFragment Second;
        public RenderSequence(NodeRenderFragment first, NodeRenderFragment second) {
          this.First = first;
          this.Second = second;
        }
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
          var next = First.Invoke(comp, builder, index);
          return Second.Invoke(comp, builder, next);
        }
      }

      /// <summary>
      /// Two-argument combinator that joins fragments with RenderSequence. The shared Instance can
      /// be used to fold a list of fragments. Joining with a fragment that writes nothing, such as
      /// EmptyRender, leaves the output unchanged.
      /// </summary>
      internal sealed class RenderCombiner : OptimizedClosures.FSharpFunc<NodeRenderFragment, NodeRenderFragment, NodeRenderFragment> {
        internal RenderCombiner() {
        }
        public override NodeRenderFragment Invoke(NodeRenderFragment x, NodeRenderFragment y) {
          return new NodeRenderFragment(new RenderSequence(x, y).Invoke);
        }
        internal static readonly RenderCombiner Instance = new RenderCombiner();
      }

      internal sealed partial class SetValueAction : FSharpFunc<Unit, Unit> {
        /// <summary>
        /// Writes Value into the changeable. FSharp.Data.Adaptive allows changeable writes only
        /// inside a transaction, and PickItemAction supplies that through transact.
        /// </summary>
        public ChangeableValue<FSharpOption<int>> @this;
        public FSharpOption<int> Value;
        public override Unit Invoke(Unit unitVar0) {
          this.@this.Value = Value;
          return null;
        }
      }

      /// <summary>
      /// Marks an item as selected. It stores the item's Id, not its list position, in
      /// selectedIndex.
      /// </summary>
      internal sealed class PickItemAction : FSharpFunc<Unit, Unit> {
        public DashboardPageForm dashboardForm;
        public DashboardItem item;
        internal PickItemAction(DashboardPageForm dashboardForm, DashboardItem item) {
          this.dashboardForm = dashboardForm;
          this.item = item;
        }
        public override Unit Invoke(Unit unitVar0) {
          var selected = dashboardForm.selectedIndex;
          var picked = FSharpOption<int>.Some(item.Id);
          // The write runs inside transact, so anything that depends on selectedIndex is marked
          // out of date when the transaction ends.
          return TransactionModule.transact<Unit>(new SetValueAction(selected, picked));
        }
      }

      internal sealed partial class WidgetRenderSource : FSharpFunc<FSharpOption<int>, IAdaptiveValue<NodeRenderFragment>> {
        /// <summary>
        /// Captured state for the innermost bind over the page id. isEditing is fixed for each
        /// evaluation of the editing bind.
        /// </summary>
        public DashboardPageForm dashboardForm;
        public IComponentHook hook;
        public IShareStore store;
        public FSharpFunc<FSharpList<DashboardItem>, Unit> setItems;
        public FSharpList<DashboardItem> items;
        public bool isEditing;
        internal WidgetRenderSource(DashboardPageForm dashboardForm, IComponentHook hook, IShareStore store, FSharpFunc<FSharpList<DashboardItem>, Unit> setItems, FSharpList<DashboardItem> items, bool isEditing) {
          this.dashboardForm = dashboardForm;
          this.hook = hook;
          this.store = store;
          this.setItems = setItems;
          this.items = items;
          this.isEditing = isEditing;
        }
      }

      /// <summary>
      /// Inner step of the page's adaptive chain. Each time the editing flag changes, a new bind
      /// over the store's page id is made carrying the new isEditing.
      /// </summary>
      internal sealed class EditingRenderSource : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>> {
        public DashboardPageForm dashboardForm;
        public IComponentHook hook;
        public IShareStore store;
        public FSharpFunc<FSharpList<DashboardItem>, Unit> setItems;
        public FSharpList<DashboardItem> items;
        internal EditingRenderSource(DashboardPageForm dashboardForm, IComponentHook hook, IShareStore store, FSharpFunc<FSharpList<DashboardItem>, Unit> setItems, FSharpList<DashboardItem> items) {
          this.dashboardForm = dashboardForm;
          this.hook = hook;
          this.store = store;
          this.setItems = setItems;
          this.items = items;
        }
        public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isEditing) {
          // Every page id change re-runs WidgetRenderSource with these captured items, setter and
          // editing state.
          return AValModule.bind<FSharpOption<int>, NodeRenderFragment>(new WidgetRenderSource(dashboardForm, hook, store, setItems, items, isEditing), Stores.PageIdValue(store));
        }
      }

      /// <summary>
      /// Middle step of the chain. It splits the form field into the item list and its setter, then
      /// binds on the form's editing flag.
      /// </summary>
      internal sealed class ItemsRenderSource : FSharpFunc<Tuple<FSharpList<DashboardItem>, FSharpFunc<FSharpList<DashboardItem>, Unit>>, IAdaptiveValue<NodeRenderFragment>> {
        public DashboardPageForm dashboardForm;
        public IComponentHook hook;
        public IShareStore store;
        internal ItemsRenderSource(DashboardPageForm dashboardForm, IComponentHook hook, IShareStore store) {
          this.dashboardForm = dashboardForm;
          this.hook = hook;
          this.store = store;
        }
        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpList<DashboardItem>, FSharpFunc<FSharpList<DashboardItem>, Unit>> field) {
          // Item2 is the setter that writes the list back to the form field, and Item1 is the
          // current list.
          var setItems = field.Item2;
          var items = field.Item1;
          return AValModule.bind<bool, NodeRenderFragment>(new EditingRenderSource(dashboardForm, hook, store, setItems, items), dashboardForm.editingFlag);
        }
      }

      /// <summary>
      /// Render function for the page's DI component. The nesting is items, then editing flag, then
      /// page id. A change to an outer value rebuilds every bind inside it, while a page id change
      /// re-runs only the innermost step.
      /// </summary>
      internal sealed class PageRenderFn : FSharpFunc<Tuple<IComponentHook, IShareStore>, Task<NodeRenderFragment>> {
        public DashboardPageForm dashboardForm;
        internal PageRenderFn(DashboardPageForm dashboardForm) {
          this.dashboardForm = dashboardForm;
        }
        public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore> services) {
          var hook = services.Item1;
          var store = services.Item2;
          var content = AValModule.bind<Tuple<FSharpList<DashboardItem>, FSharpFunc<FSharpList<DashboardItem>, Unit>>, NodeRenderFragment>(
            new ItemsRenderSource(dashboardForm, hook, store),
            dashboardForm.adaptiveForm.UseField<FSharpList<DashboardItem>>(x => x.DashboardItems));
          // adapt.Run turns the adaptive value into a fragment that re-renders when its inputs
          // change. The result is returned as an already completed Task.
          return Task.FromResult(DslAdaptive.adapt.Run(content));
        }
      }

      /// <summary>
      /// Mounts the page's DI component and uses three sequence numbers: the component, RenderFn
      /// and IsStatic.
      /// </summary>
      internal sealed class PageRenderComponent {
        public DashboardPageForm dashboardForm;
        public PageRenderComponent(DashboardPageForm dashboardForm) {
          this.dashboardForm = dashboardForm;
        }
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
          builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore>>>(index);
          // Keyed by the form object, so passing a different DashboardPageForm instance makes
          // Blazor mount a new component instead of reusing the old one.
          builder.SetKey(dashboardForm);
          builder.AddAttribute(index + 1, "RenderFn", new PageRenderFn(dashboardForm));
          builder.AddAttribute(index + 2, "IsStatic", true);
          builder.CloseComponent();
          return index + 3;
        }
      }
    }
  }
}
