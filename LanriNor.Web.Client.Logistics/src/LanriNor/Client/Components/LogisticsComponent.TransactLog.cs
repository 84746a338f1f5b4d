using Fun.Blazor;

namespace LanriNor.Client.Components
{
    public partial class LogisticsComponent
    {
        /// <summary>One booking log line, as the smart booker shows it (the process part's booking error dialog lists them).</summary>
        public NodeRenderFragment TransactLog(LanriNor.Share.LogisticsTransaction.TransactLog log) =>
            LanriNor.Client.Logistics.SmartBooker.TransactLogs.Create(log);
    }
}
