using System;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Core;
using static d.n.DashboardBlazor;

namespace DevExpress.DashboardBlazor.DslInternals
{
    /// <summary>
    /// Font settings; derives from the plain settings builder, not the complex one.
    /// </summary>
    [Serializable]
    public class DxFontInfoBaseBuilder<FunBlazorGeneric> : DxSettingsComponentBuilder<FunBlazorGeneric>
        where FunBlazorGeneric : IComponent
    {
        /// <summary>
        /// Gets or sets the font name.
        /// </summary>
        [CustomOperation("Name")]
        public AttrRenderFragment Name([InlineIfLambda] AttrRenderFragment render, string x)
        {
            // The font name is passed as given, including null or empty.
            return new AttrRenderFragment(new NameFragment(render, x).Invoke);
        }

        /// <summary>
        /// Gets or sets the character set used for GDI Plus rendering.
        /// </summary>
        [CustomOperation("GdiCharSet")]
        public AttrRenderFragment GdiCharSet([InlineIfLambda] AttrRenderFragment render, byte x)
        {
            // A single byte for the GDI Plus character set, so values run from 0 to 255.
            return new AttrRenderFragment(new GdiCharSetFragment(render, x).Invoke);
        }

        /// <summary>
        /// Gets or sets a value indicating whether to use custom font info settings. 
        /// </summary>
        [CustomOperation("UseCustomFontInfo")]
        public AttrRenderFragment UseCustomFontInfo([InlineIfLambda] AttrRenderFragment render)
        {
            // Bare form; Name and GdiCharSet may only apply when custom font info is used.
            return new AttrRenderFragment(new UseCustomFontInfoFragment(render).Invoke);
        }

        /// <summary>
        /// Gets or sets a value indicating whether to use custom font info settings. 
        /// </summary>
        [CustomOperation("UseCustomFontInfo")]
        public AttrRenderFragment UseCustomFontInfo([InlineIfLambda] AttrRenderFragment render, bool x)
        {
            // Explicit form of the custom font info switch.
            return new AttrRenderFragment(new UseCustomFontInfoFlagFragment(render, x).Invoke);
        }
    }
}
