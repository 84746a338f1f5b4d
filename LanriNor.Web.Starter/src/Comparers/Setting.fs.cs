/*
 * Orders two Setting values lexicographically over five fields: each field pair is compared in a
 * fixed order and the first nonzero result is returned unchanged. CompareSettings compares every
 * field with LanguagePrimitives.GenericComparer, while CompareSettingsWith passes a
 * caller-supplied IComparer into every field comparison instead. Both follow the same field order
 * and branch shape, so a change to one should be mirrored in the other; the trailing Unit argument
 * is never read.
 */
namespace Comparers {
    using System.CodeDom;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Collections;
    
    
    internal static class SettingComparers {
        /// <summary>
        /// Field order is presettingDirectory, presettingToolListDirectory, customTitleText,
        /// windowsLoginEnabled, then the final flag, and earlier fields dominate. For example, if
        /// both directories compare equal and the title comparison yields -1, the result is -1 and
        /// the two boolean fields are never examined.
        /// </summary>
        internal static int CompareSettings(global::LanriNor.Server.Starter.UI.Setting @this, global::LanriNor.Server.Starter.UI.Setting obj, Unit unitVar) {
            // Only the sign matters here: any negative or positive result is returned as is, and
            // only exactly 0 falls through to the next field.
            int c1 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, @this.presettingDirectory, obj.presettingDirectory);
            if ((c1 < 0)) {
                return c1;
            }
            else {
                if ((c1 > 0)) {
                    return c1;
                }
                else {
                    // Reached only when the first directory fields compare equal.
                    int c1_1 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, @this.presettingToolListDirectory, obj.presettingToolListDirectory);
                    if ((c1_1 < 0)) {
                        return c1_1;
                    }
                    else {
                        if ((c1_1 > 0)) {
                            return c1_1;
                        }
                        else {
                            int c1_2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, @this.customTitleText, obj.customTitleText);
                            if ((c1_2 < 0)) {
                                return c1_2;
                            }
                            else {
                                if ((c1_2 > 0)) {
                                    return c1_2;
                                }
                                else {
                                    // Reached only when all three preceding fields tie.
                                    int c1_3 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, @this.windowsLoginEnabled, obj.windowsLoginEnabled);
                                    if ((c1_3 < 0)) {
                                        return c1_3;
                                    }
                                    else {
                                        if ((c1_3 > 0)) {
                                            return c1_3;
                                        }
                                        else {
                                            // The last field's result is returned directly, so two
                                            // Settings compare as 0 only when all five fields
                                            // compare equal.
                                            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, @this.disableDuploVerification, obj.disableDuploVerification);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Same field order and early return as CompareSettings, but every field comparison goes
        /// through comp, so the caller's comparer decides how each pair of field values orders.
        /// </summary>
        internal static int CompareSettingsWith(global::System.Collections.IComparer comp, global::LanriNor.Server.Starter.UI.Setting @this, global::LanriNor.Server.Starter.UI.Setting objTemp, Unit unitVar) {
            int c1 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, @this.presettingDirectory, objTemp.presettingDirectory);
            if ((c1 < 0)) {
                return c1;
            }
            else {
                if ((c1 > 0)) {
                    return c1;
                }
                else {
                    int c1_1 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, @this.presettingToolListDirectory, objTemp.presettingToolListDirectory);
                    if ((c1_1 < 0)) {
                        return c1_1;
                    }
                    else {
                        if ((c1_1 > 0)) {
                            return c1_1;
                        }
                        else {
                            int c1_2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, @this.customTitleText, objTemp.customTitleText);
                            if ((c1_2 < 0)) {
                                return c1_2;
                            }
                            else {
                                if ((c1_2 > 0)) {
                                    return c1_2;
                                }
                                else {
                                    int c1_3 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, @this.windowsLoginEnabled, objTemp.windowsLoginEnabled);
                                    if ((c1_3 < 0)) {
                                        return c1_3;
                                    }
                                    else {
                                        if ((c1_3 > 0)) {
                                            return c1_3;
                                        }
                                        else {
                                            // As above, the final field decides once everything
                                            // before it ties; if comp returns 0 for every field,
                                            // the whole comparison is 0.
                                            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, @this.disableDuploVerification, objTemp.disableDuploVerification);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
