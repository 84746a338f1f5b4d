using System;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace LanriNor.Server.Setup;

using Process = System.Diagnostics.Process;

public static partial class SetupIntegration
{
   public partial class IntegrationFactory
   {
      /// <summary>
      /// One service per type, kept with the desktop integration helper started for it; the helper
      /// is started once, and where it cannot start (not installed, not Windows) the service
      /// runs without it.
      /// </summary>
      public T GetService<T>() where T : class
      {
         lock (locker)
         {
            if (serviceInfos.TryGetValue(typeof(T), out var info) && (info.Item2 == null || !info.Item2.HasExited))
               return (T)info.Item1;
            Process process = null;
            try
            {
               process = createProcess();
            }
            catch (Exception ex)
            {
               logger.LogWarning(ex, "The integration helper {app} did not start", WTIntegrationAppFullPath);
            }
            var service = ActivatorUtilities.GetServiceOrCreateInstance<T>(serviceProvider);
            serviceInfos[typeof(T)] = Tuple.Create<object, Process>(service, process);
            return service;
         }
      }
   }
}
