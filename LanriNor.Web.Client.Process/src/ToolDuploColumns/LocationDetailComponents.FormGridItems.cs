/*
 * Builds curried render functions for a location form: a label, then a LocationSelection adaptive
 * value, then an int, then an F# list of ints, finally yielding a Fun.Blazor NodeRenderFragment.
 * LocationFormBuilder2 and LocationFormInvoker each call CreateLocationFormFragment(locationForm,
 * hook, canEdit, label) and wrap its result stage by stage, so the last stage accepts an
 * FSharpList<int> where the inner fragment takes an IEnumerable<int>. The renderer classes emit a
 * MudItem whose attributes come from an attribute writer and whose child content is attached as a
 * Blazor RenderFragment, threading sequence numbers from one writer to the next. The grid-size
 * writers set xs to 12 and md to 6.
 */
using System.Collections.Generic;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Share.Process;
using LocationSelection = FSharp.Data.Adaptive.IAdaptiveValue<System.Tuple<System.Tuple<Microsoft.FSharp.Core.FSharpOption<int>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<int>, Microsoft.FSharp.Core.Unit>>, Microsoft.FSharp.Collections.FSharpList<string>>>;
using SeqFragment = Microsoft.FSharp.Core.FSharpFunc<System.Collections.Generic.IEnumerable<int>, Fun.Blazor.NodeRenderFragment>;
using ListFragment = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<int>, Fun.Blazor.NodeRenderFragment>;
using IndexedSeqFragment = Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<System.Collections.Generic.IEnumerable<int>, Fun.Blazor.NodeRenderFragment>>;
using IndexedListFragment = Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<int>, Fun.Blazor.NodeRenderFragment>>;
using SelectionSeqFragment = Microsoft.FSharp.Core.FSharpFunc<FSharp.Data.Adaptive.IAdaptiveValue<System.Tuple<System.Tuple<Microsoft.FSharp.Core.FSharpOption<int>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<int>, Microsoft.FSharp.Core.Unit>>, Microsoft.FSharp.Collections.FSharpList<string>>>, Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<System.Collections.Generic.IEnumerable<int>, Fun.Blazor.NodeRenderFragment>>>;
using SelectionListFragment = Microsoft.FSharp.Core.FSharpFunc<FSharp.Data.Adaptive.IAdaptiveValue<System.Tuple<System.Tuple<Microsoft.FSharp.Core.FSharpOption<int>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<int>, Microsoft.FSharp.Core.Unit>>, Microsoft.FSharp.Collections.FSharpList<string>>>, Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<int>, Fun.Blazor.NodeRenderFragment>>>;

namespace ToolDuploColumns;

internal static partial class LocationDetailComponents
{
    internal sealed partial class ListFragmentAdapter
    {
        /// <summary>
        /// Final stage of LocationFormBuilder2's chain; the list is handed to Builder unchanged.
        /// </summary>
        public override NodeRenderFragment Invoke(FSharpList<int> indexes)
        {
            return Builder.Invoke(indexes);
        }
    }

    /// <summary>
    /// Third stage of LocationFormBuilder2's chain: applies the int to the inner fragment and wraps
    /// the resulting function so the next argument can be an FSharpList&lt;int&gt;.
    /// </summary>
    internal sealed class IndexedFragmentFactory : FSharpFunc<int, ListFragment>
    {
        public IndexedSeqFragment InnerIndexFragment;

        internal IndexedFragmentFactory(IndexedSeqFragment innerIndexFragment)
        {
            InnerIndexFragment = innerIndexFragment;
        }

        public override ListFragment Invoke(int index)
        {
            // A new adapter is built on every call; nothing is cached between indexes.
            return new ListFragmentAdapter(InnerIndexFragment.Invoke(index));
        }
    }

    /// <summary>
    /// Second stage: applies the selection to the sequence-based fragment and wraps what comes back
    /// so the int stage also yields a list-taking function.
    /// </summary>
    internal sealed class AdaptiveValueFragmentFactory : FSharpFunc<LocationSelection, IndexedListFragment>
    {
        public SelectionSeqFragment InnerAdaptiveFragment;

        internal AdaptiveValueFragmentFactory(SelectionSeqFragment innerAdaptiveFragment)
        {
            InnerAdaptiveFragment = innerAdaptiveFragment;
        }

        public override IndexedListFragment Invoke(LocationSelection selection)
        {
            return new IndexedFragmentFactory(InnerAdaptiveFragment.Invoke(selection));
        }
    }

    /// <summary>
    /// First stage: holds the form, hook and edit flag so that a single label argument completes
    /// the call to CreateLocationFormFragment.
    /// </summary>
    internal sealed class LocationFormBuilder2 : FSharpFunc<string, SelectionListFragment>
    {
        public AdaptiveForm<LocationCuo, string> locationForm;
        public IComponentHook hook;
        public bool canEdit;

        internal LocationFormBuilder2(AdaptiveForm<LocationCuo, string> locationForm, IComponentHook hook, bool canEdit)
        {
            this.locationForm = locationForm;
            this.hook = hook;
            this.canEdit = canEdit;
        }

        public override SelectionListFragment Invoke(string label)
        {
            // CreateLocationFormFragment runs once per label with the held values; the remaining
            // arguments (selection, int, list) are applied later through
            // AdaptiveValueFragmentFactory and the factories it creates.
            return new AdaptiveValueFragmentFactory(CreateLocationFormFragment(locationForm, hook, canEdit, label));
        }
    }

    /// <summary>
    /// Turns a NodeRenderFragment into a Blazor RenderFragment by holding the component that
    /// NodeRenderFragment needs but RenderFragment does not supply.
    /// </summary>
    internal sealed class NodeRenderAction
    {
        public NodeRenderFragment childContent;
        public IComponent comp;

        public NodeRenderAction(NodeRenderFragment childContent, IComponent comp)
        {
            this.childContent = childContent;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // Child content renders into its own builder, so its sequence numbers start again at
            // 0; the next number it returns is not needed and is dropped.
            childContent.Invoke(comp, tb, 0);
        }
    }

    internal sealed class MudItemRenderer
    {
        public AttrRenderFragment attributes;
        public NodeRenderFragment childContent;

        public MudItemRenderer(AttrRenderFragment attributes, NodeRenderFragment childContent)
        {
            this.attributes = attributes;
            this.childContent = childContent;
        }

        /// <summary>
        /// Writes one MudItem and returns the next free sequence number. With
        /// GridSizeAttributes.Invoke as attributes and index 0: MudItem opens at 0, xs goes at 1,
        /// md at 2, the writer returns 3, ChildContent goes at 3, and 4 is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudItem>(index);
            // Attributes must be written after OpenComponent and before CloseComponent so they
            // attach to this MudItem; the writer reports where its numbering ended.
            int next = attributes.Invoke(comp, builder, index + 1);
            // ChildContent takes the sequence number right after the attributes, so it never
            // collides with them whatever count the attribute writer adds.
            builder.AddAttribute(next, "ChildContent", (RenderFragment)new NodeRenderAction(childContent, comp).Invoke);
            builder.CloseComponent();
            // One past the ChildContent slot, so a sibling written next continues without reusing
            // a number.
            return next + 1;
        }
    }

    internal static class GridSizeAttributes
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Full width on the smallest breakpoint, half width from md upward.
            builder.AddAttribute(index, "xs", 12);
            int next = index + 1;
            builder.AddAttribute(next, "md", 6);
            // Always consumes exactly two sequence numbers: for index n it returns n + 2.
            return next + 1;
        }
    }

    /// <summary>
    /// Same role as ListFragmentAdapter, for LocationFormInvoker's chain: an FSharpList&lt;int&gt;
    /// is passed on as the IEnumerable&lt;int&gt; the inner fragment takes.
    /// </summary>
    internal sealed class ListFragmentWrapper : FSharpFunc<FSharpList<int>, NodeRenderFragment>
    {
        public SeqFragment InnerListFragment;

        internal ListFragmentWrapper(SeqFragment innerListFragment)
        {
            InnerListFragment = innerListFragment;
        }

        public override NodeRenderFragment Invoke(FSharpList<int> indexes)
        {
            return InnerListFragment.Invoke(indexes);
        }
    }

    /// <summary>
    /// Third stage of LocationFormInvoker's chain; applies the int and wraps the result in
    /// ListFragmentWrapper.
    /// </summary>
    internal sealed class IndexedListFragmentFactory : FSharpFunc<int, ListFragment>
    {
        public IndexedSeqFragment InnerIndexFragment;

        internal IndexedListFragmentFactory(IndexedSeqFragment innerIndexFragment)
        {
            InnerIndexFragment = innerIndexFragment;
        }

        public override ListFragment Invoke(int index)
        {
            return new ListFragmentWrapper(InnerIndexFragment.Invoke(index));
        }
    }

    /// <summary>
    /// Second stage of LocationFormInvoker's chain; applies the selection and hands the result to
    /// IndexedListFragmentFactory.
    /// </summary>
    internal sealed class AdaptiveIndexFragmentFactory : FSharpFunc<LocationSelection, IndexedListFragment>
    {
        public SelectionSeqFragment InnerAdaptiveFragment;

        internal AdaptiveIndexFragmentFactory(SelectionSeqFragment innerAdaptiveFragment)
        {
            InnerAdaptiveFragment = innerAdaptiveFragment;
        }

        public override IndexedListFragment Invoke(LocationSelection selection)
        {
            return new IndexedListFragmentFactory(InnerAdaptiveFragment.Invoke(selection));
        }
    }

    /// <summary>
    /// Same inputs and first-stage role as LocationFormBuilder2, but the chain it starts ends in
    /// ListFragmentWrapper rather than ListFragmentAdapter.
    /// </summary>
    internal sealed class LocationFormInvoker : FSharpFunc<string, SelectionListFragment>
    {
        public AdaptiveForm<LocationCuo, string> locationForm;
        public IComponentHook hook;
        public bool canEdit;

        internal LocationFormInvoker(AdaptiveForm<LocationCuo, string> locationForm, IComponentHook hook, bool canEdit)
        {
            this.locationForm = locationForm;
            this.hook = hook;
            this.canEdit = canEdit;
        }

        public override SelectionListFragment Invoke(string label)
        {
            return new AdaptiveIndexFragmentFactory(CreateLocationFormFragment(locationForm, hook, canEdit, label));
        }
    }

    /// <summary>
    /// Same adaptation as NodeRenderAction, used by MudItemChildRenderer.
    /// </summary>
    internal sealed class ChildNodeRenderAction
    {
        public NodeRenderFragment childContent;
        public IComponent comp;

        public ChildNodeRenderAction(NodeRenderFragment childContent, IComponent comp)
        {
            this.childContent = childContent;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // Child sequence numbering restarts at 0 inside the separate child builder; the
            // returned number is dropped.
            childContent.Invoke(comp, tb, 0);
        }
    }

    /// <summary>
    /// Same MudItem layout and sequence-number arithmetic as MudItemRenderer: open at index,
    /// attributes from index + 1, ChildContent at the number the attributes return, result one past
    /// that.
    /// </summary>
    internal sealed class MudItemChildRenderer
    {
        public AttrRenderFragment attributes;
        public NodeRenderFragment childContent;

        public MudItemChildRenderer(AttrRenderFragment attributes, NodeRenderFragment childContent)
        {
            this.attributes = attributes;
            this.childContent = childContent;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudItem>(index);
            int next = attributes.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", (RenderFragment)new ChildNodeRenderAction(childContent, comp).Invoke);
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Writes the same xs 12 and md 6 pair as GridSizeAttributes and likewise returns index + 2.
    /// </summary>
    internal static class GridSizeAttributeWriter
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "xs", 12);
            int next = index + 1;
            builder.AddAttribute(next, "md", 6);
            return next + 1;
        }
    }

    /// <summary>
    /// Last stage of the third wrapper set; forwards the list as an IEnumerable&lt;int&gt; to the
    /// inner fragment.
    /// </summary>
    internal sealed class ListNodeFragment : FSharpFunc<FSharpList<int>, NodeRenderFragment>
    {
        public SeqFragment InnerListFragment;

        internal ListNodeFragment(SeqFragment innerListFragment)
        {
            InnerListFragment = innerListFragment;
        }

        public override NodeRenderFragment Invoke(FSharpList<int> indexes)
        {
            return InnerListFragment.Invoke(indexes);
        }
    }

    /// <summary>
    /// Applies the int and wraps the resulting function in ListNodeFragment.
    /// </summary>
    internal sealed class IndexedNodeFragmentFactory : FSharpFunc<int, ListFragment>
    {
        public IndexedSeqFragment InnerIndexFragment;

        internal IndexedNodeFragmentFactory(IndexedSeqFragment innerIndexFragment)
        {
            InnerIndexFragment = innerIndexFragment;
        }

        public override ListFragment Invoke(int index)
        {
            return new ListNodeFragment(InnerIndexFragment.Invoke(index));
        }
    }

    /// <summary>
    /// Applies the selection and wraps the result in IndexedNodeFragmentFactory, completing the
    /// same selection, int and list staging as the other two sets.
    /// </summary>
    internal sealed class AdaptiveNodeFragmentFactory : FSharpFunc<LocationSelection, IndexedListFragment>
    {
        public SelectionSeqFragment InnerAdaptiveFragment;

        internal AdaptiveNodeFragmentFactory(SelectionSeqFragment innerAdaptiveFragment)
        {
            InnerAdaptiveFragment = innerAdaptiveFragment;
        }

        public override IndexedListFragment Invoke(LocationSelection selection)
        {
            return new IndexedNodeFragmentFactory(InnerAdaptiveFragment.Invoke(selection));
        }
    }

    internal sealed partial class LocationFormFactory2 : FSharpFunc<string, SelectionListFragment>
    {
        /// <summary>
        /// Holds the same three values as LocationFormBuilder2 and LocationFormInvoker, to be
        /// passed with a label to CreateLocationFormFragment.
        /// </summary>
        public AdaptiveForm<LocationCuo, string> locationForm;
        public IComponentHook hook;
        public bool canEdit;

        internal LocationFormFactory2(AdaptiveForm<LocationCuo, string> locationForm, IComponentHook hook, bool canEdit)
        {
            this.locationForm = locationForm;
            this.hook = hook;
            this.canEdit = canEdit;
        }
    }
}
