/*
 * Renders a right-aligned row of two icon buttons, one for drafts and one for settings, and each
 * opens its content in a large, full-width dialog. Invoke hosts the row in a DIComponent that
 * supplies the component hook and share store to Buttons. Buttons reads the cascaded dashboard
 * context and passes it only to the settings dialog.
 */
using System;
using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;

namespace LanriNor.Client.Logistics.SmartBooker
{
    /// <summary>
    /// The smart booker's toolbar (its module was lost; d.l's Toolbar keeps its slot): the parked
    /// drafts and the settings (general and per user), each opened in a dialog. The settings see
    /// the dashboard the widget sits on, whose right decides over the general settings.
    /// </summary>
    public static class Toolbar
    {
        public static NodeRenderFragment toolbar => global::d.l.Client.Logistics.SmartBooker.Toolbar.ToolbarFragment;

        /// <summary>
        /// Uses sequence numbers index to index+2 and returns index+3, so the caller's next frame
        /// starts after them.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore>>>(index);
            // Buttons is synchronous, so its fragment is wrapped in an already completed task.
            builder.AddAttribute(index + 1, "RenderFn", FuncConvert.FromFunc<Tuple<IComponentHook, IShareStore>, Task<NodeRenderFragment>>(x => Task.FromResult(Buttons(x.Item1, x.Item2))));
            builder.AddAttribute(index + 2, "IsStatic", true);
            builder.CloseComponent();
            return index + 3;
        }

        static NodeRenderFragment Buttons(IComponentHook hook, IShareStore store)
        {
            // Labels are translated once, when the fragment is built.
            Fun.Blazor.I18n.I18n i18n = ShareStore.GetI18n(store).Value;
            // Both dialogs share this one options object.
            DialogOptions options = new DialogOptions { MaxWidth = MaxWidth.Large, FullWidth = true };
            return DashboardContextCascade.consume(FuncConvert.FromFunc<FSharpOption<DashboardContext>, NodeRenderFragment>(dashboardContext => (comp, builder, index) =>
            {
                builder.OpenElement(index, "div");
                builder.AddAttribute(index + 1, "style", "display: flex; justify-content: flex-end; gap: 8px; ");
                // The div takes index and its style takes index+1, so the first button starts at
                // index+2. Each Invoke returns the next free number, which is threaded into the
                // second button.
                int next = BasicControls.IconButton.Create(
                    FuncConvert.FromAction<Unit>(_ => Dialogs.ShowDialog(hook, options, FuncConvert.FromFunc<Dialogs.FunDialogProps, NodeRenderFragment>(d => Drafts.drafts(d.Close)))),
                    FSharpOption<string>.Some(i18n.tran("Widgets.Logistics.Drafts", Array.Empty<object>())), null, null,
                    FSharpOption<string>.Some(Icons.Material.Filled.Drafts)).Invoke(comp, builder, index + 2);
                next = BasicControls.IconButton.Create(
                    FuncConvert.FromAction<Unit>(_ => Dialogs.ShowDialog(hook, options, FuncConvert.FromFunc<Dialogs.FunDialogProps, NodeRenderFragment>(d => ConfigsDialog.configDialog(dashboardContext, d.Close)))),
                    FSharpOption<string>.Some(i18n.tran("Widgets.Logistics.GeneralConfig.Title", Array.Empty<object>())), null, null,
                    FSharpOption<string>.Some(Icons.Material.Filled.Settings)).Invoke(comp, builder, next);
                builder.CloseElement();
                // Returning the last button's result lets the caller continue numbering after the
                // whole row.
                return next;
            }));
        }
    }
}
