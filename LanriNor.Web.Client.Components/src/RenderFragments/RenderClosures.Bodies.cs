using System;
using System.Collections.Generic;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using static LanriNor.Share.Reports;

namespace RenderFragments;

// The Invoke bodies of the reports tree's closures, lost in the first commit: the tree of a
// category's report templates (system and user), each template with its print button.
internal static partial class RenderClosures
{
    internal sealed partial class FragmentList
    {
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FragmentSequencing.RenderAll(renders, comp, builder, index);
    }

    internal sealed partial class NodeList
    {
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FragmentSequencing.RenderAll(nodes, comp, builder, index);
    }

    internal sealed partial class RenderListHolder
    {
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FragmentSequencing.RenderAll(renders, comp, builder, index);
    }

    internal sealed partial class ReportPrintContext
    {
        /// <summary>
        /// One template: a tree item whose row shows the file name and its print button.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var row = new NodeRenderFragment(new NodeList(new[]
            {
                new NodeRenderFragment(DivWidthStyle.Invoke),
                new NodeRenderFragment(new ContentFragment(File.RelativePath).Invoke),
                new NodeRenderFragment(SpacerComponent.Invoke),
                new NodeRenderFragment(new ButtonGroupComponent(onPrint, ids, guid, hook, File).Invoke),
            }).Invoke);
            builder.OpenComponent<MudTreeViewItem<string>>(index);
            builder.AddAttribute(index + 1, "Value", File.FullPath != null ? File.FullPath.Value : File.RelativePath);
            builder.AddAttribute(index + 2, "Content", new RenderFragment(tb =>
            {
                tb.OpenElement(0, "div");
                tb.AddAttribute(1, "class", "d-flex align-center");
                tb.AddAttribute(2, "style", "width: 100%; ");
                row.Invoke(comp, tb, 3);
                tb.CloseElement();
            }));
            builder.CloseComponent();
            return index + 3;
        }
    }

    internal sealed partial class ReportTreeState
    {
        /// <summary>
        /// The items of one level: folders as expandable items holding the next level, templates
        /// as print rows; templateFilter (given the depth) decides which are shown.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenRegion(index);
            int next = 0;
            foreach (ReportTreeItem item in items)
            {
                if (item is ReportTreeItem.Node node)
                {
                    if (!templateFilter.Invoke(depth).Invoke(node.Item1)) continue;
                    string name = string.IsNullOrEmpty(node.Item1.Name) ? defaultName : node.Item1.Name;
                    var attrs = new AttrRenderFragment(new RenderThenValue(new AttrRenderFragment(new ExpandedAttr(true).Invoke), name).Invoke);
                    var children = new NodeRenderFragment(new ReportTreeState(templateFilter, onPrint, ids, guid, hook, Localizer, depth + 1, defaultName, node.Item2).Invoke);
                    next = new TreeViewItemComponent(attrs, children).Invoke(comp, builder, next);
                }
                else
                {
                    var leaf = (ReportTreeItem.Leaf)item;
                    if (!templateFilter.Invoke(depth).Invoke(leaf.Item)) continue;
                    next = new ReportPrintContext(onPrint, ids, guid, hook, Localizer, leaf.Item).Invoke(comp, builder, next);
                }
            }
            builder.CloseRegion();
            return index + 1;
        }
    }

    internal sealed partial class ReportsTreeContext
    {
        /// <summary>
        /// The system templates, a divider and the user templates in one tree view; a tree with no
        /// templates is shown as a marked empty item.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var parts = new List<NodeRenderFragment>();
            AddTree(parts, Bundle.SystemReportsTree, Localizer.tran("WT.Report.SystemReports", Array.Empty<object>()));
            parts.Add(new NodeRenderFragment(DividerComponent.Invoke));
            AddTree(parts, Bundle.UserReportsTree, Localizer.tran("WT.Report.UserReports", Array.Empty<object>()));
            var content = new NodeRenderFragment(new RenderListHolder(parts).Invoke);
            builder.OpenComponent<MudTreeView<string>>(index);
            builder.AddAttribute(index + 1, "Dense", true);
            builder.AddAttribute(index + 2, "ChildContent", new RenderFragment(new ComponentRunnerB(content, FSharpOption<IComponent>.Some(comp)).Invoke));
            builder.CloseComponent();
            return index + 3;
        }

        private void AddTree(List<NodeRenderFragment> parts, ReportTreeItem tree, string name)
        {
            if (ReportTreeFragments.IsEmptyTreeItem(tree))
            {
                var attrs = new AttrRenderFragment(new IconAfterAttrFragment(new AttrRenderFragment(new ValueAttrFragment(name).Invoke)).Invoke);
                parts.Add(new NodeRenderFragment(new TreeViewItemComponent(attrs, new NodeRenderFragment(NoOpFragment.Invoke)).Invoke));
            }
            else
            {
                parts.Add(new NodeRenderFragment(new ReportTreeState(templateFilter, onPrint, ids, guid, hook, Localizer, 0, name, ListModule.OfArray(new[] { tree })).Invoke));
            }
        }
    }

    internal sealed partial class LoadingTreeSelector
    {
        /// <summary>
        /// A progress bar until the category's templates are there, then the tree.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<ReportsTreeBundle> state)
        {
            ReportsTreeBundle bundle = state is LoadingState<ReportsTreeBundle>.Loaded loaded ? loaded.Item
                : state is LoadingState<ReportsTreeBundle>.Reloading reloading ? reloading.Item
                : null;
            if (bundle == null)
            {
                return AValModule.constant(new NodeRenderFragment(ProgressLinearComponent.Invoke));
            }
            return AValModule.constant(new NodeRenderFragment(new ReportsTreeContext(ids, guid, templateFilter, onPrint, hook, Localizer, bundle).Invoke));
        }
    }
}

internal static partial class ReportTreeFragments
{
    internal sealed partial class ReportsTreeState
    {
        /// <summary>
        /// The popover's content: the category's reports tree while the popover is open, nothing
        /// while it is closed.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            if (!isOpen)
            {
                return EmptyFragment.Invoke(comp, builder, index);
            }
            return new ReportsTreeContainer(category, guid, templateFilter, ids, setIsOpen).Invoke(comp, builder, index);
        }
    }

    internal sealed partial class PrinterButtonBinder
    {
        /// <summary>
        /// The printer button shows once the category's templates are loaded and there is at least
        /// one of them.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<ReportsTreeBundle> state)
        {
            ReportsTreeBundle bundle = state is LoadingState<ReportsTreeBundle>.Loaded loaded ? loaded.Item
                : state is LoadingState<ReportsTreeBundle>.Reloading reloading ? reloading.Item
                : null;
            if (bundle == null || (IsEmptyTreeItem(bundle.SystemReportsTree) && IsEmptyTreeItem(bundle.UserReportsTree)))
            {
                return AValModule.constant(new NodeRenderFragment(EmptyFragment.Invoke));
            }
            return AValModule.constant(printerBtn);
        }
    }
}
