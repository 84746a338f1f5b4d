using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Client.Share;
using I18n = Fun.Blazor.I18n.I18n;
using BookerHooks = LanriNor.Client.Logistics.SmartBooker.Hooks;

namespace LanriNor.Client.Logistics.SmartBooker.SimpleScanner
{
    // The simple scanner's lost bodies: its start (steps bound, the scanner reset to the current
    // user), its page switch, page 1 (camera, the scanned steps, the collected articles, Clear and
    // Check articles), the camera's holder and the handling of a scanned QR code.
    public static partial class SimpleScanner
    {
        internal sealed partial class AfterRenderTask
        {
            public override Task Invoke(Unit unitVar)
            {
                Hooks.BindSteps(hook);
                // The view starts again whenever the booker's section shows its loader (the booking
                // reads the settings again): a booking under way is kept.
                if (!Hooks.CheckingArticlesValue(hook).Value)
                    Hooks.ResetScanner(hook);
                Hooks.LastQRCodeHandledValue(hook);
                return Task.CompletedTask;
            }
        }

        internal sealed partial class HookHolder
        {
            /// <summary>The page chosen by the booking logs, the booking flag and the check flag, in a column.</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "div");
                builder.AddAttribute(index + 1, "style", new FlexStyleBuilder("8px").Invoke(new StringBuilder()).ToString());
                int next = DslAdaptive.adapt.Run(AValModule.bind(new LogsViewSelector(hook), Stores.TransactLogsStore(hook))).Invoke(comp, builder, index + 2);
                builder.CloseElement();
                return next;
            }
        }
    }

    public static partial class Scanner
    {
        internal sealed partial class HookDialogHolder
        {
            /// <summary>The camera reader without the reader's own frame border.</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "div");
                builder.AddAttribute(index + 1, "style", ImportantBorderStyle.Invoke(new StringBuilder()).ToString());
                int next = new QrcodeScannerRenderer(hook, dialog).Invoke(comp, builder, index + 2);
                builder.CloseElement();
                return next;
            }
        }
    }

    public static partial class SimpleScanner_Page1
    {
        internal sealed partial class SetTrueAction
        {
            internal SetTrueAction(ChangeableValue<bool> isCheckingArticles) => this.isCheckingArticles = isCheckingArticles;
        }

        internal sealed partial class RenderTaskFunc
        {
            public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore> x)
            {
                IComponentHook hook = x.Item1;
                return Task.FromResult(DslAdaptive.adapt.Run(AValModule.map(FuncConvert.FromFunc<I18n, NodeRenderFragment>(i18n =>
                {
                    NodeRenderFragment steps = DslAdaptive.adapt.Run(AValModule.map(FuncConvert.FromFunc<Steps, NodeRenderFragment>(s =>
                        new NodeRenderFragment(new TextContentFragment(i18n.tran("Common.From", Array.Empty<object>()) + ": " + s.fromCostCenter.Value1 + "  " + i18n.tran("Common.To", Array.Empty<object>()) + ": "
                            + s.toCostCenter.Value1 + "  " + i18n.tran("Widgets.Logistics.Reason", Array.Empty<object>()) + ": " + s.reason.Value1).Invoke)), Stores.StepsStore(hook)));
                    NodeRenderFragment toolbar = DslAdaptive.adapt.Run(AValModule.bind(new LoadingArticlesFactory(hook, i18n), Stores.IsLoadingArticlesStore(hook)));
                    IEnumerable<NodeRenderFragment> nodes = ListModule.OfArray(new[]
                    {
                        Scanner.scanner,
                        Div("", steps),
                        Div("flex: 1; width: 100%; position: relative; overflow-x: hidden; overflow-y: auto; ", Articles.articlesTable),
                        Div(new StyleFragment("8px").Invoke(new StringBuilder()).ToString(), toolbar),
                    });
                    return new NodeRenderFragment(new NodeListContainer(nodes).Invoke);
                }), ShareStore.GetI18n(x.Item2))));
            }

            static NodeRenderFragment Div(string style, NodeRenderFragment node) => (comp, builder, index) =>
            {
                builder.OpenElement(index, "div");
                builder.AddAttribute(index + 1, "style", style);
                int next = node.Invoke(comp, builder, index + 2);
                builder.CloseElement();
                return next;
            };
        }
    }

    public static partial class Hooks
    {
        /// <summary>
        /// A code read by the camera (a second one within a second of the last is dropped): while
        /// the source, the target or the reason is not chosen, a code naming one of the offered
        /// cost centres or reasons chooses it (with the accepted sound); once all are chosen, an
        /// article already collected opens in onArticle, any other code is searched as an article.
        /// </summary>
        public static void tryUpdateArticleByQrcodeHandler(IComponentHook hook, string code, FSharpFunc<Article, Unit> onArticle)
        {
            ChangeableValue<DateTime> last = LastQRCodeHandledValue(hook);
            if ((DateTime.Now - last.Value).TotalSeconds < 1.0) return;
            TransactionModule.transact(new SetDateTimeAction { @this = last, NewValue = DateTime.Now });
            ChangeableValue<Steps> steps = Stores.StepsStore(hook);
            Steps s = steps.Value;
            if (!s.fromCostCenter.IsReady)
            {
                FSharpOption<LanriNor.Share.Logistics.CostCenter> c = ListModule.TryFind(new CaptionMatchPredicate(code), Hooks_Steps.FromCostCenters(hook).GetValue(AdaptiveToken.Top));
                if (c == null) return;
                TransactionModule.transact(new SetStepsAction { @this = steps, NewSteps = new Steps(s.user, Step<string, LanriNor.Share.Logistics.CostCenter>.MakeReady(c.Value.Caption, c.Value), s.toCostCenter, s.reason, s.command) });
                BookerHooks.PlayAudioForConfig(hook, SoundNameSelector.Instance);
            }
            else if (!s.toCostCenter.IsReady)
            {
                FSharpOption<LanriNor.Share.Logistics.CostCenter> c = ListModule.TryFind(new CaptionEqualsPredicate(code), Hooks_Steps.ToCostCenters(hook).GetValue(AdaptiveToken.Top));
                if (c == null) return;
                TransactionModule.transact(new ResetStepsAction { @this = steps, NewSteps = new Steps(s.user, s.fromCostCenter, Step<string, LanriNor.Share.Logistics.CostCenter>.MakeReady(c.Value.Caption, c.Value), s.reason, s.command) });
                BookerHooks.PlayAudioForConfig(hook, SoundFileSelector.Instance);
            }
            else if (!s.reason.IsReady)
            {
                FSharpOption<string> r = ListModule.TryFind(new CodeEqualsPredicate(code), BookerHooks.StringListValue(hook).GetValue(AdaptiveToken.Top));
                if (r == null) return;
                TransactionModule.transact(new ApplyStepsAction { @this = steps, NewSteps = new Steps(s.user, s.fromCostCenter, s.toCostCenter, Step<string, string>.MakeReady(r.Value, r.Value), s.command) });
                BookerHooks.PlayAudioForConfig(hook, SoundKeySelector.Instance);
            }
            else
            {
                FSharpOption<Article> article = Hooks_Search.FindArticle(hook, code);
                if (article != null) onArticle.Invoke(article.Value);
                else _ = Hooks_Search.SearchArticle(hook, code);
            }
        }
    }
}
