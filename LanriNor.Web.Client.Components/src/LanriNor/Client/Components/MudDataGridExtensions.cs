/*
 * Converts items into grid rows by serializing them to JSON, reading one JsonElement back per
 * item, and passing those with the grid to ToFlatMap.
 */
using System.Collections.Generic;
using System.Text.Json;
using Microsoft.FSharp.Collections;
using MudBlazor;

namespace LanriNor.Client.Components;

public static partial class MudDataGridExtensions
{
    public static FSharpList<FSharpMap<string, object>> ToGridRows<T, Item>(MudDataGrid<T> gridRef, IEnumerable<Item> items)
    {
        var jsonOptions = new JsonSerializerOptions(AppHttpClientExtensions.jsonOptions);
        // A null naming policy keeps property names as declared, not cased by the shared options.
        jsonOptions.PropertyNamingPolicy = null;

        var rows = JsonSerializer.Deserialize<List<JsonElement>>(JsonSerializer.Serialize(items, jsonOptions));

        return ToFlatMap(gridRef, rows);
    }
}
