/*
 * Builds the render-tree output for a MudBlazor MudInput<string> that edits a string field of an
 * AdaptiveForm<NCFileUpdateDto, string>. It does this with small closure classes whose Invoke
 * methods match the shape of Fun.Blazor's fragment delegates. FileFormRenderer.Invoke opens the
 * component and nests ten attribute fragments. Each wrapper first runs the fragment it holds, then
 * writes one attribute at the sequence number that fragment returned, so attributes come out from
 * the innermost wrapper to the outermost. Every Invoke takes the next free sequence number and
 * returns the one after the last frame it wrote. Edits go out through an F# setter, Escape
 * restores the form default, and the adornment click hands its captured state to
 * AdornmentClickState's asynchronous handler.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.FSharp.Core;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using LanriNor.Client.CNC;
using CNCArchiveManager = LanriNor.Client.CNC.CNCArchiveManager;
using LanriNor.Client.Components;
using LanriNor.Share.CNC;

namespace ArchiveComparison {

  internal static partial class CncFileRenderers {

    internal sealed partial class FolderRenderState {

      /// <summary>
      /// Stores the folder detail, the optional hide-job-button flag, both component services, the
      /// labels and a node fragment exactly as passed, with no null or range checks, so later
      /// rendering code can read them from one object.
      /// </summary>
      public FolderRenderState(CNCArchiveManager.NCFolderDetail ncFolder, FSharpOption<bool> hideJobBtn, ISystemComponent coreComp, IProcessComponent processComp, NamedValue<string, int> labels, NodeRenderFragment render1) {
        this.ncFolder = ncFolder;
        this.hideJobBtn = hideJobBtn;
        this.coreComp = coreComp;
        this.processComp = processComp;
        this.Labels = labels;
        this.render1 = render1;
      }
    }

    /// <summary>
    /// Writes a single Typo attribute set to the button variant and consumes one sequence number:
    /// called with index 5, it writes at 5 and returns 6. The component argument is ignored.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
    internal static class TypoAttributeRenderer {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.AddAttribute(index, "Typo", (object)Typo.button);
        return index + 1;
      }
    }

    /// <summary>
    /// Emits the captured Text as a content frame at the given sequence number and returns index +
    /// 1. Because Text is a public field, a later assignment changes what the next Invoke writes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TextContentRenderer {

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Text;

      public TextContentRenderer(string text) {
        this.Text = text;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.AddContent(index, Text);
        return index + 1;
      }
    }

    /// <summary>
    /// Adapts a Fun.Blazor node fragment to a one-argument render delegate. Invoke always starts
    /// the node at sequence 0, so the wrapped node numbers its frames from zero inside that
    /// fragment instead of continuing the caller's numbering.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ComponentBodyRenderer {

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public ComponentBodyRenderer(NodeRenderFragment node, IComponent comp) {
        this.node = node;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb) {
        node.Invoke(comp, tb, 0);
      }
    }

    /// <summary>
    /// Only holds an attribute fragment and a node fragment side by side. It has no Invoke and adds
    /// no behaviour of its own.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FragmentPair {

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment attributes;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;

      public FragmentPair(AttrRenderFragment attributes, NodeRenderFragment node) {
        this.attributes = attributes;
        this.node = node;
      }
    }

    /// <summary>
    /// Innermost link of FileFormRenderer's attribute chain. It writes style, ReadOnly and Value at
    /// index, index + 1 and index + 2, then returns index + 3. ReadOnly follows isDisabled, while
    /// the separate Disabled attribute further out follows the loading flag.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class InputStyleRenderer {

      public bool isDisabled;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string ValueText;

      public InputStyleRenderer(bool isDisabled, string valueText) {
        this.isDisabled = isDisabled;
        this.ValueText = valueText;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        // The string "font-size: 12px; " is built on a pooled StringBuilder. ToString runs inside
        // try, so the text exists before the builder goes back to the pool. The finally block
        // returns the builder even if AddAttribute throws.
        System.Text.StringBuilder style = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try {
          builder.AddAttribute(index, "style", style.Append("font-size").Append(": ").Append(12).Append("px; ").ToString());
        } finally {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(style);
        }
        builder.AddAttribute(index + 1, "ReadOnly", isDisabled);
        builder.AddAttribute(index + 2, "Value", (object)ValueText);
        return index + 3;
      }
    }

    [Serializable, StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ValueSetterAdapter {

      public FSharpFunc<FSharpOption<string>, Unit> setF;

      public ValueSetterAdapter(FSharpFunc<FSharpOption<string>, Unit> setF) {
        this.setF = setF;
      }

      internal void Invoke(string value) {
        setF.Invoke(FSharpOption<string>.Some(value));
      }
    }

    /// <summary>
    /// Runs the inner chain first, then writes ValueChanged at the index it returned. The
    /// EventCallback is created with comp as receiver, so Blazor dispatches each edit through that
    /// component.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ValueChangedRenderer {

      public FSharpFunc<FSharpOption<string>, Unit> setF;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public ValueChangedRenderer(FSharpFunc<FSharpOption<string>, Unit> setF, AttrRenderFragment render) {
        this.setF = setF;
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute<string>(next, "ValueChanged", EventCallback.Factory.Create<string>(comp, new Action<string>(new ValueSetterAdapter(setF).Invoke)));
        return next + 1;
      }
    }

    /// <summary>
    /// Adds Immediate = true after the inner chain, consuming exactly one sequence number.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ImmediateRenderer {

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public ImmediateRenderer(AttrRenderFragment render) {
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Immediate", true);
        return next + 1;
      }
    }

    /// <summary>
    /// Same wrapper pattern as above: inner chain first, then Margin.Dense at the index the inner
    /// chain returned, and that index + 1 goes back to the caller.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MarginRenderer {

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public MarginRenderer(AttrRenderFragment render) {
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Margin", (object)Margin.Dense);
        return next + 1;
      }
    }

    /// <summary>
    /// Sets the adornment icon from inline SVG path markup held as a string literal, not from a
    /// named icon constant. It still uses one sequence number.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AdornmentIconRenderer {

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public AdornmentIconRenderer(AttrRenderFragment render) {
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "AdornmentIcon", (object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17 3H5c-1.11 0-2 .9-2 2v14c0 1.1.89 2 2 2h14c1.1 0 2-.9 2-2V7l-4-4zm-5 16c-1.66 0-3-1.34-3-3s1.34-3 3-3 3 1.34 3 3-1.34 3-3 3zm3-10H5V5h10v4z\"/>");
        return next + 1;
      }
    }

    /// <summary>
    /// Sets the adornment colour to Color.Primary after the inner chain has written its attributes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AdornmentColorRenderer {

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public AdornmentColorRenderer(AttrRenderFragment render) {
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "AdornmentColor", (object)Color.Primary);
        return next + 1;
      }
    }

    /// <summary>
    /// The Adornment value is chosen once per render by FileFormRenderer: End when hasChanges is
    /// true, otherwise None. With None, MudInput shows no adornment, so the icon, colour and click
    /// attributes have nothing visible to act on.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AdornmentRenderer {

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Adornment Adornment;

      public AdornmentRenderer(AttrRenderFragment render, Adornment adornment) {
        this.render = render;
        this.Adornment = adornment;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Adornment", (object)Adornment);
        return next + 1;
      }
    }

    /// <summary>
    /// Sets the adornment icon size to Size.Small, one attribute and one sequence number.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class IconSizeRenderer {

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public IconSizeRenderer(AttrRenderFragment render) {
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "IconSize", (object)Size.Small);
        return next + 1;
      }
    }

    /// <summary>
    /// Disabled mirrors isLoading, the same flag whose setter is handed to the adornment click
    /// state. It is separate from ReadOnly, which follows isDisabled.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DisabledRenderer {

      public bool isLoading;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public DisabledRenderer(bool isLoading, AttrRenderFragment render) {
        this.isLoading = isLoading;
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Disabled", isLoading);
        return next + 1;
      }
    }

    [Serializable, StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class AdornmentClickState {

      /// <summary>
      /// Fields copied from AdornmentClickRenderer when the click callback is built. The handler
      /// receives the loading setter rather than the flag value, so it can change the flag that
      /// drives Disabled.
      /// </summary>
      public CNCArchiveManager.NCFolderDetail ncFolder;

      public IComponentHook hook;

      public CNCApi cncApi;

      public CNCArchiveManager.NCObjectFile row;

      public NCFileUpdateDto fileFormDefault;

      public AdaptiveForm<NCFileUpdateDto, string> fileForm;

      public FSharpFunc<bool, Unit> setIsLoading;

      public AdornmentClickState(CNCArchiveManager.NCFolderDetail ncFolder, IComponentHook hook, CNCApi cncApi, CNCArchiveManager.NCObjectFile row, NCFileUpdateDto fileFormDefault, AdaptiveForm<NCFileUpdateDto, string> fileForm, FSharpFunc<bool, Unit> setIsLoading) {
        this.ncFolder = ncFolder;
        this.hook = hook;
        this.cncApi = cncApi;
        this.row = row;
        this.fileFormDefault = fileFormDefault;
        this.fileForm = fileForm;
        this.setIsLoading = setIsLoading;
      }
    }

    /// <summary>
    /// Outermost link of the attribute chain, writing OnAdornmentClick last. A fresh
    /// AdornmentClickState and EventCallback are created on every Invoke, that is, on every render
    /// of the input.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AdornmentClickRenderer {

      public CNCArchiveManager.NCFolderDetail ncFolder;

      public IComponentHook hook;

      public CNCApi cncApi;

      public CNCArchiveManager.NCObjectFile row;

      public NCFileUpdateDto fileFormDefault;

      public AdaptiveForm<NCFileUpdateDto, string> fileForm;

      public FSharpFunc<bool, Unit> setIsLoading;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public AdornmentClickRenderer(CNCArchiveManager.NCFolderDetail ncFolder, IComponentHook hook, CNCApi cncApi, CNCArchiveManager.NCObjectFile row, NCFileUpdateDto fileFormDefault, AdaptiveForm<NCFileUpdateDto, string> fileForm, FSharpFunc<bool, Unit> setIsLoading, AttrRenderFragment render) {
        this.ncFolder = ncFolder;
        this.hook = hook;
        this.cncApi = cncApi;
        this.row = row;
        this.fileFormDefault = fileFormDefault;
        this.fileForm = fileForm;
        this.setIsLoading = setIsLoading;
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        // The Func<MouseEventArgs, Task> overload lets Blazor await the asynchronous handler.
        // Using comp as receiver routes the event through the rendering component.
        builder.AddAttribute<MouseEventArgs>(next, "OnAdornmentClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Func<MouseEventArgs, Task>(new AdornmentClickState(ncFolder, hook, cncApi, row, fileFormDefault, fileForm, setIsLoading).Invoke)));
        return next + 1;
      }
    }

    /// <summary>
    /// Resets the whole form, not just the text, to fileFormDefault when a key-up event reports the
    /// key "Escape".
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class EscapeKeyHandler {

      public NCFileUpdateDto fileFormDefault;

      public AdaptiveForm<NCFileUpdateDto, string> fileForm;

      public EscapeKeyHandler(NCFileUpdateDto fileFormDefault, AdaptiveForm<NCFileUpdateDto, string> fileForm) {
        this.fileFormDefault = fileFormDefault;
        this.fileForm = fileForm;
      }

      internal void Invoke(KeyboardEventArgs e) {
        // string.Equals with two strings is an ordinal, case-sensitive comparison, so only the
        // exact key name "Escape" matches. Every other key falls through and does nothing.
        if (string.Equals(e.Key, "Escape")) {
          fileForm.SetValue(fileFormDefault);
          return;
        }
      }
    }

    /// <summary>
    /// Renders one MudInput from values captured when this instance was built. hasChanges,
    /// isLoading, isDisabled and Text are plain field values read at Invoke time, not live
    /// bindings.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FileFormRenderer {

      public CNCArchiveManager.NCFolderDetail ncFolder;

      public IComponentHook hook;

      public CNCApi cncApi;

      public CNCArchiveManager.NCObjectFile row;

      public NCFileUpdateDto fileFormDefault;

      public AdaptiveForm<NCFileUpdateDto, string> fileForm;

      public bool hasChanges;

      public FSharpFunc<FSharpOption<string>, Unit> setF;

      public FSharpOption<string> Text;

      public FSharpFunc<bool, Unit> setIsLoading;

      public bool isLoading;

      public bool isDisabled;

      public FileFormRenderer(CNCArchiveManager.NCFolderDetail ncFolder, IComponentHook hook, CNCApi cncApi, CNCArchiveManager.NCObjectFile row, NCFileUpdateDto fileFormDefault, AdaptiveForm<NCFileUpdateDto, string> fileForm, bool hasChanges, FSharpFunc<FSharpOption<string>, Unit> setF, FSharpOption<string> text, FSharpFunc<bool, Unit> setIsLoading, bool isLoading, bool isDisabled) {
        this.ncFolder = ncFolder;
        this.hook = hook;
        this.cncApi = cncApi;
        this.row = row;
        this.fileFormDefault = fileFormDefault;
        this.fileForm = fileForm;
        this.hasChanges = hasChanges;
        this.setF = setF;
        this.Text = text;
        this.setIsLoading = setIsLoading;
        this.isLoading = isLoading;
        this.isDisabled = isDisabled;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        // The index passed in is used by OpenComponent itself, which is why the attribute chain
        // below starts at index + 1.
        builder.OpenComponent<MudInput<string>>(index);
        // A None text becomes an empty string, so the Value attribute written here is never null
        // from this path.
        string valueText = Operators.DefaultArg<string>(Text, "");
        // The adornment appears only while hasChanges is true; otherwise it is None.
        Adornment adornment = hasChanges ? Adornment.End : Adornment.None;

        // Each following line wraps the previous fragment, so the attributes are written from the
        // first line down to the last. Starting at index + 1, the style, ReadOnly and Value
        // attributes take index + 1 to index + 3. The nine wrappers that follow each take the next
        // number, from index + 4 up to index + 12.
        AttrRenderFragment attributes = new AttrRenderFragment(new InputStyleRenderer(isDisabled, valueText).Invoke);
        attributes = new AttrRenderFragment(new ValueChangedRenderer(setF, attributes).Invoke);
        attributes = new AttrRenderFragment(new ImmediateRenderer(attributes).Invoke);
        attributes = new AttrRenderFragment(new MarginRenderer(attributes).Invoke);
        attributes = new AttrRenderFragment(new AdornmentIconRenderer(attributes).Invoke);
        attributes = new AttrRenderFragment(new AdornmentColorRenderer(attributes).Invoke);
        attributes = new AttrRenderFragment(new AdornmentRenderer(attributes, adornment).Invoke);
        attributes = new AttrRenderFragment(new IconSizeRenderer(attributes).Invoke);
        attributes = new AttrRenderFragment(new DisabledRenderer(isLoading, attributes).Invoke);
        attributes = new AttrRenderFragment(new AdornmentClickRenderer(ncFolder, hook, cncApi, row, fileFormDefault, fileForm, setIsLoading, attributes).Invoke);

        // Traced with index 0: OpenComponent uses 0 and the attributes occupy 1 through 12. next
        // is 13, OnKeyUp is written at 13, and the method returns 14 as the caller's next free
        // sequence number.
        int next = attributes.Invoke(comp, builder, index + 1);
        builder.AddAttribute<KeyboardEventArgs>(next, "OnKeyUp", EventCallback.Factory.Create<KeyboardEventArgs>(comp, new Action<KeyboardEventArgs>(new EscapeKeyHandler(fileFormDefault, fileForm).Invoke)));
        // All attributes, OnKeyUp included, are added before CloseComponent, because Blazor
        // accepts attribute frames only directly after the open frame.
        builder.CloseComponent();
        return next + 1;
      }
    }

    /// <summary>
    /// An attribute fragment that writes nothing and returns index unchanged. A fragment chained
    /// after it therefore reuses the same sequence number.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
    internal static class NoOpRenderer {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        return index;
      }
    }
  }
}
