/*
 * Writes one span element with a job id as its text. It takes the caller's starting sequence
 * number and returns the next free one.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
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
        internal sealed class JobIdSpanRender {
            public readonly int jobId;

            // Constructors
            public JobIdSpanRender(int jobId)
            {
                this.jobId = jobId;
            }

            // Methods
            internal int Invoke(IComponent comp = null, RenderTreeBuilder builder = null, int index = 0)
            {
                // The tag name is read from Fun.Blazor's span element builder.
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
                int contentIndex = index + 1;
                builder.AddContent(contentIndex, this.jobId);
                // The element and its content use index and index + 1. For example, starting at 3,
                // the span takes 3, the content takes 4 and 5 is returned. CloseElement needs no
                // sequence number.
                int result = contentIndex + 1;
                builder.CloseElement();
                return result;
            }
        }
    }
}
