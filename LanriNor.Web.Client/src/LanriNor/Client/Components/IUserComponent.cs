using Fun.Blazor;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.Components;

/// <summary>
/// The user's own pieces the client's layouts take from DI (missing from the first commit; written
/// from its implementer UserComponent and the layouts that resolve it): the user settings button.
/// </summary>
public interface IUserComponent
{
    NodeRenderFragment UserConfigBtn([OptionalArgument] FSharpOption<Variant> variant, [OptionalArgument] FSharpOption<Color> color, [OptionalArgument] FSharpOption<Size> size, [OptionalArgument] FSharpOption<string> icon);
}
