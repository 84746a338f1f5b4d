/*
 * Builds a Blazor select for an optional integer folder status, bound two ways through an adaptive
 * value that holds the current status and a setter. `create` places a DIComponent whose render
 * function gets the component hook and the share store. That function nests adaptive binds over
 * translations, the loaded status list and the binding, so a change in any of them rebuilds the
 * select. `RenderSelect` chains attribute writers through `Append` and pairs them with an options
 * fragment. The small sealed classes keep captured values as fields for the delegates.
 */
using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Share.CNC;

namespace LanriNor.Client.CNC;

public static partial class NCFolderStatusSelector
{
    /// <summary>
    /// Writes the DIComponent at `index`, its two attributes at the next two sequence numbers, and
    /// returns the next free one: with index 5 the component takes 5, RenderFn 6, IsStatic 7, and 8
    /// is returned.
    /// </summary>
    public static NodeRenderFragment create(
        IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> binding,
        FSharpOption<Variant> variant, FSharpOption<bool> noLabel, FSharpOption<bool> clearable,
        FSharpOption<Margin> margin, bool isDisabled) =>
        new NodeRenderFragment((comp, builder, index) =>
        {
            builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore>>>(index);
            // The key stays the same across renders of the parent, so Blazor keeps the DIComponent
            // (and an open list); it changes only with isDisabled, which the DIComponent's render
            // function takes once, so the folder detail's select still turns read-only while saving.
            builder.SetKey($"DIComponent-NCFolderStatusSelector-{isDisabled}");
            var next = index + 1;
            builder.AddAttribute(next, "RenderFn", CreateRenderFn(binding, variant, noLabel, clearable, margin, isDisabled));
            builder.AddAttribute(next + 1, "IsStatic", false);
            builder.CloseComponent();
            return next + 2;
        });

    /// <summary>
    /// The render function does no async work, so it returns an already completed task; the nesting
    /// order means translations are resolved first, then the status list, then the bound value.
    /// </summary>
    private static FSharpFunc<Tuple<IComponentHook, IShareStore>, Task<NodeRenderFragment>> CreateRenderFn(
        IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> binding,
        FSharpOption<Variant> variant, FSharpOption<bool> noLabel, FSharpOption<bool> clearable,
        FSharpOption<Margin> margin, bool isDisabled) =>
        FuncConvert.FromFunc<Tuple<IComponentHook, IShareStore>, Task<NodeRenderFragment>>(x =>
        {
            var hook = x.Item1;
            var store = x.Item2;
            // A missing `noLabel` option counts as false, so the label is shown.
            var hideLabel = Operators.DefaultArg(noLabel, false);
            return Task.FromResult(DslAdaptive.adapt.Run(
                AValModule.bind(
                    FuncConvert.FromFunc<I18n, IAdaptiveValue<NodeRenderFragment>>(i18n =>
                        AValModule.bind(
                            FuncConvert.FromFunc<LoadingState<FSharpList<NcfolderStati>>, IAdaptiveValue<NodeRenderFragment>>(items =>
                                AValModule.bind(
                                    FuncConvert.FromFunc<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>, IAdaptiveValue<NodeRenderFragment>>(current =>
                                        RenderSelect(variant, clearable, margin, isDisabled, hideLabel, i18n, items, current.Item1, current.Item2)),
                                    binding)),
                            Hooks_AppBasic.NcFolderClassificationsHook(hook, null))),
                    ShareStore.GetI18n(store))));
        });

    /// <summary>
    /// All inputs arrive already resolved by the binds in `CreateRenderFn`, so a constant adaptive
    /// value is returned; updates come from those outer binds.
    /// </summary>
    private static IAdaptiveValue<NodeRenderFragment> RenderSelect(
        FSharpOption<Variant> variant, FSharpOption<bool> clearable, FSharpOption<Margin> margin,
        bool isDisabled, bool noLabel, I18n i18n, LoadingState<FSharpList<NcfolderStati>> items,
        FSharpOption<int> status, FSharpFunc<FSharpOption<int>, Unit> onSelect)
    {
        // With no margin given, the select uses `Margin.Normal`.
        var itemsMargin = Operators.DefaultArg(margin, Margin.Normal);
        AttrRenderFragment render = (comp, builder, index) =>
        {
            // Keying on the loading state means a different `items` value gives a different key,
            // so Blazor replaces the select instead of patching it.
            builder.SetKey(items);
            builder.AddAttribute(index, "Margin", itemsMargin);
            return index + 1;
        };
        // Attribute order is fixed: Margin, Dense, Label, Value, ValueChanged, Variant, Clearable,
        // ReadOnly. Each appended writer takes the sequence number the previous one returned.
        render = Append(render, (comp, builder, index) => builder.AddAttribute(index, "Dense", true));

        // A hidden label is sent as an empty string, not left out.
        var label = noLabel ? "" : i18n.tran("NC.NCFolder.cmtCboStatus", Array.Empty<object>());
        render = Append(render, (comp, builder, index) => builder.AddAttribute(index, "Label", label));
        render = Append(render, (comp, builder, index) => builder.AddAttribute(index, "Value", status));
        render = Append(render, (comp, builder, index) =>
            builder.AddAttribute(index, "ValueChanged", EventCallback.Factory.Create<FSharpOption<int>>(comp, selected =>
            {
                // An empty F# option is null at runtime, so clearing the select reaches `onSelect`
                // as None and resets the bound status.
                if (selected == null)
                {
                    onSelect.Invoke(null);
                }
                else
                {
                    onSelect.Invoke(selected);
                }
            })));

        // Defaults: the Outlined variant, and clearable unless told otherwise.
        var selectVariant = Operators.DefaultArg(variant, Variant.Outlined);
        render = Append(render, (comp, builder, index) => builder.AddAttribute(index, "Variant", selectVariant));
        var isClearable = Operators.DefaultArg(clearable, true);
        render = Append(render, (comp, builder, index) => builder.AddAttribute(index, "Clearable", isClearable));
        // `isDisabled` makes the select read-only rather than disabled.
        render = Append(render, (comp, builder, index) => builder.AddAttribute(index, "ReadOnly", isDisabled));

        // `ItemsHolder` wraps the loading state so its `Invoke` can serve as the options fragment,
        // and `FragmentPair` carries the attribute chain and those options into one node fragment.
        var options = new NodeRenderFragment(new ItemsHolder(items).Invoke);
        return AValModule.constant(new NodeRenderFragment(new FragmentPair(render, options).Invoke));
    }

    /// <summary>
    /// Runs the existing chain, writes one more attribute at the index it returned, and returns one
    /// past it. For example, Margin at 0 returns 1, Dense at 1 returns 2, Label at 2 returns 3.
    /// Each `add` must therefore write exactly one attribute.
    /// </summary>
    private static AttrRenderFragment Append(AttrRenderFragment render, Action<IComponent, RenderTreeBuilder, int> add) =>
        (comp, builder, index) =>
        {
            var next = render.Invoke(comp, builder, index);
            add(comp, builder, next);
            return next + 1;
        };

    /// <summary>
    /// Attribute writer that sets only `Value` and uses one sequence number.
    /// </summary>
    internal sealed class ValueOnlyAttribute
    {
        public FSharpOption<int> Value;

        public ValueOnlyAttribute(FSharpOption<int> value)
        {
            Value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Value", Value);
            return index + 1;
        }
    }

    /// <summary>
    /// Writes two attributes, an uppercase text style and `Color`, so it returns `index + 2`.
    /// </summary>
    internal sealed class ColorAttribute
    {
        public Color Color;

        public ColorAttribute(Color color)
        {
            Color = color;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "style", "text-transform: uppercase; ");
            var next = index + 1;
            builder.AddAttribute(next, "Color", Color);
            return next + 1;
        }
    }

    /// <summary>
    /// Writes `Content` as text in a single sequence slot.
    /// </summary>
    internal sealed class ContentFragment
    {
        public string Content;

        public ContentFragment(string content)
        {
            Content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Content);
            return index + 1;
        }
    }

    /// <summary>
    /// Its `Invoke` has the shape of Blazor's RenderFragment delegate and runs the node fragment
    /// from sequence 0 with the captured component.
    /// </summary>
    internal sealed class ComponentRenderer
    {
        public IComponent comp;
        public NodeRenderFragment node;

        public ComponentRenderer(IComponent comp, NodeRenderFragment node)
        {
            this.comp = comp;
            this.node = node;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            node.Invoke(comp, tb, 0);
        }
    }

    internal sealed partial class ItemHolder
    {
        /// <summary>
        /// Holds one status entry for a delegate.
        /// </summary>
        public NcfolderStati item;

        public ItemHolder(NcfolderStati item)
        {
            this.item = item;
        }
    }

    /// <summary>
    /// Runs the node fragment from sequence 0 with the captured component, the same as
    /// `ComponentRenderer`.
    /// </summary>
    internal sealed class ComponentBlockRenderer
    {
        public IComponent comp;
        public NodeRenderFragment node;

        public ComponentBlockRenderer(IComponent comp, NodeRenderFragment node)
        {
            this.comp = comp;
            this.node = node;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            node.Invoke(comp, tb, 0);
        }
    }

    internal sealed partial class ItemsHolder
    {
        /// <summary>
        /// The whole loading state is kept, not only a loaded list, so the options fragment sees
        /// every state.
        /// </summary>
        public LoadingState<FSharpList<NcfolderStati>> items;

        public ItemsHolder(LoadingState<FSharpList<NcfolderStati>> items)
        {
            this.items = items;
        }
    }

    /// <summary>
    /// Same behaviour as `ComponentRenderer`; only the constructor takes node before component.
    /// </summary>
    internal sealed class ReversedComponentRenderer
    {
        public NodeRenderFragment node;
        public IComponent comp;

        public ReversedComponentRenderer(NodeRenderFragment node, IComponent comp)
        {
            this.node = node;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            node.Invoke(comp, tb, 0);
        }
    }

    internal sealed partial class FragmentPair
    {
        /// <summary>
        /// The attribute chain of the select and the fragment for its child content.
        /// </summary>
        public AttrRenderFragment attrs;
        public NodeRenderFragment node;

        public FragmentPair(AttrRenderFragment attrs, NodeRenderFragment node)
        {
            this.attrs = attrs;
            this.node = node;
        }
    }
}
