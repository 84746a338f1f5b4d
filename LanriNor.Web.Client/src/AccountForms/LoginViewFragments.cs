/*
 * Builds the login page as Fun.Blazor render fragments. DIComponentRender mounts a keyed
 * DIComponent whose render function, LoginFactory, reads the login query from the component hook,
 * creates an isLoading flag that starts at false, and binds the view to the store's I18n value.
 * LoginPageBuilder turns the system-settings loading state into one of three results: a loader, a
 * plain user/password form, or, when Windows login is enabled, the selected form followed by a
 * spacer, a Primary-colored toggle with an i18n label, and another spacer. Each fragment takes a
 * starting sequence number and returns the next free one, so fragments compose by chaining those
 * numbers.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Result;
using LanriNor.Client.Login;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace AccountForms
{
    internal static partial class LoginViewFragments
    {
        /// <summary>
        /// Attribute fragment that sets the Blazor key on the element or component that is
        /// currently open.
        /// </summary>
        internal sealed class KeyedFragment
        {
            public string Key;

            public KeyedFragment(string key)
            {
                Key = key;
            }

            /// <summary>
            /// Returns the index unchanged because SetKey takes no sequence number, so the next
            /// attribute can use the same index.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.SetKey(Key);
                return index;
            }
        }

        internal static class FlexColumnStyle
        {
            /// <summary>
            /// Adds one inline style attribute that centers content in a full-height flex column,
            /// and uses up one sequence number.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "style", (object)"display: flex; flex-direction: column; align-items: center; justify-content: center; height: 100%; ");
                return index + 1;
            }
        }

        /// <summary>
        /// Picks the login form for the current value of the Windows-auth flag. Used with
        /// AValModule.bind, so the form is chosen again whenever that flag changes.
        /// </summary>
        internal sealed class LoginModeSelector : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
        {
            public LoginQueryState<FSharpOption<string>, string, string> loginInfo;
            public ChangeableValue<bool> isLoading;

            internal LoginModeSelector(LoginQueryState<FSharpOption<string>, string, string> loginInfo, ChangeableValue<bool> isLoading)
            {
                this.loginInfo = loginInfo;
                this.isLoading = isLoading;
            }

            /// <summary>
            /// When the flag is true, shows the Windows login, which gets only returnUrl and
            /// isLoading. When it is false, shows the user/password login, which also gets the
            /// username from the query. Either result is wrapped as a constant because the bind
            /// around it already tracks the change.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool useWindowsAuth)
            {
                if (useWindowsAuth)
                {
                    return AValModule.constant(LanriNor.Client.Login.WindowsLogin.windowsLogin(loginInfo.returnUrl, isLoading));
                }
                return AValModule.constant(LanriNor.Client.Login.UserPasswordLogin.userPasswordLogin(loginInfo.returnUrl, loginInfo.username, isLoading));
            }
        }

        /// <summary>
        /// Wraps an F# bool -&gt; unit function as a method that can become an Action&lt;bool&gt;
        /// for EventCallback.
        /// </summary>
        internal sealed class BoolCallbackInvoker
        {
            public FSharpFunc<bool, Unit> Callback;

            public BoolCallbackInvoker(FSharpFunc<bool, Unit> callback)
            {
                Callback = callback;
            }

            internal void Invoke(bool value)
            {
                Callback.Invoke(value);
            }
        }

        /// <summary>
        /// Attribute fragment for a two-way bool binding, passed to the component as a Value /
        /// ValueChanged pair.
        /// </summary>
        internal sealed class CheckedBinding
        {
            public bool value;
            public FSharpFunc<bool, Unit> OnChanged;

            public CheckedBinding(bool value, FSharpFunc<bool, Unit> onChanged)
            {
                this.value = value;
                OnChanged = onChanged;
            }

            /// <summary>
            /// Takes two sequence numbers, for example index 3 puts Value at 3 and ValueChanged at
            /// 4 and returns 5. The callback is created with comp as its receiver, so Blazor
            /// re-renders that component after the value changes.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Value", (object)value);
                builder.AddAttribute<bool>(index + 1, "ValueChanged", EventCallback.Factory.Create<bool>(comp, new Action<bool>(new BoolCallbackInvoker(OnChanged).Invoke)));
                return index + 2;
            }
        }

        /// <summary>
        /// Forwards to the wrapped attribute fragment and returns whatever next index that fragment
        /// returns.
        /// </summary>
        internal sealed class AttrFragmentInvoker
        {
            public AttrRenderFragment render2;

            public AttrFragmentInvoker(AttrRenderFragment render2)
            {
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, index);
            }
        }

        internal sealed class ColorAttributeWrapper
        {
            public AttrRenderFragment render;

            public ColorAttributeWrapper(AttrRenderFragment render)
            {
                this.render = render;
            }

            /// <summary>
            /// Runs the inner attributes first and adds Color after them, at the index they return.
            /// For example, a CheckedBinding started at 3 returns 5, so Color goes at 5 and 6 is
            /// returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Color", (object)MudBlazor.Color.Primary);
                return next + 1;
            }
        }

        internal sealed class TextContent
        {
            public string Text;

            public TextContent(string text)
            {
                Text = text;
            }

            /// <summary>
            /// Writes the text as one content node and takes one sequence number.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Text);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment to a RenderTreeBuilder callback, starting its sequence
        /// numbers at 0 and ignoring the final index.
        /// </summary>
        internal sealed class FragmentRenderer
        {
            public NodeRenderFragment fragment;
            public IComponent comp;

            public FragmentRenderer(NodeRenderFragment fragment, IComponent comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(comp, tb, 0);
            }
        }

        internal sealed partial class FragmentPair
        {
            public AttrRenderFragment _arg1_0;
            public NodeRenderFragment _arg1_1;

            public FragmentPair(AttrRenderFragment _arg1_0, NodeRenderFragment _arg1_1)
            {
                this._arg1_0 = _arg1_0;
                this._arg1_1 = _arg1_1;
            }
        }

        /// <summary>
        /// Builds the Windows-auth toggle from a (current value, setter) pair.
        /// </summary>
        internal sealed class WindowsAuthLoginFragment : FSharpFunc<Tuple<bool, FSharpFunc<bool, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            public I18n i18n;

            internal WindowsAuthLoginFragment(I18n i18n)
            {
                this.i18n = i18n;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<bool, FSharpFunc<bool, Unit>> binding)
            {
                // The attribute chain is built from the inside out. The checked binding is wrapped
                // in a forwarder and then in the Color wrapper, so Value, ValueChanged and Color
                // are emitted in that order.
                var checkedAttr = new AttrRenderFragment(new CheckedBinding(binding.Item1, binding.Item2).Invoke);
                var forwarded = new AttrRenderFragment(new AttrFragmentInvoker(checkedAttr).Invoke);
                var colored = new AttrRenderFragment(new ColorAttributeWrapper(forwarded).Invoke);
                // The label is translated each time a new pair arrives, using the I18n captured
                // when this fragment was built.
                string label = i18n.tran("Login.UseWindowsAuth", Array.Empty<object>());
                var labelFragment = new NodeRenderFragment(new TextContent(label).Invoke);
                // The colored attributes and the translated label are passed on together as one
                // FragmentPair.
                return AValModule.constant(new NodeRenderFragment(new FragmentPair(colored, labelFragment).Invoke));
            }
        }

        internal sealed partial class SetValueAction : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<bool> @this;
            public bool Value;

            public override Unit Invoke(Unit unitVar0)
            {
                @this.Value = Value;
                return null;
            }
        }

        internal sealed partial class TransactSetter : FSharpFunc<bool, Unit>
        {
            public ChangeableValue<bool> @this;

            /// <summary>
            /// Wraps the assignment in transact so that adaptive dependents see the change and can
            /// be marked out of date.
            /// </summary>
            public override Unit Invoke(bool x)
            {
                return TransactionModule.transact<Unit>(new SetValueAction(@this, x));
            }
        }

        /// <summary>
        /// Pairs each value of the flag with the same setter, so the toggle fragment receives both
        /// the current state and a way to change it.
        /// </summary>
        internal sealed class PairWithSetter : FSharpFunc<bool, Tuple<bool, FSharpFunc<bool, Unit>>>
        {
            public FSharpFunc<bool, Unit> setValue;

            internal PairWithSetter(FSharpFunc<bool, Unit> setValue)
            {
                this.setValue = setValue;
            }

            public override Tuple<bool, FSharpFunc<bool, Unit>> Invoke(bool x)
            {
                return new Tuple<bool, FSharpFunc<bool, Unit>>(x, setValue);
            }
        }

        /// <summary>
        /// Renders render1 and then render2, passing on the index render1 returns so their sequence
        /// numbers never overlap. For example, if render1 starting at 0 returns 2, render2 starts
        /// at 2.
        /// </summary>
        internal sealed class SequenceFragments
        {
            public NodeRenderFragment render1;
            public NodeRenderFragment render2;

            public SequenceFragments(NodeRenderFragment render1, NodeRenderFragment render2)
            {
                this.render1 = render1;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Partly applied sequencing: holds the first fragment and, when given a second, returns a
        /// fragment that renders both in order.
        /// </summary>
        internal sealed class FragmentSequenceClosure : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
        {
            public NodeRenderFragment render1;

            internal FragmentSequenceClosure(NodeRenderFragment render1)
            {
                this.render1 = render1;
            }

            public override NodeRenderFragment Invoke(NodeRenderFragment render2)
            {
                return new NodeRenderFragment(new SequenceFragments(render1, render2).Invoke);
            }
        }

        /// <summary>
        /// Used with AValModule.bind so that the value of the outer adaptive becomes render1 and
        /// the held Source becomes render2. The result updates when either one changes.
        /// </summary>
        internal sealed class MapAdaptiveRender : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
        {
            public IAdaptiveValue<NodeRenderFragment> Source;

            internal MapAdaptiveRender(IAdaptiveValue<NodeRenderFragment> source)
            {
                Source = source;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
            {
                return AValModule.map<NodeRenderFragment, NodeRenderFragment>(new FragmentSequenceClosure(render1), Source);
            }
        }

        /// <summary>
        /// Behaves the same as SequenceFragments, rendering render1 first and then render2 from
        /// render1's returned index.
        /// </summary>
        internal sealed class SequenceFragmentsPair
        {
            public NodeRenderFragment render1;
            public NodeRenderFragment render2;

            public SequenceFragmentsPair(NodeRenderFragment render1, NodeRenderFragment render2)
            {
                this.render1 = render1;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
            }
        }

        internal sealed class FragmentSequenceClosurePair : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
        {
            public NodeRenderFragment render1;

            internal FragmentSequenceClosurePair(NodeRenderFragment render1)
            {
                this.render1 = render1;
            }

            public override NodeRenderFragment Invoke(NodeRenderFragment render2)
            {
                return new NodeRenderFragment(new SequenceFragmentsPair(render1, render2).Invoke);
            }
        }

        /// <summary>
        /// Puts the bound fragment in front of the current value of Source.
        /// </summary>
        internal sealed class MapAdaptiveSequence : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
        {
            public IAdaptiveValue<NodeRenderFragment> Source;

            internal MapAdaptiveSequence(IAdaptiveValue<NodeRenderFragment> source)
            {
                Source = source;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
            {
                return AValModule.map<NodeRenderFragment, NodeRenderFragment>(new FragmentSequenceClosurePair(render1), Source);
            }
        }

        /// <summary>
        /// Also renders render1 and then render2, chaining their sequence numbers in the same way.
        /// </summary>
        internal sealed class FragmentSequenceTwo
        {
            public NodeRenderFragment render1;
            public NodeRenderFragment render2;

            public FragmentSequenceTwo(NodeRenderFragment render1, NodeRenderFragment render2)
            {
                this.render1 = render1;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
            }
        }

        internal sealed class FragmentSequenceClosureNext : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
        {
            public NodeRenderFragment render1;

            internal FragmentSequenceClosureNext(NodeRenderFragment render1)
            {
                this.render1 = render1;
            }

            public override NodeRenderFragment Invoke(NodeRenderFragment render2)
            {
                return new NodeRenderFragment(new FragmentSequenceTwo(render1, render2).Invoke);
            }
        }

        /// <summary>
        /// Puts the bound fragment in front of the current value of Source. It is used for the
        /// outermost step of the Windows-login layout.
        /// </summary>
        internal sealed class MapAdaptiveNext : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
        {
            public IAdaptiveValue<NodeRenderFragment> Source;

            internal MapAdaptiveNext(IAdaptiveValue<NodeRenderFragment> source)
            {
                Source = source;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
            {
                return AValModule.map<NodeRenderFragment, NodeRenderFragment>(new FragmentSequenceClosureNext(render1), Source);
            }
        }

        /// <summary>
        /// Maps the system-settings loading state to the login page content. It is meant to be
        /// bound to an adaptive loading state.
        /// </summary>
        internal sealed class LoginPageBuilder : FSharpFunc<LoadingState<LanriNor.Share.SystemSettings>, IAdaptiveValue<NodeRenderFragment>>
        {
            public IShareStore store;
            public LoginQueryState<FSharpOption<string>, string, string> loginInfo;
            public ChangeableValue<bool> isLoading;
            public I18n I18n;

            internal LoginPageBuilder(IShareStore store, LoginQueryState<FSharpOption<string>, string, string> loginInfo, ChangeableValue<bool> isLoading, I18n i18n)
            {
                this.store = store;
                this.loginInfo = loginInfo;
                this.isLoading = isLoading;
                I18n = i18n;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<LanriNor.Share.SystemSettings> state)
            {
                LanriNor.Share.SystemSettings settings;
                // Both the Loaded and Reloading states carry settings, so a reload keeps showing
                // the form instead of dropping back to the loader.
                if (state is LoadingState<LanriNor.Share.SystemSettings>.Loaded loaded)
                {
                    settings = loaded.Item;
                }
                else if (state is LoadingState<LanriNor.Share.SystemSettings>.Reloading reloading)
                {
                    settings = reloading.Item;
                }
                else
                {
                    // Any other loading state has no settings yet, so the linear loader is shown.
                    return AValModule.constant(LanriNor.Client.Share.Loader.linearLoader);
                }

                // With Windows login enabled, the user can switch between the two login forms.
                if (settings.WindowsLogin)
                {
                    // The form is chosen again by LoginModeSelector each time the store's
                    // UseWindowsAuth value changes. adapt.Run turns it into a single fragment,
                    // which is wrapped as a constant for the binds that follow.
                    IAdaptiveValue<NodeRenderFragment> loginForm = AValModule.constant(DslAdaptive.adapt.Run(AValModule.bind<bool, NodeRenderFragment>(new LoginModeSelector(loginInfo, isLoading), LanriNor.Client.Components.Stores.UseWindowsAuth(store))));
                    IAdaptiveValue<NodeRenderFragment> topSpace = AValModule.constant(LanriNor.Client.Share.BasicControls.spaceV5);
                    var toggleFragment = new WindowsAuthLoginFragment(I18n);
                    ChangeableValue<bool> useWindowsAuth = LanriNor.Client.Components.Stores.UseWindowsAuth(store);
                    FSharpFunc<bool, Unit> setUseWindowsAuth = new TransactSetter(useWindowsAuth);
                    // Maps the flag to a (value, setter) pair, binds that pair to the toggle
                    // fragment and runs it as one fragment. Flipping the toggle calls
                    // TransactSetter, which updates the same flag that selects the form.
                    IAdaptiveValue<NodeRenderFragment> toggle = AValModule.constant(DslAdaptive.adapt.Run(AValModule.bind<Tuple<bool, FSharpFunc<bool, Unit>>, NodeRenderFragment>(toggleFragment, AValModule.map<bool, Tuple<bool, FSharpFunc<bool, Unit>>>(new PairWithSetter(setUseWindowsAuth), useWindowsAuth))));
                    IAdaptiveValue<NodeRenderFragment> bottomSpace = AValModule.constant(LanriNor.Client.Share.BasicControls.spaceV5);
                    // The three binds build the layout from the end backwards. First toggle then
                    // bottomSpace, then topSpace in front of that, then loginForm in front of all.
                    // Final order: form, space, toggle, space.
                    IAdaptiveValue<NodeRenderFragment> toggleWithSpace = AValModule.bind<NodeRenderFragment, NodeRenderFragment>(new MapAdaptiveRender(bottomSpace), toggle);
                    IAdaptiveValue<NodeRenderFragment> spacedToggle = AValModule.bind<NodeRenderFragment, NodeRenderFragment>(new MapAdaptiveSequence(toggleWithSpace), topSpace);
                    return AValModule.bind<NodeRenderFragment, NodeRenderFragment>(new MapAdaptiveNext(spacedToggle), loginForm);
                }
                // With Windows login disabled, only the user/password form is shown, without any
                // toggle.
                return AValModule.constant(LanriNor.Client.Login.UserPasswordLogin.userPasswordLogin(loginInfo.returnUrl, loginInfo.username, isLoading));
            }
        }

        internal static class DividerFragment
        {
            /// <summary>
            /// Renders an empty MudDivider, which takes one sequence number.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudBlazor.MudDivider>(index);
                builder.CloseComponent();
                return index + 1;
            }
        }

        internal sealed class ErrorRegion
        {
            public LoginQueryState<FSharpOption<string>, string, string> loginInfo;

            public ErrorRegion(LoginQueryState<FSharpOption<string>, string, string> loginInfo)
            {
                this.loginInfo = loginInfo;
            }

            /// <summary>
            /// The region takes one sequence number at the outer level. Inside it, numbering
            /// restarts, which is why errorView starts at 0 and its index does not change the
            /// returned value.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
            {
                builder.OpenRegion(sequence);
                FSharpOption<string> error = loginInfo.error;
                // An F# None option is null, so with no error the region stays empty.
                if (error != null)
                {
                    // The single error message is passed as a one-element list.
                    LanriNor.Client.Share.BasicControls.errorView(FSharpList<string>.Cons(error.Value, FSharpList<string>.Empty)).Invoke(comp, builder, 0);
                }
                builder.CloseRegion();
                return sequence + 1;
            }
        }

        internal static class IdentityFragment
        {
            /// <summary>
            /// Emits nothing and returns the index unchanged. This makes it a neutral element when
            /// fragments are sequenced.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i)
            {
                return i;
            }
        }

        internal sealed partial class LoginModeFunc : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
        {
            internal LoginModeFunc()
            {
            }

            /// <summary>
            /// Shared single instance, as this function holds no captured state.
            /// </summary>
            internal static readonly LoginModeFunc Instance = new LoginModeFunc();
        }

        internal sealed partial class RendersHolder
        {
            public IEnumerable<NodeRenderFragment> renders;

            public RendersHolder(IEnumerable<NodeRenderFragment> renders)
            {
                this.renders = renders;
            }
        }

        internal sealed class FragmentComponentRenderer
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public FragmentComponentRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            /// <summary>
            /// If no component is given, DefaultArg passes null as the component. Sequence numbers
            /// start at 0.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        internal sealed partial class LoginState
        {
            public IComponentHook hook;
            public IShareStore store;
            public LoginQueryState<FSharpOption<string>, string, string> loginInfo;
            public ChangeableValue<bool> isLoading;
            public I18n I18n;

            public LoginState(IComponentHook hook, IShareStore store, LoginQueryState<FSharpOption<string>, string, string> loginInfo, ChangeableValue<bool> isLoading, I18n i18n)
            {
                this.hook = hook;
                this.store = store;
                this.loginInfo = loginInfo;
                this.isLoading = isLoading;
                I18n = i18n;
            }
        }

        internal sealed class FragmentRenderer2
        {
            public NodeRenderFragment fragment;
            public IComponent comp;

            public FragmentRenderer2(NodeRenderFragment fragment, IComponent comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(comp, tb, 0);
            }
        }

        internal sealed partial class FragmentPair2
        {
            public AttrRenderFragment _arg1_0;
            public NodeRenderFragment _arg1_1;

            public FragmentPair2(AttrRenderFragment _arg1_0, NodeRenderFragment _arg1_1)
            {
                this._arg1_0 = _arg1_0;
                this._arg1_1 = _arg1_1;
            }
        }

        internal sealed partial class LoginViewBuilder : FSharpFunc<I18n, IAdaptiveValue<NodeRenderFragment>>
        {
            public IComponentHook hook;
            public IShareStore store;
            public LoginQueryState<FSharpOption<string>, string, string> loginInfo;
            public ChangeableValue<bool> isLoading;

            internal LoginViewBuilder(IComponentHook hook, IShareStore store, LoginQueryState<FSharpOption<string>, string, string> loginInfo, ChangeableValue<bool> isLoading)
            {
                this.hook = hook;
                this.store = store;
                this.loginInfo = loginInfo;
                this.isLoading = isLoading;
            }
        }

        /// <summary>
        /// Render function that the DIComponent calls with its hook and the shared store.
        /// </summary>
        internal sealed class LoginFactory : FSharpFunc<Tuple<IComponentHook, IShareStore>, Task<NodeRenderFragment>>
        {
            internal LoginFactory()
            {
            }

            public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore> x)
            {
                IComponentHook hook = x.Item1;
                IShareStore store = x.Item2;
                // The login query is read once per call from the hook. It supplies returnUrl,
                // username and error to the fragments above.
                LoginQueryState<FSharpOption<string>, string, string> loginInfo = LanriNor.Client.Login.Hooks.ReadLoginQuery(hook);
                // A new isLoading flag is created for each call and shared by every login form
                // built from this call.
                var isLoading = new ChangeableValue<bool>(false);
                // The view is bound to the store's I18n, so a language change rebuilds it through
                // LoginViewBuilder. The work is synchronous, so Task.FromResult returns a task
                // that is already complete.
                return Task.FromResult(DslAdaptive.adapt.Run(AValModule.bind<I18n, NodeRenderFragment>(new LoginViewBuilder(hook, store, loginInfo, isLoading), LanriNor.Client.Share.ShareStore.GetI18n(store))));
            }

            internal static readonly LoginFactory Instance = new LoginFactory();
        }

        internal static class DIComponentRender
        {
            /// <summary>
            /// Sequence numbers run like this for index 5: the component takes 5, the key takes
            /// none, RenderFn takes 6, IsStatic takes 7, and 8 is returned.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore>>>(index);
                // The same key is used on every render, so Blazor matches this component to the
                // one from the previous render and keeps its state when the parent renders.
                string key = "DIComponent-" + nameof(LoginFactory);
                var keyAttr = new AttrRenderFragment(new KeyedFragment(key).Invoke);
                int next = keyAttr.Invoke(comp, builder, index + 1);
                // The DIComponent calls LoginFactory.Instance to produce its content. Passing the
                // same instance each time keeps this attribute value the same across renders.
                builder.AddAttribute(next, "RenderFn", (object)LoginFactory.Instance);
                builder.AddAttribute(next + 1, "IsStatic", (object)false);
                builder.CloseComponent();
                return next + 2;
            }
        }
    }
}
