/*
 * Builds the system-rights panel for one role. The role, its current rights, the selectable
 * rights, a change callback and the optional prefix and color all go to
 * AccountForms.RightsBuilders.RightsPanelComponent<T>.
 */
using Fun.Blazor;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Core;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanriNor.Client.Components;
using LanriNor.Share;
using LanriNor.Share.Account;
using static Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Microsoft.FSharp.Core.Operators;

namespace LanriNor.Client.Permission;
[CompilationMapping(SourceConstructFlags.ObjectType)]
[Serializable]
public class SystemRightsCheckers
{
    /// <summary>
    /// T is constrained to Task&lt;Unit&gt;, so onChanged must return a task that can be awaited.
    /// </summary>
    public static NodeRenderFragment Create<T>(int roleId, IEnumerable<AppUserRights> currentRights, IEnumerable<SystemRight> rightsPairs, FSharpFunc<Unit, T> onChanged, [OptionalArgument] FSharpOption<string> prefix, [OptionalArgument] FSharpOption<Color> color)
        where T: System.Threading.Tasks.Task<Unit>
    {
        var random = Random.Shared;
        // A new changeId is drawn on each call, so two calls with the same role and rights still
        // yield unequal tuples. Random.Shared may be called from any thread.
        var changeId = random.Next();
        var tuple_ = new Tuple<int, IEnumerable<AppUserRights>, int>(roleId, currentRights, changeId);
       var builder = new ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IShareStore, AccountApi>>>();
        return new NodeRenderFragment(new AccountForms.RightsBuilders.RightsPanelComponent<T>(roleId, currentRights, rightsPairs, onChanged, prefix, color, tuple_).Invoke);
    }
}
