using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using Microsoft.FSharp.Core;

namespace LanriNor.Server.StarterUtils
{
  public static partial class ServerUtils
  {
    /// <summary>
    /// The running server: the child this starter started while it is alive, else a process of
    /// the server's name that ServerProcessMatcher accepts; None when there is none.
    /// </summary>
    public static FSharpResult<FSharpOption<Process>, string> getServerProcess()
    {
      try
      {
        Process child = SelfHostUtils.serverProcess;
        if (child != null && !child.HasExited)
        {
          return FSharpResult<FSharpOption<Process>, string>.NewOk(FSharpOption<Process>.Some(child));
        }
        Process found = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(serverPath))
          .FirstOrDefault(ServerProcessMatcher.Invoke);
        return FSharpResult<FSharpOption<Process>, string>.NewOk(found == null ? null : FSharpOption<Process>.Some(found));
      }
      catch (Exception ex)
      {
        return FSharpResult<FSharpOption<Process>, string>.NewError(ex.Message);
      }
    }

    /// <summary>SystemInit answers 200 when the key was taken; anything else is refused.</summary>
    internal static FSharpResult<Unit, string> toInitResult(FsHttp.Response response)
    {
      if (response.statusCode == HttpStatusCode.OK)
      {
        return FSharpResult<Unit, string>.NewOk(null);
      }
      return FSharpResult<Unit, string>.NewError($"{(int)response.statusCode} {response.reasonPhrase}");
    }

    /// <summary>The health check counts as up on any success status.</summary>
    internal static FSharpResult<Unit, string> toStatusResult(FsHttp.Response response)
    {
      if (response.originalHttpResponseMessage.IsSuccessStatusCode)
      {
        return FSharpResult<Unit, string>.NewOk(null);
      }
      return FSharpResult<Unit, string>.NewError($"{(int)response.statusCode} {response.reasonPhrase}");
    }
  }
}
