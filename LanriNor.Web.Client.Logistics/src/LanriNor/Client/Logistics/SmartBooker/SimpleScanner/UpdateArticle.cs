/*
 * Builds an article dialog from small render functions. Each function takes the owning component,
 * a render tree builder and a starting sequence number, and returns the next free number. create
 * hosts the dialog in a hook-aware component. That component's render function reads translations
 * and the part's modification time, then lays out an image, read-only part and stock fields, an
 * editable amount and a close button in a grid. Nested content goes through ChildContent fragments
 * that restart numbering at zero, while siblings in one fragment are chained so their numbers
 * follow on without gaps.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Microsoft.FSharp.Core;
using Fun.Blazor;
using Fun.Result;
using MudBlazor;
using FSharp.Data.Adaptive;
using LanriNor.Client.Share;
using static LanriNor.Client.Share.Photo;

namespace LanriNor.Client.Logistics.SmartBooker.SimpleScanner
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class UpdateArticle
    {
        /// <summary>
        /// Uses three sequence numbers (the component at index, RenderFn at index+1 and IsStatic at
        /// index+2), so the caller's next number is index+3.
        /// </summary>
        public static NodeRenderFragment create(Article article, FSharpFunc<Unit, Unit> onClose) =>
            (comp, builder, index) =>
            {
                builder.OpenComponent<DIComponent<IComponentHook>>(index);
                // The dialog shows one article for its whole life, so a fixed key keeps the same
                // component across parent re-renders instead of rebuilding it.
                builder.SetKey("DIComponent-UpdateArticle");
                // FuncConvert adapts the C# lambda to the F# function type the attribute is given,
                // so the hook passed in by the hosting component reaches CreateEditor together
                // with the captured article and onClose.
                builder.AddAttribute(index + 1, "RenderFn", FuncConvert.FromFunc<IComponentHook, Task<NodeRenderFragment>>(
                    hook => CreateEditor(article, onClose, hook)));
                builder.AddAttribute(index + 2, "IsStatic", false);
                builder.CloseComponent();
                return index + 3;
            };

        private static Task<NodeRenderFragment> CreateEditor(Article article, FSharpFunc<Unit, Unit> onClose, IComponentHook hook)
        {
            // Labels are translated from the store value read at this moment, so they reflect
            // whatever language that value holds.
            var i18n = ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
            // The version for the image URL is the modification time in ticks, or 1 when the part
            // has none (giving ?v=1). The URL changes only when that timestamp changes.
            var v = article.part.umdate is { Value: var i } ? i.Ticks : 1L;
            return Task.FromResult(Render(article, onClose, hook, i18n, v));
        }

        /// <summary>
        /// Every cell uses xs 12, sm 6, xl 2: full width on the smallest screens, two per row on
        /// small ones and six per row on extra large. Missing optional values show as an empty
        /// string, or 0 for stock amount when there is no site part. The amount field reports edits
        /// as a difference from article.amount: 3 edited to 5 calls AdjustArticleAmount with 2, and
        /// edited to 1 with -2. The close button ignores the mouse event and invokes onClose with
        /// null, which is how F# unit arrives from C#.
        /// </summary>
        private static NodeRenderFragment Render(Article article, FSharpFunc<Unit, Unit> onClose, IComponentHook hook, Fun.Blazor.I18n.I18n i18n, long v) =>
            (comp, builder, index) =>
                MudPaper(
                    MudGrid(
                        MudItem(12, 6, 2,
                            Div("width: 100%; display: flex; align-items: center; justify-content: center; ",
                                Viewer($"/api/v1/Parts/{article.part.id}/Image?v={v}", 120, 120, FSharpOption<int>.Some(720), FSharpOption<int>.Some(720), null, null, null)
                            )
                        ),

                        MudItem(12, 6, 2,
                            MudTextField(i18n.tran("Domain.Part.UID"), true,
                                article.part.uid is { Value: var uid } ? uid : "")
                        ),

                        MudItem(12, 6, 2,
                            MudTextField(i18n.tran("Domain.Part.UNr"), true,
                                article.part.unr is { Value: var partNumber } ? partNumber.ToString(CultureInfo.InvariantCulture) : "")
                        ),

                        MudItem(12, 6, 2,
                            MudTextField(i18n.tran("Domain.Part.StockAmount"), true,
                                article.sitePart is { Value: var stockSite } ? stockSite.StockValue : 0)
                        ),

                        MudItem(12, 6, 2,
                            MudTextField(i18n.tran("Domain.Part.StockPlace"), true,
                                article.sitePart is { Value: var placeSite } && placeSite.PlaceValue is { Value: var place } ? place : "")
                        ),

                        MudItem(12, 6, 2,
                            MudTextField(i18n.tran("Domain.Part.Descript"), true,
                                article.part.descript is { Value: var description } ? description : "")
                        ),

                        MudItem(12, 6, 2,
                            MudTextField(i18n.tran("Domain.Part.Available"), true,
                                AvailableAmount(hook, article))
                        ),

                        MudItem(12, 6, 2,
                            MudNumericField(i18n.tran("Widgets.Logistics.ArticleAmount"),
                                article.amount,
                                x => Hooks_Article.AdjustArticleAmount(hook, article, x - article.amount),
                                true)
                        ),
                        MudItem(12, 6, 2,
                            Fragment(" "),
                            MudButton(Variant.Filled, Color.Primary, Size.Large,
                                _ => onClose.Invoke(null),
                                Fragment(i18n.tran("Widgets.Close"))
                            )
                        )
                    )
                )(comp, builder, index);

        /// <summary>
        /// Availability comes from getArticleAvailable applied to the currently selected
        /// transaction. A negative result is replaced by 0 only when a transaction is selected and
        /// its action type number is 5; otherwise the raw value is returned, negatives included.
        /// For example, -3 with action type 5 gives 0, while -3 with no selection stays -3.
        /// </summary>
        private static int AvailableAmount(IComponentHook hook, Article article)
        {
            var selected = Stores.SelectedTransactionStore(hook).Value;
            var available = Utils.getArticleAvailable(selected, article);
            return available < 0 && selected is { Value: var role } && role.actionType.nr == 5 ? 0 : available;
        }

        /// <summary>
        /// Adapts a NodeRenderFragment to the plain RenderFragment used for ChildContent. The
        /// nested content starts numbering at 0 because it is rendered as its own fragment, not
        /// inline with the parent's sequence.
        /// </summary>
        private static RenderFragment ChildContent(NodeRenderFragment child, IComponent comp) =>
            tree => child(comp, tree, 0);

        /// <summary>
        /// Threads the sequence number through the siblings so each child starts where the previous
        /// one ended. Two MudItem cells starting at 0 take 0 to 4 and 5 to 9, and the result is 10.
        /// An empty array returns index unchanged.
        /// </summary>
        private static NodeRenderFragment Children(NodeRenderFragment[] children) =>
            (comp, builder, index) => children.Aggregate(index, (next, child) => child(comp, builder, next));

        private static NodeRenderFragment Fragment(string text) =>
            (comp, builder, index) =>
            {
                // Text content takes exactly one sequence number.
                builder.AddContent(index, text);
                return index + 1;
            };

        private static NodeRenderFragment Div(string style, NodeRenderFragment child) =>
            (comp, builder, index) =>
            {
                builder.OpenElement(index, "div");
                builder.AddAttribute(index + 1, "style", style);
                // The child is written inline after the element and its style attribute, so it
                // starts at index+2. Div returns the child's result rather than a fixed offset,
                // since the child's numbers belong to this same sequence.
                var next = child(comp, builder, index + 2);
                builder.CloseElement();
                return next;
            };

        private static NodeRenderFragment MudPaper(NodeRenderFragment child) =>
            (comp, builder, index) =>
            {
                builder.OpenComponent<MudBlazor.MudPaper>(index);
                // The child goes into a separate ChildContent fragment and uses none of this
                // sequence. Only the component and that attribute are counted, which gives
                // index+2.
                builder.AddAttribute(index + 1, "ChildContent", ChildContent(child, comp));
                builder.CloseComponent();
                return index + 2;
            };

        private static NodeRenderFragment MudGrid(params NodeRenderFragment[] items) =>
            (comp, builder, index) =>
            {
                builder.OpenComponent<MudBlazor.MudGrid>(index);
                // The grid items are chained by Children inside one ChildContent fragment, so they
                // number from 0 there and this level still uses only two numbers.
                builder.AddAttribute(index + 1, "ChildContent", ChildContent(Children(items), comp));
                builder.CloseComponent();
                return index + 2;
            };

        private static NodeRenderFragment MudItem(int xs, int sm, int xl, params NodeRenderFragment[] children) =>
            (comp, builder, index) =>
            {
                builder.OpenComponent<MudBlazor.MudItem>(index);
                builder.AddAttribute(index + 1, "xs", xs);
                builder.AddAttribute(index + 2, "sm", sm);
                builder.AddAttribute(index + 3, "xl", xl);
                // Counts the component, the three breakpoint attributes and ChildContent, hence
                // index+5.
                builder.AddAttribute(index + 4, "ChildContent", ChildContent(Children(children), comp));
                builder.CloseComponent();
                return index + 5;
            };

        private static NodeRenderFragment MudTextField<T>(string label, bool readOnly, T value) =>
            (comp, builder, index) =>
            {
                // The component's type parameter follows the value's type. A string value yields
                // MudTextField<string>, while the int from AvailableAmount yields
                // MudTextField<int>.
                builder.OpenComponent<MudBlazor.MudTextField<T>>(index);
                builder.AddAttribute(index + 1, "Label", label);
                builder.AddAttribute(index + 2, "ReadOnly", readOnly);
                builder.AddAttribute(index + 3, "Value", value);
                builder.CloseComponent();
                return index + 4;
            };

        private static NodeRenderFragment MudNumericField(string label, int value, Action<int> valueChanged, bool autoFocus) =>
            (comp, builder, index) =>
            {
                builder.OpenComponent<MudBlazor.MudNumericField<int>>(index);
                builder.AddAttribute(index + 1, "Label", label);
                builder.AddAttribute(index + 2, "Value", value);
                // The callback is created with comp as its receiver, so Blazor dispatches the
                // change through that component rather than through the field.
                builder.AddAttribute(index + 3, "ValueChanged", EventCallback.Factory.Create<int>(comp, valueChanged));
                builder.AddAttribute(index + 4, "AutoFocus", autoFocus);
                builder.CloseComponent();
                return index + 5;
            };

        private static NodeRenderFragment MudButton(Variant variant, Color color, Size size, Action<MouseEventArgs> onClick, NodeRenderFragment child) =>
            (comp, builder, index) =>
            {
                builder.OpenComponent<MudBlazor.MudButton>(index);
                builder.AddAttribute(index + 1, "Variant", variant);
                builder.AddAttribute(index + 2, "Color", color);
                builder.AddAttribute(index + 3, "Size", size);
                // The click callback also uses comp as its receiver, and the button label goes
                // into ChildContent. Six numbers are used, hence index+6.
                builder.AddAttribute(index + 4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, onClick));
                builder.AddAttribute(index + 5, "ChildContent", ChildContent(child, comp));
                builder.CloseComponent();
                return index + 6;
            };
    }
}
