using System;
using System.Collections;
using System.Linq.Expressions;
using System.Text;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;

namespace LanriNor.Client.GeneralConfig
{
    public static partial class Hooks
    {
        public static IDisposable UseToolRequestChecks<TTask>(IComponentHook hook, FSharpFunc<FSharpFunc<Unit, Task<Unit>>, TTask> addToQueue)
            where TTask : Task<Unit>
        {
            var configApi = hook.ServiceProvider.GetRequiredService<UserDataApi>();
            var snackbar = hook.ServiceProvider.GetRequiredService<ISnackbar>();
            var localStorage = hook.ServiceProvider.GetRequiredService<ILocalStorageService>();
            var shouldContinueCheckToolRequest = new FSharpRef<bool>(true);

            return Hooks_Config.UseGeneralUserConfig(hook).AddCallback(
                new ConfigLoadedHandler<TTask>(hook, addToQueue, snackbar, localStorage, configApi, shouldContinueCheckToolRequest));
        }

        [Serializable]
        public sealed class UserDataBrief : IEquatable<UserDataBrief>, IStructuralEquatable, IComparable<UserDataBrief>, IComparable, IStructuralComparable
        {
            internal int id;
            internal string label;
            internal DateTime updatedTime;

            public UserDataBrief(int id, string label, DateTime updatedTime)
            {
                this.id = id;
                this.label = label;
                this.updatedTime = updatedTime;
            }

            public int Id => id;

            public string Label => label;

            public DateTime UpdatedTime => updatedTime;

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString(
                    new PrintfFormat<FSharpFunc<UserDataBrief, string>, Unit, string, string, UserDataBrief>("%+A")).Invoke(this);
            }

            public int CompareTo(UserDataBrief obj)
            {
                if (obj is null)
                {
                    return 1;
                }

                int result = id.CompareTo(obj.id);
                if (result != 0)
                {
                    return result;
                }

                result = string.CompareOrdinal(label, obj.label);
                if (result != 0)
                {
                    return result;
                }

                return DateTime.Compare(updatedTime, obj.updatedTime);
            }

            public int CompareTo(object obj)
            {
                return CompareTo((UserDataBrief)obj);
            }

            public int CompareTo(object obj, IComparer comp)
            {
                return CompareTo((UserDataBrief)obj);
            }

            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                hash = -1640531527 + (updatedTime.GetHashCode() + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + ((label == null ? 0 : label.GetHashCode()) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (id + ((hash << 6) + (hash >> 2)));
                return hash;
            }

            public override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(UserDataBrief obj, IEqualityComparer comp)
            {
                return Equals(obj);
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                return obj is UserDataBrief other && Equals(other, comp);
            }

            public bool Equals(UserDataBrief obj)
            {
                if (obj is null)
                {
                    return false;
                }

                return id == obj.id
                    && string.Equals(label, obj.label)
                    && DateTime.Equals(updatedTime, obj.updatedTime);
            }

            public override bool Equals(object obj)
            {
                return obj is UserDataBrief other && Equals(other);
            }
        }

        internal static class SnackbarOptionsConfigurator
        {
            internal static void Invoke(SnackbarOptions options)
            {
                options.CloseAfterNavigation = false;
                options.VisibleStateDuration = int.MaxValue;
            }
        }

        [Serializable]
        internal sealed class CheckToolRequestRunner<TTask> : FSharpFunc<Unit, Task<Unit>>
            where TTask : Task<Unit>
        {
            public IComponentHook hook;
            public FSharpFunc<FSharpFunc<Unit, Task<Unit>>, TTask> addToQueue;
            public ISnackbar snackbar;
            public ILocalStorageService localStorage;
            public UserDataApi configApi;
            public FSharpRef<bool> shouldContinueCheckToolRequest;

            internal CheckToolRequestRunner(IComponentHook hook, FSharpFunc<FSharpFunc<Unit, Task<Unit>>, TTask> addToQueue, ISnackbar snackbar, ILocalStorageService localStorage, UserDataApi configApi, FSharpRef<bool> shouldContinueCheckToolRequest)
            {
                this.hook = hook;
                this.addToQueue = addToQueue;
                this.snackbar = snackbar;
                this.localStorage = localStorage;
                this.configApi = configApi;
                this.shouldContinueCheckToolRequest = shouldContinueCheckToolRequest;
            }

            public override Task<Unit> Invoke(Unit unitVar0)
            {
                return CheckToolRequest(hook, addToQueue, snackbar, localStorage, configApi, shouldContinueCheckToolRequest, unitVar0);
            }
        }

        internal sealed class ToolRequestFilterBuilder
        {
            public Fun.OData.Query.DslCE.ODataAndFilterBuilder<UserDataBrief> builder;

            public ToolRequestFilterBuilder(Fun.OData.Query.DslCE.ODataAndFilterBuilder<UserDataBrief> builder)
            {
                this.builder = builder;
            }

            internal StringBuilder Invoke(StringBuilder sb)
            {
                Expression<Func<UserDataBrief, string>> labelExpression = x => x.Label;
                object value = "smartbooker-drafts-toolrequest";
                return ((Fun.OData.Query.DslCE.ODataFilterBuilder<UserDataBrief>)builder)
                    .EQ(Fun.OData.Query.DslCE.Internal.emptyFilterCombinator, Fun.OData.Query.Internal.Utils.getExpressionName(labelExpression), value)
                    .Invoke(sb);
            }
        }

        [Serializable]
        internal sealed class ConfigLoadedHandler<TTask> : FSharpFunc<LoadingState<GeneralUserConfig>, Unit>
            where TTask : Task<Unit>
        {
            public IComponentHook hook;
            public FSharpFunc<FSharpFunc<Unit, Task<Unit>>, TTask> addToQueue;
            public ISnackbar snackbar;
            public ILocalStorageService localStorage;
            public UserDataApi configApi;
            public FSharpRef<bool> shouldContinueCheckToolRequest;

            internal ConfigLoadedHandler(IComponentHook hook, FSharpFunc<FSharpFunc<Unit, Task<Unit>>, TTask> addToQueue, ISnackbar snackbar, ILocalStorageService localStorage, UserDataApi configApi, FSharpRef<bool> shouldContinueCheckToolRequest)
            {
                this.hook = hook;
                this.addToQueue = addToQueue;
                this.snackbar = snackbar;
                this.localStorage = localStorage;
                this.configApi = configApi;
                this.shouldContinueCheckToolRequest = shouldContinueCheckToolRequest;
            }

            public override Unit Invoke(LoadingState<GeneralUserConfig> state)
            {
                if (state is LoadingState<GeneralUserConfig>.Loaded loaded)
                {
                    GeneralUserConfig config = loaded.Item;
                    if (config.Notifications.ToolRequest)
                    {
                        shouldContinueCheckToolRequest.Value = true;
                        _ = CheckToolRequest(hook, addToQueue, snackbar, localStorage, configApi, shouldContinueCheckToolRequest, null);
                        return null;
                    }

                    shouldContinueCheckToolRequest.Value = false;
                    return null;
                }

                return null;
            }
        }
    }
}
