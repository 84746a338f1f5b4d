/*
 * Builds a Blazor documentation page whose markdown HTML and language choice are held in adaptive
 * values. RenderDocPage is the entry point: it creates a loading-state cell for the HTML and,
 * after the first render, runs InitOnFirstRender. That step reads the "PreferLang" local-store
 * value, optionally overrides it, and registers callbacks that pick the document text for the
 * chosen language and run highlighting once the HTML is loaded. The visible tree is rebuilt by
 * binding the loading state through HtmlStateMap, then PageForHtml and PageForLang, so a change to
 * either the HTML state or the preferred language produces a new fragment. Language switches made
 * through the nav write the same "PreferLang" key inside a transaction, which closes the loop.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Fun.Blazor;
using FSharp.Data.Adaptive;
using Fun.Result;
using LanriNor.Client.Share;
using MudBlazor;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.JSInterop;

namespace LanriNor.Client.Docs
{
  [AutoOpen]
  [CompilationMapping(SourceConstructFlags.Module)]
  public static partial class DocPage
  {
    /// <summary>
    /// Picks the document text for lang from doc.Contents and hands it to initDocRender; when the
    /// language is missing it falls back to the first map entry, and when the map is empty it does
    /// nothing.
    /// </summary>
    internal static void RenderDocForLang(DocBrief doc, IComponentHook hook, ChangeableValue<LoadingState<string>> docHtml, string lang)
    {
      FSharpOption<string> docOpt;
      // Exact language match first; F# Map lookup returns null (None) when the key is absent.
      FSharpOption<string> byLang = MapModule.TryFind<string, string>(lang, doc.Contents);
      FSharpOption<string> picked;
      if (byLang != null)
      {
        string text = byLang.Value;
        picked = FSharpOption<string>.Some(text);
      }
      else
      {
        // Fallback: F# Map enumerates in key order, so the first pair is the smallest key. For
        // example, contents {"en","zh"} with lang "fr" yields the "en" text.
        FSharpOption<Tuple<string, string>> first = SeqModule.TryHead<Tuple<string, string>>(MapModule.ToSeq<string, string>(doc.Contents));
        if (first != null)
        {
          Tuple<string, string> pair = first.Value;
          string firstText = pair.Item2;
          picked = FSharpOption<string>.Some(firstText);
        }
        else
        {
          picked = null;
        }
      }
      docOpt = picked;
      // An empty Contents map leaves docHtml untouched, so the page stays in whatever loading
      // state it already had.
      if (docOpt == null)
      {
        return;
      }
      string str = docOpt.Value;
      DocPage.initDocRender(hook, docHtml, str);
    }

    /// <summary>
    /// Closure that, when invoked with unit, writes the captured loading state into docHtml.
    /// </summary>
    [Serializable]
    internal sealed class SetDocHtml
      : FSharpFunc<Unit, Unit>
    {
      public ChangeableValue<LoadingState<string>> docHtml;

      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public LoadingState<string> x;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal SetDocHtml(ChangeableValue<LoadingState<string>> docHtml, LoadingState<string> x)
      {
        this.docHtml = docHtml;
        this.x = x;
      }

      public override Unit Invoke(Unit unitVar0){docHtml.Value = x;return null;}
    }

    /// <summary>
    /// Same shape as SetDocHtml: invoking it assigns the captured state x to docHtml.
    /// </summary>
    [Serializable]
    internal sealed class SetDocHtmlState
      : FSharpFunc<Unit, Unit>
    {
      public ChangeableValue<LoadingState<string>> docHtml;

      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public LoadingState<string> x;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal SetDocHtmlState(ChangeableValue<LoadingState<string>> docHtml, LoadingState<string> x)
      {
        this.docHtml = docHtml;
        this.x = x;
      }

      public override Unit Invoke(Unit unitVar0){docHtml.Value = x;return null;}
    }

    /// <summary>
    /// Unit closure that assigns fn to the changeable string; SetValueInTransaction runs it inside
    /// a transaction.
    /// </summary>
    [Serializable]
    internal sealed class SetValue
      : FSharpFunc<Unit, Unit>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public ChangeableValue<string> objectArg;

      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string fn;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal SetValue(ChangeableValue<string> objectArg, string fn)
      {
        this.objectArg = objectArg;
        this.fn = fn;
      }

      public override Unit Invoke(Unit unitVar0){objectArg.Value = fn;return null;}
    }

    /// <summary>
    /// Setter for a changeable string that wraps each assignment in TransactionModule.transact, so
    /// dependents of the value are marked outdated as one change.
    /// </summary>
    [Serializable]
    internal sealed class SetValueInTransaction
      : FSharpFunc<string, Unit>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public ChangeableValue<string> objectArg;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal SetValueInTransaction(ChangeableValue<string> objectArg)
      {
        this.objectArg = objectArg;
      }

      public override Unit Invoke(string fn){return TransactionModule.transact<Unit>(new SetValue(objectArg, fn));}
    }

    /// <summary>
    /// Callback attached to the "PreferLang" value; each new language string is routed to
    /// RenderDocForLang with the captured doc, hook and HTML cell.
    /// </summary>
    [Serializable]
    internal sealed class RenderOnLangChange
      : FSharpFunc<string, Unit>
    {
      public DocBrief doc;

      public IComponentHook hook;

      public ChangeableValue<LoadingState<string>> docHtml;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal RenderOnLangChange(DocBrief doc, IComponentHook hook, ChangeableValue<LoadingState<string>> docHtml)
      {
        this.doc = doc;
        this.hook = hook;
        this.docHtml = docHtml;
      }

      public override Unit Invoke(string x)
      {
        DocPage.RenderDocForLang(doc, hook, docHtml, x);
        return null;
      }
    }

    /// <summary>
    /// Callback on the HTML loading state that triggers JavaScript highlighting once the state
    /// reaches Loaded; the other states are ignored.
    /// </summary>
    [Serializable]
    internal sealed class HighlightOnLoaded
      : FSharpFunc<LoadingState<string>, Unit>
    {
      public IJSRuntime jsRuntime;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal HighlightOnLoaded(IJSRuntime jsRuntime)
      {
        this.jsRuntime = jsRuntime;
      }

      public override Unit Invoke(LoadingState<string> x)
      {
        if (x.IsLoaded)
        {
          // The selector targets images inside elements with class docs-page, which is the class
          // ArticleNode puts on the rendered article.
          ValueTask highlightTask = JsInterop.highlight(jsRuntime, FSharpOption<string>.Some(".docs-page img"));
          return null;
        }
        return null;
      }
    }

    /// <summary>
    /// First-after-render setup: applies an optional default language and then wires the language
    /// and HTML callbacks, tying their lifetime to the hook.
    /// </summary>
    [Serializable]
    internal sealed class InitOnFirstRender
      : FSharpFunc<Unit, Unit>
    {
      public FSharpOption<string> defaultLang;

      public DocBrief doc;

      public IComponentHook hook;

      public IJSRuntime jsRuntime;

      public ChangeableValue<LoadingState<string>> docHtml;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal InitOnFirstRender(FSharpOption<string> defaultLang, DocBrief doc, IComponentHook hook, IJSRuntime jsRuntime, ChangeableValue<LoadingState<string>> docHtml)
      {
        this.defaultLang = defaultLang;
        this.doc = doc;
        this.hook = hook;
        this.jsRuntime = jsRuntime;
        this.docHtml = docHtml;
      }

      public override Unit Invoke(Unit _arg1)
      {
        // Local-store value under key "PreferLang"; "en" is used when nothing is stored yet.
        ChangeableValue<string> preferLang = ((IStoreManager)Hooks.LocalStore(hook)).CreateCVal<string>("PreferLang", "en");
        FSharpFunc<string, Unit> setPreferLang = new SetValueInTransaction(preferLang);
        // The default language is written before the callbacks below are registered, so the
        // language callback is attached to a value that already holds the override.
        if (defaultLang != null)
        {
          setPreferLang.Invoke(defaultLang.Value);
        }
        // Both callback registrations return disposables; handing them to the hook means they are
        // released with the component instead of outliving it.
        hook.AddDisposes(
          FSharpList<IDisposable>.Cons(
            EvaluationCallbackExtensions.AddCallback<string>(((IStoreManager)Hooks.LocalStore(hook)).CreateCVal<string>("PreferLang", "en"), new RenderOnLangChange(doc, hook, docHtml)),
            FSharpList<IDisposable>.Cons(
              EvaluationCallbackExtensions.AddCallback<LoadingState<string>>(docHtml, new HighlightOnLoaded(jsRuntime)),
              FSharpList<IDisposable>.Empty)));
        return null;
      }
    }

    /// <summary>
    /// Renders the linear loader only while isLoading is true, inside its own region.
    /// </summary>
    [Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class LinearLoaderNode
    {
      public bool isLoading;

      public LinearLoaderNode(bool isLoading)
      {
        this.isLoading = isLoading;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
      {
        // Opening a region lets the inner loader start its sequence numbers at 0 without clashing
        // with siblings; the node itself consumes exactly one sequence number.
        builder.OpenRegion(sequence);
        if (this.isLoading)
        {
          Loader.linearLoader.Invoke(comp, builder, 0);
        }
        builder.CloseRegion();
        return sequence + 1;
      }
    }

    /// <summary>
    /// Attribute fragment that sets the component parameter "Value" to the captured bool and
    /// advances the index by one.
    /// </summary>
    [Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CheckedAttr
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool x;

      public CheckedAttr(bool x)
      {
        this.x = x;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Value", (object)x);
        return (index + 1);
      }
    }

    [Serializable]
    internal sealed partial class SetPreferLang
      : FSharpFunc<Unit, Unit>
    {
      public string langStr;

      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public ChangeableValue<string> @this;

      /// <summary>
      /// Writes langStr into the captured changeable value; OnCheckedChanged invokes this inside a
      /// transaction.
      /// </summary>
      public override Unit Invoke(Unit unitVar0)
      {
        @this.Value = this.langStr;
        return null;
      }
    }

    /// <summary>
    /// Handler for a checked-state change on a language switch. The bool argument is ignored, so
    /// any change selects langStr as the preferred language.
    /// </summary>
    [Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class OnCheckedChanged
    {
      public IComponentHook hook;

      public string langStr;

      public OnCheckedChanged(IComponentHook hook, string langStr)
      {
        this.hook = hook;
        this.langStr = langStr;
      }

      internal void Invoke(bool delegateArg0)
      {
        // Looks up the same "PreferLang" store key that InitOnFirstRender and PageForHtml read, so
        // writing it drives both the text selection and the page rebuild.
        ChangeableValue<string> preferLang = ((IStoreManager)Hooks.LocalStore(this.hook)).CreateCVal<string>("PreferLang", "en");
        TransactionModule.transact<Unit>(new SetPreferLang(langStr, preferLang));
      }
    }

    /// <summary>
    /// Attribute fragment that first emits the wrapped attributes and then adds a "ValueChanged"
    /// handler bound to langStr.
    /// </summary>
    [Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CheckedChangedAttr
    {
      public IComponentHook hook;

      public string langStr;

      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public CheckedChangedAttr(IComponentHook hook, string langStr, AttrRenderFragment render)
      {
        this.hook = hook;
        this.langStr = langStr;
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int next = this.render.Invoke(comp, builder, index);
        // The handler is placed at the index returned by the inner render, keeping sequence
        // numbers increasing. Passing comp as the callback receiver lets that component handle the
        // event.
        builder.AddAttribute<bool>(next, "ValueChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>((object)comp, new Action<bool>(new OnCheckedChanged(this.hook, this.langStr).Invoke)));
        return next + 1;
      }
    }

    /// <summary>
    /// Attribute fragment that emits the wrapped attributes and then sets "Color" to the MudBlazor
    /// primary color at the next index.
    /// </summary>
    [Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ColorAttr
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public ColorAttr(AttrRenderFragment render)
      {
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int next = this.render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Color", (object)global::MudBlazor.Color.Primary);
        return next + 1;
      }
    }

    /// <summary>
    /// Node fragment that adds the captured object as content at index and returns index + 1.
    /// </summary>
    [Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ContentNode
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public object x;

      public ContentNode(object x)
      {
        this.x = x;
      }

      internal int Invoke(IComponent _arg7, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.x);
        return (index + 1);
      }
    }

    /// <summary>
    /// Adapts a node fragment to a plain RenderTreeBuilder delegate, starting at sequence 0.
    /// </summary>
    [Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FragmentRenderer
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;

      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public FragmentRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        // When no component was captured, the fragment receives null. The returned next index is
        // discarded because this delegate owns the whole builder.
        int next = this.fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, ((IComponent)null)), tb, (0));
      }
    }

    /// <summary>
    /// Holds the hook, current preferred language and a language string together; the shown code
    /// only stores them.
    /// </summary>
    [Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class LangSwitchState
    {
      public IComponentHook hook;

      public string preferLang;

      public string langStr;

      public LangSwitchState(IComponentHook hook, string preferLang, string langStr)
      {
        this.hook = hook;
        this.preferLang = preferLang;
        this.langStr = langStr;
      }
    }

    /// <summary>
    /// Renders the language nav only for documents with more than one language version, wrapped in
    /// a region like LinearLoaderNode.
    /// </summary>
    [Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class LangNavNode
    {
      public DocBrief doc;

      public IComponentHook hook;

      public string preferLang;

      public LangNavNode(DocBrief doc, IComponentHook hook, string preferLang)
      {
        this.doc = doc;
        this.hook = hook;
        this.preferLang = preferLang;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
      {
        builder.OpenRegion(sequence);
        // With zero or one entry there is nothing to switch between, so the region stays empty.
        if (doc.Contents.Count>1)
        {
          DocPage.nav(doc, hook, preferLang).Invoke(comp, builder, 0);
        }
        builder.CloseRegion();
        return sequence + 1;
      }
    }

    /// <summary>
    /// Emits an article element with the markdown classes and the HTML as raw markup. It uses three
    /// sequence numbers, so starting at index 5 it writes 5, 6, 7 and returns 8.
    /// </summary>
    [Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ArticleNode
    {
      public string docHtml;

      public ArticleNode(string docHtml)
      {
        this.docHtml = docHtml;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((IElementBuilder)DslElements_generated.article).Name);
        int classIndex = index + 1;
        builder.AddAttribute(classIndex, "class", "markdown-body docs-page");
        int contentIndex = classIndex + 1;
        // AddMarkupContent inserts docHtml as HTML rather than text, so the string is rendered
        // without encoding.
        builder.AddMarkupContent(contentIndex, docHtml);
        int next = contentIndex + 1;
        builder.CloseElement();
        return next;
      }
    }

    [Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class NodesFragment
    {
      /// <summary>
      /// The child fragments rendered in order as one node.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public IEnumerable<NodeRenderFragment> nodes;

      public NodesFragment(IEnumerable<NodeRenderFragment> nodes)
      {
        this.nodes = nodes;
      }
    }

    /// <summary>
    /// Given the preferred language, builds the fixed page layout for one HTML/loading snapshot:
    /// loader, language nav, article and vertical spacing.
    /// </summary>
    [Serializable]
    internal sealed class PageForLang
      : FSharpFunc<string, IAdaptiveValue<NodeRenderFragment>>
    {
      public DocBrief doc;

      public IComponentHook hook;

      public bool isLoading;

      public string docHtml;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal PageForLang(DocBrief doc, IComponentHook hook, bool isLoading, string docHtml)
      {
        this.doc = doc;
        this.hook = hook;
        this.isLoading = isLoading;
        this.docHtml = docHtml;
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(string preferLang)
      {
        // Order matters for layout: the loader sits above the nav, and the article comes before
        // the trailing spacer.
        IEnumerable<NodeRenderFragment> seq = new NodeRenderFragment[4]
        {
          new NodeRenderFragment(new LinearLoaderNode(isLoading).Invoke)
          , new NodeRenderFragment(new LangNavNode(doc, hook, preferLang).Invoke)
          , new NodeRenderFragment(new ArticleNode(docHtml).Invoke)
          , BasicControls.spaceV4
        };
        NodeRenderFragment nodes = new NodeRenderFragment(new NodesFragment(seq).Invoke);
        // The result is a constant; it changes only when the outer binds rerun this function with
        // a new language or HTML state.
        IAdaptiveValue<NodeRenderFragment> value = AValModule.constant<NodeRenderFragment>(nodes);
        return value;
      }
    }

    /// <summary>
    /// Second stage of the page pipeline: takes the (html, isLoading) pair and binds it to the
    /// preferred-language value.
    /// </summary>
    [Serializable]
    internal sealed class PageForHtml
      : FSharpFunc<Tuple<string, bool>, IAdaptiveValue<NodeRenderFragment>>
    {
      public DocBrief doc;

      public IComponentHook hook;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal PageForHtml(DocBrief doc, IComponentHook hook)
      {
        this.doc = doc;
        this.hook = hook;
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<string, bool> _arg4)
      {
        bool isLoading = _arg4.Item2;
        string docHtml = _arg4.Item1;
        // Because of this bind, a language change rebuilds the page with the same HTML snapshot,
        // and an HTML change rebuilds it with the current language.
        IAdaptiveValue<NodeRenderFragment> value =
        AValModule.bind<string, NodeRenderFragment>
        (
          new PageForLang(doc, hook, isLoading, docHtml)
          , (IAdaptiveValue<string>)((IStoreManager)Hooks.LocalStore(hook)).CreateCVal<string>("PreferLang", "en")
        );
        return value;
      }
    }

    /// <summary>
    /// Reduces a loading state to (html, isLoading) for rendering. NotStartYet gives ("", false),
    /// Loading gives ("", true), Reloading keeps the old HTML with true, and Loaded gives its HTML
    /// with false.
    /// </summary>
    [Serializable]
    internal sealed class HtmlStateMap
      : FSharpFunc<LoadingState<string>, Tuple<string, bool>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal HtmlStateMap()
      {
      }

      public override Tuple<string, bool> Invoke(LoadingState<string> x)
      {
        if (x.IsNotStartYet)
        {
          return new Tuple<string, bool>("", false);
        }
        if (x.IsLoading)
        {
          return new Tuple<string, bool>("", true);
        }
        // During a reload the previous HTML stays visible while the loader shows.
        if (x.IsReloading)
        {
          LoadingState<string>.Reloading reloading = (LoadingState<string>.Reloading)x;
          return new Tuple<string, bool>(reloading.Item, true);
        }
        // Any state not matched above is cast to Loaded, so this mapping covers only the four
        // cases checked here.
        LoadingState<string>.Loaded loaded = (LoadingState<string>.Loaded)x;
        return new Tuple<string, bool>(loaded.Item, false);
      }

      /// <summary>
      /// Shared stateless instance reused for every map call.
      /// </summary>
      internal static readonly HtmlStateMap Instance = new HtmlStateMap();
    }

    /// <summary>
    /// Render function run by the DI component. Its tuple argument carries the hook, navigation
    /// manager and JS runtime, and it returns the adaptive page fragment as an already completed
    /// task.
    /// </summary>
    [Serializable]
    internal sealed class RenderDocPage
      : FSharpFunc<Tuple<IComponentHook, NavigationManager, IJSRuntime>, Task<NodeRenderFragment>>
    {
      public FSharpOption<string> defaultLang;

      public DocBrief doc;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal RenderDocPage(FSharpOption<string> defaultLang, DocBrief doc)
      {
        this.defaultLang = defaultLang;
        this.doc = doc;
      }

      public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, NavigationManager, IJSRuntime> x)
      {
        IComponentHook hook = x.Item1;
        IJSRuntime jsRuntime = x.Item3;
        // Each invocation gets its own HTML state cell, starting at NotStartYet, so the page first
        // renders empty with no loader.
        ChangeableValue<LoadingState<string>> docHtml = new ChangeableValue<LoadingState<string>>(LoadingState<string>.NotStartYet);
        // Setup is deferred to the first after-render event rather than done here, which is where
        // the language callback and the highlight callback are attached.
        Microsoft.FSharp.Control.CommonExtensions.AddToObservable<Unit>((IObservable<Unit>)hook.OnFirstAfterRender, new InitOnFirstRender(this.defaultLang, this.doc, hook, jsRuntime, docHtml));
        // docHtml is mapped to (html, isLoading) and then bound to PageForHtml, so both the
        // loading state and the language feed the final fragment.
        IAdaptiveValue<Tuple<string, bool>> va = AValModule.map<LoadingState<string>, Tuple<string, bool>>(HtmlStateMap.Instance, (IAdaptiveValue<LoadingState<string>>)docHtml);
        // adapt turns the adaptive fragment into a node that re-renders whenever the bound values
        // change.
        NodeRenderFragment adapt = DslAdaptive.adapt.Run(AValModule.bind<Tuple<string, bool>, NodeRenderFragment>(new PageForHtml(doc, hook), va));
        return Task.FromResult<NodeRenderFragment>(adapt);
      }
    }

    /// <summary>
    /// Opens the DI component that hosts RenderDocPage for the given document and default language.
    /// It uses three sequence numbers starting at index and returns index + 3.
    /// </summary>
    [Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DocPageComponent
    {
      public FSharpOption<string> defaultLang;

      public DocBrief doc;

      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string k;

      public DocPageComponent(FSharpOption<string> defaultLang, DocBrief doc, string k)
      {
        this.defaultLang = defaultLang;
        this.doc = doc;
        this.k = k;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<global::Fun.Blazor.DIComponent<global::System.Tuple<global::Fun.Blazor.IComponentHook, global::Microsoft.AspNetCore.Components.NavigationManager, global::Microsoft.JSInterop.IJSRuntime>>>(index);
        int renderFnIndex = index + 1;
        // Keying the component with k makes Blazor treat a different key as a different component
        // instance rather than reusing the old one.
        builder.SetKey((object)this.k);
        // A new RenderDocPage closure is passed on each render, carrying this node's default
        // language and document.
        builder.AddAttribute(renderFnIndex, "RenderFn", (object)new RenderDocPage(this.defaultLang, this.doc));
        int isStaticIndex = renderFnIndex + 1;
        builder.AddAttribute(isStaticIndex, "IsStatic", (object)true);
        int next = isStaticIndex + 1;
        builder.CloseComponent();
        return next;
      }
    }
  }
}
