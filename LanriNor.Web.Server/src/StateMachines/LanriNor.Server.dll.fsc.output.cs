/*
 * Points every item from an enumerator at one tool list, changing each item in place. CopyAllItems
 * passes taskResult.While two function objects that share one enumerator: EnumeratorMoveNext is
 * the loop condition and advances it, and ToolListItemCopier is the body and hands the
 * enumerator's Current item to CopyItemToList. The condition must run before each body call,
 * because Current is only valid after MoveNext has returned true.
 */
namespace StateMachines
{
    internal static class ToolListCopying
    {
        internal static System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Core.Unit, LanriNor.Server.ControllerExtensions.ResponseError<string>>> CopyItemToList(LanriNor.Data.ToolLists toolList, LanriNor.Data.ToolList item)
        {
            // Zeroes the item's own number so it no longer keeps the value it had in its source
            // list.
            item.Nr = 0;
            item.ToolListNr = toolList.Nr;
            // Clears the navigation so that ToolListNr alone links the item to the target list and
            // no stale object can contradict it.
            item.ToolListNrNavigation = null;
            // Nothing here can fail, so the task is already completed and always holds Ok, with
            // null serving as the F# unit value.
            return System.Threading.Tasks.Task.FromResult<Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Core.Unit, LanriNor.Server.ControllerExtensions.ResponseError<string>>>(Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Core.Unit, LanriNor.Server.ControllerExtensions.ResponseError<string>>.NewOk((Microsoft.FSharp.Core.Unit)null));
        }
        internal static System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Core.Unit, LanriNor.Server.ControllerExtensions.ResponseError<string>>> CopyAllItems(LanriNor.Data.ToolLists toolList, System.Collections.Generic.IEnumerator<LanriNor.Data.ToolList> @enum)
        {
            // An empty enumerator makes the first MoveNext return false, so the body never runs.
            return Fun.Result.TaskResultComputationExpression.taskResult.While<LanriNor.Server.ControllerExtensions.ResponseError<string>>(new ToolListCopying.EnumeratorMoveNext(@enum), new ToolListCopying.ToolListItemCopier(toolList, @enum));
        }

        [System.Serializable]
        internal sealed class EnumeratorMoveNext : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, bool>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public System.Collections.Generic.IEnumerator<LanriNor.Data.ToolList> @enum;

            [System.Diagnostics.DebuggerNonUserCode]
            internal EnumeratorMoveNext(System.Collections.Generic.IEnumerator<LanriNor.Data.ToolList> @enum)
            {
                this.@enum = @enum;
            }

            public override bool Invoke(Microsoft.FSharp.Core.Unit unitVar)
            {
                // Advances the shared enumerator as a side effect, and returns false once the
                // items run out.
                return @enum.MoveNext();
            }
        }

        [System.Serializable]
        internal sealed class ToolListItemCopier : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Core.Unit, LanriNor.Server.ControllerExtensions.ResponseError<string>>>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public LanriNor.Data.ToolLists toolList;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public System.Collections.Generic.IEnumerator<LanriNor.Data.ToolList> @enum;

            [System.Diagnostics.DebuggerNonUserCode]
            internal ToolListItemCopier(LanriNor.Data.ToolLists toolList, System.Collections.Generic.IEnumerator<LanriNor.Data.ToolList> @enum)
            {
                this.toolList = toolList;
                this.@enum = @enum;
            }

            public override System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Core.Unit, LanriNor.Server.ControllerExtensions.ResponseError<string>>> Invoke(Microsoft.FSharp.Core.Unit unitVar0)
            {
                // Current is read on each call, so the body gets whichever item the preceding
                // MoveNext moved to.
                return ToolListCopying.CopyItemToList(toolList, @enum.Current);
            }
        }
    }
}
