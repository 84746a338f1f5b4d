/*
 * Supplies the Invoke bodies of the partial classes inside DashboardRenderers, which together
 * build the dashboard manager view. DashboardManagerFactory.Invoke creates two changeable values,
 * the selected dashboard id and the working mode. It hands the same instances to the toolbar, the
 * item actions, the select handler and the host renderer, so a change made through one of them is
 * seen by the others. The loaded dashboards feed both the filtered list view and
 * LoadingStateRendererFactory, which shows a progress bar while they load. EmptyDashboardRenderer
 * adds a chip for dashboards that are not the user's own, and CopyDashboardContext runs the copy
 * action of a dialog.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using DashboardList = Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.WTDashboard.WTDashboardInfo>;
using DashboardsState = Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.WTDashboard.WTDashboardInfo>>;
using WorkingMode = DevExpress.DashboardWeb.WorkingMode;
using WTDashboardInfo = LanriNor.Share.WTDashboard.WTDashboardInfo;

namespace RenderFragments
{
    // The Invoke bodies of the dashboard manager's closures, lost in the first commit: written from
    // the closures beside them (DashboardRenderers.cs), which they put together.
    internal static partial class DashboardRenderers
    {
        internal sealed partial class NodeList
        {
            /// <summary>
            /// Hands the stored nodes and the starting sequence number to
            /// FragmentSequencing.RenderAll, and passes its return back as the next free number for
            /// the caller's following frames.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FragmentSequencing.RenderAll(nodes, comp, builder, index);
        }

        internal sealed partial class NodeCollection
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FragmentSequencing.RenderAll(nodes, comp, builder, index);
        }

        internal sealed partial class EmptyDashboardRenderer
        {
            /// <summary>
            /// Marks the dashboards that are not the users' own ("USER-" ids) with a small "SYS"
            /// chip; a user's dashboard gets nothing.
            /// </summary>
            public override NodeRenderFragment Invoke(WTDashboardInfo item)
            {
                // When the id has the user prefix nothing is added, but an empty NodeCollection is
                // still returned, so the caller always gets a fragment rather than null.
                var nodes = new List<NodeRenderFragment>();
                // StartsWith(string) compares case-sensitively under the current culture, so
                // "USER-12" gets no chip while "DASH-3" or "user-12" gets one.
                if (!item.Id.StartsWith("USER-"))
                {
                    nodes.Add(new NodeRenderFragment(new ChipRenderer(new AttrRenderFragment(SizeAttr.Invoke), new NodeRenderFragment(SystemLabel.Invoke)).Invoke));
                }
                return new NodeRenderFragment(new NodeCollection(nodes.ToArray()).Invoke);
            }
        }

        internal sealed class LoadingBarRenderer
        {
            /// <summary>
            /// Takes three sequence numbers. For index 4 the progress bar opens at 4, Indeterminate
            /// goes at 5 and Color at 6, and 7 is returned.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudProgressLinear>(index);
                builder.AddAttribute(index + 1, "Indeterminate", true);
                // Color is boxed to object, which selects the object overload of AddAttribute.
                builder.AddAttribute(index + 2, "Color", (object)Color.Primary);
                builder.CloseComponent();
                return index + 3;
            }
        }

        internal sealed partial class LoadingStateRendererFactory
        {
            /// <summary>
            /// A progress bar while the list loads or reloads; nothing once it is there.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(DashboardsState state)
            {
                // Reloading is treated like Loading, so refreshing a list that is already shown
                // brings the bar back. Every other tag renders the passthrough fragment.
                if (state.Tag == DashboardsState.Tags.Loading || state.Tag == DashboardsState.Tags.Reloading)
                {
                    // Each result is a constant because the bind in DashboardManagerFactory calls
                    // this method again whenever the dashboards state changes.
                    return AValModule.constant(new NodeRenderFragment(LoadingBarRenderer.Invoke));
                }
                return AValModule.constant(new NodeRenderFragment(PassthroughRenderer.Invoke));
            }
        }

        internal sealed partial class DashboardManagerFactory
        {
            /// <summary>
            /// The manager: a filterable list of the dashboards (toolbar, "SYS" marks, copy/edit
            /// actions, selection) beside the selected dashboard, all inside a paper.
            /// </summary>
            public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
            {
                I18n i18n = ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
                bool isEditable = editable != null && editable.Value;
                // defaultDashboardId may be None, in which case the store starts with no
                // selection.
                var selectedDashboardIdStore = new ChangeableValue<FSharpOption<string>>(defaultDashboardId);
                var workingMode = new ChangeableValue<WorkingMode>(WorkingMode.Viewer);
                // The subscription returned by AddLazyCallback is registered for disposal with the
                // hook, so WorkingModeHandler stops being called once the component goes away.
                hook.AddDispose(DslAdaptive.Extensions.AddLazyCallback<WorkingMode>(workingMode, new WorkingModeHandler(hook)));

                var dashboards = Hooks_AppBasic.DashboardsHook(hook, null);
                var items = AValModule.map<DashboardsState, DashboardList>(new LoadingStateUnwrapper(new OptionalListUnwrapper(DashboardList.Empty)), dashboards);
                var toolbar = new NodeRenderFragment(new DashboardToolbarRenderer(hook, i18n, isEditable, selectedDashboardIdStore, workingMode).Invoke);
                // dashboards is used twice: it is mapped to a plain list for the list view above,
                // and bound here to a fragment for the list view's loading slot.
                var loading = DslAdaptive.adapt.Run(AValModule.bind<DashboardsState, NodeRenderFragment>(LoadingStateRendererFactory.LoadingStateRendererInstance, dashboards));
                // Arguments are positional, and each null fills an optional slot with None, so
                // their order must follow WithFilter's parameter list exactly.
                var dashboardListView = ListView.WithFilter<WTDashboardInfo>(
                    items,
                    NameSearchMatcher.SearchMatcherInstance,
                    DashboardItemRenderer.DashboardItemRendererInstance,
                    null,
                    FSharpOption<FSharpFunc<WTDashboardInfo, IAdaptiveValue<bool>>>.Some(new SelectedStateFactory(selectedDashboardIdStore)),
                    FSharpOption<FSharpFunc<WTDashboardInfo, NodeRenderFragment>>.Some(new DashboardItemActions(hook, isEditable, selectedDashboardIdStore, workingMode)),
                    FSharpOption<FSharpFunc<WTDashboardInfo, NodeRenderFragment>>.Some(EmptyDashboardRenderer.EmptyRendererInstance),
                    FSharpOption<NodeRenderFragment>.Some(toolbar),
                    FSharpOption<NodeRenderFragment>.Some(loading),
                    FSharpOption<FSharpFunc<WTDashboardInfo, Unit>>.Some(new DashboardSelectHandler(selectedDashboardIdStore, workingMode)),
                    null,
                    FSharpOption<string>.Some("WTDashboards-List"));
                // The host gets the same selection store and working mode as the list, plus
                // refreshKey, and it contains the list view. Nothing is awaited, hence
                // Task.FromResult below.
                var host = new NodeRenderFragment(new DashboardHostRenderer(refreshKey, hook, selectedDashboardIdStore, workingMode, dashboardListView).Invoke);
                return Task.FromResult(new NodeRenderFragment(new PaperRenderer(new AttrRenderFragment(MarginStyleRenderer.Invoke), host).Invoke));
            }
        }
    }
}

namespace RenderFragments
{
    internal static partial class DashboardRenderers
    {
        internal sealed partial class FragmentList
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FragmentSequencing.RenderAll(fragments, comp, builder, index);
        }

        internal sealed partial class CopyDashboardContext
        {
            /// <summary>
            /// Copies the dashboard under the new name; on success the dialog closes and onCopied
            /// gets the id of the copy. A failed copy leaves the dialog open.
            /// </summary>
            internal async Task Invoke(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
            {
                var result = await wtDashboardApi.Copy(dashboardId, newName);
                if (result.IsOk)
                {
                    // null is how unit is passed to an F# function. ResultValue is read only
                    // inside the IsOk branch, where it holds the id of the copy.
                    ctx.Close.Invoke(null);
                    onCopied.Invoke(result.ResultValue);
                }
            }
        }
    }
}
