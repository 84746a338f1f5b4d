/*
 * Produces a rights-selector fragment for one permission target and role, and hands rendering to
 * AccountForms.RightsBuilders.KeyedRightComponentFragment.
 */
using Fun.Blazor;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Core;
using MudBlazor;
using System;
using System.Collections.Generic;
using LanriNor.Share.Permission;
using static Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Microsoft.FSharp.Core.Operators;

namespace LanriNor.Client.Permission;
[CompilationMapping(SourceConstructFlags.ObjectType)]
[Serializable]
public class PermissionCheckers
{
    public static NodeRenderFragment Create(PermissionTarget target, int roleId, int currentRight, IEnumerable<Tuple<Right, string>> rightsPairs, [OptionalArgument] FSharpOption<Color> color)
    {
        // changeId is a tuple of target, role and current right that compares by value, so it
        // differs as soon as any one of the three differs. For example, role 3 moving from right 1
        // to right 2 gives a different tuple.
        var changeId = new Tuple<PermissionTarget, int, int>(target, roleId, currentRight);
       var builder = new ComponentWithChildBuilder<DIComponent<IComponentHook>>();
        return new NodeRenderFragment(new AccountForms.RightsBuilders.KeyedRightComponentFragment(target, roleId, currentRight, rightsPairs, color, changeId).Invoke);
    }
}
