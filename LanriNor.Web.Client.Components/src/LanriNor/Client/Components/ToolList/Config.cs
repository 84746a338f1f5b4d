/*
 * Builds the configuration editor for the tool list widget. The render function parses the stored
 * config text into a ToolListConfig and falls back to a default when parsing fails. It then wraps
 * the value in an adaptive form and gives the caller a serializer through props.GetConfig. Finally
 * it renders one MudSwitch bound to the form's AutoPrintMarkReport field, with a label translated
 * through the store's i18n value.
 */
using System;
using System.Text.Json;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;

namespace LanriNor.Client.Components.ToolList;


public static class Config
{
    public static NodeRenderFragment config(WidgetConfigViewProp props)
    {
        var renderFn = FuncConvert.FromFunc<Tuple<IComponentHook, IShareStore>, Task<NodeRenderFragment>>(x =>
        {
            var (hook, store) = x;
            var result = AppHttpClientExtensions.fromJson<ToolListConfig>(props.configText);
            var defaultConfig = new ToolListConfig(true);
            // A parse failure is not reported; the editor silently starts from the default
            // instead.
            var toolListConfig = result.IsOk ? result.ResultValue : defaultConfig;
            var configForm = hook.UseAdaptiveForm<ToolListConfig, string>(toolListConfig);
            // The serializer reads the form when it is called rather than when it is assigned, so
            // switch edits made after rendering are included in the saved JSON.
            props.GetConfig = FuncConvert.FromFunc(() =>
            {
                return JsonSerializer.Serialize(configForm.GetValue(), AppHttpClientExtensions.jsonOptions);
            });
            return Task.FromResult(DslAdaptive.adapt.Run(AValModule.bind(
                FuncConvert.FromFunc<Fun.Blazor.I18n.I18n, IAdaptiveValue<NodeRenderFragment>>(i18n =>
                {
                    var autoPrintSwitch = DslAdaptive.adapt.Run(AValModule.bind(
                        FuncConvert.FromFunc<Tuple<bool, FSharpFunc<bool, Unit>>, IAdaptiveValue<NodeRenderFragment>>(binding =>
                            AValModule.constant(new NodeRenderFragment((comp, builder, index) =>
                            {
                                builder.OpenComponent<MudSwitch<bool>>(index);
                                var label = i18n.tran("Widgets.Toollist.Config.AutoPrintMarkReport", Array.Empty<object>());
                                builder.AddAttribute(index + 1, "Color", Color.Primary);
                                builder.AddAttribute(index + 2, "Label", label);
                                var (isChecked, setChecked) = binding;
                                builder.AddAttribute(index + 3, "Value", isChecked);
                                builder.AddAttribute(index + 4, "ValueChanged",
                                    EventCallback.Factory.Create<bool>(comp, new Action<bool>(value => setChecked.Invoke(value))));
                                builder.CloseComponent();
                                // Sequence numbers index through index+4 are used, so the next
                                // free number is index+5.
                                return index + 5;
                            }))),
                        configForm.UseField(x => x.AutoPrintMarkReport)));

                    return AValModule.constant(html.fragment(new[] { autoPrintSwitch }));
                }),
                ShareStore.GetI18n(store))));
        });

        return new NodeRenderFragment((comp, builder, index) =>
        {
            builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore>>>(index);
            // A fresh GUID key on every render makes Blazor treat the component as new instead of
            // reusing the previous instance.
            builder.SetKey("DIComponent-" + Guid.NewGuid().ToString());
            builder.AddAttribute(index + 1, "RenderFn", (object)renderFn);
            builder.AddAttribute(index + 2, "IsStatic", false);
            builder.CloseComponent();
            return index + 3;
        });
    }
}
