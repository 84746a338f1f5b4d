using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Process.DuplicatesTransfer
{
    /// <summary>
    /// The scanner transfer page's shared state (missing from the first commit; written from its
    /// callers in Page2 and the widget's DiComponentBuilder): the chosen target and the transfer
    /// log, kept in the share store under "DuplicatesTransfer-" keys so page 1 and page 2 see the
    /// same values.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Hooks
    {
        internal static ChangeableValue<FSharpList<TransferLog>> CreateTransferLogsValue(IComponentHook hook) =>
            LanriNor.Client.Share.Hooks.GetShareStore(hook).CreateCVal<FSharpList<TransferLog>>("DuplicatesTransfer-TransferLogs", FSharpList<TransferLog>.Empty);

        internal static ChangeableValue<FSharpOption<SelectedTarget>> CreateSelectedLocationValue(IComponentHook hook) =>
            LanriNor.Client.Share.Hooks.GetShareStore(hook).CreateCVal<FSharpOption<SelectedTarget>>("DuplicatesTransfer-SelectedTarget", null);

        /// <summary>A new visit of the widget starts with no target chosen and an empty log.</summary>
        internal static void InitializeTransfer(IComponentHook hook)
        {
            var target = CreateSelectedLocationValue(hook);
            var logs = CreateTransferLogsValue(hook);
            TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(_ =>
            {
                target.Value = null;
                logs.Value = FSharpList<TransferLog>.Empty;
                return null;
            }));
        }

        /// <summary>Leaving the transfer page clears its log.</summary>
        internal static void fcr(IComponentHook hook)
        {
            var logs = CreateTransferLogsValue(hook);
            TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(_ =>
            {
                logs.Value = FSharpList<TransferLog>.Empty;
                return null;
            }));
        }
    }
}
