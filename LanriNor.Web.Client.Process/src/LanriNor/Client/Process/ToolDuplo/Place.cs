/*
 * Holds a place of a location as a mutable F# record type. The id is fixed at construction, while
 * the name, the three dimensions, the default tool and the default duplo number can be changed in
 * place through their setters. Two places are equal when all seven values match, and the hash
 * comes from HashCombiners.HashPlace with F#'s generic equality comparer. Since the settable
 * fields take part in both equality and hash, changing a place that is already held in a set or
 * dictionary changes its hash.
 */
namespace LanriNor.Client.Process.ToolDuplo;

using System;
using System.Collections;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;
using ToolDuploColumns;

/// <summary>
/// A place of a location in the tool duplo rows (missing from the first commit; written from its
/// users: ToolDuplo.LocationPlaceDuplo.cs, HashCombiners.HashPlace and the place columns, which
/// edit its mutable fields in place). Record equality over all fields; the hash is
/// HashCombiners.HashPlace.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class Place : IEquatable<Place>, IStructuralEquatable {
    /// <summary>
    /// Only the Id getter reads this; it has no public setter, though code in the same assembly can
    /// write the internal field.
    /// </summary>
    internal int placeNumber;
    internal string placeName;
    internal int? dim1Value;
    internal int? dim2Value;
    internal int? dim3Value;
    internal int? defToolValue;
    internal int? defDuploNrValue;

    /// <summary>
    /// Takes the values as given, with no checks; name may be null and every nullable value may be
    /// absent.
    /// </summary>
    public Place(int id, string name, int? dim1, int? dim2, int? dim3, int? defTool, int? defDuploNr) {
        placeNumber = id;
        placeName = name;
        dim1Value = dim1;
        dim2Value = dim2;
        dim3Value = dim3;
        defToolValue = defTool;
        defDuploNrValue = defDuploNr;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Id => placeNumber;
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string Name { get => placeName; set => placeName = value; }
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public int? Dim1 { get => dim1Value; set => dim1Value = value; }
    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public int? Dim2 { get => dim2Value; set => dim2Value = value; }
    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public int? Dim3 { get => dim3Value; set => dim3Value = value; }
    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public int? DefTool { get => defToolValue; set => defToolValue = value; }
    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public int? DefDuploNr { get => defDuploNrValue; set => defDuploNrValue = value; }

    /// <summary>
    /// The comparer and the place itself go to HashPlace, with null as the third argument.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) => HashCombiners.HashPlace(comp, this, null);

    /// <summary>
    /// Uses the same generic comparer that F# structural hashing passes, so both hash paths give
    /// the same number.
    /// </summary>
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Nullable values are equal when both are absent or both hold the same number, and names
    /// compare ordinally, with two nulls equal. Example: places (3, "A", Dim1 10, Dim2 null) and
    /// (3, "A", Dim1 10, Dim2 0) differ on Dim2.
    /// </summary>
    public bool Equals(Place obj) =>
        obj is not null
        && placeNumber == obj.placeNumber
        && string.Equals(placeName, obj.placeName)
        && dim1Value == obj.dim1Value
        && dim2Value == obj.dim2Value
        && dim3Value == obj.dim3Value
        && defToolValue == obj.defToolValue
        && defDuploNrValue == obj.defDuploNrValue;

    /// <summary>
    /// The comparer is not consulted, so structural equality and plain equality always give the
    /// same answer.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) => obj is Place place && Equals(place);

    public override bool Equals(object obj) => obj is Place place && Equals(place);
}
