#pragma warning disable 1591

namespace ToolDuploColumns
{
    internal static partial class JobColumns
    {
        internal sealed partial class JobGridInitClosure : Microsoft.FSharp.Core.FSharpFunc<System.Tuple<Fun.Blazor.IComponentHook, LanriNor.Client.Components.ICNCComponent, LanriNor.Client.Components.IToolComponent>, System.Threading.Tasks.Task<Fun.Blazor.NodeRenderFragment>>
        {
            public override System.Threading.Tasks.Task<Fun.Blazor.NodeRenderFragment> Invoke(System.Tuple<Fun.Blazor.IComponentHook, LanriNor.Client.Components.ICNCComponent, LanriNor.Client.Components.IToolComponent> x)
            {
                Fun.Blazor.IComponentHook comp = x.Item1;
                LanriNor.Client.Components.ICNCComponent ncComp = x.Item2;
                LanriNor.Client.Components.IToolComponent toolComp = x.Item3;
                Fun.Blazor.I18n.I18n i18n = LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(comp)).Value;
                bool useSavedDataGrid = Microsoft.FSharp.Core.Operators.DefaultArg<bool>(this.useSavedDataGrid, true);
                FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Core.FSharpOption<MudBlazor.MudDataGrid<LanriNor.Client.Process.Job.JobBrief>>> mkRef = new FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Core.FSharpOption<MudBlazor.MudDataGrid<LanriNor.Client.Process.Job.JobBrief>>>(null);
                Fun.Blazor.IComponentHook hook = comp;
                string tableKey = "jobs-table";
                string keySuffix;
                if (useSavedDataGrid)
                {
                    keySuffix = string.Empty;
                }
                else
                {
                    keySuffix = "-dialog";
                }
                LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Client.Process.Job.JobBrief, LanriNor.Client.Process.Job.JobFilter> dataGridRef = LanriNor.Client.Components.DataGridExtensions.CreateDataGridContext<LanriNor.Client.Process.Job.JobBrief, LanriNor.Client.Process.Job.JobFilter>(hook, tableKey + keySuffix, ((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.FSharpOption<MudBlazor.MudDataGrid<LanriNor.Client.Process.Job.JobBrief>>>)(new JobColumns.GridRefReader(mkRef))), null, Microsoft.FSharp.Core.FSharpOption<FSharp.Data.Adaptive.ChangeableValue<LanriNor.Client.Process.Job.JobFilter>>.Some(((Fun.Blazor.IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(comp)).CreateCVal<LanriNor.Client.Process.Job.JobFilter>("process-job-" + "JobFilter", LanriNor.Client.Process.Job.JobFilter.DefaultValue)), Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>>.Some(((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>)(new JobColumns.FilterInitializer(comp)))), Microsoft.FSharp.Core.FSharpOption<System.Collections.Generic.IEnumerable<string>>.Some((System.Collections.Generic.IEnumerable<string>)LanriNor.Client.Process.Job.JobBrief.HiddenFields), Microsoft.FSharp.Core.FSharpOption<int>.Some(25), null, null, null, Microsoft.FSharp.Core.FSharpOption<bool>.Some(!useSavedDataGrid), Microsoft.FSharp.Core.FSharpOption<bool>.Some(!useSavedDataGrid), Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>>.Some(((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>)(new JobColumns.GridRefInitializer(comp, mkRef)))), this.setInitState, null);
                FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Client.Process.Job.JobBrief, LanriNor.Client.Process.Job.JobFilter>>> gridDetailContext = ((Fun.Blazor.IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(comp)).CreateCVal<Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Client.Process.Job.JobBrief, LanriNor.Client.Process.Job.JobFilter>>>("process-job-" + "GridRef", null);
                Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Client.Process.Job.JobBrief, LanriNor.Client.Process.Job.JobFilter>> gridDetailValue = Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Client.Process.Job.JobBrief, LanriNor.Client.Process.Job.JobFilter>>.Some(dataGridRef);
                FSharp.Data.Adaptive.TransactionModule.transact<Microsoft.FSharp.Core.Unit>(((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>)(new JobColumns.GridContextAssigner(gridDetailContext, gridDetailValue))));
                return System.Threading.Tasks.Task.FromResult<Fun.Blazor.NodeRenderFragment>(Fun.Blazor.DslAdaptive.adapt.Run(FSharp.Data.Adaptive.AValModule.bind<string, Fun.Blazor.NodeRenderFragment>(((Microsoft.FSharp.Core.FSharpFunc<string, FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>)(new JobColumns.JobGridClosure(this.hideNCFolderBtn, comp, ncComp, toolComp, i18n, mkRef, dataGridRef))), dataGridRef.gridRefreshKey)));
            }
        }

        [System.Serializable]
        internal sealed class JobsTableRenderer
        {
            public Microsoft.FSharp.Core.FSharpOption<bool> hideNCFolderBtn;
            public Microsoft.FSharp.Core.FSharpOption<bool> useSavedDataGrid;
            public Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<LanriNor.Client.Share.Table.DataGridState<LanriNor.Client.Process.Job.JobFilter>, LanriNor.Client.Share.Table.DataGridState<LanriNor.Client.Process.Job.JobFilter>>> setInitState;

            public JobsTableRenderer(Microsoft.FSharp.Core.FSharpOption<bool> hideNCFolderBtn, Microsoft.FSharp.Core.FSharpOption<bool> useSavedDataGrid, Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<LanriNor.Client.Share.Table.DataGridState<LanriNor.Client.Process.Job.JobFilter>, LanriNor.Client.Share.Table.DataGridState<LanriNor.Client.Process.Job.JobFilter>>> setInitState)
            {
                this.hideNCFolderBtn = hideNCFolderBtn;
                this.useSavedDataGrid = useSavedDataGrid;
                this.setInitState = setInitState;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<Fun.Blazor.DIComponent<System.Tuple<Fun.Blazor.IComponentHook, LanriNor.Client.Components.ICNCComponent, LanriNor.Client.Components.IToolComponent>>>(index);
                int keySequence = index + 1;
                builder.SetKey((object)("jobs-table"));
                int renderFnSequence = keySequence;
                builder.AddAttribute(renderFnSequence, ("RenderFn"), ((object)(new JobColumns.JobGridInitClosure(this.hideNCFolderBtn, this.useSavedDataGrid, this.setInitState))));
                int isStaticSequence = renderFnSequence + 1;
                builder.AddAttribute(isStaticSequence, ("IsStatic"), ((object)(true)));
                int nextSequence = isStaticSequence + 1;
                builder.CloseComponent();
                int result = nextSequence;
                return result;
            }
        }
    }
}
#pragma warning restore 1591
