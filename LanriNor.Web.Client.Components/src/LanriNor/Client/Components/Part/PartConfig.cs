/*
 * Holds one per-part setting, whether the mark report prints automatically, as an immutable F#
 * record type. Equality, ordering and hashing all read only the internal flag, so two instances
 * with the same flag act as the same key. DefaultValue turns printing on.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Components.Part;

[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class PartConfig : IEquatable<PartConfig>, IStructuralEquatable, IComparable<PartConfig>, IComparable, IStructuralComparable
{
    internal bool autoPrintEnabled;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public bool AutoPrintMarkReport => autoPrintEnabled;

    public PartConfig(bool autoPrintMarkReport)
    {
        autoPrintEnabled = autoPrintMarkReport;
    }

    public static PartConfig DefaultValue => new PartConfig(true);

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PartConfig, string>>(
            new PrintfFormat<FSharpFunc<PartConfig, string>, Unit, string, string, PartConfig>("%+A")).Invoke(this);
    }

    public int CompareTo(PartConfig obj)
    {
        if (obj == null)
        {
            return 1;
        }
        // Orders false before true, since 0 - 1 gives -1 and equal flags give 0. Any instance
        // sorts after null.
        return (autoPrintEnabled ? 1 : 0) - (obj.autoPrintEnabled ? 1 : 0);
    }

    /// <summary>
    /// An argument of another type makes the cast throw InvalidCastException. Null casts to null
    /// and yields 1.
    /// </summary>
    public int CompareTo(object obj)
    {
        return CompareTo((PartConfig)obj);
    }

    public int CompareTo(object obj, IComparer comp)
    {
        // comp is not used, so the result always matches the single-argument overload.
        return CompareTo((PartConfig)obj);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = 0;
        // hash starts at 0, so both shifts add nothing. The result is -1640531527 for false and
        // -1640531526 for true.
        hash = -1640531527 + ((autoPrintEnabled ? 1 : 0) + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    public override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(PartConfig obj, IEqualityComparer comp)
    {
        return obj != null && autoPrintEnabled == obj.autoPrintEnabled;
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        return obj is PartConfig other && Equals(other, comp);
    }

    public bool Equals(PartConfig obj)
    {
        return obj != null && autoPrintEnabled == obj.autoPrintEnabled;
    }

    public override bool Equals(object obj)
    {
        return obj is PartConfig other && Equals(other);
    }
}
