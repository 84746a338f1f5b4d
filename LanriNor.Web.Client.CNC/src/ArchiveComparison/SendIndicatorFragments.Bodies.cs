/*
 * Renders the button that runs a machine's special function for an NC folder.
 * DIComponentRenderFnFactory starts loading the machine and binds NcMachineStateMapper to its load
 * state, and a click goes to SendNCMachine.
 */
using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using LanriNor.Client.Components;
using LanriNor.Share.Machine;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace ArchiveComparison
{
    // The bodies SendIndicatorFragments lost (written from the closures beside them): the folder's
    // machine loads when the button mounts (its command tooltip labels the button), a click runs
    // the machine's special function for the folder (POST NCFolder/{nr}/SpecialFunction).
    internal static partial class SendIndicatorFragments
    {
        internal static async void SendNCMachine(FSharpOption<FSharpFunc<Unit, Unit>> onSent, int ncFolderNr, CNCApi cncApi, ChangeableValue<bool> isSending, Unit unitVar)
        {
            // isSending is cleared whatever the result; on Ok, onSent runs, or NoOpAction when
            // none was given.
            TransactionModule.transact(new SetSendingTrueAction(isSending));
            var result = await cncApi.RunSpecialFunction(ncFolderNr);
            TransactionModule.transact(new SetSendingFalseAction(isSending));
            if (result.IsOk)
                Operators.DefaultArg(onSent, NoOpAction.Instance).Invoke(null);
        }

        internal sealed partial class FragmentPair
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudButton>(index);
                // The attributes write from index + 1, ChildContent takes the number they return,
                // and the button ends one past it.
                int next = attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentFragmentInvoker(content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal sealed partial class DIComponentRenderFnFactory
        {
            public override Task<NodeRenderFragment> Invoke(Tuple<IShareStore, CNCApi> services)
            {
                CNCApi cncApi = services.Item2;
                // Both cells are made per Invoke, so each mounted button has its own machine and
                // sending state.
                var machine = new ChangeableValue<LoadingState<NCMachineBrief>>(LoadingState<NCMachineBrief>.Loading);
                var isSending = new ChangeableValue<bool>(false);
                // Not awaited: the view returns bound to Loading and redraws when load writes the
                // machine.
                _ = load(cncApi, machine);
                return Task.FromResult(DslAdaptive.adapt.Run(AValModule.bind(new NcMachineStateMapper(ncFolderNr, onSent, cncApi, isSending), machine)));
            }

            async Task load(CNCApi cncApi, ChangeableValue<LoadingState<NCMachineBrief>> machine)
            {
                // The machine is fetched by ncMachineNr, while the click acts on ncFolderNr.
                var result = await cncApi.GetNCMachine<NCMachineBrief>(ncMachineNr, null);
                // A failed fetch is written as NotStartYet, so no error is kept and the state
                // leaves Loading.
                TransactionModule.transact(new SetLoadingStateAction(machine, result.IsOk ? LoadingState<NCMachineBrief>.NewLoaded(result.ResultValue) : LoadingState<NCMachineBrief>.NotStartYet));
            }
        }
    }
}
