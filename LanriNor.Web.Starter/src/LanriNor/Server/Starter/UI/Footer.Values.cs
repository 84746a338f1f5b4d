/*
 * Renders the footer text: the starter's own version as fixed text, then the active LanriNor
 * version. That second part comes from an adaptive value and redraws by itself when the value
 * changes. Each fragment takes the next free render-tree sequence index and returns the one after
 * it, so FooterState passes the index returned by the first text on to the adaptive part.
 */
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Server.StarterUtils;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using I18n = Fun.Blazor.I18n.I18n;

namespace LanriNor.Server.Starter.UI
{
    public static partial class Footer
    {
        internal static readonly NodeRenderFragment FooterFragment = new NodeRenderFragment(DIComponentSection.Invoke);
        internal static readonly ComponentWithChildBuilder<DIComponent<IComponentHook>> FooterBuilder = new ComponentWithChildBuilder<DIComponent<IComponentHook>>();

        internal sealed partial class I18nLookup
        {
            /// <summary>The active LanriNor version, once read.</summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(string wtVersion)
            {
                NodeRenderFragment text = new NodeRenderFragment(new TextContent(i18n.tran("Footer.LanriNorVersion") + " " + wtVersion).Invoke);
                return AValModule.constant(new NodeRenderFragment(new MudTextWithChildAlt(new AttrRenderFragment(TypoAltColorAttributes.Invoke), text).Invoke));
            }
        }

        internal sealed partial class FooterState
        {
            /// <summary>The starter's version, then the active LanriNor version as it changes.</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                NodeRenderFragment text = new NodeRenderFragment(new PlainTextContent(i18n.tran("Footer.StarterVersion") + " " + ServerUtils.version).Invoke);
                int next = new MudTextWithChild(new AttrRenderFragment(TypoColorAttributes.Invoke), text).Invoke(comp, builder, index);
                // bind builds a fresh fragment through I18nLookup each time wtVersion changes, and
                // adapt wraps it so only this part of the footer is redrawn.
                return DslAdaptive.adapt.Run(AValModule.bind<string, NodeRenderFragment>(new I18nLookup(i18n), wtVersion)).Invoke(comp, builder, next);
            }
        }
    }
}
