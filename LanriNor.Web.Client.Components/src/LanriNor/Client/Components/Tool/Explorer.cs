/*
 * Renders a tool explorer as a Blazor fragment and supplies the F# function objects it uses.
 * create opens a DI component that resolves a component hook, a dialog service and a navigation
 * manager, then hands them to RenderExplorer. RenderExplorer queues a DeferredStartupTask on the
 * hook unless the props set dialog mode, then returns Layout. Layout is a flex column holding the
 * toolbar in a padded div, followed by a tools table configured from the props flags. The nested
 * FSharpFunc classes capture a hook, dialog context, tool number or location handler so that each
 * can be passed around as an F# function value.
 */
using System;
using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.FSharp.Core;
using MudBlazor;
using static LanriNor.Client.Share.Dialogs;


namespace LanriNor.Client.Components.Tool
{
    public static partial class Explorer
    {
        /// <summary>
        /// The fragment gets the next free sequence number and returns the one after its last use.
        /// Starting at 10, the component takes 10, its two attributes take 11 and 12, and 13 is
        /// returned.
        /// </summary>
        public static NodeRenderFragment create(Props props) =>
            new NodeRenderFragment((comp, builder, index) =>
            {
                builder.OpenComponent<DIComponent<Tuple<IComponentHook, IDialogService, NavigationManager>>>(index);
                var sequence = index + 1;
                // The key stays the same across renders, so Blazor keeps the same component
                // identity every time this fragment is rebuilt.
                builder.SetKey("DIComponent-Explorer");
                // The lambda is wrapped with FuncConvert so the DI component receives an F#
                // function. That function takes the resolved service tuple and forwards it
                // together with props.
                builder.AddAttribute(sequence, "RenderFn",
                    FuncConvert.FromFunc<Tuple<IComponentHook, IDialogService, NavigationManager>, Task<NodeRenderFragment>>(services => RenderExplorer(props, services)));
                sequence++;
                builder.AddAttribute(sequence, "IsStatic", false);
                sequence++;
                builder.CloseComponent();
                return sequence;
            });

        private static Task<NodeRenderFragment> RenderExplorer(Props props, Tuple<IComponentHook, IDialogService, NavigationManager> services)
        {
            var (hook, dialog, nav) = services;

            // In dialog mode no startup task is queued at all, so DeferredStartupTask never runs
            // for an explorer hosted inside a dialog.
            if (!props.DialogMode)
            {
                hook.AddFirstAfterRenderTask(new DeferredStartupTask(hook, dialog, nav));
            }

            // The layout is built synchronously and wrapped in a completed task to match the
            // Task-returning RenderFn signature.
            return Task.FromResult(Layout(props));
        }

        private static NodeRenderFragment Layout(Props props) =>
            new NodeRenderFragment((comp, builder, index) =>
            {
                builder.OpenElement(index, "div");
                var sequence = index + 1;
                builder.AddAttribute(sequence, "style", "height: 100%; display: flex; flex-direction: column; align-items: stretch; overflow: hidden; ");
                sequence++;
                builder.OpenElement(sequence, "div");
                sequence++;
                builder.AddAttribute(sequence, "style", "padding: 8px 4px; ");
                sequence++;
                // Toolbar and then ToolsTable each receive the current sequence and return the
                // next free one. Threading the value through keeps every builder call on a
                // distinct, increasing number.
                sequence = Toolbar.toolbar.Invoke(comp, builder, sequence);
                builder.CloseElement();
                // The argument order differs from the Props constructor: multi-select,
                // save-filter, auto-print, then dialog mode.
                sequence = ToolsTable.toolsTable(props.EnableMutiSelect, props.SaveFilterState, props.AutoPrintMarkReport, props.DialogMode).Invoke(comp, builder, sequence);
                builder.CloseElement();
                return sequence;
            });

        /// <summary>
        /// Instances compare flag by flag in the order auto-print, multi-select, save-filter,
        /// dialog mode, and false sorts before true. For example, (false, true, true, true) sorts
        /// before DefaultValue.
        /// </summary>
        [Serializable]
        public sealed record class Props : IComparable<Props>, IComparable
        {
            internal bool autoPrintMarkFlag;
            internal bool enableMultiSelectFlag;
            internal bool saveFilterStateFlag;
            internal bool dialogModeFlag;

            public Props(bool autoPrintMarkReport, bool enableMutiSelect, bool saveFilterState, bool dialogMode)
            {
                autoPrintMarkFlag = autoPrintMarkReport;
                enableMultiSelectFlag = enableMutiSelect;
                saveFilterStateFlag = saveFilterState;
                dialogModeFlag = dialogMode;
            }

            public bool AutoPrintMarkReport => autoPrintMarkFlag;

            public bool EnableMutiSelect => enableMultiSelectFlag;

            public bool SaveFilterState => saveFilterStateFlag;

            public bool DialogMode => dialogModeFlag;

            /// <summary>
            /// Each access builds a new instance with all four flags true.
            /// </summary>
            public static Props DefaultValue => new(true, true, true, true);

            public int CompareTo(Props other)
            {
                // A null argument makes any instance sort after it.
                if (other is null)
                {
                    return 1;
                }

                var result = autoPrintMarkFlag.CompareTo(other.autoPrintMarkFlag);
                if (result != 0)
                {
                    return result;
                }

                result = enableMultiSelectFlag.CompareTo(other.enableMultiSelectFlag);
                if (result != 0)
                {
                    return result;
                }

                result = saveFilterStateFlag.CompareTo(other.saveFilterStateFlag);
                if (result != 0)
                {
                    return result;
                }

                return dialogModeFlag.CompareTo(other.dialogModeFlag);
            }

            /// <summary>
            /// A non-Props argument makes the cast throw InvalidCastException, while null reaches
            /// the typed overload and returns 1.
            /// </summary>
            public int CompareTo(object obj) => CompareTo((Props)obj);
        }


        /// <summary>
        /// Sender and args are ignored. Each raised event calls gsp with the hook, the dialog
        /// service and null, and discards the result, so a returned task is not awaited.
        /// </summary>
        internal static EventHandler<TEventArgs> CreateEventHandler<TEventArgs>(IComponentHook hook, IDialogService dialog) =>
           delegate (object sender, TEventArgs args)
           {
               _ = gsp(hook, dialog, null);
           };

        internal sealed class CloseDialogAction : FSharpFunc<Unit, Unit>
        {
            public IComponentHook hook;
            public FunDialogProps ctx;

            internal CloseDialogAction(IComponentHook hook, FunDialogProps ctx)
            {
                this.hook = hook;
                this.ctx = ctx;
            }

            public override Unit Invoke(Unit unit)
            {
                // The dialog is closed first, and only then is NavigateWithSelectedToolNr called
                // with null.
                ctx.Close.Invoke(null);
                Hooks.NavigateWithSelectedToolNr(hook, null);
                return null;
            }
        }

        internal sealed class ToolDialogFactory : FSharpFunc<FunDialogProps, NodeRenderFragment>
        {
            public IComponentHook hook;
            public int toolNr;

            internal ToolDialogFactory(IComponentHook hook, int toolNr)
            {
                this.hook = hook;
                this.toolNr = toolNr;
            }

            /// <summary>
            /// The tool number is wrapped in Some, and the CloseDialogAction is bound to this
            /// dialog's context, so closing the detail dialog also runs that navigation step.
            /// </summary>
            public override NodeRenderFragment Invoke(FunDialogProps ctx) =>
                ToolDetail.Dialog(new CloseDialogAction(hook, ctx), FSharpOption<int>.Some(toolNr), null);
        }

        internal sealed class DetachLocationHandler : FSharpFunc<Unit, Unit>
        {
            public NavigationManager nav;
            public EventHandler<LocationChangedEventArgs> handler;

            internal DetachLocationHandler(NavigationManager nav, EventHandler<LocationChangedEventArgs> handler)
            {
                this.nav = nav;
                this.handler = handler;
            }

            public override Unit Invoke(Unit unit)
            {
                // Removal only succeeds when this is the same delegate instance that was
                // subscribed. Otherwise the original handler stays attached.
                nav.LocationChanged -= handler;
                return null;
            }
        }

        internal sealed partial class DeferredStartupTask : FSharpFunc<Unit, Task>
        {
            /// <summary>
            /// These fields keep the services resolved at render time so the task can use them once
            /// the first render has finished.
            /// </summary>
            public IComponentHook hook;
            public IDialogService dialog;
            public NavigationManager nav;

            internal DeferredStartupTask(IComponentHook hook, IDialogService dialog, NavigationManager nav)
            {
                this.hook = hook;
                this.dialog = dialog;
                this.nav = nav;
            }
        }
    }

}
