/*
 * Exposes the app's MudBlazor theme and its parts as module values. Every read and write forwards
 * to static members of global::d.n.Client.Share.Theme, so this class keeps no state of its own.
 * The public value is read-only, while the internal properties allow replacing the theme,
 * palettes, typography and button settings.
 */
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using MudBlazor;
using Microsoft.FSharp.Collections;
using MudBlazor.Utilities;

namespace LanriNor.Client.Share
{
    [AutoOpen]
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Theme
    {
        /// <summary>
        /// This public value has no setter, so a different theme can only be assigned through the
        /// internal ActiveTheme.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        public static MudTheme lanriNorTheme
        {
            get
            {
                return global::d.n.Client.Share.Theme.ActiveTheme;
            }
        }

        /// <summary>
        /// Backing slot for the theme. Setting it replaces the theme that lanriNorTheme returns.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        internal static MudTheme ActiveTheme
        {
            get
            {
                // This property reads and writes DefaultTheme, a member with a different name.
                return global::d.n.Client.Share.Theme.DefaultTheme;
            }
            set
            {
                global::d.n.Client.Share.Theme.DefaultTheme = value;
            }
        }

        /// <summary>
        /// The palette and button properties forward to members with the same names.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        internal static PaletteLight LightPalette
        {
            get
            {
                return global::d.n.Client.Share.Theme.LightPalette;
            }
            set
            {
                global::d.n.Client.Share.Theme.LightPalette = value;
            }
        }

        [CompilationMapping(SourceConstructFlags.Value)]
        internal static PaletteDark DarkPalette
        {
            get
            {
                return global::d.n.Client.Share.Theme.DarkPalette;
            }
            set
            {
                global::d.n.Client.Share.Theme.DarkPalette = value;
            }
        }

        /// <summary>
        /// Maps to AppTypography rather than to a member with this property's name.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        internal static Typography TypographySettings
        {
            get
            {
                return global::d.n.Client.Share.Theme.AppTypography;
            }
            set
            {
                global::d.n.Client.Share.Theme.AppTypography = value;
            }
        }

        [CompilationMapping(SourceConstructFlags.Value)]
        internal static Button ButtonStyle
        {
            get
            {
                return global::d.n.Client.Share.Theme.ButtonStyle;
            }
            set
            {
                global::d.n.Client.Share.Theme.ButtonStyle = value;
            }
        }
    }
}
