/*
 * Keeps shared values for the SmartBooker client, set once when the class loads: a cost center
 * built from -1 numbers, seven F# predicates over an optional RoleActionAccountDetail, and one
 * counter. Each predicate references an existing check instance, so all callers share the same
 * function objects.
 */
namespace d.l.Client.Logistics.SmartBooker;

using Microsoft.FSharp.Core;
using LanriNor.Client.Logistics.SmartBooker;
using CC = LanriNor.Share.Logistics;

static class Utils {
    /// <summary>
    /// Every numeric argument is -1; readonly fixes only the reference, not the object's contents.
    /// </summary>
    internal static readonly CC.CostCenter NoCostCenter = new (-1, -1, "ifh", -1);

    /// <summary>
    /// Filter numbers don't match the check names: One uses ActionThreeCheck, Three uses
    /// ActionOneCheck.
    /// </summary>
    internal static readonly FSharpFunc<FSharpOption<RoleActionAccountDetail>, bool>
        AccountDetailFilterOne = LanriNor.Client.Logistics.SmartBooker.Utils.ActionThreeCheck.ActionThreeCheckInstance;

    internal static readonly FSharpFunc<FSharpOption<RoleActionAccountDetail>, bool>
        AccountDetailFilterTwo = LanriNor.Client.Logistics.SmartBooker.Utils.ActionFourCheck.ActionFourCheckInstance;

    internal static readonly FSharpFunc<FSharpOption<RoleActionAccountDetail>, bool>
        AccountDetailFilterThree = LanriNor.Client.Logistics.SmartBooker.Utils.ActionOneCheck.ActionOneCheckInstance;

    internal static readonly FSharpFunc<FSharpOption<RoleActionAccountDetail>, bool>
        AccountDetailFilterFour = LanriNor.Client.Logistics.SmartBooker.Utils.ActionTwoCheck.ActionTwoCheckInstance;

    internal static readonly FSharpFunc<FSharpOption<RoleActionAccountDetail>, bool>
        AccountDetailFilterFive = LanriNor.Client.Logistics.SmartBooker.Utils.ActionNineCheck.ActionNineCheckInstance;

    internal static readonly FSharpFunc<FSharpOption<RoleActionAccountDetail>, bool>
        AccountDetailFilterSix = LanriNor.Client.Logistics.SmartBooker.Utils.ActionFiveCheck.ActionFiveCheckInstance;

    internal static readonly FSharpFunc<FSharpOption<RoleActionAccountDetail>, bool>
        AccountDetailFilterSeven = LanriNor.Client.Logistics.SmartBooker.Utils.ActionSixCheck.ActionSixCheckInstance;

    /// <summary>
    /// Unlike the other members it isn't readonly, so any code in this assembly can change it; it
    /// starts at zero.
    /// </summary>
    internal static int PendingCount;
}
