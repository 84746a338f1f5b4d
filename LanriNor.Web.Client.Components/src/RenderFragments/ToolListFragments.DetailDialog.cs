/*
 * Builds the pieces of a MudBlazor detail dialog for a tool list as small objects that hold
 * captured values and expose an Invoke matching a Fun.Blazor fragment or Blazor delegate shape.
 * ShareStoreDialogComponent opens a DIComponent over IShareStore, whose RenderFn, a
 * ToolDialogFactory, reads the current I18n and packs it with the close, save and delete callbacks
 * into a ToolDialogState whose Invoke becomes the dialog fragment. Title and content pieces pass
 * their fragments to dialog parameters as RenderFragment values; each wrapper restarts sequence
 * numbering at 0 and hands on the captured component. Callback wrappers combine an optional save
 * or delete action with the close action into one unit function. The Invoke methods that take an
 * index return the sequence number the caller should use next, so they can be chained.
 */
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Sections;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using LanriNor.Client.Share;
using Task = System.Threading.Tasks.Task;
using Unit = Microsoft.FSharp.Core.Unit;

namespace RenderFragments
{
    internal static partial class ToolListFragments
    {
        /// <summary>
        /// Turns a NodeRenderFragment plus the component it should receive into the single-argument
        /// RenderFragment shape Blazor calls when it renders child content.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DefaultComponentFragmentRunner
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public DefaultComponentFragmentRunner(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // Numbering starts at 0 because a RenderFragment fills its own frame range with
                // its own sequence numbers. The returned next index is discarded since nothing
                // else is written after the fragment.
                var _unused = fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Sets the TitleContent parameter on whatever component the caller has just opened on the
        /// builder.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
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
                // The rendering component is wrapped in Some so the inner fragment receives it
                // when the dialog renders its title. This uses exactly one sequence slot: called
                // with index 4, the attribute goes at 4 and 5 is returned.
                builder.AddAttribute(index, "TitleContent", new RenderFragment(new DefaultComponentFragmentRunner(fragment, FSharpOption<IComponent>.Some(comp)).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Passes the call straight to render2, so the returned index, and how many slots are used,
        /// depend entirely on that fragment.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class AttrFragmentForwarder
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            public AttrFragmentForwarder(AttrRenderFragment render2)
            {
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, index);
            }
        }

        /// <summary>
        /// Writes a captured value as the content of the current element or component.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ContentRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public object Content;

            public ContentRenderer(object content)
            {
                this.Content = content;
            }

            internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
            {
                // Takes a single sequence slot whatever the value is, so index 7 yields 8.
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapts a mouse click into a call of the unit close function; the event arguments are not
        /// read.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class CloseClickHandler2
        {
            public FSharpFunc<Unit, Unit> onClose;

            public CloseClickHandler2(FSharpFunc<Unit, Unit> onClose)
            {
                this.onClose = onClose;
            }

            internal void Invoke(MouseEventArgs args)
            {
                // null is the value F# unit takes at run time, so this calls onClose with ().
                onClose.Invoke(null);
            }
        }

        /// <summary>
        /// Renders the dialog's title bar: a div with the dialog-title class that wraps the title
        /// fragment, and next to it an icon button that calls onClose.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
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

            /// <summary>
            /// Everything is placed inside a region, so the numbers below restart at 0 and the
            /// caller's sequence takes one slot. With sequence 5 and a title that uses 2 and 3: div
            /// 0, class 1, button 4, style 5, Icon 6, OnClick 7, and 6 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
            {
                builder.OpenRegion(sequence);
                builder.OpenElement(0, ((IElementBuilder)DslElements_generated.div).Name);
                builder.AddAttribute(1, "class", "dialog-title");
                // The title fragment starts at 2 and its return value becomes the button's
                // sequence, so the title may use any number of slots without colliding with the
                // button's numbers.
                int num1 = title.Invoke(comp, builder, 2);
                builder.CloseElement();
                builder.OpenComponent<MudIconButton>(num1);
                int index1 = num1 + 1;
                // Uses Fun.Blazor's shared StringBuilder pool instead of allocating a new builder
                // on each render.
                StringBuilder stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    // Produces "position: absolute; top: 0px; right: 0px; background-color:
                    // var(--mud-palette-background); ", which pins the button to the top right
                    // corner of its positioned container.
                    builder.AddAttribute(index1, "style", stringBuilder
                        .Append("position").Append(": ").Append("absolute").Append("; ")
                        .Append("top").Append(": ").Append(0).Append("px; ")
                        .Append("right").Append(": ").Append(0).Append("px; ")
                        .Append("background-color").Append(": ").Append("var(--mud-palette-background)").Append("; ")
                        .ToString());
                }
                finally
                {
                    // The builder goes back to the pool in finally, so the pool gets it back even
                    // if AddAttribute throws.
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
                }
                // MudBlazor's Icon parameter takes raw SVG markup, given here as literal path
                // elements.
                builder.AddAttribute(index1 + 1, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
                // comp is the callback receiver, so after a click Blazor runs the handler through
                // that component and re-renders it if it handles events.
                builder.AddAttribute<MouseEventArgs>(index1 + 2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new CloseClickHandler2(onClose).Invoke));
                builder.CloseComponent();
                builder.CloseRegion();
                // The region counts as one slot in the caller's numbering, whatever it contains.
                return sequence + 1;
            }
        }

        /// <summary>
        /// Works the same way as DefaultComponentFragmentRunner; TitleContentFragmentRenderer wraps
        /// its title fragment in this type.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DefaultComponentFragmentInvoker
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public DefaultComponentFragmentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                var _unused = fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Sets TitleContent from a fragment in one sequence slot, returning index + 1.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TitleContentFragmentRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            public TitleContentFragmentRenderer(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "TitleContent", new RenderFragment(new DefaultComponentFragmentInvoker(fragment, FSharpOption<IComponent>.Some(comp)).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Forwards to render2 unchanged; slot usage is whatever that fragment reports.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class AttrFragmentWrapper
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            public AttrFragmentWrapper(AttrRenderFragment render2)
            {
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, index);
            }
        }

        /// <summary>
        /// Unit function run after a save: it first calls the optional onSaved, then closes the
        /// dialog only when there is no tool-list number.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SaveThenCloseHandler : FSharpFunc<Unit, Unit>
        {
            public FSharpFunc<Unit, Unit> onClose;

            public FSharpOption<int> toolListNr;

            public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

            [DebuggerNonUserCode]
            internal SaveThenCloseHandler(FSharpFunc<Unit, Unit> onClose, FSharpOption<int> toolListNr, FSharpOption<FSharpFunc<Unit, Unit>> onSaved)
            {
                this.onClose = onClose;
                this.toolListNr = toolListNr;
                this.onSaved = onSaved;
            }

            public override Unit Invoke(Unit unit)
            {
                // An F# option's None is null at run time, so this null test means Some, and
                // .Value is then safe to read.
                if (onSaved != null)
                {
                    FSharpOption<FSharpFunc<Unit, Unit>> onSaved = this.onSaved;
                    onSaved.Value.Invoke(null);
                }
                // With toolListNr = None, onClose runs and its result is returned. With Some 7,
                // onSaved still runs but the dialog stays open.
                if (toolListNr == null)
                {
                    return onClose.Invoke(null);
                }
                // Returns unit, which is null at run time, without closing.
                return null;
            }
        }

        /// <summary>
        /// Unit function run after a delete: it calls the optional onDelete, then always calls
        /// onClose.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DeleteThenCloseHandler : FSharpFunc<Unit, Unit>
        {
            public FSharpFunc<Unit, Unit> onClose;

            public FSharpOption<FSharpFunc<Unit, Unit>> onDelete;

            [DebuggerNonUserCode]
            internal DeleteThenCloseHandler(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<Unit, Unit>> onDelete)
            {
                this.onClose = onClose;
                this.onDelete = onDelete;
            }

            public override Unit Invoke(Unit unit)
            {
                if (onDelete != null)
                {
                    FSharpOption<FSharpFunc<Unit, Unit>> onDelete = this.onDelete;
                    onDelete.Value.Invoke(null);
                }
                // Closing does not depend on onDelete, so the dialog closes even when no delete
                // action was supplied.
                return onClose.Invoke(null);
            }
        }

        /// <summary>
        /// Adapts the DialogContent fragment to a RenderFragment, with numbering starting at 0 and
        /// the captured component passed on.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DefaultComponentFragmentWrapper
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public DefaultComponentFragmentWrapper(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                var _unused = fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Writes the attributes from render first and then the DialogContent parameter in the slot
        /// that follows them.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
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
                // The returned index shows where render stopped. With index 3 and render using 3
                // and 4, DialogContent goes at 5 and 6 is returned.
                int num = render.Invoke(comp, builder, index);
                builder.AddAttribute(num, "DialogContent", new RenderFragment(new DefaultComponentFragmentWrapper(fragment, FSharpOption<IComponent>.Some(comp)).Invoke));
                return num + 1;
            }
        }

        /// <summary>
        /// Static because it holds no captured state. It renders a SectionOutlet, which shows the
        /// content that any SectionContent with the same section name supplies elsewhere in the
        /// render tree.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class DetailActionsSectionOutlet
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Uses two slots: with index 3, the component is at 3, SectionName is at 4, and 5
                // is returned.
                builder.OpenComponent<SectionOutlet>(index);
                int num1 = index + 1;
                // The outlet is matched by this exact string, so a SectionContent must give the
                // same name for its content to appear here.
                builder.AddAttribute(num1, "SectionName", "toolist-detail-actions");
                int next = num1 + 1;
                builder.CloseComponent();
                return next;
            }
        }

        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class FragmentListHolder
        {
            /// <summary>
            /// The constructor stores the given sequence itself without reading it, so it is
            /// enumerated only when a consumer reads this field.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerable<NodeRenderFragment> fragments;

            public FragmentListHolder(IEnumerable<NodeRenderFragment> fragments)
            {
                this.fragments = fragments;
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment to a RenderFragment, with numbering starting at 0 and the
        /// stored component, or null when it is None.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DefaultComponentFragmentHolder
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public DefaultComponentFragmentHolder(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                var _unused = fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class ToolDialogState
        {
            /// <summary>
            /// State for the dialog fragment that ToolDialogFactory builds. These callbacks are
            /// passed through unchanged from ShareStoreDialogComponent.
            /// </summary>
            public FSharpFunc<Unit, Unit> onClose;

            /// <summary>
            /// The same optional number that, in SaveThenCloseHandler, decides whether saving also
            /// closes.
            /// </summary>
            public FSharpOption<int> toolListNr;

            public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

            public FSharpOption<FSharpFunc<Unit, Unit>> onDelete;

            /// <summary>
            /// I18n value read from the share store when the factory ran; this object keeps that
            /// value and does not follow later changes.
            /// </summary>
            public I18n Localizer;

            public ToolDialogState(FSharpFunc<Unit, Unit> onClose, FSharpOption<int> toolListNr, FSharpOption<FSharpFunc<Unit, Unit>> onSaved, FSharpOption<FSharpFunc<Unit, Unit>> onDelete, I18n localizer)
            {
                this.onClose = onClose;
                this.toolListNr = toolListNr;
                this.onSaved = onSaved;
                this.onDelete = onDelete;
                this.Localizer = localizer;
            }
        }

        /// <summary>
        /// The RenderFn handed to DIComponent: given the resolved IShareStore, it returns the
        /// dialog fragment.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ToolDialogFactory : FSharpFunc<IShareStore, Task<NodeRenderFragment>>
        {
            public FSharpFunc<Unit, Unit> onClose;

            public FSharpOption<int> toolListNr;

            public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

            public FSharpOption<FSharpFunc<Unit, Unit>> onDelete;

            [DebuggerNonUserCode]
            internal ToolDialogFactory(FSharpFunc<Unit, Unit> onClose, FSharpOption<int> toolListNr, FSharpOption<FSharpFunc<Unit, Unit>> onSaved, FSharpOption<FSharpFunc<Unit, Unit>> onDelete)
            {
                this.onClose = onClose;
                this.toolListNr = toolListNr;
                this.onSaved = onSaved;
                this.onDelete = onDelete;
            }

            public override Task<NodeRenderFragment> Invoke(IShareStore store)
            {
                // .Value takes the I18n value the store holds when this call runs.
                I18n value = ShareStore.GetI18n(store).Value;
                // The result is wrapped in an already-completed Task because building it needs no
                // awaiting. The fragment is ToolDialogState.Invoke bound to the captured callbacks
                // and the localizer.
                return Task.FromResult(new NodeRenderFragment(new ToolDialogState(onClose, toolListNr, onSaved, onDelete, value).Invoke));
            }
        }

        /// <summary>
        /// Renders a DIComponent that resolves IShareStore and produces the detail dialog through
        /// ToolDialogFactory, passing along the four captured callbacks.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ShareStoreDialogComponent
        {
            public FSharpFunc<Unit, Unit> onClose;

            public FSharpOption<int> toolListNr;

            public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

            public FSharpOption<FSharpFunc<Unit, Unit>> onDelete;

            public ShareStoreDialogComponent(FSharpFunc<Unit, Unit> onClose, FSharpOption<int> toolListNr, FSharpOption<FSharpFunc<Unit, Unit>> onSaved, FSharpOption<FSharpFunc<Unit, Unit>> onDelete)
            {
                this.onClose = onClose;
                this.toolListNr = toolListNr;
                this.onSaved = onSaved;
                this.onDelete = onDelete;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The key, RenderFn and IsStatic values below become attributes of this
                // DIComponent.
                builder.OpenComponent<DIComponent<IShareStore>>(index);
                // A new GUID is generated on every Invoke call, so each call writes a different
                // key.
                string k = "DIComponent-" + Guid.NewGuid().ToString();
                // Key writing starts at index + 1 and may use any number of slots; the returned
                // number is where the next attributes go.
                int num = new AttrRenderFragment(new KeyAttributeWriter(k).Invoke).Invoke(comp, builder, index + 1);
                // If the key writer returns 12, RenderFn goes at 12, IsStatic at 13, and 14 is
                // returned after the component is closed.
                builder.AddAttribute(num, "RenderFn", new ToolDialogFactory(onClose, toolListNr, onSaved, onDelete));
                // IsStatic is set to false on DIComponent; its meaning is defined by Fun.Blazor's
                // DIComponent.
                builder.AddAttribute(num + 1, "IsStatic", false);
                int next = num + 2;
                builder.CloseComponent();
                return next;
            }
        }

        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class ComponentKeyHolder
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string Key;
        }
    }
}
