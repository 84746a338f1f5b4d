/*
 * Renders the NC folder list. The list view stacks three parts: a filter panel, a scrolling area
 * that follows the adaptive folder list, and a pager bound to the folder filter form. Each folder
 * on a loaded page becomes one card, and a card is a paper holding the name, the non-empty
 * descriptions and a status region. Every render helper takes a starting sequence index, writes
 * its frames from there and returns the next free index, so the caller can carry on after it.
 */
using System.Collections.Generic;
using Fun.Blazor;
using Fun.Result;
using FSharp.Data.Adaptive;
using LanriNor.Client.Share;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.CNC.CNCArchiveManager;

// The bodies NCFolderListView's closures lost (written from the attribute and text closures
// beside them): the folder card (a paper with the name, the descriptions as captions and the
// status chip), the cards of a page, and the list view (filter, loader and cards, pagination).
public static partial class NCFolderListView
{
    /// <summary>
    /// Writes a MudText whose attributes come from attrs and whose only child is the text. Take an
    /// index of 5: attrs starts at 6, and if it returns 8, ChildContent takes 8 and the caller
    /// continues at 9.
    /// </summary>
    static int mudText(IComponent comp, RenderTreeBuilder builder, int index, AttrRenderFragment attrs, string text)
    {
        builder.OpenComponent<MudText>(index);
        int next = attrs.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentFragmentInvokerB(new NodeRenderFragment(new TextRendererB(text).Invoke), comp).Invoke));
        builder.CloseComponent();
        return next + 1;
    }

    /// <summary>
    /// Precondition: result holds a value, because the page's folders are read through the option's
    /// Value.
    /// </summary>
    internal static void RenderFolderItems(IComponentHook hook, LoadingState<NCFolderDetail> selectedNCFolder, IComponent comp, RenderTreeBuilder builder, FSharpOption<AppHttpClientExtensions.ODataResult<NCFolderBrief>> result, Unit unitVar)
    {
        foreach (NCFolderBrief folder in result.Value.Value)
        {
            // Each card sits in its own region that starts at sequence 0, so every pass of the
            // loop can reuse the same numbers without clashing.
            builder.OpenRegion(0);
            RenderFolderItem(hook, selectedNCFolder, folder).Invoke(comp, builder, 0);
            builder.CloseRegion();
        }
    }

    internal sealed partial class AttrNodeFragments
    {
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudChip<string>>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentFragmentInvoker(content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed partial class HookFolderCapture
    {
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = mudText(comp, builder, index, new AttrRenderFragment(InlineTypoRenderer.Invoke), ncFolder.Name);
            foreach (FSharpOption<string> text in new[] { ncFolder.Descript1, ncFolder.Descript2, ncFolder.Descript3 })
            {
                // There is one region per description slot, opened even when the slot is skipped,
                // so the sequence numbers after it stay the same whether or not a description is
                // there.
                builder.OpenRegion(next++);
                // None and empty strings write nothing.
                if (text != null && !string.IsNullOrEmpty(text.Value))
                    mudText(comp, builder, 0, new AttrRenderFragment(InlineTypoTwelveRenderer.Invoke), text.Value);
                builder.CloseRegion();
            }
            return new StatusRegion(hook, ncFolder).Invoke(comp, builder, next);
        }
    }

    internal sealed partial class AttrNodeFragmentsF
    {
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudPaper>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentFragmentInvokerF(content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed partial class HookRenderFragmentHolder
    {
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
            builder.AddAttribute(index + 1, "style", "height: 100%; display: flex; flex-direction: column; ");
            int next = PaddedFilterPanel.Invoke(comp, builder, index + 2);
            builder.OpenElement(next, ((IElementBuilder)DslElements_generated.div).Name);
            builder.AddAttribute(next + 1, "style", "flex: 1; overflow-y: auto; ");
            // The folder list is bound through the hook, so the scrolling area re-renders when the
            // list changes.
            next = DslAdaptive.adapt.Run(AValModule.bind(new FolderBinder(hook), Hooks.CreateFolderList(hook))).Invoke(comp, builder, next + 2);
            builder.CloseElement();
            // The pager is written after the scrolling div closes, so it sits below the list and
            // does not scroll with it.
            next = Pagination.Create(AValModule.bind(new FilterPaginationBinder(hook), Hooks.CreateFolderFilterForm(hook))).Invoke(comp, builder, next);
            builder.CloseElement();
            return next;
        }
    }
}
