/*
 * Builds one MudBlazor theme in the static constructor and exposes it and its parts as static
 * fields. The light and dark palettes share the same primary and secondary shades. The dark
 * palette also replaces most surface, text, line and status colours, and the typography leaves
 * button labels in their written case. ActiveTheme and DefaultTheme refer to the same object, so
 * later edits through either field, or through the palette fields, change the theme the app is
 * given.
 */
using MudBlazor;
using MudBlazor.Utilities;

namespace d.n.Client.Share
{
    internal static class Theme
    {
        /// <summary>
        /// Readonly, and set once to the DefaultTheme instance, so reassigning DefaultTheme
        /// afterwards would not change what this field refers to.
        /// </summary>
        internal static readonly MudTheme ActiveTheme;
        internal static MudTheme DefaultTheme;
        internal static PaletteLight LightPalette;
        internal static PaletteDark DarkPalette;
        internal static Typography AppTypography;
        internal static Button ButtonStyle;
        internal static int ThemeRevision;
        /// <summary>
        /// Runs once, before the first use of any field of the class, so every field is already
        /// filled when it is read.
        /// </summary>
        static Theme()
        {
            DefaultTheme = new MudTheme();

            LightPalette = new PaletteLight();
            LightPalette.Primary = "#3761a0";
            LightPalette.PrimaryDarken = "#1c3253";
            LightPalette.PrimaryLighten = "#518fec";
            LightPalette.PrimaryContrastText = "#ffffff";
            LightPalette.Secondary = "#5887ad";
            LightPalette.SecondaryDarken = "#314b60";
            LightPalette.SecondaryLighten = "#7ec2f9";
            LightPalette.SecondaryContrastText = "#ffffff";
            LightPalette.TableHover = "#d0e1fd";
            LightPalette.Tertiary = "#ebeff5";
            LightPalette.Surface = "#ffffff";
            LightPalette.BackgroundGray = "#fafafa";
            // The palette object itself is stored rather than copied, so later changes made
            // through LightPalette still reach the theme.
            DefaultTheme.PaletteLight = LightPalette;

            DarkPalette = new PaletteDark();
            DarkPalette.Primary = "#3761a0";
            DarkPalette.PrimaryDarken = "#1c3253";
            DarkPalette.PrimaryLighten = "#518fec";
            DarkPalette.PrimaryContrastText = "#ffffff";
            DarkPalette.Secondary = "#5887ad";
            DarkPalette.SecondaryDarken = "#314b60";
            DarkPalette.SecondaryLighten = "#7ec2f9";
            DarkPalette.Surface = "#0a1019";
            DarkPalette.Background = "#0c0c0c";
            DarkPalette.BackgroundGray = "#151521";
            DarkPalette.AppbarText = "#92929f";
            DarkPalette.AppbarBackground = "rgba(26,26,39,0.8)";
            DarkPalette.DrawerBackground = "#0a1423";
            DarkPalette.ActionDefault = "#74718e";
            // In eight-digit hex the last pair is alpha: 4d is 77 of 255, about 30 percent
            // opacity, and ffffff33 below is about 20 percent.
            DarkPalette.ActionDisabled = "#9999994d";
            DarkPalette.ActionDisabledBackground = "#605f6d4d";
            DarkPalette.TextPrimary = "#b2b0bf";
            DarkPalette.TextSecondary = "#92929f";
            DarkPalette.TextDisabled = "#ffffff33";
            DarkPalette.DrawerIcon = "#92929f";
            DarkPalette.DrawerText = "#92929f";
            DarkPalette.GrayLight = "#2a2833";
            DarkPalette.GrayLighter = "#1e1e2d";
            DarkPalette.Info = "#4a86ff";
            DarkPalette.Success = "#3dcb6c";
            DarkPalette.Warning = "#ffb545";
            DarkPalette.Error = "#ff3f5f";
            DarkPalette.LinesDefault = "#33323e";
            DarkPalette.TableLines = "#33323e";
            DarkPalette.Divider = "#292838";
            DarkPalette.OverlayLight = "#1e1e2d80";
            DarkPalette.TableHover = "#1c3253";
            DarkPalette.Tertiary = "#0c182a";
            DarkPalette.TableStriped = "#090f19";
            DefaultTheme.PaletteDark = DarkPalette;

            AppTypography = new Typography();
            ButtonStyle = new Button();
            // The CSS value initial leaves button text as written instead of applying a case
            // transform.
            ButtonStyle.TextTransform = "initial";
            AppTypography.Button = ButtonStyle;
            DefaultTheme.Typography = AppTypography;

            // This is the same instance as DefaultTheme, not a copy of it.
            ActiveTheme = DefaultTheme;
        }
    }
}
