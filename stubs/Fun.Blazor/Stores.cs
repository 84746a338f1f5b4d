// Stand-in for Fun.Blazor's stores: IShareStore (one per user scope), IGlobalStore (one per
// application), both IStoreManager: a keyed set of cvals, one per key, and their registration.
using System;
using System.Collections.Concurrent;
using FSharp.Data.Adaptive;
using Microsoft.Extensions.DependencyInjection;

namespace Fun.Blazor
{
    public interface IStoreManager
    {
        /// <summary>The cval stored under key; made with initial the first time the key is asked for.</summary>
        ChangeableValue<T> CreateCVal<T>(string key, T initial);
    }

    public interface IShareStore : IStoreManager
    {
    }

    public interface IGlobalStore : IStoreManager
    {
    }

    internal class StoreManager : IShareStore, IGlobalStore
    {
        private readonly ConcurrentDictionary<string, object> values = new ConcurrentDictionary<string, object>();

        public ChangeableValue<T> CreateCVal<T>(string key, T initial)
        {
            return (ChangeableValue<T>)values.GetOrAdd(key, _ => new ChangeableValue<T>(initial));
        }
    }

    internal sealed class ShareStore : StoreManager
    {
    }

    internal sealed class GlobalStore : StoreManager
    {
    }

    public static class FunBlazorServiceCollectionExtensions
    {
        /// <summary>Registers the stores of a Blazor WebAssembly program.</summary>
        public static IServiceCollection AddFunBlazorWasm(this IServiceCollection services)
        {
            services.AddScoped<IShareStore, ShareStore>();
            services.AddSingleton<IGlobalStore, GlobalStore>();
            return services;
        }
    }
}
