/*
 * Supplies the comparison, hashing and equality that two record types hand off once their own code
 * has checked the leading fields. For NcobjectTypeNrNavigation, the caption is compared ordinally
 * and the remaining fields are compared in a fixed order, and the first difference decides. For
 * NCFolderDetail, FolderDetailFields lays the record out as a 22-element array, and comparison,
 * hashing and equality all walk that same array. Moving a field in that array therefore changes
 * sort order and hash values together, and it shifts the start indices 3 and 6 used by the
 * equality methods.
 */
using System.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Client.CNC.CNCArchiveManager;

namespace ArchiveComparison;

/// <summary>
/// The record halves of ArchiveComparers: NCFolderDetail (models.cs) and NcobjectTypeNrNavigation
/// (CNCArchiveManager.cs) hand their comparison, hashing and equality here once the leading
/// fields match.
/// </summary>
internal static partial class ArchiveComparers
{

    /// <summary>NcobjectTypeNrNavigation after Nr and Caption: a caption that sorts later decides,
    /// else FileExtension, EnableRctool, ServerAppType and InternalServerType in turn.</summary>
    internal static int CompareObjectTypeTail(NcobjectTypeNrNavigation x, NcobjectTypeNrNavigation y, int captionOrder, object _)
    {
        if (captionOrder > 0)
            return captionOrder;
        return CompareObjectTypeRest(LanguagePrimitives.GenericComparer, x, y);
    }

    /// <summary>NcobjectTypeNrNavigation after Nr, with the caller's comparer.</summary>
    internal static int CompareObjectTypes(IComparer comp, NcobjectTypeNrNavigation x, NcobjectTypeNrNavigation y, object _)
    {
        // Ordinal comparison works on UTF-16 code units and ignores culture, so "B" sorts before
        // "a" (66 < 97).
        int num = string.CompareOrdinal(x.caption, y.caption);
        return (num != 0) ? num : CompareObjectTypeRest(comp, x, y);
    }

    static int CompareObjectTypeRest(IComparer comp, NcobjectTypeNrNavigation x, NcobjectTypeNrNavigation y)
    {
        // The option-valued extension goes through the caller's comparer, and the first nonzero
        // result among the four fields is returned.
        int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, x.fileExtension, y.fileExtension);
        if (num != 0)
            return num;
        num = x.enableRctool.CompareTo(y.enableRctool);
        if (num != 0)
            return num;
        // The two flags are subtracted, giving only -1, 0 or 1. For example, 3 against 5 gives 0 -
        // 1 = -1.
        num = ((x.serverAppType > y.serverAppType) ? 1 : 0) - ((x.serverAppType < y.serverAppType) ? 1 : 0);
        if (num != 0)
            return num;
        return ((x.internalServerType > y.internalServerType) ? 1 : 0) - ((x.internalServerType < y.internalServerType) ? 1 : 0);
    }

    /// <summary>NCFolderDetail's fields in record order, as F# structural comparison walks them.</summary>
    internal static object[] FolderDetailFields(NCFolderDetail d) => new object[]
    {
        d.NrValue, d.NameValue, d.NoValue, d.Descript1Value, d.Descript2Value, d.Descript3Value,
        d.Info1Value, d.Info2Value, d.Info3Value, d.Info4Value, d.RemValue, d.DrawingIdxValue,
        d.NcfolderStatusNrValue, d.NcmachineNrValue, d.NcmachineNrNavigationValue, d.WorkSeqValue,
        d.DateModifiedValue, d.DateInsertedValue, d.UserIdinsertedValue, d.UserIdmodifiedValue,
        d.RcncfoldersValue, d.JobsValue,
    };

    /// <summary>
    /// This is the natural ordering: the generic comparer is used, and y is passed both as the
    /// object argument and as the typed record.
    /// </summary>
    internal static int CompareFolderDetailsOrder(NCFolderDetail x, NCFolderDetail y, object _) =>
        CompareFolderDetailsObject(LanguagePrimitives.GenericComparer, x, y, y, null);

    internal static int CompareFolderDetailsObject(IComparer comp, NCFolderDetail x, object obj, NCFolderDetail y, object _)
    {
        // A null y makes x compare greater.
        if (y == null)
            return 1;
        object[] a = FolderDetailFields(x), b = FolderDetailFields(y);
        for (int i = 0; i < a.Length; i++)
        {
            // The first difference decides. With equal Nr but Name "A" against "B", the Name
            // result is returned without looking at later fields.
            int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<object>(comp, a[i], b[i]);
            if (num != 0)
                return num;
        }
        // All 22 fields are equal.
        return 0;
    }

    internal static int HashFolderDetail(IEqualityComparer comp, NCFolderDetail d, object _)
    {
        object[] a = FolderDetailFields(d);
        int num = 0;
        // The fold runs from the last field down to the first, so Nr is mixed in last. Each step
        // shifts the running value left by 6 and right by 2, then adds the field hash and the
        // constant.
        for (int i = a.Length - 1; i >= 0; i--)
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<object>(comp, a[i]) + ((num << 6) + (num >> 2)));
        return num;
    }

    /// <summary>The fields after Descript3 (NCFolderDetail.Equals has checked the first six).</summary>
    internal static bool EqualFolderDetails(NCFolderDetail x, NCFolderDetail y, IEqualityComparer comp, object _)
    {
        object[] a = FolderDetailFields(x), b = FolderDetailFields(y);
        // Index 6 is Info1, the first field after Descript3 in FolderDetailFields.
        for (int i = 6; i < a.Length; i++)
            if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<object>(comp, a[i], b[i]))
                return false;
        return true;
    }

    /// <summary>The fields after No (NCFolderDetail.Equals has checked Nr, Name and No).</summary>
    internal static bool EqualFolderDetailsText(NCFolderDetail x, NCFolderDetail y, object _)
    {
        object[] a = FolderDetailFields(x), b = FolderDetailFields(y);
        // Index 3 is Descript1. ER equality is the F# equivalence-relation mode, in which NaN
        // equals NaN.
        for (int i = 3; i < a.Length; i++)
            if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<object>(a[i], b[i]))
                return false;
        return true;
    }
}
