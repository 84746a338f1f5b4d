using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Components
{
    // The theme switch's saver (missing from the first commit; written from its caller, 010's
    // settings dialog, and UseThemeIsDark, which reads the same "app-theme" user config).
    public static partial class Hooks_Config
    {
        /// <summary>Saves the user's theme ("dark" or "light"); the saved config becomes the store's, so the shell switches.</summary>
        public static Task SetDarkMode(IComponentHook hook, bool isDark) =>
            PutConfig(hook, "app-theme", new ThemeConfig(isDark ? "dark" : "light"), null, null, null);
    }
}
