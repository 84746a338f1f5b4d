/*
 * Gives NCFolderSpecifyFilter its structural compare, hash and equality by reducing every case to
 * its optional text with FilterText and passing that to F#'s generic comparison primitives; the
 * forms that take a comparer let the caller's comparer decide how two texts order or match.
 */
using System.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Client.CNC.CNCArchiveManager;

namespace ArchiveComparison;

/// <summary>
/// The structural comparison and hashing helpers that the CNC archive's records and unions call
/// once their tags or leading fields match (the other half of their CompareTo/Equals/GetHashCode).
/// </summary>
internal static partial class ArchiveComparers
{
    /// <summary>The optional text each NCFolderSpecifyFilter case holds.</summary>
    internal static FSharpOption<string> FilterText(NCFolderSpecifyFilter filter) => filter switch
    {
        NCFolderSpecifyFilter.FileName c => c.Item,
        NCFolderSpecifyFilter.PartNumber c => c.Item,
        NCFolderSpecifyFilter.NCFolderId c => c.Item,
        NCFolderSpecifyFilter.Info1 c => c.Item,
        NCFolderSpecifyFilter.Info2 c => c.Item,
        NCFolderSpecifyFilter.Info3 c => c.Item,
        _ => ((NCFolderSpecifyFilter.Info4)filter).Item,
    };

    internal static int CompareFilters(NCFolderSpecifyFilter x, NCFolderSpecifyFilter y, object _) =>
        CompareFiltersWithComparer(LanguagePrimitives.GenericComparer, x, y, null);

    /// <summary>
    /// Only the texts are compared, never the tags, so FileName "a" against PartNumber "a" gives 0.
    /// </summary>
    internal static int CompareFiltersWithComparer(IComparer comp, NCFolderSpecifyFilter x, NCFolderSpecifyFilter y, object _) =>
        LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, FilterText(x), FilterText(y));

    internal static int HashFilter(IEqualityComparer comp, NCFolderSpecifyFilter filter, object _)
    {
        // The tag is mixed into the text hash: for tag 3, (3 << 6) + (3 >> 2) = 192 + 0 = 192 is
        // added before the fixed offset, so equal texts in different cases usually hash apart.
        int num = filter._tag;
        return -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, FilterText(filter)) + ((num << 6) + (num >> 2)));
    }

    /// <summary>
    /// Compares the text only, under the given comparer; the tags are not checked.
    /// </summary>
    internal static bool EqualFilters(NCFolderSpecifyFilter x, NCFolderSpecifyFilter y, IEqualityComparer comp, object _) =>
        LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, FilterText(x), FilterText(y));

    /// <summary>
    /// Here the tags must match first, so FileName "a" and PartNumber "a" are unequal; the texts
    /// are then compared with ER equality.
    /// </summary>
    internal static bool EqualFiltersExact(NCFolderSpecifyFilter x, NCFolderSpecifyFilter y, object _) =>
        x._tag == y._tag && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(FilterText(x), FilterText(y));
}
