/*
 * Attaches handlers for Monaco editor model and cursor events (language, language configuration,
 * model options, configuration, cursor position, cursor selection) to Blazor components as
 * EventCallback attributes. Renderer types hold an earlier attribute fragment and a handler
 * function. Their Invoke runs that fragment, appends one attribute whose value is an EventCallback
 * around the handler, and returns the next free sequence index. Handler types adapt the
 * function-typed handler to a plain Action or Func delegate that the EventCallback factory
 * accepts. Synchronous forms discard a Unit result, while asynchronous forms pass on a Task that
 * the callback awaits.
 */
namespace MonacoEvents {
  internal static partial class Builders {

    /// <summary>
    /// Adapts a ModelLanguageChangedEvent handler function to a void method, so the Invoke method
    /// group can be bound to Action&lt;ModelLanguageChangedEvent&gt;. The function's Unit result is
    /// dropped.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
    internal sealed class ModelLanguageChangedHandler {
      /// <summary>
      /// Function run once per delivered event. The constructor does not check it for null, so a
      /// null value would only throw a NullReferenceException when an event arrives.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.ModelLanguageChangedEvent, global::Microsoft.FSharp.Core.Unit> Handler;

      public ModelLanguageChangedHandler(global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.ModelLanguageChangedEvent, global::Microsoft.FSharp.Core.Unit> handler) {
        this.Handler = handler;
      }

      /// <summary>
      /// Called through the EventCallback built in ModelLanguageChangedRenderer.Invoke. An
      /// exception thrown by the function propagates to whoever dispatches the callback.
      /// </summary>
      internal void Invoke(global::BlazorMonaco.Editor.ModelLanguageChangedEvent delegateArg0) {
        this.Handler.Invoke(delegateArg0);
      }
    }

    /// <summary>
    /// Render step that adds the language-changed callback attribute after whatever attributes an
    /// earlier fragment writes, chaining fragments by sequence index.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
    internal sealed class ModelLanguageChangedRenderer {
      /// <summary>
      /// Earlier fragment in the chain. It runs first, so its attributes come before the one added
      /// here.
      /// </summary>
      public global::Fun.Blazor.AttrRenderFragment render;
      public global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.ModelLanguageChangedEvent, global::Microsoft.FSharp.Core.Unit> Handler;

      public ModelLanguageChangedRenderer(global::Fun.Blazor.AttrRenderFragment render, global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.ModelLanguageChangedEvent, global::Microsoft.FSharp.Core.Unit> handler) {
        this.render = render;
        this.Handler = handler;
      }

      /// <summary>
      /// Returns the index just past the one it uses. Example: called with index 5, if render
      /// writes attributes at 5 and 6 and returns 7, the callback takes 7 and 8 is returned for the
      /// next fragment.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        // The earlier fragment must run first because its return value is the sequence number this
        // attribute has to use; reversing the steps would reuse or skip numbers.
        var index1 = render.Invoke(comp, builder, index);
        var delegateArg0 = new global::MonacoEvents.Builders.ModelLanguageChangedHandler(Handler);
        // An Action over the adapter's Invoke selects the synchronous factory overload, so the
        // callback's work is finished as soon as the handler returns.
        var action = new global::System.Action<global::BlazorMonaco.Editor.ModelLanguageChangedEvent>(delegateArg0.Invoke);
        // comp is the callback receiver, so Blazor dispatches the event through that component; a
        // ComponentBase receiver re-renders after the handler runs. The attribute lands on
        // whatever component frame is currently open in builder, and its name must match a
        // parameter there.
        builder.AddAttribute<global::BlazorMonaco.Editor.ModelLanguageChangedEvent>(index1, "OnDidChangeModelLanguageModified", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(comp, action));
        // Exactly one sequence number is consumed, for the single attribute written above.
        var num = index1 + 1;
        return num;
      }
    }

    /// <summary>
    /// Asynchronous counterpart of ModelLanguageChangedHandler, for functions that return
    /// Task&lt;Unit&gt; instead of Unit.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
    internal sealed class ModelLanguageChangedAsyncHandler {
      public global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.ModelLanguageChangedEvent, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> Handler;

      public ModelLanguageChangedAsyncHandler(global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.ModelLanguageChangedEvent, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> handler) {
        this.Handler = handler;
      }

      /// <summary>
      /// Task&lt;Unit&gt; derives from Task, so the handler's own task is returned as is. The
      /// EventCallback awaits it, and a faulted task raises its exception there.
      /// </summary>
      internal global::System.Threading.Tasks.Task Invoke(global::BlazorMonaco.Editor.ModelLanguageChangedEvent x) {
        return Handler.Invoke(x);
      }
    }

    /// <summary>
    /// Asynchronous form of the language-changed renderer. The fragment chaining and index
    /// arithmetic match the synchronous form; only the delegate type differs.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
    internal sealed class ModelLanguageChangedAsyncRenderer {
      public global::Fun.Blazor.AttrRenderFragment render;
      public global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.ModelLanguageChangedEvent, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> Handler;

      public ModelLanguageChangedAsyncRenderer(global::Fun.Blazor.AttrRenderFragment render, global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.ModelLanguageChangedEvent, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> handler) {
        this.render = render;
        this.Handler = handler;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        // Same ordering rule as the synchronous renderer: the earlier fragment's return value
        // decides where this attribute goes.
        var index1 = render.Invoke(comp, builder, index);
        var delegateArg0 = new global::MonacoEvents.Builders.ModelLanguageChangedAsyncHandler(Handler);
        // A Func returning Task selects the factory overload that awaits the handler, so the
        // callback completes only when the handler's task does.
        var func = new global::System.Func<global::BlazorMonaco.Editor.ModelLanguageChangedEvent, global::System.Threading.Tasks.Task>(delegateArg0.Invoke);
        // The attribute name is the same as in ModelLanguageChangedRenderer, so the receiving
        // component sees one parameter whichever form is used.
        builder.AddAttribute<global::BlazorMonaco.Editor.ModelLanguageChangedEvent>(index1, "OnDidChangeModelLanguageModified", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(comp, func));
        // Example: an input index n returned by the earlier fragment yields n + 1 here.
        var num = index1 + 1;
        return num;
      }
    }

    /// <summary>
    /// Wraps a handler for ModelLanguageConfigurationChangedEvent. Its Unit result is discarded
    /// because the Action built from Invoke returns void.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
    internal sealed class ModelLanguageConfigurationChangedHandler {
      /// <summary>
      /// Handler function for language-configuration events, kept unchanged for the lifetime of the
      /// adapter.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.ModelLanguageConfigurationChangedEvent, global::Microsoft.FSharp.Core.Unit> Handler;

      public ModelLanguageConfigurationChangedHandler(global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.ModelLanguageConfigurationChangedEvent, global::Microsoft.FSharp.Core.Unit> handler) {
        this.Handler = handler;
      }

      internal void Invoke(global::BlazorMonaco.Editor.ModelLanguageConfigurationChangedEvent delegateArg0) {
        this.Handler.Invoke(delegateArg0);
      }
    }

    /// <summary>
    /// Renderer for the language-configuration callback. Apart from the event type and attribute
    /// name, it follows the language-changed renderer step for step.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
    internal sealed class ModelLanguageConfigurationChangedRenderer {
      public global::Fun.Blazor.AttrRenderFragment render;
      public global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.ModelLanguageConfigurationChangedEvent, global::Microsoft.FSharp.Core.Unit> Handler;

      public ModelLanguageConfigurationChangedRenderer(global::Fun.Blazor.AttrRenderFragment render, global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.ModelLanguageConfigurationChangedEvent, global::Microsoft.FSharp.Core.Unit> handler) {
        this.render = render;
        this.Handler = handler;
      }

      /// <summary>
      /// Example: if the earlier fragment writes nothing and returns the index 0 it was given, the
      /// callback attribute is written at 0 and 1 is returned.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        var index1 = render.Invoke(comp, builder, index);
        // A new adapter and delegate are created on every call, wrapping the Handler field as it
        // stands at render time.
        var delegateArg0 = new global::MonacoEvents.Builders.ModelLanguageConfigurationChangedHandler(Handler);
        var action = new global::System.Action<global::BlazorMonaco.Editor.ModelLanguageConfigurationChangedEvent>(delegateArg0.Invoke);
        // The generic AddAttribute picks the overload that takes EventCallback<TArgument>, so the
        // typed callback reaches the component without being boxed to object.
        builder.AddAttribute<global::BlazorMonaco.Editor.ModelLanguageConfigurationChangedEvent>(index1, "OnDidChangeModelLanguageConfigurationModified", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(comp, action));
        var num = index1 + 1;
        return num;
      }
    }

    /// <summary>
    /// Asynchronous adapter for language-configuration events. It hands back the handler's task
    /// unchanged, typed as Task.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
    internal sealed class ModelLanguageConfigurationChangedAsyncHandler {
      public global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.ModelLanguageConfigurationChangedEvent, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> Handler;

      public ModelLanguageConfigurationChangedAsyncHandler(global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.ModelLanguageConfigurationChangedEvent, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> handler) {
        this.Handler = handler;
      }

      internal global::System.Threading.Tasks.Task Invoke(global::BlazorMonaco.Editor.ModelLanguageConfigurationChangedEvent x) {
        return Handler.Invoke(x);
      }
    }

    /// <summary>
    /// Asynchronous renderer for the language-configuration attribute. The factory receives a Func
    /// returning Task, so dispatch waits on the handler.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
    internal sealed class ModelLanguageConfigurationChangedAsyncRenderer {
      public global::Fun.Blazor.AttrRenderFragment render;
      public global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.ModelLanguageConfigurationChangedEvent, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> Handler;

      public ModelLanguageConfigurationChangedAsyncRenderer(global::Fun.Blazor.AttrRenderFragment render, global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.ModelLanguageConfigurationChangedEvent, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> handler) {
        this.render = render;
        this.Handler = handler;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        // The earlier fragment gets the same comp and builder, so every attribute in the chain
        // targets the same open component frame.
        var index1 = render.Invoke(comp, builder, index);
        var delegateArg0 = new global::MonacoEvents.Builders.ModelLanguageConfigurationChangedAsyncHandler(Handler);
        var func = new global::System.Func<global::BlazorMonaco.Editor.ModelLanguageConfigurationChangedEvent, global::System.Threading.Tasks.Task>(delegateArg0.Invoke);
        // Same attribute name as the synchronous language-configuration renderer; only the
        // callback's delegate type changes.
        builder.AddAttribute<global::BlazorMonaco.Editor.ModelLanguageConfigurationChangedEvent>(index1, "OnDidChangeModelLanguageConfigurationModified", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(comp, func));
        var num = index1 + 1;
        return num;
      }
    }

    /// <summary>
    /// Adapter for ModelOptionsChangedEvent handlers. It gives the function a void Invoke that the
    /// Action constructor can bind.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
    internal sealed class ModelOptionsChangedHandler {
      public global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.ModelOptionsChangedEvent, global::Microsoft.FSharp.Core.Unit> Handler;

      public ModelOptionsChangedHandler(global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.ModelOptionsChangedEvent, global::Microsoft.FSharp.Core.Unit> handler) {
        this.Handler = handler;
      }

      internal void Invoke(global::BlazorMonaco.Editor.ModelOptionsChangedEvent delegateArg0) {
        this.Handler.Invoke(delegateArg0);
      }
    }

    /// <summary>
    /// Adds the model-options callback attribute after the earlier fragment's attributes and
    /// advances the index by one.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
    internal sealed class ModelOptionsChangedRenderer {
      public global::Fun.Blazor.AttrRenderFragment render;
      public global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.ModelOptionsChangedEvent, global::Microsoft.FSharp.Core.Unit> Handler;

      public ModelOptionsChangedRenderer(global::Fun.Blazor.AttrRenderFragment render, global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.ModelOptionsChangedEvent, global::Microsoft.FSharp.Core.Unit> handler) {
        this.render = render;
        this.Handler = handler;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        // render may itself be a chain of earlier steps. Whatever index it returns is taken as the
        // next free slot without checking.
        var index1 = render.Invoke(comp, builder, index);
        var delegateArg0 = new global::MonacoEvents.Builders.ModelOptionsChangedHandler(Handler);
        var action = new global::System.Action<global::BlazorMonaco.Editor.ModelOptionsChangedEvent>(delegateArg0.Invoke);
        // Passing comp as receiver ties event dispatch to the component doing the rendering, not
        // to the component receiving the attribute.
        builder.AddAttribute<global::BlazorMonaco.Editor.ModelOptionsChangedEvent>(index1, "OnDidChangeModelOptionsModified", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(comp, action));
        var num = index1 + 1;
        return num;
      }
    }

    /// <summary>
    /// Asynchronous adapter for model-options events, returning the function's Task&lt;Unit&gt; as
    /// a Task.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
    internal sealed class ModelOptionsChangedAsyncHandler {
      public global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.ModelOptionsChangedEvent, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> Handler;

      public ModelOptionsChangedAsyncHandler(global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.ModelOptionsChangedEvent, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> handler) {
        this.Handler = handler;
      }

      internal global::System.Threading.Tasks.Task Invoke(global::BlazorMonaco.Editor.ModelOptionsChangedEvent x) {
        return Handler.Invoke(x);
      }
    }

    /// <summary>
    /// Asynchronous model-options renderer. Its chaining matches ModelOptionsChangedRenderer, and
    /// its Func delegate lets the callback await the handler.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
    internal sealed class ModelOptionsChangedAsyncRenderer {
      public global::Fun.Blazor.AttrRenderFragment render;
      public global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.ModelOptionsChangedEvent, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> Handler;

      public ModelOptionsChangedAsyncRenderer(global::Fun.Blazor.AttrRenderFragment render, global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.ModelOptionsChangedEvent, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> handler) {
        this.render = render;
        this.Handler = handler;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        var index1 = render.Invoke(comp, builder, index);
        var delegateArg0 = new global::MonacoEvents.Builders.ModelOptionsChangedAsyncHandler(Handler);
        // The delegate is bound to a new adapter instance, so this call's Handler value is the one
        // captured by the callback.
        var func = new global::System.Func<global::BlazorMonaco.Editor.ModelOptionsChangedEvent, global::System.Threading.Tasks.Task>(delegateArg0.Invoke);
        builder.AddAttribute<global::BlazorMonaco.Editor.ModelOptionsChangedEvent>(index1, "OnDidChangeModelOptionsModified", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(comp, func));
        var num = index1 + 1;
        return num;
      }
    }

    /// <summary>
    /// Adapter for ConfigurationChangedEvent handlers, with the same shape as the other synchronous
    /// adapters in this class.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
    internal sealed class ConfigurationChangedHandler2 {
      public global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.ConfigurationChangedEvent, global::Microsoft.FSharp.Core.Unit> Handler;

      public ConfigurationChangedHandler2(global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.ConfigurationChangedEvent, global::Microsoft.FSharp.Core.Unit> handler) {
        this.Handler = handler;
      }

      internal void Invoke(global::BlazorMonaco.Editor.ConfigurationChangedEvent delegateArg0) {
        // Runs the wrapped function and ignores its Unit result, which the Action signature cannot
        // carry.
        this.Handler.Invoke(delegateArg0);
      }
    }

    /// <summary>
    /// Renders the configuration-changed callback as one attribute following the earlier fragment's
    /// output.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
    internal sealed class ConfigurationChangedRenderer {
      public global::Fun.Blazor.AttrRenderFragment render;
      public global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.ConfigurationChangedEvent, global::Microsoft.FSharp.Core.Unit> Handler;

      public ConfigurationChangedRenderer(global::Fun.Blazor.AttrRenderFragment render, global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.ConfigurationChangedEvent, global::Microsoft.FSharp.Core.Unit> handler) {
        this.render = render;
        this.Handler = handler;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        var index1 = render.Invoke(comp, builder, index);
        var delegateArg0 = new global::MonacoEvents.Builders.ConfigurationChangedHandler2(Handler);
        var action = new global::System.Action<global::BlazorMonaco.Editor.ConfigurationChangedEvent>(delegateArg0.Invoke);
        // The EventCallback created here carries comp as its receiver. A receiver that handles
        // events itself gets to run its own post-event logic, such as re-rendering.
        builder.AddAttribute<global::BlazorMonaco.Editor.ConfigurationChangedEvent>(index1, "OnDidChangeConfigurationModified", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(comp, action));
        // Example: with the earlier fragment returning 12, the attribute is written at 12 and 13
        // is returned.
        var num = index1 + 1;
        return num;
      }
    }

    /// <summary>
    /// Asynchronous adapter for configuration-changed events.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
    internal sealed class ConfigurationChangedAsyncHandler {
      public global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.ConfigurationChangedEvent, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> Handler;

      public ConfigurationChangedAsyncHandler(global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.ConfigurationChangedEvent, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> handler) {
        this.Handler = handler;
      }

      internal global::System.Threading.Tasks.Task Invoke(global::BlazorMonaco.Editor.ConfigurationChangedEvent x) {
        // No await or continuation is added, so the returned task completes, faults or cancels
        // exactly as the handler's task does.
        return Handler.Invoke(x);
      }
    }

    /// <summary>
    /// Asynchronous configuration-changed renderer. It writes the same attribute name as the
    /// synchronous one, with a Task-returning delegate.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
    internal sealed class ConfigurationChangedAsyncRenderer {
      public global::Fun.Blazor.AttrRenderFragment render;
      public global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.ConfigurationChangedEvent, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> Handler;

      public ConfigurationChangedAsyncRenderer(global::Fun.Blazor.AttrRenderFragment render, global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.ConfigurationChangedEvent, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> handler) {
        this.render = render;
        this.Handler = handler;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        var index1 = render.Invoke(comp, builder, index);
        var delegateArg0 = new global::MonacoEvents.Builders.ConfigurationChangedAsyncHandler(Handler);
        // A Func with a Task result selects the awaiting factory overload, so dispatch completes
        // only after the handler's task.
        var func = new global::System.Func<global::BlazorMonaco.Editor.ConfigurationChangedEvent, global::System.Threading.Tasks.Task>(delegateArg0.Invoke);
        builder.AddAttribute<global::BlazorMonaco.Editor.ConfigurationChangedEvent>(index1, "OnDidChangeConfigurationModified", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(comp, func));
        var num = index1 + 1;
        return num;
      }
    }

    /// <summary>
    /// Adapter for CursorPositionChangedEvent handlers, exposing the function as a void method for
    /// Action binding.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
    internal sealed class CursorPositionChangedHandler {
      public global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.CursorPositionChangedEvent, global::Microsoft.FSharp.Core.Unit> Handler;

      public CursorPositionChangedHandler(global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.CursorPositionChangedEvent, global::Microsoft.FSharp.Core.Unit> handler) {
        this.Handler = handler;
      }

      internal void Invoke(global::BlazorMonaco.Editor.CursorPositionChangedEvent delegateArg0) {
        this.Handler.Invoke(delegateArg0);
      }
    }

    /// <summary>
    /// Renders the cursor-position callback attribute after the earlier fragment and returns the
    /// following index.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
    internal sealed class CursorPositionChangedRenderer {
      public global::Fun.Blazor.AttrRenderFragment render;
      public global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.CursorPositionChangedEvent, global::Microsoft.FSharp.Core.Unit> Handler;

      public CursorPositionChangedRenderer(global::Fun.Blazor.AttrRenderFragment render, global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.CursorPositionChangedEvent, global::Microsoft.FSharp.Core.Unit> handler) {
        this.render = render;
        this.Handler = handler;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        // The fragment must run before AddAttribute because its result is this attribute's
        // sequence number.
        var index1 = render.Invoke(comp, builder, index);
        var delegateArg0 = new global::MonacoEvents.Builders.CursorPositionChangedHandler(Handler);
        var action = new global::System.Action<global::BlazorMonaco.Editor.CursorPositionChangedEvent>(delegateArg0.Invoke);
        // The attribute name must match a parameter of the component open in builder; Blazor
        // rejects an unknown parameter name when it assigns parameters.
        builder.AddAttribute<global::BlazorMonaco.Editor.CursorPositionChangedEvent>(index1, "OnDidChangeCursorPositionModified", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(comp, action));
        var num = index1 + 1;
        return num;
      }
    }

    /// <summary>
    /// Asynchronous adapter for cursor-position events, returning the handler's task as a Task.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
    internal sealed class CursorPositionChangedAsyncHandler {
      public global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.CursorPositionChangedEvent, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> Handler;

      public CursorPositionChangedAsyncHandler(global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.CursorPositionChangedEvent, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> handler) {
        this.Handler = handler;
      }

      internal global::System.Threading.Tasks.Task Invoke(global::BlazorMonaco.Editor.CursorPositionChangedEvent x) {
        return Handler.Invoke(x);
      }
    }

    /// <summary>
    /// Asynchronous cursor-position renderer. The index and ordering rules match
    /// CursorPositionChangedRenderer, and the callback awaits the handler's task.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
    internal sealed class CursorPositionChangedAsyncRenderer {
      public global::Fun.Blazor.AttrRenderFragment render;
      public global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.CursorPositionChangedEvent, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> Handler;

      public CursorPositionChangedAsyncRenderer(global::Fun.Blazor.AttrRenderFragment render, global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.CursorPositionChangedEvent, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> handler) {
        this.render = render;
        this.Handler = handler;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        var index1 = render.Invoke(comp, builder, index);
        var delegateArg0 = new global::MonacoEvents.Builders.CursorPositionChangedAsyncHandler(Handler);
        var func = new global::System.Func<global::BlazorMonaco.Editor.CursorPositionChangedEvent, global::System.Threading.Tasks.Task>(delegateArg0.Invoke);
        builder.AddAttribute<global::BlazorMonaco.Editor.CursorPositionChangedEvent>(index1, "OnDidChangeCursorPositionModified", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(comp, func));
        // One attribute is written, so the returned index is exactly one past the fragment's
        // return value.
        var num = index1 + 1;
        return num;
      }
    }

    /// <summary>
    /// Adapter for CursorSelectionChangedEvent handlers, turning the function into a void Invoke
    /// for an Action delegate.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
    internal sealed class CursorSelectionChangedHandler {
      public global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.CursorSelectionChangedEvent, global::Microsoft.FSharp.Core.Unit> Handler;

      public CursorSelectionChangedHandler(global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.CursorSelectionChangedEvent, global::Microsoft.FSharp.Core.Unit> handler) {
        this.Handler = handler;
      }

      internal void Invoke(global::BlazorMonaco.Editor.CursorSelectionChangedEvent delegateArg0) {
        this.Handler.Invoke(delegateArg0);
      }
    }

    /// <summary>
    /// Renders the cursor-selection callback attribute after the earlier fragment and advances the
    /// sequence index by one.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
    internal sealed class CursorSelectionChangedRenderer {
      public global::Fun.Blazor.AttrRenderFragment render;
      public global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.CursorSelectionChangedEvent, global::Microsoft.FSharp.Core.Unit> Handler;

      public CursorSelectionChangedRenderer(global::Fun.Blazor.AttrRenderFragment render, global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.CursorSelectionChangedEvent, global::Microsoft.FSharp.Core.Unit> handler) {
        this.render = render;
        this.Handler = handler;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        var index1 = render.Invoke(comp, builder, index);
        var delegateArg0 = new global::MonacoEvents.Builders.CursorSelectionChangedHandler(Handler);
        var action = new global::System.Action<global::BlazorMonaco.Editor.CursorSelectionChangedEvent>(delegateArg0.Invoke);
        // The Action overload gives a callback whose work ends when the handler returns, with comp
        // receiving the dispatched event.
        builder.AddAttribute<global::BlazorMonaco.Editor.CursorSelectionChangedEvent>(index1, "OnDidChangeCursorSelectionModified", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(comp, action));
        // Example: an earlier fragment returning 3 puts this attribute at 3 and yields 4.
        var num = index1 + 1;
        return num;
      }
    }

    /// <summary>
    /// Asynchronous adapter for cursor-selection events, returning the function's Task&lt;Unit&gt;
    /// as a Task.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
    internal sealed class CursorSelectionChangedAsyncHandler {
      public global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.CursorSelectionChangedEvent, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> Handler;

      public CursorSelectionChangedAsyncHandler(global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.CursorSelectionChangedEvent, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> handler) {
        this.Handler = handler;
      }

      internal global::System.Threading.Tasks.Task Invoke(global::BlazorMonaco.Editor.CursorSelectionChangedEvent x) {
        // Returned directly rather than awaited, so no extra state machine wraps the handler's
        // task.
        return Handler.Invoke(x);
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
    internal sealed partial class CursorSelectionAsyncAttribute {
      /// <summary>
      /// Earlier attribute fragment held for chaining, in the same role as render in the renderer
      /// types.
      /// </summary>
      public global::Fun.Blazor.AttrRenderFragment render;
      /// <summary>
      /// Asynchronous cursor-selection handler whose function produces a Task&lt;Unit&gt; per
      /// event.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.CursorSelectionChangedEvent, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> Handler;

      /// <summary>
      /// The constructor only stores both values. No fragment runs and no attribute is written
      /// here.
      /// </summary>
      public CursorSelectionAsyncAttribute(global::Fun.Blazor.AttrRenderFragment render, global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.CursorSelectionChangedEvent, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> handler) {
        this.render = render;
        this.Handler = handler;
      }
    }
  }
}
