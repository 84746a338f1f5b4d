using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.CNC.CNCArchiveManager;

// The halves CNCArchiveManager lost: LoadingStateSetter's constructor, ListDetailRenderer's
// builder field, the reload on an address change, and the body FilterResultHandler lost (written from FilterFormInitializer, its twin in
// ArchiveViewBuilders): the loaded filter (else the default) fills the form, then the folders load.
public static partial class CNCArchiveManager
{
  internal sealed partial class LoadingStateSetter
  {
    internal LoadingStateSetter(ChangeableValue<Fun.Result.LoadingState<NCFolderDetail>> @this, Fun.Result.LoadingState<NCFolderDetail> newState)
    {
      this.@this = @this;
      NewState = newState;
    }
  }

  internal sealed partial class ListDetailRenderer
  {
    public LanriNor.Client.Share.ListDetailBuilder<NCFolderDetail> listDetail;
  }

  /// <summary>The address changed (back/forward or a folder link): the folder it names loads.</summary>
  internal static System.Threading.Tasks.Task<Unit> RefreshFromLocation(IComponentHook hook, FSharpOption<bool> reload) =>
    Hooks.LoadSelectedFolderDetail(hook, reload, null, null);

  internal sealed partial class FilterResultHandler
  {
    public override Unit Invoke(FSharpOption<NCFolderFilter> loadedFilter)
    {
      NCFolderFilter filter = loadedFilter != null ? loadedFilter.Value : NCFolderFilter.DefaultValue;
      TransactionModule.transact(new ValueSetter { @this = Hooks.CreateFolderFilterForm(hook), Form = new AdaptiveForm<NCFolderFilter, string>(filter) });
      _ = Hooks.RefreshFolderFiles(hook, FSharpOption<bool>.Some(true), FSharpOption<bool>.Some(false), null);
      return null;
    }
  }
}
