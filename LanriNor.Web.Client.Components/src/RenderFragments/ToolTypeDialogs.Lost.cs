using System.Collections.Generic;
using System.Threading.Tasks;
using Fun.Blazor;
using LanriNor.Client;
using LanriNor.Client.Components;
using LanriNor.Client.Components.ToolType;
using LanriNor.Share.Tool;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using ToolTypeForm = Fun.Blazor.AdaptiveForm<LanriNor.Client.dna<string>, string>;
using UnitFunc = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>;

namespace RenderFragments;

// The tool type editor's save and delete, lost from the first commit: a type of each level (class
// group 1, class group 2 under its parent, class under its parent) through the server's
// ClassGroups{1,2,3}s routes; on success the caller hears of the change and the dialog closes.
internal static partial class ToolTypeDialogs
{
    static string LevelRoute(ToolTypeLevel level) =>
        level.IsLevel1 ? "/api/v1/ClassGroups1s" : level.IsLevel2 ? "/api/v1/ClassGroups2s" : "/api/v1/ClassGroups3s";

    static async Task<Unit> Done(Task<bool> call, UnitFunc onClose, UnitFunc onChanged)
    {
        if (await call)
        {
            onChanged.Invoke(null);
            onClose.Invoke(null);
        }
        return null;
    }

    /// <summary>The type deleted.</summary>
    internal static Task<Unit> DeleteAndClose(UnitFunc onClose, int nr, ToolTypeLevel level, ToolApi toolApi, UnitFunc onChanged, Unit _) =>
        Done(Succeeded(toolApi.http.Delete($"{LevelRoute(level)}/{nr}", null, null)), onClose, onChanged);

    /// <summary>The form's name saved: a new type (nr 0) created under its parent, a known one renamed.</summary>
    internal static Task<Unit> SaveAndClose(UnitFunc onClose, int nr, ToolTypeLevel level, ToolApi toolApi, UnitFunc onChanged, ToolTypeForm toolTypeForm, Unit _)
    {
        string name = toolTypeForm.GetValue().Name;
        string route = LevelRoute(level);
        Task<bool> call = level switch
        {
            ToolTypeLevel.Level2 l2 => Send(toolApi, nr, route, new ClassGroups2Cuo(nr, name, l2.parentNr, FSharpList<ClassGroups3Cuo>.Empty)),
            ToolTypeLevel.Level3 l3 => Send(toolApi, nr, route, new ClassGroups3Cuo(nr, name, null, l3.parentNr)),
            _ => Send(toolApi, nr, route, new ClassGroups1Cuo(nr, name, FSharpList<ClassGroups2Cuo>.Empty)),
        };
        return Done(call, onClose, onChanged);
    }

    static Task<bool> Send<T>(ToolApi toolApi, int nr, string route, T body) =>
        nr == 0
            ? Succeeded(toolApi.http.Post<T, System.Text.Json.JsonElement>(route, body, null, null))
            : Succeeded(toolApi.http.Put<T, System.Text.Json.JsonElement>(route, body, null, null));

    static async Task<bool> Succeeded<T>(Task<FSharpResult<T, AppHttpClientExtensions.HttpError>> call) => (await call).IsOk;

    internal sealed partial class FragmentSequence
    {
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => RenderFragments.FragmentSequencing.RenderAll(Fragments, comp, builder, index);
    }

    internal sealed partial class ActionsHolder
    {
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => new FragmentSequence(fragments).Invoke(comp, builder, index);
    }
}
