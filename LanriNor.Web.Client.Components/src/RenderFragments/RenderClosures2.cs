/*
 * Renders a MudSelect for choosing one Rcstate by its short Id, built from small closure classes
 * that write attributes and child content into a Blazor RenderTreeBuilder. DiComponentFragment
 * mounts a DIComponent and gives it a DiHookRunner as its RenderFn. DiHookRunner binds the I18n
 * value from the share store. HookBinder then loads the states through RCStatesHook,
 * LoadingDefaults turns the loading state into an (items, isLoading) pair, and BindingMapper binds
 * the (value, setter) pair. SelectMapper then composes the final fragment. The attribute fragments
 * are nested so that each one runs the fragment it wraps first and then writes at the sequence
 * number that fragment returned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Share;
using static Fun.Blazor.DslAdaptive;
using IComponent = Microsoft.AspNetCore.Components.IComponent;
namespace RenderFragments
{
    /// <summary>
    /// Most Invoke(comp, builder, index) methods here take the next free sequence number and return
    /// the number after the last one they used. This lets them be chained, or run one after
    /// another, without numbers overlapping.
    /// </summary>
    internal static class RenderClosures2
    {
        /// <summary>
        /// Sets the key of the frame that is currently open on the builder to the stored string.
        /// SetKey takes no sequence number, so the index is returned unchanged and the next
        /// attribute reuses it.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class KeyedFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string Key;

            public KeyedFragment(string k)
            {
                this.Key = k;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.SetKey((object)this.Key);
                return index;
            }
        }

        /// <summary>
        /// This is the innermost attribute fragment of the select. It keys the open component and
        /// then writes three attributes at consecutive numbers. For example, index 1 puts Margin at
        /// 1, Dense at 2 and Label at 3, and returns 4.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class MarginLabelFragment
        {
            public Margin Margin;
            public FSharpList<Rcstate> items;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string Label;

            public MarginLabelFragment(Margin a, FSharpList<Rcstate> items, string x)
            {
                this.Margin = a;
                this.items = items;
                this.Label = x;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The key is the items list the options were built from, and it is set on the
                // select component that SelectFragment has just opened.
                builder.SetKey((object)this.items);
                int a, b;
                int c = index;
                builder.AddAttribute(c, nameof(Margin), (object)this.Margin);
                b = c + 1;
                builder.AddAttribute(b, "Dense", true);
                a = b + 1;
                builder.AddAttribute(a, "Label", (object)this.Label);
                return a + 1;
            }
        }

        /// <summary>
        /// Wraps the attribute fragment built so far. It runs that fragment first and then adds the
        /// current value at the number it returned. In the running example Label ended at 4, so
        /// Value goes at 4 and 5 is returned.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ValueFragment
        {
            public FSharpOption<short> Value;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            public ValueFragment(FSharpOption<short> f, AttrRenderFragment render)
            {
                this.Value = f;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = this.render.Invoke(comp, builder, index);
                // The option is boxed as it is. A None value is represented by null, so no
                // selection reaches the component as a null Value.
                builder.AddAttribute(a, "Value", (object)this.Value);
                return a + 1;
            }
        }

        /// <summary>
        /// Adapts the F# setter to a plain Action so that it can back an EventCallback. A null
        /// argument, which is how F# represents None, is passed on as null. Any other option is
        /// passed on exactly as received.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class SelectHandler
        {
            public FSharpFunc<FSharpOption<short>, Microsoft.FSharp.Core.Unit> onSelect;

            public SelectHandler(FSharpFunc<FSharpOption<short>, Microsoft.FSharp.Core.Unit> onSelect)
            {
                this.onSelect = onSelect;
            }

            internal void Invoke(FSharpOption<short> rcState)
            {
                object a = (object)rcState;
                int b;
                if ((object)a == null)
                {
                    b = 1;
                }
                else
                {
                    b = 0;
                }

                if (b != 0)
                {
                    this.onSelect.Invoke((FSharpOption<short>)null);
                    return;
                }

                this.onSelect.Invoke(rcState);
                return;
            }
        }

        /// <summary>
        /// Adds the change callback after the wrapped attributes. In the running example it goes at
        /// 5 and returns 6.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ValueChangedFragment
        {
            public FSharpFunc<FSharpOption<short>, Microsoft.FSharp.Core.Unit> onSelect;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            public ValueChangedFragment(FSharpFunc<FSharpOption<short>, Microsoft.FSharp.Core.Unit> onSelect, AttrRenderFragment render)
            {
                this.onSelect = onSelect;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = this.render.Invoke(comp, builder, index);
                // The callback is created with comp as its receiver, so the change event is
                // dispatched through the component being rendered. Every render builds a fresh
                // SelectHandler around the same onSelect function.
                builder.AddAttribute<FSharpOption<short>>(a, "ValueChanged", EventCallback.Factory.Create<FSharpOption<short>>((object)comp, (Action<FSharpOption<short>>)new SelectHandler(this.onSelect).Invoke));
                return a + 1;
            }
        }

        /// <summary>
        /// SelectMapper adds this fragment only when a variant is given. In that case Variant takes
        /// number 6 in the running example and 7 is returned. Without it, the next fragment starts
        /// at 6.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class VariantFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Variant Variant;

            public VariantFragment(AttrRenderFragment render, Variant x)
            {
                this.render = render;
                this.Variant = x;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Variant", (object)this.Variant);
                return a + 1;
            }
        }

        /// <summary>
        /// This is always the outermost attribute fragment, so the number it returns is where the
        /// select's ChildContent goes. In the running example that is 8 with a variant and 7
        /// without one.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ClearableFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool Clearable;

            public ClearableFragment(AttrRenderFragment render, bool x)
            {
                this.render = render;
                this.Clearable = x;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Clearable", this.Clearable);
                return a + 1;
            }
        }

        /// <summary>
        /// Wraps the loading bar in a region, so the outer sequence count moves on by exactly one
        /// whether or not anything was written inside. Numbering inside the region restarts at 0.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class LoadingRegion
        {
            public bool isLoadingItems;

            public LoadingRegion(bool isLoadingItems)
            {
                this.isLoadingItems = isLoadingItems;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
            {
                builder.OpenRegion(sequence);
                int b;
                // The loader is written only while the states are being loaded. Otherwise the
                // region is left empty.
                if (this.isLoadingItems)
                {
                    b = LanriNor.Client.Share.Loader.linearLoader.Invoke(comp, builder, 0);
                }
                else
                {
                    b = 0;
                }

                int a = b;
                builder.CloseRegion();
                return sequence + 1;
            }
        }

        /// <summary>
        /// Writes the Value attribute of a single option at the given index and returns the next
        /// number. It wraps no other fragment.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ValueAttribute
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<short> Value;

            public ValueAttribute(FSharpOption<short> x)
            {
                this.Value = x;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Value", (object)this.Value);
                return index + 1;
            }
        }

        /// <summary>
        /// This is the first link of a chip's inline style. It appends "background-color: " with
        /// the colour and "; ", then returns the same builder so later links can keep appending.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class BackgroundStyle
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string color;

            public BackgroundStyle(string color)
            {
                this.color = color;
            }

            internal StringBuilder Invoke(StringBuilder sb)
            {
                return sb.Append("background-color").Append(": ").Append(this.color).Append("; ");
            }
        }

        /// <summary>
        /// Runs the earlier link first and then appends the text colour. The declarations therefore
        /// come out in the order the links were chained.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ColorStyle
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Css.Internal.CombineKeyValue comb;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string color;

            public ColorStyle(Fun.Css.Internal.CombineKeyValue comb, string color)
            {
                this.comb = comb;
                this.color = color;
            }

            internal StringBuilder Invoke(StringBuilder sb)
            {
                return this.comb.Invoke(sb).Append("color").Append(": ").Append(this.color).Append("; ");
            }
        }

        /// <summary>
        /// Third link of the style chain. It runs the earlier links and then appends a fixed
        /// centred text alignment.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TextAlignStyle
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Css.Internal.CombineKeyValue comb;

            public TextAlignStyle(Fun.Css.Internal.CombineKeyValue comb)
            {
                this.comb = comb;
            }

            internal StringBuilder Invoke(StringBuilder sb)
            {
                return this.comb.Invoke(sb).Append("text-align").Append(": ").Append("center").Append("; ");
            }
        }

        /// <summary>
        /// Renders one option as a coloured div showing the state's name. The div opens at index,
        /// style goes at index+1, class at index+2 and the text at index+3, and index+4 is
        /// returned.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ChipItemFragment
        {
            public Rcstate item;

            public ChipItemFragment(Rcstate item)
            {
                this.item = item;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)Fun.Blazor.DslElements_generated.div).Name);
                int a;
                int b = index + 1;
                string c = this.item.Name;
                int e, f;
                // The StringBuilder is borrowed from a shared pool, so the finally block returns
                // it even if building the style throws. ToString copies the text out before the
                // builder goes back.
                StringBuilder h = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    RenderTreeBuilder q = builder;
                    int r = b;
                    string s = "style";
                    Fun.Css.Internal.CombineKeyValue l;
                    Fun.Css.Internal.CombineKeyValue k;
                    Fun.Css.Internal.CombineKeyValue i;
                    // Item1 of Color is the background and Item2 is the text colour. For example,
                    // Color ("#333", "#fff") produces "background-color: #333; color: #fff;
                    // text-align: center; text-transform: uppercase; ".
                    string p = this.item.Color.Item1;
                    l = new BackgroundStyle(p).Invoke;
                    p = this.item.Color.Item2;
                    k = new ColorStyle(l, p).Invoke;
                    i = new TextAlignStyle(k).Invoke;
                    q.AddAttribute(r, s, ((object)i.Invoke(h).Append("text-transform").Append(": ").Append("uppercase").Append("; ")).ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(h);
                }
                f = b + 1;
                builder.AddAttribute(f, "class", "rounded-sm m-2");
                e = f + 1;
                builder.AddContent(e, c);
                a = e + 1;
                builder.CloseElement();
                return a;
            }
        }

        /// <summary>
        /// Turns a node fragment into the RenderFragment delegate that ChildContent expects. Child
        /// content gets its own builder, so numbering starts at 0. The outer component is passed
        /// through so nested fragments use it as their receiver. The returned index is dropped
        /// because nothing follows it.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ItemChildrenBuilder
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment _arg1_1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;

            public ItemChildrenBuilder(NodeRenderFragment _arg1_1, IComponent comp)
            {
                this._arg1_1 = _arg1_1;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                int a = this._arg1_1.Invoke(this.comp, tb, 0);
                return;
            }
        }

        /// <summary>
        /// Opens one MudSelectItem at index and writes its attributes from index+1, then its
        /// ChildContent. With only the Value attribute, Value goes at index+1 and ChildContent at
        /// index+2, and index+3 is returned. Consecutive options inside the select therefore sit at
        /// 0, 3, 6 and so on.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class SelectItemFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment _arg1_0;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment _arg1_1;

            public SelectItemFragment(AttrRenderFragment _arg1_0, NodeRenderFragment _arg1_1)
            {
                this._arg1_0 = _arg1_0;
                this._arg1_1 = _arg1_1;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudBlazor.MudSelectItem<FSharpOption<short>>>(index);
                int a = this._arg1_0.Invoke(comp, builder, index + 1);
                builder.AddAttribute(a, "ChildContent", (MulticastDelegate) new RenderFragment(new ItemChildrenBuilder(this._arg1_1, comp).Invoke));
                builder.CloseComponent();
                return a + 1;
            }
        }

        /// <summary>
        /// Concatenates node fragments in order. With no nodes it writes nothing and returns the
        /// index it was given, so an empty items list leaves the select with empty content.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class NodeListHolder
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerable<NodeRenderFragment> nodes;

            public NodeListHolder(IEnumerable<NodeRenderFragment> nodes)
            {
                this.nodes = nodes;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Each fragment starts where the one before it ended.
                int next = index;
                foreach (NodeRenderFragment node in this.nodes)
                {
                    next = node.Invoke(comp, builder, next);
                }
                return next;
            }
        }

        /// <summary>
        /// Does the same job as ItemChildrenBuilder, but for the select's own ChildContent, which
        /// is the list of option fragments.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class SelectChildrenBuilder
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment _arg1_1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;

            public SelectChildrenBuilder(NodeRenderFragment _arg1_1, IComponent comp)
            {
                this._arg1_1 = _arg1_1;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                int a = this._arg1_1.Invoke(this.comp, tb, 0);
                return;
            }
        }

        /// <summary>
        /// Opens a MudSelect typed over FSharpOption&lt;short&gt;, so the bound value and every
        /// option value are optional shorts. For example, at index 0 with a variant the attributes
        /// fill 1 to 7, ChildContent goes at 8 and 9 is returned.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class SelectFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment _arg1_0;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment _arg1_1;

            public SelectFragment(AttrRenderFragment _arg1_0, NodeRenderFragment _arg1_1)
            {
                this._arg1_0 = _arg1_0;
                this._arg1_1 = _arg1_1;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudBlazor.MudSelect<FSharpOption<short>>>(index);
                int a = this._arg1_0.Invoke(comp, builder, index + 1);
                builder.AddAttribute(a, "ChildContent", (MulticastDelegate) new RenderFragment(new SelectChildrenBuilder(this._arg1_1, comp).Invoke));
                builder.CloseComponent();
                return a + 1;
            }
        }

        [Serializable]
        internal sealed partial class SelectMapper : FSharpFunc<Tuple<FSharpOption<short>, FSharpFunc<FSharpOption<short>, Microsoft.FSharp.Core.Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// The option fields are None when the caller gave no value, and None is stored as
            /// null. A new instance is made for every (items, isLoading) pair, so items and
            /// isLoadingItems stay fixed for its lifetime.
            /// </summary>
            public FSharpOption<MudBlazor.Variant> variant;
            public FSharpOption<bool> clearable;
            public bool noLabel;
            public Margin Margin;
            public I18n I18n;
            public FSharpList<Rcstate> items;
            public bool isLoadingItems;

            [DebuggerNonUserCode]
            internal SelectMapper(FSharpOption<MudBlazor.Variant> variant, FSharpOption<bool> clearable, bool noLabel, Margin a, I18n i18n, FSharpList<Rcstate> items, bool isLoadingItems)
            {
                this.variant = variant;
                this.clearable = clearable;
                this.noLabel = noLabel;
                this.Margin = a;
                this.I18n = i18n;
                this.items = items;
                this.isLoadingItems = isLoadingItems;
                return;
            }

            /// <summary>
            /// The select over the states (each item a chip in the state's colours) bound to the
            /// value and its setter, with the loading bar under it while the states load.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpOption<short>, FSharpFunc<FSharpOption<short>, Microsoft.FSharp.Core.Unit>> _arg1)
            {
                FSharpOption<short> value = _arg1.Item1;
                FSharpFunc<FSharpOption<short>, Microsoft.FSharp.Core.Unit> setValue = _arg1.Item2;
                // When noLabel is set, an empty string is used in place of the translated column
                // caption. The Label attribute is written either way.
                string label = this.noLabel ? "" : this.I18n.tran("RCTool.RevisionTrackingForm.colStateString", Array.Empty<object>());
                // The wrapping order decides the attribute order. The innermost fragment writes
                // first, so the order is Margin, Dense, Label, Value, ValueChanged, optional
                // Variant, then Clearable.
                AttrRenderFragment attrs = new AttrRenderFragment(new MarginLabelFragment(this.Margin, this.items, label).Invoke);
                attrs = new AttrRenderFragment(new ValueFragment(value, attrs).Invoke);
                attrs = new AttrRenderFragment(new ValueChangedFragment(setValue, attrs).Invoke);
                // A null option means None, so the Variant attribute is left out entirely rather
                // than written with a default.
                if (this.variant != null)
                {
                    attrs = new AttrRenderFragment(new VariantFragment(attrs, this.variant.Value).Invoke);
                }
                // DefaultArg turns a missing clearable into false, so the Clearable attribute is
                // always written.
                attrs = new AttrRenderFragment(new ClearableFragment(attrs, Microsoft.FSharp.Core.Operators.DefaultArg<bool>(this.clearable, false)).Invoke);
                List<NodeRenderFragment> options = new List<NodeRenderFragment>();
                // Builds one option per state, in list order. Each option's value is
                // Some(item.Id), so choosing a chip passes that Id to the setter.
                foreach (Rcstate item in this.items)
                {
                    AttrRenderFragment itemValue = new AttrRenderFragment(new ValueAttribute(FSharpOption<short>.Some(item.Id)).Invoke);
                    options.Add(new NodeRenderFragment(new SelectItemFragment(itemValue, new NodeRenderFragment(new ChipItemFragment(item).Invoke)).Invoke));
                }
                // The options are copied into an array, so this fragment keeps the list it was
                // built with even if the List is reused.
                NodeRenderFragment select = new NodeRenderFragment(new SelectFragment(attrs, new NodeRenderFragment(new NodeListHolder(options.ToArray()).Invoke)).Invoke);
                NodeRenderFragment loading = new NodeRenderFragment(new LoadingRegion(this.isLoadingItems).Invoke);
                // The select comes first and the loading region after it. Because the result is a
                // constant, a change only rebuilds it when the enclosing bind calls Invoke again.
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new NodeListHolder(new[] { select, loading }).Invoke));
            }
        }

        /// <summary>
        /// This is the middle step of the chain. Given the states and the loading flag, it binds
        /// the (value, setter) pair and produces the select fragment.
        /// </summary>
        [Serializable]
        internal sealed class BindingMapper : FSharpFunc<Tuple<FSharpList<Rcstate>, bool>, IAdaptiveValue<NodeRenderFragment>>
        {
            public IAdaptiveValue<Tuple<FSharpOption<short>, FSharpFunc<FSharpOption<short>, Microsoft.FSharp.Core.Unit>>> binding;
            public FSharpOption<MudBlazor.Variant> variant;
            public FSharpOption<bool> clearable;
            public bool noLabel;
            public Margin Margin;
            public I18n I18n;

            [DebuggerNonUserCode]
            internal BindingMapper(IAdaptiveValue<Tuple<FSharpOption<short>, FSharpFunc<FSharpOption<short>, Microsoft.FSharp.Core.Unit>>> binding, FSharpOption<MudBlazor.Variant> variant, FSharpOption<bool> clearable, bool noLabel, Margin a, I18n i18n)
            {
                this.binding = binding;
                this.variant = variant;
                this.clearable = clearable;
                this.noLabel = noLabel;
                this.Margin = a;
                this.I18n = i18n;
                return;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpList<Rcstate>, bool> _arg2)
            {
                FSharpList<Rcstate> a = _arg2.Item1;
                bool b = _arg2.Item2;
                // A new SelectMapper is captured for each (items, loading) pair. The bind then
                // re-runs it whenever the binding produces a new value or setter.
                return AValModule.bind<Tuple<FSharpOption<short>, FSharpFunc<FSharpOption<short>,  Microsoft.FSharp.Core.Unit>>, NodeRenderFragment>((FSharpFunc<Tuple<FSharpOption<short>, FSharpFunc<FSharpOption<short>,  Microsoft.FSharp.Core.Unit>>, IAdaptiveValue<NodeRenderFragment>>)new SelectMapper(this.variant, this.clearable, this.noLabel, this.Margin, this.I18n, a, b), this.binding);
            }
        }

        /// <summary>
        /// Reduces the loading state of the states list to a pair: the list to show, and whether
        /// the loading bar is visible.
        /// </summary>
        [Serializable]
        internal sealed class LoadingDefaults : FSharpFunc<LoadingState<FSharpList<Rcstate>>, Tuple<FSharpList<Rcstate>, bool>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<Rcstate> defaultValue;

            [DebuggerNonUserCode]
            internal LoadingDefaults(FSharpList<Rcstate> defaultValue)
            {
                this.defaultValue = defaultValue;
                return;
            }

            public override Tuple<FSharpList<Rcstate>, bool> Invoke(LoadingState<FSharpList<Rcstate>> x)
            {
                if (x is LoadingState<FSharpList<Rcstate>>.Loaded m)
                {
                    // Loaded gives its list with the bar hidden. Reloading keeps showing the
                    // previous list with the bar visible.
                    return new Tuple<FSharpList<Rcstate>, bool>(m.Item, false);
                }

                if (x is LoadingState<FSharpList<Rcstate>>.Reloading l)
                {
                    return new Tuple<FSharpList<Rcstate>, bool>(l.Item, true);
                }

                // Any other state gives the default list, which HookBinder sets to empty, together
                // with that state's own IsLoading flag.
                return new Tuple<FSharpList<Rcstate>, bool>(this.defaultValue, x.IsLoading);
            }
        }

        /// <summary>
        /// Runs once a translator is available. It fetches the states and builds the rest of the
        /// chain under it.
        /// </summary>
        [Serializable]
        internal sealed class HookBinder : FSharpFunc<I18n, IAdaptiveValue<NodeRenderFragment>>
        {
            public IAdaptiveValue<Tuple<FSharpOption<short>, FSharpFunc<FSharpOption<short>, Microsoft.FSharp.Core.Unit>>> binding;
            public FSharpOption<MudBlazor.Variant> variant;
            public FSharpOption<bool> clearable;
            public IComponentHook hook;
            public bool noLabel;
            public Margin Margin;

            [DebuggerNonUserCode]
            internal HookBinder(IAdaptiveValue<Tuple<FSharpOption<short>, FSharpFunc<FSharpOption<short>, Microsoft.FSharp.Core.Unit>>> binding, FSharpOption<MudBlazor.Variant> variant, FSharpOption<bool> clearable, IComponentHook hook, bool noLabel, Margin a)
            {
                this.binding = binding;
                this.variant = variant;
                this.clearable = clearable;
                this.hook = hook;
                this.noLabel = noLabel;
                this.Margin = a;
                return;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(I18n i18n)
            {
                BindingMapper j = new BindingMapper(this.binding, this.variant, this.clearable, this.noLabel, this.Margin, i18n);
                // The states come from the hook as a changeable loading state, so updates to it
                // flow through the map and the bind below.
                ChangeableValue<LoadingState<FSharpList<Rcstate>>> i = Hooks_AppBasic.RCStatesHook(this.hook, null);
                FSharpList<Rcstate> h = FSharpList<Rcstate>.Empty;
                // The order is: the loading state is mapped to (items, isLoading), and each pair
                // is then bound to a fragment through BindingMapper.
                return AValModule.bind<Tuple<FSharpList<Rcstate>, bool>, NodeRenderFragment>((FSharpFunc<Tuple<FSharpList<Rcstate>, bool>, IAdaptiveValue<NodeRenderFragment>>)j, AValModule.map<LoadingState<FSharpList<Rcstate>>, Tuple<FSharpList<Rcstate>, bool>>((FSharpFunc<LoadingState<FSharpList<Rcstate>>, Tuple<FSharpList<Rcstate>, bool>>)new LoadingDefaults(h), (IAdaptiveValue<LoadingState<FSharpList<Rcstate>>>)i));
            }
        }

        /// <summary>
        /// The RenderFn given to DIComponent. It receives the component hook and the share store,
        /// and returns the rendered fragment as a Task.
        /// </summary>
        [Serializable]
        internal sealed class DiHookRunner : FSharpFunc<Tuple<IComponentHook, IShareStore>, Task<NodeRenderFragment>>
        {
            public IAdaptiveValue<Tuple<FSharpOption<short>, FSharpFunc<FSharpOption<short>, Microsoft.FSharp.Core.Unit>>> binding;
            public FSharpOption<MudBlazor.Variant> variant;
            public FSharpOption<bool> noLabel;
            public FSharpOption<bool> clearable;
            public FSharpOption<Margin> margin;

            [DebuggerNonUserCode]
            internal DiHookRunner(IAdaptiveValue<Tuple<FSharpOption<short>, FSharpFunc<FSharpOption<short>, Microsoft.FSharp.Core.Unit>>> binding, FSharpOption<MudBlazor.Variant> variant, FSharpOption<bool> noLabel, FSharpOption<bool> clearable, FSharpOption<Margin> margin)
            {
                this.binding = binding;
                this.variant = variant;
                this.noLabel = noLabel;
                this.clearable = clearable;
                this.margin = margin;
                return;
            }

            public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore> x)
            {
                IComponentHook i = x.Item1;
                IShareStore h = x.Item2;
                // A missing noLabel means the label is shown. A missing margin becomes
                // Margin.Normal. Variant and clearable are passed on as options and resolved
                // further down.
                bool g = Microsoft.FSharp.Core.Operators.DefaultArg<bool>(this.noLabel, false);
                Margin f = Microsoft.FSharp.Core.Operators.DefaultArg<Margin>(this.margin, MudBlazor.Margin.Normal);
                // The whole I18n, states and binding chain is built here. adapt.Run turns it into
                // a single NodeRenderFragment, and the Task is already complete when it is
                // returned.
                return Task.FromResult<NodeRenderFragment>(adapt.Run(AValModule.bind<I18n, NodeRenderFragment>((FSharpFunc<I18n, IAdaptiveValue<NodeRenderFragment>>)new HookBinder(this.binding, this.variant, this.clearable, i, g, f), (IAdaptiveValue<I18n>)LanriNor.Client.Share.ShareStore.GetI18n(h))));
            }
        }

        /// <summary>
        /// Mounts the DIComponent that hosts the select. It passes the captured options into a new
        /// DiHookRunner and marks the component as not static.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DiComponentFragment
        {
            public IAdaptiveValue<Tuple<FSharpOption<short>, FSharpFunc<FSharpOption<short>, Microsoft.FSharp.Core.Unit>>> binding;
            public FSharpOption<MudBlazor.Variant> variant;
            public FSharpOption<bool> noLabel;
            public FSharpOption<bool> clearable;
            public FSharpOption<Margin> margin;

            public DiComponentFragment(IAdaptiveValue<Tuple<FSharpOption<short>, FSharpFunc<FSharpOption<short>, Microsoft.FSharp.Core.Unit>>> binding, FSharpOption<MudBlazor.Variant> variant, FSharpOption<bool> noLabel, FSharpOption<bool> clearable, FSharpOption<Margin> margin)
            {
                this.binding = binding;
                this.variant = variant;
                this.noLabel = noLabel;
                this.clearable = clearable;
                this.margin = margin;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore>>>(index);
                int a;
                int b = index + 1;
                string k = "DIComponent-";
                AttrRenderFragment c;
                string e;
                // The key is "DIComponent-" followed by a new Guid, so each call to Invoke assigns
                // a different key.
                Guid f = Guid.NewGuid();
                e = k + f.ToString();
                c = new AttrRenderFragment(new KeyedFragment(e).Invoke);
                // SetKey uses no sequence number, so RenderFn goes at index+1 and IsStatic at
                // index+2, and index+3 is returned.
                int h = c.Invoke(comp, builder, b);
                builder.AddAttribute(h, "RenderFn", (object)new DiHookRunner(this.binding, this.variant, this.noLabel, this.clearable, this.margin));
                int i = h + 1;
                builder.AddAttribute(i, "IsStatic", (object)false);
                a = i + 1;
                builder.CloseComponent();
                return a;
            }
        }
    }

}
