using System;
using System.Collections.Generic;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Client.Process.Job;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace ToolDuploColumns
{
    // The cell templates of the job grid and the fragment lists of the job screens whose bodies the
    // first commit lost; written from the columns that use them (the date columns show the date,
    // the recorded/modified columns the date and the user, the NC folder column its folder button).
    internal static partial class JobColumns
    {
        internal static string FormatDate(DateTime? date) => date.HasValue ? date.Value.ToString("yyyy-MM-dd") : "";

        internal static string FormatStamp(DateTime? date, string user) =>
            (date.HasValue ? date.Value.ToString("yyyy-MM-dd HH:mm") : "") + (string.IsNullOrEmpty(user) ? "" : " " + user);

        /// <summary>Renders the fragments one after the other, each going on from the sequence number the last returned.</summary>
        internal static int RenderAll(IEnumerable<NodeRenderFragment> fragments, IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = index;
            foreach (NodeRenderFragment fragment in fragments)
                next = fragment.Invoke(comp, builder, next);
            return next;
        }

        internal sealed partial class FragmentSequence
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => RenderAll(fragments, comp, builder, index);
        }

        internal sealed partial class ComponentHolder
        {
            internal RenderFragment Invoke(CellContext<JobBrief> ctx) => tb => tb.AddContent(0, FormatDate(ctx.Item.EndDate));
        }

        internal sealed partial class CellTemplateFragment
        {
            internal RenderFragment Invoke(CellContext<JobBrief> ctx) => tb => tb.AddContent(0, FormatDate(ctx.Item.PrepDate));
        }

        internal sealed partial class RecordedComp
        {
            internal RenderFragment Invoke(CellContext<JobBrief> ctx) => tb => tb.AddContent(0, FormatStamp(ctx.Item.Gdate, ctx.Item.Guser));
        }

        internal sealed partial class ModifiedComp
        {
            internal RenderFragment Invoke(CellContext<JobBrief> ctx) => tb => tb.AddContent(0, FormatStamp(ctx.Item.Mdate, ctx.Item.Muser));
        }

        internal sealed partial class NcFolderButtonCellData
        {
            /// <summary>
            /// The job's NC folder as a button that opens the folder's detail (narrowed to this
            /// job); with the button hidden, or no folder, only the folder's name.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                JobBrief job = ctx.Item;
                string name = job.NcfolderNrNavigation != null ? job.NcfolderNrNavigation.Value.Name : "";
                if (Operators.DefaultArg(hideNCFolderBtn, false) || !job.NcfolderNr.HasValue)
                {
                    tb.AddContent(0, name);
                    return;
                }
                NodeRenderFragment button = cncComp.NCFolderDetailDialogBtn(
                    FSharpOption<FSharpList<int>>.Some(ListModule.Singleton(job.Id)),
                    FSharpOption<int>.Some(job.NcfolderNr.Value),
                    FSharpOption<bool>.Some(true),
                    FSharpOption<string>.Some(name),
                    FSharpOption<Variant>.Some(Variant.Text),
                    FSharpOption<Color>.Some(Color.Primary),
                    FSharpOption<Size>.Some(Size.Small),
                    null, null, null, null);
                button.Invoke(Operators.DefaultArg(comp, (IComponent)null), tb, 0);
            }
        }
    }

    internal static partial class FragmentFactory
    {
        internal sealed partial class RenderFragmentList
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => JobColumns.RenderAll(renders, comp, builder, index);
        }

        internal sealed partial class FragmentSequence
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => JobColumns.RenderAll(renders, comp, builder, index);
        }

        internal sealed partial class ActionsRenderer
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => JobColumns.RenderAll(fragments, comp, builder, index);
        }

        internal sealed partial class MachineToolCartRowList
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => JobColumns.RenderAll(renders, comp, builder, index);
        }

        internal sealed partial class ToolListRowList
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => JobColumns.RenderAll(renders, comp, builder, index);
        }

        internal sealed partial class GenericRowSequence
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => JobColumns.RenderAll(renders, comp, builder, index);
        }
    }

    internal static partial class StepButtonBuilders
    {
        internal sealed partial class GroupChildren
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => JobColumns.RenderAll(renders, comp, builder, index);
        }
    }
}

namespace LanriNor.Client.Process.Job
{
    internal static partial class JobDetailDialogModule
    {
        /// <summary>A field in a grid item, full width on small screens and half width from md up.</summary>
        internal static NodeRenderFragment twoColumnField(NodeRenderFragment field) =>
            new NodeRenderFragment(new MudItemRenderer(field, new AttrRenderFragment(ColumnSizeRenderer.Invoke)).Invoke);
    }
}
