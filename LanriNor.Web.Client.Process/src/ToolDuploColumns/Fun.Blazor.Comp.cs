/*
 * Builds the Blazor render fragments for a table column of location/place/duplo rows, written as
 * Fun.Blazor closure classes. Most classes expose an Invoke that writes frames into a
 * RenderTreeBuilder at a given sequence index and returns the next free index, which lets
 * attribute fragments wrap one another and run in order. A cell is rendered by CellRenderFactory,
 * which packs its captured options, rights flags and the cell context into a CellRenderState and
 * wraps that in a ComponentRenderer. The edit-place button is a MudIconButton whose disabled state
 * comes from the rights flags and the row's defaults, and whose click hands the row to
 * ToolDuplo.Hooks. DIComponentBuilder wraps content in a DIComponent whose render function opens a
 * service scope tied to the hook's disposal.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor;
using LanriNor.Client.Process;
using ToolDuplo = LanriNor.Client.Process.ToolDuplo;
using LanriNor.Share.Process;

namespace ToolDuploColumns
{
    internal static partial class ColumnFragments
    {
        internal sealed partial class NodeHookFunc : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
        {
            /// <summary>
            /// Runs once per hook: it creates a new DI scope, subscribes its cleanup to the hook,
            /// and returns a node that renders the captured node inside a cascading-services
            /// fragment built over the scoped provider. If no IServiceScopeFactory is registered,
            /// GetService yields null and the CreateScope call throws before anything is rendered.
            /// </summary>
            public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
            {
                FSharpValueOption<IServiceScope> scope =
                    FSharpValueOption<IServiceScope>.NewValueSome(
                        hook.ServiceProvider.GetService<IServiceScopeFactory>().CreateScope());

                // Subscribes a ScopeDisposer holding the scope to hook.OnDispose, so that it runs
                // when the hook signals disposal instead of leaving the scope open after the
                // component goes away.
                CommonExtensions.AddToObservable<Unit>(hook.OnDispose,
                    new ScopeDisposer(scope));

                // The option was set to ValueSome just above, so the scoped provider is chosen
                // here; the hook's own provider would only be used for an empty option.
                IServiceProvider services = scope.IsSome
                    ? scope.Item.ServiceProvider
                    : hook.ServiceProvider;

                // The services attribute is built first because the cascading fragment takes it as
                // an argument alongside the node it wraps.
                AttrRenderFragment servicesAttr = new AttrRenderFragment(new ScopedServicesFragment(services).Invoke);
                return Task.FromResult(new NodeRenderFragment(new CascadingServicesFragment(node,
                    servicesAttr).Invoke));
            }
        }

        /// <summary>
        /// Closure that emits a DIComponent&lt;IComponentHook&gt; for the captured node and passes
        /// NodeHookFunc as its render function, so the node is rendered within a per-component
        /// service scope.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DIComponentBuilder
        {
            /// <summary>
            /// Content that NodeHookFunc renders inside the scoped services.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment node;

            public DIComponentBuilder(NodeRenderFragment node)
            {
                this.node = node;
            }

            /// <summary>
            /// The component frame takes index, the key fragment starts at index + 1, and RenderFn
            /// and IsStatic follow the key fragment's returned index. For example, with index 5 and
            /// a key fragment that returns 7, RenderFn is added at 7, IsStatic at 8, and the method
            /// returns 9.
            /// </summary>
            internal int Invoke(
                global::Microsoft.AspNetCore.Components.IComponent comp,
                global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder,
                int index)
            {
                builder.OpenComponent<DIComponent<IComponentHook>>(index);
                int result;
                int next = index + 1;
                string keyPrefix = "DIComponent-";
                AttrRenderFragment keyAttr;
                string key;
                // A new Guid is generated on every call, so each render gives the component a key
                // that differs from the previous render, and Blazor's diff treats it as a new
                // instance rather than an update.
                Guid guid = Guid.NewGuid();
                key = string.Concat(keyPrefix, guid.ToString());
                keyAttr = new AttrRenderFragment(new ElementKeyFragment(key).Invoke);
                int attrIndex = keyAttr.Invoke(comp, builder, next);
                // NodeHookFunc is given the captured node, so the scope logic in its Invoke runs
                // when DIComponent calls RenderFn with its hook.
                builder.AddAttribute(attrIndex, "RenderFn", new NodeHookFunc(node));
                int staticIndex = attrIndex + 1;
                // IsStatic is passed explicitly as false on each render.
                builder.AddAttribute(staticIndex, "IsStatic", false);
                result = staticIndex + 1;
                builder.CloseComponent();
                return result;
            }
        }

        /// <summary>
        /// Unit-to-unit callback that triggers ToolDuplo.Hooks.resetOnce for the captured hook.
        /// </summary>
        [Serializable]
        internal sealed class ToolDuploInitializer : FSharpFunc<Unit, Unit>
        {
            public IComponentHook hook;

            [DebuggerNonUserCode]
            internal ToolDuploInitializer(IComponentHook hook)
            {
                this.hook = hook;
            }

            public override Unit Invoke(Unit x)
            {
                // The returned task is stored but not awaited, so Invoke returns before it
                // finishes and any exception stays on the task. The null return is F#'s unit
                // value.
                Task<Unit> task = ToolDuplo.Hooks.resetOnce(hook, null, null);
                return null;
            }
        }

        /// <summary>
        /// Attribute fragment that sets the Text parameter to the captured string and uses a single
        /// sequence slot.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TextAttribute
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] public
                string x;

            public TextAttribute(string x)
            {
                this.x = x;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp,
                global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // Uses exactly one slot: the attribute goes at index and the next fragment starts
                // at index + 1.
                builder.AddAttribute(index, "Text", x);
                return index + 1;
            }
        }

        /// <summary>
        /// Attribute fragment that first runs the wrapped fragment, then appends Arrow = true after
        /// it.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ArrowAttribute
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] public
                AttrRenderFragment render;

            public ArrowAttribute(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(
                Microsoft.AspNetCore.Components.IComponent comp,
                Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder,
                int index)
            {
                // The inner fragment writes first and reports where it stopped, so Arrow lands on
                // the next free slot instead of colliding with its sequence numbers.
                int attrIndex = render.Invoke(comp, builder, index);
                builder.AddAttribute(attrIndex, "Arrow", true);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Attribute fragment that runs the wrapped fragment, then appends Placement.Top after it.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class PlacementAttribute
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] public
                AttrRenderFragment render;

            public PlacementAttribute(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(
                Microsoft.AspNetCore.Components.IComponent comp,
                Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder,
                int index)
            {
                // Same chaining as ArrowAttribute: the inner attributes come first, and the
                // returned index tells where Placement goes.
                int attrIndex = render.Invoke(comp, builder, index);
                builder.AddAttribute(attrIndex, "Placement", Placement.Top);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Base attributes for the edit-place MudIconButton: a fixed icon, Variant.Text,
        /// Size.Medium, and Disabled set from the captured flag.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class IconButtonAttributes
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] public
                bool x;

            public IconButtonAttributes(bool x)
            {
                this.x = x;
            }

            internal int Invoke(
                Microsoft.AspNetCore.Components.IComponent comp,
                Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder,
                int index)
            {
                int sizeIndex;
                // The icon markup is a constant string passed as the Icon parameter at the
                // starting index.
                builder.AddAttribute(index, "Icon",
                    "<g><rect fill=\"none\" height=\"24\" width=\"24\"/><path d=\"M17,15l1.55,1.55c-0.96,1.69-3.33,3.04-5.55,3.37V11h3V9h-3V7.82C14.16,7.4,15,6.3,15,5c0-1.65-1.35-3-3-3S9,3.35,9,5 c0,1.3,0.84,2.4,2,2.82V9H8v2h3v8.92c-2.22-0.33-4.59-1.68-5.55-3.37L7,15l-4-3v3c0,3.88,4.92,7,9,7s9-3.12,9-7v-3L17,15z M12,4 c0.55,0,1,0.45,1,1s-0.45,1-1,1s-1-0.45-1-1S11.45,4,12,4z\"/></g>");
                int disabledIndex;
                // The four attributes take consecutive slots. For example, from index 10 the Icon
                // goes at 10, Variant at 11, Size at 12 and Disabled at 13, and the method returns
                // 14.
                int variantIndex = index + 1;
                builder.AddAttribute(variantIndex, "Variant", Variant.Text);
                sizeIndex = variantIndex + 1;
                builder.AddAttribute(sizeIndex, "Size", Size.Medium);
                disabledIndex = sizeIndex + 1;
                // The flag here is the negated edit-place right supplied by EditPlaceButton, so
                // the button starts out disabled for users without that right.
                builder.AddAttribute(disabledIndex, "Disabled", x);
                return disabledIndex + 1;
            }
        }

        /// <summary>
        /// Wraps another attribute fragment and appends a Disabled attribute with the captured
        /// value after the wrapped fragment's attributes.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DisabledAttribute
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] public
                bool x;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)] public
                AttrRenderFragment render;

            public DisabledAttribute(AttrRenderFragment render, bool x)
            {
                this.render = render;
                this.x = x;
            }

            internal int Invoke(
                Microsoft.AspNetCore.Components.IComponent comp,
                Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder,
                int index)
            {
                // The wrapped fragment runs first, and its returned index is where this Disabled
                // attribute is written.
                int attrIndex = render.Invoke(comp, builder, index);
                builder.AddAttribute(attrIndex, "Disabled", x);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Two-argument F# function passed to ToolDuplo.Hooks.fbj that maps a LocationPlaceCuo to
        /// one carrying the captured duplo's tool number and duplo number.
        /// </summary>
        [Serializable]
        internal sealed class WithDuploDefaults : OptimizedClosures.FSharpFunc<LocationPlaceCuo, Unit, LocationPlaceCuo>
        {
            public ToolDuplo.ToolDuplo duplo;

            [DebuggerNonUserCode]
            internal WithDuploDefaults(ToolDuplo.ToolDuplo duplo)
            {
                this.duplo = duplo;
            }

            public override LocationPlaceCuo Invoke(LocationPlaceCuo x, Unit _arg3)
            {
                // Builds a new instance rather than changing x: Id, LocationId, the three
                // dimensions and Name are copied, and only the last two constructor arguments are
                // replaced. The unit argument is ignored.
                LocationPlaceCuo
                    location = new LocationPlaceCuo(x.Id, x.LocationId, x.Dim1, x.Dim2, x.Dim3, x.Name,
                        duplo.toolNrNavigation.ToolNumber, duplo.duploNr);

                return location;
            }
        }

        /// <summary>
        /// Unit callback passed to ToolDuplo.Hooks.fbj. When invoked, it writes the duplo's tool
        /// number and duplo number into the captured Place object in place.
        /// </summary>
        [Serializable]
        internal sealed class SetPlaceDefaults : FSharpFunc<Unit, Unit>
        {
            public ToolDuplo.Place place;
            public ToolDuplo.ToolDuplo duplo;

            [DebuggerNonUserCode]
            internal SetPlaceDefaults(ToolDuplo.Place place, ToolDuplo.ToolDuplo duplo)
            {
                this.place = place;
                this.duplo = duplo;
            }


            public override Unit Invoke(Unit _arg4)
            {
                // Mutates the shared Place instance, so any code holding the same object sees the
                // new defaults after this runs.
                place.DefTool = duplo.toolNrNavigation.ToolNumber;
                place.DefDuploNr = duplo.duploNr;

                return null;
            }
        }

        /// <summary>
        /// Click handler for the edit-place button. It captures the hook and the cell context so
        /// the row can be read at click time.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class PlaceClickHandler
        {
            public IComponentHook hook;

            public CellContext<ToolDuplo.LocationPlaceDuplo> ctx;

            public PlaceClickHandler(IComponentHook hook, CellContext<ToolDuplo.LocationPlaceDuplo> ctx)
            {
                this.hook = hook;
                this.ctx = ctx;
            }

            internal void Invoke(Microsoft.AspNetCore.Components.Web.MouseEventArgs delegateArg0)
            {
                FSharpOption<ToolDuplo.ToolDuplo> toolDuplo = ctx.Item.toolDuplo;
                FSharpOption<ToolDuplo.Place> place = ctx.Item.place;

                // F# option None is represented as null, so this checks that the row has both a
                // tool duplo and a place. If either is missing, the click does nothing.
                if (toolDuplo != null && place != null)
                {
                    ToolDuplo.Place placeValue = place.Value;
                    ToolDuplo.ToolDuplo duplo = toolDuplo.Value;

                    // Passes the hook, the whole row, the copy function built from the duplo, and
                    // the Place mutation. Both closures capture the values unwrapped above.
                    ToolDuplo.Hooks.fbj<Unit>(hook, ctx.Item, new WithDuploDefaults(duplo), new
                        SetPlaceDefaults(placeValue, duplo), null);
                }
            }
        }

        /// <summary>
        /// Renders the per-row MudIconButton used to set a place's defaults from that row's duplo,
        /// and wires its click to PlaceClickHandler.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class EditPlaceButton
        {
            public IComponentHook hook;

            public bool hasRightsForEditPlace;

            public CellContext<ToolDuplo.LocationPlaceDuplo> ctx;

            public EditPlaceButton(IComponentHook hook, bool hasRightsForEditPlace, CellContext<ToolDuplo.LocationPlaceDuplo> ctx)
            {
                this.hook = hook;
                this.hasRightsForEditPlace = hasRightsForEditPlace;
                this.ctx = ctx;
            }

            internal int Invoke(
                Microsoft.AspNetCore.Components.IComponent comp,
                Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder,
                int index)
            {
                builder.OpenComponent<MudIconButton>(index);
                int result;

                int next = index + 1;
                AttrRenderFragment buttonAttrs;
                AttrRenderFragment iconAttrs;
                // The icon attributes get the negated right as their Disabled value; the computed
                // disabled state is then appended after them by DisabledAttribute.
                bool noRights = !hasRightsForEditPlace;
                iconAttrs = new AttrRenderFragment(new IconButtonAttributes(noRights).Invoke);
                bool disabled;

                FSharpOption<ToolDuplo.ToolDuplo> toolDuplo = ctx.Item.toolDuplo;
                FSharpOption<ToolDuplo.Place> place = ctx.Item.place;

                // The button is disabled when the row lacks a tool duplo or a place, or when the
                // user lacks the edit-place right.
                if (toolDuplo == null || place == null || !hasRightsForEditPlace)
                {
                    disabled = true;
                }
                else
                {
                    ToolDuplo.Place placeValue = place.Value;
                    ToolDuplo.ToolDuplo duplo = toolDuplo.Value;
                    // Otherwise it is disabled only when the place's defaults already equal this
                    // duplo. For example, tool number 12 and duplo 3 against defaults 12 and 3
                    // gives true, while defaults 12 and 4 gives false, which enables the button.
                    disabled = duplo.toolNrNavigation.ToolNumber == placeValue.defToolValue
                               && duplo.duploNr == placeValue.defDuploNrValue;
                }

                // DisabledAttribute runs the icon attributes first, so they start at index + 1 and
                // the click handler follows whatever slot that chain returns.
                buttonAttrs = new AttrRenderFragment(new DisabledAttribute(iconAttrs, disabled).Invoke);
                int clickIndex = buttonAttrs.Invoke(comp, builder, next);
                // The callback is created with comp as its receiver, so Blazor routes the event
                // through that component and re-renders it after the handler runs.
                builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(clickIndex, "OnClick",
                    Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(comp,
                        new Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(new
                            PlaceClickHandler(hook, ctx).Invoke)));
                result = clickIndex + 1;
                builder.CloseComponent();
                return result;
            }
        }

        /// <summary>
        /// Adapts a Fun.Blazor node to a plain RenderFragment so it can be passed as a ChildContent
        /// parameter.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ChildContentRender
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] public
                NodeRenderFragment childContent;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)] public
                Microsoft.AspNetCore.Components.IComponent comp;

            public ChildContentRender(NodeRenderFragment childContent, Microsoft.AspNetCore.Components.IComponent comp)
            {
                this.childContent = childContent;
                this.comp = comp;
            }

            internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                // A RenderFragment is invoked with its own builder frame, so sequence numbering
                // restarts at 0. The returned index is not needed because nothing follows the
                // node.
                _ = childContent.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Emits a MudTooltip with the given attribute fragment and renders the wrapped node as its
        /// ChildContent.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TooltipRender
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] public
                NodeRenderFragment childContent;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)] public
                AttrRenderFragment attributes;

            public TooltipRender(AttrRenderFragment attributes, NodeRenderFragment childContent)
            {
                this.attributes = attributes;
                this.childContent = childContent;
            }

            internal int Invoke(
                Microsoft.AspNetCore.Components.IComponent comp,
                Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder,
                int index)
            {
                builder.OpenComponent<MudTooltip>(index);
                // The component frame uses index, so the attributes start at index + 1, and
                // ChildContent takes the slot the attributes return.
                int attrIndex = attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(attrIndex, "ChildContent",
                    new global::Microsoft.AspNetCore.Components.RenderFragment(new
                            ChildContentRender(childContent, comp)
                        .Invoke));
                builder.CloseComponent();
                return attrIndex + 1;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class CellRenderState
        {
            /// <summary>
            /// Per-cell copy of everything CellRenderFactory captured, plus the cell context and
            /// its row. CellRenderFactory.Invoke creates one of these for each cell it renders.
            /// </summary>
            public FSharpOption<int> targetPlaceId;

            public FSharpOption<int> targetLocationId;

            public FSharpOption<FSharpFunc<Unit, Unit>> onTransformed;
            public IComponentHook hook;

            public Fun.Blazor.I18n.I18n i18n;
            public bool hasAllWriteRightsForEditDuplo;

            public bool hasATransferRightsForDuplo;
            public bool hasRightsForEditPlace;

            public CellContext<ToolDuplo.LocationPlaceDuplo> ctx;

            public ToolDuplo.LocationPlaceDuplo row;

            public CellRenderState(FSharpOption<int> targetPlaceId, FSharpOption<int> targetLocationId,
                FSharpOption<FSharpFunc<Unit, Unit>> onTransformed, IComponentHook hook,
                Fun.Blazor.I18n.I18n i18n, bool hasAllWriteRightsForEditDuplo,
                bool hasATransferRightsForDuplo, bool hasRightsForEditPlace,
                CellContext<ToolDuplo.LocationPlaceDuplo> ctx, ToolDuplo.LocationPlaceDuplo row)
            {
                this.targetPlaceId = targetPlaceId;
                this.targetLocationId = targetLocationId;
                this.onTransformed = onTransformed;
                this.hook = hook;
                this.i18n = i18n;
                this.hasAllWriteRightsForEditDuplo
                    = hasAllWriteRightsForEditDuplo;
                this.hasATransferRightsForDuplo
                    = hasATransferRightsForDuplo;
                this.hasRightsForEditPlace = hasRightsForEditPlace;
                this.ctx = ctx;
                this.row = row;
            }

        }

        /// <summary>
        /// Turns a Fun.Blazor node into a RenderFragment, rendering it against the captured
        /// component or against null when none was given.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ComponentRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] public
                NodeRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)] public
                FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp
                ;

            public ComponentRenderer(NodeRenderFragment render,
                FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }

            internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                // DefaultArg unwraps the option and falls back to null for None. The node starts
                // at sequence 0 because it gets a fresh builder frame.
                _ = render.Invoke(
                        global::Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(
                            comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Cell template factory: holds the column-wide options, rights flags, hook and i18n, and
        /// produces a RenderFragment for each CellContext the grid passes in.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class CellRenderFactory
        {
            public FSharpOption<int> targetPlaceId;

            public FSharpOption<int> targetLocationId;

            public FSharpOption<FSharpFunc<Unit, Unit>> onTransformed;
            public IComponentHook hook;

            public Fun.Blazor.I18n.I18n i18n;
            public bool hasAllWriteRightsForEditDuplo;

            public bool hasATransferRightsForDuplo;
            public bool hasRightsForEditPlace;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)] public
                FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp
                ;

            public CellRenderFactory(FSharpOption<int> targetPlaceId, FSharpOption<int> targetLocationId,
                FSharpOption<FSharpFunc<Unit, Unit>> onTransformed, IComponentHook hook,
                Fun.Blazor.I18n.I18n i18n, bool hasAllWriteRightsForEditDuplo,
                bool hasATransferRightsForDuplo, bool hasRightsForEditPlace,
                FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.targetPlaceId = targetPlaceId;
                this.targetLocationId = targetLocationId;
                this.onTransformed = onTransformed;
                this.hook = hook;
                this.i18n = i18n;
                this.hasAllWriteRightsForEditDuplo
                    = hasAllWriteRightsForEditDuplo;
                this.hasATransferRightsForDuplo
                    = hasATransferRightsForDuplo;
                this.hasRightsForEditPlace = hasRightsForEditPlace;
                this.comp = comp;
            }


            /// <summary>
            /// Each call builds a new CellRenderState for the given cell, so each cell's fragment
            /// closes over its own context and row instead of sharing one.
            /// </summary>
            internal Microsoft.AspNetCore.Components.RenderFragment Invoke(CellContext<ToolDuplo.LocationPlaceDuplo> ctx)
            {
                NodeRenderFragment cellRender;

                // The row is read once here and stored next to ctx, so the cell state gets it
                // without unwrapping the context again.
                ToolDuplo.LocationPlaceDuplo row = ctx.Item;

                cellRender = new NodeRenderFragment(new CellRenderState(targetPlaceId, targetLocationId, onTransformed, hook,
                    i18n, hasAllWriteRightsForEditDuplo, hasATransferRightsForDuplo,
                    hasRightsForEditPlace, ctx, row).Invoke);

                // When comp is None this yields null, and the next step wraps that null in Some,
                // so ComponentRenderer then renders against a null component.
                Microsoft.AspNetCore.Components.IComponent component =
                    global::Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(comp, null);

                FSharpOption<Microsoft.AspNetCore.Components.IComponent> componentOption =
                    FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(component);

                // The returned fragment does not render anything until Blazor calls it, so the
                // cell state is used lazily at render time.
                return new Microsoft.AspNetCore.Components.RenderFragment(new ComponentRenderer(cellRender,
                    componentOption).Invoke);
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class CellRenderContext
        {
            /// <summary>
            /// Holds the same column options, rights flags, hook and i18n as CellRenderFactory, but
            /// without the component reference or a per-cell context.
            /// </summary>
            public FSharpOption<int> targetPlaceId;

            public FSharpOption<int> targetLocationId;

            public FSharpOption<FSharpFunc<Unit, Unit>> onTransformed;
            public IComponentHook hook;

            public Fun.Blazor.I18n.I18n i18n;
            public bool hasAllWriteRightsForEditDuplo;

            public bool hasATransferRightsForDuplo;
            public bool hasRightsForEditPlace;

            public CellRenderContext(FSharpOption<int> targetPlaceId, FSharpOption<int> targetLocationId,
                FSharpOption<FSharpFunc<Unit, Unit>> onTransformed, IComponentHook hook,
                Fun.Blazor.I18n.I18n i18n, bool hasAllWriteRightsForEditDuplo,
                bool hasATransferRightsForDuplo, bool hasRightsForEditPlace)
            {
                this.targetPlaceId = targetPlaceId;
                this.targetLocationId = targetLocationId;
                this.onTransformed = onTransformed;
                this.hook = hook;
                this.i18n = i18n;
                this.hasAllWriteRightsForEditDuplo
                    = hasAllWriteRightsForEditDuplo;
                this.hasATransferRightsForDuplo
                    = hasATransferRightsForDuplo;
                this.hasRightsForEditPlace = hasRightsForEditPlace;
            }
        }
    }
}
