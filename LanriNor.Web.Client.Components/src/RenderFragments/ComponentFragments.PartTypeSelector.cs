/*
 * Builds the Blazor render fragments for a part form's type selector and the MudBlazor grid items
 * that hold it. Every fragment's Invoke takes the next free sequence number, writes its frames or
 * attributes into the RenderTreeBuilder, and returns the next number left free, so fragments chain
 * by feeding each return value into the next call. Attribute fragments (grid sizes, required flag,
 * key) run between OpenComponent and CloseComponent. Node fragments are wrapped as ChildContent,
 * where they start again at sequence 0. The selector is a DIComponent that resolves an
 * IToolComponent and gets a function binding the form's Uclass field to a type selector button.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Fun.Blazor;
using MudBlazor;
using LanriNor.Share.Tool;
using LanriNor.Client.Components;

namespace RenderFragments
{
  internal static partial class ComponentFragments
  {
    internal sealed partial class RequiredFragment
    {
      /// <summary>
      /// Writes Required as true and the Text member as RequiredError on the open component, using
      /// two sequence numbers: with index 5, Required goes at 5, RequiredError at 6, and 7 is
      /// returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Required", true);
        int errorIndex = index + 1;
        builder.AddAttribute(errorIndex, "RequiredError", Text);
        return errorIndex + 1;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AttrFragmentForwarder
    {
      /// <summary>
      /// Attribute fragment that every call is passed on to unchanged.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render2;

      public AttrFragmentForwarder(AttrRenderFragment render2)
      {
        this.render2 = render2;
      }

      /// <summary>
      /// Returns whatever sequence number the wrapped fragment returns, so the caller's numbering
      /// carries on as if that fragment had been called directly.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        return render2.Invoke(comp, builder, index);
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ContentInvoker
    {
      /// <summary>
      /// Node fragment rendered as the MudItem's child content.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment _arg1_1;

      /// <summary>
      /// Component passed back into the node fragment, because a plain RenderFragment only receives
      /// the builder.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public ContentInvoker(NodeRenderFragment _arg1_1, IComponent comp)
      {
        this._arg1_1 = _arg1_1;
        this.comp = comp;
      }

      /// <summary>
      /// Child content is a separate RenderFragment with its own frame range, so numbering restarts
      /// at 0 instead of continuing from the parent's index.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        _arg1_1.Invoke(comp, tb, 0);
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MudItemWithAttributes
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment _arg1_0;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment _arg1_1;

      public MudItemWithAttributes(AttrRenderFragment _arg1_0, NodeRenderFragment _arg1_1)
      {
        this._arg1_0 = _arg1_0;
        this._arg1_1 = _arg1_1;
      }

      /// <summary>
      /// Opens a MudItem at index, lets the attribute fragment write from index + 1, then puts
      /// ChildContent at the number it returns. With index 0 and ExtraLargeGrid, xs goes at 1, md
      /// at 2, ChildContent at 3, and 4 is returned. CloseComponent has to come after every
      /// AddAttribute, because Blazor only accepts attributes while the component frame is open.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudItem>(index);
        int contentIndex = _arg1_0.Invoke(comp, builder, index + 1);
        builder.AddAttribute(contentIndex, "ChildContent", new Microsoft.AspNetCore.Components.RenderFragment(new ContentInvoker(_arg1_1, comp).Invoke));
        builder.CloseComponent();
        return contentIndex + 1;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class ExtraLargeGrid
    {
      /// <summary>
      /// Full width (12 of MudBlazor's 12 grid columns) on extra-small screens and 8 columns from
      /// md up. Uses two sequence numbers, index and index + 1.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "xs", 12);
        int mdIndex = index + 1;
        builder.AddAttribute(mdIndex, "md", 8);
        return mdIndex + 1;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SpanTextFragment
    {
      public Microsoft.FSharp.Core.FSharpOption<string> Text;

      public SpanTextFragment(Microsoft.FSharp.Core.FSharpOption<string> text)
      {
        Text = text;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // The element name comes from the span builder's Name, so this emits a plain span.
        builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
        int contentIndex = index + 1;
        // An F# None option is a null reference, so a missing text shows as "_" instead of an
        // empty span.
        string content = (!(Text is null)) ? Text.Value : "_";
        builder.AddContent(contentIndex, content);
        int next = contentIndex + 1;
        // The returned number already counts both the element and its text frame, so the next
        // sibling does not clash with them.
        builder.CloseElement();
        return next;
      }
    }

    [Serializable]
    internal sealed class SpanTextFactory : FSharpFunc<Microsoft.FSharp.Core.FSharpOption<string>, IAdaptiveValue<NodeRenderFragment>>
    {
      [DebuggerNonUserCode]
      internal SpanTextFactory()
      {
      }

      /// <summary>
      /// Wraps the span in a constant adaptive value, so the fragment is built once for the given
      /// option and never signals a change.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(Microsoft.FSharp.Core.FSharpOption<string> v)
      {
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new SpanTextFragment(v).Invoke));
      }

      /// <summary>
      /// Holds no state, so a single shared instance serves every caller.
      /// </summary>
      internal static readonly SpanTextFactory Instance = new SpanTextFactory();
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class IdentityNoOp
    {
      /// <summary>
      /// Writes nothing and returns index unchanged. It serves where an attribute fragment is
      /// required but no attributes are wanted, and the following content keeps the same sequence
      /// number.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        return index;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ContentCallback
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment _arg1_1;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public ContentCallback(NodeRenderFragment _arg1_1, IComponent comp)
      {
        this._arg1_1 = _arg1_1;
        this.comp = comp;
      }

      /// <summary>
      /// Starts the node fragment at sequence 0 inside its own child-content frame.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        _arg1_1.Invoke(comp, tb, 0);
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MudItemWithChildFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment _arg1_0;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment _arg1_1;

      public MudItemWithChildFragment(AttrRenderFragment _arg1_0, NodeRenderFragment _arg1_1)
      {
        this._arg1_0 = _arg1_0;
        this._arg1_1 = _arg1_1;
      }

      /// <summary>
      /// Same layout as MudItemWithAttributes: MudItem at index, attributes from index + 1,
      /// ChildContent at the next free number, and that number plus one returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudItem>(index);
        int contentIndex = _arg1_0.Invoke(comp, builder, index + 1);
        builder.AddAttribute(contentIndex, "ChildContent", new Microsoft.AspNetCore.Components.RenderFragment(new ContentCallback(_arg1_1, comp).Invoke));
        builder.CloseComponent();
        return contentIndex + 1;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class MediumGrid
    {
      /// <summary>
      /// Full width on extra-small screens and 4 of 12 columns from md up, leaving room beside an
      /// 8-column item.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "xs", 12);
        int mdIndex = index + 1;
        builder.AddAttribute(mdIndex, "md", 4);
        return mdIndex + 1;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class KeyAttributeFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string key;

      public KeyAttributeFragment(string key)
      {
        this.key = key;
      }

      /// <summary>
      /// SetKey attaches the key to the element or component opened last and uses no sequence
      /// number, so index comes back unchanged. It must run right after OpenComponent and before
      /// any attribute that should follow it.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.SetKey(key);
        return index;
      }
    }

    [Serializable]
    internal sealed class PartTypeSelectorRender : FSharpFunc<LanriNor.Client.Components.IToolComponent, Task<NodeRenderFragment>>
    {
      /// <summary>
      /// Form whose Uclass field the selector button reads and writes.
      /// </summary>
      public AdaptiveForm<PartCuo, string> partForm;

      /// <summary>
      /// Kept as given. Its negation is what the button receives.
      /// </summary>
      public bool isEditable;

      [DebuggerNonUserCode]
      internal PartTypeSelectorRender(AdaptiveForm<PartCuo, string> partForm, bool isEditable)
      {
        this.partForm = partForm;
        this.isEditable = isEditable;
      }

      /// <summary>
      /// Binds the selector to the form's Uclass field through UseField. It passes
      /// Some(!isEditable) as the third option, an outlined variant and medium size, and leaves the
      /// two null (None) options at their defaults. Task.FromResult hands back an already completed
      /// task, so no asynchronous work takes place.
      /// </summary>
      public override Task<NodeRenderFragment> Invoke(LanriNor.Client.Components.IToolComponent toolComp)
      {
        return Task.FromResult<NodeRenderFragment>(toolComp.TypeSelectorBtn(partForm.UseField<Microsoft.FSharp.Core.FSharpOption<int>>(part => part.Uclass), null, Microsoft.FSharp.Core.FSharpOption<bool>.Some(!isEditable), Microsoft.FSharp.Core.FSharpOption<Variant>.Some(Variant.Outlined), null, Microsoft.FSharp.Core.FSharpOption<Size>.Some(Size.Medium)));
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DIComponentFragment
    {
      public AdaptiveForm<PartCuo, string> partForm;

      public bool isEditable;

      public DIComponentFragment(AdaptiveForm<PartCuo, string> partForm, bool isEditable)
      {
        this.partForm = partForm;
        this.isEditable = isEditable;
      }

      /// <summary>
      /// With index 10: the DIComponent opens at 10, the key uses no number, RenderFn goes at 11,
      /// IsStatic at 12, and 13 is returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<DIComponent<LanriNor.Client.Components.IToolComponent>>(index);
        int keyIndex = index + 1;
        // A new Guid is drawn on every call. The key therefore differs between renders, and
        // Blazor's diff treats the DIComponent as a new instance each time, not as an update of
        // the previous one.
        string key = $"DIComponent-{Guid.NewGuid()}";
        AttrRenderFragment keyAttr = new AttrRenderFragment(new KeyAttributeFragment(key).Invoke);
        int renderFnIndex = keyAttr.Invoke(comp, builder, keyIndex);
        // The render function gets the form and the editability flag captured at this call, and
        // the DIComponent calls it with the IToolComponent it resolves.
        builder.AddAttribute(renderFnIndex, "RenderFn", new PartTypeSelectorRender(partForm, isEditable));
        int isStaticIndex = renderFnIndex + 1;
        // Passed as false, taking the non-static option of the DIComponent parameter.
        builder.AddAttribute(isStaticIndex, "IsStatic", false);
        int next = isStaticIndex + 1;
        builder.CloseComponent();
        return next;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class HeightStyleBuilder
    {
      /// <summary>
      /// Appends "height: 100%; " to the given builder and returns that same builder, so further
      /// style entries can be chained after it.
      /// </summary>
      internal static StringBuilder Invoke(StringBuilder style)
      {
        return style.Append("height").Append(": ").Append("100%").Append("; ");
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ContentRelay
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment _arg1_1;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public ContentRelay(NodeRenderFragment _arg1_1, IComponent comp)
      {
        this._arg1_1 = _arg1_1;
        this.comp = comp;
      }

      /// <summary>
      /// Renders the captured node fragment from sequence 0 with the captured component.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        _arg1_1.Invoke(comp, tb, 0);
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MudItemWithAttrsAndChild
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment _arg1_0;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment _arg1_1;

      public MudItemWithAttrsAndChild(AttrRenderFragment _arg1_0, NodeRenderFragment _arg1_1)
      {
        this._arg1_0 = _arg1_0;
        this._arg1_1 = _arg1_1;
      }

      /// <summary>
      /// Opens the MudItem, writes its attributes, adds child content through ContentRelay, and
      /// closes it. The return value is one past the ChildContent attribute.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudItem>(index);
        int contentIndex = _arg1_0.Invoke(comp, builder, index + 1);
        builder.AddAttribute(contentIndex, "ChildContent", new Microsoft.AspNetCore.Components.RenderFragment(new ContentRelay(_arg1_1, comp).Invoke));
        builder.CloseComponent();
        return contentIndex + 1;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class ExtraSmallGrid
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Sets only xs to 12, so the item spans the full row unless MudBlazor's larger breakpoint
        // defaults apply. Uses one sequence number.
        builder.AddAttribute(index, "xs", 12);
        return index + 1;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SpanContentFragment
    {
      public Microsoft.FSharp.Core.FSharpOption<string> Text;

      public SpanContentFragment(Microsoft.FSharp.Core.FSharpOption<string> text)
      {
        Text = text;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
        int contentIndex = index + 1;
        // As with SpanTextFragment, None shows as "_".
        string content = (!(Text is null)) ? Text.Value : "_";
        builder.AddContent(contentIndex, content);
        int next = contentIndex + 1;
        builder.CloseElement();
        return next;
      }
    }

    [Serializable]
    internal sealed class SpanContentFactory : FSharpFunc<Microsoft.FSharp.Core.FSharpOption<string>, IAdaptiveValue<NodeRenderFragment>>
    {
      [DebuggerNonUserCode]
      internal SpanContentFactory()
      {
      }

      /// <summary>
      /// Same constant adaptive span as SpanTextFactory, built on SpanContentFragment.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(Microsoft.FSharp.Core.FSharpOption<string> v)
      {
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new SpanContentFragment(v).Invoke));
      }

      /// <summary>
      /// One shared instance, as the factory holds no fields.
      /// </summary>
      internal static readonly SpanContentFactory Instance = new SpanContentFactory();
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class IdentityNoOpFragment
    {
      /// <summary>
      /// An empty attribute fragment that leaves the sequence number where it was.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        return index;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ComponentContentHolder
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment _arg1_1;

      public ComponentContentHolder(IComponent comp, NodeRenderFragment _arg1_1)
      {
        this.comp = comp;
        this._arg1_1 = _arg1_1;
      }

      /// <summary>
      /// Like the other content wrappers: the captured component goes back into the node fragment,
      /// starting at 0 in the child frame.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        _arg1_1.Invoke(comp, tb, 0);
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FormRenderState
    {
      /// <summary>
      /// Values shared by the form's render step: the part form, the editability flag, the I18n
      /// instance, and a node fragment that is already built.
      /// </summary>
      public AdaptiveForm<PartCuo, string> partForm;

      public bool isEditable;

      public Fun.Blazor.I18n.I18n I18n;

      /// <summary>
      /// Node fragment captured next to the form state and kept for rendering.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment render1;

      public FormRenderState(AdaptiveForm<PartCuo, string> partForm, bool isEditable, Fun.Blazor.I18n.I18n i18n, NodeRenderFragment render1)
      {
        this.partForm = partForm;
        this.isEditable = isEditable;
        I18n = i18n;
        this.render1 = render1;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ContentTrigger
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment _arg1_1;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public ContentTrigger(NodeRenderFragment _arg1_1, IComponent comp)
      {
        this._arg1_1 = _arg1_1;
        this.comp = comp;
      }

      /// <summary>
      /// Starts the wrapped node fragment at sequence 0 inside its own child-content frame.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        _arg1_1.Invoke(comp, tb, 0);
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class MudGridFragment
    {
      /// <summary>
      /// Attribute fragment for the grid, written before its content.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment _arg1_0;

      /// <summary>
      /// Node fragment rendered inside the grid.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment _arg1_1;

      public MudGridFragment(AttrRenderFragment _arg1_0, NodeRenderFragment _arg1_1)
      {
        this._arg1_0 = _arg1_0;
        this._arg1_1 = _arg1_1;
      }
    }
  }
}
