/*
 * Extends a render-fragment chain for MudBlazor grid and form components. Each binding class holds
 * an earlier Fun.Blazor.AttrRenderFragment and runs it first. It then writes one more named
 * attribute at the sequence number that fragment returned, and returns the next free number. Event
 * bindings wrap an F# handler in a small adapter object whose Invoke method becomes the .NET
 * delegate that EventCallback.Factory.Create accepts: action adapters drop the F# Unit result, and
 * task adapters pass the Task<Unit> on as a plain Task. Value bindings store a bool, string or
 * MudBlazor.Size and write it unchanged. Instances share no state; the threaded index is the only
 * thing that orders them.
 */
namespace AutocompleteRendering
{
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    using MudBlazor;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Threading.Tasks;

    internal static partial class FragmentBuilders
    {
        /// <summary>
        /// Adds a RowContextMenuClick callback whose argument is
        /// DataGridRowClickEventArgs&lt;T&gt;. The handler returns Task&lt;Unit&gt;, so the
        /// Func-to-Task overload of the factory is used.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class RowContextMenuClickBinding<T>
        {
            /// <summary>
            /// Earlier part of the chain. It must write its frames starting at the index it is
            /// given and return the first unused index, because this binding writes at exactly that
            /// number.
            /// </summary>
            public Fun.Blazor.AttrRenderFragment @render;
            /// <summary>
            /// Read each time Invoke runs and copied into a fresh adapter, so reassigning this
            /// field affects only renders that happen afterwards.
            /// </summary>
            public FSharpFunc<MudBlazor.DataGridRowClickEventArgs<T>, System.Threading.Tasks.Task<Microsoft.FSharp.Core.Unit>> @Handler;
            public RowContextMenuClickBinding(Fun.Blazor.AttrRenderFragment @render, FSharpFunc<MudBlazor.DataGridRowClickEventArgs<T>, System.Threading.Tasks.Task<Microsoft.FSharp.Core.Unit>> @fn)
            {
                this.render = @render;
                this.Handler = @fn;
            }
            /// <summary>
            /// Receives the component being rendered and the next sequence number, and returns the
            /// number after the one used here. For example, suppose render is entered at 3 and
            /// writes attributes 3 and 4. It returns 5, the callback goes at 5, and this method
            /// returns 6, which the next binding in the chain starts from.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent @comp, RenderTreeBuilder @builder, int @index)
            {
                // The inner fragment must run first. The attribute below reuses its returned
                // index, and reversing the order would give two frames the same sequence number.
                int @index2 = this.render(comp, builder, index);
                // Passing comp as the receiver makes Blazor dispatch the event through that
                // component; a ComponentBase-derived receiver re-renders after the handler's task
                // finishes. A new adapter and delegate are built on every render.
                @builder.AddAttribute(@index2, "RowContextMenuClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MudBlazor.DataGridRowClickEventArgs<T>>(comp, new System.Func<MudBlazor.DataGridRowClickEventArgs<T>, System.Threading.Tasks.Task>(new AutocompleteRendering.FragmentBuilders.RowContextMenuClickTaskAdapter<T>(Handler).Invoke)));
                // This binding consumes exactly one sequence number.
                return @index2 + 1;
            }
        }

        /// <summary>
        /// Gives a synchronous F# handler the Action&lt;T&gt; shape that the callback factory
        /// accepts for StartedEditingItem.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class StartedActionAdapter<T>
        {
            public FSharpFunc<T, Microsoft.FSharp.Core.Unit> @Handler;
            public StartedActionAdapter(FSharpFunc<T, Microsoft.FSharp.Core.Unit> @fn)
            {
                this.Handler = @fn;
            }
            /// <summary>
            /// Runs the handler once with the event argument. Any exception it throws propagates
            /// into Blazor's event dispatch.
            /// </summary>
            internal void Invoke(T @delegateArg0)
            {
                FSharpFunc<T, Microsoft.FSharp.Core.Unit> @fn = this.Handler;

                // The Unit result carries no information and is discarded, so the method fits a
                // void-returning Action<T>.
                Microsoft.FSharp.Core.Unit unit = fn.Invoke(@delegateArg0);
            }
        }

        /// <summary>
        /// Writes StartedEditingItem as an EventCallback&lt;T&gt; from a handler returning Unit. T
        /// is chosen by the caller and must match the type of the component parameter it is
        /// assigned to.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class StartedEditingItemBinding<T>
        {
            public Fun.Blazor.AttrRenderFragment @render;
            public FSharpFunc<T, Microsoft.FSharp.Core.Unit> @Handler;
            public StartedEditingItemBinding(Fun.Blazor.AttrRenderFragment @render, FSharpFunc<T, Microsoft.FSharp.Core.Unit> @fn)
            {
                this.render = @render;
                this.Handler = @fn;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent @comp, RenderTreeBuilder @builder, int @index)
            {
                int @index2 = this.render(comp, builder, index);
                // Synchronous variant: the Action<T> overload wraps the handler, and the callback
                // counts as finished as soon as the handler returns.
                @builder.AddAttribute(@index2, "StartedEditingItem", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<T>(comp, new Action<T>(new AutocompleteRendering.FragmentBuilders.StartedActionAdapter<T>(Handler).Invoke)));
                return @index2 + 1;
            }
        }

        /// <summary>
        /// Bridges an F# task-returning handler to Func&lt;T, Task&gt;. Task&lt;Unit&gt; derives
        /// from Task, so no wrapping or awaiting is needed here.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class StartedTaskAdapter<T>
        {
            public FSharpFunc<T, System.Threading.Tasks.Task<Microsoft.FSharp.Core.Unit>> @Handler;
            public StartedTaskAdapter(FSharpFunc<T, System.Threading.Tasks.Task<Microsoft.FSharp.Core.Unit>> @fn)
            {
                this.Handler = @fn;
            }
            internal Task Invoke(T @x)
            {
                // The task is returned as-is, so a faulted task surfaces its exception to whoever
                // awaits the callback. An exception thrown before any task exists is raised
                // directly from this call.
                return Handler.Invoke(x);
            }
        }

        /// <summary>
        /// Asynchronous counterpart of StartedEditingItemBinding. It writes the same attribute name
        /// and differs only in the delegate shape it hands to the factory.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class StartedEditingItemAsyncBinding<T>
        {
            public Fun.Blazor.AttrRenderFragment @render;
            public FSharpFunc<T, System.Threading.Tasks.Task<Microsoft.FSharp.Core.Unit>> @Handler;
            public StartedEditingItemAsyncBinding(Fun.Blazor.AttrRenderFragment @render, FSharpFunc<T, System.Threading.Tasks.Task<Microsoft.FSharp.Core.Unit>> @fn)
            {
                this.render = @render;
                this.Handler = @fn;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent @comp, RenderTreeBuilder @builder, int @index)
            {
                int @index2 = this.render(comp, builder, index);
                // Func<T, Task> overload: Blazor awaits the returned task before the receiver's
                // follow-up handling runs.
                @builder.AddAttribute(@index2, "StartedEditingItem", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<T>(comp, new Func<T, Task>(new AutocompleteRendering.FragmentBuilders.StartedTaskAdapter<T>(Handler).Invoke)));
                return @index2 + 1;
            }
        }

        /// <summary>
        /// Synchronous handler adapter for the single-l CanceledEditingItem event. Its body matches
        /// the other action adapters.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class CanceledActionAdapter<T>
        {
            public FSharpFunc<T, Microsoft.FSharp.Core.Unit> @Handler;
            public CanceledActionAdapter(FSharpFunc<T, Microsoft.FSharp.Core.Unit> @fn)
            {
                this.Handler = @fn;
            }
            internal void Invoke(T @delegateArg0)
            {
                FSharpFunc<T, Microsoft.FSharp.Core.Unit> @fn = this.Handler;

                Microsoft.FSharp.Core.Unit unit = fn.Invoke(@delegateArg0);
            }
        }

        /// <summary>
        /// Emits the single-l CanceledEditingItem name. The double-l CancelledEditingItem binding
        /// further down is a separate attribute, and each name must match a parameter on the
        /// component being built.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class CanceledEditingItemBinding<T>
        {
            public Fun.Blazor.AttrRenderFragment @render;
            public FSharpFunc<T, Microsoft.FSharp.Core.Unit> @Handler;
            public CanceledEditingItemBinding(Fun.Blazor.AttrRenderFragment @render, FSharpFunc<T, Microsoft.FSharp.Core.Unit> @fn)
            {
                this.render = @render;
                this.Handler = @fn;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent @comp, RenderTreeBuilder @builder, int @index)
            {
                int @index2 = this.render(comp, builder, index);
                // Same one-slot pattern as above; only the attribute name and the adapter type
                // change.
                @builder.AddAttribute(@index2, "CanceledEditingItem", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<T>(comp, new Action<T>(new AutocompleteRendering.FragmentBuilders.CanceledActionAdapter<T>(Handler).Invoke)));
                return @index2 + 1;
            }
        }

        /// <summary>
        /// Task adapter for CanceledEditingItem. It returns the handler's Task&lt;Unit&gt; typed as
        /// Task, so Blazor can await it.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class CanceledTaskAdapter<T>
        {
            public FSharpFunc<T, System.Threading.Tasks.Task<Microsoft.FSharp.Core.Unit>> @Handler;
            public CanceledTaskAdapter(FSharpFunc<T, System.Threading.Tasks.Task<Microsoft.FSharp.Core.Unit>> @fn)
            {
                this.Handler = @fn;
            }
            internal Task Invoke(T @x)
            {
                return Handler.Invoke(x);
            }
        }

        /// <summary>
        /// Async binding for the single-l CanceledEditingItem attribute, built the same way as the
        /// other async bindings.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class CanceledEditingItemAsyncBinding<T>
        {
            public Fun.Blazor.AttrRenderFragment @render;
            public FSharpFunc<T, System.Threading.Tasks.Task<Microsoft.FSharp.Core.Unit>> @Handler;
            public CanceledEditingItemAsyncBinding(Fun.Blazor.AttrRenderFragment @render, FSharpFunc<T, System.Threading.Tasks.Task<Microsoft.FSharp.Core.Unit>> @fn)
            {
                this.render = @render;
                this.Handler = @fn;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent @comp, RenderTreeBuilder @builder, int @index)
            {
                int @index2 = this.render(comp, builder, index);
                @builder.AddAttribute(@index2, "CanceledEditingItem", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<T>(comp, new Func<T, Task>(new AutocompleteRendering.FragmentBuilders.CanceledTaskAdapter<T>(Handler).Invoke)));
                return @index2 + 1;
            }
        }

        /// <summary>
        /// Action adapter for the double-l CancelledEditingItem event. It is a type of its own,
        /// although its body matches CanceledActionAdapter.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class CancelledActionAdapter<T>
        {
            public FSharpFunc<T, Microsoft.FSharp.Core.Unit> @Handler;
            public CancelledActionAdapter(FSharpFunc<T, Microsoft.FSharp.Core.Unit> @fn)
            {
                this.Handler = @fn;
            }
            internal void Invoke(T @delegateArg0)
            {
                FSharpFunc<T, Microsoft.FSharp.Core.Unit> @fn = this.Handler;

                Microsoft.FSharp.Core.Unit unit = fn.Invoke(@delegateArg0);
            }
        }

        /// <summary>
        /// Writes CancelledEditingItem with a synchronous handler. Apart from the name, it matches
        /// CanceledEditingItemBinding.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class CancelledEditingItemBinding<T>
        {
            public Fun.Blazor.AttrRenderFragment @render;
            public FSharpFunc<T, Microsoft.FSharp.Core.Unit> @Handler;
            public CancelledEditingItemBinding(Fun.Blazor.AttrRenderFragment @render, FSharpFunc<T, Microsoft.FSharp.Core.Unit> @fn)
            {
                this.render = @render;
                this.Handler = @fn;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent @comp, RenderTreeBuilder @builder, int @index)
            {
                int @index2 = this.render(comp, builder, index);
                // The name is spelled with two l's, and a change to that spelling would target a
                // different component parameter.
                @builder.AddAttribute(@index2, "CancelledEditingItem", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<T>(comp, new Action<T>(new AutocompleteRendering.FragmentBuilders.CancelledActionAdapter<T>(Handler).Invoke)));
                return @index2 + 1;
            }
        }

        /// <summary>
        /// Task adapter for CancelledEditingItem. It passes the handler's task through without
        /// awaiting it.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class CancelledTaskAdapter<T>
        {
            public FSharpFunc<T, System.Threading.Tasks.Task<Microsoft.FSharp.Core.Unit>> @Handler;
            public CancelledTaskAdapter(FSharpFunc<T, System.Threading.Tasks.Task<Microsoft.FSharp.Core.Unit>> @fn)
            {
                this.Handler = @fn;
            }
            internal Task Invoke(T @x)
            {
                return Handler.Invoke(x);
            }
        }

        /// <summary>
        /// Async binding for the double-l CancelledEditingItem attribute. It consumes one sequence
        /// number after the inner fragment, like the others.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class CancelledEditingItemAsyncBinding<T>
        {
            public Fun.Blazor.AttrRenderFragment @render;
            public FSharpFunc<T, System.Threading.Tasks.Task<Microsoft.FSharp.Core.Unit>> @Handler;
            public CancelledEditingItemAsyncBinding(Fun.Blazor.AttrRenderFragment @render, FSharpFunc<T, System.Threading.Tasks.Task<Microsoft.FSharp.Core.Unit>> @fn)
            {
                this.render = @render;
                this.Handler = @fn;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent @comp, RenderTreeBuilder @builder, int @index)
            {
                int @index2 = this.render(comp, builder, index);
                @builder.AddAttribute(@index2, "CancelledEditingItem", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<T>(comp, new Func<T, Task>(new AutocompleteRendering.FragmentBuilders.CancelledTaskAdapter<T>(Handler).Invoke)));
                return @index2 + 1;
            }
        }

        /// <summary>
        /// Synchronous adapter for CommittedItemChanges. It invokes the F# handler and throws away
        /// the Unit it returns.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class CommittedActionAdapter<T>
        {
            public FSharpFunc<T, Microsoft.FSharp.Core.Unit> @Handler;
            public CommittedActionAdapter(FSharpFunc<T, Microsoft.FSharp.Core.Unit> @fn)
            {
                this.Handler = @fn;
            }
            internal void Invoke(T @delegateArg0)
            {
                FSharpFunc<T, Microsoft.FSharp.Core.Unit> @fn = this.Handler;

                Microsoft.FSharp.Core.Unit unit = fn.Invoke(@delegateArg0);
            }
        }

        /// <summary>
        /// Writes CommittedItemChanges as an EventCallback&lt;T&gt; from a Unit-returning handler.
        /// The argument's type T must match the parameter on the target component.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class CommittedItemChangesBinding<T>
        {
            public Fun.Blazor.AttrRenderFragment @render;
            public FSharpFunc<T, Microsoft.FSharp.Core.Unit> @Handler;
            public CommittedItemChangesBinding(Fun.Blazor.AttrRenderFragment @render, FSharpFunc<T, Microsoft.FSharp.Core.Unit> @fn)
            {
                this.render = @render;
                this.Handler = @fn;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent @comp, RenderTreeBuilder @builder, int @index)
            {
                int @index2 = this.render(comp, builder, index);
                // The Action<T> overload is chosen because the adapter's Invoke returns void.
                @builder.AddAttribute(@index2, "CommittedItemChanges", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<T>(comp, new Action<T>(new AutocompleteRendering.FragmentBuilders.CommittedActionAdapter<T>(Handler).Invoke)));
                return @index2 + 1;
            }
        }

        /// <summary>
        /// Task adapter for CommittedItemChanges. The handler's Task&lt;Unit&gt; is returned typed
        /// as Task.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class CommittedTaskAdapter<T>
        {
            public FSharpFunc<T, System.Threading.Tasks.Task<Microsoft.FSharp.Core.Unit>> @Handler;
            public CommittedTaskAdapter(FSharpFunc<T, System.Threading.Tasks.Task<Microsoft.FSharp.Core.Unit>> @fn)
            {
                this.Handler = @fn;
            }
            internal Task Invoke(T @x)
            {
                return Handler.Invoke(x);
            }
        }

        /// <summary>
        /// Async form of CommittedItemChangesBinding. The attribute name is the same; the handler's
        /// task is awaited by the callback.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class CommittedItemChangesAsyncBinding<T>
        {
            public Fun.Blazor.AttrRenderFragment @render;
            public FSharpFunc<T, System.Threading.Tasks.Task<Microsoft.FSharp.Core.Unit>> @Handler;
            public CommittedItemChangesAsyncBinding(Fun.Blazor.AttrRenderFragment @render, FSharpFunc<T, System.Threading.Tasks.Task<Microsoft.FSharp.Core.Unit>> @fn)
            {
                this.render = @render;
                this.Handler = @fn;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent @comp, RenderTreeBuilder @builder, int @index)
            {
                int @index2 = this.render(comp, builder, index);
                // The Func<T, Task> overload lets Blazor wait for the F# task before treating the
                // event as handled.
                @builder.AddAttribute(@index2, "CommittedItemChanges", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<T>(comp, new Func<T, Task>(new AutocompleteRendering.FragmentBuilders.CommittedTaskAdapter<T>(Handler).Invoke)));
                return @index2 + 1;
            }
        }

        /// <summary>
        /// Non-generic action adapter. Its argument type is fixed to
        /// MudBlazor.Utilities.FormFieldChangedEventArgs instead of a type parameter.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class FormFieldChangedActionAdapter
        {
            public FSharpFunc<MudBlazor.Utilities.FormFieldChangedEventArgs, Microsoft.FSharp.Core.Unit> @Handler;
            public FormFieldChangedActionAdapter(FSharpFunc<MudBlazor.Utilities.FormFieldChangedEventArgs, Microsoft.FSharp.Core.Unit> @fn)
            {
                this.Handler = @fn;
            }
            internal void Invoke(MudBlazor.Utilities.FormFieldChangedEventArgs @delegateArg0)
            {
                FSharpFunc<MudBlazor.Utilities.FormFieldChangedEventArgs, Microsoft.FSharp.Core.Unit> @fn = this.Handler;

                Microsoft.FSharp.Core.Unit unit = fn.Invoke(@delegateArg0);
            }
        }

        /// <summary>
        /// Writes FormFieldChanged with a synchronous handler for MudBlazor form-field change
        /// events.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class FormFieldChangedBinding
        {
            public Fun.Blazor.AttrRenderFragment @render;
            public FSharpFunc<MudBlazor.Utilities.FormFieldChangedEventArgs, Microsoft.FSharp.Core.Unit> @Handler;
            public FormFieldChangedBinding(Fun.Blazor.AttrRenderFragment @render, FSharpFunc<MudBlazor.Utilities.FormFieldChangedEventArgs, Microsoft.FSharp.Core.Unit> @fn)
            {
                this.render = @render;
                this.Handler = @fn;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent @comp, RenderTreeBuilder @builder, int @index)
            {
                int @index2 = this.render(comp, builder, index);
                // The factory is given an explicit Action over FormFieldChangedEventArgs, so the
                // resulting callback is typed to that argument.
                @builder.AddAttribute(@index2, "FormFieldChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MudBlazor.Utilities.FormFieldChangedEventArgs>(comp, new System.Action<MudBlazor.Utilities.FormFieldChangedEventArgs>(new AutocompleteRendering.FragmentBuilders.FormFieldChangedActionAdapter(Handler).Invoke)));
                return @index2 + 1;
            }
        }

        /// <summary>
        /// Task adapter for FormFieldChanged. It returns the handler's task without awaiting it.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class FormFieldChangedTaskAdapter
        {
            public FSharpFunc<MudBlazor.Utilities.FormFieldChangedEventArgs, System.Threading.Tasks.Task<Microsoft.FSharp.Core.Unit>> @Handler;
            public FormFieldChangedTaskAdapter(FSharpFunc<MudBlazor.Utilities.FormFieldChangedEventArgs, System.Threading.Tasks.Task<Microsoft.FSharp.Core.Unit>> @fn)
            {
                this.Handler = @fn;
            }
            internal Task Invoke(MudBlazor.Utilities.FormFieldChangedEventArgs @x)
            {
                return Handler.Invoke(x);
            }
        }

        /// <summary>
        /// Async form of FormFieldChangedBinding, writing the same attribute name.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class FormFieldChangedAsyncBinding
        {
            public Fun.Blazor.AttrRenderFragment @render;
            public FSharpFunc<MudBlazor.Utilities.FormFieldChangedEventArgs, System.Threading.Tasks.Task<Microsoft.FSharp.Core.Unit>> @Handler;
            public FormFieldChangedAsyncBinding(Fun.Blazor.AttrRenderFragment @render, FSharpFunc<MudBlazor.Utilities.FormFieldChangedEventArgs, System.Threading.Tasks.Task<Microsoft.FSharp.Core.Unit>> @fn)
            {
                this.render = @render;
                this.Handler = @fn;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent @comp, RenderTreeBuilder @builder, int @index)
            {
                int @index2 = this.render(comp, builder, index);
                // The Func overload produces an EventCallback<FormFieldChangedEventArgs> whose
                // invocation completes when the F# task does.
                @builder.AddAttribute(@index2, "FormFieldChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MudBlazor.Utilities.FormFieldChangedEventArgs>(comp, new Func<MudBlazor.Utilities.FormFieldChangedEventArgs, Task>(new AutocompleteRendering.FragmentBuilders.FormFieldChangedTaskAdapter(Handler).Invoke)));
                return @index2 + 1;
            }
        }

        /// <summary>
        /// Flag-style binding that takes no value and always writes true for
        /// ColumnsPanelReordering.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ColumnsPanelReorderingBinding
        {
            public Fun.Blazor.AttrRenderFragment @render;
            public ColumnsPanelReorderingBinding(Fun.Blazor.AttrRenderFragment @render)
            {
                this.render = @render;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent @comp, RenderTreeBuilder @builder, int @index)
            {
                int @index2 = this.render(comp, builder, index);
                // The literal true goes through the bool overload of AddAttribute. To write false,
                // use ColumnsPanelReorderingValueBinding.
                @builder.AddAttribute(@index2, "ColumnsPanelReordering", true);
                return @index2 + 1;
            }
        }

        /// <summary>
        /// Writes ColumnsPanelReordering from a bool supplied by the caller, so the value can be
        /// either true or false.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ColumnsPanelReorderingValueBinding
        {
            public Fun.Blazor.AttrRenderFragment @render;
            /// <summary>
            /// Read at render time, so a change to this field shows up on the next Invoke.
            /// </summary>
            public bool @Value;
            public ColumnsPanelReorderingValueBinding(Fun.Blazor.AttrRenderFragment @render, bool @x)
            {
                this.render = @render;
                this.Value = @x;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent @comp, RenderTreeBuilder @builder, int @index)
            {
                int @index2 = this.render(comp, builder, index);
                // Uses the bool overload of AddAttribute with the stored value and consumes one
                // sequence number.
                @builder.AddAttribute(@index2, "ColumnsPanelReordering", Value);
                return @index2 + 1;
            }
        }

        /// <summary>
        /// Flag-style binding that always writes true for DragDropColumnReordering.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DragDropColumnReorderingBinding
        {
            public Fun.Blazor.AttrRenderFragment @render;
            public DragDropColumnReorderingBinding(Fun.Blazor.AttrRenderFragment @render)
            {
                this.render = @render;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent @comp, RenderTreeBuilder @builder, int @index)
            {
                int @index2 = this.render(comp, builder, index);
                // A fixed true; the value variant below covers the case where the caller decides.
                @builder.AddAttribute(@index2, "DragDropColumnReordering", true);
                return @index2 + 1;
            }
        }

        /// <summary>
        /// Writes DragDropColumnReordering from a caller-supplied bool.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DragDropColumnReorderingValueBinding
        {
            public Fun.Blazor.AttrRenderFragment @render;
            public bool @Value;
            public DragDropColumnReorderingValueBinding(Fun.Blazor.AttrRenderFragment @render, bool @x)
            {
                this.render = @render;
                this.Value = @x;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent @comp, RenderTreeBuilder @builder, int @index)
            {
                int @index2 = this.render(comp, builder, index);
                // Passes the stored bool at the index returned by the inner fragment, then
                // advances by one.
                @builder.AddAttribute(@index2, "DragDropColumnReordering", Value);
                return @index2 + 1;
            }
        }

        /// <summary>
        /// Writes DragIndicatorIcon from a string supplied by the caller. The string is passed
        /// through without any check.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DragIndicatorIconBinding
        {
            public Fun.Blazor.AttrRenderFragment @render;
            public string @Icon;
            public DragIndicatorIconBinding(Fun.Blazor.AttrRenderFragment @render, string @x)
            {
                this.render = @render;
                this.Icon = @x;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent @comp, RenderTreeBuilder @builder, int @index)
            {
                int @index2 = this.render(comp, builder, index);
                // The object cast selects the AddAttribute overload that takes an object rather
                // than the one that takes a string, so the value goes to the builder as an object.
                @builder.AddAttribute(@index2, "DragIndicatorIcon", (object)Icon);
                return @index2 + 1;
            }
        }

        /// <summary>
        /// Writes DragIndicatorSize from a MudBlazor.Size value held in a field.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DragIndicatorSizeBinding
        {
            public Fun.Blazor.AttrRenderFragment @render;
            public MudBlazor.Size @Size;
            public DragIndicatorSizeBinding(Fun.Blazor.AttrRenderFragment @render, MudBlazor.Size @x)
            {
                this.render = @render;
                this.Size = @x;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent @comp, RenderTreeBuilder @builder, int @index)
            {
                int @index2 = this.render(comp, builder, index);
                // The cast boxes the enum value, so the object overload stores it unchanged.
                @builder.AddAttribute(@index2, "DragIndicatorSize", (object)Size);
                return @index2 + 1;
            }
        }

        /// <summary>
        /// Writes DropAllowedClass from a caller-supplied string.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DropAllowedClassBinding
        {
            public Fun.Blazor.AttrRenderFragment @render;
            public string @AllowedClass;
            public DropAllowedClassBinding(Fun.Blazor.AttrRenderFragment @render, string @x)
            {
                this.render = @render;
                this.AllowedClass = @x;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent @comp, RenderTreeBuilder @builder, int @index)
            {
                int @index2 = this.render(comp, builder, index);
                // The object cast selects the same overload used for the other string attributes
                // in this file.
                @builder.AddAttribute(@index2, "DropAllowedClass", (object)AllowedClass);
                return @index2 + 1;
            }
        }

        /// <summary>
        /// Writes DropNotAllowedClass from a caller-supplied string, following the same one-slot
        /// pattern.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DropNotAllowedClassBinding
        {
            public Fun.Blazor.AttrRenderFragment @render;
            public string @NotAllowedClass;
            public DropNotAllowedClassBinding(Fun.Blazor.AttrRenderFragment @render, string @x)
            {
                this.render = @render;
                this.NotAllowedClass = @x;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent @comp, RenderTreeBuilder @builder, int @index)
            {
                int @index2 = this.render(comp, builder, index);
                // Last link of this kind: the inner fragment's index is reused for the attribute,
                // and the next free number is returned.
                @builder.AddAttribute(@index2, "DropNotAllowedClass", (object)NotAllowedClass);
                return @index2 + 1;
            }
        }
    }
}
