/*
 * Builds the smart booker's derived adaptive values, validation and timers on top of the config
 * hooks. Each closure is an FSharpFunc subclass that captures the hook and earlier values as
 * fields; map and bind chains turn LoadingState values (general and user config, drafts, tool
 * requests, sites, cost centres, users, role-action transactions) into plain values or (value,
 * isLoading) pairs, falling back to defaults or empty lists before data arrives. Site validation
 * checks every configured cost centre against the loaded list and shows an error dialog once,
 * after every source has finished loading. A one-second timer counts ticks in the share-store cell
 * "smart-booker-TimeoutCount" and logs out past the configured timeout, a three-second timer
 * reloads drafts and tool requests, and any change of the "smart-booker-Steps" cell resets the
 * count. StartTimeoutTimer reads the general config once when called, so the timeout known at that
 * moment decides whether the timer starts at all.
 */
using System;
using System.Globalization;
using System.Text;
using System.Threading.Tasks;
using System.Timers;
using System.Web;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.OData.Query.DslCE;
using Fun.Result;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Client.Components;
using LanriNor.Share;
using LanriNor.Share.Account;
using LanriNor.Share.Logistics;
using LanriNor.Share.LogisticsTransaction;

namespace LanriNor.Client.Logistics.SmartBooker;
using CostCenter = LanriNor.Share.Logistics.CostCenter; // the folder namespace Logistics.CostCenter hides the record

[AutoOpen]
public static partial class Hooks
{
    /// <summary>
    /// The onFinished callback LoadGeneralConfig uses when the caller passes none; it ignores the
    /// loaded option, whether it holds a config or not.
    /// </summary>
    internal sealed class NoOpCallback : FSharpFunc<FSharpOption<GeneralConfig>, Unit>
    {
        /// <summary>
        /// One shared instance is enough because the callback holds no state.
        /// </summary>
        internal static readonly NoOpCallback Instance = new NoOpCallback();

        internal NoOpCallback()
        {
        }

        public override Unit Invoke(FSharpOption<GeneralConfig> config)
        {
            return null;
        }
    }

    /// <summary>
    /// Collapses a general-config loading state to a usable config, so readers such as the timeout
    /// check and the sound lookup always get a value, even before the first load ends.
    /// </summary>
    internal sealed class GeneralConfigOrDefault : FSharpFunc<LoadingState<GeneralConfig>, GeneralConfig>
    {
        internal static readonly GeneralConfigOrDefault Instance = new GeneralConfigOrDefault();

        internal GeneralConfigOrDefault()
        {
        }

        public override GeneralConfig Invoke(LoadingState<GeneralConfig> state)
        {
            if (state is LoadingState<GeneralConfig>.Reloading reloading)
            {
                return reloading.Item;
            }
            if (state is LoadingState<GeneralConfig>.Loaded loaded)
            {
                return loaded.Item;
            }
            // NotStartYet and Loading both end here, so a caller cannot tell the defaults from a
            // saved config that happens to match them.
            return GeneralConfig.DefaultValue;
        }
    }

    /// <summary>
    /// Used by AudioListValue, which feeds AudioPlaybackHandler; until the uploaded sounds arrive
    /// the list is empty, so only the built-in Success and Error entries can match.
    /// </summary>
    internal sealed class AudioListOrEmpty : FSharpFunc<LoadingState<FSharpList<Audio>>, FSharpList<Audio>>
    {
        internal static readonly AudioListOrEmpty Instance = new AudioListOrEmpty();

        internal AudioListOrEmpty()
        {
        }

        public override FSharpList<Audio> Invoke(LoadingState<FSharpList<Audio>> state)
        {
            if (state is LoadingState<FSharpList<Audio>>.Reloading reloading)
            {
                return reloading.Item;
            }
            if (state is LoadingState<FSharpList<Audio>>.Loaded loaded)
            {
                return loaded.Item;
            }
            // NotStartYet and Loading both give the empty list.
            return FSharpList<Audio>.Empty;
        }
    }

    /// <summary>
    /// Projects an audio to its name, the same field AudioTypeMatcher compares with the configured
    /// sound.
    /// </summary>
    internal sealed class AudioFileNameSelector : FSharpFunc<Audio, string>
    {
        internal static readonly AudioFileNameSelector Instance = new AudioFileNameSelector();

        internal AudioFileNameSelector()
        {
        }

        public override string Invoke(Audio audio)
        {
            return audio.name;
        }
    }

    /// <summary>
    /// Used by StringListValue for the pending reasons; any state without an item gives the empty
    /// list.
    /// </summary>
    internal sealed class StringListOrEmpty : FSharpFunc<LoadingState<FSharpList<string>>, FSharpList<string>>
    {
        internal static readonly StringListOrEmpty Instance = new StringListOrEmpty();

        internal StringListOrEmpty()
        {
        }

        public override FSharpList<string> Invoke(LoadingState<FSharpList<string>> state)
        {
            if (state is LoadingState<FSharpList<string>>.Reloading reloading)
            {
                return reloading.Item;
            }
            if (state is LoadingState<FSharpList<string>>.Loaded loaded)
            {
                return loaded.Item;
            }
            return FSharpList<string>.Empty;
        }
    }

    /// <summary>
    /// Comparison for ListModule.SortWith in DraftsLoadingFlagMapper; SortWith is a stable sort and
    /// only Id is read here, so tool requests with equal ids keep the order the server sent them
    /// in.
    /// </summary>
    internal sealed class SequenceConfigIdComparer : OptimizedClosures.FSharpFunc<SequenceConfig<SimpleDraft>, SequenceConfig<SimpleDraft>, int>
    {
        internal static readonly SequenceConfigIdComparer Instance = new SequenceConfigIdComparer();

        internal SequenceConfigIdComparer()
        {
        }

        public override int Invoke(SequenceConfig<SimpleDraft> a, SequenceConfig<SimpleDraft> b)
        {
            int idB = b.Id;
            int idA = a.Id;
            // Yields 1 when b has the larger id, -1 when a does, and 0 when equal, so sorting with
            // it orders by id descending; for ids 3 and 7 it returns 1, placing 7 first.
            return (idB > idA ? 1 : 0) - (idB < idA ? 1 : 0);
        }
    }

    internal sealed partial class DraftsLoadingFlagMapper : FSharpFunc<Tuple<FSharpList<SequenceConfig<SimpleDraft>>, bool>, Tuple<FSharpList<Draft>, bool>>
    {
        /// <summary>
        /// The user's own drafts, taken from the outer MyDrafts value when DraftsLoadingMapper
        /// builds this mapper; a new mapper with new fields is built each time that value changes.
        /// </summary>
        public FSharpList<SimpleDraft> myDrafts;

        /// <summary>
        /// The own drafts' loading flag, OR-ed with the tool requests' flag in Invoke.
        /// </summary>
        public bool isLoadingMyDrafts;

        internal DraftsLoadingFlagMapper(FSharpList<SimpleDraft> myDrafts, bool isLoadingMyDrafts)
        {
            this.myDrafts = myDrafts;
            this.isLoadingMyDrafts = isLoadingMyDrafts;
        }

        /// <summary>
        /// The user's own drafts first, then the tool requests newest first (by id); loading while
        /// either list loads.
        /// </summary>
        public override Tuple<FSharpList<Draft>, bool> Invoke(Tuple<FSharpList<SequenceConfig<SimpleDraft>>, bool> toolRequests)
        {
            // Each own draft is wrapped as Draft.MyDraft and keeps its place in the saved list, so
            // the oldest parked draft stays first.
            FSharpList<Draft> mine = ListModule.Map(FuncConvert.FromFunc<SimpleDraft, Draft>(Draft.NewMyDraft), myDrafts);
            // For tool-request ids 2, 9 and 5 the sorted list is 9, 5, 2, each wrapped as
            // Draft.ToolRequest with its SequenceConfig, which keeps the id that DeleteDraft needs
            // later.
            FSharpList<Draft> requests = ListModule.Map(FuncConvert.FromFunc<SequenceConfig<SimpleDraft>, Draft>(Draft.NewToolRequest), ListModule.SortWith(SequenceConfigIdComparer.Instance, toolRequests.Item1));
            // With two own drafts and three requests the result has five entries, the own drafts
            // at indices 0 and 1; the flag is true if either source is loading or reloading.
            return new Tuple<FSharpList<Draft>, bool>(ListModule.Append(mine, requests), isLoadingMyDrafts || toolRequests.Item2);
        }
    }

    /// <summary>
    /// Turns the tool-request loading state into a (list, isLoading) pair, so the combined drafts
    /// can show the last list together with a spinner.
    /// </summary>
    internal sealed class SequenceConfigOrDefault : FSharpFunc<LoadingState<FSharpList<SequenceConfig<SimpleDraft>>>, Tuple<FSharpList<SequenceConfig<SimpleDraft>>, bool>>
    {
        /// <summary>
        /// The list reported before anything has loaded; DraftsLoadingMapper passes an empty list.
        /// </summary>
        public FSharpList<SequenceConfig<SimpleDraft>> defaultValue;

        internal SequenceConfigOrDefault(FSharpList<SequenceConfig<SimpleDraft>> defaultValue)
        {
            this.defaultValue = defaultValue;
        }

        public override Tuple<FSharpList<SequenceConfig<SimpleDraft>>, bool> Invoke(LoadingState<FSharpList<SequenceConfig<SimpleDraft>>> state)
        {
            if (state is LoadingState<FSharpList<SequenceConfig<SimpleDraft>>>.Loaded loaded)
            {
                // Loaded reports false, so the flag turns off as soon as the reload has finished.
                return new Tuple<FSharpList<SequenceConfig<SimpleDraft>>, bool>(loaded.Item, false);
            }
            if (state is LoadingState<FSharpList<SequenceConfig<SimpleDraft>>>.Reloading reloading)
            {
                return new Tuple<FSharpList<SequenceConfig<SimpleDraft>>, bool>(reloading.Item, true);
            }
            // Before any load, the supplied default is returned and the flag reflects whether
            // loading has started; Reloading keeps the previous list and reports true.
            return new Tuple<FSharpList<SequenceConfig<SimpleDraft>>, bool>(defaultValue, state.IsLoading);
        }
    }

    /// <summary>
    /// Outer step of DraftsWithLoadingFlag: for each (own drafts, isLoading) pair it builds a new
    /// mapped value over the tool requests, so a change in either source recomputes the combined
    /// list.
    /// </summary>
    internal sealed class DraftsLoadingMapper : FSharpFunc<Tuple<FSharpList<SimpleDraft>, bool>, IAdaptiveValue<Tuple<FSharpList<Draft>, bool>>>
    {
        public IComponentHook hook;

        internal DraftsLoadingMapper(IComponentHook hook)
        {
            this.hook = hook;
        }

        public override IAdaptiveValue<Tuple<FSharpList<Draft>, bool>> Invoke(Tuple<FSharpList<SimpleDraft>, bool> drafts)
        {
            // The own drafts and their flag are captured here, because the inner map only gets the
            // tool-request pair.
            DraftsLoadingFlagMapper mapper = new DraftsLoadingFlagMapper(drafts.Item1, drafts.Item2);
            FSharpList<SequenceConfig<SimpleDraft>> empty = FSharpList<SequenceConfig<SimpleDraft>>.Empty;
            // ToolRequests is called each time the own drafts change, with reload left out, so the
            // bind re-subscribes to the tool requests rather than asking for a new load.
            return AValModule.map<Tuple<FSharpList<SequenceConfig<SimpleDraft>>, bool>, Tuple<FSharpList<Draft>, bool>>(mapper, AValModule.map<LoadingState<FSharpList<SequenceConfig<SimpleDraft>>>, Tuple<FSharpList<SequenceConfig<SimpleDraft>>, bool>>(new SequenceConfigOrDefault(empty), ToolRequests(hook, null)));
        }
    }

    /// <summary>
    /// Same (list, isLoading) shape as SequenceConfigOrDefault, for the user's own drafts from
    /// MyDrafts.
    /// </summary>
    internal sealed class SimpleDraftsOrDefault : FSharpFunc<LoadingState<FSharpList<SimpleDraft>>, Tuple<FSharpList<SimpleDraft>, bool>>
    {
        public FSharpList<SimpleDraft> defaultValue;

        internal SimpleDraftsOrDefault(FSharpList<SimpleDraft> defaultValue)
        {
            this.defaultValue = defaultValue;
        }

        public override Tuple<FSharpList<SimpleDraft>, bool> Invoke(LoadingState<FSharpList<SimpleDraft>> state)
        {
            if (state is LoadingState<FSharpList<SimpleDraft>>.Loaded loaded)
            {
                return new Tuple<FSharpList<SimpleDraft>, bool>(loaded.Item, false);
            }
            if (state is LoadingState<FSharpList<SimpleDraft>>.Reloading reloading)
            {
                return new Tuple<FSharpList<SimpleDraft>, bool>(reloading.Item, true);
            }
            // Before any load the supplied default, an empty list from DraftsWithLoadingFlag,
            // stands in, with the flag taken from IsLoading.
            return new Tuple<FSharpList<SimpleDraft>, bool>(defaultValue, state.IsLoading);
        }
    }

    /// <summary>
    /// Matches only the ToolRequest case of Draft; every MyDraft entry gives false.
    /// </summary>
    internal sealed class IsToolRequestDraft : FSharpFunc<Draft, bool>
    {
        internal static readonly IsToolRequestDraft Instance = new IsToolRequestDraft();

        internal IsToolRequestDraft()
        {
        }

        public override bool Invoke(Draft draft)
        {
            if (draft is Draft.ToolRequest)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Lifts a per-draft predicate to a whole list with Exists; an empty list gives false.
    /// </summary>
    internal sealed class AnyDraftMatches : FSharpFunc<FSharpList<Draft>, bool>
    {
        public FSharpFunc<Draft, bool> predicate;

        internal AnyDraftMatches(FSharpFunc<Draft, bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool Invoke(FSharpList<Draft> list)
        {
            // Exists stops at the first match, so with a tool request at the front of the list the
            // rest is not checked.
            return ListModule.Exists<Draft>(predicate, list);
        }
    }

    /// <summary>
    /// Reads only the list of the (drafts, isLoading) pair; while tool requests load, the empty
    /// default stands in and HasToolRequestDraft reports false.
    /// </summary>
    internal sealed class DraftsPredicateOnTuple : FSharpFunc<Tuple<FSharpList<Draft>, bool>, bool>
    {
        public FSharpFunc<FSharpList<Draft>, bool> predicate;

        internal DraftsPredicateOnTuple(FSharpFunc<FSharpList<Draft>, bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool Invoke(Tuple<FSharpList<Draft>, bool> drafts)
        {
            return predicate.Invoke(drafts.Item1);
        }
    }

    /// <summary>
    /// Checks a personal draft against the draft in SelectedDraftStore, read at the moment of the
    /// call, not when the predicate was built.
    /// </summary>
    internal sealed class IsDraftChanged : FSharpFunc<SimpleDraft, bool>
    {
        public IComponentHook hook;

        internal IsDraftChanged(IComponentHook hook)
        {
            this.hook = hook;
        }

        public override bool Invoke(SimpleDraft simpleDraft)
        {
            // The draft is wrapped as MyDraft, so a selected tool request with the same content
            // still counts as different.
            Draft draft = Draft.NewMyDraft(simpleDraft);
            FSharpOption<Draft> value = FSharpOption<Draft>.Some(draft);
            // Uses structural equality on the options, so two equal records compare equal even
            // when they are separate objects.
            FSharpOption<Draft> selected = Stores.SelectedDraftStore(hook).Value;
            // True when the draft, wrapped as a personal draft, differs from the currently
            // selected one, including when nothing is selected.
            return !LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<Draft>>(value, selected);
        }
    }

    /// <summary>
    /// Gives the saved user settings, or UserConfig.DefaultValue until they load, the same default
    /// LoadUserConfig passes to UseUserConfig.
    /// </summary>
    internal sealed class UserConfigOrDefault : FSharpFunc<LoadingState<UserConfig>, UserConfig>
    {
        internal static readonly UserConfigOrDefault Instance = new UserConfigOrDefault();

        internal UserConfigOrDefault()
        {
        }

        public override UserConfig Invoke(LoadingState<UserConfig> state)
        {
            if (state is LoadingState<UserConfig>.Reloading reloading)
            {
                return reloading.Item;
            }
            if (state is LoadingState<UserConfig>.Loaded loaded)
            {
                return loaded.Item;
            }
            return UserConfig.DefaultValue;
        }
    }

    /// <summary>
    /// Passes a string to the wrapped one-argument function; with StringCurriedWrapper it lets
    /// InvokeFast apply two arguments to the curried printf function.
    /// </summary>
    internal sealed class StringFunctionWrapper : FSharpFunc<string, string>
    {
        public FSharpFunc<string, string> Inner;

        internal StringFunctionWrapper(FSharpFunc<string, string> inner)
        {
            Inner = inner;
        }

        public override string Invoke(string value)
        {
            return Inner.Invoke(value);
        }
    }

    /// <summary>
    /// Applies the first argument of the curried formatter and wraps the function it returns, so
    /// the second argument reaches the same formatter.
    /// </summary>
    internal sealed class StringCurriedWrapper : FSharpFunc<string, FSharpFunc<string, string>>
    {
        public FSharpFunc<string, FSharpFunc<string, string>> Outer;

        internal StringCurriedWrapper(FSharpFunc<string, FSharpFunc<string, string>> outer)
        {
            Outer = outer;
        }

        public override FSharpFunc<string, string> Invoke(string value)
        {
            // The first string is applied here; for RoleUserIdFilter that is the field name
            // "UserRoleId".
            FSharpFunc<string, string> inner = Outer.Invoke(value);
            return new StringFunctionWrapper(inner);
        }
    }

    /// <summary>
    /// Builds one OData comparison for a role; OrFilterBuilderHolder calls it once per role of the
    /// current user.
    /// </summary>
    internal sealed class RoleUserIdFilter : FSharpFunc<Role, string>
    {
        internal static readonly RoleUserIdFilter Instance = new RoleUserIdFilter();

        internal RoleUserIdFilter()
        {
        }

        public override string Invoke(Role role)
        {
            int userRoleId = role.UserRoleId;
            // "%s eq %s" yields a function that takes two strings and returns the formatted text.
            FSharpFunc<string, FSharpFunc<string, string>> format = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<string, string>>>(new PrintfFormat<FSharpFunc<string, FSharpFunc<string, string>>, Unit, string, string, Tuple<string, string>>("%s eq %s"));
            // The role id is formatted with the invariant culture and URL-encoded before it goes
            // into the filter; for role 12 this yields "UserRoleId eq 12".
            return FSharpFunc<string, string>.InvokeFast<string>(new StringCurriedWrapper(format), "UserRoleId", HttpUtility.UrlEncode(userRoleId.ToString(CultureInfo.InvariantCulture)));
        }
    }

    internal sealed partial class OrFilterBuilderHolder
    {
        /// <summary>
        /// The hook through which the share store, and from it the current user, is reached when
        /// the filter text is built.
        /// </summary>
        public IComponentHook hook;

        /// <summary>
        /// Supplies the operator text put between the role clauses.
        /// </summary>
        public ODataOrFilterBuilder<object> OrFilterBuilder;

        public OrFilterBuilderHolder(IComponentHook hook, ODataOrFilterBuilder<object> orFilterBuilder)
        {
            this.hook = hook;
            OrFilterBuilder = orFilterBuilder;
        }

        /// <summary>"UserRoleId eq N" for each of the signed-in user's roles, joined by or.</summary>
        internal StringBuilder Invoke(StringBuilder sb)
        {
            // Roles are read when this runs, which happens inside ToQuery, so the filter reflects
            // the user signed in when the transactions are fetched.
            FSharpList<Role> roles = LanriNor.Client.Components.Stores.GetCurrentUser(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Roles;
            // The operator goes only between clauses: roles 1 and 2 give "UserRoleId eq 1", the
            // operator, then "UserRoleId eq 2"; with no roles the builder is returned unchanged.
            bool first = true;
            foreach (Role role in roles)
            {
                if (!first)
                    sb.Append(OrFilterBuilder.Operator);
                sb.Append(RoleUserIdFilter.Instance.Invoke(role));
                first = false;
            }
            return sb;
        }
    }

    /// <summary>
    /// Builds the whole transaction filter: the action-type exclusions, then the role clauses of
    /// the current user as one bracketed or-group.
    /// </summary>
    internal sealed class AndFilterBuilderHolder
    {
        /// <summary>
        /// Handed on to OrFilterBuilderHolder, which needs it to reach the current user.
        /// </summary>
        public IComponentHook hook;

        /// <summary>
        /// Provides the NE calls and the operator placed before the or-group.
        /// </summary>
        public ODataAndFilterBuilder<object> AndFilterBuilder;

        public AndFilterBuilderHolder(IComponentHook hook, ODataAndFilterBuilder<object> andFilterBuilder)
        {
            this.hook = hook;
            AndFilterBuilder = andFilterBuilder;
        }

        internal StringBuilder Invoke(StringBuilder sb)
        {
            // Excludes action types 3, 4, 7 and 8 by chaining four not-equal conditions joined
            // with the and-operator.
            Fun.OData.Query.DslCE.Internal.FilterCombinator combinator = AndFilterBuilder.NE(AndFilterBuilder.NE(AndFilterBuilder.NE(AndFilterBuilder.NE(Fun.OData.Query.DslCE.Internal.emptyFilterCombinator, "ActionTypeNr", 3), "ActionTypeNr", 4), "ActionTypeNr", 7), "ActionTypeNr", 8);
            // A new or-builder per call; its operator joins the role clauses.
            ODataOrFilterBuilder<object> orBuilder = new ODataOrFilterBuilder<object>();
            Fun.OData.Query.DslCE.Internal.FilterCombinator orCombinator = new Fun.OData.Query.DslCE.Internal.FilterCombinator(new OrFilterBuilderHolder(hook, orBuilder).Invoke);
            // The or-group is built as its own filter context, so ToQuery gives its text without a
            // leading operator and it can be bracketed below.
            ODataFilterContext<object> orContext = new ODataFilterContext<object>(orBuilder.Operator, orCombinator);
            // The exclusions are written to the given builder first, so they always come before
            // the role group.
            StringBuilder result = combinator.Invoke(sb);
            // Empty when the user has no roles, because OrFilterBuilderHolder then writes nothing.
            string orQuery = orContext.ToQuery();
            // The or-group is appended in parentheses only when it produced text, so an empty
            // or-group adds no dangling operator or empty brackets.
            if (string.IsNullOrEmpty(orQuery))
            {
                return result;
            }
            // The result is the exclusions, the and-operator and "(" + the role clauses + ")", so
            // a rule must pass the exclusions and match at least one role.
            return result.Append(AndFilterBuilder.Operator).Append("(").Append(orQuery).Append(")");
        }
    }

    /// <summary>
    /// Composes ToLoadingState and ToLoadingStateList: a failed request becomes NotStartYet, a
    /// success becomes Loaded with the OData Value list.
    /// </summary>
    internal sealed class ODataResultToLoadingState : FSharpFunc<FSharpResult<AppHttpClientExtensions.ODataResult<RoleActionAccountDetail>, AppHttpClientExtensions.HttpError>, LoadingState<FSharpList<RoleActionAccountDetail>>>
    {
        internal static readonly ODataResultToLoadingState Instance = new ODataResultToLoadingState();

        internal ODataResultToLoadingState()
        {
        }

        public override LoadingState<FSharpList<RoleActionAccountDetail>> Invoke(FSharpResult<AppHttpClientExtensions.ODataResult<RoleActionAccountDetail>, AppHttpClientExtensions.HttpError> result)
        {
            return ToLoadingStateList(ToLoadingState(result));
        }
    }

    internal sealed partial class LogisticsTransactionsFetcher : FSharpFunc<LogisticsApi, Task<LoadingState<FSharpList<RoleActionAccountDetail>>>>
    {
        /// <summary>
        /// Needed inside the filter builders to reach the current user's roles.
        /// </summary>
        public IComponentHook hook;

        internal LogisticsTransactionsFetcher(IComponentHook hook)
        {
            this.hook = hook;
        }

        /// <summary>
        /// The booking rules of the user's roles with their action type and cost centres, leaving
        /// out the order and delivery kinds (3, 4, 7, 8) the smart booker does not book.
        /// </summary>
        public override async Task<LoadingState<FSharpList<RoleActionAccountDetail>>> Invoke(LogisticsApi api)
        {
            // As a filter context, so the leading "and" of the first clause is dropped.
            var andBuilder = new ODataAndFilterBuilder<object>();
            // The filter text is built anew on each fetch, so it uses the roles of the user at
            // that moment.
            string filter = new ODataFilterContext<object>(andBuilder.Operator, new Fun.OData.Query.DslCE.Internal.FilterCombinator(new AndFilterBuilderHolder(hook, andBuilder).Invoke)).ToQuery();
            // Two query parts: the filter and an expand of the action type and both account
            // navigations, each with no nested query options.
            FSharpList<Fun.OData.Query.Query> queries = ListModule.OfArray(new[]
            {
                Fun.OData.Query.Query.NewFilter(filter),
                Fun.OData.Query.Query.NewExpandEx(ListModule.OfArray(new[]
                {
                    Tuple.Create("ActionTypeNrNavigation", FSharpList<Fun.OData.Query.Query>.Empty),
                    Tuple.Create("AccountNrFromNavigation", FSharpList<Fun.OData.Query.Query>.Empty),
                    Tuple.Create("AccountNrToNavigation", FSharpList<Fun.OData.Query.Query>.Empty),
                })),
            });
            // Awaits the API call; its result is an FSharpResult, so an HTTP failure comes back as
            // an Error value rather than as a thrown exception.
            var result = await api.GetRoleActionAccounts<RoleActionAccountDetail>(FSharpOption<FSharpList<Fun.OData.Query.Query>>.Some(queries), FSharpOption<bool>.Some(true), null);
            // An Error result becomes NotStartYet here, so TransactionsValue then yields an empty
            // list.
            return ODataResultToLoadingState.Instance.Invoke(result);
        }
    }

    /// <summary>
    /// Gives the transactions or an empty list; used by TransactionsValue.
    /// </summary>
    internal sealed class TransactionsOrEmpty : FSharpFunc<LoadingState<FSharpList<RoleActionAccountDetail>>, FSharpList<RoleActionAccountDetail>>
    {
        internal static readonly TransactionsOrEmpty Instance = new TransactionsOrEmpty();

        internal TransactionsOrEmpty()
        {
        }

        public override FSharpList<RoleActionAccountDetail> Invoke(LoadingState<FSharpList<RoleActionAccountDetail>> state)
        {
            if (state is LoadingState<FSharpList<RoleActionAccountDetail>>.Reloading reloading)
            {
                return reloading.Item;
            }
            if (state is LoadingState<FSharpList<RoleActionAccountDetail>>.Loaded loaded)
            {
                return loaded.Item;
            }
            return FSharpList<RoleActionAccountDetail>.Empty;
        }
    }

    /// <summary>
    /// Predicate for HasCostCenter; one matcher is built per checked cost centre.
    /// </summary>
    internal sealed class CostCenterMatcher : FSharpFunc<CostCenter, bool>
    {
        /// <summary>
        /// Site the cost centre must belong to.
        /// </summary>
        public int siteNr;

        /// <summary>
        /// Cost-centre number taken from the site configuration.
        /// </summary>
        public int costCenterNr;

        /// <summary>
        /// Required account type, compared as its int value with AccountTypeNr.
        /// </summary>
        public CostCenterTypes costCenterType;

        internal CostCenterMatcher(int siteNr, int costCenterNr, CostCenterTypes costCenterType)
        {
            this.siteNr = siteNr;
            this.costCenterNr = costCenterNr;
            this.costCenterType = costCenterType;
        }

        public override bool Invoke(CostCenter costCenter)
        {
            // A cost center matches only when site, account type and number all agree; a number
            // valid at another site or under another type does not count.
            if (costCenter.SiteNr == siteNr && costCenter.AccountTypeNr == (int)costCenterType)
            {
                return costCenter.Nr == costCenterNr;
            }
            return false;
        }
    }

    /// <summary>
    /// Checks the IFH cost centre of a site: it compares site and number only, so any account type
    /// passes.
    /// </summary>
    internal sealed class SiteCostCenterMatcher : FSharpFunc<CostCenter, bool>
    {
        public SiteCostCenterConfig data;

        internal SiteCostCenterMatcher(SiteCostCenterConfig data)
        {
            this.data = data;
        }

        public override bool Invoke(CostCenter costCenter)
        {
            // A matching number at another site is ignored.
            if (costCenter.SiteNr == data.siteNr)
            {
                return costCenter.Nr == data.costCenterIfh;
            }
            return false;
        }
    }

    /// <summary>
    /// Negates IsSiteCostCenterValid, so Exists in MissingCostCenterPredicate stops at the first
    /// site with a faulty setup.
    /// </summary>
    internal sealed class SiteCostCenterInvalidPredicate : FSharpFunc<SiteCostCenterConfig, bool>
    {
        public IComponentHook hook;

        public FSharpList<CostCenter> costCenters;

        internal SiteCostCenterInvalidPredicate(IComponentHook hook, FSharpList<CostCenter> costCenters)
        {
            this.hook = hook;
            this.costCenters = costCenters;
        }

        public override bool Invoke(SiteCostCenterConfig config)
        {
            return !IsSiteCostCenterValid(hook, costCenters, config);
        }
    }

    /// <summary>
    /// Finds the configuration entry for one site by site number.
    /// </summary>
    internal sealed class SiteCostCenterSiteMatcher : FSharpFunc<SiteCostCenterConfig, bool>
    {
        public SiteBrief site;

        internal SiteCostCenterSiteMatcher(SiteBrief site)
        {
            this.site = site;
        }

        public override bool Invoke(SiteCostCenterConfig config)
        {
            return config.siteNr == site.Nr;
        }
    }

    /// <summary>
    /// Gives each loaded site a configuration, so every site is checked, also one never configured.
    /// </summary>
    internal sealed class SiteCostCenterLookup : FSharpFunc<SiteBrief, SiteCostCenterConfig>
    {
        public GeneralConfig generalConfig;

        internal SiteCostCenterLookup(GeneralConfig generalConfig)
        {
            this.generalConfig = generalConfig;
        }

        public override SiteCostCenterConfig Invoke(SiteBrief site)
        {
            // TryFind returns the first entry with the site's number; a later duplicate entry for
            // the same site is never checked.
            FSharpOption<SiteCostCenterConfig> siteConfig = SeqModule.TryFind<SiteCostCenterConfig>(new SiteCostCenterSiteMatcher(site), generalConfig.siteCostCenterConfigs);
            if (siteConfig == null)
            {
                // A site without its own configuration gets -1 for every cost-center number and no
                // IFH flag, so it fails validation unless a cost center numbered -1 exists for
                // that site with the right type.
                return new SiteCostCenterConfig(site.Nr, -1, -1, -1, -1, -1, -1, null, -1);
            }
            // The stored configuration is used unchanged, including an enableIfh of None, which
            // IsSiteCostCenterValid reads as false.
            return siteConfig.Value;
        }
    }

    /// <summary>
    /// Last step of HasSites; it is rebuilt with the current sites and cost centres each time
    /// either changes and then follows the general config.
    /// </summary>
    internal sealed class MissingCostCenterPredicate : FSharpFunc<GeneralConfig, bool>
    {
        public IComponentHook hook;

        public FSharpList<SiteBrief> sites;

        public FSharpList<CostCenter> costCenters;

        internal MissingCostCenterPredicate(IComponentHook hook, FSharpList<SiteBrief> sites, FSharpList<CostCenter> costCenters)
        {
            this.hook = hook;
            this.sites = sites;
            this.costCenters = costCenters;
        }

        /// <summary>
        /// Each site is mapped to its configuration lazily, so checking ends at the first invalid
        /// site.
        /// </summary>
        public override bool Invoke(GeneralConfig generalConfig)
        {
            // Returns true only when no site has an invalid cost-center setup; an empty site list
            // therefore counts as valid.
            return !SeqModule.Exists<SiteCostCenterConfig>(new SiteCostCenterInvalidPredicate(hook, costCenters), SeqModule.Map<SiteBrief, SiteCostCenterConfig>(new SiteCostCenterLookup(generalConfig), sites));
        }
    }

    /// <summary>
    /// Middle step of HasSites: for each cost-centre list it maps the general config into the
    /// validity flag.
    /// </summary>
    internal sealed class SiteCostCenterCollectionMapper : FSharpFunc<FSharpList<CostCenter>, IAdaptiveValue<bool>>
    {
        public IComponentHook hook;

        public FSharpList<SiteBrief> sites;

        internal SiteCostCenterCollectionMapper(IComponentHook hook, FSharpList<SiteBrief> sites)
        {
            this.hook = hook;
            this.sites = sites;
        }

        /// <summary>
        /// A new predicate is built with the captured sites and this cost-centre list, so all three
        /// inputs reach the check together.
        /// </summary>
        public override IAdaptiveValue<bool> Invoke(FSharpList<CostCenter> costCenters)
        {
            return AValModule.map<GeneralConfig, bool>(new MissingCostCenterPredicate(hook, sites, costCenters), GeneralConfigValue(hook));
        }
    }

    /// <summary>
    /// Pairs the cost centres with a loading flag; CostCentersOrDefault keeps only the list.
    /// </summary>
    internal sealed class CostCentersWithLoadingFlag : FSharpFunc<LoadingState<FSharpList<CostCenter>>, Tuple<FSharpList<CostCenter>, bool>>
    {
        public FSharpList<CostCenter> defaultValue;

        internal CostCentersWithLoadingFlag(FSharpList<CostCenter> defaultValue)
        {
            this.defaultValue = defaultValue;
        }

        public override Tuple<FSharpList<CostCenter>, bool> Invoke(LoadingState<FSharpList<CostCenter>> state)
        {
            if (state is LoadingState<FSharpList<CostCenter>>.Loaded loaded)
            {
                return new Tuple<FSharpList<CostCenter>, bool>(loaded.Item, false);
            }
            if (state is LoadingState<FSharpList<CostCenter>>.Reloading reloading)
            {
                return new Tuple<FSharpList<CostCenter>, bool>(reloading.Item, true);
            }
            // Before any load the empty default stands in, which makes every configured site
            // invalid until the cost centres arrive.
            return new Tuple<FSharpList<CostCenter>, bool>(defaultValue, state.IsLoading);
        }
    }

    /// <summary>
    /// Drops the flag from CostCentersWithLoadingFlag; loading state is tracked on its own by
    /// AreUsersLoaded.
    /// </summary>
    internal sealed class CostCentersOrDefault : FSharpFunc<LoadingState<FSharpList<CostCenter>>, FSharpList<CostCenter>>
    {
        public FSharpFunc<LoadingState<FSharpList<CostCenter>>, Tuple<FSharpList<CostCenter>, bool>> withLoadingFlag;

        internal CostCentersOrDefault(FSharpFunc<LoadingState<FSharpList<CostCenter>>, Tuple<FSharpList<CostCenter>, bool>> withLoadingFlag)
        {
            this.withLoadingFlag = withLoadingFlag;
        }

        public override FSharpList<CostCenter> Invoke(LoadingState<FSharpList<CostCenter>> state)
        {
            return withLoadingFlag.Invoke(state).Item1;
        }
    }

    /// <summary>
    /// First step below HasSites: for each site list it binds the cost centres, so a change of
    /// sites re-subscribes to them.
    /// </summary>
    internal sealed class SitesHaveCostCenters : FSharpFunc<FSharpList<SiteBrief>, IAdaptiveValue<bool>>
    {
        public IComponentHook hook;

        internal SitesHaveCostCenters(IComponentHook hook)
        {
            this.hook = hook;
        }

        public override IAdaptiveValue<bool> Invoke(FSharpList<SiteBrief> sites)
        {
            SiteCostCenterCollectionMapper mapper = new SiteCostCenterCollectionMapper(hook, sites);
            // The cost centres are requested without reload, so the bind follows the current
            // value.
            ChangeableValue<LoadingState<FSharpList<CostCenter>>> costCenters = Hooks_AppBasic.CostCentersHook(hook, null);
            FSharpFunc<LoadingState<FSharpList<CostCenter>>, Tuple<FSharpList<CostCenter>, bool>> withLoadingFlag = new CostCentersWithLoadingFlag(FSharpList<CostCenter>.Empty);
            // The cost centres are bound inside the sites bind, so a new cost-centre list
            // recomputes only the inner part.
            return AValModule.bind<FSharpList<CostCenter>, bool>(mapper, AValModule.map<LoadingState<FSharpList<CostCenter>>, FSharpList<CostCenter>>(new CostCentersOrDefault(withLoadingFlag), costCenters));
        }
    }

    /// <summary>
    /// Same (list, isLoading) shape as the other loading mappers, for the site list.
    /// </summary>
    internal sealed class SitesWithLoadingFlag : FSharpFunc<LoadingState<FSharpList<SiteBrief>>, Tuple<FSharpList<SiteBrief>, bool>>
    {
        public FSharpList<SiteBrief> defaultValue;

        internal SitesWithLoadingFlag(FSharpList<SiteBrief> defaultValue)
        {
            this.defaultValue = defaultValue;
        }

        public override Tuple<FSharpList<SiteBrief>, bool> Invoke(LoadingState<FSharpList<SiteBrief>> state)
        {
            if (state is LoadingState<FSharpList<SiteBrief>>.Loaded loaded)
            {
                return new Tuple<FSharpList<SiteBrief>, bool>(loaded.Item, false);
            }
            if (state is LoadingState<FSharpList<SiteBrief>>.Reloading reloading)
            {
                return new Tuple<FSharpList<SiteBrief>, bool>(reloading.Item, true);
            }
            return new Tuple<FSharpList<SiteBrief>, bool>(defaultValue, state.IsLoading);
        }
    }

    /// <summary>
    /// Keeps only the site list; HasSites does not look at the flag.
    /// </summary>
    internal sealed class SitesOrDefault : FSharpFunc<LoadingState<FSharpList<SiteBrief>>, FSharpList<SiteBrief>>
    {
        public FSharpFunc<LoadingState<FSharpList<SiteBrief>>, Tuple<FSharpList<SiteBrief>, bool>> withLoadingFlag;

        internal SitesOrDefault(FSharpFunc<LoadingState<FSharpList<SiteBrief>>, Tuple<FSharpList<SiteBrief>, bool>> withLoadingFlag)
        {
            this.withLoadingFlag = withLoadingFlag;
        }

        public override FSharpList<SiteBrief> Invoke(LoadingState<FSharpList<SiteBrief>> state)
        {
            return withLoadingFlag.Invoke(state).Item1;
        }
    }

    /// <summary>
    /// Matches a site configuration against the site currently selected in the share store.
    /// </summary>
    internal sealed class StoreSiteMatcher : FSharpFunc<SiteCostCenterConfig, bool>
    {
        public IShareStore store;

        internal StoreSiteMatcher(IShareStore store)
        {
            this.store = store;
        }

        public override bool Invoke(SiteCostCenterConfig config)
        {
            // The store's current site is read each time the predicate runs, not captured when it
            // is built.
            return config.siteNr == LanriNor.Client.Components.Stores.GetCurrentSite(store).Nr;
        }
    }

    /// <summary>
    /// Tells whether the current site has IFH enabled in the general config.
    /// </summary>
    internal sealed class StoreSiteMustFlag : FSharpFunc<GeneralConfig, bool>
    {
        public IShareStore store;

        internal StoreSiteMustFlag(IShareStore store)
        {
            this.store = store;
        }

        public override bool Invoke(GeneralConfig generalConfig)
        {
            // If more than one entry has the current site's number, the first one decides.
            FSharpOption<SiteCostCenterConfig> siteConfig = SeqModule.TryFind<SiteCostCenterConfig>(new StoreSiteMatcher(store), generalConfig.siteCostCenterConfigs);
            // A missing site configuration and a missing enableIfh flag both yield false.
            FSharpOption<bool> enableIfh = siteConfig != null ? siteConfig.Value.enableIfh : null;
            return enableIfh != null && enableIfh.Value;
        }
    }

    /// <summary>
    /// Innermost step of the AreUsersLoaded chain; it carries four flags gathered by the outer
    /// binds and gets the user-config flag as its argument.
    /// </summary>
    internal sealed class AnyLoadingFlag : FSharpFunc<bool, bool>
    {
        public bool isLoadingUsers;

        public bool isLoadingCostCenters;

        public bool isLoadingTransactions;

        public bool isLoadingGenrealConfig;

        internal AnyLoadingFlag(bool isLoadingUsers, bool isLoadingCostCenters, bool isLoadingTransactions, bool isLoadingGenrealConfig)
        {
            this.isLoadingUsers = isLoadingUsers;
            this.isLoadingCostCenters = isLoadingCostCenters;
            this.isLoadingTransactions = isLoadingTransactions;
            this.isLoadingGenrealConfig = isLoadingGenrealConfig;
        }

        /// <summary>
        /// Gives true if any of the five flags is set; e.g. users loaded, cost centres loading and
        /// the rest idle gives true.
        /// </summary>
        public override bool Invoke(bool isLoadingUserConfig)
        {
            if (isLoadingUsers || isLoadingCostCenters || isLoadingTransactions || isLoadingGenrealConfig)
            {
                return true;
            }
            return isLoadingUserConfig;
        }
    }

    /// <summary>
    /// Maps the user-config state to a loading flag for LoadingFlagMapper.
    /// </summary>
    internal sealed class UserConfigIsLoading : FSharpFunc<LoadingState<UserConfig>, bool>
    {
        internal static readonly UserConfigIsLoading Instance = new UserConfigIsLoading();

        internal UserConfigIsLoading()
        {
        }

        public override bool Invoke(LoadingState<UserConfig> state)
        {
            // Reloading counts as loading here, unlike the list mappers, which pass the old list
            // through during a reload.
            return state.IsLoading || state.IsReloading;
        }
    }

    /// <summary>
    /// Fourth step of the chain: it gets the general-config flag and maps the user config, adding
    /// it to the three flags already captured.
    /// </summary>
    internal sealed class LoadingFlagMapper : FSharpFunc<bool, IAdaptiveValue<bool>>
    {
        public IComponentHook hook;

        public bool isLoadingUsers;

        public bool isLoadingCostCenters;

        public bool isLoadingTransactions;

        internal LoadingFlagMapper(IComponentHook hook, bool isLoadingUsers, bool isLoadingCostCenters, bool isLoadingTransactions)
        {
            this.hook = hook;
            this.isLoadingUsers = isLoadingUsers;
            this.isLoadingCostCenters = isLoadingCostCenters;
            this.isLoadingTransactions = isLoadingTransactions;
        }

        public override IAdaptiveValue<bool> Invoke(bool isLoadingGenrealConfig)
        {
            // LoadUserConfig is called without reload, so the mapping follows the current user
            // config.
            return AValModule.map<bool, bool>(new AnyLoadingFlag(isLoadingUsers, isLoadingCostCenters, isLoadingTransactions, isLoadingGenrealConfig), AValModule.map<LoadingState<UserConfig>, bool>(UserConfigIsLoading.Instance, LoadUserConfig(hook, null)));
        }
    }

    /// <summary>
    /// Flag for the general config, reloading included, as for the other sources.
    /// </summary>
    internal sealed class GeneralConfigIsLoading : FSharpFunc<LoadingState<GeneralConfig>, bool>
    {
        internal static readonly GeneralConfigIsLoading Instance = new GeneralConfigIsLoading();

        internal GeneralConfigIsLoading()
        {
        }

        public override bool Invoke(LoadingState<GeneralConfig> state)
        {
            return state.IsLoading || state.IsReloading;
        }
    }

    /// <summary>
    /// Third step: it gets the transactions' flag and binds the general-config flag.
    /// </summary>
    internal sealed class LoadingTransactionsMapper : FSharpFunc<bool, IAdaptiveValue<bool>>
    {
        public IComponentHook hook;

        public bool isLoadingUsers;

        public bool isLoadingCostCenters;

        internal LoadingTransactionsMapper(IComponentHook hook, bool isLoadingUsers, bool isLoadingCostCenters)
        {
            this.hook = hook;
            this.isLoadingUsers = isLoadingUsers;
            this.isLoadingCostCenters = isLoadingCostCenters;
        }

        public override IAdaptiveValue<bool> Invoke(bool isLoadingTransactions)
        {
            // LoadGeneralConfig is passed null for both options, so reload is false and the
            // finished callback is NoOpCallback.
            return AValModule.bind<bool, bool>(new LoadingFlagMapper(hook, isLoadingUsers, isLoadingCostCenters, isLoadingTransactions), AValModule.map<LoadingState<GeneralConfig>, bool>(GeneralConfigIsLoading.Instance, LoadGeneralConfig(hook, null, null)));
        }
    }

    /// <summary>
    /// Flag for the role-action transactions loaded by LoadTransactions.
    /// </summary>
    internal sealed class TransactionsIsLoading : FSharpFunc<LoadingState<FSharpList<RoleActionAccountDetail>>, bool>
    {
        internal static readonly TransactionsIsLoading Instance = new TransactionsIsLoading();

        internal TransactionsIsLoading()
        {
        }

        public override bool Invoke(LoadingState<FSharpList<RoleActionAccountDetail>> state)
        {
            return state.IsLoading || state.IsReloading;
        }
    }

    /// <summary>
    /// Second step: it gets the cost centres' flag and binds the transactions' flag.
    /// </summary>
    internal sealed class CostCenterLoadingMapper : FSharpFunc<bool, IAdaptiveValue<bool>>
    {
        public IComponentHook hook;

        public bool isLoadingUsers;

        internal CostCenterLoadingMapper(IComponentHook hook, bool isLoadingUsers)
        {
            this.hook = hook;
            this.isLoadingUsers = isLoadingUsers;
        }

        public override IAdaptiveValue<bool> Invoke(bool isLoadingCostCenters)
        {
            LoadingTransactionsMapper mapper = new LoadingTransactionsMapper(hook, isLoadingUsers, isLoadingCostCenters);
            // LoadTransactions without reload follows the stored transactions and does not start a
            // new fetch.
            ChangeableValue<LoadingState<FSharpList<RoleActionAccountDetail>>> transactions = LoadTransactions(hook, null);
            return AValModule.bind<bool, bool>(mapper, AValModule.map<LoadingState<FSharpList<RoleActionAccountDetail>>, bool>(TransactionsIsLoading.Instance, transactions));
        }
    }

    /// <summary>
    /// Flag for the cost centres of CostCentersHook.
    /// </summary>
    internal sealed class CostCentersIsLoading : FSharpFunc<LoadingState<FSharpList<CostCenter>>, bool>
    {
        internal static readonly CostCentersIsLoading Instance = new CostCentersIsLoading();

        internal CostCentersIsLoading()
        {
        }

        public override bool Invoke(LoadingState<FSharpList<CostCenter>> state)
        {
            return state.IsLoading || state.IsReloading;
        }
    }

    /// <summary>
    /// First step after the users: it gets the users' flag and binds the cost centres' flag.
    /// </summary>
    internal sealed class UsersLoadingMapper : FSharpFunc<bool, IAdaptiveValue<bool>>
    {
        public IComponentHook hook;

        internal UsersLoadingMapper(IComponentHook hook)
        {
            this.hook = hook;
        }

        public override IAdaptiveValue<bool> Invoke(bool isLoadingUsers)
        {
            CostCenterLoadingMapper mapper = new CostCenterLoadingMapper(hook, isLoadingUsers);
            ChangeableValue<LoadingState<FSharpList<CostCenter>>> costCenters = Hooks_AppBasic.CostCentersHook(hook, null);
            return AValModule.bind<bool, bool>(mapper, AValModule.map<LoadingState<FSharpList<CostCenter>>, bool>(CostCentersIsLoading.Instance, costCenters));
        }
    }

    /// <summary>
    /// Flag for the application users, the outermost source of AreUsersLoaded.
    /// </summary>
    internal sealed class AppUsersIsLoading : FSharpFunc<LoadingState<FSharpList<AppUser>>, bool>
    {
        internal static readonly AppUsersIsLoading Instance = new AppUsersIsLoading();

        internal AppUsersIsLoading()
        {
        }

        public override bool Invoke(LoadingState<FSharpList<AppUser>> state)
        {
            return state.IsLoading || state.IsReloading;
        }
    }

    /// <summary>
    /// Callback of OnValidityChanged; it runs whenever the combined loading flag changes.
    /// </summary>
    internal sealed class ValidityChangeHandler : FSharpFunc<bool, Unit>
    {
        public IComponentHook hook;

        /// <summary>
        /// The action to run once the setup is found invalid, e.g. ShowMustCostCenterError.
        /// </summary>
        public FSharpFunc<Unit, Unit> onInValid;

        /// <summary>
        /// Shared with OnValidityChanged; once false, this handler never calls onInValid again.
        /// </summary>
        public FSharpRef<bool> isFirstTime;

        internal ValidityChangeHandler(IComponentHook hook, FSharpFunc<Unit, Unit> onInValid, FSharpRef<bool> isFirstTime)
        {
            this.hook = hook;
            this.onInValid = onInValid;
            this.isFirstTime = isFirstTime;
        }

        public override Unit Invoke(bool isLoading)
        {
            // While any of users, cost centers, transactions, general or user config is still
            // loading, the check is skipped, so the warning is not raised against partially loaded
            // data.
            if (isLoading)
            {
                return null;
            }
            // The first-time flag is cleared only when the warning fires; if the first fully
            // loaded check finds every site valid, later checks can still raise the warning once.
            if (isFirstTime.contents && !HasSites(hook).GetValue(AdaptiveToken.Top))
            {
                onInValid.Invoke(null);
                isFirstTime.contents = false;
                return null;
            }
            return null;
        }
    }

    /// <summary>
    /// Translates a key with the current I18n and no format arguments.
    /// </summary>
    internal sealed class I18nStringTranslator : FSharpFunc<string, string>
    {
        public Fun.Blazor.I18n.I18n i18n;

        internal I18nStringTranslator(Fun.Blazor.I18n.I18n i18n)
        {
            this.i18n = i18n;
        }

        public override string Invoke(string key)
        {
            return i18n.tran(key, Array.Empty<object>());
        }
    }

    /// <summary>
    /// Shows an error dialog saying not every site is configured with the required cost centres.
    /// </summary>
    internal sealed class ShowMustCostCenterError : FSharpFunc<Unit, Unit>
    {
        public IComponentHook hook;

        internal ShowMustCostCenterError(IComponentHook hook)
        {
            this.hook = hook;
        }

        public override Unit Invoke(Unit unit)
        {
            // The I18n value is read from the share store at the time the dialog is shown, so the
            // current language is used.
            IShareStore store = LanriNor.Client.Share.Hooks.GetShareStore(hook);
            MudBlazor.IDialogService dialogService = Fun.Blazor.DIComponentExtensions.GetMultipleServices<MudBlazor.IDialogService>(hook.ServiceProvider);
            Fun.Blazor.I18n.I18n i18n = LanriNor.Client.Share.ShareStore.GetI18n(store).Value;
            FSharpFunc<string, string> tran = new I18nStringTranslator(i18n);
            // The title and message are translated keys; the severity is Error.
            LanriNor.Client.Share.Dialogs.ShowMessage(dialogService, tran.Invoke("Common.MsgError"), tran.Invoke("Widgets.Logistics.GeneralConfig.NotAllSitesAreConfiguredWithMustCostCenter"), FSharpOption<MudBlazor.Severity>.Some(MudBlazor.Severity.Error));
            return null;
        }
    }

    /// <summary>
    /// Adds a handler to the timeout timer; CreateEvent calls it when the observable gets a
    /// subscriber.
    /// </summary>
    internal sealed class TimerElapsedAttach : FSharpFunc<ElapsedEventHandler, Unit>
    {
        public System.Timers.Timer timer;

        internal TimerElapsedAttach(System.Timers.Timer timer)
        {
            this.timer = timer;
        }

        public override Unit Invoke(ElapsedEventHandler eventDelegate)
        {
            timer.Elapsed += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from the timeout timer; CreateEvent calls it when a subscription ends.
    /// </summary>
    internal sealed class TimerElapsedDetach : FSharpFunc<ElapsedEventHandler, Unit>
    {
        public System.Timers.Timer timer;

        internal TimerElapsedDetach(System.Timers.Timer timer)
        {
            this.timer = timer;
        }

        public override Unit Invoke(ElapsedEventHandler eventDelegate)
        {
            timer.Elapsed -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Adapts the curried F# callback to the (sender, args) shape of ElapsedEventHandler.
    /// </summary>
    internal sealed class ElapsedEventForwarder
    {
        public FSharpFunc<object, FSharpFunc<ElapsedEventArgs, Unit>> callback;

        public ElapsedEventForwarder(FSharpFunc<object, FSharpFunc<ElapsedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, ElapsedEventArgs args)
        {
            FSharpFunc<object, ElapsedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// Builds the ElapsedEventHandler for CreateEvent from an F# callback.
    /// </summary>
    internal sealed class ElapsedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<ElapsedEventArgs, Unit>>, ElapsedEventHandler>
    {
        internal static readonly ElapsedHandlerFactory Instance = new ElapsedHandlerFactory();

        internal ElapsedHandlerFactory()
        {
        }

        public override ElapsedEventHandler Invoke(FSharpFunc<object, FSharpFunc<ElapsedEventArgs, Unit>> callback)
        {
            return new ElapsedEventHandler(new ElapsedEventForwarder(callback).Invoke);
        }
    }

    internal sealed partial class IncrementTimeoutCount : FSharpFunc<Unit, Unit>
    {
        /// <summary>
        /// The share-store cell that holds the timeout tick count.
        /// </summary>
        public ChangeableValue<int> @this;

        internal IncrementTimeoutCount(ChangeableValue<int> @this)
        {
            this.@this = @this;
        }

        public override Unit Invoke(Unit unit)
        {
            // Reads and then writes the count: 4 becomes 5.
            @this.Value = 1 + @this.Value;
            return null;
        }
    }

    /// <summary>
    /// Runs on each tick of the one-second timer; System.Timers.Timer raises Elapsed on a
    /// thread-pool thread, not the UI thread.
    /// </summary>
    internal sealed class TimeoutElapsedHandler : FSharpFunc<ElapsedEventArgs, Unit>
    {
        public IComponentHook hook;

        internal TimeoutElapsedHandler(IComponentHook hook)
        {
            this.hook = hook;
        }

        public override Unit Invoke(ElapsedEventArgs args)
        {
            // Compares the persisted tick count against the configured timeout, so timeout is
            // measured in timer ticks; with the one-second interval, a timeout of 60 fires on the
            // 61st tick, because the check is strictly greater-than.
            if (LanriNor.Client.Share.Hooks.GetShareStore(hook).CreateCVal<int>("smart-booker-" + "TimeoutCount", 0).Value > GeneralConfigValue(hook).GetValue(AdaptiveToken.Top).timeout)
            {
                // Once the count has passed the limit, the task is awaited synchronously on the
                // timer thread and the counter is not incremented or reset here, so the handler
                // runs again on every later tick until something else resets the count.
                Task<Unit> task = LogOut(hook);
                task.Wait();
                return task.Result;
            }
            // The counter is fetched by the same "smart-booker-TimeoutCount" key used above and in
            // the step handlers; changing the key in one place splits the count into separate
            // cells.
            ChangeableValue<int> count = LanriNor.Client.Share.Hooks.GetShareStore(hook).CreateCVal<int>("smart-booker-" + "TimeoutCount", 0);
            // The increment runs inside an adaptive transaction so that dependents see the new
            // count as one change; writing Value outside transact would not mark dependents out of
            // date consistently.
            return TransactionModule.transact<Unit>(new IncrementTimeoutCount(count));
        }
    }

    internal sealed partial class ResetTimeoutCount : FSharpFunc<Unit, Unit>
    {
        /// <summary>
        /// The same timeout tick-count cell, set back to zero.
        /// </summary>
        public ChangeableValue<int> @this;

        internal ResetTimeoutCount(ChangeableValue<int> @this)
        {
            this.@this = @this;
        }

        public override Unit Invoke(Unit unit)
        {
            @this.Value = 0;
            return null;
        }
    }

    /// <summary>
    /// Reacts to any change of the Steps cell; the new step value is not looked at, only the change
    /// counts.
    /// </summary>
    internal sealed class SteppedTimeoutReset : FSharpFunc<Steps, Unit>
    {
        public IComponentHook hook;

        internal SteppedTimeoutReset(IComponentHook hook)
        {
            this.hook = hook;
        }

        public override Unit Invoke(Steps step)
        {
            // Fetches the counter by the same key TimeoutElapsedHandler uses, so both work on one
            // cell.
            ChangeableValue<int> count = LanriNor.Client.Share.Hooks.GetShareStore(hook).CreateCVal<int>("smart-booker-" + "TimeoutCount", 0);
            return TransactionModule.transact<Unit>(new ResetTimeoutCount(count));
        }
    }

    /// <summary>
    /// Adds a handler to the polling timer; CreateEvent calls it when the observable gets a
    /// subscriber.
    /// </summary>
    internal sealed class TimerAttachHandler : FSharpFunc<ElapsedEventHandler, Unit>
    {
        public System.Timers.Timer timer;

        internal TimerAttachHandler(System.Timers.Timer timer)
        {
            this.timer = timer;
        }

        public override Unit Invoke(ElapsedEventHandler eventDelegate)
        {
            timer.Elapsed += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from the polling timer.
    /// </summary>
    internal sealed class TimerDetachHandler : FSharpFunc<ElapsedEventHandler, Unit>
    {
        public System.Timers.Timer timer;

        internal TimerDetachHandler(System.Timers.Timer timer)
        {
            this.timer = timer;
        }

        public override Unit Invoke(ElapsedEventHandler eventDelegate)
        {
            timer.Elapsed -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Adapts the curried F# callback to ElapsedEventHandler for the polling timer.
    /// </summary>
    internal sealed class ElapsedArgsForwarder
    {
        public FSharpFunc<object, FSharpFunc<ElapsedEventArgs, Unit>> callback;

        public ElapsedArgsForwarder(FSharpFunc<object, FSharpFunc<ElapsedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, ElapsedEventArgs args)
        {
            FSharpFunc<object, ElapsedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// Builds the ElapsedEventHandler for the polling timer's event.
    /// </summary>
    internal sealed class ElapsedArgsHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<ElapsedEventArgs, Unit>>, ElapsedEventHandler>
    {
        internal static readonly ElapsedArgsHandlerFactory Instance = new ElapsedArgsHandlerFactory();

        internal ElapsedArgsHandlerFactory()
        {
        }

        public override ElapsedEventHandler Invoke(FSharpFunc<object, FSharpFunc<ElapsedEventArgs, Unit>> callback)
        {
            return new ElapsedEventHandler(new ElapsedArgsForwarder(callback).Invoke);
        }
    }

    /// <summary>
    /// Runs every three seconds and asks for new loads of the own drafts and the tool requests; the
    /// returned values are not kept, the loads update the values components already follow.
    /// </summary>
    internal sealed class DraftPollHandler : FSharpFunc<ElapsedEventArgs, Unit>
    {
        public IComponentHook hook;

        internal DraftPollHandler(IComponentHook hook)
        {
            this.hook = hook;
        }

        public override Unit Invoke(ElapsedEventArgs args)
        {
            // Both loads are requested with reload true so that cached results are refreshed on
            // each poll rather than returned as they stand.
            MyDrafts(hook, FSharpOption<bool>.Some(true));
            ToolRequests(hook, FSharpOption<bool>.Some(true));
            return null;
        }
    }

    internal sealed partial class ResetTimeoutCounter : FSharpFunc<Unit, Unit>
    {
        /// <summary>
        /// The timeout tick-count cell that a step change sets back to zero.
        /// </summary>
        public ChangeableValue<int> @this;

        internal ResetTimeoutCounter(ChangeableValue<int> @this)
        {
            this.@this = @this;
        }

        public override Unit Invoke(Unit unit)
        {
            @this.Value = 0;
            return null;
        }
    }

    /// <summary>
    /// Reset registered by StartPollingTimer; like SteppedTimeoutReset it ignores the step value.
    /// </summary>
    internal sealed class ResetTimeoutOnStep : FSharpFunc<Steps, Unit>
    {
        public IComponentHook hook;

        internal ResetTimeoutOnStep(IComponentHook hook)
        {
            this.hook = hook;
        }

        public override Unit Invoke(Steps step)
        {
            // Same key as the timeout handler, so the reset reaches the counter the one-second
            // timer reads.
            ChangeableValue<int> count = LanriNor.Client.Share.Hooks.GetShareStore(hook).CreateCVal<int>("smart-booker-" + "TimeoutCount", 0);
            return TransactionModule.transact<Unit>(new ResetTimeoutCounter(count));
        }
    }

    /// <summary>
    /// Matches an audio whose name equals the sound that getType picks from config.sounds; e.g. if
    /// the picked field holds "Error", the built-in Error entry matches.
    /// </summary>
    internal sealed class AudioTypeMatcher : FSharpFunc<Audio, bool>
    {
        public FSharpFunc<Sounds, string> getType;

        public GeneralConfig config;

        internal AudioTypeMatcher(FSharpFunc<Sounds, string> getType, GeneralConfig config)
        {
            this.getType = getType;
            this.config = config;
        }

        public override bool Invoke(Audio audio)
        {
            // string.Equals is ordinal and case-sensitive, so "error" does not match the built-in
            // "Error".
            return string.Equals(audio.name, getType.Invoke(config.sounds));
        }
    }

    /// <summary>
    /// Forwards to PlayAudio, which is async void, so this returns before the sound has finished or
    /// even started.
    /// </summary>
    internal sealed class AudioPlayHandler : FSharpFunc<Audio, Unit>
    {
        public IComponentHook hook;

        internal AudioPlayHandler(IComponentHook hook)
        {
            this.hook = hook;
        }

        public override Unit Invoke(Audio audio)
        {
            PlayAudio(hook, audio);
            return null;
        }
    }

    /// <summary>
    /// Picks and plays the configured sound for one event from the current list of uploaded sounds.
    /// </summary>
    internal sealed class AudioPlaybackHandler : FSharpFunc<FSharpList<Audio>, Unit>
    {
        public IComponentHook hook;

        public FSharpFunc<Sounds, string> getType;

        public GeneralConfig config;

        internal AudioPlaybackHandler(IComponentHook hook, FSharpFunc<Sounds, string> getType, GeneralConfig config)
        {
            this.hook = hook;
            this.getType = getType;
            this.config = config;
        }

        public override Unit Invoke(FSharpList<Audio> audioes)
        {
            // With noSound set, nothing is played, even if a matching audio exists.
            if (!config.noSound)
            {
                // "Success" and "Error" are placed ahead of the loaded audio list, so a configured
                // sound with one of these names plays the built-in entry rather than a loaded file
                // with the same name.
                FSharpList<Audio> allAudioes = Microsoft.FSharp.Core.Operators.op_Append<Audio>(FSharpList<Audio>.Cons(new Audio("Success", DateTime.MinValue), FSharpList<Audio>.Cons(new Audio("Error", DateTime.MinValue), FSharpList<Audio>.Empty)), audioes);
                // The first audio whose name equals the configured sound for this event type is
                // played; if none matches, nothing plays.
                FSharpOption<Audio> audio = SeqModule.TryFind<Audio>(new AudioTypeMatcher(getType, config), allAudioes);
                // Playback goes through AudioPlayHandler and so through PlayAudio, which plays
                // saved data or falls back to a tone for Success and Error.
                FSharpFunc<Audio, Unit> play = new AudioPlayHandler(hook);
                if (audio != null)
                {
                    play.Invoke(audio.Value);
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Binds the audio list under a given general config, so the sound choice uses both the config
    /// and the uploaded sounds.
    /// </summary>
    internal sealed class AudioConfigMapper : FSharpFunc<GeneralConfig, IAdaptiveValue<Unit>>
    {
        public IComponentHook hook;

        public FSharpFunc<Sounds, string> getType;

        internal AudioConfigMapper(IComponentHook hook, FSharpFunc<Sounds, string> getType)
        {
            this.hook = hook;
            this.getType = getType;
        }

        public override IAdaptiveValue<Unit> Invoke(GeneralConfig config)
        {
            // AudioListValue gives the empty list before loading, so only Success and Error can
            // play at that point.
            return AValModule.map<FSharpList<Audio>, Unit>(new AudioPlaybackHandler(hook, getType, config), AudioListValue(hook));
        }
    }

    /// <summary>
    /// Gives the cost centres or an empty list; used by BuildTransactionLabels.
    /// </summary>
    internal sealed class CostCentersOrEmpty : FSharpFunc<LoadingState<FSharpList<CostCenter>>, FSharpList<CostCenter>>
    {
        internal static readonly CostCentersOrEmpty Instance = new CostCentersOrEmpty();

        internal CostCentersOrEmpty()
        {
        }

        public override FSharpList<CostCenter> Invoke(LoadingState<FSharpList<CostCenter>> state)
        {
            if (state is LoadingState<FSharpList<CostCenter>>.Reloading reloading)
            {
                return reloading.Item;
            }
            if (state is LoadingState<FSharpList<CostCenter>>.Loaded loaded)
            {
                return loaded.Item;
            }
            return FSharpList<CostCenter>.Empty;
        }
    }

    /// <summary>
    /// Finds the debit account by number only, not by site or type, so with the same number at
    /// several sites the first in the list is used.
    /// </summary>
    internal sealed class DebitAccountMatcher : FSharpFunc<CostCenter, bool>
    {
        public UnValidatedActionDto dto;

        internal DebitAccountMatcher(UnValidatedActionDto dto)
        {
            this.dto = dto;
        }

        public override bool Invoke(CostCenter costCenter)
        {
            return costCenter.Nr == dto.AccountNrFrom;
        }
    }

    /// <summary>
    /// Finds the credit account by number only, like DebitAccountMatcher.
    /// </summary>
    internal sealed class CreditAccountMatcher : FSharpFunc<CostCenter, bool>
    {
        public UnValidatedActionDto dto;

        internal CreditAccountMatcher(UnValidatedActionDto dto)
        {
            this.dto = dto;
        }

        public override bool Invoke(CostCenter costCenter)
        {
            return costCenter.Nr == dto.AccountNrTo;
        }
    }

    /// <summary>
    /// Finds the article whose part id equals the action's PartId; the first match in the articles
    /// cell wins.
    /// </summary>
    internal sealed class ArticlePartMatcher : FSharpFunc<Article, bool>
    {
        public UnValidatedActionDto dto;

        internal ArticlePartMatcher(UnValidatedActionDto dto)
        {
            this.dto = dto;
        }

        public override bool Invoke(Article article)
        {
            return article.part.id == dto.PartId;
        }
    }

    /// <summary>
    /// Last link of the three-argument printf chain: passes the third string to the formatter.
    /// </summary>
    internal sealed class StringPipeline : FSharpFunc<string, string>
    {
        public FSharpFunc<string, string> Inner;

        internal StringPipeline(FSharpFunc<string, string> inner)
        {
            Inner = inner;
        }

        public override string Invoke(string value)
        {
            return Inner.Invoke(value);
        }
    }

    /// <summary>
    /// Middle link: applies the second string and wraps the rest.
    /// </summary>
    internal sealed class StringPipelineCurried : FSharpFunc<string, FSharpFunc<string, string>>
    {
        public FSharpFunc<string, FSharpFunc<string, string>> Inner;

        internal StringPipelineCurried(FSharpFunc<string, FSharpFunc<string, string>> inner)
        {
            Inner = inner;
        }

        public override FSharpFunc<string, string> Invoke(string value)
        {
            FSharpFunc<string, string> next = Inner.Invoke(value);
            return new StringPipeline(next);
        }
    }

    /// <summary>
    /// Outer link: applies the first string; with the other two it lets InvokeFast call the
    /// "%s%s%s" formatter with three arguments.
    /// </summary>
    internal sealed class StringFormatCurried : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>
    {
        public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> Outer;

        internal StringFormatCurried(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> outer)
        {
            Outer = outer;
        }

        public override FSharpFunc<string, FSharpFunc<string, string>> Invoke(string value)
        {
            FSharpFunc<string, FSharpFunc<string, string>> next = Outer.Invoke(value);
            return new StringPipelineCurried(next);
        }
    }

    /// <summary>
    /// The key has the same text as GeneralConfigKey, which UpdateGeneralConfig posts to, so saved
    /// edits are what this reads.
    /// </summary>
    public static IAdaptiveValue<LoadingState<GeneralConfig>> LoadGeneralConfig(IComponentHook hook, FSharpOption<bool> reload, FSharpOption<FSharpFunc<FSharpOption<GeneralConfig>, Unit>> onFinished)
    {
        // Reload defaults to false and the finished callback defaults to a no-op, so callers may
        // pass null for either.
        return LanriNor.Client.Components.Hooks_Config.UseSharedConfig<GeneralConfig>(hook, "smartbooker-general-config", FSharpOption<bool>.Some(Microsoft.FSharp.Core.Operators.DefaultArg<bool>(reload, false)), FSharpOption<FSharpFunc<FSharpOption<GeneralConfig>, Unit>>.Some(Microsoft.FSharp.Core.Operators.DefaultArg<FSharpFunc<FSharpOption<GeneralConfig>, Unit>>(onFinished, NoOpCallback.Instance)), null);
    }

    /// <summary>
    /// The general config or its defaults; used by the timeout check, site validation, the IFH flag
    /// and sound choice.
    /// </summary>
    public static IAdaptiveValue<GeneralConfig> GeneralConfigValue(IComponentHook hook)
    {
        return AValModule.map<LoadingState<GeneralConfig>, GeneralConfig>(GeneralConfigOrDefault.Instance, LoadGeneralConfig(hook, null, null));
    }

    /// <summary>
    /// The uploaded sounds or an empty list.
    /// </summary>
    public static IAdaptiveValue<FSharpList<Audio>> AudioListValue(IComponentHook hook)
    {
        return AValModule.map<LoadingState<FSharpList<Audio>>, FSharpList<Audio>>(AudioListOrEmpty.Instance, UseAudios(hook, null));
    }

    /// <summary>
    /// The pending reasons or an empty list.
    /// </summary>
    public static IAdaptiveValue<FSharpList<string>> StringListValue(IComponentHook hook)
    {
        return AValModule.map<LoadingState<FSharpList<string>>, FSharpList<string>>(StringListOrEmpty.Instance, usePendingReasons(hook, null));
    }

    /// <summary>
    /// The combined drafts with one loading flag: own drafts first, then the tool requests by
    /// descending id.
    /// </summary>
    public static IAdaptiveValue<Tuple<FSharpList<Draft>, bool>> DraftsWithLoadingFlag(IComponentHook hook)
    {
        DraftsLoadingMapper mapper = new DraftsLoadingMapper(hook);
        FSharpList<SimpleDraft> empty = FSharpList<SimpleDraft>.Empty;
        // MyDrafts is the outer source, so a change of own drafts rebuilds the inner map over the
        // tool requests.
        return AValModule.bind<Tuple<FSharpList<SimpleDraft>, bool>, Tuple<FSharpList<Draft>, bool>>(mapper, AValModule.map<LoadingState<FSharpList<SimpleDraft>>, Tuple<FSharpList<SimpleDraft>, bool>>(new SimpleDraftsOrDefault(empty), MyDrafts(hook, null)));
    }

    /// <summary>
    /// True when at least one tool request is in the combined list; own drafts do not count.
    /// </summary>
    public static IAdaptiveValue<bool> HasToolRequestDraft(IComponentHook hook)
    {
        FSharpFunc<FSharpList<Draft>, bool> anyToolRequest = new AnyDraftMatches(IsToolRequestDraft.Instance);
        return AValModule.map<Tuple<FSharpList<Draft>, bool>, bool>(new DraftsPredicateOnTuple(anyToolRequest), DraftsWithLoadingFlag(hook));
    }

    /// <summary>
    /// The user settings or UserConfig.DefaultValue until they load.
    /// </summary>
    public static IAdaptiveValue<UserConfig> UserConfigValue(IComponentHook hook)
    {
        return AValModule.map<LoadingState<UserConfig>, UserConfig>(UserConfigOrDefault.Instance, LoadUserConfig(hook, null));
    }

    /// <summary>
    /// Turns the HTTP result into a loading state; a success is always Loaded.
    /// </summary>
    internal static LoadingState<AppHttpClientExtensions.ODataResult<RoleActionAccountDetail>> ToLoadingState(FSharpResult<AppHttpClientExtensions.ODataResult<RoleActionAccountDetail>, AppHttpClientExtensions.HttpError> result)
    {
        // A failed request maps to NotStartYet rather than an error state, so callers see the
        // transactions as never loaded and fall back to the empty list.
        if (result.IsError)
        {
            return LoadingState<AppHttpClientExtensions.ODataResult<RoleActionAccountDetail>>.NotStartYet;
        }
        return LoadingState<AppHttpClientExtensions.ODataResult<RoleActionAccountDetail>>.NewLoaded(result.ResultValue);
    }

    /// <summary>
    /// Keeps the loading state but replaces the OData result with its Value list.
    /// </summary>
    internal static LoadingState<FSharpList<RoleActionAccountDetail>> ToLoadingStateList(LoadingState<AppHttpClientExtensions.ODataResult<RoleActionAccountDetail>> state)
    {
        // Loading stays Loading, so the spinner state passes through the mapping.
        if (state.IsLoading)
        {
            return LoadingState<FSharpList<RoleActionAccountDetail>>.Loading;
        }
        if (state is LoadingState<AppHttpClientExtensions.ODataResult<RoleActionAccountDetail>>.Loaded loaded)
        {
            // Only the Value list of the OData result is kept; other fields of the result are
            // dropped.
            return LoadingState<FSharpList<RoleActionAccountDetail>>.NewLoaded(loaded.Item.Value);
        }
        if (state is LoadingState<AppHttpClientExtensions.ODataResult<RoleActionAccountDetail>>.Reloading reloading)
        {
            return LoadingState<FSharpList<RoleActionAccountDetail>>.NewReloading(reloading.Item.Value);
        }
        // NotStartYet and any state not listed above become NotStartYet.
        return LoadingState<FSharpList<RoleActionAccountDetail>>.NotStartYet;
    }

    /// <summary>
    /// The role-action transactions kept under "smart-booker-transactions"; reload defaults to
    /// false, and LogisticsTransactionsFetcher does the fetch.
    /// </summary>
    public static ChangeableValue<LoadingState<FSharpList<RoleActionAccountDetail>>> LoadTransactions(IComponentHook hook, FSharpOption<bool> reload)
    {
        return LanriNor.Client.Share.Hooks.UseLocalData<FSharpList<RoleActionAccountDetail>, LogisticsApi>(hook, "smart-booker-transactions", Microsoft.FSharp.Core.Operators.DefaultArg<bool>(reload, false), new LogisticsTransactionsFetcher(hook));
    }

    /// <summary>
    /// The transactions or an empty list, read through the same LoadTransactions value.
    /// </summary>
    public static IAdaptiveValue<FSharpList<RoleActionAccountDetail>> TransactionsValue(IComponentHook hook)
    {
        ChangeableValue<LoadingState<FSharpList<RoleActionAccountDetail>>> transactions = LoadTransactions(hook, null);
        return AValModule.map<LoadingState<FSharpList<RoleActionAccountDetail>>, FSharpList<RoleActionAccountDetail>>(TransactionsOrEmpty.Instance, transactions);
    }

    /// <summary>
    /// True when at least one cost centre has the site, number and type; an empty list gives false.
    /// </summary>
    internal static bool HasCostCenter(FSharpList<CostCenter> costCenters, int siteNr, int costCenterNr, CostCenterTypes costCenterType)
    {
        return ListModule.Exists<CostCenter>(new CostCenterMatcher(siteNr, costCenterNr, costCenterType), costCenters);
    }

    /// <summary>
    /// Every configured cost center must exist for the site with the matching account type: spent
    /// and scrap as consumption, tool and rack store as store, inspection and not-bookable with
    /// their own types.
    /// </summary>
    public static bool IsSiteCostCenterValid(IComponentHook hook, FSharpList<CostCenter> costCenters, SiteCostCenterConfig data)
    {
        // The checks run in order and stop at the first missing cost centre; the IFH check runs
        // only when enableIfh is Some(true), so None and Some(false) both skip it.
        return HasCostCenter(costCenters, data.siteNr, data.costCenterSpent, CostCenterTypes.Consumption)
            && HasCostCenter(costCenters, data.siteNr, data.costCenterScrap, CostCenterTypes.Consumption)
            && HasCostCenter(costCenters, data.siteNr, data.costCenterToolStore, CostCenterTypes.Store)
            && HasCostCenter(costCenters, data.siteNr, data.costCenterRackStore, CostCenterTypes.Store)
            && HasCostCenter(costCenters, data.siteNr, data.costCenterInspection, CostCenterTypes.Inspection)
            && HasCostCenter(costCenters, data.siteNr, data.costCenterNotBookable, CostCenterTypes.NotBookable)
            && (!Microsoft.FSharp.Core.Operators.DefaultArg<bool>(data.enableIfh, false) ? true : ListModule.Exists<CostCenter>(new SiteCostCenterMatcher(data), costCenters));
    }

    /// <summary>
    /// True when every loaded site has a valid cost-centre setup; before the sites load
    /// SitesOrDefault gives the empty list, so the value is true until sites arrive.
    /// </summary>
    public static IAdaptiveValue<bool> HasSites(IComponentHook hook)
    {
        SitesHaveCostCenters mapper = new SitesHaveCostCenters(hook);
        ChangeableValue<LoadingState<FSharpList<SiteBrief>>> sites = Hooks_AppBasic.SitesHook(hook, null);
        FSharpList<SiteBrief> empty = FSharpList<SiteBrief>.Empty;
        FSharpFunc<LoadingState<FSharpList<SiteBrief>>, Tuple<FSharpList<SiteBrief>, bool>> withLoadingFlag = new SitesWithLoadingFlag(empty);
        // The sites are the outer source, so a new site list re-subscribes to the cost centres and
        // the general config below.
        return AValModule.bind<FSharpList<SiteBrief>, bool>(mapper, AValModule.map<LoadingState<FSharpList<SiteBrief>>, FSharpList<SiteBrief>>(new SitesOrDefault(withLoadingFlag), sites));
    }

    /// <summary>
    /// True when the current site has IFH enabled; the share store is taken from the service
    /// provider here rather than through GetShareStore.
    /// </summary>
    public static IAdaptiveValue<bool> HasMustCostCenter(IComponentHook hook)
    {
        IShareStore store = Fun.Blazor.DIComponentExtensions.GetMultipleServices<IShareStore>(hook.ServiceProvider);
        // The current site is read each time the config value is mapped; a later site change alone
        // does not recompute this value.
        return AValModule.map<GeneralConfig, bool>(new StoreSiteMustFlag(store), GeneralConfigValue(hook));
    }

    /// <summary>
    /// True while any of users, cost centres, transactions, general config or user config is
    /// loading or reloading; ValidityChangeHandler reads it as such.
    /// </summary>
    public static IAdaptiveValue<bool> AreUsersLoaded(IComponentHook hook)
    {
        UsersLoadingMapper mapper = new UsersLoadingMapper(hook);
        ChangeableValue<LoadingState<FSharpList<AppUser>>> users = Hooks_AppBasic.AppUsersHook(hook, null);
        // The users are the outer source, so each later flag is bound under the earlier ones and
        // all five are combined in AnyLoadingFlag.
        return AValModule.bind<bool, bool>(mapper, AValModule.map<LoadingState<FSharpList<AppUser>>, bool>(AppUsersIsLoading.Instance, users));
    }

    public static void OnValidityChanged(IComponentHook hook, FSharpFunc<Unit, Unit> onInValid)
    {
        // The flag lives in a ref cell shared with the handler, so the invalid-site callback fires
        // at most once per registration even though the watched value may change many times.
        FSharpRef<bool> isFirstTime = new FSharpRef<bool>(true);
        // The subscription is handed to the hook for disposal so the handler stops running after
        // the component goes away.
        hook.AddDispose(EvaluationCallbackExtensions.AddCallback<bool>(AreUsersLoaded(hook), new ValidityChangeHandler(hook, onInValid, isFirstTime)));
    }

    public static void WatchValidity(IComponentHook hook)
    {
        // Wires the "not all sites are configured with a must cost center" dialog as the
        // invalid-state callback.
        OnValidityChanged(hook, new ShowMustCostCenterError(hook));
    }

    public static void StartTimeoutTimer(IComponentHook hook)
    {
        // The timeout timer is only started when the configured timeout exceeds 30; for 30 or
        // less, including the default, no timer, no tick handler and no step-reset callback are
        // registered.
        if (GeneralConfigValue(hook).GetValue(AdaptiveToken.Top).timeout > 30)
        {
            // The timer ticks every 1000 ms, which makes each tick one second of the timeout
            // count.
            System.Timers.Timer timer = new System.Timers.Timer(1000.0);
            // CreateEvent wraps the timer's Elapsed event as an observable using the attach,
            // detach and handler-building functions above.
            IObservable<ElapsedEventArgs> elapsed = Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<ElapsedEventHandler, ElapsedEventArgs>(new TimerElapsedAttach(timer), new TimerElapsedDetach(timer), ElapsedHandlerFactory.Instance);
            // Subscribes the timeout handler, which then runs on every tick until the timer is
            // disposed.
            Microsoft.FSharp.Control.CommonExtensions.AddToObservable<ElapsedEventArgs>(elapsed, new TimeoutElapsedHandler(hook));
            timer.Start();
            // The timer and the step callback are both handed to the hook for disposal, so they
            // are released with the component; the step callback resets the tick count to zero
            // whenever the "Steps" value changes.
            hook.AddDisposes(FSharpList<IDisposable>.Cons(timer, FSharpList<IDisposable>.Cons(Fun.Blazor.DslAdaptive.Extensions.AddLazyCallback<Steps>(LanriNor.Client.Share.Hooks.GetShareStore(hook).CreateCVal<Steps>("smart-booker-" + "Steps", Steps.DefaultValue), new SteppedTimeoutReset(hook)), FSharpList<IDisposable>.Empty)));
        }
    }

    public static void StartPollingTimer(IComponentHook hook)
    {
        // Polling runs every 3000 ms regardless of configuration and reloads the two sources in
        // DraftPollHandler with reload set to true.
        System.Timers.Timer timer = new System.Timers.Timer(3000.0);
        // The polling timer's event is wrapped the same way, with its own attach and detach
        // functions.
        IObservable<ElapsedEventArgs> elapsed = Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<ElapsedEventHandler, ElapsedEventArgs>(new TimerAttachHandler(timer), new TimerDetachHandler(timer), ElapsedArgsHandlerFactory.Instance);
        // Subscribes the draft poll, so drafts and tool requests are asked to reload every three
        // seconds.
        Microsoft.FSharp.Control.CommonExtensions.AddToObservable<ElapsedEventArgs>(elapsed, new DraftPollHandler(hook));
        // Started before the disposables are registered; disposing the timer through the hook
        // stops further ticks.
        timer.Start();
        // This also registers a step callback that resets the timeout count, so when both timers
        // are started a step change triggers two resets, which is harmless because each writes
        // zero.
        hook.AddDisposes(FSharpList<IDisposable>.Cons(timer, FSharpList<IDisposable>.Cons(Fun.Blazor.DslAdaptive.Extensions.AddLazyCallback<Steps>(LanriNor.Client.Share.Hooks.GetShareStore(hook).CreateCVal<Steps>("smart-booker-" + "Steps", Steps.DefaultValue), new ResetTimeoutOnStep(hook)), FSharpList<IDisposable>.Empty)));
    }

    public static void PlayAudioForConfig(IComponentHook hook, FSharpFunc<Sounds, string> getType)
    {
        // The bound value is evaluated once here, which is what triggers playback; nothing stays
        // subscribed afterwards.
        AValModule.bind<GeneralConfig, Unit>(new AudioConfigMapper(hook, getType), GeneralConfigValue(hook)).GetValue(AdaptiveToken.Top);
    }

    /// <summary>
    /// Builds the label parts of an action: debit account caption, article text and credit account
    /// caption.
    /// </summary>
    public static cbn<string, string, string> BuildTransactionLabels(IComponentHook hook, UnValidatedActionDto dto)
    {
        ChangeableValue<LoadingState<FSharpList<CostCenter>>> costCenterState = Hooks_AppBasic.CostCentersHook(hook, null);
        // The cost centres are read once at this moment; the labels do not follow later changes.
        FSharpList<CostCenter> costCenters = AValModule.map<LoadingState<FSharpList<CostCenter>>, FSharpList<CostCenter>>(CostCentersOrEmpty.Instance, costCenterState).GetValue(AdaptiveToken.Top);

        FSharpOption<CostCenter> debitAccount = ListModule.TryFind<CostCenter>(new DebitAccountMatcher(dto), costCenters);
        // An unknown debit account, credit account or article yields an empty string in its place
        // rather than failing.
        string debitCaption = debitAccount != null ? debitAccount.Value.Caption : "";

        FSharpOption<CostCenter> creditAccount = ListModule.TryFind<CostCenter>(new CreditAccountMatcher(dto), costCenters);
        string creditCaption = creditAccount != null ? creditAccount.Value.Caption : "";

        // The articles come from the share-store cell "smart-booker-Articles", read once; an empty
        // list gives an empty article text.
        FSharpOption<Article> article = ListModule.TryFind<Article>(new ArticlePartMatcher(dto), LanriNor.Client.Share.Hooks.GetShareStore(hook).CreateCVal<FSharpList<Article>>("smart-booker-" + "Articles", FSharpList<Article>.Empty).Value);
        string articleText;
        if (article != null)
        {
            Article value = article.Value;
            // "%s%s%s" joins the three parts with nothing between them, so spacing comes from the
            // quantity and suffix texts.
            FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> format = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>(new PrintfFormat<FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>, Unit, string, string, Tuple<string, string, string>>("%s%s%s"));
            StringFormatCurried formatter = new StringFormatCurried(format);
            FSharpOption<int> quantity = value.part.unr;
            // The quantity is formatted with the invariant culture and followed by a space; with
            // quantity 5, part text "Drill" and suffix "A" the label reads "5 Drill -A".
            string quantityText = quantity != null ? quantity.Value.ToString(CultureInfo.InvariantCulture) + " " : "";
            string partText = value.part.mid;
            FSharpOption<string> suffix = value.part.uid;
            // The suffix is written as " -" plus the value; with no value, nothing follows the
            // part text.
            string suffixText = suffix != null ? " -" + suffix.Value : "";
            articleText = FSharpFunc<string, string>.InvokeFast<string, string>(formatter, quantityText, partText, suffixText);
        }
        else
        {
            // With no matching article the middle label is empty, while both account captions are
            // still looked up.
            articleText = "";
        }

        // The tuple order is debit caption, article text, credit caption.
        return new cbn<string, string, string>(debitCaption, articleText, creditCaption);
    }
}
