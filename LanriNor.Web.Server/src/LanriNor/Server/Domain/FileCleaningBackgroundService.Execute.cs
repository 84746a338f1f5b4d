/*
 * Each pass reads the folder path again, skips the pass when the path is empty or the folder is
 * missing, and deletes stale files one at a time. A file that cannot be read or deleted is logged
 * and skipped, so it does not stop the rest of the pass.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;

namespace LanriNor.Server.Domain
{
    /// The running half: once an hour, deletes the generated report files older than a day.
    public partial class FileCleaningBackgroundService
    {
        public FileCleaningBackgroundService(ILogger<FileCleaningBackgroundService> logger)
        {
            this.logger = logger;
        }

        protected override async Task ExecuteAsync(CancellationToken stoppingToken)
        {
            while (!stoppingToken.IsCancellationRequested)
            {
                var folder = SystemPaths.tempReportFolder;
                if (!string.IsNullOrEmpty(folder) && Directory.Exists(folder))
                {
                    foreach (var file in Directory.EnumerateFiles(folder))
                    {
                        try
                        {
                            // The age is measured from the last write time in local time. A file
                            // written 25 hours ago is deleted; one written 23 hours ago waits for
                            // a later pass, so a file can stay up to about 25 hours.
                            if (File.GetLastWriteTime(file) < DateTime.Now.AddDays(-1))
                                File.Delete(file);
                        }
                        catch (Exception ex)
                        {
                            logger.LogWarning(ex, "Cleaning {file} failed", file);
                        }
                    }
                }
                // Task.Delay throws when the token is cancelled; ContinueWith swallows that, so
                // the loop ends at its while check instead of with an exception.
                await Task.Delay(TimeSpan.FromHours(1), stoppingToken).ContinueWith(_ => { });
            }
        }
    }
}
