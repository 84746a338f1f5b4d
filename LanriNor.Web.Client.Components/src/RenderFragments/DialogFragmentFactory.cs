/*
 * Builds Blazor render fragments for a dialog that shows revision-state history: a MudTable of
 * RCHistory rows with five translated columns, a heading that names the tracked target, a close
 * icon button and a TitleContent attribute. Each fragment takes the owning component, the
 * RenderTreeBuilder and a starting sequence number, writes its frames, and returns the next free
 * sequence number. Fragments chain by passing each return value on to the next. Cells come from
 * FSharpFunc column selectors that wrap per-row content in a MudTd, and the table options are
 * layered as a chain of TableSetting attribute fragments. Child content is rendered through
 * adapters that restart numbering at 0 inside their own fragment.
 */
using System;
using System.Globalization;

using Fun.Blazor;
using Fun.Blazor.I18n;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

using MudBlazor;

using LanriNor.Share;

namespace RenderFragments;

internal static partial class DialogFragmentFactory {
    internal sealed partial class AttrAndNodeFragment {
        public AttrRenderFragment _arg1_0;
        public NodeRenderFragment _arg1_1;

        public AttrAndNodeFragment(AttrRenderFragment _arg1_0, NodeRenderFragment _arg1_1) {
            this._arg1_0 = _arg1_0;
            this._arg1_1 = _arg1_1;
        }

        /// <summary>
        /// Opens a MudTd at index, lets the attribute fragment write from index+1, then adds the
        /// cell content as ChildContent at the index that fragment returned. With NoAttributes and
        /// index 5 this gives MudTd at 5, ChildContent at 6 and a result of 7.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.OpenComponent<MudTd>(index);
            int next = _arg1_0.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentFragmentAdapter(_arg1_1, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed partial class LanriNorUserColumnSelector : FSharpFunc<RCHistory, NodeRenderFragment> {
        internal LanriNorUserColumnSelector() {
        }

        /// <summary>The user who changed the state; none shows an empty cell.</summary>
        public override NodeRenderFragment Invoke(RCHistory x) {
            NodeRenderFragment content = new NodeRenderFragment(new TextContent(Operators.DefaultArg(x.LanriNorUser, "")).Invoke);
            // NoAttributes writes nothing, so the user cell has no style and its ChildContent
            // takes the sequence right after the MudTd.
            return new NodeRenderFragment(new AttrAndNodeFragment(new AttrRenderFragment(NoAttributes.Invoke), content).Invoke);
        }

        /// <summary>
        /// The selector holds no state, so one shared instance serves every row.
        /// </summary>
        internal static readonly LanriNorUserColumnSelector Instance = new LanriNorUserColumnSelector();
    }

    internal static class MinWidthStyle {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            // Gives the cell a minimum width of 120px and uses up one sequence number.
            builder.AddAttribute(index, "style", "min-width: 120px; ");
            return index + 1;
        }
    }

    internal sealed class ChangeDateContent {
        public RCHistory Record;

        public ChangeDateContent(RCHistory record) {
            Record = record;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            // Renders the change date as zero-padded text from year down to seconds, on a 24-hour
            // clock.
            builder.AddContent(index, Record.ChangeDate.ToString("yyyy-MM-dd HH:mm:ss"));
            return index + 1;
        }
    }

    internal sealed class ComponentFragmentAdapter {
        public NodeRenderFragment content;
        public IComponent comp;

        public ComponentFragmentAdapter(NodeRenderFragment content, IComponent comp) {
            this.content = content;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder builder) {
            // Starts the wrapped node at sequence 0, because a child-content fragment numbers its
            // own frames from the start. The component passed on is the one captured when the cell
            // was built.
            content.Invoke(comp, builder, 0);
        }
    }

    internal sealed class TdChildFragmentWithAttr {
        public AttrRenderFragment attributes;
        public NodeRenderFragment content;

        public TdChildFragmentWithAttr(AttrRenderFragment attributes, NodeRenderFragment content) {
            this.attributes = attributes;
            this.content = content;
        }

        /// <summary>
        /// Same layout as AttrAndNodeFragment. With MinWidthStyle and index 5, the MudTd is at 5,
        /// the style at 6 and ChildContent at 7, and the result is 8.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.OpenComponent<MudTd>(index);
            int next = attributes.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentFragmentAdapter(content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed partial class ChangeDateColumnSelector : FSharpFunc<RCHistory, NodeRenderFragment> {
        internal ChangeDateColumnSelector() {
        }

        public override NodeRenderFragment Invoke(RCHistory x) {
            // Captures the row, so the date is read only when the cell renders.
            NodeRenderFragment content = new NodeRenderFragment(new ChangeDateContent(x).Invoke);
            return new NodeRenderFragment(new TdChildFragmentWithAttr(new AttrRenderFragment(MinWidthStyle.Invoke), content).Invoke);
        }

        internal static readonly ChangeDateColumnSelector Instance = new ChangeDateColumnSelector();
    }

    internal static class MinWidthStyleAlt {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.AddAttribute(index, "style", "min-width: 120px; ");
            return index + 1;
        }
    }

    internal sealed class ChangeReasonContent {
        public RCHistory Record;

        public ChangeReasonContent(RCHistory record) {
            Record = record;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            // ChangeReason is optional, and a missing reason renders as an empty string.
            builder.AddContent(index, Operators.DefaultArg(Record.ChangeReason, ""));
            return index + 1;
        }
    }

    internal sealed class ComponentFragmentAdapterAlt {
        public NodeRenderFragment content;
        public IComponent comp;

        public ComponentFragmentAdapterAlt(NodeRenderFragment content, IComponent comp) {
            this.content = content;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder builder) {
            content.Invoke(comp, builder, 0);
        }
    }

    /// <summary>
    /// Same shape as TdChildFragmentWithAttr, used by the comment column.
    /// </summary>
    internal sealed class TdChildFragmentAlt {
        public AttrRenderFragment attributes;
        public NodeRenderFragment content;

        public TdChildFragmentAlt(AttrRenderFragment attributes, NodeRenderFragment content) {
            this.attributes = attributes;
            this.content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.OpenComponent<MudTd>(index);
            int next = attributes.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentFragmentAdapterAlt(content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed partial class CommentColumnSelector : FSharpFunc<RCHistory, NodeRenderFragment> {
        internal CommentColumnSelector() {
        }

        public override NodeRenderFragment Invoke(RCHistory x) {
            NodeRenderFragment content = new NodeRenderFragment(new ChangeReasonContent(x).Invoke);
            // The comment cell shows the change reason with the same 120px minimum width as the
            // date cell.
            return new NodeRenderFragment(new TdChildFragmentAlt(new AttrRenderFragment(MinWidthStyleAlt.Invoke), content).Invoke);
        }

        internal static readonly CommentColumnSelector Instance = new CommentColumnSelector();
    }

    internal sealed class RevisionHistoryTable {
        public I18n Translator;
        public FSharpList<RCHistory> histories;
        /// <summary>
        /// Passed straight on as the table's Loading attribute.
        /// </summary>
        public bool isLoading;
        public MudBlazor.DslCE.MudTableBuilder<RCHistory> tableBuilder;

        public RevisionHistoryTable(I18n i18n, FSharpList<RCHistory> histories, bool isLoading, MudBlazor.DslCE.MudTableBuilder<RCHistory> tableBuilder) {
            Translator = i18n;
            this.histories = histories;
            this.isLoading = isLoading;
            this.tableBuilder = tableBuilder;
        }

        /// <summary>
        /// Opens the MudTable at index, builds its attributes as a nested chain, and hands the
        /// chain and the columns to WithColumns starting at index+1. The value WithColumns returns
        /// goes back to the caller as the next free sequence.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.OpenComponent<MudTable<RCHistory>>(index);

            // The chain is built inside out: each setting wraps the one before and runs it first.
            // The attributes therefore come out in this order: Items, Height, Loading, Dense,
            // Striped, FixedHeader, Breakpoint, HorizontalScrollbar, Elevation. Starting at 1,
            // Items takes 1, Height 2, Loading 3 and Elevation 9, and the chain returns 10.
            var items = new AttrRenderFragment(new ScrollableItemsList(histories).Invoke);
            var loading = new AttrRenderFragment(new LoadingToggle(isLoading, items).Invoke);
            var dense = new AttrRenderFragment(new DenseSetting(loading).Invoke);
            var striped = new AttrRenderFragment(new StripedSetting(dense).Invoke);
            var fixedHeader = new AttrRenderFragment(new FixedHeaderSetting(striped).Invoke);
            var breakpoint = new AttrRenderFragment(new BreakpointSetting(fixedHeader).Invoke);
            var scrollbar = new AttrRenderFragment(new HorizontalScrollbarSetting(breakpoint).Invoke);
            var settings = new AttrRenderFragment(new ElevationSetting(scrollbar).Invoke);

            // Pairs a translated header fragment with the function that renders that column's cell
            // for one row.
            Tuple<NodeRenderFragment, FSharpFunc<RCHistory, NodeRenderFragment>> Column(string key, FSharpFunc<RCHistory, NodeRenderFragment> cell) =>
                Tuple.Create(TranslateNode(Translator, key), cell);

            // The order of this array is the order passed to WithColumns: state, revision, user,
            // change date, comment.
            var columns = new[] {
                Column("RCTool.RevisionTrackingForm.colStateString", HistoryCellRenderer.Instance),
                Column("RCTool.RevisionTrackingForm.colRevision", RevisionCellRenderer.Instance),
                Column("RCTool.RevisionTrackingForm.colLanriNorUser", LanriNorUserColumnSelector.Instance),
                Column("RCTool.RevisionTrackingForm.colChangeDate", ChangeDateColumnSelector.Instance),
                Column("WT.ChangeUser.cmtComment", CommentColumnSelector.Instance)
            };

            int next = LanriNor.Client.Share.Table.WithColumns<RCHistory>(tableBuilder, settings, columns).Invoke(comp, builder, index + 1);
            builder.CloseComponent();
            return next;
        }
    }

    internal sealed class TextContent {
        public object Value;

        public TextContent(object value) {
            Value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            // Uses the object overload of AddContent, so non-string values such as a revision are
            // turned into text.
            builder.AddContent(index, Value);
            return index + 1;
        }
    }

    internal sealed class OptionalComponentFragment {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public OptionalComponentFragment(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder builder) {
            // The component falls back to null when the option is None; every caller in this file
            // passes Some.
            fragment.Invoke(Operators.DefaultArg(comp, null), builder, 0);
        }
    }

    internal sealed class RcStateTargetHeader {
        public RCStateTarget rcStateTarget;
        public I18n Translator;

        public RcStateTargetHeader(RCStateTarget rcStateTarget, I18n i18n) {
            this.rcStateTarget = rcStateTarget;
            Translator = i18n;
        }

        /// <summary>
        /// Writes a div at index with its style at index+1, then a MudText at index+2. Typo, Color
        /// and ChildContent take index+3 to index+5, and the method returns index+6.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.OpenElement(index, "div");
            builder.AddAttribute(index + 1, "style", "margin-bottom: 12px; ");
            builder.OpenComponent<MudText>(index + 2);

            // Joins the translated label, " #" and the id, with the id formatted in the invariant
            // culture so it does not vary with the current culture. A label L and an id of 42 give
            // "L #42".
            string Title(string key, int id) =>
                string.Concat(Translator.tran(key), " #", id.ToString(CultureInfo.InvariantCulture));

            // Picks the label key by target kind. A value that matches none of these five cases
            // makes the switch expression throw.
            string title = rcStateTarget switch {
                RCStateTarget.Part part => Title("WT.Menu.meParts", part.Item),
                RCStateTarget.Tool tool => Title("WT.Menu.meTools", tool.Item),
                RCStateTarget.ToolList toolList => Title("WT.Menu.meLists", toolList.Item),
                RCStateTarget.NCFolder ncFolder => Title("NC.NCFolder.NCFolder", ncFolder.Item),
                RCStateTarget.NCFile ncFile => Title("NC.NCFolder.tabPage1", ncFile.Item)
            };

            var content = new NodeRenderFragment(new TextContent(title).Invoke);
            builder.AddAttribute(index + 3, "Typo", Typo.h6);
            builder.AddAttribute(index + 4, "Color", Color.Primary);
            // The title text is child content of the MudText, so it is numbered from 0 in its own
            // fragment.
            builder.AddAttribute(index + 5, "ChildContent", new RenderFragment(new OptionalComponentFragment(content, FSharpOption<IComponent>.Some(comp)).Invoke));
            builder.CloseComponent();
            builder.CloseElement();
            return index + 6;
        }
    }

    internal sealed class CloseClickHandler {
        public FSharpFunc<Unit, Unit> close;

        public CloseClickHandler(FSharpFunc<Unit, Unit> close) {
            this.close = close;
        }

        internal void Invoke(MouseEventArgs args) {
            // The event args are ignored, and close is called with unit, which .NET represents as
            // null.
            close.Invoke(null);
        }
    }

    internal sealed class CloseButton {
        public FSharpFunc<Unit, Unit> close;

        public CloseButton(FSharpFunc<Unit, Unit> close) {
            this.close = close;
        }

        /// <summary>
        /// Uses four sequences: the button at index, then style, Icon and OnClick at index+1 to
        /// index+3.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.OpenComponent<MudIconButton>(index);
            // Pins the button to the top-right corner of its positioned container, with the theme
            // background so content beneath it is covered.
            builder.AddAttribute(index + 1, "style", "position: absolute; top: 0px; right: 0px; background-color: var(--mud-palette-background); ");
            // Icon receives SVG path markup rather than an icon name.
            builder.AddAttribute(index + 2, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
            // Binding the callback to comp routes the click through that component, which lets
            // Blazor re-render it after close runs.
            builder.AddAttribute(index + 3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseClickHandler(close).Invoke)));
            builder.CloseComponent();
            return index + 4;
        }
    }

    internal sealed class OptionalComponentFragmentAlt {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public OptionalComponentFragmentAlt(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder builder) {
            fragment.Invoke(Operators.DefaultArg(comp, null), builder, 0);
        }
    }

    internal sealed class TitleContentFragment {
        public NodeRenderFragment fragment;

        public TitleContentFragment(NodeRenderFragment fragment) {
            this.fragment = fragment;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            // Writes the single TitleContent attribute at index and returns index+1; the receiving
            // component decides where it appears.
            builder.AddAttribute(index, "TitleContent", new RenderFragment(new OptionalComponentFragmentAlt(fragment, FSharpOption<IComponent>.Some(comp)).Invoke));
            return index + 1;
        }
    }

    internal static class NoAttributes {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            // Writes nothing and returns index unchanged, so the next attribute or ChildContent
            // reuses this sequence number.
            return index;
        }
    }

    /// <summary>The header text of a history column, translated.</summary>
    internal static NodeRenderFragment TranslateNode(I18n i18n, string key) {
        return new NodeRenderFragment(new TextContent(i18n.tran(key, Array.Empty<object>())).Invoke);
    }

    /// <summary>The state the change went to, as the state's coloured identifier.</summary>
    internal sealed class HistoryCellRenderer : FSharpFunc<RCHistory, NodeRenderFragment> {
        public override NodeRenderFragment Invoke(RCHistory x) {
            return LanriNor.Client.Components.RCStateViewUtils.Identifier(x.ChangeToState);
        }

        internal static readonly HistoryCellRenderer Instance = new HistoryCellRenderer();
    }

    internal sealed class RevisionCellRenderer : FSharpFunc<RCHistory, NodeRenderFragment> {
        public override NodeRenderFragment Invoke(RCHistory x) {
            // Revision goes in as an object, and TextContent turns it into text.
            return new NodeRenderFragment(new TextContent(x.Revision).Invoke);
        }

        internal static readonly RevisionCellRenderer Instance = new RevisionCellRenderer();
    }

    internal sealed class ScrollableItemsList {
        public FSharpList<RCHistory> histories;

        public ScrollableItemsList(FSharpList<RCHistory> histories) {
            this.histories = histories;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            // Items is the whole history list, and the table gets a fixed height of 400px.
            builder.AddAttribute(index, "Items", histories);
            builder.AddAttribute(index + 1, "Height", "400px");
            return index + 2;
        }
    }

    /// <summary>One MudTable switch after the attributes of the chain before it.</summary>
    internal abstract class TableSetting {
        public AttrRenderFragment render;
        public string name;
        public object value;

        protected TableSetting(AttrRenderFragment render, string name, object value) {
            this.render = render;
            this.name = name;
            this.value = value;
        }

        /// <summary>
        /// Runs the wrapped chain first, then adds this setting at the index that chain returned,
        /// so earlier links always come before later ones.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, name, value);
            return next + 1;
        }
    }

    internal sealed class LoadingToggle : TableSetting {
        /// <summary>
        /// Loading follows the caller's flag, while every other setting in the chain has a fixed
        /// value.
        /// </summary>
        public LoadingToggle(bool isLoading, AttrRenderFragment render) : base(render, "Loading", isLoading) { }
    }

    internal sealed class DenseSetting : TableSetting {
        public DenseSetting(AttrRenderFragment render) : base(render, "Dense", true) { }
    }

    internal sealed class StripedSetting : TableSetting {
        public StripedSetting(AttrRenderFragment render) : base(render, "Striped", true) { }
    }

    internal sealed class FixedHeaderSetting : TableSetting {
        public FixedHeaderSetting(AttrRenderFragment render) : base(render, "FixedHeader", true) { }
    }

    internal sealed class BreakpointSetting : TableSetting {
        /// <summary>
        /// None keeps the table in its regular layout at every screen width instead of switching to
        /// the small-screen layout.
        /// </summary>
        public BreakpointSetting(AttrRenderFragment render) : base(render, "Breakpoint", Breakpoint.None) { }
    }

    internal sealed class HorizontalScrollbarSetting : TableSetting {
        public HorizontalScrollbarSetting(AttrRenderFragment render) : base(render, "HorizontalScrollbar", true) { }
    }

    internal sealed class ElevationSetting : TableSetting {
        /// <summary>
        /// Elevation is passed as a boxed int 0, which gives a flat table with no shadow.
        /// </summary>
        public ElevationSetting(AttrRenderFragment render) : base(render, "Elevation", 0) { }
    }
}
