using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Result;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq.RuntimeHelpers;
using Microsoft.FSharp.Quotations;
using System.Text.Json;
using LanriNor.Client.Components;

namespace ToolDuploColumns
{
    internal static partial class ConfigFormRenderers
    {
        internal sealed partial class AutocompleteBinder
        {
            /// <summary>
            /// The presetting-file autocomplete of the duplo widget's settings, showing the form's
            /// current value and writing a pick (or a clear) back through the field's setter
            /// (the body the first commit lost).
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>> field) =>
                AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new AutocompleteFragment(i18n, files, field.Item1, field.Item2).Invoke));
        }
    }
}
