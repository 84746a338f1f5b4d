/*
 * Streams the server's newest log file into a shared list of keyed lines for the logs view.
 * StreamServerLogAsync starts a hand-written async state machine whose MoveNext keeps calling
 * ReadLatestLogFile, one pass per file, until the cancellation source fires. Each pass publishes
 * the followed file's path in logServerFile, which ServerFileFragmentMapper turns into a caption,
 * and adds lines through AppendLogEntry with the lock and index cell the caller passes in. When
 * streaming ends, the path cell is set back to none.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Server.Starter.UI
{
  public static partial class Logs
  {
    internal static readonly NodeRenderFragment LogsFragment = new NodeRenderFragment(LogsComponentRenderer.Invoke);
    internal static readonly ComponentWithChildBuilder<DIComponent<Tuple<IGlobalStore, IComponentHook>>> LogsBuilder = new ComponentWithChildBuilder<DIComponent<Tuple<IGlobalStore, IComponentHook>>>();

    /// <summary>
    /// Adds one line (its key is the current index) under the shared lock and raises the index,
    /// which re-renders the list.
    /// </summary>
    internal static void AppendLogEntry(List<ValueTuple<int, string, string>> logs, ChangeableValue<int> logIndex, object logEntryLock, string prefix, string log)
    {
      // The lock keeps reading the key from logIndex and raising logIndex together, so writers
      // that pass the same lock object cannot add two lines with one key.
      lock (logEntryLock)
      {
        logs.Add(new ValueTuple<int, string, string>(logIndex.Value, prefix, log));
        TransactionModule.transact(new IncrementLogIndex(logIndex));
      }
    }

    /// <summary>
    /// Streams the newest server log into the view until cancelled: its lines as they are written,
    /// and the newer file once the server rolls over to one.
    /// </summary>
    internal static Task<Unit> StreamServerLogAsync(List<ValueTuple<int, string, string>> logs, ChangeableValue<int> logIndex, object logEntryLock, CancellationTokenSource logFileReadCancellation, ChangeableValue<FSharpValueOption<string>> logServerFile, Unit _arg1)
    {
      LogReaderStateMachine machine = default;
      machine.logs = logs;
      machine.logIndex = logIndex;
      machine.logEntryLock = logEntryLock;
      machine.logFileReadCancellation = logFileReadCancellation;
      machine.logServerFile = logServerFile;
      machine.Data.MethodBuilder = AsyncTaskMethodBuilder<Unit>.Create();
      // Start runs MoveNext at once on this thread up to the first pass that does not finish
      // synchronously; the returned task completes only through MoveNext's SetResult.
      machine.Data.MethodBuilder.Start(ref machine);
      return machine.Data.MethodBuilder.Task;
    }

    /// <summary>One pass: follows a file (or waits for one to exist) until cancelled or rolled over.</summary>
    internal static async Task<Unit> ReadLatestLogFile(List<ValueTuple<int, string, string>> logs, ChangeableValue<int> logIndex, object logEntryLock, CancellationToken token, ChangeableValue<FSharpValueOption<string>> logServerFile)
    {
      FSharpOption<FileInfo> file = null;
      // A missing log folder counts as no file yet.
      try { file = FindLatestLogFile(null); } catch (DirectoryNotFoundException) { }
      if (file == null)
      {
        // Returning lets MoveNext begin a new pass, so a missing file is looked for about once a
        // second; cancelling during this wait throws, which MoveNext swallows.
        await Task.Delay(1000, token);
        return null;
      }
      FSharpValueOption<string> name = FSharpValueOption<string>.NewValueSome(file.Value.FullName);
      TransactionModule.transact(new SetLogServerFile(logServerFile, name));
      using FileStream stream = new FileStream(file.Value.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
      using StreamReader reader = new StreamReader(stream);
      int readDelayCount = 0;
      while (!token.IsCancellationRequested)
      {
        // At the current end of the file this gives null rather than waiting, since the server may
        // still append.
        string line = await reader.ReadLineAsync(token);
        if (line != null)
        {
          // The lines already written go in as one change, so the view renders once for them, not once a line.
          TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(_ => { do AppendLogEntry(logs, logIndex, logEntryLock, "[SERVER]", line); while ((line = reader.ReadLine()) != null); return null; }));
          continue;
        }
        // With the check below every tenth idle round, a rollover is noticed after about five
        // seconds without new lines (10 × 500 ms).
        await Task.Delay(500, token);
        // Every few idle rounds, look whether the server started a newer file.
        if (++readDelayCount % 10 == 0)
        {
          FSharpOption<FileInfo> latest = FindLatestLogFile(null);
          // Returning lets the next pass open the newer file; while the path is unchanged, the
          // same file keeps being followed.
          if (latest != null && latest.Value.FullName != file.Value.FullName) return null;
        }
      }
      return null;
    }

    internal partial struct LogReaderStateMachine
    {
      public void MoveNext()
      {
        try
        {
          while (!logFileReadCancellation.IsCancellationRequested)
          {
            if (ResumptionPoint == 1)
            {
              ResumptionPoint = 0;
              // GetResult rethrows any exception from the finished pass, so a failed pass ends the
              // whole loop through the catches below.
              awaiter.GetResult();
              continue;
            }
            awaiter = ReadLatestLogFile(logs, logIndex, logEntryLock, logFileReadCancellation.Token, logServerFile).GetAwaiter();
            if (!awaiter.IsCompleted)
            {
              ResumptionPoint = 1;
              // For this struct the builder boxes the machine on the first such await and calls
              // SetStateMachine; later resumptions run MoveNext on that boxed copy.
              Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
              return;
            }
            awaiter.GetResult();
          }
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception ex)
        {
          Common.logExn(ex, "Read server log failed");
        }
        // Reached on every way out of the loop, so the caption disappears whenever streaming
        // stops.
        TransactionModule.transact(new SetLogServerFile(logServerFile, FSharpValueOption<string>.ValueNone));
        Data.MethodBuilder.SetResult(null);
      }

      public void SetStateMachine(IAsyncStateMachine stateMachine)
      {
        Data.MethodBuilder.SetStateMachine(stateMachine);
      }
    }

    internal sealed partial class ServerFileFragmentMapper
    {
      /// <summary>Names the file being streamed; nothing while there is none.</summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpValueOption<string> file)
      {
        if (file.IsNone)
        {
          return AValModule.constant(new NodeRenderFragment(IdentityRenderer.Invoke));
        }
        string name = file.Value;
        return AValModule.constant(new NodeRenderFragment((comp, builder, index) =>
        {
          builder.OpenComponent<MudText>(index);
          // The attributes start at index + 1 and the call returns the next free sequence number;
          // if it adds one attribute at 11 for index 10, ChildContent takes 12 and the fragment
          // returns 13.
          int next = PrimaryColorAttribute.Invoke(comp, builder, index + 1);
          builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentRenderWrapper(comp, new NodeRenderFragment(new CurrentLogFileText(name).Invoke)).Invoke));
          builder.CloseComponent();
          return next + 1;
        }));
      }
    }
  }
}
