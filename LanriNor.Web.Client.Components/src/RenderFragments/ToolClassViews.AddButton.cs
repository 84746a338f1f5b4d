using Fun.Blazor;
using LanriNor.Client.Components.ToolType;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using MudBlazor;
using I18n = Fun.Blazor.I18n.I18n;

namespace RenderFragments;

// The add button over each level's list (missing from the first commit): with edit rights, the
// tool type editor opened for a new type (nr 0) of that level; the tree reloads once it is saved.
internal static partial class ToolClassViews
{
  internal static NodeRenderFragment hji(IComponentHook hook, I18n i18n, bool hasRights, ToolTypeLevel level)
  {
    ArrayCollector<NodeRenderFragment> b = default(ArrayCollector<NodeRenderFragment>);
    if (hasRights)
      b.Add(
        ToolTypeEditor.Btn(
          0,
          "",
          level,
          FSharpOption<FSharpFunc<Unit, Unit>>.Some(new ToolClassViews.ReloadClass1Hook(hook)),
          FSharpOption<Size>.Some(Size.Small),
          FSharpOption<string>.Some(Icons.Material.Filled.Add),
          FSharpOption<Variant>.Some(Variant.Text),
          FSharpOption<Color>.Some(Color.Primary),
          FSharpOption<string>.Some("Common.BtnAdd"),
          null
        )
      );
    return new NodeRenderFragment(new ToolClassViews.NodeListFragment(b.Close()).Invoke);
  }
}
