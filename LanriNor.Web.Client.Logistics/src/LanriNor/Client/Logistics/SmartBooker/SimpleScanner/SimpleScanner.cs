/*
 * Builds the scanner screen as three nested Blazor components and picks which of three pages it
 * shows. The public simpleScanner fragment opens an outer component under a fresh random key. That
 * component's factory creates a new DI service scope, copies the session into the scope's share
 * store, disposes the scope with the hook, and cascades the scoped provider to its child. The
 * child, keyed "simpleScanner", starts the smart-booker data loads after its first render and
 * wraps mainView in the smart-booker section. The selector chain maps transaction logs, a
 * transacting flag and an article-checking flag to page one, two or three. Each renderer writes at
 * consecutive sequence numbers from the index it is given and returns the next free one.
 */
using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using LanriNor.Share;
using LanriNor.Client.Share;
using ClientHooks = LanriNor.Client.Share.Hooks;

namespace LanriNor.Client.Logistics.SmartBooker.SimpleScanner;

[AutoOpen]
public static partial class SimpleScanner
{
    /// <summary>
    /// Rendered inside the smart-booker section that SimpleScannerViewFactory returns; its factory
    /// queues an after-render task on the hook before returning the view.
    /// </summary>
    internal static NodeRenderFragment mainView { get; } = new NodeRenderFragment(DIComponentRenderer.Invoke);

    /// <summary>
    /// Child content of the cascading scoped-services value; ChildContentWriter always writes it
    /// from sequence number 0.
    /// </summary>
    internal static NodeRenderFragment ComponentFragment { get; } = new NodeRenderFragment(SimpleScannerComponentRenderer.Invoke);

    /// <summary>
    /// Entry point: the outermost component, which owns the DI scope used by everything rendered
    /// below it.
    /// </summary>
    public static NodeRenderFragment simpleScanner { get; } = new NodeRenderFragment(ScopedDIComponentRenderer.Invoke);

    internal sealed class RenderKeyFragment
    {
        public string Key;

        public RenderKeyFragment(string key)
        {
            Key = key;
        }

        /// <summary>
        /// Writes only a key, and SetKey takes no sequence number, so the incoming index is
        /// returned unchanged for the next attribute.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.SetKey(Key);
            return index;
        }
    }

    internal sealed partial class AfterRenderTask : FSharpFunc<Unit, Task>
    {
        public IComponentHook hook;

        internal AfterRenderTask(IComponentHook hook)
        {
            this.hook = hook;
        }
    }

    internal sealed class TransactionViewSelector : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
    {
        public FSharpList<LanriNor.Share.LogisticsTransaction.TransactLog> logs;
        public bool isTransacting;

        internal TransactionViewSelector(FSharpList<LanriNor.Share.LogisticsTransaction.TransactLog> logs, bool isTransacting)
        {
            this.logs = logs;
            this.isTransacting = isTransacting;
        }

        /// <summary>
        /// Picks the page from the article-checking flag, the logs and the transacting flag, each
        /// as a constant value; the bindings above re-run this whenever any of the three changes.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isCheckingArticles)
        {
            if (!isCheckingArticles)
            {
                return AValModule.constant(SimpleScanner_Page1.ViewFragment);
            }
            // Checking articles with no logs and no transaction in progress shows page two; with
            // logs empty and isTransacting false it is page two, while one log or isTransacting
            // true gives page three.
            if (logs.Length == 0 && !isTransacting)
            {
                return AValModule.constant(SimpleScanner_Page2.PageView);
            }
            return AValModule.constant(SimpleScanner_Page3.PageView);
        }
    }

    internal sealed class TransactionBindingSelector : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
    {
        public IComponentHook hook;
        public FSharpList<LanriNor.Share.LogisticsTransaction.TransactLog> logs;

        internal TransactionBindingSelector(IComponentHook hook, FSharpList<LanriNor.Share.LogisticsTransaction.TransactLog> logs)
        {
            this.hook = hook;
            this.logs = logs;
        }

        /// <summary>
        /// Middle layer: for each isTransacting value it binds on the article-checking flag, read
        /// from the hook's share store under the simple-scanner key with false passed as the
        /// default.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isTransacting)
        {
            var isCheckingArticles = ClientHooks.GetShareStore(hook).CreateCVal("simple-scanner-" + "IsCheckingArticles", false);
            return AValModule.bind<bool, NodeRenderFragment>(new TransactionViewSelector(logs, isTransacting), isCheckingArticles);
        }
    }

    internal sealed class LogsViewSelector : FSharpFunc<FSharpList<LanriNor.Share.LogisticsTransaction.TransactLog>, IAdaptiveValue<NodeRenderFragment>>
    {
        public IComponentHook hook;

        internal LogsViewSelector(IComponentHook hook)
        {
            this.hook = hook;
        }

        /// <summary>
        /// Outer layer: re-runs for each new logs list and binds on the transacting flag, read
        /// under the smart-booker key rather than the simple-scanner one, with false passed as the
        /// default.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<LanriNor.Share.LogisticsTransaction.TransactLog> logs)
        {
            var isTransacting = ClientHooks.GetShareStore(hook).CreateCVal("smart-booker-" + "IsTransacting", false);
            return AValModule.bind<bool, NodeRenderFragment>(new TransactionBindingSelector(hook, logs), isTransacting);
        }
    }

    internal sealed class FlexStyleBuilder
    {
        public string value;

        public FlexStyleBuilder(string value)
        {
            this.value = value;
        }

        /// <summary>
        /// Appends a full-height column flex layout that stretches children, hides overflow and
        /// uses value as the gap; with value "8px" it adds "height: 100%; display: flex;
        /// flex-direction: column; align-items: stretch; overflow: hidden; gap: 8px; ".
        /// </summary>
        internal System.Text.StringBuilder Invoke(System.Text.StringBuilder sb)
        {
            return sb.Append("height").Append(": ").Append("100%").Append("; ")
                .Append("display").Append(": ").Append("flex").Append("; ")
                .Append("flex-direction").Append(": ").Append("column").Append("; ")
                .Append("align-items").Append(": ").Append("stretch").Append("; ")
                .Append("overflow").Append(": ").Append("hidden").Append("; ")
                .Append("gap").Append(": ").Append(value).Append("; ");
        }
    }

    internal sealed partial class HookHolder
    {
        public IComponentHook hook;

        public HookHolder(IComponentHook hook)
        {
            this.hook = hook;
        }
    }

    internal sealed class ScannerFactory : FSharpFunc<Tuple<IComponentHook, IShareStore>, Task<NodeRenderFragment>>
    {
        internal static readonly ScannerFactory Instance = new ScannerFactory();

        internal ScannerFactory()
        {
        }

        public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore> x)
        {
            var hook = x.Item1;
            hook.AddFirstAfterRenderTask(new AfterRenderTask(hook));
            return Task.FromResult(new NodeRenderFragment(new HookHolder(hook).Invoke));
        }
    }

    internal static class DIComponentRenderer
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Sequence numbers: with index 0 the component opens at 0, the key uses none, RenderFn
            // takes 1, IsStatic takes 2, and 3 is returned.
            builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore>>>(index);
            // A new Guid on every run gives the component a different key each time, so Blazor
            // does not match it to the earlier instance and builds a fresh one instead of updating
            // it.
            var key = "DIComponent-" + Guid.NewGuid().ToString();
            var keyFragment = new AttrRenderFragment(new RenderKeyFragment(key).Invoke);
            var next = keyFragment.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "RenderFn", (object)ScannerFactory.Instance);
            builder.AddAttribute(next + 1, "IsStatic", (object)false);
            builder.CloseComponent();
            return next + 2;
        }
    }

    internal sealed class LoadSmartBookerDataAction : FSharpFunc<Unit, Unit>
    {
        public IComponentHook hook;

        internal LoadSmartBookerDataAction(IComponentHook hook)
        {
            this.hook = hook;
        }

        public override Unit Invoke(Unit unitVar)
        {
            // Runs from the hook's OnFirstAfterRender subscription, so these hooks start only
            // after that event fires.
            global::LanriNor.Client.Logistics.SmartBooker.Hooks.WatchValidity(hook);
            // The pending reasons (the scanner's orders) and the sounds are requested with a null argument.
            global::LanriNor.Client.Logistics.SmartBooker.Hooks.usePendingReasons(hook, null);
            global::LanriNor.Client.Logistics.SmartBooker.Hooks.UseAudios(hook, null);
            // F# unit is represented as null in .NET, so returning null returns unit.
            return null;
        }
    }

    internal sealed class SimpleScannerViewFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
    {
        internal static readonly SimpleScannerViewFactory Instance = new SimpleScannerViewFactory();

        internal SimpleScannerViewFactory()
        {
        }

        public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
        {
            // Data loading is tied to the first after-render rather than done while the view is
            // being built.
            CommonExtensions.AddToObservable<Unit>(hook.OnFirstAfterRender, new LoadSmartBookerDataAction(hook));
            return Task.FromResult(SmartBooker.smartBookerSection(mainView));
        }
    }

    internal static class SimpleScannerComponentRenderer
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DIComponent<IComponentHook>>(index);
            // A fixed key, unlike the Guid keys of the other two components, lets Blazor keep this
            // instance across re-renders of its parent.
            builder.SetKey("simpleScanner");
            // No sequence number is spent on the key, so attributes follow directly at index + 1
            // and index + 2, and index + 3 is returned.
            builder.AddAttribute(index + 1, "RenderFn", (object)SimpleScannerViewFactory.Instance);
            builder.AddAttribute(index + 2, "IsStatic", (object)true);
            builder.CloseComponent();
            return index + 3;
        }
    }

    internal sealed class ComponentKeyFragment
    {
        public string Key;

        public ComponentKeyFragment(string key)
        {
            Key = key;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.SetKey(Key);
            return index;
        }
    }

    internal sealed class ScopeDisposer : FSharpFunc<Unit, Unit>
    {
        public FSharpValueOption<IServiceScope> scope;

        internal ScopeDisposer(FSharpValueOption<IServiceScope> scope)
        {
            this.scope = scope;
        }

        public override Unit Invoke(Unit unitVar)
        {
            // Disposing the scope also disposes the disposable services it created.
            if (scope.IsSome)
            {
                scope.Value.Dispose();
            }
            return null;
        }
    }

    internal sealed class ScopedServicesWriter
    {
        public IServiceProvider ServiceProvider;

        public ScopedServicesWriter(IServiceProvider serviceProvider)
        {
            ServiceProvider = serviceProvider;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Name", "fun-blazor-scoped-services");
            builder.AddAttribute(index + 1, "IsFixed", (object)true);
            builder.AddAttribute(index + 2, "Value", (object)ServiceProvider);
            return index + 3;
        }
    }

    internal sealed class ChildContentWriter
    {
        public IComponent comp;

        public ChildContentWriter(IComponent comp)
        {
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // Child content is a separate render tree, so its sequence numbers restart at 0.
            ComponentFragment.Invoke(comp, tb, 0);
        }
    }

    internal sealed class CascadingServiceWriter
    {
        public AttrRenderFragment Attributes;

        public CascadingServiceWriter(AttrRenderFragment attributes)
        {
            Attributes = attributes;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<CascadingValue<IServiceProvider>>(index);
            // With index 0: CascadingValue opens at 0, Name, IsFixed and Value take 1 to 3, next
            // is 4, ChildContent takes 4, and 5 is returned.
            var next = Attributes.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ChildContentWriter(comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed class ScopedServiceFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
    {
        internal static readonly ScopedServiceFactory Instance = new ScopedServiceFactory();

        internal ScopedServiceFactory()
        {
        }

        public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
        {
            // A new scope per component instance gives this screen its own scoped services, such
            // as its own IShareStore, separate from the app-wide one.
            var scope = FSharpValueOption<IServiceScope>.NewValueSome(hook.ServiceProvider.GetService<IServiceScopeFactory>().CreateScope());
            // Tied to OnDispose so the scope ends with the component; when the Guid key makes
            // Blazor drop the old instance, its scope is disposed and the new instance creates
            // another.
            CommonExtensions.AddToObservable<Unit>(hook.OnDispose, new ScopeDisposer(scope));

            // scope is created as Some just above, so this resolves to the new scope's provider.
            var serviceProvider = scope.IsSome ? scope.Value.ServiceProvider : hook.ServiceProvider;
            // The screen's own share store keeps its own booking; the signed-in session (user, site,
            // texts, rights) is the app's, as the start left it.
            LanriNor.Client.Components.Stores.CopySession(hook.ServiceProvider.GetRequiredService<IShareStore>(), serviceProvider.GetRequiredService<IShareStore>());
            // IsFixed true tells Blazor the cascaded provider never changes, so descendants are
            // not re-rendered for it; the fixed Name is how descendants ask for this provider.
            var attributes = new AttrRenderFragment(new ScopedServicesWriter(serviceProvider).Invoke);
            return Task.FromResult(new NodeRenderFragment(new CascadingServiceWriter(attributes).Invoke));
        }
    }

    internal static class ScopedDIComponentRenderer
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DIComponent<IComponentHook>>(index);
            var key = "DIComponent-" + Guid.NewGuid().ToString();
            var keyFragment = new AttrRenderFragment(new ComponentKeyFragment(key).Invoke);
            // The key adds no sequence number, so next is index + 1 and the method returns index +
            // 3.
            var next = keyFragment.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "RenderFn", (object)ScopedServiceFactory.Instance);
            builder.AddAttribute(next + 1, "IsStatic", (object)false);
            builder.CloseComponent();
            return next + 2;
        }
    }
}
