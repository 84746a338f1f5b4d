using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Share.Process;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;
using static AppHttpClientExtensions;

namespace LanriNor.Client.Process.ToolDuplo
{
    // The duplo screen's filter, place-edit and reset steps that its callers name (fbk, fbj,
    // resetOnce) and the first commit lost, written from those callers and the closures beside
    // them in Hooks.cs.
    public static partial class Hooks
    {
        static void ReloadGrid(IComponentHook hook, bool resetPage)
        {
            var gridRef = CreateGridRefState(hook).Value;
            if (gridRef != null)
                _ = gridRef.Value.Reload(FSharpOption<bool>.Some(resetPage), null);
        }

        /// <summary>Changes the screen's filter through map and shows the grid from its first page.</summary>
        internal static void fbk(IComponentHook hook, FSharpFunc<ToolDuploFilter, ToolDuploFilter> map)
        {
            var filter = CreateFilterState(hook);
            TransactionModule.transact(new ApplyFilterClosure { map = map, @this = filter });
            ReloadGrid(hook, true);
        }

        /// <summary>
        /// Saves one edited value of a row's place (map puts it into the place record), then lets
        /// finish take the value and redraws the grid. A row without a place has nothing to save.
        /// </summary>
        internal static void fbj<T>(IComponentHook hook, LocationPlaceDuplo placeAndDuplo, FSharpFunc<LocationPlaceCuo, FSharpFunc<T, LocationPlaceCuo>> map, FSharpFunc<T, Unit> finish, T value)
        {
            if (placeAndDuplo.Place == null) return;
            LocationPlaceCuo place = map.Invoke(placeAndDuplo.LocationPlaceDto()).Invoke(value);
            _ = SavePlaceAsync(hook, place, finish, value);
        }

        static async Task SavePlaceAsync<T>(IComponentHook hook, LocationPlaceCuo place, FSharpFunc<T, Unit> finish, T value)
        {
            var http = hook.ServiceProvider.GetRequiredService<AppHttpClient>();
            var saved = await http.Put<LocationPlaceCuo, int>("/api/v1/Locations/Places/" + place.Id, place, null, null);
            if (saved.IsOk)
                FinishAndRefreshGrid(hook, finish, value, saved.ResultValue);
        }

        /// <summary>
        /// Back to the default filter and no selected rows, with the grid reset; without the reset
        /// the grid is read again for the default filter.
        /// </summary>
        internal static Task<Unit> resetOnce(IComponentHook hook, FSharpOption<bool> resetGrid, Unit unitVar)
        {
            var filter = CreateFilterState(hook);
            var selected = CreateSelectedRowBriefsState(hook);
            TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(_ =>
            {
                filter.Value = ToolDuploFilter.DefaultValue;
                selected.Value = Microsoft.FSharp.Collections.FSharpList<LocationPlaceDuploRowBrief>.Empty;
                return null;
            }));
            var gridRef = CreateGridRefState(hook).Value;
            if (gridRef != null && (resetGrid == null || resetGrid.Value))
                gridRef.Value.Reset();
            else
                ReloadGrid(hook, true);
            return Task.FromResult<Unit>(null);
        }
    }
}
