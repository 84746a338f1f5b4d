/*
 * Builds parts of a Blazor tool-list view around a short state value: a colored strip drawn as an
 * absolutely positioned div, plus actions that change that state, refresh the grid and toggle
 * loading flags. The strip's style is assembled by chaining CombineKeyValue steps, each appending
 * one CSS declaration to a pooled StringBuilder, and RightStyleRenderer runs the chain and writes
 * the result as the div's style attribute. State changes go through RcStateChangeHandler, which
 * starts a grid refresh, writes the new value inside an adaptive transaction via
 * SetRcStateClosure, and then calls an optional callback. The remaining types only hold captured
 * values or set a shared boolean flag.
 */
namespace RenderFragments {
  using System;
  using System.Diagnostics;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using System.Threading.Tasks;
  using Fun.Blazor;
  using Fun.Blazor.I18n;
  using Fun.Css.Internal;
  using FSharp.Data.Adaptive;
  using Microsoft.AspNetCore.Components;
  using Microsoft.AspNetCore.Components.Rendering;
  using Microsoft.FSharp.Core;
  using System.Text;
  using LanriNor.Client.Components;
  using LanriNor.Share;
  using LanriNor.Share.Tool;

  internal static partial class ToolListFragments {
    /// <summary>
    /// First link of the style chain: appends "position: absolute; background-color: &lt;color&gt;;
    /// " to the builder it is given and returns that same builder, so later steps keep appending to
    /// it.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class BackgroundColorStyle {
      /// <summary>
      /// Color text taken from the first item of Rcstate.getColorById's result, appended exactly as
      /// it is.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [SpecialName]
      public string color;
      public BackgroundColorStyle(string color) {
        this.color = color;
      }
      internal StringBuilder Invoke(StringBuilder sb) {
        return sb.Append("position").Append(": ").Append("absolute").Append("; ").Append("background-color").Append(": ").Append(color).Append("; ");
      }
    }
    /// <summary>
    /// Wraps an earlier step: it runs that step first and then appends "height: 4px; ", so
    /// declarations come out in the order the wrappers were built.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class HeightStyle {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [SpecialName]
      public CombineKeyValue comb;
      public HeightStyle(CombineKeyValue comb) {
        this.comb = comb;
      }
      internal StringBuilder Invoke(StringBuilder sb) {
        StringBuilder a = comb.Invoke(sb);
        return a.Append("height").Append(": ").Append(4).Append("px; ");
      }
    }
    /// <summary>
    /// Same wrapping pattern as HeightStyle, adding "left: 0px; " after everything the inner steps
    /// wrote.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class LeftStyle {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [SpecialName]
      public CombineKeyValue comb;
      public LeftStyle(CombineKeyValue comb) {
        this.comb = comb;
      }
      internal StringBuilder Invoke(StringBuilder sb) {
        StringBuilder a = comb.Invoke(sb);
        return a.Append("left").Append(": ").Append(0).Append("px; ");
      }
    }
    /// <summary>
    /// Same wrapping pattern, adding "top: 0px; " after the inner steps.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TopStyle {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [SpecialName]
      public CombineKeyValue comb;
      public TopStyle(CombineKeyValue comb) {
        this.comb = comb;
      }
      internal StringBuilder Invoke(StringBuilder sb) {
        StringBuilder a = comb.Invoke(sb);
        return a.Append("top").Append(": ").Append(0).Append("px; ");
      }
    }
    /// <summary>
    /// Render step that emits one empty div carrying the full style string. It takes the next free
    /// render-tree sequence index and returns the next unused one.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RightStyleRenderer {
      /// <summary>
      /// Key passed to Rcstate.getColorById; only Item1 of the looked-up result is used.
      /// </summary>
      [SpecialName]
      public short StateId;
      public RightStyleRenderer(short stateId) {
        StateId = stateId;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenElement(index, ((IElementBuilder) DslElements_generated.div).Name);
        // The div uses index and its style attribute uses index + 1, so the method returns index +
        // 2. For example, index 5 puts the div at 5 and the style at 6, and returns 7.
        int styleIndex = index + 1;
        // The builder is borrowed from Fun.Blazor's shared pool. ToString runs inside the try,
        // before the finally returns the builder to the pool, so later reuse of the builder cannot
        // change the attribute value already added.
        StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try {
          string color = Rcstate.getColorById.Invoke(StateId).Item1;
          // Each wrapper calls the one it wraps before appending. For a color "red" the string
          // becomes "position: absolute; background-color: red; height: 4px; left: 0px; top: 0px;
          // right: 0px; ".
          CombineKeyValue style = new CombineKeyValue(new BackgroundColorStyle(color).Invoke);
          style = new CombineKeyValue(new HeightStyle(style).Invoke);
          style = new CombineKeyValue(new LeftStyle(style).Invoke);
          style = new CombineKeyValue(new TopStyle(style).Invoke);
          StringBuilder combined = style.Invoke(sb);
          builder.AddAttribute(styleIndex, "style", combined.Append("right").Append(": ").Append(0).Append("px; ").ToString());
        }
        finally {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
        }
        // Reached only when the try block completes; if the color lookup throws, the builder is
        // still returned to the pool and the exception propagates.
        builder.CloseElement();
        return styleIndex + 1;
      }
    }
    /// <summary>
    /// Unit-to-unit action that stores the captured state in the shared changeable value.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SetRcStateClosure : FSharpFunc<Unit, Unit> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [SpecialName]
      public ChangeableValue<short> rcState;
      [SpecialName]
      public short State;
      [DebuggerNonUserCode]
      [DebuggerStepThrough]
      internal SetRcStateClosure(ChangeableValue<short> rcState, short state) {
        this.rcState = rcState;
        this.State = state;
      }
      public override Unit Invoke(Unit unitVar0) {
        // RcStateChangeHandler runs this through TransactionModule.transact, so the write happens
        // inside an adaptive transaction and anything depending on rcState is updated from it.
        rcState.Value = State;
        // F# unit is represented as null, so null is the normal return value here.
        return null;
      }
    }
    /// <summary>
    /// Called with a newly picked state. It acts only when that state differs from the state
    /// captured at construction.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RcStateChangeHandler : FSharpFunc<short, Unit> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [SpecialName]
      public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [SpecialName]
      public IComponentHook hook;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [SpecialName]
      public ChangeableValue<short> rcState;
      /// <summary>
      /// Fixed when the handler is created; it is not updated to rcState's current value. With an
      /// initial state of 1, picking 2 acts, and picking 2 again also acts, because 2 is still
      /// compared against 1.
      /// </summary>
      [SpecialName]
      public short InitialState;
      [DebuggerNonUserCode]
      [DebuggerStepThrough]
      internal RcStateChangeHandler(FSharpOption<FSharpFunc<Unit, Unit>> onSaved, IComponentHook hook, ChangeableValue<short> rcState, short initialState) {
        this.onSaved = onSaved;
        this.hook = hook;
        this.rcState = rcState;
        InitialState = initialState;
      }
      public override Unit Invoke(short s) {
        // When s equals InitialState, nothing is refreshed or written and the callback is skipped.
        if (InitialState != s) {
          // The refresh task is started but not awaited, so the state write and the callback run
          // without waiting for it to finish.
          Task<Unit> reload = LanriNor.Client.Components.ToolList.Hooks.RefreshGrid(hook, null, null);
          TransactionModule.transact<Unit>(new SetRcStateClosure(rcState, s));
          // An F# None option is null, so this check skips the callback when none was supplied;
          // when one is present, its result becomes this method's result.
          if (onSaved != null) {
            return onSaved.Value.Invoke(null);
          }
        }
        return null;
      }
    }
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class ToolListDetailFragment {
      /// <summary>
      /// Values stored for ToolListDetailFragment. Several of them (onSaved, hook, rcState) are the
      /// same kinds that RcStateChangeHandler takes.
      /// </summary>
      [SpecialName]
      public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;
      [SpecialName]
      public IComponentHook hook;
      [SpecialName]
      public IShareStore store;
      [SpecialName]
      public I18n i18n;
      [SpecialName]
      public ChangeableValue<short> rcState;
      [SpecialName]
      public FSharpOption<int> toolListNr;
      [SpecialName]
      public AdaptiveForm<ToolListCuo, string> toolListForm;
      /// <summary>
      /// List level supplied by the caller and stored as given.
      /// </summary>
      [SpecialName]
      public short ListLevel;
      public ToolListDetailFragment(FSharpOption<FSharpFunc<Unit, Unit>> onSaved, IComponentHook hook, IShareStore store, I18n i18n, ChangeableValue<short> rcState, FSharpOption<int> toolListNr, AdaptiveForm<ToolListCuo, string> toolListForm, short listLevel) {
        this.onSaved = onSaved;
        this.hook = hook;
        this.store = store;
        this.i18n = i18n;
        this.rcState = rcState;
        this.toolListNr = toolListNr;
        this.toolListForm = toolListForm;
        ListLevel = listLevel;
      }
    }
    /// <summary>
    /// Sets the shared loading flag to false when invoked; like the other flag setters here, it
    /// returns F# unit as null.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ClearLoadingFlag : FSharpFunc<Unit, Unit> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [SpecialName]
      public ChangeableValue<bool> isLoading;
      [DebuggerNonUserCode]
      [DebuggerStepThrough]
      internal ClearLoadingFlag(ChangeableValue<bool> isLoading) {
        this.isLoading = isLoading;
      }
      public override Unit Invoke(Unit unitVar0) {
        // Every write to isLoading goes through ChangeableValue, so adaptive views that read the
        // flag see the new value.
        isLoading.Value = false;
        return null;
      }
    }
    /// <summary>
    /// Sets the shared loading flag to true when invoked.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SetLoadingFlag : FSharpFunc<Unit, Unit> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [SpecialName]
      public ChangeableValue<bool> isLoading;
      [DebuggerNonUserCode]
      [DebuggerStepThrough]
      internal SetLoadingFlag(ChangeableValue<bool> isLoading) {
        this.isLoading = isLoading;
      }
      public override Unit Invoke(Unit unitVar0) {
        isLoading.Value = true;
        return null;
      }
    }
    /// <summary>
    /// Sets the loading flag to false; identical in effect to ClearLoadingFlag.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ClearLoadingFlagOnDone : FSharpFunc<Unit, Unit> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [SpecialName]
      public ChangeableValue<bool> isLoading;
      [DebuggerNonUserCode]
      [DebuggerStepThrough]
      internal ClearLoadingFlagOnDone(ChangeableValue<bool> isLoading) {
        this.isLoading = isLoading;
      }
      public override Unit Invoke(Unit unitVar0) {
        isLoading.Value = false;
        return null;
      }
    }
    /// <summary>
    /// Sets the loading flag to true; identical in effect to SetLoadingFlag.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SetLoadingFlagOnSave : FSharpFunc<Unit, Unit> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [SpecialName]
      public ChangeableValue<bool> isLoading;
      [DebuggerNonUserCode]
      [DebuggerStepThrough]
      internal SetLoadingFlagOnSave(ChangeableValue<bool> isLoading) {
        this.isLoading = isLoading;
      }
      public override Unit Invoke(Unit unitVar0) {
        isLoading.Value = true;
        return null;
      }
    }
    /// <summary>
    /// Sets the loading flag to false; identical in effect to ClearLoadingFlag.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ClearLoadingFlagOnSave : FSharpFunc<Unit, Unit> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [SpecialName]
      public ChangeableValue<bool> isLoading;
      [DebuggerNonUserCode]
      [DebuggerStepThrough]
      internal ClearLoadingFlagOnSave(ChangeableValue<bool> isLoading) {
        this.isLoading = isLoading;
      }
      public override Unit Invoke(Unit unitVar0) {
        isLoading.Value = false;
        return null;
      }
    }
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class ToolListRenderClosure : FSharpFunc<Unit, Task> {
      /// <summary>
      /// Values stored for ToolListRenderClosure, a function from unit to Task. The isLoading and
      /// rcState it holds are the same changeable types that the flag setters and the state handler
      /// above write to.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [SpecialName]
      public IComponentHook hook;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [SpecialName]
      public ChangeableValue<bool> isLoading;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [SpecialName]
      public FSharpOption<int> toolListNr;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [SpecialName]
      public AdaptiveForm<ToolListCuo, string> toolListForm;
      /// <summary>
      /// API object passed in by the caller and stored alongside the form and the optional list
      /// number.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [SpecialName]
      public ToolApi toolApi;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [SpecialName]
      public ChangeableValue<short> rcState;
      [DebuggerNonUserCode]
      [DebuggerStepThrough]
      internal ToolListRenderClosure(IComponentHook hook, ToolApi toolApi, ChangeableValue<bool> isLoading, ChangeableValue<short> rcState,
        FSharpOption<int> toolListNr, AdaptiveForm<ToolListCuo, string> toolListForm) {
        this.hook = hook;
        this.toolApi = toolApi;
        this.isLoading = isLoading;
        this.rcState = rcState;
        this.toolListNr = toolListNr;
        this.toolListForm = toolListForm;
      }
    }
  }
}
