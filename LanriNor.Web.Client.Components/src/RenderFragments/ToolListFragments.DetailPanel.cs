/*
 * Builds the detail panel of a tool list as chains of render fragments that pass the Blazor
 * sequence index along. Most fragments take the next free index and return the one just after what
 * they wrote, so they can be run one after another. Adaptive values decide what shows.
 * RcStateFragmentBinder re-evaluates on each rcState change. LoadingAwareFragmentSelector then
 * shows a loader while loading, and otherwise joins the RightStyleRenderer fragment with the keyed
 * detail div, whose save permission depends on list number, level and store rights. Save and
 * delete handlers capture hook, API, loading flag and callbacks and hand them to SaveToolList and
 * DeleteToolList.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Components.ToolList;
using LanriNor.Client.Share;
using LanriNor.Share;
using LanriNor.Share.Tool;

namespace RenderFragments
{
  internal static partial class ToolListFragments
  {
    internal sealed partial class ToolListDetailFragment
    {
      /// <summary>
      /// Renders one div holding the tool list form: the div uses index, its style uses index+1,
      /// and the form starts at index+2. The method returns the index the form leaves, since
      /// CloseElement takes no sequence number.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
        // Keyed by the release state: a state changed in the open dialog builds the form anew.
        builder.SetKey(ListLevel);
        int num;
        int num2 = index + 1;
        int num3;
        // The builder comes from a shared pool, and ToString runs inside the AddAttribute
        // arguments, so the style string is complete before the builder is handed back.
        StringBuilder pooled = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          // Yields max-height calc(100vh - 200px), vertical scrolling only, 0px 10px padding and a
          // flex column with 30px gaps; the gap number is formatted with the invariant culture so
          // the current locale cannot alter it.
          builder.AddAttribute(num2, "style", pooled.Append("max-height").Append(": ").Append("calc(100vh - 200px)").Append("; ").Append("overflow-y")
            .Append(": ")
            .Append("auto")
            .Append("; ")
            .Append("overflow-x")
            .Append(": ")
            .Append("hidden")
            .Append("; ")
            .Append("padding: ")
            .Append(0)
            .Append("px ")
            .Append(10)
            .Append("px; ")
            .Append("display")
            .Append(": ")
            .Append("flex")
            .Append("; ")
            .Append("flex-direction")
            .Append(": ")
            .Append("column")
            .Append("; ")
            .Append("gap")
            .Append(": ")
            .Append(30.ToString(null, CultureInfo.InvariantCulture) + "px")
            .Append("; ").ToString());
        }
        finally
        {
          // Done in finally so the pooled builder goes back to the pool even when building or
          // adding the attribute throws.
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(pooled);
        }

        num3 = num2 + 1;
        AdaptiveForm<ToolListCuo, string> form = toolListForm;
        // A new list (toolListNr is None, which F# holds as null) may be saved only with
        // ToolListCreate. An existing list may be saved only when ListLevel is at most 1 and the
        // store grants create or edit. Example: an existing list at level 2 with edit right gives
        // false; the same list at level 1 gives true.
        bool enableSave = (toolListNr == null && Stores.HasAnyRight(store, new SystemRight[] { SystemRight.ToolListCreate })) ? true : (toolListNr != null && ListLevel <= 1 && Stores.HasAnyRight(store, new SystemRight[] { SystemRight.ToolListCreate, SystemRight.ToolListEdit }));
        // The change handler gets the same ListLevel the div is keyed by, so the handler and the
        // key always come from one value.
        num = ToolListDetail.Form(form, enableSave, new RcStateChangeHandler(onSaved, hook, rcState, ListLevel), i18n).Invoke(comp, builder, num3);
        builder.CloseElement();
        return num;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SequencedRenderFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment render1;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment render2;

      public SequencedRenderFragment(NodeRenderFragment render1, NodeRenderFragment render2)
      {
        this.render1 = render1;
        this.render2 = render2;
      }

      /// <summary>
      /// Runs render1 from index, then starts render2 at the index render1 returned, so the two
      /// never reuse a sequence number; the result is render2's end index.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        return render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
      }
    }

    /// <summary>
    /// Curried join: holding render1, it turns each render2 it is applied to into one fragment that
    /// writes render1 first and render2 after it.
    /// </summary>
    [Serializable]
    internal sealed class RenderFragmentCombiner : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment render1;

      [DebuggerNonUserCode]
      internal RenderFragmentCombiner(NodeRenderFragment render1)
      {
        this.render1 = render1;
      }

      public override NodeRenderFragment Invoke(NodeRenderFragment render2)
      {
        return new NodeRenderFragment(new SequencedRenderFragment(render1, render2).Invoke);
      }
    }

    /// <summary>
    /// Given render1, maps ValueSource so that each value it takes is preceded by render1;
    /// LoadingAwareFragmentSelector uses it as the bind step that puts its first fragment ahead of
    /// the detail fragment.
    /// </summary>
    [Serializable]
    internal sealed class FragmentMapper : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IAdaptiveValue<NodeRenderFragment> ValueSource;

      [DebuggerNonUserCode]
      internal FragmentMapper(IAdaptiveValue<NodeRenderFragment> valueSource)
      {
        this.ValueSource = valueSource;
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
      {
        return AValModule.map(new RenderFragmentCombiner(render1), ValueSource);
      }
    }

    /// <summary>
    /// Chooses the panel content for one list level; the loading flag was fixed when
    /// RcStateFragmentBinder built this object, so a change in loading needs a new selector.
    /// </summary>
    [Serializable]
    internal sealed class LoadingAwareFragmentSelector : FSharpFunc<short, IAdaptiveValue<NodeRenderFragment>>
    {
      public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

      public IComponentHook hook;

      public IShareStore store;

      public Fun.Blazor.I18n.I18n i18n;

      public ChangeableValue<short> rcState;

      public FSharpOption<int> toolListNr;

      public AdaptiveForm<ToolListCuo, string> toolListForm;

      public bool isLoading;

      [DebuggerNonUserCode]
      internal LoadingAwareFragmentSelector(FSharpOption<FSharpFunc<Unit, Unit>> onSaved, IComponentHook hook, IShareStore store, Fun.Blazor.I18n.I18n i18n, ChangeableValue<short> rcState, FSharpOption<int> toolListNr, AdaptiveForm<ToolListCuo, string> toolListForm, bool isLoading)
      {
        this.onSaved = onSaved;
        this.hook = hook;
        this.store = store;
        this.i18n = i18n;
        this.rcState = rcState;
        this.toolListNr = toolListNr;
        this.toolListForm = toolListForm;
        this.isLoading = isLoading;
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(short listLevel)
      {
        // While loading, only the linear loader is shown and no form fragment is built.
        if (isLoading)
        {
          return AValModule.constant(Loader.linearLoader);
        }
        // Both inputs are constants, so the bind below yields one fixed fragment:
        // RightStyleRenderer for this level first, then the detail div.
        IAdaptiveValue<NodeRenderFragment> val = AValModule.constant(new NodeRenderFragment(new RightStyleRenderer(listLevel).Invoke));
        IAdaptiveValue<NodeRenderFragment> val2 = AValModule.constant(new NodeRenderFragment(new ToolListDetailFragment(onSaved, hook, store, i18n, rcState, toolListNr, toolListForm, listLevel).Invoke));
        return AValModule.bind(new FragmentMapper(val2), val);
      }
    }

    /// <summary>
    /// Bound over rcState, so every new state value rebuilds the selector with that level as
    /// ListLevel; the isLoading argument comes from whatever adaptive value this binder is applied
    /// to.
    /// </summary>
    [Serializable]
    internal sealed class RcStateFragmentBinder : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
    {
      public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

      public IComponentHook hook;

      public IShareStore store;

      public Fun.Blazor.I18n.I18n i18n;

      public ChangeableValue<short> rcState;

      public FSharpOption<int> toolListNr;

      public AdaptiveForm<ToolListCuo, string> toolListForm;

      [DebuggerNonUserCode]
      internal RcStateFragmentBinder(FSharpOption<FSharpFunc<Unit, Unit>> onSaved, IComponentHook hook, IShareStore store, Fun.Blazor.I18n.I18n i18n, ChangeableValue<short> rcState, FSharpOption<int> toolListNr, AdaptiveForm<ToolListCuo, string> toolListForm)
      {
        this.onSaved = onSaved;
        this.hook = hook;
        this.store = store;
        this.i18n = i18n;
        this.rcState = rcState;
        this.toolListNr = toolListNr;
        this.toolListForm = toolListForm;
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isLoading)
      {
        return AValModule.bind(new LoadingAwareFragmentSelector(onSaved, hook, store, i18n, rcState, toolListNr, toolListForm, isLoading), rcState);
      }
    }

    /// <summary>
    /// Sets only the SectionName attribute on the open component, using one sequence number.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SectionNameWriter
    {
      public string actionsSectionName;

      public SectionNameWriter(string actionsSectionName)
      {
        this.actionsSectionName = actionsSectionName;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "SectionName", actionsSectionName);
        return index + 1;
      }
    }

    /// <summary>
    /// Defers the delete: nothing runs until it is applied to unit, and then it starts
    /// DeleteToolList with the captured list number and returns that task.
    /// </summary>
    [Serializable]
    internal sealed class DeleteToolTask : FSharpFunc<Unit, Task<Unit>>
    {
      public FSharpOption<FSharpFunc<Unit, Unit>> onDelete;

      public IComponentHook hook;

      public ToolApi toolApi;

      public ChangeableValue<bool> isLoading;

      public int toolListNr;

      [DebuggerNonUserCode]
      internal DeleteToolTask(FSharpOption<FSharpFunc<Unit, Unit>> onDelete, IComponentHook hook, ToolApi toolApi, ChangeableValue<bool> isLoading, int toolListNr)
      {
        this.onDelete = onDelete;
        this.hook = hook;
        this.toolApi = toolApi;
        this.isLoading = isLoading;
        this.toolListNr = toolListNr;
      }

      public override Task<Unit> Invoke(Unit _)
      {
        return DeleteToolList(onDelete, hook, toolApi, isLoading, toolListNr);
      }
    }

    /// <summary>
    /// Writes nothing and returns i unchanged, so within a sequence it adds no frames and shifts no
    /// index.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class PassThroughFragment
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i)
      {
        return i;
      }
    }

    [Serializable]
    internal sealed partial class ToolDeleteContext : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>>
    {
      public FSharpOption<FSharpFunc<Unit, Unit>> onDelete;

      public IComponentHook hook;

      public IShareStore store;

      public ToolApi toolApi;

      public ChangeableValue<bool> isLoading;

      public short ListLevel;

      /// <summary>
      /// ToolListFormFieldBinder binds this over the form's Number field, so it is applied to each
      /// number that field takes, with ListLevel kept from the level the binder received.
      /// </summary>
      [DebuggerNonUserCode]
      internal ToolDeleteContext(FSharpOption<FSharpFunc<Unit, Unit>> onDelete, IComponentHook hook, IShareStore store, ToolApi toolApi, ChangeableValue<bool> isLoading, short listLevel)
      {
        this.onDelete = onDelete;
        this.hook = hook;
        this.store = store;
        this.toolApi = toolApi;
        this.isLoading = isLoading;
        ListLevel = listLevel;
      }
    }

    /// <summary>
    /// Runs per list level; its inner bind re-evaluates whenever the form's Number value changes,
    /// so the delete context always pairs the current number with this level.
    /// </summary>
    [Serializable]
    internal sealed class ToolListFormFieldBinder : FSharpFunc<short, IAdaptiveValue<NodeRenderFragment>>
    {
      public FSharpOption<FSharpFunc<Unit, Unit>> onDelete;

      public IComponentHook hook;

      public IShareStore store;

      public ToolApi toolApi;

      public ChangeableValue<bool> isLoading;

      public AdaptiveForm<ToolListCuo, string> toolListForm;

      [DebuggerNonUserCode]
      internal ToolListFormFieldBinder(FSharpOption<FSharpFunc<Unit, Unit>> onDelete, IComponentHook hook, IShareStore store, ToolApi toolApi, ChangeableValue<bool> isLoading, AdaptiveForm<ToolListCuo, string> toolListForm)
      {
        this.onDelete = onDelete;
        this.hook = hook;
        this.store = store;
        this.toolApi = toolApi;
        this.isLoading = isLoading;
        this.toolListForm = toolListForm;
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(short listLevel)
      {
        return AValModule.bind(new ToolDeleteContext(onDelete, hook, store, toolApi, isLoading, listLevel), toolListForm.UseFieldValue<int>((ToolListCuo cuo) => cuo.Number));
      }
    }

    /// <summary>
    /// Another empty fragment: i comes back untouched and no frame is written.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class PassThroughIndexFragment
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i)
      {
        return i;
      }
    }

    /// <summary>
    /// Ignores the mouse event arguments; each click starts SaveToolList with the captured form,
    /// loading flag and rcState, passes null as its last argument, and returns that task.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SaveClickHandler
    {
      public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

      public IComponentHook hook;

      public ToolApi toolApi;

      public ISnackbar snackbar;

      public Fun.Blazor.I18n.I18n i18n;

      public ChangeableValue<bool> isLoading;

      public ChangeableValue<short> rcState;

      public AdaptiveForm<ToolListCuo, string> toolListForm;

      public SaveClickHandler(FSharpOption<FSharpFunc<Unit, Unit>> onSaved, IComponentHook hook, ToolApi toolApi, ISnackbar snackbar, Fun.Blazor.I18n.I18n i18n, ChangeableValue<bool> isLoading, ChangeableValue<short> rcState, AdaptiveForm<ToolListCuo, string> toolListForm)
      {
        this.onSaved = onSaved;
        this.hook = hook;
        this.toolApi = toolApi;
        this.snackbar = snackbar;
        this.i18n = i18n;
        this.isLoading = isLoading;
        this.rcState = rcState;
        this.toolListForm = toolListForm;
      }

      internal Task Invoke(MouseEventArgs x)
      {
        return SaveToolList(onSaved, hook, toolApi, snackbar, i18n, isLoading, rcState, toolListForm, null);
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SaveButtonFragment
    {
      public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

      public IComponentHook hook;

      public ToolApi toolApi;

      public ISnackbar snackbar;

      public Fun.Blazor.I18n.I18n i18n;

      public ChangeableValue<bool> isLoading;

      public ChangeableValue<short> rcState;

      public AdaptiveForm<ToolListCuo, string> toolListForm;

      /// <summary>
      /// Value written to the button's Disabled attribute.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool x;

      public SaveButtonFragment(FSharpOption<FSharpFunc<Unit, Unit>> onSaved, IComponentHook hook, ToolApi toolApi, ISnackbar snackbar, Fun.Blazor.I18n.I18n i18n, ChangeableValue<bool> isLoading, ChangeableValue<short> rcState, AdaptiveForm<ToolListCuo, string> toolListForm, bool x)
      {
        this.onSaved = onSaved;
        this.hook = hook;
        this.toolApi = toolApi;
        this.snackbar = snackbar;
        this.i18n = i18n;
        this.isLoading = isLoading;
        this.rcState = rcState;
        this.toolListForm = toolListForm;
        this.x = x;
      }

      /// <summary>
      /// Writes four button attributes at index to index+3 and returns index+4. Example: index 10
      /// puts OnClick at 10, Variant at 11, Color at 12 and Disabled at 13, and returns 14.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Creating the callback with comp as receiver lets Blazor dispatch the click through that
        // component; each render builds a new handler object around the same captured values.
        builder.AddAttribute<MouseEventArgs>(index, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Func<MouseEventArgs, Task>(new SaveClickHandler(onSaved, hook, toolApi, snackbar, i18n, isLoading, rcState, toolListForm).Invoke)));
        int num;
        int num2 = index + 1;
        builder.AddAttribute(num2, "Variant", Variant.Filled);
        int num3 = num2 + 1;
        builder.AddAttribute(num3, "Color", Color.Primary);
        num = num3 + 1;
        builder.AddAttribute(num, "Disabled", x);
        return num + 1;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TextContentFragment2
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string x;

      public TextContentFragment2(string x)
      {
        this.x = x;
      }

      /// <summary>
      /// Adds x as text content under one sequence number.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, x);
        return index + 1;
      }
    }

    /// <summary>
    /// Adapts a NodeRenderFragment to Blazor's RenderFragment delegate shape, binding the component
    /// it renders for.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RenderFragmentInvoker
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public RenderFragmentInvoker(NodeRenderFragment content, IComponent comp)
      {
        this.content = content;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        // Starts the sequence at 0 and drops the end index, because a RenderFragment returns
        // nothing.
        int num = content.Invoke(comp, tb, 0);
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class AttrAndContentFragmentPair
    {
      /// <summary>
      /// Pairs an attribute fragment with node content: _arg1_0 holds the attributes and _arg1_1
      /// the content.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment _arg1_0;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment _arg1_1;

      public AttrAndContentFragmentPair(AttrRenderFragment _arg1_0, NodeRenderFragment _arg1_1)
      {
        this._arg1_0 = _arg1_0;
        this._arg1_1 = _arg1_1;
      }
    }
  }
}
