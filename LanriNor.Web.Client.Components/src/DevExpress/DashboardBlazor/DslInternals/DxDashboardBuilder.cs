/*
 * Supplies F# computation-expression custom operations for configuring a dashboard component. Each
 * method takes the render fragment accumulated so far, plus an optional value or callback, and
 * builds a fragment object from them. It then returns a new AttrRenderFragment bound to that
 * object's Invoke, so each operation wraps the render produced by the one before. Flag options
 * come in pairs: a parameterless form and a bool form. Event options come in pairs taking a
 * unit-returning or a Task<unit>-returning callback. The apostrophe-suffixed operations take a
 * value and its change callback as one tuple and chain a separately built fragment onto the
 * existing render.
 */
namespace DevExpress.DashboardBlazor.DslInternals
{
    using Fun.Blazor;
    using Microsoft.AspNetCore.Components;
    using Microsoft.FSharp.Core;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    [Serializable]
    public class DxDashboardBuilder<FunBlazorGeneric> : ComponentWithDomAndChildAttrBuilder<FunBlazorGeneric> where FunBlazorGeneric : IComponent
    {
        /// <summary>
        /// Unlike the single-value operations, this one hands a whole string-keyed dictionary to
        /// its fragment together with the previous render.
        /// </summary>
        [CustomOperation("Attributes")]
        public AttrRenderFragment Attributes([InlineIfLambda] AttrRenderFragment render, Dictionary<string, object> x) => new AttrRenderFragment(new d.n.DashboardBlazor.AttributesFragment(render, x).Invoke);
        /// <summary>
        /// Both DashboardIdChanged overloads share one operation name, and the callback's return
        /// type decides which one applies. This overload takes a unit-returning handler, the next
        /// takes a Task&lt;unit&gt; one, and each wraps a different fragment type.
        /// </summary>
        [CustomOperation("DashboardIdChanged")]
        public AttrRenderFragment DashboardIdChanged([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<string, Unit> fn) => new AttrRenderFragment(new d.n.DashboardBlazor.DashboardIdChangedFragment(render, fn).Invoke);
        [CustomOperation("DashboardIdChanged")]
        public AttrRenderFragment DashboardIdChanged([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<string, Task<Unit>> fn) => new AttrRenderFragment(new d.n.DashboardBlazor.DashboardIdChangedTaskFragment(render, fn).Invoke);
        [CustomOperation("DashboardId")]
        public AttrRenderFragment DashboardId([InlineIfLambda] AttrRenderFragment render, string x) => new AttrRenderFragment(new d.n.DashboardBlazor.DashboardIdFragment(render, x).Invoke);
        /// <summary>
        /// Takes the id and a unit-returning change handler together as one tuple. There is no
        /// Task-returning variant of this tuple form.
        /// </summary>
        [CustomOperation("DashboardId'")]
        public AttrRenderFragment DashboardIdWithValueFn([InlineIfLambda] AttrRenderFragment render, Tuple<string, FSharpFunc<string, Unit>> valueFn)
        {
            // The value fragment is built from the two tuple items alone, without the incoming
            // render. A null tuple throws NullReferenceException here when Item1 is read.
            var valueFragment = new AttrRenderFragment(new d.n.DashboardBlazor.DashboardIdWithChangedFragment(valueFn.Item1, valueFn.Item2).Invoke);
            // The accumulated render is passed first and the new value fragment second. The
            // chain's Invoke becomes the returned fragment.
            return new AttrRenderFragment(new d.n.DashboardBlazor.ChainedFragment(render, valueFragment).Invoke);
        }
        [CustomOperation("WorkingModeChanged")]
        public AttrRenderFragment WorkingModeChanged([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<DevExpress.DashboardWeb.WorkingMode, Unit> fn) => new AttrRenderFragment(new d.n.DashboardBlazor.WorkingModeChangedFragment(render, fn).Invoke);
        [CustomOperation("WorkingModeChanged")]
        public AttrRenderFragment WorkingModeChanged([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<DevExpress.DashboardWeb.WorkingMode, Task<Unit>> fn) => new AttrRenderFragment(new d.n.DashboardBlazor.WorkingModeChangedTaskFragment(render, fn).Invoke);
        [CustomOperation("WorkingMode")]
        public AttrRenderFragment WorkingMode([InlineIfLambda] AttrRenderFragment render, DevExpress.DashboardWeb.WorkingMode x) => new AttrRenderFragment(new d.n.DashboardBlazor.WorkingModeFragment(render, x).Invoke);
        /// <summary>
        /// Same tuple shape as DashboardId' but for the WorkingMode enum. It chains through
        /// ChainedFragmentSecond rather than ChainedFragment, so the two operations do not share a
        /// chaining type.
        /// </summary>
        [CustomOperation("WorkingMode'")]
        public AttrRenderFragment WorkingModeWithValueFn([InlineIfLambda] AttrRenderFragment render, Tuple<DevExpress.DashboardWeb.WorkingMode, FSharpFunc<DevExpress.DashboardWeb.WorkingMode, Unit>> valueFn)
        {
            // Example: given a tuple of a WorkingMode value and a handler, this fragment holds
            // only those two items; the previous render joins it on the next line.
            var valueFragment = new AttrRenderFragment(new d.n.DashboardBlazor.WorkingModeWithChangedFragment(valueFn.Item1, valueFn.Item2).Invoke);
            return new AttrRenderFragment(new d.n.DashboardBlazor.ChainedFragmentSecond(render, valueFragment).Invoke);
        }
        /// <summary>
        /// For every flag option, the parameterless form and the bool form build distinct fragment
        /// types. Writing the operation with no argument and writing it with true therefore go
        /// through different types, and only the Flag-suffixed type receives the value.
        /// </summary>
        [CustomOperation("AllowMaximizeItems")]
        public AttrRenderFragment AllowMaximizeItems([InlineIfLambda] AttrRenderFragment render) => new AttrRenderFragment(new d.n.DashboardBlazor.AllowMaximizeItemsFragment(render).Invoke);
        [CustomOperation("AllowMaximizeItems")]
        public AttrRenderFragment AllowMaximizeItems([InlineIfLambda] AttrRenderFragment render, bool x) => new AttrRenderFragment(new d.n.DashboardBlazor.AllowMaximizeItemsFlagFragment(render, x).Invoke);
        [CustomOperation("EncodeHtml")]
        public AttrRenderFragment EncodeHtml([InlineIfLambda] AttrRenderFragment render) => new AttrRenderFragment(new d.n.DashboardBlazor.EncodeHtmlFragment(render).Invoke);
        [CustomOperation("EncodeHtml")]
        public AttrRenderFragment EncodeHtml([InlineIfLambda] AttrRenderFragment render, bool x) => new AttrRenderFragment(new d.n.DashboardBlazor.EncodeHtmlFlagFragment(render, x).Invoke);
        /// <summary>
        /// The endpoint string is forwarded as given, with no null or empty check here.
        /// </summary>
        [CustomOperation("Endpoint")]
        public AttrRenderFragment Endpoint([InlineIfLambda] AttrRenderFragment render, string x) => new AttrRenderFragment(new d.n.DashboardBlazor.EndpointFragment(render, x).Invoke);
        /// <summary>
        /// InitialDashboardId and InitialDashboardState each take a plain string and build their
        /// own fragment types, independent of the DashboardId operations above.
        /// </summary>
        [CustomOperation("InitialDashboardId")]
        public AttrRenderFragment InitialDashboardId([InlineIfLambda] AttrRenderFragment render, string x) => new AttrRenderFragment(new d.n.DashboardBlazor.InitialDashboardIdFragment(render, x).Invoke);
        [CustomOperation("InitialDashboardState")]
        public AttrRenderFragment InitialDashboardState([InlineIfLambda] AttrRenderFragment render, string x) => new AttrRenderFragment(new d.n.DashboardBlazor.InitialDashboardStateFragment(render, x).Invoke);
        /// <summary>
        /// Takes the LimitVisibleDataMode enum directly. Any enum value, including an undefined
        /// numeric cast, passes through without a check.
        /// </summary>
        [CustomOperation("LimitVisibleDataMode")]
        public AttrRenderFragment LimitVisibleDataMode([InlineIfLambda] AttrRenderFragment render, DevExpress.DashboardWeb.LimitVisibleDataMode x) => new AttrRenderFragment(new d.n.DashboardBlazor.LimitVisibleDataModeFragment(render, x).Invoke);
        [CustomOperation("LoadDefaultDashboard")]
        public AttrRenderFragment LoadDefaultDashboard([InlineIfLambda] AttrRenderFragment render) => new AttrRenderFragment(new d.n.DashboardBlazor.LoadDefaultDashboardFragment(render).Invoke);
        [CustomOperation("LoadDefaultDashboard")]
        public AttrRenderFragment LoadDefaultDashboard([InlineIfLambda] AttrRenderFragment render, bool x) => new AttrRenderFragment(new d.n.DashboardBlazor.LoadDefaultDashboardFlagFragment(render, x).Invoke);
        [CustomOperation("ResizeByTimer")]
        public AttrRenderFragment ResizeByTimer([InlineIfLambda] AttrRenderFragment render) => new AttrRenderFragment(new d.n.DashboardBlazor.ResizeByTimerFragment(render).Invoke);
        [CustomOperation("ResizeByTimer")]
        public AttrRenderFragment ResizeByTimer([InlineIfLambda] AttrRenderFragment render, bool x) => new AttrRenderFragment(new d.n.DashboardBlazor.ResizeByTimerFlagFragment(render, x).Invoke);
        [CustomOperation("ShowConfirmationOnBrowserClosing")]
        public AttrRenderFragment ShowConfirmationOnBrowserClosing([InlineIfLambda] AttrRenderFragment render) => new AttrRenderFragment(new d.n.DashboardBlazor.ShowConfirmationOnBrowserClosingFragment(render).Invoke);
        [CustomOperation("ShowConfirmationOnBrowserClosing")]
        public AttrRenderFragment ShowConfirmationOnBrowserClosing([InlineIfLambda] AttrRenderFragment render, bool x) => new AttrRenderFragment(new d.n.DashboardBlazor.ShowConfirmationOnBrowserClosingFlagFragment(render, x).Invoke);
        [CustomOperation("UseCardLegacyLayout")]
        public AttrRenderFragment UseCardLegacyLayout([InlineIfLambda] AttrRenderFragment render) => new AttrRenderFragment(new d.n.DashboardBlazor.UseCardLegacyLayoutFragment(render).Invoke);
        [CustomOperation("UseCardLegacyLayout")]
        public AttrRenderFragment UseCardLegacyLayout([InlineIfLambda] AttrRenderFragment render, bool x) => new AttrRenderFragment(new d.n.DashboardBlazor.UseCardLegacyLayoutFlagFragment(render, x).Invoke);
        [CustomOperation("UseNeutralFilterMode")]
        public AttrRenderFragment UseNeutralFilterMode([InlineIfLambda] AttrRenderFragment render) => new AttrRenderFragment(new d.n.DashboardBlazor.UseNeutralFilterModeFragment(render).Invoke);
        [CustomOperation("UseNeutralFilterMode")]
        public AttrRenderFragment UseNeutralFilterMode([InlineIfLambda] AttrRenderFragment render, bool x) => new AttrRenderFragment(new d.n.DashboardBlazor.UseNeutralFilterModeFlagFragment(render, x).Invoke);
    }
}
