/*
 * Supplies the tool-list table's cell renderers and the state its closures hold. The setter and
 * handler constructors only capture a ChangeableValue and the value or event to apply later. Each
 * cell factory turns a row's ToolListBrief into a NodeRenderFragment and binds it to the component
 * as a Blazor RenderFragment. The release-state cell reads the first history entry and draws its
 * mark and revision inside a gapped div, and the date cells go through DateText. Every render
 * method takes a sequence index and returns the next free one, so fragments can be chained.
 */
using System;
using System.Collections.Generic;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Share;
using LanriNor.Share.Tool;

namespace LanriNor.Client.Components.ToolList
{
    // The tool-list table's lost pieces: the constructors of its setter closures and the Invoke of
    // its cell templates (release state with revision, modified and inserted dates) and lists.
    public static partial class ToolListsTable
    {
        internal sealed partial class FilterSetter
        {
            /// <summary>
            /// Only captures the target and the replacement filter; nothing is written until the
            /// closure runs.
            /// </summary>
            internal FilterSetter(ChangeableValue<ToolListFilter> @this, ToolListFilter newFilter)
            {
                this.@this = @this;
                this.NewFilter = newFilter;
            }
        }

        internal sealed partial class GridContextSetter
        {
            internal GridContextSetter(ChangeableValue<FSharpOption<DataGridExtensions.DataGridContext<ToolListBrief, ToolListFilter>>> @this, FSharpOption<DataGridExtensions.DataGridContext<ToolListBrief, ToolListFilter>> newGridContext)
            {
                this.@this = @this;
                this.NewGridContext = newGridContext;
            }
        }

        internal sealed partial class GridContextAssigner
        {
            /// <summary>
            /// Captures the same shape as GridContextSetter; the option may be None, which F#
            /// represents as null.
            /// </summary>
            internal GridContextAssigner(ChangeableValue<FSharpOption<DataGridExtensions.DataGridContext<ToolListBrief, ToolListFilter>>> @this, FSharpOption<DataGridExtensions.DataGridContext<ToolListBrief, ToolListFilter>> newGridContext)
            {
                this.@this = @this;
                this.NewGridContext = newGridContext;
            }
        }

        internal sealed partial class RowClickHandler
        {
            /// <summary>
            /// Keeps the multi-select flag, the clicked row's event arguments and the changeable
            /// list of selected numbers for the handler.
            /// </summary>
            internal RowClickHandler(bool enableMutiSelect, DataGridRowClickEventArgs<ToolListBrief> args, ChangeableValue<FSharpList<int>> @this)
            {
                this.enableMutiSelect = enableMutiSelect;
                this.Args = args;
                this.@this = @this;
            }
        }

        internal sealed partial class FragmentList
        {
            /// <summary>
            /// RenderAll threads the index through the fragments in order and returns the index
            /// after the last one.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => RenderFragments.FragmentSequencing.RenderAll(fragments, comp, builder, index);
        }

        internal sealed partial class SystemStateHolder
        {
            /// <summary>The state's mark and the revision number side by side.</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The div takes index, its style takes index + 1 and the children start at index +
                // 2; the returned value is whatever the revision span hands back.
                builder.OpenElement(index, "div");
                // The pooled builder goes back in finally even if the style fragment throws, and
                // ToString is taken before that, so the attribute does not depend on a builder
                // that has been returned.
                var sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(index + 1, "style", new GapStyleFragment("4px").Invoke(sb).ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
                }
                // The mark comes before the revision, and each returns the index the next one
                // starts at.
                int next = sysComp.RCStateIdentifier(state.contents).Invoke(comp, builder, index + 2);
                next = new RevisionSpanFragment(revision).Invoke(comp, builder, next);
                builder.CloseElement();
                return next;
            }
        }

        internal sealed partial class CellComponentHolder
        {
            /// <summary>
            /// The list's latest release state and revision (its history comes newest first);
            /// nothing for a list without history.
            /// </summary>
            internal RenderFragment Invoke(CellContext<ToolListBrief> ctx)
            {
                var history = ctx.Item.RctoolLists;
                NodeRenderFragment content;
                // A null option (None) and an empty list both fall to the blank identity fragment.
                if (history != null && !history.Value.IsEmpty)
                {
                    RCHistory latest = history.Value.Head;
                    // Only the head entry is read; its revision and target state are wrapped in F#
                    // ref cells for the holder.
                    content = new NodeRenderFragment(new SystemStateHolder(sysComp, new FSharpRef<int>(latest.Revision), new FSharpRef<short>(latest.ChangeToState)).Invoke);
                }
                else
                {
                    content = new NodeRenderFragment(IdentityFragment.Invoke);
                }
                return new RenderFragment(new RenderWithComponent(content, comp).Invoke);
            }
        }

        /// <summary>
        /// Null gives an empty string so the cell stays blank; otherwise the text is year-month-day
        /// with hours and minutes on a 24-hour clock, with seconds dropped.
        /// </summary>
        internal static string DateText(DateTime? date) => date.HasValue ? date.Value.ToString("yyyy-MM-dd HH:mm") : "";

        internal sealed partial class ModifiedCellFactory
        {
            internal RenderFragment Invoke(CellContext<ToolListBrief> ctx) =>
                new RenderFragment(new CellRenderer5(new NodeRenderFragment(new ContentFragment(DateText(ctx.Item.Mdate)).Invoke), comp).Invoke);
        }

        internal sealed partial class InsertedCellFactory
        {
            /// <summary>
            /// Follows the same pattern as the modified cell but reads Gdate, the inserted date.
            /// </summary>
            internal RenderFragment Invoke(CellContext<ToolListBrief> ctx) =>
                new RenderFragment(new InsertedCellRenderer(new NodeRenderFragment(new InsertedContentFragment(DateText(ctx.Item.Gdate)).Invoke), comp).Invoke);
        }
    }

    public static partial class Toolbar
    {
        internal sealed partial class ApplyFilterMap
        {
            /// <summary>
            /// Only captures the filter transform and the changeable filter it applies to.
            /// </summary>
            internal ApplyFilterMap(FSharpFunc<ToolListFilter, ToolListFilter> map, ChangeableValue<ToolListFilter> @this)
            {
                this.map = map;
                this.@this = @this;
            }
        }
    }
}
