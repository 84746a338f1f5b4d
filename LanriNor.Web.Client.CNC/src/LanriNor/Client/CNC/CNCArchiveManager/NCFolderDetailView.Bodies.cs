using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Share.CNC;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.CNC.CNCArchiveManager;

// The helpers NCFolderDetailView calls and no part holds: the grid cells its fields sit in (one
// column full width, two columns from the Sm breakpoint on) and the save of the status and remark
// form (the server's PUT NCFolders/{nr}, then the folder reloads).
public static partial class NCFolderDetailView
{
    private static NodeRenderFragment gridItem(NodeRenderFragment child, int sm) =>
        RenderComponent<MudItem>((comp, builder, index) =>
        {
            builder.AddAttribute(index, "xs", 12);
            builder.AddAttribute(index + 1, "sm", sm);
            return index + 2;
        }, child);

    internal static NodeRenderFragment oneColumnField(NodeRenderFragment child) => gridItem(child, 12);

    internal static NodeRenderFragment twoColumnField(NodeRenderFragment child) => gridItem(child, 6);

    internal static async Task<Unit> SaveNCFolderForm(NCFolderDetail ncFolder, IComponentHook hook, CNCApi cncApi, ChangeableValue<bool> isSaving, AdaptiveForm<NCFolderUpdateDto, string> form, Unit unitVar)
    {
        TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(_ => { isSaving.Value = true; return null; }));
        var result = await cncApi.UpdateNCFolder(ncFolder.NrValue, form.GetValue());
        TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(_ => { isSaving.Value = false; return null; }));
        if (result.IsOk)
            await Hooks.ReloadNCFolder(hook, ncFolder.NrValue);
        return null;
    }
}
