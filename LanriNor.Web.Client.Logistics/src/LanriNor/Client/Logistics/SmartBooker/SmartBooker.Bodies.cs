/*
 * Builds the smart booker's adaptive view pieces. SmartBooker chooses between a loader, an alert
 * about missing site configuration and the main view, and picks the page from the final-step flag.
 * SmartBooker_Page2 has small selectors that each turn one boolean or option into a constant
 * fragment: notices, progress bar, rule caption and divider. StepTitleFactory assembles the scan
 * page from a header row, the command autocomplete, those selectors, the article info and table,
 * and the transaction logs. Selectors return constants because the surrounding AValModule.bind
 * reruns them whenever their input changes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;

namespace LanriNor.Client.Logistics.SmartBooker
{
    // The smart booker's page bodies whose Invoke was lost: the loader / no-sites notice around the
    // booker, the widget's hook holder, and page 2 (the scan page): who books, the chosen rule, the
    // command input, the assembly / tool-list notices, the articles and the booking log.
    public static partial class SmartBooker
    {
        internal sealed partial class LoadingBindFunc
        {
            /// <summary>
            /// Loading takes precedence: while isLoading is true the loader shows even when
            /// hasSites is false. Only after loading does a missing site cost-centre setup replace
            /// the main view with an alert.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool hasSites)
            {
                if (isLoading)
                    return AValModule.constant(new NodeRenderFragment(LoaderDivRenderer.Invoke));
                if (!hasSites)
                {
                    var text = new NodeRenderFragment(new TextContentFragment(Localization.tran("Widgets.Logistics.GeneralConfig.NotAllSitesAreConfiguredWithMustCostCenter", Array.Empty<object>())).Invoke);
                    return AValModule.constant(new NodeRenderFragment(new AlertFragment(new AttrRenderFragment(SeverityAttrRenderer.Invoke), text).Invoke));
                }
                return AValModule.constant(mainView);
            }
        }

        internal sealed partial class DefaultPageSelector
        {
            /// <summary>
            /// Delegates to the shared PageSelector instance, so one rule decides which page a
            /// final step shows.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isFinalStep) => PageSelector.Instance.Invoke(isFinalStep);
        }

        internal sealed partial class HookHolder
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => SmartBookerLayout.Invoke(comp, builder, index);
        }
    }

    public static partial class SmartBooker_Page1
    {
        internal sealed partial class RenderFragmentList
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LanriNor.Client.Logistics.LoadingFragments.Sequence(renders, comp, builder, index);
        }
    }

    public static partial class SmartBooker_Page2
    {
        /// <summary>
        /// Shared helper for the notice selectors. When show is true it returns an alert with
        /// SeverityAttribute and the text; when false it returns an empty fragment. Either way the
        /// slot stays in the node list.
        /// </summary>
        static IAdaptiveValue<NodeRenderFragment> Notice(bool show, string text) =>
            AValModule.constant(show
                ? new NodeRenderFragment(new AlertWithContent(new AttrRenderFragment(SeverityAttribute.Invoke), new NodeRenderFragment(new TextContent(text).Invoke)).Invoke)
                : new NodeRenderFragment(EmptyFragment.Invoke));

        /// <summary>The collected articles are exactly the one assembly's parts.</summary>
        internal sealed partial class I18nFlagSelector
        {
            /// <summary>
            /// The notice text is translated again on each rerun, using the i18n this selector
            /// holds.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isComplete) =>
                Notice(isComplete, i18n.tran("Widgets.Logistics.OneAssemblyComplete", Array.Empty<object>()));
        }

        /// <summary>The collected articles are exactly the one tool list's parts.</summary>
        internal sealed partial class I18nAltFlagSelector
        {
            /// <summary>
            /// The alert is built inline instead of through Notice because it uses the info
            /// severity attribute and different content components.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isComplete) =>
                AValModule.constant(isComplete
                    ? new NodeRenderFragment(new AlertWithChildContent(new AttrRenderFragment(SeverityInfoAttribute.Invoke), new NodeRenderFragment(new PlainTextContent(i18n.tran("Widgets.Logistics.OneToolListComplete", Array.Empty<object>())).Invoke)).Invoke)
                    : new NodeRenderFragment(NoOpFragment.Invoke));
        }

        /// <summary>A command shows as typed (the commands are their own labels).</summary>
        internal sealed partial class CommandFilterState
        {
            /// <summary>
            /// A null value is shown as an empty string, so the autocomplete never receives null;
            /// every other string passes through unchanged.
            /// </summary>
            public override string Invoke(string x) => x ?? "";
        }

        /// <summary>While a booking is posted a progress bar shows.</summary>
        internal sealed partial class DefaultFlagSelector
        {
            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isTransacting) =>
                AValModule.constant(isTransacting
                    ? new NodeRenderFragment((comp, builder, index) =>
                    {
                        // Uses three sequence numbers starting at index (the component and two
                        // attributes) and returns index + 3. An indeterminate bar needs no
                        // progress value.
                        builder.OpenComponent<MudProgressLinear>(index);
                        builder.AddAttribute(index + 1, "Indeterminate", true);
                        builder.AddAttribute(index + 2, "Color", Color.Primary);
                        builder.CloseComponent();
                        return index + 3;
                    })
                    : new NodeRenderFragment(PassThroughFragment.Invoke));
        }

        /// <summary>The chosen rule as "from ==> to" with the reason; no rule asks for one.</summary>
        internal sealed partial class RoleDetailFragmentSelector
        {
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<RoleActionAccountDetail> transaction)
            {
                // For a rule from Store to Workshop with reason Repair, this shows "Store ==>
                // Workshop (Repair)". With a null or empty reason the parentheses are left out.
                string text = transaction == null
                    ? i18n.tran("Widgets.Logistics.SelectTransaction", Array.Empty<object>())
                    : transaction.Value.accountFrom.Caption + " ==> " + transaction.Value.accountTo.Caption + (string.IsNullOrEmpty(reason) ? "" : " (" + reason + ")");
                return AValModule.constant(new NodeRenderFragment(new ObjectLabelContent(text).Invoke));
            }
        }

        internal sealed partial class RenderListHolder
        {
            /// <summary>
            /// LoadingFragments.Sequence writes each fragment in renders in order, passing the
            /// index from one to the next.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LanriNor.Client.Logistics.LoadingFragments.Sequence(renders, comp, builder, index);
        }

        /// <summary>No log yet shows nothing; otherwise a divider parts the log from the articles.</summary>
        internal sealed partial class EmptyFlagSelector
        {
            /// <summary>
            /// isEmpty comes from mapping the transaction logs to IsEmpty. The divider therefore
            /// appears with the first log entry and disappears when the logs are emptied.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isEmpty) =>
                AValModule.constant(isEmpty ? new NodeRenderFragment(PassThroughFragmentRenderer.Invoke) : new NodeRenderFragment(DividerComponent.Invoke));
        }

        /// <summary>
        /// The fixed commands handed to PageState and from there to the autocomplete's suggestions
        /// and label function. Changing a string here changes the text that is offered.
        /// </summary>
        internal static readonly FSharpList<string> Commands = ListModule.OfArray(new[] { "book", "cancel", "fresh restart", "log out" });

        /// <summary>
        /// Page 2 for the given reason: the user and the rule (a click goes back to the cost
        /// centres), the command input (scans and typed commands go to Hooks_Command), the
        /// notices, the articles and the booking log.
        /// </summary>
        internal sealed partial class StepTitleFactory
        {
            public override IAdaptiveValue<NodeRenderFragment> Invoke(string reason)
            {
                // PageState bundles the page inputs with Commands. The autocomplete reads
                // state.commands for both its suggestions and its labels.
                var state = new PageState(hook, store, steps, i18n, reason, Commands);
                // Header order: the icon button bound to the mapped steps, a vertical divider, the
                // link built from the reason, then a spacer.
                NodeRenderFragment header = new NodeRenderFragment(new RenderListHolder(new NodeRenderFragment[]
                {
                    DslAdaptive.adapt.Run(AValModule.bind(new ShareIconButtonFactory(store), AValModule.map(DayValueSelector.Instance, (IAdaptiveValue<Steps>)steps))),
                    new NodeRenderFragment(VerticalDividerComponent.Invoke),
                    new NodeRenderFragment(new MudLinkComponent(hook, i18n, reason).Invoke),
                    new NodeRenderFragment(SpacerComponent.Invoke),
                }).Invoke);
                // The value and handler pair is derived from steps: StepSelector picks the step
                // value and CommandHandlerPairer pairs it with a handler, so the input updates
                // whenever steps changes. The final argument passes the fixed value
                // smart-booker-command.
                NodeRenderFragment command = Steper.AutoComplete<string, string>(
                    AValModule.map(new CommandHandlerPairer(hook, steps), AValModule.map(StepSelector.Instance, (IAdaptiveValue<Steps>)steps)),
                    new FilteredCommandsProvider(state.commands),
                    FSharpOption<string>.Some(i18n.tran("Widgets.Logistics.Command", Array.Empty<object>())),
                    FSharpOption<FSharpFunc<string, string>>.Some(new CommandFilterState(i18n, state.commands)),
                    FSharpOption<Variant>.Some(Variant.Outlined),
                    FSharpOption<string>.Some("100%"),
                    FSharpOption<object>.Some("smart-booker-command"));
                var logs = Stores.TransactLogsStore(hook);
                // Page order: header row, divider, command input, progress bar while transacting,
                // article info, article table, then the log divider and the logs. The divider
                // shows only when logs exist.
                NodeRenderFragment page = new NodeRenderFragment(new RenderListHolder(new NodeRenderFragment[]
                {
                    Row(header),
                    new NodeRenderFragment(DividerComponent.Invoke),
                    command,
                    DslAdaptive.adapt.Run(AValModule.bind(DefaultFlagSelector.Instance, (IAdaptiveValue<bool>)Stores.IsTransactingStore(hook))),
                    transactionArticlesInfo,
                    Articles.articlesTable,
                    DslAdaptive.adapt.Run(AValModule.bind(EmptyFlagSelector.Instance, AValModule.map(FuncConvert.FromFunc<FSharpList<LanriNor.Share.LogisticsTransaction.TransactLog>, bool>(x => x.IsEmpty), (IAdaptiveValue<FSharpList<LanriNor.Share.LogisticsTransaction.TransactLog>>)logs))),
                    TransactLogs.Create((FSharpOption<bool>)null),
                }).Invoke);
                // A constant is returned because this factory is rerun for each new reason.
                return AValModule.constant(page);
            }

            /// <summary>
            /// Wraps the content in a flex div with items centred. The div and its style use index
            /// and index + 1, the content starts at index + 2, and the content's returned index is
            /// passed on.
            /// </summary>
            static NodeRenderFragment Row(NodeRenderFragment content) => new NodeRenderFragment((comp, builder, index) =>
            {
                builder.OpenElement(index, "div");
                builder.AddAttribute(index + 1, "style", "display: flex; align-items: center; padding: 4px; ");
                int next = content.Invoke(comp, builder, index + 2);
                builder.CloseElement();
                return next;
            });
        }
    }
}
