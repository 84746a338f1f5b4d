/*
 * Builds the Blazor render fragments for a part detail panel and for the small helpers around it,
 * each written as a class that captures its inputs and exposes an Invoke. The panel's content is a
 * chain of adaptive binds: the isViewImage flag, then the form's part Id, then its Umdate, then
 * the refresh counter. Each binder captures the outer values and builds the next binder, so a
 * change at any level rebuilds everything below it. The form and the counter are passed down by
 * reference, so all binders watch the same cells. The writers take a starting sequence index,
 * write at it and return the next free index, which is what lets them be chained.
 */
using System;
using System.Collections.Generic;
using System.Text;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Share.Tool;

namespace RenderFragments;

internal static partial class ComponentFragments
{
    /// <summary>
    /// An F# function from ((current text, setter), validation errors) to a cell fragment. It
    /// renders a TextFieldRenderer that is editable or read-only depending on isEditable, and adds
    /// otherAttr to it.
    /// </summary>
    internal sealed class EditableCellRenderer
        : FSharpFunc<Tuple<Tuple<string, FSharpFunc<string, Unit>>, FSharpList<string>>, IAdaptiveValue<NodeRenderFragment>>
    {
        public bool isEditable;
        public AttrRenderFragment otherAttr;

        internal EditableCellRenderer(bool isEditable, AttrRenderFragment otherAttr)
        {
            this.isEditable = isEditable;
            this.otherAttr = otherAttr;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(
            Tuple<Tuple<string, FSharpFunc<string, Unit>>, FSharpList<string>> valueAndErrors)
        {
            FSharpList<string> errors = valueAndErrors.Item2;
            Tuple<string, FSharpFunc<string, Unit>> binding = valueAndErrors.Item1;
            // The constructor takes the errors before the binding, which is the reverse of how
            // they arrive in the tuple.
            var field = new TextFieldRenderer(isEditable, otherAttr, errors, binding);
            // The result is constant because every input is already resolved. A new value or new
            // errors reach the cell only when the caller invokes this again.
            return AValModule.constant(new NodeRenderFragment(field.Invoke));
        }
    }

    /// <summary>
    /// Appends the CSS for a centred flex column. value is inserted verbatim as the gap, so "5px"
    /// yields "gap: 5px; ". Every declaration ends in "; " so callers can keep appending.
    /// </summary>
    internal sealed class FlexColumnStyle
    {
        public string value;

        public FlexColumnStyle(string value)
        {
            this.value = value;
        }

        internal StringBuilder Invoke(StringBuilder sb) =>
            sb.Append("display: flex; ")
              .Append("align-items: center; ")
              .Append("flex-direction: column; ")
              .Append("gap: ").Append(value).Append("; ");
    }

    internal sealed partial class NodeListRenderer
    {
        /// <summary>
        /// Holds the fragments shown by the viewer. The list is empty when the part Id is 0.
        /// </summary>
        public IEnumerable<NodeRenderFragment> nodes;

        public NodeListRenderer(IEnumerable<NodeRenderFragment> nodes)
        {
            this.nodes = nodes;
        }
    }

    /// <summary>
    /// Innermost step of the chain. It is invoked with the current refresh counter and uses the
    /// part Id, view mode and update date captured by the outer binders.
    /// </summary>
    internal sealed class PartViewerRenderer : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>>
    {
        public bool isViewImage;
        public int partId;
        public FSharpOption<DateTime> umdate;

        internal PartViewerRenderer(bool isViewImage, int partId, FSharpOption<DateTime> umdate)
        {
            this.isViewImage = isViewImage;
            this.partId = partId;
            this.umdate = umdate;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(int shapeRefreshCount)
        {
            var nodes = new List<NodeRenderFragment>();
            // A part Id of 0 adds no viewer, so the panel renders an empty list.
            if (partId != 0)
            {
                if (isViewImage)
                {
                    // Both the cache token from the update date and the refresher counter go into
                    // the query. For part 42 at counter 3 the URL ends "&refresher=3", so bumping
                    // the counter changes the URL even when the date is unchanged.
                    nodes.Add(Photo.Viewer(
                        $"/api/v1/Parts/{partId}/Image?{SYS.cacheByOptionDate(umdate)}&refresher={shapeRefreshCount}",
                        720, 200,
                        FSharpOption<int>.Some(720), FSharpOption<int>.Some(720),
                        null, null, null));
                }
                else
                {
                    nodes.Add(STLDisplayer.ViewWithFullScreen(
                        $"/api/v1/Parts/{partId}/STL?{SYS.cacheByOptionDate(umdate)}&refresher={shapeRefreshCount}"));
                }
            }
            return AValModule.constant(new NodeRenderFragment(new NodeListRenderer(nodes).Invoke));
        }
    }

    /// <summary>
    /// Given the update date, binds to the refresh counter. A counter change re-runs only
    /// PartViewerRenderer and leaves the outer binds alone.
    /// </summary>
    internal sealed class RefreshBinder : FSharpFunc<FSharpOption<DateTime>, IAdaptiveValue<NodeRenderFragment>>
    {
        public ChangeableValue<int> shapeRefreshCount;
        public bool isViewImage;
        public int partId;

        internal RefreshBinder(ChangeableValue<int> shapeRefreshCount, bool isViewImage, int partId)
        {
            this.shapeRefreshCount = shapeRefreshCount;
            this.isViewImage = isViewImage;
            this.partId = partId;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<DateTime> umdate) =>
            AValModule.bind<int, NodeRenderFragment>(
                new PartViewerRenderer(isViewImage, partId, umdate),
                shapeRefreshCount);
    }

    /// <summary>
    /// Given the part Id, binds to the form's Umdate field, so saving a new date rebuilds the
    /// viewer URL.
    /// </summary>
    internal sealed class UpdateDateBinder : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>>
    {
        public AdaptiveForm<PartCuo, string> partForm;
        public ChangeableValue<int> shapeRefreshCount;
        public bool isViewImage;

        internal UpdateDateBinder(AdaptiveForm<PartCuo, string> partForm, ChangeableValue<int> shapeRefreshCount, bool isViewImage)
        {
            this.partForm = partForm;
            this.shapeRefreshCount = shapeRefreshCount;
            this.isViewImage = isViewImage;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(int partId) =>
            AValModule.bind<FSharpOption<DateTime>, NodeRenderFragment>(
                new RefreshBinder(shapeRefreshCount, isViewImage, partId),
                partForm.UseFieldValue<FSharpOption<DateTime>>(x => x.Umdate));
    }

    /// <summary>
    /// Outermost binder. Given the view mode, it binds to the form's Id field, so switching modes
    /// rebuilds the Id, date and counter binds beneath it.
    /// </summary>
    internal sealed class PartIdBinder : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
    {
        public AdaptiveForm<PartCuo, string> partForm;
        public ChangeableValue<int> shapeRefreshCount;

        internal PartIdBinder(AdaptiveForm<PartCuo, string> partForm, ChangeableValue<int> shapeRefreshCount)
        {
            this.partForm = partForm;
            this.shapeRefreshCount = shapeRefreshCount;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isViewImage) =>
            AValModule.bind<int, NodeRenderFragment>(
                new UpdateDateBinder(partForm, shapeRefreshCount, isViewImage),
                partForm.UseFieldValue<int>(x => x.Id));
    }

    /// <summary>
    /// Renders the part panel as a grey flex-column div that holds the adaptive viewer.
    /// </summary>
    internal sealed class PartDetailElement
    {
        public AdaptiveForm<PartCuo, string> partForm;
        public ChangeableValue<bool> isViewImage;
        public ChangeableValue<int> shapeRefreshCount;

        public PartDetailElement(AdaptiveForm<PartCuo, string> partForm, ChangeableValue<bool> isViewImage, ChangeableValue<int> shapeRefreshCount)
        {
            this.partForm = partForm;
            this.isViewImage = isViewImage;
            this.shapeRefreshCount = shapeRefreshCount;
        }

        /// <summary>
        /// Sequence layout: the div is at index, its style at index + 1, and the content starts at
        /// index + 2. The method returns whatever index the content reports as next.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, "div");

            // The result is "display: flex; align-items: center; flex-direction: column; gap: 5px;
            // background-color: var(--mud-palette-background-grey); ".
            var style = new FlexColumnStyle("5px")
                .Invoke(new StringBuilder())
                .Append("background-color: var(--mud-palette-background-grey); ")
                .ToString();
            builder.AddAttribute(index + 1, "style", style);

            // The bind chain starts from the isViewImage cell. Run wraps the resulting adaptive
            // fragment as a node fragment that can be invoked like the others.
            var content = Fun.Blazor.DslAdaptive.adapt.Run(
                AValModule.bind<bool, NodeRenderFragment>(new PartIdBinder(partForm, shapeRefreshCount), isViewImage));
            int next = content.Invoke(comp, builder, index + 2);

            // The element is closed only after the content has written, which keeps the viewer
            // nested inside the div.
            builder.CloseElement();
            return next;
        }
    }

    /// <summary>
    /// Writes a single MudBlazor Color attribute.
    /// </summary>
    internal sealed class ColorAttributeWriter
    {
        public Color Color;

        public ColorAttributeWriter(Color color)
        {
            Color = color;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Color", Color);
            return index + 1;
        }
    }

    /// <summary>
    /// Runs the wrapped attributes first and then adds Variant at the index they return. If the
    /// inner fragment starts at 5 and writes one attribute, it returns 6, Variant goes at 6, and 7
    /// is returned.
    /// </summary>
    internal sealed class VariantAttributeWriter
    {
        public AttrRenderFragment render;
        public Variant Variant;

        public VariantAttributeWriter(AttrRenderFragment render, Variant variant)
        {
            this.render = render;
            Variant = variant;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Variant", Variant);
            return next + 1;
        }
    }

    /// <summary>
    /// Same chaining as the Variant writer, but the size is always Small.
    /// </summary>
    internal sealed class SizeAttributeWriter
    {
        public AttrRenderFragment render;

        public SizeAttributeWriter(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Size", Size.Small);
            return next + 1;
        }
    }

    internal sealed class ShowImageClickHandler
    {
        public FSharpFunc<bool, Unit> setIsViewImage;

        public ShowImageClickHandler(FSharpFunc<bool, Unit> setIsViewImage)
        {
            this.setIsViewImage = setIsViewImage;
        }

        /// <summary>
        /// The mouse arguments are ignored. This handler only ever sets the view mode to image,
        /// never back.
        /// </summary>
        internal void Invoke(MouseEventArgs args)
        {
            setIsViewImage.Invoke(true);
        }
    }

    internal sealed class ClickableRenderer
    {
        public FSharpFunc<bool, Unit> setIsViewImage;
        public AttrRenderFragment render;

        public ClickableRenderer(FSharpFunc<bool, Unit> setIsViewImage, AttrRenderFragment render)
        {
            this.setIsViewImage = setIsViewImage;
            this.render = render;
        }

        /// <summary>
        /// The callback is created with comp as its receiver, so Blazor dispatches the click
        /// through that component.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            var onClick = EventCallback.Factory.Create<MouseEventArgs>(
                comp,
                new Action<MouseEventArgs>(new ShowImageClickHandler(setIsViewImage).Invoke));
            builder.AddAttribute<MouseEventArgs>(next, "OnClick", onClick);
            return next + 1;
        }
    }

    /// <summary>
    /// Writes Text as a content node and uses one sequence number.
    /// </summary>
    internal sealed class TextContentRenderer
    {
        public string Text;

        public TextContentRenderer(string text)
        {
            Text = text;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Text);
            return index + 1;
        }
    }

    /// <summary>
    /// Adapts a node fragment to a plain RenderFragment for ChildContent. It starts at 0 because a
    /// child fragment has its own sequence numbering.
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

        internal void Invoke(RenderTreeBuilder builder)
        {
            content.Invoke(comp, builder, 0);
        }
    }

    internal sealed class MudButtonRenderer
    {
        public AttrRenderFragment attributes;
        public NodeRenderFragment content;

        public MudButtonRenderer(AttrRenderFragment attributes, NodeRenderFragment content)
        {
            this.attributes = attributes;
            this.content = content;
        }

        /// <summary>
        /// The component opens at index, its attributes start at index + 1, and ChildContent takes
        /// the index they return. The next index after that is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudButton>(index);
            int next = attributes.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ChildContentInvoker(content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed partial class ColorAttributeRenderer
    {
        /// <summary>
        /// Stores the colour chosen for the attribute.
        /// </summary>
        public Color Color;

        public ColorAttributeRenderer(Color color)
        {
            Color = color;
        }
    }
}
