/*
 * Wraps a single value Nr in a record type with value equality, so two rows carrying the same
 * number compare equal.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Logistics.Histories;

/// <summary>An OData row reduced to its number ($select=Nr).</summary>
[Serializable, CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class NumberedEntity<T> : IEquatable<NumberedEntity<T>>
{
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public T Nr { get; }

    public NumberedEntity(T nr) => Nr = nr;

    /// <summary>
    /// A null argument compares unequal; otherwise Nr alone decides, through the default comparer.
    /// </summary>
    public bool Equals(NumberedEntity<T> obj) => obj != null && EqualityComparer<T>.Default.Equals(Nr, obj.Nr);
    public override bool Equals(object obj) => Equals(obj as NumberedEntity<T>);
    /// <summary>
    /// The hash uses the same comparer as Equals, so equal instances always hash alike.
    /// </summary>
    public override int GetHashCode() => EqualityComparer<T>.Default.GetHashCode(Nr);
}
