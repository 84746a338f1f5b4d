/*
 * Hashes, tests for equality and orders logistics records field by field: site parts, cost
 * centers, role-action accounts, suppliers, purchase orders and shopping-item updates. Option,
 * nullable and list fields go through F# core helpers, and plain strings use ordinal rules. Every
 * hash method starts from zero and folds each field in with the same mix step, so the order of the
 * fields fixes the value. Every comparison checks fields in a fixed priority and returns the first
 * nonzero result, so earlier fields outrank later ones. The WithComparer forms pass the caller's
 * comparer down to nested fields, while the other forms use F# defaults such as GenericComparer.
 */
namespace Comparers
{
    static class ValueComparers
    {
        /// <summary>
        /// Folds fifteen fields into one int, in this order: orderedCount, deliveryDuration,
        /// psUsed, preferredFlag, unitPrice, placeName, availableQuantity, stockLevel,
        /// dispatchSpan, orderQuantity, maxOrder, minOrder, partNumber, siteLabel and siteNumber.
        /// Only psUsed, unitPrice and dispatchSpan are hashed through comp. Strings use their own
        /// GetHashCode, and ints and shorts go in directly. Moving a line changes every hash
        /// produced.
        /// </summary>
        internal static int HashSitePartWithComparer(System.Collections.IEqualityComparer comp, LanriNor.Share.Logistics.SitePart @this, Microsoft.FSharp.Core.Unit unitVar)
        {
            int hash = 0;
            // Each mix step is the constant plus the field's hash plus the old hash shifted left
            // by 6 plus the old hash shifted right by 2. Because hash is still 0 here, an
            // orderedCount of 5 gives -1640531527 + 5 = -1640531522. The right shift on an int
            // keeps the sign bit.
            hash = -1640531527 + ((@this.orderedCount + (hash << 6)) + (hash >> 2));
            int durationSeed = -1640531527;
            string text = @this.deliveryDuration;
            int durationHash;
            // A null deliveryDuration contributes 0 instead of calling GetHashCode on null, which
            // would throw.
            if (text == null)
            {
                durationHash = 0;
            }
            else
            {
                durationHash = text.GetHashCode();
            }
            hash = durationSeed + ((durationHash + (hash << 6)) + (hash >> 2));
            // psUsed is a bool?, so its hash comes from the F# helper with comp rather than from a
            // direct cast.
            hash = -1640531527 + ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<bool?>(comp, @this.psUsed) + (hash << 6)) + (hash >> 2));
            // The bool contributes 1 for true and 0 for false before mixing.
            hash = -1640531527 + (((@this.preferredFlag ? 1 : 0) + (hash << 6)) + (hash >> 2));
            // The double is hashed through comp, so any custom rule comp applies to doubles
            // affects this value.
            hash = -1640531527 + ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, @this.unitPrice) + (hash << 6)) + (hash >> 2));
            int placeSeed = -1640531527;
            text = @this.placeName;
            int placeHash;
            if (text == null)
            {
                // A null placeName contributes 0, the same way as the null deliveryDuration above.
                placeHash = 0;
            }
            else
            {
                placeHash = text.GetHashCode();
            }
            hash = placeSeed + ((placeHash + (hash << 6)) + (hash >> 2));
            int availableSeed = -1640531527;
            short quantity = @this.availableQuantity;
            // The short is spread over both halves of the int: its unsigned low 16 bits are ORed
            // with the value shifted up 16. For 3 this gives 3 | 196608 = 196611. For -1 the low
            // part is 65535 and the high part is -65536, so the result is -1.
            hash = availableSeed + ((((ushort)quantity | (int)quantity << 16) + (hash << 6)) + (hash >> 2));
            int stockSeed = -1640531527;
            quantity = @this.stockLevel;
            hash = stockSeed + ((((ushort)quantity | (int)quantity << 16) + (hash << 6)) + (hash >> 2));
            // dispatchSpan is the second double and is also hashed through comp.
            hash = -1640531527 + ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, @this.dispatchSpan) + (hash << 6)) + (hash >> 2));
            int orderQuantitySeed = -1640531527;
            quantity = @this.orderQuantity;
            hash = orderQuantitySeed + ((((ushort)quantity | (int)quantity << 16) + (hash << 6)) + (hash >> 2));
            int maxOrderSeed = -1640531527;
            quantity = @this.maxOrder;
            hash = maxOrderSeed + ((((ushort)quantity | (int)quantity << 16) + (hash << 6)) + (hash >> 2));
            int minOrderSeed = -1640531527;
            quantity = @this.minOrder;
            hash = minOrderSeed + ((((ushort)quantity | (int)quantity << 16) + (hash << 6)) + (hash >> 2));
            // partNumber is an int and is added unchanged before mixing.
            hash = -1640531527 + ((@this.partNumber + (hash << 6)) + (hash >> 2));
            int labelSeed = -1640531527;
            text = @this.siteLabel;
            int labelHash;
            if (text == null)
            {
                // A null siteLabel contributes 0.
                labelHash = 0;
            }
            else
            {
                labelHash = text.GetHashCode();
            }
            hash = labelSeed + ((labelHash + (hash << 6)) + (hash >> 2));
            // siteNumber is mixed in last, and the running value is the result.
            hash = -1640531527 + ((@this.siteNumber + (hash << 6)) + (hash >> 2));
            return hash;
        }

        /// <summary>
        /// Returns true only when dispatchSpan, stockLevel, availableQuantity, placeName,
        /// unitPrice, preferredFlag, psUsed, deliveryDuration and orderedCount all match. It stops
        /// at the first mismatch. obj is read straight away with no null test, so a null obj throws
        /// instead of returning false.
        /// </summary>
        internal static bool SitePartEqualsWithComparer(LanriNor.Share.Logistics.SitePart @this, LanriNor.Share.Logistics.SitePart obj, System.Collections.IEqualityComparer comp, Microsoft.FSharp.Core.Unit unitVar)
        {
            // The doubles are compared with ==, so NaN never equals NaN on this path, and 0.0
            // equals -0.0.
            if (@this.dispatchSpan == obj.dispatchSpan)
            {
                if (@this.stockLevel == obj.stockLevel)
                {
                    if (@this.availableQuantity == obj.availableQuantity)
                    {
                        // The static string.Equals is ordinal and case-sensitive. Two nulls count
                        // as equal, and null never equals a non-null string.
                        if (string.Equals(@this.placeName, obj.placeName))
                        {
                            if (@this.unitPrice == obj.unitPrice)
                            {
                                if (@this.preferredFlag == obj.preferredFlag)
                                {
                                    // Only the nullable psUsed goes through comp; every other
                                    // field here uses plain operators.
                                    if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<bool?>(comp, @this.psUsed, obj.psUsed))
                                    {
                                        if (string.Equals(@this.deliveryDuration, obj.deliveryDuration))
                                        {
                                            // orderedCount is the last field checked, and its
                                            // result decides the whole method.
                                            return @this.orderedCount == obj.orderedCount;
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
        /// Checks the second half of a site part's fields after SitePartEquals has matched the
        /// identity fields and dispatchSpan. It compares stockLevel, availableQuantity, placeName,
        /// unitPrice, preferredFlag, psUsed, deliveryDuration and orderedCount. It takes no
        /// comparer, and obj must be non-null.
        /// </summary>
        internal static bool SitePartEqualsCore(LanriNor.Share.Logistics.SitePart @this, LanriNor.Share.Logistics.SitePart obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            if (@this.stockLevel == obj.stockLevel)
            {
                if (@this.availableQuantity == obj.availableQuantity)
                {
                    if (string.Equals(@this.placeName, obj.placeName))
                    {
                        double thisPrice = @this.unitPrice;
                        double otherPrice = obj.unitPrice;
                        bool pricesEqual;
                        // Equal values match at once. x != x is true only for NaN, so two NaN
                        // prices count as equal. NaN against 2.5 gives false, and 2.5 against 3.0
                        // falls to the last branch and gives false.
                        if (thisPrice == otherPrice)
                        {
                            pricesEqual = true;
                        }
                        else if (thisPrice != thisPrice)
                        {
                            pricesEqual = !(otherPrice == otherPrice);
                        }
                        else
                        {
                            pricesEqual = false;
                        }
                        if (pricesEqual)
                        {
                            if (@this.preferredFlag == obj.preferredFlag)
                            {
                                // The F# ER equality helper compares the two bool? values without
                                // a caller-supplied comparer.
                                if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<bool?>(@this.psUsed, obj.psUsed))
                                {
                                    if (string.Equals(@this.deliveryDuration, obj.deliveryDuration))
                                    {
                                        // The result rests on orderedCount once all earlier fields
                                        // have matched.
                                        return @this.orderedCount == obj.orderedCount;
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
        /// Returns false for a null obj. Otherwise it compares siteNumber, siteLabel, partNumber,
        /// minOrder, maxOrder, orderQuantity and dispatchSpan, then hands the remaining fields to
        /// SitePartEqualsCore. The cheaper int checks come first so that most mismatches end early.
        /// </summary>
        internal static bool SitePartEquals(LanriNor.Share.Logistics.SitePart @this, LanriNor.Share.Logistics.SitePart obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            if (obj != null)
            {
                if (@this.siteNumber == obj.siteNumber)
                {
                    if (string.Equals(@this.siteLabel, obj.siteLabel))
                    {
                        if (@this.partNumber == obj.partNumber)
                        {
                            if (@this.minOrder == obj.minOrder)
                            {
                                if (@this.maxOrder == obj.maxOrder)
                                {
                                    if (@this.orderQuantity == obj.orderQuantity)
                                    {
                                        double thisSpan = @this.dispatchSpan;
                                        double otherSpan = obj.dispatchSpan;
                                        bool spansEqual;
                                        // Applies the same NaN rule as the price check in
                                        // SitePartEqualsCore: NaN equals NaN, and NaN never equals
                                        // a number.
                                        if (thisSpan == otherSpan)
                                        {
                                            spansEqual = true;
                                        }
                                        else if (thisSpan != thisSpan)
                                        {
                                            spansEqual = !(otherSpan == otherSpan);
                                        }
                                        else
                                        {
                                            spansEqual = false;
                                        }
                                        if (spansEqual)
                                        {
                                            // Passes null for the Unit argument, which
                                            // SitePartEqualsCore never reads.
                                            return SitePartEqualsCore(@this, obj, null);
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
        /// Orders cost centers by costCenterNumber, then accountTypeNumber, then captionText by
        /// ordinal rules, then siteNumber. A null obj returns 1, so a non-null receiver sorts after
        /// null. The receiver itself is not checked for null.
        /// </summary>
        internal static int CompareCostCenters(LanriNor.Share.Logistics.CostCenter @this, LanriNor.Share.Logistics.CostCenter obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            if (obj != null)
            {
                int numberOrder;
                int thisNumber = @this.costCenterNumber;
                int otherNumber = obj.costCenterNumber;
                // The difference of two booleans gives -1, 0 or 1 without subtracting the ints.
                // Plain subtraction would overflow for int.MinValue against 1, while this form
                // gives -1.
                numberOrder = ((thisNumber > otherNumber) ? 1 : 0) - ((thisNumber < otherNumber) ? 1 : 0);
                if (numberOrder < 0)
                {
                    return numberOrder;
                }
                if (numberOrder > 0)
                {
                    return numberOrder;
                }
                int thisType = @this.accountTypeNumber;
                int otherType = obj.accountTypeNumber;
                // The same sign form ranks accountTypeNumber, which is reached only when the
                // numbers tie.
                int typeOrder = ((thisType > otherType) ? 1 : 0) - ((thisType < otherType) ? 1 : 0);
                if (typeOrder < 0)
                {
                    return typeOrder;
                }
                if (typeOrder > 0)
                {
                    return typeOrder;
                }
                // CompareOrdinal ranks null before any string and compares UTF-16 code units. Its
                // magnitude is not limited to 1, so callers should test only the sign.
                int captionOrder = string.CompareOrdinal(@this.captionText, obj.captionText);
                if (captionOrder < 0)
                {
                    return captionOrder;
                }
                if (captionOrder > 0)
                {
                    return captionOrder;
                }
                int thisSite = @this.siteNumber;
                int otherSite = obj.siteNumber;
                // siteNumber is the last tie-breaker, so two centers compare as 0 only when all
                // four fields match.
                return ((thisSite > otherSite) ? 1 : 0) - ((thisSite < otherSite) ? 1 : 0);
            }
            // Reached only when obj is null.
            return 1;
        }

        /// <summary>
        /// obj is cast to CostCenter only to test it for null, and every field is read from
        /// objTemp. A non-null obj of another type throws InvalidCastException at the cast. The
        /// field order is the same as in CompareCostCenters.
        /// </summary>
        internal static int CompareCostCentersBoxed(LanriNor.Share.Logistics.CostCenter @this, object obj, LanriNor.Share.Logistics.CostCenter objTemp, Microsoft.FSharp.Core.Unit unitVar)
        {
            if ((LanriNor.Share.Logistics.CostCenter)obj != null)
            {
                int numberOrder;
                int thisNumber = @this.costCenterNumber;
                int otherNumber = objTemp.costCenterNumber;
                numberOrder = ((thisNumber > otherNumber) ? 1 : 0) - ((thisNumber < otherNumber) ? 1 : 0);
                if (numberOrder < 0)
                {
                    return numberOrder;
                }
                if (numberOrder > 0)
                {
                    return numberOrder;
                }
                int thisType = @this.accountTypeNumber;
                int otherType = objTemp.accountTypeNumber;
                int typeOrder = ((thisType > otherType) ? 1 : 0) - ((thisType < otherType) ? 1 : 0);
                if (typeOrder < 0)
                {
                    return typeOrder;
                }
                if (typeOrder > 0)
                {
                    return typeOrder;
                }
                int captionOrder = string.CompareOrdinal(@this.captionText, objTemp.captionText);
                if (captionOrder < 0)
                {
                    return captionOrder;
                }
                if (captionOrder > 0)
                {
                    return captionOrder;
                }
                int thisSite = @this.siteNumber;
                int otherSite = objTemp.siteNumber;
                return ((thisSite > otherSite) ? 1 : 0) - ((thisSite < otherSite) ? 1 : 0);
            }
            // Reached only when obj is null, so a non-null receiver sorts after it.
            return 1;
        }

        /// <summary>
        /// Returns n unchanged when it is positive. A zero or negative n is ignored, and the fields
        /// decide: UserRoleKey, then AccountToNumber, then AccountFromNumber, then
        /// RoleActionCaption by ordinal rules. obj is not checked for null.
        /// </summary>
        internal static int CompareRoleActionAccounts(LanriNor.Share.Logistics.RoleActionAccountCuo @this, LanriNor.Share.Logistics.RoleActionAccountCuo obj, int n, Microsoft.FSharp.Core.Unit unitVar)
        {
            if (n > 0)
            {
                return n;
            }
            int roleOrder;
            int thisRole = @this.UserRoleKey;
            int otherRole = obj.UserRoleKey;
            // The sign form from CompareCostCenters gives -1, 0 or 1 with no risk of overflow.
            roleOrder = ((thisRole > otherRole) ? 1 : 0) - ((thisRole < otherRole) ? 1 : 0);
            if (roleOrder < 0)
            {
                return roleOrder;
            }
            if (roleOrder > 0)
            {
                return roleOrder;
            }
            // AccountToNumber is ranked before AccountFromNumber, so two rows with the same role
            // order first by their target account.
            int thisTo = @this.AccountToNumber;
            int otherTo = obj.AccountToNumber;
            int toOrder = ((thisTo > otherTo) ? 1 : 0) - ((thisTo < otherTo) ? 1 : 0);
            if (toOrder < 0)
            {
                return toOrder;
            }
            if (toOrder > 0)
            {
                return toOrder;
            }
            int thisFrom = @this.AccountFromNumber;
            int otherFrom = obj.AccountFromNumber;
            int fromOrder = ((thisFrom > otherFrom) ? 1 : 0) - ((thisFrom < otherFrom) ? 1 : 0);
            if (fromOrder < 0)
            {
                return fromOrder;
            }
            if (fromOrder > 0)
            {
                return fromOrder;
            }
            // The caption is the final tie-breaker, and its raw ordinal result is returned, so it
            // may be larger than 1 in magnitude.
            return string.CompareOrdinal(@this.RoleActionCaption, obj.RoleActionCaption);
        }

        /// <summary>
        /// Has the same body as CompareRoleActionAccounts but reads the other side from objTemp,
        /// with the same handling of n and the same field order.
        /// </summary>
        internal static int CompareRoleActionAccountsBoxed(LanriNor.Share.Logistics.RoleActionAccountCuo @this, LanriNor.Share.Logistics.RoleActionAccountCuo objTemp, int n, Microsoft.FSharp.Core.Unit unitVar)
        {
            if (n > 0)
            {
                return n;
            }
            int roleOrder;
            int thisRole = @this.UserRoleKey;
            int otherRole = objTemp.UserRoleKey;
            roleOrder = ((thisRole > otherRole) ? 1 : 0) - ((thisRole < otherRole) ? 1 : 0);
            if (roleOrder < 0)
            {
                return roleOrder;
            }
            if (roleOrder > 0)
            {
                return roleOrder;
            }
            int thisTo = @this.AccountToNumber;
            int otherTo = objTemp.AccountToNumber;
            int toOrder = ((thisTo > otherTo) ? 1 : 0) - ((thisTo < otherTo) ? 1 : 0);
            if (toOrder < 0)
            {
                return toOrder;
            }
            if (toOrder > 0)
            {
                return toOrder;
            }
            int thisFrom = @this.AccountFromNumber;
            int otherFrom = objTemp.AccountFromNumber;
            int fromOrder = ((thisFrom > otherFrom) ? 1 : 0) - ((thisFrom < otherFrom) ? 1 : 0);
            if (fromOrder < 0)
            {
                return fromOrder;
            }
            if (fromOrder > 0)
            {
                return fromOrder;
            }
            return string.CompareOrdinal(@this.RoleActionCaption, objTemp.RoleActionCaption);
        }

        /// <summary>
        /// Orders suppliers by tel, fax, email, text and remark, each an optional string compared
        /// through GenericComparer, and returns the first nonzero result. F# generic comparison
        /// ranks None before any Some. The ordering reads only these five fields, so nr, caption
        /// and address play no part in it.
        /// </summary>
        internal static int CompareSuppliers(LanriNor.Share.Logistics.SupplierCuo @this, LanriNor.Share.Logistics.SupplierCuo obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            int telOrder = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.tel, obj.tel);
            if (telOrder < 0)
            {
                return telOrder;
            }
            if (telOrder > 0)
            {
                return telOrder;
            }
            // Reached only when both tel values compare as equal.
            int faxOrder = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.fax, obj.fax);
            if (faxOrder < 0)
            {
                return faxOrder;
            }
            if (faxOrder > 0)
            {
                return faxOrder;
            }
            int emailOrder = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.email, obj.email);
            if (emailOrder < 0)
            {
                return emailOrder;
            }
            if (emailOrder > 0)
            {
                return emailOrder;
            }
            int textOrder = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.text, obj.text);
            if (textOrder < 0)
            {
                return textOrder;
            }
            if (textOrder > 0)
            {
                return textOrder;
            }
            // remark is the last field, so its result is returned as it is.
            return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.remark, obj.remark);
        }

        /// <summary>
        /// Uses the same five-field order as CompareSuppliers, but each option goes through comp. A
        /// custom comparer can therefore change how the strings inside the options rank.
        /// </summary>
        internal static int CompareSuppliersWithComparer(System.Collections.IComparer comp, LanriNor.Share.Logistics.SupplierCuo @this, LanriNor.Share.Logistics.SupplierCuo objTemp, Microsoft.FSharp.Core.Unit unitVar)
        {
            int telOrder = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.tel, objTemp.tel);
            if (telOrder < 0)
            {
                return telOrder;
            }
            if (telOrder > 0)
            {
                return telOrder;
            }
            int faxOrder = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.fax, objTemp.fax);
            if (faxOrder < 0)
            {
                return faxOrder;
            }
            if (faxOrder > 0)
            {
                return faxOrder;
            }
            int emailOrder = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.email, objTemp.email);
            if (emailOrder < 0)
            {
                return emailOrder;
            }
            if (emailOrder > 0)
            {
                return emailOrder;
            }
            int textOrder = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.text, objTemp.text);
            if (textOrder < 0)
            {
                return textOrder;
            }
            if (textOrder > 0)
            {
                return textOrder;
            }
            return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.remark, objTemp.remark);
        }

        /// <summary>
        /// Folds in remark, text, email, fax, tel and address through comp, then caption by its own
        /// GetHashCode, then nr, using the mix step from HashSitePartWithComparer. This runs in the
        /// reverse of the order that SupplierEqualsWithComparer checks, which changes nothing about
        /// which suppliers are equal.
        /// </summary>
        internal static int HashSupplierWithComparer(System.Collections.IEqualityComparer comp, LanriNor.Share.Logistics.SupplierCuo @this, Microsoft.FSharp.Core.Unit unitVar)
        {
            int hash = 0;
            hash = -1640531527 + ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.remark) + (hash << 6)) + (hash >> 2));
            hash = -1640531527 + ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.text) + (hash << 6)) + (hash >> 2));
            hash = -1640531527 + ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.email) + (hash << 6)) + (hash >> 2));
            hash = -1640531527 + ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.fax) + (hash << 6)) + (hash >> 2));
            hash = -1640531527 + ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.tel) + (hash << 6)) + (hash >> 2));
            hash = -1640531527 + ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.address) + (hash << 6)) + (hash >> 2));
            int captionSeed = -1640531527;
            string caption = @this.caption;
            int captionHash;
            // A null caption contributes 0 rather than throwing.
            if (caption == null)
            {
                captionHash = 0;
            }
            else
            {
                captionHash = caption.GetHashCode();
            }
            hash = captionSeed + ((captionHash + (hash << 6)) + (hash >> 2));
            // nr is an int and is mixed in unchanged as the last field.
            hash = -1640531527 + ((@this.nr + (hash << 6)) + (hash >> 2));
            return hash;
        }

        /// <summary>
        /// Returns false for a null obj. Otherwise it requires nr, caption, address, tel, fax,
        /// email, text and remark all to match, and it stops at the first difference. The option
        /// fields are compared through comp, and caption uses ordinal string equality.
        /// </summary>
        internal static bool SupplierEqualsWithComparer(LanriNor.Share.Logistics.SupplierCuo @this, LanriNor.Share.Logistics.SupplierCuo obj, System.Collections.IEqualityComparer comp, Microsoft.FSharp.Core.Unit unitVar)
        {
            if (obj != null)
            {
                if (@this.nr == obj.nr)
                {
                    if (string.Equals(@this.caption, obj.caption))
                    {
                        if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.address, obj.address))
                        {
                            if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.tel, obj.tel))
                            {
                                if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.fax, obj.fax))
                                {
                                    if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.email, obj.email))
                                    {
                                        if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.text, obj.text))
                                        {
                                            // remark is checked last, and its result decides the
                                            // method.
                                            return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.remark, obj.remark);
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
        /// Orders purchase orders by the optional addressNumber, then the optional text, then the
        /// optional dateStart and dateEnd, all through GenericComparer, and finally by the int
        /// state. number, caption and subject are not part of the ordering.
        /// </summary>
        internal static int ComparePurchaseOrders(LanriNor.Share.Logistics.PurchaseOrder @this, LanriNor.Share.Logistics.PurchaseOrder obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            int addressOrder = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.addressNumber, obj.addressNumber);
            if (addressOrder < 0)
            {
                return addressOrder;
            }
            if (addressOrder > 0)
            {
                return addressOrder;
            }
            int textOrder = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.text, obj.text);
            if (textOrder < 0)
            {
                return textOrder;
            }
            if (textOrder > 0)
            {
                return textOrder;
            }
            // The dates are compared inside their options, so a missing start date ranks by the
            // option rule before any value is looked at.
            int startOrder = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<System.DateTime>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.dateStart, obj.dateStart);
            if (startOrder < 0)
            {
                return startOrder;
            }
            if (startOrder > 0)
            {
                return startOrder;
            }
            int endOrder = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<System.DateTime>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.dateEnd, obj.dateEnd);
            if (endOrder < 0)
            {
                return endOrder;
            }
            if (endOrder > 0)
            {
                return endOrder;
            }
            // state uses the sign form, so the result is -1, 0 or 1 with no overflow.
            int thisState = @this.state;
            int otherState = obj.state;
            return ((thisState > otherState) ? 1 : 0) - ((thisState < otherState) ? 1 : 0);
        }

        /// <summary>
        /// Uses the same field order as ComparePurchaseOrders, but each optional field goes through
        /// comp.
        /// </summary>
        internal static int ComparePurchaseOrdersWithComparer(System.Collections.IComparer comp, LanriNor.Share.Logistics.PurchaseOrder @this, LanriNor.Share.Logistics.PurchaseOrder objTemp, Microsoft.FSharp.Core.Unit unitVar)
        {
            int addressOrder = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(comp, @this.addressNumber, objTemp.addressNumber);
            if (addressOrder < 0)
            {
                return addressOrder;
            }
            if (addressOrder > 0)
            {
                return addressOrder;
            }
            int textOrder = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.text, objTemp.text);
            if (textOrder < 0)
            {
                return textOrder;
            }
            if (textOrder > 0)
            {
                return textOrder;
            }
            int startOrder = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<System.DateTime>>(comp, @this.dateStart, objTemp.dateStart);
            if (startOrder < 0)
            {
                return startOrder;
            }
            if (startOrder > 0)
            {
                return startOrder;
            }
            int endOrder = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<System.DateTime>>(comp, @this.dateEnd, objTemp.dateEnd);
            if (endOrder < 0)
            {
                return endOrder;
            }
            if (endOrder > 0)
            {
                return endOrder;
            }
            int thisState = @this.state;
            int otherState = objTemp.state;
            return ((thisState > otherState) ? 1 : 0) - ((thisState < otherState) ? 1 : 0);
        }

        /// <summary>
        /// Folds in state, dateEnd, dateStart, text, addressNumber and subject, then caption by
        /// GetHashCode, then number. comp hashes every optional field, and ints enter unchanged.
        /// </summary>
        internal static int HashPurchaseOrderWithComparer(System.Collections.IEqualityComparer comp, LanriNor.Share.Logistics.PurchaseOrder @this, Microsoft.FSharp.Core.Unit unitVar)
        {
            int hash = 0;
            hash = -1640531527 + ((@this.state + (hash << 6)) + (hash >> 2));
            hash = -1640531527 + ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<System.DateTime>>(comp, @this.dateEnd) + (hash << 6)) + (hash >> 2));
            hash = -1640531527 + ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<System.DateTime>>(comp, @this.dateStart) + (hash << 6)) + (hash >> 2));
            hash = -1640531527 + ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.text) + (hash << 6)) + (hash >> 2));
            hash = -1640531527 + ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(comp, @this.addressNumber) + (hash << 6)) + (hash >> 2));
            hash = -1640531527 + ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.subject) + (hash << 6)) + (hash >> 2));
            int captionSeed = -1640531527;
            string caption = @this.caption;
            int captionHash;
            // A null caption contributes 0, like the other string fields in this class.
            if (caption == null)
            {
                captionHash = 0;
            }
            else
            {
                captionHash = caption.GetHashCode();
            }
            hash = captionSeed + ((captionHash + (hash << 6)) + (hash >> 2));
            hash = -1640531527 + ((@this.number + (hash << 6)) + (hash >> 2));
            return hash;
        }

        /// <summary>
        /// Returns false for a null obj. Otherwise it checks number, caption, subject,
        /// addressNumber, text, dateStart, dateEnd and state in that order, and it stops at the
        /// first mismatch.
        /// </summary>
        internal static bool PurchaseOrderEqualsWithComparer(LanriNor.Share.Logistics.PurchaseOrder @this, LanriNor.Share.Logistics.PurchaseOrder obj, System.Collections.IEqualityComparer comp, Microsoft.FSharp.Core.Unit unitVar)
        {
            if (obj != null)
            {
                if (@this.number == obj.number)
                {
                    if (string.Equals(@this.caption, obj.caption))
                    {
                        if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.subject, obj.subject))
                        {
                            if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(comp, @this.addressNumber, obj.addressNumber))
                            {
                                if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.text, obj.text))
                                {
                                    if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<System.DateTime>>(comp, @this.dateStart, obj.dateStart))
                                    {
                                        if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<System.DateTime>>(comp, @this.dateEnd, obj.dateEnd))
                                        {
                                            // state is the last field, so equality needs all eight
                                            // fields to match.
                                            return @this.state == obj.state;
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
        /// Orders by caption and subject using ordinal string rules, then the optional text through
        /// GenericComparer, then the int addressNumber, then the actionNumbers lists. obj is not
        /// checked for null.
        /// </summary>
        internal static int ComparePurchaseOrderCuos(LanriNor.Share.Logistics.PurchaseOrderCuo @this, LanriNor.Share.Logistics.PurchaseOrderCuo obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            int order;
            // The comparer is fetched once here and used for the list comparison at the end.
            System.Collections.IComparer genericComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
            order = string.CompareOrdinal(@this.caption, obj.caption);
            if (order < 0)
            {
                return order;
            }
            if (order > 0)
            {
                return order;
            }
            int subjectOrder = string.CompareOrdinal(@this.subject, obj.subject);
            if (subjectOrder < 0)
            {
                return subjectOrder;
            }
            if (subjectOrder > 0)
            {
                return subjectOrder;
            }
            // text is an option here, while caption and subject are plain strings that use
            // CompareOrdinal.
            int textOrder = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.text, obj.text);
            if (textOrder < 0)
            {
                return textOrder;
            }
            if (textOrder > 0)
            {
                return textOrder;
            }
            int thisAddress = @this.addressNumber;
            int otherAddress = obj.addressNumber;
            int greater = (thisAddress > otherAddress) ? 1 : 0;
            // The sign form gives -1, 0 or 1 for addressNumber without risk of overflow.
            order = greater - ((thisAddress < otherAddress) ? 1 : 0);
            if (order < 0)
            {
                return order;
            }
            if (order > 0)
            {
                return order;
            }
            Microsoft.FSharp.Collections.FSharpList<int> actions = @this.actionNumbers;
            Microsoft.FSharp.Collections.FSharpList<int> other = obj.actionNumbers;
            // The two int lists are compared element by element with the captured comparer. This
            // comparison is reached only when every earlier field ties.
            return actions.CompareTo(other, genericComparer);
        }

        /// <summary>
        /// Uses the same field order as ComparePurchaseOrderCuos. comp is applied only to the
        /// optional text and to the action lists; caption and subject stay ordinal.
        /// </summary>
        internal static int ComparePurchaseOrderCuosWithComparer(System.Collections.IComparer comp, LanriNor.Share.Logistics.PurchaseOrderCuo @this, LanriNor.Share.Logistics.PurchaseOrderCuo objTemp, Microsoft.FSharp.Core.Unit unitVar)
        {
            int order = string.CompareOrdinal(@this.caption, objTemp.caption);
            if (order < 0)
            {
                return order;
            }
            if (order > 0)
            {
                return order;
            }
            int subjectOrder = string.CompareOrdinal(@this.subject, objTemp.subject);
            if (subjectOrder < 0)
            {
                return subjectOrder;
            }
            if (subjectOrder > 0)
            {
                return subjectOrder;
            }
            int textOrder = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.text, objTemp.text);
            if (textOrder < 0)
            {
                return textOrder;
            }
            if (textOrder > 0)
            {
                return textOrder;
            }
            int thisAddress = @this.addressNumber;
            int otherAddress = objTemp.addressNumber;
            int greater = (thisAddress > otherAddress) ? 1 : 0;
            order = greater - ((thisAddress < otherAddress) ? 1 : 0);
            if (order < 0)
            {
                return order;
            }
            if (order > 0)
            {
                return order;
            }
            Microsoft.FSharp.Collections.FSharpList<int> actions = @this.actionNumbers;
            Microsoft.FSharp.Collections.FSharpList<int> other = objTemp.actionNumbers;
            // comp is passed down to the list, so each action number is ranked with it.
            return actions.CompareTo(other, comp);
        }

        /// <summary>
        /// Orders updates by itemNr, then quantity, then unitPrice, then label by ordinal rules.
        /// The comparer is fetched up front but is used only when a price is NaN.
        /// </summary>
        internal static int CompareShoppingItemsUpdates(LanriNor.Share.Logistics.UpdateShoppingItemsDto @this, LanriNor.Share.Logistics.UpdateShoppingItemsDto obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            int itemOrder;
            System.Collections.IComparer genericComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
            int thisItem = @this.itemNr;
            int otherItem = obj.itemNr;
            itemOrder = ((thisItem > otherItem) ? 1 : 0) - ((thisItem < otherItem) ? 1 : 0);
            if (itemOrder < 0)
            {
                return itemOrder;
            }
            if (itemOrder > 0)
            {
                return itemOrder;
            }
            int thisQuantity = @this.quantity;
            int otherQuantity = obj.quantity;
            int quantityOrder = ((thisQuantity > otherQuantity) ? 1 : 0) - ((thisQuantity < otherQuantity) ? 1 : 0);
            if (quantityOrder < 0)
            {
                return quantityOrder;
            }
            if (quantityOrder > 0)
            {
                return quantityOrder;
            }
            double thisPrice = @this.unitPrice;
            double otherPrice = obj.unitPrice;
            int priceOrder;
            // The <, > and == tests cover every pair of non-NaN doubles. The last branch runs only
            // when at least one price is NaN, and it leaves that pair to the generic comparer.
            if (thisPrice < otherPrice)
            {
                priceOrder = -1;
            }
            else if (thisPrice > otherPrice)
            {
                priceOrder = 1;
            }
            else if (thisPrice == otherPrice)
            {
                priceOrder = 0;
            }
            else
            {
                priceOrder = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(genericComparer, thisPrice, otherPrice);
            }
            if (priceOrder < 0)
            {
                return priceOrder;
            }
            if (priceOrder > 0)
            {
                return priceOrder;
            }
            // label breaks the final tie, and the raw ordinal result is returned.
            return string.CompareOrdinal(@this.label, obj.label);
        }

        /// <summary>
        /// Uses the same field order as CompareShoppingItemsUpdates, but comp ranks a price pair
        /// only when one of the prices is NaN.
        /// </summary>
        internal static int CompareShoppingItemsUpdatesWithComparer(System.Collections.IComparer comp, LanriNor.Share.Logistics.UpdateShoppingItemsDto @this, LanriNor.Share.Logistics.UpdateShoppingItemsDto objTemp, Microsoft.FSharp.Core.Unit unitVar)
        {
            int itemOrder;
            int thisItem = @this.itemNr;
            int otherItem = objTemp.itemNr;
            itemOrder = ((thisItem > otherItem) ? 1 : 0) - ((thisItem < otherItem) ? 1 : 0);
            if (itemOrder < 0)
            {
                return itemOrder;
            }
            if (itemOrder > 0)
            {
                return itemOrder;
            }
            int thisQuantity = @this.quantity;
            int otherQuantity = objTemp.quantity;
            int quantityOrder = ((thisQuantity > otherQuantity) ? 1 : 0) - ((thisQuantity < otherQuantity) ? 1 : 0);
            if (quantityOrder < 0)
            {
                return quantityOrder;
            }
            if (quantityOrder > 0)
            {
                return quantityOrder;
            }
            double thisPrice = @this.unitPrice;
            double otherPrice = objTemp.unitPrice;
            // For example, 1.5 against 2.0 gives -1 through the first test. NaN against 2.0 fails
            // all three tests and goes to comp.
            int priceOrder;
            if (thisPrice < otherPrice)
            {
                priceOrder = -1;
            }
            else if (thisPrice > otherPrice)
            {
                priceOrder = 1;
            }
            else if (thisPrice == otherPrice)
            {
                priceOrder = 0;
            }
            else
            {
                priceOrder = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, thisPrice, otherPrice);
            }
            if (priceOrder < 0)
            {
                return priceOrder;
            }
            if (priceOrder > 0)
            {
                return priceOrder;
            }
            // label by ordinal rules is the last tie-breaker, as in the form without a comparer.
            return string.CompareOrdinal(@this.label, objTemp.label);
        }
    }
}
