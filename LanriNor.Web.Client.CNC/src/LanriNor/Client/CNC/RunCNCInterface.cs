/*
 * Btn builds a render fragment for the given folder and file numbers. It passes both numbers, the
 * export flag, the optional onSent callback and a tuple of the two numbers to
 * NcPortRendering.DIComponentRenderer and wraps that renderer's Invoke.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using Fun.Blazor;
using ArchiveComparison;


namespace LanriNor.Client.CNC
{
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Module)]
  public class RunCNCInterface
  {
    public static NodeRenderFragment Btn(int ncFolderNr, int ncFileNr, bool isForExport, FSharpOption<FSharpFunc<Unit, Unit>> onSent = null)
    {
      Tuple<int, int> tuple = new Tuple<int, int>(ncFolderNr, ncFileNr);
      return new NodeRenderFragment(new NcPortRendering.DIComponentRenderer(ncFolderNr, ncFileNr, isForExport, onSent, tuple).Invoke);
    }
  }

}
