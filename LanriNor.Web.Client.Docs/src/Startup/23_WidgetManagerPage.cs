/*
 * Renders the documentation page for one widget, picked by its Guid, out of a shared doc tree that
 * loads asynchronously. WidgetDocsComponent opens a DIComponent whose RenderFn is
 * WidgetDocsRender. On each run, WidgetDocsRender reads the adaptive loading state, starts the
 * tree load if it has not begun, and turns each state into a (nodes, still loading) pair through
 * LoadingStateToTuple. It then binds that pair to WidgetDocsView, which picks a loader, the found
 * page or nothing. The other fragment classes follow Blazor's sequence rule: each takes the next
 * free sequence number and returns the one after the numbers it used.
 */
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
#nullable enable

namespace LanriNor.Client.Docs.Startup
{
  internal static class ReleaseDialog
  {
    /// <summary>
    /// Filled once by the static constructor, on first use of the class, and never reassigned
    /// afterwards.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly string version;

    static ReleaseDialog() => ReleaseDialog.version = SYS.appVersion;
  }
}

namespace LanriNor.Client.Docs
{
  internal static partial class DocsClosures
  {
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class SetKeyFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string key;

      public SetKeyFragment(string key) => this.key = key;

      /// <summary>
      /// Keys the element or component that is currently open, so it uses no sequence number and
      /// hands the index back unchanged.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.SetKey((object) this.key);
        return index;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class StylesheetLinkFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string href;

      public StylesheetLinkFragment(string href) => this.href = href;

      /// <summary>
      /// Uses three sequence numbers: the element, rel and href. Starting at index 5 gives link 5,
      /// rel 6, href 7, and it returns 8 for the next fragment.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((IElementBuilder) DslElements_generated.link).Name);
        int relSequence = index + 1;
        builder.AddAttribute(relSequence, "rel", (object) "stylesheet");
        int hrefSequence = relSequence + 1;
        builder.AddAttribute(hrefSequence, "href", (object) this.href);
        int next = hrefSequence + 1;
        builder.CloseElement();
        return next;
      }
    }

    [Serializable]
    internal sealed class DocPageMapper : FSharpFunc<DocBrief, NodeRenderFragment>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<string> defaultLang;

      [DebuggerNonUserCode]
      internal DocPageMapper(FSharpOption<string> defaultLang)
      {
        this.defaultLang = defaultLang;
      }

      /// <summary>
      /// Fixes the default language so that a mapping over many DocBrief values yields a page
      /// fragment for each one.
      /// </summary>
      public override NodeRenderFragment Invoke(DocBrief doc)
      {
        return DocPage.docPage(this.defaultLang, doc);
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal static class EmptyFragment
    {
      /// <summary>
      /// Renders nothing and hands the index straight back, so using it in place of a page leaves
      /// the sequence numbering unchanged.
      /// </summary>
      internal static int Invoke(IComponent _arg2, RenderTreeBuilder _arg1, int i) => i;
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class CombinedFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment render1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment render2;

      public CombinedFragment(NodeRenderFragment render1, NodeRenderFragment render2)
      {
        this.render1 = render1;
        this.render2 = render2;
      }

      /// <summary>
      /// Threads the index so render2 starts where render1 stopped. If render1 starts at 0 and
      /// returns 3, render2 starts at 3, which keeps the two fragments from reusing sequence
      /// numbers.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int index1 = this.render1(comp, builder, index);
        return this.render2(comp, builder, index1);
      }
    }

    [Serializable]
    internal sealed class AppendFragment : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment render1;

      [DebuggerNonUserCode]
      internal AppendFragment(NodeRenderFragment render1)
      {
        this.render1 = render1;
      }

      /// <summary>
      /// Partially applied form of CombinedFragment: render1, captured earlier, always comes before
      /// the render2 supplied here.
      /// </summary>
      public override NodeRenderFragment Invoke(NodeRenderFragment render2)
      {
        NodeRenderFragment render1 = this.render1;
        return new NodeRenderFragment(new CombinedFragment(render1, render2).Invoke);
      }
    }

    [Serializable]
    internal sealed class MapAppend : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IAdaptiveValue<NodeRenderFragment> val2;

      [DebuggerNonUserCode]
      internal MapAppend(IAdaptiveValue<NodeRenderFragment> val2)
      {
        this.val2 = val2;
      }

      /// <summary>
      /// Yields an adaptive fragment that rebuilds the render1-then-val2 pair every time val2
      /// changes. render1 itself stays fixed.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(
        NodeRenderFragment render1)
      {
        IAdaptiveValue<NodeRenderFragment> val2 = this.val2;
        return AValModule.map<NodeRenderFragment, NodeRenderFragment>((FSharpFunc<NodeRenderFragment, NodeRenderFragment>) new AppendFragment(render1), val2);
      }
    }

    [Serializable]
    internal sealed partial class WidgetDocsView : FSharpFunc<Tuple<FSharpList<DocTreeNode>, bool>, IAdaptiveValue<NodeRenderFragment>>
    {
      public Guid widgetId;

      [DebuggerNonUserCode]
      internal WidgetDocsView(Guid widgetId) => this.widgetId = widgetId;
    }

    [Serializable]
    internal sealed class LoadingStateToTuple : FSharpFunc<LoadingState<FSharpList<DocTreeNode>>, Tuple<FSharpList<DocTreeNode>, bool>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpList<DocTreeNode> defaultValue;

      [DebuggerNonUserCode]
      internal LoadingStateToTuple(FSharpList<DocTreeNode> defaultValue)
      {
        this.defaultValue = defaultValue;
      }

      /// <summary>
      /// The flag is true only for tag 1 and Reloading. Tags 0 and 1 carry no list, so they get the
      /// default; Loaded and Reloading pass their own list through.
      /// </summary>
      public override Tuple<FSharpList<DocTreeNode>, bool> Invoke(
        LoadingState<FSharpList<DocTreeNode>> x)
      {
        switch (x.Tag)
        {
          case 0:
            return new Tuple<FSharpList<DocTreeNode>, bool>(this.defaultValue, false);
          case 1:
            return new Tuple<FSharpList<DocTreeNode>, bool>(this.defaultValue, true);
          case 2:
            LoadingState<FSharpList<DocTreeNode>>.Loaded loaded = (LoadingState<FSharpList<DocTreeNode>>.Loaded) x;
            return new Tuple<FSharpList<DocTreeNode>, bool>(loaded.Item, false);
          default:
            LoadingState<FSharpList<DocTreeNode>>.Reloading reloading = (LoadingState<FSharpList<DocTreeNode>>.Reloading) x;
            return new Tuple<FSharpList<DocTreeNode>, bool>(reloading.Item, true);
        }
      }
    }

    [Serializable]
    internal sealed class WidgetDocsRender : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
    {
      public Guid widgetId;

      [DebuggerNonUserCode]
      internal WidgetDocsRender(Guid widgetId) => this.widgetId = widgetId;

      public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
      {
        DslAdaptive.AdaptiviewBuilder adapt = Fun.Blazor.DslAdaptive.adapt;
        DocsClosures.WidgetDocsView fromWidgetId = new DocsClosures.WidgetDocsView(this.widgetId);
        // Takes the hook-bound changeable state of the doc tree; WidgetDocsRender reads it below
        // and maps it into the view.
        ChangeableValue<LoadingState<FSharpList<DocTreeNode>>> adaptiveState = LanriNor.Client.Docs.Hooks.useAdaptiveState<FSharpList<DocTreeNode>>(hook, (FSharpList<DocTreeNode>) null);
        // Nothing else may have loaded the tree yet (the docs main page loads it too).
        if (adaptiveState.Value.IsNotStartYet) LanriNor.Client.Docs.Hooks.loadDocTree(hook);
        // An empty list is the default that LoadingStateToTuple returns before any tree exists, so
        // WidgetDocsView searches an empty list instead of a null one.
        FSharpList<DocTreeNode> empty = FSharpList<DocTreeNode>.Empty;
        // State flows through map to the tuple, then bind to WidgetDocsView, then adapt.Run into
        // one fragment, so any change to the state re-renders the page. Task.FromResult is used
        // because nothing here is awaited.
        return Task.FromResult<NodeRenderFragment>(adapt.Run(AValModule.bind<Tuple<FSharpList<DocTreeNode>, bool>, NodeRenderFragment>((FSharpFunc<Tuple<FSharpList<DocTreeNode>, bool>, IAdaptiveValue<NodeRenderFragment>>) fromWidgetId, AValModule.map<LoadingState<FSharpList<DocTreeNode>>, Tuple<FSharpList<DocTreeNode>, bool>>((FSharpFunc<LoadingState<FSharpList<DocTreeNode>>, Tuple<FSharpList<DocTreeNode>, bool>>) new DocsClosures.LoadingStateToTuple(empty), (IAdaptiveValue<LoadingState<FSharpList<DocTreeNode>>>) adaptiveState))));
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class WidgetDocsComponent
    {
      public Guid widgetId;

      public WidgetDocsComponent(Guid widgetId) => this.widgetId = widgetId;

      /// <summary>
      /// Starting at 10, the component takes 10, the key takes no number, RenderFn takes 11 and
      /// IsStatic 12, and the method returns 13.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<DIComponent<IComponentHook>>(index);
        int keySequence = index + 1;
        // The key gets a new Guid on every call. With a different key each render, Blazor treats
        // the DIComponent as a new instance instead of reusing the previous one.
        Guid guid = Guid.NewGuid();
        string str = "DIComponent-" + guid.ToString();
        AttrRenderFragment attrRenderFragment = new AttrRenderFragment(new SetKeyFragment(str).Invoke);
        int renderFnSequence = attrRenderFragment(comp, builder, keySequence);
        // The render function carries only the widget id; the state and the loading are resolved
        // later against the hook it receives.
        builder.AddAttribute(renderFnSequence, "RenderFn", (object) new WidgetDocsRender(this.widgetId));
        int isStaticSequence = renderFnSequence + 1;
        builder.AddAttribute(isStaticSequence, "IsStatic", (object) false);
        int next = isStaticSequence + 1;
        builder.CloseComponent();
        return next;
      }
    }
  }
}

namespace LanriNor.Client.Docs
{
  // WidgetDocsView's body, lost from the first commit: the widget's doc page once the tree is in.
  internal static partial class DocsClosures
  {
    internal sealed partial class WidgetDocsView
    {
      public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpList<DocTreeNode>, bool> docs)
      {
        // A true flag shows the loader even while reloading, so a list that is already loaded is
        // not shown until reloading ends.
        if (docs.Item2)
        {
          return AValModule.constant(LanriNor.Client.Share.Loader.linearLoader);
        }
        // An id that is not in the tree comes back as None, which is null here and leads to the
        // empty fragment below.
        FSharpOption<DocBrief> doc = Utils.findDocById(this.widgetId, docs.Item1);
        // Passing null gives the page None for its default language.
        return AValModule.constant(doc == null
          ? new NodeRenderFragment(EmptyFragment.Invoke)
          : new DocPageMapper(null).Invoke(doc.Value));
      }
    }
  }
}
