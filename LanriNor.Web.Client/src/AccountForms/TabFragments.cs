/*
 * Builds the Blazor fragments for a role-based account screen with Fun.Blazor, MudBlazor and
 * FSharp.Data.Adaptive. ManagerComponentRenderer opens a DI component that gives the share store
 * to TabsLoader. TabsLoader creates two changeable cells: the selected role, which starts empty,
 * and the active tab index, which starts at 0. The role cell is bound through RoleSelectionMapper,
 * and for each role RoleTabsBuilder binds the tab cell, so both views re-render when their cell
 * changes. Writes to either cell go through transact, and attribute renderers chain sequence
 * numbers by returning the next free index.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;
using LanriNor.Share.Account;

namespace AccountForms
{
    internal static partial class TabFragments
    {
        /// <summary>
        /// Wraps a TabPanelRenderer's Invoke as a node fragment. The title is a translation key,
        /// and it is resolved when the fragment renders, not when this method creates it.
        /// </summary>
        internal static NodeRenderFragment CreateTabPanel(I18n i18n, string title)
        {
            return new NodeRenderFragment(new TabPanelRenderer(i18n, title).Invoke);
        }

        /// <summary>
        /// Holds the I18n instance and the title key so the render delegate can use them later.
        /// </summary>
        internal sealed class TabPanelRenderer
        {
            public I18n i18n;
            public string title;

            public TabPanelRenderer(I18n i18n, string title)
            {
                this.i18n = i18n;
                this.title = title;
            }

            /// <summary>
            /// Emits one MudTabPanel and returns the next free sequence number. Example: index 5
            /// opens the panel at 5, puts style at 6 and Text at 7, and returns 8, so sibling
            /// content goes on from 8.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudTabPanel>(index);
                int next = index + 1;
                // Translates on every render with no format arguments, so the title follows the
                // I18n instance's language at render time.
                string text = i18n.tran(title, Array.Empty<object>());
                // The builder is borrowed from a shared pool. ToString copies the text out before
                // the finally block returns the builder, and the finally block returns it even if
                // AddAttribute throws.
                StringBuilder style = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    // Produces "text-transform: initial; ", so the translated title keeps its own
                    // letter casing.
                    builder.AddAttribute(next, "style", style.Append("text-transform").Append(": ").Append("initial").Append("; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(style);
                }
                next = next + 1;
                builder.AddAttribute(next, "Text", text);
                next = next + 1;
                builder.CloseComponent();
                return next;
            }
        }

        internal sealed class RenderSequence
        {
            public IEnumerable<NodeRenderFragment> renders;

            public RenderSequence(IEnumerable<NodeRenderFragment> renders)
            {
                this.renders = renders;
            }
        }

        internal sealed class TabSelectorAdapter
        {
            public FSharpFunc<int, Unit> setActiveTab;

            public TabSelectorAdapter(FSharpFunc<int, Unit> setActiveTab)
            {
                this.setActiveTab = setActiveTab;
            }

            internal void Invoke(int tab)
            {
                setActiveTab.Invoke(tab);
            }
        }

        internal sealed class FragmentRenderer
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public FragmentRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            /// <summary>
            /// Renders the wrapped fragment at sequence 0. DefaultArg turns a None component into
            /// null, so the fragment must accept a null component.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        internal sealed class TabState
        {
            public I18n i18n;
            public FSharpFunc<int, Unit> setActiveTab;
            public int activeTab;

            public TabState(I18n i18n, FSharpFunc<int, Unit> setActiveTab, int activeTab)
            {
                this.i18n = i18n;
                this.setActiveTab = setActiveTab;
                this.activeTab = activeTab;
            }
        }

        internal static class IdentityRenderer
        {
            /// <summary>
            /// Adds nothing and returns the index unchanged, so it acts as a neutral step in a
            /// chain of renderers.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i)
            {
                return i;
            }
        }

        internal sealed class RoleTabState
        {
            public Role Role;
            public int activeTab;

            public RoleTabState(Role role, int activeTab)
            {
                Role = role;
                this.activeTab = activeTab;
            }
        }

        internal sealed partial class RoleTabRenderer
        {
            public I18n i18n;
            public Role SelectedRole;
            public FSharpFunc<int, Unit> setActiveTab;
            public int activeTab;

            public RoleTabRenderer(I18n i18n, Role role, FSharpFunc<int, Unit> setActiveTab, int activeTab)
            {
                this.i18n = i18n;
                SelectedRole = role;
                this.setActiveTab = setActiveTab;
                this.activeTab = activeTab;
            }
        }

        /// <summary>
        /// Maps an (active tab, setter) pair to a constant adaptive fragment for one fixed role.
        /// RoleTabsBuilder uses it as the bind function, so a new RoleTabRenderer is made each time
        /// the tab index changes.
        /// </summary>
        internal sealed class RoleTabsFactory : FSharpFunc<Tuple<int, FSharpFunc<int, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            public I18n i18n;
            public Role Role;

            internal RoleTabsFactory(I18n i18n, Role role)
            {
                this.i18n = i18n;
                Role = role;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<int, FSharpFunc<int, Unit>> state)
            {
                FSharpFunc<int, Unit> setActiveTab = state.Item2;
                int activeTab = state.Item1;
                // A constant is enough here because the enclosing bind already tracks the tab cell
                // and calls this again when it changes.
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new RoleTabRenderer(i18n, Role, setActiveTab, activeTab).Invoke));
            }
        }

        internal sealed class SetActiveTabAction : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<int> activeTab;
            public int Tab;

            internal SetActiveTabAction(ChangeableValue<int> activeTab, int tab)
            {
                this.activeTab = activeTab;
                Tab = tab;
            }

            /// <summary>
            /// Called through transact in TabSetter, so the write and the update of its dependents
            /// happen inside a transaction. Returning null stands for F# unit.
            /// </summary>
            public override Unit Invoke(Unit unit)
            {
                activeTab.Value = Tab;
                return null;
            }
        }

        /// <summary>
        /// Turns the tab cell into an F# int-to-unit setter. Each call runs the write in its own
        /// transaction.
        /// </summary>
        internal sealed class TabSetter : FSharpFunc<int, Unit>
        {
            public ChangeableValue<int> activeTab;

            internal TabSetter(ChangeableValue<int> activeTab)
            {
                this.activeTab = activeTab;
            }

            public override Unit Invoke(int tab)
            {
                return TransactionModule.transact<Unit>(new SetActiveTabAction(activeTab, tab));
            }
        }

        internal sealed class TabPairer : FSharpFunc<int, Tuple<int, FSharpFunc<int, Unit>>>
        {
            public FSharpFunc<int, Unit> setValue;

            internal TabPairer(FSharpFunc<int, Unit> setValue)
            {
                this.setValue = setValue;
            }

            /// <summary>
            /// Pairs the current index with the same setter every time, so the factory gets both
            /// the tab to show and the way to change it.
            /// </summary>
            public override Tuple<int, FSharpFunc<int, Unit>> Invoke(int tab)
            {
                return new Tuple<int, FSharpFunc<int, Unit>>(tab, setValue);
            }
        }

        internal sealed class RoleTabsBuilder : FSharpFunc<Role, NodeRenderFragment>
        {
            public I18n i18n;
            public ChangeableValue<int> activeTab;

            internal RoleTabsBuilder(I18n i18n, ChangeableValue<int> activeTab)
            {
                this.i18n = i18n;
                this.activeTab = activeTab;
            }

            /// <summary>
            /// Makes one adaptive view per role. The tab cell is mapped into (index, setter) pairs
            /// and bound into RoleTabsFactory. All roles share the single tab cell created in
            /// TabsLoader, so switching roles keeps the current tab index.
            /// </summary>
            public override NodeRenderFragment Invoke(Role role)
            {
                DslAdaptive.AdaptiviewBuilder view = new DslAdaptive.AdaptiviewBuilder(FSharpOption<object>.Some(role), null, null);
                RoleTabsFactory factory = new RoleTabsFactory(i18n, role);
                FSharpFunc<int, Unit> setActiveTab = new TabSetter(activeTab);
                // The map runs before the bind. Example: the cell changes from 0 to 2, the map
                // yields (2, setter), and the factory builds a new RoleTabRenderer with activeTab
                // 2.
                return view.Run(AValModule.bind<Tuple<int, FSharpFunc<int, Unit>>, NodeRenderFragment>(factory, AValModule.map<int, Tuple<int, FSharpFunc<int, Unit>>>(new TabPairer(setActiveTab), activeTab)));
            }
        }

        /// <summary>
        /// Sets the role cell to the stored option. It is only meant to run inside the transaction
        /// opened by ClearRoleSelection.
        /// </summary>
        internal sealed class ClearRoleAction : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<FSharpOption<Role>> selectedRole;
            public FSharpOption<Role> Role;

            internal ClearRoleAction(ChangeableValue<FSharpOption<Role>> selectedRole, FSharpOption<Role> role)
            {
                this.selectedRole = selectedRole;
                Role = role;
            }

            public override Unit Invoke(Unit unit)
            {
                selectedRole.Value = Role;
                return null;
            }
        }

        internal sealed class ClearRoleSelection : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<FSharpOption<Role>> selectedRole;

            internal ClearRoleSelection(ChangeableValue<FSharpOption<Role>> selectedRole)
            {
                this.selectedRole = selectedRole;
            }

            /// <summary>
            /// Writes None into the role cell in a transaction. The bind in TabsLoader then
            /// produces a fragment with no selection.
            /// </summary>
            public override Unit Invoke(Unit unit)
            {
                FSharpOption<Role> none = FSharpOption<Role>.None;
                return TransactionModule.transact<Unit>(new ClearRoleAction(selectedRole, none));
            }
        }

        internal sealed class RoleSelectionRenderer
        {
            public FSharpOption<Role> SelectedRole;
            public FSharpFunc<Unit, Unit> UnselectAction;

            public RoleSelectionRenderer(FSharpOption<Role> role, FSharpFunc<Unit, Unit> unselectAction)
            {
                SelectedRole = role;
                UnselectAction = unselectAction;
            }

            /// <summary>
            /// Adds SelectedItem at index and UnSelect at index+1, then returns index+2. It opens
            /// no component, so the caller must call it between OpenComponent and CloseComponent.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "SelectedItem", SelectedRole);
                int next = index + 1;
                builder.AddAttribute(next, "UnSelect", (object)UnselectAction);
                return next + 1;
            }
        }

        internal sealed class RoleNameSelector : FSharpFunc<Role, string>
        {
            internal RoleNameSelector()
            {
            }

            public override string Invoke(Role role)
            {
                // The role's display text is its UserRole value.
                return role.UserRole;
            }

            /// <summary>
            /// The selector keeps no state, so one shared instance serves every caller.
            /// </summary>
            internal static readonly RoleNameSelector Instance = new RoleNameSelector();
        }

        internal sealed class ListWidthRenderer
        {
            public AttrRenderFragment render;
            public FSharpOption<int> ListWidth;

            public ListWidthRenderer(AttrRenderFragment render, FSharpOption<int> listWidth)
            {
                this.render = render;
                ListWidth = listWidth;
            }

            /// <summary>
            /// Runs the earlier fragment first and puts ListWidth at the index it returns. Example:
            /// render returns 4, ListWidth goes at 4, and 5 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "ListWidth", ListWidth);
                return next + 1;
            }
        }

        internal sealed class ListRenderer
        {
            public AttrRenderFragment render;
            public NodeRenderFragment ListContent;

            public ListRenderer(AttrRenderFragment render, NodeRenderFragment listContent)
            {
                this.render = render;
                ListContent = listContent;
            }

            /// <summary>
            /// Same chaining as ListWidthRenderer, but it adds the List content fragment.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "List", ListContent);
                return next + 1;
            }
        }

        internal sealed class DetailRenderer
        {
            public FSharpFunc<Role, NodeRenderFragment> tabs;
            public AttrRenderFragment render;

            public DetailRenderer(FSharpFunc<Role, NodeRenderFragment> tabs, AttrRenderFragment render)
            {
                this.tabs = tabs;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // Passes the whole role-to-fragment function as Detail, so the receiving component
                // decides which role's tabs to build and when.
                builder.AddAttribute(next, "Detail", (object)tabs);
                return next + 1;
            }
        }

        internal static class BackgroundStyler
        {
            internal static StringBuilder Invoke(StringBuilder style)
            {
                // Appends "background-color: var(--mud-palette-surface); " and returns the same
                // builder for chaining. The caller still owns the builder and must release it.
                return style.Append("background-color").Append(": ").Append("var(--mud-palette-surface)").Append("; ");
            }
        }

        internal sealed partial class RoleTabsState
        {
            public ChangeableValue<FSharpOption<Role>> selectedRole;
            public FSharpFunc<Role, NodeRenderFragment> tabs;
            public FSharpOption<Role> Selection;

            public RoleTabsState(ChangeableValue<FSharpOption<Role>> selectedRole, FSharpFunc<Role, NodeRenderFragment> tabs, FSharpOption<Role> selection)
            {
                this.selectedRole = selectedRole;
                this.tabs = tabs;
                Selection = selection;
            }
        }

        /// <summary>
        /// The bind function over the role cell. Each selection value, None included, becomes a
        /// constant fragment built from a new RoleTabsState.
        /// </summary>
        internal sealed class RoleSelectionMapper : FSharpFunc<FSharpOption<Role>, IAdaptiveValue<NodeRenderFragment>>
        {
            public ChangeableValue<FSharpOption<Role>> selectedRole;
            public FSharpFunc<Role, NodeRenderFragment> tabs;

            internal RoleSelectionMapper(ChangeableValue<FSharpOption<Role>> selectedRole, FSharpFunc<Role, NodeRenderFragment> tabs)
            {
                this.selectedRole = selectedRole;
                this.tabs = tabs;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<Role> selection)
            {
                // A fresh RoleTabsState captures each selection, while the role cell and the tabs
                // builder are shared by all of them.
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new RoleTabsState(selectedRole, tabs, selection).Invoke));
            }
        }

        internal sealed class TabsLoader : FSharpFunc<IShareStore, Task<NodeRenderFragment>>
        {
            internal TabsLoader()
            {
            }

            /// <summary>
            /// Runs when the DI component supplies the store and reads the store's I18n value once.
            /// Each call creates new cells, so tab and role state belong to the fragment returned
            /// here.
            /// </summary>
            public override Task<NodeRenderFragment> Invoke(IShareStore store)
            {
                I18n i18n = ShareStore.GetI18n(store).Value;
                ChangeableValue<FSharpOption<Role>> selectedRole = new ChangeableValue<FSharpOption<Role>>(FSharpOption<Role>.None);
                ChangeableValue<int> activeTab = new ChangeableValue<int>(0);
                FSharpFunc<Role, NodeRenderFragment> tabs = new RoleTabsBuilder(i18n, activeTab);
                // adapt.Run turns the bound adaptive value into a node that re-renders whenever
                // the role cell changes. The task is returned already completed.
                return Task.FromResult<NodeRenderFragment>(DslAdaptive.adapt.Run(AValModule.bind<FSharpOption<Role>, NodeRenderFragment>(new RoleSelectionMapper(selectedRole, tabs), selectedRole)));
            }

            /// <summary>
            /// TabsLoader keeps no fields, so this single instance can be shared. The state lives
            /// in the cells each Invoke creates.
            /// </summary>
            internal static readonly TabsLoader Instance = new TabsLoader();
        }

        internal static class ManagerComponentRenderer
        {
            /// <summary>
            /// Opens a DIComponent over IShareStore with the key "manager". RenderFn and IsStatic
            /// go at index+1 and index+2, and index+3 is returned. SetKey comes directly after
            /// OpenComponent and before the attributes.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<IShareStore>>(index);
                int next = index + 1;
                builder.SetKey("manager");
                builder.AddAttribute(next, "RenderFn", TabsLoader.Instance);
                next = next + 1;
                builder.AddAttribute(next, "IsStatic", true);
                next = next + 1;
                builder.CloseComponent();
                return next;
            }
        }
    }
}
