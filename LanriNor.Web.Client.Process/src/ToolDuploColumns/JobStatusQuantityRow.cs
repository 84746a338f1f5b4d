/*
 * Pairs two node fragments, named for a job status field and a quantity field, and keeps them for
 * later rendering. The constructor stores both references and checks neither of them.
 */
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
        [global::System.Runtime.CompilerServices.CompilerGenerated, global::System.Serializable, CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed partial class JobStatusQuantityRow {
            /// <summary>
            /// Both fields are public and writable, so code that holds this object can replace
            /// either fragment before it is rendered. Null is not rejected.
            /// </summary>
            public Fun.Blazor.NodeRenderFragment jobStatusField;
            public Fun.Blazor.NodeRenderFragment quantityField;

            // Constructors
            public JobStatusQuantityRow(global::Fun.Blazor.NodeRenderFragment jobStatusField, global::Fun.Blazor.NodeRenderFragment quantityField)
            {
                this.jobStatusField = jobStatusField;
                this.quantityField = quantityField;
            }
        }
    }
}
