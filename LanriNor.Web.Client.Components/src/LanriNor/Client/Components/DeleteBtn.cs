/*
 * Builds a delete button fragment from an async delete callback and optional appearance settings,
 * handing all rendering to DeleteConfirmation.DeleteButtonFragment.
 */
using System;
using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.Components
{
  [Serializable]
  [CompilationMapping(SourceConstructFlags.ObjectType)]
  public class DeleteBtn
  {
    /// <summary>
    /// Every setting except onDelete is an F# optional argument. F# callers may leave these out,
    /// while C# callers pass None, which is null, for any setting they leave unset.
    /// </summary>
    public static NodeRenderFragment Create(
      FSharpFunc<Unit, Task<Unit>> onDelete,
      [OptionalArgument] FSharpOption<string> message,
      [OptionalArgument] FSharpOption<Size> size,
      [OptionalArgument] FSharpOption<bool> isDisabled,
      [OptionalArgument] FSharpOption<bool> iconOnly,
      [OptionalArgument] FSharpOption<Color> color,
      [OptionalArgument] FSharpOption<string> icon,
      [OptionalArgument] FSharpOption<Variant> variant,
      [OptionalArgument] FSharpOption<bool> noIcon,
      [OptionalArgument] FSharpOption<bool> vertical,
      [OptionalArgument] FSharpOption<string> label)
    {
      return new NodeRenderFragment(new RenderFragments.DeleteConfirmation.DeleteButtonFragment(onDelete, message, size, isDisabled, iconOnly, color, icon, variant, noIcon, vertical, label).Invoke);
    }
  }
}
