using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Server.StarterUtils;
using Microsoft.FSharp.Core;

namespace LanriNor.Server.Starter.UI
{
  public static partial class ServerStatusMask
  {
    internal sealed partial class StatusObserverAction
    {
      /// <summary>
      /// After the first render, when asked to, asks the server's health check at the configured
      /// URL: Running when it answers, else back to NotStartedYet with the reason.
      /// </summary>
      public override Unit Invoke(Unit unitVar0)
      {
        if (!checkImmediatly)
        {
          return null;
        }
        ChangeableValue<ServerStatus> status = store.CreateCVal<ServerStatus>("ServerStatus", ServerStatus.NotStartedYet);
        TransactionModule.transact(new SetStatusAction { Target = status, Status = ServerStatus.Checking });
        string host = getSetting.Invoke(null).Http.ToUrl();
        IGlobalStore globalStore = store;
        _ = ServerUtils.checkSystemInitStatus(host).ContinueWith(task =>
        {
          FSharpResult<Unit, string> result = task.Result;
          if (result.IsOk)
            TransactionModule.transact(new InitializeStatusAction(globalStore));
          else
            TransactionModule.transact(new ResetStatusAction(globalStore, result.ErrorValue));
        }, TaskScheduler.Default);
        return null;
      }
    }

    internal sealed partial class StatusI18nMapper
    {
      static readonly string[] StatusNames = { "NotStartedYet", "Checking", "Starting", "Running", "Stopping", "Stopped" };

      /// <summary>The overlay covers the page while the status is in flux, naming the status.</summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(ServerStatus status)
      {
        bool isVisible = status.IsChecking || status.IsStarting || status.IsStopping;
        NodeRenderFragment text = new NodeRenderFragment(new MudTextRenderer(new AttrRenderFragment(AlignmentAttributes.Invoke), new NodeRenderFragment(new TextContent(i18n.tran("ServerStatus." + StatusNames[status.Tag])).Invoke)).Invoke);
        return AValModule.constant(new NodeRenderFragment(new MudOverlayRenderer(new AttrRenderFragment(new VisibilityAttributes(isVisible).Invoke), text).Invoke));
      }
    }
  }
}
