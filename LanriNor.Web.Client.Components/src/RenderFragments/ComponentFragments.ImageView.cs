/*
 * Builds pieces of a Blazor render tree for an image-viewing panel out of Fun.Blazor fragment
 * closures and MudBlazor components. Each renderer keeps its captured values in fields and exposes
 * an Invoke that takes the current component, the RenderTreeBuilder and a sequence index, writes
 * its frames and returns the next free index, so one renderer's result feeds the next. Attribute
 * renderers first run the fragment they wrap and then append their own attribute, while element
 * renderers open a component, add attributes and close it. View state travels as F# setter
 * functions for an is-viewing-image flag and a shape refresh counter: the file-name handler sets
 * the flag from the extension and bumps the counter, and PartFormBinder binds the part form's Id
 * into an adaptive fragment.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Share;
using LanriNor.Share.Tool;

namespace RenderFragments;

internal static partial class ComponentFragments
{
    internal sealed partial class ColorAttributeRenderer
    {
        /// <summary>
        /// Writes a single Color attribute at the given index and returns index + 1; unlike the
        /// other attribute renderers here it runs no wrapped fragment first, so it only ever adds
        /// this one frame.
        /// </summary>
        internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {

            builder.AddAttribute(index, "Color", this.Color);
            return index + 1;
        }
    }

    /// <summary>
    /// Appends a Variant attribute after whatever attributes the wrapped fragment writes.
    /// </summary>
    [Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class VariantAttributeRenderer
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.AttrRenderFragment render;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::MudBlazor.Variant Variant;

        public VariantAttributeRenderer(global::Fun.Blazor.AttrRenderFragment render, global::MudBlazor.Variant variant)
        {
            this.render = render;
            this.Variant = variant;
        }

        internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {

            // The wrapped fragment runs first and returns the next free sequence number, so
            // Variant always lands after its attributes. For example, with index 5 and a wrapped
            // fragment that writes one attribute and returns 6, Variant goes at 6 and the method
            // returns 7.
            int next = this.render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Variant", this.Variant);

            return next + 1;
        }
    }

    [Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class SizeAttributeRenderer
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.AttrRenderFragment render;

        public SizeAttributeRenderer(global::Fun.Blazor.AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {

            int next = this.render.Invoke(comp, builder, index);
            // The size is fixed to Small; no field carries a size, so every use of this renderer
            // produces the same value after the wrapped attributes.
            builder.AddAttribute(next, "Size", MudBlazor.Size.Small);


            return next + 1;
        }
    }

    /// <summary>
    /// Click handler that ignores the mouse event and sets the view flag to false, which closes the
    /// image view.
    /// </summary>
    [Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class CloseImageViewHandler
    {
        public FSharpFunc<bool, Unit> setIsViewImage;

        public CloseImageViewHandler(FSharpFunc<bool, Unit> setIsViewImage)
        {
            this.setIsViewImage = setIsViewImage;
        }

        internal void Invoke(global::Microsoft.AspNetCore.Components.Web.MouseEventArgs delegateArg0)
        {

            this.setIsViewImage.Invoke(false);
        }
    }

    [Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class ImageViewClickRenderer
    {
        public FSharpFunc<bool, Unit> setIsViewImage;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.AttrRenderFragment render;

        public ImageViewClickRenderer(FSharpFunc<bool, Unit> setIsViewImage, AttrRenderFragment render)
        {
            this.setIsViewImage = setIsViewImage;
            this.render = render;
        }

        /// <summary>
        /// Chains the wrapped attributes and then adds an OnClick that closes the image view, using
        /// one sequence number more than the wrapped fragment returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = this.render.Invoke(comp, builder, index);

            // The callback is created with comp as its receiver, so Blazor routes the click
            // through that component rather than invoking the delegate bare. A new
            // CloseImageViewHandler is built on every render, capturing the current setter.
            builder.AddAttribute(next, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(new ComponentFragments.CloseImageViewHandler(setIsViewImage).Invoke)));


            return next + 1;
        }
    }

    [Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static class StlContentRenderer
    {
        internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {

            // Emits the literal text "STL" as a content frame and advances the sequence by one.
            builder.AddContent(index, "STL");
            return index + 1;
        }
    }

    [Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class NodeContentInvoker
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.NodeRenderFragment childContent;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.AspNetCore.Components.IComponent comp;

        public NodeContentInvoker(global::Fun.Blazor.NodeRenderFragment childContent, global::Microsoft.AspNetCore.Components.IComponent comp)
        {
            this.childContent = childContent;
            this.comp = comp;
        }

        /// <summary>
        /// Used as a ChildContent RenderFragment, which the child component renders into its own
        /// tree, so numbering restarts at 0 and the returned index is discarded because nothing
        /// follows it.
        /// </summary>
        internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
        {
            _ = this.childContent.Invoke(this.comp, tb, 0);
        }
    }

    [Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class MudButtonRenderer2
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.AttrRenderFragment attributes;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.NodeRenderFragment childContent;

        public MudButtonRenderer2(global::Fun.Blazor.AttrRenderFragment attributes, global::Fun.Blazor.NodeRenderFragment childContent)
        {
            this.attributes = attributes;
            this.childContent = childContent;
        }

        internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {

            // Uses index for the MudButton frame itself and index + 1 onward for its attributes.
            // For example, at index 0 with two attributes, the attributes take 1 and 2 and return
            // 3, ChildContent takes 3, and the method returns 4.
            builder.OpenComponent<global::MudBlazor.MudButton>(index);
            int next = this.attributes.Invoke(comp, builder, index + 1);
            // ChildContent is added after all other attributes, as Blazor requires attributes to
            // come before any child frames of the open component.
            builder.AddAttribute(next, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)new global::Microsoft.AspNetCore.Components.RenderFragment((new ComponentFragments.NodeContentInvoker(childContent, comp)).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    [Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class NodeRenderFragmentList
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> renders;

        public NodeRenderFragmentList(global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> renders)
        {
            this.renders = renders;
        }
    }

    [Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class OptionalComponentFragment
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.NodeRenderFragment fragment;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

        public OptionalComponentFragment(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        /// <summary>
        /// Renders the fragment into the builder it is given, starting its numbering at 0.
        /// </summary>
        internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
        {
            // When comp is None, DefaultArg passes null, so the fragment must tolerate a missing
            // component.
            _ = this.fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
        }
    }

    [Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed partial class ImageViewState
    {
        /// <summary>
        /// Holds the localizer, the setter for the view flag and the flag's current value, which
        /// together describe the image view at the time of rendering.
        /// </summary>
        public global::Fun.Blazor.I18n.I18n Localizer;

        public FSharpFunc<bool, Unit> setIsViewImage;

        public bool isViewImage;

        public ImageViewState(global::Fun.Blazor.I18n.I18n localizer, FSharpFunc<bool, Unit> setIsViewImage, bool isViewImage)
        {
            this.Localizer = localizer;
            this.setIsViewImage = setIsViewImage;
            this.isViewImage = isViewImage;
        }
    }

    [Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static class FlexDividerRenderer
    {
        internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {

            int next;
            // Writes a vertical MudDivider marked as a flex item using three sequence numbers.
            // From index 4, the divider takes 4, Vertical 5, FlexItem 6, and the method returns 7.
            builder.OpenComponent<global::MudBlazor.MudDivider>(index);
            int verticalIndex = index + 1;
            builder.AddAttribute(verticalIndex, "Vertical", true);
            int flexItemIndex = verticalIndex + 1;
            builder.AddAttribute(flexItemIndex, "FlexItem", true);
            next = flexItemIndex + 1;
            builder.CloseComponent();
            return next;
        }
    }

    [Serializable]
    internal sealed class ShapeFileSelectedHandler : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>
    {
        /// <summary>
        /// The setter and the counter value are captured when the handler is built, so
        /// shapeRefreshCount is the count at that moment, not a live value.
        /// </summary>
        public FSharpFunc<bool, Unit> setIsViewImage;
        public int shapeRefreshCount;
        public FSharpFunc<int, Unit> setShapeRefreshCount;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ShapeFileSelectedHandler(FSharpFunc<bool, Unit> setIsViewImage, int shapeRefreshCount, FSharpFunc<int, Unit> setShapeRefreshCount)
        {
            this.setIsViewImage = setIsViewImage;
            this.shapeRefreshCount = shapeRefreshCount;
            this.setShapeRefreshCount = setShapeRefreshCount;
        }

        /// <summary>
        /// Sets the view flag from the selected file's extension and then always bumps the shape
        /// refresh counter, whatever the name was.
        /// </summary>
        public override global::Microsoft.FSharp.Core.Unit Invoke(string fileName)
        {
            // Null and empty names both fall into the first choice, which yields no name and
            // extension pair.
            bool isEmpty = global::System.String.IsNullOrEmpty(fileName);
            FSharpChoice<Unit, string> choice;
            if (isEmpty)
            {
                choice = FSharpChoice<Unit, string>.NewChoice1Of2((Unit)null);
            }
            else
            {
                string item = fileName;
                choice = FSharpChoice<Unit, string>.NewChoice2Of2(item);
            }

            FSharpOption<global::System.Tuple<string, string>> nameAndExtension;
            FSharpChoice<Unit, string> input = choice;
            if (input.IsChoice1Of2)
            {
                nameAndExtension = null;
            }
            else
            {
                string name = ((FSharpChoice<Unit, string>.Choice2Of2)input).Item;
                // The last dot separates name from extension, and it must exist and must not be
                // the final character. "part.v2.STL" gives dot 7, name "part.v2" and extension
                // ".stl"; "model." and "model" give none; ".stl" gives an empty name with
                // extension ".stl".
                int dotIndex = name.LastIndexOf('.');
                if (dotIndex >= 0 && dotIndex < name.Length - 1)
                {
                    // The extension keeps its leading dot and is lowered, so ".STL" and ".Stl"
                    // both compare equal to ".stl" below.
                    nameAndExtension = FSharpOption<global::System.Tuple<string, string>>.Some(new global::System.Tuple<string, string>(name.Substring(0, dotIndex), name.Substring(dotIndex).ToLower()));
                }
                else
                {
                    nameAndExtension = null;
                }
            }

            // The comparison is ordinal on the lowered extension, and a missing pair counts as not
            // STL.
            bool isStl = nameAndExtension != null && global::System.String.Equals(nameAndExtension.Value.Item2, ".stl");
            // An STL file turns the image view off. Any other outcome turns it on, including an
            // empty name, no extension and a trailing dot.
            if (isStl)
            {
                this.setIsViewImage.Invoke(false);
            }
            else
            {
                this.setIsViewImage.Invoke(true);
            }

            // Increments from the captured count, so repeated calls on the same handler instance
            // each set the same value, count + 1. The setter's Unit result is returned as the
            // handler's own result.
            return this.setShapeRefreshCount.Invoke(this.shapeRefreshCount + 1);
        }
    }

    [Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static class SpacerRenderer
    {
        internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {

            builder.OpenComponent<global::MudBlazor.MudSpacer>(index);
            builder.CloseComponent();
            return index + 1;
        }
    }

    [Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static class FlexDividerRendererTwo
    {
        internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            int next;
            builder.OpenComponent<global::MudBlazor.MudDivider>(index);
            int verticalIndex = index + 1;
            builder.AddAttribute(verticalIndex, "Vertical", true);
            int flexItemIndex = verticalIndex + 1;
            builder.AddAttribute(flexItemIndex, "FlexItem", true);
            next = flexItemIndex + 1;
            builder.CloseComponent();
            return next;
        }
    }

    [Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static class FlexDividerRendererThree
    {
        internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {

            int next;
            builder.OpenComponent<global::MudBlazor.MudDivider>(index);
            int verticalIndex = index + 1;
            builder.AddAttribute(verticalIndex, "Vertical", true);
            int flexItemIndex = verticalIndex + 1;
            builder.AddAttribute(flexItemIndex, "FlexItem", true);
            next = flexItemIndex + 1;
            builder.CloseComponent();
            return next;
        }
    }

    [Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class KeyAttributeRenderer
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::System.String Key;

        /// <summary>
        /// Holds the key string that SetKey attaches to the frame most recently opened.
        /// </summary>
        public KeyAttributeRenderer(global::System.String key)
        {
            this.Key = key;
        }

        /// <summary>
        /// Writes no frame of its own: SetKey marks the element or component opened just before, so
        /// this must run right after OpenComponent, and the index comes back unchanged.
        /// </summary>
        internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            builder.SetKey((object)this.Key);
            return index;
        }
    }


    [Serializable]
    internal sealed class RCStateDialogFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Components.ISystemComponent, global::System.Threading.Tasks.Task<global::Fun.Blazor.NodeRenderFragment>>
    {
        public FSharpFunc<short, Unit> onRCStateChanged;
        public int partId;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal RCStateDialogFactory(FSharpFunc<short, Unit> onRCStateChanged, int partId)
        {
            this.onRCStateChanged = onRCStateChanged;
            this.partId = partId;

        }

        /// <summary>
        /// Builds the editor dialog fragment synchronously and wraps it in a completed task. It
        /// targets the part with partId, sets Small size, passes None for the two unset options and
        /// Some of the captured change callback.
        /// </summary>
        public override global::System.Threading.Tasks.Task<global::Fun.Blazor.NodeRenderFragment> Invoke(ISystemComponent basicComp)
        {
            return global::System.Threading.Tasks.Task.FromResult<global::Fun.Blazor.NodeRenderFragment>(basicComp.RCStateEditorDialog(RCStateTarget.NewPart(this.partId), FSharpOption<MudBlazor.Size>.Some(MudBlazor.Size.Small), null, null, FSharpOption<FSharpFunc<short, Unit>>.Some(this.onRCStateChanged)));
        }
    }

    [Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class DIComponentRenderer
    {
        public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Int16, global::Microsoft.FSharp.Core.Unit> onRCStateChanged;

        public global::System.Int32 partId;

        public DIComponentRenderer(global::Microsoft.FSharp.Core.FSharpFunc<global::System.Int16, global::Microsoft.FSharp.Core.Unit> onRCStateChanged, global::System.Int32 partId)
        {
            this.onRCStateChanged = onRCStateChanged;
            this.partId = partId;
        }

        internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            int next;
            // Opens a Fun.Blazor DIComponent for ISystemComponent. Its RenderFn receives the
            // resolved ISystemComponent and returns the dialog fragment.
            builder.OpenComponent<global::Fun.Blazor.DIComponent<global::LanriNor.Client.Components.ISystemComponent>>(index);
            int keyIndex = index + 1;
            string k = "DIComponent-";

            AttrRenderFragment keyAttribute;
            string key;
            // A fresh Guid is made on every Invoke, so the key differs on every render. Blazor
            // therefore treats the DIComponent as a new component each time instead of reusing the
            // previous instance.
            Guid guid = Guid.NewGuid();
            key = k + guid.ToString();
            keyAttribute = new AttrRenderFragment((new ComponentFragments.KeyAttributeRenderer(key)).Invoke);
            // The key renderer consumes no sequence number, so RenderFn uses keyIndex itself. From
            // index 10, the component takes 10, RenderFn 11, IsStatic 12, and the method returns
            // 13.
            int renderFnIndex = keyAttribute.Invoke(comp, builder, keyIndex);
            // The factory captures the current callback and partId, and a new one is built each
            // render.
            builder.AddAttribute(renderFnIndex, "RenderFn", (object)new RCStateDialogFactory(this.onRCStateChanged, this.partId));
            int isStaticIndex = renderFnIndex + 1;
            builder.AddAttribute(isStaticIndex, "IsStatic", (object)false);
            next = isStaticIndex + 1;
            builder.CloseComponent();
            return next;
        }
    }

    [Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class NodeListHolder
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> nodes;

        public NodeListHolder(global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> nodes)
        {
            this.nodes = nodes;
        }
    }

    [Serializable]
    internal sealed partial class AdaptiveValueBinder : global::Microsoft.FSharp.Core.FSharpFunc<int, global::FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
    {
        /// <summary>
        /// Carries every value the bound fragment needs: the editing flag, the change callback, the
        /// localizer, the view flag with its setter, and the refresh counter with its setter. The
        /// type is a function from the part Id to an adaptive node fragment.
        /// </summary>
        public bool isEditable;

        public FSharpFunc<short, Unit> onRCStateChanged;

        public global::Fun.Blazor.I18n.I18n Localizer;

        public FSharpFunc<bool, Unit> setIsViewImage;

        public bool isViewImage;

        public int shapeRefreshCount;

        public FSharpFunc<int, Unit> setShapeRefreshCount;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal AdaptiveValueBinder(bool isEditable, FSharpFunc<short, Unit> onRCStateChanged, global::Fun.Blazor.I18n.I18n localizer, FSharpFunc<bool, Unit> setIsViewImage, bool isViewImage, int shapeRefreshCount, FSharpFunc<int, Unit> setShapeRefreshCount)
        {
            this.isEditable = isEditable;
            this.onRCStateChanged = onRCStateChanged;
            this.Localizer = localizer;
            this.setIsViewImage = setIsViewImage;
            this.isViewImage = isViewImage;
            this.shapeRefreshCount = shapeRefreshCount;
            this.setShapeRefreshCount = setShapeRefreshCount;
        }
    }

    [Serializable]
    internal sealed class PartFormBinder : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<int, Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.Unit>>, global::FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
    {
        /// <summary>
        /// The adaptive part form whose Id field drives the bound fragment.
        /// </summary>
        public AdaptiveForm<global::LanriNor.Share.Tool.PartCuo, string> partForm;

        public bool isEditable;

        public FSharpFunc<short, Unit> onRCStateChanged;

        public global::Fun.Blazor.I18n.I18n Localizer;

        public FSharpFunc<bool, Unit> setIsViewImage;

        public bool isViewImage;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal PartFormBinder(AdaptiveForm<LanriNor.Share.Tool.PartCuo, string> partForm, bool isEditable, FSharpFunc<short, Unit> onRCStateChanged, global::Fun.Blazor.I18n.I18n localizer, FSharpFunc<bool, Unit> setIsViewImage, bool isViewImage)
        {
            this.partForm = partForm;
            this.isEditable = isEditable;
            this.onRCStateChanged = onRCStateChanged;
            this.Localizer = localizer;
            this.setIsViewImage = setIsViewImage;
            this.isViewImage = isViewImage;
        }

        /// <summary>
        /// Takes the refresh state as a tuple of the current counter and its setter, and returns an
        /// adaptive fragment that tracks the part's Id.
        /// </summary>
        public override global::FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(global::System.Tuple<int, Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.Unit>> refreshState)
        {
            // Item1 is the current refresh count and Item2 is the setter that replaces it. Both
            // are handed to the binder, so they reflect the state of this call.
            int shapeRefreshCount = refreshState.Item1;
            FSharpFunc<int, Unit> setShapeRefreshCount = refreshState.Item2;
            // AVal.bind reruns the binder whenever the form's Id field changes. The binder is
            // rebuilt on each Invoke, so a new counter value yields a new adaptive value even when
            // the Id stays the same.
            return AValModule.bind<int, Fun.Blazor.NodeRenderFragment>(new ComponentFragments.AdaptiveValueBinder(this.isEditable, this.onRCStateChanged, this.Localizer, this.setIsViewImage, this.isViewImage, shapeRefreshCount, setShapeRefreshCount), this.partForm.UseFieldValue<int>(x => x.Id));
        }
    }
}
