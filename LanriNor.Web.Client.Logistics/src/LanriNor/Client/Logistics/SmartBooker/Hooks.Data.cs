using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using LanriNor.Client.Components;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.JSInterop;

namespace LanriNor.Client.Logistics.SmartBooker;

/// <summary>
/// The smart booker's saved data: the uploaded sounds, the pending reasons and the general config
/// (shared configs), the user's own settings and parked drafts (user configs), the tool requests
/// (a shared sequence config, one entry per request); the employee's log out and the sound
/// playback.
/// </summary>
public static partial class Hooks
{
    internal const string PendingReasonsKey = "smart-booker-pending-reasons";
    internal const string UserConfigKey = "smart-booker-user-config";
    internal const string MyDraftsKey = "smart-booker-my-drafts";
    // The label the user notifications look tool requests up by (010 GeneralConfig.Hooks).
    internal const string ToolRequestsKey = "smartbooker-drafts-toolrequest";
    internal const string GeneralConfigKey = "smartbooker-general-config";

    /// <summary>The uploaded sounds (names and times; each sound's data sits under its ValueStoreKey).</summary>
    public static IAdaptiveValue<LoadingState<FSharpList<Audio>>> UseAudios(IComponentHook hook, [OptionalArgument] FSharpOption<bool> reload) =>
        Hooks_Config.UseSharedConfig<FSharpList<Audio>>(hook, Audio.StoreKey, reload, null, FSharpOption<FSharpList<Audio>>.Some(FSharpList<Audio>.Empty));

    /// <summary>The reasons the booking terminal offers for a booking.</summary>
    public static IAdaptiveValue<LoadingState<FSharpList<string>>> usePendingReasons(IComponentHook hook, [OptionalArgument] FSharpOption<bool> reload) =>
        Hooks_Config.UseSharedConfig<FSharpList<string>>(hook, PendingReasonsKey, reload, null, FSharpOption<FSharpList<string>>.Some(FSharpList<string>.Empty));

    public static async Task<Unit> updatePendingReasons(IComponentHook hook, FSharpList<string> reasons)
    {
        await Hooks_Config.PostConfig(hook, PendingReasonsKey, reasons, null, null, null);
        return null;
    }

    /// <summary>The user's own booking settings (last cost centres...); the defaults until saved.</summary>
    public static IAdaptiveValue<LoadingState<UserConfig>> LoadUserConfig(IComponentHook hook, [OptionalArgument] FSharpOption<bool> reload) =>
        Hooks_Config.UseUserConfig<UserConfig>(hook, UserConfigKey, reload, null, FSharpOption<UserConfig>.Some(UserConfig.DefaultValue));

    public static Task<FSharpResult<Unit, AppHttpClientExtensions.HttpError>> UpdateUserConfig(IComponentHook hook, UserConfig config) =>
        Hooks_Config.PutConfig(hook, UserConfigKey, config, null, null, null);

    public static Task<FSharpResult<Unit, AppHttpClientExtensions.HttpError>> UpdateGeneralConfig(IComponentHook hook, GeneralConfig config) =>
        Hooks_Config.PostConfig(hook, GeneralConfigKey, config, null, null, null);

    /// <summary>The bookings the user parked (drafts of their own).</summary>
    public static IAdaptiveValue<LoadingState<FSharpList<SimpleDraft>>> MyDrafts(IComponentHook hook, [OptionalArgument] FSharpOption<bool> reload) =>
        Hooks_Config.UseUserConfig<FSharpList<SimpleDraft>>(hook, MyDraftsKey, reload, null, FSharpOption<FSharpList<SimpleDraft>>.Some(FSharpList<SimpleDraft>.Empty));

    public static Task<FSharpResult<Unit, AppHttpClientExtensions.HttpError>> UpdateMyDrafts(IComponentHook hook, FSharpList<SimpleDraft> drafts, [OptionalArgument] FSharpOption<bool> withoutWaiting) =>
        Hooks_Config.PutConfig(hook, MyDraftsKey, drafts, null, withoutWaiting, null);

    /// <summary>The tool requests sent from the tool requestor, each a draft the booker can take up.</summary>
    public static IAdaptiveValue<LoadingState<FSharpList<SequenceConfig<SimpleDraft>>>> ToolRequests(IComponentHook hook, [OptionalArgument] FSharpOption<bool> reload) =>
        Hooks_Config.UseSharedSequenceConfig<SimpleDraft>(hook, ToolRequestsKey, reload);

    public static Task<FSharpResult<Unit, AppHttpClientExtensions.HttpError>> AddToolRequest(IComponentHook hook, SimpleDraft draft) =>
        Hooks_Config.PostConfig(hook, ToolRequestsKey, draft, null, null, FSharpOption<bool>.Some(true));

    /// <summary>A tool request taken up (or dropped) leaves the shared list: its entry is deleted, then the list is read again.</summary>
    public static async void DeleteDraft(IComponentHook hook, int id)
    {
        AppHttpClientExtensions.AppHttpClient http = hook.ServiceProvider.GetRequiredService<AppHttpClientExtensions.AppHttpClient>();
        await http.Delete($"/api/v1/config/{id}", null, null);
        ToolRequests(hook, FSharpOption<bool>.Some(true));
    }

    /// <summary>
    /// The employee leaves the terminal: what they had collected is parked as a draft of theirs,
    /// and the booking starts again from the first step.
    /// </summary>
    public static async Task<Unit> LogOut(IComponentHook hook)
    {
        FSharpList<Article> articles = Stores.ArticlesStore(hook).Value;
        if (!articles.IsEmpty)
        {
            // The draft keeps the steps' texts as ApplyDraft puts them back: employee, from, to, reason.
            Steps steps = Stores.StepsStore(hook).Value;
            SimpleDraft draft = new SimpleDraft(DateTime.Now, steps.user.Value1, steps.fromCostCenter.Value1, steps.toCostCenter.Value1, steps.reason.Value1,
                articles, Stores.AssemblyArticlesStore(hook).Value, Stores.ToolListArticlesStore(hook).Value);
            LoadingState<FSharpList<SimpleDraft>> state = MyDrafts(hook, null).GetValue(AdaptiveToken.Top);
            FSharpList<SimpleDraft> current = state is LoadingState<FSharpList<SimpleDraft>>.Loaded loaded ? loaded.Item
                : state is LoadingState<FSharpList<SimpleDraft>>.Reloading reloading ? reloading.Item : FSharpList<SimpleDraft>.Empty;
            await UpdateMyDrafts(hook, ListModule.Append(current, FSharpList<SimpleDraft>.Cons(draft, FSharpList<SimpleDraft>.Empty)), null);
        }
        Hooks_Steps.InitSteps(hook);
        return null;
    }

    /// <summary>
    /// Plays the sound: an uploaded one from its saved data, the built-in Success and Error as a
    /// short high or low tone (audioUtils in Client.Share's index.js).
    /// </summary>
    public static async void PlayAudio(IComponentHook hook, Audio audio)
    {
        IJSRuntime js = hook.ServiceProvider.GetRequiredService<IJSRuntime>();
        var loaded = new TaskCompletionSource<FSharpOption<string>>();
        LoadingState<string> known = Hooks_Config.UseSharedConfig<string>(hook, audio.ValueStoreKey, null, FSharpOption<FSharpFunc<FSharpOption<string>, Unit>>.Some(FuncConvert.FromAction<FSharpOption<string>>(x => loaded.TrySetResult(x))), null).GetValue(AdaptiveToken.Top);
        // A sound loaded before plays at once; else its data is awaited (none saved: no data).
        FSharpOption<string> data = known is LoadingState<string>.Loaded done ? FSharpOption<string>.Some(done.Item) : await loaded.Task;
        try
        {
            if (data != null && !string.IsNullOrEmpty(data.Value))
                await js.InvokeVoidAsync("audioUtils.play", data.Value);
            else if (audio.Equals(Audio.Success) || audio.Equals(Audio.Error))
                await js.InvokeVoidAsync("audioUtils.beep", audio.Equals(Audio.Success) ? 880 : 220);
        }
        catch (JSException)
        {
        }
    }
}
