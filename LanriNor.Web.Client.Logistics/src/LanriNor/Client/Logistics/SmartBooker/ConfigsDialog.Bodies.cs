using System.Collections.Generic;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Client.Share;

namespace LanriNor.Client.Logistics.SmartBooker
{
    // The settings dialog's lost closures: a fragment list rendered in a row (the dialog called it
    // under five names; they point here now), and the general
    // settings tab shown from the loaded settings.
    public static partial class ConfigsDialog
    {
        /// <summary>The dialog's fragment lists (actions, container, tabs, tab content), rendered in a row.</summary>
        internal sealed class NodeListCapture
        {
            public IEnumerable<NodeRenderFragment> nodes;
            public NodeListCapture(IEnumerable<NodeRenderFragment> nodes) => this.nodes = nodes;
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LoadingFragments.Sequence(nodes, comp, builder, index);
        }

        /// <summary>
        /// The general settings as loaded: a notice while a site lacks its cost centres, a loader
        /// while reloading, then the settings view (editable with the dashboard's update right).
        /// </summary>
        internal sealed class GeneralConfigViewMapper : FSharpFunc<System.Tuple<GeneralConfig, bool>, IAdaptiveValue<NodeRenderFragment>>
        {
            public I18n i18n;
            public bool hasPermission;
            public FSharpRef<AdaptiveForm<GeneralConfig, string>> generalConfigForm;
            public bool isConfigValid;

            internal GeneralConfigViewMapper(I18n i18n, bool hasPermission, FSharpRef<AdaptiveForm<GeneralConfig, string>> generalConfigForm, bool isConfigValid)
            {
                this.i18n = i18n;
                this.hasPermission = hasPermission;
                this.generalConfigForm = generalConfigForm;
                this.isConfigValid = isConfigValid;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(System.Tuple<GeneralConfig, bool> state)
            {
                generalConfigForm.Value.SetValue(state.Item1);
                var fragments = new List<NodeRenderFragment>();
                if (!isConfigValid)
                    fragments.Add(new NodeRenderFragment(new AlertRenderer(new AttrRenderFragment(ErrorSeverityAttribute.Invoke),
                        new NodeRenderFragment(new ContentText(i18n.tran("Widgets.Logistics.GeneralConfig.NotAllSitesAreConfiguredWithMustCostCenter", System.Array.Empty<object>())).Invoke)).Invoke));
                if (state.Item2)
                    fragments.Add(Loader.linearLoader);
                fragments.Add(GeneralConfigView.generalConfigView(!hasPermission, generalConfigForm.Value));
                return AValModule.constant(new NodeRenderFragment(new NodeListCapture(fragments).Invoke));
            }
        }
    }
}
