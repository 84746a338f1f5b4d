/*
 * Starts a separate desktop integration executable as a child process and hands it its startup
 * settings. createProcess takes a connection string from keyed services, a reports folder from
 * configuration and the log folder, serializes them to JSON, Base64-encodes that, and passes it as
 * one command-line argument. Standard input and output are redirected so the caller can talk to
 * the child. The executable path is fixed once, from the working directory, when the type
 * initializes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Logging;
using LanriNor.Server.Domain;
using Microsoft.FSharp.Core;
using Tuple = System.Tuple;

namespace LanriNor.Server.Setup;

using Process = System.Diagnostics.Process;

public static partial class SetupIntegration
{
   [Serializable]
   public partial class IntegrationFactory(
      IServiceProvider serviceProvider, 
      ILogger<IntegrationFactory> logger, 
      IConfiguration config) : IIntegrationFactory
   {
      internal Process createProcess()
      {
         // GetKeyedService returns null when no "WTData" string is registered, and that null is
         // then serialized as the value.
         var wtDataConnectionString = serviceProvider.GetKeyedService<String>("WTData");
         var initParams =
            ExtraTopLevelOperators.CreateDictionary(
               new List<Tuple<String, String>>
               {
                  Tuple.Create("WTDataConnectionString", wtDataConnectionString),
                  Tuple.Create("WTUserReportsDir", config.GetValue<String>("WTSettings:UserReportsDir")),
                  Tuple.Create("LogFolder", SystemPaths.logFolder)
               });

         string base64Config;
         {
            var jsonConfig = JsonSerializer.Serialize(initParams, AppHttpClientExtensions.jsonOptions);
            // Base64 has no spaces or quotes, so the JSON reaches the child as one unbroken
            // argument.
            base64Config = Convert.ToBase64String(Encoding.UTF8.GetBytes(jsonConfig));
         }

         var psi = new ProcessStartInfo(WTIntegrationAppFullPath,
                                        $"base64Config={base64Config}")
            {
               WorkingDirectory=WTIntegrationAppDir,
               RedirectStandardInput=true,
               RedirectStandardOutput=true
            };

         return Process.Start(psi);
      }
   }

   /// <summary>
   /// Shared lock object and a map from a type to an object/process pair, both held for the process
   /// lifetime.
   /// </summary>
   internal static object locker { get; } = new object();
   internal static Dictionary<Type, Tuple<object, Process>> serviceInfos { get; } = 
      new Dictionary<Type, Tuple<object, Process>>();

   /// <summary>
   /// Read once at type initialization, so a later change of the current directory does not move
   /// the executable path.
   /// </summary>
   internal static string RootDirectory { get; } = Directory.GetCurrentDirectory();
   internal static string AppFolderName { get; } = "LanriNor.Web" + ".Integration.Desktop";
   public static string WTIntegrationAppDir { get; } = Path.GetFullPath(CombinePaths(RootDirectory, AppFolderName));
   public static string WTIntegrationApp { get; } = "LanriNor.Web" + ".Integration.Desktop.exe";
   public static string WTIntegrationAppFullPath { get; } = CombinePaths(WTIntegrationAppDir, WTIntegrationApp);

   /// <summary>
   /// An empty or null part is skipped instead of being passed to Path.Combine, so
   /// CombinePaths(null, "a.exe") returns "a.exe".
   /// </summary>
   private static string CombinePaths(string first, string second)
   {
      if (string.IsNullOrEmpty(first))
         return second;
      if (string.IsNullOrEmpty(second))
         return first;
      return Path.Combine(first, second);
   }
}
