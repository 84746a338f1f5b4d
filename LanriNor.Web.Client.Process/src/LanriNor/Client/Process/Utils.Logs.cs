using System.Collections.Generic;
using Fun.Blazor;
using LanriNor.Share.LogisticsTransaction;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace LanriNor.Client.Process
{
    // The booking log list the error dialog's closures share (its field was lost from the first
    // commit; their constructors set it and their bodies read it).
    public static partial class Utils
    {
        internal sealed partial class TransactLogCollector
        {
            public List<TransactLog> logs;
        }

        internal sealed partial class ErrorDialogState
        {
            public List<TransactLog> logs;

            /// <summary>The booking lines that failed (as the logistics part shows them), then the error in red.</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = index;
                foreach (TransactLog log in logs)
                    next = logisticsComponent.TransactLog(log).Invoke(comp, builder, next);
                var message = new TextWithChildRendererAlt(new AttrRenderFragment(ColorTypoAttributes.Invoke), new NodeRenderFragment(new ErrorMessageRenderer(errorMessage).Invoke));
                return message.Invoke(comp, builder, next);
            }
        }

        internal sealed partial class ErrorDialogRenderer
        {
            public List<TransactLog> logs;
        }

        internal sealed partial class ErrorDialogFactory
        {
            public List<TransactLog> logs;
        }
    }
}
