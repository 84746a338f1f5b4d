/*
 * Drives a tool-duplo edit form: it fills the form from a chosen tool, place and location,
 * proposes the next duplo number and builds search filters, location labels and a delete
 * confirmation. The classes are F#-style function objects that capture the form, API and callbacks
 * as public fields, so they can be passed as callbacks into F# and Fun.Blazor code. A loaded
 * duplo-number result flows through ToolDuploLoadHandler into BindToolNrField, which writes one
 * more than the highest number into the form. OutcomeHolder, OutcomeSetter, UnitResultContinuation
 * and TaskContinuationCode are steps of an F# task state machine whose result is a
 * unit-or-HttpError value.
 */
using System;
using System.Threading.Tasks;
using static AppHttpClientExtensions;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Fun.Blazor;
using FSharp.Data.Adaptive;
using LanriNor.Client.Components;
using LanriNor.Share.Process;
using UnitResult = Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Core.Unit, AppHttpClientExtensions.HttpError>;
using UnitResumableCode = Microsoft.FSharp.Core.CompilerServices.ResumableCode<Microsoft.FSharp.Control.TaskStateMachineData<Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Core.Unit, AppHttpClientExtensions.HttpError>>, Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Core.Unit, AppHttpClientExtensions.HttpError>>;
using UnitStateMachine = Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<Microsoft.FSharp.Control.TaskStateMachineData<Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Core.Unit, AppHttpClientExtensions.HttpError>>>;

namespace ToolDuploColumns;

static partial class BlazorDslHelpers
{
    /// <summary>
    /// Proposes the next free number by writing one past the given value into DuploNr, e.g. a last
    /// number of 4 sets 5.
    /// </summary>
    internal static void BindToolNrField(AdaptiveForm<ToolDuploCuo, string> toolDuploForm, int lastDuploNr)
    {
        toolDuploForm.UseFieldSetter<int>(duplo => duplo.DuploNr).Invoke(lastDuploNr + 1);
    }

    internal static void ApplyPlaceToToolDuplo(FSharpOption<int> targetPlaceId, FSharpOption<int> targetLocationId,
            ProcessApi processApi, AdaptiveForm<ToolDuploCuo, string> toolDuploForm, int toolNr)
    {
        // Every field except the tool number, place and location comes from the defaults. SetValue
        // runs before LoadNextDuploNr because replacing the whole value writes the default DuploNr
        // and would overwrite a number set earlier.
        var defaults = ToolDuploCuo.DefaultValue;
        toolDuploForm.SetValue(new ToolDuploCuo(defaults.Id, toolNr, defaults.DuploNr, defaults.T, defaults.ToolLife, defaults.How,
            targetPlaceId, targetPlaceId, targetLocationId, defaults.UniqueText));
        LoadNextDuploNr(processApi, toolDuploForm, toolNr);
    }

    internal static void ConfirmDeleteToolDuplo(FSharpOption<FSharpFunc<int, Unit>> onSaved, FSharpFunc<Unit, Unit> onClose,
            IComponentHook hook, ProcessApi processApi, Fun.Blazor.I18n.I18n i18n, ChangeableValue<bool> isLoading, int id)
    {
        // Only shows the translated "Common.ConfirmDelete" prompt here; the workflow object passed
        // with it carries the callbacks, API, loading flag and record id.
        ShowConfirm(hook, i18n.tran("Common.ConfirmDelete", Array.Empty<object>()),
            new ProcessSaveWorkflow(onSaved, onClose, processApi, isLoading, id));
    }

    internal static string BuildODataFilter(string str)
    {
        // Single and double quotes are removed so the search text cannot close a quoted literal in
        // the filter expression, e.g. " O'Neil\" " becomes "ONeil".
        string text = str.Replace("'", "").Replace("\"", "").Trim();
        var query = new Fun.OData.Query.DslCE.OdataOrQuery<object>();
        return query.Run(new Fun.OData.Query.DslCE.Internal.FilterCombinator(new NameOrDimensionFilter(text, query).Invoke));
    }

    internal static FSharpOption<string> FormatLocationLabel(FSharpOption<LocationNavigationNode<int, LocationDetail2<string>, string>> location)
    {
        // An F# None option is null at runtime, so no location gives no label.
        if (location == null) {
            return null;
        }
        var node = location.Value;
        // Builds "location name - node name", e.g. "Hall A - Rack 3".
        return FSharpOption<string>.Some($"{node.Location.Name} - {node.Name}");
    }
}

[Serializable]
internal sealed class KeyedRenderer
{
    public string Key;

    public KeyedRenderer(string key)
    {
        Key = key;
    }

    /// <summary>
    /// Only attaches the key and returns the index unchanged, so no render sequence numbers are
    /// used up.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
        builder.SetKey(Key);
        return index;
    }
}

[Serializable]
internal sealed class DuploNrSelector : FSharpFunc<DuploNrRecord<int>, int>
{
    internal DuploNrSelector()
    {
    }

    public override int Invoke(DuploNrRecord<int> x)
    {
        return x.DuploNr;
    }

    internal static readonly DuploNrSelector Instance = new DuploNrSelector();
}

[Serializable]
internal sealed class ToolDuploLoadHandler : FSharpFunc<FSharpResult<ODataResult<DuploNrRecord<int>>, HttpError>, Unit>
{
    public AdaptiveForm<ToolDuploCuo, string> toolDuploForm;

    internal ToolDuploLoadHandler(AdaptiveForm<ToolDuploCuo, string> toolDuploForm)
    {
        this.toolDuploForm = toolDuploForm;
    }

    /// <summary>
    /// The max number from the load result feeds BindToolNrField, which stores that value plus one;
    /// returning null is the F# unit value.
    /// </summary>
    public override Unit Invoke(FSharpResult<ODataResult<DuploNrRecord<int>>, HttpError> x)
    {
        BlazorDslHelpers.BindToolNrField(toolDuploForm, BlazorDslHelpers.GetMaxDuploNr(x));
        return null;
    }
}

[Serializable]
internal sealed class ToolNrHandler : FSharpFunc<int, Unit>
{
    public FSharpOption<int> targetPlaceId;
    public FSharpOption<int> targetLocationId;
    public ProcessApi processApi;
    public AdaptiveForm<ToolDuploCuo, string> toolDuploForm;

    internal ToolNrHandler(FSharpOption<int> targetPlaceId, FSharpOption<int> targetLocationId, ProcessApi processApi,
            AdaptiveForm<ToolDuploCuo, string> toolDuploForm)
    {
        this.targetPlaceId = targetPlaceId;
        this.targetLocationId = targetLocationId;
        this.processApi = processApi;
        this.toolDuploForm = toolDuploForm;
    }

    public override Unit Invoke(int toolNr)
    {
        BlazorDslHelpers.ApplyPlaceToToolDuplo(targetPlaceId, targetLocationId, processApi, toolDuploForm, toolNr);
        return null;
    }
}

[Serializable]
internal sealed class LoadingFlagSetter : FSharpFunc<Unit, Unit>
{
    public ChangeableValue<bool> isLoading;

    internal LoadingFlagSetter(ChangeableValue<bool> isLoading)
    {
        this.isLoading = isLoading;
    }

    /// <summary>
    /// Only raises the loading flag; nothing here clears it again.
    /// </summary>
    public override Unit Invoke(Unit unit)
    {
        isLoading.Value = true;
        return null;
    }
}

[Serializable]
internal sealed class OutcomeHolder
{
    public UnitResult v;

    public OutcomeHolder(UnitResult v)
    {
        this.v = v;
    }

    /// <summary>
    /// Stores the captured result as the task's outcome; returning true tells the state machine
    /// this step finished without suspending.
    /// </summary>
    internal bool Invoke(ref UnitStateMachine sm)
    {
        sm.Data.Result = v;
        return true;
    }
}

[Serializable]
internal sealed class UnitResultContinuation : FSharpFunc<UnitResult, UnitResumableCode>
{
    internal UnitResultContinuation()
    {
    }

    /// <summary>
    /// Turns a final result into a step that stores it, acting as the task's return; one shared
    /// Instance serves every call.
    /// </summary>
    public override UnitResumableCode Invoke(UnitResult v)
    {
        return new UnitResumableCode(new OutcomeHolder(v).Invoke);
    }

    internal static readonly UnitResultContinuation Instance = new UnitResultContinuation();
}

[Serializable]
internal sealed class TaskContinuationCode
{
    public Task<UnitResult> task;
    public FSharpFunc<UnitResult, UnitResumableCode> continuation;

    public TaskContinuationCode(Task<UnitResult> task, FSharpFunc<UnitResult, UnitResumableCode> continuation)
    {
        this.task = task;
        this.continuation = continuation;
    }

    /// <summary>
    /// Delegates to BindDone, which receives the state machine by reference together with the task
    /// and the continuation for its result.
    /// </summary>
    internal bool Invoke(ref UnitStateMachine sm)
    {
        return BlazorDslHelpers.BindDone(ref sm, task, continuation);
    }
}

[Serializable]
internal sealed partial class SaveToolDuploClosure : FSharpFunc<Unit, UnitResumableCode>
{
    public FSharpOption<int> targetPlaceId;
    public FSharpOption<int> targetLocationId;
    public FSharpOption<FSharpFunc<int, Unit>> onSaved;
    public FSharpFunc<Unit, Unit> onClose;
    public IComponentHook hook;
    public AdaptiveForm<ToolDuploCuo, string> toolDuploForm;
    public IComponentHook scopedHook;
    public ToolDuploCuo duplo;
    public FSharpResult<int, HttpError> result;

    internal SaveToolDuploClosure(FSharpOption<int> targetPlaceId, FSharpOption<int> targetLocationId,
            FSharpOption<FSharpFunc<int, Unit>> onSaved, FSharpFunc<Unit, Unit> onClose, IComponentHook hook,
            AdaptiveForm<ToolDuploCuo, string> toolDuploForm, IComponentHook scopedHook, ToolDuploCuo duplo,
            FSharpResult<int, HttpError> result)
    {
        this.targetPlaceId = targetPlaceId;
        this.targetLocationId = targetLocationId;
        this.onSaved = onSaved;
        this.onClose = onClose;
        this.hook = hook;
        this.toolDuploForm = toolDuploForm;
        this.scopedHook = scopedHook;
        this.duplo = duplo;
        this.result = result;
    }
}

[Serializable]
internal sealed class OutcomeSetter
{
    public UnitResult value;

    public OutcomeSetter(UnitResult value)
    {
        this.value = value;
    }

    /// <summary>
    /// Same role as OutcomeHolder: writes the value into the state machine's result and reports the
    /// step as complete.
    /// </summary>
    internal bool Invoke(ref UnitStateMachine sm)
    {
        sm.Data.Result = value;
        return true;
    }
}

[Serializable]
internal sealed partial class SaveResultContinuation : FSharpFunc<FSharpResult<int, HttpError>, UnitResumableCode>
{
    public FSharpOption<int> targetPlaceId;
    public FSharpOption<int> targetLocationId;
    public FSharpOption<FSharpFunc<int, Unit>> onSaved;
    public FSharpFunc<Unit, Unit> onClose;
    public IComponentHook hook;
    public AdaptiveForm<ToolDuploCuo, string> toolDuploForm;
    public IComponentHook scopedHook;
    public ToolDuploCuo duplo;
}
