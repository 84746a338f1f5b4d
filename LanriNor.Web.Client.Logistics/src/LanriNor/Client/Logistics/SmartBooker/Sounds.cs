/*
 * Holds the six sound names for booking events as an immutable record with structural equality.
 * Two values are equal only when all six strings match ordinally, and the hash mixes all six
 * fields. DefaultValue supplies the built-in sounds. Hooks_IFH reads entryAcceptedSound through
 * PlayAudioForConfig.
 */
namespace LanriNor.Client.Logistics.SmartBooker;

using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;

/// <summary>
/// The sound played for each booking event: the name of an uploaded audio, or one of the built-in
/// "Success"/"Error". The field order is the constructor order the GeneralConfigView setters use.
/// </summary>
[Serializable, CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class Sounds : IEquatable<Sounds>, IStructuralEquatable
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal string entryAcceptedSound;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal string entryDeniedSound;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal string errorSound;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal string bookingDoneSound;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal string notBookedSound;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal string belowMinimumInventorySound;

  [CompilationMapping(SourceConstructFlags.Field, 0)]
  public string EntryAcceptedSound => entryAcceptedSound;
  [CompilationMapping(SourceConstructFlags.Field, 1)]
  public string EntryDeniedSound => entryDeniedSound;
  [CompilationMapping(SourceConstructFlags.Field, 2)]
  public string ErrorSound => errorSound;
  [CompilationMapping(SourceConstructFlags.Field, 3)]
  public string BookingDoneSound => bookingDoneSound;
  [CompilationMapping(SourceConstructFlags.Field, 4)]
  public string NotBookedSound => notBookedSound;
  [CompilationMapping(SourceConstructFlags.Field, 5)]
  public string BelowMinimumInventorySound => belowMinimumInventorySound;

  /// <summary>
  /// Arguments are stored as given, nulls included. The positional order must match the field
  /// indexes on the properties above.
  /// </summary>
  public Sounds(string entryAcceptedSound, string entryDeniedSound, string errorSound, string bookingDoneSound, string notBookedSound, string belowMinimumInventorySound)
  {
    this.entryAcceptedSound = entryAcceptedSound;
    this.entryDeniedSound = entryDeniedSound;
    this.errorSound = errorSound;
    this.bookingDoneSound = bookingDoneSound;
    this.notBookedSound = notBookedSound;
    this.belowMinimumInventorySound = belowMinimumInventorySound;
  }

  /// <summary>Accepted and done steps play the built-in "Success", refusals and faults "Error".</summary>
  public static Sounds DefaultValue => new("Success", "Error", "Error", "Success", "Error", "Error");

  /// <summary>
  /// Prints the record with the F# %+A format, which shows field names with their values.
  /// </summary>
  public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Sounds, string>, Unit, string, string, Sounds>("%+A")).Invoke(this);

  /// <summary>
  /// Folds the fields in reverse order, from belowMinimumInventorySound back to entryAcceptedSound,
  /// and a null field counts as 0. Each step adds the field hash and shifted copies of the running
  /// value to a fixed constant. Because .NET string hashes differ between process runs, the result
  /// is only meaningful within one run.
  /// </summary>
  public int GetHashCode(IEqualityComparer comp)
  {
    int num = 0;
    foreach (var s in new[] { belowMinimumInventorySound, notBookedSound, bookingDoneSound, errorSound, entryDeniedSound, entryAcceptedSound })
      num = -1640531527 + ((s?.GetHashCode() ?? 0) + (num << 6) + (num >> 2));
    return num;
  }
  public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  /// <summary>
  /// Compares field by field and does not use the comparer. Anything that is not a Sounds is
  /// unequal.
  /// </summary>
  public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as Sounds);
  /// <summary>
  /// string.Equals compares ordinally and treats two nulls as equal.
  /// </summary>
  public bool Equals(Sounds obj) =>
    obj != null
    && string.Equals(entryAcceptedSound, obj.entryAcceptedSound)
    && string.Equals(entryDeniedSound, obj.entryDeniedSound)
    && string.Equals(errorSound, obj.errorSound)
    && string.Equals(bookingDoneSound, obj.bookingDoneSound)
    && string.Equals(notBookedSound, obj.notBookedSound)
    && string.Equals(belowMinimumInventorySound, obj.belowMinimumInventorySound);
  public sealed override bool Equals(object obj) => Equals(obj as Sounds);
}
