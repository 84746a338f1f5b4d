/*
 * Represents a database authentication choice as one of two cases: a single shared WindowsAuth
 * value that carries no data, or a SqlServerAuth value that wraps a SqlServerAuthSetting. Callers
 * get values from the WindowsAuth property or NewSqlServerAuth, and test which case they hold with
 * IsWindowsAuth, IsSqlServerAuth or Tag. Equality, hashing and ordering all look at the case
 * first, with WindowsAuth as 0 and SqlServerAuth as 1, and only then pass on to the wrapped
 * setting. Text output for ToString and the debugger comes from the FSharp.Core printf %A
 * formatter.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace LanriNor.Server.Starter.UI {
  /// <summary>Authentication settings for database access</summary>
  [Serializable]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public abstract class DbAuthSettings : IEquatable<DbAuthSettings>, IStructuralEquatable, IComparable<DbAuthSettings>, IComparable, IStructuralComparable {
    /// <summary>
    /// Every WindowsAuth value handed out by the WindowsAuth property is this one object, though
    /// Equals still matches by case rather than by reference.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly DbAuthSettings _unique_WindowsAuth = new _WindowsAuth();

    internal object __DebugDisplay() {
      // Builds the debugger text with the %A structured formatter, using a different format string
      // from ToString.
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DbAuthSettings, string>>(new PrintfFormat<FSharpFunc<DbAuthSettings, string>, Unit, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// The internal constructor keeps derived types inside this assembly, so outside code cannot
    /// add cases.
    /// </summary>
    internal DbAuthSettings() {
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static DbAuthSettings WindowsAuth {
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      get {
        return _unique_WindowsAuth;
      }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsWindowsAuth {
      get {
        return this is DbAuthSettings._WindowsAuth;
      }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static DbAuthSettings NewSqlServerAuth(SqlServerAuthSetting item) {
      return new SqlServerAuth(item);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsSqlServerAuth {
      get {
        return this is SqlServerAuth;
      }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag {
      get {
        // Any instance that is not SqlServerAuth reports 0, so the WindowsAuth case gets tag 0.
        int tag;
        if (this is SqlServerAuth) {
          tag = 1;
        } else {
          tag = 0;
        }
        return tag;
      }
    }

    public override string ToString() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DbAuthSettings, string>>(new PrintfFormat<FSharpFunc<DbAuthSettings, string>, Unit, string, string>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Nulls sort first. Values of different cases compare by tag difference, so WindowsAuth
    /// against SqlServerAuth gives 0 - 1 = -1. Two SqlServerAuth values compare their settings with
    /// GenericComparer, and two WindowsAuth values compare equal.
    /// </summary>
    public int CompareTo(DbAuthSettings obj) {
      if (this != null) {
        if (obj != null) {
          int num;
          if (this is SqlServerAuth) {
            num = 1;
          } else {
            num = 0;
          }
          int num2;
          if (obj is SqlServerAuth) {
            num2 = 1;
          } else {
            num2 = 0;
          }
          if (num == num2) {
            if (this is SqlServerAuth) {
              SqlServerAuth sqlServerAuth = (SqlServerAuth)this;
              return sqlServerAuth.item.CompareTo(((SqlServerAuth)obj).item, LanguagePrimitives.GenericComparer);
            }
            return 0;
          }
          return num - num2;
        }
        return 1;
      }
      if (obj != null) {
        return -1;
      }
      return 0;
    }

    public int CompareTo(object obj) {
      // The cast throws InvalidCastException for objects of another type, while a null argument
      // passes through and makes a non-null receiver return 1.
      return CompareTo((DbAuthSettings)obj);
    }

    /// <summary>
    /// Follows the same steps as the typed overload, but the wrapped settings are compared with the
    /// caller's comparer instead of GenericComparer.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) {
      DbAuthSettings dbAuthSettings = (DbAuthSettings)obj;
      if (this != null) {
        if ((DbAuthSettings)obj != null) {
          int num;
          if (this is SqlServerAuth) {
            num = 1;
          } else {
            num = 0;
          }
          int num2;
          if (dbAuthSettings is SqlServerAuth) {
            num2 = 1;
          } else {
            num2 = 0;
          }
          if (num == num2) {
            if (this is SqlServerAuth) {
              SqlServerAuth sqlServerAuth = (SqlServerAuth)this;
              SqlServerAuth sqlServerAuth2 = (SqlServerAuth)dbAuthSettings;
              return sqlServerAuth.item.CompareTo((object)sqlServerAuth2.item, comp);
            }
            return 0;
          }
          return num - num2;
        }
        return 1;
      }
      if ((DbAuthSettings)obj != null) {
        return -1;
      }
      return 0;
    }

    public int GetHashCode(IEqualityComparer comp) {
      if (this != null) {
        int num = 0;
        if (this is SqlServerAuth) {
          SqlServerAuth sqlServerAuth = (SqlServerAuth)this;
          num = 1;
          // With tag 1 the mix term is (1 << 6) + (1 >> 2) = 64, which is added to the setting's
          // hash and a fixed constant.
          return -1640531527 + (sqlServerAuth.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
        }
        int num2;
        // This is reached only for WindowsAuth, so it always returns 0.
        if (this is SqlServerAuth) {
          num2 = 1;
        } else {
          num2 = 0;
        }
        return num2;
      }
      return 0;
    }

    public sealed override int GetHashCode() {
      // Uses GenericEqualityComparer so that the hash agrees with the structural Equals.
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Values of different cases are unequal, two WindowsAuth values are equal, and SqlServerAuth
    /// values compare their settings through the caller's comparer. Null equals only null.
    /// </summary>
    public bool Equals(DbAuthSettings obj, IEqualityComparer comp) {
      if (this != null) {
        if (obj != null) {
          int num;
          if (this is SqlServerAuth) {
            num = 1;
          } else {
            num = 0;
          }
          int num2;
          if (obj is SqlServerAuth) {
            num2 = 1;
          } else {
            num2 = 0;
          }
          if (num == num2) {
            if (this is SqlServerAuth) {
              SqlServerAuth sqlServerAuth = (SqlServerAuth)this;
              return sqlServerAuth.item.Equals(((SqlServerAuth)obj).item, comp);
            }
            return true;
          }
          return false;
        }
        return false;
      }
      return !(obj != null);
    }

    public bool Equals(object obj, IEqualityComparer comp) {
      DbAuthSettings dbAuthSettings = this;
      // A null argument or one of another type gives false instead of throwing.
      DbAuthSettings dbAuthSettings2 = obj as DbAuthSettings;
      if (dbAuthSettings2 != null) {
        return dbAuthSettings.Equals(dbAuthSettings2, comp);
      }
      return false;
    }

    public bool Equals(DbAuthSettings obj) {
      if (this != null) {
        if (obj != null) {
          int num;
          if (this is SqlServerAuth) {
            num = 1;
          } else {
            num = 0;
          }
          int num2;
          if (obj is SqlServerAuth) {
            num2 = 1;
          } else {
            num2 = 0;
          }
          if (num == num2) {
            if (this is SqlServerAuth) {
              SqlServerAuth sqlServerAuth = (SqlServerAuth)this;
              // Uses the setting's own IEquatable equality, with no comparer passed in, unlike the
              // comparer overload.
              return ((IEquatable<SqlServerAuthSetting>)sqlServerAuth.item).Equals(((SqlServerAuth)obj).item);
            }
            return true;
          }
          return false;
        }
        return false;
      }
      return !(obj != null);
    }

    public sealed override bool Equals(object obj) {
      DbAuthSettings dbAuthSettings = obj as DbAuthSettings;
      if (dbAuthSettings != null) {
        // Any non-DbAuthSettings argument, null included, returns false.
        return Equals(dbAuthSettings);
      }
      return false;
    }

    [Serializable]
    [DebuggerTypeProxy(typeof(WindowsAuthDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    internal class _WindowsAuth : DbAuthSettings {
      internal _WindowsAuth() {
      }
    }

    [Serializable]
    [DebuggerTypeProxy(typeof(SqlServerAuthDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class SqlServerAuth : DbAuthSettings {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly SqlServerAuthSetting item;

      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      public SqlServerAuthSetting Item {
        get {
          return item;
        }
      }

      /// <summary>
      /// Stores the setting as given, without checking it for null; CompareTo, Equals and
      /// GetHashCode call into this item later.
      /// </summary>
      internal SqlServerAuth(SqlServerAuthSetting item) {
        this.item = item;
      }
    }

    /// <summary>
    /// Debugger proxy for the WindowsAuth case; it hides the raw object and shows no members, since
    /// the case carries no data.
    /// </summary>
    internal class WindowsAuthDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal _WindowsAuth _obj;

      public WindowsAuthDebugView(_WindowsAuth obj) {
        _obj = obj;
      }
    }

    internal class SqlServerAuthDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal SqlServerAuth _obj;

      /// <summary>
      /// Shows the wrapped setting in the debugger while the raw field stays hidden.
      /// </summary>
      public SqlServerAuthSetting Item {
        get {
          return _obj.item;
        }
      }

      public SqlServerAuthDebugView(SqlServerAuth obj) {
        _obj = obj;
      }
    }
  }
}
