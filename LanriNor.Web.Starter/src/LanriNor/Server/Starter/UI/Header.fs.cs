/*
 * Writes pieces of a header into a Blazor RenderTreeBuilder by hand, using small classes whose
 * Invoke methods act as render callbacks. Every Invoke takes the first free sequence number and
 * returns the next unused one, so callers can chain them; breaking that contract causes sequence
 * collisions in the render tree. Attribute fragments set MudText typography and color pairs or
 * link-button attributes, and wrapper fragments append Target or StartIcon after an inner
 * fragment. The MudText fragments open the component, apply an attribute fragment and pass content
 * as ChildContent. DiComponentFragment mounts a DIComponent whose render function reads I18n from
 * the shared store through the component hook.
 */
using Fun.Blazor;

using FSharp.Data.Adaptive;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;

using MudBlazor;

using System;
using System.Threading.Tasks;

namespace LanriNor.Server.Starter.UI;

[AutoOpen]
public static partial class Header
{
    /// <summary>
    /// Public entry point for the header node; it returns the partial class's HeaderFragment.
    /// </summary>
    public static NodeRenderFragment headerSection => Header.HeaderFragment;

    /// <summary>
    /// Exposes the partial class's HeaderBuilder, typed as a builder for a DIComponent over
    /// IComponentHook.
    /// </summary>
    internal static ComponentWithChildBuilder<DIComponent<IComponentHook>> DiComponentBuilder => Header.HeaderBuilder;

    internal sealed class KeyFragment
    {
        public string Key;

        public KeyFragment(string key)
        {
            Key = key;
        }

        /// <summary>
        /// Returns index unchanged because SetKey writes no frame and uses no sequence number, so
        /// the next attribute can take the same index.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.SetKey(Key);
            return index;
        }
    }

    internal static class TypoColorFragment
    {
        /// <summary>
        /// Writes two attributes at index and index + 1 and returns index + 2, so from 5 it writes
        /// Typo at 5 and Color at 6 and returns 7.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Typo", Typo.button);
            int next = index + 1;
            builder.AddAttribute(next, "Color", Color.Info);
            return next + 1;
        }
    }

    internal sealed class TextFragment
    {
        public string Text;

        public TextFragment(string text)
        {
            Text = text;
        }

        /// <summary>
        /// Adds one text frame and consumes exactly one sequence number.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Text);
            return index + 1;
        }
    }

    internal sealed class ContentFragment
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public ContentFragment(NodeRenderFragment content, IComponent comp)
        {
            this.content = content;
            this.comp = comp;
        }

        /// <summary>
        /// ChildContent is a separate RenderFragment with its own sequence space, so the content is
        /// started at 0 rather than at the parent's index.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            content.Invoke(comp, tb, 0);
        }
    }

    internal sealed class MudTextFragment
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment content;

        public MudTextFragment(AttrRenderFragment attrs, NodeRenderFragment content)
        {
            this.attrs = attrs;
            this.content = content;
        }

        /// <summary>
        /// Uses three sequence numbers plus whatever attrs consumes; with index 0 and a
        /// two-attribute fragment, MudText opens at 0, attributes take 1 and 2, ChildContent takes
        /// 3, and 4 is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudText>(index);
            // Attributes must be added after OpenComponent and before CloseComponent, and they
            // start at index + 1 because the component frame used index.
            int next = attrs.Invoke(comp, builder, index + 1);
            // The captured comp is carried into the child fragment so the content renders against
            // the same component.
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ContentFragment(content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal static class SmallTypoColorFragment
    {
        /// <summary>
        /// Follows the same two-attribute pattern as TypoColorFragment with different Typo and
        /// Color values, returning index + 2.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Typo", Typo.h5);
            int next = index + 1;
            builder.AddAttribute(next, "Color", Color.Primary);
            return next + 1;
        }
    }

    internal sealed class TextNodeFragment
    {
        public string Text;

        public TextNodeFragment(string text)
        {
            Text = text;
        }

        /// <summary>
        /// Emits the text as one content frame and returns index + 1.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Text);
            return index + 1;
        }
    }

    internal sealed class ContentFragmentAlt
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public ContentFragmentAlt(NodeRenderFragment content, IComponent comp)
        {
            this.content = content;
            this.comp = comp;
        }

        /// <summary>
        /// Renders content from sequence 0 inside its own child fragment, like ContentFragment.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            content.Invoke(comp, tb, 0);
        }
    }

    internal sealed class MudTextChildFragment
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment content;

        public MudTextChildFragment(AttrRenderFragment attrs, NodeRenderFragment content)
        {
            this.attrs = attrs;
            this.content = content;
        }

        /// <summary>
        /// Follows the same frame layout as MudTextFragment: component at index, attributes from
        /// index + 1, ChildContent at the returned index, then closes it.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudText>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ContentFragmentAlt(content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal static class AltTypoColorFragment
    {
        /// <summary>
        /// Adds Typo and Color at index and index + 1 and returns index + 2.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Typo", Typo.subtitle2);
            int next = index + 1;
            builder.AddAttribute(next, "Color", Color.Warning);
            return next + 1;
        }
    }

    internal sealed class TextFragmentAlt
    {
        public string Text;

        public TextFragmentAlt(string text)
        {
            Text = text;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Text);
            return index + 1;
        }
    }

    internal sealed class ContentFragmentNested
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public ContentFragmentNested(NodeRenderFragment content, IComponent comp)
        {
            this.content = content;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            content.Invoke(comp, tb, 0);
        }
    }

    internal sealed class MudTextNestedFragment
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment content;

        public MudTextNestedFragment(AttrRenderFragment attrs, NodeRenderFragment content)
        {
            this.attrs = attrs;
            this.content = content;
        }

        /// <summary>
        /// Opens MudText, applies attrs, then adds ChildContent built from ContentFragmentNested;
        /// it returns one past the ChildContent sequence number.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudText>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ContentFragmentNested(content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed class LinkFragment
    {
        public string Href;

        public LinkFragment(string href)
        {
            Href = href;
        }

        /// <summary>
        /// Writes Variant, Size and Href at three consecutive sequence numbers, so a start index of
        /// 0 returns 3.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Variant", Variant.Text);
            int sizeIndex = index + 1;
            builder.AddAttribute(sizeIndex, "Size", Size.Small);
            int hrefIndex = sizeIndex + 1;
            builder.AddAttribute(hrefIndex, "Href", Href);
            return hrefIndex + 1;
        }
    }

    internal sealed class BlankTargetFragment
    {
        public AttrRenderFragment render;

        public BlankTargetFragment(AttrRenderFragment render)
        {
            this.render = render;
        }

        /// <summary>
        /// Runs the wrapped fragment first and places Target at the index that fragment returns, so
        /// the wrapper adds one attribute after whatever the inner fragment wrote.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Target", "_blank");
            return next + 1;
        }
    }

    internal sealed class StartIconFragment
    {
        public AttrRenderFragment render;

        public StartIconFragment(AttrRenderFragment render)
        {
            this.render = render;
        }

        /// <summary>
        /// Appends StartIcon after the wrapped fragment's attributes, taking the next sequence
        /// number it returns.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            // The icon is passed as a fixed markup string, which MudBlazor takes as icon content.
            builder.AddAttribute(next, "StartIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm1 17h-2v-2h2v2zm2.07-7.75l-.9.92C13.45 12.9 13 13.5 13 15h-2v-.5c0-1.1.45-2.1 1.17-2.83l1.24-1.26c.37-.36.59-.86.59-1.41 0-1.1-.9-2-2-2s-2 .9-2 2H8c0-2.21 1.79-4 4-4s4 1.79 4 4c0 .88-.36 1.68-.93 2.25z\"/>");
            return next + 1;
        }
    }

    internal sealed class TextFragmentLast
    {
        public string Text;

        public TextFragmentLast(string text)
        {
            Text = text;
        }

        /// <summary>
        /// Adds Text as a single content frame and returns index + 1.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Text);
            return index + 1;
        }
    }

    internal sealed class ContentFragmentLast
    {
        public IComponent comp;
        public NodeRenderFragment content;

        public ContentFragmentLast(IComponent comp, NodeRenderFragment content)
        {
            this.comp = comp;
            this.content = content;
        }

        /// <summary>
        /// Runs content from sequence 0, because a child RenderFragment numbers its frames from
        /// zero.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            content.Invoke(comp, tb, 0);
        }
    }

    internal sealed partial class I18nHolder
    {
        /// <summary>
        /// Holds the I18n instance captured when I18nContentFactory builds a fragment from it.
        /// </summary>
        public Fun.Blazor.I18n.I18n i18n;

        public I18nHolder(Fun.Blazor.I18n.I18n i18n)
        {
            this.i18n = i18n;
        }
    }

    /// <summary>
    /// An F# function value from I18n to an adaptive fragment, shared as one static instance so
    /// that AVal.bind can take it directly.
    /// </summary>
    internal sealed class I18nContentFactory : FSharpFunc<Fun.Blazor.I18n.I18n, IAdaptiveValue<NodeRenderFragment>>
    {
        internal static readonly I18nContentFactory Instance = new I18nContentFactory();

        internal I18nContentFactory()
        {
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(Fun.Blazor.I18n.I18n i18n)
        {
            // Wraps the node in a constant adaptive value, so changes come only from the bound
            // I18n source and not from this mapping.
            return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new I18nHolder(i18n).Invoke));
        }
    }

    internal sealed class HookContentTaskFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
    {
        internal static readonly HookContentTaskFactory Instance = new HookContentTaskFactory();

        internal HookContentTaskFactory()
        {
        }

        /// <summary>
        /// Acts as the DIComponent render function, returning an already completed task because no
        /// await is needed.
        /// </summary>
        public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
        {
            // Resolves the shared store through the hook, then reads its I18n as an adaptive
            // value.
            var i18n = LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook));
            // Binding makes the fragment rebuild whenever the I18n value changes, and adapt.Run
            // turns that adaptive value into a single NodeRenderFragment.
            return Task.FromResult(DslAdaptive.adapt.Run(AValModule.bind<Fun.Blazor.I18n.I18n, NodeRenderFragment>(I18nContentFactory.Instance, i18n)));
        }
    }

    internal static class DiComponentFragment
    {
        /// <summary>
        /// Uses three sequence numbers, because the key frame consumes none: the component at
        /// index, RenderFn at index + 1 and IsStatic at index + 2, returning index + 3.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DIComponent<IComponentHook>>(index);
            // A new GUID is generated on every call, so each render gives the component a key
            // different from the previous one.
            string key = "DIComponent-" + Guid.NewGuid().ToString();
            var keyAttr = new AttrRenderFragment(new KeyFragment(key).Invoke);
            int next = keyAttr.Invoke(comp, builder, index + 1);
            // The factory instance is cast to object so AddAttribute takes the object overload and
            // passes the F# function unchanged.
            builder.AddAttribute(next, "RenderFn", (object)HookContentTaskFactory.Instance);
            int staticIndex = next + 1;
            // IsStatic is set to false for this DIComponent.
            builder.AddAttribute(staticIndex, "IsStatic", false);
            builder.CloseComponent();
            return staticIndex + 1;
        }
    }
}
