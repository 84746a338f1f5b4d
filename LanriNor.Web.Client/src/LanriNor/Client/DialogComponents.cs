/*
 * Builds a dialog render fragment whose body is an AccountForms.SettingsFragments.DiHostComponent.
 * The onClose callback goes to that component unchanged, and rendering runs through its Invoke
 * method.
 */
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Core;
using MudBlazor;
using System;

namespace LanriNor.Client;
[CompilationMapping(SourceConstructFlags.ObjectType)]
[Serializable]
public class DialogComponents
{
    public static NodeRenderFragment CreateDialog(FSharpFunc<Unit, Unit> onClose)
    {
       var builder = new ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IShareStore, IDialogService>>>();
        return new NodeRenderFragment(new AccountForms.SettingsFragments.DiHostComponent(onClose).Invoke);
    }
}
