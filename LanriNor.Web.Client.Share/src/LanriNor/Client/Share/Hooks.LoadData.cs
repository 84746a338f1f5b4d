using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;

namespace LanriNor.Client.Share
{
    // The parts of the Hooks module the first commit lacks: the store accessor, the load-data hook
    // (its closures and state machines are in Hooks.cs) and the option helpers of the bindings.
    public static partial class Hooks
    {
        /// <summary>The share store of the hook's scope (the one a component's own service scope cascades, else the app's).</summary>
        public static IShareStore GetShareStore(IComponentHook hook) =>
            hook.ScopedServiceProvider.GetRequiredService<IShareStore>();

        /// <summary>
        /// The data under key in the share store, loaded once with fetcher (given the TApi service)
        /// and kept there for every later caller; reload loads it again, keeping the old value
        /// visible as Reloading meanwhile.
        /// </summary>
        public static ChangeableValue<LoadingState<T>> UseLocalData<T, TApi>(IComponentHook hook, string key, bool reload, FSharpFunc<TApi, Task<LoadingState<T>>> fetcher)
        {
            var store = GetShareStore(hook);
            var data = store.CreateCVal(key, LoadingState<T>.NotStartYet);
            var isFirstLoad = store.CreateCVal(key + "-isFirstLoad", true);
            if (isFirstLoad.Value)
            {
                TransactionModule.transact(new LoadingStartAction<T>(data, isFirstLoad));
                var sm = new LoadingStateMachine<T> { data = data, arg = fetcher.Invoke(hook.ServiceProvider.GetRequiredService<TApi>()) };
                sm.Data.MethodBuilder = AsyncTaskMethodBuilder<Unit>.Create();
                sm.Data.MethodBuilder.Start(ref sm);
            }
            else if (reload)
            {
                TransactionModule.transact(new ReloadStartAction<T>(data, isFirstLoad));
                var sm = new ReloadStateMachine<T> { data = data, arg = fetcher.Invoke(hook.ServiceProvider.GetRequiredService<TApi>()) };
                sm.Data.MethodBuilder = AsyncTaskMethodBuilder<Unit>.Create();
                sm.Data.MethodBuilder.Start(ref sm);
            }
            return data;
        }

        internal partial struct LoadingStateMachine<T>
        {
            // Awaits the load, then stores its state in a transaction.
            public void MoveNext()
            {
                try
                {
                    if (ResumptionPoint == 0)
                    {
                        awaiter = arg.GetAwaiter();
                        if (!awaiter.IsCompleted)
                        {
                            ResumptionPoint = 1;
                            Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                            return;
                        }
                    }
                    TransactionModule.transact(new LoadingValueAction<T>(data, awaiter.GetResult()));
                    Data.MethodBuilder.SetResult(null);
                }
                catch (Exception e)
                {
                    Data.MethodBuilder.SetException(e);
                }
            }

            public void SetStateMachine(IAsyncStateMachine machine) => Data.MethodBuilder.SetStateMachine(machine);
        }

        internal partial struct ReloadStateMachine<T>
        {
            public void MoveNext()
            {
                try
                {
                    if (ResumptionPoint == 0)
                    {
                        awaiter = arg.GetAwaiter();
                        if (!awaiter.IsCompleted)
                        {
                            ResumptionPoint = 1;
                            Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                            return;
                        }
                    }
                    TransactionModule.transact(new ReloadValueAction<T>(data, awaiter.GetResult()));
                    Data.MethodBuilder.SetResult(null);
                }
                catch (Exception e)
                {
                    Data.MethodBuilder.SetException(e);
                }
            }

            public void SetStateMachine(IAsyncStateMachine machine) => Data.MethodBuilder.SetStateMachine(machine);
        }

        internal sealed partial class NullableBindingMapper<T>
        {
            public override Tuple<T?, FSharpFunc<T?, Unit>> Invoke(Tuple<FSharpOption<T>, FSharpFunc<FSharpOption<T>, Unit>> tupledArg) =>
                new Tuple<T?, FSharpFunc<T?, Unit>>(tupledArg.Item1 == null ? null : tupledArg.Item1.Value, new NullableValueSetter<T>(tupledArg.Item2));
        }

        internal static FSharpOption<T> gxi<T>(T? x) where T : struct =>
            x.HasValue ? FSharpOption<T>.Some(x.Value) : null;

        // An emptied text input stores None, as None shows as "".
        internal static FSharpOption<string> gxj(string x) =>
            string.IsNullOrEmpty(x) ? null : FSharpOption<string>.Some(x);

        internal static FSharpOption<string> gxk(string x) =>
            string.IsNullOrEmpty(x) ? null : FSharpOption<string>.Some(x);
    }
}
