/*
 * Reads the current location's id or name from a location context, and builds the render fragments
 * for a MudBlazor error dialog. ErrorDialogFactory is handed the dialog's FunDialogProps and
 * returns a fragment backed by ErrorDialogRenderer, which opens a MudDialog and fills its
 * TitleContent and DialogContent. The title is built in one of two ways, depending on whether the
 * translated title text is empty. Every renderer follows the Fun.Blazor convention of taking
 * (component, builder, sequence index) and returning the next free index, so any chained call must
 * pass on the value the previous one returned. TransactLogCollector and the dialog classes all
 * hold a reference to the same List of TransactLog, and the collector appends incoming lists into
 * it.
 */
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using LanriNor.Client.Components;
using static LanriNor.Client.Share.Dialogs;
using LanriNor.Share.LogisticsTransaction;

namespace LanriNor.Client.Process
{
    [AutoOpen]
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class Utils
    {
        /// <summary>
        /// An F# option of None is represented as null, so the null check below is the Some/None
        /// test. The Unit parameter carries no data, and callers pass null for it.
        /// </summary>
        internal static FSharpOption<int> GetCurrentLocationId(DuploLocationContext<FSharpOption<LocationRecord<int, string>>, FSharpOption<LocationNavigationNode<int, LocationRecord<int, string>, string>>, int, int> duplo, Unit _arg1)
        {
            // CurLocNavigation holds an optional LocationRecord. When no location is set, the
            // method returns None instead of throwing.
            FSharpOption<LocationRecord<int, string>> location = duplo.CurLocNavigation;
            if (location != null)
            {
            }
            else
            {
                return null;
            }
            LocationRecord<int, string> value = location.Value;
            // Example: a current record with LocationId 12 yields Some 12.
            return FSharpOption<int>.Some(value.LocationId);
        }

        /// <summary>
        /// Mirrors GetCurrentLocationId but returns the record's Name. It also yields None (null)
        /// when no location is set, so callers can use it to tell "no location" apart from a name
        /// that is empty.
        /// </summary>
        internal static FSharpOption<string> GetCurrentLocationName(DuploLocationContext<FSharpOption<LocationRecord<int, string>>, FSharpOption<LocationNavigationNode<int, LocationRecord<int, string>, string>>, int, int> duplo, Unit _arg2)
        {
            FSharpOption<LocationRecord<int, string>> location = duplo.CurLocNavigation;
            if (location != null)
            {
            }
            else
            {
                return null;
            }
            LocationRecord<int, string> value = location.Value;
            return FSharpOption<string>.Some(value.Name);
        }

        [Serializable]
        internal sealed partial class TransactLogCollector : FSharpFunc<FSharpList<TransactLog>, Unit>
        {

            /// <summary>
            /// Keeps a reference to the caller's list, so every item added through Invoke is
            /// visible to anyone else holding that list.
            /// </summary>
            [DebuggerNonUserCode]
            internal TransactLogCollector(List<TransactLog> logs)
            {
                this.logs = logs;
            }

            /// <summary>
            /// Appends each element of the F# list in order. An empty list adds nothing. Duplicates
            /// are kept, because AddRange does not filter.
            /// </summary>
            public override Unit Invoke(FSharpList<TransactLog> collection)
            {
                logs.AddRange(collection);
                // Null is how the F# Unit value is represented, so this is the ordinary "no
                // result" return.
                return null;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class IconButtonClickHandler
        {

            /// <summary>
            /// The callback from the dialog props. Invoking it with unit is what asks the dialog to
            /// close.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, Unit> close;

            public IconButtonClickHandler(FSharpFunc<Unit, Unit> close)
            {
                this.close = close;
            }

            /// <summary>
            /// The mouse event arguments are ignored. Any click simply forwards to close with the
            /// unit value (null).
            /// </summary>
            internal void Invoke(MouseEventArgs args)
            {
                close.Invoke(null);
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class CloseIconButtonRenderer
        {

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, Unit> close;

            public CloseIconButtonRenderer(FSharpFunc<Unit, Unit> close)
            {
                this.close = close;
            }

            /// <summary>
            /// Renders a MudIconButton with three attributes and returns the index after them.
            /// Example: index 5 puts the component at 5, style at 6, Icon at 7 and OnClick at 8,
            /// then returns 9.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudIconButton>(index);
                int styleIndex = index + 1;
                // The StringBuilder comes from a shared Fun.Blazor pool. It must go back in the
                // finally block below, even if building the style throws.
                StringBuilder stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    StringBuilder position = stringBuilder.Append("position").Append(": ").Append("absolute").Append("; ");
                    StringBuilder top = position.Append("top").Append(": ").Append(0).Append("px; ");
                    // Produces "position: absolute; top: 0px; right: 0px; background-color:
                    // var(--mud-palette-background); ". ToString runs before the builder is
                    // returned to the pool, so the attribute value does not depend on later reuse
                    // of that builder.
                    builder.AddAttribute(styleIndex, "style", top.Append("right").Append(": ").Append(0).Append("px; ").Append("background-color").Append(": ").Append("var(--mud-palette-background)")
                            .Append("; ")
                            .ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
                }
                int iconIndex = styleIndex + 1;
                // The icon is passed to MudIconButton as an inline SVG path markup string.
                builder.AddAttribute(iconIndex, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
                int clickIndex = iconIndex + 1;
                // Passing comp as the receiver makes Blazor dispatch the click through that
                // component. For a ComponentBase, this also schedules a re-render after close
                // runs.
                builder.AddAttribute(clickIndex, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new IconButtonClickHandler(close).Invoke)));
                int nextIndex = clickIndex + 1;
                builder.CloseComponent();
                return nextIndex;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class NodeFragmentRenderer
        {

            /// <summary>
            /// The title content fragment to render inside the RenderFragment this class produces.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            /// <summary>
            /// Optional owning component. When it is None, DefaultArg substitutes null before the
            /// fragment is called.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public NodeFragmentRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            /// <summary>
            /// A RenderFragment gets its own sequence scope, so numbering restarts at 0 here. The
            /// index returned by the fragment is not needed and is dropped.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TitleContentRenderer
        {

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            public TitleContentRenderer(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            /// <summary>
            /// Sets the MudDialog TitleContent parameter at the given index and consumes exactly
            /// one sequence number. The component is wrapped in Some so the inner renderer can
            /// unwrap it later.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                FSharpOption<IComponent> component = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(index, "TitleContent", new RenderFragment(new NodeFragmentRenderer(fragment, component).Invoke));
                return index + 1;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TitleAttrForwarder
        {

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            public TitleAttrForwarder(AttrRenderFragment render2)
            {
                this.render2 = render2;
            }

            /// <summary>
            /// Pure delegation: the returned index is whatever the wrapped attribute fragment
            /// returns, so index accounting is unchanged.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, index);
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ContentRenderer
        {

            /// <summary>
            /// Rendered as text. AddContent turns the object into its string form, and null renders
            /// as empty.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public object Content;

            public ContentRenderer(object content)
            {
                this.Content = content;
            }

            /// <summary>
            /// Emits one text frame and returns index + 1.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DialogCloseClickHandler
        {

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, Unit> close;

            public DialogCloseClickHandler(FSharpFunc<Unit, Unit> close)
            {
                this.close = close;
            }

            /// <summary>
            /// Same behaviour as IconButtonClickHandler: the click arguments are ignored and close
            /// is invoked with unit.
            /// </summary>
            internal void Invoke(MouseEventArgs args)
            {
                close.Invoke(null);
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DialogTitleRenderer
        {

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, Unit> close;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment title;

            public DialogTitleRenderer(FSharpFunc<Unit, Unit> close, NodeRenderFragment title)
            {
                this.close = close;
                this.title = title;
            }

            /// <summary>
            /// Wraps everything in a region so that the inner sequence numbers start again at 0,
            /// independent of the caller's numbering. The caller sees exactly one consumed index.
            /// Example: with sequence 3, the region opens at 3, the div at 0, class at 1 and the
            /// title from 2. A one-frame title returns 3, so the button uses 3 to 6, and the method
            /// returns 4.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
            {
                builder.OpenRegion(sequence);
                builder.OpenElement(0, ((IElementBuilder)DslElements_generated.div).Name);
                builder.AddAttribute(1, "class", "dialog-title");
                // The title fragment's returned index becomes the button's sequence number.
                // Because of this, a title that emits more frames shifts the button's numbers
                // rather than colliding with them.
                int index = title.Invoke(comp, builder, 2);
                // The div is closed before the button opens, so the button is a sibling of the
                // title div, not a child of it.
                builder.CloseElement();
                builder.OpenComponent<MudIconButton>(index);
                int styleIndex = index + 1;
                StringBuilder stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    StringBuilder position = stringBuilder.Append("position").Append(": ").Append("absolute").Append("; ");
                    StringBuilder top = position.Append("top").Append(": ").Append(0).Append("px; ");
                    // Same absolute top-right style string as CloseIconButtonRenderer, built from
                    // another pooled builder that is released in the finally block.
                    builder.AddAttribute(styleIndex, "style", top.Append("right").Append(": ").Append(0).Append("px; ").Append("background-color").Append(": ").Append("var(--mud-palette-background)")
                            .Append("; ")
                            .ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
                }
                int iconIndex = styleIndex + 1;
                builder.AddAttribute(iconIndex, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
                int clickIndex = iconIndex + 1;
                // Comp is again the event receiver, so closing through this button re-renders the
                // owning component.
                builder.AddAttribute(clickIndex, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new DialogCloseClickHandler(close).Invoke)));
                builder.CloseComponent();
                builder.CloseRegion();
                // Returns sequence + 1 no matter how many frames the region holds, because
                // everything inside the region is numbered separately.
                return sequence + 1;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DefaultFragmentRenderer
        {

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public DefaultFragmentRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            /// <summary>
            /// Runs the wrapped title fragment at sequence 0 with the unwrapped component, or null
            /// when the option is None.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DialogTitleContentRenderer
        {

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            public DialogTitleContentRenderer(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            /// <summary>
            /// Same contract as TitleContentRenderer: one TitleContent attribute at index, with
            /// index + 1 returned. It is used for the branch where the title has text.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                FSharpOption<IComponent> component = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(index, "TitleContent", new RenderFragment(new DefaultFragmentRenderer(fragment, component).Invoke));
                return index + 1;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ContentAttrForwarder
        {

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            public ContentAttrForwarder(AttrRenderFragment render2)
            {
                this.render2 = render2;
            }

            /// <summary>
            /// Forwards to the wrapped attribute fragment unchanged, including its returned index.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, index);
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class TypoColorAttributes
        {

            /// <summary>
            /// Holds no state, so it is a static class. It sets Typo subtitle2 and Color Error on
            /// the open component and consumes two indexes. Example: index 1 writes Typo at 1 and
            /// Color at 2, then returns 3.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Typo", Typo.subtitle2);
                int colorIndex = index + 1;
                builder.AddAttribute(colorIndex, "Color", Color.Error);
                return colorIndex + 1;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TextContentRenderer
        {

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string Text;

            public TextContentRenderer(string text)
            {
                this.Text = text;
            }

            /// <summary>
            /// Emits the captured string as one text frame. A null Text renders as empty.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Text);
                return index + 1;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ChildContentRenderer
        {

            /// <summary>
            /// The fragment placed as MudText's ChildContent.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment childContent;

            /// <summary>
            /// The component captured at render time is passed straight to the child fragment, with
            /// no option wrapping.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;

            public ChildContentRenderer(NodeRenderFragment childContent, IComponent comp)
            {
                this.childContent = childContent;
                this.comp = comp;
            }

            /// <summary>
            /// The child fragment runs in its own RenderFragment scope, starting at sequence 0.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                childContent.Invoke(comp, tb, 0);
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TextWithChildRenderer
        {

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment attributes;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment childContent;

            public TextWithChildRenderer(AttrRenderFragment attributes, NodeRenderFragment childContent)
            {
                this.attributes = attributes;
                this.childContent = childContent;
            }

            /// <summary>
            /// Opens a MudText and applies the attribute fragment from index + 1, then adds
            /// ChildContent at the index that fragment returns. Example: index 0 with
            /// TypoColorAttributes puts MudText at 0, Typo at 1, Color at 2 and ChildContent at 3,
            /// then returns 4.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudText>(index);
                int childIndex = attributes.Invoke(comp, builder, index + 1);
                // ChildContent must come after the attributes, and its index is taken from their
                // return value so the numbers never overlap.
                builder.AddAttribute(childIndex, "ChildContent", new RenderFragment(new ChildContentRenderer(childContent, comp).Invoke));
                builder.CloseComponent();
                return childIndex + 1;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class ColorTypoAttributes
        {

            /// <summary>
            /// Same shape as TypoColorAttributes, but it writes Color first and uses Typo body2.
            /// Index n gives Color at n and Typo at n + 1, then returns n + 2.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Color", Color.Error);
                int typoIndex = index + 1;
                builder.AddAttribute(typoIndex, "Typo", Typo.body2);
                return typoIndex + 1;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ErrorMessageRenderer
        {

            /// <summary>
            /// The message text shown by this renderer. Null renders as empty content.
            /// </summary>
            public string errorMessage;

            public ErrorMessageRenderer(string errorMessage)
            {
                this.errorMessage = errorMessage;
            }

            /// <summary>
            /// Emits the message as one text frame and consumes one index.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, errorMessage);
                return index + 1;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TextChildRenderer
        {

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment childContent;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;

            public TextChildRenderer(NodeRenderFragment childContent, IComponent comp)
            {
                this.childContent = childContent;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // Renders the MudText child content from sequence 0 inside its own fragment scope.
                childContent.Invoke(comp, tb, 0);
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TextWithChildRendererAlt
        {

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment attributes;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment childContent;

            public TextWithChildRendererAlt(AttrRenderFragment attributes, NodeRenderFragment childContent)
            {
                this.attributes = attributes;
                this.childContent = childContent;
            }

            /// <summary>
            /// Same sequence layout as TextWithChildRenderer, but it uses TextChildRenderer for the
            /// child content.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudText>(index);
                int childIndex = attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(childIndex, "ChildContent", new RenderFragment(new TextChildRenderer(childContent, comp).Invoke));
                builder.CloseComponent();
                return childIndex + 1;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class ErrorDialogState
        {

            /// <summary>
            /// Translator used for localized text in the dialog content.
            /// </summary>
            public I18n i18n;

            /// <summary>
            /// Logistics component handed on for use when the content is rendered.
            /// </summary>
            public ILogisticsComponent logisticsComponent;

            /// <summary>
            /// The error message carried into the dialog body.
            /// </summary>
            public string errorMessage;

            /// <summary>
            /// The logs list is shared by reference with the renderer and factory that create this
            /// state.
            /// </summary>
            public ErrorDialogState(I18n i18n, ILogisticsComponent logisticsComponent, List<TransactLog> logs, string errorMessage)
            {
                this.i18n = i18n;
                this.logisticsComponent = logisticsComponent;
                this.logs = logs;
                this.errorMessage = errorMessage;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DialogContentRenderer
        {

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public DialogContentRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            /// <summary>
            /// Renders the dialog body fragment from sequence 0, with null substituted when the
            /// component option is None.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class ErrorDialogRenderer
        {

            /// <summary>
            /// Used below to translate the title key. It is also passed on to the content state.
            /// </summary>
            public I18n i18n;

            public ILogisticsComponent logisticsComponent;

            public string errorMessage;

            /// <summary>
            /// Per-dialog props. Its Close callback is wired to every close button this renderer
            /// builds.
            /// </summary>
            public FunDialogProps ctx;

            public ErrorDialogRenderer(I18n i18n, ILogisticsComponent logisticsComponent, List<TransactLog> logs, string errorMessage, FunDialogProps ctx)
            {
                this.i18n = i18n;
                this.logisticsComponent = logisticsComponent;
                this.logs = logs;
                this.errorMessage = errorMessage;
                this.ctx = ctx;
            }

            /// <summary>
            /// Opens a MudDialog, sets its TitleContent through an attribute fragment, then sets
            /// DialogContent. Example: index 0 puts MudDialog at 0, TitleContent at 1 and
            /// DialogContent at 2, then returns 3.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudDialog>(index);
                int titleIndex = index + 1;
                // Translates the "Common.MsgError" key with no format arguments. An empty or null
                // result selects the title layout that has no text.
                string text = i18n.tran("Common.MsgError", Array.Empty<object>());
                FSharpFunc<Unit, Unit> close = ctx.Close;
                AttrRenderFragment titleAttributes;
                Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper wrapper;
                NodeRenderFragment fragment;
                // With no title text, TitleContent holds only the absolutely positioned icon
                // button, with no title div around it.
                if (string.IsNullOrEmpty(text))
                {
                    fragment = new NodeRenderFragment(new CloseIconButtonRenderer(close).Invoke);
                    wrapper = Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new AttrRenderFragment(new TitleContentRenderer(fragment).Invoke));
                    titleAttributes = new AttrRenderFragment(new TitleAttrForwarder(wrapper.Item).Invoke);
                }
                else
                {
                    // With title text, the title renders a div holding the text, followed by the
                    // icon button, all inside one region.
                    fragment = new NodeRenderFragment(new ContentRenderer(text).Invoke);
                    NodeRenderFragment title = new NodeRenderFragment(new DialogTitleRenderer(close, fragment).Invoke);
                    wrapper = Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new AttrRenderFragment(new DialogTitleContentRenderer(title).Invoke));
                    titleAttributes = new AttrRenderFragment(new ContentAttrForwarder(wrapper.Item).Invoke);
                }
                // The variable is reused for the dialog body. It is built from ErrorDialogState,
                // which holds the same i18n, component, logs list and message.
                fragment = new NodeRenderFragment(new ErrorDialogState(i18n, logisticsComponent, logs, errorMessage).Invoke);
                // TitleContent goes at index + 1. DialogContent then uses the index this call
                // returns, so the two attributes never share a sequence number.
                int contentIndex = titleAttributes.Invoke(comp, builder, titleIndex);
                FSharpOption<IComponent> component = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(contentIndex, "DialogContent", new RenderFragment(new DialogContentRenderer(fragment, component).Invoke));
                int nextIndex = contentIndex + 1;
                builder.CloseComponent();
                return nextIndex;
            }
        }

        [Serializable]
        internal sealed partial class ErrorDialogFactory : FSharpFunc<FunDialogProps, NodeRenderFragment>
        {

            public I18n i18n;

            public ILogisticsComponent logisticsComponent;

            public string errorMessage;

            [DebuggerNonUserCode]
            internal ErrorDialogFactory(I18n i18n, ILogisticsComponent logisticsComponent, List<TransactLog> logs, string errorMessage)
            {
                this.i18n = i18n;
                this.logisticsComponent = logisticsComponent;
                this.logs = logs;
                this.errorMessage = errorMessage;
            }

            /// <summary>
            /// Builds a new renderer for each call, capturing this call's dialog props. This
            /// ensures Close always targets the dialog that invoked the factory.
            /// </summary>
            public override NodeRenderFragment Invoke(FunDialogProps ctx)
            {
                // The i18n, component, logs list and message are passed by reference, so every
                // dialog built by this factory shares the same logs list.
                return new NodeRenderFragment(new ErrorDialogRenderer(i18n, logisticsComponent, logs, errorMessage, ctx).Invoke);
            }
        }
    }

}
