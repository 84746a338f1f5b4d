/*
 * Builds a Blazor settings form for a part widget that holds one switch. config opens a keyed DI
 * component that supplies a component hook and a share store to LoadConfig. LoadConfig turns
 * props.configText into an adaptive form and points props.GetConfig at that form. It then renders
 * through the store's i18n value, so the form is rebuilt on a language change. RenderForm binds
 * the form's AutoPrintMarkReport field to a MudSwitch built by AutoPrintSwitch.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;

namespace LanriNor.Client.Components.Part;

[AutoOpen]
public static partial class Config
{
    public static NodeRenderFragment config(WidgetConfigViewProp props) =>
        new NodeRenderFragment((comp, builder, index) =>
        {
            builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore>>>(index);
            // A stable key lets Blazor keep the DI component and its state across re-renders.
            var key = "DIComponent-config";
            builder.SetKey(key);
            builder.AddAttribute(index + 1, "RenderFn",
                FuncConvert.FromFunc<Tuple<IComponentHook, IShareStore>, Task<NodeRenderFragment>>(services => LoadConfig(props, services)));
            builder.AddAttribute(index + 2, "IsStatic", false);
            builder.CloseComponent();
            // Three sequence numbers were used (index to index + 2), so the next fragment starts
            // at index + 3; SetKey takes no sequence number.
            return index + 3;
        });

    private static Task<NodeRenderFragment> LoadConfig(WidgetConfigViewProp props, Tuple<IComponentHook, IShareStore> services)
    {
        var hook = services.Item1;
        var store = services.Item2;
        var parsed = AppHttpClientExtensions.fromJson<PartConfig>(props.configText);
        // If the JSON cannot be parsed, a PartConfig built with true is used instead of failing.
        var config = parsed.IsOk ? parsed.ResultValue : new PartConfig(true);
        var configForm = hook.UseAdaptiveForm<PartConfig, string>(config);

        // The form is read only when GetConfig is called, so the result includes every change made
        // through the switch up to that moment.
        props.GetConfig = FuncConvert.FromFunc<Unit, string>(_ =>
            JsonSerializer.Serialize(configForm.GetValue(), AppHttpClientExtensions.jsonOptions));

        IAdaptiveValue<I18n> i18nValue = ShareStore.GetI18n(store);
        // bind calls RenderForm again for each new i18n value, so the label is translated again
        // with the current language.
        return Task.FromResult(DslAdaptive.adapt.Run(AValModule.bind(
            FuncConvert.FromFunc<I18n, IAdaptiveValue<NodeRenderFragment>>(i18n => RenderForm(configForm, i18n)),
            i18nValue)));
    }

    private static IAdaptiveValue<NodeRenderFragment> RenderForm(AdaptiveForm<PartConfig, string> configForm, I18n i18n)
    {
        var autoPrintField = configForm.UseField<bool>(c => c.AutoPrintMarkReport);
        // The field gives a tuple of the current value and its setter, and each change to it
        // rebuilds the switch with fresh values.
        var autoPrintSwitch = DslAdaptive.adapt.Run(AValModule.bind(
            FuncConvert.FromFunc<Tuple<bool, FSharpFunc<bool, Unit>>, IAdaptiveValue<NodeRenderFragment>>(binding =>
                AValModule.constant(AutoPrintSwitch(i18n, binding))),
            autoPrintField));

        IEnumerable<NodeRenderFragment> childItems =
            FSharpList<NodeRenderFragment>.Cons(autoPrintSwitch, FSharpList<NodeRenderFragment>.Empty);
        // The child list holds the switch as its only item.
        return AValModule.constant(new NodeRenderFragment(new ChildrenRenderer(childItems).Invoke));
    }

    private static NodeRenderFragment AutoPrintSwitch(I18n i18n, Tuple<bool, FSharpFunc<bool, Unit>> binding) =>
        new NodeRenderFragment((comp, builder, index) =>
        {
            builder.OpenComponent<MudSwitch<bool>>(index);
            var label = i18n.tran("Widgets.Toolpart.Config.AutoPrintMarkReport");
            builder.AddAttribute(index + 1, "Color", MudBlazor.Color.Primary);
            builder.AddAttribute(index + 2, "Label", label);
            var isChecked = binding.Item1;
            var onChanged = binding.Item2;
            builder.AddAttribute(index + 3, "Value", isChecked);
            // The F# setter is wrapped in an EventCallback tied to comp, so toggling the switch
            // writes the value back into the form.
            builder.AddAttribute(index + 4, "ValueChanged",
                EventCallback.Factory.Create<bool>(comp, new Action<bool>(value => onChanged.Invoke(value))));
            builder.CloseComponent();
            // Five sequence numbers were used, from index to index + 4.
            return index + 5;
        });

    internal sealed partial class ChildrenRenderer
    {
        public IEnumerable<NodeRenderFragment> childItems;

        public ChildrenRenderer(IEnumerable<NodeRenderFragment> childItems)
        {
            this.childItems = childItems;
        }
    }
}
