/*
 * Provides F# computation-expression operations that attach handlers for a diff editor's events to
 * a Fun.Blazor attribute fragment, adding to the operations of the editor builder it inherits.
 * Every operation takes the fragment built so far and an F# function, hands both to a helper from
 * Builders, and returns a new AttrRenderFragment bound to that helper's Invoke method. Each result
 * therefore carries the previous fragment with it, and a chain of operations grows into one
 * fragment. Operations come in pairs under one name: one pair member takes a handler returning
 * Unit, the other a handler returning Task<Unit>.
 */
namespace BlazorMonaco.DslInternals;

using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Quotations;
using Microsoft.FSharp.Linq.RuntimeHelpers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Rendering;
using Fun.Blazor;
using MonacoEvents;
                            



                /// <summary>
                /// Builder for a diff editor component whose type argument must be an IComponent;
                /// because it derives from EditorBuilder of the same type argument, the inherited
                /// operations sit beside the ones declared here. Serializable opts the type into
                /// .NET serialization, and CompilationMapping with ObjectType makes F# treat it as
                /// an F# object type. The class declares no fields of its own. Each method only
                /// allocates one helper and one delegate, so calls do not depend on one another and
                /// can come in any order.
                /// </summary>
                [Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public class DiffEditorBuilder<FunBlazorGeneric> : BlazorMonaco.DslInternals.EditorBuilder<FunBlazorGeneric>
                        where FunBlazorGeneric : IComponent
{
    
            /// <summary>
            /// Two overloads share this operation name, and F# chooses between them by the
            /// handler's return type. For example, `fun () -&gt; ()` is Unit -&gt; Unit and binds
            /// here, while `fun () -&gt; task { return () }` returns Task&lt;Unit&gt; and binds to
            /// the next overload. The handler's input is Unit because this operation passes no
            /// event object to it.
            /// </summary>
            [CustomOperation("OnDidDisposeOriginal")]

            public AttrRenderFragment OnDidDisposeOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Unit, Unit> fn) {
                // The previous fragment, the name string and the handler all go to the helper.
                // This method calls none of them and only returns a delegate bound to the helper's
                // Invoke, so nothing reaches the component until the returned fragment is itself
                // invoked. In this file UnitEventAttribute is paired only with Unit -> Unit
                // handlers.
                return new AttrRenderFragment(new Builders.UnitEventAttribute(render, "OnDidDisposeOriginal", fn).Invoke);
            }
        
            /// <summary>
            /// Async twin of the overload above. The literal is the same, and only the helper
            /// changes, to UnitEventTaskAttribute, which takes a handler returning
            /// Task&lt;Unit&gt;. If the name is edited, both overloads need the same new literal,
            /// or the two forms of this operation will hand their helpers different names.
            /// </summary>
            [CustomOperation("OnDidDisposeOriginal")]
            
            public AttrRenderFragment OnDidDisposeOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Unit, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.UnitEventTaskAttribute(render, "OnDidDisposeOriginal", fn).Invoke);
            }
        
            /// <summary>
            /// Same shape as the dispose pair: a Unit-argument handler, UnitEventAttribute for the
            /// sync overload and UnitEventTaskAttribute for the async one, each given a literal
            /// equal to the operation name. A new argument-less event can copy this pair, changing
            /// the attribute, the method name and the literal together.
            /// </summary>
            [CustomOperation("OnDidInitOriginal")]

            public AttrRenderFragment OnDidInitOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Unit, Unit> fn) {
                return new AttrRenderFragment(new Builders.UnitEventAttribute(render, "OnDidInitOriginal", fn).Invoke);
            }
        
            [CustomOperation("OnDidInitOriginal")]
            
            public AttrRenderFragment OnDidInitOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Unit, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.UnitEventTaskAttribute(render, "OnDidInitOriginal", fn).Invoke);
            }
        
            /// <summary>
            /// First pair with a real event argument. The helper is the generic
            /// EventAttribute&lt;T&gt;, with T set to ModelContentChangedEvent, the same type the
            /// handler accepts. A rename touches three places in each overload: the CustomOperation
            /// name, the method name and the string literal.
            /// </summary>
            [CustomOperation("OnDidChangeModelContentOriginal")]

            public AttrRenderFragment OnDidChangeModelContentOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.ModelContentChangedEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.EventAttribute<BlazorMonaco.Editor.ModelContentChangedEvent>(render, "OnDidChangeModelContentOriginal", fn).Invoke);
            }
        
            /// <summary>
            /// The Task&lt;Unit&gt; overload swaps EventAttribute&lt;T&gt; for
            /// EventTaskAttribute&lt;T&gt; and keeps both T and the literal unchanged, so the sync
            /// and async forms stay aligned only when they are edited together.
            /// </summary>
            [CustomOperation("OnDidChangeModelContentOriginal")]
            
            public AttrRenderFragment OnDidChangeModelContentOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.ModelContentChangedEvent, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.EventTaskAttribute<BlazorMonaco.Editor.ModelContentChangedEvent>(render, "OnDidChangeModelContentOriginal", fn).Invoke);
            }
        
            /// <summary>
            /// Generic-helper pair over ModelLanguageChangedEvent. The event type is fully
            /// qualified with BlazorMonaco.Editor, as are most editor event types in this file, so
            /// the result does not depend on which of the imported namespaces also define a type
            /// with that name.
            /// </summary>
            [CustomOperation("OnDidChangeModelLanguageOriginal")]

            public AttrRenderFragment OnDidChangeModelLanguageOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.ModelLanguageChangedEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.EventAttribute<BlazorMonaco.Editor.ModelLanguageChangedEvent>(render, "OnDidChangeModelLanguageOriginal", fn).Invoke);
            }
        
            [CustomOperation("OnDidChangeModelLanguageOriginal")]
            
            public AttrRenderFragment OnDidChangeModelLanguageOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.ModelLanguageChangedEvent, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.EventTaskAttribute<BlazorMonaco.Editor.ModelLanguageChangedEvent>(render, "OnDidChangeModelLanguageOriginal", fn).Invoke);
            }
        
            /// <summary>
            /// Pair for ModelLanguageConfigurationChangedEvent that follows the same EventAttribute
            /// / EventTaskAttribute pattern. The long literal must be repeated exactly in both
            /// return statements, because string literals are not checked against the operation
            /// name by the compiler.
            /// </summary>
            [CustomOperation("OnDidChangeModelLanguageConfigurationOriginal")]

            public AttrRenderFragment OnDidChangeModelLanguageConfigurationOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.ModelLanguageConfigurationChangedEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.EventAttribute<BlazorMonaco.Editor.ModelLanguageConfigurationChangedEvent>(render, "OnDidChangeModelLanguageConfigurationOriginal", fn).Invoke);
            }
        
            [CustomOperation("OnDidChangeModelLanguageConfigurationOriginal")]
            
            public AttrRenderFragment OnDidChangeModelLanguageConfigurationOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.ModelLanguageConfigurationChangedEvent, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.EventTaskAttribute<BlazorMonaco.Editor.ModelLanguageConfigurationChangedEvent>(render, "OnDidChangeModelLanguageConfigurationOriginal", fn).Invoke);
            }
        
            /// <summary>
            /// Pair for ModelOptionsChangedEvent, built the same way as the content pair: a generic
            /// helper typed to the event, plus a literal that equals the CustomOperation name.
            /// </summary>
            [CustomOperation("OnDidChangeModelOptionsOriginal")]

            public AttrRenderFragment OnDidChangeModelOptionsOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.ModelOptionsChangedEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.EventAttribute<BlazorMonaco.Editor.ModelOptionsChangedEvent>(render, "OnDidChangeModelOptionsOriginal", fn).Invoke);
            }
        
            [CustomOperation("OnDidChangeModelOptionsOriginal")]
            
            public AttrRenderFragment OnDidChangeModelOptionsOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.ModelOptionsChangedEvent, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.EventTaskAttribute<BlazorMonaco.Editor.ModelOptionsChangedEvent>(render, "OnDidChangeModelOptionsOriginal", fn).Invoke);
            }
        
            /// <summary>
            /// Pair for ConfigurationChangedEvent. The type argument and the handler's input type
            /// are written out separately, so changing the event type means editing both the
            /// FSharpFunc parameter and the helper's type argument in each overload.
            /// </summary>
            [CustomOperation("OnDidChangeConfigurationOriginal")]

            public AttrRenderFragment OnDidChangeConfigurationOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.ConfigurationChangedEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.EventAttribute<BlazorMonaco.Editor.ConfigurationChangedEvent>(render, "OnDidChangeConfigurationOriginal", fn).Invoke);
            }
        
            [CustomOperation("OnDidChangeConfigurationOriginal")]
            
            public AttrRenderFragment OnDidChangeConfigurationOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.ConfigurationChangedEvent, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.EventTaskAttribute<BlazorMonaco.Editor.ConfigurationChangedEvent>(render, "OnDidChangeConfigurationOriginal", fn).Invoke);
            }
        
            /// <summary>
            /// Pair for CursorPositionChangedEvent that uses the generic helpers. The sibling
            /// selection pair below differs only in event type and literal.
            /// </summary>
            [CustomOperation("OnDidChangeCursorPositionOriginal")]

            public AttrRenderFragment OnDidChangeCursorPositionOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.CursorPositionChangedEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.EventAttribute<BlazorMonaco.Editor.CursorPositionChangedEvent>(render, "OnDidChangeCursorPositionOriginal", fn).Invoke);
            }
        
            [CustomOperation("OnDidChangeCursorPositionOriginal")]
            
            public AttrRenderFragment OnDidChangeCursorPositionOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.CursorPositionChangedEvent, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.EventTaskAttribute<BlazorMonaco.Editor.CursorPositionChangedEvent>(render, "OnDidChangeCursorPositionOriginal", fn).Invoke);
            }
        
            /// <summary>
            /// Pair for CursorSelectionChangedEvent. Nothing but the type argument and the literal
            /// tell this pair apart from the position pair, so both must change together if the
            /// event is retargeted.
            /// </summary>
            [CustomOperation("OnDidChangeCursorSelectionOriginal")]

            public AttrRenderFragment OnDidChangeCursorSelectionOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.CursorSelectionChangedEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.EventAttribute<BlazorMonaco.Editor.CursorSelectionChangedEvent>(render, "OnDidChangeCursorSelectionOriginal", fn).Invoke);
            }
        
            [CustomOperation("OnDidChangeCursorSelectionOriginal")]
            
            public AttrRenderFragment OnDidChangeCursorSelectionOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.CursorSelectionChangedEvent, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.EventTaskAttribute<BlazorMonaco.Editor.CursorSelectionChangedEvent>(render, "OnDidChangeCursorSelectionOriginal", fn).Invoke);
            }
        
            /// <summary>
            /// Both OnWillChangeModelOriginal and OnDidChangeModelOriginal take ModelChangedEvent.
            /// The literal is the only thing that separates them when they reach the generic
            /// helper, so the compiler cannot catch a name swapped between these two pairs.
            /// </summary>
            [CustomOperation("OnWillChangeModelOriginal")]

            public AttrRenderFragment OnWillChangeModelOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.ModelChangedEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.EventAttribute<BlazorMonaco.Editor.ModelChangedEvent>(render, "OnWillChangeModelOriginal", fn).Invoke);
            }
        
            [CustomOperation("OnWillChangeModelOriginal")]
            
            public AttrRenderFragment OnWillChangeModelOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.ModelChangedEvent, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.EventTaskAttribute<BlazorMonaco.Editor.ModelChangedEvent>(render, "OnWillChangeModelOriginal", fn).Invoke);
            }
        
            /// <summary>
            /// Pair with the same argument type as the will-change pair above; compare the literals
            /// first when the two seem to behave alike.
            /// </summary>
            [CustomOperation("OnDidChangeModelOriginal")]

            public AttrRenderFragment OnDidChangeModelOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.ModelChangedEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.EventAttribute<BlazorMonaco.Editor.ModelChangedEvent>(render, "OnDidChangeModelOriginal", fn).Invoke);
            }
        
            [CustomOperation("OnDidChangeModelOriginal")]
            
            public AttrRenderFragment OnDidChangeModelOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.ModelChangedEvent, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.EventTaskAttribute<BlazorMonaco.Editor.ModelChangedEvent>(render, "OnDidChangeModelOriginal", fn).Invoke);
            }
        
            /// <summary>
            /// Pair for ModelDecorationsChangedEvent that uses the generic EventAttribute and
            /// EventTaskAttribute helpers with the operation name as the literal.
            /// </summary>
            [CustomOperation("OnDidChangeModelDecorationsOriginal")]

            public AttrRenderFragment OnDidChangeModelDecorationsOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.ModelDecorationsChangedEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.EventAttribute<BlazorMonaco.Editor.ModelDecorationsChangedEvent>(render, "OnDidChangeModelDecorationsOriginal", fn).Invoke);
            }
        
            [CustomOperation("OnDidChangeModelDecorationsOriginal")]
            
            public AttrRenderFragment OnDidChangeModelDecorationsOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.ModelDecorationsChangedEvent, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.EventTaskAttribute<BlazorMonaco.Editor.ModelDecorationsChangedEvent>(render, "OnDidChangeModelDecorationsOriginal", fn).Invoke);
            }
        
            /// <summary>
            /// Start of four argument-less focus and blur pairs. Like the init and dispose pairs
            /// they take Unit -&gt; Unit or Unit -&gt; Task&lt;Unit&gt; and use the UnitEvent
            /// helpers, so the literal is the only difference among them.
            /// </summary>
            [CustomOperation("OnDidFocusEditorTextOriginal")]

            public AttrRenderFragment OnDidFocusEditorTextOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Unit, Unit> fn) {
                return new AttrRenderFragment(new Builders.UnitEventAttribute(render, "OnDidFocusEditorTextOriginal", fn).Invoke);
            }
        
            [CustomOperation("OnDidFocusEditorTextOriginal")]
            
            public AttrRenderFragment OnDidFocusEditorTextOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Unit, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.UnitEventTaskAttribute(render, "OnDidFocusEditorTextOriginal", fn).Invoke);
            }
        
            /// <summary>
            /// Blur counterpart of the text focus pair above. It has the same helpers and
            /// signatures and differs only in its name string.
            /// </summary>
            [CustomOperation("OnDidBlurEditorTextOriginal")]

            public AttrRenderFragment OnDidBlurEditorTextOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Unit, Unit> fn) {
                return new AttrRenderFragment(new Builders.UnitEventAttribute(render, "OnDidBlurEditorTextOriginal", fn).Invoke);
            }
        
            [CustomOperation("OnDidBlurEditorTextOriginal")]
            
            public AttrRenderFragment OnDidBlurEditorTextOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Unit, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.UnitEventTaskAttribute(render, "OnDidBlurEditorTextOriginal", fn).Invoke);
            }
        
            /// <summary>
            /// Focus pair for the widget, as its name says, mirroring the text focus pair and
            /// passing its own literal to the UnitEvent helpers.
            /// </summary>
            [CustomOperation("OnDidFocusEditorWidgetOriginal")]

            public AttrRenderFragment OnDidFocusEditorWidgetOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Unit, Unit> fn) {
                return new AttrRenderFragment(new Builders.UnitEventAttribute(render, "OnDidFocusEditorWidgetOriginal", fn).Invoke);
            }
        
            [CustomOperation("OnDidFocusEditorWidgetOriginal")]
            
            public AttrRenderFragment OnDidFocusEditorWidgetOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Unit, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.UnitEventTaskAttribute(render, "OnDidFocusEditorWidgetOriginal", fn).Invoke);
            }
        
            /// <summary>
            /// Widget blur pair. With four Unit-argument operations in a row, a literal copied from
            /// a neighbour would still compile, so check the string against the attribute name when
            /// editing here.
            /// </summary>
            [CustomOperation("OnDidBlurEditorWidgetOriginal")]

            public AttrRenderFragment OnDidBlurEditorWidgetOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Unit, Unit> fn) {
                return new AttrRenderFragment(new Builders.UnitEventAttribute(render, "OnDidBlurEditorWidgetOriginal", fn).Invoke);
            }
        
            [CustomOperation("OnDidBlurEditorWidgetOriginal")]
            
            public AttrRenderFragment OnDidBlurEditorWidgetOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Unit, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.UnitEventTaskAttribute(render, "OnDidBlurEditorWidgetOriginal", fn).Invoke);
            }
        
            /// <summary>
            /// Composition-start pair that uses the UnitEvent helpers. Its handler gets no event
            /// object, just Unit, so any detail about the composition must be read elsewhere.
            /// </summary>
            [CustomOperation("OnDidCompositionStartOriginal")]

            public AttrRenderFragment OnDidCompositionStartOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Unit, Unit> fn) {
                return new AttrRenderFragment(new Builders.UnitEventAttribute(render, "OnDidCompositionStartOriginal", fn).Invoke);
            }
        
            [CustomOperation("OnDidCompositionStartOriginal")]
            
            public AttrRenderFragment OnDidCompositionStartOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Unit, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.UnitEventTaskAttribute(render, "OnDidCompositionStartOriginal", fn).Invoke);
            }
        
            /// <summary>
            /// Composition-end pair, built the same way as the start pair and differing only in its
            /// literal.
            /// </summary>
            [CustomOperation("OnDidCompositionEndOriginal")]

            public AttrRenderFragment OnDidCompositionEndOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Unit, Unit> fn) {
                return new AttrRenderFragment(new Builders.UnitEventAttribute(render, "OnDidCompositionEndOriginal", fn).Invoke);
            }
        
            [CustomOperation("OnDidCompositionEndOriginal")]
            
            public AttrRenderFragment OnDidCompositionEndOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Unit, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.UnitEventTaskAttribute(render, "OnDidCompositionEndOriginal", fn).Invoke);
            }
        
            /// <summary>
            /// Pair for PasteEvent that uses the generic typed helpers. It is the last pair in the
            /// Original set where both overloads follow that pattern before the mouse operations
            /// mix in dedicated helpers.
            /// </summary>
            [CustomOperation("OnDidPasteOriginal")]

            public AttrRenderFragment OnDidPasteOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.PasteEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.EventAttribute<BlazorMonaco.Editor.PasteEvent>(render, "OnDidPasteOriginal", fn).Invoke);
            }
        
            [CustomOperation("OnDidPasteOriginal")]
            
            public AttrRenderFragment OnDidPasteOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.PasteEvent, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.EventTaskAttribute<BlazorMonaco.Editor.PasteEvent>(render, "OnDidPasteOriginal", fn).Invoke);
            }
        
            /// <summary>
            /// The sync overload uses the generic EventAttribute with a literal, while the async
            /// overload below uses MouseUpTaskAttribute, which is given no name string. Whatever
            /// name that helper applies is fixed inside it, so renaming this operation changes only
            /// the sync overload's literal.
            /// </summary>
            [CustomOperation("OnMouseUpOriginal")]

            public AttrRenderFragment OnMouseUpOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.EditorMouseEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.EventAttribute<BlazorMonaco.Editor.EditorMouseEvent>(render, "OnMouseUpOriginal", fn).Invoke);
            }
        
            [CustomOperation("OnMouseUpOriginal")]
            
            public AttrRenderFragment OnMouseUpOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.EditorMouseEvent, Task<Unit>> fn) {
                // No name argument: MouseUpTaskAttribute gets only the previous fragment and the
                // Task<Unit> handler.
                return new AttrRenderFragment(new Builders.MouseUpTaskAttribute(render, fn).Invoke);
            }
        
            /// <summary>
            /// Both overloads here use dedicated helpers, MouseDownActionAttribute and
            /// MouseDownTaskAttribute, which take no name string. The link between the operation
            /// name and the event it attaches to therefore lives in those helper types and not in
            /// this file.
            /// </summary>
            [CustomOperation("OnMouseDownOriginal")]

            public AttrRenderFragment OnMouseDownOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.EditorMouseEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.MouseDownActionAttribute(render, fn).Invoke);
            }
        
            [CustomOperation("OnMouseDownOriginal")]
            
            public AttrRenderFragment OnMouseDownOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.EditorMouseEvent, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.MouseDownTaskAttribute(render, fn).Invoke);
            }
        
            /// <summary>
            /// Context-menu pair with dedicated helpers for both overloads
            /// (ContextMenuActionAttribute, ContextMenuTaskAttribute) and no literal. Its handler
            /// receives an EditorMouseEvent, like the other mouse pairs.
            /// </summary>
            [CustomOperation("OnContextMenuOriginal")]

            public AttrRenderFragment OnContextMenuOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.EditorMouseEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.ContextMenuActionAttribute(render, fn).Invoke);
            }
        
            [CustomOperation("OnContextMenuOriginal")]
            
            public AttrRenderFragment OnContextMenuOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.EditorMouseEvent, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.ContextMenuTaskAttribute(render, fn).Invoke);
            }
        
            /// <summary>
            /// Mouse-move pair using the dedicated MouseMoveActionAttribute and
            /// MouseMoveTaskAttribute, again without a name string; compare the Modified mouse-move
            /// pair further down, which uses the generic helpers with a literal instead.
            /// </summary>
            [CustomOperation("OnMouseMoveOriginal")]

            public AttrRenderFragment OnMouseMoveOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.EditorMouseEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.MouseMoveActionAttribute(render, fn).Invoke);
            }
        
            [CustomOperation("OnMouseMoveOriginal")]
            
            public AttrRenderFragment OnMouseMoveOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.EditorMouseEvent, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.MouseMoveTaskAttribute(render, fn).Invoke);
            }
        
            /// <summary>
            /// Mouse-leave handlers receive PartialEditorMouseEvent rather than EditorMouseEvent,
            /// so a lambda written for the other mouse operations will not match either overload
            /// here.
            /// </summary>
            [CustomOperation("OnMouseLeaveOriginal")]

            public AttrRenderFragment OnMouseLeaveOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.PartialEditorMouseEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.MouseLeaveActionAttribute(render, fn).Invoke);
            }
        
            [CustomOperation("OnMouseLeaveOriginal")]
            
            public AttrRenderFragment OnMouseLeaveOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.PartialEditorMouseEvent, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.MouseLeaveTaskAttribute(render, fn).Invoke);
            }
        
            /// <summary>
            /// KeyboardEvent is written without a namespace and is resolved through this file's
            /// using directives, unlike the fully qualified editor event types. Both key-up
            /// overloads use dedicated helpers, KeyUpActionAttribute and KeyUpTaskAttribute, with
            /// no literal.
            /// </summary>
            [CustomOperation("OnKeyUpOriginal")]

            public AttrRenderFragment OnKeyUpOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<KeyboardEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.KeyUpActionAttribute(render, fn).Invoke);
            }
        
            [CustomOperation("OnKeyUpOriginal")]
            
            public AttrRenderFragment OnKeyUpOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<KeyboardEvent, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.KeyUpTaskAttribute(render, fn).Invoke);
            }
        
            /// <summary>
            /// The sync key-down overload uses the dedicated KeyDownActionAttribute, while the
            /// async one below falls back to the generic EventTaskAttribute with an explicit
            /// literal. The two overloads of this operation therefore take their name from
            /// different places.
            /// </summary>
            [CustomOperation("OnKeyDownOriginal")]

            public AttrRenderFragment OnKeyDownOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<KeyboardEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.KeyDownActionAttribute(render, fn).Invoke);
            }
        
            [CustomOperation("OnKeyDownOriginal")]
            
            public AttrRenderFragment OnKeyDownOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<KeyboardEvent, Task<Unit>> fn) {
                // Here the name comes from the literal, so it has to keep matching the
                // CustomOperation name.
                return new AttrRenderFragment(new Builders.EventTaskAttribute<KeyboardEvent>(render, "OnKeyDownOriginal", fn).Invoke);
            }
        
            /// <summary>
            /// Layout pair whose handler receives EditorLayoutInfo, and it uses the generic helpers
            /// with the operation name as literal.
            /// </summary>
            [CustomOperation("OnDidLayoutChangeOriginal")]

            public AttrRenderFragment OnDidLayoutChangeOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.EditorLayoutInfo, Unit> fn) {
                return new AttrRenderFragment(new Builders.EventAttribute<BlazorMonaco.Editor.EditorLayoutInfo>(render, "OnDidLayoutChangeOriginal", fn).Invoke);
            }
        
            [CustomOperation("OnDidLayoutChangeOriginal")]
            
            public AttrRenderFragment OnDidLayoutChangeOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.EditorLayoutInfo, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.EventTaskAttribute<BlazorMonaco.Editor.EditorLayoutInfo>(render, "OnDidLayoutChangeOriginal", fn).Invoke);
            }
        
            /// <summary>
            /// Pair for ContentSizeChangedEvent built with EventAttribute and EventTaskAttribute,
            /// typed to that event.
            /// </summary>
            [CustomOperation("OnDidContentSizeChangeOriginal")]

            public AttrRenderFragment OnDidContentSizeChangeOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.ContentSizeChangedEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.EventAttribute<BlazorMonaco.Editor.ContentSizeChangedEvent>(render, "OnDidContentSizeChangeOriginal", fn).Invoke);
            }
        
            [CustomOperation("OnDidContentSizeChangeOriginal")]
            
            public AttrRenderFragment OnDidContentSizeChangeOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.ContentSizeChangedEvent, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.EventTaskAttribute<BlazorMonaco.Editor.ContentSizeChangedEvent>(render, "OnDidContentSizeChangeOriginal", fn).Invoke);
            }
        
            /// <summary>
            /// ScrollEvent, like KeyboardEvent, is unqualified and depends on the using directives.
            /// This pair closes the Original-suffixed set and uses the generic helpers.
            /// </summary>
            [CustomOperation("OnDidScrollChangeOriginal")]

            public AttrRenderFragment OnDidScrollChangeOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<ScrollEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.EventAttribute<ScrollEvent>(render, "OnDidScrollChangeOriginal", fn).Invoke);
            }
        
            [CustomOperation("OnDidScrollChangeOriginal")]
            
            public AttrRenderFragment OnDidScrollChangeOriginal([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<ScrollEvent, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.EventTaskAttribute<ScrollEvent>(render, "OnDidScrollChangeOriginal", fn).Invoke);
            }
        
            /// <summary>
            /// The Modified-suffixed set starts here. It repeats the same 29 events in the same
            /// order as the Original set, with matching argument types. The dispose, init and
            /// content pairs keep the generic helpers and literals, the language pair through the
            /// sync context-menu overload use dedicated helpers without a name string, and from the
            /// async context-menu overload on the generic helpers return.
            /// </summary>
            [CustomOperation("OnDidDisposeModified")]

            public AttrRenderFragment OnDidDisposeModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Unit, Unit> fn) {
                return new AttrRenderFragment(new Builders.UnitEventAttribute(render, "OnDidDisposeModified", fn).Invoke);
            }
        
            [CustomOperation("OnDidDisposeModified")]
            
            public AttrRenderFragment OnDidDisposeModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Unit, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.UnitEventTaskAttribute(render, "OnDidDisposeModified", fn).Invoke);
            }
        
            /// <summary>
            /// Init pair for the Modified side that uses the UnitEvent helpers with its own
            /// literal, mirroring OnDidInitOriginal.
            /// </summary>
            [CustomOperation("OnDidInitModified")]

            public AttrRenderFragment OnDidInitModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Unit, Unit> fn) {
                return new AttrRenderFragment(new Builders.UnitEventAttribute(render, "OnDidInitModified", fn).Invoke);
            }
        
            [CustomOperation("OnDidInitModified")]
            
            public AttrRenderFragment OnDidInitModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Unit, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.UnitEventTaskAttribute(render, "OnDidInitModified", fn).Invoke);
            }
        
            /// <summary>
            /// Content pair for the Modified side. It is the last one before the run of dedicated
            /// helpers and still passes "OnDidChangeModelContentModified" to EventAttribute and
            /// EventTaskAttribute.
            /// </summary>
            [CustomOperation("OnDidChangeModelContentModified")]

            public AttrRenderFragment OnDidChangeModelContentModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.ModelContentChangedEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.EventAttribute<BlazorMonaco.Editor.ModelContentChangedEvent>(render, "OnDidChangeModelContentModified", fn).Invoke);
            }
        
            [CustomOperation("OnDidChangeModelContentModified")]
            
            public AttrRenderFragment OnDidChangeModelContentModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.ModelContentChangedEvent, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.EventTaskAttribute<BlazorMonaco.Editor.ModelContentChangedEvent>(render, "OnDidChangeModelContentModified", fn).Invoke);
            }
        
            /// <summary>
            /// From here the Modified pairs use helpers named per event, such as
            /// ModelLanguageChangedRenderer and its async form. These get only the previous
            /// fragment and the handler, so renaming the operation does not change what those
            /// helpers do.
            /// </summary>
            [CustomOperation("OnDidChangeModelLanguageModified")]

            public AttrRenderFragment OnDidChangeModelLanguageModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.ModelLanguageChangedEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.ModelLanguageChangedRenderer(render, fn).Invoke);
            }
        
            [CustomOperation("OnDidChangeModelLanguageModified")]
            
            public AttrRenderFragment OnDidChangeModelLanguageModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.ModelLanguageChangedEvent, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.ModelLanguageChangedAsyncRenderer(render, fn).Invoke);
            }
        
            /// <summary>
            /// Dedicated Renderer and AsyncRenderer helpers for the language-configuration event,
            /// with no literal. The event argument type matches the Original pair.
            /// </summary>
            [CustomOperation("OnDidChangeModelLanguageConfigurationModified")]

            public AttrRenderFragment OnDidChangeModelLanguageConfigurationModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.ModelLanguageConfigurationChangedEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.ModelLanguageConfigurationChangedRenderer(render, fn).Invoke);
            }
        
            [CustomOperation("OnDidChangeModelLanguageConfigurationModified")]
            
            public AttrRenderFragment OnDidChangeModelLanguageConfigurationModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.ModelLanguageConfigurationChangedEvent, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.ModelLanguageConfigurationChangedAsyncRenderer(render, fn).Invoke);
            }
        
            /// <summary>
            /// Options pair backed by ModelOptionsChangedRenderer and
            /// ModelOptionsChangedAsyncRenderer.
            /// </summary>
            [CustomOperation("OnDidChangeModelOptionsModified")]

            public AttrRenderFragment OnDidChangeModelOptionsModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.ModelOptionsChangedEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.ModelOptionsChangedRenderer(render, fn).Invoke);
            }
        
            [CustomOperation("OnDidChangeModelOptionsModified")]
            
            public AttrRenderFragment OnDidChangeModelOptionsModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.ModelOptionsChangedEvent, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.ModelOptionsChangedAsyncRenderer(render, fn).Invoke);
            }
        
            /// <summary>
            /// Configuration pair backed by ConfigurationChangedRenderer and its async form.
            /// Overload choice still rests only on whether the handler returns Unit or
            /// Task&lt;Unit&gt;.
            /// </summary>
            [CustomOperation("OnDidChangeConfigurationModified")]

            public AttrRenderFragment OnDidChangeConfigurationModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.ConfigurationChangedEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.ConfigurationChangedRenderer(render, fn).Invoke);
            }
        
            [CustomOperation("OnDidChangeConfigurationModified")]
            
            public AttrRenderFragment OnDidChangeConfigurationModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.ConfigurationChangedEvent, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.ConfigurationChangedAsyncRenderer(render, fn).Invoke);
            }
        
            /// <summary>
            /// Cursor-position pair backed by CursorPositionChangedRenderer and
            /// CursorPositionChangedAsyncRenderer.
            /// </summary>
            [CustomOperation("OnDidChangeCursorPositionModified")]

            public AttrRenderFragment OnDidChangeCursorPositionModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.CursorPositionChangedEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.CursorPositionChangedRenderer(render, fn).Invoke);
            }
        
            [CustomOperation("OnDidChangeCursorPositionModified")]
            
            public AttrRenderFragment OnDidChangeCursorPositionModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.CursorPositionChangedEvent, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.CursorPositionChangedAsyncRenderer(render, fn).Invoke);
            }
        
            /// <summary>
            /// The helper names stop following one scheme here: the sync overload uses
            /// CursorSelectionChangedRenderer, but the async one below uses
            /// CursorSelectionAsyncAttribute. Match the two overloads by signature, not by helper
            /// name.
            /// </summary>
            [CustomOperation("OnDidChangeCursorSelectionModified")]

            public AttrRenderFragment OnDidChangeCursorSelectionModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.CursorSelectionChangedEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.CursorSelectionChangedRenderer(render, fn).Invoke);
            }
        
            [CustomOperation("OnDidChangeCursorSelectionModified")]
            
            public AttrRenderFragment OnDidChangeCursorSelectionModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.CursorSelectionChangedEvent, Task<Unit>> fn) {
                // Async overload paired with the selection renderer above despite its different
                // name family.
                return new AttrRenderFragment(new Builders.CursorSelectionAsyncAttribute(render, fn).Invoke);
            }
        
            /// <summary>
            /// Unlike the Original side, the will-change and did-change pairs each have their own
            /// helpers here (WillChangeModelAttribute and DidChangeModelAttribute, each with an
            /// async form), so their shared ModelChangedEvent type is not told apart by a literal.
            /// </summary>
            [CustomOperation("OnWillChangeModelModified")]

            public AttrRenderFragment OnWillChangeModelModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.ModelChangedEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.WillChangeModelAttribute(render, fn).Invoke);
            }
        
            [CustomOperation("OnWillChangeModelModified")]
            
            public AttrRenderFragment OnWillChangeModelModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.ModelChangedEvent, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.WillChangeModelAsyncAttribute(render, fn).Invoke);
            }
        
            /// <summary>
            /// Did-change pair with its own helpers; the handler type is the same ModelChangedEvent
            /// as the will-change pair just above.
            /// </summary>
            [CustomOperation("OnDidChangeModelModified")]

            public AttrRenderFragment OnDidChangeModelModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.ModelChangedEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.DidChangeModelAttribute(render, fn).Invoke);
            }
        
            [CustomOperation("OnDidChangeModelModified")]
            
            public AttrRenderFragment OnDidChangeModelModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.ModelChangedEvent, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.DidChangeModelAsyncAttribute(render, fn).Invoke);
            }
        
            /// <summary>
            /// Decorations pair backed by DidChangeDecorationsAttribute and
            /// DidChangeDecorationsAsyncAttribute.
            /// </summary>
            [CustomOperation("OnDidChangeModelDecorationsModified")]

            public AttrRenderFragment OnDidChangeModelDecorationsModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.ModelDecorationsChangedEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.DidChangeDecorationsAttribute(render, fn).Invoke);
            }
        
            [CustomOperation("OnDidChangeModelDecorationsModified")]
            
            public AttrRenderFragment OnDidChangeModelDecorationsModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.ModelDecorationsChangedEvent, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.DidChangeDecorationsAsyncAttribute(render, fn).Invoke);
            }
        
            /// <summary>
            /// Argument-less text-focus pair using DidFocusEditorTextAttribute and its async form
            /// in place of the UnitEvent helpers used by the Original side.
            /// </summary>
            [CustomOperation("OnDidFocusEditorTextModified")]

            public AttrRenderFragment OnDidFocusEditorTextModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Unit, Unit> fn) {
                return new AttrRenderFragment(new Builders.DidFocusEditorTextAttribute(render, fn).Invoke);
            }
        
            [CustomOperation("OnDidFocusEditorTextModified")]
            
            public AttrRenderFragment OnDidFocusEditorTextModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Unit, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.DidFocusEditorTextAsyncAttribute(render, fn).Invoke);
            }
        
            /// <summary>
            /// Text-blur pair with dedicated DidBlurEditorText helpers and Unit handlers.
            /// </summary>
            [CustomOperation("OnDidBlurEditorTextModified")]

            public AttrRenderFragment OnDidBlurEditorTextModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Unit, Unit> fn) {
                return new AttrRenderFragment(new Builders.DidBlurEditorTextAttribute(render, fn).Invoke);
            }
        
            [CustomOperation("OnDidBlurEditorTextModified")]
            
            public AttrRenderFragment OnDidBlurEditorTextModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Unit, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.DidBlurEditorTextAsyncAttribute(render, fn).Invoke);
            }
        
            /// <summary>
            /// Widget-focus pair with dedicated DidFocusEditorWidget helpers.
            /// </summary>
            [CustomOperation("OnDidFocusEditorWidgetModified")]

            public AttrRenderFragment OnDidFocusEditorWidgetModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Unit, Unit> fn) {
                return new AttrRenderFragment(new Builders.DidFocusEditorWidgetAttribute(render, fn).Invoke);
            }
        
            [CustomOperation("OnDidFocusEditorWidgetModified")]
            
            public AttrRenderFragment OnDidFocusEditorWidgetModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Unit, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.DidFocusEditorWidgetAsyncAttribute(render, fn).Invoke);
            }
        
            /// <summary>
            /// The Binder family of helper names begins here, with BlurWidgetSyncBinder and
            /// BlurWidgetAsyncBinder. As before, only the previous fragment and the handler are
            /// passed in.
            /// </summary>
            [CustomOperation("OnDidBlurEditorWidgetModified")]

            public AttrRenderFragment OnDidBlurEditorWidgetModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Unit, Unit> fn) {
                return new AttrRenderFragment(new Builders.BlurWidgetSyncBinder(render, fn).Invoke);
            }
        
            [CustomOperation("OnDidBlurEditorWidgetModified")]
            
            public AttrRenderFragment OnDidBlurEditorWidgetModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Unit, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.BlurWidgetAsyncBinder(render, fn).Invoke);
            }
        
            /// <summary>
            /// Composition-start pair backed by CompositionStartSyncBinder and
            /// CompositionStartAsyncBinder, with Unit handlers.
            /// </summary>
            [CustomOperation("OnDidCompositionStartModified")]

            public AttrRenderFragment OnDidCompositionStartModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Unit, Unit> fn) {
                return new AttrRenderFragment(new Builders.CompositionStartSyncBinder(render, fn).Invoke);
            }
        
            [CustomOperation("OnDidCompositionStartModified")]
            
            public AttrRenderFragment OnDidCompositionStartModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Unit, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.CompositionStartAsyncBinder(render, fn).Invoke);
            }
        
            /// <summary>
            /// Composition-end pair backed by CompositionEndSyncBinder and
            /// CompositionEndAsyncBinder.
            /// </summary>
            [CustomOperation("OnDidCompositionEndModified")]

            public AttrRenderFragment OnDidCompositionEndModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Unit, Unit> fn) {
                return new AttrRenderFragment(new Builders.CompositionEndSyncBinder(render, fn).Invoke);
            }
        
            [CustomOperation("OnDidCompositionEndModified")]
            
            public AttrRenderFragment OnDidCompositionEndModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Unit, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.CompositionEndAsyncBinder(render, fn).Invoke);
            }
        
            /// <summary>
            /// Paste pair whose PasteSyncBinder and PasteAsyncBinder receive handlers taking
            /// PasteEvent.
            /// </summary>
            [CustomOperation("OnDidPasteModified")]

            public AttrRenderFragment OnDidPasteModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.PasteEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.PasteSyncBinder(render, fn).Invoke);
            }
        
            [CustomOperation("OnDidPasteModified")]
            
            public AttrRenderFragment OnDidPasteModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.PasteEvent, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.PasteAsyncBinder(render, fn).Invoke);
            }
        
            /// <summary>
            /// Mouse-up pair backed by MouseUpSyncBinder and MouseUpAsyncBinder, both taking
            /// EditorMouseEvent handlers.
            /// </summary>
            [CustomOperation("OnMouseUpModified")]

            public AttrRenderFragment OnMouseUpModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.EditorMouseEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.MouseUpSyncBinder(render, fn).Invoke);
            }
        
            [CustomOperation("OnMouseUpModified")]
            
            public AttrRenderFragment OnMouseUpModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.EditorMouseEvent, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.MouseUpAsyncBinder(render, fn).Invoke);
            }
        
            /// <summary>
            /// Mouse-down pair backed by MouseDownSyncBinder and MouseDownAsyncBinder.
            /// </summary>
            [CustomOperation("OnMouseDownModified")]

            public AttrRenderFragment OnMouseDownModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.EditorMouseEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.MouseDownSyncBinder(render, fn).Invoke);
            }
        
            [CustomOperation("OnMouseDownModified")]
            
            public AttrRenderFragment OnMouseDownModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.EditorMouseEvent, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.MouseDownAsyncBinder(render, fn).Invoke);
            }
        
            /// <summary>
            /// The sync context-menu overload uses ContextMenuSyncBinder, while the async one below
            /// returns to the generic EventTaskAttribute with a literal, so the two overloads take
            /// their name from different places.
            /// </summary>
            [CustomOperation("OnContextMenuModified")]

            public AttrRenderFragment OnContextMenuModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.EditorMouseEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.ContextMenuSyncBinder(render, fn).Invoke);
            }
        
            [CustomOperation("OnContextMenuModified")]
            
            public AttrRenderFragment OnContextMenuModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.EditorMouseEvent, Task<Unit>> fn) {
                // From this overload to the end of the Modified set every helper is generic and
                // receives the operation name as its literal.
                return new AttrRenderFragment(new Builders.EventTaskAttribute<BlazorMonaco.Editor.EditorMouseEvent>(render, "OnContextMenuModified", fn).Invoke);
            }
        
            /// <summary>
            /// Mouse-move pair using the generic typed helpers and a literal, where the Original
            /// mouse-move pair used dedicated helpers.
            /// </summary>
            [CustomOperation("OnMouseMoveModified")]

            public AttrRenderFragment OnMouseMoveModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.EditorMouseEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.EventAttribute<BlazorMonaco.Editor.EditorMouseEvent>(render, "OnMouseMoveModified", fn).Invoke);
            }
        
            [CustomOperation("OnMouseMoveModified")]
            
            public AttrRenderFragment OnMouseMoveModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.EditorMouseEvent, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.EventTaskAttribute<BlazorMonaco.Editor.EditorMouseEvent>(render, "OnMouseMoveModified", fn).Invoke);
            }
        
            /// <summary>
            /// Mouse-leave pair on the Modified side whose handler again takes
            /// PartialEditorMouseEvent, with the type argument set to match.
            /// </summary>
            [CustomOperation("OnMouseLeaveModified")]

            public AttrRenderFragment OnMouseLeaveModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.PartialEditorMouseEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.EventAttribute<BlazorMonaco.Editor.PartialEditorMouseEvent>(render, "OnMouseLeaveModified", fn).Invoke);
            }
        
            [CustomOperation("OnMouseLeaveModified")]
            
            public AttrRenderFragment OnMouseLeaveModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.PartialEditorMouseEvent, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.EventTaskAttribute<BlazorMonaco.Editor.PartialEditorMouseEvent>(render, "OnMouseLeaveModified", fn).Invoke);
            }
        
            /// <summary>
            /// Key-up pair using EventAttribute&lt;KeyboardEvent&gt; and
            /// EventTaskAttribute&lt;KeyboardEvent&gt; with the operation name as literal.
            /// </summary>
            [CustomOperation("OnKeyUpModified")]

            public AttrRenderFragment OnKeyUpModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<KeyboardEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.EventAttribute<KeyboardEvent>(render, "OnKeyUpModified", fn).Invoke);
            }
        
            [CustomOperation("OnKeyUpModified")]
            
            public AttrRenderFragment OnKeyUpModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<KeyboardEvent, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.EventTaskAttribute<KeyboardEvent>(render, "OnKeyUpModified", fn).Invoke);
            }
        
            /// <summary>
            /// Key-down pair using the generic helpers in both overloads.
            /// </summary>
            [CustomOperation("OnKeyDownModified")]

            public AttrRenderFragment OnKeyDownModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<KeyboardEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.EventAttribute<KeyboardEvent>(render, "OnKeyDownModified", fn).Invoke);
            }
        
            [CustomOperation("OnKeyDownModified")]
            
            public AttrRenderFragment OnKeyDownModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<KeyboardEvent, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.EventTaskAttribute<KeyboardEvent>(render, "OnKeyDownModified", fn).Invoke);
            }
        
            /// <summary>
            /// Layout pair on the Modified side, with EditorLayoutInfo as the handler input.
            /// </summary>
            [CustomOperation("OnDidLayoutChangeModified")]

            public AttrRenderFragment OnDidLayoutChangeModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.EditorLayoutInfo, Unit> fn) {
                return new AttrRenderFragment(new Builders.EventAttribute<BlazorMonaco.Editor.EditorLayoutInfo>(render, "OnDidLayoutChangeModified", fn).Invoke);
            }
        
            [CustomOperation("OnDidLayoutChangeModified")]
            
            public AttrRenderFragment OnDidLayoutChangeModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.EditorLayoutInfo, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.EventTaskAttribute<BlazorMonaco.Editor.EditorLayoutInfo>(render, "OnDidLayoutChangeModified", fn).Invoke);
            }
        
            /// <summary>
            /// Content-size pair using the generic helpers typed to ContentSizeChangedEvent.
            /// </summary>
            [CustomOperation("OnDidContentSizeChangeModified")]

            public AttrRenderFragment OnDidContentSizeChangeModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.ContentSizeChangedEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.EventAttribute<BlazorMonaco.Editor.ContentSizeChangedEvent>(render, "OnDidContentSizeChangeModified", fn).Invoke);
            }
        
            [CustomOperation("OnDidContentSizeChangeModified")]
            
            public AttrRenderFragment OnDidContentSizeChangeModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.ContentSizeChangedEvent, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.EventTaskAttribute<BlazorMonaco.Editor.ContentSizeChangedEvent>(render, "OnDidContentSizeChangeModified", fn).Invoke);
            }
        
            /// <summary>
            /// Scroll pair closing the Modified set. ScrollEvent is resolved through the using
            /// directives as on the Original side.
            /// </summary>
            [CustomOperation("OnDidScrollChangeModified")]

            public AttrRenderFragment OnDidScrollChangeModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<ScrollEvent, Unit> fn) {
                return new AttrRenderFragment(new Builders.EventAttribute<ScrollEvent>(render, "OnDidScrollChangeModified", fn).Invoke);
            }
        
            [CustomOperation("OnDidScrollChangeModified")]
            
            public AttrRenderFragment OnDidScrollChangeModified([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<ScrollEvent, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.EventTaskAttribute<ScrollEvent>(render, "OnDidScrollChangeModified", fn).Invoke);
            }
        
            /// <summary>
            /// The last two operations carry no Original or Modified suffix, and their handlers
            /// receive the DiffEditor object itself instead of an event argument, through the
            /// generic helpers with a literal.
            /// </summary>
            [CustomOperation("OnDidUpdateDiff")]

            public AttrRenderFragment OnDidUpdateDiff([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.DiffEditor, Unit> fn) {
                return new AttrRenderFragment(new Builders.EventAttribute<BlazorMonaco.Editor.DiffEditor>(render, "OnDidUpdateDiff", fn).Invoke);
            }
        
            [CustomOperation("OnDidUpdateDiff")]
            
            public AttrRenderFragment OnDidUpdateDiff([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.DiffEditor, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.EventTaskAttribute<BlazorMonaco.Editor.DiffEditor>(render, "OnDidUpdateDiff", fn).Invoke);
            }
        
            /// <summary>
            /// Also takes DiffEditor, like OnDidUpdateDiff. Since the two pairs share a type, only
            /// their literals tell them apart, and the compiler will not flag a swap between them.
            /// </summary>
            [CustomOperation("OnDidChangeModel")]

            public AttrRenderFragment OnDidChangeModel([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.DiffEditor, Unit> fn) {
                return new AttrRenderFragment(new Builders.EventAttribute<BlazorMonaco.Editor.DiffEditor>(render, "OnDidChangeModel", fn).Invoke);
            }
        
            [CustomOperation("OnDidChangeModel")]
            
            public AttrRenderFragment OnDidChangeModel([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<BlazorMonaco.Editor.DiffEditor, Task<Unit>> fn) {
                return new AttrRenderFragment(new Builders.EventTaskAttribute<BlazorMonaco.Editor.DiffEditor>(render, "OnDidChangeModel", fn).Invoke);
            }
        
}
