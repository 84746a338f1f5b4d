/*
 * Extends Fun.Blazor attribute fragments with Monaco editor event handlers. Each method returns a
 * new fragment that first renders the fragment it was called on, then adds one EventCallback
 * attribute named after the event plus "Original", and returns the next free sequence number.
 * Calls can be chained, and each link adds its attribute after all earlier ones. Every event
 * except dispose has one overload for an async F# function returning Task<Unit> and one for a
 * synchronous function returning Unit.
 */
using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using _Editor = BlazorMonaco.Editor;
namespace MonacoEvents;
static partial class Builders{
/// <summary>
/// The dispose callback carries no event data, so the F# function is given unit, which is null at
/// runtime; hence fn.Invoke(null!).
/// </summary>
public static AttrRenderFragment OnDidDispose(this AttrRenderFragment render, FSharpFunc<Unit, Task<Unit>> fn)
=> (comp,  builder, index) => {
// The earlier fragment writes its frames starting at index and returns the next unused sequence
// number. This attribute takes that number and hands on one more, so with index 0 and one earlier
// attribute, index2 is 1 and the result is 2.
var index2 = render(comp, builder, index);
// Task<Unit> is a Task, so this lambda binds to the Func<Task> overload and the handler is
// awaited. Passing comp as receiver lets Blazor re-render that component after the handler runs,
// when it handles events.
builder.AddAttribute(index2,"OnDidDisposeOriginal", EventCallback.Factory.Create(comp, () => fn.Invoke(null!)));
return index2+1;
};
public static AttrRenderFragment OnDidInit(this AttrRenderFragment render, FSharpFunc<Unit, Task<Unit>> fn)
=> (comp,  builder, index) => {
var index2 = render(comp, builder, index);
builder.AddAttribute(index2,"OnDidInitOriginal", EventCallback.Factory.Create(comp, () => fn.Invoke(null!)));
return index2+1;
};
/// <summary>
/// In the synchronous overload, the lambda's Unit result is discarded because it binds to the
/// Action overload. The handler runs to completion before the event finishes.
/// </summary>
public static AttrRenderFragment OnDidInit(this AttrRenderFragment render, FSharpFunc<Unit, Unit> fn)
=> (comp,  builder, index) => {
var index2 = render(comp, builder, index);
builder.AddAttribute(index2,"OnDidInitOriginal", EventCallback.Factory.Create(comp, () => fn.Invoke(null!)));
return index2+1;
};
public static AttrRenderFragment OnDidChangeModelContent(this AttrRenderFragment render, FSharpFunc<_Editor.ModelContentChangedEvent, Task<Unit>> fn)
=> (comp,  builder, index) => {
var index2 = render(comp, builder, index);
// The explicit type argument selects the typed Create<T>, so the editor's change event object
// reaches the F# function unchanged.
builder.AddAttribute(index2,"OnDidChangeModelContentOriginal", EventCallback.Factory.Create<_Editor.ModelContentChangedEvent>(comp, x => fn.Invoke(x)));
return index2+1;
};
public static AttrRenderFragment OnDidChangeModelContent(this AttrRenderFragment render, FSharpFunc<_Editor.ModelContentChangedEvent, Unit> fn)
=> (comp,  builder, index) => {
var index2 = render(comp, builder, index);
// The function returns Unit instead of a task, so the callback completes as soon as it returns.
builder.AddAttribute(index2,"OnDidChangeModelContentOriginal", EventCallback.Factory.Create<_Editor.ModelContentChangedEvent>(comp, x => fn.Invoke(x)));
return index2+1;
};
public static AttrRenderFragment OnDidChangeModelLanguage(this AttrRenderFragment render, FSharpFunc<_Editor.ModelLanguageChangedEvent, Task<Unit>> fn)
=> (comp,  builder, index) => {
var index2 = render(comp, builder, index);
builder.AddAttribute(index2,"OnDidChangeModelLanguageOriginal", EventCallback.Factory.Create<_Editor.ModelLanguageChangedEvent>(comp, x => fn.Invoke(x)));
return index2+1;
};
public static AttrRenderFragment OnDidChangeModelLanguage(this AttrRenderFragment render, FSharpFunc<_Editor.ModelLanguageChangedEvent, Unit> fn)
=> (comp,  builder, index) => {
var index2 = render(comp, builder, index);
// The attribute name is the same as in the async overload, so only one handler per event can be
// set on a component.
builder.AddAttribute(index2,"OnDidChangeModelLanguageOriginal", EventCallback.Factory.Create<_Editor.ModelLanguageChangedEvent>(comp, x => fn.Invoke(x)));
return index2+1;
};
public static AttrRenderFragment OnDidChangeModelLanguageConfiguration(this AttrRenderFragment render, FSharpFunc<_Editor.ModelLanguageConfigurationChangedEvent, Task<Unit>> fn)
=> (comp,  builder, index) => {
var index2 = render(comp, builder, index);
builder.AddAttribute(index2,"OnDidChangeModelLanguageConfigurationOriginal", EventCallback.Factory.Create<_Editor.ModelLanguageConfigurationChangedEvent>(comp, x => fn.Invoke(x)));
return index2+1;
};
public static AttrRenderFragment OnDidChangeModelLanguageConfiguration(this AttrRenderFragment render, FSharpFunc<_Editor.ModelLanguageConfigurationChangedEvent, Unit> fn)
=> (comp,  builder, index) => {
var index2 = render(comp, builder, index);
builder.AddAttribute(index2,"OnDidChangeModelLanguageConfigurationOriginal", EventCallback.Factory.Create<_Editor.ModelLanguageConfigurationChangedEvent>(comp, x => fn.Invoke(x)));
return index2+1;
};
public static AttrRenderFragment OnDidChangeModelOptions(this AttrRenderFragment render, FSharpFunc<_Editor.ModelOptionsChangedEvent, Task<Unit>> fn)
=> (comp,  builder, index) => {
var index2 = render(comp, builder, index);
builder.AddAttribute(index2,"OnDidChangeModelOptionsOriginal", EventCallback.Factory.Create<_Editor.ModelOptionsChangedEvent>(comp, x => fn.Invoke(x)));
return index2+1;
};
public static AttrRenderFragment OnDidChangeModelOptions(this AttrRenderFragment render, FSharpFunc<_Editor.ModelOptionsChangedEvent, Unit> fn)
=> (comp,  builder, index) => {
var index2 = render(comp, builder, index);
builder.AddAttribute(index2,"OnDidChangeModelOptionsOriginal", EventCallback.Factory.Create<_Editor.ModelOptionsChangedEvent>(comp, x => fn.Invoke(x)));
return index2+1;
};
public static AttrRenderFragment OnDidChangeConfiguration(this AttrRenderFragment render, FSharpFunc<_Editor.ConfigurationChangedEvent, Task<Unit>> fn)
=> (comp,  builder, index) => {
var index2 = render(comp, builder, index);
// This event comes from the editor's configuration rather than its model. Otherwise it is wired
// exactly like the model events above.
builder.AddAttribute(index2,"OnDidChangeConfigurationOriginal", EventCallback.Factory.Create<_Editor.ConfigurationChangedEvent>(comp, x => fn.Invoke(x)));
return index2+1;
};
public static AttrRenderFragment OnDidChangeConfiguration(this AttrRenderFragment render, FSharpFunc<_Editor.ConfigurationChangedEvent, Unit> fn)
=> (comp,  builder, index) => {
var index2 = render(comp, builder, index);
builder.AddAttribute(index2,"OnDidChangeConfigurationOriginal", EventCallback.Factory.Create<_Editor.ConfigurationChangedEvent>(comp, x => fn.Invoke(x)));
return index2+1;
};
}
