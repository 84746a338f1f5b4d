using System;
using System.IO;
using Microsoft.FSharp.Core;
using Serilog;

namespace LanriNor.Server
{
  /// <summary>
  /// The starter's logging helpers (through Serilog's global logger) and the folders it is
  /// installed in.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Module)]
  public static class Common
  {
    public static void logInfo(string msg)
    {
      Log.Logger.Information(msg);
    }

    public static void logError(string msg)
    {
      Log.Logger.Error(msg);
    }

    public static void logExn(Exception ex, string msg)
    {
      Log.Logger.Error(ex, msg);
    }

    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Assembly
    {
      /// <summary>The folder the starter runs from.</summary>
      public static string getInstallDir()
      {
        return Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory);
      }

      /// <summary>
      /// The folder holding the server: the setting LanriNor__ServerDir (environment) when given,
      /// else the starter's own folder, where an install puts both.
      /// </summary>
      public static string getServerDir()
      {
        string dir = Environment.GetEnvironmentVariable("LanriNor__ServerDir");
        return string.IsNullOrWhiteSpace(dir) ? getInstallDir() : Path.GetFullPath(dir);
      }
    }
  }
}
