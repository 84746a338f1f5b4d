using Spectre.Console;

namespace StarterShell
{
  /// <summary>
  /// What the console shows at start: the figlet banner and the title, which is the URL the
  /// starter's page is served at (Startup.Banner and Startup.url read and write these).
  /// </summary>
  internal static class BannerInfo
  {
    internal static FigletText? Banner;

    internal static string? Title;
  }
}
