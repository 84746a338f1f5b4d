/*
 * Holds an immutable triple of a location value, an optional counted place and an optional int
 * pair, and gives it F# structural equality, hashing, ordering and printing. Ordering compares
 * location, then place, then toolDuplo, and stops at the first difference. Equality checks the
 * same three fields. The overloads that take a comparer serve IStructuralEquatable and
 * IStructuralComparable callers, while the plain overloads use F# generic comparison.
 */
namespace LanriNor.Client.Process.ToolDuplo;

using System;
using System.Collections;
using Microsoft.FSharp.Core;

[Serializable]
public sealed class LocationPlaceDuploBrief : IEquatable<LocationPlaceDuploBrief>, IStructuralEquatable, IComparable<LocationPlaceDuploBrief>, IComparable, IStructuralComparable {
    internal LocationValue<int> location;
    internal FSharpOption<CountedItem<int>> place;
    internal FSharpOption<DuploPair<int, int>> toolDuplo;

    public LocationValue<int> Location => location;

    public FSharpOption<CountedItem<int>> Place => place;

    public FSharpOption<DuploPair<int, int>> ToolDuplo => toolDuplo;

    /// <summary>
    /// Uses F# %+A structured printing, which reads members by reflection; the DynamicDependency on
    /// the constructor keeps those members when the app is trimmed.
    /// </summary>
    public override string ToString() =>
        ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LocationPlaceDuploBrief, string>>(
            new PrintfFormat<FSharpFunc<LocationPlaceDuploBrief, string>, Unit, string, string, LocationPlaceDuploBrief>("%+A")).Invoke(this);

    /// <summary>
    /// Orders field by field: two briefs with equal locations but places Some 1 and Some 2 get a
    /// negative result from the place step, and toolDuplo is never compared. A null argument sorts
    /// before any instance.
    /// </summary>
    public int CompareTo(LocationPlaceDuploBrief obj) {
        if (this is null) {
            return obj is null ? 0 : -1;
        } else if (obj is null) {
            return 1;
        } else {
            int comp = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.location, obj.location);

            if (comp < 0) {
                return comp;
            } else if (comp > 0) {
                return comp;
            } else {
                int result_1 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.place, obj.place);

                if (result_1 < 0) {
                    return result_1;
                } else if (result_1 > 0) {
                    return result_1;
                } else {
                    return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.toolDuplo, obj.toolDuplo);
                }
            }
        }
    }

    /// <summary>
    /// Casts and delegates, so an argument of another type throws InvalidCastException, while null
    /// casts to null and sorts first.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((LocationPlaceDuploBrief)obj);
    /// <summary>
    /// Uses the same field order as the typed CompareTo, but each field comparison goes through the
    /// caller's comparer.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) {
        var obj_1            = ((LocationPlaceDuploBrief)obj);
        LocationPlaceDuploBrief section_brief = this;

        if ((section_brief != null)) {
            if ((((LocationPlaceDuploBrief)obj) != null)) {
                int result;

                var obj_2     = section_brief.location;
                var obj_3     = obj_1.location;
                result        = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, obj_2, obj_3);

                if (result    < 0) { return result; }
                else if (result > 0) { return result; }
                else {
                    int result_1;
                    result_1 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, section_brief.place, obj_1.place);

                    if (result_1    < 0) { return result_1; }
                    else if (result_1 > 0) { return result_1; }
                    else { return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, section_brief.toolDuplo, obj_1.toolDuplo); }
                }
            } else { return 1; }
        } else if ((((LocationPlaceDuploBrief)obj) != null)) { return -1; } else { return 0; }
    }

    /// <summary>
    /// Combines the field hashes from toolDuplo to location, mixing the running value into each
    /// step, so the result depends on field order.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
        if (this is null) {
            return 0;
        }

        int hash = 0;
        // From a starting hash of 0 the shift terms vanish, so a toolDuplo hash of 10 leaves hash
        // at -1640531517.
        hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this.toolDuplo) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this.place) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this.location) + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    /// <summary>
    /// Equality for IStructuralEquatable uses the caller's comparer, and &amp;&amp; stops at the
    /// first unequal field.
    /// </summary>
    public bool Equals(LocationPlaceDuploBrief obj, IEqualityComparer comp) =>
        this switch {
            null => obj is null,
            _ => obj switch {
                null => false,
                _ => Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, location, obj.location)
                    && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, place, obj.place)
                    && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, toolDuplo, obj.toolDuplo)
            }
        };

    public bool Equals(object obj, IEqualityComparer comp) =>
        obj switch {
            LocationPlaceDuploBrief objBrief => Equals(objBrief, comp),
            _ => false
        };

    /// <summary>
    /// Uses F# equivalence-relation equality; this is the overload that IEquatable callers and the
    /// object override reach.
    /// </summary>
    public bool Equals(LocationPlaceDuploBrief obj) =>
        this switch {
            null => obj is null,
            _ => obj switch {
                null => false,
                _ => Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(location, obj.location)
                    && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(place, obj.place)
                    && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(toolDuplo, obj.toolDuplo)
            }
        };

    public override bool Equals(object obj) => obj is LocationPlaceDuploBrief objBrief && Equals(objBrief);

    /// <summary>
    /// Keeps public and non-public fields and properties of this type when the app is trimmed, so
    /// reflection-based printing still finds them.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DynamicDependency(
        System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
        | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
        | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
        | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
        typeof(LocationPlaceDuploBrief))]
    public LocationPlaceDuploBrief(LocationValue<int> location, FSharpOption<CountedItem<int>> place, FSharpOption<DuploPair<int, int>> toolDuplo) {
        this.location   = location;
        this.place      = place;
        this.toolDuplo  = toolDuplo;
    }
}
