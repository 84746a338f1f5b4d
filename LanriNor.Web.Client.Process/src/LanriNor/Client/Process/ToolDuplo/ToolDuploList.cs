/*
 * Builds the ToolDuplo list as a Fun.Blazor render fragment that mounts a DIComponent keyed
 * "ToolDuploList". That component's render function wraps the IComponentHook it is given in a
 * HookBoundRenderer. The nested F# function objects handle location selection: a picked location
 * becomes an updater that rewrites a ToolDuploFilter, and the selector reads the location id back
 * out of a filter. StyledOverlayRenderer emits a fixed coloured strip as a separate fragment.
 */
using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Client.Share;
using LanriNor.Share.Process;

namespace LanriNor.Client.Process.ToolDuplo;

[AutoOpen]
public static partial class ToolDuploList
{
    /// <summary>
    /// Created once and shared by every use of toolDuploList; each render adds the keyed component
    /// through ToolDuploListComponentRenderer.
    /// </summary>
    private static readonly NodeRenderFragment Content =
        new NodeRenderFragment(ToolDuploListComponentRenderer.Invoke);

    private static readonly ComponentWithChildBuilder<DIComponent<IComponentHook>> ComponentBuilder =
        new ComponentWithChildBuilder<DIComponent<IComponentHook>>();

    public static NodeRenderFragment toolDuploList => Content;

    internal static ComponentWithChildBuilder<DIComponent<IComponentHook>> ToolDuploListBuilder => ComponentBuilder;

    internal static class StyledOverlayRenderer
    {
        /// <summary>
        /// Uses two sequence numbers, index for the div and index + 1 for its style. It returns
        /// index + 2 so the caller can continue numbering after it. The strip is absolutely
        /// positioned across the top 70 pixels of its nearest positioned ancestor.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, "div");
            builder.AddAttribute(
                index + 1,
                "style",
                "background-color: var(--mud-palette-tertiary); position: absolute; top: 0px; left: 0px; right: 0px; height: 70px; ");
            builder.CloseElement();
            return index + 2;
        }
    }

    internal sealed class LocationIdSelector : FSharpFunc<ToolDuploFilter, FSharpOption<int>>
    {
        internal static readonly LocationIdSelector LocationIdSelectorInstance = new LocationIdSelector();

        internal LocationIdSelector()
        {
        }

        /// <summary>
        /// Gives None when the filter holds no location.
        /// </summary>
        public override FSharpOption<int> Invoke(ToolDuploFilter filter)
        {
            return filter.locationIdValue;
        }
    }

    internal sealed class LocationFilterUpdater : FSharpFunc<ToolDuploFilter, ToolDuploFilter>
    {
        public FSharpOption<MlocationDetail> locationDetail;
        public FSharpOption<int> locationId;

        internal LocationFilterUpdater(FSharpOption<MlocationDetail> locationDetail, FSharpOption<int> locationId)
        {
            this.locationDetail = locationDetail;
            this.locationId = locationId;
        }

        /// <summary>
        /// Selecting the location already held clears it: with locationIdValue Some 5, choosing 5
        /// gives None and choosing 7 gives Some 7. Job steps carry over unchanged. The location
        /// type id follows the new detail even when the id is cleared, and is None when the detail
        /// is None.
        /// </summary>
        public override ToolDuploFilter Invoke(ToolDuploFilter filter)
        {
            FSharpList<int> jobSteps = filter.jobSteps;
            FSharpOption<int> newLocationId = Equals(locationId, filter.locationIdValue) ? null : locationId;
            FSharpOption<int> locationTypeId = locationDetail == null
                ? null
                : FSharpOption<int>.Some(locationDetail.Value.LocationTypeId);
            return new ToolDuploFilter(jobSteps, newLocationId, locationTypeId);
        }
    }

    internal sealed class LocationSelectionHandler : FSharpFunc<FSharpOption<MlocationDetail>, Unit>
    {
        public IComponentHook hook;

        internal LocationSelectionHandler(IComponentHook hook)
        {
            this.hook = hook;
        }

        public override Unit Invoke(FSharpOption<MlocationDetail> locationDetail)
        {
            // A None selection yields a None id. The updater is then handed to Hooks.fbk together
            // with this hook, and null is returned as F#'s unit value.
            FSharpOption<int> locationId = locationDetail == null
                ? null
                : FSharpOption<int>.Some(locationDetail.Value.LocationId);
            Hooks.fbk(hook, new LocationFilterUpdater(locationDetail, locationId));
            return null;
        }
    }

    internal sealed partial class HookBoundRenderer
    {
        public IComponentHook hook;

        public HookBoundRenderer(IComponentHook hook)
        {
            this.hook = hook;
        }
    }

    internal sealed class RenderFragmentFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
    {
        internal static readonly RenderFragmentFactory RenderFragmentFactoryInstance = new RenderFragmentFactory();

        internal RenderFragmentFactory()
        {
        }

        public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
        {
            // Returns an already completed task because no asynchronous work is needed. A new
            // HookBoundRenderer is built per call, so the fragment is bound to the hook passed in.
            return Task.FromResult(new NodeRenderFragment(new HookBoundRenderer(hook).Invoke));
        }
    }

    internal static class ToolDuploListComponentRenderer
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DIComponent<IComponentHook>>(index);
            // The fixed key makes Blazor keep the same component instance for this fragment across
            // renders rather than replacing it when its siblings shift.
            builder.SetKey("ToolDuploList");
            builder.AddAttribute(index + 1, "RenderFn", RenderFragmentFactory.RenderFragmentFactoryInstance);
            builder.AddAttribute(index + 2, "IsStatic", true);
            builder.CloseComponent();
            // Sequence numbers index through index + 2 are used above, so index + 3 is the next
            // free one for the caller.
            return index + 3;
        }
    }
}
