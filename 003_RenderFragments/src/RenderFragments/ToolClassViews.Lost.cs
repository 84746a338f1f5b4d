using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using LanriNor.Share.Tool;
using Microsoft.FSharp.Collections;
using I18n = Fun.Blazor.I18n.I18n;

namespace RenderFragments;

// The tool type tree's closures whose bodies were lost from the first commit: no extra content
// beside a group, the loading bar while the types load, and the three-level stack once loaded.
internal static partial class ToolClassViews
{
  internal sealed partial class EmptyNodeRenderer
  {
    public override NodeRenderFragment Invoke(ClassGroups1Cuo _) => NoOpFragment.Invoke;
  }

  internal sealed partial class EmptyClass2Renderer
  {
    public override NodeRenderFragment Invoke(ClassGroups2Cuo _) => NoOpFragment.Invoke;
  }

  internal sealed partial class LoadingStateMapper
  {
    /// <summary>The progress bar while the tool types load or reload.</summary>
    public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<FSharpList<ClassGroups1Cuo>> state) =>
      AValModule.constant<NodeRenderFragment>(state.IsLoading || state.IsReloading ? ProgressBarFragment.Invoke : NoOpFragment.Invoke);
  }

  internal sealed partial class LoadingStackRenderer
  {
    /// <summary>The three lists side by side, level 1 from the loaded tool types (none before).</summary>
    public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<FSharpList<ClassGroups1Cuo>> state)
    {
      FSharpList<ClassGroups1Cuo> class1s = state is LoadingState<FSharpList<ClassGroups1Cuo>>.Loaded loaded ? loaded.Item
        : state is LoadingState<FSharpList<ClassGroups1Cuo>>.Reloading reloading ? reloading.Item : FSharpList<ClassGroups1Cuo>.Empty;
      return AValModule.constant<NodeRenderFragment>(new ToolClassStackFragment(hook, i18n, hasRights, list2, list3, class1s).Invoke);
    }
  }
}
