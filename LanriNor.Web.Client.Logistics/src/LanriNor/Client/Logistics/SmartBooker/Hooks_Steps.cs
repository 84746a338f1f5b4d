/*
 * Drives a five-step booking entry (user, from cost center, to cost center, reason, command) whose
 * state lives in one shared Steps cell under the key "smart-booker-Steps". InitSteps, LoadSteps,
 * ApplyDraft and EditCostCenter replace that cell wholesale from config, saved user defaults or a
 * draft. BindCallbacks registers per-step callbacks that resolve PreReady input against the lists
 * from FromCostCenters, ToCostCenters or the app users, and a Ready step unlocks the following one
 * through Promote. Audio cues mark accepted and denied entries. Once both cost centers are Ready,
 * a final callback writes the matching transaction into the selected-transaction store.
 */
namespace LanriNor.Client.Logistics.SmartBooker;

using System;
using System.Collections.Generic;
using System.Linq;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Client.Share;
using LanriNor.Share.Account;
using LanriNor.Share.LogisticsTransaction;
using LanriNor.Share.Logistics;
using static FSharp.Data.Adaptive.TransactionModule;
using ShareHooks = LanriNor.Client.Share.Hooks;
using ComponentStores = LanriNor.Client.Components.Stores;
using Hooks_AppBasic = LanriNor.Client.Components.Hooks_AppBasic;

[AutoOpen]
public static partial class Hooks_Steps
{
    /// <summary>A step the employee completed (Ready) is acknowledged with the entry-accepted sound.</summary>
    internal static void serverHandle<T0, T1>(IComponentHook hook, Step<T0, T1> step)
    {
        if (step.IsReady)
            Hooks.PlayAudioForConfig(hook, FuncConvert.FromFunc<Sounds, string>(x => x.entryAcceptedSound));
    }

    public static void InitSteps(IComponentHook hook)
    {
        // Reading with AdaptiveToken.Top takes the current config as a snapshot without
        // registering a dependency, so a later config change does not re-run this reset.
        var config = Hooks.GeneralConfigValue(hook).GetValue(AdaptiveToken.Top);
        // All store writes share one transaction, so observers and the callbacks from
        // BindCallbacks see the reset as a single change rather than a string of partial states.
        transact(FuncConvert.FromAction(() =>
        {
            // The first editable step depends on requireSelectUser: with it the user step opens
            // and the from cost center waits Disabled; without it the user step stays Disabled and
            // the from cost center opens. To, reason and command always start Disabled with empty
            // text.
            var steps = ((IStoreManager)ShareHooks.GetShareStore(hook)).CreateCVal<Steps>("smart-booker-Steps", Steps.DefaultValue);
            steps.Value = new Steps(
                config.requireSelectUser
                    ? Step<string, string>.NewEditing("", Random.Shared.Next())
                    : Step<string, string>.NewDisabled(""),
                config.requireSelectUser
                    ? Step<string, CostCenter>.NewDisabled("")
                    : Step<string, CostCenter>.NewEditing("", Random.Shared.Next()),
                Step<string, CostCenter>.NewDisabled(""),
                Step<string, string>.NewDisabled(""),
                Step<string, string>.NewDisabled("")
            );

            ((IStoreManager)ShareHooks.GetShareStore(hook)).CreateCVal<FSharpList<Article>>("smart-booker-Articles", FSharpList<Article>.Empty).Value = FSharpList<Article>.Empty;
            // Besides the steps, the reset empties the article, assembly and tool lists and the
            // transact log, and clears the selected transaction, article and draft, leaving no
            // data from a previous booking.
            Stores.AssemblyArticlesStore(hook).Value = FSharpList<AssemblyArticle>.Empty;
            Stores.ToolListArticlesStore(hook).Value = FSharpList<ToolListArticle>.Empty;
            Stores.SelectedTransactionStore(hook).Value = null;
            Stores.SelectedArticleStore(hook).Value = null;
            Stores.SelectedDraftStore(hook).Value = null;
            Stores.TransactLogsStore(hook).Value = FSharpList<TransactLog>.Empty;
        }));
        // The accepted sound plays after the transaction, once the reset is committed.
        Hooks.PlayAudioForConfig(hook, FuncConvert.FromFunc<Sounds, string>(x => x.entryAcceptedSound));
    }

    public static void LoadSteps(IComponentHook hook, [OptionalArgument] FSharpOption<bool> restart)
    {
        var current = ((IStoreManager)ShareHooks.GetShareStore(hook)).CreateCVal<Steps>("smart-booker-Steps", Steps.DefaultValue).Value;
        // Value2 is the step's resolved value. When the from cost center already has one, the
        // current entry is kept, unless restart is Some(true); DefaultArg turns a missing restart
        // into false.
        if (current.fromCostCenter.Value2 != null && !Operators.DefaultArg(restart, false))
        {
            return;
        }

        var config = Hooks.GeneralConfigValue(hook).GetValue(AdaptiveToken.Top);
        var userConfig = Hooks.UserConfigValue(hook).GetValue(AdaptiveToken.Top);
        var steps = ((IStoreManager)ShareHooks.GetShareStore(hook)).CreateCVal<Steps>("smart-booker-Steps", Steps.DefaultValue);

        // The steps are rebuilt from the user's saved defaults. A default that is null or empty
        // leaves its step Disabled with empty text.
        var userStep = config.requireSelectUser
            ? Step<string, string>.NewEditing("", Random.Shared.Next())
            : Step<string, string>.NewDisabled("");

        var from = userConfig.fromCostCenter;
        var hasFrom = from != null && !string.IsNullOrEmpty(from.Value);
        Step<string, CostCenter> fromStep;
        // With a user to select, a saved from cost center is only Staged until the user step
        // becomes Ready and promotes it. Without a user step it starts PreReady, so the from
        // callback resolves it straight away; with no saved value it opens for editing.
        if (config.requireSelectUser)
        {
            fromStep = hasFrom
                ? Step<string, CostCenter>.NewStaged(from.Value, Random.Shared.Next())
                : Step<string, CostCenter>.NewDisabled("");
        }
        else
        {
            fromStep = hasFrom
                ? Step<string, CostCenter>.NewPreReady(from.Value, Random.Shared.Next())
                : Step<string, CostCenter>.NewEditing("", Random.Shared.Next());
        }

        var to = userConfig.toCostCenter;
        var toStep = to != null && !string.IsNullOrEmpty(to.Value)
            ? Step<string, CostCenter>.NewStaged(to.Value, Random.Shared.Next())
            : Step<string, CostCenter>.NewDisabled("");

        var reason = userConfig.reason;
        var reasonStep = reason != null && !string.IsNullOrEmpty(reason.Value)
            ? Step<string, string>.NewStaged(reason.Value, Random.Shared.Next())
            : Step<string, string>.NewDisabled("");

        // The command step always restarts Disabled and empty, and the whole Steps value is
        // swapped in one transaction.
        var newSteps = new Steps(userStep, fromStep, toStep, reasonStep, Step<string, string>.NewDisabled(""));
        transact(FuncConvert.FromAction(() => steps.Value = newSteps));
        Hooks.PlayAudioForConfig(hook, FuncConvert.FromFunc<Sounds, string>(x => x.entryAcceptedSound));
    }

    public static void ApplyDraft(IComponentHook hook, Draft draft)
    {
        var item = draft.SimpleDraft;

        var config = Hooks.GeneralConfigValue(hook).GetValue(AdaptiveToken.Top);

        transact(FuncConvert.FromAction(() =>
        {
            var steps = ((IStoreManager)ShareHooks.GetShareStore(hook)).CreateCVal<Steps>("smart-booker-Steps", Steps.DefaultValue);

            Step<string, string> userStep;
            if (config.requireSelectUser)
            {
                // When requireSelectUser is set, the draft must be MyDraft or ToolRequest: any
                // other case fails the cast. The draft's user enters as PreReady, so the user
                // callback looks it up among the app users.
                userStep = draft is Draft.MyDraft myDraft
                    ? Step<string, string>.NewPreReady(myDraft.item.user, Random.Shared.Next())
                    : Step<string, string>.NewPreReady(((Draft.ToolRequest)draft).item.Data.user, Random.Shared.Next());
            }
            else
            {
                userStep = Step<string, string>.NewDisabled("");
            }

            Step<string, CostCenter> fromStep;
            if (config.requireSelectUser)
            {
                // The from address follows the same rule as in LoadSteps: Staged behind the user
                // step when a user is required, otherwise PreReady to resolve at once; with no
                // address it is Disabled or Editing respectively.
                fromStep = !string.IsNullOrEmpty(item.fromAddress)
                    ? Step<string, CostCenter>.NewStaged(item.fromAddress, Random.Shared.Next())
                    : Step<string, CostCenter>.NewDisabled("");
            }
            else
            {
                fromStep = !string.IsNullOrEmpty(item.fromAddress)
                    ? Step<string, CostCenter>.NewPreReady(item.fromAddress, Random.Shared.Next())
                    : Step<string, CostCenter>.NewEditing("", Random.Shared.Next());
            }

            // To address and subject come in Staged when present and wait for promotion by the
            // step before them. An empty subject leaves the reason Disabled, carrying the subject
            // value as its text.
            steps.Value = new Steps(
                userStep,
                fromStep,
                !string.IsNullOrEmpty(item.toAddress)
                    ? Step<string, CostCenter>.NewStaged(item.toAddress, Random.Shared.Next())
                    : Step<string, CostCenter>.NewDisabled(""),
                !string.IsNullOrEmpty(item.subject)
                    ? Step<string, string>.NewStaged(item.subject, Random.Shared.Next())
                    : Step<string, string>.NewDisabled(item.subject),
                Step<string, string>.NewDisabled("")
            );

            ((IStoreManager)ShareHooks.GetShareStore(hook)).CreateCVal<FSharpList<Article>>("smart-booker-Articles", FSharpList<Article>.Empty).Value = item.articles;

            // The draft's article lists replace the current ones, the draft becomes the selected
            // draft, and any earlier transaction or article selection is cleared in the same
            // transaction.
            Stores.AssemblyArticlesStore(hook).Value = item.assemblyArticles;
            Stores.ToolListArticlesStore(hook).Value = item.toolListArticles;
            Stores.SelectedDraftStore(hook).Value = FSharpOption<Draft>.Some(draft);
            Stores.SelectedTransactionStore(hook).Value = null;
            Stores.SelectedArticleStore(hook).Value = null;
        }));
    }

    public static void EditCostCenter(IComponentHook hook)
    {
        var steps = ((IStoreManager)ShareHooks.GetShareStore(hook)).CreateCVal<Steps>("smart-booker-Steps", Steps.DefaultValue);
        transact(FuncConvert.FromAction(() =>
        {
            var oldSteps = steps.Value;

            // Reopens the from cost center for editing with its typed text kept. Every step after
            // it is Disabled but keeps its text (the command is emptied), so the downstream
            // choices must be confirmed again after the new from value.
            steps.Value = new Steps(
                oldSteps.user,
                Step<string, CostCenter>.NewEditing(oldSteps.fromCostCenter.Value1, Random.Shared.Next()),
                Step<string, CostCenter>.NewDisabled(oldSteps.toCostCenter.Value1),
                Step<string, string>.NewDisabled(oldSteps.reason.Value1),
                Step<string, string>.NewDisabled("")
            );
        }));
    }

    public static IAdaptiveValue<FSharpList<CostCenter>> FromCostCenters(IComponentHook hook)
    {
        var store = hook.ServiceProvider.GetRequiredService<IShareStore>();

        // The result recomputes when either the transactions or the HasMustCostCenter flag
        // changes. The current site is read inside the map, so each recomputation uses the site at
        // that moment.
        return AValModule.bind(
            FuncConvert.FromFunc<FSharpList<RoleActionAccountDetail>, IAdaptiveValue<FSharpList<CostCenter>>>(transactions =>
                AValModule.map(
                    FuncConvert.FromFunc<bool, FSharpList<CostCenter>>(enableIFH =>
                    {
                        var rst = Utils.getFromCostCenters(transactions, ComponentStores.GetCurrentSite(store).Nr);

                        // When the flag is true, the IFH cost center is placed first in the list,
                        // ahead of the site-specific ones.
                        if (enableIFH)
                        {
                            return FSharpList<CostCenter>.Cons(Utils.IFHCostCenter, rst);
                        }
                        return rst;
                    }),
                    Hooks.HasMustCostCenter(hook))),
            Hooks.TransactionsValue(hook));
    }

    public static IAdaptiveValue<FSharpList<CostCenter>> ToCostCenters(IComponentHook hook)
    {
        var store = hook.ServiceProvider.GetRequiredService<IShareStore>();
        // Unlike FromCostCenters, the site is read once when this value is built, so a later site
        // change does not affect it.
        var site = ComponentStores.GetCurrentSite(store);

        return AValModule.bind(
            FuncConvert.FromFunc<FSharpList<RoleActionAccountDetail>, IAdaptiveValue<FSharpList<CostCenter>>>(transactions =>
                AValModule.map(
                    FuncConvert.FromFunc<Steps, FSharpList<CostCenter>>(steps =>
                    {
                        // The list depends on the resolved from cost center. While from has no
                        // resolved value the list is empty, so a to cost center cannot be resolved
                        // before from is Ready.
                        var from = steps.fromCostCenter.Value2;
                        if (from == null)
                        {
                            return FSharpList<CostCenter>.Empty;
                        }
                        return Utils.getToCostCenters(transactions, site.Nr, from.Value.Nr);
                    }),
                    (IAdaptiveValue<Steps>)((IStoreManager)ShareHooks.GetShareStore(hook)).CreateCVal<Steps>("smart-booker-Steps", Steps.DefaultValue))),
            Hooks.TransactionsValue(hook));
    }

    public static IAdaptiveValue<bool> IfhEnabled(IComponentHook hook)
    {
        return AValModule.bind(
            FuncConvert.FromFunc<bool, IAdaptiveValue<bool>>(enableIFH =>
                AValModule.map(
                    FuncConvert.FromFunc<Steps, bool>(steps =>
                    {
                        // This compares the typed text rather than the resolved value. Example:
                        // the flag is true and the text is "IFH": ToLower gives "ifh", so the
                        // result is true. Empty text, or a false flag, gives false.
                        var value = steps.fromCostCenter.Value1;
                        return enableIFH
                            && !string.IsNullOrEmpty(value)
                            && string.Equals(value.ToLower(), "ifh");
                    }),
                    (IAdaptiveValue<Steps>)((IStoreManager)ShareHooks.GetShareStore(hook)).CreateCVal<Steps>("smart-booker-Steps", Steps.DefaultValue))),
            Hooks.HasMustCostCenter(hook));
    }

    internal static void NotifyMessage(IComponentHook hook)
    {
        Hooks.PlayAudioForConfig(hook, FuncConvert.FromFunc<Sounds, string>(x => x.entryDeniedSound));
    }

    /// <summary>
    /// The returned function resolves the query against whatever cost-center list it is later
    /// given. Any result that is not Ready (no match or an ambiguous one) also plays the denied
    /// sound, while the unresolved step is still returned for the caller to store.
    /// </summary>
    internal static Func<IEnumerable<CostCenter>, Step<string, CostCenter>> MakeCostCenterStep(IComponentHook hook, string query)
    {
        return costCenters =>
        {
            var step = Utils.makeCostCenterStep(query, costCenters);
            if (step is not Step<string, CostCenter>.Ready)
            {
                Hooks.PlayAudioForConfig(hook, FuncConvert.FromFunc<Sounds, string>(x => x.entryDeniedSound));
            }
            return step;
        };
    }

    internal static FSharpOption<AppUser> FindUniqueUser(string prefix, FSharpList<AppUser> users)
    {
        // Matching is a case-insensitive prefix, and only a single hit counts. Example: with users
        // "Anna" and "Anders", the prefix "An" matches both and gives None, while "Ann" gives
        // Anna. No hit also gives None.
        var matches = users.Where(u => u.Name.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)).ToList();
        return matches.Count == 1 ? FSharpOption<AppUser>.Some(matches[0]) : null;
    }

    internal static void UpdateCostCenterStep(IComponentHook hook, ChangeableValue<Steps> steps, Step<string, CostCenter> step)
    {
        transact(FuncConvert.FromAction(() =>
        {
            var current = steps.Value;

            // A PreReady from step is resolved against the current from list. The to step is
            // promoted only when the incoming step is already Ready. A PreReady that resolves to
            // Ready therefore first unpromotes to; the stored Ready step then changes
            // fromCostCenter again, and that later pass promotes it.
            steps.Value = new Steps(
                current.user,
                step is Step<string, CostCenter>.PreReady preReady
                    ? MakeCostCenterStep(hook, preReady.Item1)(FromCostCenters(hook).GetValue(AdaptiveToken.Top))
                    : step,
                step is Step<string, CostCenter>.Ready
                    ? current.toCostCenter.Promote()
                    : current.toCostCenter.UnPromote<CostCenter>(),
                current.reason,
                current.command
            );
        }));
    }

    public static void BindCallbacks(IComponentHook hook)
    {
        // Both the config and the steps cell are taken once here, so whether the user callback
        // exists is fixed for the life of this hook.
        var config = Hooks.GeneralConfigValue(hook).GetValue(AdaptiveToken.Top);

        var steps = ((IStoreManager)ShareHooks.GetShareStore(hook)).CreateCVal<Steps>("smart-booker-Steps", Steps.DefaultValue);

        // Every callback registered below is collected here and handed to the hook at the end,
        // which ties their lifetime to the hook. Calling this method twice for one hook registers
        // each callback twice.
        var disposes = new List<IDisposable>();

        if (config.requireSelectUser)
        {
            disposes.Add(DslAdaptive.Extensions.AddLazyCallback(
                AValModule.map(FuncConvert.FromFunc<Steps, Step<string, string>>(x => x.user), steps),
                FuncConvert.FromAction<Step<string, string>>(step =>
                {
                    // Sounds are played for the incoming step before any resolution, so only a
                    // step that arrives Ready plays the accepted sound here.
                    serverHandle(hook, step);

                    // state transition
                    transact(FuncConvert.FromAction(() =>
                    {
                        var current = steps.Value;

                        Step<string, string> userStep;
                        if (step is Step<string, string>.PreReady preReady)
                        {
                            var value = preReady.Item1;

                            // Users count as available while Loaded or Reloading. In any other
                            // loading state the list is empty, so every lookup fails and the step
                            // returns to Editing.
                            var usersState = Hooks_AppBasic.AppUsersHook(hook, null).GetValue(AdaptiveToken.Top);
                            FSharpOption<FSharpList<AppUser>> maybeAppUsers = usersState switch
                            {
                                LoadingState<FSharpList<AppUser>>.Loaded loaded => FSharpOption<FSharpList<AppUser>>.Some(loaded.Item),
                                LoadingState<FSharpList<AppUser>>.Reloading reloading => FSharpOption<FSharpList<AppUser>>.Some(reloading.Item),
                                _ => null
                            };

                            var users = maybeAppUsers != null ? maybeAppUsers.Value : FSharpList<AppUser>.Empty;

                            FSharpOption<AppUser> res = null;
                            // An exact case-insensitive name match wins first. Only without one is
                            // the text tried as a unique prefix. Empty input skips both lookups
                            // and is denied.
                            if (!string.IsNullOrEmpty(value))
                            {
                                res = SeqModule.TryFind(FuncConvert.FromFunc<AppUser, bool>(u => u.Name.Equals(value, StringComparison.OrdinalIgnoreCase)), users);
                                if (res == null)
                                {
                                    res = FindUniqueUser(value, users);
                                }
                            }

                            if (res != null)
                            {
                                // The Ready step stores the matched user's full name.
                                userStep = Step<string, string>.NewReady(res.Value.Name, res.Value.Name, Random.Shared.Next());
                            }
                            else
                            {
                                // On no match the denied sound plays, and the user keeps their
                                // typed text in a fresh Editing step to correct it.
                                NotifyMessage(hook);
                                userStep = Step<string, string>.NewEditing(value, Random.Shared.Next());
                            }
                        }
                        else
                        {
                            userStep = step;
                        }

                        // As with the cost centers, the from step is promoted only when the
                        // incoming user step is Ready; a resolved PreReady promotes it on the
                        // following pass.
                        steps.Value = new Steps(
                            userStep,
                            step is Step<string, string>.Ready
                                ? current.fromCostCenter.Promote()
                                : current.fromCostCenter.UnPromote<CostCenter>(),
                            current.toCostCenter,
                            current.reason,
                            current.command
                        );
                    }));
                })));
        }

        disposes.Add(DslAdaptive.Extensions.AddLazyCallback(
            AValModule.map(FuncConvert.FromFunc<Steps, Step<string, CostCenter>>(x => x.fromCostCenter), steps),
            FuncConvert.FromAction<Step<string, CostCenter>>(step =>
            {
                // Choosing the cost center whose caption is exactly "ifh" (case-sensitive here)
                // fills the rest automatically: to becomes the IFH cost center, reason becomes
                // Ready with value "ifh", and the command opens. The normal sound and resolution
                // are skipped via the early return.
                if (step is Step<string, CostCenter>.Ready ready && string.Equals(ready.Item2.Caption, "ifh"))
                {
                    transact(FuncConvert.FromAction(() =>
                    {
                        var current = steps.Value;

                        steps.Value = new Steps(
                            current.user,
                            current.fromCostCenter,
                            Step<string, CostCenter>.NewReady(Utils.IFHCostCenter.Caption, Utils.IFHCostCenter, Random.Shared.Next()),
                            Step<string, string>.NewReady("", "ifh", Random.Shared.Next()),
                            Step<string, string>.NewEditing("", Random.Shared.Next())
                        );
                    }));
                    return;
                }

                // Every other from step goes through the shared update path, which resolves
                // PreReady text and promotes or unpromotes the to step.
                serverHandle(hook, step);
                UpdateCostCenterStep(hook, steps, step);
            })));

        disposes.Add(DslAdaptive.Extensions.AddLazyCallback(
            AValModule.map(FuncConvert.FromFunc<Steps, Step<string, CostCenter>>(x => x.toCostCenter), steps),
            FuncConvert.FromAction<Step<string, CostCenter>>(step =>
            {
                serverHandle(hook, step);

                // state transition
                transact(FuncConvert.FromAction(() =>
                {
                    var current = steps.Value;

                    // A PreReady to step is resolved against ToCostCenters, which is built from
                    // the currently resolved from cost center. The reason is promoted only when
                    // the incoming to step is Ready.
                    steps.Value = new Steps(
                        current.user,
                        current.fromCostCenter,
                        step is Step<string, CostCenter>.PreReady preReady
                            ? MakeCostCenterStep(hook, preReady.Item1)(ToCostCenters(hook).GetValue(AdaptiveToken.Top))
                            : step,
                        step is Step<string, CostCenter>.Ready
                            ? current.reason.Promote()
                            : current.reason.UnPromote<string>(),
                        current.command
                    );
                }));
            })));

        disposes.Add(DslAdaptive.Extensions.AddLazyCallback(
            AValModule.map(FuncConvert.FromFunc<Steps, Step<string, string>>(x => x.reason), steps),
            FuncConvert.FromAction<Step<string, string>>(step =>
            {
                serverHandle(hook, step);

                transact(FuncConvert.FromAction(() =>
                {
                    var current = steps.Value;

                    // The reason needs no lookup: PreReady text is accepted as both the text and
                    // the value of a Ready step.
                    var reasonStep = step is Step<string, string>.PreReady preReady
                        ? Step<string, string>.NewReady(preReady.Item1, preReady.Item1, Random.Shared.Next())
                        : step;

                    Step<string, string> commandStep;
                    // Only an incoming Ready reason opens the command and starts loading the
                    // transaction's articles; the returned value is discarded. A PreReady reason
                    // leaves the command Disabled on this pass, and the Ready step it produces
                    // opens it on the next.
                    if (step is Step<string, string>.Ready)
                    {
                        _ = Hooks_Article.setTransactionArticleFromDB(hook);
                        commandStep = Step<string, string>.NewEditing(current.command.Value1, Random.Shared.Next());
                    }
                    else
                    {
                        // Any other reason state disables the command but keeps its typed text.
                        commandStep = Step<string, string>.NewDisabled(current.command.Value1);
                    }

                    steps.Value = new Steps(
                        current.user,
                        current.fromCostCenter,
                        current.toCostCenter,
                        reasonStep,
                        commandStep
                    );
                }));
            })));

        // This callback watches the whole Steps value, not one step, and runs on every change. It
        // acts only while both cost centers are Ready; otherwise the selected transaction is left
        // as it is.
        disposes.Add(EvaluationCallbackExtensions.AddCallback(
            (IAdaptiveValue<Steps>)steps,
            FuncConvert.FromAction<Steps>(current =>
            {
                if (current.fromCostCenter is Step<string, CostCenter>.Ready fromReady
                    && current.toCostCenter is Step<string, CostCenter>.Ready toReady)
                {
                    var fromCostCenter = fromReady.Item2;
                    var toCostCenter = toReady.Item2;

                    // Transactions count while Loaded or Reloading; in any other state the list is
                    // empty and no transaction can match.
                    var loaded = AValModule.map(
                        FuncConvert.FromFunc<LoadingState<FSharpList<RoleActionAccountDetail>>, FSharpOption<FSharpList<RoleActionAccountDetail>>>(state => state switch
                        {
                            LoadingState<FSharpList<RoleActionAccountDetail>>.Loaded l => FSharpOption<FSharpList<RoleActionAccountDetail>>.Some(l.Item),
                            LoadingState<FSharpList<RoleActionAccountDetail>>.Reloading r => FSharpOption<FSharpList<RoleActionAccountDetail>>.Some(r.Item),
                            _ => null
                        }),
                        (IAdaptiveValue<LoadingState<FSharpList<RoleActionAccountDetail>>>)Hooks.LoadTransactions(hook, null)
                    ).GetValue(AdaptiveToken.Top);

                    var transactions = loaded != null ? loaded.Value : FSharpList<RoleActionAccountDetail>.Empty;

                    // The first transaction whose account numbers equal the resolved from and to
                    // numbers is taken. With no match, None is written, clearing an earlier
                    // selection.
                    var hasFound = ListModule.TryFind(
                        FuncConvert.FromFunc<RoleActionAccountDetail, bool>(t =>
                            t.accountFrom.Nr == fromCostCenter.Nr &&
                            t.accountTo.Nr == toCostCenter.Nr
                        ),
                        transactions);

                    var selected = Stores.SelectedTransactionStore(hook);
                    transact(FuncConvert.FromAction(() => selected.Value = hasFound));
                }
            })));

        // The hook disposes the callbacks along with itself, which stops further step handling.
        hook.AddDisposes(disposes);
    }
}
