/*
 * Shared record types for errors, image size queries, system settings and application settings.
 * Each holds its data in internal fields behind read-only properties, except ImageQueries, which
 * has public setters and a parameterless constructor. Every type supplies structural equality and
 * hashing over all its fields. Every type but ImageQueries also orders instances by comparing
 * fields in declaration order, and the first non-zero result decides. Hashing folds the fields in
 * reverse order with a shared shift-and-add step, and AppSetting.getValC searches a list of
 * settings with a predicate built from a key and returns the first match's text option.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;


namespace LanriNor.Share;

/// <summary>
/// Immutable error value pairing a code with a message. Ordering sorts by Code first and uses
/// Message only to break ties, both compared ordinally (by UTF-16 code unit, not by culture).
/// </summary>
[Serializable]
[Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public sealed class ServerError : System.IEquatable<ServerError>, System.Collections.IStructuralEquatable, System.IComparable<ServerError>, System.IComparable, System.Collections.IStructuralComparable {
  [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
  internal string codeValue;
  [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
  internal string messageValue;
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
  public string Code {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    get { return this.codeValue; }
  }

  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
  public string Message {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    get { return this.messageValue; }
  }

  /// <summary>
  /// Stores both arguments as given, null included. The attribute keeps the fields and properties
  /// from being trimmed away, so reflection-based readers such as the %+A printer still find them.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LanriNor.Share.ServerError))]
  public ServerError(string code, string message) {
    this.codeValue = code;
    this.messageValue = message;
  }

  /// <summary>
  /// Formats the whole record with F#'s %+A structured printer, so the text shows each field name
  /// with its value.
  /// </summary>
  public override string ToString() { return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<LanriNor.Share.ServerError, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<LanriNor.Share.ServerError, string>, Microsoft.FSharp.Core.Unit, string, string, LanriNor.Share.ServerError>("%+A")).Invoke(this); }
  /// <summary>
  /// Returns a negative, zero or positive number rather than just -1/0/1, because the raw
  /// CompareOrdinal difference is passed through, so callers must test only the sign. Example: Code
  /// "A" against "B" gives a negative result without Message being read.
  /// </summary>
  public int CompareTo(LanriNor.Share.ServerError obj) {
    // A reference to the same instance is equal without reading any field.
    if ((object)this == (object)obj) {
      return 0;
    } else if ((object)obj == (object)null) {
      return 1;
    } else {
      int c;
      // CompareOrdinal treats a null string as smaller than any non-null one, so a null Code sorts
      // first.
      c = System.String.CompareOrdinal(this.codeValue, obj.codeValue);

      if (c < 0) {
        return c;
      } else if (c > 0) {
        return c;
      } else {
        // Reached only when both codes are equal, e.g. two errors with code "E1" are ordered by
        // their messages.
        return System.String.CompareOrdinal(this.messageValue, obj.messageValue);
      }
    }
  }

  /// <summary>
  /// The cast throws InvalidCastException for an object of another type. A null argument casts to
  /// null and yields 1 through the null check.
  /// </summary>
  public int CompareTo(object obj) { return this.CompareTo((LanriNor.Share.ServerError)obj); }
  /// <summary>
  /// The comparer argument is not consulted: both string fields are compared ordinally, giving the
  /// same result as the single-argument overload.
  /// </summary>
  public int CompareTo(object obj, System.Collections.IComparer comp) {
    LanriNor.Share.ServerError x = (LanriNor.Share.ServerError)obj;
    if ((object)this == (object)obj) {
      return 0;
    } else if ((object)x == (object)null) {
      return 1;
    } else {
      int c;
      c = System.String.CompareOrdinal(this.codeValue, x.codeValue);

      if (c < 0) {
        return c;
      } else if (c > 0) {
        return c;
      } else {
        return System.String.CompareOrdinal(this.messageValue, x.messageValue);
      }
    }
  }

  /// <summary>
  /// Folds the field hashes into one accumulator, starting from the last field and ending with the
  /// first. Equals compares the same two fields, so equal instances hash alike. String hashes come
  /// from string.GetHashCode, so comp has no effect, and a null field contributes 0.
  /// </summary>
  public int GetHashCode(System.Collections.IEqualityComparer comp) {
    if ((object)this == null) {
      return 0;
    } else { int hashed;
      {
        int combined = 0;
        int h0;
        h0 = this.messageValue == null ? 0 : this.messageValue.GetHashCode();
        // Each step adds the field hash to a shifted mix of the running value plus a fixed
        // constant, so field order changes the result, and arithmetic wraps on overflow in the
        // default unchecked context. Worked first step with a null Message: combined = -1640531527
        // + (0 + (0 + 0)) = -1640531527, which then feeds the Code step.
        combined = -1640531527 + (h0 + ((combined << 6) + (combined >> 2)));
        int h1;
        h1 = this.codeValue == null ? 0 : this.codeValue.GetHashCode();
        combined = -1640531527 + (h1 + ((combined << 6) + (combined >> 2)));
        hashed = combined;
      } return hashed; }
  }

  /// <summary>
  /// Delegates to the structural overload with F#'s generic equality comparer, so the plain and
  /// structural hashes are identical.
  /// </summary>
  public sealed override int GetHashCode() { return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer); }
  /// <summary>
  /// Strings are compared with ordinal, case-sensitive String.Equals, so comp does not influence
  /// the result. Code is checked first, and a mismatch returns without reading Message.
  /// </summary>
  public bool Equals(LanriNor.Share.ServerError obj, System.Collections.IEqualityComparer comp) {
    if ((object)this == null) {
      return (object)obj == null;
    } else if ((object)obj == null) {
      return false;
    } else if (!System.String.Equals(this.codeValue, obj.codeValue)) {
      return false;
    } else {
      return System.String.Equals(this.messageValue, obj.messageValue);
    }
  }

  /// <summary>
  /// Returns false for null or another type before the typed overload runs, so no cast can fail.
  /// </summary>
  public bool Equals(object obj, System.Collections.IEqualityComparer comp) { return obj is LanriNor.Share.ServerError && this.Equals((LanriNor.Share.ServerError)obj, comp); }
  public bool Equals(LanriNor.Share.ServerError obj) { return this.Equals(obj, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer); }
  public sealed override bool Equals(object obj) { return obj is LanriNor.Share.ServerError && this.Equals((LanriNor.Share.ServerError)obj); }
}


/// <summary>
/// Mutable width/height pair. The CLIMutable mark supplies the parameterless constructor and
/// setters, so binders and serializers can create an instance and fill it property by property.
/// Either dimension may be null. Only equality and hashing are implemented, with no ordering.
/// </summary>
[Serializable]
[Microsoft.FSharp.Core.CLIMutableAttribute]
[Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public sealed class ImageQueries : System.IEquatable<ImageQueries>, System.Collections.IStructuralEquatable {
  [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
  internal System.Nullable<int> widthValue;
  [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
  internal System.Nullable<int> heightValue;
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
  public System.Nullable<int> width {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    get { return this.widthValue; }
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    set { this.widthValue = value; }
  }

  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
  public System.Nullable<int> height {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    get { return this.heightValue; }
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    set { this.heightValue = value; }
  }

  [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LanriNor.Share.ImageQueries))]
  public ImageQueries(System.Nullable<int> width, System.Nullable<int> height) {
    this.widthValue = width;
    this.heightValue = height;
  }

  /// <summary>
  /// Leaves both dimensions null, so an instance created this way has no width or height until a
  /// setter runs.
  /// </summary>
  public ImageQueries() { 
  }

  public override string ToString() { return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<LanriNor.Share.ImageQueries, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<LanriNor.Share.ImageQueries, string>, Microsoft.FSharp.Core.Unit, string, string, LanriNor.Share.ImageQueries>("%+A")).Invoke(this); }
  /// <summary>
  /// Hashes height first, then width, through F#'s generic hashing with the given comparer, which
  /// handles a null dimension without throwing. The mixing step is the same shift-and-add formula
  /// used by the other records.
  /// </summary>
  public int GetHashCode(System.Collections.IEqualityComparer comp) {
    if ((object)this == null) {
      return 0;
    } else { int hashed;
      {
        int combined = 0;
        int hash = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.Nullable<int>>(comp, this.heightValue);
        combined = -1640531527 + (hash + ((combined << 6) + (combined >> 2)));
        int hash_1 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.Nullable<int>>(comp, this.widthValue);
        combined = -1640531527 + (hash_1 + ((combined << 6) + (combined >> 2)));
        hashed = combined;
      } return hashed; }
  }

  public sealed override int GetHashCode() { return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer); }
  /// <summary>
  /// Width is compared first, and a mismatch stops there. Two null dimensions count as equal, while
  /// null against a number does not: (null, 10) equals (null, 10) but not (5, 10).
  /// </summary>
  public bool Equals(LanriNor.Share.ImageQueries obj, System.Collections.IEqualityComparer comp) {
    if ((object)this == null) {
      return (object)obj == null;
    } else if ((object)obj == null) {
      return false;
    } else if (!Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.Nullable<int>>(comp, this.widthValue, obj.widthValue)) {
      return false;
    } else {
      return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.Nullable<int>>(comp, this.heightValue, obj.heightValue);
    }
  }

  public bool Equals(object obj, System.Collections.IEqualityComparer comp) { return obj is LanriNor.Share.ImageQueries && this.Equals((LanriNor.Share.ImageQueries)obj, comp); }
  public bool Equals(LanriNor.Share.ImageQueries obj) { return this.Equals(obj, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer); }
  public sealed override bool Equals(object obj) { return obj is LanriNor.Share.ImageQueries && this.Equals((LanriNor.Share.ImageQueries)obj); }
}


/// <summary>
/// Immutable settings record of a language, a title and a login flag. Ordering goes Lang, then
/// Title, then WindowsLogin, with each string compared ordinally and null first.
/// </summary>
[Serializable]
[Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public sealed class SystemSettings : System.IEquatable<SystemSettings>, System.Collections.IStructuralEquatable, System.IComparable<SystemSettings>, System.IComparable, System.Collections.IStructuralComparable {
  [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
  internal string langValue;
  [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
  internal string titleValue;
  [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
  internal bool windowsLoginValue;
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
  public string Lang {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    get { return this.langValue; }
  }

  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
  public string Title {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    get { return this.titleValue; }
  }

  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
  public bool WindowsLogin {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    get { return this.windowsLoginValue; }
  }

  [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LanriNor.Share.SystemSettings))]
  public SystemSettings(string lang, string title, bool windowsLogin) {
    this.langValue = lang;
    this.titleValue = title;
    this.windowsLoginValue = windowsLogin;
  }

  public override string ToString() { return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<LanriNor.Share.SystemSettings, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<LanriNor.Share.SystemSettings, string>, Microsoft.FSharp.Core.Unit, string, string, LanriNor.Share.SystemSettings>("%+A")).Invoke(this); }
  /// <summary>
  /// The first differing field decides. Lang "de" against "en" returns a negative value at once,
  /// and Title is read only when the languages match exactly.
  /// </summary>
  public int CompareTo(LanriNor.Share.SystemSettings obj) {
    if ((object)this == (object)obj) {
      return 0;
    } else if ((object)obj == (object)null) {
      return 1;
    } else {
      int c;
      c = System.String.CompareOrdinal(this.langValue, obj.langValue);

      if (c < 0) {
        return c;
      } else if (c > 0) {
        return c;
      } else {
        int c_1;
        c_1 = System.String.CompareOrdinal(this.titleValue, obj.titleValue);

        if (c_1 < 0) {
          return c_1;
        } else if (c_1 > 0) {
          return c_1;
        } else {
          // Booleans map to 0 or 1 and are subtracted, so false sorts before true. True against
          // false gives 1 - 0 = 1, and false against true gives -1.
          bool x = this.windowsLoginValue;
          bool y = obj.windowsLoginValue;
          return (x ? 1 : 0) - (y ? 1 : 0);
        }
      }
    }
  }

  public int CompareTo(object obj) { return this.CompareTo((LanriNor.Share.SystemSettings)obj); }
  /// <summary>
  /// The comparer is ignored because every field is a string or a bool, so this gives the same
  /// result as CompareTo(SystemSettings).
  /// </summary>
  public int CompareTo(object obj, System.Collections.IComparer comp) {
    LanriNor.Share.SystemSettings x = (LanriNor.Share.SystemSettings)obj;
    if ((object)this == (object)obj) {
      return 0;
    } else if ((object)x == (object)null) {
      return 1;
    } else {
      int c;
      c = System.String.CompareOrdinal(this.langValue, x.langValue);

      if (c < 0) {
        return c;
      } else if (c > 0) {
        return c;
      } else {
        int c_1;
        c_1 = System.String.CompareOrdinal(this.titleValue, x.titleValue);

        if (c_1 < 0) {
          return c_1;
        } else if (c_1 > 0) {
          return c_1;
        } else {
          bool x_1 = this.windowsLoginValue;
          bool y_1 = x.windowsLoginValue;
          return (x_1 ? 1 : 0) - (y_1 ? 1 : 0);
        }
      }
    }
  }

  /// <summary>
  /// Mixes the flag as 0 or 1 first, then Title, then Lang, the reverse of declaration order. With
  /// WindowsLogin false, the first step yields -1640531527, the same start a null string field
  /// would give.
  /// </summary>
  public int GetHashCode(System.Collections.IEqualityComparer comp) {
    if ((object)this == null) {
      return 0;
    } else { int hashed;
      {
        int combined = 0;
        int hash = this.windowsLoginValue ? 1 : 0;
        combined = -1640531527 + (hash + ((combined << 6) + (combined >> 2)));
        int h0;
        h0 = this.titleValue == null ? 0 : this.titleValue.GetHashCode();
        combined = -1640531527 + (h0 + ((combined << 6) + (combined >> 2)));
        int h1;
        h1 = this.langValue == null ? 0 : this.langValue.GetHashCode();
        combined = -1640531527 + (h1 + ((combined << 6) + (combined >> 2)));
        hashed = combined;
      } return hashed; }
  }

  public sealed override int GetHashCode() { return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer); }
  /// <summary>
  /// Lang, then Title, then the flag must all match. The string checks are ordinal and
  /// case-sensitive, so "EN" and "en" make different settings.
  /// </summary>
  public bool Equals(LanriNor.Share.SystemSettings obj, System.Collections.IEqualityComparer comp) {
    if ((object)this == null) {
      return (object)obj == null;
    } else if ((object)obj == null) {
      return false;
    } else if (!System.String.Equals(this.langValue, obj.langValue)) {
      return false;
    } else if (!System.String.Equals(this.titleValue, obj.titleValue)) {
      return false;
    } else {
      return this.windowsLoginValue == obj.windowsLoginValue;
    }
  }

  public bool Equals(object obj, System.Collections.IEqualityComparer comp) { return obj is LanriNor.Share.SystemSettings && this.Equals((LanriNor.Share.SystemSettings)obj, comp); }
  public bool Equals(LanriNor.Share.SystemSettings obj) { return this.Equals(obj, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer); }
  public sealed override bool Equals(object obj) { return obj is LanriNor.Share.SystemSettings && this.Equals((LanriNor.Share.SystemSettings)obj); }
}


/// <summary>
/// Immutable setting entry made of a name plus optional text, an optional integer and a flag. F#
/// options store None as null, so ValC or ValL may be null at runtime. Test them with the option
/// API or a null check before reading Value.
/// </summary>
[Serializable]
[Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public sealed class AppSetting : System.IEquatable<AppSetting>, System.Collections.IStructuralEquatable, System.IComparable<AppSetting>, System.IComparable, System.Collections.IStructuralComparable {
  [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
  internal string settingName;
  /// <summary>
  /// Read through ValC and returned by getValC; None is a null reference.
  /// </summary>
  [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
  internal Microsoft.FSharp.Core.FSharpOption<string> textValue;
  /// <summary>
  /// Read through ValL; compared and hashed with F# generic operations rather than directly.
  /// </summary>
  [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
  internal Microsoft.FSharp.Core.FSharpOption<int> numberValue;
  /// <summary>
  /// Read through ValB; in comparisons false sorts before true.
  /// </summary>
  [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
  internal bool isEnabled;
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
  public string Setting {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    get { return this.settingName; }
  }

  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
  public Microsoft.FSharp.Core.FSharpOption<string> ValC {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    get { return this.textValue; }
  }

  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
  public Microsoft.FSharp.Core.FSharpOption<int> ValL {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    get { return this.numberValue; }
  }

  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
  public bool ValB {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    get { return this.isEnabled; }
  }

  [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LanriNor.Share.AppSetting))]
  public AppSetting(string setting, Microsoft.FSharp.Core.FSharpOption<string> valC, Microsoft.FSharp.Core.FSharpOption<int> valL, bool valB) {
    this.settingName = setting;
    this.textValue = valC;
    this.numberValue = valL;
    this.isEnabled = valB;
  }

  public override string ToString() { return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<LanriNor.Share.AppSetting, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<LanriNor.Share.AppSetting, string>, Microsoft.FSharp.Core.Unit, string, string, LanriNor.Share.AppSetting>("%+A")).Invoke(this); }
  /// <summary>
  /// Orders by Setting name ordinally, then ValC, then ValL, then ValB. The first non-zero result
  /// is returned as is.
  /// </summary>
  public int CompareTo(LanriNor.Share.AppSetting obj) {
    if ((object)this == (object)obj) {
      return 0;
    } else if ((object)obj == (object)null) {
      return 1;
    } else {
      int c;
      c = System.String.CompareOrdinal(this.settingName, obj.settingName);

      if (c < 0) {
        return c;
      } else if (c > 0) {
        return c;
      } else {
        int c_1;
        // Options are compared with F#'s default generic comparer rather than a supplied one. None
        // sorts before Some, and two Some values compare by their contents, so None < Some "a" <
        // Some "b".
        c_1 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.textValue, obj.textValue);

        if (c_1 < 0) {
          return c_1;
        } else if (c_1 > 0) {
          return c_1;
        } else {
          int c_2;
          // Numbers compare by value, so Some 2 sorts before Some 10 and None before both.
          c_2 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.numberValue, obj.numberValue);

          if (c_2 < 0) {
            return c_2;
          } else if (c_2 > 0) {
            return c_2;
          } else {
            bool x = this.isEnabled;
            bool y = obj.isEnabled;
            return (x ? 1 : 0) - (y ? 1 : 0);
          }
        }
      }
    }
  }

  public int CompareTo(object obj) { return this.CompareTo((LanriNor.Share.AppSetting)obj); }
  /// <summary>
  /// Unlike the one-argument form, this overload passes comp into the option comparisons, so a
  /// custom comparer can change how ValC and ValL order. The name and flag comparisons stay fixed.
  /// </summary>
  public int CompareTo(object obj, System.Collections.IComparer comp) {
    LanriNor.Share.AppSetting x = (LanriNor.Share.AppSetting)obj;
    if ((object)this == (object)obj) {
      return 0;
    } else if ((object)x == (object)null) {
      return 1;
    } else {
      int c;
      c = System.String.CompareOrdinal(this.settingName, x.settingName);

      if (c < 0) {
        return c;
      } else if (c > 0) {
        return c;
      } else {
        int c_1;
        c_1 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.textValue, x.textValue);

        if (c_1 < 0) {
          return c_1;
        } else if (c_1 > 0) {
          return c_1;
        } else {
          int c_2;
          c_2 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.numberValue, x.numberValue);

          if (c_2 < 0) {
            return c_2;
          } else if (c_2 > 0) {
            return c_2;
          } else {
            bool x_1 = this.isEnabled;
            bool y_1 = x.isEnabled;
            return (x_1 ? 1 : 0) - (y_1 ? 1 : 0);
          }
        }
      }
    }
  }

  /// <summary>
  /// Hashes ValB, ValL, ValC and then the name, last field first. The options go through F#'s
  /// generic hashing with comp, which handles None without throwing, while the name uses
  /// string.GetHashCode, with 0 for null.
  /// </summary>
  public int GetHashCode(System.Collections.IEqualityComparer comp) {
    if ((object)this == null) {
      return 0;
    } else { int hashed;
      {
        int combined = 0;
        int hash = this.isEnabled ? 1 : 0;
        combined = -1640531527 + (hash + ((combined << 6) + (combined >> 2)));
        int hash_1 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.numberValue);
        combined = -1640531527 + (hash_1 + ((combined << 6) + (combined >> 2)));
        int hash_2 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.textValue);
        combined = -1640531527 + (hash_2 + ((combined << 6) + (combined >> 2)));
        int h0;
        h0 = this.settingName == null ? 0 : this.settingName.GetHashCode();
        combined = -1640531527 + (h0 + ((combined << 6) + (combined >> 2)));
        hashed = combined;
      } return hashed; }
  }

  public sealed override int GetHashCode() { return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer); }
  /// <summary>
  /// Checks run in declaration order and stop at the first mismatch. The name must match exactly
  /// and ordinally, then both options must match through comp, then the flag.
  /// </summary>
  public bool Equals(LanriNor.Share.AppSetting obj, System.Collections.IEqualityComparer comp) {
    if ((object)this == null) {
      return (object)obj == null;
    } else if ((object)obj == null) {
      return false;
    } else if (!System.String.Equals(this.settingName, obj.settingName)) {
      return false;
    } else if (!Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.textValue, obj.textValue)) {
      return false;
    } else if (!Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.numberValue, obj.numberValue)) {
      return false;
    } else {
      return this.isEnabled == obj.isEnabled;
    }
  }

  public bool Equals(object obj, System.Collections.IEqualityComparer comp) { return obj is LanriNor.Share.AppSetting && this.Equals((LanriNor.Share.AppSetting)obj, comp); }
  /// <summary>
  /// Curried F# function taking the list and the key as separate arguments, as the argument-count
  /// attribute records. It returns the text option of the first entry the key-built predicate
  /// accepts, or None when nothing matches. None is also returned when the matching entry has no
  /// text, so the two cases look the same to the caller. An empty list yields None.
  /// </summary>
  [Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[]{ 1, 1 })]
  public static Microsoft.FSharp.Core.FSharpOption<string> getValC(Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.AppSetting> settings, string key) {
    // TryFind walks the list from the head and stops at the first entry the predicate built from
    // key accepts. With duplicate matches, only the earliest one counts.
    Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.AppSetting> fsharpOption = Microsoft.FSharp.Collections.ListModule.TryFind<LanriNor.Share.AppSetting>(new Comparers.SettingKeyFilters.SettingKeyMatcher(key), settings);
    // A null option is None: no entry matched, so the lookup ends here.
    if (fsharpOption != null) {} else {
      return null;
    }
    Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.AppSetting> fsharpOption_1 = fsharpOption;
    // Value cannot throw here because the null case has already returned. The result is the
    // entry's own ValC option, which may itself be None.
    return fsharpOption_1.Value.textValue;
  }

  public bool Equals(LanriNor.Share.AppSetting obj) { return this.Equals(obj, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer); }
  public sealed override bool Equals(object obj) { return obj is LanriNor.Share.AppSetting && this.Equals((LanriNor.Share.AppSetting)obj); }
}
