/*
 * Btn wraps the Invoke of SendIndicatorFragments.DIComponentRenderer in a render fragment, passing
 * the folder number, machine number and optional onSent callback through unchanged. Leaving onSent
 * out passes null, which F# reads as None.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using Fun.Blazor;
using ArchiveComparison;


namespace LanriNor.Client.CNC
{
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Module)]
  public class RunMachineSpecialFunction
  {
    public static NodeRenderFragment Btn(int ncFolderNr, int ncMachineNr, FSharpOption<FSharpFunc<Unit, Unit>> onSent = null)
    {
      return new NodeRenderFragment(new SendIndicatorFragments.DIComponentRenderer(ncFolderNr, ncMachineNr, onSent).Invoke);
    }
  }

}
