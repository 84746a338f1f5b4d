/*
 * Routes one line of text from the booker's input field to an action. Fixed commands, compared
 * after lowercasing, start booking, cancel or restart the steps, or log out. Text ending in "pcs"
 * sets or adjusts the quantity of the selected article. A bare integer goes to Hooks_IFH.dyx when
 * IFH is enabled, and any other non-empty text becomes an article search. Quantity changes run
 * ApplyArticleUpdate inside an adaptive transaction, then a sound is picked from the sounds config
 * by one of the two selector functions.
 */
using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Logistics.SmartBooker
{
    [AutoOpen]
    public static class Hooks_Command
    {
        /// <summary>
        /// Each branch returns after acting, so their order decides precedence, and null or empty q
        /// matches nothing and does nothing. Commands must match exactly after lowercasing, with no
        /// trimming, so "Book" works but " book" falls through to search.
        /// </summary>
        public static void HandleInput(IComponentHook hook, string q)
        {
            bool ifhEnabled = Hooks_Steps.IfhEnabled(hook).GetValue(AdaptiveToken.Top);
            string command = string.IsNullOrEmpty(q) ? null : q.ToLower();

            // This IFH check must come before the plain "book" branch, which would otherwise take
            // every booking.
            if (command == "book" && ifhEnabled)
            {
                // The returned value is discarded, so HandleInput does not wait for it.
                _ = Hooks_IFH.StartIfh(hook);
                return;
            }
            if (command == "book")
            {
                _ = Hooks_Transact.StartTransact(hook);
                return;
            }
            if (command == "cancel")
            {
                Hooks_Steps.LoadSteps(hook, FSharpOption<bool>.Some(true));
                return;
            }
            if (command == "fresh restart")
            {
                Hooks_Steps.InitSteps(hook);
                return;
            }
            if (command == "log out")
            {
                _ = Hooks.LogOut(hook);
                return;
            }

            if (command != null && command.EndsWith("pcs"))
            {
                // Takes the text before the first "pcs", so "+3 pcs" gives "+3 ". int.TryParse
                // accepts that because its default style allows a leading sign and surrounding
                // spaces.
                string amountText = command.Substring(0, command.IndexOf("pcs"));
                FSharpOption<Article> selected = Stores.SelectedArticleStore(hook).Value;
                // An unset FSharpOption is null, so this tests for a selected article. No
                // selection or unparsable text plays the failure sound.
                if (selected != null && int.TryParse(amountText, out int amount))
                {
                    Article article = selected.Value;
                    string trimmed = amountText.Trim();
                    // A leading sign makes the amount relative: with article.amount 4, "-2pcs"
                    // gives 2, while "7pcs" sets 7.
                    int newAmount = trimmed.StartsWith("+") || trimmed.StartsWith("-")
                        ? article.amount + amount
                        : amount;
                    Article newArticle = new Article(
                        article.part,
                        Utils.ensureAmount<int>(0, 1000, newAmount),
                        article.available,
                        article.ordered,
                        article.sitePart,
                        article.assemblyNr,
                        article.toolListIdent,
                        article.jobName);
                    TransactionModule.transact<Unit>(new ApplyArticleUpdate(hook, article, newArticle));
                    Hooks.PlayAudioForConfig(hook, SuccessSoundSelector.Instance);
                    return;
                }
                Hooks.PlayAudioForConfig(hook, FailureSoundSelector.Instance);
                return;
            }

            // Parses the original q rather than command. When IFH is disabled, a number falls
            // through to search.
            if (int.TryParse(q, out int code) && Hooks_Steps.IfhEnabled(hook).GetValue(AdaptiveToken.Top))
            {
                _ = Hooks_IFH.dyx(hook, code);
                return;
            }

            if (!string.IsNullOrEmpty(q))
            {
                // The search receives q unchanged, keeping its original case.
                _ = Hooks_Search.SearchArticle(hook, q);
            }
        }

        [Serializable]
        internal sealed class ReplaceArticleMapper : FSharpFunc<Article, Article>
        {
            public Article article;
            public Article newArticle;

            internal ReplaceArticleMapper(Article article, Article newArticle)
            {
                this.article = article;
                this.newArticle = newArticle;
            }

            /// <summary>
            /// Uses F# structural equality, so every element equal to the old article is replaced,
            /// not only the first. All other elements are returned as they are.
            /// </summary>
            public override Article Invoke(Article x)
            {
                if (x.Equals(article, LanguagePrimitives.GenericEqualityComparer))
                {
                    return newArticle;
                }
                return x;
            }
        }

        [Serializable]
        internal sealed class ApplyArticleUpdate : FSharpFunc<Unit, Unit>
        {
            public IComponentHook hook;
            public Article article;
            public Article newArticle;

            internal ApplyArticleUpdate(IComponentHook hook, Article article, Article newArticle)
            {
                this.hook = hook;
                this.article = article;
                this.newArticle = newArticle;
            }

            /// <summary>
            /// Because this runs inside transact, the list update and the new selection reach
            /// adaptive dependents together.
            /// </summary>
            public override Unit Invoke(Unit unitVar0)
            {
                var storeManager = (IStoreManager)global::LanriNor.Client.Share.Hooks.GetShareStore(hook);
                // The cell is found by its key and, if absent, created as an empty list, which the
                // map leaves empty.
                var articles = storeManager.CreateCVal<FSharpList<Article>>("smart-booker-" + "Articles", FSharpList<Article>.Empty);
                articles.Value = ListModule.Map<Article, Article>(new ReplaceArticleMapper(article, newArticle), articles.Value);
                Stores.SelectedArticleStore(hook).Value = FSharpOption<Article>.Some(newArticle);
                // Compiled F# code represents unit as null.
                return null;
            }
        }

        [Serializable]
        internal sealed class SuccessSoundSelector : FSharpFunc<Sounds, string>
        {
            internal SuccessSoundSelector()
            {
            }

            /// <summary>
            /// Passed to PlayAudioForConfig to pick the accepted-entry sound from the sounds
            /// config.
            /// </summary>
            public override string Invoke(Sounds x)
            {
                return x.entryAcceptedSound;
            }

            /// <summary>
            /// One shared instance is enough because the selector holds no state.
            /// </summary>
            internal static readonly SuccessSoundSelector Instance = new SuccessSoundSelector();
        }

        [Serializable]
        internal sealed class FailureSoundSelector : FSharpFunc<Sounds, string>
        {
            internal FailureSoundSelector()
            {
            }

            public override string Invoke(Sounds x)
            {
                // Picks the denied-entry sound for failed quantity input.
                return x.entryDeniedSound;
            }

            internal static readonly FailureSoundSelector Instance = new FailureSoundSelector();
        }
    }
}
