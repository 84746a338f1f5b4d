/*
 * Renders the user settings form: three optional text fields and a merge switch, each bound to a
 * field of the config form through its own binder. TextField adapts an optional string field into
 * the plain string and setter pair that a text input needs.
 */
using System;
using System.Linq.Expressions;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Logistics.SmartBooker;

public static partial class UserConfigView
{
    /// <summary>The user's settings: default from / to cost centre and reason, merging duplicate parts.</summary>
    internal sealed partial class ConfigFormEnvironment
    {
        /// <summary>
        /// Converts in both directions: None shows as an empty string, and an empty or null input
        /// is stored back as None rather than as Some of an empty string.
        /// </summary>
        IAdaptiveValue<Tuple<string, FSharpFunc<string, Unit>>> TextField(Expression<Func<UserConfig, FSharpOption<string>>> field)
        {
            FSharpFunc<FSharpOption<string>, Unit> set = configForm.UseFieldSetter(field);
            return AValModule.map(FuncConvert.FromFunc<FSharpOption<string>, Tuple<string, FSharpFunc<string, Unit>>>(value =>
                Tuple.Create(value != null ? value.Value : "", FuncConvert.FromFunc<string, Unit>(x => set.Invoke(string.IsNullOrEmpty(x) ? null : FSharpOption<string>.Some(x))))),
                configForm.UseFieldValue(field));
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            NodeRenderFragment[] fields =
            {
                DslAdaptive.adapt.Run(AValModule.bind(new FromCostCenterBinder(i18n), TextField(x => x.DefaultFromCostCenter))),
                DslAdaptive.adapt.Run(AValModule.bind(new ToCostCenterBinder(i18n), TextField(x => x.DefaultToCostCenter))),
                DslAdaptive.adapt.Run(AValModule.bind(new ReasonBinder(i18n), TextField(x => x.DefaultReason))),
                DslAdaptive.adapt.Run(AValModule.bind(new MergeSwitchBinder(i18n), configForm.UseField(x => x.MergeDuplicateParts))),
            };
            // Each field writes from the index the previous one returned, so the order of the
            // array is the order on screen.
            foreach (NodeRenderFragment field in fields)
                index = field.Invoke(comp, builder, index);
            return index;
        }
    }
}
