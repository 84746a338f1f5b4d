/*
 * Exposes data source wizard settings as custom operations of an F# computation expression
 * builder, so they can be chained in markup. Each method takes the render fragment built so far
 * and returns a new AttrRenderFragment. That fragment's delegate is the Invoke method of an object
 * holding the earlier fragment and, in the overloads with a flag, the given bool. Chaining
 * therefore nests fragments, each wrapping the one before it, so the order of the operations is
 * the order of nesting.
 */
using System;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Core;
using static d.n.DashboardBlazor;

namespace DevExpress.DashboardBlazor.DslInternals
{
    /// <summary>
    /// Each operation name is shared by two overloads, so the builder tells them apart by argument
    /// count.
    /// </summary>
    [Serializable]
    public class DxDataSourceWizardBuilder<FunBlazorGeneric> : DxComplexSettingsComponentBuilder<FunBlazorGeneric>
        where FunBlazorGeneric : IComponent
    {
        /// <summary>
        /// 恢复/禁用UI 元素。
        /// </summary>
        [CustomOperation("Unregister")]
        public AttrRenderFragment Unregister([InlineIfLambda] AttrRenderFragment render)
        {
            return new AttrRenderFragment(new UnregisterFragmentSecond(render).Invoke);
        }

        /// <summary>
        /// 恢复/禁用UI 元素。
        /// </summary>
        [CustomOperation("Unregister")]
        public AttrRenderFragment Unregister([InlineIfLambda] AttrRenderFragment render, bool x)
        {
            return new AttrRenderFragment(new UnregisterFlagFragmentSecond(render, x).Invoke);
        }

        /// <summary>
        /// Allows users to specify their own SQL queries for data retrieval.
        /// </summary>
        [CustomOperation("EnableCustomSql")]
        public AttrRenderFragment EnableCustomSql([InlineIfLambda] AttrRenderFragment render)
        {
            return new AttrRenderFragment(new EnableCustomSqlFragment(render).Invoke);
        }

        /// <summary>
        /// Allows users to specify their own SQL queries for data retrieval.
        /// </summary>
        [CustomOperation("EnableCustomSql")]
        public AttrRenderFragment EnableCustomSql([InlineIfLambda] AttrRenderFragment render, bool x)
        {
            return new AttrRenderFragment(new EnableCustomSqlFlagFragment(render, x).Invoke);
        }

        [CustomOperation("AllowCreateNewJsonConnection")]
        public AttrRenderFragment AllowCreateNewJsonConnection([InlineIfLambda] AttrRenderFragment render)
        {
            return new AttrRenderFragment(new AllowCreateNewJsonConnectionFragment(render).Invoke);
        }

        /// <summary>
        /// This overload stores x in its fragment object, so the caller sets the value rather than
        /// taking the bare form.
        /// </summary>
        [CustomOperation("AllowCreateNewJsonConnection")]
        public AttrRenderFragment AllowCreateNewJsonConnection([InlineIfLambda] AttrRenderFragment render, bool x)
        {
            return new AttrRenderFragment(new AllowCreateNewJsonConnectionFlagFragment(render, x).Invoke);
        }
    }
}
