/*
 * Exposes a user-settings button as a render fragment through the IUserComponent interface, so
 * callers reach it through that interface rather than through the class. The four optional styling
 * arguments (variant, color, size, icon) go to AccountForms.UserPanels.UserConfigButton unchanged
 * as F# options, and any argument left out stays None. That component's Invoke method becomes the
 * fragment's render delegate.
 */
using System;
using Fun.Blazor;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using static Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers;
using static Microsoft.FSharp.Core.Operators;

namespace LanriNor.Client.Components; 
using static global::Microsoft.FSharp.Core.ExtraTopLevelOperators;
using FSharpFunc = global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>;
using FSharpList = global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Account.AppUser>;


[global::System.Serializable]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
public class UserComponent : IUserComponent
{
    NodeRenderFragment IUserComponent.UserConfigBtn([global::Microsoft.FSharp.Core.OptionalArgument] global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.Variant> variant, [global::Microsoft.FSharp.Core.OptionalArgument] global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.Color> color, [global::Microsoft.FSharp.Core.OptionalArgument] global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.Size> size, [global::Microsoft.FSharp.Core.OptionalArgument] global::Microsoft.FSharp.Core.FSharpOption<string> icon)
    {
       var builder = new ComponentWithChildBuilder<DIComponent<IDialogService>>();
        // The fragment is bound to a new UserConfigButton on every call, so each returned fragment
        // has its own instance.
        return new NodeRenderFragment(new global::AccountForms.UserPanels.UserConfigButton(variant, color, size, icon).Invoke);
    }
}
