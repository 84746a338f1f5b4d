using System;
using System.Collections;
using Microsoft.FSharp.Core;

// F# anonymous records of this part (the compiler's generic classes, renamed by their users and
// missing from the first commit). Type arguments follow the field names in alphabetical order, as
// F# lays them out; equality, hash and order are structural over the fields in that order.

/// <summary>Structural equality, hash and order over the fields of an anonymous record.</summary>
[Serializable]
public abstract class AnonymousRecord : IStructuralEquatable, IStructuralComparable, IComparable
{
    protected abstract object[] Fields { get; }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        if (obj is not AnonymousRecord other || other.GetType() != GetType()) return false;
        object[] a = Fields, b = other.Fields;
        for (int i = 0; i < a.Length; i++)
            if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a[i], b[i])) return false;
        return true;
    }

    public override bool Equals(object obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        int num = 0;
        object[] a = Fields;
        for (int i = a.Length - 1; i >= 0; i--)
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, a[i]) + ((num << 6) + (num >> 2)));
        return num;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    public int CompareTo(object obj, IComparer comp)
    {
        if (obj is not AnonymousRecord other) return 1;
        object[] a = Fields, b = other.Fields;
        for (int i = 0; i < a.Length; i++)
        {
            int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, a[i], b[i]);
            if (num != 0) return num;
        }
        return 0;
    }

    public int CompareTo(object obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);
}

/// <summary>{| ToolDuploInPlaces; ToolNr; Tools |}: the copies in places and the needing tools of one tool number.</summary>
[Serializable]
public sealed class ToolLoad<TToolNr, TToolDuploInPlaces, TTools> : AnonymousRecord
{
    public ToolLoad(TToolNr toolNr, TToolDuploInPlaces toolDuploInPlaces, TTools tools)
    {
        ToolNr = toolNr;
        ToolDuploInPlaces = toolDuploInPlaces;
        Tools = tools;
    }
    public TToolNr ToolNr { get; }
    public TToolDuploInPlaces ToolDuploInPlaces { get; }
    public TTools Tools { get; }
    protected override object[] Fields => new object[] { ToolDuploInPlaces, ToolNr, Tools };
}

/// <summary>{| Name; Nr |}: an NC folder picked for a job.</summary>
[Serializable]
public sealed class NcFolderEntry<TName, TNr> : AnonymousRecord
{
    public NcFolderEntry(TName name, TNr nr)
    {
        Name = name;
        Nr = nr;
    }
    public TName Name { get; }
    public TNr Nr { get; }
    protected override object[] Fields => new object[] { Name, Nr };
}

/// <summary>{| Name |}: a location's name.</summary>
[Serializable]
public sealed class LocationDetail2<TName> : AnonymousRecord
{
    public LocationDetail2(TName name)
    {
        Name = name;
    }
    public TName Name { get; }
    protected override object[] Fields => new object[] { Name };
}

/// <summary>{| Id; Location; Name |}: a place with its location.</summary>
[Serializable]
public sealed class LocationNavigationNode<TId, TLocation, TName> : AnonymousRecord
{
    public LocationNavigationNode(TId id, TLocation location, TName name)
    {
        Id = id;
        Location = location;
        Name = name;
    }
    public TId Id { get; }
    public TLocation Location { get; }
    public TName Name { get; }
    protected override object[] Fields => new object[] { Id, Location, Name };
}

/// <summary>{| LocationId; Name |}: a location's id and name.</summary>
[Serializable]
public sealed class LocationRecord<TLocationId, TName> : AnonymousRecord
{
    public LocationRecord(TLocationId locationId, TName name)
    {
        LocationId = locationId;
        Name = name;
    }
    public TLocationId LocationId { get; }
    public TName Name { get; }
    protected override object[] Fields => new object[] { LocationId, Name };
}

/// <summary>{| CurLocNavigation; CurPlaceNavigation; DuploNr; ToolNr |}: a copy with its current location and place.</summary>
[Serializable]
public sealed class DuploLocationContext<TCurLocNavigation, TCurPlaceNavigation, TDuploNr, TToolNr> : AnonymousRecord
{
    public DuploLocationContext(TCurLocNavigation curLocNavigation, TCurPlaceNavigation curPlaceNavigation, TDuploNr duploNr, TToolNr toolNr)
    {
        CurLocNavigation = curLocNavigation;
        CurPlaceNavigation = curPlaceNavigation;
        DuploNr = duploNr;
        ToolNr = toolNr;
    }
    public TCurLocNavigation CurLocNavigation { get; }
    public TCurPlaceNavigation CurPlaceNavigation { get; }
    public TDuploNr DuploNr { get; }
    public TToolNr ToolNr { get; }
    protected override object[] Fields => new object[] { CurLocNavigation, CurPlaceNavigation, DuploNr, ToolNr };
}

/// <summary>{| Dim1; Dim2; Dim3; Name |}: a place's dimensions and name.</summary>
[Serializable]
public sealed class day<TDim1, TDim2, TDim3, TName> : AnonymousRecord
{
    public day(TDim1 dim1, TDim2 dim2, TDim3 dim3, TName name)
    {
        Dim1 = dim1;
        Dim2 = dim2;
        Dim3 = dim3;
        Name = name;
    }
    public TDim1 Dim1 { get; }
    public TDim2 Dim2 { get; }
    public TDim3 Dim3 { get; }
    public TName Name { get; }
    protected override object[] Fields => new object[] { Dim1, Dim2, Dim3, Name };
}

/// <summary>{| DuploNr |}: a copy number.</summary>
[Serializable]
public sealed class DuploNrRecord<TDuploNr> : AnonymousRecord
{
    public DuploNrRecord(TDuploNr duploNr)
    {
        DuploNr = duploNr;
    }
    public TDuploNr DuploNr { get; }
    protected override object[] Fields => new object[] { DuploNr };
}

/// <summary>{| Id |}: an id (read for its count).</summary>
[Serializable]
public sealed class CountedItem<TId> : AnonymousRecord
{
    public CountedItem(TId id)
    {
        Id = id;
    }
    public TId Id { get; }
    protected override object[] Fields => new object[] { Id };
}

/// <summary>{| LocationId |}: a location id.</summary>
[Serializable]
public sealed class LocationValue<TLocationId> : AnonymousRecord
{
    public LocationValue(TLocationId locationId)
    {
        LocationId = locationId;
    }
    public TLocationId LocationId { get; }
    protected override object[] Fields => new object[] { LocationId };
}

/// <summary>{| Id; ToolNr |}: a copy's id and tool number.</summary>
[Serializable]
public sealed class DuploPair<TId, TToolNr> : AnonymousRecord
{
    public DuploPair(TId id, TToolNr toolNr)
    {
        Id = id;
        ToolNr = toolNr;
    }
    public TId Id { get; }
    public TToolNr ToolNr { get; }
    protected override object[] Fields => new object[] { Id, ToolNr };
}

/// <summary>{| LocationTypeId |}: a location type id.</summary>
[Serializable]
public sealed class LocationTypeOption<TLocationTypeId> : AnonymousRecord
{
    public LocationTypeOption(TLocationTypeId locationTypeId)
    {
        LocationTypeId = locationTypeId;
    }
    public TLocationTypeId LocationTypeId { get; }
    protected override object[] Fields => new object[] { LocationTypeId };
}

/// <summary>{| Duplo; Id; PlanLocNavigation; PlanPlaceNavigation; ToolListToolNavigation |}: a job's planned copy with its planned location and place.</summary>
[Serializable]
public sealed class PlannedDuplo<TDuplo, TId, TPlanLocNavigation, TPlanPlaceNavigation, TToolListToolNavigation> : AnonymousRecord
{
    public PlannedDuplo(TDuplo duplo, TId id, TPlanLocNavigation planLocNavigation, TPlanPlaceNavigation planPlaceNavigation, TToolListToolNavigation toolListToolNavigation)
    {
        Duplo = duplo;
        Id = id;
        PlanLocNavigation = planLocNavigation;
        PlanPlaceNavigation = planPlaceNavigation;
        ToolListToolNavigation = toolListToolNavigation;
    }
    public TDuplo Duplo { get; }
    public TId Id { get; }
    public TPlanLocNavigation PlanLocNavigation { get; }
    public TPlanPlaceNavigation PlanPlaceNavigation { get; }
    public TToolListToolNavigation ToolListToolNavigation { get; }
    protected override object[] Fields => new object[] { Duplo, Id, PlanLocNavigation, PlanPlaceNavigation, ToolListToolNavigation };
}
/// <summary>{| Descript; Nr |}: the tool of a copy.</summary>
[Serializable]
public sealed class NrNavigation<TDescript, TNr> : AnonymousRecord
{
    public NrNavigation(TDescript descript, TNr nr)
    {
        Descript = descript;
        Nr = nr;
    }
    public TDescript Descript { get; }
    public TNr Nr { get; }
    protected override object[] Fields => new object[] { Descript, Nr };
}

/// <summary>{| DuploNr; ToolNr |}: a copy sitting in a place.</summary>
[Serializable]
public sealed class IntPair<TDuploNr, TToolNr> : AnonymousRecord
{
    public IntPair(TDuploNr duploNr, TToolNr toolNr)
    {
        DuploNr = duploNr;
        ToolNr = toolNr;
    }
    public TDuploNr DuploNr { get; }
    public TToolNr ToolNr { get; }
    protected override object[] Fields => new object[] { DuploNr, ToolNr };
}
