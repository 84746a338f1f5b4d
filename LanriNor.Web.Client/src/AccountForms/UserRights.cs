/*
 * Builds Blazor render fragments for the account dialogs' user list: per-user delete and edit
 * buttons, an edit button wrapped in a margin div, and a keyed DI component that renders available
 * users. It also flattens role data into a list of rights with no repeated names. The render
 * helpers follow the RenderTreeBuilder convention of taking the next sequence index, writing
 * frames and returning the next free index, so they can be chained. Selectors exposed through a
 * static Instance hold no fields and are shared, while the other fragment classes keep the values
 * given to their constructors for later rendering. RoleIdFilter appends an equality condition on
 * UserRoleId to an OData filter string.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.OData.Query.DslCE;
using MudBlazor;
using LanriNor.Share.Account;
using LanriNor.Client.Permission;

namespace AccountForms
{
    internal static partial class AccountDialogs
    {
        internal sealed partial class UserButtonsFactory : FSharpFunc<AppUser, NodeRenderFragment>
        {
            /// <summary>
            /// Returns one fragment holding a delete button bound to the user's id and an edit
            /// button carrying the user. Both are small and inherit their colour, and array order
            /// is render order.
            /// </summary>
            public override NodeRenderFragment Invoke(AppUser user)
            {
                IEnumerable<NodeRenderFragment> buttons = new NodeRenderFragment[]
                {
                    UserList.DeleteBtn(
                        user.AppUserId,
                        FSharpOption<string>.Some("<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M16 9v10H8V9h8m-1.5-6h-5l-1 1H5v2h14V4h-3.5l-1-1zM18 7H6v12c0 1.1.9 2 2 2h8c1.1 0 2-.9 2-2V7z\"/>"),
                        FSharpOption<Size>.Some(Size.Small),
                        FSharpOption<Color>.Some(Color.Inherit)),
                    UserList.EditBtn(
                        FSharpOption<AppUser>.Some(user),
                        FSharpOption<string>.Some("<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M14.06 9.02l.92.92L5.92 19H5v-.92l9.06-9.06M17.66 3c-.25 0-.51.1-.7.29l-1.83 1.83 3.75 3.75 1.83-1.83c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.2-.2-.45-.29-.71-.29zm-3.6 3.19L3 17.25V21h3.75L17.81 9.94l-3.75-3.75z\"/>"),
                        FSharpOption<Size>.Some(Size.Small),
                        FSharpOption<Color>.Some(Color.Inherit),
                        null)
                };
                // FragmentCollection renders the buttons one after another, and its Invoke becomes
                // the single NodeRenderFragment handed back.
                return new NodeRenderFragment(new FragmentCollection(buttons).Invoke);
            }

            /// <summary>
            /// The class has no fields, so one shared instance serves every user.
            /// </summary>
            internal static readonly UserButtonsFactory Instance = new UserButtonsFactory();
        }

        internal static class EmptyRenderer
        {
            /// <summary>
            /// Writes no frames and returns the index unchanged, so the next fragment continues
            /// numbering from the same index.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return index;
            }
        }

        internal sealed partial class UserRowFragment : FSharpFunc<AppUser, NodeRenderFragment>
        {
            /// <summary>
            /// Optional function giving an extra button node for a user, stored from the
            /// constructor.
            /// </summary>
            public FSharpOption<FSharpFunc<AppUser, NodeRenderFragment>> leftButton;

            internal UserRowFragment(FSharpOption<FSharpFunc<AppUser, NodeRenderFragment>> leftButton)
            {
                this.leftButton = leftButton;
            }
        }

        internal sealed class ContentFragment
        {
            public object Content;

            public ContentFragment(object content)
            {
                Content = content;
            }

            /// <summary>
            /// Content takes exactly one sequence number, so an index of 5 writes at 5 and returns
            /// 6.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        internal static class MarginDivRenderer
        {
            /// <summary>
            /// Numbering runs div at index, style at index+1, then the button from index+2. With
            /// index 10 the button starts at 12, and the method returns whatever index the button
            /// returns.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
                // The pooled builder goes back in the finally block even if AddAttribute throws.
                // ToString runs before the return, so the attribute string does not depend on the
                // builder after it is reused.
                StringBuilder style = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    // Produces the style text "margin: -4px; ".
                    builder.AddAttribute(index + 1, "style", style.Append("margin").Append(": ").Append(-4).Append("px; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(style);
                }
                // Unlike the row edit button, this passes None for the user and leaves the colour
                // null.
                int next = UserList.EditBtn(
                    FSharpOption<AppUser>.None,
                    FSharpOption<string>.Some("<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm5 11h-4v4h-2v-4H7v-2h4V7h2v4h4v2z\"/>"),
                    FSharpOption<Size>.Some(Size.Small),
                    null,
                    null).Invoke(comp, builder, index + 2);
                // Closing only after the button's frames keeps the button nested inside the div.
                builder.CloseElement();
                return next;
            }
        }

        internal sealed partial class NodesFragment
        {
            public IEnumerable<NodeRenderFragment> nodes;

            public NodesFragment(IEnumerable<NodeRenderFragment> nodes)
            {
                this.nodes = nodes;
            }
        }

        internal static class BackgroundStyle
        {
            /// <summary>
            /// Appends "background-color: var(--mud-palette-background); " and returns the same
            /// builder so style pieces can be chained.
            /// </summary>
            internal static StringBuilder Invoke(StringBuilder sb)
            {
                return sb.Append("background-color").Append(": ").Append("var(--mud-palette-background)").Append("; ");
            }
        }

        internal sealed partial class AvailableUsersFactory : FSharpFunc<Tuple<IComponentHook, IShareStore>, Task<NodeRenderFragment>>
        {
            /// <summary>
            /// Adaptive list of users, kept from the constructor and passed on to the renderer.
            /// </summary>
            public ChangeableValue<FSharpList<AppUser>> excludeUsers;
            public FSharpOption<FSharpFunc<AppUser, NodeRenderFragment>> leftButton;

            internal AvailableUsersFactory(ChangeableValue<FSharpList<AppUser>> excludeUsers, FSharpOption<FSharpFunc<AppUser, NodeRenderFragment>> leftButton)
            {
                this.excludeUsers = excludeUsers;
                this.leftButton = leftButton;
            }
        }

        internal sealed class AvailableUsersRenderer
        {
            public ChangeableValue<FSharpList<AppUser>> excludeUsers;
            public FSharpOption<FSharpFunc<AppUser, NodeRenderFragment>> leftButton;

            public AvailableUsersRenderer(ChangeableValue<FSharpList<AppUser>> excludeUsers, FSharpOption<FSharpFunc<AppUser, NodeRenderFragment>> leftButton)
            {
                this.excludeUsers = excludeUsers;
                this.leftButton = leftButton;
            }

            /// <summary>
            /// Uses sequence numbers index to index+2 for the component and its two attributes,
            /// then returns index+3.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore>>>(index);
                // A constant key lets Blazor's diffing match this component to the same instance
                // across re-renders.
                builder.SetKey("AvailableUsers");
                // A new factory is built on every render, capturing the current excludeUsers and
                // leftButton references.
                builder.AddAttribute(index + 1, "RenderFn", new AvailableUsersFactory(excludeUsers, leftButton));
                builder.AddAttribute(index + 2, "IsStatic", true);
                builder.CloseComponent();
                return index + 3;
            }
        }
    }
}

namespace LanriNor.Client.Permission
{
    public static class Hooks
    {
        /// <summary>
        /// Maps each role to its rights, concatenates them, then keeps the first right seen for
        /// each Name. For example, roles with [X,Y] and [Y,Z] give [X,Y,Y,Z], which becomes [X,Y,Z]
        /// in that order. An empty Value yields an empty list.
        /// </summary>
        internal static FSharpList<AppUserRights> GetDistinctRights(AppHttpClientExtensions.ODataResult<RoleWithRights> data)
        {
            FSharpList<FSharpList<AppUserRights>> rights = ListModule.Map<RoleWithRights, FSharpList<AppUserRights>>(RoleRightsSelector.Instance, data.Value);
            return ListModule.DistinctBy<AppUserRights, string>(RightNameSelector.Instance, ListModule.Concat<AppUserRights>(rights));
        }

        internal sealed class RoleIdFilter
        {
            public FSharpOption<int> roleId;
            public ODataOrFilterBuilder<AppRoleRights> filterBuilder;

            public RoleIdFilter(FSharpOption<int> roleId, ODataOrFilterBuilder<AppRoleRights> filterBuilder)
            {
                this.roleId = roleId;
                this.filterBuilder = filterBuilder;
            }

            /// <summary>
            /// Resolves the member name UserRoleId from the lambda and compares it for equality
            /// with roleId, boxed as given. The library's empty combinator is passed, and the
            /// condition is appended to sb, which is returned.
            /// </summary>
            internal StringBuilder Invoke(StringBuilder sb)
            {
                Expression<Func<AppRoleRights, int>> userRoleId = ur => ur.UserRoleId;
                object value = roleId;
                return ((ODataFilterBuilder<AppRoleRights>)filterBuilder)
                    .EQ(Fun.OData.Query.DslCE.Internal.emptyFilterCombinator, Fun.OData.Query.Internal.Utils.getExpressionName(userRoleId), value)
                    .Invoke(sb);
            }
        }

        internal sealed class RightNameSelector : FSharpFunc<AppUserRights, string>
        {
            internal RightNameSelector()
            {
            }

            /// <summary>
            /// Name is the key GetDistinctRights uses, so rights with equal names count as
            /// duplicates.
            /// </summary>
            public override string Invoke(AppUserRights right)
            {
                return right.Name;
            }

            internal static readonly RightNameSelector Instance = new RightNameSelector();
        }

        internal sealed class RightLinkSelector : FSharpFunc<AppRoleRightLinks, AppUserRights>
        {
            internal RightLinkSelector()
            {
            }

            /// <summary>
            /// Unwraps a role-right link to the right it points at.
            /// </summary>
            public override AppUserRights Invoke(AppRoleRightLinks link)
            {
                return link.AppRight;
            }

            internal static readonly RightLinkSelector Instance = new RightLinkSelector();
        }

        internal sealed class RoleRightsSelector : FSharpFunc<RoleWithRights, FSharpList<AppUserRights>>
        {
            internal RoleRightsSelector()
            {
            }

            /// <summary>
            /// Turns each of the role's links into its right, keeping link order.
            /// </summary>
            public override FSharpList<AppUserRights> Invoke(RoleWithRights role)
            {
                return ListModule.Map<AppRoleRightLinks, AppUserRights>(RightLinkSelector.Instance, role.AppRoleRightLinks);
            }

            internal static readonly RoleRightsSelector Instance = new RoleRightsSelector();
        }
    }
}
