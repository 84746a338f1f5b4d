/*
 * Renders one labelled row of a form. An earlier fragment comes first, then a two-column field
 * marked "#" whose content follows one integer field of a JobCuo adaptive form. The row object
 * holds the form and the earlier fragment and does all its work in Invoke. Invoke passes the
 * render tree sequence index through both parts and returns the next free index to its caller.
 * Nothing is cached between calls.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Fun.Blazor;
using FSharp.Data.Adaptive;
using static LanriNor.Client.Share.BasicControls;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using LanriNor.Client.Process.Job;

namespace ToolDuploColumns {
    using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
    internal static partial class FragmentFactory {
        /// <summary>
        /// Invoke takes a component, a builder and a start index and returns the next index, the
        /// same shape that NodeRenderFragment wraps elsewhere in this namespace. The parameters
        /// default to null, null and 0, and builder is handed straight on to render1.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated, global::System.Serializable, CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed class JobNumberRow {
            /// <summary>
            /// Read again on every Invoke: UseFieldValue is called each time the row renders, and
            /// the integer it tracks goes to JobIdRenderFactory to build the field content.
            /// </summary>
            public Fun.Blazor.AdaptiveForm<LanriNor.Share.Process.JobCuo, string> jobForm;
            /// <summary>
            /// Runs ahead of the field. Whatever index it returns becomes the field's starting
            /// sequence number, so it has to return one past the last number it used.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] public NodeRenderFragment render1;

            // Constructors
            public JobNumberRow(Fun.Blazor.AdaptiveForm<LanriNor.Share.Process.JobCuo, string> jobForm, global::Fun.Blazor.NodeRenderFragment render1)
            {
                // Both values are public fields that Invoke reads when it is called, so
                // reassigning one after construction changes the next render.
                this.jobForm = jobForm;
                this.render1 = render1;
            }

            // Methods
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp = null, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder = null, int index = 0)
            {
                // render1 emits first and its returned index is where the job number field starts,
                // keeping sequence numbers increasing.
                int nextIndex = render1.Invoke(comp, builder, index);
                // Renders a two-column field labelled "#" whose content is bound to the form's
                // integer field selected by the serialized quotation. When that field changes,
                // only this content is rebuilt through JobIdRenderFactory. All other LabelField
                // options are left unset, and the whole field starts at nextIndex and returns the
                // index after it.
                return JobDetailDialogModule.twoColumnField(LabelField.Create(FSharpOption<string>.Some("#"), null, null, FSharpOption<NodeRenderFragment>.Some(DslAdaptive.adapt.Run(AValModule.bind<int, NodeRenderFragment>(JobIdRenderFactory.Instance, this.jobForm.UseFieldValue<int>(Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression<Func<LanriNor.Share.Process.JobCuo, int>>(Microsoft.FSharp.Quotations.FSharpExpr.Cast<Func<LanriNor.Share.Process.JobCuo, int>>(Microsoft.FSharp.Quotations.FSharpExpr.Deserialize40(typeof(FragmentFactory), new Type[]{typeof(LanriNor.Share.Process.JobCuo), typeof(Func<,>), typeof(int), typeof(Tuple<,>), typeof(string), typeof(Tuple<,,,,>)}, Array.Empty<Type>(), Array.Empty<Microsoft.FSharp.Quotations.FSharpExpr>(), new byte[]{1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 120, 1, 2, 73, 100, 1, 1, 51, 1, 1, 52, 1, 1, 53, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 90, 67, 58, 92, 85, 115, 101, 114, 115, 92, 119, 111, 111, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 80, 114, 111, 99, 101, 115, 115, 92, 74, 111, 98, 92, 74, 111, 98, 68, 101, 116, 97, 105, 108, 68, 105, 97, 108, 111, 103, 46, 102, 115, 0, 128, 211, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 5, 0, 1, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 6, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 8, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 0, 1, 0, 12, 9, 1, 1, 2, 7, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 12, 10, 1, 1, 2, 7, 1, 0, 0, 0, 1, 0, 20, 130, 73, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 74, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 130, 73, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 89, 1, 1, 2, 3, 1, 0, 0, 0, 0, 0, 0}))))))), null, null, null, null, null, null)).Invoke(comp, builder, nextIndex);
            }
        }
    }
}
