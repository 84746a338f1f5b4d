/*
 * Gathers F# builder operations for standard Blazor components, split into namespaces that mirror
 * the component areas: error boundaries, routing and forms. Every operation follows one pattern:
 * it takes the fragment built so far as render plus a value or callback, wraps them with a
 * parameter name in an AttrWriters object, and returns a new AttrRenderFragment from its Invoke.
 * Value operations use Value, render-fragment templates use Template, and callbacks use Event or
 * EventTask depending on whether they return unit or Task<Unit>. No builder holds fields, so the
 * only thing carried between calls is the fragment chain.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Microsoft.AspNetCore.Components.DslInternals
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Heron.MudCalendar;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Routing;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.AspNetCore.Components.Web.Virtualization;
    using Microsoft.FSharp.Core;

    /// <summary>
    /// Builder for error-boundary components, exposing the error template and the error-count
    /// limit.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public class ErrorBoundaryBaseBuilder<FunBlazorGeneric> : Fun.Blazor.ComponentWithDomAndChildAttrBuilder<FunBlazorGeneric> where FunBlazorGeneric : IComponent
    {
        /// <summary>
        /// The error content is a function of the caught Exception, passed to Template so the
        /// rendered markup can depend on the particular error.
        /// </summary>
        [CustomOperation("ErrorContent")]
        public Fun.Blazor.AttrRenderFragment ErrorContent([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Exception, Fun.Blazor.NodeRenderFragment> fn) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Template<Exception>(render, "ErrorContent", fn).Invoke);
        /// <summary>
        /// The count is forwarded as given; this builder applies no bound, so zero or negative
        /// values reach the component unchanged.
        /// </summary>
        [CustomOperation("MaximumErrorCount")]
        public Fun.Blazor.AttrRenderFragment MaximumErrorCount([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, int x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<int>(render, "MaximumErrorCount", x).Invoke);
    }
}

namespace Microsoft.AspNetCore.Components.DslInternals.Routing
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Heron.MudCalendar;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Routing;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.AspNetCore.Components.Web.Virtualization;
    using Microsoft.FSharp.Core;

    /// <summary>
    /// Builder for the focus-on-navigate component, taking route data and a selector string.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public class FocusOnNavigateBuilder<FunBlazorGeneric> : Fun.Blazor.ComponentWithDomAttrBuilder<FunBlazorGeneric> where FunBlazorGeneric : IComponent
    {
        [CustomOperation("RouteData")]
        public Fun.Blazor.AttrRenderFragment RouteData([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, RouteData x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<RouteData>(render, "RouteData", x).Invoke);
        /// <summary>
        /// The selector string is forwarded verbatim; it is not parsed or validated here.
        /// </summary>
        [CustomOperation("Selector")]
        public Fun.Blazor.AttrRenderFragment Selector([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, string x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<string>(render, "Selector", x).Invoke);
    }

    /// <summary>
    /// Derives from the DOM-and-child base class so link content can be supplied along with these
    /// parameters.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public class NavLinkBuilder<FunBlazorGeneric> : Fun.Blazor.ComponentWithDomAndChildAttrBuilder<FunBlazorGeneric> where FunBlazorGeneric : IComponent
    {
        [CustomOperation("ActiveClass")]
        public Fun.Blazor.AttrRenderFragment ActiveClass([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, string x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<string>(render, "ActiveClass", x).Invoke);
        /// <summary>
        /// The dictionary is passed as a single parameter value under "AdditionalAttributes", not
        /// expanded into separate attributes by this method.
        /// </summary>
        [CustomOperation("AdditionalAttributes")]
        public Fun.Blazor.AttrRenderFragment AdditionalAttributes([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, IReadOnlyDictionary<string, object> x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<IReadOnlyDictionary<string, object>>(render, "AdditionalAttributes", x).Invoke);
        /// <summary>
        /// Forwards the NavLinkMatch enum value that selects how the link's active state is
        /// matched.
        /// </summary>
        [CustomOperation("Match")]
        public Fun.Blazor.AttrRenderFragment Match([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, NavLinkMatch x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<NavLinkMatch>(render, "Match", x).Invoke);
    }
}

namespace Microsoft.AspNetCore.Components.DslInternals.Forms
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Heron.MudCalendar;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.AspNetCore.Components.Web.Virtualization;
    using Microsoft.FSharp.Core;

    /// <summary>
    /// Builder for edit forms, covering the form's context, model, templated content and the three
    /// submit callbacks.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public class EditFormBuilder<FunBlazorGeneric> : Fun.Blazor.ComponentWithDomAttrBuilder<FunBlazorGeneric> where FunBlazorGeneric : IComponent
    {
        [CustomOperation("AdditionalAttributes")]
        public Fun.Blazor.AttrRenderFragment AdditionalAttributes([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, IReadOnlyDictionary<string, object> x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<IReadOnlyDictionary<string, object>>(render, "AdditionalAttributes", x).Invoke);
        /// <summary>
        /// EditContext and Model are separate operations, and this builder does not check whether
        /// both are set.
        /// </summary>
        [CustomOperation("EditContext")]
        public Fun.Blazor.AttrRenderFragment EditContext([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, EditContext x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<EditContext>(render, "EditContext", x).Invoke);
        /// <summary>
        /// Model accepts any object and forwards it unchanged.
        /// </summary>
        [CustomOperation("Model")]
        public Fun.Blazor.AttrRenderFragment Model([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, object x) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<object>(render, "Model", x).Invoke);
        /// <summary>
        /// Content is a function of the form's EditContext, passed to Template so child markup can
        /// read it.
        /// </summary>
        [CustomOperation("ChildContent")]
        public Fun.Blazor.AttrRenderFragment ChildContent([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, [InlineIfLambda] FSharpFunc<EditContext, Fun.Blazor.NodeRenderFragment> fn) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Template<EditContext>(render, "ChildContent", fn).Invoke);
        /// <summary>
        /// Each submit event has a synchronous overload using Event and an asynchronous one
        /// returning Task&lt;Unit&gt; using EventTask; F# picks the overload from the callback's
        /// return type.
        /// </summary>
        [CustomOperation("OnSubmit")]
        public Fun.Blazor.AttrRenderFragment OnSubmit([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, [InlineIfLambda] FSharpFunc<EditContext, Unit> fn) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Event<EditContext>(render, "OnSubmit", fn).Invoke);
        [CustomOperation("OnSubmit")]
        public Fun.Blazor.AttrRenderFragment OnSubmit([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, [InlineIfLambda] FSharpFunc<EditContext, Task<Unit>> fn) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.EventTask<EditContext>(render, "OnSubmit", fn).Invoke);
        /// <summary>
        /// Same synchronous and asynchronous pair as OnSubmit, bound to the "OnValidSubmit"
        /// parameter name.
        /// </summary>
        [CustomOperation("OnValidSubmit")]
        public Fun.Blazor.AttrRenderFragment OnValidSubmit([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, [InlineIfLambda] FSharpFunc<EditContext, Unit> fn) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Event<EditContext>(render, "OnValidSubmit", fn).Invoke);
        [CustomOperation("OnValidSubmit")]
        public Fun.Blazor.AttrRenderFragment OnValidSubmit([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, [InlineIfLambda] FSharpFunc<EditContext, Task<Unit>> fn) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.EventTask<EditContext>(render, "OnValidSubmit", fn).Invoke);
        /// <summary>
        /// Same pair again for "OnInvalidSubmit", each callback receiving the EditContext.
        /// </summary>
        [CustomOperation("OnInvalidSubmit")]
        public Fun.Blazor.AttrRenderFragment OnInvalidSubmit([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, [InlineIfLambda] FSharpFunc<EditContext, Unit> fn) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Event<EditContext>(render, "OnInvalidSubmit", fn).Invoke);
        [CustomOperation("OnInvalidSubmit")]
        public Fun.Blazor.AttrRenderFragment OnInvalidSubmit([InlineIfLambda] Fun.Blazor.AttrRenderFragment render, [InlineIfLambda] FSharpFunc<EditContext, Task<Unit>> fn) => new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.EventTask<EditContext>(render, "OnInvalidSubmit", fn).Invoke);
    }
}
