/*
 * Renders a MudGrid with zero spacing that holds a tool list row followed by an NC folder row,
 * each wrapped by twoColumnField. Invoke uses the same pattern as the machine grid. It takes three
 * outer sequence numbers and passes the rows as ChildContent through ToolListRowContent. That
 * content runs the joined ToolListRowList fragment from index 0 inside MudGrid's own scope, so the
 * rows' numbering never collides with the outer index.
 */
using static LanriNor.Client.Process.Job.JobDetailDialogModule;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using static LanriNor.Client.Share.BasicControls;
using Fun.Blazor;
using MudBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using LanriNor.Client.Process.Job;
using static LanriNor.Client.Process.Job.JobDetailDialogModule;

namespace ToolDuploColumns {
    using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
    internal static partial class FragmentFactory {
        /// <summary>
        /// Keeps only the two field fragments. The row wrappers, the row list and the child content
        /// delegate are created fresh on each Invoke.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated, global::System.Serializable, CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed class ToolListAndNcFolderGrid {
            /// <summary>
            /// Rendered as the first grid row.
            /// </summary>
            public NodeRenderFragment toolListField;
            /// <summary>
            /// Rendered as the second grid row.
            /// </summary>
            public NodeRenderFragment ncFolderField;

            // Constructors
            public ToolListAndNcFolderGrid(global::Fun.Blazor.NodeRenderFragment toolListField, global::Fun.Blazor.NodeRenderFragment ncFolderField)
            {
                this.toolListField = toolListField;
                this.ncFolderField = ncFolderField;
            }

            // Methods
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp = null, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder = null, int index = 0)
            {
                // Same layout as the machine grid: grid at index, Spacing at index + 1,
                // ChildContent at index + 2, returning index + 3. With index 4, the result is 7.
                builder.OpenComponent<MudGrid>(index);
                int spacingIndex = index + 1;
                // Tool list row first, NC folder second; the array order decides the display
                // order.
                IEnumerable<NodeRenderFragment> rows = new NodeRenderFragment[]{twoColumnField(toolListField), twoColumnField(ncFolderField)};
                // ToolListRowList holds the two rows in the order given. Its Invoke, used here as
                // a NodeRenderFragment, is what ToolListRowContent later runs.
                NodeRenderFragment rowContent = new NodeRenderFragment(new ToolListRowList(rows).Invoke);
                // Zero spacing keeps the rows packed together.
                builder.AddAttribute(spacingIndex, "Spacing", 0);
                int childContentIndex = spacingIndex + 1;
                Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder targetBuilder = builder;
                int attributeIndex = childContentIndex;
                string attributeName = "ChildContent";
                // Some is applied to comp even when it is null, so ToolListRowContent's fallback
                // to null is never needed and the rows see the caller's component unchanged.
                FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> component = FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
                // Content is produced when MudGrid renders its ChildContent.
                targetBuilder.AddAttribute(attributeIndex, attributeName, new RenderFragment(new ToolListRowContent(rowContent, component).Invoke));
                int result = childContentIndex + 1;
                // Closed only after Spacing and ChildContent have been added. Blazor requires a
                // component's attributes while its frame is still open.
                builder.CloseComponent();
                return result;
            }
        }
    }
}
