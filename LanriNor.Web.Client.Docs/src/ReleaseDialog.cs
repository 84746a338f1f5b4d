using System;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;
using static LanriNor.Client.Share.Dialogs;

namespace LanriNor.Client.Docs
{
    public static class ReleaseDialog
    {
        /// <summary>
        /// SVG path markup handed to MudIconButton's Icon parameter by renderCloseButton.
        /// </summary>
        private const string CloseIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>";

        /// <summary>
        /// Written to local storage under the "release-version" key when the confirm button is
        /// clicked.
        /// </summary>
        internal static string currentVersion { get; } = "release_如何指定索引优先使用呢";

        /// <summary>
        /// Adapts releaseDialog into an F# function over dialog props, so the dialog host's Close
        /// callback becomes the onClose that both buttons invoke.
        /// </summary>
        internal static readonly FSharpFunc<FunDialogProps, NodeRenderFragment> dialogContent =
            FuncConvert.FromFunc<FunDialogProps, NodeRenderFragment>(ctx => releaseDialog(ctx.Close));

        internal static NodeRenderFragment releaseDialog(FSharpFunc<Unit, Unit> onClose)
        {
            // Emits a DIComponent that resolves the component hook and local storage service as a
            // tuple and passes them to renderInjected. Like every render step below, it returns
            // the next free sequence number.
            return new NodeRenderFragment((comp, builder, index) =>
            {
                builder.OpenComponent<DIComponent<Tuple<IComponentHook, ILocalStorageService>>>(index);
                // A fresh Guid key on every render gives Blazor a key it has not seen before, so
                // the previous DIComponent instance is discarded and a new one is created.
                builder.SetKey("DIComponent-" + Guid.NewGuid().ToString());
                builder.AddAttribute(index + 1, "RenderFn",
                    FuncConvert.FromFunc<Tuple<IComponentHook, ILocalStorageService>, Task<NodeRenderFragment>>(
                        x => renderInjected(onClose, x.Item1, x.Item2)));
                builder.AddAttribute(index + 2, "IsStatic", false);
                builder.CloseComponent();
                return index + 3;
            });
        }

        public static void checkReleaseVersion(IComponentHook hook)
        {
            // The task runs after the hook's first render and resolves local storage from the
            // hook's service provider at that point, not when checkReleaseVersion is called.
            hook.AddFirstAfterRenderTask(FuncConvert.FromFunc<Unit, Task>(async _ =>
            {
                var localStorage = hook.ServiceProvider.GetRequiredService<ILocalStorageService>();
                await localStorage.GetItemAsync<string>("release-version");
            }));
        }

        private static Task<NodeRenderFragment> renderInjected(FSharpFunc<Unit, Unit> onClose, IComponentHook hook, ILocalStorageService localStorage)
        {
            // Subscribes to the shared store's adaptive I18n value, so the content below is
            // rebuilt whenever the language changes.
            IAdaptiveValue<Fun.Blazor.I18n.I18n> i18nValue = ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook));
            var content = AValModule.bind(
                FuncConvert.FromFunc<Fun.Blazor.I18n.I18n, IAdaptiveValue<NodeRenderFragment>>(
                    i18n => AValModule.constant(renderContent(onClose, localStorage, i18n))),
                i18nValue);
            // The bound value is turned into a render fragment and completed synchronously; the
            // RenderFn signature requires a Task.
            return Task.FromResult(DslAdaptive.adapt.Run(content));
        }

        private static NodeRenderFragment renderContent(FSharpFunc<Unit, Unit> onClose, ILocalStorageService localStorage, Fun.Blazor.I18n.I18n i18n)
        {
            return new NodeRenderFragment((comp, builder, index) =>
            {
                // The three helpers are chained by sequence number: starting at index 0, the close
                // button uses 0–3, the paper 4–7 and the confirm button 8–11, and 12 is returned.
                int next = renderCloseButton(onClose, comp, builder, index);
                next = renderPaper(comp, builder, next);
                return renderConfirmButton(onClose, localStorage, comp, builder, next);
            });
        }

        private static int renderCloseButton(FSharpFunc<Unit, Unit> onClose, IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudIconButton>(index);
            // Absolute positioning pins the button to the top-right corner of the dialog, and the
            // background colour keeps it readable over the iframe.
            builder.AddAttribute(index + 1, "style", "position: absolute; top: 0px; right: 0px; background-color: var(--mud-palette-background); ");
            builder.AddAttribute(index + 2, "Icon", CloseIcon);
            builder.AddAttribute(index + 3, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(comp, _ => onClose.Invoke(null)));
            builder.CloseComponent();
            return index + 4;
        }

        private static int renderPaper(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudPaper>(index);
            builder.AddAttribute(index + 1, "style", "overflow: hidden; height: 100%; ");
            builder.AddAttribute(index + 2, "Elevation", 10);
            // The child fragment has its own sequence space, so the iframe starts again at 0
            // instead of continuing from the paper's index.
            builder.AddAttribute(index + 3, "ChildContent", new RenderFragment(tb => renderDocsFrame(comp, tb, 0)));
            builder.CloseComponent();
            return index + 4;
        }

        private static int renderDocsFrame(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, "iframe");
            builder.AddAttribute(index + 1, "style", "height: 100%; ");
            // The docs page loads in an iframe that fills the paper's full height.
            builder.AddAttribute(index + 2, "src", "/client/docs");
            builder.CloseElement();
            return index + 3;
        }

        private static int renderConfirmButton(FSharpFunc<Unit, Unit> onClose, ILocalStorageService localStorage, IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudButton>(index);
            builder.AddAttribute(index + 1, "Variant", Variant.Filled);
            builder.AddAttribute(index + 2, "Color", Color.Primary);
            builder.AddAttribute(index + 3, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(comp, _ =>
                {
                    // The current version is recorded before the dialog is closed.
                    localStorage.SetItemAsync("release-version", currentVersion);
                    onClose.Invoke(null);
                }));
            builder.CloseComponent();
            return index + 4;
        }
    }
}
