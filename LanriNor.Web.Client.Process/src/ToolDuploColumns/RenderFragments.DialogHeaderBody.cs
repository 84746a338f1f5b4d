/*
 * Builds the pieces of a MudBlazor dialog with Fun.Blazor render fragments: a title bar with a
 * close button, and a body that stacks a warning area, a toolbar, a divider, a transfer-target
 * section and a table in a flex column. Each class holds captured values in public fields and
 * exposes an Invoke that writes frames into a RenderTreeBuilder. Most Invoke methods take a
 * starting sequence number and return the next free one, so callers chain them by feeding one
 * return value into the next call. Two parts of the body are adaptive: they are rebuilt when
 * jobWarningMessage, toolCartId or transferTargetLoc change. Child content handed to MudBlazor
 * components goes through small RenderFragment adapters that restart numbering at 0.
 */
#pragma warning disable FS1182
namespace ToolDuploColumns
{
    internal static partial class RenderFragments
    {
        /// <summary>
        /// Turns a click on the dialog's close button into a call of the captured onClose function;
        /// the mouse event details are not used.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [Microsoft.FSharp.Core.CompilationMapping(
            Microsoft.FSharp.Core.SourceConstructFlags.Closure
        )]
        internal sealed class CloseClickHandler3
        {
            /// <summary>
            /// Function run when the close button is clicked; it takes and returns unit, so it
            /// exists only for its side effect.
            /// </summary>
            public Microsoft.FSharp.Core.FSharpFunc<
                Microsoft.FSharp.Core.Unit,
                Microsoft.FSharp.Core.Unit
            > onClose;

            public CloseClickHandler3(
                Microsoft.FSharp.Core.FSharpFunc<
                    Microsoft.FSharp.Core.Unit,
                    Microsoft.FSharp.Core.Unit
                > onClose
            )
            {
                this.onClose = onClose;
            }

            internal void Invoke(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
            {
                // Passes null because F# represents the unit value as null at runtime.
                onClose.Invoke(null);
            }
        }

        /// <summary>
        /// Renders the dialog header: a div with class dialog-title around the title fragment,
        /// followed by a MudIconButton pinned to the top-right corner that calls onClose.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [Microsoft.FSharp.Core.CompilationMapping(
            Microsoft.FSharp.Core.SourceConstructFlags.Closure
        )]
        internal sealed class DialogHeaderRenderer
        {
            /// <summary>
            /// Called by the close button through a CloseClickHandler3 created on each render.
            /// </summary>
            public Microsoft.FSharp.Core.FSharpFunc<
                Microsoft.FSharp.Core.Unit,
                Microsoft.FSharp.Core.Unit
            > onClose;

            /// <summary>
            /// Fragment rendered inside the dialog-title div; it may emit any number of frames.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(
                System.Diagnostics.DebuggerBrowsableState.Never
            )]
            public Fun.Blazor.NodeRenderFragment title;

            public DialogHeaderRenderer(
                Microsoft.FSharp.Core.FSharpFunc<
                    Microsoft.FSharp.Core.Unit,
                    Microsoft.FSharp.Core.Unit
                > onClose,
                Fun.Blazor.NodeRenderFragment title
            )
            {
                this.onClose = onClose;
                this.title = title;
            }

            /// <summary>
            /// Uses one sequence slot of the caller and returns sequence + 1, whatever the title
            /// emits. For example, with sequence 5 the region takes 5 and the method returns 6.
            /// </summary>
            internal int Invoke(
                Microsoft.AspNetCore.Components.IComponent comp,
                Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder,
                int sequence
            )
            {
                // The region gives everything inside it its own sequence numbers starting at 0, so
                // the variable-length title cannot collide with the caller's numbering.
                builder.OpenRegion(sequence);
                builder.OpenElement(
                    0,
                    ((global::Fun.Blazor.IElementBuilder)Fun.Blazor.DslElements_generated.div).Name
                );
                builder.AddAttribute(1, "class", "dialog-title");
                // The title starts at 2, after the div (0) and its class (1); its return value
                // tells where the button's frames may start.
                int next = title.Invoke(comp, builder, 2);
                builder.CloseElement();
                // The button and its three attributes take next through next + 3. If the title
                // returns 3, the button is at 3, style at 4, Icon at 5 and OnClick at 6.
                builder.OpenComponent<global::MudBlazor.MudIconButton>(next);
                // The pooled StringBuilder is returned in the finally block even if AddAttribute
                // throws. ToString is called before that, so the style string does not depend on
                // later reuse of the builder.
                var styleBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    // Absolute position at top 0 and right 0 places the button in the corner of
                    // the nearest positioned ancestor. The background colour keeps the title from
                    // showing through behind it.
                    builder.AddAttribute(
                        next + 1,
                        "style",
                        styleBuilder.Append("position").Append(": ").Append("absolute").Append("; ")
                            .Append("top").Append(": ").Append(0).Append("px; ")
                            .Append("right").Append(": ").Append(0).Append("px; ")
                            .Append("background-color").Append(": ").Append("var(--mud-palette-background)").Append("; ")
                            .ToString()
                    );
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(styleBuilder);
                }
                // The Icon parameter receives raw SVG path markup, not an icon name.
                builder.AddAttribute(
                    next + 2,
                    "Icon",
                    "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>"
                );
                // Making comp the receiver of the EventCallback lets Blazor re-render that
                // component after the click is handled.
                builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(
                    next + 3,
                    "OnClick",
                    Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(
                        comp,
                        new global::System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(
                            new CloseClickHandler3(onClose).Invoke
                        )
                    )
                );
                builder.CloseComponent();
                // Closing the region in the same order as it was opened keeps the builder's open
                // frames balanced.
                builder.CloseRegion();
                return sequence + 1;
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment to Blazor's RenderFragment delegate so it can be passed as a
        /// component parameter.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [Microsoft.FSharp.Core.CompilationMapping(
            Microsoft.FSharp.Core.SourceConstructFlags.Closure
        )]
        internal sealed class OptionalComponentFragment
        {
            [System.Diagnostics.DebuggerBrowsable(
                System.Diagnostics.DebuggerBrowsableState.Never
            )]
            public Fun.Blazor.NodeRenderFragment fragment;

            /// <summary>
            /// Owning component as an F# option; None becomes a null component when the fragment is
            /// invoked.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(
                System.Diagnostics.DebuggerBrowsableState.Never
            )]
            public Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

            public OptionalComponentFragment(
                Fun.Blazor.NodeRenderFragment fragment,
                Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp
            )
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            /// <summary>
            /// Starts at sequence 0 because a RenderFragment delegate writes into its own frame
            /// list, separate from the caller's numbering. The returned next sequence is discarded.
            /// </summary>
            internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                // DefaultArg picks the component inside Some, or null for None.
                fragment.Invoke(
                    Microsoft.FSharp.Core.Operators.DefaultArg(
                        comp,
                        (Microsoft.AspNetCore.Components.IComponent)null
                    ),
                    tb,
                    0
                );
            }
        }

        /// <summary>
        /// Writes fragment as the TitleContent parameter of the component currently open in the
        /// builder, such as a MudBlazor dialog.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [Microsoft.FSharp.Core.CompilationMapping(
            Microsoft.FSharp.Core.SourceConstructFlags.Closure
        )]
        internal sealed class HeaderFragmentWrapper
        {
            [System.Diagnostics.DebuggerBrowsable(
                System.Diagnostics.DebuggerBrowsableState.Never
            )]
            public Fun.Blazor.NodeRenderFragment fragment;

            public HeaderFragmentWrapper(Fun.Blazor.NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            /// <summary>
            /// Adds one attribute frame at index and returns index + 1. It must run while a
            /// component frame is open and before any child frames.
            /// </summary>
            internal int Invoke(
                Microsoft.AspNetCore.Components.IComponent comp,
                Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder,
                int index
            )
            {
                // Wraps comp in Some, so OptionalComponentFragment passes this same component
                // (null if comp is null) to the title fragment.
                var owner = Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(
                    comp
                );
                builder.AddAttribute(
                    index,
                    "TitleContent",
                    new Microsoft.AspNetCore.Components.RenderFragment(
                        new OptionalComponentFragment(fragment, owner).Invoke
                    )
                );
                return index + 1;
            }
        }

        /// <summary>
        /// Forwards an AttrRenderFragment through the common three-argument Invoke shape, leaving
        /// the numbering to render2.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [Microsoft.FSharp.Core.CompilationMapping(
            Microsoft.FSharp.Core.SourceConstructFlags.Closure
        )]
        internal sealed class AttributeFragmentWrapper
        {
            [System.Diagnostics.DebuggerBrowsable(
                System.Diagnostics.DebuggerBrowsableState.Never
            )]
            public Fun.Blazor.AttrRenderFragment render2;

            public AttributeFragmentWrapper(Fun.Blazor.AttrRenderFragment render2)
            {
                this.render2 = render2;
            }

            internal int Invoke(
                Microsoft.AspNetCore.Components.IComponent comp,
                Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder,
                int index
            )
            {
                // Returns whatever render2 returns, so the sequences it uses count toward the
                // caller's next index.
                return render2.Invoke(comp, builder, index);
            }
        }

        /// <summary>
        /// Attribute fragment that sets Severity to Error on the component currently open in the
        /// builder.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [Microsoft.FSharp.Core.CompilationMapping(
            Microsoft.FSharp.Core.SourceConstructFlags.Closure
        )]
        internal static class ErrorSeverityRenderer
        {
            internal static int Invoke(
                Microsoft.AspNetCore.Components.IComponent comp,
                Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder,
                int index
            )
            {
                // Uses one sequence number; the open frame must be a component with a Severity
                // parameter, such as MudAlert.
                builder.AddAttribute(index, "Severity", global::MudBlazor.Severity.Error);
                return index + 1;
            }
        }

        /// <summary>
        /// Renders msg as a single text frame.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [Microsoft.FSharp.Core.CompilationMapping(
            Microsoft.FSharp.Core.SourceConstructFlags.Closure
        )]
        internal sealed class MessageContentRenderer
        {
            public string msg;

            public MessageContentRenderer(string msg)
            {
                this.msg = msg;
            }

            /// <summary>
            /// Takes one sequence number and returns index + 1. A null msg goes straight to
            /// AddContent.
            /// </summary>
            internal int Invoke(
                Microsoft.AspNetCore.Components.IComponent component,
                Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder,
                int index
            )
            {
                builder.AddContent(index, msg);
                return index + 1;
            }
        }

        /// <summary>
        /// RenderFragment adapter that renders childContent for a non-optional component, starting
        /// at sequence 0.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [Microsoft.FSharp.Core.CompilationMapping(
            Microsoft.FSharp.Core.SourceConstructFlags.Closure
        )]
        internal sealed class ComponentFragmentWrapper
        {
            [System.Diagnostics.DebuggerBrowsable(
                System.Diagnostics.DebuggerBrowsableState.Never
            )]
            public Fun.Blazor.NodeRenderFragment childContent;

            [System.Diagnostics.DebuggerBrowsable(
                System.Diagnostics.DebuggerBrowsableState.Never
            )]
            public Microsoft.AspNetCore.Components.IComponent comp;

            public ComponentFragmentWrapper(
                Fun.Blazor.NodeRenderFragment childContent,
                Microsoft.AspNetCore.Components.IComponent comp
            )
            {
                this.childContent = childContent;
                this.comp = comp;
            }

            internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                // The returned sequence is ignored because the delegate has its own frame list.
                childContent.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Renders a MudAlert: attributes first, then childContent as its ChildContent parameter.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [Microsoft.FSharp.Core.CompilationMapping(
            Microsoft.FSharp.Core.SourceConstructFlags.Closure
        )]
        internal sealed class AlertChildContentRenderer
        {
            [System.Diagnostics.DebuggerBrowsable(
                System.Diagnostics.DebuggerBrowsableState.Never
            )]
            public Fun.Blazor.AttrRenderFragment attributes;

            [System.Diagnostics.DebuggerBrowsable(
                System.Diagnostics.DebuggerBrowsableState.Never
            )]
            public Fun.Blazor.NodeRenderFragment childContent;

            public AlertChildContentRenderer(
                Fun.Blazor.AttrRenderFragment attributes,
                Fun.Blazor.NodeRenderFragment childContent
            )
            {
                this.attributes = attributes;
                this.childContent = childContent;
            }

            /// <summary>
            /// The alert frame is at index, attributes start at index + 1, and ChildContent takes
            /// the number the attributes return. With index 10 and one Severity attribute, Severity
            /// is at 11, ChildContent at 12, and 13 is returned.
            /// </summary>
            internal int Invoke(
                Microsoft.AspNetCore.Components.IComponent comp,
                Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder,
                int index
            )
            {
                // Attribute frames must follow the component frame directly, so attributes are
                // invoked before anything else.
                builder.OpenComponent<global::MudBlazor.MudAlert>(index);
                int next = attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(
                    next,
                    "ChildContent",
                    new Microsoft.AspNetCore.Components.RenderFragment(
                        new ComponentFragmentWrapper(childContent, comp).Invoke
                    )
                );
                // Every frame added between OpenComponent and here belongs to the alert.
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Fragment that adds nothing and hands back index unchanged, so a caller can chain it
        /// without using a sequence number.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [Microsoft.FSharp.Core.CompilationMapping(
            Microsoft.FSharp.Core.SourceConstructFlags.Closure
        )]
        internal static class EmptyFragmentRenderer
        {
            internal static int Invoke(
                Microsoft.AspNetCore.Components.IComponent comp,
                Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder,
                int index
            )
            {
                return index;
            }
        }

        [Serializable]
        internal sealed partial class JobWarningMessageMapper
            : Microsoft.FSharp.Core.FSharpFunc<
                Microsoft.FSharp.Core.FSharpOption<string>,
                global::FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>
            >
        {
            /// <summary>
            /// Takes no captured values, so one shared Instance is enough.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal JobWarningMessageMapper() { }

            /// <summary>
            /// Shared instance used as the mapping function when DialogBodyRenderer binds
            /// jobWarningMessage.
            /// </summary>
            internal static readonly JobWarningMessageMapper Instance = new JobWarningMessageMapper();
        }

        /// <summary>
        /// Fragment with no output; like EmptyFragmentRenderer it returns index as given.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [Microsoft.FSharp.Core.CompilationMapping(
            Microsoft.FSharp.Core.SourceConstructFlags.Closure
        )]
        internal static class NullFragmentRenderer
        {
            internal static int Invoke(
                Microsoft.AspNetCore.Components.IComponent comp,
                Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder,
                int index
            )
            {
                return index;
            }
        }

        /// <summary>
        /// Sets Severity to Error on the open component, using one sequence number, in the same way
        /// as ErrorSeverityRenderer.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [Microsoft.FSharp.Core.CompilationMapping(
            Microsoft.FSharp.Core.SourceConstructFlags.Closure
        )]
        internal static class ErrorSeverityBadgeRenderer
        {
            internal static int Invoke(
                Microsoft.AspNetCore.Components.IComponent comp,
                Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder,
                int index
            )
            {
                builder.AddAttribute(index, "Severity", global::MudBlazor.Severity.Error);
                return index + 1;
            }
        }

        /// <summary>
        /// Renders the captured text x as one text frame and returns index + 1.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [Microsoft.FSharp.Core.CompilationMapping(
            Microsoft.FSharp.Core.SourceConstructFlags.Closure
        )]
        internal sealed class TextContentRenderer2
        {
            [System.Diagnostics.DebuggerBrowsable(
                System.Diagnostics.DebuggerBrowsableState.Never
            )]
            public string x;

            public TextContentRenderer2(string x)
            {
                this.x = x;
            }

            internal int Invoke(
                Microsoft.AspNetCore.Components.IComponent component,
                Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder,
                int index
            )
            {
                builder.AddContent(index, x);
                return index + 1;
            }
        }

        /// <summary>
        /// RenderFragment adapter that invokes childContent for a fixed component, starting
        /// numbering at 0 and ignoring the result.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [Microsoft.FSharp.Core.CompilationMapping(
            Microsoft.FSharp.Core.SourceConstructFlags.Closure
        )]
        internal sealed class ComponentFragmentInvoker2
        {
            [System.Diagnostics.DebuggerBrowsable(
                System.Diagnostics.DebuggerBrowsableState.Never
            )]
            public Fun.Blazor.NodeRenderFragment childContent;

            [System.Diagnostics.DebuggerBrowsable(
                System.Diagnostics.DebuggerBrowsableState.Never
            )]
            public Microsoft.AspNetCore.Components.IComponent comp;

            public ComponentFragmentInvoker2(
                Fun.Blazor.NodeRenderFragment childContent,
                Microsoft.AspNetCore.Components.IComponent comp
            )
            {
                this.childContent = childContent;
                this.comp = comp;
            }

            internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                childContent.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Opens a MudAlert, applies attributes, passes childContent as its ChildContent and closes
        /// it, in the same way as AlertChildContentRenderer.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [Microsoft.FSharp.Core.CompilationMapping(
            Microsoft.FSharp.Core.SourceConstructFlags.Closure
        )]
        internal sealed class AlertWithChildRenderer
        {
            [System.Diagnostics.DebuggerBrowsable(
                System.Diagnostics.DebuggerBrowsableState.Never
            )]
            public Fun.Blazor.AttrRenderFragment attributes;

            [System.Diagnostics.DebuggerBrowsable(
                System.Diagnostics.DebuggerBrowsableState.Never
            )]
            public Fun.Blazor.NodeRenderFragment childContent;

            public AlertWithChildRenderer(
                Fun.Blazor.AttrRenderFragment attributes,
                Fun.Blazor.NodeRenderFragment childContent
            )
            {
                this.attributes = attributes;
                this.childContent = childContent;
            }

            /// <summary>
            /// Returns one past the ChildContent attribute, so the caller's next frame follows the
            /// closed alert.
            /// </summary>
            internal int Invoke(
                Microsoft.AspNetCore.Components.IComponent comp,
                Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder,
                int index
            )
            {
                builder.OpenComponent<global::MudBlazor.MudAlert>(index);
                int next = attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(
                    next,
                    "ChildContent",
                    new Microsoft.AspNetCore.Components.RenderFragment(
                        new ComponentFragmentInvoker2(childContent, comp).Invoke
                    )
                );
                builder.CloseComponent();
                return next + 1;
            }
        }

        [Serializable]
        internal sealed partial class ToolCartBindingFunction
            : Microsoft.FSharp.Core.FSharpFunc<
                Microsoft.FSharp.Core.FSharpOption<int>,
                global::FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>
            >
        {
            /// <summary>
            /// Localisation source kept for this binding function.
            /// </summary>
            public Fun.Blazor.I18n.I18n i18n;

            /// <summary>
            /// Tool cart id as it was when TransferTargetBindingFunction.Invoke created this
            /// object; it does not change afterwards.
            /// </summary>
            public Microsoft.FSharp.Core.FSharpOption<int> toolCartId;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ToolCartBindingFunction(
                Fun.Blazor.I18n.I18n i18n,
                Microsoft.FSharp.Core.FSharpOption<int> toolCartId
            )
            {
                this.i18n = i18n;
                this.toolCartId = toolCartId;
            }
        }

        /// <summary>
        /// Mapping for the outer adaptive bind over toolCartId: each new cart id produces an inner
        /// bind over transferTargetLoc.
        /// </summary>
        [Serializable]
        internal sealed class TransferTargetBindingFunction
            : Microsoft.FSharp.Core.FSharpFunc<
                Microsoft.FSharp.Core.FSharpOption<int>,
                global::FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>
            >
        {
            public Fun.Blazor.I18n.I18n i18n;

            /// <summary>
            /// Mutable adaptive cell shared with DialogBodyRenderer; it is read through its
            /// IAdaptiveValue view only.
            /// </summary>
            public FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Core.FSharpOption<int>> transferTargetLoc;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal TransferTargetBindingFunction(
                Fun.Blazor.I18n.I18n i18n,
                FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Core.FSharpOption<int>> transferTargetLoc
            )
            {
                this.i18n = i18n;
                this.transferTargetLoc = transferTargetLoc;
            }

            /// <summary>
            /// Nests two binds, so the result is recomputed when either toolCartId or
            /// transferTargetLoc changes. A new ToolCartBindingFunction is created per cart id so
            /// the inner function sees the id current at that time.
            /// </summary>
            public override FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(
                Microsoft.FSharp.Core.FSharpOption<int> toolCartId
            ) =>
                FSharp.Data.Adaptive.AValModule.bind<
                    Microsoft.FSharp.Core.FSharpOption<int>,
                    Fun.Blazor.NodeRenderFragment
                >(
                    new ToolCartBindingFunction(i18n, toolCartId),
                    (FSharp.Data.Adaptive.IAdaptiveValue<
                        Microsoft.FSharp.Core.FSharpOption<int>
                    >)transferTargetLoc
                );
        }

        /// <summary>
        /// Renders the dialog body as a full-height flex column whose children are laid out in a
        /// fixed order and whose sequence numbers are chained.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [Microsoft.FSharp.Core.CompilationMapping(
            Microsoft.FSharp.Core.SourceConstructFlags.Closure
        )]
        internal sealed class DialogBodyRenderer
        {
            public Fun.Blazor.I18n.I18n i18n;

            /// <summary>
            /// Optional warning text; the section built from it is rebuilt when this cell changes.
            /// </summary>
            public FSharp.Data.Adaptive.ChangeableValue<
                Microsoft.FSharp.Core.FSharpOption<string>
            > jobWarningMessage;

            /// <summary>
            /// Tool cart id that drives the outer bind of the transfer-target section.
            /// </summary>
            public FSharp.Data.Adaptive.IAdaptiveValue<
                Microsoft.FSharp.Core.FSharpOption<int>
            > toolCartId;

            /// <summary>
            /// Cell read by the inner bind inside TransferTargetBindingFunction.
            /// </summary>
            public FSharp.Data.Adaptive.ChangeableValue<
                Microsoft.FSharp.Core.FSharpOption<int>
            > transferTargetLoc;

            public Fun.Blazor.NodeRenderFragment toolbar;

            public Fun.Blazor.NodeRenderFragment table;

            public DialogBodyRenderer(
                Fun.Blazor.I18n.I18n i18n,
                FSharp.Data.Adaptive.ChangeableValue<
                    Microsoft.FSharp.Core.FSharpOption<string>
                > jobWarningMessage,
                FSharp.Data.Adaptive.IAdaptiveValue<Microsoft.FSharp.Core.FSharpOption<int>> toolCartId,
                FSharp.Data.Adaptive.ChangeableValue<
                    Microsoft.FSharp.Core.FSharpOption<int>
                > transferTargetLoc,
                Fun.Blazor.NodeRenderFragment toolbar,
                Fun.Blazor.NodeRenderFragment table
            )
            {
                this.i18n = i18n;
                this.jobWarningMessage = jobWarningMessage;
                this.toolCartId = toolCartId;
                this.transferTargetLoc = transferTargetLoc;
                this.toolbar = toolbar;
                this.table = table;
            }

            /// <summary>
            /// Children run in this order: warning, toolbar, divider, transfer target, table. With
            /// index 0 the div is 0 and its style 1, and the warning starts at 2. If the warning
            /// returns 3 and the toolbar 4, the divider is at 4, its style at 5, and the transfer
            /// section starts at 6.
            /// </summary>
            internal int Invoke(
                Microsoft.AspNetCore.Components.IComponent comp,
                Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder,
                int index
            )
            {
                builder.OpenElement(
                    index,
                    ((global::Fun.Blazor.IElementBuilder)Fun.Blazor.DslElements_generated.div)
                        .Name
                );
                var styleBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    // Height is set twice; CSS applies the later value, calc(100vh - 200px).
                    // Hidden overflow keeps the column from scrolling as a whole.
                    builder.AddAttribute(
                        index + 1,
                        "style",
                        styleBuilder.Append("height").Append(": ").Append("100%").Append("; ")
                            .Append("display").Append(": ").Append("flex").Append("; ")
                            .Append("flex-direction").Append(": ").Append("column").Append("; ")
                            .Append("align-items").Append(": ").Append("stretch").Append("; ")
                            .Append("overflow").Append(": ").Append("hidden").Append("; ")
                            .Append("height").Append(": ").Append("calc(100vh - 200px)").Append("; ")
                            .Append("background-color").Append(": ").Append("var(--mud-palette-background-grey)").Append("; ")
                            .ToString()
                    );
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(styleBuilder);
                }
                // Binding the option through JobWarningMessageMapper and wrapping it with adapt
                // makes this part follow changes of jobWarningMessage.
                var warning = Fun.Blazor.DslAdaptive.adapt.Run(
                    FSharp.Data.Adaptive.AValModule.bind<
                        Microsoft.FSharp.Core.FSharpOption<string>,
                        Fun.Blazor.NodeRenderFragment
                    >(
                        JobWarningMessageMapper.Instance,
                        (FSharp.Data.Adaptive.IAdaptiveValue<
                            Microsoft.FSharp.Core.FSharpOption<string>
                        >)jobWarningMessage
                    )
                );
                // The warning gets index + 2 because index and index + 1 hold the div and its
                // style attribute.
                int next = warning.Invoke(comp, builder, index + 2);
                next = toolbar.Invoke(comp, builder, next);
                // The divider and its style use next and next + 1, which is why the transfer
                // section starts at next + 2.
                builder.OpenComponent<global::MudBlazor.MudDivider>(next);
                styleBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    // A flex-grow of 0 stops the divider from taking spare height in the column.
                    builder.AddAttribute(
                        next + 1,
                        "style",
                        styleBuilder.Append("flex-grow").Append(": ").Append(0).Append("; ").ToString()
                    );
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(styleBuilder);
                }
                builder.CloseComponent();
                // Cast-free because toolCartId is already an IAdaptiveValue. The nested bind makes
                // this part follow both toolCartId and transferTargetLoc.
                var transferTarget = Fun.Blazor.DslAdaptive.adapt.Run(
                    FSharp.Data.Adaptive.AValModule.bind<
                        Microsoft.FSharp.Core.FSharpOption<int>,
                        Fun.Blazor.NodeRenderFragment
                    >(new TransferTargetBindingFunction(i18n, transferTargetLoc), toolCartId)
                );
                next = transferTarget.Invoke(comp, builder, next + 2);
                // The table comes last, after the fixed-height parts above it.
                next = table.Invoke(comp, builder, next);
                builder.CloseElement();
                // Returns the table's next sequence; the CloseElement call itself uses no number.
                return next;
            }
        }

        /// <summary>
        /// RenderFragment adapter for an optional owner component, the same as
        /// OptionalComponentFragment: None becomes a null component and numbering starts at 0.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [Microsoft.FSharp.Core.CompilationMapping(
            Microsoft.FSharp.Core.SourceConstructFlags.Closure
        )]
        internal sealed class DialogContentRenderer
        {
            [System.Diagnostics.DebuggerBrowsable(
                System.Diagnostics.DebuggerBrowsableState.Never
            )]
            public Fun.Blazor.NodeRenderFragment fragment;

            [System.Diagnostics.DebuggerBrowsable(
                System.Diagnostics.DebuggerBrowsableState.Never
            )]
            public Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

            public DialogContentRenderer(
                Fun.Blazor.NodeRenderFragment fragment,
                Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp
            )
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            /// <summary>
            /// Discards the returned sequence because the delegate writes into its own frame list.
            /// </summary>
            internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                fragment.Invoke(
                    Microsoft.FSharp.Core.Operators.DefaultArg(
                        comp,
                        (Microsoft.AspNetCore.Components.IComponent)null
                    ),
                    tb,
                    0
                );
            }
        }

        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [Microsoft.FSharp.Core.CompilationMapping(
            Microsoft.FSharp.Core.SourceConstructFlags.Closure
        )]
        internal sealed partial class DialogRenderer
        {
            /// <summary>
            /// Close callback, of the same type DialogHeaderRenderer captures for its button.
            /// </summary>
            public Microsoft.FSharp.Core.FSharpFunc<
                Microsoft.FSharp.Core.Unit,
                Microsoft.FSharp.Core.Unit
            > onClose;

            /// <summary>
            /// Optional dialog title text.
            /// </summary>
            public Microsoft.FSharp.Core.FSharpOption<string> dialogTitle;

            public Fun.Blazor.I18n.I18n i18n;

            /// <summary>
            /// The same kind of adaptive cells and fragments as DialogBodyRenderer's fields, held
            /// here together with the header's callback and title.
            /// </summary>
            public FSharp.Data.Adaptive.ChangeableValue<
                Microsoft.FSharp.Core.FSharpOption<string>
            > jobWarningMessage;

            public FSharp.Data.Adaptive.IAdaptiveValue<
                Microsoft.FSharp.Core.FSharpOption<int>
            > toolCartId;

            public FSharp.Data.Adaptive.ChangeableValue<
                Microsoft.FSharp.Core.FSharpOption<int>
            > transferTargetLoc;

            public Fun.Blazor.NodeRenderFragment toolbar;

            public Fun.Blazor.NodeRenderFragment table;

            /// <summary>
            /// Only stores the arguments; nothing is validated or copied, so the adaptive cells
            /// stay shared with whoever created them.
            /// </summary>
            public DialogRenderer(
                Microsoft.FSharp.Core.FSharpFunc<
                    Microsoft.FSharp.Core.Unit,
                    Microsoft.FSharp.Core.Unit
                > onClose,
                Microsoft.FSharp.Core.FSharpOption<string> dialogTitle,
                Fun.Blazor.I18n.I18n i18n,
                FSharp.Data.Adaptive.ChangeableValue<
                    Microsoft.FSharp.Core.FSharpOption<string>
                > jobWarningMessage,
                FSharp.Data.Adaptive.IAdaptiveValue<Microsoft.FSharp.Core.FSharpOption<int>> toolCartId,
                FSharp.Data.Adaptive.ChangeableValue<
                    Microsoft.FSharp.Core.FSharpOption<int>
                > transferTargetLoc,
                Fun.Blazor.NodeRenderFragment toolbar,
                Fun.Blazor.NodeRenderFragment table
            )
            {
                this.onClose = onClose;
                this.dialogTitle = dialogTitle;
                this.i18n = i18n;
                this.jobWarningMessage = jobWarningMessage;
                this.toolCartId = toolCartId;
                this.transferTargetLoc = transferTargetLoc;
                this.toolbar = toolbar;
                this.table = table;
            }
        }
    }
}
#pragma warning restore FS1182
