using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.FSharp.Core;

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
