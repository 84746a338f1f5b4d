using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace LanriNor.Server.StarterUtils
{
  public static partial class SelfHostUtils
  {
    /// <summary>The server process this starter started (self-host), if any.</summary>
    internal static Process serverProcess;

    /// <summary>What the starter hands the self-hosted server: its URL and security key.</summary>
    internal static System.Tuple<string, string>[] serverEnvironment = System.Array.Empty<System.Tuple<string, string>>();

    /// <summary>
    /// Runs the self-hosted server as a child process in its own folder, unless it already runs.
    /// </summary>
    public static FSharpResult<Unit, string> xd(Unit _arg1)
    {
      FSharpResult<FSharpOption<Process>, string> running = ServerUtils.getServerProcess();
      if (running.IsError)
      {
        return FSharpResult<Unit, string>.NewError(running.ErrorValue);
      }
      if (running.ResultValue == null)
      {
        ProcessStartInfo info = new ProcessStartInfo(ServerUtils.serverPath);
        info.WorkingDirectory = ServerUtils.serverDir;
        info.UseShellExecute = false;
        foreach (System.Tuple<string, string> variable in serverEnvironment)
        {
          info.Environment[variable.Item1] = variable.Item2;
        }
        serverProcess = Process.Start(info);
      }
      return FSharpResult<Unit, string>.NewOk(null);
    }
  }
}
