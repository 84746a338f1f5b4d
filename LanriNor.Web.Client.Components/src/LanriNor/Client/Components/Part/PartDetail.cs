/*
 * Builds part detail UI as node fragments. Dialog and Btn each wrap a new builder's Invoke, and
 * that builder captures every argument for later rendering. Form instead hands back the fragment
 * from PartForm as is. Optional values stay F# options all the way to the builders.
 */
using System;
using Fun.Blazor;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.Components.Part;

[Serializable]
public class PartDetail
{
    public static NodeRenderFragment Dialog(
        FSharpFunc<Unit, Unit> onClose,
        [OptionalArgument] FSharpOption<int> partId,
        [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onSaved)
    {
        // The optional partId and onSaved are forwarded unchanged, so a missing option reaches the
        // builder as None.
        return new NodeRenderFragment(new RenderFragments.ComponentFragments.PartFormComponent(onClose, partId, onSaved).Invoke);
    }

    /// <summary>
    /// The part form over partForm (read-only unless isEditable); onRCStateChanged gets the new
    /// release state after a change.
    /// </summary>
    public static NodeRenderFragment Form(
        AdaptiveForm<LanriNor.Share.Tool.PartCuo, string> partForm,
        bool isEditable,
        FSharpFunc<short, Unit> onRCStateChanged,
        Fun.Blazor.I18n.I18n i18n)
    {
        // No builder object is created here; the caller gets the PartForm fragment itself, bound
        // to partForm and i18n.
        return RenderFragments.ComponentFragments.PartForm(partForm, isEditable, onRCStateChanged, i18n);
    }

    //按钮
    public static NodeRenderFragment Btn(
        [OptionalArgument] FSharpOption<int> partId,
        [OptionalArgument] FSharpOption<string> icon,
        [OptionalArgument] FSharpOption<Size> size,
        [OptionalArgument] FSharpOption<Color> color,
        [OptionalArgument] FSharpOption<Variant> variant,
        [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onSaved,
        [OptionalArgument] FSharpOption<bool> useNavigation)
    {
        // All seven options are passed in declaration order, so reordering parameters means
        // updating this call too.
        return new NodeRenderFragment(new RenderFragments.ComponentFragments.IconButtonComponent(partId, icon, size, color, variant, onSaved, useNavigation).Invoke);
    }
}
