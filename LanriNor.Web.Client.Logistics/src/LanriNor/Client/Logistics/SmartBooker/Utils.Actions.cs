/*
 * Small booking helpers: clamping an amount, taking the first row of an OData answer, and testing
 * the selected rule's action type. The ActionCheck subclasses wrap isAction as F# function values,
 * one shared instance per action code, for callers that need a function value rather than a method
 * call.
 */
using System;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Logistics.SmartBooker
{
    public static partial class Utils
    {
        /// <summary>The amount kept between min and max: ensureAmount(0, 1000000, -2) is 0.</summary>
        public static T ensureAmount<T>(T min, T max, T value) where T : IComparable<T> =>
            value.CompareTo(min) < 0 ? min : (value.CompareTo(max) > 0 ? max : value);

        /// <summary>The first row of an OData answer; none (also for a failed request) is None.</summary>
        public static async System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<T>> handleODataResult<T>(System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpResult<AppHttpClientExtensions.ODataResult<T>, AppHttpClientExtensions.HttpError>> query)
        {
            // Awaits the request. A failed result (HttpError) and an empty value list both return
            // null, which is F# None.
            var result = await query;
            return result.IsOk && !result.ResultValue.Value.IsEmpty ? Microsoft.FSharp.Core.FSharpOption<T>.Some(result.ResultValue.Value.Head) : null;
        }

        /// <summary>
        /// True when a booking rule is selected and its action type has the given code (1 issue,
        /// 2 return, 3 make PO, 4 delivery, 5 increase, 6 decrease, 9 transfer); no rule is never
        /// an action.
        /// </summary>
        public static bool isAction(int actionTypeNr, FSharpOption<RoleActionAccountDetail> transaction)
        {
            // A null transaction is F# None and short-circuits before actionType is read.
            return transaction != null && transaction.Value.actionType.nr == actionTypeNr;
        }

        /// <summary>The action-code checks the module values of d.l.Client.Logistics.SmartBooker.Utils hold.</summary>
        [Serializable]
        internal abstract class ActionCheck : FSharpFunc<FSharpOption<RoleActionAccountDetail>, bool>
        {
            /// <summary>
            /// The action code this check compares against, fixed by each subclass.
            /// </summary>
            internal readonly int actionTypeNr;

            internal ActionCheck(int actionTypeNr) => this.actionTypeNr = actionTypeNr;

            public override bool Invoke(FSharpOption<RoleActionAccountDetail> transaction) => isAction(actionTypeNr, transaction);
        }

        [Serializable]
        internal sealed class ActionOneCheck : ActionCheck
        {
            /// <summary>
            /// The private constructor plus a static instance makes each check a single shared
            /// object. The same pattern repeats for every code below.
            /// </summary>
            ActionOneCheck() : base(1) { }
            internal static readonly ActionOneCheck ActionOneCheckInstance = new ActionOneCheck();
        }

        [Serializable]
        internal sealed class ActionTwoCheck : ActionCheck
        {
            ActionTwoCheck() : base(2) { }
            internal static readonly ActionTwoCheck ActionTwoCheckInstance = new ActionTwoCheck();
        }

        [Serializable]
        internal sealed class ActionThreeCheck : ActionCheck
        {
            ActionThreeCheck() : base(3) { }
            internal static readonly ActionThreeCheck ActionThreeCheckInstance = new ActionThreeCheck();
        }

        [Serializable]
        internal sealed class ActionFourCheck : ActionCheck
        {
            ActionFourCheck() : base(4) { }
            internal static readonly ActionFourCheck ActionFourCheckInstance = new ActionFourCheck();
        }

        [Serializable]
        internal sealed class ActionFiveCheck : ActionCheck
        {
            ActionFiveCheck() : base(5) { }
            internal static readonly ActionFiveCheck ActionFiveCheckInstance = new ActionFiveCheck();
        }

        [Serializable]
        internal sealed class ActionSixCheck : ActionCheck
        {
            ActionSixCheck() : base(6) { }
            internal static readonly ActionSixCheck ActionSixCheckInstance = new ActionSixCheck();
        }

        [Serializable]
        internal sealed class ActionNineCheck : ActionCheck
        {
            /// <summary>
            /// Code 9 has its own check; codes 7 and 8 have no check here.
            /// </summary>
            ActionNineCheck() : base(9) { }
            internal static readonly ActionNineCheck ActionNineCheckInstance = new ActionNineCheck();
        }
    }
}
