/*
 * Holds the captured values that the account dialogs' render closures use: the child fragments of
 * a dialog body and a close callback. CloseClickHandler turns a mouse click into a call of the F#
 * close function.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace AccountForms;

internal static partial class AccountDialogs
{
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed partial class ChildItemsHolder
    {
        /// <summary>
        /// childItems is stored as given and is not enumerated here, so any deferred sequence is
        /// evaluated only where it is read.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerable<Fun.Blazor.NodeRenderFragment> childItems;

        public ChildItemsHolder(IEnumerable<Fun.Blazor.NodeRenderFragment> childItems)
        {
            this.childItems = childItems;
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class CloseClickHandler
    {
        public FSharpFunc<Unit, Unit> onClose;

        public CloseClickHandler(FSharpFunc<Unit, Unit> onClose)
        {
            this.onClose = onClose;
        }

        /// <summary>
        /// The mouse event arguments are ignored; any click calls onClose with unit, which is null
        /// at runtime.
        /// </summary>
        internal void Invoke(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {
            onClose.Invoke(null);
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed partial class CloseButtonFragment
    {
        public FSharpFunc<Unit, Unit> onClose;

        public CloseButtonFragment(FSharpFunc<Unit, Unit> onClose)
        {
            this.onClose = onClose;
        }
    }
}
