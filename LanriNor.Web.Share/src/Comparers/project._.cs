/*
 * Provides ordering, equality and hashing for NCFolder and NcobjectsFile records as static
 * helpers. Each comparison walks a fixed field order and returns the first nonzero result, so the
 * walk is split into an entry method for the leading fields and tail methods that finish the rest.
 * Option fields go through F# generic comparison: the default GenericComparer, or an IComparer
 * passed to the "With" variants. Plain strings use ordinal comparison and ints are compared
 * directly. Hashes fold fields with a hash_combine-style mix, and each record has two equality
 * flavors: one driven by an IEqualityComparer and one using F# equivalence-relation equality.
 */
namespace Comparers {
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using LanriNor.Share.CNC;

    /// <summary>
    /// Holds no instance state. The comparison, hash and equality helpers read their arguments and
    /// touch none of the static fields, and the extension lists are set once in the static
    /// constructor.
    /// </summary>
    internal static class MediaFormats {
        /// <summary>
        /// Holds three lowercase extensions without a leading dot, as an immutable F# list built in
        /// the static constructor; VideoExtensions below is built the same way. The
        /// DebuggerBrowsable attribute hides these fields from debugger variable windows.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FSharpList<string> ImageExtensions;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FSharpList<string> VideoExtensions;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int ScanCounter;

        /// <summary>
        /// Final stage of the default NCFolder ordering. It compares drawingIdx, ncfolderStatusNr,
        /// ncmachineNr, workSeq and dateModified in that order and returns the first nonzero
        /// result. Under GenericComparer None sorts before Some, and two Some values compare by
        /// their contents. For example, once earlier fields tie, Some 2 against Some 5 in
        /// ncmachineNr gives a negative result.
        /// </summary>
        internal static int CompareFolderMetadata(NCFolder @this, NCFolder obj, Unit unitVar) {
            int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, @this.drawingIdx, obj.drawingIdx);
            if (num < 0) {
                return num;
            }
            if (num > 0) {
                return num;
            }
            int num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(LanguagePrimitives.GenericComparer, @this.ncfolderStatusNr, obj.ncfolderStatusNr);
            if (num2 < 0) {
                return num2;
            }
            if (num2 > 0) {
                return num2;
            }
            int num3 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(LanguagePrimitives.GenericComparer, @this.ncmachineNr, obj.ncmachineNr);
            if (num3 < 0) {
                return num3;
            }
            if (num3 > 0) {
                return num3;
            }
            int num4 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, @this.workSeq, obj.workSeq);
            if (num4 < 0) {
                return num4;
            }
            if (num4 > 0) {
                return num4;
            }
            // When every earlier field ties, the sign of the dateModified comparison decides, and
            // zero means the two folders rank equal in this ordering.
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(LanguagePrimitives.GenericComparer, @this.dateModified, obj.dateModified);
        }

        /// <summary>
        /// Middle stage of the NCFolder ordering. It receives n, the ordinal comparison of info1
        /// already computed by CompareFolderFull, then compares info2, info3, info4 and rem before
        /// handing off to CompareFolderMetadata.
        /// </summary>
        internal static int CompareFolderNamesThenMetadata(NCFolder @this, NCFolder obj, int n, Unit unitVar) {
            // CompareFolderFull has already returned on a negative n, so only a positive n ends
            // the walk here; n equal to zero falls through to the next fields.
            if (n > 0) {
                return n;
            }
            int num;
            // string.CompareOrdinal compares UTF-16 code units, so case and culture play no part
            // and null sorts before any non-null string. The result can be any negative or
            // positive int, not just -1 or 1, so callers should test only its sign.
            num = string.CompareOrdinal(@this.info2, obj.info2);
            if (num < 0) {
                return num;
            }
            if (num > 0) {
                return num;
            }
            int num2 = string.CompareOrdinal(@this.info3, obj.info3);
            if (num2 < 0) {
                return num2;
            }
            if (num2 > 0) {
                return num2;
            }
            int num3 = string.CompareOrdinal(@this.info4, obj.info4);
            if (num3 < 0) {
                return num3;
            }
            if (num3 > 0) {
                return num3;
            }
            // rem is an option, so it goes through generic comparison instead of CompareOrdinal,
            // with None ranking before any Some.
            int num4 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, @this.rem, obj.rem);
            if (num4 < 0) {
                return num4;
            }
            if (num4 > 0) {
                return num4;
            }
            // Passing null fills the Unit parameter, because F# represents the unit value as null
            // at runtime.
            return CompareFolderMetadata(@this, obj, null);
        }

        /// <summary>
        /// Entry point of the default NCFolder ordering. It compares no, descript1, descript2,
        /// descript3 and info1, then the fields handled by CompareFolderNamesThenMetadata and
        /// CompareFolderMetadata, and the first nonzero result wins. name and nr take no part in
        /// this ordering.
        /// </summary>
        internal static int CompareFolderFull(NCFolder @this, NCFolder obj, Unit unitVar) {
            int num;
            int num2 = @this.no;
            int num3 = obj.no;
            // Uses a three-way test rather than subtraction, so values far apart, such as
            // int.MinValue against 1, still give -1 instead of wrapping. For example, no 3 against
            // no 5 gives -1 and the method returns at once.
            num = (num2 > num3) ? 1 : ((num2 < num3) ? -1 : 0);
            if (num < 0) {
                return num;
            }
            if (num > 0) {
                return num;
            }
            num2 = string.CompareOrdinal(@this.descript1, obj.descript1);
            if (num2 < 0) {
                return num2;
            }
            if (num2 > 0) {
                return num2;
            }
            num3 = string.CompareOrdinal(@this.descript2, obj.descript2);
            if (num3 < 0) {
                return num3;
            }
            if (num3 > 0) {
                return num3;
            }
            int num5 = string.CompareOrdinal(@this.descript3, obj.descript3);
            if (num5 < 0) {
                return num5;
            }
            if (num5 > 0) {
                return num5;
            }
            // A negative info1 result returns here. Zero or positive is passed on as n, and
            // CompareFolderNamesThenMetadata returns it if positive or continues with info2 if
            // zero.
            int num7 = string.CompareOrdinal(@this.info1, obj.info1);
            if (num7 < 0) {
                return num7;
            }
            return CompareFolderNamesThenMetadata(@this, obj, num7, null);
        }

        /// <summary>
        /// Same field order and result as CompareFolderMetadata, except that option fields go
        /// through the supplied comp instead of the default GenericComparer.
        /// </summary>
        internal static int CompareFolderMetadataWith(IComparer comp, NCFolder @this, NCFolder objTemp, Unit unitVar) {
            int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, @this.drawingIdx, objTemp.drawingIdx);
            if (num < 0) {
                return num;
            }
            if (num > 0) {
                return num;
            }
            int num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, @this.ncfolderStatusNr, objTemp.ncfolderStatusNr);
            if (num2 < 0) {
                return num2;
            }
            if (num2 > 0) {
                return num2;
            }
            int num3 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, @this.ncmachineNr, objTemp.ncmachineNr);
            if (num3 < 0) {
                return num3;
            }
            if (num3 > 0) {
                return num3;
            }
            int num4 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, @this.workSeq, objTemp.workSeq);
            if (num4 < 0) {
                return num4;
            }
            if (num4 > 0) {
                return num4;
            }
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(comp, @this.dateModified, objTemp.dateModified);
        }

        /// <summary>
        /// Counterpart of CompareFolderNamesThenMetadata that threads comp through to rem and the
        /// metadata stage. info2 to info4 still use ordinal comparison whatever comp is.
        /// </summary>
        internal static int CompareFolderNamesThenMetadataWith(IComparer comp, NCFolder @this, NCFolder objTemp, int n, Unit unitVar) {
            if (n > 0) {
                return n;
            }
            int num = string.CompareOrdinal(@this.info2, objTemp.info2);
            if (num < 0) {
                return num;
            }
            if (num > 0) {
                return num;
            }
            int num2 = string.CompareOrdinal(@this.info3, objTemp.info3);
            if (num2 < 0) {
                return num2;
            }
            if (num2 > 0) {
                return num2;
            }
            int num3 = string.CompareOrdinal(@this.info4, objTemp.info4);
            if (num3 < 0) {
                return num3;
            }
            if (num3 > 0) {
                return num3;
            }
            int num4 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, @this.rem, objTemp.rem);
            if (num4 < 0) {
                return num4;
            }
            if (num4 > 0) {
                return num4;
            }
            return CompareFolderMetadataWith(comp, @this, objTemp, null);
        }

        /// <summary>
        /// Counterpart of CompareFolderFull that takes an IComparer. no and descript1 through info1
        /// are compared without comp, so comp only affects the option fields in the later stages.
        /// </summary>
        internal static int CompareFolderFullWith(IComparer comp, NCFolder @this, NCFolder objTemp, Unit unitVar) {
            int num;
            int num2 = @this.no;
            int num3 = objTemp.no;
            num = (num2 > num3) ? 1 : ((num2 < num3) ? -1 : 0);
            if (num < 0) {
                return num;
            }
            if (num > 0) {
                return num;
            }
            num2 = string.CompareOrdinal(@this.descript1, objTemp.descript1);
            if (num2 < 0) {
                return num2;
            }
            if (num2 > 0) {
                return num2;
            }
            num3 = string.CompareOrdinal(@this.descript2, objTemp.descript2);
            if (num3 < 0) {
                return num3;
            }
            if (num3 > 0) {
                return num3;
            }
            int num4 = string.CompareOrdinal(@this.descript3, objTemp.descript3);
            if (num4 < 0) {
                return num4;
            }
            if (num4 > 0) {
                return num4;
            }
            int num5 = string.CompareOrdinal(@this.info1, objTemp.info1);
            if (num5 < 0) {
                return num5;
            }
            // As in CompareFolderFull, only a zero or positive info1 result reaches this call, and
            // the callee returns a positive one unchanged.
            return CompareFolderNamesThenMetadataWith(comp, @this, objTemp, num5, null);
        }

        /// <summary>
        /// Folds fields into one int starting from zero, in the order dateModified, workSeq,
        /// ncmachineNr, ncfolderStatusNr, drawingIdx, rem, info4, info3, info2, info1, descript3,
        /// descript2, descript1, no, name, nr. Each step computes -1640531527 + field hash + (num
        /// &lt;&lt; 6) + (num &gt;&gt; 2), a hash_combine-style mix whose constant is the signed
        /// 32-bit form of 0x9E3779B9. Sums wrap silently in C#'s default unchecked context.
        /// </summary>
        internal static int HashFolder(IEqualityComparer comp, NCFolder @this, Unit unitVar) {
            int num = 0;
            // With num starting at zero, both shifts add nothing, so the first step yields
            // -1640531527 plus the hash of dateModified. From the second step on, the shifted
            // running value spreads earlier fields into the bits of later ones.
            num = -1640531527 + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<DateTime>>(comp, @this.dateModified) + (num << 6)) + (num >> 2));
            // >> on an int is an arithmetic shift, so a negative running value stays negative
            // after shifting right.
            num = -1640531527 + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, @this.workSeq) + (num << 6)) + (num >> 2));
            num = -1640531527 + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, @this.ncmachineNr) + (num << 6)) + (num >> 2));
            num = -1640531527 + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, @this.ncfolderStatusNr) + (num << 6)) + (num >> 2));
            num = -1640531527 + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, @this.drawingIdx) + (num << 6)) + (num >> 2));
            num = -1640531527 + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, @this.rem) + (num << 6)) + (num >> 2));
            int num2 = -1640531527;
            string objA = @this.info4;
            // A null string contributes zero. A non-null string uses string.GetHashCode, which on
            // .NET Core and later is randomized per process, so these hashes should not be
            // persisted or compared across runs.
            int num3 = (objA == null) ? 0 : objA.GetHashCode();
            num = num2 + ((num3 + (num << 6)) + (num >> 2));
            int num4 = -1640531527;
            objA = @this.info3;
            int num5 = (objA == null) ? 0 : objA.GetHashCode();
            num = num4 + ((num5 + (num << 6)) + (num >> 2));
            int num6 = -1640531527;
            objA = @this.info2;
            int num7 = (objA == null) ? 0 : objA.GetHashCode();
            num = num6 + ((num7 + (num << 6)) + (num >> 2));
            int num8 = -1640531527;
            objA = @this.info1;
            int num9 = (objA == null) ? 0 : objA.GetHashCode();
            num = num8 + ((num9 + (num << 6)) + (num >> 2));
            int num10 = -1640531527;
            objA = @this.descript3;
            int num11 = (objA == null) ? 0 : objA.GetHashCode();
            num = num10 + ((num11 + (num << 6)) + (num >> 2));
            int num12 = -1640531527;
            objA = @this.descript2;
            int num13 = (objA == null) ? 0 : objA.GetHashCode();
            num = num12 + ((num13 + (num << 6)) + (num >> 2));
            int num14 = -1640531527;
            objA = @this.descript1;
            int num15 = (objA == null) ? 0 : objA.GetHashCode();
            num = num14 + ((num15 + (num << 6)) + (num >> 2));
            // no and nr are ints and enter the mix as their own values, with no separate hash
            // call.
            num = -1640531527 + ((@this.no + (num << 6)) + (num >> 2));
            int num16 = -1640531527;
            objA = @this.name;
            int num17 = (objA == null) ? 0 : objA.GetHashCode();
            num = num16 + ((num17 + (num << 6)) + (num >> 2));
            num = -1640531527 + ((@this.nr + (num << 6)) + (num >> 2));
            return num;
        }

        /// <summary>
        /// Tests info2, info3 and info4 by string equality, then rem, drawingIdx, ncfolderStatusNr,
        /// ncmachineNr, workSeq and dateModified through comp, stopping at the first mismatch.
        /// info1, descript1 to descript3, no, name and nr are not examined, so folders that differ
        /// only in those fields compare equal here.
        /// </summary>
        internal static bool EqualsFolder(NCFolder @this, NCFolder obj, IEqualityComparer comp, Unit unitVar) {
            // string.Equals on two strings is ordinal and case-sensitive, and two null strings
            // count as equal.
            if (string.Equals(@this.info2, obj.info2)) {
                if (string.Equals(@this.info3, obj.info3)) {
                    if (string.Equals(@this.info4, obj.info4)) {
                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, @this.rem, obj.rem)) {
                            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, @this.drawingIdx, obj.drawingIdx)) {
                                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, @this.ncfolderStatusNr, obj.ncfolderStatusNr)) {
                                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, @this.ncmachineNr, obj.ncmachineNr)) {
                                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, @this.workSeq, obj.workSeq)) {
                                            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<DateTime>>(comp, @this.dateModified, obj.dateModified);
                                        }
                                        return false;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Final stage of the default NcobjectsFile ordering. qa, qb, qc and qd are options
        /// compared through GenericComparer, with None before Some, and qe is compared as a plain
        /// int last.
        /// </summary>
        internal static int CompareObjectFileFields(NcobjectsFile @this, NcobjectsFile obj, Unit unitVar) {
            int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(LanguagePrimitives.GenericComparer, @this.qa, obj.qa);
            if (num < 0) {
                return num;
            }
            if (num > 0) {
                return num;
            }
            int num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(LanguagePrimitives.GenericComparer, @this.qb, obj.qb);
            if (num2 < 0) {
                return num2;
            }
            if (num2 > 0) {
                return num2;
            }
            int num3 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, @this.qc, obj.qc);
            if (num3 < 0) {
                return num3;
            }
            if (num3 > 0) {
                return num3;
            }
            int num4 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, @this.qd, obj.qd);
            if (num4 < 0) {
                return num4;
            }
            if (num4 > 0) {
                return num4;
            }
            int qe = @this.qe;
            int num7 = obj.qe;
            // qe decides only after every other field ties. For example, qe 7 against 7 returns 0,
            // so the two files rank equal.
            return (qe > num7) ? 1 : ((qe < num7) ? -1 : 0);
        }

        /// <summary>
        /// Entry point of the default NcobjectsFile ordering. It compares pw, px, py and pz, then
        /// the rest through CompareObjectFileFields. pv takes no part in the ordering.
        /// </summary>
        internal static int CompareObjectFileFull(NcobjectsFile @this, NcobjectsFile obj, Unit unitVar) {
            int num;
            int pw = @this.pw;
            int num3 = obj.pw;
            num = (pw > num3) ? 1 : ((pw < num3) ? -1 : 0);
            if (num < 0) {
                return num;
            }
            if (num > 0) {
                return num;
            }
            num3 = @this.px;
            int num5 = obj.px;
            int num2 = (num3 > num5) ? 1 : ((num3 < num5) ? -1 : 0);
            if (num2 < 0) {
                return num2;
            }
            if (num2 > 0) {
                return num2;
            }
            num5 = string.CompareOrdinal(@this.py, obj.py);
            if (num5 < 0) {
                return num5;
            }
            if (num5 > 0) {
                return num5;
            }
            int num7 = string.CompareOrdinal(@this.pz, obj.pz);
            if (num7 < 0) {
                return num7;
            }
            if (num7 > 0) {
                return num7;
            }
            return CompareObjectFileFields(@this, obj, null);
        }

        /// <summary>
        /// Same order as CompareObjectFileFields, but qa to qd go through the supplied comp. qe is
        /// still compared directly.
        /// </summary>
        internal static int CompareObjectFileFieldsWith(IComparer comp, NcobjectsFile @this, NcobjectsFile objTemp, Unit unitVar) {
            int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, @this.qa, objTemp.qa);
            if (num < 0) {
                return num;
            }
            if (num > 0) {
                return num;
            }
            int num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(comp, @this.qb, objTemp.qb);
            if (num2 < 0) {
                return num2;
            }
            if (num2 > 0) {
                return num2;
            }
            int num3 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, @this.qc, objTemp.qc);
            if (num3 < 0) {
                return num3;
            }
            if (num3 > 0) {
                return num3;
            }
            int num4 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, @this.qd, objTemp.qd);
            if (num4 < 0) {
                return num4;
            }
            if (num4 > 0) {
                return num4;
            }
            int qe = @this.qe;
            int num7 = objTemp.qe;
            return (qe > num7) ? 1 : ((qe < num7) ? -1 : 0);
        }

        /// <summary>
        /// Counterpart of CompareObjectFileFull that takes an IComparer. pw, px, py and pz are
        /// compared without comp, so comp only reaches qa to qd in the tail stage.
        /// </summary>
        internal static int CompareObjectFileFullWith(IComparer comp, NcobjectsFile @this, NcobjectsFile objTemp, Unit unitVar) {
            int num;
            int pw = @this.pw;
            int num3 = objTemp.pw;
            num = (pw > num3) ? 1 : ((pw < num3) ? -1 : 0);
            if (num < 0) {
                return num;
            }
            if (num > 0) {
                return num;
            }
            pw = @this.px;
            num3 = objTemp.px;
            int num2 = (pw > num3) ? 1 : ((pw < num3) ? -1 : 0);
            if (num2 < 0) {
                return num2;
            }
            if (num2 > 0) {
                return num2;
            }
            pw = string.CompareOrdinal(@this.py, objTemp.py);
            if (pw < 0) {
                return pw;
            }
            if (pw > 0) {
                return pw;
            }
            num3 = string.CompareOrdinal(@this.pz, objTemp.pz);
            if (num3 < 0) {
                return num3;
            }
            if (num3 > 0) {
                return num3;
            }
            return CompareObjectFileFieldsWith(comp, @this, objTemp, null);
        }

        /// <summary>
        /// Uses the same mixing step as HashFolder, folding qe, qd, qc, qb, qa, pz, py, px, pw and
        /// pv in that order. Option fields are hashed through comp and strings through GetHashCode,
        /// with zero for null.
        /// </summary>
        internal static int HashObjectFile(IEqualityComparer comp, NcobjectsFile @this, Unit unitVar) {
            int num = 0;
            // With num at zero the first step is -1640531527 + qe. For example, qe = 1640531527
            // leaves num at exactly 0 before qd is mixed in.
            num = -1640531527 + ((@this.qe + (num << 6)) + (num >> 2));
            num = -1640531527 + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, @this.qd) + (num << 6)) + (num >> 2));
            num = -1640531527 + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, @this.qc) + (num << 6)) + (num >> 2));
            num = -1640531527 + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<DateTime>>(comp, @this.qb) + (num << 6)) + (num >> 2));
            num = -1640531527 + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, @this.qa) + (num << 6)) + (num >> 2));
            int num2 = -1640531527;
            string objA = @this.pz;
            int num3 = (objA == null) ? 0 : objA.GetHashCode();
            num = num2 + ((num3 + (num << 6)) + (num >> 2));
            int num4 = -1640531527;
            objA = @this.py;
            int num5 = (objA == null) ? 0 : objA.GetHashCode();
            num = num4 + ((num5 + (num << 6)) + (num >> 2));
            num = -1640531527 + ((@this.px + (num << 6)) + (num >> 2));
            num = -1640531527 + ((@this.pw + (num << 6)) + (num >> 2));
            num = -1640531527 + ((@this.pv + (num << 6)) + (num >> 2));
            return num;
        }

        /// <summary>
        /// Checks pw, px, py and pz directly, then qa to qd through comp, and finally qe, stopping
        /// at the first mismatch. pv is not examined here.
        /// </summary>
        internal static bool EqualsObjectFile(NcobjectsFile @this, NcobjectsFile obj, IEqualityComparer comp, Unit unitVar) {
            if (@this.pw == obj.pw) {
                if (@this.px == obj.px) {
                    if (string.Equals(@this.py, obj.py)) {
                        if (string.Equals(@this.pz, obj.pz)) {
                            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, @this.qa, obj.qa)) {
                                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<DateTime>>(comp, @this.qb, obj.qb)) {
                                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, @this.qc, obj.qc)) {
                                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, @this.qd, obj.qd)) {
                                            return @this.qe == obj.qe;
                                        }
                                        return false;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Equality without a supplied comparer. It checks the same fields as EqualsFolder plus
        /// info1, with options compared by GenericEqualityERIntrinsic. ER semantics treat NaN as
        /// equal to itself, but none of these option types holds floating-point values, so that
        /// distinction does not arise here.
        /// </summary>
        internal static bool EqualsFolderStructurally(NCFolder @this, NCFolder obj, Unit unitVar) {
            if (string.Equals(@this.info1, obj.info1)) {
                if (string.Equals(@this.info2, obj.info2)) {
                    if (string.Equals(@this.info3, obj.info3)) {
                        if (string.Equals(@this.info4, obj.info4)) {
                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.rem, obj.rem)) {
                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.drawingIdx, obj.drawingIdx)) {
                                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(@this.ncfolderStatusNr, obj.ncfolderStatusNr)) {
                                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(@this.ncmachineNr, obj.ncmachineNr)) {
                                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.workSeq, obj.workSeq)) {
                                                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<DateTime>>(@this.dateModified, obj.dateModified);
                                            }
                                            return false;
                                        }
                                        return false;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Comparer-free equality over pv, pw, px, py, pz, qa, qb, qc, qd and qe, with options
        /// compared by GenericEqualityERIntrinsic. Unlike EqualsObjectFile it also requires pv to
        /// match.
        /// </summary>
        internal static bool EqualsObjectFileStructurally(NcobjectsFile @this, NcobjectsFile obj, Unit unitVar) {
            if (@this.pv == obj.pv) {
                if (@this.pw == obj.pw) {
                    if (@this.px == obj.px) {
                        if (string.Equals(@this.py, obj.py)) {
                            if (string.Equals(@this.pz, obj.pz)) {
                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(@this.qa, obj.qa)) {
                                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<DateTime>>(@this.qb, obj.qb)) {
                                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.qc, obj.qc)) {
                                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.qd, obj.qd)) {
                                                return @this.qe == obj.qe;
                                            }
                                            return false;
                                        }
                                        return false;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// The runtime runs this once, before the first access to any static member of the class.
        /// ListModule.OfArray builds each F# list in array order, so the heads are jpg and mp4.
        /// </summary>
        static MediaFormats() {
            ImageExtensions = ListModule.OfArray<string>(new string[] { "jpg", "png", "gif" });
            VideoExtensions = ListModule.OfArray<string>(new string[] { "mp4", "webm", "ogg" });
        }

    }
}
