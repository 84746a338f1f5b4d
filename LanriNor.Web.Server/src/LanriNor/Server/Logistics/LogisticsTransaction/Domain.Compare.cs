using System.Collections;
using System.Linq;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;

namespace LanriNor.Server.Logistics.LogisticsTransaction
{
    /// <summary>
    /// The comparison tails of the Domain records: the fields that follow the leading keys that
    /// CompareTo checks itself, in declaration order; None sorts before Some.
    /// </summary>
    public static partial class Domain
    {
        /// The first field comparison that is not a tie.
        internal static int FirstDifference(params int[] results) => results.FirstOrDefault(r => r != 0);

        /// Action after UserName: BySideUser, Comment, CommissionNr, Price, AddressNr.
        internal static int bvr(Action action, Action other, Unit unitVar)
            => bvt(LanguagePrimitives.GenericComparer, action, other, unitVar);

        internal static int bvt(IComparer comp, Action a, Action o, Unit unitVar) => FirstDifference(
            GenericComparisonWithComparerIntrinsic(comp, a.bySideUserValue, o.bySideUserValue),
            GenericComparisonWithComparerIntrinsic(comp, a.commentValue, o.commentValue),
            GenericComparisonWithComparerIntrinsic(comp, a.commissionNrValue, o.commissionNrValue),
            GenericComparisonWithComparerIntrinsic(comp, a.priceValue, o.priceValue),
            GenericComparisonWithComparerIntrinsic(comp, a.addressNrValue, o.addressNrValue));

        /// SitePart after Stock: Available, Psused, Price, WearType.
        internal static int bvp(SitePart part, SitePart other, Unit unitVar)
            => bvq(LanguagePrimitives.GenericComparer, part, other, unitVar);

        internal static int bvq(IComparer comp, SitePart p, SitePart o, Unit unitVar) => FirstDifference(
            p.availableValue.CompareTo(o.availableValue),
            p.psusedValue.CompareTo(o.psusedValue),
            GenericComparisonWithComparerIntrinsic(comp, p.priceValue, o.priceValue),
            ((int)p.wearTypeValue).CompareTo((int)o.wearTypeValue));

        /// UnValidatedAction after PartNr: Type, From, To, Quantity, then the trailing fields.
        internal static int bvx(UnValidatedAction action, UnValidatedAction other, Unit unitVar)
            => bvz(LanguagePrimitives.GenericComparer, action, other, unitVar);

        internal static int bvz(IComparer comp, UnValidatedAction a, UnValidatedAction o, Unit unitVar) => FirstDifference(
            ((int)a.typeValue).CompareTo((int)o.typeValue),
            a.fromValue.CompareTo(o.fromValue),
            a.toValue.CompareTo(o.toValue),
            a.quantityValue.CompareTo(o.quantityValue),
            CompareUnValidatedActionsWithComparer(comp, a, o, unitVar));
    }
}
