/*
 * Provides shared helpers for rights checks, application identity strings, cache-busting keys,
 * duration and byte-content handling, and dotted property lookup by reflection, plus the
 * SystemRight and JTNrEnum enums. A rights check tests the user's right entries by name against
 * one or more SystemRight values, using a small function object that holds the right or the user's
 * rights. The SYS values read AppInfo fields that its static constructor fills once, and that
 * constructor itself reads SYS.appVersion, so the order of its assignments matters. DecodeText
 * calls IsBinaryContent, which counts bytes through ControlCharPredicate. getPropertyValue walks a
 * dotted name through GetCachedProperties, which shares one locked dictionary in PropertyCache.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
namespace LanriNor.Share.Account
{

[CompilationMapping(SourceConstructFlags.Module)]
public static partial class RightsUtil
{
  /// <summary>
  /// Exists stops at the first matching entry, and an empty userRights gives false.
  /// </summary>
  [CompilationArgumentCounts(new int[] {1, 1})]
  internal static bool checkRightExist(IEnumerable<AppUserRights> userRights, SystemRight r)
  {
    // A user holds the right when any entry's name equals the stored name of the right, ignoring
    // case. Renaming a stored SystemRight member therefore breaks the match with stored names.
    return SeqModule.Exists<AppUserRights>(new RightsUtil.RightNameMatcher(r), userRights);
  }

  /// <summary>
  /// Tests each requested right with an AnyRightMatcher built over userRights and stops at the
  /// first that returns true. An empty rights sequence gives false.
  /// </summary>
  [CompilationArgumentCounts(new int[] {1, 1})]
  public static bool hasAnyRight(IEnumerable<SystemRight> rights, 
    IEnumerable<AppUserRights> userRights)
  {
    return SeqModule.Exists<SystemRight>(
      new RightsUtil.AnyRightMatcher(userRights), rights);
  }

  [Serializable]
  internal sealed class RightNameMatcher : FSharpFunc<AppUserRights, bool>
  {
    public SystemRight Right;

    [DebuggerNonUserCode]
    internal RightNameMatcher(SystemRight r)
    {
      this.Right = r;
    }

    public override bool Invoke(AppUserRights x)
    {
      // storedName is evaluated again for every entry tested. An entry whose name is null never
      // matches, because Equals with a null argument returns false.
      return RightsUtil.storedName(this.Right).Equals(x.name, StringComparison.OrdinalIgnoreCase);
    }
  }

  [Serializable]
  internal sealed partial class CandidateRightsMatcher : FSharpFunc<SystemRight, bool>
  {
    public IEnumerable<AppUserRights> userRights;

    [DebuggerNonUserCode]
    internal CandidateRightsMatcher(IEnumerable<AppUserRights> userRights)
    {
      this.userRights = userRights;
    }
  }

  [Serializable]
  internal sealed partial class PredicateWrapper : FSharpFunc<SystemRight, bool>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<SystemRight, bool> func1;

    [DebuggerNonUserCode]
    internal PredicateWrapper(FSharpFunc<SystemRight, bool> func1)
    {
      this.func1 = func1;
    }
  }

  [Serializable]
  internal sealed partial class AnyRightMatcher : FSharpFunc<SystemRight, bool>
  {
    public IEnumerable<AppUserRights> userRights;

    [DebuggerNonUserCode]
    internal AnyRightMatcher(IEnumerable<AppUserRights> userRights)
    {
      this.userRights = userRights;
    }
  }

  [Serializable]
  internal sealed partial class RequiredRightsMatcher : FSharpFunc<IEnumerable<AppUserRights>, bool>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpList<SystemRight>
      rights;

    [DebuggerNonUserCode]
    internal RequiredRightsMatcher(FSharpList<SystemRight> rights)
    {
      this.rights = rights;
    }
  }
}
}

namespace Comparers
{
/// <summary>
/// Holds the F# closure class that compares a setting's name against one captured key.
/// </summary>
internal static class SettingKeyFilters
{
  [Serializable]
  internal sealed class SettingKeyMatcher : FSharpFunc<LanriNor.Share.AppSetting, bool>
  {
    public string key;

    [DebuggerNonUserCode]
    internal SettingKeyMatcher(string key)
    {
      this.key = key;
    }

    /// <summary>
    /// string.Equals(string, string) is an ordinal, case-sensitive comparison: "Theme" does not
    /// match "theme", and a null name matches only a null key.
    /// </summary>
    public override bool Invoke(LanriNor.Share.AppSetting x)
    {
      return string.Equals(x.settingName, this.key);
    }
  }
}
}

[CompilationMapping(SourceConstructFlags.Module)]
public static class SYS
{
  /// <summary>
  /// Reading any of these values first runs the AppInfo static constructor, so all four are fixed
  /// for the life of the process.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  public static string ProductName
  {
    get
    {
      return Comparers.AppInfo.ProductName;
    }
  }

  [CompilationMapping(SourceConstructFlags.Value)]
  public static string appVersion
  {
    get
    {
      return Comparers.AppInfo.AppVersion;
    }
  }

  [CompilationMapping(SourceConstructFlags.Value)]
  public static string serverDllName
  {
    get
    {
      return Comparers.AppInfo.ServerDllName;
    }
  }

  [CompilationMapping(SourceConstructFlags.Value)]
  public static string cacheByAppVersion
  {
    get
    {
      return Comparers.AppInfo.CacheKeyByVersion;
    }
  }

  /// <summary>
  /// Builds "cacheKey=&lt;ticks&gt;", so each distinct instant gives a distinct key, for example
  /// "cacheKey=638000000000000000".
  /// </summary>
  // The paths of the SystemPaths module (005), read through SYS by the starter and the server.
  public static string externalLogoFile => SystemPaths.externalLogoFile;

  public static string logFolder => SystemPaths.logFolder;

  public static string serverLogFile => SystemPaths.serverLogFile;

  /// <summary>
  /// Only Ticks goes into the key, so two DateTime values that differ only in Kind give the same
  /// key.
  /// </summary>
  public static string cacheByDate(DateTime x)
  {
    return PrintfModule.PrintFormatToStringThen<string>(new
        PrintfFormat<string, Unit, string, string, Tuple<string, long>>("%P()=%P()",
        new object[] {"cacheKey", x.Ticks}, null));
  }

  public static string cacheByOptionDate(FSharpOption<DateTime> x)
  {
    FSharpOption<DateTime> fsharpOption = x;
    // An F# None option is represented as null, so the null test is the None case; otherwise the
    // key is built exactly as in cacheByDate.
    FSharpOption<string> cacheKeyOption = fsharpOption == null ? (FSharpOption<string>) null :
      FSharpOption<string>.
      Some(
        PrintfModule.PrintFormatToStringThen<string>(new
          PrintfFormat<string, Unit, string, string, Tuple<string, long>>("%P()=%P()",
          new object[] {"cacheKey", fsharpOption.Value.Ticks}, null)));
    FSharpOption<string> fsharpOption2 = cacheKeyOption;
    // An absent date gives the empty string instead of a key.
    if (fsharpOption2 == null)
      return "";
    else
      return fsharpOption2.Value;
  }

  /// <summary>
  /// These are compile-time constants, so their values are copied into each calling assembly, and a
  /// change takes effect there only after that assembly is rebuilt.
  /// </summary>
  [Literal]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public const int MajorVersion = 25;
  [Literal]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public const int MinorVersion = 1;
  [Literal]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public const string Product = "LanriNor.Web";
  [Literal]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public const string ClientModeKey = "client-mode";
  [Literal]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public const string ClientRouteSegment = "client";
  [Literal]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public const string ServerRouteSegment = "light";
  [Literal]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public const string DocsRouteSegment = "client/docs";
  [Literal]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public const string
    TempReportSegment = "temp-reports";
  [Literal]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public const string
    ExternalLogoFileName = "external-logo.png";
}

namespace Comparers
{
  /// <summary>
  /// Holds the identity strings that SYS exposes. They are computed once, in the static
  /// constructor, when SYS first reads one of them.
  /// </summary>
  internal static class AppInfo
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly string ProductName;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly string AppVersion;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly string ServerDllName;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly string
      CacheKeyByVersion;

    static AppInfo()
    {
      // This produces "LanriNor WebApp 2025.1". The 25 and 1 repeat SYS.MajorVersion and
      // MinorVersion and must be changed together with them.
      AppInfo.ProductName = PrintfModule.PrintFormatToStringThen<string>(new
          PrintfFormat<string, Unit, string, string, Tuple<string, int, int>>
          ("%P() 20%P().%P()", new object[] {"LanriNor WebApp", 25, 1}, null));
      AppInfo.AppVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
      AppInfo.ServerDllName = "LanriNor.Web" + ".Server";
      AppInfo.CacheKeyByVersion = "cacheKey" + "=" + SYS.appVersion + ".001";
    }
  }
}

[CompilationMapping(SourceConstructFlags.Module)]
[AutoOpen]
public static partial class Utils
{
  /// <summary>
  /// F# path-join operator: a null or empty side yields the other side unchanged, so "logs" joined
  /// with "" gives "logs" and no separator is added.
  /// </summary>
  [SpecialName]
  [CompilationArgumentCounts(new int[] {1, 1})]
  public static string op_LessDivideGreater(string x1, string x2)
  {
    if (string.IsNullOrEmpty(x1))
      return x2;
    if (string.IsNullOrEmpty(x2))
      return x1;
    // Path.Combine discards x1 when x2 is rooted, so "data" joined with "/tmp" gives "/tmp".
    return Path.Combine(x1, x2);
  }

  [CompilationArgumentCounts(new int[] {1, 0})]
  public static FSharpList<Tuple<string, JsonElement>> FlattenJson(JsonElement v)
  {
    // Passes an empty string as the first argument to flattenJson.
    return Utils.flattenJson(string.Empty, v);
  }

  [CompilationArgumentCounts(new int[] {1, 0})]
  public static string FormatDuration(TimeSpan ts)
  {
    StringBuilder stringBuilder = new StringBuilder();
    // TimeSpan components carry the sign of the whole span, so the sign is written once and each
    // part is written as its absolute value. A span of -90 seconds gives "-1m 30s".
    if (ts.TotalMilliseconds < 0.0)
    {
      stringBuilder.Append("-");
    }

    // Zero components are skipped, and milliseconds are ignored. A zero span gives "", and -500 ms
    // gives just "-".
    if (ts.Days != 0)
    {
      stringBuilder.Append(Math.Abs(ts.Days)).Append("d ");
    }

    if (ts.Hours != 0)
    {
      stringBuilder.Append(Math.Abs(ts.Hours)).Append("h ");
    }

    if (ts.Minutes != 0)
    {
      stringBuilder.Append(Math.Abs(ts.Minutes)).Append("m ");
    }

    if (ts.Seconds != 0)
    {
      // Only the seconds part has no trailing space, so a span of exactly 2 hours gives "2h " with
      // a space at the end.
      stringBuilder.Append(Math.Abs(ts.Seconds)).Append("s");
    }

    return stringBuilder.ToString();
  }

  public static FSharpValueOption<TimeSpan> ParseDuration(string str)
  {
    double num;
    // A plain number is read as seconds using the current culture, so "90" gives 1:30, and "1.5"
    // gives 1.5 seconds only where '.' is the decimal separator.
    FSharpOption<double> parsedSeconds = double.TryParse(str, out num)
      ? FSharpOption<double>.Some(num)
      : ((FSharpOption<double>)null);
    FSharpOption<double> fsharpOption = parsedSeconds;
    if (fsharpOption != null)
      return FSharpValueOption<TimeSpan>.NewValueSome(TimeSpan.FromSeconds(fsharpOption.Value));
    // Group 1 is an optional leading minus, and groups 2 to 5 are days, hours, minutes and
    // seconds, each optional and in that order.
    Regex regex = new Regex(
      "(?:(-))?\\s*(?:(\\d+)d)?\\s*(?:(\\d+)h)?\\s*(?:(\\d+)m)?\\s*(?:(\\d+)s)?",
      RegexOptions.IgnoreCase);
    // Every part of the pattern is optional, so Match finds at least an empty match in any
    // non-null string. Text with no recognised part therefore gives a zero TimeSpan here, and a
    // null str throws.
    Match match = regex.Match(str);
    if (!match.Success)
      return FSharpValueOption<TimeSpan>.ValueNone;
    int num2 = match.Groups[1].Success ? -1 : 1;
    // int.Parse throws OverflowException on a digit run too long for an int.
    int num3 = match.Groups[2].Success ? int.Parse(match.Groups[2].Value) : 0;
    int num4 = match.Groups[3].Success ? int.Parse(match.Groups[3].Value) : 0;
    int num5 = match.Groups[4].Success ? int.Parse(match.Groups[4].Value) : 0;
    int num6 = match.Groups[5].Success ? int.Parse(match.Groups[5].Value) : 0;
    // The constructor normalises oversized parts: "90m" gives 1:30:00 and "30h" gives 1.06:00:00.
    TimeSpan x = new TimeSpan(num3, num4, num5, num6);
    // The sign is applied last by multiplying by -1 or 1, so "-1h 30m" gives -1:30:00.
    return FSharpValueOption<TimeSpan>.NewValueSome(x.Multiply((double)num2));
  }

  public static bool IsBinaryContent(byte[] bytes)
  {
    // An empty array counts as text.
    if (bytes.Length == 0)
      return false;
    bool flag = false;
    int num = 0;
    // Scans until the first zero byte. Any NUL marks the content as binary, whatever the other
    // bytes are.
    do
      flag = flag || 0 == bytes[num];
    while (!flag && ++num < bytes.Length);
    if (flag)
      return true;
    num = SeqModule.Length<byte>(SeqModule.Filter<byte>(
      Utils.ControlCharPredicate.Instance, bytes));
    // The ratio must be strictly above 0.3: 4 control bytes in 10 gives 0.4 and counts as binary,
    // while 3 in 10 gives 0.3 and does not.
    return (double)num / (double)bytes.Length > 0.3;
  }

  public static FSharpValueOption<string> DecodeText(byte[] bytes,
                                                     [OptionalArgument] FSharpOption<bool>
                                                       checkBytes)
  {
    // When checkBytes is omitted it defaults to true, so content that IsBinaryContent flags is
    // rejected before any decoding.
    if (Operators.DefaultArg<bool>(checkBytes, true) && Utils.IsBinaryContent(bytes))
      return FSharpValueOption<string>.ValueNone;
    // The base64 attempt comes first, and its result wins whenever it yields a value.
    FSharpValueOption<string> fsharpValueOption =
      Utils.decodeBytesTryBase64(bytes);
    if (fsharpValueOption.IsValueSome)
      return FSharpValueOption<string>.NewValueSome(fsharpValueOption.Item);
    FSharpValueOption<string> result;
    try
    {
        // Encoding.Default is UTF-8 on .NET Core and later, and the system ANSI code page on .NET
        // Framework.
        result =  FSharpValueOption<string>.NewValueSome(Encoding.Default.GetString(bytes));
    }
    catch (Exception)
    {
      result = FSharpValueOption<string>.ValueNone;
    }
    return result;
  }

  [Serializable]
  internal sealed class ControlCharPredicate : FSharpFunc<byte, bool>
  {
    /// <summary>
    /// The predicate holds no state, so one shared instance serves every call.
    /// </summary>
    internal static readonly Utils.ControlCharPredicate Instance = new Utils.ControlCharPredicate();

    [DebuggerNonUserCode]
    internal ControlCharPredicate()
    {
    }

    public override bool Invoke(byte b)
    {
      // Bytes below 32 count as control characters, except tab (9), line feed (10) and carriage
      // return (13). Bytes 32 and above never count.
      if ((int)b < 32 && (int)b != 9 && (int)b != 10)
        return (int)b != 13;
      else
        return false;
    }
  }

  [CompilationMapping(SourceConstructFlags.Module)]
  public static partial class Obj
  {
    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Dictionary<Type, PropertyInfo[]> propertiesMap
    {
      get
      {
        return Comparers.PropertyCache.PropertyInfoCache;
      }
    }

    /// <summary>
    /// The cache is keyed by ty, but the array comes from value.GetType(). The two agree because
    /// getPropertyValue passes value.GetType() as ty. GetProperties returns the public properties
    /// only.
    /// </summary>
    internal static PropertyInfo[] GetCachedProperties(object value, Type ty, Unit unitVar0)
    {
      // Locking the shared dictionary serialises the check, the fill and the read, because
      // Dictionary is not safe for concurrent writes.
      lock (propertiesMap)
      {
        if (!propertiesMap.ContainsKey(ty))
          propertiesMap[ty] = value.GetType().GetProperties();
        return propertiesMap[ty];
      }
    }

    [CompilationArgumentCounts(new int[] {1, 1, 1})]
    public static string getPropertyValue(string name, int splitIndex, object value)
    {
      // A null object gives an empty string at any depth of the path.
      if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<object>(value, null))
        return string.Empty;
      Type type = value.GetType();
      // splitIndex marks the start of the current segment. For "Address.City" from 0, the dot is
      // at 7, so "Address" is looked up and the call recurses on its value from index 8. The last
      // segment, with no dot after it, goes to matchProperty.
      int num = name.IndexOf('.', splitIndex);
      FSharpOption<string> propertyValue;
      if (num >= 0)
      {
        FSharpOption<PropertyInfo> property = SeqModule.TryFind<PropertyInfo>(
          new PropertyNameSegmentMatcher(name, splitIndex, num),
          GetCachedProperties(value, type, null));
        // A segment that names no property ends the walk and gives an empty string.
        propertyValue = property == null
          ? null
          : FSharpOption<string>.Some(getPropertyValue(name, num + 1, property.Value.GetValue(value)));
      }
      else
        propertyValue = matchProperty(name, splitIndex, value, type, null);
      FSharpOption<string> fsharpOption = propertyValue;
      string result = string.Empty;
      if (fsharpOption == null)
        return result;
      else
        return fsharpOption.Value;
    }

    [Serializable]
    internal sealed class PropertyNameSuffixMatcher : FSharpFunc<PropertyInfo, bool>
    {
      public string name;
      public int splitIndex;

      [DebuggerNonUserCode]
      internal PropertyNameSuffixMatcher(string name, int splitIndex)
      {
        this.name = name;
        this.splitIndex = splitIndex;
      }

      /// <summary>
      /// Matches when the property name equals the whole rest of name from splitIndex onward,
      /// compared ordinally and with case.
      /// </summary>
      public override bool Invoke(PropertyInfo p)
      {
        return MemoryExtensions.AsSpan(p.Name).SequenceEqual<char>(MemoryExtensions.AsSpan(this.name).Slice(this.splitIndex));
      }
    }

    [Serializable]
    internal sealed class PropertyNameSegmentMatcher : FSharpFunc<PropertyInfo, bool>
    {
      public string name;
      public int splitIndex;
      public int index;

      [DebuggerNonUserCode]
      internal PropertyNameSegmentMatcher(string name, int splitIndex, int index)
      {
        this.name = name;
        this.splitIndex = splitIndex;
        this.index = index;
      }

      public override bool Invoke(PropertyInfo p)
      {
        // Compares the characters from splitIndex up to, but not including, index. For
        // "Address.City" with 0 and 7 that is "Address", compared ordinally and with case.
        return
          MemoryExtensions.AsSpan(this.name).Slice(this.splitIndex, 
              this.index - this.splitIndex).SequenceEqual<char>(p.Name);
      }
    }
  }

  [CompilationMapping(SourceConstructFlags.Module)]
  public static class Nullable
  {
    /// <summary>
    /// The default comes first, so the function can be applied to the default and then used in a
    /// pipeline.
    /// </summary>
    [CompilationArgumentCounts(new int[] {1, 1})]
    public static T defaultValue<T>(T v, System.Nullable<T> x) where T :
      struct
    {
      if (x.HasValue)
        return x.Value;
      return v;
    }

    [CompilationArgumentCounts(new int[] {1, 1})]
    public static System.Nullable<T> ensureNot<T>(T v, System.Nullable<T> x) where T : struct
    {
      System.Nullable<T> none = default(System.Nullable<T>);
      // Turns one chosen value into null: with v 0, an input of 0 gives null, while 5 or null pass
      // through unchanged. F# generic equality is used for the comparison.
      if (x.HasValue && LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<T>(x.Value, v))
        return none;
      return x;
    }
  }
}

namespace Comparers
{
  internal static class PropertyCache
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Dictionary<Type, PropertyInfo[]>
      PropertyInfoCache;

    static PropertyCache()
    {
      // One dictionary is shared by every reflection lookup in the process. Access to it goes
      // through the lock in GetCachedProperties.
      PropertyCache.PropertyInfoCache = new Dictionary<Type, PropertyInfo[]>();
    }
  }
}

namespace LanriNor.Share
{

  /// <summary>
  /// In F#, RequireQualifiedAccess means each case must be written as SystemRight.Name.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.SumType)]
  [Serializable]
  [RequireQualifiedAccess]
  public enum SystemRight
  {
    Addresses = 0,
    Administration = 1,
    CAMs = 2,
    Catalogs = 3,
    ChangePWD = 4,
    Classes = 5,
    CutData_ND = 6,
    CutData_R = 7,
    CutData_W = 8,
    DXFConfig = 9,
    Groups = 10,
    Lists_ND = 11,
    Lists_R = 12,
    Lists_W = 13,
    LogisticsSetup = 14,
    MEM = 15,
    Machines = 16,
    Masks = 17,
    MatchCodes = 18,
    Materials = 19,
    NCFolder_CST = 20,
    NCFolder_D = 21,
    NCFolder_ID = 22,
    NCFolder_M = 23,
    NCFolder_N = 24,
    NCFolder_R = 25,
    NCFolder_S = 26,
    NCFolder_W = 27,
    NCOFiles_RA = 28,
    NCOFiles_RE = 29,
    NCOFiles_RF = 30,
    NCOFiles_RG = 31,
    PCS_Duplos_R = 32,
    PCS_Duplos_W = 33,
    PCS_JC00_R = 34,
    PCS_JC00_W = 35,
    PCS_JC10_R = 36,
    PCS_JC10_W = 37,
    PCS_JC20_R = 38,
    PCS_JC20_W = 39,
    PCS_JC30_R = 40,
    PCS_JC30_W = 41,
    PCS_JC40_R = 42,
    PCS_JC40_W = 43,
    PCS_JC50_R = 44,
    PCS_JC50_W = 45,
    PCS_JC60_R = 46,
    PCS_JC60_W = 47,
    PCS_JC70_R = 48,
    PCS_JC70_W = 49,
    PCS_JC80_R = 50,
    PCS_JC80_W = 51,
    PCS_JobMaster_R = 52,
    PCS_JobMaster_W = 53,
    PCS_JobToolLists_R = 54,
    PCS_JobToolLists_W = 55,
    PCS_Locations_R = 56,
    PCS_Locations_W = 57,
    PCS_Reset_R = 58,
    PCS_Reset_W = 59,
    PCS_UnrestrictedNetListEdit = 60,
    PCS_UserManagement_R = 61,
    PCS_UserManagement_W = 62,
    Parts_ND = 63,
    Parts_R = 64,
    Parts_W = 65,
    Pics_ND = 66,
    Pics_R = 67,
    Pics_W = 68,
    Presetting = 69,
    PriceList = 70,
    QCNCLic = 71,
    QLanriNorLic = 72,
    RC_cascade = 73,
    RC_settings = 74,
    RC_tracking = 75,
    RC_users = 76,
    RptDesigner = 77,
    ToolPartsCatalog = 78,
    Tools_ND = 79,
    Tools_R = 80,
    Tools_W = 81,
    /// <summary>
    /// This value lies outside the 0 to 81 run of stored rights, and ToolWriteDuplosPartial below
    /// shares it.
    /// </summary>
    WW_PCS_duplo_transfer = 2001,

    // The names below are the ones other parts use. Each stands for the stored right whose value it
    // shares, so a check for it is a check for that stored right; the stored name is matched through
    // RightsUtil.storedName (the first name declared for a value). Names with a value of their own
    // (3001 and up) have no stored counterpart; they match only a right stored under that name.
    UserManagement = PCS_UserManagement_W,
    EditUser = PCS_UserManagement_W,
    UpdateClassFirstPrinciple = Classes,
    RightToolTypeModify = Classes,
    ToolReadOrders = PCS_JobMaster_R,
    OrderViewing = PCS_JobMaster_R,
    Works = PCS_JobMaster_R,
    WorkUse = PCS_JobMaster_R,
    ToolWriteOrders = PCS_JobMaster_W,
    ToolOrderDelete = PCS_JobMaster_W,
    WorksProcessing = PCS_JobMaster_W,
    JobEnter = PCS_JobMaster_W,
    JobChange = PCS_JobMaster_W,
    JobMarkForDeletion = PCS_JobMaster_W,
    WorkManagersOrdersOkFail = PCS_JobMaster_W,
    WorkManagersOrdersMark = PCS_JobMaster_W,
    WorkManagersOrdersAccept = PCS_JobMaster_W,
    EditJob = PCS_JobMaster_W,
    ExecuteAddJob = PCS_JobMaster_W,
    MachiningLeanProcessSetup = PCS_JobMaster_W,
    WorkTools = PCS_JobToolLists_R,
    WorkToolsBuilding = PCS_JobToolLists_W,
    WorkToolsRedemption = PCS_JobToolLists_W,
    EditJobToolCart = PCS_JobToolLists_W,
    SetToolCartPickingOk = PCS_JobToolLists_W,
    ToolReadLocations = PCS_Locations_R,
    WorkSpaceZpVpView = PCS_Locations_R,
    ToolWriteLocations = PCS_Locations_W,
    WorkSpaceZpVpUseStorage = PCS_Locations_W,
    EditLocations = PCS_Locations_W,
    EditLocationPlaces = PCS_Locations_W,
    MachiningLeanMlocationSetup = PCS_Locations_W,
    ToolReadDuplos = PCS_Duplos_R,
    OrdersDuplos = PCS_Duplos_R,
    ToolWriteDuplos = PCS_Duplos_W,
    WorksheetDuplosEntry = PCS_Duplos_W,
    WorksheetDuplosEntryEdit = PCS_Duplos_W,
    WorksheetDuplosEntryEntry = PCS_Duplos_W,
    OrdersDuplosEntry = PCS_Duplos_W,
    OrdersDuplosProcessing = PCS_Duplos_W,
    ToolDuploEdit = PCS_Duplos_W,
    ToolProcessEdit = PCS_Duplos_W,
    ToolWriteDuplosPartial = WW_PCS_duplo_transfer,
    Settings_Logistics = LogisticsSetup,
    Settings_General = Administration,
    Settings = Administration,
    Manage = Administration,
    RightsGroup = Administration,
    Admin = Administration,
    admin = Administration,
    IsSuperAdmin = Administration,
    AdministratorRead = Administration,
    ViewCutData = CutData_R,
    AddCutData = CutData_W,
    UpdateCutData = CutData_W,
    ToolView = Tools_R,
    UpdateTool = Tools_W,
    AddTool = Tools_W,
    EditTool = Tools_W,
    ToolInsert = Tools_W,
    ToolUpdate = Tools_W,
    ToolEdit = Tools_W,
    UpdateToolAdmin = Tools_ND,
    ManageTool = Tools_ND,
    UpdateToolList = Lists_W,
    AddToolList = Lists_W,
    ToolListCreate = Lists_W,
    ToolListEdit = Lists_W,
    EditToolLists = Lists_W,
    UpdateToolListAdmin = Lists_ND,
    UpdatePart = Parts_W,
    AddPart = Parts_W,
    ToolPartEdit = Parts_W,
    EditToolParts = Parts_W,
    UpdatePartAdmin = Parts_ND,
    ToolPartAdmin = Parts_ND,
    ChangeRcState = RC_users,
    RCEdit = RC_users,
    ResourceEdit = Pics_W,
    SystemRight_Machine = Machines,
    Read_NC_FolderDetails = NCFolder_R,
    Execute_NC_SpecialFunctions = NCFolder_S,
    SpecialFunctions = NCFolder_S,
    NetControl = PCS_UnrestrictedNetListEdit,
    NCControlGroup = 3001,
    AllWrite = 3002,
    ProcessMachining = 3003,
    MainBoard = 3004,
    UpdateProject = 3005,
    YandexDisk = 3006,
    Tap5189 = 3007,
    Tap5191 = 3008,
    橇裝件表_修改 = 3009,
  }
}

namespace LanriNor.Share.Process
{

  /// <summary>
  /// The values skip from 4 to 20, and no member has the value 0, so default(JTNrEnum) matches none
  /// of the named cases.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.SumType)]
  [Serializable]
  public enum JTNrEnum
  {
    easy = 1,
    brutto = 2,
    netto = 3,
    full = 4,
    toolsite = 20

  }
}
