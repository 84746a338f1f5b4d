namespace Microsoft.AspNetCore.Components.Authorization.DslInternals
{
    using System;
    using System.Collections.Generic;
    using Heron.MudCalendar;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Routing;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.AspNetCore.Components.Web.Virtualization;
    using Microsoft.FSharp.Core;

    /// <summary>
    /// Operations shared by AuthorizeView-style components. Blazor's AuthorizeView throws if both
    /// ChildContent and Authorized are set, so a view should use only one of them.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public class AuthorizeViewCoreBuilder<FunBlazorGeneric> : Fun.Blazor.ComponentWithDomAndChildAttrBuilder<FunBlazorGeneric> where FunBlazorGeneric : Microsoft.AspNetCore.Components.IComponent
    {
        /// <summary>
        /// The content receives the resolved AuthenticationState, so it can read the user's claims.
        /// </summary>
        [CustomOperation("ChildContent")]
        public Fun.Blazor.AttrRenderFragment ChildContent([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, [InlineIfLambda] FSharpFunc<AuthenticationState, Fun.Blazor.NodeRenderFragment> fn) => new Fun.Blazor.AttrRenderFragment(new AutocompleteRendering.Framework.AspNetCore.Components.Authorization.AuthorizeViewCoreChildContentFragment(render, fn).Invoke);
        [CustomOperation("NotAuthorized")]
        public Fun.Blazor.AttrRenderFragment NotAuthorized([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, [InlineIfLambda] FSharpFunc<AuthenticationState, Fun.Blazor.NodeRenderFragment> fn) => new Fun.Blazor.AttrRenderFragment(new AutocompleteRendering.Framework.AspNetCore.Components.Authorization.AuthorizeViewCoreNotAuthorizedFragment(render, fn).Invoke);
        [CustomOperation("Authorized")]
        public Fun.Blazor.AttrRenderFragment Authorized([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, [InlineIfLambda] FSharpFunc<AuthenticationState, Fun.Blazor.NodeRenderFragment> fn) => new Fun.Blazor.AttrRenderFragment(new AutocompleteRendering.Framework.AspNetCore.Components.Authorization.AuthorizeViewCoreAuthorizedFragment(render, fn).Invoke);
        /// <summary>
        /// Authorizing is shown while the authentication state is still being resolved. The
        /// overloads below accept a fragment, a list, a string, an int or a double.
        /// </summary>
        [CustomOperation("Authorizing")]
        public Fun.Blazor.AttrRenderFragment Authorizing([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, Fun.Blazor.NodeRenderFragment fragment) => new Fun.Blazor.AttrRenderFragment(new AutocompleteRendering.Framework.AspNetCore.Components.Authorization.AuthorizeViewCoreAuthorizingFragment(render, fragment).Invoke);
        /// <summary>
        /// The fragments are first combined into one node, and that node is wrapped as the
        /// Authorizing parameter. Only then is it joined to the chain, because each wrapper needs
        /// the one built before it.
        /// </summary>
        [CustomOperation("Authorizing")]
        public Fun.Blazor.AttrRenderFragment Authorizing([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, IEnumerable<Fun.Blazor.NodeRenderFragment> fragments)
        {
            Fun.Blazor.NodeRenderFragment node = new Fun.Blazor.NodeRenderFragment(new AutocompleteRendering.Framework.AspNetCore.Components.Authorization.AuthorizingFragmentsNodeFragment(fragments).Invoke);
            Fun.Blazor.AttrRenderFragment authorizing = new Fun.Blazor.AttrRenderFragment(new AutocompleteRendering.Framework.AspNetCore.Components.Authorization.AuthorizingFragmentsAttrFragment(node).Invoke);
            return new Fun.Blazor.AttrRenderFragment(new AutocompleteRendering.Framework.AspNetCore.Components.Authorization.AuthorizingFragmentsFragment(render, authorizing).Invoke);
        }
        [CustomOperation("Authorizing")]
        public Fun.Blazor.AttrRenderFragment Authorizing([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, string x)
        {
            // The value is boxed to object before it is handed to the node fragment. The int and
            // double overloads below do the same.
            object content = x;
            Fun.Blazor.NodeRenderFragment node = new Fun.Blazor.NodeRenderFragment(new AutocompleteRendering.Framework.AspNetCore.Components.Authorization.AuthorizingStringNodeFragment(content).Invoke);
            Fun.Blazor.AttrRenderFragment authorizing = new Fun.Blazor.AttrRenderFragment(new AutocompleteRendering.Framework.AspNetCore.Components.Authorization.AuthorizingStringAttrFragment(node).Invoke);
            return new Fun.Blazor.AttrRenderFragment(new AutocompleteRendering.Framework.AspNetCore.Components.Authorization.AuthorizingStringFragment(render, authorizing).Invoke);
        }
        [CustomOperation("Authorizing")]
        public Fun.Blazor.AttrRenderFragment Authorizing([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, int x)
        {
            object content = x;
            Fun.Blazor.NodeRenderFragment node = new Fun.Blazor.NodeRenderFragment(new AutocompleteRendering.Framework.AspNetCore.Components.Authorization.AuthorizingIntNodeFragment(content).Invoke);
            Fun.Blazor.AttrRenderFragment authorizing = new Fun.Blazor.AttrRenderFragment(new AutocompleteRendering.Framework.AspNetCore.Components.Authorization.AuthorizingIntAttrFragment(node).Invoke);
            return new Fun.Blazor.AttrRenderFragment(new AutocompleteRendering.Framework.AspNetCore.Components.Authorization.AuthorizingIntFragment(render, authorizing).Invoke);
        }
        [CustomOperation("Authorizing")]
        public Fun.Blazor.AttrRenderFragment Authorizing([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, double x)
        {
            object content = x;
            Fun.Blazor.NodeRenderFragment node = new Fun.Blazor.NodeRenderFragment(new AutocompleteRendering.Framework.AspNetCore.Components.Authorization.AuthorizingDoubleNodeFragment(content).Invoke);
            Fun.Blazor.AttrRenderFragment authorizing = new Fun.Blazor.AttrRenderFragment(new AutocompleteRendering.Framework.AspNetCore.Components.Authorization.AuthorizingDoubleAttrFragment(node).Invoke);
            return new Fun.Blazor.AttrRenderFragment(new AutocompleteRendering.Framework.AspNetCore.Components.Authorization.AuthorizingDoubleFragment(render, authorizing).Invoke);
        }
        /// <summary>
        /// The resource is handed to the authorization check together with the user, for example a
        /// record whose owner a policy compares with the current user.
        /// </summary>
        [CustomOperation("Resource")]
        public Fun.Blazor.AttrRenderFragment Resource([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, object x) => new Fun.Blazor.AttrRenderFragment(new AutocompleteRendering.Framework.AspNetCore.Components.Authorization.AuthorizeViewCoreResourceFragment(render, x).Invoke);
    }

    /// <summary>
    /// Adds the options that only AuthorizeView has on top of the shared core operations.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public class AuthorizeViewBuilder<FunBlazorGeneric> : AuthorizeViewCoreBuilder<FunBlazorGeneric> where FunBlazorGeneric : Microsoft.AspNetCore.Components.IComponent
    {
        /// <summary>
        /// Must name a policy registered with the authorization services.
        /// </summary>
        [CustomOperation("Policy")]
        public Fun.Blazor.AttrRenderFragment Policy([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, string x) => new Fun.Blazor.AttrRenderFragment(new AutocompleteRendering.Framework.AspNetCore.Components.Authorization.AuthorizeViewPolicyFragment(render, x).Invoke);
        /// <summary>
        /// Takes one comma-separated string. For example, "Admin,Manager" matches a user in either
        /// role.
        /// </summary>
        [CustomOperation("Roles")]
        public Fun.Blazor.AttrRenderFragment Roles([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, string x) => new Fun.Blazor.AttrRenderFragment(new AutocompleteRendering.Framework.AspNetCore.Components.Authorization.AuthorizeViewRolesFragment(render, x).Invoke);
    }
}
