/*
 * Immutable generic record of a user's id, name, roles and rights, with value equality. Two
 * instances are equal when all four members match under each type's default comparer, and the hash
 * mixes the same four.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The signed-in user read from the request's claims: {| Id; Name; Roles; Rights |}.
/// </summary>
[Serializable]
public sealed class UserInfo<TId, TName, TRoles, TRights> : IEquatable<UserInfo<TId, TName, TRoles, TRights>>
{
    public UserInfo(TId id, TName name, TRoles roles, TRights rights)
    {
        Id = id;
        Name = name;
        Roles = roles;
        Rights = rights;
    }

    public TId Id { get; }

    public TName Name { get; }

    public TRoles Roles { get; }

    public TRights Rights { get; }

    /// <summary>
    /// A null argument gives false, and the first unequal member ends the check.
    /// </summary>
    public bool Equals(UserInfo<TId, TName, TRoles, TRights> other) =>
        other != null
        && EqualityComparer<TId>.Default.Equals(Id, other.Id)
        && EqualityComparer<TName>.Default.Equals(Name, other.Name)
        && EqualityComparer<TRoles>.Default.Equals(Roles, other.Roles)
        && EqualityComparer<TRights>.Default.Equals(Rights, other.Rights);

    public override bool Equals(object obj) => obj is UserInfo<TId, TName, TRoles, TRights> u && Equals(u);

    /// <summary>
    /// Uses the same four members as Equals, so equal instances always hash the same.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(Id, Name, Roles, Rights);
}
