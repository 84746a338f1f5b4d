using Fun.Blazor;

namespace LanriNor.Server.Starter.UI;

public partial class Index
{
  /// <summary>The starter's page: the App module's root.</summary>
  public override NodeRenderFragment Render()
  {
    return App.app;
  }
}
