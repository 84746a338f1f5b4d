/*
 * Renders a role picker as a list/detail view, with roles sorted by name on the left, the selected
 * role's sites on the right, and a loading bar while the roles load. StorageClientManagerRenderer
 * mounts a keyed DIComponent whose render function builds a flex column. Inside that column, the
 * dashboard context cascade decides whether editing is disabled, based on the Update permission on
 * that dashboard. From there adaptive values flow down a chain of binds (localized text, the
 * roles' loading state, then the shared selected role id), and each rebuilds the fragment below
 * it. Selecting or unselecting a role writes the id inside a transaction, which marks that chain
 * out of date and re-renders the picker.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using static Fun.Blazor.DslAdaptive;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Logistics.StorageClient;
using LanriNor.Client.Share;
using LanriNor.Share.Permission;
using I18nText = Fun.Blazor.I18n.I18n;
using RoleWithSites = LanriNor.Client.Logistics.StorageClient.Hooks.RoleWithSites;
using StorageHooks = LanriNor.Client.Logistics.StorageClient.Hooks;
using ShareHooks = LanriNor.Client.Share.Hooks;

namespace App.Ordering
{
    internal static partial class RoleSiteFragments
    {
        /// <summary>
        /// Sort key for the role list: the userRole text. F# sortBy compares strings ordinally and
        /// keeps equal names in input order, so "Zeta" sorts before "alpha".
        /// </summary>
        internal sealed class RoleNameSelector : FSharpFunc<RoleWithSites, string>
        {
            internal RoleNameSelector()
            {
            }

            public override string Invoke(RoleWithSites x) => x.userRole;

            internal static readonly RoleNameSelector Instance = new RoleNameSelector();
        }

        /// <summary>
        /// Predicate that finds a role by id. It is used with TryFind, which returns the first
        /// match, so if ids repeat, only the earliest role in sorted order becomes the selected
        /// role.
        /// </summary>
        internal sealed class RoleIdMatcher : FSharpFunc<RoleWithSites, bool>
        {
            public int id;

            internal RoleIdMatcher(int id)
            {
                this.id = id;
            }

            public override bool Invoke(RoleWithSites x) => x.userRoleId == id;
        }

        /// <summary>
        /// Render step that writes one object as content at the given sequence number and returns
        /// index + 1, so the next step continues after it.
        /// </summary>
        internal sealed class ContentRenderer
        {
            public object Content;

            public ContentRenderer(object content)
            {
                Content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        /// <summary>
        /// Row body for the list: the role's name as plain content.
        /// </summary>
        internal sealed class RoleContentFragment : FSharpFunc<RoleWithSites, NodeRenderFragment>
        {
            internal RoleContentFragment()
            {
            }

            public override NodeRenderFragment Invoke(RoleWithSites item)
            {
                return new NodeRenderFragment(new ContentRenderer(item.userRole).Invoke);
            }

            internal static readonly RoleContentFragment Instance = new RoleContentFragment();
        }

        /// <summary>
        /// Selected flag for one role. None gives false, and Some id gives whether id equals this
        /// role's userRoleId. For example, Some 5 gives true against a role with id 5 and false
        /// against id 6.
        /// </summary>
        internal sealed class SelectedRoleMatch : FSharpFunc<FSharpOption<int>, IAdaptiveValue<bool>>
        {
            public RoleWithSites item;

            internal SelectedRoleMatch(RoleWithSites item)
            {
                this.item = item;
            }

            public override IAdaptiveValue<bool> Invoke(FSharpOption<int> selectedRoleId)
            {
                // FSharpOption represents None as null, so a non-null option here is Some.
                if (selectedRoleId != null)
                {
                    return AValModule.constant(selectedRoleId.Value == item.userRoleId);
                }
                return AValModule.constant(false);
            }
        }

        /// <summary>
        /// Gives ListView an adaptive selected state for each row by binding that row's role to the
        /// selected role id read from the hook, so the flag updates whenever the id changes.
        /// </summary>
        internal sealed class RoleSelectionState : FSharpFunc<RoleWithSites, IAdaptiveValue<bool>>
        {
            public IComponentHook hook;

            internal RoleSelectionState(IComponentHook hook)
            {
                this.hook = hook;
            }

            public override IAdaptiveValue<bool> Invoke(RoleWithSites item)
            {
                return AValModule.bind<FSharpOption<int>, bool>(new SelectedRoleMatch(item), StorageHooks.GetSelectedRoleId(hook));
            }
        }

        /// <summary>
        /// Render step for a small MudIcon in the inherited color. It uses four sequence numbers
        /// (the component plus three attributes) and returns index + 4.
        /// </summary>
        internal static class ChevronIconRenderer
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudIcon>(index);
                builder.AddAttribute(index + 1, "Size", Size.Small);
                builder.AddAttribute(index + 2, "Color", Color.Inherit);
                // The Icon parameter is given inline SVG path markup.
                builder.AddAttribute(index + 3, "Icon", "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M8.59 16.59L13.17 12 8.59 7.41 10 6l6 6-6 6-1.41-1.41z\"/>");
                builder.CloseComponent();
                return index + 4;
            }
        }

        internal sealed partial class EmptyRoleFragment : FSharpFunc<RoleWithSites, NodeRenderFragment>
        {
            internal EmptyRoleFragment()
            {
            }

            /// <summary>A role row ends with a chevron only; roles are not deleted here.</summary>
            public override NodeRenderFragment Invoke(RoleWithSites role) => new NodeRenderFragment(ChevronIconRenderer.Invoke);

            /// <summary>
            /// Shared instance: the fragment ignores the role, so one object serves every row.
            /// </summary>
            internal static readonly EmptyRoleFragment Instance = new EmptyRoleFragment();
        }

        internal sealed class ObjectContentRenderer
        {
            public object Content;

            public ObjectContentRenderer(object content)
            {
                Content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        internal sealed class SetSelectionAction : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<FSharpOption<int>> selection;
            public FSharpOption<int> value;

            internal SetSelectionAction(ChangeableValue<FSharpOption<int>> selection, FSharpOption<int> value)
            {
                this.selection = selection;
                this.value = value;
            }

            public override Unit Invoke(Unit unit)
            {
                selection.Value = value;
                return null;
            }
        }

        internal sealed class SelectionTransactor : FSharpFunc<FSharpOption<int>, Unit>
        {
            public ChangeableValue<FSharpOption<int>> selection;

            internal SelectionTransactor(ChangeableValue<FSharpOption<int>> selection)
            {
                this.selection = selection;
            }

            public override Unit Invoke(FSharpOption<int> value)
            {
                return TransactionModule.transact<Unit>(new SetSelectionAction(selection, value));
            }
        }

        /// <summary>
        /// Row click handler. It selects the clicked role by sending Some(userRoleId) to the setter
        /// built in RoleListViewModel, which writes it inside a transaction.
        /// </summary>
        internal sealed class RoleSelectionHandler : FSharpFunc<RoleWithSites, Unit>
        {
            public FSharpFunc<FSharpOption<int>, Unit> setSelectedRoleId;

            internal RoleSelectionHandler(FSharpFunc<FSharpOption<int>, Unit> setSelectedRoleId)
            {
                this.setSelectedRoleId = setSelectedRoleId;
            }

            public override Unit Invoke(RoleWithSites x)
            {
                return setSelectedRoleId.Invoke(FSharpOption<int>.Some(x.userRoleId));
            }
        }

        /// <summary>
        /// Row style for the list view. It matches the ListWidth of 250 that RoleListState gives
        /// ListDetail.
        /// </summary>
        internal static class MinWidthStyle
        {
            internal static StringBuilder Invoke(StringBuilder x)
            {
                // Append(250) writes the number as text, so this adds "min-width: 250px; " to the
                // builder passed in.
                return x.Append("min-width").Append(": ").Append(250).Append("px; ");
            }
        }

        /// <summary>
        /// Render step for the loading bar. OpenRegion gives the conditional loader its own
        /// sequence numbering, so the loader can start at 0 and appear or disappear without
        /// disturbing its siblings. The region itself takes one number from the outer sequence.
        /// </summary>
        internal sealed class LoadingRegion
        {
            public bool isLoadingRoles;

            public LoadingRegion(bool isLoadingRoles)
            {
                this.isLoadingRoles = isLoadingRoles;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
            {
                builder.OpenRegion(sequence);
                if (isLoadingRoles)
                {
                    // Runs only while isLoadingRoles is set, which LoadingStateUnwrapper derives
                    // from the roles' loading state; otherwise the region stays empty.
                    Loader.linearLoader.Invoke(comp, builder, 0);
                }
                builder.CloseRegion();
                return sequence + 1;
            }
        }

        /// <summary>
        /// Unselect handler: sends None (null) to the setter, which clears the shared selected role
        /// id.
        /// </summary>
        internal sealed class ClearSelectionAction : FSharpFunc<Unit, Unit>
        {
            public FSharpFunc<FSharpOption<int>, Unit> setSelectedRoleId;

            internal ClearSelectionAction(FSharpFunc<FSharpOption<int>, Unit> setSelectedRoleId)
            {
                this.setSelectedRoleId = setSelectedRoleId;
            }

            public override Unit Invoke(Unit unit)
            {
                return setSelectedRoleId.Invoke(null);
            }
        }

        /// <summary>
        /// Innermost step of RoleListState's attribute chain. It writes the UnSelect handler at the
        /// starting index and returns the next free one.
        /// </summary>
        internal sealed class UnSelectAttribute
        {
            public FSharpFunc<Unit, Unit> UnSelectHandler;

            public UnSelectAttribute(FSharpFunc<Unit, Unit> unSelectHandler)
            {
                UnSelectHandler = unSelectHandler;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "UnSelect", (object)UnSelectHandler);
                return index + 1;
            }
        }

        /// <summary>
        /// This and the following attribute steps each wrap an inner AttrRenderFragment. Each runs
        /// the inner step first and then adds its own attribute at the index that step returns, so
        /// attributes come out innermost first and no sequence number is used twice.
        /// </summary>
        internal sealed class SelectedItemAttribute
        {
            public FSharpOption<RoleWithSites> selectedRole;
            public AttrRenderFragment render;

            public SelectedItemAttribute(FSharpOption<RoleWithSites> selectedRole, AttrRenderFragment render)
            {
                this.selectedRole = selectedRole;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // Null (None) passes straight through when no role is selected, or when the
                // selected id matches no loaded role.
                builder.AddAttribute(next, "SelectedItem", selectedRole);
                return next + 1;
            }
        }

        /// <summary>
        /// Title text for ListDetail: the selected role's name, taken through navSelect.TitleStr in
        /// RoleListState.
        /// </summary>
        internal sealed class RoleLabelSelector : FSharpFunc<RoleWithSites, string>
        {
            internal RoleLabelSelector()
            {
            }

            public override string Invoke(RoleWithSites x) => x.userRole;

            internal static readonly RoleLabelSelector Instance = new RoleLabelSelector();
        }

        /// <summary>
        /// Passes the prebuilt left-hand content, the loading bar followed by the role list, as the
        /// List attribute.
        /// </summary>
        internal sealed class ListAttribute
        {
            public NodeRenderFragment list;
            public AttrRenderFragment render;

            public ListAttribute(NodeRenderFragment list, AttrRenderFragment render)
            {
                this.list = list;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "List", list);
                return next + 1;
            }
        }

        /// <summary>
        /// RoleListState passes Some 250 here, the same width used by MinWidthStyle.
        /// </summary>
        internal sealed class ListWidthAttribute
        {
            public AttrRenderFragment render;
            public FSharpOption<int> ListWidthValue;

            public ListWidthAttribute(AttrRenderFragment render, FSharpOption<int> listWidthValue)
            {
                this.render = render;
                ListWidthValue = listWidthValue;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "ListWidth", ListWidthValue);
                return next + 1;
            }
        }

        /// <summary>
        /// Detail renderer: builds the site list for a role through RoleSiteList.Create. It passes
        /// on isDisabled, which DashboardRoleList sets when there is no dashboard context or no
        /// Update right.
        /// </summary>
        internal sealed class RoleListItemFactory : FSharpFunc<RoleWithSites, NodeRenderFragment>
        {
            public bool isDisabled;

            internal RoleListItemFactory(bool isDisabled)
            {
                this.isDisabled = isDisabled;
            }

            public override NodeRenderFragment Invoke(RoleWithSites x)
            {
                return RoleSiteList.Create(x, FSharpOption<bool>.Some(isDisabled));
            }
        }

        /// <summary>
        /// Adds the per-role detail renderer as the Detail attribute.
        /// </summary>
        internal sealed class DetailAttribute
        {
            public AttrRenderFragment render;
            public FSharpFunc<RoleWithSites, NodeRenderFragment> DetailRenderer;

            public DetailAttribute(AttrRenderFragment render, FSharpFunc<RoleWithSites, NodeRenderFragment> detailRenderer)
            {
                this.render = render;
                DetailRenderer = detailRenderer;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Detail", (object)DetailRenderer);
                return next + 1;
            }
        }

        internal static class SurfaceStyle
        {
            internal static StringBuilder Invoke(StringBuilder x)
            {
                return x.Append("background-color").Append(": ").Append("var(--mud-palette-surface)").Append("; ");
            }
        }

        internal sealed partial class RoleListState
        {
            public bool isDisabled;
            public FSharpFunc<FSharpOption<int>, Unit> setSelectedRoleId;
            public FSharpOption<RoleWithSites> selectedRole;
            public NodeRenderFragment list;
            /// <summary>
            /// TitleStr on this builder produces the title step. SortedRolesContext creates a fresh
            /// builder on every run.
            /// </summary>
            public ListDetailBuilder<RoleWithSites> navSelect;

            public RoleListState(bool isDisabled, FSharpFunc<FSharpOption<int>, Unit> setSelectedRoleId, FSharpOption<RoleWithSites> selectedRole, NodeRenderFragment list, ListDetailBuilder<RoleWithSites> navSelect)
            {
                this.isDisabled = isDisabled;
                this.setSelectedRoleId = setSelectedRoleId;
                this.selectedRole = selectedRole;
                this.list = list;
                this.navSelect = navSelect;
            }

            /// <summary>
            /// The roles on the left (titled with the selected role's name; unselect clears the
            /// selection), the selected role's sites as detail. Attributes in order: UnSelect,
            /// SelectedItem, title, List, ListWidth, Detail.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The component takes index, and its attributes start at index + 1, with UnSelect
                // first.
                builder.OpenComponent<ListDetail<RoleWithSites>>(index);
                var unSelect = new AttrRenderFragment(new UnSelectAttribute(new ClearSelectionAction(setSelectedRoleId)).Invoke);
                // The chain is built inside out, each step receiving the one before it. Nothing is
                // written to the builder until detail is invoked below.
                var title = navSelect.TitleStr(new AttrRenderFragment(new SelectedItemAttribute(selectedRole, unSelect).Invoke), RoleLabelSelector.Instance);
                var listAttr = new AttrRenderFragment(new ListAttribute(list, title).Invoke);
                var listWidth = new AttrRenderFragment(new ListWidthAttribute(listAttr, FSharpOption<int>.Some(250)).Invoke);
                var detail = new AttrRenderFragment(new DetailAttribute(listWidth, new RoleListItemFactory(isDisabled)).Invoke);
                // Invoking the outermost step runs the whole chain. Its result is the next free
                // sequence number after all attributes, and it is returned after the component
                // closes.
                int next = detail.Invoke(comp, builder, index + 1);
                builder.CloseComponent();
                return next;
            }
        }

        /// <summary>
        /// Wraps a fixed set of fragments as one render step. LoadingFragments.Sequence renders
        /// them in order starting at index.
        /// </summary>
        internal sealed class NodeSequenceHolder
        {
            public IEnumerable<NodeRenderFragment> nodes;

            public NodeSequenceHolder(IEnumerable<NodeRenderFragment> nodes)
            {
                this.nodes = nodes;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LanriNor.Client.Logistics.LoadingFragments.Sequence(nodes, comp, builder, index);
        }

        internal sealed partial class SortedRolesContext : FSharpFunc<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            public IComponentHook hook;
            public bool isDisabled;
            public I18nText i18n;
            public bool isLoadingRoles;
            public RoleWithSites[] sortedRoles;

            internal SortedRolesContext(IComponentHook hook, bool isDisabled, I18nText i18n, bool isLoadingRoles, RoleWithSites[] sortedRoles)
            {
                this.hook = hook;
                this.isDisabled = isDisabled;
                this.i18n = i18n;
                this.isLoadingRoles = isLoadingRoles;
                this.sortedRoles = sortedRoles;
            }

            /// <summary>
            /// The loading bar over the sorted role list (a chevron per row, the selected role
            /// marked from the shared selected id), next to the selected role's sites.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>> selection)
            {
                // The tuple comes from SelectionPairing: the current selected id and the setter
                // that writes it.
                FSharpOption<int> selectedId = selection.Item1;
                FSharpFunc<FSharpOption<int>, Unit> setSelectedRoleId = selection.Item2;
                // Resolves the id against the sorted roles. A selection with no matching role
                // gives None, so SelectedItem is then None. Examples: Some 9 when the roles have
                // ids 4 and 7, or any id while the list is still empty during the first load.
                FSharpOption<RoleWithSites> selectedRole = selectedId == null ? null : ArrayModule.TryFind(new RoleIdMatcher(selectedId.Value), sortedRoles);
                // ListView receives the role name as row content, an adaptive selected state per
                // row, the chevron fragment per row, the click handler and the min-width style;
                // its other options are left None.
                NodeRenderFragment listView = ListView.Build<RoleWithSites>(
                    sortedRoles,
                    RoleContentFragment.Instance,
                    null,
                    FSharpOption<FSharpFunc<RoleWithSites, IAdaptiveValue<bool>>>.Some(new RoleSelectionState(hook)),
                    null,
                    FSharpOption<FSharpFunc<RoleWithSites, NodeRenderFragment>>.Some(EmptyRoleFragment.Instance),
                    null,
                    null,
                    FSharpOption<FSharpFunc<RoleWithSites, Unit>>.Some(new RoleSelectionHandler(setSelectedRoleId)),
                    FSharpOption<Fun.Css.Internal.CombineKeyValue>.Some(MinWidthStyle.Invoke));
                // The loading bar is rendered before the list view.
                NodeRenderFragment list = new NodeRenderFragment(new NodeSequenceHolder(new NodeRenderFragment[] { new NodeRenderFragment(new LoadingRegion(isLoadingRoles).Invoke), listView }).Invoke);
                // The fragment itself is constant. A new one is produced only when the selection
                // or the roles feeding these binds change.
                return AValModule.constant(new NodeRenderFragment(new RoleListState(isDisabled, setSelectedRoleId, selectedRole, list, new ListDetailBuilder<RoleWithSites>()).Invoke));
            }
        }

        internal sealed partial class AssignSelectionAction : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<FSharpOption<int>> selection;
            public FSharpOption<int> NewValue;

            internal AssignSelectionAction(ChangeableValue<FSharpOption<int>> selection, FSharpOption<int> newValue)
            {
                this.selection = selection;
                NewValue = newValue;
            }

            public override Unit Invoke(Unit unit)
            {
                // A ChangeableValue may only be set inside a transaction; SelectionSetter provides
                // one.
                selection.Value = NewValue;
                return null;
            }
        }

        internal sealed partial class SelectionSetter : FSharpFunc<FSharpOption<int>, Unit>
        {
            public ChangeableValue<FSharpOption<int>> selection;

            internal SelectionSetter(ChangeableValue<FSharpOption<int>> selection)
            {
                this.selection = selection;
            }

            public override Unit Invoke(FSharpOption<int> x)
            {
                // transact applies the change and then marks dependent adaptive values out of
                // date. That re-runs the bind in RoleListViewModel and the per-row
                // RoleSelectionState values.
                return TransactionModule.transact<Unit>(new AssignSelectionAction(selection, x));
            }
        }

        /// <summary>
        /// Pairs the current selected id with the setter, so a single adaptive value carries both
        /// into SortedRolesContext.
        /// </summary>
        internal sealed class SelectionPairing : FSharpFunc<FSharpOption<int>, Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>>
        {
            public FSharpFunc<FSharpOption<int>, Unit> setValue;

            internal SelectionPairing(FSharpFunc<FSharpOption<int>, Unit> setValue)
            {
                this.setValue = setValue;
            }

            public override Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>> Invoke(FSharpOption<int> x)
            {
                return Tuple.Create(x, setValue);
            }
        }

        /// <summary>
        /// Stage that receives the roles and the loading flag. It sorts the roles by name once,
        /// then binds to the selected role id, so a selection change rebuilds the view from the
        /// same sorted array without sorting again.
        /// </summary>
        internal sealed class RoleListViewModel : FSharpFunc<Tuple<FSharpList<RoleWithSites>, bool>, IAdaptiveValue<NodeRenderFragment>>
        {
            public IComponentHook hook;
            public bool isDisabled;
            public I18nText i18n;

            internal RoleListViewModel(IComponentHook hook, bool isDisabled, I18nText i18n)
            {
                this.hook = hook;
                this.isDisabled = isDisabled;
                this.i18n = i18n;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpList<RoleWithSites>, bool> state)
            {
                var roles = state.Item1;
                var isLoadingRoles = state.Item2;
                var sortedRoles = SeqModule.ToArray(SeqModule.SortBy<RoleWithSites, string>(RoleNameSelector.Instance, roles));
                var context = new SortedRolesContext(hook, isDisabled, i18n, isLoadingRoles, sortedRoles);
                // The selected id comes from the hook as a ChangeableValue. It is read adaptively
                // through map and written through SelectionSetter.
                var selectedRoleId = StorageHooks.GetSelectedRoleId(hook);
                var setSelectedRoleId = new SelectionSetter(selectedRoleId);
                var selection = AValModule.map<FSharpOption<int>, Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>>(new SelectionPairing(setSelectedRoleId), selectedRoleId);
                return AValModule.bind<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>, NodeRenderFragment>(context, selection);
            }
        }

        /// <summary>
        /// Turns the roles' loading state into a (roles, isLoading) pair. Loaded gives its list
        /// with false. Reloading keeps the previous list with true, so the bar shows above the
        /// existing rows. Any other state gives the default list, here empty, together with that
        /// state's own IsLoading.
        /// </summary>
        internal sealed class LoadingStateUnwrapper : FSharpFunc<LoadingState<FSharpList<RoleWithSites>>, Tuple<FSharpList<RoleWithSites>, bool>>
        {
            public FSharpList<RoleWithSites> defaultValue;

            internal LoadingStateUnwrapper(FSharpList<RoleWithSites> defaultValue)
            {
                this.defaultValue = defaultValue;
            }

            public override Tuple<FSharpList<RoleWithSites>, bool> Invoke(LoadingState<FSharpList<RoleWithSites>> x)
            {
                if (x is LoadingState<FSharpList<RoleWithSites>>.Loaded loaded)
                {
                    return Tuple.Create(loaded.Item, false);
                }
                if (x is LoadingState<FSharpList<RoleWithSites>>.Reloading reloading)
                {
                    return Tuple.Create(reloading.Item, true);
                }
                return Tuple.Create(defaultValue, x.IsLoading);
            }
        }

        /// <summary>
        /// Stage below the localized text. It requests the roles through the storage hook and binds
        /// the unwrapped loading state into RoleListViewModel, so each new loading state rebuilds
        /// the view.
        /// </summary>
        internal sealed class LocalizedRoleList : FSharpFunc<I18nText, IAdaptiveValue<NodeRenderFragment>>
        {
            public IComponentHook hook;
            public bool isDisabled;

            internal LocalizedRoleList(IComponentHook hook, bool isDisabled)
            {
                this.hook = hook;
                this.isDisabled = isDisabled;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(I18nText i18n)
            {
                var view = new RoleListViewModel(hook, isDisabled, i18n);
                // Null in the second argument is None for that option.
                var roles = StorageHooks.GetOrLoadRoleWithSites(hook, null);
                var state = AValModule.map<LoadingState<FSharpList<RoleWithSites>>, Tuple<FSharpList<RoleWithSites>, bool>>(new LoadingStateUnwrapper(FSharpList<RoleWithSites>.Empty), roles);
                return AValModule.bind<Tuple<FSharpList<RoleWithSites>, bool>, NodeRenderFragment>(view, state);
            }
        }

        /// <summary>
        /// Decides whether editing is allowed, then runs the adaptive role list. Without a cascaded
        /// dashboard context (None), everything is disabled. With a context, editing is enabled
        /// only if the share store grants Update on that dashboard.
        /// </summary>
        internal sealed class DashboardRoleList : FSharpFunc<FSharpOption<DashboardContext>, NodeRenderFragment>
        {
            public IComponentHook hook;

            internal DashboardRoleList(IComponentHook hook)
            {
                this.hook = hook;
            }

            public override NodeRenderFragment Invoke(FSharpOption<DashboardContext> ctx)
            {
                bool isDisabled;
                if (ctx == null)
                {
                    isDisabled = true;
                }
                else
                {
                    var canUpdate = Stores.HasPermission(ShareHooks.GetShareStore(hook), LanriNor.Share.Permission.PermissionTarget.NewDashboard(ctx.Value.DashboardId), Right.Update);
                    // GetValue with AdaptiveToken.Top reads the permission's current value without
                    // subscribing to it. A later permission change therefore takes effect only
                    // when this function runs again.
                    isDisabled = !canUpdate.GetValue(AdaptiveToken.Top);
                }

                // adapt.Run renders the adaptive fragment and re-renders when the bound values
                // change. The chain starts from the share store's localized text.
                return adapt.Run(AValModule.bind<I18nText, NodeRenderFragment>(new LocalizedRoleList(hook, isDisabled), ShareStore.GetI18n(ShareHooks.GetShareStore(hook))));
            }
        }

        /// <summary>
        /// Outer layout: a full-height flex column with hidden overflow that holds the dashboard
        /// context consumer.
        /// </summary>
        internal sealed class FlexColumnContainer
        {
            public IComponentHook hook;

            public FlexColumnContainer(IComponentHook hook)
            {
                this.hook = hook;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
                int styleIndex = index + 1;
                // The style text is built in a pooled StringBuilder. The finally block returns it
                // to the pool even if adding the attribute throws.
                var style = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    style.Append("height: 100%; display: flex; flex-direction: column; align-items: stretch; overflow: hidden; ");
                    builder.AddAttribute(styleIndex, "style", style.ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(style);
                }

                // The consumer starts right after the style attribute, at index + 2, and the index
                // it returns is passed on.
                int next = DashboardContextCascade.consume(new DashboardRoleList(hook)).Invoke(comp, builder, styleIndex + 1);
                builder.CloseElement();
                return next;
            }
        }

        /// <summary>
        /// Render function for the DI component: wraps the flex column for the injected hook in an
        /// already completed task.
        /// </summary>
        internal sealed class FlexContainerFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
        {
            internal FlexContainerFactory()
            {
            }

            public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
            {
                return Task.FromResult(new NodeRenderFragment(new FlexColumnContainer(hook).Invoke));
            }

            internal static readonly FlexContainerFactory Instance = new FlexContainerFactory();
        }

        /// <summary>
        /// Entry render step: mounts a DIComponent that supplies an IComponentHook to
        /// FlexContainerFactory. The fixed key helps Blazor match this component across re-renders.
        /// The step uses three sequence numbers and returns index + 3.
        /// </summary>
        internal static class StorageClientManagerRenderer
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<IComponentHook>>(index);
                builder.SetKey("StorageClientManager");
                builder.AddAttribute(index + 1, "RenderFn", (object)FlexContainerFactory.Instance);
                builder.AddAttribute(index + 2, "IsStatic", true);
                builder.CloseComponent();
                return index + 3;
            }
        }
    }
}
