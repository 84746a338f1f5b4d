/*
 * Holds the function objects behind a tool-duplo save flow and a few view helpers, built on the
 * FSharp.Core resumable task types. SaveWorkflow is the entry point. When run, it wraps the
 * pending save task in an AwaitSaveStep and gives it a SaveResultHandler to receive that task's
 * result. SaveResultHandler branches: an Ok int result continues into SaveToolDuploClosure with
 * all captured form and callback state, while an HttpError is rebuilt as the unit-typed error
 * outcome. Small separate objects switch a shared ChangeableValue<bool> loading flag on and off,
 * and ToolImageViewFactory yields a constant photo viewer for a tool number.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Share;
using LanriNor.Share.Process;
using Photo = LanriNor.Client.Share.Photo;
namespace ToolDuploColumns
{
    internal static partial class BlazorDslHelpers
    {
        internal sealed partial class SaveResultHandler : FSharpFunc<FSharpResult<int, AppHttpClientExtensions.HttpError>, ResumableCode<TaskStateMachineData<FSharpResult<Unit, AppHttpClientExtensions.HttpError>>, FSharpResult<Unit, AppHttpClientExtensions.HttpError>>>
        {
            /// <summary>
            /// Captures the same eight values as SaveWorkflow except the pending task, so the
            /// success branch can pass them on unchanged; the save result arrives later as the
            /// Invoke argument.
            /// </summary>
            [DebuggerNonUserCode]
            internal SaveResultHandler(FSharpOption<int> targetPlaceId, FSharpOption<int> targetLocationId, FSharpOption<FSharpFunc<int, Unit>> onSaved, FSharpFunc<Unit, Unit> onClose, IComponentHook hook, AdaptiveForm<ToolDuploCuo, string> toolDuploForm, IComponentHook scopedHook, ToolDuploCuo duplo)
            {
                this.targetPlaceId = targetPlaceId;
                this.targetLocationId = targetLocationId;
                this.onSaved = onSaved;
                this.onClose = onClose;
                this.hook = hook;
                this.toolDuploForm = toolDuploForm;
                this.scopedHook = scopedHook;
                this.duplo = duplo;
            }
        
        
            /// <summary>
            /// Runs once the awaited save has a result; the ResumableCode it returns is what the
            /// state machine executes next.
            /// </summary>
            public override ResumableCode<TaskStateMachineData<FSharpResult<Unit, AppHttpClientExtensions.HttpError>>, FSharpResult<Unit, AppHttpClientExtensions.HttpError>> Invoke(FSharpResult<int, AppHttpClientExtensions.HttpError> result)
            {
                FSharpFunc<Unit, ResumableCode<TaskStateMachineData<FSharpResult<Unit, AppHttpClientExtensions.HttpError>>, FSharpResult<Unit, AppHttpClientExtensions.HttpError>>> onSuccess;
                // FSharpResult uses tag 0 for Ok and tag 1 for Error, so this branch is the Ok
                // case, e.g. a save that returned 17.
                if (result.Tag != 1) 
                {
                    // The whole result, not just its Ok value, goes along with the place,
                    // location, callbacks, hooks, form and duplo, so the next closure has
                    // everything it needs.
                    onSuccess = new SaveToolDuploClosure(targetPlaceId, targetLocationId, onSaved, onClose, hook, toolDuploForm, scopedHook, duplo, result);
                    // Invoked at once with unit to get its ResumableCode, so the success steps run
                    // inside the same state machine.
                    return onSuccess.Invoke((Unit)null);
                }
                // ErrorValue is only read after the Ok case has returned above.
                AppHttpClientExtensions.HttpError error = result.ErrorValue;
                // The incoming result is Result<int, HttpError> but this flow yields Result<unit,
                // HttpError>, so the same error is rebuilt under the unit type instead of the
                // original result being passed through.
                FSharpResult<Unit, AppHttpClientExtensions.HttpError> errorResult = FSharpResult<Unit, AppHttpClientExtensions.HttpError>.NewError(error);
                // The error outcome goes to OutcomeSetter, whose Invoke becomes the next step;
                // neither onSaved nor onClose is used on this path.
                return new ResumableCode<TaskStateMachineData<FSharpResult<Unit, AppHttpClientExtensions.HttpError>>, FSharpResult<Unit, AppHttpClientExtensions.HttpError>>(new OutcomeSetter(errorResult).Invoke);
            }
        }
    
        /// <summary>
        /// One resumable step that waits on the save task, pairing the task with the continuation
        /// that receives its result.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), SpecialName, CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class AwaitSaveStep
        {
        
            /// <summary>
            /// The save task supplied by SaveWorkflow; this step does not create it.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Task<FSharpResult<int, AppHttpClientExtensions.HttpError>> PendingSave;
        
            /// <summary>
            /// Receives the task's Result&lt;int, HttpError&gt;; in this file it is a
            /// SaveResultHandler.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpResult<int, AppHttpClientExtensions.HttpError>, ResumableCode<TaskStateMachineData<FSharpResult<Unit, AppHttpClientExtensions.HttpError>>, FSharpResult<Unit, AppHttpClientExtensions.HttpError>>> continuation;
        
            public AwaitSaveStep(Task<FSharpResult<int, AppHttpClientExtensions.HttpError>> PendingSave, FSharpFunc<FSharpResult<int, AppHttpClientExtensions.HttpError>, ResumableCode<TaskStateMachineData<FSharpResult<Unit, AppHttpClientExtensions.HttpError>>, FSharpResult<Unit, AppHttpClientExtensions.HttpError>>> continuation)
            {
                this.PendingSave = PendingSave;
                this.continuation = continuation;
            }
        
        
            internal bool Invoke(ref ResumableStateMachine<TaskStateMachineData<FSharpResult<Unit, AppHttpClientExtensions.HttpError>>> sm)
            {
                // Forwards the state machine by ref, together with the task and continuation, to
                // BindDone and returns its bool unchanged.
                return BindDone(ref sm, PendingSave, continuation);
            }
        }
    
        /// <summary>
        /// Entry point of the save flow: holds the form, callbacks and pending save task, and when
        /// invoked with unit produces the code that awaits that task.
        /// </summary>
        [Serializable]
        internal sealed class SaveWorkflow : FSharpFunc<Unit, ResumableCode<TaskStateMachineData<FSharpResult<Unit, AppHttpClientExtensions.HttpError>>, FSharpResult<Unit, AppHttpClientExtensions.HttpError>>>
        {
            /// <summary>
            /// The place and location targets are not read in this class, only carried to the
            /// success path.
            /// </summary>
            public FSharpOption<int> targetPlaceId;
        
            public FSharpOption<int> targetLocationId;
        
            public FSharpOption<FSharpFunc<int, Unit>> onSaved;
        
            public FSharpFunc<Unit, Unit> onClose;
        
            /// <summary>
            /// Both hooks, hook and scopedHook, are passed on unchanged to SaveResultHandler.
            /// </summary>
            public IComponentHook hook;
        
            public AdaptiveForm<ToolDuploCuo, string> toolDuploForm;
        
            public IComponentHook scopedHook;
        
            public ToolDuploCuo duplo;
        
            /// <summary>
            /// Must be set before Invoke runs, since Invoke hands it to AwaitSaveStep without
            /// checking it.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Task<FSharpResult<int, AppHttpClientExtensions.HttpError>> PendingSave;
        
            [DebuggerNonUserCode]
            internal SaveWorkflow(FSharpOption<int> targetPlaceId, FSharpOption<int> targetLocationId, FSharpOption<FSharpFunc<int, Unit>> onSaved, FSharpFunc<Unit, Unit> onClose, IComponentHook hook, AdaptiveForm<ToolDuploCuo, string> toolDuploForm, IComponentHook scopedHook, ToolDuploCuo duplo, Task<FSharpResult<int, AppHttpClientExtensions.HttpError>> PendingSave)
            {
                this.targetPlaceId = targetPlaceId;
                this.targetLocationId = targetLocationId;
                this.onSaved = onSaved;
                this.onClose = onClose;
                this.hook = hook;
                this.toolDuploForm = toolDuploForm;
                this.scopedHook = scopedHook;
                this.duplo = duplo;
                this.PendingSave = PendingSave;
            }
        
            public override ResumableCode<TaskStateMachineData<FSharpResult<Unit, AppHttpClientExtensions.HttpError>>, FSharpResult<Unit, AppHttpClientExtensions.HttpError>> Invoke(Unit unitVar)
            {
                // The handler is built before the awaiting step, so it already holds all captured
                // state when the task's result reaches it.
                FSharpFunc<FSharpResult<int, AppHttpClientExtensions.HttpError>, ResumableCode<TaskStateMachineData<FSharpResult<Unit, AppHttpClientExtensions.HttpError>>, FSharpResult<Unit, AppHttpClientExtensions.HttpError>>> continuation = new BlazorDslHelpers.SaveResultHandler(targetPlaceId, targetLocationId, onSaved, onClose, hook, toolDuploForm, scopedHook, duplo);
                // Only wraps AwaitSaveStep.Invoke in a delegate; nothing is awaited until the
                // returned ResumableCode is executed.
                return new ResumableCode<TaskStateMachineData<FSharpResult<Unit, AppHttpClientExtensions.HttpError>>, FSharpResult<Unit, AppHttpClientExtensions.HttpError>>(new BlazorDslHelpers.AwaitSaveStep(PendingSave, continuation).Invoke);
            }
        }
    
        /// <summary>
        /// Postpones building a step: NextStep is only called when the state machine reaches this
        /// code, not when the object is created.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), SpecialName, CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DeferredResumable
        {
        
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, ResumableCode<TaskStateMachineData<FSharpResult<Unit, AppHttpClientExtensions.HttpError>>, FSharpResult<Unit, AppHttpClientExtensions.HttpError>>> NextStep;
        
            public DeferredResumable(FSharpFunc<Unit, ResumableCode<TaskStateMachineData<FSharpResult<Unit, AppHttpClientExtensions.HttpError>>, FSharpResult<Unit, AppHttpClientExtensions.HttpError>>> NextStep)
            {
                this.NextStep = NextStep;
            }
        
        
            internal bool Invoke(ref ResumableStateMachine<TaskStateMachineData<FSharpResult<Unit, AppHttpClientExtensions.HttpError>>> sm)
            {
                // Builds the code by calling NextStep with unit, runs it at once on the same state
                // machine, and returns its completion flag.
                return NextStep.Invoke((Unit)null).Invoke(ref sm);
            }
        }
    
        /// <summary>
        /// Resets the shared loading flag; ClearLoadingStep and ClearLoadingPhase have identical
        /// bodies.
        /// </summary>
        [Serializable]
        internal sealed class ClearLoading : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<bool> isLoading;
        
            [DebuggerNonUserCode]
            internal ClearLoading(ChangeableValue<bool> isLoading)
            {
                this.isLoading = isLoading;
            }
        
        
            public override Unit Invoke(Unit unitVar0)
            {
                // Writing Value on a ChangeableValue marks adaptive values built from it as out of
                // date, so they are recomputed.
                isLoading.Value = false;
                // Unit is represented as null, so this is the unit result.
                return null;
            }
        }
    
        /// <summary>
        /// Turns the shared loading flag on; SetLoadingPhase has the same body. One of the clear
        /// objects must run afterwards, or the flag stays true.
        /// </summary>
        [Serializable]
        internal sealed class SetLoading : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<bool> isLoading;
        
            [DebuggerNonUserCode]
            internal SetLoading(ChangeableValue<bool> isLoading)
            {
                this.isLoading = isLoading;
            }
        
        
            public override Unit Invoke(Unit unitVar0)
            {
                isLoading.Value = true;
                return null;
            }
        }
    
        /// <summary>
        /// Same effect as ClearLoading: sets the flag to false.
        /// </summary>
        [Serializable]
        internal sealed class ClearLoadingStep : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<bool> isLoading;
        
            [DebuggerNonUserCode]
            internal ClearLoadingStep(ChangeableValue<bool> isLoading)
            {
                this.isLoading = isLoading;
            }
        
        
            public override Unit Invoke(Unit unitVar0)
            {
                isLoading.Value = false;
                return null;
            }
        }
    
        /// <summary>
        /// Same effect as SetLoading: sets the flag to true.
        /// </summary>
        [Serializable]
        internal sealed class SetLoadingPhase : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<bool> isLoading;
        
            [DebuggerNonUserCode]
            internal SetLoadingPhase(ChangeableValue<bool> isLoading)
            {
                this.isLoading = isLoading;
            }
        
        
            public override Unit Invoke(Unit unitVar0)
            {
                isLoading.Value = true;
                return null;
            }
        }
    
        /// <summary>
        /// Same effect as ClearLoading: sets the flag to false.
        /// </summary>
        [Serializable]
        internal sealed class ClearLoadingPhase : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<bool> isLoading;
        
            [DebuggerNonUserCode]
            internal ClearLoadingPhase(ChangeableValue<bool> isLoading)
            {
                this.isLoading = isLoading;
            }
        
        
            public override Unit Invoke(Unit unitVar0)
            {
                isLoading.Value = false;
                return null;
            }
        }
    
        /// <summary>
        /// Maps a tool number to a photo viewer for that tool's image; it captures no state, so the
        /// single Instance serves all callers.
        /// </summary>
        [Serializable]
        internal sealed class ToolImageViewFactory : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>>
        {
            internal static readonly BlazorDslHelpers.ToolImageViewFactory Instance = new BlazorDslHelpers.ToolImageViewFactory();
        
            [DebuggerNonUserCode]
            internal ToolImageViewFactory()
            {
            }
        
        
            /// <summary>
            /// The viewer is wrapped in AVal.constant, so it never changes afterwards; another tool
            /// number needs a new call rather than an update.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(int toolNr)
            {
                // The %P() placeholder takes toolNr, so tool 42 gives /api/v1/Tools/42/Image; the
                // sizes are fixed and the last three arguments are null.
                return AValModule.constant<NodeRenderFragment>(LanriNor.Client.Share.Photo.Viewer(PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, int>("/api/v1/Tools/%P()/Image", new object[]
                {
                    toolNr
                }, null)), 200, 200, FSharpOption<int>.Some(720), FSharpOption<int>.Some(720), null, null, null));
            }
        }
    
        [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), SpecialName, CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class FlexCellRenderer
        {
        
            /// <summary>
            /// The only state this renderer holds: the tool-duplo form passed in by its creator.
            /// </summary>
            public AdaptiveForm<ToolDuploCuo, string> toolDuploForm;
        
            public FlexCellRenderer(AdaptiveForm<ToolDuploCuo, string> toolDuploForm)
            {
                this.toolDuploForm = toolDuploForm;
            }
        }
    }
}
