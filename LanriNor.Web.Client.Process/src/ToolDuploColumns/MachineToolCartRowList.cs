/*
 * Holds a sequence of node fragments, captured when the object is built so that the fragments can
 * be rendered as a group later. The constructor does nothing except store the reference.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Fun.Blazor;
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
        internal sealed partial class MachineToolCartRowList {
            /// <summary>
            /// The reference is kept without enumerating or copying it. A deferred sequence is
            /// evaluated only when this field is read, and null is accepted as it stands.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] public IEnumerable<NodeRenderFragment> renders;

            // Constructors
            public MachineToolCartRowList(IEnumerable<NodeRenderFragment> renders)
            {
                this.renders = renders;
            }
        }
    }
}
