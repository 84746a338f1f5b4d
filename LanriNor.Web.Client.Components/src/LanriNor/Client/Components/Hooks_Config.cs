/*
 * Client-side hooks for reading and saving string-keyed configuration, split into a shared scope
 * and a per-user scope by a boolean flag handed to makFunc or hookUseConfig. PostConfig and
 * PutConfig both wrap the data in a CreateConfigReq and differ only in that flag. UseSharedConfig
 * and UseUserConfig fill in defaults before calling hookUseConfig. The theme helpers build on
 * UseUserConfig under the key "app-theme", mapping its loading state first to a dark flag and then
 * to a plain bool. Internal helpers build store keys, seed loaded state in the share store, report
 * save failures through a notification, and dispose subscriptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Fun.Blazor;
using Fun.OData.Query.DslCE;
using Fun.Result;
using MudBlazor;
using LanriNor.Client.Share;
using LanriNor.Share.UserData;

namespace LanriNor.Client.Components
{
    public static partial class Hooks_Config
    {
        /// <summary>
        /// Wraps a single theme string with value equality and ordinal ordering, so two instances
        /// with the same string compare equal and hash alike.
        /// </summary>
        [Serializable]
        public sealed class ThemeConfig : IEquatable<ThemeConfig>, IStructuralEquatable, IComparable<ThemeConfig>, IComparable, IStructuralComparable
        {
            internal string ThemeValue;

            public string Theme => ThemeValue;

            public ThemeConfig(string theme)
            {
                ThemeValue = theme;
            }

            public override string ToString()
            {
                // Uses F# structural printing ("%+A"), which shows the field by name and value
                // rather than the type name alone.
                return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ThemeConfig, string>, Microsoft.FSharp.Core.Unit, string, string, ThemeConfig>("%+A")).Invoke(this);
            }

            public int CompareTo(ThemeConfig obj)
            {
                // Any instance sorts after null, so CompareTo(null) returns 1.
                if (obj == null)
                {
                    return 1;
                }
                // The comparison is ordinal, so "Dark" sorts before "dark" because uppercase
                // letters have lower code units.
                return string.CompareOrdinal(ThemeValue, obj.ThemeValue);
            }

            public int CompareTo(object obj)
            {
                // An argument that is not a ThemeConfig throws InvalidCastException, while null
                // casts to null and takes the return-1 path.
                return CompareTo((ThemeConfig)obj);
            }

            public int CompareTo(object obj, IComparer comp)
            {
                // The supplied comparer is ignored and the ordinal comparison is used instead.
                return CompareTo((ThemeConfig)obj);
            }

            public int GetHashCode(IEqualityComparer comp)
            {
                // A fixed offset is added to the string's hash, so a null theme hashes to the
                // offset alone. This matches Equals, which treats two null themes as equal.
                return -1640531527 + (ThemeValue == null ? 0 : ThemeValue.GetHashCode());
            }

            public override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(ThemeConfig obj, IEqualityComparer comp)
            {
                // The supplied comparer is ignored, keeping equality ordinal and case-sensitive.
                return Equals(obj);
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                return obj is ThemeConfig other && Equals(other, comp);
            }

            public bool Equals(ThemeConfig obj)
            {
                if (obj == null)
                {
                    return false;
                }
                // The match is exact and case-sensitive, so "Dark" and "dark" are different
                // configs.
                return string.Equals(ThemeValue, obj.ThemeValue);
            }

            public override bool Equals(object obj)
            {
                return obj is ThemeConfig other && Equals(other);
            }
        }

        /// <summary>
        /// Saves a shared config through makFunc (its flag true, read back with UseSharedConfig);
        /// PutConfig saves the user's own (flag false, read with UseUserConfig). A missing
        /// withoutWaiting option is treated as false.
        /// </summary>
        public static Task<FSharpResult<Microsoft.FSharp.Core.Unit, AppHttpClientExtensions.HttpError>> PostConfig<T>(IComponentHook hook, 
            string key, 
            T data, 
            FSharpOption<string>? contentType, 
            FSharpOption<bool>? withoutWaiting, 
            FSharpOption<bool>? isSequence) 
        {
            CreateConfigReq<T> req = new CreateConfigReq<T>(data, contentType, isSequence);
            // F# None is null at runtime, so the ?. operator turns both a null and a None
            // withoutWaiting into false.
            return makFunc(hook, key, req, FSharpOption<bool>.Some(true), FSharpOption<bool>.Some(withoutWaiting?.Value ?? false));
        }

        public static Task<FSharpResult<Microsoft.FSharp.Core.Unit, AppHttpClientExtensions.HttpError>> PutConfig<T>(IComponentHook hook, 
            string key, 
            T data, 
            FSharpOption<string>? contentType, 
            FSharpOption<bool>? withoutWaiting, 
            FSharpOption<bool>? isSequence) 
        {
            CreateConfigReq<T> req = new CreateConfigReq<T>(data, contentType, isSequence);
            return makFunc(hook, key, req, FSharpOption<bool>.Some(false), FSharpOption<bool>.Some(withoutWaiting?.Value ?? false));
        }

        public static IAdaptiveValue<LoadingState<T>> UseSharedConfig<T>(IComponentHook hook, 
            string key, 
            FSharpOption<bool>? reload, 
            FSharpOption<FSharpFunc<FSharpOption<T>, Microsoft.FSharp.Core.Unit>>? onFinished, 
            FSharpOption<T>? defaultConfig) 
        {
            // A missing reload becomes false and a missing onFinished becomes a no-op callback.
            // defaultConfig is passed through unchanged.
            bool reload2 = reload?.Value ?? false;
            return hookUseConfig(hook, key, FSharpOption<bool>.Some(true), FSharpOption<bool>.Some(reload2), FSharpOption<FSharpFunc<FSharpOption<T>, Microsoft.FSharp.Core.Unit>>.Some(onFinished?.Value ?? FuncConvert.FromAction<FSharpOption<T>>(_ => { })), defaultConfig);
        }

        public static IAdaptiveValue<LoadingState<T>> UseUserConfig<T>(IComponentHook hook,
            string key, 
            FSharpOption<bool>? reload, 
            FSharpOption<FSharpFunc<FSharpOption<T>, Microsoft.FSharp.Core.Unit>>? onFinished, 
            FSharpOption<T>? defaultConfig) 
        {
            bool reload2 = reload?.Value ?? false;
            return hookUseConfig(hook, key, FSharpOption<bool>.Some(false), FSharpOption<bool>.Some(reload2), FSharpOption<FSharpFunc<FSharpOption<T>, Microsoft.FSharp.Core.Unit>>.Some(onFinished?.Value ?? FuncConvert.FromAction<FSharpOption<T>>(_ => { })), defaultConfig);
        }

        public static IAdaptiveValue<LoadingState<bool>> UseThemeIsDark(IComponentHook hook)
        {
            // The theme is read from the user scope under "app-theme", with no reload, callback or
            // default.
            return AValModule.map(FuncConvert.FromFunc<LoadingState<ThemeConfig>, LoadingState<bool>>(ThemeStateToDarkFlag), UseUserConfig<ThemeConfig>(hook, "app-theme", null, null, null));
        }

        public static IAdaptiveValue<bool> UseIsDarkTheme(IComponentHook hook)
        {
            // Only the Loaded state yields its flag. For example, Reloading(true) yields false, so
            // a dark theme reads as not dark while it reloads.
            return AValModule.map(FuncConvert.FromFunc<LoadingState<bool>, bool>(LoadedBoolValue), UseThemeIsDark(hook));
        }

        public static IAdaptiveValue<LoadingState<GeneralUserConfig>> UseGeneralUserConfig(IComponentHook hook)
        {
            // This uses the same key that SaveGeneralUserConfig writes, so a saved config is what
            // this hook reads back.
            return UseUserConfig<GeneralUserConfig>(hook, "general-user-config", null, null, null);
        }

        public static Task<FSharpResult<Microsoft.FSharp.Core.Unit, AppHttpClientExtensions.HttpError>> SaveGeneralUserConfig(IComponentHook hook, GeneralUserConfig config)
        {
            return PutConfig(hook, "general-user-config", config, null, null, null);
        }

        /// <summary>
        /// The two scopes get distinct prefixes so the same key cannot collide. For example, (true,
        /// "app-theme") gives "config-shared-app-theme" and (false, "app-theme") gives
        /// "config-app-theme".
        /// </summary>
        internal static string makeStoreKey(bool isShared, string key)
        {
            if (isShared)
            {
                return "config-shared-" + key;
            }
            return "config-" + key;
        }

        internal static void InitConfigState<T>(IComponentHook hook, string key, CreateConfigReq<T> data, IShareStore store, bool isShared, bool isSequence, string storeKey, Microsoft.FSharp.Core.Unit unitVar0)
        {
            // For sequence configs the data is not written locally; the config is fetched again
            // with reload set to true.
            if (isSequence)
            {
                hookUseSequenceConfig<T>(hook, key, FSharpOption<bool>.Some(isShared), FSharpOption<bool>.Some(true), null);
                return;
            }
            // The store value is created in the NotStartYet state and then set to Loaded with the
            // saved data.
            ChangeableValue<LoadingState<T>> cv = store.CreateCVal(storeKey, LoadingState<T>.NotStartYet);
            LoadingState<T> newState = LoadingState<T>.NewLoaded(data.Data);
            // The assignment runs inside a transaction so adaptive values that depend on this
            // store entry are marked out of date and recomputed.
            TransactionModule.transact(FuncConvert.FromAction(() => { cv.Value = newState; }));
        }

        internal static AppHttpClientExtensions.HttpError NotifySaveConfigFailed(IComponentHook hook, IShareStore store, AppHttpClientExtensions.HttpError e)
        {
            // Shows the localized "Common.Msg.SaveConfigFailed" message and then returns the error
            // unchanged, so the call can sit inside an error-mapping chain.
            Hooks.notification(hook, ShareStore.GetI18n(store).Value.tran("Common.Msg.SaveConfigFailed"));
            return e;
        }

        internal static void InitLoadableConfig<T>(IComponentHook hook, string key, bool isShared, bool isSequence, Microsoft.FSharp.Core.Unit _arg2)
        {
            if (isSequence)
            {
                hookUseSequenceConfig<T>(hook, key, FSharpOption<bool>.Some(isShared), FSharpOption<bool>.Some(true), null);
                return;
            }
            // Forces a reload from the source with no callback or default, picking the sequence or
            // single-value hook by isSequence.
            hookUseConfig<T>(hook, key, FSharpOption<bool>.Some(isShared), FSharpOption<bool>.Some(true), null, null);
        }

        internal static AppHttpClientExtensions.HttpError NotifySaveConfigFailedByHook(IComponentHook hook, AppHttpClientExtensions.HttpError e)
        {
            // Does the same as NotifySaveConfigFailed but resolves the share store from the hook
            // instead of taking it as an argument.
            Hooks.notification(hook, ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value.tran("Common.Msg.SaveConfigFailed"));
            return e;
        }

        internal static void DisposeSubscription(FSharpRef<IDisposable> dispose, Microsoft.FSharp.Core.Unit unitVar0)
        {
            IDisposable contents = dispose.contents;
            // The null check lets this run before a subscription has been assigned into the
            // reference.
            if (contents != null)
            {
                dispose.contents.Dispose();
            }
        }

        internal static void DisposeSequenceSubscription(FSharpRef<IDisposable> dispose, Microsoft.FSharp.Core.Unit unitVar0)
        {
            IDisposable contents = dispose.contents;
            // Behaves the same as DisposeSubscription, skipping the call when no subscription was
            // stored.
            if (contents != null)
            {
                dispose.contents.Dispose();
            }
        }

        private static LoadingState<bool> ThemeStateToDarkFlag(LoadingState<ThemeConfig> state)
        {
            // Loading passes through as Loaded(bool) cannot be formed without a value.
            if (state.IsLoading)
            {
                return LoadingState<bool>.Loading;
            }
            if (state is LoadingState<ThemeConfig>.Loaded loaded)
            {
                // Only the exact string "dark" counts as dark. For example, Loaded("Dark") maps to
                // Loaded(false).
                return LoadingState<bool>.NewLoaded(string.Equals(loaded.Item.ThemeValue, "dark"));
            }
            if (state is LoadingState<ThemeConfig>.Reloading reloading)
            {
                return LoadingState<bool>.NewReloading(string.Equals(reloading.Item.ThemeValue, "dark"));
            }
            // Every other state, including NotStartYet, maps to NotStartYet.
            return LoadingState<bool>.NotStartYet;
        }

        private static bool LoadedBoolValue(LoadingState<bool> state)
        {
            if (state is LoadingState<bool>.Loaded loaded)
            {
                return loaded.Item;
            }
            // Every state other than Loaded, including Loading and Reloading, gives false.
            return false;
        }
    }
}
