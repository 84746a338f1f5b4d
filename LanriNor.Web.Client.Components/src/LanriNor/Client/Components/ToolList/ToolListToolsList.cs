/*
 * Renders the tools of one tool list as a table node. The list number and edit flag reach
 * ToolListComponentNode both directly and inside a tuple together with the fixed
 * "toollists-tools-table-" text.
 */
using System;
using Fun.Blazor;
using Microsoft.FSharp.Core;
using RenderFragments;

namespace LanriNor.Client.Components.ToolList
{
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Module)]
    public class ToolListToolsList
    {
        public static NodeRenderFragment Create(int toolListNr, bool isEditable)
        {
            var tableArgs = Tuple.Create("toollists-tools-table-", toolListNr, isEditable);

            return new NodeRenderFragment(
                new ColumnFactories.ToolListComponentNode(toolListNr, isEditable, tableArgs).Invoke);
        }
    }
}
