/*
 * Hosted BackgroundService, started and stopped by the .NET generic host, that keeps a typed
 * logger.
 */
using System;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace LanriNor.Server.Domain
{
    [Serializable]
    public partial class FileCleaningBackgroundService : BackgroundService
    {
        internal ILogger<FileCleaningBackgroundService> logger;
    }
}
