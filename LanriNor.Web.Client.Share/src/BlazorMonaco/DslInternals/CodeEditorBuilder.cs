/*
 * Adds Monaco editor event hooks to an F# computation-expression builder for Blazor components.
 * Each custom operation takes two arguments: the attribute fragment built so far and a handler. It
 * wraps both in a binding object from MonacoEvents.Builders and returns a new AttrRenderFragment
 * whose delegate is that binding's Invoke. Each operation in a builder expression therefore builds
 * on the fragment left by the one before it. Every event name has two overloads: one for a handler
 * returning unit and one for a handler returning a Task of unit. The type of the F# caller's
 * handler decides which overload is used.
 */
using System;
using System.Dynamic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using BlazorMonaco.Editor;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Core;

namespace BlazorMonaco.DslInternals
{
    /// <summary>
    /// Extends EditorBuilder with the editor event operations. The generic parameter is the Blazor
    /// component type the builder targets and must implement IComponent. CompilationMapping with
    /// SourceConstructFlags.ObjectType marks the class as an F# object type, so F# code sees it as
    /// a class rather than as a record or union.
    /// </summary>
    [Serializable, CompilationMapping(SourceConstructFlags.ObjectType)]
    public class CodeEditorBuilder<FunBlazorGeneric> : EditorBuilder<FunBlazorGeneric> where FunBlazorGeneric : IComponent
    {
        /// <summary>
        /// The CustomOperation string is the keyword written inside the F# builder expression.
        /// render is the fragment accumulated from earlier operations, and fn is a handler that
        /// finishes synchronously. InlineIfLambda lets the F# compiler inline a lambda passed in
        /// these positions when the call is inlined, instead of allocating a closure for it.
        /// </summary>
        [CustomOperation("OnDidChangeModelContent")]
        public AttrRenderFragment OnDidChangeModelContent([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<ModelContentChangedEvent, Microsoft.FSharp.Core.Unit> fn)
        {
            // Content changes use a dedicated binding class rather than the generic
            // EventAttribute, and no event-name string is passed. Which event this binding targets
            // is therefore fixed by that class, not by an argument at this call.
            return new AttrRenderFragment(new MonacoEvents.Builders.ModelContentChangedBinding(render, fn).Invoke);
        }

        /// <summary>
        /// Shares its keyword with the overload above. F# picks this one when the handler returns
        /// Task&lt;unit&gt;, so the handler can await work before the event counts as handled.
        /// </summary>
        [CustomOperation("OnDidChangeModelContent")]
        public AttrRenderFragment OnDidChangeModelContent([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<ModelContentChangedEvent, Task<Microsoft.FSharp.Core.Unit>> fn)
        {
            // The async binding is built from the same two arguments as the synchronous one. Only
            // the handler's return type differs between the two forms.
            return new AttrRenderFragment(new MonacoEvents.Builders.ModelContentChangedAsyncBinding(render, fn).Invoke);
        }

        /// <summary>
        /// Language changes also use dedicated binding classes with no name string, like content
        /// changes.
        /// </summary>
        [CustomOperation("OnDidChangeModelLanguage")]
        public AttrRenderFragment OnDidChangeModelLanguage([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<ModelLanguageChangedEvent, Microsoft.FSharp.Core.Unit> fn)
        {
            // The returned fragment captures the binding, and the binding holds render. Later
            // operations in the same expression wrap this fragment in turn.
            return new AttrRenderFragment(new MonacoEvents.Builders.ModelLanguageChangedBinding(render, fn).Invoke);
        }

        [CustomOperation("OnDidChangeModelLanguage")]
        public AttrRenderFragment OnDidChangeModelLanguage([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<ModelLanguageChangedEvent, Task<Microsoft.FSharp.Core.Unit>> fn)
        {
            // Task-returning counterpart of the language-change binding, chosen when fn returns
            // Task<unit>.
            return new AttrRenderFragment(new MonacoEvents.Builders.ModelLanguageChangedAsyncBinding(render, fn).Invoke);
        }

        /// <summary>
        /// Language-configuration changes follow the same dedicated-binding pattern as the two
        /// events above. The handler receives a ModelLanguageConfigurationChangedEvent.
        /// </summary>
        [CustomOperation("OnDidChangeModelLanguageConfiguration")]
        public AttrRenderFragment OnDidChangeModelLanguageConfiguration([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<ModelLanguageConfigurationChangedEvent, Microsoft.FSharp.Core.Unit> fn)
        {
            return new AttrRenderFragment(new MonacoEvents.Builders.ModelLanguageConfigurationChangedBinding(render, fn).Invoke);
        }

        [CustomOperation("OnDidChangeModelLanguageConfiguration")]
        public AttrRenderFragment OnDidChangeModelLanguageConfiguration([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<ModelLanguageConfigurationChangedEvent, Task<Microsoft.FSharp.Core.Unit>> fn)
        {
            // The async variant again needs only render and fn; the event identity comes from the
            // binding type.
            return new AttrRenderFragment(new MonacoEvents.Builders.ModelLanguageConfigurationChangedAsyncBinding(render, fn).Invoke);
        }

        [CustomOperation("OnDidChangeModelOptions")]
        public AttrRenderFragment OnDidChangeModelOptions([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<ModelOptionsChangedEvent, Microsoft.FSharp.Core.Unit> fn)
        {
            // The synchronous options-changed overload still uses a dedicated binding class. Its
            // Task overload below uses the generic EventTaskAttribute with a name string, so the
            // two forms of this one event go through different classes.
            return new AttrRenderFragment(new MonacoEvents.Builders.ModelOptionsChangedBinding(render, fn).Invoke);
        }

        [CustomOperation("OnDidChangeModelOptions")]
        public AttrRenderFragment OnDidChangeModelOptions([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<ModelOptionsChangedEvent, Task<Microsoft.FSharp.Core.Unit>> fn)
        {
            // From here on, events go through EventTaskAttribute<T> or EventAttribute<T>. These
            // are typed by the payload and given the event name as a string. In every generic call
            // the string equals the CustomOperation name, so keep the two identical when adding or
            // renaming an event.
            return new AttrRenderFragment(new MonacoEvents.Builders.EventTaskAttribute<ModelOptionsChangedEvent>(render, "OnDidChangeModelOptions", fn).Invoke);
        }

        /// <summary>
        /// Configuration changes deliver a ConfigurationChangedEvent. The synchronous form uses
        /// EventAttribute&lt;T&gt;, the plain-handler counterpart of EventTaskAttribute&lt;T&gt;.
        /// </summary>
        [CustomOperation("OnDidChangeConfiguration")]
        public AttrRenderFragment OnDidChangeConfiguration([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<ConfigurationChangedEvent, Microsoft.FSharp.Core.Unit> fn)
        {
            // Arguments are the previous fragment, the event name and the handler, in that order,
            // for every generic EventAttribute call here.
            return new AttrRenderFragment(new MonacoEvents.Builders.EventAttribute<ConfigurationChangedEvent>(render, "OnDidChangeConfiguration", fn).Invoke);
        }

        [CustomOperation("OnDidChangeConfiguration")]
        public AttrRenderFragment OnDidChangeConfiguration([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<ConfigurationChangedEvent, Task<Microsoft.FSharp.Core.Unit>> fn)
        {
            // Same name string as the synchronous overload; only the binding class and the
            // handler's return type change.
            return new AttrRenderFragment(new MonacoEvents.Builders.EventTaskAttribute<ConfigurationChangedEvent>(render, "OnDidChangeConfiguration", fn).Invoke);
        }

        /// <summary>
        /// Cursor position and cursor selection have separate payload types, so a handler written
        /// for one will not type-check against the other.
        /// </summary>
        [CustomOperation("OnDidChangeCursorPosition")]
        public AttrRenderFragment OnDidChangeCursorPosition([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<CursorPositionChangedEvent, Microsoft.FSharp.Core.Unit> fn)
        {
            return new AttrRenderFragment(new MonacoEvents.Builders.EventAttribute<CursorPositionChangedEvent>(render, "OnDidChangeCursorPosition", fn).Invoke);
        }

        [CustomOperation("OnDidChangeCursorPosition")]
        public AttrRenderFragment OnDidChangeCursorPosition([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<CursorPositionChangedEvent, Task<Microsoft.FSharp.Core.Unit>> fn)
        {
            // Async cursor-position hook. The handler's Task<unit> result lets it await before it
            // completes.
            return new AttrRenderFragment(new MonacoEvents.Builders.EventTaskAttribute<CursorPositionChangedEvent>(render, "OnDidChangeCursorPosition", fn).Invoke);
        }

        /// <summary>
        /// Selection changes carry a CursorSelectionChangedEvent and follow the same generic
        /// pattern with their own name string.
        /// </summary>
        [CustomOperation("OnDidChangeCursorSelection")]
        public AttrRenderFragment OnDidChangeCursorSelection([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<CursorSelectionChangedEvent, Microsoft.FSharp.Core.Unit> fn)
        {
            return new AttrRenderFragment(new MonacoEvents.Builders.EventAttribute<CursorSelectionChangedEvent>(render, "OnDidChangeCursorSelection", fn).Invoke);
        }

        [CustomOperation("OnDidChangeCursorSelection")]
        public AttrRenderFragment OnDidChangeCursorSelection([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<CursorSelectionChangedEvent, Task<Microsoft.FSharp.Core.Unit>> fn)
        {
            // Async selection hook; EventTaskAttribute<T> is used with the selection payload type.
            return new AttrRenderFragment(new MonacoEvents.Builders.EventTaskAttribute<CursorSelectionChangedEvent>(render, "OnDidChangeCursorSelection", fn).Invoke);
        }

        /// <summary>
        /// OnWillChangeModel and OnDidChangeModel share the ModelChangedEvent payload type. Only
        /// the name string tells their bindings apart, so a wrong string would bind a handler under
        /// the other name.
        /// </summary>
        [CustomOperation("OnWillChangeModel")]
        public AttrRenderFragment OnWillChangeModel([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<ModelChangedEvent, Microsoft.FSharp.Core.Unit> fn)
        {
            return new AttrRenderFragment(new MonacoEvents.Builders.EventAttribute<ModelChangedEvent>(render, "OnWillChangeModel", fn).Invoke);
        }

        [CustomOperation("OnWillChangeModel")]
        public AttrRenderFragment OnWillChangeModel([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<ModelChangedEvent, Task<Microsoft.FSharp.Core.Unit>> fn)
        {
            // Task-returning form of the will-change hook, typed on the same ModelChangedEvent
            // payload.
            return new AttrRenderFragment(new MonacoEvents.Builders.EventTaskAttribute<ModelChangedEvent>(render, "OnWillChangeModel", fn).Invoke);
        }

        /// <summary>
        /// Same payload type as OnWillChangeModel above; the name string is the only difference
        /// between the two generic calls.
        /// </summary>
        [CustomOperation("OnDidChangeModel")]
        public AttrRenderFragment OnDidChangeModel([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<ModelChangedEvent, Microsoft.FSharp.Core.Unit> fn)
        {
            return new AttrRenderFragment(new MonacoEvents.Builders.EventAttribute<ModelChangedEvent>(render, "OnDidChangeModel", fn).Invoke);
        }

        [CustomOperation("OnDidChangeModel")]
        public AttrRenderFragment OnDidChangeModel([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<ModelChangedEvent, Task<Microsoft.FSharp.Core.Unit>> fn)
        {
            // Async did-change hook; keep its string in step with the synchronous overload above.
            return new AttrRenderFragment(new MonacoEvents.Builders.EventTaskAttribute<ModelChangedEvent>(render, "OnDidChangeModel", fn).Invoke);
        }

        /// <summary>
        /// Decoration changes have their own payload type, ModelDecorationsChangedEvent, and follow
        /// the generic pattern.
        /// </summary>
        [CustomOperation("OnDidChangeModelDecorations")]
        public AttrRenderFragment OnDidChangeModelDecorations([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<ModelDecorationsChangedEvent, Microsoft.FSharp.Core.Unit> fn)
        {
            return new AttrRenderFragment(new MonacoEvents.Builders.EventAttribute<ModelDecorationsChangedEvent>(render, "OnDidChangeModelDecorations", fn).Invoke);
        }

        [CustomOperation("OnDidChangeModelDecorations")]
        public AttrRenderFragment OnDidChangeModelDecorations([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<ModelDecorationsChangedEvent, Task<Microsoft.FSharp.Core.Unit>> fn)
        {
            // Async decoration hook with the same event name as its synchronous pair.
            return new AttrRenderFragment(new MonacoEvents.Builders.EventTaskAttribute<ModelDecorationsChangedEvent>(render, "OnDidChangeModelDecorations", fn).Invoke);
        }

        /// <summary>
        /// Focus and blur events pass no payload, so the handler takes unit and UnitEventAttribute
        /// replaces EventAttribute&lt;T&gt;. The name string is the only argument that differs
        /// between these unit-event calls.
        /// </summary>
        [CustomOperation("OnDidFocusEditorText")]
        public AttrRenderFragment OnDidFocusEditorText([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> fn)
        {
            return new AttrRenderFragment(new MonacoEvents.Builders.UnitEventAttribute(render, "OnDidFocusEditorText", fn).Invoke);
        }

        [CustomOperation("OnDidFocusEditorText")]
        public AttrRenderFragment OnDidFocusEditorText([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Microsoft.FSharp.Core.Unit, Task<Microsoft.FSharp.Core.Unit>> fn)
        {
            // UnitEventTaskAttribute is the unit-payload counterpart of EventTaskAttribute<T>, for
            // a handler of type unit -> Task<unit>.
            return new AttrRenderFragment(new MonacoEvents.Builders.UnitEventTaskAttribute(render, "OnDidFocusEditorText", fn).Invoke);
        }

        /// <summary>
        /// Blur of the editor text; same unit-handler shape as the focus hook above.
        /// </summary>
        [CustomOperation("OnDidBlurEditorText")]
        public AttrRenderFragment OnDidBlurEditorText([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> fn)
        {
            return new AttrRenderFragment(new MonacoEvents.Builders.UnitEventAttribute(render, "OnDidBlurEditorText", fn).Invoke);
        }

        [CustomOperation("OnDidBlurEditorText")]
        public AttrRenderFragment OnDidBlurEditorText([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Microsoft.FSharp.Core.Unit, Task<Microsoft.FSharp.Core.Unit>> fn)
        {
            // Async blur hook; the string must stay distinct from the focus hook, since the two
            // calls are otherwise identical.
            return new AttrRenderFragment(new MonacoEvents.Builders.UnitEventTaskAttribute(render, "OnDidBlurEditorText", fn).Invoke);
        }

        /// <summary>
        /// Widget-level focus uses its own name, separate from the text-level focus above, with the
        /// same unit binding class.
        /// </summary>
        [CustomOperation("OnDidFocusEditorWidget")]
        public AttrRenderFragment OnDidFocusEditorWidget([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> fn)
        {
            return new AttrRenderFragment(new MonacoEvents.Builders.UnitEventAttribute(render, "OnDidFocusEditorWidget", fn).Invoke);
        }

        [CustomOperation("OnDidFocusEditorWidget")]
        public AttrRenderFragment OnDidFocusEditorWidget([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Microsoft.FSharp.Core.Unit, Task<Microsoft.FSharp.Core.Unit>> fn)
        {
            // Async widget focus hook, differing from the text-focus call only in its string.
            return new AttrRenderFragment(new MonacoEvents.Builders.UnitEventTaskAttribute(render, "OnDidFocusEditorWidget", fn).Invoke);
        }

        /// <summary>
        /// Widget blur mirrors widget focus; both use the unit binding classes.
        /// </summary>
        [CustomOperation("OnDidBlurEditorWidget")]
        public AttrRenderFragment OnDidBlurEditorWidget([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> fn)
        {
            return new AttrRenderFragment(new MonacoEvents.Builders.UnitEventAttribute(render, "OnDidBlurEditorWidget", fn).Invoke);
        }

        [CustomOperation("OnDidBlurEditorWidget")]
        public AttrRenderFragment OnDidBlurEditorWidget([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Microsoft.FSharp.Core.Unit, Task<Microsoft.FSharp.Core.Unit>> fn)
        {
            // Async widget blur hook with a unit handler that returns a Task.
            return new AttrRenderFragment(new MonacoEvents.Builders.UnitEventTaskAttribute(render, "OnDidBlurEditorWidget", fn).Invoke);
        }

        /// <summary>
        /// Composition start and end also carry no payload and follow the unit-event pattern with
        /// their own name strings.
        /// </summary>
        [CustomOperation("OnDidCompositionStart")]
        public AttrRenderFragment OnDidCompositionStart([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> fn)
        {
            return new AttrRenderFragment(new MonacoEvents.Builders.UnitEventAttribute(render, "OnDidCompositionStart", fn).Invoke);
        }

        [CustomOperation("OnDidCompositionStart")]
        public AttrRenderFragment OnDidCompositionStart([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Microsoft.FSharp.Core.Unit, Task<Microsoft.FSharp.Core.Unit>> fn)
        {
            // Async composition-start hook; the handler gets unit and returns Task<unit>.
            return new AttrRenderFragment(new MonacoEvents.Builders.UnitEventTaskAttribute(render, "OnDidCompositionStart", fn).Invoke);
        }

        [CustomOperation("OnDidCompositionEnd")]
        public AttrRenderFragment OnDidCompositionEnd([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> fn)
        {
            // Composition end, paired with OnDidCompositionStart above; only the string
            // distinguishes their bindings.
            return new AttrRenderFragment(new MonacoEvents.Builders.UnitEventAttribute(render, "OnDidCompositionEnd", fn).Invoke);
        }

        [CustomOperation("OnDidCompositionEnd")]
        public AttrRenderFragment OnDidCompositionEnd([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<Microsoft.FSharp.Core.Unit, Task<Microsoft.FSharp.Core.Unit>> fn)
        {
            // Async composition-end hook.
            return new AttrRenderFragment(new MonacoEvents.Builders.UnitEventTaskAttribute(render, "OnDidCompositionEnd", fn).Invoke);
        }

        /// <summary>
        /// Paste delivers a PasteEvent to the handler through the generic typed binding.
        /// </summary>
        [CustomOperation("OnDidPaste")]
        public AttrRenderFragment OnDidPaste([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<PasteEvent, Microsoft.FSharp.Core.Unit> fn)
        {
            return new AttrRenderFragment(new MonacoEvents.Builders.EventAttribute<PasteEvent>(render, "OnDidPaste", fn).Invoke);
        }

        [CustomOperation("OnDidPaste")]
        public AttrRenderFragment OnDidPaste([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<PasteEvent, Task<Microsoft.FSharp.Core.Unit>> fn)
        {
            // Async paste hook with the same name string as the synchronous overload.
            return new AttrRenderFragment(new MonacoEvents.Builders.EventTaskAttribute<PasteEvent>(render, "OnDidPaste", fn).Invoke);
        }

        /// <summary>
        /// OnMouseUp, OnMouseDown, OnContextMenu and OnMouseMove all share the EditorMouseEvent
        /// payload. As with the model-change pair, the string alone keeps their bindings apart.
        /// </summary>
        [CustomOperation("OnMouseUp")]
        public AttrRenderFragment OnMouseUp([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<EditorMouseEvent, Microsoft.FSharp.Core.Unit> fn)
        {
            return new AttrRenderFragment(new MonacoEvents.Builders.EventAttribute<EditorMouseEvent>(render, "OnMouseUp", fn).Invoke);
        }

        [CustomOperation("OnMouseUp")]
        public AttrRenderFragment OnMouseUp([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<EditorMouseEvent, Task<Microsoft.FSharp.Core.Unit>> fn)
        {
            // Async mouse-up hook typed on EditorMouseEvent.
            return new AttrRenderFragment(new MonacoEvents.Builders.EventTaskAttribute<EditorMouseEvent>(render, "OnMouseUp", fn).Invoke);
        }

        /// <summary>
        /// Mouse-down hook; same payload type and binding class as mouse-up, with a different name
        /// string.
        /// </summary>
        [CustomOperation("OnMouseDown")]
        public AttrRenderFragment OnMouseDown([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<EditorMouseEvent, Microsoft.FSharp.Core.Unit> fn)
        {
            return new AttrRenderFragment(new MonacoEvents.Builders.EventAttribute<EditorMouseEvent>(render, "OnMouseDown", fn).Invoke);
        }

        [CustomOperation("OnMouseDown")]
        public AttrRenderFragment OnMouseDown([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<EditorMouseEvent, Task<Microsoft.FSharp.Core.Unit>> fn)
        {
            // Async mouse-down hook.
            return new AttrRenderFragment(new MonacoEvents.Builders.EventTaskAttribute<EditorMouseEvent>(render, "OnMouseDown", fn).Invoke);
        }

        /// <summary>
        /// The context-menu hook uses the mouse payload type, so its handler has the same signature
        /// as the mouse button handlers.
        /// </summary>
        [CustomOperation("OnContextMenu")]
        public AttrRenderFragment OnContextMenu([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<EditorMouseEvent, Microsoft.FSharp.Core.Unit> fn)
        {
            return new AttrRenderFragment(new MonacoEvents.Builders.EventAttribute<EditorMouseEvent>(render, "OnContextMenu", fn).Invoke);
        }

        [CustomOperation("OnContextMenu")]
        public AttrRenderFragment OnContextMenu([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<EditorMouseEvent, Task<Microsoft.FSharp.Core.Unit>> fn)
        {
            // Async context-menu hook.
            return new AttrRenderFragment(new MonacoEvents.Builders.EventTaskAttribute<EditorMouseEvent>(render, "OnContextMenu", fn).Invoke);
        }

        /// <summary>
        /// The mouse-move hook shares the EditorMouseEvent payload with the other mouse hooks
        /// above.
        /// </summary>
        [CustomOperation("OnMouseMove")]
        public AttrRenderFragment OnMouseMove([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<EditorMouseEvent, Microsoft.FSharp.Core.Unit> fn)
        {
            return new AttrRenderFragment(new MonacoEvents.Builders.EventAttribute<EditorMouseEvent>(render, "OnMouseMove", fn).Invoke);
        }

        [CustomOperation("OnMouseMove")]
        public AttrRenderFragment OnMouseMove([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<EditorMouseEvent, Task<Microsoft.FSharp.Core.Unit>> fn)
        {
            // Async mouse-move hook. The Task handler is bound the same way as every other async
            // operation here.
            return new AttrRenderFragment(new MonacoEvents.Builders.EventTaskAttribute<EditorMouseEvent>(render, "OnMouseMove", fn).Invoke);
        }

        /// <summary>
        /// Mouse leave uses PartialEditorMouseEvent, unlike the other mouse hooks, so a handler
        /// written for EditorMouseEvent does not fit this operation.
        /// </summary>
        [CustomOperation("OnMouseLeave")]
        public AttrRenderFragment OnMouseLeave([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<PartialEditorMouseEvent, Microsoft.FSharp.Core.Unit> fn)
        {
            return new AttrRenderFragment(new MonacoEvents.Builders.EventAttribute<PartialEditorMouseEvent>(render, "OnMouseLeave", fn).Invoke);
        }

        [CustomOperation("OnMouseLeave")]
        public AttrRenderFragment OnMouseLeave([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<PartialEditorMouseEvent, Task<Microsoft.FSharp.Core.Unit>> fn)
        {
            // Async mouse-leave hook typed on PartialEditorMouseEvent.
            return new AttrRenderFragment(new MonacoEvents.Builders.EventTaskAttribute<PartialEditorMouseEvent>(render, "OnMouseLeave", fn).Invoke);
        }

        /// <summary>
        /// Key up and key down share the KeyboardEvent payload; only the string distinguishes them.
        /// </summary>
        [CustomOperation("OnKeyUp")]
        public AttrRenderFragment OnKeyUp([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<KeyboardEvent, Microsoft.FSharp.Core.Unit> fn)
        {
            return new AttrRenderFragment(new MonacoEvents.Builders.EventAttribute<KeyboardEvent>(render, "OnKeyUp", fn).Invoke);
        }

        [CustomOperation("OnKeyUp")]
        public AttrRenderFragment OnKeyUp([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<KeyboardEvent, Task<Microsoft.FSharp.Core.Unit>> fn)
        {
            // Async key-up hook.
            return new AttrRenderFragment(new MonacoEvents.Builders.EventTaskAttribute<KeyboardEvent>(render, "OnKeyUp", fn).Invoke);
        }

        [CustomOperation("OnKeyDown")]
        public AttrRenderFragment OnKeyDown([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<KeyboardEvent, Microsoft.FSharp.Core.Unit> fn)
        {
            // Key-down hook; same payload and binding class as key-up.
            return new AttrRenderFragment(new MonacoEvents.Builders.EventAttribute<KeyboardEvent>(render, "OnKeyDown", fn).Invoke);
        }

        [CustomOperation("OnKeyDown")]
        public AttrRenderFragment OnKeyDown([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<KeyboardEvent, Task<Microsoft.FSharp.Core.Unit>> fn)
        {
            // Async key-down hook with a Task<unit> handler.
            return new AttrRenderFragment(new MonacoEvents.Builders.EventTaskAttribute<KeyboardEvent>(render, "OnKeyDown", fn).Invoke);
        }

        /// <summary>
        /// The layout hook's payload is EditorLayoutInfo itself rather than a separate event type,
        /// so the handler receives the layout data directly.
        /// </summary>
        [CustomOperation("OnDidLayoutChange")]
        public AttrRenderFragment OnDidLayoutChange([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<EditorLayoutInfo, Microsoft.FSharp.Core.Unit> fn)
        {
            return new AttrRenderFragment(new MonacoEvents.Builders.EventAttribute<EditorLayoutInfo>(render, "OnDidLayoutChange", fn).Invoke);
        }

        [CustomOperation("OnDidLayoutChange")]
        public AttrRenderFragment OnDidLayoutChange([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<EditorLayoutInfo, Task<Microsoft.FSharp.Core.Unit>> fn)
        {
            // Async layout hook, typed on EditorLayoutInfo like its synchronous pair.
            return new AttrRenderFragment(new MonacoEvents.Builders.EventTaskAttribute<EditorLayoutInfo>(render, "OnDidLayoutChange", fn).Invoke);
        }


        /// <summary>
        /// Content size changes carry a ContentSizeChangedEvent through the generic typed binding.
        /// </summary>
        [CustomOperation("OnDidContentSizeChange")]
        public AttrRenderFragment OnDidContentSizeChange([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<ContentSizeChangedEvent, Microsoft.FSharp.Core.Unit> fn)
        {
            return new AttrRenderFragment(new MonacoEvents.Builders.EventAttribute<ContentSizeChangedEvent>(render, "OnDidContentSizeChange", fn).Invoke);
        }

        [CustomOperation("OnDidContentSizeChange")]
        public AttrRenderFragment OnDidContentSizeChange([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<ContentSizeChangedEvent, Task<Microsoft.FSharp.Core.Unit>> fn)
        {
            // Async content-size hook with the same name string as the synchronous overload.
            return new AttrRenderFragment(new MonacoEvents.Builders.EventTaskAttribute<ContentSizeChangedEvent>(render, "OnDidContentSizeChange", fn).Invoke);
        }

        /// <summary>
        /// Scroll changes deliver a ScrollEvent; this and its async pair follow the generic pattern
        /// like the other typed events.
        /// </summary>
        [CustomOperation("OnDidScrollChange")]
        public AttrRenderFragment OnDidScrollChange([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<ScrollEvent, Microsoft.FSharp.Core.Unit> fn)
        {
            return new AttrRenderFragment(new MonacoEvents.Builders.EventAttribute<ScrollEvent>(render, "OnDidScrollChange", fn).Invoke);
        }

        [CustomOperation("OnDidScrollChange")]
        public AttrRenderFragment OnDidScrollChange([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<ScrollEvent, Task<Microsoft.FSharp.Core.Unit>> fn)
        {
            // Async scroll hook. Like every operation in the class, it returns a new fragment and
            // does not change render.
            return new AttrRenderFragment(new MonacoEvents.Builders.EventTaskAttribute<ScrollEvent>(render, "OnDidScrollChange", fn).Invoke);
        }

    }
}
