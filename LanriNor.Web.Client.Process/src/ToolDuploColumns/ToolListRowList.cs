/*
 * Stores a sequence of node fragments at construction so that they can be rendered together
 * afterwards. Nothing is validated or copied.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using static LanriNor.Client.Share.BasicControls;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;

namespace ToolDuploColumns {
    using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
    internal static partial class FragmentFactory {
        [global::System.Runtime.CompilerServices.CompilerGenerated, global::System.Serializable, CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed partial class ToolListRowList {
            /// <summary>
            /// The sequence is not enumerated when it is stored. A deferred query runs whenever the
            /// field is read, and later edits to a mutable source collection show through.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] public IEnumerable<NodeRenderFragment> renders;

            // Constructors
            public ToolListRowList(IEnumerable<NodeRenderFragment> renders)
            {
                this.renders = renders;
            }
        }
    }
}
