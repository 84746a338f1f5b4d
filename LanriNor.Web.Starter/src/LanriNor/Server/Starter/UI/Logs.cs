/*
 * Builds a Blazor panel with Fun.Blazor and MudBlazor that shows log lines gathered by
 * StreamServerLogAsync together with the starter's own status messages. LogsComponentFactory
 * creates the state for one panel: a list of (entry number, prefix, text) tuples, an adaptive
 * counter logIndex, a lock object, a cancellation source and an adaptive cell for the streamed
 * file name. After the first render, OnFirstRenderHandler starts StreamServerLogAsync on that
 * state. It also feeds each later ServerStatusMsg store value through LogLineWriter into the same
 * list. The render closures re-read the list only when logIndex changes, copy it, and show the
 * copy in a virtualized, color-coded view, with a button that empties it and an adaptive line
 * naming the current file.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using Microsoft.AspNetCore.Components;
using FSharp.Data.Adaptive;
using LanriNor.Client.Share;
namespace LanriNor.Server.Starter.UI
{
  [global::Microsoft.FSharp.Core.AutoOpen]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
  public static partial class Logs
  {
    /// <summary>
    /// Public value that hands back the module value LogsFragment unchanged, on every read.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::Fun.Blazor.NodeRenderFragment recentLogs
    {
      get
      {
        return Logs.LogsFragment;
      }
    }
    /// <summary>
    /// Internal value that hands back LogsBuilder unchanged. Its type shows it builds a DIComponent
    /// that gets the global store and component hook injected as a tuple.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    internal static global::Fun.Blazor.ComponentWithChildBuilder<global::Fun.Blazor.DIComponent<global::System.Tuple<global::Fun.Blazor.IGlobalStore, global::Fun.Blazor.IComponentHook>>> LogsComponent
    {
      get
      {
        return Logs.LogsBuilder;
      }
    }

    /// <summary>
    /// Returns the matching log file with the newest creation time, or None when the folder holds
    /// no match. The unit argument only makes this a function call, so the folder is read again
    /// each time it runs.
    /// </summary>
    internal static global::Microsoft.FSharp.Core.FSharpOption<global::System.IO.FileInfo> FindLatestLogFile(global::Microsoft.FSharp.Core.Unit unit)
    {
      // Only the base name is used, so for a SYS.serverLogFile of "server.log" the pattern becomes
      // "server*.log". That matches server.log itself (the star may match nothing) as well as
      // server-2.log.
      string logFileName = global::System.IO.Path.GetFileNameWithoutExtension(SYS.serverLogFile);
      CreationTimeSelector creationTime = CreationTimeSelector.Instance;
      // Directory.GetFiles throws when SYS.logFolder does not exist, so a missing folder is an
      // exception here rather than None.
      string[] files = global::System.IO.Directory.GetFiles(SYS.logFolder, logFileName + "*.log");
      // Each path becomes a FileInfo, the sequence is sorted oldest first by CreationTime, and
      // TryLast takes the newest. For example, server-1.log created before server-2.log gives Some
      // server-2.log. SortBy is stable, so files with equal creation times keep the order GetFiles
      // listed them in, and the last of those wins.
      return global::Microsoft.FSharp.Collections.SeqModule.TryLast<global::System.IO.FileInfo>(global::Microsoft.FSharp.Collections.SeqModule.SortBy<global::System.IO.FileInfo, global::System.DateTime>(creationTime, global::Microsoft.FSharp.Collections.SeqModule.Map<string, global::System.IO.FileInfo>(FileInfoFactory.Instance, files)));
    }

    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class KeyRenderer
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Key;

      public KeyRenderer(string key)
      {
        this.Key = key;
      }

      /// <summary>
      /// SetKey takes no sequence number, so Invoke returns the index it was given. The next
      /// attribute, RenderFn in LogsComponentRenderer, reuses that number.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.SetKey((object)this.Key);
        return index;
      }
    }

    /// <summary>
    /// Transaction body that raises the shared counter by one. The counter is a change signal for
    /// the views bound to it: LogListBinding ignores the number and only reacts to the change.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IncrementLogIndex : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>
    {
      public global::FSharp.Data.Adaptive.ChangeableValue<int> logIndex;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal IncrementLogIndex(global::FSharp.Data.Adaptive.ChangeableValue<int> logIndex)
      {
        this.logIndex = logIndex;
      }

      public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unit)
      {
        // The new value always differs from the old one, for example 4 becomes 5. So each call
        // marks everything bound to logIndex as out of date, and the list view copies and redraws
        // the entries once per transaction.
        this.logIndex.Value = 1 + this.logIndex.Value;
        return null;
      }
    }

    /// <summary>
    /// Sort key for FindLatestLogFile. CreationTime is read through FileInfo in local time, so
    /// every file is compared in the same time zone.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CreationTimeSelector : global::Microsoft.FSharp.Core.FSharpFunc<global::System.IO.FileInfo, global::System.DateTime>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal CreationTimeSelector()
      {
      }

      public override global::System.DateTime Invoke(global::System.IO.FileInfo x)
      {
        return x.CreationTime;
      }

      /// <summary>
      /// The selector holds no state, so this one shared instance serves every call of
      /// FindLatestLogFile.
      /// </summary>
      internal static readonly CreationTimeSelector Instance = new CreationTimeSelector();
    }

    /// <summary>
    /// Maps each path returned by Directory.GetFiles to a FileInfo, so FindLatestLogFile can sort
    /// by creation time.
    /// </summary>
    [global::System.Serializable]
    internal sealed class FileInfoFactory : global::Microsoft.FSharp.Core.FSharpFunc<string, global::System.IO.FileInfo>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal FileInfoFactory()
      {
      }

      public override global::System.IO.FileInfo Invoke(string fileName)
      {
        // The FileInfo constructor only records the path and opens nothing; file attributes such
        // as CreationTime are read when first asked for, during the sort.
        return new global::System.IO.FileInfo(fileName);
      }

      internal static readonly FileInfoFactory Instance = new FileInfoFactory();
    }

    /// <summary>
    /// Transaction body that stores its captured x, either a file name or ValueNone, in
    /// logServerFile. LogsViewRenderer binds its file line to that cell, so the assignment redraws
    /// that line only when the value actually changes.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SetLogServerFile : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>
    {
      public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpValueOption<string>> logServerFile;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpValueOption<string> x;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal SetLogServerFile(global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpValueOption<string>> logServerFile, global::Microsoft.FSharp.Core.FSharpValueOption<string> x)
      {
        this.logServerFile = logServerFile;
        this.x = x;
      }

      public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unit)
      {
        this.logServerFile.Value = this.x;
        return null;
      }
    }

    /// <summary>
    /// Does the same as SetLogServerFile: assigns the captured x to logServerFile. If x equals the
    /// value already held, the assignment is no change and nothing bound to logServerFile redraws.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReapplyLogServerFile : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>
    {
      public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpValueOption<string>> logServerFile;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpValueOption<string> x;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ReapplyLogServerFile(global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpValueOption<string>> logServerFile, global::Microsoft.FSharp.Core.FSharpValueOption<string> x)
      {
        this.logServerFile = logServerFile;
        this.x = x;
      }

      public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unit)
      {
        this.logServerFile.Value = this.x;
        return null;
      }
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal partial struct LogReaderStateMachine : global::System.Runtime.CompilerServices.IAsyncStateMachine, global::Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<global::Microsoft.FSharp.Control.TaskStateMachineData<global::Microsoft.FSharp.Core.Unit>>
    {
      /// <summary>
      /// State of a resumable F# task whose locals are kept as fields of this struct, so they
      /// survive each await. Data holds the task builder's bookkeeping and result, and
      /// ResumptionPoint records where execution continues.
      /// </summary>
      public global::Microsoft.FSharp.Control.TaskStateMachineData<global::Microsoft.FSharp.Core.Unit> Data;
      public int ResumptionPoint;
      /// <summary>
      /// Carry the entry list, the change counter, the lock guarding entry appends, the
      /// cancellation source and the file-name cell that the task works with. These are the same
      /// kinds of per-panel state that LogsComponentFactory creates.
      /// </summary>
      public global::System.Collections.Generic.List<global::System.ValueTuple<int, string, string>> logs;
      public global::FSharp.Data.Adaptive.ChangeableValue<int> logIndex;
      public object logEntryLock;
      public global::System.Threading.CancellationTokenSource logFileReadCancellation;
      public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpValueOption<string>> logServerFile;
      /// <summary>
      /// The file being read, plus the open stream and readers over it. These fields hold them
      /// while the task is suspended between reads.
      /// </summary>
      public global::System.IO.FileInfo file;
      public global::System.IO.FileStream resource;
      public global::System.IO.StreamReader resource0;
      public global::System.IO.StreamReader streamReader;
      /// <summary>
      /// Ref cells, so a loop condition and a delay counter can be changed in place and read back
      /// after each await through the same cell.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpRef<bool> shouldContinue;
      public global::Microsoft.FSharp.Core.FSharpRef<int> readDelayCount;
      /// <summary>
      /// One awaiter field per await of each type, kept so the task can resume and read the awaited
      /// result once the awaited work finishes.
      /// </summary>
      public global::System.Runtime.CompilerServices.TaskAwaiter<global::Microsoft.FSharp.Core.Unit> awaiter;
      public global::System.Runtime.CompilerServices.TaskAwaiter<string> awaiter0;
      public global::System.Runtime.CompilerServices.TaskAwaiter<global::Microsoft.FSharp.Core.Unit> awaiter1;
      public global::System.Runtime.CompilerServices.ValueTaskAwaiter awaiter2;
      public global::Microsoft.FSharp.Core.FSharpOption<global::System.Exception> savedExn;
      public global::System.Runtime.CompilerServices.TaskAwaiter<global::Microsoft.FSharp.Core.Unit> awaiter3;
      public global::System.Runtime.CompilerServices.TaskAwaiter awaiter4;

      /// <summary>
      /// The resumable-code machinery reads ResumptionPoint through this interface, and reads and
      /// writes Data through the one below. Both simply forward to the public fields.
      /// </summary>
      int global::Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<global::Microsoft.FSharp.Control.TaskStateMachineData<global::Microsoft.FSharp.Core.Unit>>.ResumptionPoint
      {
        get
        {
          return this.ResumptionPoint;
        }
      }

      global::Microsoft.FSharp.Control.TaskStateMachineData<global::Microsoft.FSharp.Core.Unit> global::Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<global::Microsoft.FSharp.Control.TaskStateMachineData<global::Microsoft.FSharp.Core.Unit>>.Data
      {
        get
        {
          return this.Data;
        }
        set
        {
          this.Data = value;
        }
      }
    }

    /// <summary>
    /// Callback that turns each new ServerStatusMsg store value into a log entry with the prefix
    /// "[STARTER]".
    /// </summary>
    [global::System.Serializable]
    internal sealed class LogLineWriter : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>
    {
      public global::System.Collections.Generic.List<global::System.ValueTuple<int, string, string>> logs;
      public global::FSharp.Data.Adaptive.ChangeableValue<int> logIndex;
      public object logEntryLock;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal LogLineWriter(global::System.Collections.Generic.List<global::System.ValueTuple<int, string, string>> logs, global::FSharp.Data.Adaptive.ChangeableValue<int> logIndex, object logEntryLock)
      {
        this.logs = logs;
        this.logIndex = logIndex;
        this.logEntryLock = logEntryLock;
      }

      public override global::Microsoft.FSharp.Core.Unit Invoke(string message)
      {
        global::System.Collections.Generic.List<global::System.ValueTuple<int, string, string>> entries = this.logs;
        global::FSharp.Data.Adaptive.ChangeableValue<int> index = this.logIndex;
        object entryLock = this.logEntryLock;
        // The fixed prefix is what LogLineRenderer shows before the text. It keeps the starter's
        // own messages apart from lines taken from the server log.
        string prefix = "[STARTER]";
        global::System.DateTime now = global::System.DateTime.Now;
        // The stored text is the local time in the "yy-MM-dd HH:mm:sss" pattern, a space, then the
        // message. It goes through AppendLogEntry with the same list, counter and lock that
        // OnFirstRenderHandler hands to StreamServerLogAsync, so both sources end up in one list.
        Logs.AppendLogEntry(entries, index, entryLock, prefix, now.ToString("yy-MM-dd HH:mm:sss") + " " + message);
        return null;
      }
    }

    /// <summary>
    /// Runs on the component's first after-render. Reading starts only once the panel has been
    /// drawn once with an empty list, and it starts only once per component.
    /// </summary>
    [global::System.Serializable]
    internal sealed class OnFirstRenderHandler : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>
    {
      public global::Fun.Blazor.IGlobalStore store;
      public global::Fun.Blazor.IComponentHook hook;
      public global::System.Collections.Generic.List<global::System.ValueTuple<int, string, string>> logs;
      public global::FSharp.Data.Adaptive.ChangeableValue<int> logIndex;
      public object logEntryLock;
      public global::System.Threading.CancellationTokenSource logFileReadCancellation;
      public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpValueOption<string>> logServerFile;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal OnFirstRenderHandler(global::Fun.Blazor.IGlobalStore store, global::Fun.Blazor.IComponentHook hook, global::System.Collections.Generic.List<global::System.ValueTuple<int, string, string>> logs, global::FSharp.Data.Adaptive.ChangeableValue<int> logIndex, object logEntryLock, global::System.Threading.CancellationTokenSource logFileReadCancellation, global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpValueOption<string>> logServerFile)
      {
        this.store = store;
        this.hook = hook;
        this.logs = logs;
        this.logIndex = logIndex;
        this.logEntryLock = logEntryLock;
        this.logFileReadCancellation = logFileReadCancellation;
        this.logServerFile = logServerFile;
      }

      public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unit)
      {
        // The task is started and left running: it is not awaited or stored. After this line its
        // only link to the panel is the shared state it was given and the cancellation source. The
        // last argument is passed as null.
        global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit> readTask = Logs.StreamServerLogAsync(this.logs, this.logIndex, this.logEntryLock, this.logFileReadCancellation, this.logServerFile, null);
        // CreateCVal is keyed "ServerStatusMsg" with "" as its initial value. AddLazyCallback
        // routes the values it produces into LogLineWriter. The subscription and the cancellation
        // source are both handed to the hook, so the hook disposes them together with the
        // component.
        this.hook.AddDisposes(new global::System.IDisposable[]{global::Fun.Blazor.DslAdaptive.Extensions.AddLazyCallback<string>(this.store.CreateCVal<string>("ServerStatusMsg", ""), new LogLineWriter(this.logs, this.logIndex, this.logEntryLock)), this.logFileReadCancellation});
        return null;
      }
    }

    /// <summary>
    /// Attribute fragment that sets MudVirtualize's Items to the captured collection, which is the
    /// copy made in LogListRenderer.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class VirtualItemsAttribute
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.ICollection<global::System.ValueTuple<int, string, string>> Items;

      public VirtualItemsAttribute(global::System.Collections.Generic.ICollection<global::System.ValueTuple<int, string, string>> items)
      {
        this.Items = items;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // One attribute takes one sequence number, so the next frame starts at index + 1.
        builder.AddAttribute(index, "Items", (object)this.Items);
        return index + 1;
      }
    }

    /// <summary>
    /// Attribute fragment that sets a MudBlazor Color parameter, chosen per line by
    /// LogLineRenderer. It takes one sequence number.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ColorAttribute
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::MudBlazor.Color Color;

      public ColorAttribute(global::MudBlazor.Color color)
      {
        this.Color = color;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Color", (object)this.Color);
        return index + 1;
      }
    }

    /// <summary>
    /// Text body of one log row: prefix, a space, then the line, as three separate text frames.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class PrefixedLogContent
    {
      public string prefix;
      public string log;

      public PrefixedLogContent(string prefix, string log)
      {
        this.prefix = prefix;
        this.log = log;
      }

      /// <summary>
      /// With index 7 the frames use 7, 8 and 9, and Invoke returns 10 for whatever follows in the
      /// same builder.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.prefix);
        int separatorIndex = index + 1;
        builder.AddContent(separatorIndex, " ");
        int logIndex = separatorIndex + 1;
        builder.AddContent(logIndex, this.log);
        return logIndex + 1;
      }
    }

    /// <summary>
    /// Adapts a Fun.Blazor node fragment into a Blazor RenderFragment, so it can be passed as a
    /// component's ChildContent parameter.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ComponentContentRenderer
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.AspNetCore.Components.IComponent comp;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.NodeRenderFragment content;

      public ComponentContentRenderer(global::Microsoft.AspNetCore.Components.IComponent comp, global::Fun.Blazor.NodeRenderFragment content)
      {
        this.comp = comp;
        this.content = content;
      }

      internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
      {
        // ChildContent is rendered by the child component into its own frames, so the numbering
        // restarts at 0 instead of continuing the parent's sequence.
        this.content.Invoke(this.comp, tb, 0);
      }
    }

    /// <summary>
    /// Draws one log row: a keyed div holding a MudText whose color depends on the words in the
    /// line.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class LogLineRenderer
    {
      public string prefix;
      public string log;
      public int index0;

      public LogLineRenderer(string prefix, string log, int index0)
      {
        this.prefix = prefix;
        this.log = log;
        this.index0 = index0;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // Sequence numbers from index n: div n, style n+1, MudText n+2, Color n+3, ChildContent
        // n+4. Invoke returns n+5.
        builder.OpenElement(index, ((global::Fun.Blazor.IElementBuilder)global::Fun.Blazor.DslElements_generated.div).Name);
        int styleIndex = index + 1;
        // The key is the entry number from the tuple, not the row position. Blazor then matches
        // rows by entry when the virtualized window shifts or a fresh copy of the list replaces
        // the old one.
        builder.SetKey((object)this.index0);
        // The StringBuilder is borrowed from Fun.Blazor's pool and must go back in the finally
        // block below.
        global::System.Text.StringBuilder styleBuilder = global::Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          // Each row gets a fixed 10px gap below it and no wrapping. Long lines stay on one line,
          // and the scroll container from LogScrollContainer scrolls them sideways.
          builder.AddAttribute(styleIndex, "style", ((object)styleBuilder.Append("margin-bottom").Append(": ").Append(10).Append("px; ").Append("white-space").Append(": ").Append("nowrap").Append("; ")).ToString());
        }
        finally
        {
          // Return runs in finally, so the pooled builder goes back even if AddAttribute throws.
          // The style string was already made by ToString before this point.
          global::Fun.Blazor.Utils.Internal.stringBuilderPool.Return(styleBuilder);
        }
        int textIndex = styleIndex + 1;
        global::MudBlazor.Color color;
        // Error is tested before warning, and the word tests match anywhere in the line, in any
        // case. "[WAR] error opening file" becomes Error; "[WAR] slow start" becomes Warning;
        // "WARNING disk" becomes Warning; "NoErrors seen" becomes Error; "[err] x" is Default,
        // because the bracket tags only match in upper case.
        if (this.log.Contains("[ERR]") || this.log.Contains("Error", global::System.StringComparison.OrdinalIgnoreCase))
        {
          color = global::MudBlazor.Color.Error;
        }
        else if (this.log.Contains("[WAR]") || this.log.Contains("Warning", global::System.StringComparison.OrdinalIgnoreCase))
        {
          color = global::MudBlazor.Color.Warning;
        }
        else
        {
          color = global::MudBlazor.Color.Default;
        }
        // The chosen color and the prefixed text are wrapped as fragments, so MudText gets the
        // color as an attribute and the text as its ChildContent.
        global::Fun.Blazor.AttrRenderFragment colorAttribute = new global::Fun.Blazor.AttrRenderFragment(new ColorAttribute(color).Invoke);
        global::Fun.Blazor.NodeRenderFragment content = new global::Fun.Blazor.NodeRenderFragment(new PrefixedLogContent(this.prefix, this.log).Invoke);
        builder.OpenComponent<global::MudBlazor.MudText>(textIndex);
        // The Color attribute takes one number, so childIndex is textIndex + 2 and ChildContent
        // lands directly after it.
        int childIndex = colorAttribute.Invoke(comp, builder, textIndex + 1);
        builder.AddAttribute(childIndex, "ChildContent", (global::System.MulticastDelegate)new global::Microsoft.AspNetCore.Components.RenderFragment(new ComponentContentRenderer(comp, content).Invoke));
        builder.CloseComponent();
        int nextIndex = childIndex + 1;
        // MudText is closed before the div, matching the order in which they were opened.
        builder.CloseElement();
        return nextIndex;
      }
    }

    /// <summary>
    /// RenderFragment adapter like ComponentContentRenderer, except the component comes as an
    /// option. None becomes null before the node fragment runs, starting at sequence 0.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DefaultComponentRenderer
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.NodeRenderFragment render;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

      public DefaultComponentRenderer(global::Fun.Blazor.NodeRenderFragment render, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
      {
        this.render = render;
        this.comp = comp;
      }

      internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
      {
        // DefaultArg returns the wrapped component, or null for None.
        this.render.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(this.comp, null), tb, 0);
      }
    }

    /// <summary>
    /// MudVirtualize's item template. Each (entry number, prefix, text) tuple becomes a
    /// RenderFragment that draws one LogLineRenderer row.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class LogEntryFragmentFactory
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

      public LogEntryFragmentFactory(global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
      {
        this.comp = comp;
      }

      internal global::Microsoft.AspNetCore.Components.RenderFragment Invoke(global::System.ValueTuple<int, string, string> entry)
      {
        // Tuple layout used by every part of the view: Item1 is the entry number used as the row
        // key, Item2 is the prefix, and Item3 is the line text.
        string prefix = entry.Item2;
        string log = entry.Item3;
        int entryIndex = entry.Item1;
        global::Fun.Blazor.NodeRenderFragment render = new global::Fun.Blazor.NodeRenderFragment(new LogLineRenderer(prefix, log, entryIndex).Invoke);
        // The option is unwrapped, with null for None, and wrapped again as Some. So
        // DefaultComponentRenderer always receives Some, even when the inner component is null.
        global::Microsoft.AspNetCore.Components.IComponent component = global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(this.comp, null);
        global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> componentOption = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(component);
        return new global::Microsoft.AspNetCore.Components.RenderFragment(new DefaultComponentRenderer(render, componentOption).Invoke);
      }
    }

    /// <summary>
    /// Renders the virtualized list of entries from a snapshot of the shared list taken at render
    /// time.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class LogListRenderer
    {
      public global::System.Collections.Generic.List<global::System.ValueTuple<int, string, string>> logs;

      public LogListRenderer(global::System.Collections.Generic.List<global::System.ValueTuple<int, string, string>> logs)
      {
        this.logs = logs;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // Sequence numbers from index n: MudVirtualize n, Items n+1, ChildContent n+2, Enabled
        // n+3. Invoke returns n+4.
        builder.OpenComponent<global::MudBlazor.MudVirtualize<global::System.ValueTuple<int, string, string>>>(index);
        int itemsIndex = index + 1;
        // MudVirtualize receives a copy of the lines as they are now: the log reader appends to the
        // list on its own thread, and enumerating the live list while it grows stopped the circuit.
        // Each change of logIndex (once for the lines the reader finds together) renders the view again with a new copy.
        global::System.Collections.Generic.ICollection<global::System.ValueTuple<int, string, string>> items = this.logs.ToArray();
        global::Fun.Blazor.AttrRenderFragment itemsAttribute = new global::Fun.Blazor.AttrRenderFragment(new VirtualItemsAttribute(items).Invoke);
        int childIndex = itemsAttribute.Invoke(comp, builder, itemsIndex);
        // comp is always present here, so the template gets Some(comp) and its rows render against
        // this component.
        global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> componentOption = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
        // ChildContent is a generic RenderFragment, which MudVirtualize calls once for each item
        // it decides to show.
        builder.AddAttribute(childIndex, "ChildContent", (object)new global::Microsoft.AspNetCore.Components.RenderFragment<global::System.ValueTuple<int, string, string>>(new LogEntryFragmentFactory(componentOption).Invoke));
        int nextIndex = childIndex + 1;
        // MudBlazor 7 renders every item unless virtualization is enabled.
        builder.AddAttribute(nextIndex, "Enabled", true);
        builder.CloseComponent();
        // The extra 1 accounts for the Enabled attribute, so the caller continues numbering after
        // it.
        return nextIndex + 1;
      }
    }

    /// <summary>
    /// Binding function for logIndex. bind calls it again on each counter change, so the list view
    /// tracks the counter even though the counter is never read.
    /// </summary>
    [global::System.Serializable]
    internal sealed class LogListBinding : global::Microsoft.FSharp.Core.FSharpFunc<int, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>
    {
      public global::System.Collections.Generic.List<global::System.ValueTuple<int, string, string>> logs;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal LogListBinding(global::System.Collections.Generic.List<global::System.ValueTuple<int, string, string>> logs)
      {
        this.logs = logs;
      }

      public override global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Invoke(int currentLogIndex)
      {
        // The counter value is ignored, and a constant fragment over the same list is returned.
        // Every rebind still creates a new LogListRenderer, which copies the list again when it
        // renders.
        return global::FSharp.Data.Adaptive.AValModule.constant<global::Fun.Blazor.NodeRenderFragment>(new global::Fun.Blazor.NodeRenderFragment(new LogListRenderer(this.logs).Invoke));
      }
    }

    /// <summary>
    /// Scrollable box around the list. Only the adaptive part inside it is tied to logIndex, so a
    /// counter change redraws the list and not the box.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class LogScrollContainer
    {
      public global::System.Collections.Generic.List<global::System.ValueTuple<int, string, string>> logs;
      public global::FSharp.Data.Adaptive.ChangeableValue<int> logIndex;

      public LogScrollContainer(global::System.Collections.Generic.List<global::System.ValueTuple<int, string, string>> logs, global::FSharp.Data.Adaptive.ChangeableValue<int> logIndex)
      {
        this.logs = logs;
        this.logIndex = logIndex;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((global::Fun.Blazor.IElementBuilder)global::Fun.Blazor.DslElements_generated.div).Name);
        int styleIndex = index + 1;
        global::System.Text.StringBuilder styleBuilder = global::Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          // overflow-x auto lets the nowrap rows scroll sideways instead of widening the page; the
          // height makes the box the scroll container that the virtualized list renders rows for.
          builder.AddAttribute(styleIndex, "style", ((object)styleBuilder.Append("overflow-x").Append(": ").Append("auto").Append("; ").Append("height").Append(": ").Append("60vh").Append("; ")).ToString());
        }
        finally
        {
          global::Fun.Blazor.Utils.Internal.stringBuilderPool.Return(styleBuilder);
        }
        int contentIndex = styleIndex + 1;
        // From index n, the div is n, style n+1, and the adaptive part starts at n+2. adapt.Run
        // turns the bound value into a fragment that redraws when logIndex changes. The index it
        // returns is passed on after the div closes.
        int nextIndex = global::Fun.Blazor.DslAdaptive.adapt.Run(global::FSharp.Data.Adaptive.AValModule.bind<int, global::Fun.Blazor.NodeRenderFragment>(new LogListBinding(this.logs), this.logIndex)).Invoke(comp, builder, contentIndex);
        builder.CloseElement();
        return nextIndex;
      }
    }

    /// <summary>
    /// Transaction body that sets the counter back to 0 after a clear. If the counter is already 0,
    /// the assignment is no change and bound views are not marked.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ResetLogIndex : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>
    {
      public global::FSharp.Data.Adaptive.ChangeableValue<int> logIndex;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ResetLogIndex(global::FSharp.Data.Adaptive.ChangeableValue<int> logIndex)
      {
        this.logIndex = logIndex;
      }

      public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unit)
      {
        this.logIndex.Value = 0;
        return null;
      }
    }

    /// <summary>
    /// Click handler for the clear button. It drops the entries held in memory for this panel and
    /// does nothing to any file on disk.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ClearLogsHandler
    {
      public global::System.Collections.Generic.List<global::System.ValueTuple<int, string, string>> logs;
      public global::FSharp.Data.Adaptive.ChangeableValue<int> logIndex;

      public ClearLogsHandler(global::System.Collections.Generic.List<global::System.ValueTuple<int, string, string>> logs, global::FSharp.Data.Adaptive.ChangeableValue<int> logIndex)
      {
        this.logs = logs;
        this.logIndex = logIndex;
      }

      internal void Invoke(global::Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
      {
        // The list is emptied before the counter changes, so a redraw started by the reset copies
        // an empty list.
        this.logs.Clear();
        global::FSharp.Data.Adaptive.TransactionModule.transact<global::Microsoft.FSharp.Core.Unit>(new ResetLogIndex(this.logIndex));
      }
    }

    /// <summary>
    /// Attribute fragment for the clear MudButton: style, Variant Text, Color Info, Size Small,
    /// full width and the click handler. From index n it uses n to n+5 and returns n+6.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class CleanLogsButton
    {
      public global::System.Collections.Generic.List<global::System.ValueTuple<int, string, string>> logs;
      public global::FSharp.Data.Adaptive.ChangeableValue<int> logIndex;

      public CleanLogsButton(global::System.Collections.Generic.List<global::System.ValueTuple<int, string, string>> logs, global::FSharp.Data.Adaptive.ChangeableValue<int> logIndex)
      {
        this.logs = logs;
        this.logIndex = logIndex;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        global::System.Text.StringBuilder styleBuilder = global::Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          // 10px gap below the button, separating it from the file line and the list.
          builder.AddAttribute(index, "style", ((object)styleBuilder.Append("margin-bottom").Append(": ").Append(10).Append("px; ")).ToString());
        }
        finally
        {
          global::Fun.Blazor.Utils.Internal.stringBuilderPool.Return(styleBuilder);
        }
        int variantIndex = index + 1;
        builder.AddAttribute(variantIndex, "Variant", (object)global::MudBlazor.Variant.Text);
        int colorIndex = variantIndex + 1;
        builder.AddAttribute(colorIndex, "Color", (object)global::MudBlazor.Color.Info);
        int sizeIndex = colorIndex + 1;
        builder.AddAttribute(sizeIndex, "Size", (object)global::MudBlazor.Size.Small);
        int fullWidthIndex = sizeIndex + 1;
        builder.AddAttribute(fullWidthIndex, "FullWidth", true);
        int clickIndex = fullWidthIndex + 1;
        // The EventCallback is created with comp as receiver, so Blazor re-renders comp after the
        // handler runs, in addition to any redraw caused by the counter reset.
        builder.AddAttribute<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(clickIndex, "OnClick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)comp, new global::System.Action<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(new ClearLogsHandler(this.logs, this.logIndex).Invoke)));
        return clickIndex + 1;
      }
    }

    /// <summary>
    /// Plain text node on one sequence number. Here it carries the translated button caption.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class TextContent
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Text;

      public TextContent(string text)
      {
        this.Text = text;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.Text);
        return index + 1;
      }
    }

    /// <summary>
    /// Same adapter as ComponentContentRenderer with the fields in the other order. It is used for
    /// MudButton's ChildContent and starts at sequence 0.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ComponentFragmentRenderer
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.NodeRenderFragment content;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.AspNetCore.Components.IComponent comp;

      public ComponentFragmentRenderer(global::Fun.Blazor.NodeRenderFragment content, global::Microsoft.AspNetCore.Components.IComponent comp)
      {
        this.content = content;
        this.comp = comp;
      }

      internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
      {
        this.content.Invoke(this.comp, tb, 0);
      }
    }

    /// <summary>
    /// Renders a MudButton with the given attributes and body.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ButtonRenderer
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.AttrRenderFragment attributes;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.NodeRenderFragment content;

      public ButtonRenderer(global::Fun.Blazor.AttrRenderFragment attributes, global::Fun.Blazor.NodeRenderFragment content)
      {
        this.attributes = attributes;
        this.content = content;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<global::MudBlazor.MudButton>(index);
        // The attribute fragment reports how many numbers it used. With CleanLogsButton and a
        // start of n, attributes take n+1 to n+6, ChildContent takes n+7, and n+8 is returned.
        int childIndex = this.attributes.Invoke(comp, builder, index + 1);
        builder.AddAttribute(childIndex, "ChildContent", (global::System.MulticastDelegate)new global::Microsoft.AspNetCore.Components.RenderFragment(new ComponentFragmentRenderer(this.content, comp).Invoke));
        builder.CloseComponent();
        return childIndex + 1;
      }
    }

    /// <summary>
    /// Attribute fragment that sets Color to Info on one sequence number. It is a static class
    /// because it captures nothing.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal static class PrimaryColorAttribute
    {
      internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Color", (object)global::MudBlazor.Color.Info);
        return index + 1;
      }
    }

    /// <summary>
    /// Text for the file line: a fixed label followed by the file name, on two sequence numbers. It
    /// returns index + 2.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class CurrentLogFileText
    {
      public string file;

      public CurrentLogFileText(string file)
      {
        this.file = file;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, "Current streaming server log file: ");
        int fileIndex = index + 1;
        builder.AddContent(fileIndex, this.file);
        return fileIndex + 1;
      }
    }

    /// <summary>
    /// Adapter from a node fragment to a RenderFragment that starts at sequence 0, like the other
    /// component wrappers above.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ComponentRenderWrapper
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.AspNetCore.Components.IComponent comp;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.NodeRenderFragment content;

      public ComponentRenderWrapper(global::Microsoft.AspNetCore.Components.IComponent comp, global::Fun.Blazor.NodeRenderFragment content)
      {
        this.comp = comp;
        this.content = content;
      }

      internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
      {
        this.content.Invoke(this.comp, tb, 0);
      }
    }

    /// <summary>
    /// Holds one file string and has no behavior of its own.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class LogFileHolder
    {
      public string file;

      public LogFileHolder(string file)
      {
        this.file = file;
      }
    }

    /// <summary>
    /// Node fragment that renders nothing and uses no sequence number, so whatever comes next
    /// starts at the same index.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal static class IdentityRenderer
    {
      internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        return index;
      }
    }

    [global::System.Serializable]
    internal sealed partial class ServerFileFragmentMapper : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpValueOption<string>, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ServerFileFragmentMapper()
      {
      }

      /// <summary>
      /// The mapper holds no state, so this single instance serves as the mapping function for the
      /// logServerFile bind in LogsViewRenderer.
      /// </summary>
      internal static readonly ServerFileFragmentMapper Instance = new ServerFileFragmentMapper();
    }

    /// <summary>
    /// Outer container of the panel. Each piece starts at the index the previous one returned, so
    /// sequence numbers never repeat inside the div.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class LogsViewRenderer
    {
      public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpValueOption<string>> logServerFile;
      public global::Fun.Blazor.NodeRenderFragment logsView;
      public global::Fun.Blazor.NodeRenderFragment logsCleanerBtn;

      public LogsViewRenderer(global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpValueOption<string>> logServerFile, global::Fun.Blazor.NodeRenderFragment logsView, global::Fun.Blazor.NodeRenderFragment logsCleanerBtn)
      {
        this.logServerFile = logServerFile;
        this.logsView = logsView;
        this.logsCleanerBtn = logsCleanerBtn;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((global::Fun.Blazor.IElementBuilder)global::Fun.Blazor.DslElements_generated.div).Name);
        int styleIndex = index + 1;
        global::System.Text.StringBuilder styleBuilder = global::Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          // Text color comes from MudBlazor's gray palette, with 20px padding on the left and
          // right.
          string textColor = global::MudBlazor.Colors.Gray.Darken1;
          global::System.Text.StringBuilder paddedStyle = styleBuilder.Append("padding-left").Append(": ").Append(20).Append("px; ");
          builder.AddAttribute(styleIndex, "style", ((object)paddedStyle.Append("padding-right").Append(": ").Append(20).Append("px; ").Append("color").Append(": ").Append(textColor).Append("; ")).ToString());
        }
        finally
        {
          global::Fun.Blazor.Utils.Internal.stringBuilderPool.Return(styleBuilder);
        }
        int idIndex = styleIndex + 1;
        // The id "logger-view" marks the container in the page, so it can be found there by that
        // name.
        builder.AddAttribute(idIndex, "id", (object)"logger-view");
        int buttonIndex = idIndex + 1;
        // Pieces are laid out in a fixed order: the clear button first, then the file line, then
        // the scrolling list.
        int fileIndex = this.logsCleanerBtn.Invoke(comp, builder, buttonIndex);
        // The bind over logServerFile is rebuilt on each Invoke. It redraws on its own when
        // logServerFile changes, independently of the log list and its counter.
        global::Fun.Blazor.NodeRenderFragment currentFile = global::Fun.Blazor.DslAdaptive.adapt.Run(global::FSharp.Data.Adaptive.AValModule.bind<global::Microsoft.FSharp.Core.FSharpValueOption<string>, global::Fun.Blazor.NodeRenderFragment>(ServerFileFragmentMapper.Instance, this.logServerFile));
        int viewIndex = currentFile.Invoke(comp, builder, fileIndex);
        int nextIndex = this.logsView.Invoke(comp, builder, viewIndex);
        builder.CloseElement();
        return nextIndex;
      }
    }

    /// <summary>
    /// RenderFn for the DIComponent. It receives the global store and the component hook, and
    /// builds one panel's state and fragments.
    /// </summary>
    [global::System.Serializable]
    internal sealed class LogsComponentFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Fun.Blazor.IGlobalStore, global::Fun.Blazor.IComponentHook>, global::System.Threading.Tasks.Task<global::Fun.Blazor.NodeRenderFragment>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal LogsComponentFactory()
      {
      }

      public override global::System.Threading.Tasks.Task<global::Fun.Blazor.NodeRenderFragment> Invoke(global::System.Tuple<global::Fun.Blazor.IGlobalStore, global::Fun.Blazor.IComponentHook> services)
      {
        global::Fun.Blazor.IGlobalStore store = services.Item1;
        global::Fun.Blazor.IComponentHook hook = services.Item2;
        // The i18n service is read once here. The caption below is captured as a string, so it
        // stays as translated at this moment.
        global::Fun.Blazor.I18n.I18n i18n = global::LanriNor.Client.Share.ShareStore.GetI18n(global::LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
        // Per-panel state: the entry list, a counter starting at 0, the lock object, the
        // cancellation source, and a file-name cell starting as ValueNone. The fragments and the
        // first-render handler all capture these same instances.
        global::System.Collections.Generic.List<global::System.ValueTuple<int, string, string>> logs = new global::System.Collections.Generic.List<global::System.ValueTuple<int, string, string>>();
        global::FSharp.Data.Adaptive.ChangeableValue<int> logIndex = new global::FSharp.Data.Adaptive.ChangeableValue<int>(0);
        object logEntryLock = new object();
        global::System.Threading.CancellationTokenSource logFileReadCancellation = new global::System.Threading.CancellationTokenSource();
        global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpValueOption<string>> logServerFile = new global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpValueOption<string>>(global::Microsoft.FSharp.Core.FSharpValueOption<string>.ValueNone);
        // The handler is subscribed before the fragment is returned, so it is in place when the
        // component finishes its first render.
        global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::Microsoft.FSharp.Core.Unit>(hook.OnFirstAfterRender, new OnFirstRenderHandler(store, hook, logs, logIndex, logEntryLock, logFileReadCancellation, logServerFile));
        global::Fun.Blazor.NodeRenderFragment logsView = new global::Fun.Blazor.NodeRenderFragment(new LogScrollContainer(logs, logIndex).Invoke);
        global::Fun.Blazor.AttrRenderFragment buttonAttributes = new global::Fun.Blazor.AttrRenderFragment(new CleanLogsButton(logs, logIndex).Invoke);
        // The caption is looked up under "Logs.CleanLogs" with no format arguments.
        string cleanLogsText = i18n.tran("Logs.CleanLogs", global::System.Array.Empty<object>());
        global::Fun.Blazor.NodeRenderFragment buttonContent = new global::Fun.Blazor.NodeRenderFragment(new TextContent(cleanLogsText).Invoke);
        global::Fun.Blazor.NodeRenderFragment logsCleanerBtn = new global::Fun.Blazor.NodeRenderFragment(new ButtonRenderer(buttonAttributes, buttonContent).Invoke);
        // Nothing here awaits, so the finished fragment is wrapped in an already completed task.
        return global::System.Threading.Tasks.Task.FromResult<global::Fun.Blazor.NodeRenderFragment>(new global::Fun.Blazor.NodeRenderFragment(new LogsViewRenderer(logServerFile, logsView, logsCleanerBtn).Invoke));
      }

      /// <summary>
      /// The factory holds no state, so LogsComponentRenderer passes this one instance as RenderFn
      /// every time.
      /// </summary>
      internal static readonly LogsComponentFactory Instance = new LogsComponentFactory();
    }

    /// <summary>
    /// Node fragment that places the DIComponent hosting the panel. From index n: component n, key
    /// with no number, RenderFn n+1, IsStatic n+2. It returns n+3.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal static class LogsComponentRenderer
    {
      internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<global::Fun.Blazor.DIComponent<global::System.Tuple<global::Fun.Blazor.IGlobalStore, global::Fun.Blazor.IComponentHook>>>(index);
        int keyIndex = index + 1;
        string keyPrefix = "DIComponent-";
        // A new Guid on every call gives a key that differs on each render of the parent. Blazor
        // then does not match it with the previous instance and builds a new component, with fresh
        // state and a new first render.
        global::System.Guid id = global::System.Guid.NewGuid();
        string key = keyPrefix + id.ToString();
        global::Fun.Blazor.AttrRenderFragment keyAttribute = new global::Fun.Blazor.AttrRenderFragment(new KeyRenderer(key).Invoke);
        // KeyRenderer uses no sequence number, so renderFnIndex equals keyIndex.
        int renderFnIndex = keyAttribute.Invoke(comp, builder, keyIndex);
        builder.AddAttribute(renderFnIndex, "RenderFn", (object)LogsComponentFactory.Instance);
        int isStaticIndex = renderFnIndex + 1;
        // IsStatic is passed as false to the DIComponent.
        builder.AddAttribute(isStaticIndex, "IsStatic", (object)false);
        int nextIndex = isStaticIndex + 1;
        builder.CloseComponent();
        // The returned index is the one after IsStatic, so the caller continues numbering past
        // every attribute used here.
        return nextIndex;
      }
    }
  }
}
