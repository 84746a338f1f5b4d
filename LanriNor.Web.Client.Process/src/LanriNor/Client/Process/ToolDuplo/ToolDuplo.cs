/*
 * Models a tool duplo row with an id, an optional tool number, a duplo number, an optional tool
 * life, two text fields and a navigation to a ToolBrief. Equality covers all seven of these,
 * including the navigation, and hashing is handed to HashCombiners.HashToolDuplo. Two static lists
 * build view field names from this class's property names and from dotted paths into the ToolBrief
 * navigation.
 */
namespace LanriNor.Client.Process.ToolDuplo;

using System;
using System.Collections;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Collections;
using LanriNor.Share.Tool;
using ToolDuploColumns;

[Serializable]
public sealed class ToolDuplo : IEquatable<ToolDuplo>, IStructuralEquatable {
    internal int id;
    internal int? toolNr;
    internal int duploNr;
    internal double? toolLife;
    internal string how;
    internal string uniqueText;
    internal ToolBrief toolNrNavigation;

    public int Id => id;

    public int? ToolNr => toolNr;

    public int DuploNr => duploNr;

    public double? ToolLife => toolLife;

    public string How => how;

    public string UniqueText => uniqueText;

    public ToolBrief ToolNrNavigation => toolNrNavigation;

    public override string ToString() =>
        ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ToolDuplo, string>>(
            new PrintfFormat<FSharpFunc<ToolDuplo, string>, Unit, string, string, ToolDuplo>("%+A")).Invoke(this);

    /// <summary>
    /// Returns 0 for a null this, mirroring the null branch in Equals; otherwise the shared
    /// combiner computes the hash.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) =>
        this switch {
            null => 0,
            _ => HashCombiners.HashToolDuplo(comp, this, null)
        };

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Compares the scalar fields first and the navigation last. Static string.Equals is ordinal
    /// and treats two null strings as equal. The (object) cast selects the ToolBrief Equals
    /// overload that takes a comparer.
    /// </summary>
    public bool Equals(ToolDuplo obj, IEqualityComparer comp) =>
        this switch {
            null => obj is null,
            _ => obj switch {
                null => false,
                _ => Id == obj.Id
                    && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int?>(comp, ToolNr, obj.ToolNr)
                    && DuploNr == obj.DuploNr
                    && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<double?>(comp, ToolLife, obj.ToolLife)
                    && string.Equals(How, obj.How)
                    && string.Equals(UniqueText, obj.UniqueText)
                    && ToolNrNavigation.Equals((object)obj.ToolNrNavigation, comp)
            }
        };

    public bool Equals(object obj, IEqualityComparer comp) =>
        obj switch {
            ToolDuplo duploObj => Equals(duploObj, comp),
            _ => false
        };

    [System.Diagnostics.CodeAnalysis.DynamicDependency(
        System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
        | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
        | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
        | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
        typeof(ToolDuplo))]
    public ToolDuplo(int id, int? toolNr, int duploNr, double? toolLife, string how, string uniqueText, ToolBrief toolNrNavigation) {
        this.id = id;
        this.toolNr = toolNr;
        this.duploNr = duploNr;
        this.toolLife = toolLife;
        this.how = how;
        this.uniqueText = uniqueText;
        this.toolNrNavigation = toolNrNavigation;
    }

    /// <summary>
    /// Builds a new instance on every read: zero numbers, null optionals, empty strings and the
    /// ToolBrief default as the navigation.
    /// </summary>
    public static ToolDuplo DefaultValue => new ToolDuplo(0, default, 0, default, String.Empty, String.Empty, ToolBrief.DefaultValue);

    /// Propiedades que siempre deben incluirse en las vistas al usuario
    public static FSharpList<string> RequiredFields {
        get {
            // ListCollector is a mutable struct, so it is kept in a local and each Add changes it
            // in place.
            ListCollector<string> fieldLst = new ListCollector<string>();

            // Campos de la tabla principal
            fieldLst.Add(nameof(ToolDuplo.Id));
            fieldLst.Add(nameof(ToolDuplo.DuploNr));
            // Campos del maestro, a través de navigation
            var toolNavigation = $"{nameof(ToolDuplo.ToolNrNavigation)}.";
            // Gives ToolNrNavigation.Nr and ToolNrNavigation.Mdate, so the full list is Id,
            // DuploNr, ToolNrNavigation.Nr, ToolNrNavigation.Mdate in that order.
            var navigationFields = new[] { "Nr", "Mdate" }.Select(i => toolNavigation + i);

            return fieldLst.AddManyAndClose(navigationFields);
        }
    }

    /// Propiedades que PUEDEN ocultarse al usuario
    /// <remarks>
    /// ToolLife no tiene sentido ocultarlo
    /// </remarks>
    public static FSharpList<string> HiddenFields {
        get {
            ListCollector<string> fieldLst = new ListCollector<string>();

            // Campos de la tabla principal
            fieldLst.Add(nameof(ToolDuplo.Id));

            // Rebuilt on each read from ToolBrief.HiddenFields; for example, a hidden Nr there
            // becomes ToolNrNavigation.Nr here.
            var toolHiddenFields = ToolBrief.HiddenFields.Select(i => $"{nameof(ToolDuplo.ToolNrNavigation)}.{i}");

            // Except yields distinct elements, so a field listed twice in ToolBrief.HiddenFields
            // appears only once.
            var toolDuploHiddenFields = toolHiddenFields.Except(new[] { nameof(ToolDuplo.ToolLife) });

            return fieldLst.AddManyAndClose(toolDuploHiddenFields);
        }
    }
    /// <summary>
    /// Equivalence-relation comparison of the nullable fields makes a NaN ToolLife equal to another
    /// NaN, and two nulls in the same field count as equal.
    /// </summary>
    public bool Equals(ToolDuplo obj) =>
        this switch {
            null => obj is null,
            _ => obj switch {
                null => false,
                _ => Id == obj.Id
                    && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int?>(ToolNr, obj.ToolNr)
                    && DuploNr == obj.DuploNr
                    && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<double?>(ToolLife, obj.ToolLife)
                    && string.Equals(How, obj.How)
                    && string.Equals(UniqueText, obj.UniqueText)
                    && ToolNrNavigation.Equals(obj.ToolNrNavigation)
            }
        };

    /// <summary>
    /// A null or non-ToolDuplo argument is unequal; any other argument goes to the typed Equals.
    /// </summary>
    public override bool Equals(object obj) => obj is ToolDuplo duploObj && Equals(duploObj);
}
