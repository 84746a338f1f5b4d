/*
 * Holds client-side setup helpers: a MudBlazor localization interceptor that supplies Chinese
 * texts, a local-storage options hook, and a certificate check for HTTP requests. The interceptor
 * consults its own cnTrans map only when the default UI culture is Chinese, and otherwise defers
 * to the stock MudBlazor interceptor.
 */
using Microsoft.AspNetCore.Components;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Net.Security;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;
using System.Text.Json.Nodes;
using FSharp.Data.Adaptive;
using Fun.Result;
using Microsoft.AspNetCore.WebUtilities;
using Blazored.LocalStorage;
using MudBlazor;
using static Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static LanriNor.Client.Share.ShareStore;
using LanriNor.Share.Account;
using static LanriNor.Share.Account.AccountResp;
using Microsoft.Extensions.DependencyInjection;
using LanriNor.Client.Share;
using LanriNor.Client.Components;
using Microsoft.Extensions.Localization;

namespace Microsoft.Extensions.DependencyInjection;

[AutoOpen]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
public static class ClientDI
{
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    public class MudBlazorLocalizationIntercepter : MudBlazor.ILocalizationInterceptor
    {
        /// <summary>
        /// Handles every key that cnTrans does not supply under zh, and all keys otherwise, so it
        /// must be set before Handle runs.
        /// </summary>
        internal DefaultLocalizationInterceptor fallbackInterceptor;

        /// <summary>
        /// Maps MudBlazor resource keys to Chinese text. A key missing from this map falls back to
        /// the default interceptor rather than failing.
        /// </summary>
        internal FSharpMap<string, string> cnTrans;
        Microsoft.Extensions.Localization.LocalizedString MudBlazor.ILocalizationInterceptor.Handle(string key, params object[] arguments)
        {
            FSharpOption<string> mapTransValue;
            // Reads DefaultThreadCurrentUICulture, which is the process-wide default and not the
            // current thread's culture. The two-letter name is compared case-insensitively, so
            // "ZH" also matches.
            if ("zh".Equals(System.Globalization.CultureInfo.DefaultThreadCurrentUICulture.TwoLetterISOLanguageName, StringComparison.InvariantCultureIgnoreCase))
                mapTransValue = MapModule.TryFind(key, cnTrans);
            else
                mapTransValue = null;
            // For example, under zh a key found in cnTrans yields LocalizedString(key, mapped
            // text). Otherwise the fallback handles both the key and the arguments.
            var value = mapTransValue != null
                ? FSharpOption<Microsoft.Extensions.Localization.LocalizedString>.Some(new Microsoft.Extensions.Localization.LocalizedString(key, mapTransValue.Value))
                : null;
            return value != null ? value.Value : fallbackInterceptor.Handle(key, arguments);
        }
    }

    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal static class LocalStorageSetup
    {
        internal static void Invoke(Blazored.LocalStorage.StorageOptions.LocalStorageOptions config)
        {
            var jsonOptions = global::AppHttpClientExtensions.setJsonOptions(config.JsonSerializerOptions);
        }
    }

    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal static class ServerCertificateValidator
    {
        internal static bool Invoke(HttpRequestMessage request, X509Certificate2 certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // Accepts a server certificate only when TLS validation reported no policy error at
            // all.
            return sslPolicyErrors == SslPolicyErrors.None;
        }
    }
}
