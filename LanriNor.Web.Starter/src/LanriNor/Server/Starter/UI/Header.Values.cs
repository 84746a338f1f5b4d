/*
 * Renders the header line: the product name, the translated title, the starter's version, then a
 * button that opens the docs in a new tab. The three texts are fragments chained by render-tree
 * sequence index, and the button is written straight into the RenderTreeBuilder.
 */
using Fun.Blazor;
using LanriNor.Server.StarterUtils;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace LanriNor.Server.Starter.UI;

public static partial class Header
{
    internal static readonly NodeRenderFragment HeaderFragment = new NodeRenderFragment(DiComponentFragment.Invoke);
    internal static readonly ComponentWithChildBuilder<DIComponent<IComponentHook>> HeaderBuilder = new ComponentWithChildBuilder<DIComponent<IComponentHook>>();

    internal sealed partial class I18nHolder
    {
        /// <summary>Product, title and version, then the link to the docs (new tab).</summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = new MudTextFragment(new AttrRenderFragment(TypoColorFragment.Invoke), new NodeRenderFragment(new TextFragment("LanriNor.Web").Invoke)).Invoke(comp, builder, index);
            next = new MudTextChildFragment(new AttrRenderFragment(SmallTypoColorFragment.Invoke), new NodeRenderFragment(new TextNodeFragment(i18n.tran("Header.Title")).Invoke)).Invoke(comp, builder, next);
            next = new MudTextNestedFragment(new AttrRenderFragment(AltTypoColorFragment.Invoke), new NodeRenderFragment(new TextFragmentAlt(ServerUtils.version).Invoke)).Invoke(comp, builder, next);
            // The component takes sequence number next, and its attributes start at next + 1.
            // ChildContent takes the index the attribute fragment returns, so every number stays
            // unique and increasing. Returning childIndex + 1 hands the caller the first unused
            // number.
            builder.OpenComponent<MudButton>(next);
            AttrRenderFragment attrs = new AttrRenderFragment(new StartIconFragment(new AttrRenderFragment(new BlankTargetFragment(new AttrRenderFragment(new LinkFragment("/docs").Invoke)).Invoke)).Invoke);
            int childIndex = attrs.Invoke(comp, builder, next + 1);
            builder.AddAttribute(childIndex, "ChildContent", new RenderFragment(new ContentFragmentLast(comp, new NodeRenderFragment(new TextFragmentLast(i18n.tran("Header.Docs")).Invoke)).Invoke));
            builder.CloseComponent();
            return childIndex + 1;
        }
    }
}
