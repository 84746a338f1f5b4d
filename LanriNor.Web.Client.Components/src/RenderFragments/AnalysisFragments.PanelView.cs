/*
 * Builds Blazor render-tree closures for an analysis panel. AnalysisPanelView emits a DI-backed
 * component keyed "analysis-panel", and its render function is an AnalysisPanelFactory that
 * carries the source, settings form, data loader and optional flags. MudGridRenderer places a
 * sequence of fragments as a MudGrid's child content, using ComponentRenderer2 to turn that
 * sequence into a RenderFragment. FlexColumnStyle writes inline flex-column CSS with a
 * configurable gap, and AnalysisLayout holds the pieces a layout needs. Each Invoke that takes an
 * index uses consecutive sequence numbers starting there and returns the next free one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Fun.Blazor;
using Fun.Blazor.ApexCharts;
using Fun.Blazor.I18n;
using Fun.Css;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.JSInterop;
namespace RenderFragments
{
  internal static partial class AnalysisFragments
  {
    internal sealed partial class ComponentRenderer2
    {
      /// <summary>
      /// Pairs a NodeRenderFragment with the component it should render for, so the pair can be
      /// handed to Blazor as a plain RenderFragment.
      /// </summary>
      public ComponentRenderer2(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      /// <summary>
      /// Matches the RenderFragment shape (builder only) by supplying the stored component itself.
      /// </summary>
      internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
      {
        // When comp is None, DefaultArg passes null as the component. Numbering starts at 0
        // because this runs as its own RenderFragment, and the returned next index is discarded
        // since nothing follows it here.
        int _ = this.fragment(global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(this.comp, (global::Microsoft.AspNetCore.Components.IComponent)null), tb, 0);
      }
    }

    [Serializable][CompilationMapping(SourceConstructFlags.Closure)][StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)][SpecialName]
    internal sealed class MudGridRenderer
    {
      /// <summary>
      /// The enumerable is stored by reference as given, not copied into a list.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> fragments;

      public MudGridRenderer(global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> fragments)
      {
        this.fragments = fragments;
      }

      /// <summary>
      /// Uses three sequence numbers: the grid at index, ChildContent at index + 1, and a returned
      /// value of index + 2. For example, index 5 places the grid at 5, ChildContent at 6, and
      /// returns 7.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<global::MudBlazor.MudGrid>(index);
        // Folds all of the grid's child fragments into one NodeRenderFragment, so they can be
        // passed through the single ChildContent attribute.
        global::Fun.Blazor.NodeRenderFragment children = new global::Fun.Blazor.NodeRenderFragment(new FragmentSequence2(this.fragments).Invoke);
        int childContentIndex = index + 1;
        // The owning component is wrapped in Some so the children are rendered against the same
        // component that rendered the grid, not null.
        global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> component = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
        builder.AddAttribute(childContentIndex, "ChildContent", new global::Microsoft.AspNetCore.Components.RenderFragment(new ComponentRenderer2(children, component).Invoke));
        int next = childContentIndex + 1;
        // The component must be closed after its attributes are added. Otherwise later frames
        // would be treated as belonging to the grid.
        builder.CloseComponent();
        return next;
      }
    }

    [Serializable][CompilationMapping(SourceConstructFlags.Closure)][StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)][SpecialName]
    internal sealed class FlexColumnStyle
    {
      /// <summary>
      /// The CSS gap value. It is appended verbatim with no validation or units added, so the
      /// caller supplies something like "8px".
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string value;

      public FlexColumnStyle(string value)
      {
        this.value = value;
      }

      /// <summary>
      /// Appends to the given builder and returns that same builder so calls can be chained. With
      /// value "8px" it appends "height: 100%; display: flex; flex-direction: column; align-items:
      /// stretch; overflow: hidden; gap: 8px; ". Each declaration ends with "; ", so further styles
      /// can follow directly.
      /// </summary>
      internal StringBuilder Invoke(StringBuilder sb)
      {
        return sb.Append("height").Append(": ").Append("100%")
          .Append("; ").Append("display").Append(": ").Append("flex")
          .Append("; ").Append("flex-direction").Append(": ").Append("column")
          .Append("; ").Append("align-items").Append(": ").Append("stretch")
          .Append("; ").Append("overflow").Append(": ").Append("hidden")
          .Append("; ").Append("gap").Append(": ").Append(this.value)
          .Append("; ");
      }
    }

    [Serializable][CompilationMapping(SourceConstructFlags.Closure)][StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)][SpecialName]
    internal sealed partial class AnalysisLayout
    {
      /// <summary>
      /// The six fields below hold the constructor arguments unchanged.
      /// </summary>
      public global::Fun.Blazor.AdaptiveForm<global::LanriNor.Client.Components.Analysis.AnalysisSettings, string> settingsForm;

      public global::Fun.Blazor.I18n.I18n i18n;

      public global::Fun.Blazor.NodeRenderFragment filtersView;

      public global::Fun.Blazor.NodeRenderFragment reloaderBtn;

      public global::Fun.Blazor.NodeRenderFragment settings;

      public global::Fun.Blazor.NodeRenderFragment chartView;

      public AnalysisLayout(global::Fun.Blazor.AdaptiveForm<global::LanriNor.Client.Components.Analysis.AnalysisSettings, string> settingsForm, global::Fun.Blazor.I18n.I18n i18n, global::Fun.Blazor.NodeRenderFragment filtersView, global::Fun.Blazor.NodeRenderFragment reloaderBtn, global::Fun.Blazor.NodeRenderFragment settings, global::Fun.Blazor.NodeRenderFragment chartView)
      {
        this.settingsForm = settingsForm;
        this.i18n = i18n;
        this.filtersView = filtersView;
        this.reloaderBtn = reloaderBtn;
        this.settings = settings;
        this.chartView = chartView;
      }
    }

    [Serializable]
    internal sealed partial class AnalysisPanelFactory<T> : FSharpFunc<global::System.Tuple<global::Fun.Blazor.IComponentHook, global::LanriNor.Client.Share.Notification, global::MudBlazor.ILocalizationInterceptor, global::Microsoft.JSInterop.IJSRuntime>, global::System.Threading.Tasks.Task<global::Fun.Blazor.NodeRenderFragment>>
    {
      /// <summary>
      /// Holds the same six values as the AnalysisPanelView that created it. As a function from the
      /// service tuple (hook, notification, localization interceptor, JS runtime) to a task of a
      /// fragment, it receives those services only when invoked.
      /// </summary>
      public global::LanriNor.Client.Components.Analysis.AnalysisSource<T> source;

      public global::Fun.Blazor.AdaptiveForm<global::LanriNor.Client.Components.Analysis.AnalysisSettings, string> settingsForm;

      public global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Components.Analysis.AnalysisContext, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Collections.FSharpMap<string, object>>>> loadData;

      /// <summary>
      /// The three option fields are kept as options here, so None and Some are told apart by
      /// whatever consumes them.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpOption<bool> openSettings;

      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<string, bool>> excludeField;

      public global::Microsoft.FSharp.Core.FSharpOption<System.Guid> selectedReportId;

      [DebuggerNonUserCode]
      internal AnalysisPanelFactory(global::LanriNor.Client.Components.Analysis.AnalysisSource<T> source, global::Fun.Blazor.AdaptiveForm<global::LanriNor.Client.Components.Analysis.AnalysisSettings, string> settingsForm, global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Components.Analysis.AnalysisContext, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Collections.FSharpMap<string, object>>>> loadData, global::Microsoft.FSharp.Core.FSharpOption<bool> openSettings, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<string, bool>> excludeField, global::Microsoft.FSharp.Core.FSharpOption<System.Guid> selectedReportId)
      {
        this.source = source;
        this.settingsForm = settingsForm;
        this.loadData = loadData;
        this.openSettings = openSettings;
        this.excludeField = excludeField;
        this.selectedReportId = selectedReportId;
      }
    }

    [Serializable][CompilationMapping(SourceConstructFlags.Closure)][StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)][SpecialName]
    internal sealed class AnalysisPanelView<T>
    {
      public global::LanriNor.Client.Components.Analysis.AnalysisSource<T> source;

      public global::Fun.Blazor.AdaptiveForm<global::LanriNor.Client.Components.Analysis.AnalysisSettings, string> settingsForm;

      public global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Components.Analysis.AnalysisContext, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Collections.FSharpMap<string, object>>>> loadData;

      public global::Microsoft.FSharp.Core.FSharpOption<bool> openSettings;

      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<string, bool>> excludeField;

      public global::Microsoft.FSharp.Core.FSharpOption<System.Guid> selectedReportId;

      public AnalysisPanelView(global::LanriNor.Client.Components.Analysis.AnalysisSource<T> source, global::Fun.Blazor.AdaptiveForm<global::LanriNor.Client.Components.Analysis.AnalysisSettings, string> settingsForm, global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Components.Analysis.AnalysisContext, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Collections.FSharpMap<string, object>>>> loadData, global::Microsoft.FSharp.Core.FSharpOption<bool> openSettings, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<string, bool>> excludeField, global::Microsoft.FSharp.Core.FSharpOption<System.Guid> selectedReportId)
      {
        this.source = source;
        this.settingsForm = settingsForm;
        this.loadData = loadData;
        this.openSettings = openSettings;
        this.excludeField = excludeField;
        this.selectedReportId = selectedReportId;
      }

      /// <summary>
      /// Uses sequence numbers index, index + 1 and index + 2, and returns index + 3. For example,
      /// index 0 places the component at 0, RenderFn at 1, IsStatic at 2, and returns 3. SetKey
      /// does not use a sequence number.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // The tuple type argument must match the input type of AnalysisPanelFactory. Otherwise the
        // RenderFn attribute would not fit the component's expected function type.
        builder.OpenComponent<global::Fun.Blazor.DIComponent<global::System.Tuple<global::Fun.Blazor.IComponentHook, global::LanriNor.Client.Share.Notification, global::MudBlazor.ILocalizationInterceptor, global::Microsoft.JSInterop.IJSRuntime>>>(index);
        int renderFnIndex = index + 1;
        // The key must be set right after OpenComponent and before the attributes. Because it is a
        // constant, two such panels rendered as siblings would share a key, which Blazor rejects.
        builder.SetKey("analysis-panel");
        // A new factory is created on each render, capturing the current field values, so the
        // component receives the latest source, form and loader.
        builder.AddAttribute(renderFnIndex, "RenderFn", new AnalysisPanelFactory<T>(this.source, this.settingsForm, this.loadData, this.openSettings, this.excludeField, this.selectedReportId));
        int isStaticIndex = renderFnIndex + 1;
        builder.AddAttribute(isStaticIndex, "IsStatic", true);
        int next = isStaticIndex + 1;
        // The component is closed after both attributes, so that RenderFn and IsStatic attach to
        // it rather than to a following frame.
        builder.CloseComponent();
        return next;
      }
    }
  }
}
