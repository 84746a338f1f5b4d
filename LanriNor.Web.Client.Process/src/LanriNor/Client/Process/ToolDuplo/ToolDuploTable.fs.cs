/*
 * Turns a count of seconds into text such as "1d 1h 1m 1s". formatLifeTime passes a (text so far,
 * seconds left) pair through three DurationUnitSplitter stages for days, hours and minutes, then
 * adds the seconds that remain. Each stage builds its text through a curried printf function, and
 * the small wrapper classes adapt that function one argument at a time.
 */
using Fun.Blazor;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace LanriNor.Client.Process.ToolDuplo;

public static class ToolDuploTableModule
{
  /// <summary>
  /// Puts a separating space after text that is already there, so the next unit does not run into
  /// it; null or empty input gives "".
  /// </summary>
  internal static string AppendSpaceIfNotEmpty(string x)
  {
    if (string.IsNullOrEmpty(x))
    {
      return "";
    }

    return (x) + (" ");
  }

  /// <summary>
  /// Returns the splitter typed as an F# function, so callers apply it with Invoke and can chain
  /// its output pair into the next stage.
  /// </summary>
  internal static FSharpFunc<Tuple<string, int>, Tuple<string, int>> CreateDurationUnitSplitter(string unit, int divisor)
  {
    DurationUnitSplitter splitter = new DurationUnitSplitter(unit, divisor);
    return splitter;
  }

  /// Format seconds to d,h,m,s
  public static string formatLifeTime(double s)
  {
    FSharpFunc<string, FSharpFunc<int, string>> formatter;
    int seconds;
    // The double is cast to int, which cuts off any fraction, so 59.9 becomes 59 and is shown as
    // "59s".
    Tuple<string, int> defaultArg = new Tuple<string, int>("", (int)s);
    // The order goes from largest to smallest unit, and it matters: each stage only divides the
    // remainder left by the stage before it. For 90061: days gives ("1d", 3661), hours gives ("1d
    // 1h", 61), minutes gives ("1d 1h 1m", 1).
    Tuple<string, int> afterDays = CreateDurationUnitSplitter("d", 86400).Invoke(defaultArg);
    Tuple<string, int> afterHours = CreateDurationUnitSplitter("h", 3600).Invoke(afterDays);
    Tuple<string, int> afterMinutes = CreateDurationUnitSplitter("m", 60).Invoke(afterHours);
    string prefix = afterMinutes.Item1;
    seconds = afterMinutes.Item2;
    // Seconds are always printed, even when zero, so 3600 gives "1h 0s" and 0 gives "0s".
    formatter = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<int, string>>>(new PrintfFormat<FSharpFunc<string, FSharpFunc<int, string>>, Unit, string, string, Tuple<string, int>>("%s%ds"));
    return FSharpFunc<string, int>.InvokeFast<string>(new PrefixFormatter(formatter), AppendSpaceIfNotEmpty(prefix), seconds);
  }

  /// <summary>
  /// Passes a string straight through to the wrapped function; it is the last stage of the curried
  /// label formatter.
  /// </summary>
  [Serializable]
  internal sealed class StringToStringFunc : FSharpFunc<string, string>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<string, string> Inner;

    [DebuggerNonUserCode]
    internal StringToStringFunc(FSharpFunc<string, string> inner)
    {
      this.Inner = inner;
    }

    public override string Invoke(string value)
    {
      return Inner.Invoke(value);
    }
  }

  /// <summary>
  /// Applies the number to the wrapped function and wraps the string function that comes back.
  /// </summary>
  [Serializable]
  internal sealed class IntCurriedFunc : FSharpFunc<int, FSharpFunc<string, string>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, FSharpFunc<string, string>> Inner;

    [DebuggerNonUserCode]
    internal IntCurriedFunc(FSharpFunc<int, FSharpFunc<string, string>> inner)
    {
      this.Inner = inner;
    }

    public override FSharpFunc<string, string> Invoke(int number)
    {
      FSharpFunc<string, string> next = Inner.Invoke(number);
      return new StringToStringFunc(next);
    }
  }

  /// <summary>
  /// Takes the label prefix first and returns the rest of the "%s%d%s" formatter, wrapped.
  /// </summary>
  [Serializable]
  internal sealed class LabelFormatter : FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, string>>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, string>>> Inner;

    [DebuggerNonUserCode]
    internal LabelFormatter(FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, string>>> inner)
    {
      this.Inner = inner;
    }

    public override FSharpFunc<int, FSharpFunc<string, string>> Invoke(string prefix)
    {
      FSharpFunc<int, FSharpFunc<string, string>> next = Inner.Invoke(prefix);
      return new IntCurriedFunc(next);
    }
  }

  /// <summary>
  /// One unit step: it divides the seconds by Divisor, adds "&lt;quotient&gt;&lt;unit&gt;" to the
  /// text, and passes the remainder on.
  /// </summary>
  [Serializable]
  internal sealed class DurationUnitSplitter : FSharpFunc<Tuple<string, int>, Tuple<string, int>>
  {
    public string unit;

    public int Divisor;

    [DebuggerNonUserCode]
    internal DurationUnitSplitter(string unit, int divisor)
    {
      this.unit = unit;
      this.Divisor = divisor;
    }

    public override Tuple<string, int> Invoke(Tuple<string, int> tupledArg)
    {
      int quotient;
      // C# integer division truncates toward zero, so a negative input gives negative parts, for
      // example -90 gives "-1m -30s".
      quotient = tupledArg.Item2 / Divisor;
      int remainder = tupledArg.Item2 % Divisor;
      string label = AppendSpaceIfNotEmpty(tupledArg.Item1);
      // A zero quotient leaves the text as it was, with no space added, so empty units are
      // skipped; the space is added only when a unit is actually written.
      return (quotient == 0) ? new Tuple<string, int>(tupledArg.Item1, remainder) : new Tuple<string, int>(FSharpFunc<string, int>.InvokeFast<string, string>(new LabelFormatter(PrintfModule.PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, string>>>>(new PrintfFormat<FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, string>>>, Unit, string, string, Tuple<string, int, string>>("%s%d%s"))), label, quotient, unit), remainder);
    }
  }

  /// <summary>
  /// Final wrapper in the seconds formatter chain; it applies the seconds to the wrapped function.
  /// </summary>
  [Serializable]
  internal sealed class IntToStringFunc : FSharpFunc<int, string>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, string> Inner;

    [DebuggerNonUserCode]
    internal IntToStringFunc(FSharpFunc<int, string> inner)
    {
      this.Inner = inner;
    }

    public override string Invoke(int number)
    {
      return Inner.Invoke(number);
    }
  }

  /// <summary>
  /// Takes the prefix, which formatLifeTime has already given a trailing space when it is not
  /// empty, and returns a function that waits for the seconds.
  /// </summary>
  [Serializable]
  internal sealed class PrefixFormatter : FSharpFunc<string, FSharpFunc<int, string>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<string, FSharpFunc<int, string>> Inner;

    [DebuggerNonUserCode]
    internal PrefixFormatter(FSharpFunc<string, FSharpFunc<int, string>> inner)
    {
      this.Inner = inner;
    }

    public override FSharpFunc<int, string> Invoke(string prefix)
    {
      FSharpFunc<int, string> next = Inner.Invoke(prefix);
      return new IntToStringFunc(next);
    }
  }
}
