using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using LanriNor.Share.Tool;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using I18n = Fun.Blazor.I18n.I18n;

namespace RenderFragments;

// The tool type tree's closures whose bodies were lost from the first commit: the chevron beside a
// group of levels 1 and 2 (the level below opens from it; level 3 has none), the loading bar while
// the types load, the three-level stack once loaded, and the node lists rendered in a row.
internal static partial class ToolClassViews
{
  internal sealed partial class EmptyNodeRenderer
  {
    public override NodeRenderFragment Invoke(ClassGroups1Cuo _) => ChevronRightIconFragment.Invoke;
  }

  internal sealed partial class EmptyClass2Renderer
  {
    public override NodeRenderFragment Invoke(ClassGroups2Cuo _) => ChevronRightIconCopyFragment.Invoke;
  }

  internal sealed partial class NodeListFragment
  {
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FragmentSequencing.RenderAll(nodes, comp, builder, index);
  }

  internal sealed partial class Class1ButtonNodes
  {
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FragmentSequencing.RenderAll(nodes, comp, builder, index);
  }

  internal sealed partial class Class2ButtonNodes
  {
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FragmentSequencing.RenderAll(nodes, comp, builder, index);
  }

  internal sealed partial class Class3ButtonNodes
  {
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FragmentSequencing.RenderAll(nodes, comp, builder, index);
  }

  internal sealed partial class Class2NodeList
  {
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FragmentSequencing.RenderAll(nodes, comp, builder, index);
  }

  internal sealed partial class Class3ListNodes
  {
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FragmentSequencing.RenderAll(nodes, comp, builder, index);
  }

  internal sealed partial class NodeRenderList
  {
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FragmentSequencing.RenderAll(renders, comp, builder, index);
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
