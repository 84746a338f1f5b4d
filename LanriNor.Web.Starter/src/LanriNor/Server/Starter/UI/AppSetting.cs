/*
 * Holds the settings for an HTTP binding, a database target and a SQL Server login. Each type
 * keeps its values in internal fields and exposes them through read-only properties. Each type
 * also supplies a DefaultValue factory and implements field-by-field ordinal comparison,
 * structural equality and a shift-and-add hash. DatabaseSetting nests a DbAuthSettings and passes
 * the caller's comparer down to it for ordering, equality and hashing. HttpSetting.ToUrl turns a
 * binding into a URL string.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Server.Starter.UI;

/// <summary>
/// Holds one listen binding; the fields are internal, so code outside the assembly can read them
/// but cannot change them after construction.
/// </summary>
[Serializable]
public sealed class HttpSetting
  : IEquatable<HttpSetting>,
    IStructuralEquatable,
    IComparable,
    IComparable<HttpSetting>,
    IStructuralComparable {
    internal string schemaName;

    internal string ipAddress;

    internal int portNumber;

    public string Schema => schemaName;

    public string IP => ipAddress;

    public int Port => portNumber;

    public HttpSetting(string schema, string iP, int port) {
        schemaName = schema;
        ipAddress = iP;
        portNumber = port;
    }

    public override string ToString() =>
        ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<HttpSetting, string>>(
            new PrintfFormat<FSharpFunc<HttpSetting, string>, Unit, string, string, HttpSetting>("%+A")).Invoke(this);

    /// <summary>
    /// Orders by schema, then IP, then port, and returns at the first non-zero result. Strings use
    /// ordinal (char-code) comparison, and any instance sorts after null.
    /// </summary>
    public int CompareTo(HttpSetting obj) {
        if (obj == null) {
            return 1;
        }
        var result = string.CompareOrdinal(schemaName, obj.schemaName);
        if (result != 0) {
            return result;
        }
        result = string.CompareOrdinal(ipAddress, obj.ipAddress);
        if (result != 0) {
            return result;
        }
        return portNumber.CompareTo(obj.portNumber);
    }

    public int CompareTo(object obj) =>
        CompareTo((HttpSetting)obj);

    public int CompareTo(object obj, IComparer comp) =>
        CompareTo((HttpSetting)obj);

    /// <summary>
    /// Folds the fields in reverse declaration order, from port back to schema. Each step adds the
    /// field's hash and a fixed constant to a shifted mix of the running value, so swapping field
    /// values changes the result. Starting from 0, port 80 gives -1640531527 + 80 = -1640531447
    /// after the first step; null strings count as 0. Arithmetic wraps on overflow in C#'s default
    /// unchecked context.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
        var hash = 0;
        hash = -1640531527 + (portNumber + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + ((ipAddress?.GetHashCode() ?? 0) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + ((schemaName?.GetHashCode() ?? 0) + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    /// <summary>
    /// Equal settings agree on every field read here, so equal instances get equal hashes.
    /// </summary>
    public override int GetHashCode() =>
        GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(HttpSetting obj, IEqualityComparer comp) =>
        Equals(obj);

    public bool Equals(object obj, IEqualityComparer comp) =>
        obj is HttpSetting other && Equals(other, comp);

    /// <summary>
    /// Each read builds a fresh instance with a wildcard IP, so a change made through the internal
    /// fields never shows up in later defaults. The port comes from parsing the interpolated
    /// digits.
    /// </summary>
    static public HttpSetting DefaultValue =>
        new ("http", "*", int.Parse($"20{25}{1}"));

    public string ToUrl() =>
        $"{Schema}://{IP}:{Port}";

    /// <summary>
    /// Uses ordinal string equality, which agrees with the ordinal CompareTo, so a true result here
    /// means CompareTo returns 0.
    /// </summary>
    public bool Equals(HttpSetting obj) =>
        obj != null
        && string.Equals(schemaName, obj.schemaName)
        && string.Equals(ipAddress, obj.ipAddress)
        && portNumber == obj.portNumber;

    public override bool Equals(object obj) =>
        obj is HttpSetting other && Equals(other);
}

/// <summary>
/// Describes a database target; WTCatalog is an F# option so that its absence is explicit, and Auth
/// selects how to log in.
/// </summary>
[Serializable]
public sealed class DatabaseSetting
  : IEquatable<DatabaseSetting>,
    IStructuralEquatable,
    IComparable,
    IComparable<DatabaseSetting>,
    IStructuralComparable {
    internal string serverName;

    internal string catalogName;

    internal FSharpOption<string> wtCatalog;

    internal DbAuthSettings authSettings;

    public string Server => serverName;

    public string Catalog => catalogName;

    public FSharpOption<string> WTCatalog => wtCatalog;

    public DbAuthSettings Auth => authSettings;

    public DatabaseSetting(string server, string catalog, FSharpOption<string> wTCatalog, DbAuthSettings auth) {
        serverName = server;
        catalogName = catalog;
        wtCatalog = wTCatalog;
        authSettings = auth;
    }

    public override string ToString() =>
        ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DatabaseSetting, string>>(
            new PrintfFormat<FSharpFunc<DatabaseSetting, string>, Unit, string, string, DatabaseSetting>("%+A")).Invoke(this);

    /// <summary>
    /// Routes through the comparer-taking overload with F#'s generic comparer, so plain and
    /// structural comparisons share one code path.
    /// </summary>
    public int CompareTo(DatabaseSetting obj) =>
        CompareTo(obj, LanguagePrimitives.GenericComparer);

    public int CompareTo(object obj) =>
        CompareTo((DatabaseSetting)obj);

    public int CompareTo(object obj, IComparer comp) =>
        CompareTo((DatabaseSetting)obj, comp);

    /// <summary>
    /// Compares server, catalog, the optional catalog and then auth, stopping at the first
    /// difference. The comparer is passed down to the option comparison and to DbAuthSettings.
    /// </summary>
    private int CompareTo(DatabaseSetting obj, IComparer comp) {
        if (obj == null) {
            return 1;
        }
        var result = string.CompareOrdinal(serverName, obj.serverName);
        if (result != 0) {
            return result;
        }
        result = string.CompareOrdinal(catalogName, obj.catalogName);
        if (result != 0) {
            return result;
        }
        result = LanguagePrimitives.GenericComparisonWithComparer(comp, wtCatalog, obj.wtCatalog);
        if (result != 0) {
            return result;
        }
        return authSettings.CompareTo(obj.authSettings, comp);
    }

    /// <summary>
    /// Uses the same mixing as HttpSetting, run from auth back to server. The comparer reaches both
    /// the option hash and DbAuthSettings, so structural hashing stays in line with Equals(obj,
    /// comp).
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
        var hash = 0;
        hash = -1640531527 + (authSettings.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.GenericHashWithComparer(comp, wtCatalog) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + ((catalogName?.GetHashCode() ?? 0) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + ((serverName?.GetHashCode() ?? 0) + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    public override int GetHashCode() =>
        GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Unlike Equals(DatabaseSetting), this overload passes the caller's comparer into the option
    /// and auth checks.
    /// </summary>
    public bool Equals(DatabaseSetting obj, IEqualityComparer comp) =>
        obj != null
        && string.Equals(serverName, obj.serverName)
        && string.Equals(catalogName, obj.catalogName)
        && LanguagePrimitives.GenericEqualityWithComparer(comp, wtCatalog, obj.wtCatalog)
        && authSettings.Equals(obj.authSettings, comp);

    public bool Equals(object obj, IEqualityComparer comp) =>
        obj is DatabaseSetting other && Equals(other, comp);

    /// <summary>
    /// The server name is empty and the extra catalog is None (null is the runtime form of None),
    /// so a default must be filled in before a real connection is made. The catalog name comes out
    /// as "LanriNorWebApp_2025_1".
    /// </summary>
    static public DatabaseSetting DefaultValue =>
        new ("", 
             $"LanriNorWebApp_20{25}_{1}", 
             null, 
             DbAuthSettings.WindowsAuth);

    /// <summary>
    /// Compares the option with F#'s ER equality and compares auth with its own Equals, with no
    /// external comparer involved.
    /// </summary>
    public bool Equals(DatabaseSetting obj) =>
        obj != null
        && string.Equals(serverName, obj.serverName)
        && string.Equals(catalogName, obj.catalogName)
        && LanguagePrimitives.GenericEqualityER(wtCatalog, obj.wtCatalog)
        && authSettings.Equals(obj.authSettings);

    public override bool Equals(object obj) =>
        obj is DatabaseSetting other && Equals(other);
}

/// <summary>
/// Holds a SQL Server login; comparison orders by user first and then password, both ordinally.
/// </summary>
[Serializable]
public sealed class SqlServerAuthSetting
  : IEquatable<SqlServerAuthSetting>,
    IStructuralEquatable,
    IComparable,
    IComparable<SqlServerAuthSetting>,
    IStructuralComparable {
    internal string userName;

    internal string password;

    public string User => userName;

    public string Password => password;

    public SqlServerAuthSetting(string user, string password) {
        userName = user;
        this.password = password;
    }

    public override string ToString() =>
        ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SqlServerAuthSetting, string>>(
            new PrintfFormat<FSharpFunc<SqlServerAuthSetting, string>, Unit, string, string, SqlServerAuthSetting>("%+A")).Invoke(this);

    public int CompareTo(SqlServerAuthSetting obj) {
        if (obj == null) {
            return 1;
        }
        var result = string.CompareOrdinal(userName, obj.userName);
        if (result != 0) {
            return result;
        }
        return string.CompareOrdinal(password, obj.password);
    }

    public int CompareTo(object obj) =>
        CompareTo((SqlServerAuthSetting)obj);

    public int CompareTo(object obj, IComparer comp) =>
        CompareTo((SqlServerAuthSetting)obj);

    /// <summary>
    /// Mixes password first and user last, using the same shift-and-add scheme as the other types.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
        var hash = 0;
        hash = -1640531527 + ((password?.GetHashCode() ?? 0) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + ((userName?.GetHashCode() ?? 0) + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    public override int GetHashCode() =>
        GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(SqlServerAuthSetting obj, IEqualityComparer comp) =>
        Equals(obj);

    public bool Equals(object obj, IEqualityComparer comp) =>
        obj is SqlServerAuthSetting other && Equals(other, comp);

    /// <summary>
    /// Both fields are empty strings rather than null, so the properties of this default never
    /// return null.
    /// </summary>
    static public SqlServerAuthSetting DefaultValue =>
        new("", "");

    /// <summary>
    /// Compares both strings ordinally, consistent with CompareTo, and treats two null fields as
    /// equal.
    /// </summary>
    public bool Equals(SqlServerAuthSetting obj) =>
        obj != null
        && string.Equals(userName, obj.userName)
        && string.Equals(password, obj.password);

    public override bool Equals(object obj) =>
        obj is SqlServerAuthSetting other && Equals(other);
}
