/*
 * Builds a widget-picking dialog as Fun.Blazor render fragments. widgetSelector opens a
 * DIComponent whose render function, DIComponentRenderFnFactory, gets the component hook and share
 * store, localizes and sorts the widget list, and creates one ChangeableValue that holds the
 * current selection. A filterable list writes the clicked widget into that value, and an adaptive
 * view rebuilds a ListDetail component whenever it changes, showing the widget's config view as
 * its detail. Most classes here are closures that each emit a few frames at consecutive sequence
 * numbers and return the next free one, so a wrapper starts where the fragment it wraps stopped.
 * The select button, when a widget is chosen, passes onSelect a WidgetSelection built from the
 * config view's getters and then calls onClose.
 */
namespace LanriNor.Client.Widget;

using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Fun.Blazor;
using Fun.Blazor.I18n;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;

[AutoOpen]
public static partial class WidgetSelector {
    /// <summary>
    /// Wraps the write to selectedWidget in a FSharp.Data.Adaptive transaction, so every adaptive
    /// value that depends on it is marked out of date in one step. That covers the per-item
    /// selection flags and the ListDetail view. Passing null, which is F#'s None, clears the
    /// selection.
    /// </summary>
    internal static void SetSelectedWidget(ChangeableValue<FSharpOption<WidgetDef>> selectedWidget, FSharpOption<WidgetDef> option)
    {
        TransactionModule.transact<Unit>(new SelectedWidgetSetter(selectedWidget, option));
    }

    /// <summary>
    /// Public entry point. The returned fragment only opens the DIComponent. The selection state,
    /// the localized list and the config view prop are all created later, when that component runs
    /// DIComponentRenderFnFactory. onClose and onSelect reach it by closure.
    /// </summary>
    public static NodeRenderFragment widgetSelector(FSharpFunc<Unit, Unit> onClose, FSharpFunc<WidgetSelection<string, string, WidgetDef>, Unit> onSelect)
    {
        return new NodeRenderFragment(new DIComponentRenderer(onClose, onSelect).Invoke);
    }

    /// <summary>
    /// Emits no attribute frame. SetKey marks the currently open component with Key and consumes no
    /// sequence number, so Invoke returns the index it was given unchanged.
    /// </summary>
    internal sealed class WidgetKeyRenderer {
        public string Key;

        public WidgetKeyRenderer(string key) {
            Key = key;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.SetKey(Key);
            return index;
        }
    }

    /// <summary>
    /// Shared singleton exposed as EmptyText. It is one of the two function arguments of the
    /// initial WidgetConfigViewProp built in DIComponentRenderFnFactory, and each call ignores its
    /// unit argument.
    /// </summary>
    internal sealed class EmptyTextProvider : FSharpFunc<Unit, string> {
        internal EmptyTextProvider() {
        }

        public override string Invoke(Unit unit) {
            return "";
        }

        internal static readonly EmptyTextProvider EmptyText = new EmptyTextProvider();
    }

    /// <summary>
    /// Shared singleton exposed as EmptyLabel. It is the other function argument of that initial
    /// WidgetConfigViewProp and also ignores its argument.
    /// </summary>
    internal sealed class EmptyLabelProvider : FSharpFunc<Unit, string> {
        internal EmptyLabelProvider() {
        }

        public override string Invoke(Unit unit) {
            return "";
        }

        internal static readonly EmptyLabelProvider EmptyLabel = new EmptyLabelProvider();
    }

    /// <summary>
    /// Maps a widget to a new WidgetDef whose Title is i18n.tran of the original title. The other
    /// five fields are copied by position, so this call must follow any change to WidgetDef's
    /// constructor parameters.
    /// </summary>
    internal sealed class LocalizedTitleMapper : FSharpFunc<WidgetDef, WidgetDef> {
        public I18n i18n;

        internal LocalizedTitleMapper(I18n i18n) {
            this.i18n = i18n;
        }

        public override WidgetDef Invoke(WidgetDef x) {
            var title = i18n.tran(x.Title, Array.Empty<object>());
            return new WidgetDef(x.Id, title, x.Description, x.IconUrl, x.View, x.ConfigView);
        }
    }

    /// <summary>
    /// Orders widgets by IconUrl in descending ordinal order, because b is compared with a. For a =
    /// "b.svg" and b = "a.svg", CompareOrdinal("a.svg", "b.svg") is negative, so "b.svg" sorts
    /// first. Ordinal comparison works on UTF-16 code units with no culture rules. CompareOrdinal
    /// ranks null below every string, so a null IconUrl ends up last.
    /// </summary>
    internal sealed class IconUrlComparer : OptimizedClosures.FSharpFunc<WidgetDef, WidgetDef, int> {
        internal IconUrlComparer() {
        }

        public override int Invoke(WidgetDef a, WidgetDef b) {
            return string.CompareOrdinal(b.IconUrl, a.IconUrl);
        }

        internal static readonly IconUrlComparer ByIconUrl = new IconUrlComparer();
    }

    internal sealed partial class FilterTextSetter : FSharpFunc<Unit, Unit> {
        /// <summary>
        /// Target is the ChangeableValue to write and Text is the value written.
        /// FirstRenderFilterBinder runs Invoke through transact, so the write happens inside a
        /// transaction.
        /// </summary>
        public ChangeableValue<string> Target;
        public string Text;

        /// <summary>
        /// Returning null is how the F# unit value is represented on the C# side.
        /// </summary>
        public override Unit Invoke(Unit unitVar0) {
            Target.Value = Text;
            return null;
        }
    }

    /// <summary>
    /// DIComponentRenderFnFactory registers this on hook.OnFirstAfterRender, so it runs after the
    /// component's first render. Each selector instance then overwrites the stored value with the
    /// current UI language, whatever was stored before, including the "en" default given to
    /// CreateCVal.
    /// </summary>
    internal sealed class FirstRenderFilterBinder : FSharpFunc<Unit, Unit> {
        public IComponentHook hook;
        public IShareStore store;

        internal FirstRenderFilterBinder(IComponentHook hook, IShareStore store) {
            this.hook = hook;
            this.store = store;
        }

        public override Unit Invoke(Unit unit) {
            // The value written to is the docs' preferred language ("PreferLang" in the docs' store,
            // as the docs pages keep it), not the filter text shown in the list.
            var comp = ((IStoreManager)LanriNor.Client.Docs.Hooks.LocalStore(hook)).CreateCVal<string>("PreferLang", "en");
            // The culture (the UI culture the client runs in) is cut at the first hyphen, so "de-CH" gives "de" and a culture with no
            // hyphen is used whole; an empty culture gives "".
            var lang = System.Globalization.CultureInfo.CurrentUICulture.Name.Split("-", StringSplitOptions.None)[0];
            // The write goes through transact, so everything observing the stored value sees it as
            // a single change.
            return TransactionModule.transact<Unit>(new FilterTextSetter(comp, lang));
        }
    }

    /// <summary>
    /// Filter passed to ListView.WithFilter. s is the search text, and item is a widget whose Title
    /// LocalizedTitleMapper has already translated, so searches match translated titles.
    /// OrdinalIgnoreCase ignores case without culture rules: "cha" matches "Chart". An empty search
    /// text matches every item.
    /// </summary>
    internal sealed class TitleContainsFilter : OptimizedClosures.FSharpFunc<string, WidgetDef, bool> {
        internal TitleContainsFilter() {
        }

        public override bool Invoke(string s, WidgetDef item) {
            return item.Title.Contains(s, StringComparison.OrdinalIgnoreCase);
        }

        internal static readonly TitleContainsFilter TitleMatcher = new TitleContainsFilter();
    }

    /// <summary>
    /// Attribute fragment for the widget icon image. It writes style, class and Width at index,
    /// index+1 and index+2, and returns index+3 as the next free sequence number. The style comes
    /// out as padding 5px on a white background.
    /// </summary>
    internal sealed class PaddedStyleRenderer {
        public int? Width;

        public PaddedStyleRenderer(int? width) {
            Width = width;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            // The StringBuilder comes from a shared pool. ToString is taken before the finally
            // returns the builder, so the attribute keeps its own string, and the builder must not
            // be touched after Return.
            StringBuilder style = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
            try {
                builder.AddAttribute(index, "style", style.Append("padding").Append(": ").Append(5).Append("px; ").Append("background-color").Append(": ").Append("white").Append("; ").ToString());
            } finally {
                Fun.Blazor.Utils.Internal.stringBuilderPool.Return(style);
            }
            builder.AddAttribute(index + 1, "class", "rounded-lg");
            // Width is boxed as int?, so a null Width passes a null attribute value rather than 0.
            builder.AddAttribute(index + 2, "Width", (object)Width);
            return index + 3;
        }
    }

    /// <summary>
    /// Decorator that runs the wrapped fragment first and adds Height at the index it returned,
    /// which keeps the sequence numbers rising. For example, if the inner PaddedStyleRenderer
    /// starts at 11 and returns 14, Height goes at 14 and 15 is returned.
    /// </summary>
    internal sealed class HeightAttributeRenderer {
        public AttrRenderFragment render;
        public int? Height;

        public HeightAttributeRenderer(AttrRenderFragment render, int? height) {
            this.render = render;
            Height = height;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Height", (object)Height);
            return next + 1;
        }
    }

    /// <summary>
    /// Same decorator pattern: it adds a fixed Elevation of 2 after the wrapped attributes and
    /// returns one more than the index those attributes left.
    /// </summary>
    internal sealed class ElevationAttributeRenderer {
        public AttrRenderFragment render;

        public ElevationAttributeRenderer(AttrRenderFragment render) {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Elevation", (object)2);
            return next + 1;
        }
    }

    /// <summary>
    /// Renders one MudImage for the widget's IconUrl. Traced from index 10: the component opens at
    /// 10, style, class and Width take 11 to 13, Height takes 14, Elevation takes 15, Src takes 16,
    /// and 17 is returned.
    /// </summary>
    internal sealed class WidgetIconRenderer {
        public WidgetDef item;

        public WidgetIconRenderer(WidgetDef item) {
            this.item = item;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.OpenComponent<MudImage>(index);
            // The chain is built inside out: padding and width first, then height, then elevation.
            // Invoking the outermost fragment therefore emits the attributes in that order with
            // rising numbers.
            var ImageCss = new AttrRenderFragment(new PaddedStyleRenderer(30).Invoke);
            var ImageSize = new AttrRenderFragment(new HeightAttributeRenderer(ImageCss, 30).Invoke);
            var ImageProps = new AttrRenderFragment(new ElevationAttributeRenderer(ImageSize).Invoke);
            string iconUrl = item.IconUrl;
            // Src is added after the chained attributes but before CloseComponent, because Blazor
            // accepts attributes only while the component frame is open and has no child frames
            // yet.
            int next = ImageProps.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "Src", (object)iconUrl);
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Writes one content frame at index and returns index+1. Content is passed as object, so
    /// Blazor renders it through its ToString.
    /// </summary>
    internal sealed class ObjectContentRenderer {
        public object Content;

        public ObjectContentRenderer(object content) {
            Content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.AddContent(index, Content);
            return index + 1;
        }
    }

    internal sealed partial class WidgetItemHolder {
        /// <summary>
        /// The widget captured for one list item. WidgetItemFragmentFactory creates a new holder
        /// per item.
        /// </summary>
        public WidgetDef item;

        public WidgetItemHolder(WidgetDef item) {
            this.item = item;
        }
    }

    /// <summary>
    /// Singleton given to ListView.WithFilter as the per-item view builder. Each call wraps a fresh
    /// WidgetItemHolder, so every item fragment captures its own widget.
    /// </summary>
    internal sealed class WidgetItemFragmentFactory : FSharpFunc<WidgetDef, NodeRenderFragment> {
        internal WidgetItemFragmentFactory() {
        }

        public override NodeRenderFragment Invoke(WidgetDef item) {
            return new NodeRenderFragment(new WidgetItemHolder(item).Invoke);
        }

        internal static readonly WidgetItemFragmentFactory ItemFragmentFactory = new WidgetItemFragmentFactory();
    }

    /// <summary>
    /// Compares by Id, not by reference. A selected WidgetDef that is a different instance, such as
    /// a copy made by LocalizedTitleMapper, still marks the item with the same Id. None (null)
    /// yields a constant false.
    /// </summary>
    internal sealed class ItemSelectionMatcher : FSharpFunc<FSharpOption<WidgetDef>, IAdaptiveValue<bool>> {
        public WidgetDef item;

        internal ItemSelectionMatcher(WidgetDef item) {
            this.item = item;
        }

        public override IAdaptiveValue<bool> Invoke(FSharpOption<WidgetDef> selected) {
            if (selected != null) {
                var v = selected.Value;
                return AValModule.constant<bool>(v.Id.Equals(item.Id));
            }
            return AValModule.constant<bool>(false);
        }
    }

    /// <summary>
    /// Gives ListView one adaptive flag per item. bind re-runs ItemSelectionMatcher whenever
    /// selectedWidget changes, so when the selection moves from A to B, A's flag turns false and
    /// B's turns true after the same transaction.
    /// </summary>
    internal sealed class ItemSelectionBinder : FSharpFunc<WidgetDef, IAdaptiveValue<bool>> {
        public ChangeableValue<FSharpOption<WidgetDef>> selectedWidget;

        internal ItemSelectionBinder(ChangeableValue<FSharpOption<WidgetDef>> selectedWidget) {
            this.selectedWidget = selectedWidget;
        }

        public override IAdaptiveValue<bool> Invoke(WidgetDef item) {
            return AValModule.bind<FSharpOption<WidgetDef>, bool>(new ItemSelectionMatcher(item), selectedWidget);
        }
    }

    /// <summary>
    /// SetSelectedWidget runs Invoke inside transact, so this write is always part of a
    /// transaction.
    /// </summary>
    internal sealed class SelectedWidgetSetter : FSharpFunc<Unit, Unit> {
        public ChangeableValue<FSharpOption<WidgetDef>> selectedWidget;
        public FSharpOption<WidgetDef> Option;

        internal SelectedWidgetSetter(ChangeableValue<FSharpOption<WidgetDef>> selectedWidget, FSharpOption<WidgetDef> option) {
            this.selectedWidget = selectedWidget;
            Option = option;
        }

        public override Unit Invoke(Unit unitVar0) {
            selectedWidget.Value = Option;
            return null;
        }
    }

    /// <summary>
    /// Item click handler passed to ListView.WithFilter. It wraps the clicked widget in Some and
    /// stores it through SetSelectedWidget. A click therefore always selects and never toggles off;
    /// clearing goes through UnselectAction.
    /// </summary>
    internal sealed class WidgetSelectHandler : FSharpFunc<WidgetDef, Unit> {
        public ChangeableValue<FSharpOption<WidgetDef>> selectedWidget;

        internal WidgetSelectHandler(ChangeableValue<FSharpOption<WidgetDef>> selectedWidget) {
            this.selectedWidget = selectedWidget;
        }

        public override Unit Invoke(WidgetDef x) {
            SetSelectedWidget(selectedWidget, FSharpOption<WidgetDef>.Some(x));
            return null;
        }
    }

    /// <summary>
    /// Wraps the config view of one widget from WidgetConfig.widgetDefView in a div. The div opens
    /// at index and the inner view starts at index+1. The inner view's returned index is passed on
    /// unchanged, because CloseElement uses no sequence number.
    /// </summary>
    internal sealed class WidgetConfigDivRenderer {
        public I18n i18n;
        public WidgetConfigViewProp widgetConfig;
        public WidgetDef widget;

        public WidgetConfigDivRenderer(I18n i18n, WidgetConfigViewProp widgetConfig, WidgetDef widget) {
            this.i18n = i18n;
            this.widgetConfig = widgetConfig;
            this.widget = widget;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
            int next = WidgetConfig.widgetDefView(i18n, widget, widgetConfig).Invoke(comp, builder, index + 1);
            builder.CloseElement();
            return next;
        }
    }

    internal sealed partial class WidgetConfigHolder {
        public I18n i18n;
        public WidgetConfigViewProp widgetConfig;
        public WidgetDef widget;

        public WidgetConfigHolder(I18n i18n, WidgetConfigViewProp widgetConfig, WidgetDef widget) {
            this.i18n = i18n;
            this.widgetConfig = widgetConfig;
            this.widget = widget;
        }
    }

    /// <summary>
    /// Detail builder handed to ListDetail. For each widget it creates a WidgetConfigHolder with
    /// the same i18n and widgetConfig, so every detail view of this selector works on one
    /// WidgetConfigViewProp instance.
    /// </summary>
    internal sealed class WidgetConfigFragmentFactory : FSharpFunc<WidgetDef, NodeRenderFragment> {
        public I18n i18n;
        public WidgetConfigViewProp widgetConfig;

        internal WidgetConfigFragmentFactory(I18n i18n, WidgetConfigViewProp widgetConfig) {
            this.i18n = i18n;
            this.widgetConfig = widgetConfig;
        }

        public override NodeRenderFragment Invoke(WidgetDef widget) {
            return new NodeRenderFragment(new WidgetConfigHolder(i18n, widgetConfig, widget).Invoke);
        }
    }

    /// <summary>
    /// Passes null, which is F#'s None, to selectWidget. SelectionHandler turns that into a
    /// transaction that clears the selection.
    /// </summary>
    internal sealed class UnselectAction : FSharpFunc<Unit, Unit> {
        public FSharpFunc<FSharpOption<WidgetDef>, Unit> selectWidget;

        internal UnselectAction(FSharpFunc<FSharpOption<WidgetDef>, Unit> selectWidget) {
            this.selectWidget = selectWidget;
        }

        public override Unit Invoke(Unit unit) {
            return selectWidget.Invoke(null);
        }
    }

    /// <summary>
    /// Adds SelectedItem and UnSelect at index and index+1 and returns index+2. selectedWidget is
    /// the snapshot taken when the view was built; ListDetailAdaptiveMapper makes a new instance
    /// whenever the selection changes.
    /// </summary>
    internal sealed class ListSelectionAttributes {
        public FSharpOption<WidgetDef> selectedWidget;
        public FSharpFunc<Unit, Unit> UnSelect;

        public ListSelectionAttributes(FSharpOption<WidgetDef> selectedWidget, FSharpFunc<Unit, Unit> unSelect) {
            this.selectedWidget = selectedWidget;
            UnSelect = unSelect;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.AddAttribute(index, "SelectedItem", (object)selectedWidget);
            builder.AddAttribute(index + 1, "UnSelect", (object)UnSelect);
            return index + 2;
        }
    }

    /// <summary>
    /// Decorator that adds ListWidth after the wrapped attributes. ListDetailRenderer passes
    /// Some(200).
    /// </summary>
    internal sealed class ListWidthAttributeRenderer {
        public AttrRenderFragment render;
        public FSharpOption<int> ListWidth;

        public ListWidthAttributeRenderer(AttrRenderFragment render, FSharpOption<int> listWidth) {
            this.render = render;
            ListWidth = listWidth;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "ListWidth", (object)ListWidth);
            return next + 1;
        }
    }

    /// <summary>
    /// Maps a widget to i18n.tran of its Title. The result is handed to ListDetailBuilder.TitleStr.
    /// </summary>
    internal sealed class WidgetTitleTranslator : FSharpFunc<WidgetDef, string> {
        public I18n i18n;

        internal WidgetTitleTranslator(I18n i18n) {
            this.i18n = i18n;
        }

        public override string Invoke(WidgetDef x) {
            return i18n.tran(x.Title, Array.Empty<object>());
        }
    }

    /// <summary>
    /// Decorator that adds the list fragment as the List parameter after the wrapped attributes.
    /// </summary>
    internal sealed class ListAttributeRenderer {
        public NodeRenderFragment List;
        public AttrRenderFragment render;

        public ListAttributeRenderer(NodeRenderFragment list, AttrRenderFragment render) {
            List = list;
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "List", (object)List);
            return next + 1;
        }
    }

    /// <summary>
    /// Renders the ListDetail component for one selection snapshot. It uses the selection, the
    /// setter, the list content, the detail builder and a ListDetailBuilder.
    /// </summary>
    internal sealed class ListDetailRenderer {
        public I18n i18n;
        public NodeRenderFragment ListContent;
        public FSharpFunc<WidgetDef, NodeRenderFragment> detail;
        public FSharpOption<WidgetDef> selectedWidget;
        public FSharpFunc<FSharpOption<WidgetDef>, Unit> selectWidget;
        public ListDetailBuilder<WidgetDef> DetailBuilder;

        public ListDetailRenderer(I18n i18n, NodeRenderFragment listContent, FSharpFunc<WidgetDef, NodeRenderFragment> detail, FSharpOption<WidgetDef> selectedWidget, FSharpFunc<FSharpOption<WidgetDef>, Unit> selectWidget, ListDetailBuilder<WidgetDef> detailBuilder) {
            this.i18n = i18n;
            ListContent = listContent;
            this.detail = detail;
            this.selectedWidget = selectedWidget;
            this.selectWidget = selectWidget;
            DetailBuilder = detailBuilder;
        }

        /// <summary>
        /// Traced from index i: the component opens at i, SelectedItem and UnSelect take i+1 and
        /// i+2, and ListWidth takes i+3. The TitleStr fragment wrapping those returns some n, List
        /// goes at n, Detail goes at n+1, and n+2 is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.OpenComponent<ListDetail<WidgetDef>>(index);
            var unselect = new UnselectAction(selectWidget);
            var selection = new AttrRenderFragment(new ListSelectionAttributes(selectedWidget, unselect).Invoke);
            var listWidth = new AttrRenderFragment(new ListWidthAttributeRenderer(selection, FSharpOption<int>.Some(200)).Invoke);
            // TitleStr receives the chained selection and width attributes and returns a new
            // fragment. Its attributes are emitted only when attrs runs below.
            AttrRenderFragment TitleBar = DetailBuilder.TitleStr(listWidth, new WidgetTitleTranslator(i18n));
            var attrs = new AttrRenderFragment(new ListAttributeRenderer(ListContent, TitleBar).Invoke);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "Detail", (object)detail);
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Maps a (selection, setter) pair to a constant ListDetail fragment. A new ListDetailBuilder
    /// is created on each selection change, while Content and detail are reused as passed in.
    /// </summary>
    internal sealed class ListDetailAdaptiveMapper : FSharpFunc<Tuple<FSharpOption<WidgetDef>, FSharpFunc<FSharpOption<WidgetDef>, Unit>>, IAdaptiveValue<NodeRenderFragment>> {
        public I18n i18n;
        public NodeRenderFragment Content;
        public FSharpFunc<WidgetDef, NodeRenderFragment> detail;

        internal ListDetailAdaptiveMapper(I18n i18n, NodeRenderFragment content, FSharpFunc<WidgetDef, NodeRenderFragment> detail) {
            this.i18n = i18n;
            Content = content;
            this.detail = detail;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpOption<WidgetDef>, FSharpFunc<FSharpOption<WidgetDef>, Unit>> pair) {
            var selectedWidget1 = pair.Item1;
            var selectWidget = pair.Item2;
            var detailDialog = new ListDetailBuilder<WidgetDef>();
            return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new ListDetailRenderer(i18n, Content, detail, selectedWidget1, selectWidget, detailDialog).Invoke));
        }
    }

    /// <summary>
    /// Writes Selection into selectedWidget. SelectionHandler always runs it inside transact.
    /// </summary>
    internal sealed class AssignSelectionAction : FSharpFunc<Unit, Unit> {
        public ChangeableValue<FSharpOption<WidgetDef>> selectedWidget;
        public FSharpOption<WidgetDef> Selection;

        internal AssignSelectionAction(ChangeableValue<FSharpOption<WidgetDef>> selectedWidget, FSharpOption<WidgetDef> selection) {
            this.selectedWidget = selectedWidget;
            Selection = selection;
        }

        public override Unit Invoke(Unit unitVar0) {
            selectedWidget.Value = Selection;
            return null;
        }
    }

    /// <summary>
    /// Setter that reaches ListDetail through the pair. Each call opens its own transaction, writes
    /// x, and so updates the list flags and rebuilds the ListDetail view.
    /// </summary>
    internal sealed class SelectionHandler : FSharpFunc<FSharpOption<WidgetDef>, Unit> {
        public ChangeableValue<FSharpOption<WidgetDef>> selectedWidget;

        internal SelectionHandler(ChangeableValue<FSharpOption<WidgetDef>> selectedWidget) {
            this.selectedWidget = selectedWidget;
        }

        public override Unit Invoke(FSharpOption<WidgetDef> x) {
            return TransactionModule.transact<Unit>(new AssignSelectionAction(selectedWidget, x));
        }
    }

    /// <summary>
    /// Pairs each selection with the same setter instance, so the ListDetail view always gets a
    /// setter bound to the shared selectedWidget.
    /// </summary>
    internal sealed class SelectionPairMapper : FSharpFunc<FSharpOption<WidgetDef>, Tuple<FSharpOption<WidgetDef>, FSharpFunc<FSharpOption<WidgetDef>, Unit>>> {
        public FSharpFunc<FSharpOption<WidgetDef>, Unit> setValue;

        internal SelectionPairMapper(FSharpFunc<FSharpOption<WidgetDef>, Unit> setValue) {
            this.setValue = setValue;
        }

        public override Tuple<FSharpOption<WidgetDef>, FSharpFunc<FSharpOption<WidgetDef>, Unit>> Invoke(FSharpOption<WidgetDef> x) {
            return new Tuple<FSharpOption<WidgetDef>, FSharpFunc<FSharpOption<WidgetDef>, Unit>>(x, setValue);
        }
    }

    /// <summary>
    /// Renders a div styled to 100% height and, inside it, the adaptive ListDetail view built from
    /// the shared selection.
    /// </summary>
    internal sealed class AdaptiveListDivRenderer {
        public I18n i18n;
        public ChangeableValue<FSharpOption<WidgetDef>> selectedWidget;
        public NodeRenderFragment Content;
        public FSharpFunc<WidgetDef, NodeRenderFragment> detail;

        public AdaptiveListDivRenderer(I18n i18n, ChangeableValue<FSharpOption<WidgetDef>> selectedWidget, NodeRenderFragment content, FSharpFunc<WidgetDef, NodeRenderFragment> detail) {
            this.i18n = i18n;
            this.selectedWidget = selectedWidget;
            Content = content;
            this.detail = detail;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
            StringBuilder ContentStyle = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
            try {
                // The div opens at index and its style takes index+1. The adaptive view below
                // starts at index+2.
                builder.AddAttribute(index + 1, "style", ContentStyle.Append("height").Append(": ").Append("100%").Append("; ").ToString());
            } finally {
                Fun.Blazor.Utils.Internal.stringBuilderPool.Return(ContentStyle);
            }
            // adapt turns an adaptive fragment into a render fragment that re-renders its part
            // whenever the adaptive value changes.
            var adaptive = Fun.Blazor.DslAdaptive.adapt;
            var content = new ListDetailAdaptiveMapper(i18n, Content, detail);
            var selectWidget = new SelectionHandler(selectedWidget);
            // Data path: selectedWidget is mapped to a (selection, setter) pair, and the pair is
            // bound to ListDetailAdaptiveMapper, which returns a constant fragment. Each selection
            // change therefore yields a freshly built ListDetail.
            var pairs = AValModule.map<FSharpOption<WidgetDef>, Tuple<FSharpOption<WidgetDef>, FSharpFunc<FSharpOption<WidgetDef>, Unit>>>(new SelectionPairMapper(selectWidget), selectedWidget);
            var view = AValModule.bind<Tuple<FSharpOption<WidgetDef>, FSharpFunc<FSharpOption<WidgetDef>, Unit>>, NodeRenderFragment>(content, pairs);
            int next = adaptive.Run(view).Invoke(comp, builder, index + 2);
            builder.CloseElement();
            return next;
        }
    }

    /// <summary>
    /// Ignores the mouse arguments and calls onClose with unit (null).
    /// </summary>
    internal sealed class CloseClickHandler {
        public FSharpFunc<Unit, Unit> onClose;

        public CloseClickHandler(FSharpFunc<Unit, Unit> onClose) {
            this.onClose = onClose;
        }

        internal void Invoke(MouseEventArgs args) {
            onClose.Invoke(null);
        }
    }

    /// <summary>
    /// Renders a MudIconButton positioned absolutely at the top right over the MudBlazor palette
    /// background. The button opens at index, its style, Icon and OnClick take index+1 to index+3,
    /// and index+4 is returned.
    /// </summary>
    internal sealed class CloseIconButtonRenderer {
        public FSharpFunc<Unit, Unit> onClose;

        public CloseIconButtonRenderer(FSharpFunc<Unit, Unit> onClose) {
            this.onClose = onClose;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.OpenComponent<MudIconButton>(index);
            StringBuilder style = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
            try {
                builder.AddAttribute(index + 1, "style", style.Append("position").Append(": ").Append("absolute").Append("; ").Append("top").Append(": ").Append(0).Append("px; ").Append("right").Append(": ").Append(0).Append("px; ").Append("background-color").Append(": ").Append("var(--mud-palette-background)").Append("; ").ToString());
            } finally {
                Fun.Blazor.Utils.Internal.stringBuilderPool.Return(style);
            }
            // Icon receives raw SVG path markup as a string rather than a named icon constant.
            builder.AddAttribute(index + 2, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
            // comp is the callback's receiver, so Blazor routes the click through that component's
            // event handling.
            builder.AddAttribute<MouseEventArgs>(index + 3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseClickHandler(onClose).Invoke)));
            builder.CloseComponent();
            return index + 4;
        }
    }

    /// <summary>
    /// Adapts a NodeRenderFragment into a plain Blazor RenderFragment delegate. A None component
    /// becomes null, and numbering starts at 0 because the delegate is a separate fragment.
    /// </summary>
    internal sealed class RenderFragmentInvoker {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public RenderFragmentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb) {
            fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    internal sealed partial class FragmentHolder {
        public NodeRenderFragment fragment;

        public FragmentHolder(NodeRenderFragment fragment) {
            this.fragment = fragment;
        }
    }

    /// <summary>
    /// Forwards to render2 unchanged: it adds nothing and returns render2's index.
    /// </summary>
    internal sealed class PassThroughRenderer {
        public AttrRenderFragment render2;

        public PassThroughRenderer(AttrRenderFragment render2) {
            this.render2 = render2;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            return render2.Invoke(comp, builder, index);
        }
    }

    /// <summary>
    /// Writes Content as one content frame at index and returns index+1, in the same way as
    /// ObjectContentRenderer.
    /// </summary>
    internal sealed class ObjectContentHolder {
        public object Content;

        public ObjectContentHolder(object content) {
            Content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.AddContent(index, Content);
            return index + 1;
        }
    }

    /// <summary>
    /// Ignores the mouse arguments and calls onClose with unit (null).
    /// </summary>
    internal sealed class CloseDialogClickHandler {
        public FSharpFunc<Unit, Unit> onClose;

        public CloseDialogClickHandler(FSharpFunc<Unit, Unit> onClose) {
            this.onClose = onClose;
        }

        internal void Invoke(MouseEventArgs args) {
            onClose.Invoke(null);
        }
    }

    /// <summary>
    /// Everything goes into one region, inside which numbering restarts at 0. The title div takes 0
    /// and its class takes 1. The title runs from 2 up to next, then the button opens at next, with
    /// style, Icon and OnClick at next+1 to next+3.
    /// </summary>
    internal sealed class DialogTitleRenderer {
        public FSharpFunc<Unit, Unit> onClose;
        public NodeRenderFragment title;

        public DialogTitleRenderer(FSharpFunc<Unit, Unit> onClose, NodeRenderFragment title) {
            this.onClose = onClose;
            this.title = title;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence) {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, ((IElementBuilder)DslElements_generated.div).Name);
            builder.AddAttribute(1, "class", "dialog-title");
            int next = title.Invoke(comp, builder, 2);
            builder.CloseElement();
            builder.OpenComponent<MudIconButton>(next);
            StringBuilder style = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
            try {
                builder.AddAttribute(next + 1, "style", style.Append("position").Append(": ").Append("absolute").Append("; ").Append("top").Append(": ").Append(0).Append("px; ").Append("right").Append(": ").Append(0).Append("px; ").Append("background-color").Append(": ").Append("var(--mud-palette-background)").Append("; ").ToString());
            } finally {
                Fun.Blazor.Utils.Internal.stringBuilderPool.Return(style);
            }
            builder.AddAttribute(next + 2, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
            builder.AddAttribute<MouseEventArgs>(next + 3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseDialogClickHandler(onClose).Invoke)));
            builder.CloseComponent();
            builder.CloseRegion();
            // The parent sees the region as a single sequence number, so sequence+1 is returned
            // however many frames the title produced.
            return sequence + 1;
        }
    }

    /// <summary>
    /// Same adapter as RenderFragmentInvoker: a None component becomes null, and the fragment
    /// starts at sequence 0.
    /// </summary>
    internal sealed class OverlayFragmentInvoker {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public OverlayFragmentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb) {
            fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    internal sealed partial class OverlayFragmentHolder {
        public NodeRenderFragment fragment;

        public OverlayFragmentHolder(NodeRenderFragment fragment) {
            this.fragment = fragment;
        }
    }

    /// <summary>
    /// Forwards to render2 unchanged and returns its index.
    /// </summary>
    internal sealed class RegionPassThroughRenderer {
        public AttrRenderFragment render2;

        public RegionPassThroughRenderer(AttrRenderFragment render2) {
            this.render2 = render2;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            return render2.Invoke(comp, builder, index);
        }
    }

    /// <summary>
    /// Same adapter for the main fragment: a None component becomes null, and numbering starts at
    /// 0.
    /// </summary>
    internal sealed class MainFragmentInvoker {
        public NodeRenderFragment main;
        public FSharpOption<IComponent> comp;

        public MainFragmentInvoker(NodeRenderFragment main, FSharpOption<IComponent> comp) {
            this.main = main;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb) {
            main.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    internal sealed partial class MainRenderHolder {
        public NodeRenderFragment main;
        public AttrRenderFragment render;

        public MainRenderHolder(NodeRenderFragment main, AttrRenderFragment render) {
            this.main = main;
            this.render = render;
        }
    }

    /// <summary>
    /// Sets the Primary colour and the Filled variant plus Disabled at index, index+1 and index+2,
    /// and returns index+3.
    /// </summary>
    internal sealed class ButtonStyleRenderer {
        public bool Disabled;

        public ButtonStyleRenderer(bool disabled) {
            Disabled = disabled;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.AddAttribute(index, "Color", (object)Color.Primary);
            builder.AddAttribute(index + 1, "Variant", (object)Variant.Filled);
            builder.AddAttribute(index + 2, "Disabled", Disabled);
            return index + 3;
        }
    }

    /// <summary>
    /// Click action of the select button. With a widget chosen, it reads the title and config from
    /// widgetConfig at click time and passes them with the widget to onSelect. It then calls
    /// onClose in every case, so with no widget it only closes.
    /// </summary>
    internal sealed class SelectClickAction {
        public FSharpFunc<Unit, Unit> onClose;
        public FSharpFunc<WidgetSelection<string, string, WidgetDef>, Unit> onSelect;
        public WidgetConfigViewProp widgetConfig;
        public FSharpOption<WidgetDef> widget;

        public SelectClickAction(FSharpFunc<Unit, Unit> onClose, FSharpFunc<WidgetSelection<string, string, WidgetDef>, Unit> onSelect, WidgetConfigViewProp widgetConfig, FSharpOption<WidgetDef> widget) {
            this.onClose = onClose;
            this.onSelect = onSelect;
            this.widgetConfig = widgetConfig;
            this.widget = widget;
        }

        internal void Invoke(MouseEventArgs args) {
            if (widget != null) {
                var widget1 = widget.Value;
                // Both getters are called with unit (null) at click time, so they see edits made
                // in the config view after the button was built.
                string title = widgetConfig.GetTitle.Invoke(null);
                onSelect.Invoke(new WidgetSelection<string, string, WidgetDef>(widgetConfig.GetConfig.Invoke(null), title, widget1));
            }
            onClose.Invoke(null);
        }
    }

    /// <summary>
    /// Adds OnClick after the wrapped style attributes. Each render creates a new SelectClickAction
    /// that captures the widget option current when the button was built.
    /// </summary>
    internal sealed class SelectButtonRenderer {
        public FSharpFunc<Unit, Unit> onClose;
        public FSharpFunc<WidgetSelection<string, string, WidgetDef>, Unit> onSelect;
        public WidgetConfigViewProp widgetConfig;
        public FSharpOption<WidgetDef> widget;
        public AttrRenderFragment render;

        public SelectButtonRenderer(FSharpFunc<Unit, Unit> onClose, FSharpFunc<WidgetSelection<string, string, WidgetDef>, Unit> onSelect, WidgetConfigViewProp widgetConfig, FSharpOption<WidgetDef> widget, AttrRenderFragment render) {
            this.onClose = onClose;
            this.onSelect = onSelect;
            this.widgetConfig = widgetConfig;
            this.widget = widget;
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute<MouseEventArgs>(next, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new SelectClickAction(onClose, onSelect, widgetConfig, widget).Invoke)));
            return next + 1;
        }
    }

    /// <summary>
    /// Writes Text as one text frame at index and returns index+1.
    /// </summary>
    internal sealed class TextContentRenderer {
        public string Text;

        public TextContentRenderer(string text) {
            Text = text;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.AddContent(index, Text);
            return index + 1;
        }
    }

    /// <summary>
    /// Like the other adapters, except the component is taken directly rather than as an option;
    /// numbering starts at 0.
    /// </summary>
    internal sealed class ComponentFragmentInvoker {
        public NodeRenderFragment fragment;
        public IComponent comp;

        public ComponentFragmentInvoker(NodeRenderFragment fragment, IComponent comp) {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb) {
            fragment.Invoke(comp, tb, 0);
        }
    }

    internal sealed partial class ButtonAttributesHolder {
        public AttrRenderFragment attributes;
        public NodeRenderFragment fragment;

        public ButtonAttributesHolder(AttrRenderFragment attributes, NodeRenderFragment fragment) {
            this.attributes = attributes;
            this.fragment = fragment;
        }
    }

    /// <summary>
    /// Builds the select button for one selection. The button is disabled when the option is None,
    /// and its label is i18n.tran of "Common.BtnSelect". The result is a constant adaptive
    /// fragment, so the button's state depends only on the option it was given.
    /// </summary>
    internal sealed class SelectButtonFactory : FSharpFunc<FSharpOption<WidgetDef>, IAdaptiveValue<NodeRenderFragment>> {
        public FSharpFunc<Unit, Unit> onClose;
        public FSharpFunc<WidgetSelection<string, string, WidgetDef>, Unit> onSelect;
        public I18n i18n;
        public WidgetConfigViewProp widgetConfig;

        internal SelectButtonFactory(FSharpFunc<Unit, Unit> onClose, FSharpFunc<WidgetSelection<string, string, WidgetDef>, Unit> onSelect, I18n i18n, WidgetConfigViewProp widgetConfig) {
            this.onClose = onClose;
            this.onSelect = onSelect;
            this.i18n = i18n;
            this.widgetConfig = widgetConfig;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<WidgetDef> widget) {
            bool isDisabled = widget == null;
            var style = new AttrRenderFragment(new ButtonStyleRenderer(isDisabled).Invoke);
            var attrs = new AttrRenderFragment(new SelectButtonRenderer(onClose, onSelect, widgetConfig, widget, style).Invoke);
            string label = i18n.tran("Common.BtnSelect", Array.Empty<object>());
            var text = new NodeRenderFragment(new TextContentRenderer(label).Invoke);
            return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new ButtonAttributesHolder(attrs, text).Invoke));
        }
    }

    internal sealed partial class FragmentsHolder {
        public IEnumerable<NodeRenderFragment> fragments;

        public FragmentsHolder(IEnumerable<NodeRenderFragment> fragments) {
            this.fragments = fragments;
        }
    }

    /// <summary>
    /// Same adapter for a dialog body: a None component becomes null, and numbering starts at 0.
    /// </summary>
    internal sealed class DialogBodyInvoker {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public DialogBodyInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb) {
            fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    internal sealed partial class WidgetSelectorState {
        public FSharpFunc<Unit, Unit> onClose;
        public FSharpFunc<WidgetSelection<string, string, WidgetDef>, Unit> onSelect;
        public I18n i18n;
        public ChangeableValue<FSharpOption<WidgetDef>> selectedWidget;
        public WidgetConfigViewProp widgetConfig;
        /// <summary>
        /// main is the content fragment built by DIComponentRenderFnFactory: the full-height div
        /// holding the adaptive ListDetail.
        /// </summary>
        public NodeRenderFragment main;

        public WidgetSelectorState(FSharpFunc<Unit, Unit> onClose, FSharpFunc<WidgetSelection<string, string, WidgetDef>, Unit> onSelect, I18n i18n, ChangeableValue<FSharpOption<WidgetDef>> selectedWidget, WidgetConfigViewProp widgetConfig, NodeRenderFragment main) {
            this.onClose = onClose;
            this.onSelect = onSelect;
            this.i18n = i18n;
            this.selectedWidget = selectedWidget;
            this.widgetConfig = widgetConfig;
            this.main = main;
        }
    }

    /// <summary>
    /// Render function the DIComponent runs with its injected hook and share store. It builds all
    /// per-instance state and returns the selector's top fragment.
    /// </summary>
    internal sealed class DIComponentRenderFnFactory : FSharpFunc<Tuple<IComponentHook, IShareStore>, Task<NodeRenderFragment>> {
        public FSharpFunc<Unit, Unit> onClose;
        public FSharpFunc<WidgetSelection<string, string, WidgetDef>, Unit> onSelect;

        internal DIComponentRenderFnFactory(FSharpFunc<Unit, Unit> onClose, FSharpFunc<WidgetSelection<string, string, WidgetDef>, Unit> onSelect) {
            this.onClose = onClose;
            this.onSelect = onSelect;
        }

        public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore> services) {
            IComponentHook hook = services.Item1;
            IShareStore store = services.Item2;
            // Reads the current I18n once. The titles localized below and the title and detail
            // translators all use that instance.
            I18n i18n = LanriNor.Client.Share.ShareStore.GetI18n(store).Value;
            // Starts with no selection (null is None). This one ChangeableValue is shared by the
            // item flags, the click handler, the ListDetail view and WidgetSelectorState.
            var selectedWidget = new ChangeableValue<FSharpOption<WidgetDef>>(null);
            // Detail views built later through WidgetConfigFragmentFactory all receive this same
            // instance, and the select button reads its getters.
            var widgetConfig = new WidgetConfigViewProp("", "", EmptyTextProvider.EmptyText, EmptyLabelProvider.EmptyLabel);
            IEnumerable<WidgetDef> localized = SeqModule.Map<WidgetDef, WidgetDef>(new LocalizedTitleMapper(i18n), Widgets.widgets);
            // Titles are localized before sorting, but the sort keys only on IconUrl, so
            // translation never changes the order. The list is wrapped in a constant adaptive
            // value, so it stays fixed for this render function's result.
            IAdaptiveValue<FSharpList<WidgetDef>> widgetMap = AValModule.constant<FSharpList<WidgetDef>>(SeqModule.ToList<WidgetDef>(SeqModule.SortWith<WidgetDef>(IconUrlComparer.ByIconUrl, localized)));
            // Registers FirstRenderFilterBinder to run after the component's first render.
            CommonExtensions.AddToObservable<Unit>(hook.OnFirstAfterRender, new FirstRenderFilterBinder(hook, store));
            // Only the source, the title filter, the item view, the selection flag and the click
            // handler are given. Every other optional argument is None (null).
            NodeRenderFragment widgetList = ListView.WithFilter<WidgetDef>(
                widgetMap,
                TitleContainsFilter.TitleMatcher,
                WidgetItemFragmentFactory.ItemFragmentFactory,
                null,
                FSharpOption<FSharpFunc<WidgetDef, IAdaptiveValue<bool>>>.Some(new ItemSelectionBinder(selectedWidget)),
                null,
                null,
                null,
                null,
                FSharpOption<FSharpFunc<WidgetDef, Unit>>.Some(new WidgetSelectHandler(selectedWidget)),
                null,
                null);
            FSharpFunc<WidgetDef, NodeRenderFragment> detail = new WidgetConfigFragmentFactory(i18n, widgetConfig);
            var Content = new NodeRenderFragment(new AdaptiveListDivRenderer(i18n, selectedWidget, widgetList, detail).Invoke);
            // Nothing is awaited, so an already completed task is returned.
            return Task.FromResult<NodeRenderFragment>(new NodeRenderFragment(new WidgetSelectorState(onClose, onSelect, i18n, selectedWidget, widgetConfig, Content).Invoke));
        }
    }

    /// <summary>
    /// Opens the DIComponent that hosts the selector. Traced from index 5: the component opens at
    /// 5, the key adds no frame, RenderFn takes 6, IsStatic takes 7, and 8 is returned.
    /// </summary>
    internal sealed class DIComponentRenderer {
        public FSharpFunc<Unit, Unit> onClose;
        public FSharpFunc<WidgetSelection<string, string, WidgetDef>, Unit> onSelect;

        public DIComponentRenderer(FSharpFunc<Unit, Unit> onClose, FSharpFunc<WidgetSelection<string, string, WidgetDef>, Unit> onSelect) {
            this.onClose = onClose;
            this.onSelect = onSelect;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore>>>(index);
            // The key stays the same across renders, so the DIComponent and its state are kept
            // when the parent re-renders.
            string key = "DIComponent-WidgetSelector";
            var keyAttr = new AttrRenderFragment(new WidgetKeyRenderer(key).Invoke);
            int next = keyAttr.Invoke(comp, builder, index + 1);
            // A new DIComponentRenderFnFactory is passed on every render, carrying the current
            // onClose and onSelect.
            builder.AddAttribute(next, "RenderFn", (object)new DIComponentRenderFnFactory(onClose, onSelect));
            builder.AddAttribute(next + 1, "IsStatic", (object)false);
            builder.CloseComponent();
            return next + 2;
        }
    }
}
