using System;
using System.Collections.Generic;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace AccountForms
{
    // The bodies of LoginViewFragments' closures that the first commit lost (written from the
    // closures beside them): the Windows-login switch, the loading bar, and the login page (the
    // loading bar over a paper holding the login form for the server's settings and the error of
    // the query string).
    internal static partial class LoginViewFragments
    {
        internal sealed partial class FragmentPair
        {
            /// <summary>The "use Windows login" switch with its label.</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudSwitch<bool>>(index);
                int next = _arg1_0.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new FragmentRenderer(_arg1_1, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal sealed partial class SetValueAction
        {
            internal SetValueAction(ChangeableValue<bool> @this, bool value)
            {
                this.@this = @this;
                Value = value;
            }
        }

        internal sealed partial class TransactSetter
        {
            internal TransactSetter(ChangeableValue<bool> @this)
            {
                this.@this = @this;
            }
        }

        internal sealed partial class LoginModeFunc
        {
            /// <summary>A linear progress bar while a sign-in runs, else nothing.</summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isLoading)
            {
                return AValModule.constant(isLoading ? LanriNor.Client.Share.Loader.linearLoader : new NodeRenderFragment(IdentityFragment.Invoke));
            }
        }

        internal sealed partial class RendersHolder
        {
            /// <summary>The renders one under another, centred in a column.</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "div");
                int next = FlexColumnStyle.Invoke(comp, builder, index + 1);
                builder.AddContent(next, new RenderFragment(new FragmentComponentRenderer(html.fragment(renders), FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseElement();
                return next + 1;
            }
        }

        internal sealed partial class FragmentPair2
        {
            /// <summary>The paper the login form sits on.</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudPaper>(index);
                int next = _arg1_0.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new FragmentRenderer2(_arg1_1, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal static class LoginPaperAttributes
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Elevation", 2);
                builder.AddAttribute(index + 1, "style", (object)"padding: 30px; width: 360px; ");
                return index + 2;
            }
        }

        internal sealed partial class LoginViewBuilder
        {
            public override IAdaptiveValue<NodeRenderFragment> Invoke(I18n i18n)
            {
                var loading = DslAdaptive.adapt.Run(AValModule.bind<bool, NodeRenderFragment>(LoginModeFunc.Instance, isLoading));
                var settings = LanriNor.Client.Components.Hooks_AppBasic.SystemSettingsHook(hook, null);
                var form = DslAdaptive.adapt.Run(AValModule.bind<LoadingState<LanriNor.Share.SystemSettings>, NodeRenderFragment>(
                    new LoginPageBuilder(store, loginInfo, isLoading, i18n), settings));
                var body = html.fragment(new NodeRenderFragment[] { new ErrorRegion(loginInfo).Invoke, form });
                var paper = new NodeRenderFragment(new FragmentPair2(LoginPaperAttributes.Invoke, body).Invoke);
                IEnumerable<NodeRenderFragment> renders = new[] { loading, LanriNor.Client.Share.BasicControls.spaceV2, paper };
                return AValModule.constant(new NodeRenderFragment(new RendersHolder(renders).Invoke));
            }
        }

        /// <summary>The login view: the sign-in the server offers, for the return url of the query string.</summary>
        internal static NodeRenderFragment loginView => DIComponentRender.Invoke;
    }
}
