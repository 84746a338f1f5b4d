/*
 * Builds a dialog for uploading one image or drawing file for a part, and a button that opens that
 * dialog, out of small render objects. Each object holds captured values and an Invoke that writes
 * frames into a RenderTreeBuilder starting at a given sequence number and returns the next free
 * number. Callers chain attribute fragments and node fragments by passing that number along. One
 * ChangeableValue of an optional IBrowserFile is created each time the dialog's render function
 * runs. The file picker writes it inside a transaction, and the adaptive save button rebinds on
 * it; clicking that button hands the part id, callbacks, services and file cell to
 * UploadShapeFileAsync.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Css.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Components.Part;
using LanriNor.Client.Share;

namespace RenderFragments
{
  internal static partial class UploadDialogBuilders
  {
    /// <summary>
    /// Writes the chosen option into the shared file cell inside transact, so adaptive values bound
    /// to it, such as the save button's Disabled state, see one change and are re-evaluated.
    /// Passing None (null) clears the selection.
    /// </summary>
    internal static void SetSelectedFile(ChangeableValue<FSharpOption<IBrowserFile>> file_, FSharpOption<IBrowserFile> fn_)
    {
      TransactionModule.transact<Unit>((FSharpFunc<Unit, Unit>) new UploadDialogBuilders.FileValueSetter(file_, fn_));
    }
    /// <summary>
    /// Attribute fragment that sets the render-tree key of the frame just opened. A key takes no
    /// sequence number, so Invoke hands back the index it received unchanged.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class KeyedFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Key;

      public KeyedFragment(string k_)
      {
        this.Key = k_;
      }

      internal int Invoke(IComponent comp_, RenderTreeBuilder builder, int index)
      {
        // SetKey applies to the element or component opened last, so this fragment has to run
        // right after the OpenComponent it keys.
        builder.SetKey((object) this.Key);
        return index;
      }
    }
    /// <summary>
    /// Click handler that ignores the mouse event and calls onClose with unit.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CloseClickHandler
    {
      public FSharpFunc<Unit, Unit> onClose;

      public CloseClickHandler(FSharpFunc<Unit, Unit> onClose_)
      {
        this.onClose = onClose_;
      }

      internal void Invoke(MouseEventArgs delegateArg0)
      {
        this.onClose.Invoke((Unit) null);
      }
    }
    /// <summary>
    /// Renders a MudIconButton pinned to the top-right corner whose click runs onClose.
    /// UploadDialogRenderer uses it as the whole title content when the translated title is empty.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CloseIconButtonRenderer
    {
      public FSharpFunc<Unit, Unit> onClose;

      public CloseIconButtonRenderer(FSharpFunc<Unit, Unit> onClose_)
      {
        this.onClose = onClose_;
      }

      internal int Invoke(IComponent comp_, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudIconButton>(index);
        // Sequence numbers are used in order: the component at index, style at index+1, Icon at
        // index+2, OnClick at index+3, and index+4 is returned. For example, index 0 returns 4.
        int index_1 = index + 1;
        // The pooled StringBuilder is returned in finally even if AddAttribute throws, and
        // ToString has already copied the text before the builder goes back to the pool.
        StringBuilder stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          // Produces "position: absolute; top: 0px; right: 0px; background-color:
          // var(--mud-palette-background); ".
          builder.AddAttribute(index_1, "style", (object) stringBuilder.Append("position").Append(": ").Append("absolute").Append("; ").Append("top").Append(": ").Append(0).Append("px; ").Append("right").Append(": ").Append(0).Append("px; ").Append("background-color").Append(": ").Append("var(--mud-palette-background)").Append("; ").ToString());
        }
        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
        }
        int index_3 = index_1 + 1;
        // The icon is given as an inline SVG markup string rather than as a named constant.
        builder.AddAttribute(index_3, "Icon", (object) "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
        int index_4 = index_3 + 1;
        // The EventCallback is created with comp_ as its receiver, so Blazor lets that component
        // re-render after onClose runs. A fresh CloseClickHandler is built on every render.
        builder.AddAttribute<MouseEventArgs>(index_4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>((object) comp_, new Action<MouseEventArgs>(new UploadDialogBuilders.CloseClickHandler(this.onClose).Invoke)));
        int index_5 = index_4 + 1;
        builder.CloseComponent();
        return index_5;
      }
    }
    /// <summary>
    /// Adapts a NodeRenderFragment to a Blazor RenderFragment. It resolves the optional component
    /// to null when absent and starts at sequence 0, because each RenderFragment has its own
    /// sequence space.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FragmentInvoker
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public FragmentInvoker(NodeRenderFragment fragment_, FSharpOption<IComponent> comp_)
      {
        this.fragment = fragment_;
        this.comp = comp_;
      }

      internal void Invoke(RenderTreeBuilder tb_)
      {
        // The returned index is discarded because no frame follows inside this fragment.
        int index = this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, (IComponent) null), tb_, 0);
      }
    }
    /// <summary>
    /// Passes a node fragment to the enclosing component as its TitleContent parameter, using one
    /// sequence slot.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TitleContentAttribute
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;

      public TitleContentAttribute(NodeRenderFragment fragment_)
      {
        this.fragment = fragment_;
      }

      internal int Invoke(IComponent comp_, RenderTreeBuilder builder, int index)
      {
        RenderTreeBuilder builder_ = builder;
        int sequence = index;
        string name = "TitleContent";
        // The component is wrapped in Some here and unwrapped again by FragmentInvoker, so the
        // title renders against the same component that receives the attribute.
        FSharpOption<IComponent> some = FSharpOption<IComponent>.Some(comp_);
        builder_.AddAttribute(sequence, name, (object) new RenderFragment(new UploadDialogBuilders.FragmentInvoker(this.fragment, some).Invoke));
        return index + 1;
      }
    }
    /// <summary>
    /// Forwards to another attribute fragment unchanged and returns whatever index that fragment
    /// returns. It is used on the empty-title path.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AttributePassThrough
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render2;

      public AttributePassThrough(AttrRenderFragment render2_)
      {
        this.render2 = render2_;
      }

      internal int Invoke(IComponent comp_, RenderTreeBuilder builder, int index)
      {
        return this.render2.Invoke(comp_, builder, index);
      }
    }
    /// <summary>
    /// Writes a value as text content in one sequence slot. On the non-empty title path it shows
    /// the translated dialog title.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ContentRenderer
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public object x;

      public ContentRenderer(object x_)
      {
        this.x = x_;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.x);
        return index + 1;
      }
    }
    /// <summary>
    /// Click handler for the header's corner button: the mouse event is ignored and onClose is
    /// called with unit.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DialogCloseHandler
    {
      public FSharpFunc<Unit, Unit> onClose;

      public DialogCloseHandler(FSharpFunc<Unit, Unit> onClose_)
      {
        this.onClose = onClose_;
      }

      internal void Invoke(MouseEventArgs delegateArg0)
      {
        this.onClose.Invoke((Unit) null);
      }
    }
    /// <summary>
    /// Renders the header used when the title is non-empty: a div with class dialog-title holding
    /// the title fragment, followed by a MudIconButton whose click runs onClose.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DialogHeaderRenderer
    {
      public FSharpFunc<Unit, Unit> onClose;
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public NodeRenderFragment title;

      public DialogHeaderRenderer(FSharpFunc<Unit, Unit> onClose_, NodeRenderFragment title_)
      {
        this.onClose = onClose_;
        this.title = title_;
      }

      internal int Invoke(IComponent comp_, RenderTreeBuilder builder, int sequence)
      {
        // OpenRegion restarts numbering at 0 inside the region. The header therefore takes one
        // slot of the parent, and sequence + 1 is returned however many frames the title uses.
        builder.OpenRegion(sequence);
        builder.OpenElement(0, ((IElementBuilder) DslElements_generated.div).Name);
        NodeRenderFragment nodeRenderFragment = this.title;
        IComponent comp_1 = comp_;
        RenderTreeBuilder builder1 = builder;
        // The class attribute is added before the title fragment runs, because Blazor requires an
        // element's attributes to come before its child frames.
        builder.AddAttribute(1, "class", "dialog-title");
        // The title's frames start at 2 inside the region, and the index it returns numbers the
        // icon button that follows the div.
        int index = nodeRenderFragment.Invoke(comp_1, builder1, 2);
        builder.CloseElement();
        builder.OpenComponent<MudIconButton>(index);
        int index_1 = index + 1;
        StringBuilder stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          // Same corner style string as the stand-alone button: absolute at top 0px and right 0px,
          // with the palette background color.
          builder.AddAttribute(index_1, "style", (object) stringBuilder.Append("position").Append(": ").Append("absolute").Append("; ").Append("top").Append(": ").Append(0).Append("px; ").Append("right").Append(": ").Append(0).Append("px; ").Append("background-color").Append(": ").Append("var(--mud-palette-background)").Append("; ").ToString());
        }
        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
        }
        int index_3 = index_1 + 1;
        builder.AddAttribute(index_3, "Icon", (object) "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
        int index_4 = index_3 + 1;
        // Receiver is comp_, so after onClose the owning component may re-render; a new
        // DialogCloseHandler is built on each render.
        builder.AddAttribute<MouseEventArgs>(index_4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>((object) comp_, new Action<MouseEventArgs>(new UploadDialogBuilders.DialogCloseHandler(this.onClose).Invoke)));
        builder.CloseComponent();
        builder.CloseRegion();
        // Returns the parent's next slot, not the region-local index, since in the parent the
        // region itself used only sequence.
        return sequence + 1;
      }
    }
    /// <summary>
    /// Does the same job as FragmentInvoker on the non-empty header path: it runs the fragment from
    /// 0 against the optional component, or against null.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CompFragmentInvoker
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public CompFragmentInvoker(NodeRenderFragment fragment_, FSharpOption<IComponent> comp_)
      {
        this.fragment = fragment_;
        this.comp = comp_;
      }

      internal void Invoke(RenderTreeBuilder tb_)
      {
        int index = this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, (IComponent) null), tb_, 0);
      }
    }
    /// <summary>
    /// Sets the header fragment as the dialog's TitleContent parameter, using one sequence slot.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DialogTitleContent
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;

      public DialogTitleContent(NodeRenderFragment fragment_)
      {
        this.fragment = fragment_;
      }

      internal int Invoke(IComponent comp_, RenderTreeBuilder builder, int index)
      {
        RenderTreeBuilder builder_ = builder;
        int sequence = index;
        string name = "TitleContent";
        FSharpOption<IComponent> some = FSharpOption<IComponent>.Some(comp_);
        builder_.AddAttribute(sequence, name, (object) new RenderFragment(new UploadDialogBuilders.CompFragmentInvoker(this.fragment, some).Invoke));
        return index + 1;
      }
    }
    /// <summary>
    /// Pass-through wrapper used on the non-empty title path. It returns the index the wrapped
    /// fragment returns.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AttrPassThroughTwo
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render2;

      public AttrPassThroughTwo(AttrRenderFragment render2_)
      {
        this.render2 = render2_;
      }

      internal int Invoke(IComponent comp_, RenderTreeBuilder builder, int index)
      {
        return this.render2.Invoke(comp_, builder, index);
      }
    }
    /// <summary>
    /// F# function that transact runs from SetSelectedFile. It stores fn in the shared file cell.
    /// </summary>
    [Serializable]
    internal sealed class FileValueSetter : FSharpFunc<Unit, Unit>
    {
      public ChangeableValue<FSharpOption<IBrowserFile>> file;
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpOption<IBrowserFile> fn;

      [DebuggerNonUserCode]
      internal FileValueSetter(ChangeableValue<FSharpOption<IBrowserFile>> file_, FSharpOption<IBrowserFile> fn_)
      {
        this.file = file_;
        this.fn = fn_;
      }

      public override Unit Invoke(Unit unitVar0)
      {
        // The assignment lives in this function rather than in SetSelectedFile so that the write
        // to the cell happens inside the transaction.
        this.file.Value = this.fn;
        return (Unit) null;
      }
    }
    /// <summary>
    /// Handler given to the file picker. It wraps the picked file in Some and stores it through
    /// SetSelectedFile.
    /// </summary>
    [Serializable]
    internal sealed class FileSelectedHandler : FSharpFunc<IBrowserFile, Unit>
    {
      public ChangeableValue<FSharpOption<IBrowserFile>> file;

      [DebuggerNonUserCode]
      internal FileSelectedHandler(ChangeableValue<FSharpOption<IBrowserFile>> file_)
      {
        this.file = file_;
      }

      public override Unit Invoke(IBrowserFile x)
      {
        UploadDialogBuilders.SetSelectedFile(this.file, FSharpOption<IBrowserFile>.Some(x));
        return (Unit) null;
      }
    }
    /// <summary>
    /// Adapts the F# handler to the Action&lt;IBrowserFile&gt; that EventCallback.Factory needs.
    /// The handler's unit result is dropped.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FileChangedForwarder
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpFunc<IBrowserFile, Unit> fn;

      public FileChangedForwarder(FSharpFunc<IBrowserFile, Unit> fn_)
      {
        this.fn = fn_;
      }

      internal void Invoke(IBrowserFile delegateArg0)
      {
        this.fn.Invoke(delegateArg0);
      }
    }
    /// <summary>
    /// Attributes for MudFileUpload: the accepted file extensions, and the FilesChanged callback
    /// that records the picked file.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FileInputAttributes
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpFunc<IBrowserFile, Unit> fn;

      public FileInputAttributes(FSharpFunc<IBrowserFile, Unit> fn_)
      {
        this.fn = fn_;
      }

      internal int Invoke(IComponent comp_, RenderTreeBuilder builder, int index)
      {
        // Extensions are given as one comma-separated string, in the form of the HTML accept
        // attribute.
        builder.AddAttribute(index, "Accept", (object) ".png, .jpg, .jpeg, .dxf, .stl");
        int index_1 = index + 1;
        // The callback's receiver is comp_, so the component can re-render after the file cell is
        // written. Two slots are used, index and index+1, and index+2 is returned.
        builder.AddAttribute<IBrowserFile>(index_1, "FilesChanged", EventCallback.Factory.Create<IBrowserFile>((object) comp_, new Action<IBrowserFile>(new UploadDialogBuilders.FileChangedForwarder(this.fn).Invoke)));
        return index_1 + 1;
      }
    }
    /// <summary>
    /// Attribute fragment that writes a for attribute with forId into one slot. The id may be null,
    /// as it is when FileUploadButtonTemplate builds it.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ForAttribute
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public string forId;

      public ForAttribute(string forId_)
      {
        this.forId = forId_;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Uses exactly one sequence number whatever forId holds.
        builder.AddAttribute(index, "for", (object) this.forId);
        return index + 1;
      }
    }
    /// <summary>
    /// Runs the wrapped for-attribute fragment first in the picker button's attribute chain and
    /// returns its index.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class LeadingAttributes
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render1;

      public LeadingAttributes(AttrRenderFragment render1_)
      {
        this.render1 = render1_;
      }

      internal int Invoke(IComponent comp_, RenderTreeBuilder builder, int index)
      {
        return this.render1.Invoke(comp_, builder, index);
      }
    }
    /// <summary>
    /// Appends HtmlTag = label after the wrapped attributes, so the MudButton's root element is a
    /// label. It uses one extra slot.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class LabelTagAttributes
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public LabelTagAttributes(AttrRenderFragment render_)
      {
        this.render = render_;
      }

      internal int Invoke(IComponent comp_, RenderTreeBuilder builder, int index)
      {
        // The wrapped attributes are written first; HtmlTag takes the index they return.
        int index_ = this.render.Invoke(comp_, builder, index);
        builder.AddAttribute(index_, "HtmlTag", (object) "label");
        return index_ + 1;
      }
    }
    /// <summary>
    /// Body of the picker button: a centered flex column holding a large icon and the translated
    /// select-file text.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SelectFileButtonContent
    {
      public I18n i18n;

      public SelectFileButtonContent(I18n i18n_)
      {
        this.i18n = i18n_;
      }

      internal int Invoke(IComponent comp_, RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((IElementBuilder) DslElements_generated.div).Name);
        int index_1 = index + 1;
        StringBuilder stringBuilder1 = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          RenderTreeBuilder renderTreeBuilder = builder;
          int index_2 = index_1;
          string name = "style";
          // The full style reads "height: 100%; width: 100%; display: flex; flex-direction:
          // column; align-items: center; justify-content: center; gap: 4px; ".
          StringBuilder stringBuilder2 = stringBuilder1.Append("height").Append(": ").Append("100%").Append("; ").Append("width").Append(": ").Append("100%").Append("; ").Append("display").Append(": ").Append("flex").Append("; ").Append("flex-direction").Append(": ").Append("column").Append("; ").Append("align-items").Append(": ").Append("center").Append("; ").Append("justify-content").Append(": ").Append("center").Append("; ").Append("gap").Append(": ");
          int num = 4;
          CultureInfo invariantCulture = CultureInfo.InvariantCulture;
          // The gap number is formatted with the invariant culture and then given a px suffix,
          // which yields "4px".
          string from = num.ToString((string) null, (IFormatProvider) invariantCulture) + "px";
          string str2 = stringBuilder2.Append(from).Append("; ").ToString();
          renderTreeBuilder.AddAttribute(index_2, name, (object) str2);
        }
        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder1);
        }
        // The div's style took index+1, so the MudIcon opens at index+2.
        int index_4 = index_1 + 1;
        builder.OpenComponent<MudIcon>(index_4);
        int index_5 = index_4 + 1;
        StringBuilder stringBuilder3 = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          RenderTreeBuilder renderTreeBuilder = builder;
          int index_2 = index_5;
          string name = "style";
          StringBuilder stringBuilder2 = stringBuilder3.Append("font-size").Append(": ").Append("100px").Append("; ");
          // Sets the icon's font-size to 100px and appends its opacity from the value 0.8.
          string str2 = stringBuilder2.Append("opacity").Append(": ").Append(0.8).Append("; ").ToString();
          renderTreeBuilder.AddAttribute(index_2, name, (object) str2);
        }
        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder3);
        }
        int index_7 = index_5 + 1;
        builder.AddAttribute(index_7, "Icon", (object) "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M21 19V5c0-1.1-.9-2-2-2H5c-1.1 0-2 .9-2 2v14c0 1.1.9 2 2 2h14c1.1 0 2-.9 2-2zM8.5 13.5l2.5 3.01L14.5 12l4.5 6H5l3.5-4.5z\"/>");
        int index_8 = index_7 + 1;
        builder.CloseComponent();
        int sequence = index_8;
        // Text comes from the translation key Common.BtnSelectFile. It sits after the icon inside
        // the div, before CloseElement.
        string str = this.i18n.tran("Common.BtnSelectFile");
        builder.AddContent(sequence, (object) str);
        int index_9 = sequence + 1;
        builder.CloseElement();
        // Example: with index 0, the div is at 0, its style at 1, MudIcon at 2, the icon style at
        // 3, Icon at 4 and the text at 5, and 6 is returned.
        return index_9;
      }
    }
    /// <summary>
    /// Child content of the picker button. It renders from 0 against the captured component.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ChildContentRenderer
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public NodeRenderFragment children;
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public ChildContentRenderer(NodeRenderFragment children_, IComponent comp_)
      {
        this.children = children_;
        this.comp = comp_;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        int index = this.children.Invoke(this.comp, tb, 0);
      }
    }
    /// <summary>
    /// Renders a MudButton: the component at index, attributes from index+1, and ChildContent at
    /// the index they return. For example, index 0 with two attribute slots puts ChildContent at 3
    /// and returns 4.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ButtonWithChildren
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public AttrRenderFragment attrs;
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public NodeRenderFragment children;

      public ButtonWithChildren(AttrRenderFragment attrs_, NodeRenderFragment children_)
      {
        this.attrs = attrs_;
        this.children = children_;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudButton>(index);
        int index_ = this.attrs.Invoke(comp, builder, index + 1);
        // ChildContent is added after all attributes and before CloseComponent. A new
        // RenderFragment is built on each render.
        builder.AddAttribute(index_, "ChildContent", (MulticastDelegate) new RenderFragment(new UploadDialogBuilders.ChildContentRenderer(this.children, comp).Invoke));
        builder.CloseComponent();
        return index_ + 1;
      }
    }
    /// <summary>
    /// Adapts the picker button fragment to a RenderFragment, running it from sequence 0 against
    /// the optional component or null.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class OptionalCompRenderer
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public NodeRenderFragment render;
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public OptionalCompRenderer(NodeRenderFragment render_, FSharpOption<IComponent> comp_)
      {
        this.render = render_;
        this.comp = comp_;
      }

      internal void Invoke(RenderTreeBuilder tb_)
      {
        int index = this.render.Invoke(Operators.DefaultArg<IComponent>(this.comp, (IComponent) null), tb_, 0);
      }
    }
    /// <summary>
    /// Builds the RenderFragment that FileUploadComponent passes to MudFileUpload as
    /// ActivatorContent.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FileUploadButtonTemplate
    {
      public I18n i18n;
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public FileUploadButtonTemplate(I18n i18n_, FSharpOption<IComponent> comp_)
      {
        this.i18n = i18n_;
        this.comp = comp_;
      }

      /// <summary>
      /// Renders the picker button as a label; a click on it (the upload's activator) opens the
      /// file chooser.
      /// </summary>
      internal RenderFragment Invoke()
      {
        // MudBlazor 7 gives its activator no input id: the upload opens the chooser itself on a
        // click of its activator content, so the label is left without a for id.
        string id = null;
        AttrRenderFragment attrRenderFragment1 = new AttrRenderFragment(new UploadDialogBuilders.ForAttribute(id).Invoke);
        AttrRenderFragment attrRenderFragment2 = new AttrRenderFragment(new UploadDialogBuilders.LeadingAttributes(attrRenderFragment1).Invoke);
        // The attribute chain runs in this order: for at the first slot, then HtmlTag = label
        // after it, which gives two slots in all.
        AttrRenderFragment attrRenderFragment3 = new AttrRenderFragment(new UploadDialogBuilders.LabelTagAttributes(attrRenderFragment2).Invoke);
        NodeRenderFragment nodeRenderFragment = new NodeRenderFragment(new UploadDialogBuilders.SelectFileButtonContent(this.i18n).Invoke);
        // The button pairs the label attributes with the icon-and-text body.
        NodeRenderFragment fragment = new NodeRenderFragment(new UploadDialogBuilders.ButtonWithChildren(attrRenderFragment3, nodeRenderFragment).Invoke);
        // A None component becomes Some(null) here, so OptionalCompRenderer ends up passing null
        // in that case as well.
        IComponent comp_ = Operators.DefaultArg<IComponent>(this.comp, (IComponent) null);
        FSharpOption<IComponent> some = FSharpOption<IComponent>.Some(comp_);
        return new RenderFragment(new UploadDialogBuilders.OptionalCompRenderer(fragment, some).Invoke);
      }
    }
    /// <summary>
    /// Renders MudFileUpload&lt;IBrowserFile&gt;, which takes one file, with its attributes and the
    /// label button as its activator.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FileUploadComponent
    {
      public I18n i18n;
      public ChangeableValue<FSharpOption<IBrowserFile>> file;

      public FileUploadComponent(I18n i18n_, ChangeableValue<FSharpOption<IBrowserFile>> file_)
      {
        this.i18n = i18n_;
        this.file = file_;
      }

      internal int Invoke(IComponent comp_, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudFileUpload<IBrowserFile>>(index);
        int index_1 = index + 1;
        // The handler captures the shared file cell, so a pick made here is what enables the save
        // button.
        UploadDialogBuilders.FileSelectedHandler fileSelectedHandler = new UploadDialogBuilders.FileSelectedHandler(this.file);
        AttrRenderFragment attrRenderFragment = new AttrRenderFragment(new UploadDialogBuilders.FileInputAttributes(fileSelectedHandler).Invoke);
        // Accept and FilesChanged take index+1 and index+2. ActivatorContent then gets index+3 and
        // index+4 is returned.
        int comp_1 = attrRenderFragment.Invoke(comp_, builder, index_1);
        RenderTreeBuilder builder_ = builder;
        int sequence = comp_1;
        string name = "ActivatorContent";
        FSharpOption<IComponent> some = FSharpOption<IComponent>.Some(comp_);
        // FileUploadButtonTemplate.Invoke runs now, during this render, and the attribute holds
        // the RenderFragment it returns.
        builder_.AddAttribute(sequence, name, (object) new UploadDialogBuilders.FileUploadButtonTemplate(this.i18n, some).Invoke());
        int index_ = comp_1 + 1;
        builder.CloseComponent();
        return index_;
      }
    }
    /// <summary>
    /// Stateless attribute fragment that sets Color to Info in one slot.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class ColorAttribute
    {
      internal static int Invoke(IComponent comp_, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Color", (object) Color.Info);
        return index + 1;
      }
    }
    /// <summary>
    /// Writes its string as text content in one slot.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TextContent
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public string x;

      public TextContent(string x_)
      {
        this.x = x_;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, (object) this.x);
        return index + 1;
      }
    }
    /// <summary>
    /// Child content for MudText, rendered from 0 against the captured component.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TextChildContent
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public NodeRenderFragment children;
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public TextChildContent(NodeRenderFragment children_, IComponent comp_)
      {
        this.children = children_;
        this.comp = comp_;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        int index = this.children.Invoke(this.comp, tb, 0);
      }
    }
    /// <summary>
    /// Renders MudText with attributes followed by ChildContent, numbered the same way as the
    /// MudButton renderers.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TextComponent
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public AttrRenderFragment attrs;
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public NodeRenderFragment children;

      public TextComponent(AttrRenderFragment attrs_, NodeRenderFragment children_)
      {
        this.attrs = attrs_;
        this.children = children_;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudText>(index);
        int index_ = this.attrs.Invoke(comp, builder, index + 1);
        builder.AddAttribute(index_, "ChildContent", (MulticastDelegate) new RenderFragment(new UploadDialogBuilders.TextChildContent(this.children, comp).Invoke));
        builder.CloseComponent();
        return index_ + 1;
      }
    }
    /// <summary>
    /// Empty attribute fragment: it writes nothing and returns i, so it uses no sequence numbers.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class IdentityRenderer
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i)
      {
        return i;
      }
    }
    [Serializable]
    internal sealed partial class AdaptiveFragmentSelector : FSharpFunc<FSharpOption<IBrowserFile>, IAdaptiveValue<NodeRenderFragment>>
    {
      [DebuggerNonUserCode]
      internal AdaptiveFragmentSelector()
      {
      }

      /// <summary>
      /// One shared instance; the type holds no fields, so reusing it across renders carries no
      /// state between them.
      /// </summary>
      internal static readonly AdaptiveFragmentSelector Instance = new AdaptiveFragmentSelector();
    }
    /// <summary>
    /// Wraps in a div the fragment produced by binding the file cell through
    /// AdaptiveFragmentSelector, so that part follows changes to the selection.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FileAdaptiveContainer
    {
      public ChangeableValue<FSharpOption<IBrowserFile>> file;

      public FileAdaptiveContainer(ChangeableValue<FSharpOption<IBrowserFile>> file_)
      {
        this.file = file_;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((IElementBuilder) DslElements_generated.div).Name);
        int index_ = index + 1;
        // adapt.Run turns the adaptive fragment into a node fragment. The div takes index, the
        // adaptive part starts at index+1, and CloseElement uses no number.
        int index_1 = DslAdaptive.adapt.Run(AValModule.bind<FSharpOption<IBrowserFile>, NodeRenderFragment>((FSharpFunc<FSharpOption<IBrowserFile>, IAdaptiveValue<NodeRenderFragment>>) UploadDialogBuilders.AdaptiveFragmentSelector.Instance, (IAdaptiveValue<FSharpOption<IBrowserFile>>) this.file)).Invoke(comp, builder, index_);
        builder.CloseElement();
        return index_1;
      }
    }
    /// <summary>
    /// Style combinator that appends a centered flex column with the given gap. For example, value
    /// "8px" adds "display: flex; flex-direction: column; align-items: center; gap: 8px; ".
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FlexColumnStyle
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public string value;

      public FlexColumnStyle(string value)
      {
        this.value = value;
      }

      internal StringBuilder Invoke(StringBuilder sb)
      {
        return sb.Append("display").Append(": ").Append("flex").Append("; ").Append("flex-direction").Append(": ").Append("column").Append("; ").Append("align-items").Append(": ").Append("center").Append("; ").Append("gap").Append(": ").Append(this.value).Append("; ");
      }
    }
    /// <summary>
    /// Style combinator that runs comb first and then appends "padding: 20px; ", so the padding
    /// follows whatever comb wrote.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class PaddedStyle
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public CombineKeyValue comb;

      public PaddedStyle(CombineKeyValue comb)
      {
        this.comb = comb;
      }

      internal StringBuilder Invoke(StringBuilder sb)
      {
        StringBuilder stringBuilder = this.comb.Invoke(sb);
        return stringBuilder.Append("padding").Append(": ").Append(20).Append("px; ");
      }
    }
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class UploadDialogState
    {
      /// <summary>
      /// Holds the translator and the shared file cell. UploadDialogRenderer builds the dialog body
      /// from this object's Invoke.
      /// </summary>
      public I18n i18n;
      public ChangeableValue<FSharpOption<IBrowserFile>> file;

      public UploadDialogState(I18n i18n_, ChangeableValue<FSharpOption<IBrowserFile>> file_)
      {
        this.i18n = i18n_;
        this.file = file_;
      }
    }
    /// <summary>
    /// Adapts the body fragment for the DialogContent parameter, running it from 0 against the
    /// optional component or null.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DialogContentFragment
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public DialogContentFragment(NodeRenderFragment fragment_, FSharpOption<IComponent> comp_)
      {
        this.fragment = fragment_;
        this.comp = comp_;
      }

      internal void Invoke(RenderTreeBuilder tb_)
      {
        int index = this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, (IComponent) null), tb_, 0);
      }
    }
    /// <summary>
    /// Runs the title attributes and then adds DialogContent at the next index. It returns one past
    /// that index.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DialogContentAttributes
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;

      public DialogContentAttributes(AttrRenderFragment render_, NodeRenderFragment fragment_)
      {
        this.render = render_;
        this.fragment = fragment_;
      }

      internal int Invoke(IComponent comp_, RenderTreeBuilder builder, int index)
      {
        // Title attributes are written first, so TitleContent's slot comes before DialogContent's.
        int num = this.render.Invoke(comp_, builder, index);
        RenderTreeBuilder builder_ = builder;
        int sequence = num;
        string name = "DialogContent";
        FSharpOption<IComponent> some = FSharpOption<IComponent>.Some(comp_);
        builder_.AddAttribute(sequence, name, (object) new RenderFragment(new UploadDialogBuilders.DialogContentFragment(this.fragment, some).Invoke));
        return num + 1;
      }
    }
    /// <summary>
    /// Save button attributes: the filled variant, the primary color, and Disabled taken from x.
    /// They use three slots.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ButtonVariantAttributes
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public bool x;

      public ButtonVariantAttributes(bool x_)
      {
        this.x = x_;
      }

      internal int Invoke(IComponent comp_, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Variant", (object) Variant.Filled);
        int index_1 = index + 1;
        builder.AddAttribute(index_1, "Color", (object) Color.Primary);
        int index_2 = index_1 + 1;
        builder.AddAttribute(index_2, "Disabled", (object) this.x);
        return index_2 + 1;
      }
    }
    /// <summary>
    /// Click handler that returns the upload Task, which the EventCallback awaits.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class UploadClickHandler
    {
      public int partId;
      public FSharpFunc<Unit, Unit> onClose;
      public FSharpOption<FSharpFunc<string, Unit>> onUploaded;
      public IComponentHook hook;
      public ToolApi toolApi;
      public ISnackbar snack;
      public ChangeableValue<FSharpOption<IBrowserFile>> file;

      public UploadClickHandler(int partId_, FSharpFunc<Unit, Unit> onClose_, FSharpOption<FSharpFunc<string, Unit>> onUploaded_, IComponentHook hook_, ToolApi toolApi_, ISnackbar snack_, ChangeableValue<FSharpOption<IBrowserFile>> file_)
      {
        this.partId = partId_;
        this.onClose = onClose_;
        this.onUploaded = onUploaded_;
        this.hook = hook_;
        this.toolApi = toolApi_;
        this.snack = snack_;
        this.file = file_;
      }

      internal Task Invoke(MouseEventArgs x_1)
      {
        // The argument order here is partId, onUploaded, onClose, which differs from the field
        // order, and the last argument is passed as null. The file cell itself is passed, not the
        // option value seen when the button was built.
        return UploadDialogBuilders.UploadShapeFileAsync(this.partId, this.onUploaded, this.onClose, this.hook, this.toolApi, this.snack, this.file, null);
      }
    }
    /// <summary>
    /// Appends the async OnClick after the wrapped variant attributes and returns one past its
    /// slot.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class UploadButtonAttributes
    {
      public int partId;
      public FSharpFunc<Unit, Unit> onClose;
      public FSharpOption<FSharpFunc<string, Unit>> onUploaded;
      public IComponentHook hook;
      public ToolApi toolApi;
      public ISnackbar snack;
      public ChangeableValue<FSharpOption<IBrowserFile>> file;
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public UploadButtonAttributes(int partId_, FSharpFunc<Unit, Unit> onClose_, FSharpOption<FSharpFunc<string, Unit>> onUploaded_, IComponentHook hook_, ToolApi toolApi_, ISnackbar snack_, ChangeableValue<FSharpOption<IBrowserFile>> file_, AttrRenderFragment render_)
      {
        this.partId = partId_;
        this.onClose = onClose_;
        this.onUploaded = onUploaded_;
        this.hook = hook_;
        this.toolApi = toolApi_;
        this.snack = snack_;
        this.file = file_;
        this.render = render_;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int comp_1 = this.render.Invoke(comp, builder, index);
        // The Func<MouseEventArgs, Task> overload lets Blazor await the upload before it treats
        // the click as handled and re-renders comp.
        builder.AddAttribute<MouseEventArgs>(comp_1, "OnClick", EventCallback.Factory.Create<MouseEventArgs>((object) comp, new Func<MouseEventArgs, Task>(new UploadDialogBuilders.UploadClickHandler(this.partId, this.onClose, this.onUploaded, this.hook, this.toolApi, this.snack, this.file).Invoke)));
        return comp_1 + 1;
      }
    }
    /// <summary>
    /// Writes the translated save label as text in one slot.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ButtonLabelContent
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public string x;

      public ButtonLabelContent(string x_)
      {
        this.x = x_;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, (object) this.x);
        return index + 1;
      }
    }
    /// <summary>
    /// Child content of the save button, rendered from 0 against the captured component.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ButtonChildContent
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public NodeRenderFragment children;
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public ButtonChildContent(NodeRenderFragment children_, IComponent comp_)
      {
        this.children = children_;
        this.comp = comp_;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        int index = this.children.Invoke(this.comp, tb, 0);
      }
    }
    /// <summary>
    /// Renders the save MudButton: the component at index, attributes from index+1, then
    /// ChildContent; it returns one past ChildContent's slot.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SaveButton
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public AttrRenderFragment attrs;
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public NodeRenderFragment children;

      public SaveButton(AttrRenderFragment attrs_, NodeRenderFragment children_)
      {
        this.attrs = attrs_;
        this.children = children_;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudButton>(index);
        int index_ = this.attrs.Invoke(comp, builder, index + 1);
        builder.AddAttribute(index_, "ChildContent", (MulticastDelegate) new RenderFragment(new UploadDialogBuilders.ButtonChildContent(this.children, comp).Invoke));
        builder.CloseComponent();
        return index_ + 1;
      }
    }
    /// <summary>
    /// Function that AValModule.bind runs each time the file cell changes. Each run produces a new
    /// save button fragment.
    /// </summary>
    [Serializable]
    internal sealed class SaveButtonAdaptive : FSharpFunc<FSharpOption<IBrowserFile>, IAdaptiveValue<NodeRenderFragment>>
    {
      public int partId;
      public FSharpFunc<Unit, Unit> onClose;
      public FSharpOption<FSharpFunc<string, Unit>> onUploaded;
      public IComponentHook hook;
      public ToolApi toolApi;
      public ISnackbar snack;
      public I18n i18n;
      public ChangeableValue<FSharpOption<IBrowserFile>> file;

      [DebuggerNonUserCode]
      internal SaveButtonAdaptive(int partId_, FSharpFunc<Unit, Unit> onClose_, FSharpOption<FSharpFunc<string, Unit>> onUploaded_, IComponentHook hook_, ToolApi toolApi_, ISnackbar snack_, I18n i18n_, ChangeableValue<FSharpOption<IBrowserFile>> file_)
      {
        this.partId = partId_;
        this.onClose = onClose_;
        this.onUploaded = onUploaded_;
        this.hook = hook_;
        this.toolApi = toolApi_;
        this.snack = snack_;
        this.i18n = i18n_;
        this.file = file_;
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<IBrowserFile> file)
      {
        // F# represents None as null, so the button is disabled exactly while no file has been
        // picked.
        bool flag = file == null;
        AttrRenderFragment attrRenderFragment1 = new AttrRenderFragment(new UploadDialogBuilders.ButtonVariantAttributes(flag).Invoke);
        AttrRenderFragment attrRenderFragment2 = new AttrRenderFragment(new UploadDialogBuilders.UploadButtonAttributes(this.partId, this.onClose, this.onUploaded, this.hook, this.toolApi, this.snack, this.file, attrRenderFragment1).Invoke);
        // Label text comes from the translation key Common.BtnSave and is read each time a new
        // button is built.
        string id = this.i18n.tran("Common.BtnSave");
        NodeRenderFragment nodeRenderFragment = new NodeRenderFragment(new UploadDialogBuilders.ButtonLabelContent(id).Invoke);
        NodeRenderFragment fragment = new NodeRenderFragment(new UploadDialogBuilders.SaveButton(attrRenderFragment2, nodeRenderFragment).Invoke);
        // The result is wrapped as a constant; the bind on the file cell is what swaps in a new
        // button when the selection changes.
        return AValModule.constant<NodeRenderFragment>(fragment);
      }
    }
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class FragmentList
    {
      /// <summary>
      /// Fragments for the dialog actions. UploadDialogRenderer gives it a one-element array
      /// holding the adaptive save button.
      /// </summary>
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public IEnumerable<NodeRenderFragment> fragments;

      public FragmentList(IEnumerable<NodeRenderFragment> fragments)
      {
        this.fragments = fragments;
      }
    }
    /// <summary>
    /// Adapts the actions fragment for the DialogActions parameter, running it from 0 against the
    /// optional component or null.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DialogActionsContent
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public DialogActionsContent(NodeRenderFragment fragment_, FSharpOption<IComponent> comp_)
      {
        this.fragment = fragment_;
        this.comp = comp_;
      }

      internal void Invoke(RenderTreeBuilder tb_)
      {
        int index = this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, (IComponent) null), tb_, 0);
      }
    }
    /// <summary>
    /// Renders the MudDialog. The title content is chosen by whether the translation is empty,
    /// DialogContent comes from UploadDialogState, and DialogActions holds the adaptive save
    /// button.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class UploadDialogRenderer
    {
      public int partId;
      public FSharpFunc<Unit, Unit> onClose;
      public FSharpOption<FSharpFunc<string, Unit>> onUploaded;
      public IComponentHook hook;
      public ToolApi toolApi;
      public ISnackbar snack;
      public I18n i18n;
      public ChangeableValue<FSharpOption<IBrowserFile>> file;

      public UploadDialogRenderer(int partId_, FSharpFunc<Unit, Unit> onClose_, FSharpOption<FSharpFunc<string, Unit>> onUploaded_, IComponentHook hook_, ToolApi toolApi_, ISnackbar snack_, I18n i18n_, ChangeableValue<FSharpOption<IBrowserFile>> file_)
      {
        this.partId = partId_;
        this.onClose = onClose_;
        this.onUploaded = onUploaded_;
        this.hook = hook_;
        this.toolApi = toolApi_;
        this.snack = snack_;
        this.i18n = i18n_;
        this.file = file_;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudDialog>(index);
        int index_ = index + 1;
        // Title text comes from the translation key Common.BtnUploadFile.
        string title = this.i18n.tran("Common.BtnUploadFile");
        NodeRenderFragment fragment1;
        AttrRenderFragment attrRenderFragment1;
        // A null or empty translation gives title content made of the corner button alone.
        // Otherwise the text and the button sit together in a region inside the header.
        if (string.IsNullOrEmpty(title))
        {
          fragment1 = new NodeRenderFragment(new UploadDialogBuilders.CloseIconButtonRenderer(this.onClose).Invoke);
          AttrRenderFragment fragment2 = new AttrRenderFragment(new UploadDialogBuilders.TitleContentAttribute(fragment1).Invoke);
          attrRenderFragment1 = new AttrRenderFragment(new UploadDialogBuilders.AttributePassThrough(fragment2).Invoke);
        }
        else
        {
          object x = title;
          NodeRenderFragment fragment = new NodeRenderFragment(new UploadDialogBuilders.ContentRenderer(x).Invoke);
          NodeRenderFragment fragment2 = new NodeRenderFragment(new UploadDialogBuilders.DialogHeaderRenderer(this.onClose, fragment).Invoke);
          AttrRenderFragment fragment3 = new AttrRenderFragment(new UploadDialogBuilders.DialogTitleContent(fragment2).Invoke);
          attrRenderFragment1 = new AttrRenderFragment(new UploadDialogBuilders.AttrPassThroughTwo(fragment3).Invoke);
        }
        AttrRenderFragment attrRenderFragment2 = attrRenderFragment1;
        // content first holds the body that is built from the translator and the shared file cell.
        NodeRenderFragment content = new NodeRenderFragment(new UploadDialogBuilders.UploadDialogState(this.i18n, this.file).Invoke);
        AttrRenderFragment fragment4 = new AttrRenderFragment(new UploadDialogBuilders.DialogContentAttributes(attrRenderFragment2, content).Invoke);
        // The save button is bound to this.file, the same cell the picker writes, which is what
        // links selection to the button's Disabled state.
        IEnumerable<NodeRenderFragment> fragments = (IEnumerable<NodeRenderFragment>) new NodeRenderFragment[1]{ DslAdaptive.adapt.Run(AValModule.bind<FSharpOption<IBrowserFile>, NodeRenderFragment>((FSharpFunc<FSharpOption<IBrowserFile>, IAdaptiveValue<NodeRenderFragment>>) new UploadDialogBuilders.SaveButtonAdaptive(this.partId, this.onClose, this.onUploaded, this.hook, this.toolApi, this.snack, this.i18n, this.file), (IAdaptiveValue<FSharpOption<IBrowserFile>>) this.file)) };
        // Reassigning content does not alter fragment4, which captured the body delegate when it
        // was built.
        content = new NodeRenderFragment(new UploadDialogBuilders.FragmentList(fragments).Invoke);
        // Slots: MudDialog at index, TitleContent at index+1, DialogContent at index+2,
        // DialogActions at index+3, and index+4 is returned. For example, index 0 returns 4.
        int num = fragment4.Invoke(comp, builder, index_);
        RenderTreeBuilder builder_ = builder;
        int sequence = num;
        string name = "DialogActions";
        FSharpOption<IComponent> some = FSharpOption<IComponent>.Some(comp);
        builder_.AddAttribute(sequence, name, (object) new RenderFragment(new UploadDialogBuilders.DialogActionsContent(content, some).Invoke));
        int index_1 = num + 1;
        builder.CloseComponent();
        return index_1;
      }
    }
    /// <summary>
    /// RenderFn for a DIComponent. It receives the injected hook, share store, tool API and
    /// snackbar, and returns the dialog fragment.
    /// </summary>
    [Serializable]
    internal sealed class UploadDialogFactory : FSharpFunc<Tuple<IComponentHook, IShareStore, ToolApi, ISnackbar>, Task<NodeRenderFragment>>
    {
      public int partId;
      public FSharpFunc<Unit, Unit> onClose;
      public FSharpOption<FSharpFunc<string, Unit>> onUploaded;

      [DebuggerNonUserCode]
      internal UploadDialogFactory(int partId_, FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<string, Unit>> onUploaded_)
      {
        this.partId = partId_;
        this.onClose = onClose;
        this.onUploaded = onUploaded_;
      }

      public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore, ToolApi, ISnackbar> x)
      {
        IComponentHook item1 = x.Item1;
        IShareStore item2 = x.Item2;
        ToolApi item3 = x.Item3;
        ISnackbar item4 = x.Item4;
        // Reads the current I18n value from the share store at the time of the call.
        I18n i18n = ShareStore.GetI18n(item2).Value;
        // A new, empty file cell is made on each call, so the dialog built here starts without a
        // selection.
        ChangeableValue<FSharpOption<IBrowserFile>> file = new ChangeableValue<FSharpOption<IBrowserFile>>((FSharpOption<IBrowserFile>) null);
        // Returns an already completed task; nothing is awaited.
        return Task.FromResult<NodeRenderFragment>(new NodeRenderFragment(new UploadDialogBuilders.UploadDialogRenderer(this.partId, this.onClose, this.onUploaded, item1, item3, item4, i18n, file).Invoke));
      }
    }
    /// <summary>
    /// Renders a DIComponent that gets a new key on each render and has UploadDialogFactory as its
    /// RenderFn, which receives the services the dialog uses.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ShapeUploaderDialogContent
    {
      public int partId;
      public FSharpFunc<Unit, Unit> onClose;
      public FSharpOption<FSharpFunc<string, Unit>> onUploaded;

      public ShapeUploaderDialogContent(int partId_, FSharpFunc<Unit, Unit> onClose_, FSharpOption<FSharpFunc<string, Unit>> onUploaded_)
      {
        this.partId = partId_;
        this.onClose = onClose_;
        this.onUploaded = onUploaded_;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore, ToolApi, ISnackbar>>>(index);
        int index_ = index + 1;
        string prefix = "DIComponent-";
        Guid guid = Guid.NewGuid();
        // A new Guid on each render gives a different key, so Blazor's diff replaces the previous
        // DIComponent instead of updating it in place.
        string id = prefix + guid.ToString();
        AttrRenderFragment attrRenderFragment = new AttrRenderFragment(new UploadDialogBuilders.KeyedFragment(id).Invoke);
        int comp_ = attrRenderFragment.Invoke(comp, builder, index_);
        // The factory carries only partId, onClose and onUploaded; the services arrive through the
        // tuple when it runs.
        builder.AddAttribute(comp_, "RenderFn", (object) new UploadDialogBuilders.UploadDialogFactory(this.partId, this.onClose, this.onUploaded));
        int index_1 = comp_ + 1;
        // IsStatic is passed as false.
        builder.AddAttribute(index_1, "IsStatic", (object) false);
        int index_2 = index_1 + 1;
        builder.CloseComponent();
        return index_2;
      }
    }
    /// <summary>
    /// Attribute fragment that sets the key of the frame just opened. A key takes no sequence
    /// number, so the index comes back unchanged.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class KeyAttribute
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public string k;

      public KeyAttribute(string k_)
      {
        this.k = k_;
      }

      internal int Invoke(IComponent comp_, RenderTreeBuilder builder, int index)
      {
        builder.SetKey((object) this.k);
        return index;
      }
    }
    /// <summary>
    /// Attribute fragment that writes Size, Variant and Disabled in three slots and returns
    /// index+3.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SizeVariantAttributes
    {
      public Size size;
      public Variant variant;
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public bool x;

      public SizeVariantAttributes(Size size_, Variant variant_, bool x_)
      {
        this.size = size_;
        this.variant = variant_;
        this.x = x_;
      }

      internal int Invoke(IComponent comp_, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Size", (object) this.size);
        int index_1 = index + 1;
        builder.AddAttribute(index_1, "Variant", (object) this.variant);
        int index_2 = index_1 + 1;
        builder.AddAttribute(index_2, "Disabled", (object) this.x);
        return index_2 + 1;
      }
    }
    /// <summary>
    /// Handed to the dialog as Some in every case. When onUploaded is None (null), a call does
    /// nothing and returns unit; otherwise it forwards the uploaded string.
    /// </summary>
    [Serializable]
    internal sealed class UploadedCallbackForwarder : FSharpFunc<string, Unit>
    {
      public FSharpOption<FSharpFunc<string, Unit>> onUploaded;

      [DebuggerNonUserCode]
      internal UploadedCallbackForwarder(FSharpOption<FSharpFunc<string, Unit>> onUploaded_)
      {
        this.onUploaded = onUploaded_;
      }

      public override Unit Invoke(string x)
      {
        FSharpOption<FSharpFunc<string, Unit>> onUploaded = this.onUploaded;
        if (!((object) onUploaded != null))
          return (Unit) null;
        FSharpOption<FSharpFunc<string, Unit>> fsharpOption = onUploaded;
        return fsharpOption.Value.Invoke(x);
      }
    }
    /// <summary>
    /// Body function for ShowFunDialog. It builds PartShapeUploader.Dialog and passes the dialog's
    /// Close as the close callback.
    /// </summary>
    [Serializable]
    internal sealed class PartDialogRenderer : FSharpFunc<Dialogs.FunDialogProps, NodeRenderFragment>
    {
      public int partId;
      public FSharpOption<FSharpFunc<string, Unit>> onUploaded;

      [DebuggerNonUserCode]
      internal PartDialogRenderer(int partId_, FSharpOption<FSharpFunc<string, Unit>> onUploaded_)
      {
        this.partId = partId_;
        this.onUploaded = onUploaded_;
      }

      public override NodeRenderFragment Invoke(Dialogs.FunDialogProps ctx)
      {
        // Wrapping the optional callback in a forwarder means Dialog always receives Some, whether
        // or not the caller supplied onUploaded.
        return PartShapeUploader.Dialog(this.partId, ctx.Close, FSharpOption<FSharpFunc<string, Unit>>.Some((FSharpFunc<string, Unit>) new UploadDialogBuilders.UploadedCallbackForwarder(this.onUploaded)));
      }
    }
    /// <summary>
    /// Click handler that opens the upload dialog through the dialog service.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class OpenDialogClickHandler
    {
      public int partId;
      public FSharpOption<FSharpFunc<string, Unit>> onUploaded;
      public IDialogService dialog;

      public OpenDialogClickHandler(int partId_, FSharpOption<FSharpFunc<string, Unit>> onUploaded_, IDialogService dialog_)
      {
        this.partId = partId_;
        this.onUploaded = onUploaded_;
        this.dialog = dialog_;
      }

      internal void Invoke(MouseEventArgs delegateArg0)
      {
        IDialogService dialogService = this.dialog;
        // The Escape key closes the dialog, and its width is capped at Small while FullWidth makes
        // it fill that width.
        DialogOptions options = new DialogOptions
        {
          CloseOnEscapeKey = new bool?(true),
          MaxWidth = new MaxWidth?(MaxWidth.Small),
          FullWidth = new bool?(true)
        };
        Dialogs.ShowFunDialog(dialogService, options, (FSharpFunc<Dialogs.FunDialogProps, NodeRenderFragment>) new UploadDialogBuilders.PartDialogRenderer(this.partId, this.onUploaded));
      }
    }
    /// <summary>
    /// Appends an OnClick that opens the dialog after the wrapped attributes, using one more slot.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class OpenDialogButton
    {
      public int partId;
      public FSharpOption<FSharpFunc<string, Unit>> onUploaded;
      public IDialogService dialog;
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public OpenDialogButton(int partId_, FSharpOption<FSharpFunc<string, Unit>> onUploaded_, IDialogService dialog_, AttrRenderFragment render_)
      {
        this.partId = partId_;
        this.onUploaded = onUploaded_;
        this.dialog = dialog_;
        this.render = render_;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int comp_1 = this.render.Invoke(comp, builder, index);
        builder.AddAttribute<MouseEventArgs>(comp_1, "OnClick", EventCallback.Factory.Create<MouseEventArgs>((object) comp, new Action<MouseEventArgs>(new UploadDialogBuilders.OpenDialogClickHandler(this.partId, this.onUploaded, this.dialog).Invoke)));
        return comp_1 + 1;
      }
    }
    /// <summary>
    /// Renders a MudIconButton with the shared attributes followed by Icon.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class IconButtonRenderer
    {
      public string icon;
      public AttrRenderFragment sharedBtnAttrs;

      public IconButtonRenderer(string icon, AttrRenderFragment sharedBtnAttrs)
      {
        this.icon = icon;
        this.sharedBtnAttrs = sharedBtnAttrs;
      }

      internal int Invoke(IComponent comp_, RenderTreeBuilder renderTreeBuilder, int index)
      {
        renderTreeBuilder.OpenComponent<MudIconButton>(index);
        // The shared attributes start at index+1 and Icon takes the index they return.
        int index_ = this.sharedBtnAttrs.Invoke(comp_, renderTreeBuilder, index + 1);
        renderTreeBuilder.AddAttribute(index_, "Icon", (object) this.icon);
        int index_1 = index_ + 1;
        renderTreeBuilder.CloseComponent();
        return index_1;
      }
    }
    /// <summary>
    /// Attribute fragment that writes the shared attributes followed by StartIcon, for a button
    /// that has both text and an icon.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class StartIconButtonAttributes
    {
      public string icon;
      public AttrRenderFragment sharedBtnAttrs;

      public StartIconButtonAttributes(string icon, AttrRenderFragment sharedBtnAttrs)
      {
        this.icon = icon;
        this.sharedBtnAttrs = sharedBtnAttrs;
      }

      internal int Invoke(IComponent comp_, RenderTreeBuilder builder, int index)
      {
        int index_ = this.sharedBtnAttrs.Invoke(comp_, builder, index);
        builder.AddAttribute(index_, "StartIcon", (object) this.icon);
        return index_ + 1;
      }
    }
    /// <summary>
    /// Empty attribute fragment: it writes nothing and returns i unchanged.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class PassThroughRenderer
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i)
      {
        return i;
      }
    }
    /// <summary>
    /// Child content of a MudButton, rendered from 0 against the captured component.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MudButtonChildContent
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public NodeRenderFragment children;
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public MudButtonChildContent(NodeRenderFragment children_, IComponent comp_)
      {
        this.children = children_;
        this.comp = comp_;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        int index = this.children.Invoke(this.comp, tb, 0);
      }
    }
    /// <summary>
    /// Renders a MudButton: the component at index, attributes from index+1, ChildContent at the
    /// index they return, and one past that is returned.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ButtonWithContent
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public AttrRenderFragment attrs;
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public NodeRenderFragment children;

      public ButtonWithContent(AttrRenderFragment attrs_, NodeRenderFragment children_)
      {
        this.attrs = attrs_;
        this.children = children_;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudButton>(index);
        int index_ = this.attrs.Invoke(comp, builder, index + 1);
        builder.AddAttribute(index_, "ChildContent", (MulticastDelegate) new RenderFragment(new UploadDialogBuilders.MudButtonChildContent(this.children, comp).Invoke));
        builder.CloseComponent();
        return index_ + 1;
      }
    }
    [Serializable]
    internal sealed partial class DialogOpenFactory : FSharpFunc<Tuple<IDialogService, IShareStore>, Task<NodeRenderFragment>>
    {
      /// <summary>
      /// Options for the opener button. label has a Unit payload, so it conveys only whether it is
      /// present.
      /// </summary>
      public int partId;
      public FSharpOption<FSharpFunc<string, Unit>> onUploaded;
      public FSharpOption<Unit> label;
      public FSharpOption<string> icon;
      public FSharpOption<Size> size;
      public FSharpOption<Variant> variant;

      [DebuggerNonUserCode]
      internal DialogOpenFactory(int partId_, FSharpOption<FSharpFunc<string, Unit>> onUploaded_, FSharpOption<Unit> label_, FSharpOption<string> icon_, FSharpOption<Size> size_, FSharpOption<Variant> variant_)
      {
        this.partId = partId_;
        this.onUploaded = onUploaded_;
        this.label = label_;
        this.icon = icon_;
        this.size = size_;
        this.variant = variant_;
      }
    }
    /// <summary>
    /// Renders a DIComponent that gets a new key on each render and has DialogOpenFactory as its
    /// RenderFn, which receives the dialog service and share store.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ShapeUploaderButtonContent
    {
      public int partId;
      public FSharpOption<FSharpFunc<string, Unit>> onUploaded;
      public FSharpOption<Unit> label;
      public FSharpOption<string> icon;
      public FSharpOption<Size> size;
      public FSharpOption<Variant> variant;

      public ShapeUploaderButtonContent(int partId_, FSharpOption<FSharpFunc<string, Unit>> onUploaded_, FSharpOption<Unit> label_, FSharpOption<string> icon_, FSharpOption<Size> size_, FSharpOption<Variant> variant_)
      {
        this.partId = partId_;
        this.onUploaded = onUploaded_;
        this.label = label_;
        this.icon = icon_;
        this.size = size_;
        this.variant = variant_;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<DIComponent<Tuple<IDialogService, IShareStore>>>(index);
        int index_ = index + 1;
        string prefix = "DIComponent-";
        Guid guid = Guid.NewGuid();
        // A new Guid on each render changes the key, so the diff replaces the previous DIComponent
        // rather than reusing it.
        string id = prefix + guid.ToString();
        AttrRenderFragment attrRenderFragment = new AttrRenderFragment(new UploadDialogBuilders.KeyAttribute(id).Invoke);
        int comp_ = attrRenderFragment.Invoke(comp, builder, index_);
        // All of the button's options are handed to the factory, which runs with the injected
        // services.
        builder.AddAttribute(comp_, "RenderFn", (object) new UploadDialogBuilders.DialogOpenFactory(this.partId, this.onUploaded, this.label, this.icon, this.size, this.variant));
        int index_1 = comp_ + 1;
        // IsStatic is passed as false.
        builder.AddAttribute(index_1, "IsStatic", (object) false);
        int index_2 = index_1 + 1;
        builder.CloseComponent();
        return index_2;
      }
    }
  }
}
