/*
 * Builds render fragments for a booking page in the Fun.Blazor style, where each fragment takes
 * the component, the render tree builder and the next sequence number, writes its frames and
 * returns the next free sequence number. Small closure classes wrap single steps such as opening a
 * MudAlert, setting a key or adding text. Combiner and mapper triples join two fragments in order,
 * and their adaptive forms rebuild the joined fragment whenever an adaptive input changes. Two
 * DIComponent fragments each pass a singleton RenderFn that returns a completed task holding the
 * page content. One shows localized merge settings; the other draws a flex column driven by the
 * shared Steps cell and the localization value. Command input goes through CommandStepHandler,
 * which resets the command step and forwards the text unless the share store's article-loading
 * flag is set, while FilterCommands supplies suggestion lists.
 */
namespace LanriNor.Client.Logistics.SmartBooker
{
  using System;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.Text;
  using Microsoft.FSharp.Core;
  using System.Threading.Tasks;
  using Microsoft.FSharp.Collections;
  using Microsoft.AspNetCore.Components;
  using Microsoft.AspNetCore.Components.Rendering;
  using Microsoft.AspNetCore.Components.Web;
  using FSharp.Data.Adaptive;
  using Fun.Blazor;
  using MudBlazor;
  using LanriNor.Client.Share;

  [AutoOpen]
  [CompilationMapping(SourceConstructFlags.Module)]
  public static partial class SmartBooker_Page2
  {
    /// <summary>
    /// Builds the suggestion list for a typed query. A null or empty query returns the full command
    /// list unchanged. Otherwise the raw query comes first, followed by whatever Utils.filterStr
    /// yields for it, so the user's own text is always offered as the top choice. For example,
    /// query "ab" gives "ab" and then the filterStr results for "ab" over the commands.
    /// </summary>
    internal static IEnumerable<string> FilterCommands(FSharpList<string> commands, string query)
    {
      // Null and empty queries both take the first choice, so neither one is passed to filterStr.
      FSharpChoice<Unit,string> arg = (!String.IsNullOrEmpty(query))?(FSharpChoice<Unit,string>.NewChoice2Of2(query)):(FSharpChoice<Unit,string>.NewChoice1Of2(null));
      if (arg.IsChoice1Of2)
        return commands;
      else
      {
        string str = ((FSharpChoice<Unit,string>.Choice2Of2)arg).Item;
        // The query is placed in a one-element list and appended before the filtered sequence, so
        // it appears even when filterStr finds nothing.
        return SeqModule.Append<string>(FSharpList<string>.Cons(str, FSharpList<string>.Empty), Utils.filterStr(str, commands));
      }

    }

    /// <summary>
    /// The getter only forwards the read to PageBodyFragment and does no work of its own.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static NodeRenderFragment transactionArticlesInfo
    {
      get { return d.l.Client.Logistics.SmartBooker.SmartBooker_Page2.PageBodyFragment; }
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static ComponentWithChildBuilder<DIComponent<IComponentHook>> HookComponentBuilder
    {
      get { return d.l.Client.Logistics.SmartBooker.SmartBooker_Page2.PageHookComponent; }
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    public static NodeRenderFragment page2
    {
      get { return d.l.Client.Logistics.SmartBooker.SmartBooker_Page2.PageFooterFragment; }
    }

    /// <summary>
    /// Also only forwards the read, here to PageShareComponent.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    internal static ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook,IShareStore>>> HookStoreComponentBuilder
    {
      get { return d.l.Client.Logistics.SmartBooker.SmartBooker_Page2.PageShareComponent; }
    }

    /// <summary>
    /// Attribute step that sets the Blazor diff key on the frame that was just opened.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class KeySetter
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // SetKey uses no sequence number, so the incoming index is returned unchanged for the next
        // step.
        builder.SetKey(this.Key);
        return index;
      }

      internal KeySetter(string key)
      {
        this.Key = key;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly string Key;
    }

    /// <summary>
    /// Attribute step that sets MudAlert's Severity parameter to Info and uses up one sequence
    /// number.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class SeverityAttribute
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Severity", Severity.Info);
        return index + 1;
      }
    }

    /// <summary>
    /// Adds a fixed string as a text frame at the given index and moves the index on by one.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TextContent
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.Content);
        return index + 1;
      }

      internal TextContent(string content)
      {
        this.Content = content;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly string Content;
    }

    /// <summary>
    /// Adapts a NodeRenderFragment to Blazor's RenderFragment delegate so it can be passed as
    /// ChildContent. The inner builder numbers its frames from 0 on its own.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FragmentRenderer
    {
      internal void Invoke(RenderTreeBuilder tb)
      {
        // The returned next index is dropped because a child content builder has no caller that
        // needs it.
        int num = this.fragment.Invoke(this.comp, tb, 0);
      }

      internal FragmentRenderer(NodeRenderFragment fragment, IComponent comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly NodeRenderFragment fragment;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly IComponent comp;
    }

    /// <summary>
    /// Renders a MudAlert whose parameters come from an attribute fragment and whose body is a node
    /// fragment. Example: at index 5 the alert opens at 5 and the attributes start at 6. If the
    /// attributes add only Severity they return 7, ChildContent goes at 7, and the method returns
    /// 8.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AlertWithContent
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudAlert>(index);
        // Attributes must be added after OpenComponent and before ChildContent, and they decide
        // where ChildContent's sequence number falls.
        int index2 = this.attributes.Invoke(comp, builder, index + 1);
        // The body fragment runs only when MudAlert renders its child content, not while this
        // frame is being built.
        builder.AddAttribute(index2, "ChildContent", new RenderFragment(new FragmentRenderer(this.fragment, comp).Invoke));
        builder.CloseComponent();
        return index2 + 1;
      }

      internal AlertWithContent(AttrRenderFragment attributes, NodeRenderFragment fragment)
      {
        this.attributes = attributes;
        this.fragment = fragment;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly AttrRenderFragment attributes;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly NodeRenderFragment fragment;
    }

    /// <summary>
    /// Renders render1 and then render2, passing render1's returned index to render2 so their
    /// sequence numbers never overlap.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SequencedFragments
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Evaluation order matters: render1 runs first, and its result becomes render2's starting
        // index.
        return render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
      }

      internal SequencedFragments(NodeRenderFragment render1, NodeRenderFragment render2)
      {
        this.render1 = render1;
        this.render2 = render2;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly NodeRenderFragment render1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly NodeRenderFragment render2;
    }

    /// <summary>
    /// Curried second half of the join: render1 is held, and each render2 supplied yields a new
    /// fragment that renders both in order.
    /// </summary>
    [Serializable]
    internal sealed class FragmentCombiner : FSharpFunc<NodeRenderFragment,NodeRenderFragment>
    {
      public override NodeRenderFragment Invoke(NodeRenderFragment render2)
      {
        return new NodeRenderFragment(new SequencedFragments(this.render1, render2).Invoke);
      }

      [DebuggerNonUserCode]
      internal FragmentCombiner(NodeRenderFragment render1)
      {
        this.render1 = render1;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly NodeRenderFragment render1;
    }

    /// <summary>
    /// Lifts the join into adaptive values: given render1, it maps over val2, so the joined
    /// fragment is rebuilt each time val2 changes.
    /// </summary>
    [Serializable]
    internal sealed class AdaptiveFragmentMapper : FSharpFunc<NodeRenderFragment,FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>
    {
      public override FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
      {
        // map keeps render1 fixed, and only val2's changes trigger a rebuild at this level.
        return FSharp.Data.Adaptive.AValModule.map<NodeRenderFragment,NodeRenderFragment>(new FragmentCombiner(render1), this.val2);
      }

      [DebuggerNonUserCode]
      internal AdaptiveFragmentMapper(FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> val2)
      {
        this.val2 = val2;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> val2;
    }

    /// <summary>
    /// Same ordered two-fragment render as SequencedFragments, with sequence numbers passed along
    /// from first to second.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ChainedFragments
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        return render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
      }

      internal ChainedFragments(NodeRenderFragment render1, NodeRenderFragment render2)
      {
        this.render1 = render1;
        this.render2 = render2;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly NodeRenderFragment render1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly NodeRenderFragment render2;
    }

    /// <summary>
    /// Builds a ChainedFragments from the held render1 and each render2 passed in.
    /// </summary>
    [Serializable]
    internal sealed class ChainedFragmentCombiner : FSharpFunc<NodeRenderFragment,NodeRenderFragment>
    {
      public override NodeRenderFragment Invoke(NodeRenderFragment render2)
      {
        return new NodeRenderFragment(new ChainedFragments(this.render1, render2).Invoke);
      }

      [DebuggerNonUserCode]
      internal ChainedFragmentCombiner(NodeRenderFragment render1)
      {
        this.render1 = render1;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly NodeRenderFragment render1;
    }

    /// <summary>
    /// Adaptive form of ChainedFragmentCombiner: the result follows val2 with render1 held
    /// constant.
    /// </summary>
    [Serializable]
    internal sealed class AdaptiveChainedFragmentMapper : FSharpFunc<NodeRenderFragment,FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>
    {
      public override FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
      {
        return FSharp.Data.Adaptive.AValModule.map<NodeRenderFragment,NodeRenderFragment>(new ChainedFragmentCombiner(render1), this.val2);
      }

      [DebuggerNonUserCode]
      internal AdaptiveChainedFragmentMapper(FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> val2)
      {
        this.val2 = val2;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> val2;
    }

    /// <summary>
    /// Fragment that writes nothing and returns the index unchanged, usable as an empty branch.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class EmptyFragment
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i)
      {
        return i;
      }
    }

    [Serializable]
    internal sealed partial class I18nFlagSelector : FSharpFunc<bool,FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>
    {
      [DebuggerNonUserCode]
      internal I18nFlagSelector(Fun.Blazor.I18n.I18n i18n)
      {
        this.i18n = i18n;
      }

      /// <summary>
      /// Localization value captured when LocalizedStatusSelector builds this function over the
      /// merge setting flag.
      /// </summary>
      public readonly Fun.Blazor.I18n.I18n i18n;
    }

    /// <summary>
    /// Same Info severity attribute step as SeverityAttribute; it uses one sequence number.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class SeverityInfoAttribute
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Severity", Severity.Info);
        return index + 1;
      }
    }

    /// <summary>
    /// Adds a fixed string as a text frame and moves the index on by one.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class PlainTextContent
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.Content);
        return index + 1;
      }

      internal PlainTextContent(string content)
      {
        this.Content = content;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly string Content;
    }

    /// <summary>
    /// Wraps a node fragment as a RenderFragment for ChildContent and starts its own numbering at
    /// 0.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DeferredFragmentRenderer
    {
      internal void Invoke(RenderTreeBuilder tb)
      {
        int num = this.fragment.Invoke(this.comp, tb, 0);
      }

      internal DeferredFragmentRenderer(NodeRenderFragment fragment, IComponent comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly NodeRenderFragment fragment;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly IComponent comp;
    }

    /// <summary>
    /// Renders a MudAlert from an attribute fragment and a body fragment, using the same index
    /// layout as AlertWithContent: component at index, attributes from index + 1, ChildContent at
    /// the attributes' result.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AlertWithChildContent
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudAlert>(index);
        int index2 = this.attributes.Invoke(comp, builder, index + 1);
        // The body is deferred until MudAlert renders its children.
        builder.AddAttribute(index2, "ChildContent", new RenderFragment(new DeferredFragmentRenderer(this.fragment, comp).Invoke));
        builder.CloseComponent();
        return index2 + 1;
      }

      internal AlertWithChildContent(AttrRenderFragment attributes, NodeRenderFragment fragment)
      {
        this.attributes = attributes;
        this.fragment = fragment;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly AttrRenderFragment attributes;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly NodeRenderFragment fragment;
    }

    /// <summary>
    /// Renders two fragments one after the other, passing the first one's end index to the second.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ThenFragments
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        return render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
      }

      internal ThenFragments(NodeRenderFragment render1, NodeRenderFragment render2)
      {
        this.render1 = render1;
        this.render2 = render2;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly NodeRenderFragment render1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly NodeRenderFragment render2;
    }

    /// <summary>
    /// Joins the held render1 with each render2 given to it.
    /// </summary>
    [Serializable]
    internal sealed class ThenFragmentCombiner : FSharpFunc<NodeRenderFragment,NodeRenderFragment>
    {
      public override NodeRenderFragment Invoke(NodeRenderFragment render2)
      {
        return new NodeRenderFragment(new ThenFragments(this.render1, render2).Invoke);
      }

      [DebuggerNonUserCode]
      internal ThenFragmentCombiner(NodeRenderFragment render1)
      {
        this.render1 = render1;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly NodeRenderFragment render1;
    }

    /// <summary>
    /// Maps val2 so the joined fragment updates whenever val2 does.
    /// </summary>
    [Serializable]
    internal sealed class ThenAdaptiveMapper : FSharpFunc<NodeRenderFragment,FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>
    {
      public override FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
      {
        return FSharp.Data.Adaptive.AValModule.map<NodeRenderFragment,NodeRenderFragment>(new ThenFragmentCombiner(render1), this.val2);
      }

      [DebuggerNonUserCode]
      internal ThenAdaptiveMapper(FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> val2)
      {
        this.val2 = val2;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> val2;
    }

    /// <summary>
    /// Ordered pair render: the sequence numbers of render2 follow straight on from render1.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class PairedFragments
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        return render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
      }

      internal PairedFragments(NodeRenderFragment render1, NodeRenderFragment render2)
      {
        this.render1 = render1;
        this.render2 = render2;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly NodeRenderFragment render1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly NodeRenderFragment render2;
    }

    /// <summary>
    /// Builds a PairedFragments from the held render1 and a supplied render2.
    /// </summary>
    [Serializable]
    internal sealed class PairedFragmentCombiner : FSharpFunc<NodeRenderFragment,NodeRenderFragment>
    {
      public override NodeRenderFragment Invoke(NodeRenderFragment render2)
      {
        return new NodeRenderFragment(new PairedFragments(this.render1, render2).Invoke);
      }

      [DebuggerNonUserCode]
      internal PairedFragmentCombiner(NodeRenderFragment render1)
      {
        this.render1 = render1;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly NodeRenderFragment render1;
    }

    /// <summary>
    /// Adaptive pairing: the result changes with val2, and render1 is fixed for each call.
    /// </summary>
    [Serializable]
    internal sealed class PairedAdaptiveMapper : FSharpFunc<NodeRenderFragment,FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>
    {
      public override FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
      {
        return FSharp.Data.Adaptive.AValModule.map<NodeRenderFragment,NodeRenderFragment>(new PairedFragmentCombiner(render1), this.val2);
      }

      [DebuggerNonUserCode]
      internal PairedAdaptiveMapper(FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> val2)
      {
        this.val2 = val2;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> val2;
    }

    /// <summary>
    /// Empty fragment: no frames are written and the index is passed through.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class NoOpFragment
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i)
      {
        return i;
      }
    }

    [Serializable]
    internal sealed partial class I18nAltFlagSelector : FSharpFunc<bool,FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>
    {
      [DebuggerNonUserCode]
      internal I18nAltFlagSelector(Fun.Blazor.I18n.I18n i18n)
      {
        this.i18n = i18n;
      }

      /// <summary>
      /// Localization value captured for the function over the auto-merge setting flag.
      /// </summary>
      public readonly Fun.Blazor.I18n.I18n i18n;
    }

    /// <summary>
    /// Renders two fragments in order; LocalizedStatusSelector uses it to place the merge fragment
    /// before the auto-merge fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class GroupedFragments
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        return render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
      }

      internal GroupedFragments(NodeRenderFragment render1, NodeRenderFragment render2)
      {
        this.render1 = render1;
        this.render2 = render2;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly NodeRenderFragment render1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly NodeRenderFragment render2;
    }

    /// <summary>
    /// Joins the held merge fragment (render1) with the auto-merge fragment passed as render2.
    /// </summary>
    [Serializable]
    internal sealed class GroupedFragmentCombiner : FSharpFunc<NodeRenderFragment,NodeRenderFragment>
    {
      public override NodeRenderFragment Invoke(NodeRenderFragment render2)
      {
        return new NodeRenderFragment(new GroupedFragments(this.render1, render2).Invoke);
      }

      [DebuggerNonUserCode]
      internal GroupedFragmentCombiner(NodeRenderFragment render1)
      {
        this.render1 = render1;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly NodeRenderFragment render1;
    }

    /// <summary>
    /// Given the current merge fragment, maps the auto-merge value so a change to either setting
    /// produces a new joined fragment.
    /// </summary>
    [Serializable]
    internal sealed class GroupedAdaptiveMapper : FSharpFunc<NodeRenderFragment,FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>
    {
      public override FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
      {
        return FSharp.Data.Adaptive.AValModule.map<NodeRenderFragment,NodeRenderFragment>(new GroupedFragmentCombiner(render1), this.val2);
      }

      [DebuggerNonUserCode]
      internal GroupedAdaptiveMapper(FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> val2)
      {
        this.val2 = val2;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> val2;
    }

    /// <summary>
    /// Given a localization value, produces the combined settings fragment. Each flag from the
    /// hook's article settings is turned into its own adaptive fragment, and the two are joined in
    /// order. The result depends on i18n, MergeSettingValue and AutoMergeSettingValue, and changes
    /// when any of them does.
    /// </summary>
    [Serializable]
    internal sealed class LocalizedStatusSelector : FSharpFunc<Fun.Blazor.I18n.I18n,FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>
    {
      public override FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> Invoke(Fun.Blazor.I18n.I18n i18n)
      {
        // Turns the merge flag into a fragment through a selector that holds the current
        // localization value.
        FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> val = FSharp.Data.Adaptive.AValModule.bind<bool,NodeRenderFragment>(new I18nFlagSelector(i18n), Hooks_Article.MergeSettingValue(this.hook));
        // Turns the auto-merge flag into a fragment in the same way, using the alternate selector.
        FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> val2 = FSharp.Data.Adaptive.AValModule.bind<bool,NodeRenderFragment>(new I18nAltFlagSelector(i18n), Hooks_Article.AutoMergeSettingValue(this.hook));
        // Binding val first and then mapping val2 puts the merge fragment before the auto-merge
        // fragment in the output.
        return FSharp.Data.Adaptive.AValModule.bind<NodeRenderFragment,NodeRenderFragment>(new GroupedAdaptiveMapper(val2), val);
      }

      [DebuggerNonUserCode]
      internal LocalizedStatusSelector(IComponentHook hook)
      {
        this.hook = hook;
      }

      public readonly IComponentHook hook;
    }

    /// <summary>
    /// RenderFn for the hook-only DIComponent: turns the injected hook into the localized settings
    /// fragment.
    /// </summary>
    [Serializable]
    internal sealed class FragmentTaskProvider : FSharpFunc<IComponentHook,Task<NodeRenderFragment>>
    {
      /// <summary>
      /// Holds no state, so one shared instance serves every render.
      /// </summary>
      internal static readonly FragmentTaskProvider Instance = new FragmentTaskProvider();

      [DebuggerNonUserCode]
      internal FragmentTaskProvider()
      {
      }

      public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
      {
        // The share store's i18n value drives the whole chain, and adapt.Run turns the adaptive
        // fragment into a plain one that re-renders itself on change. The task is already complete
        // because no async work is needed.
        return Task.FromResult<NodeRenderFragment>(Fun.Blazor.DslAdaptive.adapt.Run(FSharp.Data.Adaptive.AValModule.bind<Fun.Blazor.I18n.I18n,NodeRenderFragment>(new LocalizedStatusSelector(hook), (FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.I18n.I18n>)LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)))));
      }
    }

    /// <summary>
    /// Renders a DIComponent over IComponentHook whose RenderFn is FragmentTaskProvider. Example:
    /// at index 0 the component opens at 0, the key step returns 1, RenderFn goes at 1, IsStatic at
    /// 2, and the method returns 3.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class DiComponentRenderer
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<Fun.Blazor.DIComponent<IComponentHook>>(index);
        // A new GUID is drawn on each call, so the key is different every time this fragment runs.
        string key = string.Concat("DIComponent-", Guid.NewGuid().ToString());
        // The key step uses no sequence number, so num equals index + 1.
        int num = new AttrRenderFragment(new KeySetter(key).Invoke).Invoke(comp, builder, index + 1);
        builder.AddAttribute(num, "RenderFn", (object)SmartBooker_Page2.FragmentTaskProvider.Instance);
        builder.AddAttribute(num + 1, "IsStatic", (object)false);
        builder.CloseComponent();
        // Two attributes were added at num and num + 1, so num + 2 is the next free number.
        return num + 2;
      }
    }

    /// <summary>
    /// Sets the frame's diff key for DiTupleComponent; like KeySetter it uses no sequence number.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class GuidKeySetter
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.SetKey(this.Key);
        return index;
      }

      internal GuidKeySetter(string key)
      {
        this.Key = key;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly string Key;
    }

    /// <summary>
    /// Sets the Steps cell's command step back to Editing and keeps user, cost centers and reason.
    /// It must run inside transact, which CommandStepHandler provides, so dependent adaptive values
    /// are marked out of date once the change commits.
    /// </summary>
    [Serializable]
    internal sealed class ResetStepsTransaction : FSharpFunc<Unit,Unit>
    {
      public override Unit Invoke(Unit unit)
      {
        ChangeableValue<Steps> val = this.steps;
        Steps value = this.steps.Value;
        // The old value is read first so that the four untouched fields are copied into the new
        // record. The command becomes Editing with null and a random int from Random.Shared.
        val.Value = new Steps(value.user, value.fromCostCenter, value.toCostCenter, value.reason, LanriNor.Client.Share.Step<string,string>.NewEditing(null, Random.Shared.Next()));
        // Null is the F# unit value.
        return null;
      }

      [DebuggerNonUserCode]
      internal ResetStepsTransaction(ChangeableValue<Steps> steps)
      {
        this.steps = steps;
      }

      public readonly ChangeableValue<Steps> steps;
    }

    /// <summary>
    /// Handles a submitted command string. The command step is always reset first. Then, if the
    /// store's "smart-booker-IsLoadingArticles" flag is true, the input is dropped; otherwise it is
    /// passed to Hooks_Command.HandleInput.
    /// </summary>
    [Serializable]
    internal sealed class CommandStepHandler : FSharpFunc<string,Unit>
    {
      public override Unit Invoke(string q)
      {
        // The reset happens before the loading check, so it takes effect even for input that is
        // then ignored.
        FSharp.Data.Adaptive.TransactionModule.transact<Unit>(new ResetStepsTransaction(this.steps));
        // The key is built as "smart-booker-IsLoadingArticles", with false as the value given if
        // the cell is being created. A true value means the input goes no further.
        if (((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(this.hook)).CreateCVal<bool>("smart-booker-" + "IsLoadingArticles", false).Value)
        {
          return null;
        }
        else
        {
          // Only reached while articles are not loading.
          Hooks_Command.HandleInput(this.hook, q);
          return null;
        }
      }

      [DebuggerNonUserCode]
      internal CommandStepHandler(IComponentHook hook, ChangeableValue<Steps> steps)
      {
        this.hook = hook;
        this.steps = steps;
      }

      public readonly IComponentHook hook;
      public readonly ChangeableValue<Steps> steps;
    }

    /// <summary>
    /// Pairs each command step with a handler; the handler does not depend on the step it is paired
    /// with.
    /// </summary>
    [Serializable]
    internal sealed class CommandHandlerPairer : FSharpFunc<LanriNor.Client.Share.Step<string,string>,Tuple<LanriNor.Client.Share.Step<string,string>,FSharpFunc<string,Unit>>>
    {
      public override Tuple<LanriNor.Client.Share.Step<string,string>,FSharpFunc<string,Unit>> Invoke(LanriNor.Client.Share.Step<string,string> command)
      {
        return new Tuple<LanriNor.Client.Share.Step<string,string>,FSharpFunc<string,Unit>>(command, new CommandStepHandler(this.hook, this.steps));
      }

      [DebuggerNonUserCode]
      internal CommandHandlerPairer(IComponentHook hook, ChangeableValue<Steps> steps)
      {
        this.hook = hook;
        this.steps = steps;
      }

      public readonly IComponentHook hook;
      public readonly ChangeableValue<Steps> steps;
    }

    /// <summary>
    /// Projects the Steps record to its command step; one shared instance is enough because it
    /// holds no state.
    /// </summary>
    [Serializable]
    internal sealed class StepSelector : FSharpFunc<Steps,LanriNor.Client.Share.Step<string,string>>
    {
      internal static readonly StepSelector Instance = new StepSelector();

      [DebuggerNonUserCode]
      internal StepSelector()
      {
      }

      public override LanriNor.Client.Share.Step<string,string> Invoke(Steps x)
      {
        return x.command;
      }
    }

    /// <summary>
    /// Suggestion source for a search box: each typed string becomes a completed task wrapping
    /// FilterCommands over the captured command list.
    /// </summary>
    [Serializable]
    internal sealed class FilteredCommandsProvider : FSharpFunc<string,Task<IEnumerable<string>>>
    {
      public override Task<IEnumerable<string>> Invoke(string x)
      {
        return Task.FromResult<IEnumerable<string>>(SmartBooker_Page2.FilterCommands(this.commands, x));
      }

      [DebuggerNonUserCode]
      internal FilteredCommandsProvider(FSharpList<string> commands)
      {
        this.commands = commands;
      }

      public readonly FSharpList<string> commands;
    }

    [Serializable]
    internal sealed partial class CommandFilterState : FSharpFunc<string,string>
    {
      [DebuggerNonUserCode]
      internal CommandFilterState(Fun.Blazor.I18n.I18n i18n, FSharpList<string> commands)
      {
        this.i18n = i18n;
        this.commands = commands;
      }

      /// <summary>
      /// Localization value captured with the command list for turning a string into a string.
      /// </summary>
      public readonly Fun.Blazor.I18n.I18n i18n;
      public readonly FSharpList<string> commands;
    }

    /// <summary>
    /// Adds any object as a content frame at the given index and moves the index on by one.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ObjectContent
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.Content);
        return index + 1;
      }

      internal ObjectContent(object content)
      {
        this.Content = content;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly object Content;
    }

    /// <summary>
    /// Writes nothing and returns the index unchanged.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class PassThroughFragment
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i)
      {
        return i;
      }
    }

    [Serializable]
    internal sealed partial class DefaultFlagSelector : FSharpFunc<bool,FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>
    {
      /// <summary>
      /// One shared instance serves all callers, since the class captures nothing.
      /// </summary>
      internal static readonly DefaultFlagSelector Instance = new DefaultFlagSelector();

      [DebuggerNonUserCode]
      internal DefaultFlagSelector()
      {
      }
    }

    /// <summary>
    /// Adds any object as a content frame and moves the index on by one.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ObjectFragment
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.Content);
        return index + 1;
      }

      internal ObjectFragment(object content)
      {
        this.Content = content;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly object Content;
    }

    /// <summary>
    /// Renders an empty span with a 10px margin style. The span takes index and the style takes
    /// index + 1, so it returns index + 2.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class StyledSpanElement
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((IElementBuilder)Fun.Blazor.DslElements_generated.span).Name);
        int num = index + 1;
        // The style text is built in a pooled StringBuilder to avoid a new allocation on each
        // render.
        StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          // ToString copies the text out before the builder goes back to the pool, so the
          // attribute keeps the value "margin: 10px; ".
          builder.AddAttribute(num, "style", sb.Append("margin").Append(": ").Append(10).Append("px; ").ToString());
        }
        finally
        {
          // Returning the builder in finally puts it back in the pool even if AddAttribute throws.
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
        }
        builder.CloseElement();
        return num + 1;
      }
    }

    /// <summary>
    /// Adds any object as content and moves the index on by one.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ObjectValueContent
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.Content);
        return index + 1;
      }

      internal ObjectValueContent(object content)
      {
        this.Content = content;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly object Content;
    }

    /// <summary>
    /// Adds any object as content and moves the index on by one.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ObjectLabelContent
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.Content);
        return index + 1;
      }

      internal ObjectLabelContent(object content)
      {
        this.Content = content;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly object Content;
    }

    /// <summary>
    /// Holds a sequence of node fragments for later rendering.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class NodeListHolder
    {
      internal NodeListHolder(IEnumerable<NodeRenderFragment> nodes)
      {
        this.nodes = nodes;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly IEnumerable<NodeRenderFragment> nodes;
    }

    [Serializable]
    internal sealed partial class RoleDetailFragmentSelector : FSharpFunc<FSharpOption<RoleActionAccountDetail>,FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>
    {
      [DebuggerNonUserCode]
      internal RoleDetailFragmentSelector(IComponentHook hook, Fun.Blazor.I18n.I18n i18n, string reason)
      {
        this.hook = hook;
        this.i18n = i18n;
        this.reason = reason;
      }

      public readonly IComponentHook hook;
      public readonly Fun.Blazor.I18n.I18n i18n;
      /// <summary>
      /// Reason text captured with the hook and localization value when MudLinkComponent builds
      /// this selector.
      /// </summary>
      public readonly string reason;
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class RenderListHolder
    {
      /// <summary>
      /// Holds the fragment list that MudLinkComponent wraps as its link's body fragment.
      /// </summary>
      internal RenderListHolder(IEnumerable<NodeRenderFragment> renders)
      {
        this.renders = renders;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly IEnumerable<NodeRenderFragment> renders;
    }

    /// <summary>
    /// Click handler for the link. The mouse arguments are ignored, and each click calls
    /// Hooks_Steps.EditCostCenter with the captured hook.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class StepsClickHandler
    {
      internal void Invoke(MouseEventArgs args)
      {
        Hooks_Steps.EditCostCenter(this.hook);
      }

      internal StepsClickHandler(IComponentHook hook)
      {
        this.hook = hook;
      }

      public readonly IComponentHook hook;
    }

    /// <summary>
    /// Wraps a node fragment as a RenderFragment with an optional owning component, numbering from
    /// 0.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class OptionalComponentFragment
    {
      internal void Invoke(RenderTreeBuilder tb)
      {
        // DefaultArg gives the component when the option is Some and null when it is None.
        int num = this.fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
      }

      internal OptionalComponentFragment(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly NodeRenderFragment fragment;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly FSharpOption<IComponent> comp;
    }

    /// <summary>
    /// Renders a MudLink whose body follows the selected transaction store. Example: at index 10
    /// the link opens at 10, then style 11, Color 12, Underline 13, OnClick 14 and ChildContent 15,
    /// and the method returns 16.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MudLinkComponent
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudLink>(index);
        int num = index + 1;
        // A one-element list is built whose fragment is rebound through RoleDetailFragmentSelector
        // each time the selected transaction value changes.
        IEnumerable<NodeRenderFragment> renders = FSharpList<NodeRenderFragment>.Cons(Fun.Blazor.DslAdaptive.adapt.Run(FSharp.Data.Adaptive.AValModule.bind<FSharpOption<RoleActionAccountDetail>,NodeRenderFragment>(new RoleDetailFragmentSelector(this.hook, this.i18n, this.reason), (FSharp.Data.Adaptive.IAdaptiveValue<FSharpOption<RoleActionAccountDetail>>)Stores.SelectedTransactionStore(this.hook))), FSharpList<NodeRenderFragment>.Empty);
        NodeRenderFragment fragment = new NodeRenderFragment(new RenderListHolder(renders).Invoke);
        StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          // The pooled builder yields "margin-top: 5px; " and is returned in finally.
          builder.AddAttribute(num, "style", sb.Append("margin-top").Append(": ").Append(5).Append("px; ").ToString());
        }
        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
        }
        builder.AddAttribute(num + 1, "Color", (object)Color.Secondary);
        builder.AddAttribute(num + 2, "Underline", (object)Underline.Always);
        // Passing comp as the receiver makes Blazor treat the click as an event of that component,
        // which re-renders after the handler.
        builder.AddAttribute<MouseEventArgs>(num + 3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new StepsClickHandler(this.hook).Invoke)));
        // The component is wrapped in Some here, so the body fragment always gets this component,
        // not null.
        builder.AddAttribute(num + 4, "ChildContent", (object)new RenderFragment(new OptionalComponentFragment(fragment, FSharpOption<IComponent>.Some(comp)).Invoke));
        builder.CloseComponent();
        // Five attributes used num to num + 4, so num + 5 is the next free number.
        return num + 5;
      }

      internal MudLinkComponent(IComponentHook hook, Fun.Blazor.I18n.I18n i18n, string reason)
      {
        this.hook = hook;
        this.i18n = i18n;
        this.reason = reason;
      }

      public readonly IComponentHook hook;
      public readonly Fun.Blazor.I18n.I18n i18n;
      public readonly string reason;
    }

    /// <summary>
    /// Renders a MudSpacer with no parameters and uses one sequence number.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class SpacerComponent
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudSpacer>(index);
        builder.CloseComponent();
        return index + 1;
      }
    }

    /// <summary>
    /// Click action that does nothing; it is used for the icon button so that clicking has no
    /// effect.
    /// </summary>
    [Serializable]
    internal sealed class NoOpAction : FSharpFunc<Unit,Unit>
    {
      internal static readonly NoOpAction Instance = new NoOpAction();

      [DebuggerNonUserCode]
      internal NoOpAction()
      {
      }

      public override Unit Invoke(Unit unit)
      {
        return null;
      }
    }

    /// <summary>
    /// Given an optional user name, builds a constant fragment holding an IconButton colored
    /// Success with inline icon markup. The label is the given name, or the current user's name
    /// from the store when the option is None.
    /// </summary>
    [Serializable]
    internal sealed class ShareIconButtonFactory : FSharpFunc<FSharpOption<string>,FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>
    {
      public override FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<string> user)
      {
        // The current user's name is looked up as a DefaultArg argument, so the lookup runs even
        // when a user is given. The value is a constant, so a new button comes only from a new
        // call.
        return FSharp.Data.Adaptive.AValModule.constant<NodeRenderFragment>(LanriNor.Client.Share.BasicControls.IconButton.Create(SmartBooker_Page2.NoOpAction.Instance, FSharpOption<string>.Some(Microsoft.FSharp.Core.Operators.DefaultArg<string>(user, LanriNor.Client.Components.Stores.GetCurrentUser(this.store).Name)), null, FSharpOption<Color>.Some(Color.Success), FSharpOption<string>.Some("<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 1L3 5v6c0 5.55 3.84 10.74 9 12 5.16-1.26 9-6.45 9-12V5l-9-4zm-2 16l-4-4 1.41-1.41L10 14.17l6.59-6.59L18 9l-8 8z\"/>"), null, FSharpOption<bool>.Some(true), null, null, null));
      }

      [DebuggerNonUserCode]
      internal ShareIconButtonFactory(IShareStore store)
      {
        this.store = store;
      }

      public readonly IShareStore store;
    }

    /// <summary>
    /// Projects the Steps record to the optional second value of its user step, and holds no state.
    /// </summary>
    [Serializable]
    internal sealed class DayValueSelector : FSharpFunc<Steps,FSharpOption<string>>
    {
      internal static readonly DayValueSelector Instance = new DayValueSelector();

      [DebuggerNonUserCode]
      internal DayValueSelector()
      {
      }

      public override FSharpOption<string> Invoke(Steps x)
      {
        return x.user.Value2;
      }
    }

    /// <summary>
    /// Renders a MudDivider set as a vertical flex item. Example: at index 4 the divider opens at 4
    /// with attributes at 5 and 6, and the method returns 7.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class VerticalDividerComponent
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudDivider>(index);
        int num = index + 1;
        builder.AddAttribute(num, "FlexItem", true);
        builder.AddAttribute(num + 1, "Vertical", true);
        builder.CloseComponent();
        // Two attributes followed num, so num + 2 is the next free number.
        return num + 2;
      }
    }

    /// <summary>
    /// Holds the six values that the page's closures share: hook, store, Steps cell, localization
    /// value, reason text and command list.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class PageState
    {
      internal PageState(IComponentHook hook, IShareStore store, ChangeableValue<Steps> steps, Fun.Blazor.I18n.I18n i18n, string reason, FSharpList<string> commands)
      {
        this.hook = hook;
        this.store = store;
        this.steps = steps;
        this.i18n = i18n;
        this.reason = reason;
        this.commands = commands;
      }

      public readonly IComponentHook hook;
      public readonly IShareStore store;
      public readonly ChangeableValue<Steps> steps;
      public readonly Fun.Blazor.I18n.I18n i18n;
      public readonly string reason;
      public readonly FSharpList<string> commands;
    }

    /// <summary>
    /// Renders a plain MudDivider and uses one sequence number.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class DividerComponent
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudDivider>(index);
        builder.CloseComponent();
        return index + 1;
      }
    }

    /// <summary>
    /// Writes nothing and returns the index unchanged.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class PassThroughFragmentRenderer
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i)
      {
        return i;
      }
    }

    [Serializable]
    internal sealed partial class EmptyFlagSelector : FSharpFunc<bool,FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>
    {
      /// <summary>
      /// One shared instance, since the class captures nothing.
      /// </summary>
      internal static readonly EmptyFlagSelector Instance = new EmptyFlagSelector();

      [DebuggerNonUserCode]
      internal EmptyFlagSelector()
      {
      }
    }

    /// <summary>
    /// Holds a sequence of node fragments for later rendering.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class NodeListWrapper
    {
      internal NodeListWrapper(IEnumerable<NodeRenderFragment> nodes)
      {
        this.nodes = nodes;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly IEnumerable<NodeRenderFragment> nodes;
    }

    [Serializable]
    internal sealed partial class StepTitleFactory : FSharpFunc<string,FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>
    {
      /// <summary>
      /// Captures what the title fragment needs for a given reason string: hook, store, Steps cell
      /// and localization value.
      /// </summary>
      [DebuggerNonUserCode]
      internal StepTitleFactory(IComponentHook hook, IShareStore store, ChangeableValue<Steps> steps, Fun.Blazor.I18n.I18n i18n)
      {
        this.hook = hook;
        this.store = store;
        this.steps = steps;
        this.i18n = i18n;
      }

      public readonly IComponentHook hook;
      public readonly IShareStore store;
      public readonly ChangeableValue<Steps> steps;
      public readonly Fun.Blazor.I18n.I18n i18n;
    }

    /// <summary>
    /// Maps Steps to the reason step's second value as text. Example: Some "Repair" gives "Repair",
    /// and None gives "".
    /// </summary>
    [Serializable]
    internal sealed class OptionalValueText : FSharpFunc<Steps,string>
    {
      internal static readonly OptionalValueText Instance = new OptionalValueText();

      [DebuggerNonUserCode]
      internal OptionalValueText()
      {
      }

      public override string Invoke(Steps x)
      {
        FSharpOption<string> value = x.reason.Value2;
        // An F# None option is null at runtime, so the null test is the None case and leads to the
        // empty string.
        if (value != null)
        {
        }
        else
        {
          return "";
        }
        return value.Value;
      }
    }

    /// <summary>
    /// Given a localization value, derives the reason text from the Steps cell and binds it to
    /// StepTitleFactory, so the title fragment follows both the reason and the language.
    /// </summary>
    [Serializable]
    internal sealed class LocalizedStepTitle : FSharpFunc<Fun.Blazor.I18n.I18n,FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>
    {
      public override FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> Invoke(Fun.Blazor.I18n.I18n i18n)
      {
        // Mapping to a string first means StepTitleFactory sees only the reason text, not the
        // whole Steps record.
        return FSharp.Data.Adaptive.AValModule.bind<string,NodeRenderFragment>(new StepTitleFactory(this.hook, this.store, this.steps, i18n), FSharp.Data.Adaptive.AValModule.map<Steps,string>(OptionalValueText.Instance, (FSharp.Data.Adaptive.IAdaptiveValue<Steps>)this.steps));
      }

      [DebuggerNonUserCode]
      internal LocalizedStepTitle(IComponentHook hook, IShareStore store, ChangeableValue<Steps> steps)
      {
        this.hook = hook;
        this.store = store;
        this.steps = steps;
      }

      public readonly IComponentHook hook;
      public readonly IShareStore store;
      public readonly ChangeableValue<Steps> steps;
    }

    /// <summary>
    /// Renders a full-height flex column div on the tertiary palette color, with the adaptive step
    /// title inside it. The div takes index, the style takes index + 1, and the inner fragment
    /// starts at index + 2.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FlexColumnContainer
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((IElementBuilder)Fun.Blazor.DslElements_generated.div).Name);
        int num = index + 1;
        StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          // The pooled builder joins five CSS declarations into one style string before it is
          // returned to the pool.
          builder.AddAttribute(num, "style", sb.Append("height").Append(": ").Append("100%").Append("; ").Append("display").Append(": ").Append("flex").Append("; ").Append("align-items").Append(": ").Append("stretch").Append("; ").Append("flex-direction").Append(": ").Append("column").Append("; ").Append("background-color").Append(": ").Append("var(--mud-palette-tertiary)").Append("; ").ToString());
        }
        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
        }
        // The store's i18n value is bound to LocalizedStepTitle, and adapt.Run turns the result
        // into a fragment that updates when language or Steps change.
        int index2 = Fun.Blazor.DslAdaptive.adapt.Run(FSharp.Data.Adaptive.AValModule.bind<Fun.Blazor.I18n.I18n,NodeRenderFragment>(new LocalizedStepTitle(this.hook, this.store, this.steps), (FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.I18n.I18n>)LanriNor.Client.Share.ShareStore.GetI18n(this.store))).Invoke(comp, builder, num + 1);
        builder.CloseElement();
        // CloseElement uses no sequence number, so the inner fragment's end index is returned
        // directly as the next free number.
        return index2;
      }

      internal FlexColumnContainer(IComponentHook hook, IShareStore store, ChangeableValue<Steps> steps)
      {
        this.hook = hook;
        this.store = store;
        this.steps = steps;
      }

      public readonly IComponentHook hook;
      public readonly IShareStore store;
      public readonly ChangeableValue<Steps> steps;
    }

    /// <summary>
    /// RenderFn for the hook-and-store DIComponent: requests the Steps cell and returns the flex
    /// column fragment built around it.
    /// </summary>
    [Serializable]
    internal sealed class StepsStateInitializer : FSharpFunc<Tuple<IComponentHook,IShareStore>,Task<NodeRenderFragment>>
    {
      internal static readonly StepsStateInitializer Instance = new StepsStateInitializer();

      [DebuggerNonUserCode]
      internal StepsStateInitializer()
      {
      }

      public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook,IShareStore> x)
      {
        IComponentHook hook = x.Item1;
        IShareStore store = x.Item2;
        // The cell is requested from the store found through the hook, under the key
        // "smart-booker-Steps", with Steps.DefaultValue given as its starting value.
        FSharp.Data.Adaptive.ChangeableValue<Steps> steps = ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<Steps>("smart-booker-" + "Steps", Steps.DefaultValue);
        // The task is already complete; all changes after this point come through the adaptive
        // values inside the fragment.
        return Task.FromResult<NodeRenderFragment>(new NodeRenderFragment(new FlexColumnContainer(hook, store, steps).Invoke));
      }
    }

    /// <summary>
    /// Renders a DIComponent over the hook and store tuple whose RenderFn is StepsStateInitializer.
    /// Example: at index 2 the component opens at 2, RenderFn goes at 3, IsStatic at 4, and the
    /// method returns 5.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class DiTupleComponent
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<DIComponent<Tuple<IComponentHook,IShareStore>>>(index);
        // A new GUID on each call gives a different key every time this fragment runs.
        string key = string.Concat("DIComponent-", Guid.NewGuid().ToString());
        int num = new AttrRenderFragment(new GuidKeySetter(key).Invoke).Invoke(comp, builder, index + 1);
        builder.AddAttribute(num, "RenderFn", (object)SmartBooker_Page2.StepsStateInitializer.Instance);
        builder.AddAttribute(num + 1, "IsStatic", (object)false);
        builder.CloseComponent();
        // The key step uses no number and the two attributes took num and num + 1, so num + 2 is
        // next.
        return num + 2;
      }
    }
  }
}
