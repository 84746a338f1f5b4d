/*
 * Turns adaptive form bindings that hold an F# option into bindings a UI input can use directly,
 * and supplies callbacks for loading state and component disposal. Each to...Binding function
 * hands a shared mapper instance to AValModule.map, so the result recomputes whenever the source
 * pair changes. The mapper unwraps the option into a plain value and wraps the option setter in a
 * setter object that converts the input back before forwarding it. The loading and reload types
 * work on two shared changeable cells: a LoadingState and a first-load flag.
 * RegisterDisposeCallback attaches a callback to a component's dispose event.
 */
using Fun.Blazor;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Quotations;
using Fun.Result;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using FSharp.Data.Adaptive;

namespace LanriNor.Client.Share
{
    [AutoOpen]
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class Hooks
    {
        /// <summary>
        /// Maps a binding over an optional struct into one over Nullable&lt;T&gt;. A single static
        /// mapper instance per T is reused for every call.
        /// </summary>
        public static IAdaptiveValue<Tuple<Nullable<T>, FSharpFunc<Nullable<T>, Unit>>> toNullableBinding<T>(IAdaptiveValue<Tuple<FSharpOption<T>, FSharpFunc<FSharpOption<T>, Unit>>> data) where T : struct
        {
            return AValModule.map<Tuple<FSharpOption<T>, FSharpFunc<FSharpOption<T>, Unit>>, Tuple<Nullable<T>, FSharpFunc<Nullable<T>, Unit>>>(Hooks.NullableBindingMapper<T>.Instance, data);
        }

        /// <summary>
        /// Gives a text input a string that is never null, because the mapper replaces None with
        /// the empty string.
        /// </summary>
        public static IAdaptiveValue<Tuple<string, FSharpFunc<string, Unit>>> toStringBinding(
  IAdaptiveValue<Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>>> data)
        {
            return AValModule.map<Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>>, 
                Tuple<string, FSharpFunc<string, Unit>>>(Hooks.StringBindingMapper.Instance, data);
        }

        /// <summary>
        /// Same conversion as toStringBinding, but the value pair is nested with a list of error
        /// strings, which is carried through untouched.
        /// </summary>
        public static IAdaptiveValue<Tuple<Tuple<string, FSharpFunc<string, Unit>>, FSharpList<string>>> toStringBindingWithErrors(IAdaptiveValue<Tuple<Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>>, FSharpList<string>>> data)
        {
            return AValModule.map<Tuple<Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, 
                Unit>>, FSharpList<string>>, Tuple<Tuple<string, FSharpFunc<string, Unit>>, FSharpList<string>>>(Hooks.StringBindingWithErrorsMapper.Instance, data);
        }

        [CompilationArgumentCounts(new int[] { 1, 1 })]
        public static void RegisterDisposeCallback(IComponentHook hook, FSharpFunc<Unit, Unit> fn)
        {
            // fn is wrapped in SafeInvokeAction, so an exception it throws while the component is
            // being disposed is caught there and does not leave the OnDispose notification.
            CommonExtensions.AddToObservable<Unit>(hook.OnDispose, new Hooks.SafeInvokeAction(fn));
        }

        /// <summary>
        /// Setter handed out for a Nullable&lt;T&gt; binding. Each call converts the nullable with
        /// gxi and forwards the result to the original option setter setV.
        /// </summary>
        [Serializable]
        internal sealed class NullableValueSetter<T> : FSharpFunc<Nullable<T>, Unit> where T : struct
        {
            public FSharpFunc<FSharpOption<T>, Unit> setV;

            [DebuggerNonUserCode]
            internal NullableValueSetter(FSharpFunc<FSharpOption<T>, Unit> setV)
            {
                this.setV = setV;
            }

            public override Unit Invoke(Nullable<T> x)
            {
                return setV.Invoke(Hooks.gxi<T>(x));
            }
        }

        [Serializable]
        internal sealed partial class NullableBindingMapper<T> : FSharpFunc<Tuple<FSharpOption<T>, FSharpFunc<FSharpOption<T>, Unit>>, Tuple<Nullable<T>, FSharpFunc<Nullable<T>, Unit>>> where T : struct
        {
            [DebuggerNonUserCode]
            internal NullableBindingMapper()
            {
            }

            /// <summary>
            /// Shared instance passed to AValModule.map by toNullableBinding, so no mapper is
            /// allocated per call.
            /// </summary>
            internal static readonly Hooks.NullableBindingMapper<T> Instance = new Hooks.NullableBindingMapper<T>();
        }

        /// <summary>
        /// Setter used by toStringBinding. The entered string goes through gxj before it reaches
        /// setV.
        /// </summary>
        [Serializable]
        internal sealed class StringValueSetter : FSharpFunc<string, Unit>
        {
            public FSharpFunc<FSharpOption<string>, Unit> setV;

            [DebuggerNonUserCode]
            internal StringValueSetter(FSharpFunc<FSharpOption<string>, Unit> setV)
            {
                this.setV = setV;
            }

            public override Unit Invoke(string x)
            {
                return setV.Invoke(Hooks.gxj(x));
            }
        }

        [Serializable]
        internal sealed class StringBindingMapper : FSharpFunc<Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>>, Tuple<string, FSharpFunc<string, Unit>>>
        {
            [DebuggerNonUserCode]
            internal StringBindingMapper()
            {
            }

            /// <summary>
            /// Splits the pair and returns the text with None replaced by "". For example, (None,
            /// set) yields ("", setter) and (Some "abc", set) yields ("abc", setter). A new setter
            /// wrapping the same set is created on every recomputation.
            /// </summary>
            public override Tuple<string, FSharpFunc<string, Unit>> Invoke(
      Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>> tupledArg)
            {
                FSharpOption<string> a = tupledArg.Item1;
                FSharpFunc<FSharpOption<string>, Unit> b = tupledArg.Item2;
                return new Tuple<string, FSharpFunc<string, Unit>>(Operators.DefaultArg<string>(a, ""), new Hooks.StringValueSetter(b));
            }

            /// <summary>
            /// Reused by toStringBinding for every map call.
            /// </summary>
            internal static readonly Hooks.StringBindingMapper Instance = new Hooks.StringBindingMapper();
        }

        /// <summary>
        /// Same role as StringValueSetter, but it is used by the with-errors binding and converts
        /// through gxk instead of gxj.
        /// </summary>
        [Serializable]
        internal sealed class StringOptionSetter : FSharpFunc<string, Unit>
        {
            public FSharpFunc<FSharpOption<string>, Unit> setV;

            [DebuggerNonUserCode]
            internal StringOptionSetter(FSharpFunc<FSharpOption<string>, Unit> setV)
            {
                this.setV = setV;
            }

            public override Unit Invoke(string x)
            {
                return setV.Invoke(Hooks.gxk(x));
            }
        }

        [Serializable]
        internal sealed class StringBindingWithErrorsMapper : FSharpFunc<Tuple<Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>>, FSharpList<string>>, Tuple<Tuple<string, FSharpFunc<string, Unit>>, FSharpList<string>>>
        {
            [DebuggerNonUserCode]
            internal StringBindingWithErrorsMapper()
            {
            }

            /// <summary>
            /// Unpacks the nested tuple and defaults the value to "" as StringBindingMapper does.
            /// The error list is placed in the result as the same object, paired with the new
            /// value.
            /// </summary>
            public override Tuple<Tuple<string, FSharpFunc<string, Unit>>, FSharpList<string>> Invoke(Tuple<Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>>, FSharpList<string>> tupledArg)
            {
                Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>> tuple = tupledArg.Item1;
                FSharpList<string> errors = tupledArg.Item2;
                FSharpOption<string> item = tuple.Item1;
                FSharpFunc<FSharpOption<string>, Unit> setV = tuple.Item2;
                return new Tuple<Tuple<string, FSharpFunc<string, Unit>>, FSharpList<string>>(new
                    Tuple<string, FSharpFunc<string, Unit>>(Operators.DefaultArg<string>(item, ""), new Hooks.StringOptionSetter(setV)), errors);
            }

            internal static readonly Hooks.StringBindingWithErrorsMapper Instance = new Hooks.StringBindingWithErrorsMapper();
        }

        /// <summary>
        /// Callback that marks the start of a load on the shared cells data and isFirstLoad.
        /// </summary>
        [Serializable]
        internal sealed class LoadingStartAction<T> : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<LoadingState<T>> data;

            public ChangeableValue<bool> isFirstLoad;

            [DebuggerNonUserCode]
            internal LoadingStartAction(ChangeableValue<LoadingState<T>> data, ChangeableValue<bool> isFirstLoad)
            {
                this.data = data;
                this.isFirstLoad = isFirstLoad;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                // The flag is cleared on every start, not only the first one.
                this.isFirstLoad.Value = false;
                ChangeableValue<LoadingState<T>> changeableValue = this.data;
                LoadingState<T> value = this.data.Value;
                // The casts show that tag 2 is Loaded and tag 3 is Reloading. Either one has its
                // value carried into a new Reloading, and any other state becomes Loading. For
                // example, Loaded 5 becomes Reloading 5, and Reloading 5 becomes a fresh Reloading
                // 5.
                changeableValue.Value = (value.Tag != 2 && value.Tag != 3) ? LoadingState<T>.Loading :
                    LoadingState<T>.NewReloading(((value.Tag == 2) ? ((LoadingState<T>.Loaded)value).Item : ((LoadingState<T>.Reloading)value).Item));
                // The F# unit value is represented by null.
                return null;
            }
        }

        /// <summary>
        /// Callback that writes a state x into data; x is captured when the object is built, not
        /// when it is invoked.
        /// </summary>
        [Serializable]
        internal sealed class LoadingValueAction<T> : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<LoadingState<T>> data;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public LoadingState<T> x;

            [DebuggerNonUserCode]
            internal LoadingValueAction(ChangeableValue<LoadingState<T>> data, LoadingState<T> x)
            {
                this.data = data;
                this.x = x;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                this.data.Value = this.x;
                return null;
            }
        }

        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal partial struct LoadingStateMachine<T> : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<Unit>>
        {
            /// <summary>
            /// Builder data for the resumable task; the explicit interface property below reads and
            /// writes this field.
            /// </summary>
            public TaskStateMachineData<Unit> Data;

            /// <summary>
            /// Point where execution continues on the next resume; exposed read-only through the
            /// interface.
            /// </summary>
            public int ResumptionPoint;

            /// <summary>
            /// Shared loading cell captured by the state machine.
            /// </summary>
            public ChangeableValue<LoadingState<T>> data;

            /// <summary>
            /// Task yielding a LoadingState; awaiter has the matching result type.
            /// </summary>
            public Task<LoadingState<T>> arg;

            public TaskAwaiter<LoadingState<T>> awaiter;

            /// <summary>
            /// The explicit interface members read and write the public fields, so access through
            /// either path sees the same values.
            /// </summary>
            int IResumableStateMachine<TaskStateMachineData<Unit>>.ResumptionPoint
            {
                get
                {
                    return ResumptionPoint;
                }
            }

            TaskStateMachineData<Unit> IResumableStateMachine<TaskStateMachineData<Unit>>.Data
            {
                get
                {
                    return this.Data;
                }
                set
                {
                    this.Data = value;
                }
            }
        }

        /// <summary>
        /// Same transition as LoadingStartAction. It clears isFirstLoad, moves Loaded or Reloading
        /// to Reloading with the held value, and sends anything else to Loading.
        /// </summary>
        [Serializable]
        internal sealed class ReloadStartAction<T> : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<LoadingState<T>> data;

            public ChangeableValue<bool> isFirstLoad;

            [DebuggerNonUserCode]
            internal ReloadStartAction(ChangeableValue<LoadingState<T>> data, ChangeableValue<bool> isFirstLoad)
            {
                this.data = data;
                this.isFirstLoad = isFirstLoad;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                this.isFirstLoad.Value = false;
                ChangeableValue<LoadingState<T>> changeableValue = this.data;
                LoadingState<T> value = this.data.Value;
                changeableValue.Value = (value.Tag != 2 && value.Tag != 3) ? LoadingState<T>.Loading :
                    LoadingState<T>.NewReloading(((value.Tag == 2) ? ((LoadingState<T>.Loaded)value).Item : ((LoadingState<T>.Reloading)value).Item));
                return null;
            }
        }

        /// <summary>
        /// Reload counterpart of LoadingValueAction: it stores the captured state x into data.
        /// </summary>
        [Serializable]
        internal sealed class ReloadValueAction<T> : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<LoadingState<T>> data;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public LoadingState<T> x;

            [DebuggerNonUserCode]
            internal ReloadValueAction(ChangeableValue<LoadingState<T>> data, LoadingState<T> x)
            {
                this.data = data;
                this.x = x;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                this.data.Value = this.x;
                return null;
            }
        }

        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal partial struct ReloadStateMachine<T> : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<Unit>>
        {
            /// <summary>
            /// These fields have the same roles as those of LoadingStateMachine, for the reload
            /// path.
            /// </summary>
            public TaskStateMachineData<Unit> Data;

            public int ResumptionPoint;

            public ChangeableValue<LoadingState<T>> data;

            public Task<LoadingState<T>> arg;

            public TaskAwaiter<LoadingState<T>> awaiter;

            int IResumableStateMachine<TaskStateMachineData<Unit>>.ResumptionPoint
            {
                get
                {
                    return ResumptionPoint;
                }
            }

            TaskStateMachineData<Unit> IResumableStateMachine<TaskStateMachineData<Unit>>.Data
            {
                get
                {
                    return this.Data;
                }
                set
                {
                    this.Data = value;
                }
            }
        }

        /// <summary>
        /// Wraps fn so that invoking the wrapper never lets an exception escape.
        /// </summary>
        [Serializable]
        internal sealed class SafeInvokeAction : FSharpFunc<Unit, Unit>
        {
            public FSharpFunc<Unit, Unit> fn;

            [DebuggerNonUserCode]
            internal SafeInvokeAction(FSharpFunc<Unit, Unit> fn)
            {
                this.fn = fn;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                // Any exception from fn is caught and discarded, and the wrapper returns unit in
                // every case.
                try
                {
                    this.fn.Invoke(null);
                }
                catch (Exception)
                { 
                }
                return null;
            }
        }
    }
}
