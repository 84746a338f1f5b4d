/*
 * Builds the smart-booker article table as Blazor render fragments, and SmartBookerHost places it
 * on the page inside a DIComponent whose render function is ArticleListTask. That task starts a
 * chain of adaptive binds over the language, the selected transaction, the shared article list,
 * the excluded items, the loading flag and the selected article. The innermost step captures all
 * of them in one ArticleListState. Each column has a content class that writes the cell text, a
 * cell class that wraps it in a MudTd, and a factory that makes one cell fragment per row. Every
 * Invoke that takes an index writes its sequence numbers from that index upward and returns the
 * next free number, which is how the fragments are chained. Clicking a row writes the article back
 * into the selected-article store inside a transaction, and that write drives the innermost bind
 * again.
 */
namespace LanriNor.Client.Logistics.SmartBooker;

using System;
using System.Globalization;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using MudBlazor;
using MudBlazor.DslCE;
using Fun.Blazor;
using FSharp.Data.Adaptive;
using Hooks_AppBasic = LanriNor.Client.Components.Hooks_AppBasic;
using SelectArticle = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Logistics.SmartBooker.Article>, Microsoft.FSharp.Core.Unit>;
using SelectionPair = System.Tuple<Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Logistics.SmartBooker.Article>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Logistics.SmartBooker.Article>, Microsoft.FSharp.Core.Unit>>;

[AutoOpen]
public static partial class Articles
{
    /// <summary>
    /// Builds an icon wrapped in a MudTooltip whose text is msg and which shows an arrow. The icon
    /// is passed to the tooltip as its ChildContent.
    /// </summary>
    internal static NodeRenderFragment iconWithMsg(string icon, Color iconColor, string msg)
    {
        // The tooltip's attributes come first in its frame. Starting at 0, the tooltip opens at 0,
        // Text and Arrow take 1 and 2, ChildContent takes 3, and the fragment returns 4.
        AttrRenderFragment attrs = new AttrRenderFragment(new ArrowTextAttributes(msg).Invoke);
        // The icon goes into the tooltip's ChildContent, which is its own render tree, so
        // TooltipChildRender starts its numbering at 0 and not after the tooltip's numbers.
        NodeRenderFragment iconNode = new NodeRenderFragment(new IconColorFragment(icon, iconColor).Invoke);
        return new NodeRenderFragment(new TooltipFragment(attrs, iconNode).Invoke);
    }

    /// <summary>
    /// Each read evaluates the expression again and hands back that member's value unchanged.
    /// Nothing is cached in this class.
    /// </summary>
    public static NodeRenderFragment articlesTable => global::d.l.Client.Logistics.SmartBooker.Articles.ListFragment;

    /// <summary>
    /// This is a pass-through in the same way as articlesTable. The builder's type matches the
    /// DIComponent that SmartBookerHost opens.
    /// </summary>
    internal static ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IShareStore>>> HostBuilder => global::d.l.Client.Logistics.SmartBooker.Articles.ArticlesShareComponent;

    /// <summary>
    /// An attribute fragment that holds the tooltip text. msg is passed to Text as given, so a null
    /// msg reaches the tooltip as null.
    /// </summary>
    internal sealed class ArrowTextAttributes
    {
        public string msg;

        public ArrowTextAttributes(string msg)
        {
            this.msg = msg;
        }

        /// <summary>
        /// It writes two attributes, at index and index + 1, and returns index + 2 so that the
        /// caller's next attribute follows them without a gap.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Text", msg);
            builder.AddAttribute(index + 1, "Arrow", true);
            return index + 2;
        }
    }

    /// <summary>
    /// A node fragment that draws a single MudIcon with the icon name and colour fixed when it was
    /// built.
    /// </summary>
    internal sealed class IconColorFragment
    {
        public string IconName;
        public Color IconColor;

        public IconColorFragment(string icon, Color iconColor)
        {
            IconName = icon;
            IconColor = iconColor;
        }

        /// <summary>
        /// The component frame and its two attributes use three consecutive numbers. CloseComponent
        /// takes none, so the method returns index + 3.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudIcon>(index);
            builder.AddAttribute(index + 1, "Icon", IconName);
            builder.AddAttribute(index + 2, "Color", IconColor);
            builder.CloseComponent();
            return index + 3;
        }
    }

    /// <summary>
    /// Turns a NodeRenderFragment into the Blazor RenderFragment delegate that ChildContent
    /// expects. The delegate receives only the builder, so the component is kept here in order to
    /// pass it on.
    /// </summary>
    internal sealed class TooltipChildRender
    {
        public NodeRenderFragment child;
        public IComponent comp;

        public TooltipChildRender(NodeRenderFragment child, IComponent comp)
        {
            this.child = child;
            this.comp = comp;
        }

        /// <summary>
        /// The child's returned index is discarded because nothing else is written into this
        /// subtree after it.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            child.Invoke(comp, tb, 0);
        }
    }

    /// <summary>
    /// A node fragment for a MudTooltip: its attributes come from attrs and its child from a
    /// separate node fragment rendered as ChildContent.
    /// </summary>
    internal sealed class TooltipFragment
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment child;

        public TooltipFragment(AttrRenderFragment attrs, NodeRenderFragment child)
        {
            this.attrs = attrs;
            this.child = child;
        }

        /// <summary>
        /// Attributes have to be added before ChildContent and before CloseComponent. The sequence
        /// number is taken from the value that attrs returns, so the numbers keep rising.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudTooltip>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new TooltipChildRender(child, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// An attribute-style fragment that sets the render key on the component or element opened just
    /// before it, so that Blazor matches frames by this key instead of by position.
    /// </summary>
    internal sealed class KeyAttribute
    {
        public string Key;

        public KeyAttribute(string key)
        {
            Key = key;
        }

        /// <summary>
        /// SetKey does not use a sequence number, so the same index is returned unchanged.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.SetKey(Key);
            return index;
        }
    }

    /// <summary>
    /// A stateless style fragment. It is static so that one method group can be used wherever the
    /// style is needed. It stops the cell text from wrapping and takes a single sequence number.
    /// </summary>
    internal static class NoWrapStyle
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "style", "white-space: nowrap; ");
            return index + 1;
        }
    }

    /// <summary>
    /// Holds a translation key together with the I18n instance that translates it. The text is
    /// produced only when Invoke runs.
    /// </summary>
    internal sealed class TranslatedText
    {
        public Fun.Blazor.I18n.I18n I18n;
        public string txt;

        public TranslatedText(Fun.Blazor.I18n.I18n i18n, string txt)
        {
            I18n = i18n;
            this.txt = txt;
        }

        internal int Invoke(IComponent c, RenderTreeBuilder b, int i)
        {
            // The translation runs during rendering, so the current language at render time is
            // used.
            string text = I18n.tran(txt, Array.Empty<object>());
            b.AddContent(i, text);
            return i + 1;
        }
    }

    /// <summary>
    /// Does for header cells what TooltipChildRender does for tooltips: it binds the component so
    /// that the child can render inside the MudTh's own ChildContent tree, starting at 0.
    /// </summary>
    internal sealed class HeaderChildRender
    {
        public NodeRenderFragment child;
        public IComponent comp;

        public HeaderChildRender(NodeRenderFragment child, IComponent comp)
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
    /// A node fragment for one MudTh header cell. The attributes are supplied as one fragment and
    /// the header's content as another.
    /// </summary>
    internal sealed class HeaderCellFragment
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment child;

        public HeaderCellFragment(AttrRenderFragment attrs, NodeRenderFragment child)
        {
            this.attrs = attrs;
            this.child = child;
        }

        /// <summary>
        /// The same attribute-then-child order applies here as in TooltipFragment.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudTh>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new HeaderChildRender(child, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// The predicate that SeqModule.TryFindIndex applies to each article. When nothing is selected,
    /// selectedArticle is None and Some(x) is never equal to it, so no index is found.
    /// </summary>
    internal sealed class SelectedArticleMatch : FSharpFunc<Article, bool>
    {
        public FSharpOption<Article> selectedArticle;

        internal SelectedArticleMatch(FSharpOption<Article> selectedArticle)
        {
            this.selectedArticle = selectedArticle;
        }

        public override bool Invoke(Article x)
        {
            // The comparison uses F# structural equality on the option, not reference identity. An
            // article that is reloaded with equal field values still counts as selected.
            return LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(FSharpOption<Article>.Some(x), selectedArticle);
        }
    }

    /// <summary>
    /// A predicate over articles that needs no state, so a single shared Instance is enough.
    /// </summary>
    internal sealed class IsEmptyArticle : FSharpFunc<Article, bool>
    {
        internal IsEmptyArticle()
        {
        }

        public override bool Invoke(Article x)
        {
            // A row counts as empty when its part is inactive, or when it has neither an
            // assembly number nor a tool list identifier. Having just one of the two is enough for
            // the row not to count as empty.
            return !x.part.uactiv || (x.assemblyNr == null && x.toolListIdent == null);
        }

        internal static readonly IsEmptyArticle Instance = new IsEmptyArticle();
    }

    /// <summary>
    /// Supplies the MudTable's own attributes, the row source included. The fragments that wrap it
    /// append their flags after these.
    /// </summary>
    internal sealed class ArticleTableFragment
    {
        public IEnumerable<Article> Articles;

        public ArticleTableFragment(IEnumerable<Article> articles)
        {
            Articles = articles;
        }

        /// <summary>
        /// FixedHeader together with a height of 100% and overflow-y auto keeps the header visible
        /// while the rows scroll inside the table. Breakpoint.None stops MudTable switching to its
        /// stacked small-screen layout.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // These five attributes take index to index + 4. Starting at 0, Items is written at 4
            // and the method returns 5.
            builder.AddAttribute(index, "style", "overflow-y: auto; height: 100%; background-color: var(--mud-palette-background); ");
            builder.AddAttribute(index + 1, "Height", "100%");
            builder.AddAttribute(index + 2, "FixedHeader", true);
            builder.AddAttribute(index + 3, "Breakpoint", MudBlazor.Breakpoint.None);
            // The sequence is handed over as it is. The table renders its rows in the enumeration
            // order of this sequence.
            builder.AddAttribute(index + 4, "Items", Articles);
            return index + 5;
        }
    }

    internal sealed class HoverableRender
    {
        public AttrRenderFragment render;

        public HoverableRender(AttrRenderFragment render)
        {
            this.render = render;
        }

        /// <summary>
        /// Each wrapper in this family runs the inner attributes first, then adds its own at the
        /// next free sequence number. This keeps the numbers strictly increasing however they are
        /// nested.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Nested around ArticleTableFragment from 0, the table's attributes take 0 to 4, Hover
            // lands at 5 and this returns 6. The next wrapper out continues from 6.
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Hover", true);
            return next + 1;
        }
    }

    /// <summary>
    /// Appends Elevation 0 after the inner attributes, which gives the table no shadow.
    /// </summary>
    internal sealed class ElevationRender
    {
        public AttrRenderFragment render;

        public ElevationRender(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Elevation", 0);
            return next + 1;
        }
    }

    /// <summary>
    /// Appends Dense, which makes MudTable draw its rows with less padding.
    /// </summary>
    internal sealed class DenseRender
    {
        public AttrRenderFragment render;

        public DenseRender(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Dense", true);
            return next + 1;
        }
    }

    /// <summary>
    /// Appends Striped, which shades alternate rows differently.
    /// </summary>
    internal sealed class StripedRender
    {
        public AttrRenderFragment render;

        public StripedRender(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Striped", true);
            return next + 1;
        }
    }

    /// <summary>
    /// The loading flag is captured when the wrapper is built. The table shows the loading state of
    /// the bind pass that created it until a new pass replaces it.
    /// </summary>
    internal sealed class LoadingRender
    {
        public bool isLoading;
        public AttrRenderFragment render;

        public LoadingRender(bool isLoading, AttrRenderFragment render)
        {
            this.isLoading = isLoading;
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Loading", isLoading);
            return next + 1;
        }
    }

    /// <summary>
    /// Captures the index of the highlighted row and hands it to RowClassFor for every row the
    /// table asks about.
    /// </summary>
    internal sealed class RowClassSelector
    {
        public FSharpOption<int> selectedIndex;

        public RowClassSelector(FSharpOption<int> selectedIndex)
        {
            this.selectedIndex = selectedIndex;
        }

        /// <summary>
        /// The class for each row depends on where the selection was when the table was built. A
        /// new selection only takes effect after the rebind.
        /// </summary>
        internal string Invoke(Article row, int rowNumber)
        {
            // MudTable calls this once for each row it renders, passing the row item and its row
            // number. The captured selectedIndex is the same for every call.
            return RowClassFor(selectedIndex, row, rowNumber);
        }
    }

    /// <summary>
    /// Passes a per-row class function to the table as RowClassFunc. It takes exactly one sequence
    /// number.
    /// </summary>
    internal sealed class RowClassAttribute
    {
        public Func<Article, int, string> value;

        public RowClassAttribute(Func<Article, int, string> value)
        {
            this.value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "RowClassFunc", value);
            return index + 1;
        }
    }

    /// <summary>
    /// Joins two attribute fragments into one, so that a single AttrRenderFragment slot can hold
    /// both.
    /// </summary>
    internal sealed class ChainedRender
    {
        public AttrRenderFragment render;
        public AttrRenderFragment render2;

        public ChainedRender(AttrRenderFragment render, AttrRenderFragment render2)
        {
            this.render = render;
            this.render2 = render2;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // render runs before render2, and render2 continues from the index that render
            // returned.
            return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
        }
    }

    /// <summary>
    /// Turns the plain article from the table event into an option, as the selection store holds
    /// FSharpOption values.
    /// </summary>
    internal sealed class SelectArticleCallback
    {
        public SelectArticle setSelectedArticle;

        public SelectArticleCallback(SelectArticle setSelectedArticle)
        {
            this.setSelectedArticle = setSelectedArticle;
        }

        internal void Invoke(Article article)
        {
            setSelectedArticle.Invoke(FSharpOption<Article>.Some(article));
        }
    }

    /// <summary>
    /// Adds the row-click callback after the inner attributes. It is the link between the table and
    /// the selected-article store.
    /// </summary>
    internal sealed class SelectionChangedRender
    {
        public SelectArticle setSelectedArticle;
        public AttrRenderFragment render;

        public SelectionChangedRender(SelectArticle setSelectedArticle, AttrRenderFragment render)
        {
            this.setSelectedArticle = setSelectedArticle;
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            // A clicked row is always stored as Some. Nothing on this path clears the selection.
            builder.AddAttribute<Article>(next, "SelectedItemChanged", EventCallback.Factory.Create<Article>(comp, new Action<Article>(new SelectArticleCallback(setSelectedArticle).Invoke)));
            return next + 1;
        }
    }

    /// <summary>
    /// Appends HorizontalScrollbar after the inner attributes, so that a table wider than its
    /// container can be scrolled sideways.
    /// </summary>
    internal sealed class HorizontalScrollRender
    {
        public AttrRenderFragment render;

        public HorizontalScrollRender(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "HorizontalScrollbar", true);
            return next + 1;
        }
    }

    /// <summary>
    /// A RenderFragment delegate that writes nothing, for places where a ChildContent value is
    /// needed but nothing should appear.
    /// </summary>
    internal static class EmptyRender
    {
        internal static void Invoke(RenderTreeBuilder tb)
        {
        }
    }

    /// <summary>
    /// Adds nothing and returns the index it was given, so it can sit anywhere in an attribute
    /// chain without shifting the numbers that follow.
    /// </summary>
    internal static class NoopRender
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i)
        {
            return i;
        }
    }

    /// <summary>
    /// Holds the translator, the selected transaction and one row together as a single object.
    /// </summary>
    internal sealed class TransactionRowState
    {
        public Fun.Blazor.I18n.I18n i18n;
        public FSharpOption<RoleActionAccountDetail> selectedTransaction;
        public Article row;

        public TransactionRowState(Fun.Blazor.I18n.I18n i18n, FSharpOption<RoleActionAccountDetail> selectedTransaction, Article row)
        {
            this.i18n = i18n;
            this.selectedTransaction = selectedTransaction;
            this.row = row;
        }
    }

    internal sealed partial class TransactionCellContent
    {
        public Fun.Blazor.I18n.I18n i18n;
        public FSharpOption<RoleActionAccountDetail> selectedTransaction;
        public Article row;
        public IComponent comp;

        /// <summary>
        /// The component is stored along with the row values because the RenderFragment delegate
        /// created from this object receives only a builder.
        /// </summary>
        public TransactionCellContent(Fun.Blazor.I18n.I18n i18n, FSharpOption<RoleActionAccountDetail> selectedTransaction, Article row, IComponent comp)
        {
            this.i18n = i18n;
            this.selectedTransaction = selectedTransaction;
            this.row = row;
            this.comp = comp;
        }
    }

    /// <summary>
    /// A transaction-column cell: a MudTd whose ChildContent is built by TransactionCellContent
    /// from the captured row and selection.
    /// </summary>
    internal sealed class TransactionCell
    {
        public Fun.Blazor.I18n.I18n i18n;
        public FSharpOption<RoleActionAccountDetail> selectedTransaction;
        public Article row;

        public TransactionCell(Fun.Blazor.I18n.I18n i18n, FSharpOption<RoleActionAccountDetail> selectedTransaction, Article row)
        {
            this.i18n = i18n;
            this.selectedTransaction = selectedTransaction;
            this.row = row;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudTd>(index);
            // ChildContent takes index + 1 after the MudTd at index, so the cell returns index +
            // 2. The same pattern holds for every cell class in this file.
            builder.AddAttribute(index + 1, "ChildContent", new RenderFragment(new TransactionCellContent(i18n, selectedTransaction, row, comp).Invoke));
            builder.CloseComponent();
            return index + 2;
        }
    }

    /// <summary>
    /// Column factory for transactions. It is built with the current translator and selected
    /// transaction, and it makes a fresh cell fragment for each row passed to it.
    /// </summary>
    internal sealed class TransactionCellFactory : FSharpFunc<Article, NodeRenderFragment>
    {
        public Fun.Blazor.I18n.I18n i18n;
        public FSharpOption<RoleActionAccountDetail> selectedTransaction;

        internal TransactionCellFactory(Fun.Blazor.I18n.I18n i18n, FSharpOption<RoleActionAccountDetail> selectedTransaction)
        {
            this.i18n = i18n;
            this.selectedTransaction = selectedTransaction;
        }

        public override NodeRenderFragment Invoke(Article row)
        {
            return new NodeRenderFragment(new TransactionCell(i18n, selectedTransaction, row).Invoke);
        }
    }

    /// <summary>
    /// An empty header cell. Its single frame takes one number and it has no content.
    /// </summary>
    internal static class EmptyHeaderCell
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudTh>(index);
            builder.CloseComponent();
            return index + 1;
        }
    }

    /// <summary>
    /// Content of a photo cell. It holds the row, a cache-busting version and the component needed
    /// to render the viewer fragment.
    /// </summary>
    internal sealed class PhotoCellContent
    {
        public Article row;
        public long Version;
        public IComponent comp;

        public PhotoCellContent(Article row, long version, IComponent comp)
        {
            this.row = row;
            Version = version;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // The image is loaded from the part's id. It is shown at 40×40 and at 720×720 when
            // enlarged.
            string url = $"/api/v1/Parts/{row.part.id}/Image?v={Version}";
            // The viewer fragment is rendered at 0 because it is the first and only thing in this
            // ChildContent tree. The three trailing arguments are passed as null.
            LanriNor.Client.Share.Photo.Viewer(url, 40, 40, FSharpOption<int>.Some(720), FSharpOption<int>.Some(720), null, null, null).Invoke(comp, tb, 0);
        }
    }

    /// <summary>
    /// Wraps the photo content in a MudTd. The version is computed by DateTicksSelector before the
    /// cell is built.
    /// </summary>
    internal sealed class PhotoCell
    {
        public Article row;
        public long version;

        public PhotoCell(Article row, long version)
        {
            this.row = row;
            this.version = version;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudTd>(index);
            builder.AddAttribute(index + 1, "ChildContent", new RenderFragment(new PhotoCellContent(row, version, comp).Invoke));
            builder.CloseComponent();
            return index + 2;
        }
    }

    /// <summary>
    /// The photo column factory. It computes the version for each row from the part's last-update
    /// time and builds a PhotoCell.
    /// </summary>
    internal sealed class DateTicksSelector : FSharpFunc<Article, NodeRenderFragment>
    {
        internal DateTicksSelector()
        {
        }

        public override NodeRenderFragment Invoke(Article row)
        {
            FSharpOption<DateTime> lastUpdate = row.part.umdate;
            // The last-update ticks are used as the v= query value. The image URL changes when the
            // part is updated, and the browser does not reuse a cached stale photo. Parts with no
            // lastUpdate always get v=1.
            long version = lastUpdate != null ? lastUpdate.Value.Ticks : 1L;
            return new NodeRenderFragment(new PhotoCell(row, version).Invoke);
        }

        /// <summary>
        /// A single shared instance, since the factory holds no state.
        /// </summary>
        internal static readonly DateTicksSelector Instance = new DateTicksSelector();
    }

    /// <summary>
    /// Text content of the quantity cell, which shows the part's unr value.
    /// </summary>
    internal sealed class QuantityContent
    {
        public Article row;

        public QuantityContent(Article row)
        {
            this.row = row;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            FSharpOption<int> quantity = row.part.unr;
            // The invariant culture keeps the digits in a fixed format whatever the UI language
            // is. A missing quantity shows as an empty cell, not 0.
            string text = quantity != null ? quantity.Value.ToString(CultureInfo.InvariantCulture) : "";
            // The text goes at 0 because it is the only frame in this ChildContent tree.
            tb.AddContent(0, text);
        }
    }

    /// <summary>
    /// Puts the quantity text in a MudTd using the usual ChildContent layout: the component at
    /// index, the content at index + 1.
    /// </summary>
    internal sealed class QuantityCell
    {
        public Article row;

        public QuantityCell(Article row)
        {
            this.row = row;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudTd>(index);
            builder.AddAttribute(index + 1, "ChildContent", new RenderFragment(new QuantityContent(row).Invoke));
            builder.CloseComponent();
            return index + 2;
        }
    }

    /// <summary>
    /// Stateless factory for the quantity column, shared through Instance.
    /// </summary>
    internal sealed class QuantityCellFactory : FSharpFunc<Article, NodeRenderFragment>
    {
        internal QuantityCellFactory()
        {
        }

        public override NodeRenderFragment Invoke(Article row)
        {
            return new NodeRenderFragment(new QuantityCell(row).Invoke);
        }

        internal static readonly QuantityCellFactory Instance = new QuantityCellFactory();
    }

    /// <summary>
    /// Text content of the note cell. It shows the part's uid, and None shows as an empty cell.
    /// </summary>
    internal sealed class NoteContent
    {
        public Article row;

        public NoteContent(Article row)
        {
            this.row = row;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            FSharpOption<string> note = row.part.uid;
            string text = note != null ? note.Value : "";
            tb.AddContent(0, text);
        }
    }

    /// <summary>
    /// Wraps the note text in a MudTd.
    /// </summary>
    internal sealed class NoteCell
    {
        public Article row;

        public NoteCell(Article row)
        {
            this.row = row;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudTd>(index);
            builder.AddAttribute(index + 1, "ChildContent", new RenderFragment(new NoteContent(row).Invoke));
            builder.CloseComponent();
            return index + 2;
        }
    }

    /// <summary>
    /// Stateless factory for the note column, shared through Instance.
    /// </summary>
    internal sealed class NoteCellFactory : FSharpFunc<Article, NodeRenderFragment>
    {
        internal NoteCellFactory()
        {
        }

        public override NodeRenderFragment Invoke(Article row)
        {
            return new NodeRenderFragment(new NoteCell(row).Invoke);
        }

        internal static readonly NoteCellFactory Instance = new NoteCellFactory();
    }

    /// <summary>
    /// Attributes for a numeric input that shows Value. It takes two sequence numbers and returns
    /// index + 2.
    /// </summary>
    internal sealed class NumberInput
    {
        public int Value;

        public NumberInput(int value)
        {
            Value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "InputType", MudBlazor.InputType.Number);
            builder.AddAttribute(index + 1, "Value", Value);
            return index + 2;
        }
    }

    internal sealed class AvailableChangedHandler
    {
        public IComponentHook hook;
        public Article row;

        public AvailableChangedHandler(IComponentHook hook, Article row)
        {
            this.hook = hook;
            this.row = row;
        }

        /// <summary>
        /// The handler passes on the difference from the row's current amount, not the new value.
        /// For example, with amount 5 and input 8, it calls AdjustArticleAmount with +3. row is the
        /// instance captured at render time, so row.amount is the amount from that render.
        /// </summary>
        internal void Invoke(int x)
        {
            // A lower input gives a negative change, for example amount 5 and input 2 pass -3. An
            // input equal to the amount passes 0.
            Hooks_Article.AdjustArticleAmount(hook, row, x - row.amount);
        }
    }

    /// <summary>
    /// Content of the editable amount cell: a numeric MudInput showing row.amount, with a change
    /// handler that turns the new value into a difference.
    /// </summary>
    internal sealed class AvailableInputContent
    {
        public IComponentHook hook;
        public Article row;
        public IComponent comp;

        public AvailableInputContent(IComponentHook hook, Article row, IComponent comp)
        {
            this.hook = hook;
            this.row = row;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // This is rendered into its own ChildContent tree, so its sequence numbers start again
            // at 0.
            tb.OpenComponent<MudInput<int>>(0);
            AttrRenderFragment attrs = new AttrRenderFragment(new NumberInput(row.amount).Invoke);
            // Starting at 1, NumberInput writes InputType at 1 and Value at 2 and returns 3, so
            // ValueChanged is written at 3.
            int next = attrs.Invoke(comp, tb, 1);
            // ValueChanged is tied to comp, so Blazor re-renders that component after every edit.
            tb.AddAttribute<int>(next, "ValueChanged", EventCallback.Factory.Create<int>(comp, new Action<int>(new AvailableChangedHandler(hook, row).Invoke)));
            tb.CloseComponent();
        }
    }

    /// <summary>
    /// Wraps the amount input in a MudTd and passes the hook through, so that edits can reach
    /// Hooks_Article.
    /// </summary>
    internal sealed class AvailableCell
    {
        public IComponentHook hook;
        public Article row;

        public AvailableCell(IComponentHook hook, Article row)
        {
            this.hook = hook;
            this.row = row;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudTd>(index);
            builder.AddAttribute(index + 1, "ChildContent", new RenderFragment(new AvailableInputContent(hook, row, comp).Invoke));
            builder.CloseComponent();
            return index + 2;
        }
    }

    /// <summary>
    /// Factory for the editable amount column. It captures the hook once and gives each row its own
    /// cell, and with it its own change handler bound to that row.
    /// </summary>
    internal sealed class AvailableCellFactory : FSharpFunc<Article, NodeRenderFragment>
    {
        public IComponentHook hook;

        internal AvailableCellFactory(IComponentHook hook)
        {
            this.hook = hook;
        }

        public override NodeRenderFragment Invoke(Article row)
        {
            return new NodeRenderFragment(new AvailableCell(hook, row).Invoke);
        }
    }

    /// <summary>
    /// Writes one integer as text at index and returns index + 1.
    /// </summary>
    internal sealed class AvailableText
    {
        public int avai;

        public AvailableText(int avai)
        {
            this.avai = avai;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, avai);
            return index + 1;
        }
    }

    /// <summary>
    /// Writes the number 0 as text at index and returns index + 1.
    /// </summary>
    internal static class ZeroText
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, 0);
            return index + 1;
        }
    }

    /// <summary>
    /// Writes the captured count at index and returns index + 1.
    /// </summary>
    internal sealed class AvailableCountText
    {
        public int avai;

        public AvailableCountText(int avai)
        {
            this.avai = avai;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, avai);
            return index + 1;
        }
    }

    internal sealed partial class AvailableCellContent
    {
        public FSharpOption<RoleActionAccountDetail> selectedTransaction;
        public int avai;
        public IComponent comp;

        /// <summary>
        /// Holds the selected transaction, an availability count already computed, and the
        /// component for rendering inside the cell.
        /// </summary>
        public AvailableCellContent(FSharpOption<RoleActionAccountDetail> selectedTransaction, int avai, IComponent comp)
        {
            this.selectedTransaction = selectedTransaction;
            this.avai = avai;
            this.comp = comp;
        }
    }

    /// <summary>
    /// A MudTd for the availability column. The count is fixed when the cell is built and does not
    /// change until the factory runs again.
    /// </summary>
    internal sealed class SelectedAvailableCell
    {
        public FSharpOption<RoleActionAccountDetail> selectedTransaction;
        public int avai;

        public SelectedAvailableCell(FSharpOption<RoleActionAccountDetail> selectedTransaction, int avai)
        {
            this.selectedTransaction = selectedTransaction;
            this.avai = avai;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudTd>(index);
            builder.AddAttribute(index + 1, "ChildContent", new RenderFragment(new AvailableCellContent(selectedTransaction, avai, comp).Invoke));
            builder.CloseComponent();
            return index + 2;
        }
    }

    /// <summary>
    /// Availability column factory. It is rebuilt with every change of the selected transaction,
    /// because that value sits higher in the bind chain.
    /// </summary>
    internal sealed class SelectedAvailableCellFactory : FSharpFunc<Article, NodeRenderFragment>
    {
        public FSharpOption<RoleActionAccountDetail> selectedTransaction;

        internal SelectedAvailableCellFactory(FSharpOption<RoleActionAccountDetail> selectedTransaction)
        {
            this.selectedTransaction = selectedTransaction;
        }

        public override NodeRenderFragment Invoke(Article row)
        {
            // The available count depends on the selected transaction, so this column's values
            // change with the chosen transaction.
            int available = Utils.getArticleAvailable(selectedTransaction, row);
            return new NodeRenderFragment(new SelectedAvailableCell(selectedTransaction, available).Invoke);
        }
    }

    /// <summary>
    /// Text content of the first site column, which shows the site part's StockValue.
    /// </summary>
    internal sealed class SiteFirstContent
    {
        public Article row;

        public SiteFirstContent(Article row)
        {
            this.row = row;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            FSharpOption<SitePart> sitePart = row.sitePart;
            // A row with no site part shows 0 here, not an empty cell.
            int value = sitePart != null ? sitePart.Value.StockValue : 0;
            tb.AddContent(0, value);
        }
    }

    /// <summary>
    /// Wraps the stock value in a MudTd.
    /// </summary>
    internal sealed class SiteFirstCell
    {
        public Article row;

        public SiteFirstCell(Article row)
        {
            this.row = row;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudTd>(index);
            builder.AddAttribute(index + 1, "ChildContent", new RenderFragment(new SiteFirstContent(row).Invoke));
            builder.CloseComponent();
            return index + 2;
        }
    }

    /// <summary>
    /// Stateless factory for the stock column, shared through Instance.
    /// </summary>
    internal sealed class SiteFirstCellFactory : FSharpFunc<Article, NodeRenderFragment>
    {
        internal SiteFirstCellFactory()
        {
        }

        public override NodeRenderFragment Invoke(Article row)
        {
            return new NodeRenderFragment(new SiteFirstCell(row).Invoke);
        }

        internal static readonly SiteFirstCellFactory Instance = new SiteFirstCellFactory();
    }

    /// <summary>
    /// Text content of the ordered column. row.ordered is written directly, with no option
    /// handling.
    /// </summary>
    internal sealed class QuantityValueContent
    {
        public Article row;

        public QuantityValueContent(Article row)
        {
            this.row = row;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            tb.AddContent(0, row.ordered);
        }
    }

    /// <summary>
    /// Wraps the ordered value in a MudTd.
    /// </summary>
    internal sealed class QuantityValueCell
    {
        public Article row;

        public QuantityValueCell(Article row)
        {
            this.row = row;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudTd>(index);
            builder.AddAttribute(index + 1, "ChildContent", new RenderFragment(new QuantityValueContent(row).Invoke));
            builder.CloseComponent();
            return index + 2;
        }
    }

    /// <summary>
    /// Stateless factory for the ordered column, shared through Instance.
    /// </summary>
    internal sealed class QuantityValueCellFactory : FSharpFunc<Article, NodeRenderFragment>
    {
        internal QuantityValueCellFactory()
        {
        }

        public override NodeRenderFragment Invoke(Article row)
        {
            return new NodeRenderFragment(new QuantityValueCell(row).Invoke);
        }

        internal static readonly QuantityValueCellFactory Instance = new QuantityValueCellFactory();
    }

    /// <summary>
    /// Text content of the second site column, which shows the site part's OrderMinValue.
    /// </summary>
    internal sealed class SiteSecondContent
    {
        public Article row;

        public SiteSecondContent(Article row)
        {
            this.row = row;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            FSharpOption<SitePart> sitePart = row.sitePart;
            // A row with no site part shows 0 here, not an empty cell.
            int value = sitePart != null ? sitePart.Value.OrderMinValue : 0;
            tb.AddContent(0, value);
        }
    }

    /// <summary>
    /// Wraps the minimum-order value in a MudTd.
    /// </summary>
    internal sealed class SiteSecondCell
    {
        public Article row;

        public SiteSecondCell(Article row)
        {
            this.row = row;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudTd>(index);
            builder.AddAttribute(index + 1, "ChildContent", new RenderFragment(new SiteSecondContent(row).Invoke));
            builder.CloseComponent();
            return index + 2;
        }
    }

    /// <summary>
    /// Stateless factory for the minimum-order column, shared through Instance.
    /// </summary>
    internal sealed class SiteSecondCellFactory : FSharpFunc<Article, NodeRenderFragment>
    {
        internal SiteSecondCellFactory()
        {
        }

        public override NodeRenderFragment Invoke(Article row)
        {
            return new NodeRenderFragment(new SiteSecondCell(row).Invoke);
        }

        internal static readonly SiteSecondCellFactory Instance = new SiteSecondCellFactory();
    }

    /// <summary>
    /// A predicate that matches one integer exactly. With Expected 3, only 3 returns true.
    /// </summary>
    internal sealed class EqualsIntFilter : FSharpFunc<int, bool>
    {
        public int Expected;

        internal EqualsIntFilter(int expected)
        {
            Expected = expected;
        }

        public override bool Invoke(int y)
        {
            return Expected == y;
        }
    }

    /// <summary>
    /// Applies an int predicate to the id half of an (id, name) pair. The name is not looked at.
    /// </summary>
    internal sealed class TupleKeyFilter : FSharpFunc<Tuple<int, string>, bool>
    {
        public FSharpFunc<int, bool> keyFilter;

        internal TupleKeyFilter(FSharpFunc<int, bool> keyFilter)
        {
            this.keyFilter = keyFilter;
        }

        public override bool Invoke(Tuple<int, string> x)
        {
            return keyFilter.Invoke(x.Item1);
        }
    }

    /// <summary>
    /// Text content of the booking type cell. It turns the part's numeric booking type into its
    /// translated name.
    /// </summary>
    internal sealed class BookingTypeContent
    {
        public FSharpList<Tuple<int, string>> bookingTypes;
        public Article row;

        public BookingTypeContent(FSharpList<Tuple<int, string>> bookingTypes, Article row)
        {
            this.bookingTypes = bookingTypes;
            this.row = row;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // The part's booking type id is looked up in the translated list. An id that is not in
            // the list shows an empty cell.
            FSharpFunc<int, bool> matchesId = new EqualsIntFilter(row.part.wearPart);
            // TryFind returns the first match, so if an id appears twice the first name is used.
            FSharpOption<Tuple<int, string>> found = SeqModule.TryFind<Tuple<int, string>>(new TupleKeyFilter(matchesId), bookingTypes);
            string text = found != null ? found.Value.Item2 : "";
            tb.AddContent(0, text);
        }
    }

    /// <summary>
    /// Wraps the booking type name in a MudTd.
    /// </summary>
    internal sealed class BookingTypeCell
    {
        public FSharpList<Tuple<int, string>> bookingTypes;
        public Article row;

        public BookingTypeCell(FSharpList<Tuple<int, string>> bookingTypes, Article row)
        {
            this.bookingTypes = bookingTypes;
            this.row = row;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudTd>(index);
            builder.AddAttribute(index + 1, "ChildContent", new RenderFragment(new BookingTypeContent(bookingTypes, row).Invoke));
            builder.CloseComponent();
            return index + 2;
        }
    }

    /// <summary>
    /// Factory for the booking type column. It captures the translated (id, name) list once, and
    /// every row's cell uses that same list.
    /// </summary>
    internal sealed class BookingTypeCellFactory : FSharpFunc<Article, NodeRenderFragment>
    {
        public FSharpList<Tuple<int, string>> bookingTypes;

        internal BookingTypeCellFactory(FSharpList<Tuple<int, string>> bookingTypes)
        {
            this.bookingTypes = bookingTypes;
        }

        public override NodeRenderFragment Invoke(Article row)
        {
            return new NodeRenderFragment(new BookingTypeCell(bookingTypes, row).Invoke);
        }
    }

    /// <summary>
    /// Text content of the assembly number cell. None shows as an empty cell.
    /// </summary>
    internal sealed class OptionalNumberContent
    {
        public Article row;

        public OptionalNumberContent(Article row)
        {
            this.row = row;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            FSharpOption<int> assemblyNr = row.assemblyNr;
            // The invariant culture keeps the number's format fixed across UI languages.
            string text = assemblyNr != null ? assemblyNr.Value.ToString(CultureInfo.InvariantCulture) : "";
            tb.AddContent(0, text);
        }
    }

    /// <summary>
    /// Wraps the assembly number in a MudTd.
    /// </summary>
    internal sealed class OptionalNumberCell
    {
        public Article row;

        public OptionalNumberCell(Article row)
        {
            this.row = row;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudTd>(index);
            builder.AddAttribute(index + 1, "ChildContent", new RenderFragment(new OptionalNumberContent(row).Invoke));
            builder.CloseComponent();
            return index + 2;
        }
    }

    /// <summary>
    /// Stateless factory for the assembly number column, shared through Instance.
    /// </summary>
    internal sealed class OptionalNumberCellFactory : FSharpFunc<Article, NodeRenderFragment>
    {
        internal OptionalNumberCellFactory()
        {
        }

        public override NodeRenderFragment Invoke(Article row)
        {
            return new NodeRenderFragment(new OptionalNumberCell(row).Invoke);
        }

        internal static readonly OptionalNumberCellFactory Instance = new OptionalNumberCellFactory();
    }

    /// <summary>
    /// Text content of the name column, which shows the row's toolListIdent.
    /// </summary>
    internal sealed class NameContent
    {
        public Article row;

        public NameContent(Article row)
        {
            this.row = row;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            FSharpOption<string> toolListIdent = row.toolListIdent;
            // The inner ?? also covers Some(null), so the text passed on is never null.
            string text = toolListIdent != null ? (toolListIdent.Value ?? "") : "";
            tb.AddContent(0, text);
        }
    }

    /// <summary>
    /// Wraps the tool list identifier in a MudTd.
    /// </summary>
    internal sealed class NameCell
    {
        public Article row;

        public NameCell(Article row)
        {
            this.row = row;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudTd>(index);
            builder.AddAttribute(index + 1, "ChildContent", new RenderFragment(new NameContent(row).Invoke));
            builder.CloseComponent();
            return index + 2;
        }
    }

    /// <summary>
    /// Stateless factory for the name column, shared through Instance.
    /// </summary>
    internal sealed class NameCellFactory : FSharpFunc<Article, NodeRenderFragment>
    {
        internal NameCellFactory()
        {
        }

        public override NodeRenderFragment Invoke(Article row)
        {
            return new NodeRenderFragment(new NameCell(row).Invoke);
        }

        internal static readonly NameCellFactory Instance = new NameCellFactory();
    }

    /// <summary>
    /// Text content of the description column, which shows the part's descript. None shows as an
    /// empty cell.
    /// </summary>
    internal sealed class DescriptionContent
    {
        public Article row;

        public DescriptionContent(Article row)
        {
            this.row = row;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            FSharpOption<string> description = row.part.descript;
            string text = description != null ? description.Value : "";
            tb.AddContent(0, text);
        }
    }

    /// <summary>
    /// Wraps the description in a MudTd.
    /// </summary>
    internal sealed class DescriptionCell
    {
        public Article row;

        public DescriptionCell(Article row)
        {
            this.row = row;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudTd>(index);
            builder.AddAttribute(index + 1, "ChildContent", new RenderFragment(new DescriptionContent(row).Invoke));
            builder.CloseComponent();
            return index + 2;
        }
    }

    /// <summary>
    /// Stateless factory for the description column, shared through Instance.
    /// </summary>
    internal sealed class DescriptionCellFactory : FSharpFunc<Article, NodeRenderFragment>
    {
        internal DescriptionCellFactory()
        {
        }

        public override NodeRenderFragment Invoke(Article row)
        {
            return new NodeRenderFragment(new DescriptionCell(row).Invoke);
        }

        internal static readonly DescriptionCellFactory Instance = new DescriptionCellFactory();
    }

    /// <summary>
    /// Text content of the place column. It reads the place through the optional site part.
    /// </summary>
    internal sealed class SiteNameContent
    {
        public Article row;

        public SiteNameContent(Article row)
        {
            this.row = row;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            FSharpOption<SitePart> sitePart = row.sitePart;
            // The cell is empty both when there is no site part and when the site part has no
            // place value.
            FSharpOption<string> place = sitePart != null ? sitePart.Value.PlaceValue : null;
            string text = place != null ? place.Value : "";
            tb.AddContent(0, text);
        }
    }

    /// <summary>
    /// Wraps the place name in a MudTd.
    /// </summary>
    internal sealed class SiteNameCell
    {
        public Article row;

        public SiteNameCell(Article row)
        {
            this.row = row;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudTd>(index);
            builder.AddAttribute(index + 1, "ChildContent", new RenderFragment(new SiteNameContent(row).Invoke));
            builder.CloseComponent();
            return index + 2;
        }
    }

    /// <summary>
    /// Stateless factory for the place column, shared through Instance.
    /// </summary>
    internal sealed class SiteNameCellFactory : FSharpFunc<Article, NodeRenderFragment>
    {
        internal SiteNameCellFactory()
        {
        }

        public override NodeRenderFragment Invoke(Article row)
        {
            return new NodeRenderFragment(new SiteNameCell(row).Invoke);
        }

        internal static readonly SiteNameCellFactory Instance = new SiteNameCellFactory();
    }

    internal sealed partial class ArticleListState
    {
        public IComponentHook hook;
        public Fun.Blazor.I18n.I18n i18n;
        public FSharpList<Tuple<int, string>> bookingTypes;
        public FSharpOption<RoleActionAccountDetail> selectedTransaction;
        public FSharpList<Article> articles;
        public bool isLoading;
        public SelectArticle setSelectedArticle;
        public FSharpOption<int> selectedIndex;

        /// <summary>
        /// Captures every value that the bind chain resolved, together with the selection setter,
        /// the highlighted index and a new table builder, so that one render works from one fixed
        /// set of values.
        /// </summary>
        public ArticleListState(IComponentHook hook, Fun.Blazor.I18n.I18n i18n, FSharpList<Tuple<int, string>> bookingTypes, FSharpOption<RoleActionAccountDetail> selectedTransaction, FSharpList<Article> articles, bool isLoading, SelectArticle setSelectedArticle, FSharpOption<int> selectedIndex, DraftsBuilder<Article> tableBuilder)
        {
            this.hook = hook;
            this.i18n = i18n;
            this.bookingTypes = bookingTypes;
            this.selectedTransaction = selectedTransaction;
            this.articles = articles;
            this.isLoading = isLoading;
            this.setSelectedArticle = setSelectedArticle;
            this.selectedIndex = selectedIndex;
            this.tableBuilder = tableBuilder;
        }
    }

    /// <summary>
    /// The innermost step of the bind chain. It runs again on each selected-article change, using
    /// the outer values that were captured when it was built.
    /// </summary>
    internal sealed class ArticleListAdaptive : FSharpFunc<SelectionPair, IAdaptiveValue<NodeRenderFragment>>
    {
        public IComponentHook hook;
        public Fun.Blazor.I18n.I18n i18n;
        public FSharpList<Tuple<int, string>> bookingTypes;
        public FSharpOption<RoleActionAccountDetail> selectedTransaction;
        public FSharpList<Article> articles;
        public bool isLoading;

        internal ArticleListAdaptive(IComponentHook hook, Fun.Blazor.I18n.I18n i18n, FSharpList<Tuple<int, string>> bookingTypes, FSharpOption<RoleActionAccountDetail> selectedTransaction, FSharpList<Article> articles, bool isLoading)
        {
            this.hook = hook;
            this.i18n = i18n;
            this.bookingTypes = bookingTypes;
            this.selectedTransaction = selectedTransaction;
            this.articles = articles;
            this.isLoading = isLoading;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(SelectionPair selection)
        {
            SelectArticle setSelectedArticle = selection.Item2;
            FSharpOption<Article> selectedArticle = selection.Item1;
            // The index of the selected article in the list decides which row gets the selected
            // class. It stays None when nothing is selected or the article is no longer in the
            // list, for example after the list was reloaded.
            FSharpOption<int> selectedIndex = SeqModule.TryFindIndex<Article>(new SelectedArticleMatch(selectedArticle), articles);
            // A new DraftsBuilder is created on every selection change so that the table
            // description starts empty each time.
            DraftsBuilder<Article> tableBuilder = new DraftsBuilder<Article>();
            // The result is wrapped as a constant because everything adaptive has already been
            // resolved by the outer binds.
            return AValModule.constant(new NodeRenderFragment(new ArticleListState(hook, i18n, bookingTypes, selectedTransaction, articles, isLoading, setSelectedArticle, selectedIndex, tableBuilder).Invoke));
        }
    }

    internal sealed partial class SetSelectionAction : FSharpFunc<Unit, Unit>
    {
        /// <summary>
        /// The store to write and the value to write into it. The pair is captured so that the
        /// write can run later, inside transact.
        /// </summary>
        public ChangeableValue<FSharpOption<Article>> store;
        public FSharpOption<Article> value;

        public override Unit Invoke(Unit unitVar0)
        {
            // Assigning a value equal to the current one is not a change, so no rebind follows.
            store.Value = value;
            return null;
        }
    }

    internal sealed partial class SelectionSetter : FSharpFunc<FSharpOption<Article>, Unit>
    {
        /// <summary>
        /// The selected-article store that this setter writes to. LoadingArticleList reads from the
        /// same store, so a write here reaches the bind that reads it.
        /// </summary>
        public ChangeableValue<FSharpOption<Article>> store;

        /// <summary>
        /// The write to the store goes through transact, which the adaptive library requires for
        /// changing a ChangeableValue. Dependents are marked out of date once the transaction ends.
        /// </summary>
        public override Unit Invoke(FSharpOption<Article> x)
        {
            return TransactionModule.transact<Unit>(new SetSelectionAction(store, x));
        }
    }

    /// <summary>
    /// Pairs each new selection value with one setter that does not change, so that the inner step
    /// receives both the value and the way to change it.
    /// </summary>
    internal sealed class SelectionWithSetter : FSharpFunc<FSharpOption<Article>, SelectionPair>
    {
        public SelectArticle setValue;

        internal SelectionWithSetter(SelectArticle setValue)
        {
            this.setValue = setValue;
        }

        public override SelectionPair Invoke(FSharpOption<Article> x)
        {
            return new SelectionPair(x, setValue);
        }
    }

    /// <summary>
    /// Bind step for the loading flag. It captures the outer values and hands the flag on to
    /// ArticleListAdaptive.
    /// </summary>
    internal sealed class LoadingArticleList : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
    {
        public IComponentHook hook;
        public Fun.Blazor.I18n.I18n i18n;
        public FSharpList<Tuple<int, string>> bookingTypes;
        public FSharpOption<RoleActionAccountDetail> selectedTransaction;
        public FSharpList<Article> articles;

        internal LoadingArticleList(IComponentHook hook, Fun.Blazor.I18n.I18n i18n, FSharpList<Tuple<int, string>> bookingTypes, FSharpOption<RoleActionAccountDetail> selectedTransaction, FSharpList<Article> articles)
        {
            this.hook = hook;
            this.i18n = i18n;
            this.bookingTypes = bookingTypes;
            this.selectedTransaction = selectedTransaction;
            this.articles = articles;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isLoading)
        {
            ArticleListAdaptive render = new ArticleListAdaptive(hook, i18n, bookingTypes, selectedTransaction, articles, isLoading);
            // Stores.SelectedArticleStore is fetched again on every change of the loading flag.
            // Only the store's value is bound here.
            ChangeableValue<FSharpOption<Article>> selectedArticle = Stores.SelectedArticleStore(hook);
            SelectArticle setSelectedArticle = new SelectionSetter(selectedArticle);
            // The selected article is paired with a setter that writes back to the same store. A
            // row click then changes this value, which rebinds and re-renders with the new
            // highlighted index.
            IAdaptiveValue<SelectionPair> selection = AValModule.map<FSharpOption<Article>, SelectionPair>(new SelectionWithSetter(setSelectedArticle), selectedArticle);
            // The bind re-runs ArticleListAdaptive each time the selection pair changes, and so
            // each time the store's value changes.
            return AValModule.bind<SelectionPair, NodeRenderFragment>(render, selection);
        }
    }

    internal sealed class ArticleSelectionList : FSharpFunc<FSharpList<int>, IAdaptiveValue<NodeRenderFragment>>
    {
        public IComponentHook hook;
        public Fun.Blazor.I18n.I18n i18n;
        public FSharpList<Tuple<int, string>> bookingTypes;
        public FSharpOption<RoleActionAccountDetail> selectedTransaction;
        public FSharpList<Article> articles;

        internal ArticleSelectionList(IComponentHook hook, Fun.Blazor.I18n.I18n i18n, FSharpList<Tuple<int, string>> bookingTypes, FSharpOption<RoleActionAccountDetail> selectedTransaction, FSharpList<Article> articles)
        {
            this.hook = hook;
            this.i18n = i18n;
            this.bookingTypes = bookingTypes;
            this.selectedTransaction = selectedTransaction;
            this.articles = articles;
        }

        /// <summary>
        /// excludedItems is taken as a bind input, so changing the excluded-items store triggers a
        /// rebuild. The value itself is not used when the rows are built.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<int> excludedItems)
        {
            IStoreManager store = LanriNor.Client.Share.Hooks.GetShareStore(hook);
            // The key "smart-booker-IsLoadingArticles" has to match the code that sets the loading
            // state. It defaults to false, so the table is not shown as loading until something
            // sets the flag.
            IAdaptiveValue<bool> isLoading = store.CreateCVal<bool>("smart-booker-IsLoadingArticles", false);
            return AValModule.bind<bool, NodeRenderFragment>(new LoadingArticleList(hook, i18n, bookingTypes, selectedTransaction, articles), isLoading);
        }
    }

    /// <summary>
    /// Bind step for the article list. It captures the list and binds on the excluded-items store
    /// next.
    /// </summary>
    internal sealed class ArticleSourceList : FSharpFunc<FSharpList<Article>, IAdaptiveValue<NodeRenderFragment>>
    {
        public IComponentHook hook;
        public Fun.Blazor.I18n.I18n i18n;
        public FSharpList<Tuple<int, string>> bookingTypes;
        public FSharpOption<RoleActionAccountDetail> selectedTransaction;

        internal ArticleSourceList(IComponentHook hook, Fun.Blazor.I18n.I18n i18n, FSharpList<Tuple<int, string>> bookingTypes, FSharpOption<RoleActionAccountDetail> selectedTransaction)
        {
            this.hook = hook;
            this.i18n = i18n;
            this.bookingTypes = bookingTypes;
            this.selectedTransaction = selectedTransaction;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<Article> articles)
        {
            // ExcludedBookingItemsStore is read through the hook on every new article list, so
            // each list change sets up a fresh bind on that store.
            return AValModule.bind<FSharpList<int>, NodeRenderFragment>(new ArticleSelectionList(hook, i18n, bookingTypes, selectedTransaction, articles), Stores.ExcludedBookingItemsStore(hook));
        }
    }

    /// <summary>
    /// Bind step for the selected transaction. It captures the transaction and binds next on the
    /// shared article list.
    /// </summary>
    internal sealed class TransactionArticleList : FSharpFunc<FSharpOption<RoleActionAccountDetail>, IAdaptiveValue<NodeRenderFragment>>
    {
        public IComponentHook hook;
        public Fun.Blazor.I18n.I18n i18n;
        public FSharpList<Tuple<int, string>> bookingTypes;

        internal TransactionArticleList(IComponentHook hook, Fun.Blazor.I18n.I18n i18n, FSharpList<Tuple<int, string>> bookingTypes)
        {
            this.hook = hook;
            this.i18n = i18n;
            this.bookingTypes = bookingTypes;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<RoleActionAccountDetail> selectedTransaction)
        {
            IStoreManager store = LanriNor.Client.Share.Hooks.GetShareStore(hook);
            // The key "smart-booker-Articles" has to match whatever code fills this store. A
            // different key would give a separate, empty list, because the default is
            // FSharpList.Empty.
            IAdaptiveValue<FSharpList<Article>> articles = store.CreateCVal<FSharpList<Article>>("smart-booker-Articles", FSharpList<Article>.Empty);
            return AValModule.bind<FSharpList<Article>, NodeRenderFragment>(new ArticleSourceList(hook, i18n, bookingTypes, selectedTransaction), articles);
        }
    }

    /// <summary>
    /// The outermost bind step below the task. It receives each translator value from the share
    /// store.
    /// </summary>
    internal sealed class LocalizedArticleList : FSharpFunc<Fun.Blazor.I18n.I18n, IAdaptiveValue<NodeRenderFragment>>
    {
        public IComponentHook hook;

        internal LocalizedArticleList(IComponentHook hook)
        {
            this.hook = hook;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(Fun.Blazor.I18n.I18n i18n)
        {
            // The booking types are looked up once for each language change. They are passed down
            // as (id, translated name) pairs for the booking type column.
            FSharpList<Tuple<int, string>> bookingTypes = Hooks_AppBasic.SortLabels(i18n);
            // The selected transaction is the next level in, so choosing another transaction
            // rebuilds the list without translating the booking types again.
            return AValModule.bind<FSharpOption<RoleActionAccountDetail>, NodeRenderFragment>(new TransactionArticleList(hook, i18n, bookingTypes), Stores.SelectedTransactionStore(hook));
        }
    }

    /// <summary>
    /// The render function given to the DIComponent. It is called with the component's hook and
    /// share store and returns the finished adaptive fragment.
    /// </summary>
    internal sealed class ArticleListTask : FSharpFunc<Tuple<IComponentHook, IShareStore>, Task<NodeRenderFragment>>
    {
        internal ArticleListTask()
        {
        }

        public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore> x)
        {
            IComponentHook hook = x.Item1;
            IShareStore shareStore = x.Item2;
            // The language is the outermost dependency. Changing it re-translates the booking
            // types and rebuilds the entire list.
            IAdaptiveValue<Fun.Blazor.I18n.I18n> lang = LanriNor.Client.Share.ShareStore.GetI18n(shareStore);
            // The whole table is one chain of AVal.bind calls. It runs language, then selected
            // transaction, then the articles store, then excluded items, then the loading flag,
            // then the selected article. A change at any level rebuilds every level below it.
            return Task.FromResult(Fun.Blazor.DslAdaptive.adapt.Run(AValModule.bind<Fun.Blazor.I18n.I18n, NodeRenderFragment>(new LocalizedArticleList(hook), lang)));
        }

        /// <summary>
        /// A single shared instance, since the task object holds no state and everything it needs
        /// comes in through Invoke.
        /// </summary>
        internal static readonly ArticleListTask Instance = new ArticleListTask();
    }

    /// <summary>
    /// The node fragment that places the article table on the page.
    /// </summary>
    internal static class SmartBookerHost
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore>>>(index);
            // A fresh Guid is used for the key each time this runs, so Blazor never matches the
            // DIComponent to the one from the previous render. It is torn down and recreated,
            // along with its hook and stores, whenever the parent re-renders.
            string key = "DIComponent-" + Guid.NewGuid().ToString();
            AttrRenderFragment keyAttr = new AttrRenderFragment(new KeyAttribute(key).Invoke);
            int next = keyAttr.Invoke(comp, builder, index + 1);
            // RenderFn is given the shared ArticleListTask instance. The component calls it with
            // its hook and share store to build the adaptive table.
            builder.AddAttribute(next, "RenderFn", ArticleListTask.Instance);
            builder.AddAttribute(next + 1, "IsStatic", false);
            builder.CloseComponent();
            // SetKey takes no number, so from index 0 the component is at 0, RenderFn at 1,
            // IsStatic at 2, and the method returns 3.
            return next + 2;
        }
    }
}
