/*
 * Builds the action button of an analysis view as Blazor render fragments driven by adaptive
 * state. The loading state of the analysis data and its setter arrive together as a pair.
 * LoadedDataBinder then binds the form's XFields, FieldBindingFragment binds its YFields, and
 * AnalysisActionsBuilder picks a cancel button while data is loading or reloading and a refresh
 * button otherwise. Each stage passes the same settings form, loader, notification service,
 * translator, changeable data cell and cancellation reference on to the next, so every button
 * works on shared state. LoadedDataSetter2 writes the data cell inside an adaptive transaction,
 * and the renderers emit MudBlazor components, passing Blazor sequence numbers from one fragment
 * to the next.
 */
namespace RenderFragments
{
    internal static partial class AnalysisFragments
    {
        /// <summary>
        /// Renders a MudButton whose parameters come from an attribute fragment and whose
        /// ChildContent comes from a node fragment; the refresh branch of AnalysisActionsBuilder is
        /// where it gets used.
        /// </summary>
        internal sealed class MudButtonRenderer
        {
            public global::Fun.Blazor.AttrRenderFragment attributes;
            public global::Fun.Blazor.NodeRenderFragment childContent;
            public MudButtonRenderer(global::Fun.Blazor.AttrRenderFragment attributes, global::Fun.Blazor.NodeRenderFragment childContent)
            {
                this.attributes = attributes;
                this.childContent = childContent;
            }
            /// <summary>
            /// Writes the component at index and returns the first sequence number it left unused.
            /// For example, with index 10 and an attribute fragment that adds two attributes at 11
            /// and 12 and returns 13, ChildContent takes 13 and the method returns 14.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<global::MudBlazor.MudButton>(index);
                // The attribute fragment starts writing at index + 1 and reports where it stopped,
                // so ChildContent gets a number after every attribute and numbers stay unique and
                // rising within this component.
                int next = attributes.Invoke(comp, builder, index + 1);
                // The node fragment is wrapped together with comp so that when MudButton later
                // renders its child content, the fragment is invoked against the same owning
                // component that built the button.
                builder.AddAttribute(next, "ChildContent", new global::Microsoft.AspNetCore.Components.RenderFragment(new global::RenderFragments.AnalysisFragments.NodeFragment(childContent, comp).Invoke));
                builder.CloseComponent();
                // next was taken by ChildContent, so the caller continues from next + 1.
                return next + 1;
            }
        }
        /// <summary>
        /// Last stage of the bind chain, turning the Y field definitions into the action button. It
        /// returns a constant adaptive value, so the button changes only when an outer bind calls
        /// this function again with new Y fields, X fields or loading state.
        /// </summary>
        internal sealed class AnalysisActionsBuilder : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.Analysis.AnalysisYDefinition>, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>
        {
            /// <summary>
            /// Settings form whose current values the refresh button reads and whose fields feed
            /// the outer binds.
            /// </summary>
            public global::Fun.Blazor.AdaptiveForm<global::LanriNor.Client.Components.Analysis.AnalysisSettings, string> settingsForm;
            /// <summary>
            /// Loader that takes an analysis context and yields rows as maps from field name to
            /// value; only the refresh branch receives it.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Components.Analysis.AnalysisContext, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Collections.FSharpMap<string, object>>>> loadData;
            public global::LanriNor.Client.Share.Notification notification;
            public global::Fun.Blazor.I18n.I18n i18n;
            /// <summary>
            /// Changeable cell holding the loading state of the result rows, each row pairing an X
            /// value with decimals keyed by Guid; the refresh button gets it so a load can write
            /// its outcome.
            /// </summary>
            public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>>> loadedData;
            /// <summary>
            /// Mutable reference cell. The cancel and refresh fragments get the same instance, so
            /// both see whichever cancellation source was stored in it last.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpRef<global::System.Threading.CancellationTokenSource> cts;
            /// <summary>
            /// Setter that writes the data cell inside a transaction; only the cancel branch
            /// receives it.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>>, global::Microsoft.FSharp.Core.Unit> setLoadedData;
            /// <summary>
            /// Snapshot of the loading state taken when the outer bind last ran. It decides which
            /// button is built.
            /// </summary>
            public global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>> loadedDataValue;
            /// <summary>
            /// X fields already resolved by FieldBindingFragment, so they need no adaptive read
            /// here.
            /// </summary>
            public global::Microsoft.FSharp.Collections.FSharpList<string> xFields;
            internal AnalysisActionsBuilder(global::Fun.Blazor.AdaptiveForm<global::LanriNor.Client.Components.Analysis.AnalysisSettings, string> settingsForm, global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Components.Analysis.AnalysisContext, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Collections.FSharpMap<string, object>>>> loadData, global::LanriNor.Client.Share.Notification notification, global::Fun.Blazor.I18n.I18n i18n, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>>> loadedData, global::Microsoft.FSharp.Core.FSharpRef<global::System.Threading.CancellationTokenSource> cts, global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>>, global::Microsoft.FSharp.Core.Unit> setLoadedData, global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>> loadedDataValue, global::Microsoft.FSharp.Collections.FSharpList<string> xFields)
            {
                this.settingsForm = settingsForm;
                this.loadData = loadData;
                this.notification = notification;
                this.i18n = i18n;
                this.loadedData = loadedData;
                this.cts = cts;
                this.setLoadedData = setLoadedData;
                this.loadedDataValue = loadedDataValue;
                this.xFields = xFields;
            }
            public override global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Invoke(global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.Analysis.AnalysisYDefinition> yFields)
            {
                // Reloading counts as loading too, so a refresh running over data that is already
                // shown still offers cancel instead of a second refresh.
                bool isLoading = this.loadedDataValue.IsLoading || this.loadedDataValue.IsReloading;
                global::Fun.Blazor.AttrRenderFragment attributes;
                global::Fun.Blazor.NodeRenderFragment content;
                string text;
                // The cancel branch gets only the cancellation reference and the setter, not the
                // loader, and renders through ButtonFragment and TextFragment instead of the
                // MudButtonRenderer path below.
                if (isLoading)
                {
                    attributes = new global::Fun.Blazor.AttrRenderFragment(new global::RenderFragments.AnalysisFragments.CancelButtonFragment(this.cts, this.setLoadedData).Invoke);
                    // The translation key is looked up with an empty argument array, so the text
                    // takes no format arguments.
                    text = this.i18n.tran("Common.BtnCancel", new object[0]);
                    content = new global::Fun.Blazor.NodeRenderFragment(new global::RenderFragments.AnalysisFragments.TextFragment(text).Invoke);
                    return global::FSharp.Data.Adaptive.AValModule.constant<global::Fun.Blazor.NodeRenderFragment>(new global::Fun.Blazor.NodeRenderFragment(new global::RenderFragments.AnalysisFragments.ButtonFragment(attributes, content).Invoke));
                }
                // The button is disabled when either field list is empty. For example, XFields [a]
                // with YFields [] gives true, and a load cannot be started until a Y field is
                // chosen.
                bool isDisabled = yFields.IsEmpty || this.xFields.IsEmpty || isLoading;
                // The refresh attributes get the loader, notification service, data cell and
                // cancellation reference so a click can start a load, plus the disabled flag
                // computed above.
                attributes = new global::Fun.Blazor.AttrRenderFragment(new global::RenderFragments.AnalysisFragments.VariantButtonFragment(this.settingsForm, this.loadData, this.notification, this.loadedData, this.cts, isDisabled).Invoke);
                text = this.i18n.tran("Common.BtnRefresh", new object[0]);
                content = new global::Fun.Blazor.NodeRenderFragment(new global::RenderFragments.AnalysisFragments.StringFragment(text).Invoke);
                // The text goes through StringFragment, and the button is wrapped in a constant so
                // the outer bind alone decides when it is rebuilt.
                return global::FSharp.Data.Adaptive.AValModule.constant<global::Fun.Blazor.NodeRenderFragment>(new global::Fun.Blazor.NodeRenderFragment(new global::RenderFragments.AnalysisFragments.MudButtonRenderer(attributes, content).Invoke));
            }
        }
        /// <summary>
        /// Middle stage of the chain: given resolved X fields, it binds the form's YFields and
        /// hands both on to AnalysisActionsBuilder.
        /// </summary>
        internal sealed class FieldBindingFragment : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<string>, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>
        {
            /// <summary>
            /// Same shared state as the final stage, copied unchanged into each builder it creates.
            /// </summary>
            public global::Fun.Blazor.AdaptiveForm<global::LanriNor.Client.Components.Analysis.AnalysisSettings, string> settingsForm;
            public global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Components.Analysis.AnalysisContext, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Collections.FSharpMap<string, object>>>> loadData;
            public global::LanriNor.Client.Share.Notification notification;
            public global::Fun.Blazor.I18n.I18n i18n;
            public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>>> loadedData;
            public global::Microsoft.FSharp.Core.FSharpRef<global::System.Threading.CancellationTokenSource> cts;
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>>, global::Microsoft.FSharp.Core.Unit> setLoadedData;
            /// <summary>
            /// Loading-state snapshot supplied by LoadedDataBinder for this run of the chain.
            /// </summary>
            public global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>> loadedDataValue;
            internal FieldBindingFragment(global::Fun.Blazor.AdaptiveForm<global::LanriNor.Client.Components.Analysis.AnalysisSettings, string> settingsForm, global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Components.Analysis.AnalysisContext, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Collections.FSharpMap<string, object>>>> loadData, global::LanriNor.Client.Share.Notification notification, global::Fun.Blazor.I18n.I18n i18n, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>>> loadedData, global::Microsoft.FSharp.Core.FSharpRef<global::System.Threading.CancellationTokenSource> cts, global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>>, global::Microsoft.FSharp.Core.Unit> setLoadedData, global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>> loadedDataValue)
            {
                this.settingsForm = settingsForm;
                this.loadData = loadData;
                this.notification = notification;
                this.i18n = i18n;
                this.loadedData = loadedData;
                this.cts = cts;
                this.setLoadedData = setLoadedData;
                this.loadedDataValue = loadedDataValue;
            }
            /// <summary>
            /// A new AnalysisActionsBuilder captures this call's xFields. When YFields changes, the
            /// bind calls that builder again, while a change to XFields makes the outer stage call
            /// this method anew.
            /// </summary>
            public override global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Invoke(global::Microsoft.FSharp.Collections.FSharpList<string> xFields)
            {
                return global::FSharp.Data.Adaptive.AValModule.bind<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.Analysis.AnalysisYDefinition>, global::Fun.Blazor.NodeRenderFragment>(
                    new global::RenderFragments.AnalysisFragments.AnalysisActionsBuilder(this.settingsForm, this.loadData, this.notification, this.i18n, this.loadedData, this.cts, this.setLoadedData, this.loadedDataValue, xFields),
                    this.settingsForm.UseFieldValue<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.Analysis.AnalysisYDefinition>>(settings => settings.YFields));
            }
        }
        /// <summary>
        /// Outer stage of the chain. Its input pair matches what LoadedDataWithSetter produces, so
        /// it gets both the current loading state and the way to change it.
        /// </summary>
        internal sealed class LoadedDataBinder : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>>, global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>>, global::Microsoft.FSharp.Core.Unit>>, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>
        {
            /// <summary>
            /// Shared state passed into every FieldBindingFragment this stage creates; the setter
            /// and snapshot come from the input pair instead.
            /// </summary>
            public global::Fun.Blazor.AdaptiveForm<global::LanriNor.Client.Components.Analysis.AnalysisSettings, string> settingsForm;
            public global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Components.Analysis.AnalysisContext, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Collections.FSharpMap<string, object>>>> loadData;
            public global::LanriNor.Client.Share.Notification notification;
            public global::Fun.Blazor.I18n.I18n i18n;
            public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>>> loadedData;
            public global::Microsoft.FSharp.Core.FSharpRef<global::System.Threading.CancellationTokenSource> cts;
            internal LoadedDataBinder(global::Fun.Blazor.AdaptiveForm<global::LanriNor.Client.Components.Analysis.AnalysisSettings, string> settingsForm, global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Components.Analysis.AnalysisContext, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Collections.FSharpMap<string, object>>>> loadData, global::LanriNor.Client.Share.Notification notification, global::Fun.Blazor.I18n.I18n i18n, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>>> loadedData, global::Microsoft.FSharp.Core.FSharpRef<global::System.Threading.CancellationTokenSource> cts)
            {
                this.settingsForm = settingsForm;
                this.loadData = loadData;
                this.notification = notification;
                this.i18n = i18n;
                this.loadedData = loadedData;
                this.cts = cts;
            }
            /// <summary>
            /// Every new loading state rebuilds the whole inner chain, so the button shown always
            /// matches the latest state together with the current X and Y fields.
            /// </summary>
            public override global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Invoke(global::System.Tuple<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>>, global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>>, global::Microsoft.FSharp.Core.Unit>> state)
            {
                // Item2 is the setter that the cancel branch will use.
                global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>>, global::Microsoft.FSharp.Core.Unit> setLoadedData = state.Item2;
                // Item1 is the state snapshot that decides between the cancel and refresh buttons.
                global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>> loadedDataValue = state.Item1;
                // Binds the XFields form field, so any change to it reruns FieldBindingFragment
                // with the same snapshot and setter.
                return global::FSharp.Data.Adaptive.AValModule.bind<global::Microsoft.FSharp.Collections.FSharpList<string>, global::Fun.Blazor.NodeRenderFragment>(
                    new global::RenderFragments.AnalysisFragments.FieldBindingFragment(this.settingsForm, this.loadData, this.notification, this.i18n, this.loadedData, this.cts, setLoadedData, loadedDataValue),
                    this.settingsForm.UseFieldValue<global::Microsoft.FSharp.Collections.FSharpList<string>>(settings => settings.XFields));
            }
        }
        /// <summary>
        /// Assignment of a fixed new state to the data cell, packaged as a unit-to-unit function so
        /// it can serve as the body of a transaction.
        /// </summary>
        internal sealed class SetLoadedDataAction : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>
        {
            public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>>> loadedData;
            /// <summary>
            /// State to store, fixed when the action is created.
            /// </summary>
            public global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>> NewValue;
            internal SetLoadedDataAction(global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>>> loadedData, global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>> newValue)
            {
                this.loadedData = loadedData;
                this.NewValue = newValue;
            }
            public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
            {
                // Assigning Value changes the cell that the adaptive chain above reads through the
                // loading-state snapshot.
                this.loadedData.Value = this.NewValue;
                // null stands for F# unit here.
                return null;
            }
        }
        /// <summary>
        /// Setter function over the data cell; this shape matches the setLoadedData fields that the
        /// cancel branch receives.
        /// </summary>
        internal sealed class LoadedDataSetter2 : global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>>, global::Microsoft.FSharp.Core.Unit>
        {
            public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>>> loadedData;
            internal LoadedDataSetter2(global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>>> loadedData)
            {
                this.loadedData = loadedData;
            }
            public override global::Microsoft.FSharp.Core.Unit Invoke(global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>> x)
            {
                // transact runs the assignment inside a transaction, which the adaptive library
                // expects when a changeable value is changed, so dependent values such as the bind
                // chain are marked out of date when it completes.
                return global::FSharp.Data.Adaptive.TransactionModule.transact<global::Microsoft.FSharp.Core.Unit>(new global::RenderFragments.AnalysisFragments.SetLoadedDataAction(this.loadedData, x));
            }
        }
        /// <summary>
        /// Pairs a loading state with a stored setter, giving exactly the tuple LoadedDataBinder
        /// takes as input.
        /// </summary>
        internal sealed class LoadedDataWithSetter : global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>>, global::System.Tuple<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>>, global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>>, global::Microsoft.FSharp.Core.Unit>>>
        {
            /// <summary>
            /// Setter returned unchanged with every state passed in.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>>, global::Microsoft.FSharp.Core.Unit> setValue;
            internal LoadedDataWithSetter(global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>>, global::Microsoft.FSharp.Core.Unit> setValue)
            {
                this.setValue = setValue;
            }
            public override global::System.Tuple<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>>, global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>>, global::Microsoft.FSharp.Core.Unit>> Invoke(global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>> x)
            {
                // The state is passed through as is and the same setter instance goes into every
                // pair.
                return global::System.Tuple.Create<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>>, global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<object, global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, decimal>>>>, global::Microsoft.FSharp.Core.Unit>>(x, this.setValue);
            }
        }
        /// <summary>
        /// Renders a MudSkeleton placeholder with pulse animation; unlike the button renderer it
        /// takes no fragments to fill in.
        /// </summary>
        internal static class SkeletonRenderer
        {
            /// <summary>
            /// Uses two sequence numbers, index for the component and index + 1 for Animation. For
            /// index 5 it returns 7, so a following fragment starts after the skeleton.
            /// </summary>
            internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<global::MudBlazor.MudSkeleton>(index);
                int next;
                int sequence = index + 1;
                // Animation is the only parameter set, so the skeleton keeps MudBlazor's defaults
                // for everything else.
                builder.AddAttribute(sequence, "Animation", global::MudBlazor.Animation.Pulse);
                next = sequence + 1;
                builder.CloseComponent();
                return next;
            }
        }
    }
}
