/*
 * Three loops over parallel object arrays, each handing one element at a time to the F# generic
 * comparison, equality or hash primitives; callers pass a record's field values and can skip a
 * leading prefix with from.
 */
using System.Collections;
using Microsoft.FSharp.Core;

namespace ToolDuploColumns
{
    // Order, equality and hash over a record's fields in declaration order (F# record rules), for
    // the comparer halves of JobDetail and the prediction JobBrief.
    internal static partial class JobComparers
    {
        /// <summary>
        /// The first element pair that compares nonzero decides the result. Both arrays are indexed
        /// up to a's length, so b must be at least as long as a.
        /// </summary>
        internal static int CompareFields(IComparer comp, object[] a, object[] b, int from)
        {
            for (int i = from; i < a.Length; i++)
            {
                int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, a[i], b[i]);
                if (num != 0) return num;
            }
            return 0;
        }

        internal static bool EqualFields(IEqualityComparer comp, object[] a, object[] b, int from)
        {
            // A null comparer falls back to the ER equality intrinsic; otherwise the given
            // comparer decides each pair.
            for (int i = from; i < a.Length; i++)
                if (comp == null ? !LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(a[i], b[i]) : !LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a[i], b[i]))
                    return false;
            return true;
        }

        internal static int HashFields(IEqualityComparer comp, object[] a)
        {
            int num = 0;
            // Folds from the last element to the first, mixing each element's hash with shifted
            // copies of the running value. An empty array hashes to 0.
            for (int i = a.Length - 1; i >= 0; i--)
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, a[i]) + ((num << 6) + (num >> 2)));
            return num;
        }
    }
}
