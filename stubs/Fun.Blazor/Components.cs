// Stand-in for Fun.Blazor (components): FunComponent/FunBlazorComponent, the hook behind
// IComponentHook, DIComponent<T> and the service resolution helpers. Written from the call sites.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;

namespace Fun.Blazor
{
    /// <summary>A component whose markup comes from a NodeRenderFragment.</summary>
    public class FunComponent : ComponentBase
    {
        public virtual NodeRenderFragment Render()
        {
            return (comp, builder, index) => index;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            Render().Invoke(this, builder, 0);
        }
    }

    public class FunBlazorComponent : FunComponent
    {
        /// <summary>Asks Blazor to render the component again.</summary>
        public void ForceRerender()
        {
            InvokeAsync(StateHasChanged);
        }
    }

    public interface IComponentHook
    {
        IServiceProvider ServiceProvider { get; }
        /// <summary>The provider cascaded under "fun-blazor-scoped-services", else ServiceProvider.</summary>
        IServiceProvider ScopedServiceProvider { get; }
        IObservable<Unit> OnInitialized { get; }
        IObservable<Unit> OnFirstAfterRender { get; }
        /// <summary>Each render's after-render step, with whether it was the first render.</summary>
        IObservable<bool> OnAfterRender { get; }
        IObservable<Unit> OnDispose { get; }
        void AddInitializedTask(FSharpFunc<Unit, Task> task);
        void AddFirstAfterRenderTask(FSharpFunc<Unit, Task> task);
        void AddAfterRenderTask(FSharpFunc<bool, Task> task);
        void AddDispose(IDisposable disposable);
        void AddDisposes(IEnumerable<IDisposable> disposables);
        /// <summary>Renders the hook's component again (one that is not static).</summary>
        void StateHasChanged();
    }

    /// <summary>A plain observable: every subscriber is called on each Publish.</summary>
    internal sealed class LifecycleEvent<T> : IObservable<T>
    {
        private readonly List<IObserver<T>> observers = new List<IObserver<T>>();

        public IDisposable Subscribe(IObserver<T> observer)
        {
            lock (observers) observers.Add(observer);
            return new Unsubscriber(this, observer);
        }

        public void Publish(T value)
        {
            IObserver<T>[] current;
            lock (observers) current = observers.ToArray();
            foreach (var o in current) o.OnNext(value);
        }

        private sealed class Unsubscriber : IDisposable
        {
            private readonly LifecycleEvent<T> owner;
            private readonly IObserver<T> observer;

            public Unsubscriber(LifecycleEvent<T> owner, IObserver<T> observer)
            {
                this.owner = owner;
                this.observer = observer;
            }

            public void Dispose()
            {
                lock (owner.observers) owner.observers.Remove(observer);
            }
        }
    }

    internal sealed class ComponentHook : IComponentHook
    {
        private readonly Func<IServiceProvider> services;
        private readonly Func<IServiceProvider> scopedServices;
        internal readonly LifecycleEvent<Unit> initialized = new LifecycleEvent<Unit>();
        internal readonly LifecycleEvent<Unit> firstAfterRender = new LifecycleEvent<Unit>();
        internal readonly LifecycleEvent<bool> afterRender = new LifecycleEvent<bool>();
        internal readonly LifecycleEvent<Unit> disposed = new LifecycleEvent<Unit>();
        internal readonly List<FSharpFunc<Unit, Task>> initializedTasks = new List<FSharpFunc<Unit, Task>>();
        internal readonly List<FSharpFunc<Unit, Task>> firstAfterRenderTasks = new List<FSharpFunc<Unit, Task>>();
        internal readonly List<FSharpFunc<bool, Task>> afterRenderTasks = new List<FSharpFunc<bool, Task>>();
        internal readonly List<IDisposable> disposables = new List<IDisposable>();
        internal Action rerender;

        internal ComponentHook(Func<IServiceProvider> services, Func<IServiceProvider> scopedServices)
        {
            this.services = services;
            this.scopedServices = scopedServices;
        }

        public void StateHasChanged() => rerender?.Invoke();

        public IServiceProvider ServiceProvider => services();
        public IServiceProvider ScopedServiceProvider => scopedServices() ?? services();
        public IObservable<Unit> OnInitialized => initialized;
        public IObservable<Unit> OnFirstAfterRender => firstAfterRender;
        public IObservable<bool> OnAfterRender => afterRender;
        public IObservable<Unit> OnDispose => disposed;

        public void AddInitializedTask(FSharpFunc<Unit, Task> task) => initializedTasks.Add(task);
        public void AddFirstAfterRenderTask(FSharpFunc<Unit, Task> task) => firstAfterRenderTasks.Add(task);
        public void AddAfterRenderTask(FSharpFunc<bool, Task> task) => afterRenderTasks.Add(task);
        public void AddDispose(IDisposable disposable) => disposables.Add(disposable);
        public void AddDisposes(IEnumerable<IDisposable> items) => disposables.AddRange(items);

        internal async Task RunInitialized()
        {
            initialized.Publish(null);
            foreach (var t in initializedTasks.ToArray()) await t.Invoke(null);
        }

        internal async Task RunAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                firstAfterRender.Publish(null);
                foreach (var t in firstAfterRenderTasks.ToArray()) await t.Invoke(null);
            }
            afterRender.Publish(firstRender);
            foreach (var t in afterRenderTasks.ToArray()) await t.Invoke(firstRender);
        }

        internal void Dispose()
        {
            disposed.Publish(null);
            foreach (var d in disposables) d.Dispose();
            disposables.Clear();
        }
    }

    /// <summary>
    /// Resolves T (a service, the hook, unit, or a tuple of them) and renders what RenderFn gives
    /// for it. RenderFn runs once per component instance (a new key makes a new instance); a static
    /// one is not rendered again once its fragment is shown, its adaptive views update themselves.
    /// </summary>
    public class DIComponent<T> : ComponentBase, IDisposable
    {
        private ComponentHook hook;
        private NodeRenderFragment node;
        private bool shown;

        /// <summary>
        /// An FSharpFunc; AddAttribute without an (object) cast hands it on as the Converter it
        /// converts to, so both are taken.
        /// </summary>
        [Parameter] public object RenderFn { get; set; }
        [Parameter] public bool IsStatic { get; set; }
        [Inject] public IServiceProvider Services { get; set; }
        [CascadingParameter(Name = "fun-blazor-scoped-services")] public IServiceProvider ScopedServices { get; set; }

        protected override async Task OnInitializedAsync()
        {
            hook = new ComponentHook(() => Services, () => ScopedServices);
            hook.rerender = () => InvokeAsync(StateHasChanged);
            var value = (T)DIComponentExtensions.Resolve(typeof(T), hook.ScopedServiceProvider, hook);
            var renderFn = RenderFn as FSharpFunc<T, Task<NodeRenderFragment>>
                ?? FSharpFunc<T, Task<NodeRenderFragment>>.FromConverter((Converter<T, Task<NodeRenderFragment>>)RenderFn);
            node = await renderFn.Invoke(value);
            await hook.RunInitialized();
        }

        protected override bool ShouldRender() => !(IsStatic && shown);

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (node == null) return;
            shown = true;
            node.Invoke(this, builder, 0);
        }

        protected override Task OnAfterRenderAsync(bool firstRender)
        {
            return hook == null ? Task.CompletedTask : hook.RunAfterRender(firstRender);
        }

        public void Dispose()
        {
            hook?.Dispose();
        }
    }

    public static class DIComponentExtensions
    {
        internal static object Resolve(Type type, IServiceProvider sp, IComponentHook hook)
        {
            if (type == typeof(Unit)) return null;
            if (type == typeof(IComponentHook))
            {
                if (hook == null) throw new InvalidOperationException("IComponentHook is only available inside a DIComponent");
                return hook;
            }
            if (type == typeof(IServiceProvider)) return sp;
            if (type.IsGenericType && type.FullName.StartsWith("System.Tuple`"))
            {
                var items = Array.ConvertAll(type.GetGenericArguments(), t => Resolve(t, sp, hook));
                return Activator.CreateInstance(type, items);
            }
            return sp.GetRequiredService(type);
        }

        /// <summary>Resolves a service, or a tuple of services, from the provider.</summary>
        public static T GetMultipleServices<T>(this IServiceProvider sp)
        {
            return (T)Resolve(typeof(T), sp, null);
        }
    }
}
