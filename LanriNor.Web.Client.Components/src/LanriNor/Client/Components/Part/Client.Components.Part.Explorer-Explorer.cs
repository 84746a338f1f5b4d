/*
 * Renders a parts explorer view. `create` returns a fragment that opens a `DIComponent` with a
 * newly generated key and hands it a render function, `ExplorerRenderFactory`, which receives the
 * hook, dialog service and navigation manager as one tuple. That function queues a
 * `NavigationSetupTask` as the first after-render task when not in dialog mode, then returns a
 * layout with a padded toolbar above a parts table, both driven by the four `Props` flags. Small
 * function objects attach and detach `NavigationManager.LocationChanged` handlers and open a
 * part-detail dialog whose close action also navigates with no selected part. `Props` is an
 * immutable record of four booleans with structural equality, hashing and ordering.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using MudBlazor;
using static LanriNor.Client.Share.Dialogs;
using Unit = Microsoft.FSharp.Core.Unit;

namespace LanriNor.Client.Components.Part
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class Explorer
    {
        /// <summary>
        /// Turns any event of type TEventArgs into a call to `StartDialog` with the captured hook
        /// and dialog service and a null third argument. The handler ignores the sender and the
        /// event args and returns without waiting for the dialog task.
        /// </summary>
        internal static EventHandler<TEventArgs> CreateEventHandler<TEventArgs>(IComponentHook hook, IDialogService dialog)
        {
            return new EventHandler<TEventArgs>(new DialogEventTarget<TEventArgs>(hook, dialog).Invoke);
        }

        /// <summary>
        /// Each time the returned fragment is invoked, a new `DIComponentRenderer` call builds the
        /// component with a fresh GUID key. Because the key differs on every render, the renderer's
        /// diff sees a different component each time this fragment runs.
        /// </summary>
        public static NodeRenderFragment create(Props props)
        {
            return new NodeRenderFragment(new DIComponentRenderer(props).Invoke);
        }

        /// <summary>
        /// Immutable settings for the explorer. The field indexes 0 to 3 give the order used by
        /// comparison and printing; hashing walks the same four fields in reverse.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class Props : IEquatable<Props>, IStructuralEquatable, IComparable<Props>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Backing fields are set only in the constructor and are read directly by the
            /// equality, comparison and hash members below.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool autoPrintMarkReportValue;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool enableMutiSelectValue;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool saveFilterStateValue;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool dialogModeValue;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public bool AutoPrintMarkReport
            {
                [DebuggerNonUserCode]
                get
                {
                    return autoPrintMarkReportValue;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public bool EnableMutiSelect
            {
                [DebuggerNonUserCode]
                get
                {
                    return enableMutiSelectValue;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public bool SaveFilterState
            {
                [DebuggerNonUserCode]
                get
                {
                    return saveFilterStateValue;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public bool DialogMode
            {
                [DebuggerNonUserCode]
                get
                {
                    return dialogModeValue;
                }
            }

            /// <summary>
            /// Arguments map one to one onto the four flags in declaration order; nothing is
            /// validated, since every bool value is allowed.
            /// </summary>
            public Props(bool autoPrintMarkReport, bool enableMutiSelect, bool saveFilterState, bool dialogMode)
            {
                autoPrintMarkReportValue = autoPrintMarkReport;
                enableMutiSelectValue = enableMutiSelect;
                saveFilterStateValue = saveFilterState;
                dialogModeValue = dialogMode;
            }

            [DebuggerNonUserCode]
            public override string ToString()
            {
                // Formats the record with the F# "%+A" structured printer, which shows field names
                // and values.
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Props, string>>(new PrintfFormat<FSharpFunc<Props, string>, Unit, string, string, Props>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders lexicographically by AutoPrintMarkReport, EnableMutiSelect, SaveFilterState,
            /// then DialogMode, and stops at the first field that differs. A non-null instance
            /// sorts after null, and two nulls compare equal. Example: (true,false,x,y) against
            /// (true,true,x,y) gives 0 on the first field, then 0 - 1 = -1 on the second.
            /// </summary>
            [DebuggerNonUserCode]
            public int CompareTo(Props obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int num;
                        IComparer genericComparer = LanguagePrimitives.GenericComparer;
                        bool x = autoPrintMarkReportValue;
                        bool y = obj.autoPrintMarkReportValue;
                        // False maps to 0 and true to 1, so each step yields -1, 0 or 1 and false
                        // sorts before true.
                        num = (x ? 1 : 0) - (y ? 1 : 0);
                        if (num < 0)
                        {
                            return num;
                        }

                        if (num > 0)
                        {
                            return num;
                        }

                        genericComparer = LanguagePrimitives.GenericComparer;
                        x = enableMutiSelectValue;
                        y = obj.enableMutiSelectValue;
                        int num2 = (x ? 1 : 0) - (y ? 1 : 0);
                        if (num2 < 0)
                        {
                            return num2;
                        }

                        if (num2 > 0)
                        {
                            return num2;
                        }

                        genericComparer = LanguagePrimitives.GenericComparer;
                        x = saveFilterStateValue;
                        y = obj.saveFilterStateValue;
                        int num3 = (x ? 1 : 0) - (y ? 1 : 0);
                        if (num3 < 0)
                        {
                            return num3;
                        }

                        if (num3 > 0)
                        {
                            return num3;
                        }

                        genericComparer = LanguagePrimitives.GenericComparer;
                        x = dialogModeValue;
                        y = obj.dialogModeValue;
                        return (x ? 1 : 0) - (y ? 1 : 0);
                    }

                    return 1;
                }

                if (obj != null)
                {
                    return -1;
                }

                return 0;
            }

            [DebuggerNonUserCode]
            public int CompareTo(object obj)
            {
                // A non-null argument that is not a Props throws InvalidCastException from the
                // cast. A null argument becomes a null Props, so a non-null receiver returns 1.
                return CompareTo((Props)obj);
            }

            [DebuggerNonUserCode]
            public int CompareTo(object obj, IComparer comp)
            {
                // Uses the same field order and null rules as CompareTo(Props).
                Props obj2 = (Props)obj;
                if (this != null)
                {
                    if ((Props)obj != null)
                    {
                        int num;
                        bool x = autoPrintMarkReportValue;
                        bool y = obj2.autoPrintMarkReportValue;
                        num = (x ? 1 : 0) - (y ? 1 : 0);
                        if (num < 0)
                        {
                            return num;
                        }

                        if (num > 0)
                        {
                            return num;
                        }

                        x = enableMutiSelectValue;
                        y = obj2.enableMutiSelectValue;
                        int num2 = (x ? 1 : 0) - (y ? 1 : 0);
                        if (num2 < 0)
                        {
                            return num2;
                        }

                        if (num2 > 0)
                        {
                            return num2;
                        }

                        x = saveFilterStateValue;
                        y = obj2.saveFilterStateValue;
                        int num3 = (x ? 1 : 0) - (y ? 1 : 0);
                        if (num3 < 0)
                        {
                            return num3;
                        }

                        if (num3 > 0)
                        {
                            return num3;
                        }

                        x = dialogModeValue;
                        y = obj2.dialogModeValue;
                        return (x ? 1 : 0) - (y ? 1 : 0);
                    }

                    return 1;
                }

                if ((Props)obj != null)
                {
                    return -1;
                }

                return 0;
            }

            [DebuggerNonUserCode]
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int num = 0;
                    // Folds each flag into the running value from the last field to the first:
                    // shift-mix the previous value, add 0 or 1, then add the constant. Example:
                    // starting from 0 with DialogMode false, the first step gives -1640531527 + (0
                    // + 0) = -1640531527; with DialogMode true it gives -1640531526.
                    num = -1640531527 + ((dialogModeValue ? 1 : 0) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + ((saveFilterStateValue ? 1 : 0) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + ((enableMutiSelectValue ? 1 : 0) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + ((autoPrintMarkReportValue ? 1 : 0) + ((num << 6) + (num >> 2)));
                    return num;
                }

                return 0;
            }

            [DebuggerNonUserCode]
            public sealed override int GetHashCode()
            {
                // Delegates to the comparer overload, so both hash paths always agree, which
                // Equals relies on for dictionary and set use.
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            [DebuggerNonUserCode]
            public bool Equals(Props obj, IEqualityComparer comp)
            {
                // Equal only when all four flags match, checked in field order. Two nulls are
                // equal; a non-null instance never equals null.
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (autoPrintMarkReportValue == obj.autoPrintMarkReportValue)
                        {
                            if (enableMutiSelectValue == obj.enableMutiSelectValue)
                            {
                                if (saveFilterStateValue == obj.saveFilterStateValue)
                                {
                                    return dialogModeValue == obj.dialogModeValue;
                                }

                                return false;
                            }

                            return false;
                        }

                        return false;
                    }

                    return false;
                }

                return obj == null;
            }

            [DebuggerNonUserCode]
            public bool Equals(object obj, IEqualityComparer comp)
            {
                Props props = this;
                // Any argument that is not a Props, null included, yields false rather than
                // throwing.
                Props props2 = obj as Props;
                if (props2 != null)
                {
                    return props.Equals(props2, comp);
                }

                return false;
            }

            /// <summary>
            /// Builds a new instance on each access with all four flags true; instances compare
            /// equal by value, not by reference.
            /// </summary>
            public static Props DefaultValue => new Props(autoPrintMarkReport: true, enableMutiSelect: true, saveFilterState: true, dialogMode: true);

            [DebuggerNonUserCode]
            public bool Equals(Props obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (autoPrintMarkReportValue == obj.autoPrintMarkReportValue)
                        {
                            if (enableMutiSelectValue == obj.enableMutiSelectValue)
                            {
                                if (saveFilterStateValue == obj.saveFilterStateValue)
                                {
                                    return dialogModeValue == obj.dialogModeValue;
                                }

                                return false;
                            }

                            return false;
                        }

                        return false;
                    }

                    return false;
                }

                return obj == null;
            }

            [DebuggerNonUserCode]
            public sealed override bool Equals(object obj)
            {
                // Uses the same value equality as Equals(Props), so it stays consistent with
                // GetHashCode.
                Props props = obj as Props;
                if (props != null)
                {
                    return Equals(props);
                }

                return false;
            }
        }

        /// <summary>
        /// Attribute fragment that sets a diff key on the element or component currently open in
        /// the builder.
        /// </summary>
        [Serializable]
        internal sealed class KeySetter
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string Key;

            public KeySetter(string key)
            {
                Key = key;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // SetKey uses no sequence number, so the incoming index is returned unchanged for
                // the next frame.
                builder.SetKey(Key);
                return index;
            }
        }

        /// <summary>
        /// Dialog close callback: it closes the dialog through the context first, then navigates
        /// with no selected part.
        /// </summary>
        [Serializable]
        internal sealed class CloseDialogAction : FSharpFunc<Unit, Unit>
        {
            public IComponentHook hook;

            public FunDialogProps ctx;

            [DebuggerNonUserCode]
            internal CloseDialogAction(IComponentHook hook, FunDialogProps ctx)
            {
                this.hook = hook;
                this.ctx = ctx;
            }

            public override Unit Invoke(Unit _arg1)
            {
                // Closing runs before navigation, so the dialog is already dismissed when the
                // navigation starts.
                ctx.Close.Invoke(null);
                Hooks.NavigateToSelectedPart(hook, null);
                return null;
            }
        }

        /// <summary>
        /// Builds the content of the detail dialog for one part; the id is wrapped in Some, and a
        /// close action tied to this dialog's context is passed along.
        /// </summary>
        [Serializable]
        internal sealed class DetailDialogFactory : FSharpFunc<FunDialogProps, NodeRenderFragment>
        {
            public IComponentHook hook;

            public int partId;

            [DebuggerNonUserCode]
            internal DetailDialogFactory(IComponentHook hook, int partId)
            {
                this.hook = hook;
                this.partId = partId;
            }

            public override NodeRenderFragment Invoke(FunDialogProps ctx)
            {
                // A new CloseDialogAction is made for each dialog context, so each dialog closes
                // only itself.
                return PartDetail.Dialog(new CloseDialogAction(hook, ctx), FSharpOption<int>.Some(partId), null);
            }
        }

        /// <summary>
        /// Holds the hook and dialog service so that `CreateEventHandler` can produce a standard
        /// .NET EventHandler.
        /// </summary>
        [Serializable]
        internal sealed class DialogEventTarget<TEventArgs>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponentHook hook;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IDialogService dialog;

            public DialogEventTarget(IComponentHook hook, IDialogService dialog)
            {
                this.hook = hook;
                this.dialog = dialog;
            }

            internal void Invoke(object _arg3, TEventArgs _arg2)
            {
                // The returned task is kept only in a local, so this handler finishes as soon as
                // the dialog has started.
                Task<Unit> task = StartDialog(hook, dialog, null);
            }
        }

        /// <summary>
        /// Adapter that adds a given handler to the navigation manager's LocationChanged event and
        /// returns unit.
        /// </summary>
        [Serializable]
        internal sealed class LocationChangedSubscribe : FSharpFunc<EventHandler<LocationChangedEventArgs>, Unit>
        {
            public NavigationManager nav;

            [DebuggerNonUserCode]
            internal LocationChangedSubscribe(NavigationManager nav)
            {
                this.nav = nav;
            }

            public override Unit Invoke(EventHandler<LocationChangedEventArgs> eventDelegate)
            {
                nav.LocationChanged += eventDelegate;
                return null;
            }
        }

        /// <summary>
        /// Adapter that removes a given handler from LocationChanged; removal matches only the same
        /// delegate target and method.
        /// </summary>
        [Serializable]
        internal sealed class LocationChangedUnsubscribe : FSharpFunc<EventHandler<LocationChangedEventArgs>, Unit>
        {
            public NavigationManager nav;

            [DebuggerNonUserCode]
            internal LocationChangedUnsubscribe(NavigationManager nav)
            {
                this.nav = nav;
            }

            public override Unit Invoke(EventHandler<LocationChangedEventArgs> eventDelegate)
            {
                nav.LocationChanged -= eventDelegate;
                return null;
            }
        }

        /// <summary>
        /// Adapts a curried F# callback taking sender then args into the two-argument EventHandler
        /// shape.
        /// </summary>
        [Serializable]
        internal sealed class CallbackDelegateInvoker
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<object, FSharpFunc<LocationChangedEventArgs, Unit>> callback;

            public CallbackDelegateInvoker(FSharpFunc<object, FSharpFunc<LocationChangedEventArgs, Unit>> callback)
            {
                this.callback = callback;
            }

            internal void Invoke(object delegateArg0, LocationChangedEventArgs delegateArg1)
            {
                // InvokeFast applies both arguments in one call when the function supports it,
                // otherwise one argument at a time.
                FSharpFunc<object, LocationChangedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
            }
        }

        /// <summary>
        /// Converts a curried F# callback into an EventHandler by wrapping it in a
        /// CallbackDelegateInvoker.
        /// </summary>
        [Serializable]
        internal sealed class CallbackHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<LocationChangedEventArgs, Unit>>, EventHandler<LocationChangedEventArgs>>
        {
            [DebuggerNonUserCode]
            internal CallbackHandlerFactory()
            {
            }

            public override EventHandler<LocationChangedEventArgs> Invoke(FSharpFunc<object, FSharpFunc<LocationChangedEventArgs, Unit>> callback)
            {
                return new EventHandler<LocationChangedEventArgs>(new CallbackDelegateInvoker(callback).Invoke);
            }

            /// <summary>
            /// The factory holds no state, so one shared instance serves every use.
            /// </summary>
            internal static readonly CallbackHandlerFactory DefaultInstance = new CallbackHandlerFactory();
        }

        /// <summary>
        /// Add half of the event wrapper that RemoveLocationHandlerAction builds: it adds the
        /// delegate to nav.LocationChanged.
        /// </summary>
        [Serializable]
        internal sealed class LocationChangedAdd : FSharpFunc<EventHandler<LocationChangedEventArgs>, Unit>
        {
            public NavigationManager nav;

            [DebuggerNonUserCode]
            internal LocationChangedAdd(NavigationManager nav)
            {
                this.nav = nav;
            }

            public override Unit Invoke(EventHandler<LocationChangedEventArgs> eventDelegate)
            {
                nav.LocationChanged += eventDelegate;
                return null;
            }
        }

        /// <summary>
        /// Remove half of the same wrapper: it removes the delegate from nav.LocationChanged.
        /// </summary>
        [Serializable]
        internal sealed class LocationChangedRemove : FSharpFunc<EventHandler<LocationChangedEventArgs>, Unit>
        {
            public NavigationManager nav;

            [DebuggerNonUserCode]
            internal LocationChangedRemove(NavigationManager nav)
            {
                this.nav = nav;
            }

            public override Unit Invoke(EventHandler<LocationChangedEventArgs> eventDelegate)
            {
                nav.LocationChanged -= eventDelegate;
                return null;
            }
        }

        /// <summary>
        /// Same adaptation as CallbackDelegateInvoker, used by the factory passed to CreateEvent
        /// below.
        /// </summary>
        [Serializable]
        internal sealed class CallbackEventInvoker
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<object, FSharpFunc<LocationChangedEventArgs, Unit>> callback;

            public CallbackEventInvoker(FSharpFunc<object, FSharpFunc<LocationChangedEventArgs, Unit>> callback)
            {
                this.callback = callback;
            }

            internal void Invoke(object delegateArg0, LocationChangedEventArgs delegateArg1)
            {
                FSharpFunc<object, LocationChangedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
            }
        }

        /// <summary>
        /// Turns a curried callback into an EventHandler for the event wrapper built in
        /// RemoveLocationHandlerAction.
        /// </summary>
        [Serializable]
        internal sealed class CallbackEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<LocationChangedEventArgs, Unit>>, EventHandler<LocationChangedEventArgs>>
        {
            [DebuggerNonUserCode]
            internal CallbackEventHandlerFactory()
            {
            }

            public override EventHandler<LocationChangedEventArgs> Invoke(FSharpFunc<object, FSharpFunc<LocationChangedEventArgs, Unit>> callback)
            {
                return new EventHandler<LocationChangedEventArgs>(new CallbackEventInvoker(callback).Invoke);
            }

            /// <summary>
            /// Stateless, so one shared instance is reused by every RemoveLocationHandlerAction
            /// call.
            /// </summary>
            internal static readonly CallbackEventHandlerFactory SharedInstance = new CallbackEventHandlerFactory();
        }

        [Serializable]
        internal sealed class RemoveLocationHandlerAction : FSharpFunc<Unit, Unit>
        {
            public NavigationManager nav;

            public EventHandler<LocationChangedEventArgs> handler;

            [DebuggerNonUserCode]
            internal RemoveLocationHandlerAction(NavigationManager nav, EventHandler<LocationChangedEventArgs> handler)
            {
                this.nav = nav;
                this.handler = handler;
            }

            /// <summary>
            /// Takes the captured handler off nav.LocationChanged when invoked; the navigation
            /// manager and the handler are fixed when this object is built.
            /// </summary>
            public override Unit Invoke(Unit _arg4)
            {
                // The event wrapper is rebuilt on each call, and its RemoveHandler goes through
                // LocationChangedRemove, which ends in nav.LocationChanged -= handler.
                IDelegateEvent<EventHandler<LocationChangedEventArgs>> locationChanged = RuntimeHelpers.CreateEvent<EventHandler<LocationChangedEventArgs>, LocationChangedEventArgs>(new LocationChangedAdd(nav), new LocationChangedRemove(nav), CallbackEventHandlerFactory.SharedInstance);
                // The handler added when the explorer started: only that same instance comes off.
                locationChanged.RemoveHandler(handler);
                return null;
            }
        }

        [Serializable]
        internal sealed partial class NavigationSetupTask : FSharpFunc<Unit, Task>
        {
            /// <summary>
            /// Hook, dialog service and navigation manager captured for the after-render task
            /// queued by ExplorerRenderFactory when DialogMode is false.
            /// </summary>
            public IComponentHook hook;

            public IDialogService dialog;

            public NavigationManager nav;

            [DebuggerNonUserCode]
            internal NavigationSetupTask(IComponentHook hook, IDialogService dialog, NavigationManager nav)
            {
                this.hook = hook;
                this.dialog = dialog;
                this.nav = nav;
            }
        }

        /// <summary>
        /// Renders the explorer body: a full-height flex column holding a padded toolbar row and
        /// then the parts table.
        /// </summary>
        [Serializable]
        internal sealed class ToolbarLayoutRenderer
        {
            public Props props;

            public ToolbarLayoutRenderer(Props props)
            {
                this.props = props;
            }

            /// <summary>
            /// Uses sequence numbers index to index+3 for its own two elements and their style
            /// attributes, and leaves numbering from index+4 onward to the toolbar and table.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                string divName = ((IElementBuilder)DslElements_generated.div).Name;

                builder.OpenElement(index, divName);
                // Hidden overflow together with the column flex keeps the outer box at the
                // parent's height, so the table child takes the rest of the space.
                builder.AddAttribute(index + 1, "style", "height: 100%; display: flex; flex-direction: column; align-items: stretch; overflow: hidden; ");

                builder.OpenElement(index + 2, divName);
                builder.AddAttribute(index + 3, "style", "padding: 8px 4px; ");
                // The toolbar starts at index+4 and returns the next free sequence number, and the
                // table then continues numbering from that value.
                int afterToolbar = Toolbar.toolbar.Invoke(comp, builder, index + 4);
                // Closing the padded div here makes the table a sibling of the toolbar row, not a
                // child of it.
                builder.CloseElement();

                // The table takes the flags in a different order from Props: EnableMutiSelect,
                // AutoPrintMarkReport, SaveFilterState, DialogMode.
                int afterTable = PartsTable.partsTable(props.EnableMutiSelect, props.AutoPrintMarkReport, props.SaveFilterState, props.DialogMode).Invoke(comp, builder, afterToolbar);
                builder.CloseElement();
                // Returns the table's next free sequence number so the caller can keep numbering
                // after this layout.
                return afterTable;
            }
        }

        /// <summary>
        /// The render function given to the DIComponent; it receives the hook, dialog service and
        /// navigation manager as one tuple.
        /// </summary>
        [Serializable]
        internal sealed class ExplorerRenderFactory : FSharpFunc<Tuple<IComponentHook, IDialogService, NavigationManager>, Task<NodeRenderFragment>>
        {
            public Props props;

            [DebuggerNonUserCode]
            internal ExplorerRenderFactory(Props props)
            {
                this.props = props;
            }

            public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IDialogService, NavigationManager> services)
            {
                IComponentHook hook = services.Item1;
                IDialogService dialog = services.Item2;
                NavigationManager nav = services.Item3;
                // In dialog mode no navigation task is queued; otherwise the hook runs
                // NavigationSetupTask first among its after-render tasks.
                if (!props.DialogMode)
                {
                    hook.AddFirstAfterRenderTask(new NavigationSetupTask(hook, dialog, nav));
                }

                // The layout needs nothing asynchronous, so the fragment is wrapped in a task that
                // has already completed.
                return Task.FromResult(new NodeRenderFragment(new ToolbarLayoutRenderer(props).Invoke));
            }
        }

        /// <summary>
        /// Opens the DIComponent, keys it, and passes the explorer render function and IsStatic
        /// false as attributes.
        /// </summary>
        [Serializable]
        internal sealed class DIComponentRenderer
        {
            public Props props;

            public DIComponentRenderer(Props props)
            {
                this.props = props;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The tuple type argument sets the shape of the services value that
                // ExplorerRenderFactory receives.
                builder.OpenComponent<DIComponent<Tuple<IComponentHook, IDialogService, NavigationManager>>>(index);
                // A new GUID is drawn on every call, so no two renders produce the same key.
                string key = string.Concat("DIComponent-", Guid.NewGuid().ToString());
                AttrRenderFragment keyAttr = new AttrRenderFragment(new KeySetter(key).Invoke);
                // KeySetter returns its index unchanged, so next is index+1. Example: index 0 puts
                // RenderFn at 1 and IsStatic at 2, and the method returns 3.
                int next = keyAttr.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "RenderFn", (object)new ExplorerRenderFactory(props));
                // IsStatic is passed boxed as false.
                builder.AddAttribute(next + 1, "IsStatic", (object)false);
                builder.CloseComponent();
                return next + 2;
            }
        }
    }
}
