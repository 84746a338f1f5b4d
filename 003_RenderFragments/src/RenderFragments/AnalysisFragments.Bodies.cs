using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using LanriNor.Client.Components.Analysis;
using LanriNor.Client.Share;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace RenderFragments
{
  // Analysis bodies lost from the first commit (their closures keep their fields): the load of an
  // analysis (called as LoadReport, hop and doSubmissionAsync; the callers point at LoadReport),
  // the sort-by choices and the fragment sequences.
  internal static partial class AnalysisFragments
  {
    /// <summary>
    /// Loads the analysis the form describes: a load still running is cancelled, the data shows
    /// as (re)loading, loadData gets the fields the settings need and the load's cancellation,
    /// and its rows, grouped and measured by the settings (TransformData), become the loaded
    /// data. A failure shows and leaves no data; a cancelled load changes nothing.
    /// </summary>
    internal static async Task<Unit> LoadReport(AdaptiveForm<AnalysisSettings, string> settingsForm, FSharpFunc<AnalysisContext, Task<FSharpList<FSharpMap<string, object>>>> loadData, Notification notification, ChangeableValue<LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>> loadedData, FSharpRef<CancellationTokenSource> cts, FSharpOption<bool> _arg6)
    {
      cts.contents?.Cancel();
      var source = new CancellationTokenSource();
      cts.contents = source;
      var current = loadedData.Value;
      SetLoadedData(loadedData, current is LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>.Loaded loaded
        ? LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>.NewReloading(loaded.Item)
        : LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>.Loading);
      AnalysisSettings settings = settingsForm.GetValue();
      var fields = ListModule.OfSeq(settings.XFields.Concat(settings.YFields.Select(y => y.Field)).Distinct());
      try
      {
        FSharpList<FSharpMap<string, object>> rows = await loadData.Invoke(new AnalysisContext(fields, FSharpOption<CancellationToken>.Some(source.Token)));
        if (!source.IsCancellationRequested)
          SetLoadedData(loadedData, LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>.NewLoaded(settings.TransformData(rows)));
      }
      catch (OperationCanceledException)
      {
      }
      catch (Exception ex)
      {
        notification.DisplayError(ex.Message, null);
        SetLoadedData(loadedData, LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>.NotStartYet);
      }
      return null;
    }

    internal static int RenderAll(IEnumerable<NodeRenderFragment> nodes, IComponent comp, RenderTreeBuilder builder, int index)
    {
      foreach (NodeRenderFragment node in nodes)
      {
        builder.OpenRegion(index);
        node.Invoke(comp, builder, 0);
        builder.CloseRegion();
      }
      return index + 1;
    }

    internal sealed partial class RenderList
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => RenderAll(renders, comp, builder, index);
    }

    internal sealed partial class NodeSequence
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => RenderAll(nodes, comp, builder, index);
    }

    internal sealed partial class FragmentSequence
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => RenderAll(Fragments, comp, builder, index);
    }

    internal sealed partial class NodeSequence2
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => RenderAll(Nodes, comp, builder, index);
    }

    internal sealed partial class NodeFragmentSequence
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => RenderAll(renders, comp, builder, index);
    }

    internal sealed partial class FragmentSequence2
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => RenderAll(fragments, comp, builder, index);
    }

    internal sealed partial class AnalysisItems
    {
      /// <summary>The sort-by choices: one item per Y definition, named as it is.</summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        foreach (AnalysisYDefinition item in items)
        {
          builder.OpenRegion(index);
          builder.OpenComponent<MudSelectItem<FSharpOption<Guid>>>(0);
          builder.AddAttribute(1, "Value", FSharpOption<Guid>.Some(item.Id));
          builder.AddAttribute(2, "ChildContent", new RenderFragment(new ComponentContentRenderer(comp, new NodeRenderFragment(new ItemTextBuilder(item.Name).Invoke)).Invoke));
          builder.CloseComponent();
          builder.CloseRegion();
        }
        return index + 1;
      }
    }
  }
}
