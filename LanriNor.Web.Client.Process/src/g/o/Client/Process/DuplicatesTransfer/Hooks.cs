/*
 * Builds the scanner-mode key string once when the class loads, and holds a shared integer flag.
 */
using Microsoft.FSharp.Core;

namespace g.o.Client.Process.DuplicatesTransfer;

static class Hooks
{
  internal static readonly string ScannerModeKey;
  internal static int ScannerModeFlag;
  static Hooks() {
    Hooks.ScannerModeKey = "DuplicatesTransfer-" + "isScannerMode";
  }
}
