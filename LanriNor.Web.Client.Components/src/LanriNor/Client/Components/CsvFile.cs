namespace LanriNor.Client.Components;

using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using MudBlazor;
using Fun.Blazor;
using Microsoft.FSharp.Core;
using RenderFragments;

/// <summary>
/// Reusable controls for downloading data as CSV files.
/// Provides buttons for downloading data as CSV files with customizable field mappings.
/// </summary>
[Serializable]
public class CsvFile
{
    /// <summary>
    /// Creates a download button that exports data from a loadable grid to a CSV file.
    /// </summary>
    /// <typeparam name="T">The type of data being loaded by the loader function</typeparam>
    /// <typeparam name="T2">The type of data in the grid</typeparam>
    /// <param name="loadData">Async function that retrieves the data to export</param>
    /// <param name="getGridRef">Function that returns reference to the data grid</param>
    /// <param name="fileName">Optional name for the downloaded CSV file</param>
    /// <param name="ignoreFields">Optional list of field names to exclude from the export</param>
    /// <param name="getHeaderTitle">Optional function to provide custom header titles for fields</param>
    /// <param name="getFieldValue">Optional function to extract field values from data items</param>
    /// <param name="maxDownloadCount">Optional maximum number of records to export</param>
    /// <returns>A NodeRenderFragment representing the download button component</returns>
    public static NodeRenderFragment DownloadBtn<T, T2>(
        FSharpFunc<CancellationToken, Task<IEnumerable<T>>> loadData,
        FSharpFunc<Unit, FSharpOption<MudDataGrid<T2>>> getGridRef,
        [OptionalArgument] FSharpOption<string> fileName = null,
        [OptionalArgument] FSharpOption<IEnumerable<string>> ignoreFields = null,
        [OptionalArgument] FSharpOption<FSharpFunc<string, FSharpOption<string>>> getHeaderTitle = null,
        [OptionalArgument] FSharpOption<FSharpFunc<T, FSharpFunc<string, FSharpOption<string>>>> getFieldValue = null,
        [OptionalArgument] FSharpOption<int> maxDownloadCount = null)
    {
        // The grid is fetched through getGridRef rather than passed in, so the reference is read
        // when the renderer runs instead of when the button is built; until the grid has rendered,
        // the function can return None. Absent optional arguments arrive as null, meaning None,
        // and are passed on unchanged for the renderer to default.
        return new NodeRenderFragment(new GridExport.DIComponentRenderer<T, T2>(loadData, getGridRef, fileName, ignoreFields, getHeaderTitle, getFieldValue, maxDownloadCount).Invoke);
    }

    /// <summary>
    /// Creates a download button that exports data from an already-loaded data grid to a CSV file.
    /// </summary>
    /// <typeparam name="T">The type of data in the grid being exported</typeparam>
    /// <param name="getGridRef">Function that returns reference to the data grid containing the data to export</param>
    /// <param name="fileName">Optional name for the downloaded CSV file</param>
    /// <param name="ignoreFields">Optional list of field names to exclude from the export</param>
    /// <param name="getHeaderTitle">Optional function to provide custom header titles for fields</param>
    /// <param name="getFieldValue">Optional function to extract field values from data items</param>
    /// <returns>A NodeRenderFragment representing the download button component</returns>
    public static NodeRenderFragment DirectDownloadBtn<T>(
        FSharpFunc<Unit, FSharpOption<MudDataGrid<T>>> getGridRef,
        [OptionalArgument] FSharpOption<string> fileName = null,
        [OptionalArgument] FSharpOption<IEnumerable<string>> ignoreFields = null,
        [OptionalArgument] FSharpOption<FSharpFunc<string, FSharpOption<string>>> getHeaderTitle = null,
        [OptionalArgument] FSharpOption<FSharpFunc<T, FSharpFunc<string, FSharpOption<string>>>> getFieldValue = null)
    {
        // Unlike DownloadBtn, no loader or record cap is taken here, so this variant works only
        // from the grid it is handed; absent options arrive as null and are passed on unchanged.
        return new NodeRenderFragment(new GridExport.DIComponentRenderer2<T>(getGridRef, fileName, ignoreFields, getHeaderTitle, getFieldValue).Invoke);
    }
}
