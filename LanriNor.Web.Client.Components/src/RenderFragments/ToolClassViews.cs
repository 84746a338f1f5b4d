/*
 * Builds a three-column tool-class browser for Blazor using Fun.Blazor and MudBlazor. The first
 * column is a level-1 list; the second is a level-2 list that appears once a level-1 entry is
 * selected; the third is a level-3 list that appears once a level-2 entry is selected.
 * DIComponentFragment mounts a DIComponent whose render function, ToolPageLoader, reads I18n and
 * the ResourceEdit right from the share store, builds the lower two columns as adaptive fragments
 * and places all three in a MudStack. Selection lives in store values under the keys
 * SelectedClass1, SelectedClass2 and SelectedClass3: a row click writes its key inside an adaptive
 * transaction, and the highlight and column closures bound to that key re-run. Every render
 * fragment takes a starting sequence number and returns the next free one, so fragments can be
 * chained without reusing numbers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Fun.Blazor;
using Fun.Blazor.I18n;
using MudBlazor;
using LanriNor.Share;
using LanriNor.Share.Tool;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Client.Components.ToolType;
using static LanriNor.Client.Share.ListView;

namespace RenderFragments;

internal static partial class ToolClassViews
{
  /// <summary>
  /// Produces the level-1 list by handing the entries and a set of per-row callbacks to Build. Row
  /// labels come from Class1Renderer and highlighting from Class1IsSelected. Edit buttons come from
  /// Class1ButtonsRenderer and appear only when hasRights is true. A row click travels through
  /// Class1SelectAdapter and SelectClass1Handler into the store value SelectedClass1. An empty
  /// toolClass1s gives an empty array, which is still passed to Build.
  /// </summary>
  internal static NodeRenderFragment CreateClass1ListView(IComponentHook hook, I18n i18n, bool hasRights, FSharpList<ClassGroups1Cuo> toolClass1s)
  {
    // Build takes an ICollection, so the immutable F# list is copied into an array. The cast in
    // the Build call relies on arrays implementing ICollection<T>.
    ClassGroups1Cuo[] c = SeqModule.ToArray(toolClass1s);

    // Stateless and shared; for each row it yields a fragment that writes the row's Name as text.
    ToolClassViews.Class1Renderer e = ToolClassViews.Class1Renderer.Instance;
    // Each row's highlight is an adaptive bool bound to SelectedClass1. It therefore updates when
    // the selection moves, without this method running again.
    FSharpOption<FSharpFunc<ClassGroups1Cuo, IAdaptiveValue<bool>>> f =
      FSharpOption<FSharpFunc<ClassGroups1Cuo, IAdaptiveValue<bool>>>.Some(
        new ToolClassViews.Class1IsSelected(hook)
      );
    // hasRights is copied into the renderer here. A change of rights is not seen by these buttons
    // until CreateClass1ListView runs again.
    FSharpOption<FSharpFunc<ClassGroups1Cuo, NodeRenderFragment>> h =
      FSharpOption<FSharpFunc<ClassGroups1Cuo, NodeRenderFragment>>.Some(
        new ToolClassViews.Class1ButtonsRenderer(hook, hasRights)
      );
    // Wrapped in Some, so Build gets a renderer for this slot. The level-3 list passes null (None)
    // in the matching position.
    FSharpOption<FSharpFunc<ClassGroups1Cuo, NodeRenderFragment>> i =
      FSharpOption<FSharpFunc<ClassGroups1Cuo, NodeRenderFragment>>.Some(
        ToolClassViews.EmptyNodeRenderer.Instance
      );
    // Passes ToolTypeLevel.Level1 to hji. The level-2 and level-3 lists pass NewLevel2 and
    // NewLevel3 with the parent's Number in the same position.
    FSharpOption<NodeRenderFragment> k =
      FSharpOption<NodeRenderFragment>.Some(
        hji(hook, i18n, hasRights, ToolTypeLevel.Level1)
      );
    // Only the level-1 list fills this slot. It binds LoadingStateMapper over ToolTypesHook,
    // called with null as its second argument, and adapt.Run turns the adaptive fragment into a
    // NodeRenderFragment that follows the hook's loading state.
    FSharpOption<NodeRenderFragment> l =
      FSharpOption<NodeRenderFragment>.Some(
        Fun.Blazor.DslAdaptive.adapt.Run(
          AValModule.bind(
            ToolClassViews.LoadingStateMapper.Instance,
            LanriNor.Client.Components.Hooks_AppBasic.ToolTypesHook(hook, null)
          )
        )
      );

    // Holds the handler that writes a new level-1 selection. It is assigned after the store value
    // it writes to has been obtained.
    FSharpFunc<
      FSharpOption<ClassGroups1Cuo>,
      Microsoft.FSharp.Core.Unit> a;

    // The initial value null is F# None, so nothing is selected until a row is clicked.
    // Class1IsSelected and Class2ListSelector read the same key. Renaming it in only one place
    // would leave highlighting and the level-2 column out of step with clicks.
    ChangeableValue<FSharpOption<ClassGroups1Cuo>> b =
      ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal(
        "SelectedClass1",
        (FSharpOption<ClassGroups1Cuo>)null
      );
    // SelectClass1Handler takes an option, but Class1SelectAdapter always wraps the clicked row in
    // Some. Clicks through this path therefore set a selection and never clear it.
    a =
      new ToolClassViews.SelectClass1Handler(b);

    // Arguments are positional: array, label renderer, a null slot, highlight, buttons, extra
    // renderer, hji fragment, loading fragment, click callback and a final null slot. The level-2
    // and level-3 calls use the same order. The buttons and extra-renderer arguments have the same
    // type, so swapping them would still compile.
    NodeRenderFragment result =
      Build<ClassGroups1Cuo>(
        (System.Collections.Generic.ICollection<ClassGroups1Cuo>)c,
        e,
        null,
        f,
        h,
        i,
        k,
        l,
        Microsoft.FSharp.Core.FSharpOption<FSharpFunc<ClassGroups1Cuo, Microsoft.FSharp.Core.Unit>>.Some(
          new ToolClassViews.Class1SelectAdapter(a)
        ),
        null
      );
    return result;
  }

  /// <summary>
  /// Wraps any node fragment in the styled div written by ScrollContainerFragment.
  /// ToolClassStackFragment applies this to each of its three columns.
  /// </summary>
  internal static NodeRenderFragment WrapInScrollContainer(NodeRenderFragment item)
  {
    return new NodeRenderFragment(new ToolClassViews.ScrollContainerFragment(item).Invoke);
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class KeyedFragment
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public string Key;
    public KeyedFragment(
      string k
    )
    {
      this.Key = k;
    }

    /// <summary>
    /// SetKey adds no attribute frame and takes no sequence number. The incoming index is returned
    /// unchanged, so the next fragment in a chain starts at the same number.
    /// </summary>
    internal int Invoke(
      IComponent comp,
      RenderTreeBuilder builder,
      int index)
    {
      builder.SetKey(Key);
      return index;
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class ContentFragment
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public object Content;
    public ContentFragment(object x) { this.Content = x; }
    /// <summary>
    /// Uses exactly one sequence number: for index 3 it writes the content at 3 and returns 4.
    /// </summary>
    internal int Invoke(IComponent _arg7, RenderTreeBuilder builder, int index)
    {
      builder.AddContent(index, Content);
      return index + 1;
    }
  }

  [Serializable]
  internal sealed class ReloadClass1Hook :
    FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
  {
    public IComponentHook hook;

    [DebuggerNonUserCode]
    internal ReloadClass1Hook(IComponentHook hook) { this.hook = hook; }

    public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit _arg1)
    {
      ChangeableValue<Fun.Result.LoadingState<FSharpList<ClassGroups1Cuo>>> a =
        LanriNor.Client.Components.Hooks_AppBasic.ToolTypesHook(
          hook,
          FSharpOption<bool>.Some(true)
        );
      return null;
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal static class SmallIconFragment
  {
    /// <summary>
    /// Sequence layout: component at index, Size at index+1, Icon at index+2, and the return is
    /// index+3. For index 10 that is component 10, Size 11, Icon 12, and it returns 13.
    /// </summary>
    internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      builder.OpenComponent<MudIcon>(index);
      int _var0;
      int i_1 = index + 1;
      builder.AddAttribute(i_1, "Size", MudBlazor.Size.Small);
      int x_ = i_1 + 1;
      builder.AddAttribute(x_, "Icon", "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M12 2l-5.5 9h11L12 2zm0 3.84L13.93 9h-3.87L12 5.84zM17.5 13c-2.49 0-4.5 2.01-4.5 4.5s2.01 4.5 4.5 4.5 4.5-2.01 4.5-4.5-2.01-4.5-4.5-4.5zm0 7c-1.38 0-2.5-1.12-2.5-2.5s1.12-2.5 2.5-2.5 2.5 1.12 2.5 2.5-1.12 2.5-2.5 2.5zM3 21.5h8v-8H3v8zm2-6h4v4H5v-4z\"/>");
      _var0 = x_ + 1;
      builder.CloseComponent();
      return _var0;
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed partial class NodeListFragment
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerable<NodeRenderFragment> nodes;
    public NodeListFragment(IEnumerable<NodeRenderFragment> nodes) { this.nodes = nodes; }
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class Class1NameFragment
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public object Label;
    public Class1NameFragment(object x) { this.Label = x; }
    /// <summary>
    /// Writes the label as a single content frame and returns index+1, so a label always takes
    /// exactly one sequence number.
    /// </summary>
    internal int Invoke(IComponent _arg7, RenderTreeBuilder builder, int index)
    {
      builder.AddContent(index, Label);
      return index + 1;
    }
  }

  [Serializable]
  internal sealed class Class1Renderer :
    FSharpFunc<ClassGroups1Cuo, NodeRenderFragment>
  {
    [DebuggerNonUserCode]
    internal Class1Renderer() { }

    public override NodeRenderFragment Invoke(ClassGroups1Cuo x)
    {
      string a = x.Name;
      return new NodeRenderFragment(new ToolClassViews.Class1NameFragment(a).Invoke);
    }

    internal static readonly ToolClassViews.Class1Renderer Instance = new ToolClassViews.Class1Renderer();
  }

  [Serializable]
  internal sealed class Class1MatchPredicate :
    FSharpFunc<FSharpOption<ClassGroups1Cuo>, IAdaptiveValue<bool>>
  {
    public ClassGroups1Cuo item;

    [DebuggerNonUserCode]
    internal Class1MatchPredicate(ClassGroups1Cuo item)
    {
      this.item = item;
    }

    /// <summary>
    /// None gives constant false. Some with Number 7, checked against a row with Number 7, gives
    /// constant true. Constants suffice because the enclosing bind re-invokes this whenever the
    /// selection changes.
    /// </summary>
    public override IAdaptiveValue<bool> Invoke(FSharpOption<ClassGroups1Cuo> _arg1)
    {
      // A null option is F# None, meaning no level-1 entry is selected.
      if (_arg1 != null)
      {
        FSharpOption<ClassGroups1Cuo> a = _arg1;
        ClassGroups1Cuo b = a.Value;
        return AValModule.constant(b.Number == item.Number);
      }
      else
        return AValModule.constant(false);
    }
  }

  [Serializable]
  internal sealed class Class1IsSelected :
    FSharpFunc<ClassGroups1Cuo, IAdaptiveValue<bool>>
  {
    public IComponentHook hook;

    [DebuggerNonUserCode]
    internal Class1IsSelected(IComponentHook hook) { this.hook = hook; }

    /// <summary>
    /// Binds Class1MatchPredicate to the store value SelectedClass1. Each selection change replaces
    /// the constant the predicate returned for this row.
    /// </summary>
    public override IAdaptiveValue<bool> Invoke(ClassGroups1Cuo item)
    {
      return
        AValModule.bind(
          new ToolClassViews.Class1MatchPredicate(item),
          ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal(
            "SelectedClass1",
            (FSharpOption<ClassGroups1Cuo>)null
          )
        );
    }
  }

  [Serializable]
  internal sealed class ReloadClass1Button :
    FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
  {
    public IComponentHook hook;

    [DebuggerNonUserCode]
    internal ReloadClass1Button(IComponentHook hook) { this.hook = hook; }

    public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit _arg2)
    {
      ChangeableValue<Fun.Result.LoadingState<FSharpList<ClassGroups1Cuo>>> a =
        LanriNor.Client.Components.Hooks_AppBasic.ToolTypesHook(
          hook,
          FSharpOption<bool>.Some(true)
        );
      return null;
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed partial class Class1ButtonNodes
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerable<NodeRenderFragment> nodes;
    public Class1ButtonNodes(IEnumerable<NodeRenderFragment> nodes) { this.nodes = nodes; }
  }

  [Serializable]
  internal sealed class Class1ButtonsRenderer :
    FSharpFunc<ClassGroups1Cuo, NodeRenderFragment>
  {
    public IComponentHook hook;

    public bool hasRights;
    [DebuggerNonUserCode]
    internal Class1ButtonsRenderer(IComponentHook hook,
      bool hasRights)
    {
      this.hook = hook;
      this.hasRights = hasRights;
    }

    /// <summary>
    /// With hasRights false the collector stays empty, so the row gets no buttons. With true it
    /// gets one ToolTypeEditor.Btn. The Btn carries the row's Number and Name,
    /// ToolTypeLevel.Level1, the reload callback, small size, the icon path and inherited colour;
    /// the null arguments leave the other options unset.
    /// </summary>
    public override NodeRenderFragment Invoke(ClassGroups1Cuo item)
    {
      IEnumerable<NodeRenderFragment> a;
      Microsoft.FSharp.Core.CompilerServices.ArrayCollector<NodeRenderFragment> b, c;
      // ArrayCollector is a struct. Copying its default value into b gives an empty collector, and
      // Add and Close both act on b.
      c = default(Microsoft.FSharp.Core.CompilerServices.ArrayCollector<NodeRenderFragment>);
      b = c;
      if (hasRights)
      {
        if (hasRights)
          b.Add(
            ToolTypeEditor.Btn(
              item.Number,
              item.Name,
              ToolTypeLevel.Level1,
              FSharpOption<
                FSharpFunc<Microsoft.FSharp.Core.Unit,
                  Microsoft.FSharp.Core.Unit>>.Some(
                    new ToolClassViews.ReloadClass1Button(hook)
                  ),
              FSharpOption<MudBlazor.Size>.Some(
                MudBlazor.Size.Small
              ),
              FSharpOption<string>.Some(
                "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M14.06 9.02l.92.92L5.92 19H5v-.92l9.06-9.06M17.66 3c-.25 0-.51.1-.7.29l-1.83 1.83 3.75 3.75 1.83-1.83c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.2-.2-.45-.29-.71-.29zm-3.6 3.19L3 17.25V21h3.75L17.81 9.94l-3.75-3.75z\"/>"
              ),
              null,
              FSharpOption<MudBlazor.Color>.Some(
                MudBlazor.Color.Inherit
              ),
              null,
              null
            )
          );
      }
      // Close yields the collected fragments, either none or the single button, as the nodes of
      // Class1ButtonNodes.
      a = b.Close();
      return new NodeRenderFragment(new ToolClassViews.Class1ButtonNodes(a).Invoke);
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal static class ChevronRightIconFragment
  {
    /// <summary>
    /// Sequence layout: component at index, then Icon, Color and Size. For index 4 it writes 4, 5,
    /// 6, 7 and returns 8.
    /// </summary>
    internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      builder.OpenComponent<MudIcon>(index);
      int _var0;
      int i_1 = index + 1;
      builder.AddAttribute(
        i_1,
        "Icon",
        "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M8.59 16.59L13.17 12 8.59 7.41 10 6l6 6-6 6-1.41-1.41z\"/>"
      );
      int i_2;
      int i_3 = i_1 + 1;
      builder.AddAttribute(i_3, "Color", MudBlazor.Color.Inherit);
      i_2 = i_3 + 1;
      builder.AddAttribute(i_2, "Size", MudBlazor.Size.Small);
      _var0 = i_2 + 1;
      builder.CloseComponent();
      return _var0;
    }
  }

  [Serializable]
  internal sealed partial class EmptyNodeRenderer :
    FSharpFunc<ClassGroups1Cuo, NodeRenderFragment>
  {
    [DebuggerNonUserCode]
    internal EmptyNodeRenderer() { }

    internal static readonly ToolClassViews.EmptyNodeRenderer Instance = new ToolClassViews.EmptyNodeRenderer();
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal static class NoOpFragment
  {
    /// <summary>
    /// Returns i unchanged. In a chain it adds no frames and shifts no sequence numbers.
    /// </summary>
    internal static int Invoke(IComponent _arg2, RenderTreeBuilder _arg1, int i)
    {
      return i;
    }
  }

  [Serializable]
  internal sealed partial class LoadingStateMapper :
    FSharpFunc<Fun.Result.LoadingState<FSharpList<ClassGroups1Cuo>>, IAdaptiveValue<NodeRenderFragment>>
  {
    [DebuggerNonUserCode]
    internal LoadingStateMapper()
    { }

    internal static readonly
      ToolClassViews.LoadingStateMapper Instance = new ToolClassViews.LoadingStateMapper();
  }

  [Serializable]
  internal sealed class AssignClass1Action :
    FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public ChangeableValue<FSharpOption<ClassGroups1Cuo>> objectArg;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<ClassGroups1Cuo> NewValue;
    [DebuggerNonUserCode]
    internal AssignClass1Action(
      ChangeableValue<FSharpOption<ClassGroups1Cuo>> objectArg,
      FSharpOption<ClassGroups1Cuo> fn)
    {
      this.objectArg = objectArg;
      this.NewValue = fn;
    }

    /// <summary>
    /// Performs the assignment. It runs inside TransactionModule.transact from SelectClass1Handler,
    /// because FSharp.Data.Adaptive requires changeable values to be set within a transaction.
    /// </summary>
    public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
    {
      objectArg.Value = NewValue;
      return null;
    }
  }

  [Serializable]
  internal sealed class SelectClass1Handler :
    FSharpFunc<FSharpOption<ClassGroups1Cuo>, Microsoft.FSharp.Core.Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public ChangeableValue<FSharpOption<ClassGroups1Cuo>> objectArg;
    [DebuggerNonUserCode]
    internal SelectClass1Handler(
      ChangeableValue<FSharpOption<ClassGroups1Cuo>> objectArg)
    {
      this.objectArg = objectArg;
    }

    /// <summary>
    /// Runs the assignment in a transaction. When the transaction ends, values depending on
    /// SelectedClass1 are marked out of date and re-evaluated, which includes the row highlights
    /// and the level-2 column.
    /// </summary>
    public override Microsoft.FSharp.Core.Unit Invoke(FSharpOption<ClassGroups1Cuo> fn)
    {
      return
        TransactionModule.transact(new ToolClassViews.AssignClass1Action(objectArg, fn));
    }
  }

  [Serializable]
  internal sealed class Class1SelectAdapter :
    FSharpFunc<ClassGroups1Cuo, Microsoft.FSharp.Core.Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpOption<ClassGroups1Cuo>, Microsoft.FSharp.Core.Unit> func2;
    [DebuggerNonUserCode]
    internal Class1SelectAdapter(
      FSharpFunc<FSharpOption<ClassGroups1Cuo>, Microsoft.FSharp.Core.Unit> func2)
    {
      this.func2 = func2;
    }

    /// <summary>
    /// Wraps the clicked entry in Some. Clicking the entry with Number 7 stores Some of that entry
    /// in SelectedClass1.
    /// </summary>
    public override Microsoft.FSharp.Core.Unit Invoke(ClassGroups1Cuo x)
    {
      return func2.Invoke(FSharpOption<ClassGroups1Cuo>.Some(x));
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class Class2NameFragment
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public object Label;
    public Class2NameFragment(object x) { this.Label = x; }
    /// <summary>
    /// Takes one sequence number: for index 0 it writes the label at 0 and returns 1.
    /// </summary>
    internal int Invoke(IComponent _arg7, RenderTreeBuilder builder, int index)
    {
      builder.AddContent(index, Label);
      return index + 1;
    }
  }

  [Serializable]
  internal sealed class Class2Renderer :
    FSharpFunc<ClassGroups2Cuo, NodeRenderFragment>
  {
    [DebuggerNonUserCode]
    internal Class2Renderer() { }

    public override NodeRenderFragment Invoke(ClassGroups2Cuo x)
    {
      string a = x.Name;
      return new NodeRenderFragment(new ToolClassViews.Class2NameFragment(a).Invoke);
    }

    internal static readonly ToolClassViews.Class2Renderer Instance = new ToolClassViews.Class2Renderer();
  }

  [Serializable]
  internal sealed class Class2MatchPredicate :
    FSharpFunc<FSharpOption<ClassGroups2Cuo>, IAdaptiveValue<bool>>
  {
    public ClassGroups2Cuo item;

    [DebuggerNonUserCode]
    internal Class2MatchPredicate(ClassGroups2Cuo item)
    {
      this.item = item;
    }

    /// <summary>
    /// None gives false. Some gives true only when both Numbers are equal; for example, 12 against
    /// 12 is true and 12 against 13 is false.
    /// </summary>
    public override IAdaptiveValue<bool> Invoke(FSharpOption<ClassGroups2Cuo> _arg7)
    {
      if (_arg7 != null)
      {
        FSharpOption<ClassGroups2Cuo> a = _arg7;
        ClassGroups2Cuo b = a.Value;
        return AValModule.constant(b.Number == item.Number);
      }
      else
        return AValModule.constant(false);
    }
  }

  [Serializable]
  internal sealed class Class2IsSelected :
    FSharpFunc<ClassGroups2Cuo, IAdaptiveValue<bool>>
  {
    public IComponentHook hook;

    [DebuggerNonUserCode]
    internal Class2IsSelected(IComponentHook hook) { this.hook = hook; }

    /// <summary>
    /// Re-evaluates through Class2MatchPredicate each time SelectedClass2 changes.
    /// </summary>
    public override IAdaptiveValue<bool> Invoke(ClassGroups2Cuo item)
    {
      return
        AValModule.bind(
          new ToolClassViews.Class2MatchPredicate(item),
          ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal(
            "SelectedClass2",
            (FSharpOption<ClassGroups2Cuo>)null
          )
        );
    }
  }

  [Serializable]
  internal sealed class ReloadClass2Button :
    FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
  {
    public IComponentHook hook;

    [DebuggerNonUserCode]
    internal ReloadClass2Button(IComponentHook hook) { this.hook = hook; }

    public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit _arg4)
    {
      ChangeableValue<Fun.Result.LoadingState<FSharpList<ClassGroups1Cuo>>> a =
        LanriNor.Client.Components.Hooks_AppBasic.ToolTypesHook(
          hook,
          FSharpOption<bool>.Some(true)
        );
      return null;
    }

  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed partial class Class2ButtonNodes
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerable<NodeRenderFragment> nodes;
    public Class2ButtonNodes(IEnumerable<NodeRenderFragment> nodes) { this.nodes = nodes; }
  }

  [Serializable]
  internal sealed class Class2ButtonsRenderer :
    FSharpFunc<ClassGroups2Cuo, NodeRenderFragment>
  {
    public IComponentHook hook;

    public bool hasRights;

    /// <summary>
    /// The level-1 parent selected when this list was built. Invoke reads its Number only when
    /// hasRights is true.
    /// </summary>
    public ClassGroups1Cuo selectedClass1;
    [DebuggerNonUserCode]
    internal Class2ButtonsRenderer(
      IComponentHook hook,
      bool hasRights,
      ClassGroups1Cuo selectedClass1)
    {
      this.hook = hook;
      this.hasRights = hasRights;
      this.selectedClass1 = selectedClass1;
    }

    /// <summary>
    /// Same shape as the level-1 renderer, except the level is NewLevel2 of the parent's Number. A
    /// parent with Number 3 gives NewLevel2(3) for every subgroup row.
    /// </summary>
    public override NodeRenderFragment Invoke(ClassGroups2Cuo item)
    {
      IEnumerable<NodeRenderFragment> a;
      Microsoft.FSharp.Core.CompilerServices.ArrayCollector<NodeRenderFragment> b, c;
      c = default(Microsoft.FSharp.Core.CompilerServices.ArrayCollector<NodeRenderFragment>);
      b = c;
      if (hasRights)
      {
        if (hasRights)
          b.Add(
            ToolTypeEditor.Btn(
              item.Number,
              item.Name,
              ToolTypeLevel.NewLevel2(selectedClass1.Number),
              FSharpOption<
                FSharpFunc<Microsoft.FSharp.Core.Unit,
                  Microsoft.FSharp.Core.Unit>>.Some(
                    new ToolClassViews.ReloadClass2Button(hook)
                  ),
              FSharpOption<MudBlazor.Size>.Some(
                MudBlazor.Size.Small
              ),
              FSharpOption<string>.Some(
                "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M14.06 9.02l.92.92L5.92 19H5v-.92l9.06-9.06M17.66 3c-.25 0-.51.1-.7.29l-1.83 1.83 3.75 3.75 1.83-1.83c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.2-.2-.45-.29-.71-.29zm-3.6 3.19L3 17.25V21h3.75L17.81 9.94l-3.75-3.75z\"/>"
              ),
              null,
              FSharpOption<MudBlazor.Color>.Some(
                MudBlazor.Color.Inherit
              ),
              null,
              null
            )
          );
      }
      // Zero buttons without rights and one with them; the sequence becomes the nodes of
      // Class2ButtonNodes.
      a = b.Close();
      return new NodeRenderFragment(new ToolClassViews.Class2ButtonNodes(a).Invoke);
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal static class ChevronRightIconCopyFragment
  {
    /// <summary>
    /// Uses four sequence numbers; for index 0 it returns 4.
    /// </summary>
    internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      builder.OpenComponent<MudIcon>(index);
      int _var0;
      int i_1 = index + 1;
      builder.AddAttribute(
        i_1,
        "Icon",
        "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M8.59 16.59L13.17 12 8.59 7.41 10 6l6 6-6 6-1.41-1.41z\"/>"
      );
      int i_2;
      int i_3 = i_1 + 1;
      builder.AddAttribute(i_3, "Color", MudBlazor.Color.Inherit);
      i_2 = i_3 + 1;
      builder.AddAttribute(i_2, "Size", MudBlazor.Size.Small);
      _var0 = i_2 + 1;
      builder.CloseComponent();
      return _var0;
    }
  }

  [Serializable]
  internal sealed partial class EmptyClass2Renderer :
    FSharpFunc<ClassGroups2Cuo, NodeRenderFragment>
  {
    [DebuggerNonUserCode]
    internal EmptyClass2Renderer() { }

    internal static readonly ToolClassViews.EmptyClass2Renderer Instance = new ToolClassViews.EmptyClass2Renderer();

  }

  [Serializable]
  internal sealed class AssignClass2Action :
    FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public ChangeableValue<FSharpOption<ClassGroups2Cuo>> objectArg;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<ClassGroups2Cuo> NewValue;
    [DebuggerNonUserCode]
    internal AssignClass2Action(
      ChangeableValue<FSharpOption<ClassGroups2Cuo>> objectArg,
      FSharpOption<ClassGroups2Cuo> fn)
    {
      this.objectArg = objectArg;
      this.NewValue = fn;
    }

    /// <summary>
    /// Runs inside transact from SelectClass2Handler, which FSharp.Data.Adaptive requires for
    /// setting a changeable value.
    /// </summary>
    public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
    {
      objectArg.Value = NewValue;
      return null;
    }
  }

  [Serializable]
  internal sealed class SelectClass2Handler :
    FSharpFunc<FSharpOption<ClassGroups2Cuo>, Microsoft.FSharp.Core.Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public ChangeableValue<FSharpOption<ClassGroups2Cuo>> objectArg;
    [DebuggerNonUserCode]
    internal SelectClass2Handler(
      ChangeableValue<FSharpOption<ClassGroups2Cuo>> objectArg)
    {
      this.objectArg = objectArg;
    }

    /// <summary>
    /// Runs the assignment in a transaction. The level-2 highlights and the level-3 column, which
    /// read SelectedClass2, re-evaluate afterwards.
    /// </summary>
    public override Microsoft.FSharp.Core.Unit Invoke(FSharpOption<ClassGroups2Cuo> fn)
    {
      return
        TransactionModule.transact(new ToolClassViews.AssignClass2Action(objectArg, fn));
    }
  }

  [Serializable]
  internal sealed class Class2SelectAdapter :
    FSharpFunc<ClassGroups2Cuo, Microsoft.FSharp.Core.Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpOption<ClassGroups2Cuo>, Microsoft.FSharp.Core.Unit> func2;
    [DebuggerNonUserCode]
    internal Class2SelectAdapter(
      FSharpFunc<FSharpOption<ClassGroups2Cuo>, Microsoft.FSharp.Core.Unit> func2)
    {
      this.func2 = func2;
    }

    public override Microsoft.FSharp.Core.Unit Invoke(ClassGroups2Cuo x)
    {
      return func2.Invoke(FSharpOption<ClassGroups2Cuo>.Some(x));
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed partial class Class2NodeList
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerable<NodeRenderFragment> nodes;
    public Class2NodeList(IEnumerable<NodeRenderFragment> nodes) { this.nodes = nodes; }
  }

  [Serializable]
  internal sealed class Class1SelectedListRenderer :
    FSharpFunc<FSharpOption<ClassGroups1Cuo>, IAdaptiveValue<NodeRenderFragment>>
  {
    public IComponentHook hook;

    public I18n i18n;

    public bool hasRights;

    public FSharpList<ClassGroups2Cuo> class2s;
    [DebuggerNonUserCode]
    internal Class1SelectedListRenderer(
      IComponentHook hook,
      I18n i18n,
      bool hasRights,
      FSharpList<ClassGroups2Cuo> class2s)
    {
      this.hook = hook;
      this.i18n = i18n;
      this.hasRights = hasRights;
      this.class2s = class2s;
    }

    /// <summary>
    /// With no selection the collector stays empty, so the column holds no list at all. With a
    /// selection it makes one Build call over class2s. The result is a constant because
    /// re-evaluation comes from the surrounding bind on SelectedClass1.
    /// </summary>
    public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<ClassGroups1Cuo> selectedClass1)
    {
      IEnumerable<NodeRenderFragment> a;
      Microsoft.FSharp.Core.CompilerServices.ArrayCollector<NodeRenderFragment> b, c;
      c = default(Microsoft.FSharp.Core.CompilerServices.ArrayCollector<NodeRenderFragment>);
      b = c;
      // A null option is None: no level-1 entry is selected, so nothing is added.
      if (selectedClass1 != null)
      {
        FSharpOption<ClassGroups1Cuo> d = selectedClass1;
        ClassGroups1Cuo e = d.Value;
        // The subgroup list is used as the enclosing Class2ListSelector received it. The parent e
        // is used for the editor level and the hji fragment.
        ClassGroups2Cuo[] k = SeqModule.ToArray(class2s);

        ToolClassViews.Class2Renderer l = ToolClassViews.Class2Renderer.Instance;
        FSharpOption<FSharpFunc<ClassGroups2Cuo, IAdaptiveValue<bool>>> p =
          FSharpOption<FSharpFunc<ClassGroups2Cuo, IAdaptiveValue<bool>>>.Some(
            new ToolClassViews.Class2IsSelected(hook)
          );
        // The selected group e is captured so that edit buttons on subgroups open the editor at
        // Level2 under e.Number. If the selection changes, this binding re-runs and a new renderer
        // captures the new parent.
        FSharpOption<FSharpFunc<ClassGroups2Cuo, NodeRenderFragment>> q =
          FSharpOption<FSharpFunc<ClassGroups2Cuo, NodeRenderFragment>>.Some(
            new ToolClassViews.Class2ButtonsRenderer(hook, hasRights, e)
          );
        FSharpOption<FSharpFunc<ClassGroups2Cuo, NodeRenderFragment>> r =
          FSharpOption<FSharpFunc<ClassGroups2Cuo, NodeRenderFragment>>.Some(
            ToolClassViews.EmptyClass2Renderer.Instance
          );
        // hji receives NewLevel2 with the parent's Number; a parent with Number 3 gives
        // NewLevel2(3).
        FSharpOption<NodeRenderFragment> s =
          FSharpOption<NodeRenderFragment>.Some(
            ToolClassViews.hji(
              hook,
              i18n,
              hasRights,
              ToolTypeLevel.NewLevel2(e.Number)
            )
          );

        FSharpFunc<
          FSharpOption<ClassGroups2Cuo>,
          Microsoft.FSharp.Core.Unit> h;
        // Class2IsSelected and Class3ListSelector read this same key. A click in this list
        // therefore updates the level-2 highlights and the level-3 column.
        ChangeableValue<FSharpOption<ClassGroups2Cuo>> i =
          ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal(
            "SelectedClass2",
            (FSharpOption<ClassGroups2Cuo>)null
          );
        h =
          new ToolClassViews.SelectClass2Handler(i);

        // Same argument order as the level-1 call, but the eighth argument is null (None), where
        // level 1 passes its loading fragment.
        NodeRenderFragment result =
          Build<ClassGroups2Cuo>(
            (System.Collections.Generic.ICollection<ClassGroups2Cuo>)k,
            l,
            null,
            p,
            q,
            r,
            s,
            null,
            Microsoft.FSharp.Core.FSharpOption<FSharpFunc<ClassGroups2Cuo, Microsoft.FSharp.Core.Unit>>.Some(
              new ToolClassViews.Class2SelectAdapter(h)
            ),
            null
          );
        // At most one fragment is added per invocation, so Close yields zero or one element.
        b.Add(result);
      }
      a = b.Close();
      return
        AValModule.constant(
          new NodeRenderFragment(new ToolClassViews.Class2NodeList(a).Invoke)
        );
    }
  }

  [Serializable]
  internal sealed class Class2ListSelector :
    FSharpFunc<FSharpList<ClassGroups2Cuo>, IAdaptiveValue<NodeRenderFragment>>
  {
    public IComponentHook hook;

    public I18n i18n;

    public bool hasRights;
    [DebuggerNonUserCode]
    internal Class2ListSelector(IComponentHook hook,
      I18n i18n,
      bool hasRights
    )
    {
      this.hook = hook;
      this.i18n = i18n;
      this.hasRights = hasRights;
    }

    /// <summary>
    /// Because of the nested binds, the level-2 column is rebuilt when either the subgroup list or
    /// the level-1 selection changes.
    /// </summary>
    public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<ClassGroups2Cuo> class2s)
    {
      return
        AValModule.bind(
          new ToolClassViews.Class1SelectedListRenderer(
            hook,
            i18n,
            hasRights,
            class2s
          ),
          ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal(
            "SelectedClass1",
            (FSharpOption<ClassGroups1Cuo>)null
          )
        );
    }
  }

  [Serializable]
  internal sealed class LoadingClass1Renderer :
    FSharpFunc<Fun.Result.LoadingState<FSharpList<ClassGroups1Cuo>>, IAdaptiveValue<NodeRenderFragment>>
  {
    public IComponentHook hook;

    public I18n i18n;

    public bool hasRights;
    [DebuggerNonUserCode]
    internal LoadingClass1Renderer(IComponentHook hook,
      I18n i18n,
      bool hasRights
    )
    {
      this.hook = hook;
      this.i18n = i18n;
      this.hasRights = hasRights;
    }

    /// <summary>
    /// Whatever the loading state, it binds Class2ListSelector over SelectedSubgroups. The outer
    /// bind makes this run again each time ToolTypesHook yields a new state.
    /// </summary>
    public override IAdaptiveValue<NodeRenderFragment> Invoke(Fun.Result.LoadingState<FSharpList<ClassGroups1Cuo>> _arg3)
    {
      return
        AValModule.bind(
          new ToolClassViews.Class2ListSelector(hook, i18n, hasRights),
          LanriNor.Client.Components.ToolType.Hooks.SelectedSubgroups(hook)
        );
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class Class3NameFragment
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public object Label;
    public Class3NameFragment(object x) { this.Label = x; }
    /// <summary>
    /// Takes one sequence number and returns index+1.
    /// </summary>
    internal int Invoke(IComponent _arg7, RenderTreeBuilder builder, int index)
    {
      builder.AddContent(index, Label);
      return index + 1;
    }
  }

  [Serializable]
  internal sealed class Class3Renderer :
    FSharpFunc<ClassGroups3Cuo, NodeRenderFragment>
  {
    [DebuggerNonUserCode]
    internal Class3Renderer() { }

    public override NodeRenderFragment Invoke(ClassGroups3Cuo x)
    {
      string a = x.Name;
      return new NodeRenderFragment(new ToolClassViews.Class3NameFragment(a).Invoke);
    }

    internal static readonly ToolClassViews.Class3Renderer Instance = new ToolClassViews.Class3Renderer();
  }

  [Serializable]
  internal sealed class Class3MatchPredicate :
    FSharpFunc<FSharpOption<ClassGroups3Cuo>, IAdaptiveValue<bool>>
  {
    public ClassGroups3Cuo item;

    [DebuggerNonUserCode]
    internal Class3MatchPredicate(ClassGroups3Cuo item)
    {
      this.item = item;
    }

    /// <summary>
    /// None gives false; Some gives true only for an equal Number.
    /// </summary>
    public override IAdaptiveValue<bool> Invoke(FSharpOption<ClassGroups3Cuo> _arg11)
    {
      if (_arg11 != null)
      {
        FSharpOption<ClassGroups3Cuo> a = _arg11;
        ClassGroups3Cuo b = a.Value;
        return AValModule.constant(b.Number == item.Number);
      }
      else
        return AValModule.constant(false);
    }
  }

  [Serializable]
  internal sealed class Class3IsSelected :
    FSharpFunc<ClassGroups3Cuo, IAdaptiveValue<bool>>
  {
    public IComponentHook hook;

    [DebuggerNonUserCode]
    internal Class3IsSelected(IComponentHook hook) { this.hook = hook; }

    /// <summary>
    /// Re-evaluates through Class3MatchPredicate whenever SelectedClass3 changes.
    /// </summary>
    public override IAdaptiveValue<bool> Invoke(ClassGroups3Cuo item)
    {
      return
        AValModule.bind(
          new ToolClassViews.Class3MatchPredicate(item),
          ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal(
            "SelectedClass3",
            (FSharpOption<ClassGroups3Cuo>)null
          )
        );
    }
  }

  [Serializable]
  internal sealed class ReloadClass3Button :
    FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
  {
    public IComponentHook hook;

    [DebuggerNonUserCode]
    internal ReloadClass3Button(IComponentHook hook) { this.hook = hook; }

    public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit _arg6)
    {
      ChangeableValue<Fun.Result.LoadingState<FSharpList<ClassGroups1Cuo>>> a =
        LanriNor.Client.Components.Hooks_AppBasic.ToolTypesHook(
          hook,
          FSharpOption<bool>.Some(true)
        );
      return null;
    }

  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed partial class Class3ButtonNodes
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerable<NodeRenderFragment> nodes;
    public Class3ButtonNodes(IEnumerable<NodeRenderFragment> nodes) { this.nodes = nodes; }
  }

  [Serializable]
  internal sealed class Class3ButtonsRenderer :
    FSharpFunc<ClassGroups3Cuo, NodeRenderFragment>
  {
    public IComponentHook hook;

    public bool hasRights;

    /// <summary>
    /// The level-2 parent selected when this list was built. Its Number is read only when hasRights
    /// is true.
    /// </summary>
    public ClassGroups2Cuo selectedClass2;
    [DebuggerNonUserCode]
    internal Class3ButtonsRenderer(
      IComponentHook hook,
      bool hasRights,
      ClassGroups2Cuo selectedClass2)
    {
      this.hook = hook;
      this.hasRights = hasRights;
      this.selectedClass2 = selectedClass2;
    }

    /// <summary>
    /// Like the level-2 renderer, but the level is NewLevel3 of the parent's Number. A level-2
    /// parent with Number 8 gives NewLevel3(8).
    /// </summary>
    public override NodeRenderFragment Invoke(ClassGroups3Cuo item)
    {
      IEnumerable<NodeRenderFragment> a;
      Microsoft.FSharp.Core.CompilerServices.ArrayCollector<NodeRenderFragment> b, c;
      c = default(Microsoft.FSharp.Core.CompilerServices.ArrayCollector<NodeRenderFragment>);
      b = c;
      if (hasRights)
      {
        if (hasRights)
          b.Add(
            ToolTypeEditor.Btn(
              item.Number,
              item.Name,
              ToolTypeLevel.NewLevel3(selectedClass2.Number),
              FSharpOption<
                FSharpFunc<Microsoft.FSharp.Core.Unit,
                  Microsoft.FSharp.Core.Unit>>.Some(
                    new ToolClassViews.ReloadClass3Button(hook)
                  ),
              FSharpOption<MudBlazor.Size>.Some(
                MudBlazor.Size.Small
              ),
              FSharpOption<string>.Some(
                "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M14.06 9.02l.92.92L5.92 19H5v-.92l9.06-9.06M17.66 3c-.25 0-.51.1-.7.29l-1.83 1.83 3.75 3.75 1.83-1.83c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.2-.2-.45-.29-.71-.29zm-3.6 3.19L3 17.25V21h3.75L17.81 9.94l-3.75-3.75z\"/>"
              ),
              null,
              FSharpOption<MudBlazor.Color>.Some(
                MudBlazor.Color.Inherit
              ),
              null,
              null
            )
          );
      }
      // Yields zero or one button as the nodes of Class3ButtonNodes.
      a = b.Close();
      return new NodeRenderFragment(new ToolClassViews.Class3ButtonNodes(a).Invoke);
    }
  }

  [Serializable]
  internal sealed class AssignClass3Action :
    FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public ChangeableValue<FSharpOption<ClassGroups3Cuo>> objectArg;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<ClassGroups3Cuo> NewValue;
    [DebuggerNonUserCode]
    internal AssignClass3Action(
      ChangeableValue<FSharpOption<ClassGroups3Cuo>> objectArg,
      FSharpOption<ClassGroups3Cuo> fn)
    {
      this.objectArg = objectArg;
      this.NewValue = fn;
    }

    /// <summary>
    /// Run through transact in SelectClass3Handler so that FSharp.Data.Adaptive accepts the change.
    /// </summary>
    public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
    {
      objectArg.Value = NewValue;
      return null;
    }
  }

  [Serializable]
  internal sealed class SelectClass3Handler :
    FSharpFunc<FSharpOption<ClassGroups3Cuo>, Microsoft.FSharp.Core.Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public ChangeableValue<FSharpOption<ClassGroups3Cuo>> objectArg;
    [DebuggerNonUserCode]
    internal SelectClass3Handler(
      ChangeableValue<FSharpOption<ClassGroups3Cuo>> objectArg)
    {
      this.objectArg = objectArg;
    }

    /// <summary>
    /// Runs the assignment in a transaction. Afterwards the level-3 row highlights re-evaluate
    /// through Class3IsSelected.
    /// </summary>
    public override Microsoft.FSharp.Core.Unit Invoke(FSharpOption<ClassGroups3Cuo> fn)
    {
      return
        TransactionModule.transact(new ToolClassViews.AssignClass3Action(objectArg, fn));
    }
  }

  [Serializable]
  internal sealed class Class3SelectAdapter :
    FSharpFunc<ClassGroups3Cuo, Microsoft.FSharp.Core.Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpOption<ClassGroups3Cuo>, Microsoft.FSharp.Core.Unit> func2;
    [DebuggerNonUserCode]
    internal Class3SelectAdapter(
      FSharpFunc<FSharpOption<ClassGroups3Cuo>, Microsoft.FSharp.Core.Unit> func2)
    {
      this.func2 = func2;
    }

    public override Microsoft.FSharp.Core.Unit Invoke(ClassGroups3Cuo x)
    {
      return func2.Invoke(FSharpOption<ClassGroups3Cuo>.Some(x));
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed partial class Class3ListNodes
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerable<NodeRenderFragment> nodes;
    public Class3ListNodes(IEnumerable<NodeRenderFragment> nodes) { this.nodes = nodes; }
  }

  [Serializable]
  internal sealed class Class2SelectedListRenderer :
    FSharpFunc<FSharpOption<ClassGroups2Cuo>, IAdaptiveValue<NodeRenderFragment>>
  {
    public IComponentHook hook;

    public I18n i18n;

    public bool hasRights;

    public FSharpList<ClassGroups3Cuo> class3s;
    [DebuggerNonUserCode]
    internal Class2SelectedListRenderer(
      IComponentHook hook,
      I18n i18n,
      bool hasRights,
      FSharpList<ClassGroups3Cuo> class3s)
    {
      this.hook = hook;
      this.i18n = i18n;
      this.hasRights = hasRights;
      this.class3s = class3s;
    }

    /// <summary>
    /// Follows the same pattern as the level-2 renderer. No level-2 selection gives an empty
    /// column; a selection gives one Build call over class3s, wrapped in a constant fragment.
    /// </summary>
    public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<ClassGroups2Cuo> selectedClass2)
    {
      IEnumerable<NodeRenderFragment> a;
      Microsoft.FSharp.Core.CompilerServices.ArrayCollector<NodeRenderFragment> b, c;
      c = default(Microsoft.FSharp.Core.CompilerServices.ArrayCollector<NodeRenderFragment>);
      b = c;
      // A null option is None: no level-2 entry is selected.
      if (selectedClass2 != null)
      {
        FSharpOption<ClassGroups2Cuo> d = selectedClass2;
        ClassGroups2Cuo e = d.Value;
        ClassGroups3Cuo[] k = SeqModule.ToArray(class3s);

        ToolClassViews.Class3Renderer l = ToolClassViews.Class3Renderer.Instance;
        FSharpOption<FSharpFunc<ClassGroups3Cuo, IAdaptiveValue<bool>>> p =
          FSharpOption<FSharpFunc<ClassGroups3Cuo, IAdaptiveValue<bool>>>.Some(
            new ToolClassViews.Class3IsSelected(hook)
          );
        FSharpOption<FSharpFunc<ClassGroups3Cuo, NodeRenderFragment>> q =
          FSharpOption<FSharpFunc<ClassGroups3Cuo, NodeRenderFragment>>.Some(
            new ToolClassViews.Class3ButtonsRenderer(hook, hasRights, e)
          );
        // hji receives NewLevel3 with the level-2 parent's Number.
        FSharpOption<NodeRenderFragment> r =
          FSharpOption<NodeRenderFragment>.Some(
            ToolClassViews.hji(
              hook,
              i18n,
              hasRights,
              ToolTypeLevel.NewLevel3(
                e.Number
              )
            )
          );

        FSharpFunc<
          FSharpOption<ClassGroups3Cuo>,
          Microsoft.FSharp.Core.Unit> h;
        // Uses the same key that Class3IsSelected reads, so clicks in this list move the level-3
        // highlight.
        ChangeableValue<FSharpOption<ClassGroups3Cuo>> i =
          ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal(
            "SelectedClass3",
            (FSharpOption<ClassGroups3Cuo>)null
          );
        h =
          new ToolClassViews.SelectClass3Handler(i);

        // Passes null (None) in the sixth position, where levels 1 and 2 pass a shared renderer,
        // and in the eighth position.
        NodeRenderFragment result =
          Build<ClassGroups3Cuo>(
            (System.Collections.Generic.ICollection<ClassGroups3Cuo>)k,
            l,
            null,
            p,
            q,
            null,
            r,
            null,
            Microsoft.FSharp.Core.FSharpOption<FSharpFunc<ClassGroups3Cuo, Microsoft.FSharp.Core.Unit>>.Some(
              new ToolClassViews.Class3SelectAdapter(h)
            ),
            null
          );
        // Adds at most one fragment, so the column holds zero or one list.
        b.Add(result);
      }
      a = b.Close();
      return
        AValModule.constant(
          new NodeRenderFragment(new ToolClassViews.Class3ListNodes(a).Invoke)
        );
    }
  }

  [Serializable]
  internal sealed class Class3ListSelector :
    FSharpFunc<FSharpList<ClassGroups3Cuo>, IAdaptiveValue<NodeRenderFragment>>
  {
    public IComponentHook hook;

    public I18n i18n;

    public bool hasRights;
    [DebuggerNonUserCode]
    internal Class3ListSelector(IComponentHook hook,
      I18n i18n,
      bool hasRights
    )
    {
      this.hook = hook;
      this.i18n = i18n;
      this.hasRights = hasRights;
    }

    /// <summary>
    /// The level-3 column is rebuilt when either the item list or the level-2 selection changes.
    /// </summary>
    public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<ClassGroups3Cuo> class3s)
    {
      return
        AValModule.bind(
          new ToolClassViews.Class2SelectedListRenderer(
            hook,
            i18n,
            hasRights,
            class3s
          ),
          ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal(
            "SelectedClass2",
            (FSharpOption<ClassGroups2Cuo>)null
          )
        );
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class ScrollContainerFragment
  {
    public NodeRenderFragment item;
    public ScrollContainerFragment(NodeRenderFragment item) { this.item = item; }
    /// <summary>
    /// Opens a div, adds one style attribute, renders the wrapped item and closes the div. The div
    /// takes index, the style takes index+1, and the item starts at index+2. The return value is
    /// whatever the item returns; for index 0 and an item using one number, that is 3.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      // The element name is read from Fun.Blazor's div builder rather than written as a literal.
      builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
      int _var0;
      int i_1 = index + 1;

      // The StringBuilder is borrowed from a pool. ToString runs before the finally block returns
      // it, since a returned builder can be handed to another caller.
      System.Text.StringBuilder p =
        Fun.Blazor.Utils.Internal.stringBuilderPool.Get();

      try
      {
        System.Text.StringBuilder f =
          p.Append("height")
            .Append(": ")
            .Append("100%")
            .Append("; ")
            .Append("display")
            .Append(": ")
            .Append("flex")
            .Append("; ")
            .Append("flex-direction")
            .Append(": ")
            .Append("column")
            .Append("; ")
            .Append("align-items")
            .Append(": ")
            .Append("stretch")
            .Append("; ")
            .Append("overflow")
            .Append(": ")
            .Append("hidden")
            .Append("; ")
            .Append("flex")
            .Append(": ")
            .Append(1)
            .Append("; ");
        // The finished style is: height 100%, display flex, flex-direction column, align-items
        // stretch, overflow hidden, flex 1, flex-grow 1, height initial, and the theme background
        // colour. Within one style attribute a later declaration of a property wins, so the
        // effective height is initial.
        builder.AddAttribute(i_1, "style",
          f
            .Append("flex-grow")
            .Append(": ")
            .Append(1)
            .Append("; ")
            .Append("height")
              .Append(": ")
              .Append("initial")
              .Append("; ")
              .Append("background-color")
                .Append(": ")
                .Append("var(--mud-palette-background)")
                .Append("; ")
                  .ToString()
        );
      }
      finally
      {
        // Returned to the pool in finally, so the builder goes back even if AddAttribute throws.
        Fun.Blazor.Utils.Internal.stringBuilderPool.Return(p);
      }
      // index+2, the first number after the style attribute, where the wrapped item starts.
      int x_1 = i_1 + 1;
      _var0 = item.Invoke(comp, builder, x_1);
      builder.CloseElement();
      return _var0;
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal static class ProgressBarFragment
  {
    /// <summary>
    /// Opens and closes the component without attributes, using one sequence number.
    /// </summary>
    internal static int Invoke(IComponent _arg2, RenderTreeBuilder builder, int index)
    {
      builder.OpenComponent<MudProgressLinear>(index);
      builder.CloseComponent();
      return index + 1;
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class RowAlignFragment
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Nullable<AlignItems> Align;
    public RowAlignFragment(Nullable<AlignItems> x) { this.Align = x; }
    /// <summary>
    /// Uses two sequence numbers: for index 1 it writes Row at 1 and AlignItems at 2, and returns
    /// 3.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      builder.AddAttribute(index, "Row", true);
      int x_1 = index + 1;
      builder.AddAttribute(x_1, "AlignItems", Align);
      return x_1 + 1;
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class JustifyFragment
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AttrRenderFragment render;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Nullable<Justify> Justify;
    internal JustifyFragment(AttrRenderFragment render,
      Nullable<Justify> x
    )
    {
      this.render = render;
      this.Justify = x;
    }

    /// <summary>
    /// Runs the inner fragment first and adds Justify at the number it returned. Attributes
    /// therefore appear in chain order, inner first.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      int _var0;
      _var0 = render.Invoke(comp, builder, index);
      builder.AddAttribute(_var0, "Justify", Justify);
      return _var0 + 1;
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class PositionedBoxFragment
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AttrRenderFragment render;
    internal PositionedBoxFragment(AttrRenderFragment render)
    {
      this.render = render;
    }
    /// <summary>
    /// Runs the inner chain, then adds the style at the next free number and returns one past it.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      int _var0;
      _var0 = render.Invoke(comp, builder, index);
      // Borrowed from the pool and returned in finally; ToString is taken before the return.
      System.Text.StringBuilder p =
        Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
      try
      {
        System.Text.StringBuilder f =
          p.Append("position")
            .Append(": ")
            .Append("relative")
            .Append("; ");
        builder.AddAttribute(_var0, "style",
          f
            .Append("max-height")
              .Append(": ")
              .Append(600)
              .Append("px; ")
                .ToString()
        );
      }
      finally
      {
        Fun.Blazor.Utils.Internal.stringBuilderPool.Return(p);
      }
      return _var0 + 1;
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed partial class NodeRenderList
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerable<NodeRenderFragment> renders;
    public NodeRenderList(IEnumerable<NodeRenderFragment> renders) { this.renders = renders; }
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class FragmentRunner
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment fragment;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<IComponent> comp;
    internal FragmentRunner(NodeRenderFragment fragment,
      FSharpOption<IComponent> comp
    )
    {
      this.fragment = fragment;
      this.comp = comp;
    }
    /// <summary>
    /// Blazor gives child content its own builder, so numbering restarts at 0. A None component
    /// becomes a null IComponent passed to the fragment.
    /// </summary>
    internal void Invoke(RenderTreeBuilder tb) {
      int _var0 =
        fragment.Invoke(
          Microsoft.FSharp.Core.Operators.DefaultArg(
            comp,
            (IComponent)null
          ),
          tb,
          0
        );
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class ToolClassStackFragment
  {
    public IComponentHook hook;

    public I18n i18n;

    public bool hasRights;

    public NodeRenderFragment list2;

    public NodeRenderFragment list3;

    public FSharpList<ClassGroups1Cuo> toolClass1s;
    internal ToolClassStackFragment(
      IComponentHook hook,
      I18n i18n,
      bool hasRights,
      NodeRenderFragment list2,
      NodeRenderFragment list3,
      FSharpList<ClassGroups1Cuo> toolClass1s
    )
    {
      this.hook = hook;
      this.i18n = i18n;
      this.hasRights = hasRights;
      this.list2 = list2;
      this.list3 = list3;
      this.toolClass1s = toolClass1s;
    }

    /// <summary>
    /// The level-1 list is created on each invocation from the captured toolClass1s. list2 and
    /// list3 are the fragments supplied at construction.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      builder.OpenComponent<MudStack>(index);
      int _var0;
      int i_1 = index + 1;
      AttrRenderFragment b, d, f;
      // The chain b, d, f writes, in order, Row and AlignItems from f, Justify from d, and the
      // style from b. For index 0 that gives MudStack 0, Row 1, AlignItems 2, Justify 3, style 4
      // and ChildContent 5, and the method returns 6.
      Nullable<AlignItems> x7 = AlignItems.Stretch;
      f =
        new AttrRenderFragment(
          new ToolClassViews.RowAlignFragment(
            x7
          ).Invoke
        );
      Nullable<Justify> x5 = Justify.SpaceBetween;
      d =
        new AttrRenderFragment(
          new ToolClassViews.JustifyFragment(
            f,
            x5
          ).Invoke
        );
      b =
        new AttrRenderFragment(
          new ToolClassViews.PositionedBoxFragment(
            d
          ).Invoke
        );
      // Array order is column order: level 1, then level 2, then level 3.
      NodeRenderFragment[] r =
        new NodeRenderFragment[] {
            ToolClassViews.WrapInScrollContainer(
              ToolClassViews.CreateClass1ListView(
                hook,
                i18n,
                hasRights,
                toolClass1s)
            ),
            ToolClassViews.WrapInScrollContainer(list2),
            ToolClassViews.WrapInScrollContainer(list3)
          };
      NodeRenderFragment l =
        new NodeRenderFragment(
          new ToolClassViews.NodeRenderList(r).Invoke
        );
      // x_3 is the first number after the last stack attribute, which is index+5 given the four
      // attributes above.
      int x_3 =
        b.Invoke(comp, builder, i_1);

      // MudStack's ChildContent must be a RenderFragment, so the node list is run through
      // FragmentRunner with the current component.
      builder.AddAttribute(
        x_3,
        "ChildContent",
        new RenderFragment(
          new ToolClassViews.FragmentRunner(
            l,
            FSharpOption<IComponent>.Some(comp)
          ).Invoke
        )
      );
      _var0 = x_3 + 1;
      builder.CloseComponent();
      return _var0;
    }
  }

  [Serializable]
  internal sealed partial class LoadingStackRenderer :
    FSharpFunc<Fun.Result.LoadingState<FSharpList<ClassGroups1Cuo>>, IAdaptiveValue<NodeRenderFragment>>
  {
    public IComponentHook hook;

    public I18n i18n;

    public bool hasRights;

    public NodeRenderFragment list2;

    public NodeRenderFragment list3;
    [DebuggerNonUserCode]
    internal LoadingStackRenderer(IComponentHook hook,
      I18n i18n,
      bool hasRights,
      NodeRenderFragment list2,
      NodeRenderFragment list3
    )
    {
      this.hook = hook;
      this.i18n = i18n;
      this.hasRights = hasRights;
      this.list2 = list2;
      this.list3 = list3;
    }
  }

  [Serializable]
  internal sealed class ToolPageLoader :
    FSharpFunc<Tuple<IComponentHook, Fun.Blazor.IShareStore>, System.Threading.Tasks.Task<NodeRenderFragment>>
  {
    [DebuggerNonUserCode]
    internal ToolPageLoader() { }

    /// <summary>
    /// Unpacks the hook and the store, reads I18n and the edit right, and builds the level-2 and
    /// level-3 fragments. It returns a completed task holding the page fragment bound to
    /// ToolTypesHook.
    /// </summary>
    public override System.Threading.Tasks.Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, Fun.Blazor.IShareStore> x)
    {
      IComponentHook item1 =
        x.Item1;
      Fun.Blazor.IShareStore item2 =
        x.Item2;
      // The current I18n is read once and passed to every renderer built in this call.
      I18n value =
        LanriNor.Client.Share.ShareStore.GetI18n(item2).Value;

        // With a single-element array, the check concerns ResourceEdit alone. The resulting bool
        // is fixed for this call and copied into every button renderer.
        bool hasRights =
          LanriNor.Client.Components.Stores.HasAnyRight(
          item2,
          new SystemRight[] { SystemRight.ResourceEdit }
        );
      // list2 re-runs when ToolTypesHook yields a new state, through LoadingClass1Renderer. Inside
      // that it also follows SelectedSubgroups and SelectedClass1.
      NodeRenderFragment list2 =
        Fun.Blazor.DslAdaptive.adapt.Run(
          AValModule.bind(
            new ToolClassViews.LoadingClass1Renderer(item1, value, hasRights),
            LanriNor.Client.Components.Hooks_AppBasic.ToolTypesHook(item1, null)
          )
        );
      // list3 follows SelectedItems and, through Class3ListSelector, SelectedClass2.
      NodeRenderFragment list3 =
        Fun.Blazor.DslAdaptive.adapt.Run(
          AValModule.bind(
            new ToolClassViews.Class3ListSelector(item1, value, hasRights),
            LanriNor.Client.Components.ToolType.Hooks.SelectedItems(item1)
          )
        );

      // Task.FromResult means nothing is awaited; the whole set of bindings is built synchronously
      // before the task is returned.
      return
        System.Threading.Tasks.Task.FromResult(
          Fun.Blazor.DslAdaptive.adapt.Run(
            AValModule.bind(
              new ToolClassViews.LoadingStackRenderer(item1, value, hasRights,
                list2,
                list3
              ),
              LanriNor.Client.Components.Hooks_AppBasic.ToolTypesHook(item1, null)
            )
          )
        );

    }

    internal static readonly ToolClassViews.ToolPageLoader Instance = new ToolClassViews.ToolPageLoader();
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal static class DIComponentFragment
  {
    /// <summary>
    /// Sequence layout: component at index; the key takes no number; RenderFn at index+1; IsStatic
    /// at index+2. The return is index+3.
    /// </summary>
    internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      builder.OpenComponent<Fun.Blazor.DIComponent<Tuple<IComponentHook, Fun.Blazor.IShareStore>>>(index);
      int _var0;
      int i_1 = index + 1;
      // A new Guid is generated on each invocation, so the key differs between renders. Blazor's
      // diff then does not match the component with the earlier one, so it creates a fresh
      // DIComponent and ToolPageLoader runs again.
      AttrRenderFragment d5 =
        new AttrRenderFragment(
          new ToolClassViews.KeyedFragment("DIComponent-" + Guid.NewGuid().ToString()).Invoke
        );
      int x_4 = d5.Invoke(comp, builder, i_1);
      builder.AddAttribute(x_4, "RenderFn", ToolClassViews.ToolPageLoader.Instance);
      int x_5 = x_4 + 1;
      builder.AddAttribute(x_5, "IsStatic", false);
      _var0 = x_5 + 1;
      builder.CloseComponent();
      return _var0;
    }
  }
}
