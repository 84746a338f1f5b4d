namespace LanriNor.Client.Process.ToolDuplo;

using System;
using System.Collections;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;
using ToolDuploColumns;

/// <summary>
/// A place of a location in the tool duplo rows (missing from the first commit; written from its
/// users: ToolDuplo.2.cs, HashCombiners.HashPlace and the place columns). Record equality over all
/// fields; the hash is HashCombiners.HashPlace.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class Place : IEquatable<Place>, IStructuralEquatable {
    internal int placeNumber;
    internal string placeName;
    internal int? dim1Value;
    internal int? dim2Value;
    internal int? dim3Value;
    internal int? defToolValue;
    internal int? defDuploNrValue;

    public Place(int id, string name, int? dim1, int? dim2, int? dim3, int? defTool, int? defDuploNr) {
        placeNumber = id;
        placeName = name;
        dim1Value = dim1;
        dim2Value = dim2;
        dim3Value = dim3;
        defToolValue = defTool;
        defDuploNrValue = defDuploNr;
    }

    public int Id => placeNumber;
    public string Name => placeName;
    public int? Dim1 => dim1Value;
    public int? Dim2 => dim2Value;
    public int? Dim3 => dim3Value;
    public int? DefTool => defToolValue;
    public int? DefDuploNr => defDuploNrValue;

    public int GetHashCode(IEqualityComparer comp) => HashCombiners.HashPlace(comp, this, null);

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(Place obj) =>
        obj is not null
        && placeNumber == obj.placeNumber
        && string.Equals(placeName, obj.placeName)
        && dim1Value == obj.dim1Value
        && dim2Value == obj.dim2Value
        && dim3Value == obj.dim3Value
        && defToolValue == obj.defToolValue
        && defDuploNrValue == obj.defDuploNrValue;

    public bool Equals(object obj, IEqualityComparer comp) => obj is Place place && Equals(place);

    public override bool Equals(object obj) => obj is Place place && Equals(place);
}
