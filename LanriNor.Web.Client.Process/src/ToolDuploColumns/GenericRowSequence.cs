/*
 * Keeps a sequence of node fragments, captured at construction so that they can be rendered
 * together later. The constructor only stores the reference.
 */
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
        [global::System.Runtime.CompilerServices.CompilerGenerated, global::System.Serializable, CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed partial class GenericRowSequence {
            /// <summary>
            /// The sequence is stored as given and is not enumerated here. A lazily produced
            /// sequence is evaluated by whatever reads this field, and changes to a mutable source
            /// collection stay visible through it.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] public IEnumerable<NodeRenderFragment> renders;

            // Constructors
            public GenericRowSequence(IEnumerable<NodeRenderFragment> renders)
            {
                this.renders = renders;
            }
        }
    }
}
