/*
 * Holds hook helpers for the tool page. They create changeable values in the shared store, load
 * one tool from ToolApi, reload the grid when Enter is pressed, and read or write the
 * selectedToolNr query parameter. Each store key is storeKey plus a suffix, so the page's
 * components use fixed, prefixed names.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using static LanriNor.Client.Components.DataGridExtensions;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Share.Tool;
using ShareHooks = LanriNor.Client.Share.Hooks;

namespace LanriNor.Client.Components.Tool;

/// <summary>
/// Hook helpers for the tool page: shared store values, loading and navigation.
/// </summary>
public static partial class Hooks
{
    /// <summary>
    /// Prefix for every store key in this class, giving keys such as "tool-ToolNrs".
    /// </summary>
    internal static string storeKey => "tool-";

    public static ChangeableValue<FSharpList<int>> CreateToolNrsValue(IComponentHook hook)
    {
        return ((IStoreManager)ShareHooks.GetShareStore(hook))
            .CreateCVal(storeKey + "ToolNrs", FSharpList<int>.Empty);
    }

    public static ChangeableValue<ToolFilter> CreateToolFilterValue(IComponentHook hook)
    {
        return ((IStoreManager)ShareHooks.GetShareStore(hook))
            .CreateCVal(storeKey + "ToolsFilter", ToolFilter.DefaultValue);
    }

    public static ChangeableValue<FSharpList<int>> CreateSelectedToolNrsValue(IComponentHook hook)
    {
        return ((IStoreManager)ShareHooks.GetShareStore(hook))
            .CreateCVal(storeKey + "SelectedToolNrs", FSharpList<int>.Empty);
    }

    public static ChangeableValue<FSharpOption<DataGridContext<ToolBrief, ToolFilter>>> CreateGridRefValue(IComponentHook hook)
    {
        return ((IStoreManager)ShareHooks.GetShareStore(hook))
            .CreateCVal<FSharpOption<DataGridContext<ToolBrief, ToolFilter>>>(storeKey + "GridRef", null);
    }

    public static Task<FSharpResult<ToolCuo, AppHttpClientExtensions.HttpError>> LoadToolCuo(IComponentHook hook, int toolNr)
    {
        // Resolves ToolApi from the hook's service provider and fetches the tool with the given
        // number as ToolCuo, with the result wrapping either the tool or an HttpError.
        return DIComponentExtensions.GetMultipleServices<ToolApi>(hook.ServiceProvider)
            .GetById<ToolCuo>(toolNr, null);
    }

    public static void OnKeyDown(IComponentHook hook, KeyboardEventArgs e)
    {
        // Ordinal, case-sensitive match on the physical key code, so all other keys are ignored.
        if (string.Equals(e.Code, "Enter"))
        {
            // The reload task is discarded, not awaited.
            _ = ReloadGrid(hook, null, null);
        }
    }

    public static QueryValue<FSharpOption<int>> ReadSelectedToolNrFromQuery(IComponentHook hook)
    {
        var navigation = hook.ServiceProvider.GetService<NavigationManager>();
        FSharpOption<int> selectedToolNr = null;
        // A missing or non-integer value gives None. For example, "?selectedToolNr=12" gives Some
        // 12, while a repeated parameter joins its values with commas and fails to parse.
        if (QueryHelpers.ParseQuery(navigation.ToAbsoluteUri(navigation.Uri).Query).TryGetValue("selectedToolNr", out var values)
            && int.TryParse(values.ToString(), out var toolNr))
        {
            selectedToolNr = FSharpOption<int>.Some(toolNr);
        }
        return new QueryValue<FSharpOption<int>>(selectedToolNr);
    }

    public static void NavigateWithSelectedToolNr(IComponentHook hook, FSharpOption<int> selectedToolNr = null)
    {
        var navigation = hook.ServiceProvider.GetService<NavigationManager>();
        // None becomes null, which drops the parameter from the URI.
        object value = selectedToolNr != null ? (object)selectedToolNr.Value : null;
        var parameters = new Dictionary<string, object> { ["selectedToolNr"] = value };
        // Navigates on the client without a full reload and adds a history entry rather than
        // replacing one.
        navigation.NavigateTo(navigation.GetUriWithQueryParameters(parameters), false, false);
    }
}
