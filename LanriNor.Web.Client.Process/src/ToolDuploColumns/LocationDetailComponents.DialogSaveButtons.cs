/*
 * Builds a location dialog's Save/Add button and its title and content slots, as small objects
 * whose Invoke methods write Blazor render-tree frames. Each attribute writer takes the owning
 * component, the builder and a sequence number, writes at that number and returns the next free
 * one. Wrapper writers call their inner writer first, so the attributes form one chain in a fixed
 * order. ActionButtonsFactory maps the form's error list to a button fragment, and the button's
 * click passes the shared form, loading flag and creation flag to SaveLocation.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Share.Process;

namespace ToolDuploColumns
{
    internal static partial class LocationDetailComponents
    {
        /// <summary>
        /// Writes the "TitleContent" parameter, wrapping the given fragment together with the
        /// current component as its owner.
        /// </summary>
        internal sealed class DialogAttributeRenderer
        {
            public NodeRenderFragment fragment;

            public DialogAttributeRenderer(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            /// <summary>
            /// Uses one sequence number, so it returns index + 1.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var owner = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(index, "TitleContent", new RenderFragment(new FragmentRenderer2(fragment, owner).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Passes the call straight to the wrapped fragment, keeping that fragment's index handling
        /// and return value.
        /// </summary>
        internal sealed class AttrForwarder
        {
            public AttrRenderFragment render2;

            public AttrForwarder(AttrRenderFragment render2)
            {
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, index);
            }
        }

        /// <summary>
        /// Runs a node fragment as a plain RenderFragment, which is the form Blazor expects for
        /// child-content parameters.
        /// </summary>
        internal sealed class ContentInvoker
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public ContentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            /// <summary>
            /// DefaultArg gives null when the owner option is None. The nested fragment starts
            /// numbering at 0 because it builds its own frame sequence.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Lets the wrapped attributes claim their sequence numbers first, then adds
        /// "DialogContent" at the first free number.
        /// </summary>
        internal sealed class DialogBodyRenderer
        {
            public AttrRenderFragment render;
            public NodeRenderFragment fragment;

            public DialogBodyRenderer(AttrRenderFragment render, NodeRenderFragment fragment)
            {
                this.render = render;
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                var owner = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(next, "DialogContent", new RenderFragment(new ContentInvoker(fragment, owner).Invoke));
                return next + 1;
            }
        }

        /// <summary>
        /// Adapts an optional bool callback to an F# function and ignores the argument it receives.
        /// </summary>
        internal sealed class SaveCallback : FSharpFunc<bool, Unit>
        {
            public FSharpOption<FSharpFunc<bool, Unit>> onSave;

            internal SaveCallback(FSharpOption<FSharpFunc<bool, Unit>> onSave)
            {
                this.onSave = onSave;
            }

            public override Unit Invoke(bool _)
            {
                // An F# None option is represented as null, so with no callback this returns the
                // unit value and does nothing.
                if (onSave == null)
                {
                    return null;
                }
                // Always passes false, whatever value this function was called with.
                return onSave.Value.Invoke(false);
            }
        }

        /// <summary>
        /// A no-op attribute fragment: it writes no frames and returns the index unchanged, so a
        /// chain that ends here consumes no sequence numbers.
        /// </summary>
        internal static class IdentityRender
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i)
            {
                return i;
            }
        }

        internal sealed partial class LocationValueFactory : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// Holds the values captured from LocationIdRenderer, plus the location id it was
            /// created for, for use when the bound value is computed.
            /// </summary>
            public FSharpOption<FSharpFunc<bool, Unit>> onSave;
            public Fun.Blazor.I18n.I18n i18n;
            public bool canEdit;
            public int locationId;

            internal LocationValueFactory(FSharpOption<FSharpFunc<bool, Unit>> onSave, Fun.Blazor.I18n.I18n i18n, bool canEdit, int locationId)
            {
                this.onSave = onSave;
                this.i18n = i18n;
                this.canEdit = canEdit;
                this.locationId = locationId;
            }
        }

        /// <summary>
        /// Maps a location id to an adaptive fragment that also depends on the form's location
        /// type.
        /// </summary>
        internal sealed class LocationIdRenderer : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>>
        {
            public FSharpOption<FSharpFunc<bool, Unit>> onSave;
            public Fun.Blazor.I18n.I18n i18n;
            public bool canEdit;
            public AdaptiveForm<LocationCuo, string> locationForm;

            internal LocationIdRenderer(FSharpOption<FSharpFunc<bool, Unit>> onSave, Fun.Blazor.I18n.I18n i18n, bool canEdit, AdaptiveForm<LocationCuo, string> locationForm)
            {
                this.onSave = onSave;
                this.i18n = i18n;
                this.canEdit = canEdit;
                this.locationForm = locationForm;
            }

            /// <summary>
            /// AValModule.bind runs the factory on the current LocationTypeId value. It runs it
            /// again each time that field changes, so the result follows both the id and the type.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(int locationId)
            {
                return AValModule.bind<int, NodeRenderFragment>(
                    new LocationValueFactory(onSave, i18n, canEdit, locationId),
                    locationForm.UseFieldValue<int>(x => x.LocationTypeId));
            }
        }

        /// <summary>
        /// Writes MudButton's "Disabled" parameter. It is the innermost link of the button's
        /// attribute chain, so it takes the first attribute sequence number.
        /// </summary>
        internal sealed class DisabledAttrWriter
        {
            public bool IsDisabled;

            public DisabledAttrWriter(bool isDisabled)
            {
                this.IsDisabled = isDisabled;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Disabled", IsDisabled);
                return index + 1;
            }
        }

        /// <summary>
        /// Holds everything SaveLocation needs, so a click does not depend on the render that
        /// created the handler.
        /// </summary>
        internal sealed class SaveClickHandler
        {
            public FSharpFunc<Unit, Unit> onClose;
            public FSharpOption<FSharpFunc<bool, Unit>> onSave;
            public IComponentHook hook;
            public ProcessApi processApi;
            public FSharpRef<bool> isCreating;
            public ChangeableValue<bool> isLoading;
            public AdaptiveForm<LocationCuo, string> locationForm;

            public SaveClickHandler(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<bool, Unit>> onSave, IComponentHook hook, ProcessApi processApi, FSharpRef<bool> isCreating, ChangeableValue<bool> isLoading, AdaptiveForm<LocationCuo, string> locationForm)
            {
                this.onClose = onClose;
                this.onSave = onSave;
                this.hook = hook;
                this.processApi = processApi;
                this.isCreating = isCreating;
                this.isLoading = isLoading;
                this.locationForm = locationForm;
            }

            /// <summary>
            /// The mouse event arguments are not used. The last argument to SaveLocation is always
            /// null here.
            /// </summary>
            internal Task Invoke(MouseEventArgs args)
            {
                return SaveLocation(onSave, onClose, hook, processApi, isLoading, locationForm, isCreating, null);
            }
        }

        /// <summary>
        /// Adds the "OnClick" parameter after the inner attributes and creates a new
        /// SaveClickHandler on each render.
        /// </summary>
        internal sealed class SaveButtonRenderer
        {
            public FSharpFunc<Unit, Unit> onClose;
            public FSharpOption<FSharpFunc<bool, Unit>> onSave;
            public IComponentHook hook;
            public ProcessApi processApi;
            public FSharpRef<bool> isCreating;
            public ChangeableValue<bool> isLoading;
            public AdaptiveForm<LocationCuo, string> locationForm;
            public AttrRenderFragment render;

            public SaveButtonRenderer(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<bool, Unit>> onSave, IComponentHook hook, ProcessApi processApi, FSharpRef<bool> isCreating, ChangeableValue<bool> isLoading, AdaptiveForm<LocationCuo, string> locationForm, AttrRenderFragment render)
            {
                this.onClose = onClose;
                this.onSave = onSave;
                this.hook = hook;
                this.processApi = processApi;
                this.isCreating = isCreating;
                this.isLoading = isLoading;
                this.locationForm = locationForm;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                var handler = new SaveClickHandler(onClose, onSave, hook, processApi, isCreating, isLoading, locationForm);
                // The component is passed as the callback receiver, so Blazor treats the click as
                // that component's event when the returned task completes.
                builder.AddAttribute<MouseEventArgs>(next, "OnClick", EventCallback.Factory.Create<MouseEventArgs>((object)comp, new Func<MouseEventArgs, Task>(handler.Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Sets MudBlazor's filled variant after the inner attributes.
        /// </summary>
        internal sealed class VariantRenderer
        {
            public AttrRenderFragment render;

            public VariantRenderer(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Variant", (object)MudBlazor.Variant.Filled);
                return next + 1;
            }
        }

        /// <summary>
        /// Sets MudBlazor's primary color after the inner attributes.
        /// </summary>
        internal sealed class ColorRenderer
        {
            public AttrRenderFragment render;

            public ColorRenderer(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Color", (object)MudBlazor.Color.Primary);
                return next + 1;
            }
        }

        /// <summary>
        /// Adds a fixed SVG markup string as the "StartIcon" parameter, after the inner attributes.
        /// </summary>
        internal sealed class StartIconRenderer
        {
            public AttrRenderFragment render;

            public StartIconRenderer(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "StartIcon", (object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17 3H5c-1.11 0-2 .9-2 2v14c0 1.1.89 2 2 2h14c1.1 0 2-.9 2-2V7l-4-4zm-5 16c-1.66 0-3-1.34-3-3s1.34-3 3-3 3 1.34 3 3-1.34 3-3 3zm3-10H5V5h10v4z\"/>");
                return next + 1;
            }
        }

        /// <summary>
        /// Writes the already translated text as a single text frame.
        /// </summary>
        internal sealed class TextContentRenderer
        {
            public string Text;

            public TextContentRenderer(string text)
            {
                this.Text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Text);
                return index + 1;
            }
        }

        /// <summary>
        /// Runs the button's content with the same owning component. Numbering restarts at 0
        /// because this is a separate child fragment.
        /// </summary>
        internal sealed class ChildContentInvoker
        {
            public NodeRenderFragment content;
            public IComponent comp;

            public ChildContentInvoker(NodeRenderFragment content, IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                content.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Opens a MudButton, writes the attribute chain starting at index + 1, and adds the child
        /// content at the first number the chain leaves free.
        /// </summary>
        internal sealed class ButtonRenderer
        {
            public AttrRenderFragment attributes;
            public NodeRenderFragment content;

            public ButtonRenderer(AttrRenderFragment attributes, NodeRenderFragment content)
            {
                this.attributes = attributes;
                this.content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudBlazor.MudButton>(index);
                int next = attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ChildContentInvoker(content, comp).Invoke));
                // Closing the component uses no sequence number. With index 0, the chain fills 1
                // to 5, ChildContent takes 6, and 7 is returned.
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Holds the editing rights, change flag and save dependencies captured when the dialog
        /// renders. Its Invoke is rerun with each new list of form errors.
        /// </summary>
        internal sealed class ActionButtonsFactory : FSharpFunc<FSharpList<string>, IAdaptiveValue<NodeRenderFragment>>
        {
            public FSharpFunc<Unit, Unit> onClose;
            public FSharpOption<FSharpFunc<bool, Unit>> onSave;
            public IComponentHook hook;
            public ProcessApi processApi;
            public Fun.Blazor.I18n.I18n i18n;
            public bool canEdit;
            public FSharpRef<bool> isCreating;
            public ChangeableValue<bool> isLoading;
            public AdaptiveForm<LocationCuo, string> locationForm;
            public bool hasChanges;

            internal ActionButtonsFactory(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<bool, Unit>> onSave, IComponentHook hook, ProcessApi processApi, Fun.Blazor.I18n.I18n i18n, bool canEdit, FSharpRef<bool> isCreating, ChangeableValue<bool> isLoading, AdaptiveForm<LocationCuo, string> locationForm, bool hasChanges)
            {
                this.onClose = onClose;
                this.onSave = onSave;
                this.hook = hook;
                this.processApi = processApi;
                this.i18n = i18n;
                this.canEdit = canEdit;
                this.isCreating = isCreating;
                this.isLoading = isLoading;
                this.locationForm = locationForm;
                this.hasChanges = hasChanges;
            }

            /// <summary>
            /// The result is a constant adaptive value, so any change comes from this function
            /// being called again with new errors.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<string> errors)
            {
                bool isDisabled;
                // Editing rights and unsaved changes are checked before errors. For example,
                // canEdit true, hasChanges true and errors ["x"] gives disabled; hasChanges false
                // gives disabled even with no errors.
                if (!canEdit || !hasChanges)
                {
                    isDisabled = true;
                }
                else
                {
                    isDisabled = errors.Length > 0;
                }

                // The writers are nested from the inside out. Invocation runs the innermost first,
                // so the attribute order is Disabled, OnClick, Variant, Color, StartIcon.
                var disabledAttr = new AttrRenderFragment(new DisabledAttrWriter(isDisabled).Invoke);
                var clickAttr = new AttrRenderFragment(new SaveButtonRenderer(onClose, onSave, hook, processApi, isCreating, isLoading, locationForm, disabledAttr).Invoke);
                var variantAttr = new AttrRenderFragment(new VariantRenderer(clickAttr).Invoke);
                var colorAttr = new AttrRenderFragment(new ColorRenderer(variantAttr).Invoke);
                var buttonAttrs = new AttrRenderFragment(new StartIconRenderer(colorAttr).Invoke);

                // The flag is read each time Invoke runs, so the label matches the creation state
                // at the moment the errors list changes. True gives the Add key and false gives
                // the Save key.
                string key = isCreating.contents ? "Common.BtnAdd" : "Common.BtnSave";
                // The translation takes no format arguments.
                string text = i18n.tran(key, Array.Empty<object>());
                var content = new NodeRenderFragment(new TextContentRenderer(text).Invoke);

                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new ButtonRenderer(buttonAttrs, content).Invoke));
            }
        }
    }
}
