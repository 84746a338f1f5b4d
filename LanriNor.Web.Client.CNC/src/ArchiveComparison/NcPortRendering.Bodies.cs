/*
 * Renders the send or receive control for one NC file. RenderFnFactory starts loading the ports
 * the file may use and returns a view bound to that load state; SendingBindFunc turns the loaded
 * ports into one button or a menu. Ports are filtered by an OData query on command direction. A
 * click goes to SendCncFile, which raises isSending around the CNCApi call so the controls
 * disable, then calls SendAndAck with onSent on success.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using LanriNor.Client.CNC;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using static AppHttpClientExtensions;

namespace ArchiveComparison
{
    // The bodies NcPortRendering lost (written from the closures beside them): the ports of the
    // file load when the button mounts (out-command ports to export, in-command ports to import),
    // one port gives a button, several a menu of ports, and a click sends the file.
    internal static partial class NcPortRendering
    {
        internal static async void SendCncFile(FSharpOption<FSharpFunc<Unit, Unit>> onSent, int ncFileNr, bool isForExport, CNCApi cncApi, ChangeableValue<bool> isSending, int portNr)
        {
            // isSending is set in one transaction before the call and cleared in another after it,
            // whatever the result, so the spinner and the disabled menu follow the request; only
            // an Ok result reaches SendAndAck.
            TransactionModule.transact(new SetSendingTrue(isSending));
            var result = await cncApi.RunCNCInterface(portNr, ncFileNr, isForExport);
            TransactionModule.transact(new ClearSendingFlag(isSending));
            if (result.IsOk)
                await SendAndAck(onSent, null);
        }

        internal sealed partial class RenderFnFactory
        {
            public override Task<NodeRenderFragment> Invoke(Tuple<IShareStore, CNCApi> services)
            {
                CNCApi cncApi = services.Item2;
                Fun.Blazor.I18n.I18n i18n = ShareStore.GetI18n(services.Item1).Value;
                // Both cells are made per Invoke, so each mounted control holds its own ports and
                // sending state.
                var ports = new ChangeableValue<LoadingState<FSharpList<NCPort>>>(LoadingState<FSharpList<NCPort>>.Loading);
                var isSending = new ChangeableValue<bool>(false);
                // The load is started but not awaited: the view comes back at once, bound to
                // Loading, and redraws when load writes the result.
                _ = load(cncApi, ports);
                return Task.FromResult(DslAdaptive.adapt.Run(AValModule.bind(new PortsStateView(ncFileNr, isForExport, onSent, cncApi, i18n, isSending), ports)));
            }

            async Task load(CNCApi cncApi, ChangeableValue<LoadingState<FSharpList<NCPort>>> ports)
            {
                var builder = new Fun.OData.Query.DslCE.ODataAndFilterBuilder<NCPort>();
                // CmdLineOutFilter is used when exporting and CmdLineInFilter when importing; the
                // filter string is sent as the only query option.
                string filter = new Fun.OData.Query.DslCE.OdataAndQuery<NCPort>().Run(isForExport ? new Fun.OData.Query.DslCE.Internal.FilterCombinator(new CmdLineOutFilter(builder).Invoke) : new Fun.OData.Query.DslCE.Internal.FilterCombinator(new CmdLineInFilter(builder).Invoke));
                var result = await cncApi.GetNCPorts<NCPort>(ncFolderNr, ncFileNr, FSharpOption<FSharpList<Fun.OData.Query.Query>>.Some(
                    FSharpList<Fun.OData.Query.Query>.Cons(Fun.OData.Query.Query.NewFilter(filter), FSharpList<Fun.OData.Query.Query>.Empty)));
                // The result is mapped by ODataResultToPortsState and written in one transaction,
                // which re-runs the view bound to ports.
                TransactionModule.transact(new SetPortsValue(ports, ODataResultToPortsState.Instance.Invoke(result)));
            }
        }

        internal sealed partial class SendingBindFunc
        {
            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isSending)
            {
                // With isPortsEmpty set, the control is only a loader region, whose bar shows
                // while ncPorts is still loading.
                if (isPortsEmpty)
                    return AValModule.constant(new NodeRenderFragment(new LinearLoaderRegion(ncPorts.IsLoading).Invoke));
                // Any state but WithItem yields an empty list.
                FSharpList<NCPort> ports = ncPorts is LoadingState<FSharpList<NCPort>>.WithItem w ? w.Item : FSharpList<NCPort>.Empty;
                string label = i18n.tran(isForExport ? "Widgets.CNCArchive.SendToMachine" : "Widgets.CNCArchive.ReceiveFromMachine");
                // Exactly one port gives a button reading the label, a space and that port's
                // Caption; any other count gives a menu with one item per port.
                NodeRenderFragment render = ports.Length == 1
                    ? new NodeRenderFragment((comp, builder, index) =>
                    {
                        builder.OpenComponent<MudButton>(index);
                        // FlexButtonRenderer writes its attributes from index + 1; Size, Variant
                        // and ChildContent follow at the numbers it returns.
                        int next = new FlexButtonRenderer(ncFileNr, isForExport, onSent, cncApi, isSending0, isSending, ports.Head).Invoke(comp, builder, index + 1);
                        builder.AddAttribute(next, "Size", Size.Small);
                        builder.AddAttribute(next + 1, "Variant", Variant.Filled);
                        var content = new NodeRenderFragment(new SendingSpinnerRenderer(isSending, new NodeRenderFragment(new StringContentRenderer(label + " " + ports.Head.Caption).Invoke)).Invoke);
                        builder.AddAttribute(next + 2, "ChildContent", new RenderFragment(new FragmentRenderer(content, comp).Invoke));
                        builder.CloseComponent();
                        return next + 3;
                    })
                    : new NodeRenderFragment((comp, builder, index) =>
                    {
                        builder.OpenComponent<MudMenu>(index);
                        builder.AddAttribute(index + 1, "Label", label);
                        builder.AddAttribute(index + 2, "Size", Size.Small);
                        builder.AddAttribute(index + 3, "Variant", Variant.Filled);
                        // The whole menu is disabled while a send runs, so no second port can be
                        // chosen in the meantime.
                        builder.AddAttribute(index + 4, "Disabled", isSending);
                        builder.AddAttribute(index + 5, "ChildContent", new RenderFragment(tb =>
                        {
                            // Items number from 0 in the ChildContent's own frame; each item's
                            // ChildContent takes the number after its attributes.
                            int i = 0;
                            foreach (NCPort port in ports)
                            {
                                tb.OpenComponent<MudMenuItem>(i);
                                int n = new PortItemRenderer(ncFileNr, isForExport, onSent, cncApi, isSending0, isSending, port).Invoke(comp, tb, i + 1);
                                tb.AddAttribute(n, "ChildContent", new RenderFragment(new FragmentRenderer(new NodeRenderFragment(new StringContentRenderer(port.Caption).Invoke), comp).Invoke));
                                tb.CloseComponent();
                                i = n + 1;
                            }
                        }));
                        builder.CloseComponent();
                        // The menu took index and five attributes, so the next fragment starts at
                        // index + 6.
                        return index + 6;
                    });
                return AValModule.constant(render);
            }
        }
    }
}
