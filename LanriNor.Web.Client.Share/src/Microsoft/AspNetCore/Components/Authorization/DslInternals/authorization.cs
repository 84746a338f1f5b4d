/*
 * Provides F# builder operations for authorization views, mapping each keyword onto a named
 * component parameter. Template operations take a function from AuthenticationState to a node
 * fragment, while the Authorizing overloads accept a fragment, a sequence of fragments, or a
 * string, int or double that is turned into a text node. Every operation receives the previous
 * fragment as render and returns a new AttrRenderFragment that keeps it, so operations compose in
 * sequence. AuthorizeViewBuilder inherits all of these and adds Policy and Roles.
 */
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
    /// Base builder whose operations cover the content slots and the Resource parameter; the
    /// derived view builder reuses them unchanged.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public class AuthorizeViewCoreBuilder<FunBlazorGeneric> : Fun.Blazor.ComponentWithDomAndChildAttrBuilder<FunBlazorGeneric> where FunBlazorGeneric : Microsoft.AspNetCore.Components.IComponent
    {
        /// <summary>
        /// Template receives a function instead of a ready fragment, so the content is produced
        /// from an AuthenticationState value rather than fixed when the builder runs; NotAuthorized
        /// and Authorized follow the same pattern.
        /// </summary>
        [CustomOperation("ChildContent")]
        public Fun.Blazor.AttrRenderFragment ChildContent([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, [InlineIfLambda] FSharpFunc<AuthenticationState, Fun.Blazor.NodeRenderFragment> fn) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Template<AuthenticationState>(render, "ChildContent", fn).Invoke);
        [CustomOperation("NotAuthorized")]
        public Fun.Blazor.AttrRenderFragment NotAuthorized([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, [InlineIfLambda] FSharpFunc<AuthenticationState, Fun.Blazor.NodeRenderFragment> fn) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Template<AuthenticationState>(render, "NotAuthorized", fn).Invoke);
        [CustomOperation("Authorized")]
        public Fun.Blazor.AttrRenderFragment Authorized([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, [InlineIfLambda] FSharpFunc<AuthenticationState, Fun.Blazor.NodeRenderFragment> fn) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Template<AuthenticationState>(render, "Authorized", fn).Invoke);
        /// <summary>
        /// The single-fragment overload hands render straight to Child, whereas the other
        /// Authorizing overloads build the child on None and join render through Chain.
        /// </summary>
        [CustomOperation("Authorizing")]
        public Fun.Blazor.AttrRenderFragment Authorizing([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, Fun.Blazor.NodeRenderFragment fragment) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Child(render, "Authorizing", fragment).Invoke);
        [CustomOperation("Authorizing")]
        public Fun.Blazor.AttrRenderFragment Authorizing([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, IEnumerable<Fun.Blazor.NodeRenderFragment> fragments)
        {
            // Nodes folds the whole sequence into one node fragment so it can fill the single
            // Authorizing slot.
            Fun.Blazor.NodeRenderFragment node = new Fun.Blazor.NodeRenderFragment(new AutocompleteRendering.AttrWriters.Nodes(fragments).Invoke);
            // None is used as the base so this writer carries only the Authorizing child; the
            // earlier fragment is attached by the Chain on the next line.
            Fun.Blazor.AttrRenderFragment authorizing = new Fun.Blazor.AttrRenderFragment(new AutocompleteRendering.AttrWriters.Child(AutocompleteRendering.AttrWriters.None, "Authorizing", node).Invoke);
            return new Fun.Blazor.AttrRenderFragment(new AutocompleteRendering.AttrWriters.Chain(render, authorizing).Invoke);
        }
        /// <summary>
        /// A string is wrapped as a text node; the int and double overloads below repeat the same
        /// steps for numbers.
        /// </summary>
        [CustomOperation("Authorizing")]
        public Fun.Blazor.AttrRenderFragment Authorizing([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, string x)
        {
            // Assigning to object boxes value types in the numeric overloads, which lets one Text
            // writer handle strings and numbers alike.
            object content = x;
            Fun.Blazor.NodeRenderFragment node = new Fun.Blazor.NodeRenderFragment(new AutocompleteRendering.AttrWriters.Text(content).Invoke);
            Fun.Blazor.AttrRenderFragment authorizing = new Fun.Blazor.AttrRenderFragment(new AutocompleteRendering.AttrWriters.Child(AutocompleteRendering.AttrWriters.None, "Authorizing", node).Invoke);
            return new Fun.Blazor.AttrRenderFragment(new AutocompleteRendering.AttrWriters.Chain(render, authorizing).Invoke);
        }
        [CustomOperation("Authorizing")]
        public Fun.Blazor.AttrRenderFragment Authorizing([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, int x)
        {
            object content = x;
            Fun.Blazor.NodeRenderFragment node = new Fun.Blazor.NodeRenderFragment(new AutocompleteRendering.AttrWriters.Text(content).Invoke);
            Fun.Blazor.AttrRenderFragment authorizing = new Fun.Blazor.AttrRenderFragment(new AutocompleteRendering.AttrWriters.Child(AutocompleteRendering.AttrWriters.None, "Authorizing", node).Invoke);
            return new Fun.Blazor.AttrRenderFragment(new AutocompleteRendering.AttrWriters.Chain(render, authorizing).Invoke);
        }
        [CustomOperation("Authorizing")]
        public Fun.Blazor.AttrRenderFragment Authorizing([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, double x)
        {
            object content = x;
            Fun.Blazor.NodeRenderFragment node = new Fun.Blazor.NodeRenderFragment(new AutocompleteRendering.AttrWriters.Text(content).Invoke);
            Fun.Blazor.AttrRenderFragment authorizing = new Fun.Blazor.AttrRenderFragment(new AutocompleteRendering.AttrWriters.Child(AutocompleteRendering.AttrWriters.None, "Authorizing", node).Invoke);
            return new Fun.Blazor.AttrRenderFragment(new AutocompleteRendering.AttrWriters.Chain(render, authorizing).Invoke);
        }
        /// <summary>
        /// Resource accepts any object and forwards it unchanged under the name "Resource".
        /// </summary>
        [CustomOperation("Resource")]
        public Fun.Blazor.AttrRenderFragment Resource([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, object x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<object>(render, "Resource", x).Invoke);
    }

    /// <summary>
    /// Inherits every content and Resource operation from the core builder and adds only the Policy
    /// and Roles string parameters.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public class AuthorizeViewBuilder<FunBlazorGeneric> : AuthorizeViewCoreBuilder<FunBlazorGeneric> where FunBlazorGeneric : Microsoft.AspNetCore.Components.IComponent
    {
        [CustomOperation("Policy")]
        public Fun.Blazor.AttrRenderFragment Policy([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, string x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<string>(render, "Policy", x).Invoke);
        /// <summary>
        /// The roles string is forwarded as one value; no splitting or validation happens here.
        /// </summary>
        [CustomOperation("Roles")]
        public Fun.Blazor.AttrRenderFragment Roles([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, string x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<string>(render, "Roles", x).Invoke);
    }
}
