/*
 * Renders a selector button that shows the chosen tool type class, and a MudBlazor dialog for
 * picking one, as chains of Fun.Blazor render fragments. ToolTypeComponent mounts a DIComponent
 * whose render function binds in three layers: the share store's I18n, then the class-groups
 * loading state from ToolTypesHook, then the caller's adaptive (id, setter) pair. Each layer
 * flattens or looks up data and hands a fresh constant view to the next. Clicking the button opens
 * a dialog whose factory builds the MudDialog with a title, the ToolTypeList and, in confirm mode,
 * a select button; the dialog and its auto-select callback share the store cell keyed
 * "SelectedClass3". The render closures take (component, builder, index) and return the next free
 * sequence number, so callers chain them strictly in order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using Fun.Blazor;
using Fun.Result;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using LanriNor.Client.Share;
using LanriNor.Share.Tool;
using MudBlazor;
using LanriNor.Client.Components.ToolType;
using Operators = Microsoft.FSharp.Core.Operators;
using I18n = Fun.Blazor.I18n.I18n;
using FunDialogProps = LanriNor.Client.Share.Dialogs.FunDialogProps;

namespace RenderFragments
{
    internal static partial class ToolTypeDialogRenderers
    {
        /// <summary>
        /// Carries a precomputed key into the attribute chain, so the DIComponent opened by
        /// DiComponentRenderer gets its key through the same (component, builder, index) shape as
        /// its other attributes.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class KeySetter
        {
            /// <summary>
            /// The full key string, fixed when the closure is made; the caller builds it from a new
            /// Guid, so a given KeySetter sets the same key each time it runs.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string Key;

            public KeySetter(string key)
            {
                this.Key = key;
            }

            /// <summary>
            /// Has the AttrRenderFragment shape (component, builder, index) returning the next
            /// index, which is how DiComponentRenderer wraps it and chains the following
            /// attributes.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // SetKey writes no attribute frame, so the index is returned unchanged and the
                // next attribute reuses the same sequence number.
                builder.SetKey(this.Key);
                return index;
            }
        }

        /// <summary>
        /// Added to hook.OnFirstAfterRender by DialogComponentFactory; it takes and returns F#
        /// unit, which C# sees as null.
        /// </summary>
        [global::System.Serializable]
        internal sealed class OnFirstRenderHandler : FSharpFunc<Unit, Unit>
        {
            /// <summary>
            /// The hook passed to DialogComponentFactory.Invoke, forwarded to ToolTypesHook
            /// unchanged.
            /// </summary>
            public IComponentHook hook;

            [DebuggerNonUserCode]
            internal OnFirstRenderHandler(IComponentHook hook)
            {
                this.hook = hook;
            }

            public override Unit Invoke(Unit x)
            {
                // The changeable value returned by ToolTypesHook is discarded here; null is passed
                // as the second argument, as I18nBinder does for the same call.
                LanriNor.Client.Components.Hooks_AppBasic.ToolTypesHook(this.hook, null);
                // F# unit is represented as null, so returning null completes the function.
                return null;
            }
        }

        /// <summary>
        /// Adapts the option held in the SelectedClass3 cell to onSelect, for the callback
        /// DialogComponentFactory registers in auto mode.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SelectHandler : FSharpFunc<FSharpOption<ClassGroups3Cuo>, Unit>
        {
            /// <summary>
            /// The caller's selection callback; through ToolTypeSelectorFactory this is a
            /// ClassSelectedHandler, which closes the dialog and stores the Number.
            /// </summary>
            public FSharpFunc<ClassGroups3Cuo, Unit> onSelect;

            [DebuggerNonUserCode]
            internal SelectHandler(FSharpFunc<ClassGroups3Cuo, Unit> onSelect)
            {
                this.onSelect = onSelect;
            }

            public override Unit Invoke(FSharpOption<ClassGroups3Cuo> option)
            {
                // A None selection, for example the initial null cell value, is ignored, so
                // onSelect only ever receives a real class.
                if (option == null)
                {
                    return null;
                }
                // Some(value) is unwrapped to the class itself, and the unit result of onSelect
                // becomes this function's result.
                return this.onSelect.Invoke(option.Value);
            }
        }

        /// <summary>
        /// Adapts a mouse click to the parameterless onClose; the MouseEventArgs is not read.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class CloseClickHandler
        {
            public FSharpFunc<Unit, Unit> onClose;

            public CloseClickHandler(FSharpFunc<Unit, Unit> onClose)
            {
                this.onClose = onClose;
            }

            internal void Invoke(MouseEventArgs delegateArg0)
            {
                // null is the F# unit argument expected by onClose.
                this.onClose.Invoke(null);
            }
        }

        /// <summary>
        /// Renders the lone MudIconButton used when the translated title is empty, in which case it
        /// is the whole TitleContent of the dialog.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class CloseIconButtonRenderer
        {
            public FSharpFunc<Unit, Unit> onClose;

            public CloseIconButtonRenderer(FSharpFunc<Unit, Unit> onClose)
            {
                this.onClose = onClose;
            }

            /// <summary>
            /// Uses index for the component frame and index+1 to index+3 for style, Icon and
            /// OnClick, returning index+4; starting at 0 it writes 0, 1, 2, 3 and returns 4.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudIconButton>(index);
                int styleIndex = index + 1;
                // The pooled StringBuilder must be returned in finally even if AddAttribute
                // throws; otherwise the pool loses it.
                StringBuilder styleBuilder = global::Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    // The close button is pinned to the top-right corner of the dialog title with
                    // the theme background colour, so it covers any text under it.
                    StringBuilder position = styleBuilder.Append("position").Append(": ").Append("absolute").Append("; ");
                    // The chained Appends all write into the same pooled builder, so position,
                    // top, right and background-color end up in one string in that order.
                    StringBuilder top = position.Append("top").Append(": ").Append(0).Append("px; ");
                    builder.AddAttribute(styleIndex, "style", top.Append("right").Append(": ").Append(0).Append("px; ").Append("background-color").Append(": ").Append("var(--mud-palette-background)").Append("; ").ToString());
                }
                finally
                {
                    global::Fun.Blazor.Utils.Internal.stringBuilderPool.Return(styleBuilder);
                }
                // Icon takes SVG path markup as a string, passed through as is.
                int iconIndex = styleIndex + 1;
                builder.AddAttribute(iconIndex, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
                int clickIndex = iconIndex + 1;
                // Creating the callback with comp as receiver lets Blazor route the event through
                // that component, which normally re-renders it after the handler runs.
                EventCallback<MouseEventArgs> onClick = EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseClickHandler(this.onClose).Invoke));
                builder.AddAttribute<MouseEventArgs>(clickIndex, "OnClick", onClick);
                int next = clickIndex + 1;
                // CloseComponent pairs with the OpenComponent above; next is computed before it
                // because closing the component writes no attribute frame.
                builder.CloseComponent();
                return next;
            }
        }

        /// <summary>
        /// Turns a NodeRenderFragment into a Blazor RenderFragment for TitleContent in the
        /// empty-title branch.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class FragmentRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            /// <summary>
            /// An option so the renderer can run without a component; TitleContentRenderer passes
            /// Some(comp).
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public FragmentRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // With no component given, the fragment is invoked with a null component and
                // starts at sequence 0 in its own builder.
                this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Attribute fragment that sets MudDialog's TitleContent parameter from a node fragment,
        /// used for the close-button-only title.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TitleContentRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            public TitleContentRenderer(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // comp is wrapped in Some so the child render still sees the owning component when
                // Blazor later invokes the RenderFragment.
                FSharpOption<IComponent> component = FSharpOption<IComponent>.Some(comp);
                RenderFragment titleContent = new RenderFragment(new FragmentRenderer(this.fragment, component).Invoke);
                builder.AddAttribute(index, "TitleContent", titleContent);
                // One attribute frame was written, so the next free sequence number is index+1.
                return index + 1;
            }
        }

        /// <summary>
        /// Passes straight through to the wrapped attribute fragment; ToolTypeDialogBuilder uses it
        /// as titleAttrs in the empty-title branch.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TitleAttrForwarder
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            public TitleAttrForwarder(AttrRenderFragment render2)
            {
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The wrapped fragment decides how many sequence numbers it used, so its return
                // value goes back to the caller unchanged.
                return this.render2.Invoke(comp, builder, index);
            }
        }

        /// <summary>
        /// Writes the translated title as text content inside the dialog-title div.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ContentRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public object Content;

            public ContentRenderer(object content)
            {
                this.Content = content;
            }

            /// <summary>
            /// The content takes one text frame at index, so index+1 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, this.Content);
                return index + 1;
            }
        }

        /// <summary>
        /// Click adapter for the close button in the titled header; it calls onClose with unit,
        /// like CloseClickHandler.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DialogCloseHandler
        {
            public FSharpFunc<Unit, Unit> onClose;

            public DialogCloseHandler(FSharpFunc<Unit, Unit> onClose)
            {
                this.onClose = onClose;
            }

            internal void Invoke(MouseEventArgs delegateArg0)
            {
                this.onClose.Invoke(null);
            }
        }

        /// <summary>
        /// Renders the titled header: a div holding the title text followed by an absolutely
        /// positioned close button, all inside one region.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DialogTitleRenderer
        {
            public FSharpFunc<Unit, Unit> onClose;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment title;

            public DialogTitleRenderer(FSharpFunc<Unit, Unit> onClose, NodeRenderFragment title)
            {
                this.onClose = onClose;
                this.title = title;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
            {
                // A region gives the nested elements their own sequence space starting at 0, so
                // the caller's counter only advances by one, whatever the title renders.
                builder.OpenRegion(sequence);
                // The tag name comes from Fun.Blazor's div element builder rather than from a
                // literal string.
                builder.OpenElement(0, ((IElementBuilder)DslElements_generated.div).Name);
                builder.AddAttribute(1, "class", "dialog-title");
                // The title fragment starts at sequence 2 inside the region, and its returned
                // index is used for the close button that follows the closed div.
                int buttonIndex = this.title.Invoke(comp, builder, 2);
                builder.CloseElement();
                // Inside the region only relative order matters, so the button follows whatever
                // the title used; ContentRenderer at 2 returns 3, so the button opens at 3, style
                // at 4, Icon at 5 and OnClick at 6.
                builder.OpenComponent<MudIconButton>(buttonIndex);
                int styleIndex = buttonIndex + 1;
                StringBuilder styleBuilder = global::Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    StringBuilder position = styleBuilder.Append("position").Append(": ").Append("absolute").Append("; ");
                    StringBuilder top = position.Append("top").Append(": ").Append(0).Append("px; ");
                    // Same inline style as CloseIconButtonRenderer, so the close button sits at
                    // the top-right in both title branches.
                    builder.AddAttribute(styleIndex, "style", top.Append("right").Append(": ").Append(0).Append("px; ").Append("background-color").Append(": ").Append("var(--mud-palette-background)").Append("; ").ToString());
                }
                finally
                {
                    global::Fun.Blazor.Utils.Internal.stringBuilderPool.Return(styleBuilder);
                }
                int iconIndex = styleIndex + 1;
                builder.AddAttribute(iconIndex, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
                int clickIndex = iconIndex + 1;
                // A new handler and callback are created per render, capturing the onClose of this
                // renderer.
                EventCallback<MouseEventArgs> onClick = EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new DialogCloseHandler(this.onClose).Invoke));
                builder.AddAttribute<MouseEventArgs>(clickIndex, "OnClick", onClick);
                builder.CloseComponent();
                // The region closes last, after the div and the button, so both stay nested inside
                // it.
                builder.CloseRegion();
                return sequence + 1;
            }
        }

        /// <summary>
        /// Used by DialogTitleSlotRenderer to run the titled header as TitleContent, starting at
        /// sequence 0 in the content's own builder.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ActionsFragmentRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public ActionsFragmentRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // As in FragmentRenderer, a None component becomes null and the fragment starts at
                // 0.
                this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Sets TitleContent in the branch with a non-empty title; it mirrors TitleContentRenderer
        /// but wraps the header in ActionsFragmentRenderer.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DialogTitleSlotRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            public DialogTitleSlotRenderer(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                FSharpOption<IComponent> component = FSharpOption<IComponent>.Some(comp);
                RenderFragment titleContent = new RenderFragment(new ActionsFragmentRenderer(this.fragment, component).Invoke);
                builder.AddAttribute(index, "TitleContent", titleContent);
                // One attribute frame was written, so the caller continues at index+1.
                return index + 1;
            }
        }

        /// <summary>
        /// Pass-through like TitleAttrForwarder, used as titleAttrs in the non-empty title branch.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TitleAttrWrapper
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            public TitleAttrWrapper(AttrRenderFragment render2)
            {
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Returns exactly what the wrapped fragment returns, keeping the chain's
                // numbering.
                return this.render2.Invoke(comp, builder, index);
            }
        }

        /// <summary>
        /// Runs the adaptive ToolTypeList node as the dialog's DialogContent, starting at sequence
        /// 0 inside that fragment.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class BodyFragmentRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public BodyFragmentRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // The component option is unwrapped to null when None, so the list can render
                // without an owner.
                this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Combines the chosen title attributes with DialogContent into one attribute fragment for
        /// the MudDialog.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DialogContentRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            public DialogContentRenderer(AttrRenderFragment render, NodeRenderFragment fragment)
            {
                this.render = render;
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The title attributes come first, and DialogContent takes the next sequence
                // number they return.
                int next = this.render.Invoke(comp, builder, index);
                FSharpOption<IComponent> component = FSharpOption<IComponent>.Some(comp);
                RenderFragment dialogContent = new RenderFragment(new BodyFragmentRenderer(this.fragment, component).Invoke);
                builder.AddAttribute(next, "DialogContent", dialogContent);
                // Example: title attributes start at 1 and write only TitleContent, returning 2;
                // DialogContent is written at 2 and 3 is returned to ToolTypeDialogBuilder for
                // DialogActions.
                return next + 1;
            }
        }

        /// <summary>
        /// Click handler of the confirm button; it captures the selection value that was current
        /// when the button was built.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class SelectClickHandler
        {
            public FSharpFunc<ClassGroups3Cuo, Unit> onSelect;

            /// <summary>
            /// Snapshot of the SelectedClass3 cell at build time; SelectedClassBinder rebuilds the
            /// button, and so this handler, whenever the cell changes.
            /// </summary>
            public FSharpOption<ClassGroups3Cuo> selectedClass3;

            public SelectClickHandler(FSharpFunc<ClassGroups3Cuo, Unit> onSelect, FSharpOption<ClassGroups3Cuo> selectedClass3)
            {
                this.onSelect = onSelect;
                this.selectedClass3 = selectedClass3;
            }

            internal void Invoke(MouseEventArgs delegateArg0)
            {
                // With no selection, the click is ignored rather than calling onSelect.
                if (this.selectedClass3 == null)
                {
                    return;
                }
                // onSelect receives the captured class; because the button is rebuilt on change,
                // this matches the cell at the time of the last rebuild.
                this.onSelect.Invoke(this.selectedClass3.Value);
            }
        }

        /// <summary>
        /// Writes the confirm button's Color, OnClick and Disabled attributes, in that order, using
        /// three sequence numbers.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class SelectOptionRenderer
        {
            public FSharpFunc<ClassGroups3Cuo, Unit> onSelect;

            public FSharpOption<ClassGroups3Cuo> selectedClass3;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsDisabled;

            public SelectOptionRenderer(FSharpFunc<ClassGroups3Cuo, Unit> onSelect, FSharpOption<ClassGroups3Cuo> selectedClass3, bool isDisabled)
            {
                this.onSelect = onSelect;
                this.selectedClass3 = selectedClass3;
                this.IsDisabled = isDisabled;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Color", Color.Primary);
                int clickIndex = index + 1;
                EventCallback<MouseEventArgs> onClick = EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new SelectClickHandler(this.onSelect, this.selectedClass3).Invoke));
                builder.AddAttribute<MouseEventArgs>(clickIndex, "OnClick", onClick);
                int disabledIndex = clickIndex + 1;
                builder.AddAttribute(disabledIndex, "Disabled", this.IsDisabled);
                // Example: starting at 1 it writes Color at 1, OnClick at 2, Disabled at 3 and
                // returns 4.
                return disabledIndex + 1;
            }
        }

        /// <summary>
        /// Wraps the option attributes and appends Variant.Filled after them, so the confirm button
        /// is drawn filled.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class VariantAttrRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            public VariantAttrRenderer(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = this.render.Invoke(comp, builder, index);
                // Variant is added after the colour, click and disabled attributes, using the
                // index they return.
                builder.AddAttribute(next, "Variant", Variant.Filled);
                // One more frame was used, so the next free number is next+1.
                return next + 1;
            }
        }

        /// <summary>
        /// Writes the translated select label as the confirm button's text.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TextContentRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string Text;

            public TextContentRenderer(string text)
            {
                this.Text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, this.Text);
                // A single text frame, so the caller continues at index+1.
                return index + 1;
            }
        }

        /// <summary>
        /// Turns the button's node content into the RenderFragment that MudButton takes as
        /// ChildContent.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ChildContentRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment childContent;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;

            public ChildContentRenderer(NodeRenderFragment childContent, IComponent comp)
            {
                this.childContent = childContent;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // Runs the child content in the child's builder, starting at sequence 0 and
                // passing the owning component for event callbacks.
                this.childContent.Invoke(this.comp, tb, 0);
            }
        }

        /// <summary>
        /// Renders the confirm MudButton: the component frame, the wrapped attribute chain, then
        /// ChildContent.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class MudButtonRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment attrs;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment childContent;

            public MudButtonRenderer(AttrRenderFragment attrs, NodeRenderFragment childContent)
            {
                this.attrs = attrs;
                this.childContent = childContent;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudButton>(index);
                // The attribute chain begins at index+1 and its return value places ChildContent
                // after the last attribute written.
                int next = this.attrs.Invoke(comp, builder, index + 1);
                RenderFragment content = new RenderFragment(new ChildContentRenderer(this.childContent, comp).Invoke);
                builder.AddAttribute(next, "ChildContent", content);
                builder.CloseComponent();
                // Example with index 0: component at 0, Color 1, OnClick 2, Disabled 3, Variant 4,
                // ChildContent 5, and 6 is returned.
                return next + 1;
            }
        }

        /// <summary>
        /// Maps the current selection to a constant button view; AValModule.bind calls it again
        /// whenever the SelectedClass3 cell changes.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SelectedClassBinder : FSharpFunc<FSharpOption<ClassGroups3Cuo>, IAdaptiveValue<NodeRenderFragment>>
        {
            public FSharpFunc<ClassGroups3Cuo, Unit> onSelect;

            /// <summary>
            /// The I18n instance captured by DialogComponentFactory; the label is translated with
            /// it on each rebuild.
            /// </summary>
            public I18n i18n;

            [DebuggerNonUserCode]
            internal SelectedClassBinder(FSharpFunc<ClassGroups3Cuo, Unit> onSelect, I18n i18n)
            {
                this.onSelect = onSelect;
                this.i18n = i18n;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<ClassGroups3Cuo> selectedClass3)
            {
                // The confirm button stays disabled until a class is chosen; with no selection, a
                // click would do nothing anyway.
                bool isDisabled = selectedClass3 == null;
                // The attribute chain is built inside out: option attributes first, then
                // VariantAttrRenderer wraps them so Variant comes last.
                AttrRenderFragment optionAttrs = new AttrRenderFragment(new SelectOptionRenderer(this.onSelect, selectedClass3, isDisabled).Invoke);
                AttrRenderFragment buttonAttrs = new AttrRenderFragment(new VariantAttrRenderer(optionAttrs).Invoke);
                // Translated on each selection change, with no format arguments.
                string text = this.i18n.tran("Common.BtnSelect", Array.Empty<object>());
                NodeRenderFragment content = new NodeRenderFragment(new TextContentRenderer(text).Invoke);
                // A constant is enough here because the surrounding bind already yields a new
                // adaptive value for each selection.
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new MudButtonRenderer(buttonAttrs, content).Invoke));
            }
        }

        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class FragmentListHolder
        {
            /// <summary>
            /// The action nodes collected by ToolTypeDialogBuilder: none in auto mode, one adaptive
            /// select button otherwise.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerable<NodeRenderFragment> fragments;

            public FragmentListHolder(IEnumerable<NodeRenderFragment> fragments)
            {
                this.fragments = fragments;
            }
        }

        /// <summary>
        /// Runs the DialogActions node list as a Blazor RenderFragment, starting at sequence 0 in
        /// its own builder.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ChildFragmentRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public ChildFragmentRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Builds the MudDialog tree with TitleContent, DialogContent and DialogActions, in that
        /// order of sequence numbers.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ToolTypeDialogBuilder
        {
            public FSharpFunc<Unit, Unit> onClose;

            public FSharpFunc<ClassGroups3Cuo, Unit> onSelect;

            public IComponentHook hook;

            public I18n i18n;

            /// <summary>
            /// Already resolved from the option by DialogComponentFactory, so it is a plain bool
            /// here.
            /// </summary>
            public bool autoSelect;

            public ToolTypeDialogBuilder(FSharpFunc<Unit, Unit> onClose, FSharpFunc<ClassGroups3Cuo, Unit> onSelect, IComponentHook hook, I18n i18n, bool autoSelect)
            {
                this.onClose = onClose;
                this.onSelect = onSelect;
                this.hook = hook;
                this.i18n = i18n;
                this.autoSelect = autoSelect;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Example with index 0: the dialog opens at 0, attributes start at 1, TitleContent
                // takes 1, DialogContent 2, DialogActions 3, and 4 is returned.
                builder.OpenComponent<MudDialog>(index);
                int attrIndex = index + 1;
                // The title key is translated each time the dialog tree is built, with the I18n
                // captured at factory time.
                string title = this.i18n.tran("WTUS.ClassEditForm.ClassEditForm", Array.Empty<object>());
                AttrRenderFragment titleAttrs;
                // An empty translated title drops the title text and keeps only the close button
                // in TitleContent; otherwise the title div and close button are rendered together.
                if (string.IsNullOrEmpty(title))
                {
                    // Without a title, TitleContent holds only the close button.
                    NodeRenderFragment closeButton = new NodeRenderFragment(new CloseIconButtonRenderer(this.onClose).Invoke);
                    // NewAttrRenderFragmentWrapper builds a single-case union and Item reads its
                    // field back, so wrapped is the inner attribute fragment itself.
                    AttrRenderFragment wrapped = global::Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new AttrRenderFragment(new TitleContentRenderer(closeButton).Invoke)).Item;
                    titleAttrs = new AttrRenderFragment(new TitleAttrForwarder(wrapped).Invoke);
                }
                else
                {
                    // The title text is a node fragment that DialogTitleRenderer places inside the
                    // div at sequence 2.
                    NodeRenderFragment titleText = new NodeRenderFragment(new ContentRenderer(title).Invoke);
                    NodeRenderFragment dialogTitle = new NodeRenderFragment(new DialogTitleRenderer(this.onClose, titleText).Invoke);
                    // Wrapped and unwrapped the same way as in the empty-title branch, so both
                    // branches give titleAttrs the same shape.
                    AttrRenderFragment wrapped = global::Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new AttrRenderFragment(new DialogTitleSlotRenderer(dialogTitle).Invoke)).Item;
                    titleAttrs = new AttrRenderFragment(new TitleAttrWrapper(wrapped).Invoke);
                }
                // The class list is wrapped in an adaptive view with a constant source, so it
                // renders once per dialog build; its own reactivity lives inside ToolTypeList.
                NodeRenderFragment toolTypeList = new DslAdaptive.AdaptiviewBuilder(null, FSharpOption<bool>.Some(true), null).Run(AValModule.constant<NodeRenderFragment>(ToolTypeList.Create()));
                AttrRenderFragment dialogAttrs = new AttrRenderFragment(new DialogContentRenderer(titleAttrs, toolTypeList).Invoke);
                // ArrayCollector starts empty; Close() below yields the collected nodes, here zero
                // or one.
                ArrayCollector<NodeRenderFragment> actions = default(ArrayCollector<NodeRenderFragment>);
                // Only in confirm mode is a select button added to the dialog actions; in auto
                // mode the actions area stays empty and the store callback applies the choice.
                if (!this.autoSelect)
                {
                    // The binder captures onSelect and the dialog's I18n, and is called for each
                    // value of the selection cell.
                    SelectedClassBinder binder = new SelectedClassBinder(this.onSelect, this.i18n);
                    IStoreManager storeManager = (IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(this.hook);
                    // This cell has the same key the factory watches, so the button and the
                    // auto-apply callback observe the same selection.
                    IAdaptiveValue<FSharpOption<ClassGroups3Cuo>> selectedClass3 = storeManager.CreateCVal<FSharpOption<ClassGroups3Cuo>>("SelectedClass3", null);
                    // The select button is rebuilt whenever the selected class changes, so its
                    // disabled state follows the selection.
                    IAdaptiveValue<NodeRenderFragment> selectButton = AValModule.bind<FSharpOption<ClassGroups3Cuo>, NodeRenderFragment>(binder, selectedClass3);
                    // adapt turns the adaptive button into a node that re-renders by itself when
                    // the selection changes, without rebuilding the dialog.
                    actions.Add(DslAdaptive.adapt.Run(selectButton));
                }
                // In auto mode this is an empty sequence, so DialogActions renders nothing.
                IEnumerable<NodeRenderFragment> actionNodes = actions.Close();
                NodeRenderFragment dialogActions = new NodeRenderFragment(new FragmentListHolder(actionNodes).Invoke);
                // Dialog attributes are written first; their returned index sets where
                // DialogActions goes, so sequence numbers stay increasing.
                int actionsIndex = dialogAttrs.Invoke(comp, builder, attrIndex);
                FSharpOption<IComponent> component = FSharpOption<IComponent>.Some(comp);
                RenderFragment actionsContent = new RenderFragment(new ChildFragmentRenderer(dialogActions, component).Invoke);
                // Written at the index the dialog attributes returned, which is 3 when the dialog
                // opened at 0.
                builder.AddAttribute(actionsIndex, "DialogActions", actionsContent);
                int next = actionsIndex + 1;
                builder.CloseComponent();
                return next;
            }
        }

        /// <summary>
        /// RenderFn of the dialog's DIComponent: it runs with that component's hook, wires up
        /// loading and auto-selection, and returns the dialog tree in an already completed Task.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DialogComponentFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
        {
            public FSharpFunc<Unit, Unit> onClose;

            public FSharpFunc<ClassGroups3Cuo, Unit> onSelect;

            /// <summary>
            /// None means auto mode, resolved to true below.
            /// </summary>
            public FSharpOption<bool> autoSelect;

            [DebuggerNonUserCode]
            internal DialogComponentFactory(FSharpFunc<Unit, Unit> onClose, FSharpFunc<ClassGroups3Cuo, Unit> onSelect, FSharpOption<bool> autoSelect)
            {
                this.onClose = onClose;
                this.onSelect = onSelect;
                this.autoSelect = autoSelect;
            }

            public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
            {
                // A single I18n instance is taken here and captured by the builder, so the
                // dialog's texts keep this language unless RenderFn runs again.
                I18n i18n = LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
                // When no value is passed, autoSelect defaults to true, which means picking a
                // class in the list applies it at once with no confirm button.
                bool autoSelectValue = Operators.DefaultArg<bool>(this.autoSelect, true);
                // The tool type list is requested only after the first render, so the dialog opens
                // before the server request starts.
                CommonExtensions.AddToObservable<Unit>(hook.OnFirstAfterRender, new OnFirstRenderHandler(hook));
                IStoreManager storeManager = (IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook);
                // Created with None as initial value, which SelectHandler ignores, so onSelect
                // only sees a class once the cell holds one.
                IAdaptiveValue<FSharpOption<ClassGroups3Cuo>> selectedClass3 = storeManager.CreateCVal<FSharpOption<ClassGroups3Cuo>>("SelectedClass3", null);
                // In auto mode, every change of the shared "SelectedClass3" value calls onSelect with the new
                // class; the lazy callback is registered with the hook's dispose list so it stops
                // when the component is torn down.
                if (autoSelectValue)
                {
                    hook.AddDispose(DslAdaptive.Extensions.AddLazyCallback<FSharpOption<ClassGroups3Cuo>>(selectedClass3, new SelectHandler(this.onSelect)));
                }
                // The builder gets the resolved bool, so its confirm branch and the auto branch
                // above never both apply.
                return Task.FromResult<NodeRenderFragment>(new NodeRenderFragment(new ToolTypeDialogBuilder(this.onClose, this.onSelect, hook, i18n, autoSelectValue).Invoke));
            }
        }

        /// <summary>
        /// Mounts the dialog's DIComponent, passing a DialogComponentFactory as RenderFn.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DiComponentRenderer
        {
            public FSharpFunc<Unit, Unit> onClose;

            public FSharpFunc<ClassGroups3Cuo, Unit> onSelect;

            public FSharpOption<bool> autoSelect;

            public DiComponentRenderer(FSharpFunc<Unit, Unit> onClose, FSharpFunc<ClassGroups3Cuo, Unit> onSelect, FSharpOption<bool> autoSelect)
            {
                this.onClose = onClose;
                this.onSelect = onSelect;
                this.autoSelect = autoSelect;
            }

            /// <summary>
            /// Example with index 0: component at 0, the key uses no slot, RenderFn at 1, IsStatic
            /// at 2, and 3 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<IComponentHook>>(index);
                int keyIndex = index + 1;
                // A new Guid key on every render forces Blazor to treat each render's DIComponent
                // as a new instance, so its RenderFn and first-render hook run again rather than
                // being reused.
                AttrRenderFragment keyAttr = new AttrRenderFragment(new KeySetter("DIComponent-" + Guid.NewGuid().ToString()).Invoke);
                int renderFnIndex = keyAttr.Invoke(comp, builder, keyIndex);
                // A new factory is made on each render, capturing the onClose, onSelect and
                // autoSelect of this renderer.
                DialogComponentFactory renderFn = new DialogComponentFactory(this.onClose, this.onSelect, this.autoSelect);
                builder.AddAttribute(renderFnIndex, "RenderFn", renderFn);
                int isStaticIndex = renderFnIndex + 1;
                builder.AddAttribute(isStaticIndex, "IsStatic", false);
                int next = isStaticIndex + 1;
                builder.CloseComponent();
                return next;
            }
        }

        /// <summary>
        /// Same role as KeySetter, for the DIComponent opened by ToolTypeComponent.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ComponentKeySetter
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string Key;

            public ComponentKeySetter(string key)
            {
                this.Key = key;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // SetKey consumes no sequence number; the caller's index passes through unchanged
                // to the next attribute.
                builder.SetKey(this.Key);
                return index;
            }
        }

        /// <summary>
        /// Projects a second-level group to its class list; ClassGroup1ToClasses uses the single
        /// static instance below.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ClassGroup2ToClasses : FSharpFunc<ClassGroups2Cuo, FSharpList<ClassGroups3Cuo>>
        {
            [DebuggerNonUserCode]
            internal ClassGroup2ToClasses()
            {
            }

            public override FSharpList<ClassGroups3Cuo> Invoke(ClassGroups2Cuo c2)
            {
                return c2.Classes;
            }

            /// <summary>
            /// Holds no state, so one shared instance serves all flattening calls.
            /// </summary>
            internal static readonly ClassGroup2ToClasses ClassesSelector = new ClassGroup2ToClasses();
        }

        /// <summary>
        /// Flattens one top-level group into its third-level classes by way of its second-level
        /// groups.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ClassGroup1ToClasses : FSharpFunc<ClassGroups1Cuo, IEnumerable<ClassGroups3Cuo>>
        {
            [DebuggerNonUserCode]
            internal ClassGroup1ToClasses()
            {
            }

            public override IEnumerable<ClassGroups3Cuo> Invoke(ClassGroups1Cuo c1)
            {
                FSharpList<ClassGroups2Cuo> groups2 = c1.ClassGroups2;
                // Joins each second-level group's class list in order; a group with no classes
                // contributes nothing.
                return SeqModule.Concat<FSharpList<ClassGroups3Cuo>, ClassGroups3Cuo>(SeqModule.Map<ClassGroups2Cuo, FSharpList<ClassGroups3Cuo>>(ClassGroup2ToClasses.ClassesSelector, groups2));
            }

            internal static readonly ClassGroup1ToClasses ClassesFlattener = new ClassGroup1ToClasses();
        }

        [global::System.Serializable]
        internal sealed class ClassIdMatcher : FSharpFunc<ClassGroups3Cuo, bool>
        {
            /// <summary>
            /// The id to match, taken from the caller's toolType pair; None when nothing is chosen.
            /// </summary>
            public FSharpOption<int> tyId;

            [DebuggerNonUserCode]
            internal ClassIdMatcher(FSharpOption<int> tyId)
            {
                this.tyId = tyId;
            }

            public override bool Invoke(ClassGroups3Cuo x)
            {
                int nr = x.Number;
                // Matches by comparing Some(Nr) to the wanted id, so a None id never matches and
                // the button shows the placeholder.
                return LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<int>>(FSharpOption<int>.Some(nr), this.tyId);
            }
        }

        /// <summary>
        /// Shows the shared circular loader ahead of the selector button while isLoading is true.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class LoadingIndicatorRenderer
        {
            public bool isLoading;

            public LoadingIndicatorRenderer(bool isLoading)
            {
                this.isLoading = isLoading;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
            {
                // The region keeps sequence numbers stable whether or not the spinner is rendered,
                // so toggling isLoading does not shift the sibling button's frames.
                builder.OpenRegion(sequence);
                if (this.isLoading)
                {
                    // The loader starts at 0 because the region opened above gives it its own
                    // sequence space.
                    LanriNor.Client.Share.Loader.circularLoader.Invoke(comp, builder, 0);
                }
                builder.CloseRegion();
                // The region takes one sequence number in the caller's space, whether or not the
                // loader rendered.
                return sequence + 1;
            }
        }

        /// <summary>
        /// onSelect handler for the dialog: closes it, then stores the chosen class's Number
        /// through the caller's setter.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ClassSelectedHandler : FSharpFunc<ClassGroups3Cuo, Unit>
        {
            public FSharpFunc<FSharpOption<int>, Unit> setToolType;

            /// <summary>
            /// The props of the dialog that this handler belongs to, so Close acts on the dialog
            /// that produced the selection.
            /// </summary>
            public FunDialogProps ctx;

            [DebuggerNonUserCode]
            internal ClassSelectedHandler(FSharpFunc<FSharpOption<int>, Unit> setToolType, FunDialogProps ctx)
            {
                this.setToolType = setToolType;
                this.ctx = ctx;
            }

            public override Unit Invoke(ClassGroups3Cuo x)
            {
                // The dialog closes before the tool type is set, so the new choice is applied
                // after the dialog has been dismissed.
                this.ctx.Close.Invoke(null);
                // Only the class's Nr is stored; the button later maps it back to a class by
                // searching the loaded list.
                return this.setToolType.Invoke(FSharpOption<int>.Some(x.Number));
            }
        }

        /// <summary>
        /// Dialog body factory given to ShowDialog; it receives the dialog props and builds the
        /// selector with them.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ToolTypeSelectorFactory : FSharpFunc<FunDialogProps, NodeRenderFragment>
        {
            public FSharpOption<bool> autoSelect;

            public FSharpFunc<FSharpOption<int>, Unit> setToolType;

            [DebuggerNonUserCode]
            internal ToolTypeSelectorFactory(FSharpOption<bool> autoSelect, FSharpFunc<FSharpOption<int>, Unit> setToolType)
            {
                this.autoSelect = autoSelect;
                this.setToolType = setToolType;
            }

            public override NodeRenderFragment Invoke(FunDialogProps ctx)
            {
                // The dialog's Close is used both for the close icon and, via the handler, after a
                // class is chosen.
                return ToolTypeSelector.Create(ctx.Close, new ClassSelectedHandler(this.setToolType, ctx), this.autoSelect);
            }
        }

        /// <summary>
        /// Click handler of the selector button; it opens the dialog through the shared Dialogs
        /// helper with the component hook.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class OpenDialogHandler
        {
            public FSharpOption<bool> autoSelect;

            public IComponentHook hook;

            public FSharpFunc<FSharpOption<int>, Unit> setToolType;

            public OpenDialogHandler(FSharpOption<bool> autoSelect, IComponentHook hook, FSharpFunc<FSharpOption<int>, Unit> setToolType)
            {
                this.autoSelect = autoSelect;
                this.hook = hook;
                this.setToolType = setToolType;
            }

            internal void Invoke(MouseEventArgs delegateArg0)
            {
                // The dialog is medium width and stretched to that width.
                DialogOptions options = new DialogOptions
                {
                    MaxWidth = MaxWidth.Medium,
                    FullWidth = true
                };
                // A new factory is passed per click, carrying the autoSelect option and the setter
                // captured when the button was built.
                LanriNor.Client.Share.Dialogs.ShowDialog(this.hook, options, new ToolTypeSelectorFactory(this.autoSelect, this.setToolType));
            }
        }

        /// <summary>
        /// Writes the selector button's attributes, with values already resolved by
        /// ClassOptionsBuilder, plus the OnClick that opens the dialog.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class StartIconButtonRenderer
        {
            public FSharpOption<bool> autoSelect;

            public IComponentHook hook;

            public FSharpFunc<FSharpOption<int>, Unit> setToolType;

            /// <summary>
            /// Resolved from the caller's options with defaults, so these hold plain values rather
            /// than options.
            /// </summary>
            public bool IsDisabled;

            public Variant ButtonVariant;

            public Color ButtonColor;

            public Size ButtonSize;

            public StartIconButtonRenderer(FSharpOption<bool> autoSelect, IComponentHook hook, FSharpFunc<FSharpOption<int>, Unit> setToolType, bool isDisabled, Variant buttonVariant, Color buttonColor, Size buttonSize)
            {
                this.autoSelect = autoSelect;
                this.hook = hook;
                this.setToolType = setToolType;
                this.IsDisabled = isDisabled;
                this.ButtonVariant = buttonVariant;
                this.ButtonColor = buttonColor;
                this.ButtonSize = buttonSize;
            }

            /// <summary>
            /// Attributes are written with increasing sequence numbers from index; the returned
            /// value is the next free one.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Example starting at 1: Disabled 1, StartIcon 2, Variant 3, Color 4, Size 5,
                // OnClick 6, and 7 is returned.
                builder.AddAttribute(index, "Disabled", this.IsDisabled);
                int iconIndex = index + 1;
                builder.AddAttribute(iconIndex, "StartIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M18 2H6c-1.1 0-2 .9-2 2v16c0 1.1.9 2 2 2h12c1.1 0 2-.9 2-2V4c0-1.1-.9-2-2-2zM6 4h5v8l-2.5-1.5L6 12V4z\"/>");
                int variantIndex = iconIndex + 1;
                builder.AddAttribute(variantIndex, "Variant", this.ButtonVariant);
                int colorIndex = variantIndex + 1;
                builder.AddAttribute(colorIndex, "Color", this.ButtonColor);
                int sizeIndex = colorIndex + 1;
                builder.AddAttribute(sizeIndex, "Size", this.ButtonSize);
                int clickIndex = sizeIndex + 1;
                // The handler captures the setter of this render, so the dialog writes through the
                // setter that was current when the button was built.
                EventCallback<MouseEventArgs> onClick = EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new OpenDialogHandler(this.autoSelect, this.hook, this.setToolType).Invoke));
                builder.AddAttribute<MouseEventArgs>(clickIndex, "OnClick", onClick);
                return clickIndex + 1;
            }
        }

        /// <summary>
        /// Writes the translated placeholder text when no class matches the stored id.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ObjectContentRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public object Content;

            public ObjectContentRenderer(object content)
            {
                this.Content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, this.Content);
                return index + 1;
            }
        }

        /// <summary>
        /// Writes the matched class's Name inside the selector button.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ClassNameContentRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public object Content;

            public ClassNameContentRenderer(object content)
            {
                this.Content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, this.Content);
                return index + 1;
            }
        }

        /// <summary>
        /// Click handler of the icon shown next to the class name.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ClearSelectionHandler
        {
            public FSharpFunc<FSharpOption<int>, Unit> setToolType;

            public ClearSelectionHandler(FSharpFunc<FSharpOption<int>, Unit> setToolType)
            {
                this.setToolType = setToolType;
            }

            internal void Invoke(MouseEventArgs delegateArg0)
            {
                // Passing None clears the chosen tool type.
                this.setToolType.Invoke(null);
            }
        }

        /// <summary>
        /// Renders a MudIcon after the class name, whose click clears the stored tool type through
        /// setToolType.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class InfoIconRenderer
        {
            public FSharpFunc<FSharpOption<int>, Unit> setToolType;

            public InfoIconRenderer(FSharpFunc<FSharpOption<int>, Unit> setToolType)
            {
                this.setToolType = setToolType;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudIcon>(index);
                int styleIndex = index + 1;
                StringBuilder styleBuilder = global::Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    // The style string built here is "margin-left: 10px; ", spacing the icon from
                    // the class name.
                    builder.AddAttribute(styleIndex, "style", styleBuilder.Append("margin-left").Append(": ").Append(10).Append("px; ").ToString());
                }
                finally
                {
                    global::Fun.Blazor.Utils.Internal.stringBuilderPool.Return(styleBuilder);
                }
                int iconIndex = styleIndex + 1;
                builder.AddAttribute(iconIndex, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
                int stopPropagationIndex = iconIndex + 1;
                // Stop-propagation keeps the clear click from bubbling to the surrounding button,
                // which would otherwise open the selection dialog.
                global::Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventStopPropagationAttribute(builder, stopPropagationIndex, "onclick", true);
                int preventDefaultIndex = stopPropagationIndex + 1;
                // Prevent-default is set as well, so the clear click triggers no default browser
                // action on the enclosing button.
                global::Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(builder, preventDefaultIndex, "onclick", true);
                int clickIndex = preventDefaultIndex + 1;
                EventCallback<MouseEventArgs> onClick = EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new ClearSelectionHandler(this.setToolType).Invoke));
                // The handler is registered under the lowercase "onclick" name, the same event the
                // stopPropagation and preventDefault attributes target.
                builder.AddAttribute<MouseEventArgs>(clickIndex, "onclick", onClick);
                int next = clickIndex + 1;
                builder.CloseComponent();
                // Example with index 3: component 3, style 4, Icon 5, stopPropagation 6,
                // preventDefault 7, onclick 8, and 9 is returned.
                return next;
            }
        }

        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class NodesHolder
        {
            /// <summary>
            /// The selector button's child nodes: the placeholder alone, or the class name followed
            /// by the icon.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerable<NodeRenderFragment> nodes;

            public NodesHolder(IEnumerable<NodeRenderFragment> nodes)
            {
                this.nodes = nodes;
            }
        }

        /// <summary>
        /// Runs the selector button's child nodes as ChildContent, starting at sequence 0, with the
        /// owning component passed for their callbacks.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ButtonChildRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment childContent;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;

            public ButtonChildRenderer(NodeRenderFragment childContent, IComponent comp)
            {
                this.childContent = childContent;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                this.childContent.Invoke(this.comp, tb, 0);
            }
        }

        /// <summary>
        /// Renders the selector MudButton; same layout as MudButtonRenderer, but with the
        /// StartIconButtonRenderer attribute chain.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ButtonRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment attrs;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment childContent;

            public ButtonRenderer(AttrRenderFragment attrs, NodeRenderFragment childContent)
            {
                this.attrs = attrs;
                this.childContent = childContent;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudButton>(index);
                // Attributes start right after the component frame; ChildContent takes the
                // sequence number after the last attribute.
                int next = this.attrs.Invoke(comp, builder, index + 1);
                RenderFragment content = new RenderFragment(new ButtonChildRenderer(this.childContent, comp).Invoke);
                builder.AddAttribute(next, "ChildContent", content);
                builder.CloseComponent();
                // Example with index 1: component 1, attributes 2 to 7, ChildContent 8, and 9 is
                // returned.
                return next + 1;
            }
        }

        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class ClassOptionsHolder
        {
            /// <summary>
            /// The two top-level nodes built by ClassOptionsBuilder: loading indicator, then
            /// selector button.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerable<NodeRenderFragment> nodes;

            public ClassOptionsHolder(IEnumerable<NodeRenderFragment> nodes)
            {
                this.nodes = nodes;
            }
        }

        /// <summary>
        /// Innermost bind step: given the caller's (id, setter) pair, it builds the loader and
        /// button against the class list flattened one level up.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ClassOptionsBuilder : FSharpFunc<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            public FSharpOption<bool> autoSelect;

            public FSharpOption<bool> disabled;

            public FSharpOption<Variant> variant;

            public FSharpOption<Color> color;

            public FSharpOption<Size> size;

            public IComponentHook hook;

            public I18n i18n;

            public bool isLoading;

            /// <summary>
            /// Third-level classes from every group, in group order; empty while no data has been
            /// loaded.
            /// </summary>
            public FSharpList<ClassGroups3Cuo> classes3;

            [DebuggerNonUserCode]
            internal ClassOptionsBuilder(FSharpOption<bool> autoSelect, FSharpOption<bool> disabled, FSharpOption<Variant> variant, FSharpOption<Color> color, FSharpOption<Size> size, IComponentHook hook, I18n i18n, bool isLoading, FSharpList<ClassGroups3Cuo> classes3)
            {
                this.autoSelect = autoSelect;
                this.disabled = disabled;
                this.variant = variant;
                this.color = color;
                this.size = size;
                this.hook = hook;
                this.i18n = i18n;
                this.isLoading = isLoading;
                this.classes3 = classes3;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>> toolType)
            {
                // Item1 is the stored id and Item2 its setter; both come from the caller's
                // adaptive pair.
                FSharpOption<int> toolTypeId = toolType.Item1;
                FSharpFunc<FSharpOption<int>, Unit> setToolType = toolType.Item2;
                // If the stored id is not among the loaded classes, for example before loading
                // ends, the lookup yields None and the placeholder text is shown.
                FSharpOption<ClassGroups3Cuo> selectedClass = SeqModule.TryFind<ClassGroups3Cuo>(new ClassIdMatcher(toolTypeId), this.classes3);
                // Unset options fall back to enabled, Text variant, Default colour and Medium
                // size.
                bool isDisabled = Operators.DefaultArg<bool>(this.disabled, false);
                // With no options given, the button is enabled, Text variant, Default colour and
                // Medium size.
                Variant buttonVariant = Operators.DefaultArg<Variant>(this.variant, Variant.Text);
                Color buttonColor = Operators.DefaultArg<Color>(this.color, Color.Default);
                Size buttonSize = Operators.DefaultArg<Size>(this.size, Size.Medium);
                // Always two nodes: the loading indicator first, then the selector button.
                NodeRenderFragment[] nodes = new NodeRenderFragment[2];
                nodes[0] = new NodeRenderFragment(new LoadingIndicatorRenderer(this.isLoading).Invoke);
                AttrRenderFragment buttonAttrs = new AttrRenderFragment(new StartIconButtonRenderer(this.autoSelect, this.hook, setToolType, isDisabled, buttonVariant, buttonColor, buttonSize).Invoke);
                ListCollector<NodeRenderFragment> buttonContent = default(ListCollector<NodeRenderFragment>);
                // The placeholder gets no clear icon, so clearing is offered only when a class is
                // actually shown.
                if (selectedClass == null)
                {
                    // The placeholder is translated on each rebuild and held as object for
                    // AddContent.
                    object placeholder = this.i18n.tran("WT.PartSearchClass.cmtName", Array.Empty<object>());
                    buttonContent.Add(new NodeRenderFragment(new ObjectContentRenderer(placeholder).Invoke));
                }
                else
                {
                    // Only Name is displayed; the stored value stays the class's Number.
                    object className = selectedClass.Value.Name;
                    buttonContent.Add(new NodeRenderFragment(new ClassNameContentRenderer(className).Invoke));
                    buttonContent.Add(new NodeRenderFragment(new InfoIconRenderer(setToolType).Invoke));
                }
                IEnumerable<NodeRenderFragment> contentNodes = buttonContent.Close();
                NodeRenderFragment content = new NodeRenderFragment(new NodesHolder(contentNodes).Invoke);
                nodes[1] = new NodeRenderFragment(new ButtonRenderer(buttonAttrs, content).Invoke);
                // Constant, since the surrounding bind yields a new value whenever the id or the
                // class list changes.
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new ClassOptionsHolder(nodes).Invoke));
            }
        }

        /// <summary>
        /// Middle bind step: receives (class groups, isLoading), flattens the groups, and binds the
        /// button to the caller's toolType.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ToolTypeOptionsBinder : FSharpFunc<Tuple<FSharpList<ClassGroups1Cuo>, bool>, IAdaptiveValue<NodeRenderFragment>>
        {
            public IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> toolType;

            public FSharpOption<bool> autoSelect;

            public FSharpOption<bool> disabled;

            public FSharpOption<Variant> variant;

            public FSharpOption<Color> color;

            public FSharpOption<Size> size;

            public IComponentHook hook;

            public I18n i18n;

            [DebuggerNonUserCode]
            internal ToolTypeOptionsBinder(IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> toolType, FSharpOption<bool> autoSelect, FSharpOption<bool> disabled, FSharpOption<Variant> variant, FSharpOption<Color> color, FSharpOption<Size> size, IComponentHook hook, I18n i18n)
            {
                this.toolType = toolType;
                this.autoSelect = autoSelect;
                this.disabled = disabled;
                this.variant = variant;
                this.color = color;
                this.size = size;
                this.hook = hook;
                this.i18n = i18n;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpList<ClassGroups1Cuo>, bool> classesState)
            {
                bool isLoading = classesState.Item2;
                FSharpList<ClassGroups1Cuo> classes1 = classesState.Item1;
                // Each top-level group maps to a lazy sequence of its classes; ToList below forces
                // them once per loading-state change.
                IEnumerable<IEnumerable<ClassGroups3Cuo>> nested = SeqModule.Map<ClassGroups1Cuo, IEnumerable<ClassGroups3Cuo>>(ClassGroup1ToClasses.ClassesFlattener, classes1);
                // All third-level classes across every group are flattened into one list, in group
                // order, for the id lookup; an empty list leaves every id unmatched.
                FSharpList<ClassGroups3Cuo> classes3 = SeqModule.ToList<ClassGroups3Cuo>(SeqModule.Concat<IEnumerable<ClassGroups3Cuo>, ClassGroups3Cuo>(nested));
                // For groups A holding one second-level group with classes x and y, and B holding
                // one with z, classes3 is [x; y; z], the list searched for the stored id.
                ClassOptionsBuilder builder = new ClassOptionsBuilder(this.autoSelect, this.disabled, this.variant, this.color, this.size, this.hook, this.i18n, isLoading, classes3);
                // Binding to toolType re-renders the button when the selected id or its setter
                // changes, without reflattening the class list.
                return AValModule.bind<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>, NodeRenderFragment>(builder, this.toolType);
            }
        }

        /// <summary>
        /// Maps the class-groups loading state to a pair, using defaultValue when the state carries
        /// no data.
        /// </summary>
        [global::System.Serializable]
        internal sealed class LoadingStateUnwrapper : FSharpFunc<LoadingState<FSharpList<ClassGroups1Cuo>>, Tuple<FSharpList<ClassGroups1Cuo>, bool>>
        {
            /// <summary>
            /// The list used for states that carry no data; I18nBinder passes an empty list.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<ClassGroups1Cuo> defaultValue;

            [DebuggerNonUserCode]
            internal LoadingStateUnwrapper(FSharpList<ClassGroups1Cuo> defaultValue)
            {
                this.defaultValue = defaultValue;
            }

            /// <summary>
            /// Turns a loading state into a (class groups, isLoading) pair so the view can render
            /// both the list and the spinner from one adaptive value.
            /// </summary>
            public override Tuple<FSharpList<ClassGroups1Cuo>, bool> Invoke(LoadingState<FSharpList<ClassGroups1Cuo>> x)
            {
                switch (x)
                {
                    // Loaded data clears the loading flag, so the spinner disappears once the
                    // class list arrives.
                    case LoadingState<FSharpList<ClassGroups1Cuo>>.Loaded loaded:
                        // The loaded list is passed on as is, so its order is the order shown and
                        // searched.
                        return new Tuple<FSharpList<ClassGroups1Cuo>, bool>(loaded.Item, false);
                    // While reloading, the previous list stays visible and the loading flag is
                    // set, so the old choice keeps its label during a refresh.
                    case LoadingState<FSharpList<ClassGroups1Cuo>>.Reloading reloading:
                        return new Tuple<FSharpList<ClassGroups1Cuo>, bool>(reloading.Item, true);
                    default:
                        // Any other state maps to the empty default list; the flag is true only
                        // when Tag is 1, so a first load with nothing cached shows the spinner
                        // over an empty list, while other states show neither.
                        return new Tuple<FSharpList<ClassGroups1Cuo>, bool>(this.defaultValue, x.Tag == 1);
                }
            }
        }

        /// <summary>
        /// Outer bind step over I18n: it builds the next binder with the current language and maps
        /// the class-groups loading state.
        /// </summary>
        [global::System.Serializable]
        internal sealed class I18nBinder : FSharpFunc<I18n, IAdaptiveValue<NodeRenderFragment>>
        {
            public IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> toolType;

            public FSharpOption<bool> autoSelect;

            public FSharpOption<bool> disabled;

            public FSharpOption<Variant> variant;

            public FSharpOption<Color> color;

            public FSharpOption<Size> size;

            public IComponentHook hook;

            [DebuggerNonUserCode]
            internal I18nBinder(IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> toolType, FSharpOption<bool> autoSelect, FSharpOption<bool> disabled, FSharpOption<Variant> variant, FSharpOption<Color> color, FSharpOption<Size> size, IComponentHook hook)
            {
                this.toolType = toolType;
                this.autoSelect = autoSelect;
                this.disabled = disabled;
                this.variant = variant;
                this.color = color;
                this.size = size;
                this.hook = hook;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(I18n i18n)
            {
                // The binder captures this I18n, so a language change builds a new binder and new
                // translated labels.
                ToolTypeOptionsBinder binder = new ToolTypeOptionsBinder(this.toolType, this.autoSelect, this.disabled, this.variant, this.color, this.size, this.hook, i18n);
                // Calling the hook here gives the loading state of the class groups; the dialog
                // also calls it after its first render to start loading.
                ChangeableValue<LoadingState<FSharpList<ClassGroups1Cuo>>> classes = LanriNor.Client.Components.Hooks_AppBasic.ToolTypesHook(this.hook, null);
                // Empty list for states without data, so the lookup finds nothing and the
                // placeholder shows.
                FSharpList<ClassGroups1Cuo> defaultValue = FSharpList<ClassGroups1Cuo>.Empty;
                IAdaptiveValue<Tuple<FSharpList<ClassGroups1Cuo>, bool>> classesState = AValModule.map<LoadingState<FSharpList<ClassGroups1Cuo>>, Tuple<FSharpList<ClassGroups1Cuo>, bool>>(new LoadingStateUnwrapper(defaultValue), classes);
                // The view is rebuilt when the loading state changes, and with it the flattened
                // class list.
                return AValModule.bind<Tuple<FSharpList<ClassGroups1Cuo>, bool>, NodeRenderFragment>(binder, classesState);
            }
        }

        /// <summary>
        /// RenderFn of the selector's DIComponent; it receives the hook and share store and returns
        /// the full adaptive view.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ShareStoreBinder : FSharpFunc<Tuple<IComponentHook, IShareStore>, Task<NodeRenderFragment>>
        {
            public IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> toolType;

            public FSharpOption<bool> autoSelect;

            public FSharpOption<bool> disabled;

            public FSharpOption<Variant> variant;

            public FSharpOption<Color> color;

            public FSharpOption<Size> size;

            [DebuggerNonUserCode]
            internal ShareStoreBinder(IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> toolType, FSharpOption<bool> autoSelect, FSharpOption<bool> disabled, FSharpOption<Variant> variant, FSharpOption<Color> color, FSharpOption<Size> size)
            {
                this.toolType = toolType;
                this.autoSelect = autoSelect;
                this.disabled = disabled;
                this.variant = variant;
                this.color = color;
                this.size = size;
            }

            public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore> x)
            {
                IComponentHook hook = x.Item1;
                IShareStore shareStore = x.Item2;
                // The I18n adaptive value from the share store drives the outermost bind.
                IAdaptiveValue<I18n> i18n = LanriNor.Client.Share.ShareStore.GetI18n(shareStore);
                I18nBinder binder = new I18nBinder(this.toolType, this.autoSelect, this.disabled, this.variant, this.color, this.size, hook);
                // Rebinding on I18n means a language change rebuilds the whole view, so every
                // translated label updates.
                IAdaptiveValue<NodeRenderFragment> view = AValModule.bind<I18n, NodeRenderFragment>(binder, i18n);
                // adapt turns the bound view into a node that re-renders when any layer changes;
                // the Task is already completed.
                return Task.FromResult<NodeRenderFragment>(DslAdaptive.adapt.Run(view));
            }
        }

        /// <summary>
        /// Entry renderer for the selector: opens a DIComponent over (hook, share store) with
        /// ShareStoreBinder as its RenderFn.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ToolTypeComponent
        {
            /// <summary>
            /// The caller's adaptive (stored id, setter) pair; a change re-runs only the innermost
            /// bind, not the loading or I18n layers.
            /// </summary>
            public IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> toolType;

            public FSharpOption<bool> autoSelect;

            public FSharpOption<bool> disabled;

            public FSharpOption<Variant> variant;

            public FSharpOption<Color> color;

            public FSharpOption<Size> size;

            public ToolTypeComponent(IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> toolType, FSharpOption<bool> autoSelect, FSharpOption<bool> disabled, FSharpOption<Variant> variant, FSharpOption<Color> color, FSharpOption<Size> size)
            {
                this.toolType = toolType;
                this.autoSelect = autoSelect;
                this.disabled = disabled;
                this.variant = variant;
                this.color = color;
                this.size = size;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore>>>(index);
                int keyIndex = index + 1;
                // A fresh Guid per render gives the DIComponent a new key each time, so Blazor
                // replaces the component instead of diffing it, and the share-store binding is
                // rebuilt on each parent render.
                AttrRenderFragment keyAttr = new AttrRenderFragment(new ComponentKeySetter("DIComponent-" + Guid.NewGuid().ToString()).Invoke);
                int renderFnIndex = keyAttr.Invoke(comp, builder, keyIndex);
                ShareStoreBinder renderFn = new ShareStoreBinder(this.toolType, this.autoSelect, this.disabled, this.variant, this.color, this.size);
                // The binder carries the caller's options unresolved; defaults are applied later
                // in ClassOptionsBuilder.
                builder.AddAttribute(renderFnIndex, "RenderFn", renderFn);
                int isStaticIndex = renderFnIndex + 1;
                builder.AddAttribute(isStaticIndex, "IsStatic", false);
                int next = isStaticIndex + 1;
                builder.CloseComponent();
                // Example with index 0: component 0, RenderFn 1, IsStatic 2, and 3 is returned;
                // the key takes no sequence number.
                return next;
            }
        }
    }
}
