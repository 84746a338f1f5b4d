using System;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using static LanriNor.Server.ControllerExtensions;

namespace StateMachines
{
    internal static class PresettingRunner
    {
        internal static Task<FSharpResult<Unit, ResponseError<string>>> RunPresettingToolAsync(string wtPresettingTool, string args, StringBuilder outSB, Process proc)
        {
            proc.StartInfo.FileName = wtPresettingTool;
            proc.StartInfo.Arguments = args;
            proc.StartInfo.RedirectStandardOutput = true;
            proc.StartInfo.RedirectStandardError = true;
            // Each line is appended without a separator, and e.Data is null at end of stream.
            proc.OutputDataReceived += (sender, e) => { lock (outSB) outSB.Append(e.Data); };
            proc.ErrorDataReceived += (sender, e) => { lock (outSB) outSB.Append(e.Data); };

            bool started = proc.Start();
            proc.BeginOutputReadLine();
            proc.BeginErrorReadLine();

            // WaitForExit waits at most 3600000 ms, one hour; the started result is overwritten
            // here. The timed wait does not wait for the output handler, the untimed one does, so
            // the error below holds the program's whole output.
            started = proc.WaitForExit(3600000);
            if (started) proc.WaitForExit();
            if (proc.ExitCode != 0)
            {
                string error = outSB.ToString();
                throw new Exception(error);
            }
            // Unit is passed as null for F# Ok.
            return Task.FromResult(FSharpResult<Unit, ResponseError<string>>.NewOk(null));
        }
    }
}
