/*
 * A function object that maps a job detail loading state to an adaptive node fragment. Every
 * dependency it needs is captured once at construction: close and change callbacks, the component
 * hook, localization, an edit flag, the JavaScript runtime, a changeable job detail cell and a
 * form over JobCuo. The fields are public and writable.
 */
using LanriNor.Client.Process.Job;
using Fun.Result;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.JSInterop;
using FSharp.Data.Adaptive;
using Microsoft.FSharp.Core;
using LanriNor.Share.Process;

namespace ToolDuploColumns {
    using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
    internal static partial class FragmentFactory {
        [global::System.Runtime.CompilerServices.CompilerGenerated, global::System.Serializable]
        internal sealed partial class JobDetailViewFactory : FSharpFunc<LoadingState<JobDetail>, IAdaptiveValue<NodeRenderFragment>> {
            public FSharpFunc<Unit, Unit> onClose;
            /// <summary>
            /// This is an F# option. None is null at run time and means no change callback was
            /// given, so it must be tested for Some before the callback is called.
            /// </summary>
            public FSharpOption<FSharpFunc<Unit, Unit>> onChanged;
            public IComponentHook hook;
            public I18n i18n;
            public bool allowEdit;
            public IJSRuntime js;
            /// <summary>
            /// ChangeableValue is a writable adaptive cell. Adaptive values derived from it are
            /// marked out of date when it is set inside a transaction.
            /// </summary>
            public ChangeableValue<LoadingState<JobDetail>> jobDetail;
            public AdaptiveForm<JobCuo, string> jobForm;

            // Constructors
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal JobDetailViewFactory(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onClose, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onChanged, global::Fun.Blazor.IComponentHook hook, global::Fun.Blazor.I18n.I18n i18n, bool allowEdit, Microsoft.JSInterop.IJSRuntime js, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::LanriNor.Client.Process.Job.JobDetail>> jobDetail, global::Fun.Blazor.AdaptiveForm<global::LanriNor.Share.Process.JobCuo, string> jobForm)
            {
                this.onClose = onClose;
                this.onChanged = onChanged;
                this.hook = hook;
                this.i18n = i18n;
                this.allowEdit = allowEdit;
                this.js = js;
                this.jobDetail = jobDetail;
                this.jobForm = jobForm;
            }
        }
    }
}
