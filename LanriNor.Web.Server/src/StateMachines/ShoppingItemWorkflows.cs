/*
 * Helpers for updating stored shopping-item records (LanriNor.Data.Actions) from incoming
 * UpdateShoppingItemsDto values, written as F# function objects and option/result values.
 * RunUpdateLoop walks a sequence of DTOs with the taskResult While builder. Two closures share one
 * enumerator: EnumeratorMoveNextFunc advances it and UpdateLoopBodyFunc reads Current, so each
 * call to the body sees the item the last guard call moved to. ApplyShoppingItemUpdate copies DTO
 * fields onto an existing record. The two pairs of mapper classes turn a possibly-null record into
 * Ok with the record or Error with a preset error.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace StateMachines
{
    internal static partial class ShoppingItemWorkflows
    {
        /// <summary>
        /// Turns a nullable record into an F# option, where None is represented by null, so a null
        /// record becomes None and any other becomes Some of the same reference.
        /// </summary>
        internal static Microsoft.FSharp.Core.FSharpOption<LanriNor.Data.Actions> ToOptionalAction(LanriNor.Data.Actions value)
        {
            // The cast to object forces a reference comparison, so any equality operator defined
            // on the Actions type is bypassed.
            if ((object)value == null)
            {
                return null;
            }
            return Microsoft.FSharp.Core.FSharpOption<LanriNor.Data.Actions>.Some(value);
        }

        /// <summary>
        /// Overwrites the fields of the tracked record in place and returns a completed task
        /// holding Ok, since this step has no failure case of its own.
        /// </summary>
        internal static Task<Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Core.Unit, LanriNor.Server.ControllerExtensions.ResponseError<string>>> ApplyShoppingItemUpdate(UserInfo<int, string, string[], string[]> userInfo, LanriNor.Share.Logistics.UpdateShoppingItemsDto item, LanriNor.Data.Actions oldItem, Microsoft.FSharp.Core.Unit unitVar)
        {
            // Value and Debit both take item.Value, so after this call the two fields hold the
            // same number.
            oldItem.Value = item.Value;
            oldItem.Debit = item.Value;
            // The DTO price is narrowed to float to match the record's field, so digits beyond
            // single precision are dropped.
            oldItem.Price = (float)item.Price;
            oldItem.Text = item.Text;
            // Records who made the change, taken from the caller's UserInfo rather than from the
            // DTO.
            oldItem.UserName = userInfo.Name;
            // F# unit is represented by null, so NewOk(null) is the Ok unit value.
            return Task.FromResult(Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Core.Unit, LanriNor.Server.ControllerExtensions.ResponseError<string>>.NewOk(null));
        }

        /// <summary>
        /// The enumerator must not have been advanced yet, because the first guard call moves it
        /// onto the first DTO. An empty sequence makes the guard return false at once, so the body
        /// never runs.
        /// </summary>
        internal static Task<Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Core.Unit, LanriNor.Server.ControllerExtensions.ResponseError<string>>> RunUpdateLoop(LanriNor.Server.Logistics.UpdateShoppingItemsHandler handler, UserInfo<int, string, string[], string[]> userInfo, IEnumerator<LanriNor.Share.Logistics.UpdateShoppingItemsDto> enumerator)
        {
            // Both closures get the same enumerator instance, and the loop's results come from
            // UpdateShoppingItem for each DTO in enumeration order.
            return Fun.Result.TaskResultComputationExpression.taskResult.While<LanriNor.Server.ControllerExtensions.ResponseError<string>>(new EnumeratorMoveNextFunc(enumerator), new UpdateLoopBodyFunc(handler, userInfo, enumerator));
        }

        /// <summary>
        /// Same null-to-None conversion as ToOptionalAction. It backs ActionToResultMapper, while
        /// ToOptionalAction backs ActionToOptionResultMapper.
        /// </summary>
        internal static Microsoft.FSharp.Core.FSharpOption<LanriNor.Data.Actions> ToOptionalActionValue(LanriNor.Data.Actions value)
        {
            if ((object)value == null)
            {
                return null;
            }
            return Microsoft.FSharp.Core.FSharpOption<LanriNor.Data.Actions>.Some(value);
        }

        /// <summary>
        /// Maps an option to a result: Some x gives Ok x, and None gives Error with the error value
        /// fixed at construction.
        /// </summary>
        [global::System.Serializable]
        internal sealed class OptionToErrorResultMapper : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<LanriNor.Data.Actions>, Microsoft.FSharp.Core.FSharpResult<LanriNor.Data.Actions, LanriNor.Server.ControllerExtensions.ResponseError<string>>>
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public LanriNor.Server.ControllerExtensions.ResponseError<string> errorValue;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal OptionToErrorResultMapper(LanriNor.Server.ControllerExtensions.ResponseError<string> errorValue) { this.errorValue = errorValue; }
            public override Microsoft.FSharp.Core.FSharpResult<LanriNor.Data.Actions, LanriNor.Server.ControllerExtensions.ResponseError<string>> Invoke(Microsoft.FSharp.Core.FSharpOption<LanriNor.Data.Actions> opt)
            {
                // A non-null option is Some, so opt.Value is present here.
                if ((object)opt != null)
                {
                    return Microsoft.FSharp.Core.FSharpResult<LanriNor.Data.Actions, LanriNor.Server.ControllerExtensions.ResponseError<string>>.NewOk(opt.Value);
                }
                return Microsoft.FSharp.Core.FSharpResult<LanriNor.Data.Actions, LanriNor.Server.ControllerExtensions.ResponseError<string>>.NewError(errorValue);
            }
        }

        /// <summary>
        /// Composes the null-to-option step with func2, so a null record ends as func2's None
        /// result. With an OptionToErrorResultMapper as func2, a null record gives Error and any
        /// other record gives Ok with that record.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ActionToOptionResultMapper : Microsoft.FSharp.Core.FSharpFunc<LanriNor.Data.Actions, Microsoft.FSharp.Core.FSharpResult<LanriNor.Data.Actions, LanriNor.Server.ControllerExtensions.ResponseError<string>>>
        {
            /// <summary>
            /// Receives the option built from the incoming record, never the raw record itself.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<LanriNor.Data.Actions>, Microsoft.FSharp.Core.FSharpResult<LanriNor.Data.Actions, LanriNor.Server.ControllerExtensions.ResponseError<string>>> func2;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ActionToOptionResultMapper(Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<LanriNor.Data.Actions>, Microsoft.FSharp.Core.FSharpResult<LanriNor.Data.Actions, LanriNor.Server.ControllerExtensions.ResponseError<string>>> func2) { this.func2 = func2; }
            public override Microsoft.FSharp.Core.FSharpResult<LanriNor.Data.Actions, LanriNor.Server.ControllerExtensions.ResponseError<string>> Invoke(LanriNor.Data.Actions x) { return func2.Invoke(ShoppingItemWorkflows.ToOptionalAction(x)); }
        }

        /// <summary>
        /// Loop guard: each invocation advances the shared enumerator and reports whether an item
        /// is available.
        /// </summary>
        [global::System.Serializable]
        internal sealed class EnumeratorMoveNextFunc : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, bool>
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public IEnumerator<LanriNor.Share.Logistics.UpdateShoppingItemsDto> @enum;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal EnumeratorMoveNextFunc(IEnumerator<LanriNor.Share.Logistics.UpdateShoppingItemsDto> @enum) { this.@enum = @enum; }
            /// <summary>
            /// MoveNext is called for its side effect as well as its result, so calling this guard
            /// more than once per loop step would skip items.
            /// </summary>
            public override bool Invoke(Microsoft.FSharp.Core.Unit unitVar) { return this.@enum.MoveNext(); }
        }

        /// <summary>
        /// Loop body holding the handler, the user and the same enumerator the guard advances.
        /// </summary>
        [global::System.Serializable]
        internal sealed class UpdateLoopBodyFunc : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Task<Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Core.Unit, LanriNor.Server.ControllerExtensions.ResponseError<string>>>>
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public LanriNor.Server.Logistics.UpdateShoppingItemsHandler Handler;
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public UserInfo<int, string, string[], string[]> userInfo;
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public IEnumerator<LanriNor.Share.Logistics.UpdateShoppingItemsDto> @enum;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal UpdateLoopBodyFunc(LanriNor.Server.Logistics.UpdateShoppingItemsHandler handler, UserInfo<int, string, string[], string[]> userInfo, IEnumerator<LanriNor.Share.Logistics.UpdateShoppingItemsDto> @enum) { this.Handler = handler; this.userInfo = userInfo; this.@enum = @enum; }
            public override Task<Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Core.Unit, LanriNor.Server.ControllerExtensions.ResponseError<string>>> Invoke(Microsoft.FSharp.Core.Unit unitVar0)
            {
                // Reads Current after the guard's MoveNext returned true, then passes that DTO
                // with the handler and user to UpdateShoppingItem and returns its task result.
                return ShoppingItemWorkflows.UpdateShoppingItem(Handler, userInfo, @enum.Current);
            }
        }

        /// <summary>
        /// Same Some-to-Ok, None-to-Error mapping as OptionToErrorResultMapper, kept as its own
        /// type and paired with ActionToResultMapper.
        /// </summary>
        [global::System.Serializable]
        internal sealed class OptionToResultMapper : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<LanriNor.Data.Actions>, Microsoft.FSharp.Core.FSharpResult<LanriNor.Data.Actions, LanriNor.Server.ControllerExtensions.ResponseError<string>>>
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public LanriNor.Server.ControllerExtensions.ResponseError<string> errorValue;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal OptionToResultMapper(LanriNor.Server.ControllerExtensions.ResponseError<string> errorValue) { this.errorValue = errorValue; }
            public override Microsoft.FSharp.Core.FSharpResult<LanriNor.Data.Actions, LanriNor.Server.ControllerExtensions.ResponseError<string>> Invoke(Microsoft.FSharp.Core.FSharpOption<LanriNor.Data.Actions> opt)
            {
                // The reference check stands in for IsSome, because None is null.
                if ((object)opt != null)
                {
                    return Microsoft.FSharp.Core.FSharpResult<LanriNor.Data.Actions, LanriNor.Server.ControllerExtensions.ResponseError<string>>.NewOk(opt.Value);
                }

                return Microsoft.FSharp.Core.FSharpResult<LanriNor.Data.Actions, LanriNor.Server.ControllerExtensions.ResponseError<string>>.NewError(errorValue);
            }
        }

        /// <summary>
        /// Wraps func2 so it can be applied straight to a nullable record. The record is first
        /// converted to an option by ToOptionalActionValue.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ActionToResultMapper : Microsoft.FSharp.Core.FSharpFunc<LanriNor.Data.Actions, Microsoft.FSharp.Core.FSharpResult<LanriNor.Data.Actions, LanriNor.Server.ControllerExtensions.ResponseError<string>>>
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<LanriNor.Data.Actions>, Microsoft.FSharp.Core.FSharpResult<LanriNor.Data.Actions, LanriNor.Server.ControllerExtensions.ResponseError<string>>> func2;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ActionToResultMapper(Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<LanriNor.Data.Actions>, Microsoft.FSharp.Core.FSharpResult<LanriNor.Data.Actions, LanriNor.Server.ControllerExtensions.ResponseError<string>>> func2) { this.func2 = func2; }
            /// <summary>
            /// Example: with an OptionToResultMapper as func2, passing null gives None and then
            /// Error(errorValue), while a loaded record r gives Some r and then Ok r.
            /// </summary>
            public override Microsoft.FSharp.Core.FSharpResult<LanriNor.Data.Actions, LanriNor.Server.ControllerExtensions.ResponseError<string>> Invoke(LanriNor.Data.Actions x) { return func2.Invoke(ShoppingItemWorkflows.ToOptionalActionValue(x)); }
        }
    }
}
