using System;
using System.Linq;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.OData.Query;
using Fun.OData.Query.DslCE;
using Fun.Result;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Client.Share;
using LanriNor.Share.UserData;
using static AppHttpClientExtensions;

namespace LanriNor.Client.Components
{
    // The config hooks' loader and saver, lost from the first commit. A config is a row of the
    // server's user data (GET /api/v1/config, OData): its Label is the key, a shared one has no
    // user, its Data the value as JSON; a sequence config is every row under the key.
    public static partial class Hooks_Config
    {
        /// <summary>The rows under key: shared ones have no user; the user's own carry the signed-in user's name.</summary>
        internal static string ConfigFilter(IComponentHook hook, string key, bool isShared)
        {
            string label = $"Label eq '{key.Replace("'", "''")}'";
            if (isShared)
                return label + " and UserId eq null";
            // The signed-in user is the app's, also in a view with its own service scope (and share store).
            var user = ((IStoreManager)hook.ServiceProvider.GetRequiredService<IShareStore>()).CreateCVal<LoadingState<LanriNor.Share.Account.AccountResp>>("CurrentUser", LoadingState<LanriNor.Share.Account.AccountResp>.Loading).Value;
            return user is LoadingState<LanriNor.Share.Account.AccountResp>.Loaded loaded
                ? label + $" and UserId eq '{loaded.Item.Name.Replace("'", "''")}'"
                : label + " and UserId ne null";
        }

        internal static Task<FSharpResult<ODataResult<UserDataConfig>, HttpError>> ReadConfigRows(IComponentHook hook, string key, bool isShared) =>
            hook.ServiceProvider.GetRequiredService<AppHttpClient>().ODataQuery<UserDataConfig>(
                "/api/v1/config",
                FSharpOption<ODataQueryContext<UserDataConfig>>.Some(new ODataQueryContext<UserDataConfig>(ListModule.OfArray(new[] { Query.NewFilter(ConfigFilter(hook, key, isShared)) }))),
                FSharpOption<bool>.Some(true), null, null, null);

        /// <summary>
        /// The config under key, kept in the share store: loaded from the server the first time
        /// (or again on reload; the old value stays visible meanwhile); with no saved config it is
        /// the default, else NotStartYet. onFinished gets the value (None if none) once loaded.
        /// </summary>
        internal static IAdaptiveValue<LoadingState<T>> hookUseConfig<T>(IComponentHook hook, string key, FSharpOption<bool> isShared, FSharpOption<bool> reload, FSharpOption<FSharpFunc<FSharpOption<T>, Unit>> onFinished, FSharpOption<T> defaultConfig)
        {
            bool shared = isShared != null && isShared.Value;
            IShareStore store = LanriNor.Client.Share.Hooks.GetShareStore(hook);
            ChangeableValue<LoadingState<T>> state = store.CreateCVal(makeStoreKey(shared, key), LoadingState<T>.NotStartYet);
            bool load = state.Value.IsNotStartYet || (reload != null && reload.Value);
            if (load && !state.Value.IsLoading)
            {
                LoadingState<T> old = state.Value;
                state.Value = old switch
                {
                    LoadingState<T>.Loaded loaded => LoadingState<T>.NewReloading(loaded.Item),
                    LoadingState<T>.Reloading _ => old,
                    _ => LoadingState<T>.Loading,
                };
                _ = LoadConfig(hook, key, shared, state, onFinished, defaultConfig);
            }
            return state;
        }

        static async Task LoadConfig<T>(IComponentHook hook, string key, bool shared, ChangeableValue<LoadingState<T>> state, FSharpOption<FSharpFunc<FSharpOption<T>, Unit>> onFinished, FSharpOption<T> defaultConfig)
        {
            FSharpOption<T> value = null;
            var rows = await ReadConfigRows(hook, key, shared);
            if (rows.IsOk && !rows.ResultValue.Value.IsEmpty)
            {
                var parsed = fromJson<T>(rows.ResultValue.Value.OrderByDescending(r => r.UpdatedAt).First().DataText);
                if (parsed.IsOk)
                    value = FSharpOption<T>.Some(parsed.ResultValue);
            }
            FSharpOption<T> result = value ?? defaultConfig;
            TransactionModule.transact(FuncConvert.FromAction(() =>
            {
                state.Value = result != null ? LoadingState<T>.NewLoaded(result.Value) : LoadingState<T>.NotStartYet;
            }));
            if (onFinished != null)
                onFinished.Value.Invoke(result);
        }

        /// <summary>Every entry saved under a sequence config's key (each row an entry), kept in the share store.</summary>
        internal static IAdaptiveValue<LoadingState<FSharpList<SequenceConfig<T>>>> hookUseSequenceConfig<T>(IComponentHook hook, string key, FSharpOption<bool> isShared, FSharpOption<bool> reload, FSharpOption<FSharpFunc<FSharpList<SequenceConfig<T>>, Unit>> onFinished)
        {
            bool shared = isShared != null && isShared.Value;
            IShareStore store = LanriNor.Client.Share.Hooks.GetShareStore(hook);
            var state = store.CreateCVal(makeStoreKey(shared, key), LoadingState<FSharpList<SequenceConfig<T>>>.NotStartYet);
            if ((state.Value.IsNotStartYet || (reload != null && reload.Value)) && !state.Value.IsLoading)
            {
                state.Value = state.Value is LoadingState<FSharpList<SequenceConfig<T>>>.Loaded loaded
                    ? LoadingState<FSharpList<SequenceConfig<T>>>.NewReloading(loaded.Item)
                    : LoadingState<FSharpList<SequenceConfig<T>>>.Loading;
                _ = LoadSequence(hook, key, shared, state, onFinished);
            }
            return state;
        }

        static async Task LoadSequence<T>(IComponentHook hook, string key, bool shared, ChangeableValue<LoadingState<FSharpList<SequenceConfig<T>>>> state, FSharpOption<FSharpFunc<FSharpList<SequenceConfig<T>>, Unit>> onFinished)
        {
            var rows = await ReadConfigRows(hook, key, shared);
            FSharpList<SequenceConfig<T>> items = rows.IsOk
                ? ListModule.OfSeq(rows.ResultValue.Value
                    .Select(r => (r.RowId, fromJson<T>(r.DataText)))
                    .Where(x => x.Item2.IsOk)
                    .Select(x => new SequenceConfig<T>(x.RowId, x.Item2.ResultValue)))
                : FSharpList<SequenceConfig<T>>.Empty;
            TransactionModule.transact(FuncConvert.FromAction(() => { state.Value = LoadingState<FSharpList<SequenceConfig<T>>>.NewLoaded(items); }));
            if (onFinished != null)
                onFinished.Value.Invoke(items);
        }

        /// <summary>
        /// Saves the config (shared, or the user's own) under key: POST
        /// /api/v1/config/shared/{key} or /api/v1/config/{key}. On success the stored state takes
        /// the saved value (a sequence config is read again); a failure is shown. withoutWaiting
        /// answers Ok at once and leaves the save running.
        /// </summary>
        internal static Task<FSharpResult<Unit, HttpError>> makFunc<T>(IComponentHook hook, string key, CreateConfigReq<T> req, FSharpOption<bool> isShared, FSharpOption<bool> withoutWaiting)
        {
            bool shared = isShared != null && isShared.Value;
            Task<FSharpResult<Unit, HttpError>> save = SaveConfig(hook, key, req, shared);
            if (withoutWaiting != null && withoutWaiting.Value)
                return Task.FromResult(FSharpResult<Unit, HttpError>.NewOk(null));
            return save;
        }

        static async Task<FSharpResult<Unit, HttpError>> SaveConfig<T>(IComponentHook hook, string key, CreateConfigReq<T> req, bool shared)
        {
            var http = hook.ServiceProvider.GetRequiredService<AppHttpClient>();
            string url = (shared ? "/api/v1/config/shared/" : "/api/v1/config/") + Uri.EscapeDataString(key);
            var result = await http.Post<CreateConfigReq<T>, Unit>(url, req, null, null);
            if (result.IsError)
                return FSharpResult<Unit, HttpError>.NewError(NotifySaveConfigFailedByHook(hook, result.ErrorValue));
            bool isSequence = req.IsSequence != null && req.IsSequence.Value;
            InitConfigState(hook, key, req, LanriNor.Client.Share.Hooks.GetShareStore(hook), shared, isSequence, makeStoreKey(shared, key), null);
            return result;
        }
    }
}
