using Fun.Blazor;

namespace LanriNor.Client
{
  /// <summary>The component the client's start mounts at #app: it renders App.RootView.</summary>
  public sealed class ClientRoot : FunBlazorComponent
  {
    public override NodeRenderFragment Render() => App.RootView;
  }
}
