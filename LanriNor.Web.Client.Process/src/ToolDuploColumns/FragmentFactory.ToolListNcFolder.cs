/*
 * Builds Blazor render fragments for a tool list field and for an NC folder picker. Each renderer
 * is a small closure object holding captured values. Its Invoke writes to a RenderTreeBuilder
 * starting at a given sequence number and returns the next free number, so fragments chain by
 * passing one result into the next. EditableLabelBinder binds the job form's ToolListNr field and
 * its errors into LabelFieldFactory. LabelFieldFactory passes a ToolListRenderer fragment, and an
 * ErrorAwareValueRenderer built around it, to a label field. The NC folder classes add Value,
 * ValueChanged, SearchFunc, Clearable and clear-click attributes that map a chosen folder entry
 * back to an optional folder number.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace ToolDuploColumns;

internal static partial class FragmentFactory {
  internal sealed partial class ToolListRenderer {
    /// <summary>
    /// Renders the tool list value inside two regions, so the nested calls can number from 0 and 1
    /// without clashing with the caller's sequence numbers. Because a region takes a single number
    /// on the outside, this returns sequence + 1 however many numbers the nested calls used.
    /// </summary>
    internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int sequence)
    {
      builder.OpenRegion(@sequence);
      builder.OpenRegion(0);
      int detailEnd;
      // A detail dialog button appears only for a positive tool list number, so 0 or a negative
      // number shows the search box alone.
      if (toolListNr > 0) detailEnd = toolComp.ToolListDetailDialogBtn(FSharpOption<int>.Some(toolListNr), null, null, null, null, null, FSharpOption<global::MudBlazor.Size>.Some(global::MudBlazor.Size.Small), null).Invoke(comp, builder, 0); else detailEnd = 0;
      int regionEnd = detailEnd;
      builder.CloseRegion();
      int searchIndex = 1;
      // The quick search is always rendered, at sequence 1 of the outer region. It is read-only
      // when canEdit is false, and it writes a picked number through setToolListNr.
      int searchEnd = toolComp.ToolListQuickSearch(
        FSharpOption<int>.Some(toolListNr),
        FSharpOption<FSharpFunc<int, Unit>>.Some(setToolListNr), FSharpOption<bool>.Some(!canEdit),
        FSharpOption<Variant>.Some(Variant.Outlined), default(FSharpOption<bool>),
        FSharpOption<Margin>.Some(Margin.Dense)).Invoke(comp, builder, searchIndex);
      // Closes the outer region that was opened with the caller's sequence number.
      builder.CloseRegion();
      return sequence + 1;
    }
  }

  /// <summary>
  /// Places the value fragment and an optional selector button side by side in a flex row, with the
  /// field's error messages below that row, all inside one outer div.
  /// </summary>
  internal sealed class ErrorAwareValueRenderer {
    public LanriNor.Client.Components.IToolComponent toolComp;
    public bool canEdit;
    public global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit> setToolListNr;
    /// <summary>
    /// Error messages for the tool list field, shown by errorView after the row.
    /// </summary>
    public global::Microsoft.FSharp.Collections.FSharpList<string> errors;
    public global::Fun.Blazor.NodeRenderFragment valueNode;
    public ErrorAwareValueRenderer(LanriNor.Client.Components.IToolComponent toolComp, bool canEdit, global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit> setToolListNr, global::Microsoft.FSharp.Collections.FSharpList<string> errors, global::Fun.Blazor.NodeRenderFragment valueNode)
    {
      this.toolComp = toolComp; this.canEdit = canEdit; this.setToolListNr = setToolListNr; this.errors = errors; this.valueNode = valueNode;
    }
    /// <summary>
    /// Sequence numbers are index for the outer div, index + 1 for the inner div and index + 2 for
    /// its style, then whatever valueNode and the button use. The returned value is the number
    /// after errorView.
    /// </summary>
    internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
    {
      builder.OpenElement(index, ((global::Fun.Blazor.IElementBuilder)global::Fun.Blazor.DslElements_generated.div).Name);
      int innerIndex = index + 1;
      builder.OpenElement(innerIndex, ((global::Fun.Blazor.IElementBuilder)global::Fun.Blazor.DslElements_generated.div).Name);
      int styleIndex = innerIndex + 1;
      // The pooled StringBuilder goes back to the pool in finally even if AddAttribute throws. The
      // style built is "display: flex; align-items: center; gap: 8px; ".
      StringBuilder sb = global::Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
      try
      {
        builder.AddAttribute(styleIndex, "style", sb.Append("display").Append(": ").Append("flex").Append("; ").Append("align-items").Append(": ").Append("center").Append("; ").Append("gap").Append(": ").Append(8.ToString() + "px").Append("; ").ToString());
      }
      finally
      {
        global::Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
      }
      int valueIndex = styleIndex + 1;
      int valueEnd = this.valueNode.Invoke(comp, builder, valueIndex);
      int buttonEnd;
      // Without edit rights no selector button is added and buttonEnd stays at valueEnd, so
      // errorView starts right after the value.
      if (this.canEdit) buttonEnd = this.toolComp.ToolListSelectorDialogBtn(FSharpOption<FSharpFunc<int, Unit>>.Some(this.setToolListNr), FSharpOption<Variant>.Some(Variant.Outlined), FSharpOption<Color>.Some(Color.Default), FSharpOption<Size>.Some(Size.Medium), null, null, null).Invoke(comp, builder, valueEnd); else buttonEnd = valueEnd;
      // Closing the inner div first puts the error view under the row instead of inside it.
      builder.CloseElement();
      int errorsEnd = global::LanriNor.Client.Share.BasicControls.errorView(this.errors).Invoke(comp, builder, buttonEnd);
      builder.CloseElement();
      return errorsEnd;
    }
  }

  /// <summary>
  /// F# function object from ((toolListNr, setter), errors) to a constant adaptive label field
  /// fragment. canEdit is fixed when the object is constructed.
  /// </summary>
  internal sealed class LabelFieldFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::System.Tuple<int, global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit>>, global::Microsoft.FSharp.Collections.FSharpList<string>>, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>> {
    public LanriNor.Client.Components.IToolComponent toolComp;
    public global::Fun.Blazor.I18n.I18n i18n;
    public bool canEdit;
    internal LabelFieldFactory(LanriNor.Client.Components.IToolComponent toolComp, global::Fun.Blazor.I18n.I18n i18n, bool canEdit)
    {
      this.toolComp = toolComp; this.i18n = i18n; this.canEdit = canEdit;
    }
    public override global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Invoke(global::System.Tuple<global::System.Tuple<int, global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit>>, global::Microsoft.FSharp.Collections.FSharpList<string>> field)
    {
      int toolListNr = field.Item1.Item1;
      global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit> setToolListNr = field.Item1.Item2;
      global::Microsoft.FSharp.Collections.FSharpList<string> errors = field.Item2;
      // One ToolListRenderer fragment is built and passed twice: once on its own and once inside
      // the ErrorAwareValueRenderer.
      global::Fun.Blazor.NodeRenderFragment valueNode = new global::Fun.Blazor.NodeRenderFragment(new ToolListRenderer(toolComp, canEdit, toolListNr, setToolListNr).Invoke);
      // The label text is the translation of the key "PCS.FindJob.Ident". AValModule.constant
      // wraps the result because the bind in EditableLabelBinder builds a new fragment on each
      // change instead of updating this one.
      return AValModule.constant(global::LanriNor.Client.Share.BasicControls.LabelField.Create(global::Microsoft.FSharp.Core.FSharpOption<string>.Some(i18n.tran("PCS.FindJob.Ident", new object[0])), null, null, global::Microsoft.FSharp.Core.FSharpOption<global::Fun.Blazor.NodeRenderFragment>.Some(valueNode), FSharpOption<NodeRenderFragment>.Some(new NodeRenderFragment(new ErrorAwareValueRenderer(toolComp, canEdit, setToolListNr, errors, valueNode).Invoke)), FSharpOption<bool>.Some(false), null, null, null, null));
    }
  }

  /// <summary>
  /// Turns an edit-rights flag into an adaptive fragment for the job form's ToolListNr field.
  /// </summary>
  internal sealed class EditableLabelBinder : global::Microsoft.FSharp.Core.FSharpFunc<bool, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>> {
    public LanriNor.Client.Components.IToolComponent toolComp;
    public global::Fun.Blazor.I18n.I18n i18n;
    public global::Fun.Blazor.AdaptiveForm<global::LanriNor.Share.Process.JobCuo, string> jobForm;
    internal EditableLabelBinder(LanriNor.Client.Components.IToolComponent toolComp, global::Fun.Blazor.I18n.I18n i18n, global::Fun.Blazor.AdaptiveForm<global::LanriNor.Share.Process.JobCuo, string> jobForm)
    {
      this.toolComp = toolComp; this.i18n = i18n; this.jobForm = jobForm;
    }
    public override global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Invoke(bool canEdit)
    {
      // AValModule.bind reruns LabelFieldFactory whenever the field's value, setter or error list
      // changes, so the label is rebuilt with the current number and errors.
      return AValModule.bind(new LabelFieldFactory(this.toolComp, this.i18n, canEdit), this.jobForm.UseFieldWithErrors<int>(job => job.ToolListNr));
    }
  }

  /// <summary>
  /// Shows a selected NC folder as a detail button followed by its name, in a flex row. With no
  /// folder the div is left empty.
  /// </summary>
  internal sealed class CncFolderActionRenderer {
    public LanriNor.Client.Components.ICNCComponent cncComp;
    public global::Microsoft.FSharp.Core.FSharpOption<int> jobId;
    public global::Microsoft.FSharp.Core.FSharpOption<NcFolderEntry<string, int>> ncFolder;
    public CncFolderActionRenderer(LanriNor.Client.Components.ICNCComponent cncComp, global::Microsoft.FSharp.Core.FSharpOption<int> jobId, global::Microsoft.FSharp.Core.FSharpOption<NcFolderEntry<string, int>> ncFolder)
    {
      this.cncComp = cncComp; this.jobId = jobId; this.ncFolder = ncFolder;
    }
    internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
    {
      builder.OpenElement(index, ((global::Fun.Blazor.IElementBuilder)global::Fun.Blazor.DslElements_generated.div).Name);
      int styleIndex = index + 1;
      StringBuilder sb = global::Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
      try
      {
        builder.AddAttribute(styleIndex, "style", sb.Append("display").Append(": ").Append("flex").Append("; ").Append("align-items").Append(": ").Append("center").Append("; ").Append("gap").Append(": ").Append(8.ToString() + "px").Append("; ").ToString());
      }
      finally
      {
        global::Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
      }
      int contentEnd;
      int contentIndex = styleIndex + 1;
      // An F# None option is null in C#, so this test separates a selected folder from no folder.
      if (this.ncFolder != null)
      {
        NcFolderEntry<string, int> folder = this.ncFolder.Value;
        global::Fun.Blazor.NodeRenderFragment detailButton = BuildFolderDetailButton(this.cncComp, this.jobId, folder.Nr);
        // The detail button takes numbers from contentIndex onward and returns the next free one,
        // which the folder name text then uses.
        int nameIndex = detailButton.Invoke(comp, builder, contentIndex);
        builder.AddContent(nameIndex, folder.Name);
        contentEnd = nameIndex + 1;
      }
      else contentEnd = contentIndex;
      builder.CloseElement();
      return contentEnd;
    }
  }

  /// <summary>
  /// Renders nothing and returns the sequence number it was given, for places that need a fragment
  /// but have no content.
  /// </summary>
  internal static class NoOpFragment {
    internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int i)
    {
      return i;
    }
  }

  /// <summary>
  /// Appends an OData contains filter on Name for the captured text, prefixed by the combinator's
  /// operator.
  /// </summary>
  internal sealed class ContainsNameFilter {
    public string str;
    public global::Fun.OData.Query.DslCE.ODataAndFilterBuilder<object> Combinator;
    public ContainsNameFilter(string str, global::Fun.OData.Query.DslCE.ODataAndFilterBuilder<object> combinator)
    {
      this.str = str; this.Combinator = combinator;
    }
    internal global::System.Text.StringBuilder Invoke(global::System.Text.StringBuilder sb)
    {
      if (!string.IsNullOrEmpty(this.str))
      {
        // Single quotes are doubled to escape them in the OData string literal, then the text is
        // URL-encoded. For example "ab c" gives "contains(Name, 'ab+c')", because UrlEncode turns
        // a space into a plus.
        string filter = "contains(Name, '" + HttpUtility.UrlEncode(this.str.Replace("'", "''")) + "')";
        if (string.IsNullOrEmpty(filter)) return sb;
        return sb.Append(this.Combinator.Operator).Append("(").Append(filter).Append(")");
      }
      // Null or empty text adds no name condition and defers to the library's empty filter
      // combinator.
      return global::Fun.OData.Query.DslCE.Internal.emptyFilterCombinator.Invoke(sb);
    }
  }

  /// <summary>
  /// Stateless F# function that wraps a folder entry in Some. The shared Instance avoids creating a
  /// new object for each use.
  /// </summary>
  internal sealed class OptionWrapper : global::Microsoft.FSharp.Core.FSharpFunc<NcFolderEntry<string, int>, global::Microsoft.FSharp.Core.FSharpOption<NcFolderEntry<string, int>>> {
    internal OptionWrapper()
    {
    }
    public override global::Microsoft.FSharp.Core.FSharpOption<NcFolderEntry<string, int>> Invoke(NcFolderEntry<string, int> Value)
    {
      return global::Microsoft.FSharp.Core.FSharpOption<NcFolderEntry<string, int>>.Some(Value);
    }
    internal static readonly OptionWrapper Instance = new OptionWrapper();
  }

  /// <summary>
  /// Holds the CNC API so the folder search can be passed around as a one-argument delegate that
  /// takes the search text.
  /// </summary>
  internal sealed class NcFolderSearch {
    public LanriNor.Client.Components.CNCApi cncApi;
    public NcFolderSearch(LanriNor.Client.Components.CNCApi cncApi)
    {
      this.cncApi = cncApi;
    }
    internal Task<IEnumerable<FSharpOption<NcFolderEntry<string, int>>>> Invoke(string searchText)
    {
      return SearchNcFolders(this.cncApi, searchText);
    }
  }

  internal sealed class SearchFuncRenderer3 {
    public global::System.Func<string, Task<IEnumerable<FSharpOption<NcFolderEntry<string, int>>>>> value;
    public SearchFuncRenderer3(global::System.Func<string, Task<IEnumerable<FSharpOption<NcFolderEntry<string, int>>>>> value)
    {
      this.value = value;
    }
    internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
    {
      // Passes the search delegate to the component's SearchFunc parameter, using a single
      // sequence number; MudBlazor 7's SearchFunc takes the text and a cancellation token.
      var search = this.value;
      // The token from the component is dropped, so the search delegate receives only the text.
      builder.AddAttribute(index, "SearchFunc", (object)new global::System.Func<string, global::System.Threading.CancellationToken, Task<IEnumerable<FSharpOption<NcFolderEntry<string, int>>>>>((text, _) => search(text)));
      return index + 1;
    }
  }

  /// <summary>
  /// Converts the picker's selected folder option into an optional folder number for setNcFolderNr.
  /// </summary>
  internal sealed class NcFolderSetter {
    public global::Microsoft.FSharp.Core.FSharpFunc<FSharpOption<int>, global::Microsoft.FSharp.Core.Unit> setNcFolderNr;
    public NcFolderSetter(global::Microsoft.FSharp.Core.FSharpFunc<FSharpOption<int>, global::Microsoft.FSharp.Core.Unit> setNcFolderNr)
    {
      this.setNcFolderNr = setNcFolderNr;
    }
    internal void Invoke(FSharpOption<NcFolderEntry<string, int>> x)
    {
      global::Microsoft.FSharp.Core.FSharpFunc<FSharpOption<int>, global::Microsoft.FSharp.Core.Unit> setter = this.setNcFolderNr;
      FSharpOption<int> folderNr;
      // A cleared selection arrives as null (None) and is passed on as None. Otherwise only the
      // entry's Nr is kept, so an entry with Nr 12 sets Some 12.
      if (x != null)
      {
        NcFolderEntry<string, int> folder = x.Value;
        folderNr = FSharpOption<int>.Some(folder.Nr);
      }
      else folderNr = null;
      setter.Invoke(folderNr);
    }
  }

  /// <summary>
  /// Binds the picker's Value to the current folder option and its ValueChanged to NcFolderSetter,
  /// then lets render2 add further attributes.
  /// </summary>
  internal sealed class NcFolderValueRenderer {
    public global::Microsoft.FSharp.Core.FSharpFunc<FSharpOption<int>, global::Microsoft.FSharp.Core.Unit> setNcFolderNr;
    public global::Microsoft.FSharp.Core.FSharpOption<NcFolderEntry<string, int>> ncFolder;
    public global::Fun.Blazor.AttrRenderFragment render2;
    public NcFolderValueRenderer(global::Microsoft.FSharp.Core.FSharpFunc<FSharpOption<int>, global::Microsoft.FSharp.Core.Unit> setNcFolderNr, global::Microsoft.FSharp.Core.FSharpOption<NcFolderEntry<string, int>> ncFolder, global::Fun.Blazor.AttrRenderFragment render2)
    {
      this.setNcFolderNr = setNcFolderNr; this.ncFolder = ncFolder; this.render2 = render2;
    }
    internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
    {
      global::Fun.Blazor.AttrRenderFragment next = this.render2;
      builder.AddAttribute(index, "Value", (object)this.ncFolder);
      int changedIndex = index + 1;
      // Creating the callback with comp as receiver routes the change through that component's
      // event handling so it can re-render. The setter is then called with the new option.
      builder.AddAttribute<FSharpOption<NcFolderEntry<string, int>>>(changedIndex, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<FSharpOption<NcFolderEntry<string, int>>>(comp, new Action<FSharpOption<NcFolderEntry<string, int>>>(new NcFolderSetter(this.setNcFolderNr).Invoke)));
      // render2 starts at index + 2, after the two attributes added here.
      return next.Invoke(comp, builder, changedIndex + 1);
    }
  }

  /// <summary>
  /// Runs the inner attribute fragment first, then adds Clearable = true at the number it returns.
  /// </summary>
  internal sealed class ClearableRenderer {
    public global::Fun.Blazor.AttrRenderFragment render;
    public ClearableRenderer(global::Fun.Blazor.AttrRenderFragment render)
    {
      this.render = render;
    }
    internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
    {
      int clearableIndex = this.render.Invoke(comp, builder, index);
      builder.AddAttribute(clearableIndex, "Clearable", true);
      return clearableIndex + 1;
    }
  }

  /// <summary>
  /// A click on the clear button passes None to setNcFolderNr. The mouse event arguments are not
  /// used.
  /// </summary>
  internal sealed class ClearClickHandler {
    public global::Microsoft.FSharp.Core.FSharpFunc<FSharpOption<int>, global::Microsoft.FSharp.Core.Unit> setNcFolderNr;
    public ClearClickHandler(global::Microsoft.FSharp.Core.FSharpFunc<FSharpOption<int>, global::Microsoft.FSharp.Core.Unit> setNcFolderNr)
    {
      this.setNcFolderNr = setNcFolderNr;
    }
    internal void Invoke(global::Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
    {
      this.setNcFolderNr.Invoke(null);
    }
  }

  /// <summary>
  /// Adds an OnClearButtonClick callback after the inner attributes, wired to ClearClickHandler, so
  /// a click resets the folder number to None.
  /// </summary>
  internal sealed class ClearButtonRenderer {
    public global::Microsoft.FSharp.Core.FSharpFunc<FSharpOption<int>, global::Microsoft.FSharp.Core.Unit> setNcFolderNr;
    public global::Fun.Blazor.AttrRenderFragment render;
    public ClearButtonRenderer(global::Microsoft.FSharp.Core.FSharpFunc<FSharpOption<int>, global::Microsoft.FSharp.Core.Unit> setNcFolderNr, global::Fun.Blazor.AttrRenderFragment render)
    {
      this.setNcFolderNr = setNcFolderNr; this.render = render;
    }
    internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
    {
      int clickIndex = this.render.Invoke(comp, builder, index);
      builder.AddAttribute<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(clickIndex, "OnClearButtonClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(comp, new Action<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(new ClearClickHandler(this.setNcFolderNr).Invoke)));
      return clickIndex + 1;
    }
  }
}
