using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;
using LanriNor.Share;
using LanriNor.Share.Account;

namespace LanriNor.Client.Permission
{
    // The system rights page of a role: the lost pieces (written from the closures beside them in
    // ModifyPermission.cs): the role's rights loaded into systemRights (bsl), and the page that
    // shows one titled group of check boxes per area, each bound to those rights.
    public static partial class ModifyPermission
    {
        /// <summary>Loads the role's rights from the server into systemRights.</summary>
        internal static async Task<Unit> bsl(Role role, IComponentHook hook, ChangeableValue<FSharpList<AppUserRights>> systemRights, Unit unitVar)
        {
            var http = hook.ServiceProvider.GetRequiredService<AppHttpClientExtensions.AppHttpClient>();
            var rights = await RoleRights.load(http, role.UserRoleId);
            if (rights.IsOk) SetSystemRights(systemRights, rights.ResultValue);
            return null;
        }

        /// <summary>The job step rights (job classes 00 to 80, read and write).</summary>
        static readonly FSharpList<SystemRight> jobStepRights = ListModule.OfArray(new[]
        {
            SystemRight.PCS_JC00_R, SystemRight.PCS_JC00_W, SystemRight.PCS_JC10_R, SystemRight.PCS_JC10_W,
            SystemRight.PCS_JC20_R, SystemRight.PCS_JC20_W, SystemRight.PCS_JC30_R, SystemRight.PCS_JC30_W,
            SystemRight.PCS_JC40_R, SystemRight.PCS_JC40_W, SystemRight.PCS_JC50_R, SystemRight.PCS_JC50_W,
            SystemRight.PCS_JC60_R, SystemRight.PCS_JC60_W, SystemRight.PCS_JC70_R, SystemRight.PCS_JC70_W,
            SystemRight.PCS_JC80_R, SystemRight.PCS_JC80_W,
        });

        internal sealed partial class RightsFragmentState
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
                SystemRightsCheckers.Create<Task<Unit>>(Role.UserRoleId, rights, targetRights, loadSystemRights, null, null).Invoke(comp, builder, index);
        }

        internal sealed partial class FragmentList
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => html.fragment(nodes).Invoke(comp, builder, index);
        }

        /// <summary>A group's title (subtitle, primary colour, a little indented).</summary>
        static NodeRenderFragment title(string text) => (comp, builder, index) =>
        {
            builder.OpenComponent<MudText>(index);
            builder.AddAttribute(index + 1, "style", "padding-left: 5px; ");
            builder.AddAttribute(index + 2, "Typo", Typo.subtitle1);
            builder.AddAttribute(index + 3, "Color", Color.Primary);
            builder.AddAttribute(index + 4, "ChildContent", (RenderFragment)(tb => tb.AddContent(0, text)));
            builder.CloseComponent();
            return index + 5;
        };

        internal sealed partial class RoleRenderFunc
        {
            /// <summary>
            /// The role's rights page: the rights are loaded after the first render, and each group
            /// (rights, RC rights, parts, tools, tool lists, cut data, locations, duplos, jobs, job
            /// steps, entities) shows its check boxes for them, with a divider between groups.
            /// </summary>
            public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore> services)
            {
                var hook = services.Item1;
                var store = services.Item2;
                I18n i18n = ShareStore.GetI18n(store).Value;
                var systemRights = new ChangeableValue<FSharpList<AppUserRights>>(FSharpList<AppUserRights>.Empty);
                FSharpFunc<Unit, Task<Unit>> loadSystemRights = new ApplyPermissionAsync(Role, hook, systemRights);
                hook.AddFirstAfterRenderTask(new ApplyPermissionTask(Role, hook, systemRights));
                NodeRenderFragment group(string key, FSharpFunc<FSharpList<AppUserRights>, IAdaptiveValue<NodeRenderFragment>> checkers) =>
                    html.fragment(new NodeRenderFragment[]
                    {
                        title(i18n.tran(key, Array.Empty<object>())),
                        DslAdaptive.adapt.Run(AValModule.bind(checkers, systemRights)),
                        DividerRenderer.Invoke,
                    });
                var nodes = new List<NodeRenderFragment>
                {
                    group("Settings.Rights.Rights", new AdminRightsFragmentFactory(Role, loadSystemRights)),
                    group("Settings.Rights.RCRights", new RightsCheckFragment75(Role, loadSystemRights)),
                    group("Settings.Rights.Parts", new RightsCheckFragmentGroup1(Role, loadSystemRights)),
                    group("Settings.Rights.Tools", new RightsCheckFragmentGroup2(Role, loadSystemRights)),
                    group("Settings.Rights.ToolLists", new RightsCheckFragmentGroup3(Role, loadSystemRights)),
                    group("Settings.Rights.CutDatas", new RightsCheckFragmentGroup4(Role, loadSystemRights)),
                    group("Settings.Rights.Locations", new RightsCheckFragmentGroup5(Role, loadSystemRights)),
                    group("Settings.Rights.Duplos", new BoundRightsFragment(Role, loadSystemRights)),
                    group("Settings.Rights.Jobs", new RightsCheckFragmentGroup6(Role, loadSystemRights)),
                    group("Settings.Rights.JobSteps", new RightsFragmentFactory(Role, i18n, loadSystemRights, jobStepRights)),
                    group("Settings.Rights.Entities", new RightsMenuFragment(Role, loadSystemRights)),
                };
                return Task.FromResult(new NodeRenderFragment(new FragmentList(nodes).Invoke));
            }
        }
    }
}
