using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Microsoft.FSharp.Collections;
using MudBlazor;

namespace LanriNor.Client.Components;

public static partial class MudDataGridExtensions
{
    /// <summary>
    /// One map per row holding the grid's shown columns: the column's property name (a path
    /// such as "ToolNrNavigation.Name" reads the nested value) to the row's value there (text,
    /// number, true/false, or null when missing).
    /// </summary>
    public static FSharpList<FSharpMap<string, object>> ToFlatMap<T>(MudDataGrid<T> gridRef, IEnumerable<JsonElement> rows)
    {
        var fields = gridRef.RenderedColumns
            .Where(c => !c.Hidden && !string.IsNullOrEmpty(c.PropertyName))
            .Select(c => c.PropertyName)
            .Distinct()
            .ToList();
        return ListModule.OfSeq(rows.Select(row =>
            MapModule.OfSeq(fields.Select(f => System.Tuple.Create(f, ValueAt(row, f))))));
    }

    static object ValueAt(JsonElement row, string path)
    {
        JsonElement value = row;
        foreach (var name in path.Split('.'))
        {
            if (value.ValueKind != JsonValueKind.Object || !value.TryGetProperty(name, out value))
                return null;
        }
        return value.ValueKind switch
        {
            JsonValueKind.String => value.GetString(),
            JsonValueKind.Number => value.TryGetInt64(out var l) ? l : value.GetDouble(),
            JsonValueKind.True => true,
            JsonValueKind.False => false,
            JsonValueKind.Null or JsonValueKind.Undefined => null,
            _ => value.GetRawText(),
        };
    }
}
