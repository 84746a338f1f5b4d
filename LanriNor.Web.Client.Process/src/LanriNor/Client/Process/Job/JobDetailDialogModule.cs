/*
 * Builds a MudBlazor MudItem grid cell inside Fun.Blazor's render pipeline. An attribute fragment
 * such as ColumnSizeRenderer writes the sizing attributes. MudItemRenderer opens the MudItem,
 * applies those attributes and passes the child node fragment as ChildContent through
 * ComponentFragmentBinder. Each step starts at a given sequence number and returns the one after
 * its last write, so the steps can be chained.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.Process.Job
{
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
  [global::Microsoft.FSharp.Core.AutoOpen]
  internal static partial class JobDetailDialogModule
  {
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal static class ColumnSizeRenderer
    {
      /// <summary>
      /// Sets full width on extra-small and small screens and half width from md up, using three
      /// consecutive sequence numbers. For example, index 5 puts xs at 5, sm at 6 and md at 7, then
      /// returns 8.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "xs", (object)12);
        int smIndex = index + 1;
        builder.AddAttribute(smIndex, "sm", (object)12);
        int mdIndex = smIndex + 1;
        builder.AddAttribute(mdIndex, "md", (object)6);
        int result = mdIndex + 1;
        return result;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class ComponentFragmentBinder
    {
      public NodeRenderFragment NodeFragment;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public ComponentFragmentBinder(NodeRenderFragment NodeFragment, IComponent comp)
      {
        this.NodeFragment = NodeFragment;
        this.comp = comp;
      }

      /// <summary>
      /// Child content is rendered in its own tree, so numbering restarts at 0, and the returned
      /// index is not needed afterwards.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        int next = NodeFragment.Invoke(comp, tb, 0);
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class MudItemRenderer
    {
      public NodeRenderFragment NodeFragment;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment attributes;

      public MudItemRenderer(NodeRenderFragment NodeFragment, AttrRenderFragment attributes)
      {
        this.NodeFragment = NodeFragment;
        this.attributes = attributes;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudItem>(index);
        // Attributes must come right after OpenComponent and before ChildContent. Their fragment
        // returns the first free sequence number.
        int childIndex = attributes.Invoke(comp, builder, index + 1);
        builder.AddAttribute(childIndex, "ChildContent", (MulticastDelegate)new RenderFragment(new JobDetailDialogModule.ComponentFragmentBinder(NodeFragment, comp).Invoke));
        builder.CloseComponent();
        // Moves past the ChildContent slot so that a sibling rendered after this item gets a fresh
        // sequence number.
        return childIndex + 1;
      }
    }
  }
}
