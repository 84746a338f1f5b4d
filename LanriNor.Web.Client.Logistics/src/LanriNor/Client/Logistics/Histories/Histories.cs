/*
 * Defines immutable records for logistics transaction history. TransactionItem holds one
 * transaction's numbers, amounts, dates and optional linked part, commission and address data. It
 * also offers static lists of hidden and required field names and a string describing a computed
 * total price column. CostCenterBrief pairs a number with a caption and sorts by number, then
 * caption. Optional linked data is held as F# options, and the OrDefault properties turn an absent
 * option into that type's DefaultValue.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Logistics.Histories
{
    /// <summary>
    /// Each field is assigned only in the constructor and exposed through a matching read-only
    /// property, so an instance never changes after creation.
    /// </summary>
    public sealed record TransactionItem
    {
        internal readonly Nullable<int> nrValue;
        internal readonly Nullable<int> tidValue;
        internal readonly int partIdValue;
        /// <summary>
        /// Holds null when the option is None, because F# represents None as null at runtime; the
        /// OrDefault properties rely on this.
        /// </summary>
        internal readonly FSharpOption<PartInfo> partInfo;
        internal readonly Nullable<int> accountNrToValue;
        internal readonly Nullable<int> accountNrFromValue;
        internal readonly Nullable<int> actionTypeNrValue;
        internal readonly Nullable<double> valueAmount;
        internal readonly Nullable<double> debitAmount;
        internal readonly string textValue;
        internal readonly string userNameValue;
        internal readonly Nullable<short> stateValue;
        internal readonly Nullable<DateTime> dateStartValue;
        internal readonly Nullable<DateTime> dateEndValue;
        internal readonly Nullable<double> priceValue;
        internal readonly Nullable<double> totalPriceValue;
        internal readonly FSharpOption<CommissionNrNavigation> commissionNavigation;
        internal readonly FSharpOption<AddressNrNavigation> addressNavigation;

        /// <summary>
        /// Stores each argument as given, with no validation. Null strings and null options are
        /// accepted and surface through the properties unchanged.
        /// </summary>
        public TransactionItem(
            Nullable<int> nr,
            Nullable<int> tid,
            int partId,
            FSharpOption<PartInfo> part,
            Nullable<int> accountNrTo,
            Nullable<int> accountNrFrom,
            Nullable<int> actionTypeNr,
            Nullable<double> value,
            Nullable<double> debit,
            string text,
            string userName,
            Nullable<short> state,
            Nullable<DateTime> dateStart,
            Nullable<DateTime> dateEnd,
            Nullable<double> price,
            Nullable<double> totalPrice,
            FSharpOption<CommissionNrNavigation> commissionNrNavigation,
            FSharpOption<AddressNrNavigation> addressNrNavigation)
        {
            nrValue = nr;
            tidValue = tid;
            partIdValue = partId;
            partInfo = part;
            accountNrToValue = accountNrTo;
            accountNrFromValue = accountNrFrom;
            actionTypeNrValue = actionTypeNr;
            valueAmount = value;
            debitAmount = debit;
            textValue = text;
            userNameValue = userName;
            stateValue = state;
            dateStartValue = dateStart;
            dateEndValue = dateEnd;
            priceValue = price;
            totalPriceValue = totalPrice;
            commissionNavigation = commissionNrNavigation;
            addressNavigation = addressNrNavigation;
        }

        public Nullable<int> Nr => nrValue;
        public Nullable<int> Tid => tidValue;
        public int PartId => partIdValue;
        public FSharpOption<PartInfo> Part => partInfo;
        public Nullable<int> AccountNrTo => accountNrToValue;
        public Nullable<int> AccountNrFrom => accountNrFromValue;
        public Nullable<int> ActionTypeNr => actionTypeNrValue;
        public Nullable<double> Value => valueAmount;
        public Nullable<double> Debit => debitAmount;
        public string Text => textValue;
        public string UserName => userNameValue;
        public Nullable<short> State => stateValue;
        public Nullable<DateTime> DateStart => dateStartValue;
        public Nullable<DateTime> DateEnd => dateEndValue;
        public Nullable<double> Price => priceValue;
        public Nullable<double> TotalPrice => totalPriceValue;
        public FSharpOption<CommissionNrNavigation> CommissionNrNavigation => commissionNavigation;
        public FSharpOption<AddressNrNavigation> AddressNrNavigation => addressNavigation;

        /// <summary>
        /// Checks for null rather than calling IsSome, since None is null. Some(x) yields x, and
        /// None yields PartInfo.DefaultValue, so callers never have to handle a missing part.
        /// </summary>
        public PartInfo PartOrDefault =>
            partInfo != null ? partInfo.Value : PartInfo.DefaultValue;

        /// <summary>
        /// Uses the same null-as-None rule as PartOrDefault. The global-qualified type name keeps
        /// it distinct from the property named CommissionNrNavigation in this record.
        /// </summary>
        public global::LanriNor.Client.Logistics.Histories.CommissionNrNavigation CommissionNavigationOrDefault =>
            commissionNavigation != null
                ? commissionNavigation.Value
                : global::LanriNor.Client.Logistics.Histories.CommissionNrNavigation.DefaultValue;

        public global::LanriNor.Client.Logistics.Histories.AddressNrNavigation AddressNavigationOrDefault =>
            addressNavigation != null
                ? addressNavigation.Value
                : global::LanriNor.Client.Logistics.Histories.AddressNrNavigation.DefaultValue;

        /// <summary>
        /// Matches the alias at the end of ComputedTotalPrice, so changing one means changing the
        /// other.
        /// </summary>
        public static string TotalPriceField => "TotalPrice";
        /// <summary>
        /// A literal expression naming Price and Value with TotalPrice as its alias; nothing in
        /// this record evaluates it.
        /// </summary>
        public static string ComputedTotalPrice => "Price mul Value as TotalPrice";

        /// <summary>
        /// Builds a new F# list on each access. The nameof entries follow renames of Nr, Tid and
        /// Debit. The "part-image" entry and the quoted navigation paths, including the apostrophe
        /// after each navigation name, are literals that must be edited by hand.
        /// </summary>
        public static FSharpList<string> HiddenFields =>
            ListModule.OfArray(new[]
            {
                "part-image",
                nameof(Nr),
                nameof(Tid),
                nameof(Debit),
                "CommissionNrNavigation'.Nr",
                "CommissionNrNavigation'.Caption",
                "CommissionNrNavigation'.Subject",
                "CommissionNrNavigation'.Text",
                "CommissionNrNavigation'.DateStart",
                "CommissionNrNavigation'.DateEnd",
                "AddressNrNavigation'.Caption",
                "AddressNrNavigation'.Address",
            });

        /// <summary>
        /// A one-element list holding only PartId, which is also the only non-nullable numeric
        /// value in the record.
        /// </summary>
        public static FSharpList<string> RequiredFields =>
            FSharpList<string>.Cons(nameof(PartId), FSharpList<string>.Empty);
    }

    /// <summary>
    /// Provides an ordering alongside the value equality that the record generates.
    /// </summary>
    public sealed record CostCenterBrief : IComparable<CostCenterBrief>, IComparable
    {
        private readonly int nrValue;
        private readonly string captionValue;

        public CostCenterBrief(int nr, string caption)
        {
            nrValue = nr;
            captionValue = caption;
        }

        public int Nr => nrValue;
        public string Caption => captionValue;

        /// <summary>
        /// A null argument returns 1, so null sorts before any instance. For example, (3, "B")
        /// against (5, "A") is negative on Nr alone, while (3, "A") against (3, "B") falls through
        /// to the ordinal caption comparison and is negative.
        /// </summary>
        public int CompareTo(CostCenterBrief obj)
        {
            if (obj is null)
            {
                return 1;
            }
            int result = nrValue.CompareTo(obj.nrValue);
            if (result != 0)
            {
                return result;
            }
            return string.CompareOrdinal(captionValue, obj.captionValue);
        }

        /// <summary>
        /// A null argument passes the cast and reaches the typed overload, which returns 1. Any
        /// other type throws InvalidCastException.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((CostCenterBrief)obj);
    }
}
