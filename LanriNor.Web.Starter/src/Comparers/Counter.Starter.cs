/*
 * Builds Blazor render-tree fragments for a server-side starter page. The HtmlFragments closures
 * write a whole HTML document: a doctype, then a head with charset, viewport, title and stylesheet
 * links, then a body holding a supplied root fragment, shared JS interop and two scripts. App adds
 * closures that lay out a MudContainer of header, settings, footer and logs, a MudFab button, and
 * DIComponent instances keyed by new GUIDs. Each fragment takes the owning component, the
 * RenderTreeBuilder and a starting sequence number, and returns the next free number, so callers
 * chain fragments by feeding one result into the next. One DIComponent variant uses a render
 * function that wraps ContentRoot in a CascadingValue publishing an IServiceProvider.
 */
using global::System;
using global::System.Runtime.InteropServices;
using global::System.Threading.Tasks;
using global::Microsoft.FSharp.Core;
using global::Fun.Blazor;

namespace StarterShell
{
    /// <summary>
    /// Each closure's Invoke has the (component, builder, sequence) to next-sequence shape, so
    /// HtmlDocumentFragment can wrap it as new NodeRenderFragment(x.Invoke) and call it inline.
    /// </summary>
    internal static class HtmlFragments
    {
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class MarkupFragment
        {
            /// <summary>
            /// Written with AddMarkupContent, so the string goes out as raw markup rather than
            /// encoded text and must already be well-formed.
            /// </summary>
            public string result;

            public MarkupFragment(string result)
            {
                this.result = result;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent _arg1, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // Uses exactly one sequence number: index 5 writes the markup at 5 and returns 6.
                builder.AddMarkupContent(index, result);
                return index + 1;
            }
        }

        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class CssLinkFragment
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public string href;

            public CssLinkFragment(string href)
            {
                this.href = href;
            }

            /// <summary>
            /// Uses three numbers: the element at index, rel at index+1 and href at index+2. For
            /// example, 10 returns 13. Attributes have to follow OpenElement before any child
            /// frames.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((global::Fun.Blazor.IElementBuilder)global::Fun.Blazor.DslElements_generated.link).Name);
                int relIndex = index + 1;
                builder.AddAttribute(relIndex, "rel", (object)"stylesheet");
                int hrefIndex = relIndex + 1;
                builder.AddAttribute(hrefIndex, "href", (object)href);
                // Closing right after the attributes leaves the link element with no children.
                builder.CloseElement();
                return hrefIndex + 1;
            }
        }

        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class SecondCssLinkFragment
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public string href;

            public SecondCssLinkFragment(string href)
            {
                this.href = href;
            }

            /// <summary>
            /// Same output and the same three-number use as CssLinkFragment; the head renders the
            /// fonts stylesheet through this class.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((global::Fun.Blazor.IElementBuilder)global::Fun.Blazor.DslElements_generated.link).Name);
                int relIndex = index + 1;
                builder.AddAttribute(relIndex, "rel", (object)"stylesheet");
                int hrefIndex = relIndex + 1;
                builder.AddAttribute(hrefIndex, "href", (object)href);
                builder.CloseElement();
                return hrefIndex + 1;
            }
        }

        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class HtmlDocumentFragment
        {
            /// <summary>
            /// Fragment rendered as the first content inside body, before the interop fragment and
            /// the scripts.
            /// </summary>
            public global::Fun.Blazor.NodeRenderFragment rootComp;

            public HtmlDocumentFragment(global::Fun.Blazor.NodeRenderFragment rootComp)
            {
                this.rootComp = rootComp;
            }

            /// <summary>
            /// Writes the whole document inside one region, so the caller's sequence counter moves
            /// by only one, however many frames are written.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int sequence)
            {
                // Numbers inside a region form their own sequence space starting at 0. That keeps
                // the hard-coded 0 to 2 and the counter from 3 apart from the caller's numbers.
                builder.OpenRegion(sequence);
                // The doctype goes out as three raw markup frames, numbered 0, 1 and 2, before any
                // element is opened.
                builder.AddMarkupContent(0, "<!DOCTYPE ");
                builder.AddMarkupContent(1, "html");
                builder.AddMarkupContent(2, ">\n");
                // The counter starts at 3 after the three doctype frames; every later frame takes
                // the next value through seq++ or from a chained fragment's return value.
                int seq = 3;
                // Outermost element of the document, closed near the end of this method, after
                // body is closed.
                builder.OpenElement(seq++, ((global::Fun.Blazor.IElementBuilder)global::Fun.Blazor.DslElements_generated.__nc3d87aa16b886aeb689d65c5).Name);
                builder.OpenElement(seq++, ((global::Fun.Blazor.IElementBuilder)global::Fun.Blazor.DslElements_generated.head).Name);
                // The charset fragment's return value becomes the counter, so the frames after it
                // continue past whatever numbers it used.
                seq = global::Fun.Blazor.DslElementBuilder_extensions.chartsetUTF8.Invoke(comp, builder, seq);

                builder.OpenElement(seq++, ((global::Fun.Blazor.IElementBuilder)global::Fun.Blazor.DslElements_generated.meta).Name);
                builder.AddAttribute(seq++, "name", (object)"viewport");
                // This viewport setting fixes the scale at 1.0 and turns off user zooming.
                builder.AddAttribute(seq++, "content", (object)"width=device-width, initial-scale=1.0, maximum-scale=1.0, user-scalable=no");
                builder.CloseElement();

                builder.OpenElement(seq++, ((global::Fun.Blazor.IElementBuilder)global::Fun.Blazor.DslElements_generated.title).Name);
                // The title is "LanriNor.Web Starter " followed by ServerUtils.version.
                builder.AddContent(seq++, string.Concat("LanriNor.Web", " Starter ", global::LanriNor.Server.StarterUtils.ServerUtils.version));
                builder.CloseElement();

                // An element that carries href "/" and is closed at once, with no content.
                builder.OpenElement(seq++, ((global::Fun.Blazor.IElementBuilder)global::Fun.Blazor.DslElements_generated.__n010340d1e89a81b87c7ad480).Name);
                builder.AddAttribute(seq++, "href", (object)"/");
                builder.CloseElement();

                // Each asset URL gets SYS.cacheByAppVersion as its query string, so the URL
                // changes whenever that value changes and browsers request the file again.
                string mudCss = string.Concat("_content/MudBlazor/MudBlazor.min.css?", SYS.cacheByAppVersion);
                // Wraps the closure and invokes it immediately; it takes three numbers, and its
                // return value moves the counter past them.
                seq = new global::Fun.Blazor.NodeRenderFragment(new HtmlFragments.CssLinkFragment(mudCss).Invoke).Invoke(comp, builder, seq);
                string fontsCss = string.Concat("_content/", "LanriNor.Web", ".Client.Share/fonts/fonts.css?", SYS.cacheByAppVersion);
                seq = new global::Fun.Blazor.NodeRenderFragment(new HtmlFragments.SecondCssLinkFragment(fontsCss).Invoke).Invoke(comp, builder, seq);

                string indexCss = string.Concat("_content/", "LanriNor.Web", ".Client.Share/index.css?", SYS.cacheByAppVersion);
                // The third stylesheet is written inline with the same element-rel-href shape the
                // link closures produce.
                builder.OpenElement(seq++, ((global::Fun.Blazor.IElementBuilder)global::Fun.Blazor.DslElements_generated.link).Name);
                builder.AddAttribute(seq++, "rel", (object)"stylesheet");
                builder.AddAttribute(seq++, "href", (object)indexCss);
                builder.CloseElement();
                // This second CloseElement closes head, which must happen before body is opened at
                // the same nesting level.
                builder.CloseElement();

                builder.OpenElement(seq++, ((global::Fun.Blazor.IElementBuilder)global::Fun.Blazor.DslElements_generated.body).Name);
                // The root content and the shared interop fragment each continue the counter from
                // the other's return value.
                seq = rootComp.Invoke(comp, builder, seq);
                seq = global::LanriNor.Client.Share.JsInterop.sharedJsInterop.Invoke(comp, builder, seq);

                // The MudBlazor script is written before blazor.server.js, in that document order.
                builder.OpenElement(seq++, ((global::Fun.Blazor.IElementBuilder)global::Fun.Blazor.DslElements_generated.script).Name);
                builder.AddAttribute(seq++, "src", (object)string.Concat("_content/MudBlazor/MudBlazor.min.js?", SYS.cacheByAppVersion));
                builder.CloseElement();

                builder.OpenElement(seq++, ((global::Fun.Blazor.IElementBuilder)global::Fun.Blazor.DslElements_generated.script).Name);
                builder.AddAttribute(seq++, "src", (object)"_framework/blazor.server.js");
                builder.CloseElement();

                // Closes body, then the outermost element, then the region, in reverse order of
                // opening, as the builder needs.
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseRegion();
                // The return ignores the inner counter: sequence 0 gives 1.
                return sequence + 1;
            }
        }
    }
}

namespace LanriNor.Server.Starter.UI
{
  using global::Microsoft.AspNetCore.Components.Rendering;
  using global::Fun.Blazor;
  using global::Microsoft.FSharp.Core;
  using global::Microsoft.AspNetCore.Components;
  using global::System.Threading.Tasks;
  using global::Microsoft.FSharp.Control;
  using global::LanriNor.Server.StarterUtils;
  using global::System;
  using global::System.Runtime.InteropServices;
  using global::Microsoft.Extensions.DependencyInjection;

  [AutoOpen]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
  public static partial class App
  {
    /// <summary>
    /// Exposes RootFragment as the module's public value.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::Fun.Blazor.NodeRenderFragment app
    {
      get
      {
        return App.RootFragment;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    internal static global::Fun.Blazor.NodeRenderFragment ContentRoot
    {
      get
      {
        return App.ContentFragment;
      }
    }

    /// <summary>
    /// ScopedDIComponentBuilder and ScopedDIComponentBuilderAlt have the same type but read
    /// different members, ShellBuilder and LayoutBuilder.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    internal static global::Fun.Blazor.ComponentWithChildBuilder<global::Fun.Blazor.DIComponent<global::Fun.Blazor.IComponentHook>> ScopedDIComponentBuilder
    {
      get
      {
        return App.ShellBuilder;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    internal static global::Fun.Blazor.ComponentWithChildBuilder<global::Fun.Blazor.DIComponent<global::Fun.Blazor.IComponentHook>> ScopedDIComponentBuilderAlt
    {
      get
      {
        return App.LayoutBuilder;
      }
    }

    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class SetKeyFragment
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string key;

      public SetKeyFragment(string key)
      {
        this.key = key;
      }

      /// <summary>
      /// SetKey attaches the key to the frame opened just before it and uses no sequence number, so
      /// the index comes back unchanged for the next attribute.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.SetKey((object)key);
        return index;
      }
    }

    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class BodyLayoutFragment
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public IComponent comp;

      public BodyLayoutFragment(IComponent comp)
      {
        this.comp = comp;
      }

      /// <summary>
      /// A RenderFragment runs with its own sequence space, so numbering starts at 0. Each section
      /// gets the previous section's return value, and the last return value is dropped.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        int next = Header.headerSection.Invoke(comp, tb, 0);
        next = Settings.settings.Invoke(comp, tb, next);
        next = Footer.footerSection.Invoke(comp, tb, next);
        Logs.recentLogs.Invoke(comp, tb, next);
      }
    }

    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal static class MudContainerFragment
    {
      /// <summary>
      /// MudContainer at index and ChildContent at index+1, returning index+2. For example, 0
      /// returns 2.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<global::MudBlazor.MudContainer>(index);
        // A new BodyLayoutFragment captures comp on each call, so the child content renders with
        // the same owning component.
        builder.AddAttribute(index + 1, "ChildContent", (object)new RenderFragment(new App.BodyLayoutFragment(comp).Invoke));
        builder.CloseComponent();
        return index + 2;
      }
    }

    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal static class MudFabFragment
    {
      /// <summary>
      /// Numbers 0 to 2 are used directly because this runs as a standalone RenderFragment with its
      /// own sequence space.
      /// </summary>
      internal static void Invoke(RenderTreeBuilder tb)
      {
        tb.OpenComponent<global::MudBlazor.MudFab>(0);
        tb.AddAttribute(1, "Color", (object)global::MudBlazor.Color.Primary);
        // StartIcon is given as a string of SVG path elements, not as a named icon constant.
        tb.AddAttribute(2, "StartIcon", (object)"<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M4 12l1.41 1.41L11 7.83V20h2V7.83l5.58 5.59L20 12l-8-8-8 8z\"/>");
        tb.CloseComponent();
      }
    }

    [global::System.Serializable]
    internal sealed partial class EmptyHookRenderFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
    {
      /// <summary>
      /// One shared instance is made in the static constructor, so every DIComponentFragment render
      /// passes the same RenderFn object.
      /// </summary>
      internal static readonly App.EmptyHookRenderFactory SharedInstance;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal EmptyHookRenderFactory()
      {
      }

      static EmptyHookRenderFactory()
      {
        App.EmptyHookRenderFactory.SharedInstance = new App.EmptyHookRenderFactory();
      }
    }

    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal static class DIComponentFragment
    {
      /// <summary>
      /// Opens DIComponent at index. The key takes no number, RenderFn takes index+1 and IsStatic
      /// takes index+2, and the method returns index+3. For example, 4 returns 7.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<global::Fun.Blazor.DIComponent<global::Fun.Blazor.IComponentHook>>(index);
        // A new GUID is made on every call, so the key never matches the one from the previous
        // render. Blazor's diff then treats the DIComponent as a different component and replaces
        // it instead of updating it.
        string key = string.Concat("DIComponent-", Guid.NewGuid().ToString());
        AttrRenderFragment keyFragment = new AttrRenderFragment(new App.SetKeyFragment(key).Invoke);
        // SetKeyFragment returns index+1 unchanged, so RenderFn lands at index+1.
        int renderFnIndex = keyFragment.Invoke(comp, builder, index + 1);
        builder.AddAttribute(renderFnIndex, "RenderFn", (object) App.EmptyHookRenderFactory.SharedInstance);
        int isStaticIndex = renderFnIndex + 1;
        builder.AddAttribute(isStaticIndex, "IsStatic", (object) false);
        builder.CloseComponent();
        return isStaticIndex + 1;
      }
    }

    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class KeyFragment
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string key;

      public KeyFragment(string key)
      {
        this.key = key;
      }

      /// <summary>
      /// Same behavior as SetKeyFragment: it sets the key on the open component and returns the
      /// index untouched.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.SetKey((object)key);
        return index;
      }
    }

    [global::System.Serializable]
    internal sealed class DisposeScopeFunc : FSharpFunc<Unit, Unit>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpValueOption<IServiceScope> scope;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal DisposeScopeFunc(FSharpValueOption<IServiceScope> scope)
      {
        this.scope = scope;
      }

      /// <summary>
      /// Disposes the held scope only when the option is ValueSome. It returns null, which is how
      /// F# unit is represented at run time.
      /// </summary>
      public override Unit Invoke(Unit _arg1)
      {
        if (this.scope.Tag != 1)
        {
          return null;
        }
        this.scope.Item.Dispose();
        return null;
      }
    }

    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class CascadingServicesAttributes
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public IServiceProvider services;

      public CascadingServicesAttributes(IServiceProvider services)
      {
        this.services = services;
      }

      /// <summary>
      /// Sets the three CascadingValue parameters at index, index+1 and index+2, and returns
      /// index+3. IsFixed true tells Blazor that descendants need not be notified of changes to
      /// Value.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Descendants that ask for a cascading value by this exact name receive the provider.
        builder.AddAttribute(index, "Name", (object) "fun-blazor-scoped-services");
        builder.AddAttribute(index + 1, "IsFixed", (object) true);
        builder.AddAttribute(index + 2, "Value", (object) this.services);
        return index + 3;
      }
    }

    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class CascadingBodyFragment
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public IComponent comp;

      public CascadingBodyFragment(IComponent comp)
      {
        this.comp = comp;
      }

      /// <summary>
      /// Renders ContentRoot from sequence 0, since ChildContent is a RenderFragment with its own
      /// numbering; the returned number is not needed.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        App.ContentRoot.Invoke(comp, tb, 0);
      }
    }

    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class CascadingValueFragment
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public AttrRenderFragment attributes;

      public CascadingValueFragment(AttrRenderFragment attributes)
      {
        this.attributes = attributes;
      }

      /// <summary>
      /// Component at index, the attributes from index+1, then ChildContent at the number the
      /// attributes return. With CascadingServicesAttributes, index 0 gives Name 1, IsFixed 2,
      /// Value 3 and ChildContent 4, and returns 5.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<CascadingValue<IServiceProvider>>(index);
        int next = this.attributes.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "ChildContent", (object) new RenderFragment(new App.CascadingBodyFragment(comp).Invoke));
        builder.CloseComponent();
        return next + 1;
      }
    }

    [global::System.Serializable]
    internal sealed class HookRenderFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
    {
      internal static readonly App.HookRenderFactory SharedInstance;

      static HookRenderFactory()
      {
        App.HookRenderFactory.SharedInstance = new App.HookRenderFactory();
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal HookRenderFactory()
      {
      }

      /// <summary>
      /// Registers a disposal callback, picks a service provider, and returns an already-completed
      /// task holding the CascadingValue fragment.
      /// </summary>
      public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
      {
        FSharpValueOption<IServiceScope> scope = FSharpValueOption<IServiceScope>.ValueNone;
        // The callback gets the value of scope at this point and disposes only if that value is
        // ValueSome.
        CommonExtensions.AddToObservable<Unit>((IObservable<Unit>) hook.OnDispose, (FSharpFunc<Unit, Unit>) new App.DisposeScopeFunc(scope));
        global::Fun.Blazor.DslComponents.ServiceProviderHolder<IServiceProvider> cascadingValueBuilder = new global::Fun.Blazor.DslComponents.ServiceProviderHolder<IServiceProvider>();
        IServiceProvider serviceProvider;
        // Tag 0 (ValueNone) takes the hook's own provider; otherwise the scope's provider is used.
        // Here scope is still ValueNone, so hook.ServiceProvider is chosen.
        if (scope.Tag == 0)
        {
          serviceProvider = hook.ServiceProvider;
        }
        else
        {
          serviceProvider = scope.Item.ServiceProvider;
        }
        // The chosen provider is captured now, so the fragment publishes that same instance
        // whenever it is rendered.
        AttrRenderFragment attributes = new AttrRenderFragment(new App.CascadingServicesAttributes(serviceProvider).Invoke);
        // Task.FromResult returns a task that is already complete, so no asynchronous work happens
        // here.
        return Task.FromResult<NodeRenderFragment>(new NodeRenderFragment(new App.CascadingValueFragment(attributes).Invoke));
      }
    }

    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal static class DIComponentFragmentAlt
    {
      /// <summary>
      /// Same layout and numbering as DIComponentFragment, including a new GUID key on each call.
      /// RenderFn is HookRenderFactory, whose result wraps ContentRoot in the scoped-services
      /// CascadingValue.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<global::Fun.Blazor.DIComponent<global::Fun.Blazor.IComponentHook>>(index);
        string key = string.Concat("DIComponent-", Guid.NewGuid().ToString());
        AttrRenderFragment keyFragment = new AttrRenderFragment(new App.KeyFragment(key).Invoke);
        int renderFnIndex = keyFragment.Invoke(comp, builder, index + 1);
        builder.AddAttribute(renderFnIndex, "RenderFn", (object) App.HookRenderFactory.SharedInstance);
        int isStaticIndex = renderFnIndex + 1;
        builder.AddAttribute(isStaticIndex, "IsStatic", (object) false);
        builder.CloseComponent();
        return isStaticIndex + 1;
      }
    }
  }
}
