/*
 * Renders a two-level list-and-detail manager inside a dashboard: a filterable list of roles, and
 * for the selected role a list of RoleActionAccountCuo items whose detail is a transaction form.
 * Each piece is a small F# closure class that Fun.Blazor render fragments invoke.
 * TransactionManagerComponent mounts a DI component whose render function builds a flex-column
 * div, consumes the dashboard context and builds the role list sorted by name. The selected role
 * and the selected RoleActionAccountCuo live in two changeable values taken from the transaction
 * hooks. Clicks and unselect actions write those values inside transact, and a callback on the
 * role value clears the item selection on every role change. Adaptive binds over the two values
 * rebuild the outer and inner panes, and every renderer takes a sequence index and returns the
 * next free one, so chained attribute fragments must run in nesting order.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Client.Components;
using LanriNor.Client.Logistics.Transaction;
using LanriNor.Client.Share;
using LanriNor.Share.Account;
using LanriNor.Share.Logistics;
using LanriNor.Share.Permission;
using ShareHooks = LanriNor.Client.Share.Hooks;
using TransactionHooks = LanriNor.Client.Logistics.Transaction.Hooks;

namespace App.Ordering
{
    internal static partial class RoleSelectionClosures
    {
        /// <summary>
        /// Projects a role to its UserRole text, which SortRolesByName uses as the sort key.
        /// </summary>
        internal sealed class UserRoleTextSelector : FSharpFunc<Role, string>
        {
            internal static readonly UserRoleTextSelector Instance = new UserRoleTextSelector();

            internal UserRoleTextSelector()
            {
            }

            public override string Invoke(Role x)
            {
                return x.UserRole;
            }
        }

        /// <summary>
        /// Reorders the roles by UserRole text with F#'s List.sortBy, which is a stable sort and
        /// compares strings ordinally. So "Zeta" sorts before "admin", and roles with equal names
        /// keep their incoming order.
        /// </summary>
        internal sealed class SortRolesByName : FSharpFunc<FSharpList<Role>, FSharpList<Role>>
        {
            internal static readonly SortRolesByName Instance = new SortRolesByName();

            internal SortRolesByName()
            {
            }

            public override FSharpList<Role> Invoke(FSharpList<Role> roles)
            {
                return ListModule.SortBy<Role, string>(UserRoleTextSelector.Instance, roles);
            }
        }

        /// <summary>
        /// Filter predicate for the role list: the typed text is matched as a case-insensitive
        /// substring of UserRole, so "adm" matches "Admin". An empty filter matches every role,
        /// because Contains("") is true.
        /// </summary>
        internal sealed class RoleContainsFilter : OptimizedClosures.FSharpFunc<string, Role, bool>
        {
            internal static readonly RoleContainsFilter Instance = new RoleContainsFilter();

            internal RoleContainsFilter()
            {
            }

            public override bool Invoke(string str, Role item)
            {
                return item.UserRole.Contains(str, StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Holds one content value and writes it as a single content frame; RoleContentRenderer
        /// uses it so each role row shows its UserRole.
        /// </summary>
        internal sealed class ContentRenderer
        {
            public object Content;

            public ContentRenderer(object content)
            {
                Content = content;
            }

            /// <summary>
            /// Uses exactly one sequence number, so it returns index + 1 as the next free slot for
            /// whatever the caller renders after it.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        internal sealed class RoleContentRenderer : FSharpFunc<Role, NodeRenderFragment>
        {
            internal static readonly RoleContentRenderer Instance = new RoleContentRenderer();

            internal RoleContentRenderer()
            {
            }

            /// <summary>
            /// A new renderer is built for each role, capturing that role's UserRole text at the
            /// time of the call.
            /// </summary>
            public override NodeRenderFragment Invoke(Role item)
            {
                return new NodeRenderFragment(new ContentRenderer(item.UserRole).Invoke);
            }
        }

        /// <summary>
        /// Equality test for one role against the current selection. F# None arrives as null in C#,
        /// so the null check stands for "nothing selected" and yields false.
        /// </summary>
        internal sealed class SelectedRoleEqualityValue : FSharpFunc<FSharpOption<Role>, IAdaptiveValue<bool>>
        {
            public Role item;

            internal SelectedRoleEqualityValue(Role item)
            {
                this.item = item;
            }

            public override IAdaptiveValue<bool> Invoke(FSharpOption<Role> selected)
            {
                if (selected != null)
                {
                    // GenericEqualityComparer gives F# structural equality, so a selected role
                    // counts as this row when its fields match, even if it is a different
                    // instance.
                    return AValModule.constant(selected.Value.Equals(item, LanguagePrimitives.GenericEqualityComparer));
                }
                return AValModule.constant(false);
            }
        }

        /// <summary>
        /// Supplies the list's "is selected" value for one role by binding on the shared
        /// selected-role value, so a row's highlight follows every selection change.
        /// </summary>
        internal sealed class RoleSelectedValue : FSharpFunc<Role, IAdaptiveValue<bool>>
        {
            public IComponentHook hook;

            internal RoleSelectedValue(IComponentHook hook)
            {
                this.hook = hook;
            }

            public override IAdaptiveValue<bool> Invoke(Role item)
            {
                return AValModule.bind<FSharpOption<Role>, bool>(new SelectedRoleEqualityValue(item), TransactionHooks.SelectedRole(hook));
            }
        }

        /// <summary>
        /// Renders the row-end icon as a small MudIcon whose color is inherited from the
        /// surrounding content.
        /// </summary>
        internal static class ChevronIconRenderer
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Uses four sequence numbers, one for the component and one per attribute:
                // starting at 10 it uses 10 to 13 and returns 14.
                builder.OpenComponent<MudBlazor.MudIcon>(index);
                // The Icon attribute is given inline SVG markup rather than a named icon constant.
                builder.AddAttribute(index + 1, "Icon", "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M8.59 16.59L13.17 12 8.59 7.41 10 6l6 6-6 6-1.41-1.41z\"/>");
                builder.AddAttribute(index + 2, "Size", MudBlazor.Size.Small);
                builder.AddAttribute(index + 3, "Color", MudBlazor.Color.Inherit);
                builder.CloseComponent();
                return index + 4;
            }
        }

        internal sealed partial class EmptyRoleRenderer : FSharpFunc<Role, NodeRenderFragment>
        {
            internal static readonly EmptyRoleRenderer Instance = new EmptyRoleRenderer();

            internal EmptyRoleRenderer()
            {
            }

            /// <summary>A role row ends with a chevron only; roles are not deleted here.</summary>
            public override NodeRenderFragment Invoke(Role role) => new NodeRenderFragment(ChevronIconRenderer.Invoke);
        }

        /// <summary>
        /// Performs the state change itself by assigning the captured option to the target
        /// changeable value. F# unit is null in C#, hence the return null.
        /// </summary>
        internal sealed class SetSelectedValueAction : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<FSharpOption<Role>> Target;
            public FSharpOption<Role> NewValue;

            internal SetSelectedValueAction(ChangeableValue<FSharpOption<Role>> target, FSharpOption<Role> newValue)
            {
                Target = target;
                NewValue = newValue;
            }

            public override Unit Invoke(Unit unit)
            {
                Target.Value = NewValue;
                return null;
            }
        }

        internal sealed class SelectRoleTransaction : FSharpFunc<FSharpOption<Role>, Unit>
        {
            public ChangeableValue<FSharpOption<Role>> Target;

            internal SelectRoleTransaction(ChangeableValue<FSharpOption<Role>> target)
            {
                Target = target;
            }

            public override Unit Invoke(FSharpOption<Role> value)
            {
                // Wrapping the write in transact lets FSharp.Data.Adaptive mark every value that
                // depends on the selected role as out of date when the transaction ends. That
                // marking is what re-renders the bound fragments.
                return TransactionModule.transact<Unit>(new SetSelectedValueAction(Target, value));
            }
        }

        /// <summary>
        /// Click handler for a list row: it wraps the clicked role in Some and hands it to the
        /// selection setter.
        /// </summary>
        internal sealed class RoleSelectionHandler : FSharpFunc<Role, Unit>
        {
            public FSharpFunc<FSharpOption<Role>, Unit> setSelectedRole;

            internal RoleSelectionHandler(FSharpFunc<FSharpOption<Role>, Unit> setSelectedRole)
            {
                this.setSelectedRole = setSelectedRole;
            }

            public override Unit Invoke(Role x)
            {
                return setSelectedRole.Invoke(FSharpOption<Role>.Some(x));
            }
        }

        internal sealed partial class ClearCostCenterAction : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<FSharpOption<RoleActionAccountCuo>> Target;
            public FSharpOption<RoleActionAccountCuo> NewValue;

            internal ClearCostCenterAction(ChangeableValue<FSharpOption<RoleActionAccountCuo>> TargetArg, FSharpOption<RoleActionAccountCuo> NewValueArg)
            {
                this.Target = TargetArg;
                this.NewValue = NewValueArg;
            }

            public override Unit Invoke(Unit unit)
            {
                Target.Value = NewValue;
                return null;
            }
        }

        /// <summary>
        /// Registered as a callback on the selected-role value. It ignores which role is now
        /// selected and always sets the selected RoleActionAccountCuo to None, so the inner pane
        /// starts with nothing selected after each role change.
        /// </summary>
        internal sealed class ResetCostCenterHandler : FSharpFunc<FSharpOption<Role>, Unit>
        {
            public IComponentHook hook;

            internal ResetCostCenterHandler(IComponentHook hook)
            {
                this.hook = hook;
            }

            public override Unit Invoke(FSharpOption<Role> role)
            {
                // Passing null writes None into the SelectedTransaction value.
                return TransactionModule.transact<Unit>(new ClearCostCenterAction(TransactionHooks.SelectedTransaction(hook), null));
            }
        }

        /// <summary>
        /// Unselect handler for the outer pane: passing null to the setter means None, which clears
        /// the role. That change in turn fires ResetCostCenterHandler, which clears the inner
        /// selection as well.
        /// </summary>
        internal sealed class ClearRoleSelection : FSharpFunc<Unit, Unit>
        {
            public FSharpFunc<FSharpOption<Role>, Unit> setSelectedRole;

            internal ClearRoleSelection(FSharpFunc<FSharpOption<Role>, Unit> setSelectedRole)
            {
                this.setSelectedRole = setSelectedRole;
            }

            public override Unit Invoke(Unit unit)
            {
                return setSelectedRole.Invoke(null);
            }
        }

        /// <summary>
        /// Writes the UnSelect attribute at one sequence number. It is the innermost fragment of
        /// the role-pane attribute chain, so it takes the chain's starting index.
        /// </summary>
        internal sealed class UnSelectAttributeRenderer
        {
            public FSharpFunc<Unit, Unit> UnSelectHandler;

            public UnSelectAttributeRenderer(FSharpFunc<Unit, Unit> unSelectHandler)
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
        /// Chains after an inner attribute fragment: the inner one runs first, and SelectedItem
        /// takes the index it returns. Attributes therefore appear in the order the wrappers nest,
        /// innermost first.
        /// </summary>
        internal sealed class SelectedRoleRenderer
        {
            public FSharpOption<Role> selectedRole;
            public AttrRenderFragment render;

            public SelectedRoleRenderer(FSharpOption<Role> selectedRole, AttrRenderFragment render)
            {
                this.selectedRole = selectedRole;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "SelectedItem", selectedRole);
                return next + 1;
            }
        }

        internal sealed class UserRoleNameSelector : FSharpFunc<Role, string>
        {
            internal static readonly UserRoleNameSelector Instance = new UserRoleNameSelector();

            internal UserRoleNameSelector()
            {
            }

            public override string Invoke(Role x)
            {
                return x.UserRole;
            }
        }

        /// <summary>
        /// Adds the pre-built, filterable role list as the List attribute, after the title fragment
        /// has written its own attributes.
        /// </summary>
        internal sealed class ListAttributeRenderer
        {
            public NodeRenderFragment listView;
            public AttrRenderFragment render;

            public ListAttributeRenderer(NodeRenderFragment listView, AttrRenderFragment render)
            {
                this.listView = listView;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "List", (object)listView);
                return next + 1;
            }
        }

        /// <summary>
        /// Adds the width of the list pane; both callers pass Some 250.
        /// </summary>
        internal sealed class ListWidthAttributeRenderer
        {
            public AttrRenderFragment render;
            public FSharpOption<int> ListWidth;

            public ListWidthAttributeRenderer(AttrRenderFragment render, FSharpOption<int> listWidth)
            {
                this.render = render;
                ListWidth = listWidth;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "ListWidth", ListWidth);
                return next + 1;
            }
        }

        internal sealed partial class ResetCostCenterCommand : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<FSharpOption<RoleActionAccountCuo>> Target;
            public FSharpOption<RoleActionAccountCuo> NewValue;

            internal ResetCostCenterCommand(ChangeableValue<FSharpOption<RoleActionAccountCuo>> TargetArg, FSharpOption<RoleActionAccountCuo> NewValueArg)
            {
                this.Target = TargetArg;
                this.NewValue = NewValueArg;
            }

            public override Unit Invoke(Unit unit)
            {
                Target.Value = NewValue;
                return null;
            }
        }

        /// <summary>
        /// Unselect handler for the inner pane: inside a transaction, it sets the selected
        /// RoleActionAccountCuo to None.
        /// </summary>
        internal sealed class ResetCostCenterTrigger : FSharpFunc<Unit, Unit>
        {
            public IComponentHook hook;

            internal ResetCostCenterTrigger(IComponentHook hook)
            {
                this.hook = hook;
            }

            public override Unit Invoke(Unit unit)
            {
                return TransactionModule.transact<Unit>(new ResetCostCenterCommand(TransactionHooks.SelectedTransaction(hook), null));
            }
        }

        internal sealed class UnSelectUnitRenderer
        {
            public FSharpFunc<Unit, Unit> UnSelectHandler;

            public UnSelectUnitRenderer(FSharpFunc<Unit, Unit> unSelectHandler)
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
        /// The inner pane's SelectedItem is the RoleActionAccountCuo option captured when this
        /// fragment was built; a new selection builds a new renderer.
        /// </summary>
        internal sealed class SelectedCostCenterRenderer
        {
            public FSharpOption<RoleActionAccountCuo> selectedCostCenter;
            public AttrRenderFragment render;

            public SelectedCostCenterRenderer(FSharpOption<RoleActionAccountCuo> selectedCostCenter, AttrRenderFragment render)
            {
                this.selectedCostCenter = selectedCostCenter;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "SelectedItem", selectedCostCenter);
                return next + 1;
            }
        }

        /// <summary>
        /// Title text source for the inner pane: the selected item's Caption.
        /// </summary>
        internal sealed class CostCenterCaptionSelector : FSharpFunc<RoleActionAccountCuo, string>
        {
            internal static readonly CostCenterCaptionSelector Instance = new CostCenterCaptionSelector();

            internal CostCenterCaptionSelector()
            {
            }

            public override string Invoke(RoleActionAccountCuo x)
            {
                return x.Caption;
            }
        }

        internal sealed class ListFragmentRenderer
        {
            public AttrRenderFragment render;
            public NodeRenderFragment ListView;

            public ListFragmentRenderer(AttrRenderFragment render, NodeRenderFragment listView)
            {
                this.render = render;
                ListView = listView;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "List", (object)ListView);
                return next + 1;
            }
        }

        internal sealed class ListWidthFragmentRenderer
        {
            public AttrRenderFragment render;
            public FSharpOption<int> ListWidth;

            public ListWidthFragmentRenderer(AttrRenderFragment render, FSharpOption<int> listWidth)
            {
                this.render = render;
                ListWidth = listWidth;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "ListWidth", ListWidth);
                return next + 1;
            }
        }

        /// <summary>
        /// Builds the detail fragment for a chosen RoleActionAccountCuo and passes the disabled
        /// flag through to the form.
        /// </summary>
        internal sealed class TransactionDetailFactory : FSharpFunc<RoleActionAccountCuo, NodeRenderFragment>
        {
            public bool isDisabled;

            internal TransactionDetailFactory(bool isDisabled)
            {
                this.isDisabled = isDisabled;
            }

            public override NodeRenderFragment Invoke(RoleActionAccountCuo transaction)
            {
                return TransactionForm.transactionForm(isDisabled, transaction);
            }
        }

        internal sealed partial class TransactionDetailView
        {
            public IComponentHook hook;
            public bool isDisabled;
            public Role role;
            public FSharpOption<RoleActionAccountCuo> selectedCostCenter;
            public ListDetailBuilder<RoleActionAccountCuo> detailBuilder;

            public TransactionDetailView(IComponentHook hook, bool isDisabled, Role role, FSharpOption<RoleActionAccountCuo> selectedCostCenter, ListDetailBuilder<RoleActionAccountCuo> detailBuilder)
            {
                this.hook = hook;
                this.isDisabled = isDisabled;
                this.role = role;
                this.selectedCostCenter = selectedCostCenter;
                this.detailBuilder = detailBuilder;
            }

            /// <summary>
            /// Inner ListDetail for one role: it opens the component at index and starts the
            /// attribute chain at index + 1. The chain writes UnSelect, SelectedItem, the title's
            /// attributes, List and ListWidth; Detail is then added here at the returned index, so
            /// the method returns one past it.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<ListDetail<RoleActionAccountCuo>>(index);
                var unSelect = new AttrRenderFragment(new UnSelectUnitRenderer(new ResetCostCenterTrigger(hook)).Invoke);
                var title = detailBuilder.TitleStr(new AttrRenderFragment(new SelectedCostCenterRenderer(selectedCostCenter, unSelect).Invoke), CostCenterCaptionSelector.Instance);
                // The item list is loaded for each role through its UserRoleId, so selecting a
                // different role yields a different list.
                var transactions = TransactionList.transactionList(isDisabled, role.UserRoleId);
                var list = new AttrRenderFragment(new ListFragmentRenderer(title, transactions).Invoke);
                var listWidth = new AttrRenderFragment(new ListWidthFragmentRenderer(list, FSharpOption<int>.Some(250)).Invoke);
                var detail = new TransactionDetailFactory(isDisabled);
                int next = listWidth.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "Detail", (object)detail);
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Rebuilds the inner pane each time the selected RoleActionAccountCuo changes. The result
        /// can be a constant because the change itself arrives through the bind in
        /// RoleTransactionPanel.
        /// </summary>
        internal sealed class TransactionDetailAdaptive : FSharpFunc<FSharpOption<RoleActionAccountCuo>, IAdaptiveValue<NodeRenderFragment>>
        {
            public IComponentHook hook;
            public bool isDisabled;
            public Role role;

            internal TransactionDetailAdaptive(IComponentHook hook, bool isDisabled, Role role)
            {
                this.hook = hook;
                this.isDisabled = isDisabled;
                this.role = role;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<RoleActionAccountCuo> selectedCostCenter)
            {
                var detailBuilder = new ListDetailBuilder<RoleActionAccountCuo>();
                // A fresh ListDetailBuilder and view are created on every change, so no builder
                // state carries over between selections.
                return AValModule.constant(new NodeRenderFragment(new TransactionDetailView(hook, isDisabled, role, selectedCostCenter, detailBuilder).Invoke));
            }
        }

        /// <summary>
        /// Passed to the outer pane as Detail. For the role it receives, it binds the inner pane to
        /// the selected RoleActionAccountCuo and turns the adaptive result into a plain fragment
        /// with adapt.
        /// </summary>
        internal sealed class RoleTransactionPanel : FSharpFunc<Role, NodeRenderFragment>
        {
            public IComponentHook hook;
            public bool isDisabled;

            internal RoleTransactionPanel(IComponentHook hook, bool isDisabled)
            {
                this.hook = hook;
                this.isDisabled = isDisabled;
            }

            public override NodeRenderFragment Invoke(Role role)
            {
                return DslAdaptive.adapt.Run(AValModule.bind<FSharpOption<RoleActionAccountCuo>, NodeRenderFragment>(new TransactionDetailAdaptive(hook, isDisabled, role), TransactionHooks.SelectedTransaction(hook)));
            }
        }

        /// <summary>
        /// Adds the per-role detail function as the last attribute of the outer chain and returns
        /// one past it, so RoleListViewState can return that index unchanged.
        /// </summary>
        internal sealed class DetailAttributeRenderer
        {
            public AttrRenderFragment render;
            public FSharpFunc<Role, NodeRenderFragment> Detail;

            public DetailAttributeRenderer(AttrRenderFragment render, FSharpFunc<Role, NodeRenderFragment> detail)
            {
                this.render = render;
                Detail = detail;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Detail", (object)Detail);
                return next + 1;
            }
        }

        /// <summary>
        /// Appends one CSS declaration to the given builder and returns that same builder, so calls
        /// can be chained.
        /// </summary>
        internal static class BackgroundStyleAppender
        {
            internal static StringBuilder Invoke(StringBuilder x)
            {
                return x.Append("background-color").Append(": ").Append("var(--mud-palette-surface)").Append("; ");
            }
        }

        internal sealed partial class RoleListViewState
        {
            public IComponentHook hook;
            public bool isDisabled;
            public NodeRenderFragment listView;
            public FSharpFunc<FSharpOption<Role>, Unit> setSelectedRole;
            public FSharpOption<Role> selectedRole;
            public ListDetailBuilder<Role> detailBuilder;

            public RoleListViewState(IComponentHook hook, bool isDisabled, NodeRenderFragment listView, FSharpFunc<FSharpOption<Role>, Unit> setSelectedRole, FSharpOption<Role> selectedRole, ListDetailBuilder<Role> detailBuilder)
            {
                this.hook = hook;
                this.isDisabled = isDisabled;
                this.listView = listView;
                this.setSelectedRole = setSelectedRole;
                this.selectedRole = selectedRole;
                this.detailBuilder = detailBuilder;
            }

            /// <summary>
            /// The roles on the left (titled with the selected role's name, unselect clears the
            /// role), the selected role's booking rules as detail. Attributes in order: UnSelect,
            /// SelectedItem, title, List, ListWidth, Detail.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The component takes index and the attribute chain starts at index + 1.
                // DetailAttributeRenderer already returns one past its own attribute, and
                // CloseComponent uses no sequence number, so next is returned without a further
                // increment.
                builder.OpenComponent<ListDetail<Role>>(index);
                var unSelect = new AttrRenderFragment(new UnSelectAttributeRenderer(new ClearRoleSelection(setSelectedRole)).Invoke);
                var title = detailBuilder.TitleStr(new AttrRenderFragment(new SelectedRoleRenderer(selectedRole, unSelect).Invoke), UserRoleNameSelector.Instance);
                var list = new AttrRenderFragment(new ListAttributeRenderer(listView, title).Invoke);
                var listWidth = new AttrRenderFragment(new ListWidthAttributeRenderer(list, FSharpOption<int>.Some(250)).Invoke);
                var detail = new AttrRenderFragment(new DetailAttributeRenderer(listWidth, new RoleTransactionPanel(hook, isDisabled)).Invoke);
                int next = detail.Invoke(comp, builder, index + 1);
                builder.CloseComponent();
                return next;
            }
        }

        /// <summary>
        /// Turns the pair of selected role and setter into the outer pane. A new builder and
        /// renderer are made on each change, while listView is built once by the caller and reused.
        /// </summary>
        internal sealed class RoleListProjection : FSharpFunc<Tuple<FSharpOption<Role>, FSharpFunc<FSharpOption<Role>, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            public IComponentHook hook;
            public bool isDisabled;
            public NodeRenderFragment listView;

            internal RoleListProjection(IComponentHook hook, bool isDisabled, NodeRenderFragment listView)
            {
                this.hook = hook;
                this.isDisabled = isDisabled;
                this.listView = listView;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpOption<Role>, FSharpFunc<FSharpOption<Role>, Unit>> selection)
            {
                var setSelectedRole = selection.Item2;
                var selectedRole = selection.Item1;
                var detailBuilder = new ListDetailBuilder<Role>();
                return AValModule.constant(new NodeRenderFragment(new RoleListViewState(hook, isDisabled, listView, setSelectedRole, selectedRole, detailBuilder).Invoke));
            }
        }

        internal sealed partial class AssignSelectedRoleAction : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<FSharpOption<Role>> Target;
            public FSharpOption<Role> NewValue;

            internal AssignSelectedRoleAction(ChangeableValue<FSharpOption<Role>> TargetArg, FSharpOption<Role> NewValueArg)
            {
                this.Target = TargetArg;
                this.NewValue = NewValueArg;
            }

            public override Unit Invoke(Unit unit)
            {
                Target.Value = NewValue;
                return null;
            }
        }

        internal sealed partial class AssignSelectedRoleHandler : FSharpFunc<FSharpOption<Role>, Unit>
        {
            public ChangeableValue<FSharpOption<Role>> Target;

            internal AssignSelectedRoleHandler(ChangeableValue<FSharpOption<Role>> TargetArg)
            {
                this.Target = TargetArg;
            }

            /// <summary>
            /// The setter handed to the outer pane through the tuple. It follows the same transact
            /// pattern as SelectRoleTransaction and writes the option it receives into its target.
            /// </summary>
            public override Unit Invoke(FSharpOption<Role> x)
            {
                return TransactionModule.transact<Unit>(new AssignSelectedRoleAction(Target, x));
            }
        }

        /// <summary>
        /// Pairs the current selection with the setter, so one bind over the selected-role value
        /// yields both the value to display and the way to change it.
        /// </summary>
        internal sealed class SelectedRoleTupleFactory : FSharpFunc<FSharpOption<Role>, Tuple<FSharpOption<Role>, FSharpFunc<FSharpOption<Role>, Unit>>>
        {
            public FSharpFunc<FSharpOption<Role>, Unit> setValue;

            internal SelectedRoleTupleFactory(FSharpFunc<FSharpOption<Role>, Unit> setValue)
            {
                this.setValue = setValue;
            }

            public override Tuple<FSharpOption<Role>, FSharpFunc<FSharpOption<Role>, Unit>> Invoke(FSharpOption<Role> x)
            {
                return new Tuple<FSharpOption<Role>, FSharpFunc<FSharpOption<Role>, Unit>>(x, setValue);
            }
        }

        internal sealed class DashboardRoleListRenderer : FSharpFunc<FSharpOption<DashboardContext>, NodeRenderFragment>
        {
            public IComponentHook hook;

            internal DashboardRoleListRenderer(IComponentHook hook)
            {
                this.hook = hook;
            }

            public override NodeRenderFragment Invoke(FSharpOption<DashboardContext> ctx)
            {
                // isDisabled is true when no dashboard context is cascaded, or when the store's
                // permission check for Update on this dashboard is false. GetValue with
                // AdaptiveToken.Top reads the current value without registering a dependency, so a
                // later permission change does not rebuild this fragment by itself.
                bool isDisabled = ctx == null
                    || !Stores.HasPermission(ShareHooks.GetShareStore(hook), LanriNor.Share.Permission.PermissionTarget.NewDashboard(ctx.Value.DashboardId), Right.Update).GetValue(AdaptiveToken.Top);
                LanriNor.Client.Components.Hooks.RolesHook(hook, false);
                // Roles come from the share store's "Roles" value, created with an empty list
                // passed in. They are re-sorted by name whenever that value changes.
                IAdaptiveValue<FSharpList<Role>> roles = AValModule.map(SortRolesByName.Instance, ((IStoreManager)ShareHooks.GetShareStore(hook)).CreateCVal("Roles", ListModule.Empty<Role>()));
                var isSelected = FSharpOption<FSharpFunc<Role, IAdaptiveValue<bool>>>.Some(new RoleSelectedValue(hook));
                var emptyRenderer = FSharpOption<FSharpFunc<Role, NodeRenderFragment>>.Some(EmptyRoleRenderer.Instance);
                var setSelectedRole = new SelectRoleTransaction(TransactionHooks.SelectedRole(hook));
                // The null arguments are F# None for optional settings. The Some arguments supply
                // the per-row selection test, the row-end renderer and the row click handler.
                NodeRenderFragment listView = ListView.WithFilter<Role>(
                    roles,
                    RoleContainsFilter.Instance,
                    RoleContentRenderer.Instance,
                    null,
                    isSelected,
                    emptyRenderer,
                    null,
                    null,
                    null,
                    FSharpOption<FSharpFunc<Role, Unit>>.Some(new RoleSelectionHandler(setSelectedRole)),
                    null,
                    null);
                // The callback clears the inner selection whenever the selected role changes. Its
                // returned disposable goes to the hook, so the callback is removed when the
                // component is disposed.
                hook.AddDispose(EvaluationCallbackExtensions.AddCallback(TransactionHooks.SelectedRole(hook), new ResetCostCenterHandler(hook)));
                var projection = new RoleListProjection(hook, isDisabled, listView);
                var selectedRole = TransactionHooks.SelectedRole(hook);
                var assignSelectedRole = new AssignSelectedRoleHandler(selectedRole);
                // Binding on the pair derived from the selected role makes the outer pane rebuild
                // on every selection change. adapt.Run then turns that adaptive fragment into a
                // plain one.
                return DslAdaptive.adapt.Run(
                    AValModule.bind<Tuple<FSharpOption<Role>, FSharpFunc<FSharpOption<Role>, Unit>>, NodeRenderFragment>(
                        projection,
                        AValModule.map<FSharpOption<Role>, Tuple<FSharpOption<Role>, FSharpFunc<FSharpOption<Role>, Unit>>>(new SelectedRoleTupleFactory(assignSelectedRole), selectedRole)));
            }
        }

        internal sealed class DashboardContainerRenderer
        {
            public IComponentHook hook;

            public DashboardContainerRenderer(IComponentHook hook)
            {
                this.hook = hook;
            }

            /// <summary>
            /// Opens a div at index, sets its style at index + 1 and lets the context consumer
            /// render from index + 2. CloseElement takes no sequence number, so the consumer's
            /// returned index is returned unchanged.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "div");
                // The style builder is borrowed from a shared pool. ToString copies the text
                // before the finally block hands the builder back, and the finally block does so
                // even if AddAttribute throws.
                StringBuilder style = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(index + 1, "style", style.Append("height: 100%; display: flex; flex-direction: column; align-items: stretch; overflow: hidden; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(style);
                }
                // consume supplies the cascaded dashboard context, as an option, to
                // DashboardRoleListRenderer.
                int next = DashboardContextCascade.consume(new DashboardRoleListRenderer(hook)).Invoke(comp, builder, index + 2);
                builder.CloseElement();
                return next;
            }
        }

        /// <summary>
        /// RenderFn for the DI component: it receives the component hook and returns an already
        /// completed task, so the fragment is available without awaiting.
        /// </summary>
        internal sealed class DashboardContainerTaskFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
        {
            internal static readonly DashboardContainerTaskFactory Instance = new DashboardContainerTaskFactory();

            internal DashboardContainerTaskFactory()
            {
            }

            public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
            {
                return Task.FromResult(new NodeRenderFragment(new DashboardContainerRenderer(hook).Invoke));
            }
        }

        internal static class TransactionManagerComponent
        {
            /// <summary>
            /// Entry fragment: starting at 0, it uses 0 for the component, 1 for RenderFn and 2 for
            /// IsStatic, and returns 3.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<IComponentHook>>(index);
                // The fixed key ties the component instance to "TransactionManager", so Blazor's
                // diffing matches it by key instead of by position.
                builder.SetKey("TransactionManager");
                builder.AddAttribute(index + 1, "RenderFn", (object)DashboardContainerTaskFactory.Instance);
                builder.AddAttribute(index + 2, "IsStatic", true);
                builder.CloseComponent();
                return index + 3;
            }
        }
    }
}
