/*
 * Builds the SmartBooker page from Blazor render fragments written as F# function objects; each
 * takes a component, a render tree builder and a sequence index and returns the next free index.
 * SmartBookerLayout puts a toolbar and a section in a full-height div, and smartBookerSection
 * hosts the main view inside a DIComponent that resolves a hook and a share store. The section
 * then chains adaptive binds over the store's i18n value, Hooks.AreUsersLoaded and Hooks.HasSites,
 * so the view is recomputed when any of them changes. Other DIComponent renderers pass factories
 * that register set-up work on the hook's first-after-render event, one of them switching between
 * page 1 and page 2 on Stores.IsFinalStep. Smaller renderers emit keys, an error severity, text,
 * an alert, dividers and a centred loader.
 */
using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.Logistics.SmartBooker
{
    public static partial class SmartBooker
    {
        /// <summary>
        /// SmartBookerLayout passes this to smartBookerSection as the main view.
        /// </summary>
        internal static NodeRenderFragment mainPage =>
            global::d.l.Client.Logistics.SmartBooker.SmartBooker.HeaderFragment;

        internal static ComponentWithChildBuilder<DIComponent<IComponentHook>> PageHookBuilder =>
            global::d.l.Client.Logistics.SmartBooker.SmartBooker.HookComponent;

        /// <summary>
        /// Each call builds a new ShareDiRenderer around mainView, and each run of that renderer
        /// makes a new Guid-based key.
        /// </summary>
        public static NodeRenderFragment smartBookerSection(NodeRenderFragment mainView) =>
            new NodeRenderFragment(new ShareDiRenderer(mainView).Invoke);

        public static NodeRenderFragment smarbooker =>
            global::d.l.Client.Logistics.SmartBooker.SmartBooker.FooterFragment;

        internal static ComponentWithChildBuilder<DIComponent<IComponentHook>> SmartBookerHookBuilder =>
            global::d.l.Client.Logistics.SmartBooker.SmartBooker.FooterComponent;

        /// <summary>
        /// Attribute fragment that sets the Blazor key of the component currently open in the
        /// builder. It uses no sequence number, so it returns index unchanged.
        /// </summary>
        internal sealed class DiComponentKey
        {
            public string Key;

            public DiComponentKey(string key)
            {
                Key = key;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Blazor applies SetKey to the frame opened last, so this must run right after
                // OpenComponent or OpenElement.
                builder.SetKey(Key);
                return index;
            }
        }

        /// <summary>
        /// Registered by HookPageFactory on the hook's first-after-render event, so this set-up
        /// runs after the first render and not while the fragment is built.
        /// </summary>
        internal sealed class HookStepsAction : FSharpFunc<Unit, Unit>
        {
            public IComponentHook hook;

            internal HookStepsAction(IComponentHook hook)
            {
                this.hook = hook;
            }

            /// <summary>
            /// Returns null because compiled F# code represents the unit value as null.
            /// </summary>
            public override Unit Invoke(Unit unitVar0)
            {
                Hooks_Steps.BindCallbacks(hook);
                Hooks.StartTimeoutTimer(hook);
                Hooks.StartPollingTimer(hook);
                Hooks_Steps.LoadSteps(hook, null);
                return null;
            }
        }

        /// <summary>
        /// Maps the final-step flag to a constant fragment: true gives page2 and false gives page1.
        /// The value can be constant because the outer bind calls this again whenever the flag
        /// changes.
        /// </summary>
        internal sealed class PageSelector : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// The selector has no state, so one shared instance serves every bind.
            /// </summary>
            internal static readonly PageSelector Instance = new PageSelector();

            internal PageSelector()
            {
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool shouldFocusPage2)
            {
                if (shouldFocusPage2)
                {
                    return AValModule.constant<NodeRenderFragment>(SmartBooker_Page2.page2);
                }
                return AValModule.constant<NodeRenderFragment>(SmartBooker_Page1.page1);
            }
        }

        /// <summary>
        /// RenderFn for the DIComponent that DiComponentRenderer opens; it receives the hook
        /// resolved by dependency injection.
        /// </summary>
        internal sealed class HookPageFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
        {
            internal static readonly HookPageFactory Instance = new HookPageFactory();

            internal HookPageFactory()
            {
            }

            public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
            {
                CommonExtensions.AddToObservable<Unit>(hook.OnFirstAfterRender, new HookStepsAction(hook));
                // Re-runs PageSelector on every change of Stores.IsFinalStep: false shows page1,
                // and a later switch to true shows page2.
                var page = AValModule.bind<bool, NodeRenderFragment>(PageSelector.Instance, Stores.IsFinalStep(hook));
                // Nothing is awaited, so the adapted fragment is returned as an already completed
                // task.
                return Task.FromResult(DslAdaptive.adapt.Run(page));
            }
        }

        /// <summary>
        /// Sequence layout: the component takes index and the key fragment gets index + 1, which it
        /// returns unchanged. RenderFn therefore lands on index + 1 and IsStatic on index + 2, and
        /// index + 3 is returned. For example, index 0 gives RenderFn 1 and IsStatic 2, and the
        /// method returns 3.
        /// </summary>
        internal static class DiComponentRenderer
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<IComponentHook>>(index);
                var key = new AttrRenderFragment(new DiComponentKey("DIComponent-" + Guid.NewGuid()).Invoke);
                int next = key.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "RenderFn", HookPageFactory.Instance);
                builder.AddAttribute(next + 1, "IsStatic", false);
                builder.CloseComponent();
                return next + 2;
            }
        }

        /// <summary>
        /// Behaves like DiComponentKey: it sets the key of the open component and uses no sequence
        /// number. ShareDiRenderer uses this one.
        /// </summary>
        internal sealed class DiComponentKeyed
        {
            public string Key;

            public DiComponentKeyed(string key)
            {
                Key = key;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.SetKey(Key);
                return index;
            }
        }

        /// <summary>
        /// Attribute fragment that sets the MudBlazor Severity parameter to Error and uses one
        /// sequence number.
        /// </summary>
        internal static class SeverityAttrRenderer
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Severity", Severity.Error);
                return index + 1;
            }
        }

        /// <summary>
        /// Emits Text as a text node at index and uses one sequence number.
        /// </summary>
        internal sealed class TextContentFragment
        {
            public string Text;

            public TextContentFragment(string text)
            {
                Text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Text);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment to Blazor's RenderFragment delegate so it can be passed as
        /// ChildContent.
        /// </summary>
        internal sealed class ChildContentInvoker
        {
            public NodeRenderFragment content;
            public IComponent comp;

            public ChildContentInvoker(NodeRenderFragment content, IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // Starts at sequence 0 because the child content is built as its own region. The
                // outer component is passed on so that nested fragments still receive the
                // component that owns them.
                content.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Opens a MudAlert and lets attrs add attributes from index + 1, then adds content as
        /// ChildContent at the index attrs returns. With SeverityAttrRenderer as attrs at index 5:
        /// the alert takes 5, Severity 6 and ChildContent 7, and 8 is returned.
        /// </summary>
        internal sealed class AlertFragment
        {
            public AttrRenderFragment attrs;
            public NodeRenderFragment content;

            public AlertFragment(AttrRenderFragment attrs, NodeRenderFragment content)
            {
                this.attrs = attrs;
                this.content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudAlert>(index);
                int next = attrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ChildContentInvoker(content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal static class LoaderDivRenderer
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // A flex column that fills its parent and centres the shared pureLoader both ways.
                // The loader starts at index + 2, after the div and its style, and its returned
                // index is passed on.
                builder.OpenElement(index, "div");
                builder.AddAttribute(index + 1, "style", "height: 100%; width: 100%; display: flex; flex-direction: column; align-items: center; justify-content: center; ");
                int next = LanriNor.Client.Share.Loader.pureLoader.Invoke(comp, builder, index + 2);
                builder.CloseElement();
                return next;
            }
        }

        internal sealed partial class LoadingBindFunc : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// Innermost step of the bind chain. LoadingHookFunc binds it over Hooks.HasSites, and
            /// it holds the main view, the localization and the AreUsersLoaded value (stored as
            /// isLoading) captured from the outer steps.
            /// </summary>
            public NodeRenderFragment mainView;
            public Fun.Blazor.I18n.I18n Localization;
            public bool isLoading;

            internal LoadingBindFunc(NodeRenderFragment mainView, Fun.Blazor.I18n.I18n i18n, bool isLoading)
            {
                this.mainView = mainView;
                Localization = i18n;
                this.isLoading = isLoading;
            }
        }

        /// <summary>
        /// Middle step of the chain, called again each time Hooks.AreUsersLoaded changes.
        /// </summary>
        internal sealed class LoadingHookFunc : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
        {
            public NodeRenderFragment mainView;
            public IComponentHook hook;
            public Fun.Blazor.I18n.I18n Localization;

            internal LoadingHookFunc(NodeRenderFragment mainView, IComponentHook hook, Fun.Blazor.I18n.I18n i18n)
            {
                this.mainView = mainView;
                this.hook = hook;
                Localization = i18n;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isLoading)
            {
                // Builds a new LoadingBindFunc on every users-loaded change, so the innermost step
                // always holds the latest i18n and users-loaded values along with the current
                // HasSites flag.
                return AValModule.bind<bool, NodeRenderFragment>(new LoadingBindFunc(mainView, Localization, isLoading), Hooks.HasSites(hook));
            }
        }

        /// <summary>
        /// Outermost step of the chain, called again each time the store's i18n value changes.
        /// </summary>
        internal sealed class I18nBindFunc : FSharpFunc<Fun.Blazor.I18n.I18n, IAdaptiveValue<NodeRenderFragment>>
        {
            public NodeRenderFragment mainView;
            public IComponentHook hook;

            internal I18nBindFunc(NodeRenderFragment mainView, IComponentHook hook)
            {
                this.mainView = mainView;
                this.hook = hook;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Fun.Blazor.I18n.I18n i18n)
            {
                return AValModule.bind<bool, NodeRenderFragment>(new LoadingHookFunc(mainView, hook, i18n), Hooks.AreUsersLoaded(hook));
            }
        }

        /// <summary>
        /// RenderFn for the DIComponent that ShareDiRenderer opens; the hook and share store arrive
        /// together as one tuple.
        /// </summary>
        internal sealed class ShareStoreBindFunc : FSharpFunc<Tuple<IComponentHook, IShareStore>, Task<NodeRenderFragment>>
        {
            public NodeRenderFragment mainView;

            internal ShareStoreBindFunc(NodeRenderFragment mainView)
            {
                this.mainView = mainView;
            }

            public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore> x)
            {
                IComponentHook hook = x.Item1;
                IShareStore store = x.Item2;
                // The chain runs i18n, then AreUsersLoaded, then HasSites. A change at any level
                // rebuilds every bind below it, and levels above it are left untouched.
                var view = AValModule.bind<Fun.Blazor.I18n.I18n, NodeRenderFragment>(
                    new I18nBindFunc(mainView, hook),
                    LanriNor.Client.Share.ShareStore.GetI18n(store));
                return Task.FromResult(DslAdaptive.adapt.Run(view));
            }
        }

        /// <summary>
        /// Uses the same sequence layout as DiComponentRenderer (component, key, RenderFn,
        /// IsStatic, index + 3 returned), but the DI type parameter is the hook and store tuple.
        /// </summary>
        internal sealed class ShareDiRenderer
        {
            public NodeRenderFragment mainView;

            public ShareDiRenderer(NodeRenderFragment mainView)
            {
                this.mainView = mainView;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore>>>(index);
                var key = new AttrRenderFragment(new DiComponentKeyed("DIComponent-" + Guid.NewGuid()).Invoke);
                int next = key.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "RenderFn", new ShareStoreBindFunc(mainView));
                builder.AddAttribute(next + 1, "IsStatic", false);
                builder.CloseComponent();
                return next + 2;
            }
        }

        /// <summary>
        /// HookRenderFactory registers this on the first-after-render event, so validity watching
        /// and the pending-reason and audio hooks start only after the first render.
        /// </summary>
        internal sealed class LoadingStatesAction : FSharpFunc<Unit, Unit>
        {
            public IComponentHook hook;

            internal LoadingStatesAction(IComponentHook hook)
            {
                this.hook = hook;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                Hooks.WatchValidity(hook);
                var sortedCarriers = Hooks.usePendingReasons(hook, null);
                var carriersInfoPair = Hooks.UseAudios(hook, null);
                return null;
            }
        }

        internal static class SmartBookerLayout
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "div");
                // The div takes index and its style takes index + 1; overflow hidden stops the
                // full-height container from showing its own scrollbars.
                builder.AddAttribute(index + 1, "style", "height: 100%; overflow: hidden; ");
                // The toolbar (drafts, settings) comes first, after the div and its style
                // attribute, so at index + 2; the section follows it.
                int next = Toolbar.toolbar.Invoke(comp, builder, index + 2);
                // The section starts at the index the toolbar returned, which keeps sequence
                // numbers increasing. It is built anew on every render, so its key changes each
                // time.
                next = smartBookerSection(mainPage).Invoke(comp, builder, next);
                builder.CloseElement();
                return next;
            }
        }

        /// <summary>
        /// Emits an empty MudDivider and uses one sequence number.
        /// </summary>
        internal static class DividerRendererA
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudDivider>(index);
                builder.CloseComponent();
                return index + 1;
            }
        }

        /// <summary>
        /// Same output as DividerRendererA: an empty MudDivider using one sequence number.
        /// </summary>
        internal static class DividerRendererB
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudDivider>(index);
                builder.CloseComponent();
                return index + 1;
            }
        }

        /// <summary>
        /// Emits nothing and returns index unchanged, so any place that needs a fragment can use it
        /// as a no-op.
        /// </summary>
        internal static class IdentityRenderer
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return index;
            }
        }

        internal sealed partial class DefaultPageSelector : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// The selector holds no state, so one shared instance serves every bind.
            /// </summary>
            internal static readonly DefaultPageSelector Instance = new DefaultPageSelector();

            internal DefaultPageSelector()
            {
            }
        }

        internal sealed partial class HookHolder
        {
            /// <summary>
            /// Captures the hook so that the fragment HookRenderFactory returns can reach it when
            /// it renders.
            /// </summary>
            public IComponentHook hook;

            public HookHolder(IComponentHook hook)
            {
                this.hook = hook;
            }
        }

        /// <summary>
        /// RenderFn for the DIComponent that SmartBookerDiRenderer opens.
        /// </summary>
        internal sealed class HookRenderFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
        {
            internal static readonly HookRenderFactory Instance = new HookRenderFactory();

            internal HookRenderFactory()
            {
            }

            public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
            {
                CommonExtensions.AddToObservable<Unit>(hook.OnFirstAfterRender, new LoadingStatesAction(hook));
                // The fragment is built without awaiting anything, so it is returned as an already
                // completed task. The loading set-up above runs later, on the first render.
                return Task.FromResult(new NodeRenderFragment(new HookHolder(hook).Invoke));
            }
        }

        /// <summary>
        /// Unlike the other DIComponent renderers, this one uses the fixed key "smartbooker", so
        /// the key is the same on every render, and it passes IsStatic as true. The component takes
        /// index, RenderFn index + 1 and IsStatic index + 2, and index + 3 is returned.
        /// </summary>
        internal static class SmartBookerDiRenderer
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<IComponentHook>>(index);
                builder.SetKey("smartbooker");
                builder.AddAttribute(index + 1, "RenderFn", HookRenderFactory.Instance);
                builder.AddAttribute(index + 2, "IsStatic", true);
                builder.CloseComponent();
                return index + 3;
            }
        }
    }
}
