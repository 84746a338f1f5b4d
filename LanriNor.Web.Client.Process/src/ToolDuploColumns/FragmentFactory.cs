/*
 * Supplies small function objects and helpers for a job-editing UI built with Fun.Blazor. These
 * cover form validators for a JobCuo adaptive form, a predicate deciding whether a job status may
 * be edited, and callbacks that move a shared jobDetail ChangeableValue between loading states.
 * Each closure class derives from an F# function type so it can be passed where F# code expects a
 * function, and its constructor sets the captured values into public fields. The three jobDetail
 * callbacks share one kind of ChangeableValue, and writing its Value is what notifies adaptive
 * readers. The remaining static helpers filter location lists, build a folder-detail dialog
 * button, read an optional folder entry name and return fixed SVG icon markup.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Share;
using LanriNor.Share.Process;

namespace ToolDuploColumns;

internal static partial class FragmentFactory{
  /// <summary>
  /// Adapts Fun.Blazor's required validator into a two-argument F# function over a string field of
  /// the JobCuo form, with the message fixed at construction.
  /// </summary>
  [global::System.Serializable]
  internal sealed class RequiredErrorValidator : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Fun.Blazor.AdaptiveForm<global::LanriNor.Share.Process.JobCuo, string>, string, global::Microsoft.FSharp.Collections.FSharpList<string>>
{
[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
public string error;
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
internal RequiredErrorValidator(string error) {
    this.error = error;
  }
/// <summary>
/// Passes the stored message, the form and the field value straight to Validators.required, so
/// whatever list it returns becomes the validation result.
/// </summary>
public override global::Microsoft.FSharp.Collections.FSharpList<string> Invoke(global::Fun.Blazor.AdaptiveForm<global::LanriNor.Share.Process.JobCuo, string> a, string value) {
    return global::Fun.Blazor.Validators.@required<string, global::LanriNor.Share.Process.JobCuo>(error, a, value);
  }
}


  /// <summary>
  /// Validates an optional integer job id field, with the message resolved through i18n on each
  /// call rather than at construction.
  /// </summary>
  [global::System.Serializable]
  internal sealed class JobIdValidator : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Fun.Blazor.AdaptiveForm<global::LanriNor.Share.Process.JobCuo, string>, global::Microsoft.FSharp.Core.FSharpOption<int>, global::Microsoft.FSharp.Collections.FSharpList<string>>
{
public global::Fun.Blazor.I18n.I18n i18n;
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
internal JobIdValidator(global::Fun.Blazor.I18n.I18n i18n) {
    this.i18n = i18n;
  }
public override global::Microsoft.FSharp.Collections.FSharpList<string> Invoke(global::Fun.Blazor.AdaptiveForm<global::LanriNor.Share.Process.JobCuo, string> x, global::Microsoft.FSharp.Core.FSharpOption<int> v) {
    global::Microsoft.FSharp.Core.CompilerServices.ListCollector<string> errors = default(global::Microsoft.FSharp.Core.CompilerServices.ListCollector<string>);
      // None and any non-positive id both fail: None, Some 0 and Some -3 each yield a one-element
      // error list, while Some 5 yields an empty list.
      if (v == null || v.Value <= 0) {
      errors.Add(i18n.tran("Validation.Required", System.Array.Empty<object>()));
      }
      // Close turns the collected items into an F# list, which is the empty list when nothing was
      // added.
      return errors.Close();
  }
}


  /// <summary>
  /// Answers whether a job with the given status may be edited; allowEdit and the store are
  /// captured once, but rights are checked again on every call.
  /// </summary>
  [global::System.Serializable]
  internal sealed class EditableStatusPredicate : global::Microsoft.FSharp.Core.FSharpFunc<int, bool>
{
public global::Fun.Blazor.IShareStore store;
public bool allowEdit;
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
internal EditableStatusPredicate(global::Fun.Blazor.IShareStore store, bool allowEdit) {
    this.store = store;
    this.allowEdit = allowEdit;
  }
public override bool Invoke(int status) {
    // The ternary short-circuits, so the store is never queried when allowEdit is false; the
    // result is true only with the EditJob right and a status of exactly 10.
    if(allowEdit?global::LanriNor.Client.Components.Stores.HasRights(store, new global::LanriNor.Share.SystemRight[]{global::LanriNor.Share.SystemRight.EditJob}):false) {
    return status == 10;
    }
  else {
    return false;
    }
  }
}


  /// <summary>
  /// Marks the shared job detail as being refreshed without discarding data that is already shown.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ReloadJobDetail : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>
{
public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::LanriNor.Client.Process.Job.JobDetail>> jobDetail;
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
internal ReloadJobDetail(global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::LanriNor.Client.Process.Job.JobDetail>> jobDetail) {
    this.jobDetail = jobDetail;
  }
public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unitVar0) {
    global::Fun.Result.LoadingState<global::LanriNor.Client.Process.Job.JobDetail> current = jobDetail.Value;
      global::Fun.Result.LoadingState<global::LanriNor.Client.Process.Job.JobDetail> next;
      // Loaded d and Reloading d both become Reloading d, which keeps d available to the view;
      // every other case becomes Loading, because there is no data to keep.
      if (current is global::Fun.Result.LoadingState<global::LanriNor.Client.Process.Job.JobDetail>.Loaded loaded) {
      next = global::Fun.Result.LoadingState<global::LanriNor.Client.Process.Job.JobDetail>.NewReloading(loaded.Item);
      }
      else if (current is global::Fun.Result.LoadingState<global::LanriNor.Client.Process.Job.JobDetail>.Reloading reloading) {
      next = global::Fun.Result.LoadingState<global::LanriNor.Client.Process.Job.JobDetail>.NewReloading(reloading.Item);
      }
      else {
      next = global::Fun.Result.LoadingState<global::LanriNor.Client.Process.Job.JobDetail>.Loading;
      }
      // Assigning Value is what notifies adaptive readers, and null is returned because F# unit is
      // represented as null.
      jobDetail.Value = next;
      return null;
  }
}


  /// <summary>
  /// Deferred write: the state is captured at construction and written into the shared job detail
  /// only when the function is invoked.
  /// </summary>
  [global::System.Serializable]
  internal sealed class SetJobDetailState : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>
{
public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::LanriNor.Client.Process.Job.JobDetail>> jobDetail;
[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Fun.Result.LoadingState<global::LanriNor.Client.Process.Job.JobDetail> arg;
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
internal SetJobDetailState(global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::LanriNor.Client.Process.Job.JobDetail>> jobDetail, global::Fun.Result.LoadingState<global::LanriNor.Client.Process.Job.JobDetail> arg) {
    this.jobDetail = jobDetail;
    this.arg = arg;
  }
public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unitVar0) {
    jobDetail.Value = arg;
    return null;
  }
}


  /// <summary>
  /// Performs the same deferred write as SetJobDetailState, using its own captured state value.
  /// </summary>
  [global::System.Serializable]
  internal sealed class RestoreJobDetailState : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>
{
public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::LanriNor.Client.Process.Job.JobDetail>> jobDetail;
[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Fun.Result.LoadingState<global::LanriNor.Client.Process.Job.JobDetail> arg;
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
internal RestoreJobDetailState(global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::LanriNor.Client.Process.Job.JobDetail>> jobDetail, global::Fun.Result.LoadingState<global::LanriNor.Client.Process.Job.JobDetail> arg) {
    this.jobDetail = jobDetail;
    this.arg = arg;
  }
public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unitVar0) {
    jobDetail.Value = arg;
    return null;
  }
}


  /// <summary>
  /// Runs the optional change callback synchronously, then returns an already-completed Ok result
  /// so callers can await it like an HTTP call. When onChanged is None, nothing is called and Ok is
  /// still returned. An exception from the callback is thrown directly rather than carried in the
  /// task.
  /// </summary>
  internal static Task<FSharpResult<Unit, global::AppHttpClientExtensions.HttpError>> NotifyChangedAsync(FSharpOption<FSharpFunc<Unit, Unit>> onChanged, Unit unitVar){
    if(onChanged != null) {
            var tmp3 = onChanged;
                tmp3.Value.Invoke(null);
        }
                        return Task.FromResult<FSharpResult<Unit, global::AppHttpClientExtensions.HttpError>>(FSharpResult<Unit, global::AppHttpClientExtensions.HttpError>.NewOk(null));
}


  /// <summary>
  /// A null or empty name returns the input list unchanged; otherwise SeqModule.Filter yields a
  /// lazy sequence using NameContainsPredicate over name, which is evaluated each time it is
  /// enumerated.
  /// </summary>
  internal static IEnumerable<global::LanriNor.Share.Process.MlocationDetail> FilterLocationsByName(FSharpList<global::LanriNor.Share.Process.MlocationDetail> locations, string name){
    if (!string.IsNullOrEmpty(name)) {
          return global::Microsoft.FSharp.Collections.SeqModule.Filter<global::LanriNor.Share.Process.MlocationDetail>(new NameContainsPredicate(name), locations);
      }
      return locations;
}


  /// <summary>
  /// Has the same shape as FilterLocationsByName but filters with LocationNameContains, passing
  /// along the parameter that is still called name.
  /// </summary>
  internal static IEnumerable<global::LanriNor.Share.Process.MlocationDetail> FilterLocationsByCode(FSharpList<global::LanriNor.Share.Process.MlocationDetail> locations, string name){
    if (!string.IsNullOrEmpty(name)) {
          return global::Microsoft.FSharp.Collections.SeqModule.Filter<global::LanriNor.Share.Process.MlocationDetail>(new LocationNameContains(name), locations);
      }
      return locations;
}


  /// <summary>
  /// Builds the folder detail dialog button from the component, turning the optional job id into an
  /// optional single-item list.
  /// </summary>
  internal static global::Fun.Blazor.NodeRenderFragment BuildFolderDetailButton(global::LanriNor.Client.Components.ICNCComponent cncComp, FSharpOption<int> jobId, int nr){
    global::LanriNor.Client.Components.ICNCComponent tmp9 = cncComp;
                    FSharpOption<Microsoft.FSharp.Collections.FSharpList<int>> tmp10;
                    // Some 7 becomes Some [7], while None stays None, so the dialog then receives
                    // no job list at all rather than an empty one.
                    if(jobId != null) {
              var tmp12 = jobId;
              int id = tmp12.Value;
              tmp10 = FSharpOption<Microsoft.FSharp.Collections.FSharpList<int>>.Some(FSharpList<int>.Cons(id, FSharpList<int>.Empty));
        }
                  
                  else {
              tmp10 = null;
        }
        // The row number nr is always passed as Some, the two true flags and Size.Small are fixed,
        // and each unset option is passed as null, which F# reads as None.
        return tmp9.NCFolderDetailDialogBtn(tmp10, FSharpOption<int>.Some(nr), FSharpOption<bool>.Some(true), null, null, null, FSharpOption<global::MudBlazor.Size>.Some(global::MudBlazor.Size.Small), null, FSharpOption<bool>.Some(true), null, null);
}


  /// <summary>
  /// Returns the entry's Name when x is Some and the empty string when x is None.
  /// </summary>
  internal static string GetNameOrEmpty(FSharpOption<global::NcFolderEntry<string, int>> x){
    FSharpOption<string> tmp14;
    if(x != null) {
      var tmp16 = x;
      global::NcFolderEntry<string, int> value = tmp16.Value;
        tmp14 = FSharpOption<string>.Some(value.Name);
    }
    else {
        tmp14 = null;
    }
    var tmp18 = tmp14;
    if(tmp18 != null) {
    return tmp18.Value;
    }
  else {
    return string.Empty;
    }
}


  /// <summary>
  /// Returns fixed SVG path markup wrapped in Some; the unit parameter only lets it be called like
  /// an F# function that takes unit.
  /// </summary>
  internal static global::Microsoft.FSharp.Core.FSharpOption<string> GetSvgIconPath(global::Microsoft.FSharp.Core.Unit unitVar){
    return global::Microsoft.FSharp.Core.FSharpOption<string>.Some("<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M22 13h-8v-2h8v2zm0-6h-8v2h8V7zm-8 10h8v-2h-8v2zm-2-8v6c0 1.1-.9 2-2 2H4c-1.1 0-2-.9-2-2V9c0-1.1.9-2 2-2h6c1.1 0 2 .9 2 2zm-1.5 6l-2.25-3-1.75 2.26-1.25-1.51L3.5 15h7z\"/>");
}
}
