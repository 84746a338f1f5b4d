/*
 * Builds Blazor render-tree fragments for a navigation menu using Fun.Blazor delegates and
 * MudBlazor components. Most nested classes expose an Invoke that writes frames into a
 * RenderTreeBuilder starting at a given sequence number and returns the next free number, so one
 * writer can hand its result to the next. Small holder classes capture values such as text, an
 * href or services for those delegates. Static fields wrap some writers in NodeRenderFragment or
 * builder instances, and properties expose them. Two factories resolve services through
 * DIComponent: one ties a per-instance adaptive flag to the first-after-render hook, the other
 * reads the share store's i18n value.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.JSInterop;
using MudBlazor;
using LanriNor.Client.Share;
using BuildInfo = global::SYS;

namespace LanriNor.Client {
  public static partial class Navmenu {

    /// <summary>
    /// Initialized before MenuItems by textual order. LogoDivRenderer reads it through logoCss only
    /// when the fragment runs, not while the static fields are being built.
    /// </summary>
    private static readonly Fun.Css.Internal.CombineKeyValue MenuStyle =
      new Fun.Css.Internal.CombineKeyValue(FlexCenterStyle.Invoke);

    /// <summary>
    /// Exposed as externalLogo. It renders a flex-centred div that holds a fluid MudImage.
    /// </summary>
    private static readonly NodeRenderFragment MenuItems =
      new NodeRenderFragment(LogoDivRenderer.Invoke);

    /// <summary>
    /// A parameterless builder for the DIComponent that resolves the component hook and the app
    /// HTTP client, exposed as NavmenuComponent.
    /// </summary>
    private static readonly ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, AppHttpClientExtensions.AppHttpClient>>> ClientMenuLayout =
      new ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, AppHttpClientExtensions.AppHttpClient>>>();

    /// <summary>
    /// Exposed publicly as navmenus. Each run emits one keyed DIComponent whose render function is
    /// NavmenuFactory.
    /// </summary>
    private static readonly NodeRenderFragment MenuFooter =
      new NodeRenderFragment(NavmenusRenderer.Invoke);

    /// <summary>
    /// A parameterless builder for a DIComponent that resolves store, JS runtime, hook and dialog
    /// service, exposed as NavmenuHost.
    /// </summary>
    private static readonly ComponentWithChildBuilder<DIComponent<Tuple<IShareStore, IJSRuntime, IComponentHook, IDialogService>>> DialogMenuLayout =
      new ComponentWithChildBuilder<DIComponent<Tuple<IShareStore, IJSRuntime, IComponentHook, IDialogService>>>();

    internal static Fun.Css.Internal.CombineKeyValue logoCss {
      get
      {
        return MenuStyle;
      }
    }

    internal static NodeRenderFragment externalLogo {
      get
      {
        return MenuItems;
      }
    }

    internal static ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, AppHttpClientExtensions.AppHttpClient>>> NavmenuComponent {
      get
      {
        return ClientMenuLayout;
      }
    }

    /// <summary>
    /// Sets isDefined to true inside an FSharp.Data.Adaptive transaction, so adaptive values that
    /// depend on it are marked out of date when the transaction ends.
    /// </summary>
    internal static void MarkDefined(ChangeableValue<bool> isDefined, string value) {
      TransactionModule.transact<Unit>(new SetDefinedFunction(isDefined));
    }

    public static NodeRenderFragment navmenus {
      get
      {
        return MenuFooter;
      }
    }

    internal static ComponentWithChildBuilder<DIComponent<Tuple<IShareStore, IJSRuntime, IComponentHook, IDialogService>>> NavmenuHost {
      get
      {
        return DialogMenuLayout;
      }
    }

    internal static class FlexCenterStyle {
      /// <summary>
      /// Appends "display: flex; justify-content: center; align-items: center; " to the given
      /// builder and returns that same builder so the caller can call ToString on it.
      /// </summary>
      internal static StringBuilder Invoke(StringBuilder sb) {
        return sb.Append("display").Append(": ").Append("flex").Append("; ")
          .Append("justify-content").Append(": ").Append("center").Append("; ")
          .Append("align-items").Append(": ").Append("center").Append("; ");
      }
    }

    /// <summary>
    /// Attribute-stage writer that attaches a Blizor diff key to the element or component that is
    /// currently open.
    /// </summary>
    internal sealed class KeySetter {
      public string Key;

      public KeySetter(string key) {
        Key = key;
      }

      /// <summary>
      /// SetKey adds no frame, so the incoming sequence number is returned unchanged for the next
      /// attribute.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.SetKey(Key);
        return index;
      }
    }

    /// <summary>
    /// Transaction body passed by MarkDefined. It sets the flag to true.
    /// </summary>
    internal sealed class SetDefinedFunction : FSharpFunc<Unit, Unit> {
      public ChangeableValue<bool> isDefined;

      internal SetDefinedFunction(ChangeableValue<bool> isDefined) {
        this.isDefined = isDefined;
      }

      public override Unit Invoke(Unit unit) {
        isDefined.Value = true;
        // F# represents unit as null in compiled code, so null is the unit result here.
        return null;
      }
    }

    internal sealed partial class ObserveFirstRender : FSharpFunc<Unit, Unit> {
      /// <summary>
      /// Holds the client and the flag that NavmenuFragmentFactory passes to the hook's
      /// first-after-render observable. Its Invoke is declared in another part of this partial
      /// class.
      /// </summary>
      public AppHttpClientExtensions.AppHttpClient http;
      public ChangeableValue<bool> isDefined;

      internal ObserveFirstRender(AppHttpClientExtensions.AppHttpClient http, ChangeableValue<bool> isDefined) {
        this.http = http;
        this.isDefined = isDefined;
      }
    }

    internal static class PassThroughRender {
      /// <summary>
      /// Writes nothing and consumes no sequence number.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        return index;
      }
    }

    internal static class LogoDivRenderer {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        // Sequence numbers for index 0: div 0, style 1, MudImage 2, Fluid 3, Src 4, and the method
        // returns 5.
        builder.OpenElement(index, "div");
        int next = index + 1;
        // The pooled builder is returned in finally, so it goes back to the pool even if
        // AddAttribute throws. The style string is taken with ToString before that.
        StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try {
          builder.AddAttribute(next, "style", logoCss.Invoke(sb).ToString());
        } finally {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
        }
        next++;
        builder.OpenComponent<MudImage>(next);
        next++;
        builder.AddAttribute(next, "Fluid", true);
        next++;
        // A server-relative API path, so the browser requests the logo from the same origin as the
        // app.
        builder.AddAttribute(next, "Src", "/api/v1/System/ExternalLogo");
        next++;
        builder.CloseComponent();
        builder.CloseElement();
        return next;
      }
    }

    internal sealed partial class BoolToFragmentMapper : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>> {
      internal BoolToFragmentMapper() {
      }

      internal static readonly BoolToFragmentMapper Instance = new BoolToFragmentMapper();
    }

    internal sealed class NavmenuFragmentFactory : FSharpFunc<Tuple<IComponentHook, AppHttpClientExtensions.AppHttpClient>, Task<NodeRenderFragment>> {
      internal NavmenuFragmentFactory() {
      }

      /// <summary>
      /// Runs once for each DIComponent instance that uses it, with the hook and HTTP client
      /// resolved from DI.
      /// </summary>
      public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, AppHttpClientExtensions.AppHttpClient> services) {
        IComponentHook hook = services.Item1;
        AppHttpClientExtensions.AppHttpClient http = services.Item2;
        // A new flag for every call, so each component instance tracks its own first render
        // instead of sharing one static flag.
        ChangeableValue<bool> isDefined = new ChangeableValue<bool>(false);
        // The subscription goes onto the hook before the fragment is returned, so the
        // first-after-render event that follows this render is already observed.
        CommonExtensions.AddToObservable<Unit>(hook.OnFirstAfterRender, new ObserveFirstRender(http, isDefined));
        // bind rebuilds the adaptive fragment through BoolToFragmentMapper whenever isDefined
        // changes. The result is already computed, so it is wrapped in a completed task.
        return Task.FromResult(DslAdaptive.adapt.Run(AValModule.bind<bool, NodeRenderFragment>(BoolToFragmentMapper.Instance, isDefined)));
      }

      internal static readonly NavmenuFragmentFactory Instance = new NavmenuFragmentFactory();
    }

    internal static class DIComponentRenderer {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        // Sequence numbers for index 0: component 0, key (no number), RenderFn 1, IsStatic 2, and
        // the method returns 3.
        builder.OpenComponent<DIComponent<Tuple<IComponentHook, AppHttpClientExtensions.AppHttpClient>>>(index);
        // A new GUID is made each time this fragment runs, so the key differs between renders.
        // Blazor's diff then treats the component as a different instance and creates it again.
        string key = "DIComponent-" + Guid.NewGuid().ToString();
        AttrRenderFragment setKey = new AttrRenderFragment(new KeySetter(key).Invoke);
        // KeySetter returns index + 1 unchanged, so RenderFn takes the number right after the
        // component frame.
        int next = setKey.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "RenderFn", NavmenuFragmentFactory.Instance);
        next++;
        builder.AddAttribute(next, "IsStatic", false);
        next++;
        builder.CloseComponent();
        return next;
      }
    }

    internal static class LogoLinkRenderer {
      /// <summary>
      /// Writes only attributes: the flex-centre style at index and Href at index + 1. It returns
      /// index + 2 and must run while a component or element is open.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try {
          builder.AddAttribute(index, "style", logoCss.Invoke(sb).ToString());
        } finally {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
        }
        int next = index + 1;
        builder.AddAttribute(next, "Href", "");
        return next + 1;
      }
    }

    internal sealed class HeightAttributeWriter {
      public int? Height;

      public HeightAttributeWriter(int? height) {
        Height = height;
      }

      /// <summary>
      /// Writes style "margin: 10px; " at index and the nullable Height at index + 1, then returns
      /// index + 2.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try {
          builder.AddAttribute(index, "style", sb.Append("margin").Append(": ").Append(10).Append("px; ").ToString());
        } finally {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
        }
        int next = index + 1;
        // Height is passed as int?, so a null height reaches the component as a null attribute
        // value.
        builder.AddAttribute(next, "Height", Height);
        return next + 1;
      }
    }

    internal static class LogoImageRenderer {
      /// <summary>
      /// Sequence numbers for index 0: MudImage 0, style 1, Height 2, Src 3, and the method returns
      /// 4.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenComponent<MudImage>(index);
        AttrRenderFragment attrs = new AttrRenderFragment(new HeightAttributeWriter(28).Invoke);
        // The query string carries BuildInfo.cacheByAppVersion, so the URL differs whenever that
        // value differs and a copy cached under the old URL is not used.
        string src = "/_content/LanriNor.Web.Client.Share/assets/Logo.svg?" + BuildInfo.cacheByAppVersion;
        int next = attrs.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "Src", src);
        next++;
        builder.CloseComponent();
        return next;
      }
    }

    internal sealed class NavFragmentRunner {
      public NodeRenderFragment fragment;
      public IComponent comp;

      public NavFragmentRunner(NodeRenderFragment fragment, IComponent comp) {
        this.fragment = fragment;
        this.comp = comp;
      }

      /// <summary>
      /// Turns a NodeRenderFragment into a RenderFragment-shaped callback: it starts numbering at 0
      /// for the given builder and discards the returned counter. The five other FragmentRunner
      /// classes below do the same.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb) {
        fragment.Invoke(comp, tb, 0);
      }
    }

    /// <summary>
    /// Pairs the attribute writer and the child-content writer for one element. The
    /// LinkContentPair, IconContentPair and ButtonContentPair classes have the same shape.
    /// </summary>
    internal sealed class ElementContentPair {
      public AttrRenderFragment attributes;
      public NodeRenderFragment fragment;

      public ElementContentPair(AttrRenderFragment attributes, NodeRenderFragment fragment) {
        this.attributes = attributes;
        this.fragment = fragment;
      }
    }

    internal sealed class TitleRenderer {
      public string Title;

      public TitleRenderer(string title) {
        Title = title;
      }

      /// <summary>
      /// Writes style "color: unset; " at index and Title at index + 1, then returns index + 2.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try {
          builder.AddAttribute(index, "style", sb.Append("color").Append(": ").Append("unset").Append("; ").ToString());
        } finally {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
        }
        int next = index + 1;
        builder.AddAttribute(next, "Title", Title);
        return next + 1;
      }
    }

    internal static class PermissionLinkRenderer {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        // Href is relative, so the browser resolves it against the document's base URL. Icon
        // receives SVG markup as a string, and the method returns index + 2.
        builder.AddAttribute(index, "Href", "permission");
        int next = index + 1;
        builder.AddAttribute(next, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M11.99 2c-5.52 0-10 4.48-10 10s4.48 10 10 10 10-4.48 10-10-4.48-10-10-10zm3.61 6.34c1.07 0 1.93.86 1.93 1.93 0 1.07-.86 1.93-1.93 1.93-1.07 0-1.93-.86-1.93-1.93-.01-1.07.86-1.93 1.93-1.93zm-6-1.58c1.3 0 2.36 1.06 2.36 2.36 0 1.3-1.06 2.36-2.36 2.36s-2.36-1.06-2.36-2.36c0-1.31 1.05-2.36 2.36-2.36zm0 9.13v3.75c-2.4-.75-4.3-2.6-5.14-4.96 1.05-1.12 3.67-1.69 5.14-1.69.53 0 1.2.08 1.9.22-1.64.87-1.9 2.02-1.9 2.68zM11.99 20c-.27 0-.53-.01-.79-.04v-4.07c0-1.42 2.94-2.13 4.4-2.13 1.07 0 2.92.39 3.84 1.15-1.17 2.97-4.06 5.09-7.45 5.09z\"/>");
        return next + 1;
      }
    }

    internal sealed class ContentWriter {
      public string Content;

      public ContentWriter(string content) {
        Content = content;
      }

      /// <summary>
      /// A text frame takes exactly one sequence number, so the method returns index + 1.
      /// TextContentWriter and LabelContentWriter work the same way.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.AddContent(index, Content);
        return index + 1;
      }
    }

    internal sealed class RootFragmentRunner {
      public NodeRenderFragment fragment;
      public IComponent comp;

      public RootFragmentRunner(NodeRenderFragment fragment, IComponent comp) {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb) {
        fragment.Invoke(comp, tb, 0);
      }
    }

    internal sealed class LinkContentPair {
      public AttrRenderFragment attributes;
      public NodeRenderFragment fragment;

      public LinkContentPair(AttrRenderFragment attributes, NodeRenderFragment fragment) {
        this.attributes = attributes;
        this.fragment = fragment;
      }
    }

    internal static class DashboardCategoryRenderer {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        // Writes Href at index and SVG Icon markup at index + 1, then returns index + 2, as
        // PermissionLinkRenderer does.
        builder.AddAttribute(index, "Href", "dashboard-category");
        int next = index + 1;
        builder.AddAttribute(next, "Icon", "<rect fill=\"none\" height=\"24\" width=\"24\"/><path d=\"M11,21H5c-1.1,0-2-0.9-2-2V5c0-1.1,0.9-2,2-2h6V21z M13,21h6c1.1,0,2-0.9,2-2v-7h-8V21z M21,10V5c0-1.1-0.9-2-2-2h-6v7H21z\"/>");
        return next + 1;
      }
    }

    internal sealed class TextContentWriter {
      public string Content;

      public TextContentWriter(string content) {
        Content = content;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.AddContent(index, Content);
        return index + 1;
      }
    }

    internal sealed class BodyFragmentRunner {
      public NodeRenderFragment fragment;
      public IComponent comp;

      public BodyFragmentRunner(NodeRenderFragment fragment, IComponent comp) {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb) {
        fragment.Invoke(comp, tb, 0);
      }
    }

    internal sealed class IconContentPair {
      public AttrRenderFragment attributes;
      public NodeRenderFragment fragment;

      public IconContentPair(AttrRenderFragment attributes, NodeRenderFragment fragment) {
        this.attributes = attributes;
        this.fragment = fragment;
      }
    }

    internal static class WtDashboardsRenderer {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        // Writes Href at index and SVG Icon markup at index + 1, then returns index + 2.
        builder.AddAttribute(index, "Href", "wt-dashboards");
        int next = index + 1;
        builder.AddAttribute(next, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3 3h8v8H3zm10 0h8v8h-8zM3 13h8v8H3zm15 0h-2v3h-3v2h3v3h2v-3h3v-2h-3z\"/>");
        return next + 1;
      }
    }

    internal sealed class LabelContentWriter {
      public string Content;

      public LabelContentWriter(string content) {
        Content = content;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.AddContent(index, Content);
        return index + 1;
      }
    }

    internal sealed class ShellFragmentRunner {
      public NodeRenderFragment fragment;
      public IComponent comp;

      public ShellFragmentRunner(NodeRenderFragment fragment, IComponent comp) {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb) {
        fragment.Invoke(comp, tb, 0);
      }
    }

    internal sealed class ButtonContentPair {
      public AttrRenderFragment attributes;
      public NodeRenderFragment fragment;

      public ButtonContentPair(AttrRenderFragment attributes, NodeRenderFragment fragment) {
        this.attributes = attributes;
        this.fragment = fragment;
      }
    }

    /// <summary>
    /// Holds a sequence of node fragments. Enumeration is deferred until a consumer walks renders,
    /// and NodeSequence and NodeList hold the same kind of data.
    /// </summary>
    internal sealed class RenderSequence {
      public IEnumerable<NodeRenderFragment> renders;

      public RenderSequence(IEnumerable<NodeRenderFragment> renders) {
        this.renders = renders;
      }
    }

    internal sealed class OptionalComponentRunner {
      public NodeRenderFragment fragment;
      public FSharpOption<IComponent> comp;

      public OptionalComponentRunner(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
        this.fragment = fragment;
        this.comp = comp;
      }

      /// <summary>
      /// DefaultArg unwraps the option and passes null as the component when it is None, so the
      /// fragment must accept a missing component. OptionalFragmentRunner below does the same.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb) {
        fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
      }
    }

    internal sealed class I18nHolder {
      public Fun.Blazor.I18n.I18n i18n;

      public I18nHolder(Fun.Blazor.I18n.I18n i18n) {
        this.i18n = i18n;
      }
    }

    internal static class EmptyRender {
      /// <summary>
      /// Writes nothing and returns index unchanged.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        return index;
      }
    }

    internal sealed partial class LocaleFragmentMapper : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>> {
      public Fun.Blazor.I18n.I18n i18n;

      internal LocaleFragmentMapper(Fun.Blazor.I18n.I18n i18n) {
        this.i18n = i18n;
      }
    }

    internal sealed class NodeSequence {
      public IEnumerable<NodeRenderFragment> Nodes;

      public NodeSequence(IEnumerable<NodeRenderFragment> nodes) {
        Nodes = nodes;
      }
    }

    internal sealed class OptionalFragmentRunner {
      public NodeRenderFragment fragment;
      public FSharpOption<IComponent> comp;

      public OptionalFragmentRunner(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb) {
        fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
      }
    }

    internal sealed class NodeList {
      public IEnumerable<NodeRenderFragment> Nodes;

      public NodeList(IEnumerable<NodeRenderFragment> nodes) {
        Nodes = nodes;
      }
    }

    internal sealed class StoreAndI18n {
      public IShareStore store;
      public Fun.Blazor.I18n.I18n i18n;

      public StoreAndI18n(IShareStore store, Fun.Blazor.I18n.I18n i18n) {
        this.store = store;
        this.i18n = i18n;
      }
    }

    internal static class DividerRenderer {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        // Sequence numbers for index 0: MudDivider 0, style "margin: 12px 0px; " 1, and the method
        // returns 2.
        builder.OpenComponent<MudDivider>(index);
        int next = index + 1;
        StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try {
          builder.AddAttribute(next, "style", sb.Append("margin: ").Append(12).Append("px ").Append(0).Append("px; ").ToString());
        } finally {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
        }
        next++;
        builder.CloseComponent();
        return next;
      }
    }

    internal sealed class HelpLinkRenderer {
      public string Href;

      public HelpLinkRenderer(string href) {
        Href = href;
      }

      /// <summary>
      /// Consumes four sequence numbers, index through index + 3, and returns index + 4. The Icon
      /// value is SVG markup.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.AddAttribute(index, "Size", Size.Small);
        int next = index + 1;
        builder.AddAttribute(next, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm1 17h-2v-2h2v2zm2.07-7.75l-.9.92C13.45 12.9 13 13.5 13 15h-2v-.5c0-1.1.45-2.1 1.17-2.83l1.24-1.26c.37-.36.59-.86.59-1.41 0-1.1-.9-2-2-2s-2 .9-2 2H8c0-2.21 1.79-4 4-4s4 1.79 4 4c0 .88-.36 1.68-.93 2.25z\"/>");
        next++;
        builder.AddAttribute(next, "Size", Size.Small);
        next++;
        builder.AddAttribute(next, "Href", Href);
        return next + 1;
      }
    }

    internal static class DocsButtonRenderer {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenComponent<MudIconButton>(index);
        // HelpLinkRenderer takes index + 1 through index + 4. For index 0, Target lands on 5 and
        // the method returns 6.
        AttrRenderFragment attrs = new AttrRenderFragment(new HelpLinkRenderer("/client/docs").Invoke);
        int next = attrs.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "Target", "_blank");
        next++;
        builder.CloseComponent();
        return next;
      }
    }

    internal static class VerticalDividerRenderer {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        // Sequence numbers for index 0: MudDivider 0, FlexItem 1, Vertical 2, and the method
        // returns 3.
        builder.OpenComponent<MudDivider>(index);
        int next = index + 1;
        builder.AddAttribute(next, "FlexItem", true);
        next++;
        builder.AddAttribute(next, "Vertical", true);
        next++;
        builder.CloseComponent();
        return next;
      }
    }

    internal sealed class TooltipRenderer {
      public string Text;

      public TooltipRenderer(string text) {
        Text = text;
      }

      /// <summary>
      /// Writes style "width: 200px; ", Placement Top, Arrow and Text at index through index + 3,
      /// then returns index + 4. TooltipTextRenderer writes the same four attributes.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try {
          builder.AddAttribute(index, "style", sb.Append("width").Append(": ").Append(200).Append("px; ").ToString());
        } finally {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
        }
        int next = index + 1;
        builder.AddAttribute(next, "Placement", Placement.Top);
        next++;
        builder.AddAttribute(next, "Arrow", true);
        next++;
        builder.AddAttribute(next, "Text", Text);
        return next + 1;
      }
    }

    internal sealed class ButtonHrefRenderer {
      public string Href;

      public ButtonHrefRenderer(string href) {
        Href = href;
      }

      /// <summary>
      /// Writes Variant, Size and Href at index through index + 2, then returns index + 3.
      /// ClientButtonHrefRenderer is identical.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.AddAttribute(index, "Variant", Variant.Text);
        int next = index + 1;
        builder.AddAttribute(next, "Size", Size.Small);
        next++;
        builder.AddAttribute(next, "Href", Href);
        return next + 1;
      }
    }

    internal sealed class BlankTargetWrapper {
      public AttrRenderFragment render;

      public BlankTargetWrapper(AttrRenderFragment render) {
        this.render = render;
      }

      /// <summary>
      /// The inner writer runs first, and Target takes whatever number it returns. This keeps the
      /// numbers increasing however many attributes the inner writer adds.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Target", "_blank");
        return next + 1;
      }
    }

    internal static class LightToggleRenderer {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        // Sequence numbers for index 0: MudIconButton 0, Variant 1, Size 2, Href 3, Target 4, Icon
        // 5, and the method returns 6.
        builder.OpenComponent<MudIconButton>(index);
        AttrRenderFragment hrefAttrs = new AttrRenderFragment(new ButtonHrefRenderer("/light").Invoke);
        // The wrapper order sets Href before Target. Swapping the two writers would only change
        // the order of the attributes and their numbers.
        AttrRenderFragment attrs = new AttrRenderFragment(new BlankTargetWrapper(hrefAttrs).Invoke);
        int next = attrs.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "Icon", "<path d=\"M11 21h-1l1-7H7.5c-.58 0-.57-.32-.38-.66.19-.34.05-.08.07-.12C8.48 10.94 10.42 7.54 13 3h1l-1 7h3.5c.49 0 .56.33.47.51l-.07.15C12.96 17.55 11 21 11 21z\"/>");
        next++;
        builder.CloseComponent();
        return next;
      }
    }

    internal sealed class ToolbarFragmentRunner {
      public IComponent comp;
      public NodeRenderFragment fragment;

      public ToolbarFragmentRunner(IComponent comp, NodeRenderFragment fragment) {
        this.comp = comp;
        this.fragment = fragment;
      }

      internal void Invoke(RenderTreeBuilder tb) {
        fragment.Invoke(comp, tb, 0);
      }
    }

    internal sealed class TooltipTextRenderer {
      public string Text;

      public TooltipTextRenderer(string text) {
        Text = text;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try {
          builder.AddAttribute(index, "style", sb.Append("width").Append(": ").Append(200).Append("px; ").ToString());
        } finally {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
        }
        int next = index + 1;
        builder.AddAttribute(next, "Placement", Placement.Top);
        next++;
        builder.AddAttribute(next, "Arrow", true);
        next++;
        builder.AddAttribute(next, "Text", Text);
        return next + 1;
      }
    }

    internal sealed class ClientButtonHrefRenderer {
      public string Href;

      public ClientButtonHrefRenderer(string href) {
        Href = href;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.AddAttribute(index, "Variant", Variant.Text);
        int next = index + 1;
        builder.AddAttribute(next, "Size", Size.Small);
        next++;
        builder.AddAttribute(next, "Href", Href);
        return next + 1;
      }
    }

    internal sealed class NewTabWrapper {
      public AttrRenderFragment render;

      public NewTabWrapper(AttrRenderFragment render) {
        this.render = render;
      }

      /// <summary>
      /// Runs the wrapped writer and then appends Target "_blank" at the number it returned, so the
      /// link opens in a new browsing context.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Target", "_blank");
        return next + 1;
      }
    }

    internal static class ClientButtonRenderer {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        // Numbered like LightToggleRenderer: for index 0 the Icon lands on 5 and the method
        // returns 6.
        builder.OpenComponent<MudIconButton>(index);
        AttrRenderFragment hrefAttrs = new AttrRenderFragment(new ClientButtonHrefRenderer("/client").Invoke);
        AttrRenderFragment attrs = new AttrRenderFragment(new NewTabWrapper(hrefAttrs).Invoke);
        int next = attrs.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2.02c-5.51 0-9.98 4.47-9.98 9.98s4.47 9.98 9.98 9.98 9.98-4.47 9.98-9.98S17.51 2.02 12 2.02zM11.48 20v-6.26H8L13 4v6.26h3.35L11.48 20z\"/>");
        next++;
        builder.CloseComponent();
        return next;
      }
    }

    internal sealed class PanelFragmentRunner {
      public IComponent comp;
      public NodeRenderFragment fragment;

      public PanelFragmentRunner(IComponent comp, NodeRenderFragment fragment) {
        this.comp = comp;
        this.fragment = fragment;
      }

      internal void Invoke(RenderTreeBuilder tb) {
        fragment.Invoke(comp, tb, 0);
      }
    }

    /// <summary>
    /// Holds a JS runtime and an i18n instance for a fragment closure. JsI18nScope and
    /// JsI18nBinding below have the same shape.
    /// </summary>
    internal sealed class JsI18nContext {
      public IJSRuntime JsRuntime;
      public Fun.Blazor.I18n.I18n i18n;

      public JsI18nContext(IJSRuntime js, Fun.Blazor.I18n.I18n i18n) {
        JsRuntime = js;
        this.i18n = i18n;
      }
    }

    internal sealed class JsI18nScope {
      public IJSRuntime JsRuntime;
      public Fun.Blazor.I18n.I18n i18n;

      public JsI18nScope(IJSRuntime js, Fun.Blazor.I18n.I18n i18n) {
        JsRuntime = js;
        this.i18n = i18n;
      }
    }

    internal sealed class JsI18nBinding {
      public IJSRuntime JsRuntime;
      public Fun.Blazor.I18n.I18n i18n;

      public JsI18nBinding(IJSRuntime js, Fun.Blazor.I18n.I18n i18n) {
        JsRuntime = js;
        this.i18n = i18n;
      }
    }

    internal sealed partial class StoreJsI18nContext {
      public IShareStore store;
      public IJSRuntime JsRuntime;
      public Fun.Blazor.I18n.I18n i18n;

      public StoreJsI18nContext(IShareStore store, IJSRuntime js, Fun.Blazor.I18n.I18n i18n) {
        this.store = store;
        JsRuntime = js;
        this.i18n = i18n;
      }
    }

    internal sealed class NavmenuFactory : FSharpFunc<Tuple<IShareStore, IJSRuntime, IComponentHook, IDialogService>, Task<NodeRenderFragment>> {
      internal NavmenuFactory() {
      }

      /// <summary>
      /// Receives the four services resolved by the DIComponent and reads only the store and the JS
      /// runtime.
      /// </summary>
      public override Task<NodeRenderFragment> Invoke(Tuple<IShareStore, IJSRuntime, IComponentHook, IDialogService> services) {
        IShareStore store = services.Item1;
        IJSRuntime js = services.Item2;
        // Reads the i18n value current when the factory runs and captures that value in the
        // fragment.
        Fun.Blazor.I18n.I18n i18n = ShareStore.GetI18n(store).Value;
        // The fragment is built synchronously, so Task.FromResult gives an already completed task.
        return Task.FromResult(new NodeRenderFragment(new StoreJsI18nContext(store, js, i18n).Invoke));
      }

      internal static readonly NavmenuFactory Instance = new NavmenuFactory();
    }

    internal static class NavmenusRenderer {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        // Sequence numbers for index 0: component 0, key (no number), RenderFn 1, IsStatic 2, and
        // the method returns 3.
        builder.OpenComponent<DIComponent<Tuple<IShareStore, IJSRuntime, IComponentHook, IDialogService>>>(index);
        // A constant key, unlike the GUID key in DIComponentRenderer, so the component keeps the
        // same identity across re-renders of its parent.
        builder.SetKey("navmenus");
        int next = index + 1;
        builder.AddAttribute(next, "RenderFn", NavmenuFactory.Instance);
        next++;
        builder.AddAttribute(next, "IsStatic", true);
        next++;
        builder.CloseComponent();
        return next;
      }
    }
  }
}
