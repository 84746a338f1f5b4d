/*
 * Renders a MudGrid with zero spacing whose child content is two two-column rows: machine first,
 * tool cart second. Invoke opens the grid, wraps each captured field fragment with twoColumnField,
 * and joins the two rows through MachineToolCartRowList. The rows are not emitted directly. They
 * go into a RenderFragment that MudGrid calls later through MachineRowContent, which starts them
 * at sequence 0 in the grid's own child scope instead of continuing the outer index.
 */
using static LanriNor.Client.Process.Job.JobDetailDialogModule;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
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
        /// Holds the two field fragments. Each Invoke builds new row wrappers and a new row list
        /// from them, so reassigning a field takes effect on the next render.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated, global::System.Serializable, CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed class MachineAndToolCartGrid {
            /// <summary>
            /// Shown as the second grid row, after twoColumnField wraps it.
            /// </summary>
            public NodeRenderFragment toolCartField;
            /// <summary>
            /// Shown as the first grid row, after twoColumnField wraps it.
            /// </summary>
            public NodeRenderFragment machineField;

            // Constructors
            public MachineAndToolCartGrid(global::Fun.Blazor.NodeRenderFragment toolCartField, global::Fun.Blazor.NodeRenderFragment machineField)
            {
                this.toolCartField = toolCartField;
                this.machineField = machineField;
            }

            // Methods
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp = null, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder = null, int index = 0)
            {
                // Sequence layout: grid at index, Spacing at index + 1, ChildContent at index + 2,
                // and index + 3 returned. With index 0, the result is 3.
                builder.OpenComponent<MudGrid>(index);
                int spacingIndex = index + 1;
                // Machine comes before tool cart; reordering this array swaps the two rows on
                // screen.
                IEnumerable<NodeRenderFragment> rows = new NodeRenderFragment[]{twoColumnField(machineField), twoColumnField(toolCartField)};
                // The row list's Invoke becomes a single NodeRenderFragment that MachineRowContent
                // later runs from index 0.
                NodeRenderFragment rowContent = new NodeRenderFragment(new MachineToolCartRowList(rows).Invoke);
                // Spacing 0 removes the gap between grid items.
                builder.AddAttribute(spacingIndex, "Spacing", 0);
                int childContentIndex = spacingIndex + 1;
                Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder targetBuilder = builder;
                int attributeIndex = childContentIndex;
                string attributeName = "ChildContent";
                // comp is wrapped in Some even when it is null, so the DefaultArg fallback in
                // MachineRowContent never applies and the grid content gets exactly this value.
                FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> component = FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
                // Child content is rendered lazily by MudGrid with the current component attached.
                targetBuilder.AddAttribute(attributeIndex, attributeName, new RenderFragment(new MachineRowContent(rowContent, component).Invoke));
                int result = childContentIndex + 1;
                // Both attributes must be added before the close. Blazor accepts attributes only
                // while the component frame is open and before any child frames.
                builder.CloseComponent();
                return result;
            }
        }
    }
}
