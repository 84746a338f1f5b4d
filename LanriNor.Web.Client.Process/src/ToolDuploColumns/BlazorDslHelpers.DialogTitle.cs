/*
 * Builds the duplo dialog's header pieces. The title is built in three adaptive layers:
 * LoadingStateTitleBinder runs on each new location loading state and binds DuploNrTitleBinder to
 * the form's ToolNr, which in turn binds ToolTitleFactory to the form's DuploNr. A change in any
 * of the three therefore rebuilds the text. ToolTitleFactory writes "tool#duplo", then the target
 * place or location, then the optional postfix. DialogHeaderRenderer draws that title in a div
 * next to an icon button that calls onClose, while TitleContentRenderer and the two wrappers hand
 * node fragments to Blazor as plain RenderFragment parameters.
 */
using System;
using Fun.Blazor;
using Fun.Result;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Share.Process;

namespace ToolDuploColumns
{
    internal static partial class BlazorDslHelpers
    {
        /// <summary>
        /// Adapts a node fragment to Blazor's RenderFragment delegate, which receives only a
        /// builder.
        /// </summary>
        internal sealed class ComponentFragmentRenderer
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public ComponentFragmentRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // A missing component becomes null, and the fragment starts at sequence 0 because
                // each RenderFragment has its own sequence numbering.
                fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        internal sealed partial class DialogContext
        {
            /// <summary>
            /// The rights and form that the dialog's field grid reads: hasAllWriteRight opens every
            /// field for editing, and hasTransferRight adds tool life and how.
            /// </summary>
            public ProcessApi processApi;
            public Fun.Blazor.I18n.I18n i18n;
            public bool hasAllWriteRight;
            public bool hasTransferRight;
            public AdaptiveForm<ToolDuploCuo, string> toolDuploForm;

            public DialogContext(ProcessApi processApi, Fun.Blazor.I18n.I18n i18n, bool hasAllWriteRight, bool hasTransferRight, AdaptiveForm<ToolDuploCuo, string> toolDuploForm)
            {
                this.processApi = processApi;
                this.i18n = i18n;
                this.hasAllWriteRight = hasAllWriteRight;
                this.hasTransferRight = hasTransferRight;
                this.toolDuploForm = toolDuploForm;
            }
        }

        /// <summary>
        /// Matches a location by its LocationId; the title uses it to find the target location's
        /// name.
        /// </summary>
        internal sealed class LocationIdFilter : FSharpFunc<MlocationDetail, bool>
        {
            public int id;

            internal LocationIdFilter(int id)
            {
                this.id = id;
            }

            public override bool Invoke(MlocationDetail x)
            {
                return x.LocationId == id;
            }
        }

        internal sealed class ContentWriter
        {
            public object content;

            public ContentWriter(object content)
            {
                this.content = content;
            }

            /// <summary>
            /// Writes the content as one text frame and uses one sequence number.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, content);
                return index + 1;
            }
        }

        /// <summary>
        /// Turns a duplo number into the title text for a fixed tool number, target and location
        /// list.
        /// </summary>
        internal sealed class ToolTitleFactory : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>>
        {
            public FSharpOption<int> targetPlaceId;
            public FSharpOption<int> targetLocationId;
            public FSharpOption<string> titlePostfix;
            public LoadingState<FSharpList<MlocationDetail>> locations;
            public int toolNr;

            internal ToolTitleFactory(FSharpOption<int> targetPlaceId, FSharpOption<int> targetLocationId, FSharpOption<string> titlePostfix, LoadingState<FSharpList<MlocationDetail>> locations, int toolNr)
            {
                this.targetPlaceId = targetPlaceId;
                this.targetLocationId = targetLocationId;
                this.titlePostfix = titlePostfix;
                this.locations = locations;
                this.toolNr = toolNr;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(int duploNr)
            {
                // Example: tool 12 and duplo 3 give "12#3".
                string prefix = $"{toolNr}#{duploNr}";
                string target;
                // A target place wins over a target location when both are given.
                if (targetPlaceId != null)
                {
                    target = $" ==> #{targetPlaceId.Value}";
                }
                else if (targetLocationId != null)
                {
                    int locationId = targetLocationId.Value;
                    // Only the Loaded and Reloading states carry a list; any other state gives an
                    // empty list, so the title shows the bare location id until the list arrives.
                    FSharpList<MlocationDetail> mlocations = locations switch
                    {
                        LoadingState<FSharpList<MlocationDetail>>.Loaded loaded => loaded.Item,
                        LoadingState<FSharpList<MlocationDetail>>.Reloading reloading => reloading.Item,
                        _ => FSharpList<MlocationDetail>.Empty
                    };
                    // The first location with the id is used, and an id not in the list is shown
                    // without a name.
                    FSharpOption<MlocationDetail> maybeLoc = SeqModule.TryFind(new LocationIdFilter(locationId), mlocations);
                    // Example: location 7 named "Rack A" gives " ==> #7 Rack A", and an id that is
                    // not found gives " ==> #7".
                    target = maybeLoc != null
                        ? $" ==> #{locationId} {maybeLoc.Value.Name}"
                        : $" ==> #{locationId}";
                }
                else
                {
                    target = "";
                }

                // The space is always added, so without a postfix the title ends with a space.
                // Example: tool 12, duplo 3, location 7 "Rack A" and no postfix give "12#3 ==> #7
                // Rack A ".
                string title = prefix + target + " " + Operators.DefaultArg(titlePostfix, "");
                // The text is fixed for this input, so a constant is enough; the enclosing binds
                // replace it when an input changes.
                return AValModule.constant(new NodeRenderFragment(new ContentWriter(title).Invoke));
            }
        }

        /// <summary>
        /// The middle layer: it holds the location state and turns a tool number into a title bound
        /// to the form's DuploNr.
        /// </summary>
        internal sealed class DuploNrTitleBinder : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>>
        {
            public FSharpOption<int> targetPlaceId;
            public FSharpOption<int> targetLocationId;
            public FSharpOption<string> titlePostfix;
            public AdaptiveForm<ToolDuploCuo, string> toolDuploForm;
            public LoadingState<FSharpList<MlocationDetail>> locations;

            internal DuploNrTitleBinder(FSharpOption<int> targetPlaceId, FSharpOption<int> targetLocationId, FSharpOption<string> titlePostfix, AdaptiveForm<ToolDuploCuo, string> toolDuploForm, LoadingState<FSharpList<MlocationDetail>> locations)
            {
                this.targetPlaceId = targetPlaceId;
                this.targetLocationId = targetLocationId;
                this.titlePostfix = titlePostfix;
                this.toolDuploForm = toolDuploForm;
                this.locations = locations;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(int toolNr)
            {
                // bind follows the DuploNr field, so each new duplo number runs a fresh
                // ToolTitleFactory with this tool number.
                return AValModule.bind<int, NodeRenderFragment>(
                    new ToolTitleFactory(targetPlaceId, targetLocationId, titlePostfix, locations, toolNr),
                    toolDuploForm.UseFieldValue<int>(x => x.DuploNr));
            }
        }

        /// <summary>
        /// The outer layer: it is started with each location state and binds the tool number field.
        /// </summary>
        internal sealed class LoadingStateTitleBinder : FSharpFunc<LoadingState<FSharpList<MlocationDetail>>, IAdaptiveValue<NodeRenderFragment>>
        {
            public FSharpOption<int> targetPlaceId;
            public FSharpOption<int> targetLocationId;
            public FSharpOption<string> titlePostfix;
            public AdaptiveForm<ToolDuploCuo, string> toolDuploForm;

            internal LoadingStateTitleBinder(FSharpOption<int> targetPlaceId, FSharpOption<int> targetLocationId, FSharpOption<string> titlePostfix, AdaptiveForm<ToolDuploCuo, string> toolDuploForm)
            {
                this.targetPlaceId = targetPlaceId;
                this.targetLocationId = targetLocationId;
                this.titlePostfix = titlePostfix;
                this.toolDuploForm = toolDuploForm;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<FSharpList<MlocationDetail>> locations)
            {
                // The layers run in the order locations, then ToolNr, then DuploNr, and a change
                // in an outer layer rebuilds all the inner ones.
                return AValModule.bind<int, NodeRenderFragment>(
                    new DuploNrTitleBinder(targetPlaceId, targetLocationId, titlePostfix, toolDuploForm, locations),
                    toolDuploForm.UseFieldValue<int>(x => x.ToolNr));
            }
        }

        /// <summary>
        /// Adapts onClose to the mouse callback; the event arguments are ignored.
        /// </summary>
        internal sealed class CloseClickHandler
        {
            public FSharpFunc<Unit, Unit> onClose;

            public CloseClickHandler(FSharpFunc<Unit, Unit> onClose)
            {
                this.onClose = onClose;
            }

            internal void Invoke(MouseEventArgs delegateArg0)
            {
                // The unit argument is null.
                onClose.Invoke(null);
            }
        }

        internal sealed class DialogHeaderRenderer
        {
            public FSharpFunc<Unit, Unit> onClose;
            public NodeRenderFragment title;

            public DialogHeaderRenderer(FSharpFunc<Unit, Unit> onClose, NodeRenderFragment title)
            {
                this.onClose = onClose;
                this.title = title;
            }

            /// <summary>
            /// The whole header sits in one region, so it uses a single sequence number from the
            /// caller and numbers its inner frames from 0.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
            {
                builder.OpenRegion(sequence);
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "dialog-title");
                // The title starts at 2, after the div and its class, and the number it returns is
                // where the button begins.
                int next = title.Invoke(comp, builder, 2);
                builder.CloseElement();
                // The button comes after the title div, and its style places it absolutely at the
                // top right on the palette's background colour.
                builder.OpenComponent<MudIconButton>(next);
                builder.AddAttribute(next + 1, "style", "position: absolute; top: 0px; right: 0px; background-color: var(--mud-palette-background); ");
                // The Icon parameter takes this SVG path markup string as given.
                builder.AddAttribute(next + 2, "Icon", (object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
                // The callback is created against comp, so the click is dispatched through that
                // component, and the click only calls onClose.
                builder.AddAttribute<MouseEventArgs>(next + 3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseClickHandler(onClose).Invoke)));
                builder.CloseComponent();
                builder.CloseRegion();
                // The region counts as one sequence number for the caller, so the next piece
                // starts at sequence + 1.
                return sequence + 1;
            }
        }

        /// <summary>
        /// Does the same adaptation as ComponentFragmentRenderer; TitleContentRenderer uses it for
        /// the TitleContent parameter.
        /// </summary>
        internal sealed class OptionalComponentFragment
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public OptionalComponentFragment(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        internal sealed class TitleContentRenderer
        {
            public NodeRenderFragment fragment;

            public TitleContentRenderer(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            /// <summary>
            /// Sets the component's TitleContent parameter to the wrapped fragment, with comp as
            /// that fragment's component.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                FSharpOption<IComponent> someComp = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(index, "TitleContent", (object)new RenderFragment(new OptionalComponentFragment(fragment, someComp).Invoke));
                // One attribute uses one sequence number.
                return index + 1;
            }
        }

        internal sealed class AttrFragmentInvoker
        {
            public AttrRenderFragment render2;

            public AttrFragmentInvoker(AttrRenderFragment render2)
            {
                this.render2 = render2;
            }

            /// <summary>
            /// Passes the builder and index straight to the attribute fragment and returns what it
            /// returns.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, index);
            }
        }

        internal static class EmptyRenderer
        {
            /// <summary>
            /// Renders nothing and uses no sequence number, so the following piece starts at the
            /// same index.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return index;
            }
        }

        internal sealed partial class DefaultTitleBinder : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// The binder holds no state, so the single Instance serves every dialog.
            /// </summary>
            internal DefaultTitleBinder()
            {
            }

            internal static readonly DefaultTitleBinder Instance = new DefaultTitleBinder();
        }
    }
}
