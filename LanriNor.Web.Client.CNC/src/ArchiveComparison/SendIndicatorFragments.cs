/*
 * Builds the render fragments for a small send button that shows a spinner while sending.
 * NcMachineStateMapper maps a machine loading state into an adaptive value by binding it to the
 * shared isSending flag through SendStateBinder. Each time either input changes, SendStateBinder
 * builds a constant fragment from a chain of attribute renderers (Disabled, then OnClick, then
 * Size) and a content chain (a label, then the spinner). Every renderer takes a sequence index and
 * returns the next free one, so each chain only works if the returned index is passed on to the
 * next renderer. Small FSharpFunc actions overwrite the loading state or the sending flag, and
 * DIComponentRenderer emits a DIComponent keyed by folder number.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using LanriNor.Client.CNC;
using LanriNor.Share.Machine;
using LanriNor.Client.Components;

namespace ArchiveComparison
{
    internal static partial class SendIndicatorFragments
    {
        /// <summary>
        /// The spinner is wrapped in a region, so the caller's sequence advances by exactly one
        /// slot whether or not the spinner is drawn.
        /// </summary>
        internal static NodeRenderFragment CreateSendIndicator(bool isSending) =>
            new NodeRenderFragment(new ProgressCircularRenderer(isSending).Invoke);

        /// <summary>
        /// F# unit callback that, when called, replaces the shared loading state with the state
        /// captured at construction.
        /// </summary>
        internal sealed class SetLoadingStateAction : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<LoadingState<NCMachineBrief>> data;
            public LoadingState<NCMachineBrief> newState;

            internal SetLoadingStateAction(ChangeableValue<LoadingState<NCMachineBrief>> data, LoadingState<NCMachineBrief> newState)
            {
                this.data = data;
                this.newState = newState;
            }

            public override Unit Invoke(Unit unitVar)
            {
                // The assignment changes the value that adaptive readers of data observe. The same
                // captured newState is written on every call.
                data.Value = newState;
                // Compiled F# code represents the unit value as null, so returning null is the
                // normal unit result.
                return null;
            }
        }

        /// <summary>
        /// Unit callback that raises the shared sending flag.
        /// </summary>
        internal sealed class SetSendingTrueAction : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<bool> isSending;

            internal SetSendingTrueAction(ChangeableValue<bool> isSending)
            {
                this.isSending = isSending;
            }

            public override Unit Invoke(Unit unitVar)
            {
                isSending.Value = true;
                return null;
            }
        }

        /// <summary>
        /// Callback that ignores its input and changes nothing, for places that need a unit
        /// callback but no effect. Instance lets callers share one object.
        /// </summary>
        internal sealed class NoOpAction : FSharpFunc<Unit, Unit>
        {
            internal static readonly NoOpAction Instance = new NoOpAction();

            internal NoOpAction()
            {
            }

            public override Unit Invoke(Unit unitVar)
            {
                return null;
            }
        }

        /// <summary>
        /// Unit callback that clears the shared sending flag. It is the counterpart of
        /// SetSendingTrueAction and writes the same ChangeableValue.
        /// </summary>
        internal sealed class SetSendingFalseAction : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<bool> isSending;

            internal SetSendingFalseAction(ChangeableValue<bool> isSending)
            {
                this.isSending = isSending;
            }

            public override Unit Invoke(Unit unitVar)
            {
                isSending.Value = false;
                return null;
            }
        }

        /// <summary>
        /// Node renderer for the spinner. The flag is captured by value when the renderer is built,
        /// so it reflects isSending at that render only.
        /// </summary>
        internal sealed class ProgressCircularRenderer
        {
            public bool isSending;

            public ProgressCircularRenderer(bool isSending)
            {
                this.isSending = isSending;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
            {
                // The region gives the component below its own sequence numbers 0 to 3, so they
                // cannot clash with the caller's numbering. The region takes only the single slot
                // it opened at.
                builder.OpenRegion(sequence);
                // When isSending is false, only an empty region is emitted. For example, a call
                // with sequence 5 returns 6 in both cases.
                if (isSending) {
                    builder.OpenComponent<MudBlazor.MudProgressCircular>(0);
                    // The builder comes from a shared pool. The finally block returns it even if
                    // AddAttribute throws, so the pool is not left short.
                    StringBuilder styleBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                    try {
                        // Together with the next two lines this yields "width: 18px; height: 18px;
                        // margin-left: 5px; ".
                        styleBuilder.Append("width").Append(": ").Append(18).Append("px; ");
                        styleBuilder.Append("height").Append(": ").Append(18).Append("px; ");
                        styleBuilder.Append("margin-left").Append(": ").Append(5).Append("px; ");
                        builder.AddAttribute(1, "style", styleBuilder.ToString());
                    } finally {
                        Fun.Blazor.Utils.Internal.stringBuilderPool.Return(styleBuilder);
                    }
                    // The spinner uses the Primary colour and is indeterminate, so it spins
                    // without any progress value.
                    builder.AddAttribute(2, "Color", (object) MudBlazor.Color.Primary);
                    builder.AddAttribute(3, "Indeterminate", true);
                    builder.CloseComponent();
                }
                builder.CloseRegion();
                return sequence + 1;
            }
        }

        /// <summary>
        /// Attribute renderer that writes the Disabled flag at the given index and reports the next
        /// index.
        /// </summary>
        internal sealed class DisabledAttributeRenderer
        {
            public bool disabled;

            public DisabledAttributeRenderer(bool disabled)
            {
                this.disabled = disabled;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Disabled", disabled);
                return index + 1;
            }
        }

        /// <summary>
        /// Click handler that holds the values captured when the button was rendered. A new one is
        /// made on every render.
        /// </summary>
        internal sealed class SendClickHandler
        {
            public int ncFolderNr;
            public FSharpOption<FSharpFunc<Unit, Unit>> onSent;
            public CNCApi cncApi;
            public ChangeableValue<bool> isSending;

            public SendClickHandler(int ncFolderNr, FSharpOption<FSharpFunc<Unit, Unit>> onSent, CNCApi cncApi, ChangeableValue<bool> isSending)
            {
                this.ncFolderNr = ncFolderNr;
                this.onSent = onSent;
                this.cncApi = cncApi;
                this.isSending = isSending;
            }

            internal void Invoke(MouseEventArgs args)
            {
                // The whole send is handed to SendNCMachine with the captured callback, folder
                // number, API and sending flag, plus null as the final argument.
                SendNCMachine(onSent, ncFolderNr, cncApi, isSending, null);
            }
        }

        /// <summary>
        /// Decorator that emits the wrapped attribute fragment first and then adds OnClick at the
        /// index that fragment returns.
        /// </summary>
        internal sealed class SendButtonRenderer
        {
            public int ncFolderNr;
            public FSharpOption<FSharpFunc<Unit, Unit>> onSent;
            public CNCApi cncApi;
            public ChangeableValue<bool> isSending;
            public AttrRenderFragment render;

            public SendButtonRenderer(int ncFolderNr, FSharpOption<FSharpFunc<Unit, Unit>> onSent, CNCApi cncApi, ChangeableValue<bool> isSending, AttrRenderFragment render)
            {
                this.ncFolderNr = ncFolderNr;
                this.onSent = onSent;
                this.cncApi = cncApi;
                this.isSending = isSending;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The inner fragment decides where OnClick goes. With Disabled at 0 returning 1,
                // OnClick is written at 1 and this returns 2.
                int next = render.Invoke(comp, builder, index);
                // The callback is created with comp as its receiver, so Blazor treats the click as
                // an event of that component, not of whichever component runs the handler.
                builder.AddAttribute<MouseEventArgs>(next, "OnClick", EventCallback.Factory.Create<MouseEventArgs>((object)comp, new Action<MouseEventArgs>(new SendClickHandler(ncFolderNr, onSent, cncApi, isSending).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Decorator that adds Size Small after the wrapped attributes. In the full chain built by
        /// SendStateBinder, Disabled is at 0, OnClick at 1 and Size at 2, and 3 is returned.
        /// </summary>
        internal sealed class SizeAttributeRenderer
        {
            public AttrRenderFragment render;

            public SizeAttributeRenderer(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Size", (object) MudBlazor.Size.Small);
                return next + 1;
            }
        }

        /// <summary>
        /// Node renderer that adds one content frame for an arbitrary object at the given index.
        /// </summary>
        internal sealed class ContentRenderer
        {
            public object content;

            public ContentRenderer(object content)
            {
                this.content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, content);
                return index + 1;
            }
        }

        /// <summary>
        /// Node renderer that puts the label first and the spinner after it. With index 0, the
        /// label uses slot 0 and returns 1, and the spinner region takes 1 and returns 2.
        /// </summary>
        internal sealed class SendIndicatorRenderer
        {
            public bool isSending;
            public NodeRenderFragment label;

            public SendIndicatorRenderer(bool isSending, NodeRenderFragment label)
            {
                this.isSending = isSending;
                this.label = label;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = label.Invoke(comp, builder, index);
                // A new spinner fragment is created on each invocation from the isSending value
                // captured here.
                return CreateSendIndicator(isSending).Invoke(comp, builder, next);
            }
        }

        /// <summary>
        /// Adapts a node fragment to a plain builder callback for a fixed component. Numbering
        /// starts at 0 because a separate fragment has its own sequence space.
        /// </summary>
        internal sealed class ComponentFragmentInvoker
        {
            public NodeRenderFragment fragment;
            public IComponent comp;

            public ComponentFragmentInvoker(NodeRenderFragment fragment, IComponent comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(comp, tb, 0);
            }
        }

        internal sealed partial class FragmentPair
        {
            /// <summary>
            /// Holds the button's attribute chain and its content chain together so they can be
            /// rendered as one node.
            /// </summary>
            public AttrRenderFragment attributes;
            public NodeRenderFragment content;

            public FragmentPair(AttrRenderFragment attributes, NodeRenderFragment content)
            {
                this.attributes = attributes;
                this.content = content;
            }
        }

        /// <summary>
        /// Adaptive binder for one captured machine loading state. Invoke is rerun with each new
        /// isSending value and returns a fragment for that combination.
        /// </summary>
        internal sealed class SendStateBinder : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
        {
            public int ncFolderNr;
            public FSharpOption<FSharpFunc<Unit, Unit>> onSent;
            public CNCApi cncApi;
            public ChangeableValue<bool> sendingState;
            public LoadingState<NCMachineBrief> ncMachine;

            internal SendStateBinder(int ncFolderNr, FSharpOption<FSharpFunc<Unit, Unit>> onSent, CNCApi cncApi, ChangeableValue<bool> sendingState, LoadingState<NCMachineBrief> ncMachine)
            {
                this.ncFolderNr = ncFolderNr;
                this.onSent = onSent;
                this.cncApi = cncApi;
                this.sendingState = sendingState;
                this.ncMachine = ncMachine;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isSending)
            {
                // The button is disabled while a send is in progress, or when no machine brief is
                // available. A brief is available only in the Loaded and Reloading states.
                bool disabled;
                if (isSending)
                    disabled = true;
                else {
                    FSharpOption<NCMachineBrief> option;
                    switch (ncMachine.Tag) {
                        case LoadingState<NCMachineBrief>.Tags.Loaded:
                            option = FSharpOption<NCMachineBrief>.Some(((LoadingState<NCMachineBrief>.Loaded)ncMachine).Item);
                            break;
                        case LoadingState<NCMachineBrief>.Tags.Reloading:
                            option = FSharpOption<NCMachineBrief>.Some(((LoadingState<NCMachineBrief>.Reloading)ncMachine).Item);
                            break;
                        default:
                            option = null;
                            break;
                    }
                    // A null FSharpOption is None, so any other state, such as one still loading,
                    // disables the button.
                    disabled = option == null;
                }
                // These are nested outward from Disabled: Size wraps OnClick, which wraps
                // Disabled. Attributes are therefore emitted as Disabled, OnClick, Size.
                AttrRenderFragment isDisabled = new AttrRenderFragment(new DisabledAttributeRenderer(disabled).Invoke);
                // The click handler receives the shared ChangeableValue rather than the plain
                // isSending bool, so a send can change the flag this binder depends on.
                AttrRenderFragment withClick = new AttrRenderFragment(new SendButtonRenderer(ncFolderNr, onSent, cncApi, sendingState, isDisabled).Invoke);
                AttrRenderFragment btnAttrs = new AttrRenderFragment(new SizeAttributeRenderer(withClick).Invoke);

                // The brief is extracted again here, independently of the disabled check above, to
                // choose the label.
                FSharpOption<NCMachineBrief> machine;
                switch (ncMachine.Tag) {
                    case LoadingState<NCMachineBrief>.Tags.Loaded:
                        machine = FSharpOption<NCMachineBrief>.Some(((LoadingState<NCMachineBrief>.Loaded)ncMachine).Item);
                        break;
                    case LoadingState<NCMachineBrief>.Tags.Reloading:
                        machine = FSharpOption<NCMachineBrief>.Some(((LoadingState<NCMachineBrief>.Reloading)ncMachine).Item);
                        break;
                    default:
                        machine = null;
                        break;
                }
                string text;
                // "Special function" is used both when no brief is loaded and when the brief has
                // no CommandToolTip.
                if (machine == null)
                    text = "Special function";
                else {
                    FSharpOption<string> toolTip = machine.Value.CommandToolTip;
                    if (toolTip == null)
                        text = "Special function";
                    else
                        text = toolTip.Value;
                }
                NodeRenderFragment label = new NodeRenderFragment(new ContentRenderer(text).Invoke);
                NodeRenderFragment content = new NodeRenderFragment(new SendIndicatorRenderer(isSending, label).Invoke);
                // A constant is enough because every input is already captured. Change comes from
                // the surrounding bind, which calls Invoke again when isSending changes.
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new FragmentPair(btnAttrs, content).Invoke));
            }
        }

        /// <summary>
        /// Maps each machine loading state to an adaptive fragment that still follows the sending
        /// flag.
        /// </summary>
        internal sealed class NcMachineStateMapper : FSharpFunc<LoadingState<NCMachineBrief>, IAdaptiveValue<NodeRenderFragment>>
        {
            public int ncFolderNr;
            public FSharpOption<FSharpFunc<Unit, Unit>> onSent;
            public CNCApi cncApi;
            public ChangeableValue<bool> isSending;

            internal NcMachineStateMapper(int ncFolderNr, FSharpOption<FSharpFunc<Unit, Unit>> onSent, CNCApi cncApi, ChangeableValue<bool> isSending)
            {
                this.ncFolderNr = ncFolderNr;
                this.onSent = onSent;
                this.cncApi = cncApi;
                this.isSending = isSending;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<NCMachineBrief> ncMachine)
            {
                // Binding over isSending means a flag change rebuilds only the fragment for the
                // current machine state. A new machine state produces a new SendStateBinder.
                return AValModule.bind<bool, NodeRenderFragment>(new SendStateBinder(ncFolderNr, onSent, cncApi, isSending, ncMachine), (IAdaptiveValue<bool>)isSending);
            }
        }

        /// <summary>
        /// Static attribute renderer that captures nothing. It sets the Typo attribute to caption
        /// and advances the index by one.
        /// </summary>
        internal static class TypoAttributeRenderer
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Typo", (object) MudBlazor.Typo.caption);
                return index + 1;
            }
        }

        /// <summary>
        /// Node renderer that adds the captured string as one content frame and returns the next
        /// index.
        /// </summary>
        internal sealed class TextContentRenderer
        {
            public string text;

            public TextContentRenderer(string text)
            {
                this.text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, text);
                return index + 1;
            }
        }

        /// <summary>
        /// Runs a node fragment for a fixed component with numbering starting at 0, as expected for
        /// a standalone fragment.
        /// </summary>
        internal sealed class ComponentRenderBinder
        {
            public IComponent comp;
            public NodeRenderFragment fragment;

            public ComponentRenderBinder(IComponent comp, NodeRenderFragment fragment)
            {
                this.comp = comp;
                this.fragment = fragment;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Holds one I18n instance as a field on a sealed class.
        /// </summary>
        internal sealed class I18nHolder
        {
            public Fun.Blazor.I18n.I18n i18n;

            public I18nHolder(Fun.Blazor.I18n.I18n i18n)
            {
                this.i18n = i18n;
            }
        }

        /// <summary>
        /// Like ComponentRenderBinder, but the component is optional.
        /// </summary>
        internal sealed class OptionalComponentRenderer
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public OptionalComponentRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // DefaultArg turns None into null, so the fragment then runs with a null
                // component.
                fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Holds a single node fragment as a field.
        /// </summary>
        internal sealed class FragmentHolder
        {
            public NodeRenderFragment fragment;

            public FragmentHolder(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }
        }

        /// <summary>
        /// Runs the held node fragment for the held component from sequence 0.
        /// </summary>
        internal sealed class NodeComponentHolder
        {
            public NodeRenderFragment node;
            public IComponent comp;

            public NodeComponentHolder(NodeRenderFragment node, IComponent comp)
            {
                this.node = node;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                node.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Holds a node fragment together with an attribute fragment.
        /// </summary>
        internal sealed class NodeAttrHolder
        {
            public NodeRenderFragment node;
            public AttrRenderFragment attributes;

            public NodeAttrHolder(NodeRenderFragment node, AttrRenderFragment attributes)
            {
                this.node = node;
                this.attributes = attributes;
            }
        }

        internal sealed partial class DIComponentRenderFnFactory : FSharpFunc<Tuple<IShareStore, CNCApi>, Task<NodeRenderFragment>>
        {
            /// <summary>
            /// Captured inputs for the RenderFn given to DIComponent: the folder and machine
            /// numbers, plus the optional callback to run after sending.
            /// </summary>
            public int ncFolderNr;
            public int ncMachineNr;
            public FSharpOption<FSharpFunc<Unit, Unit>> onSent;

            internal DIComponentRenderFnFactory(int ncFolderNr, int ncMachineNr, FSharpOption<FSharpFunc<Unit, Unit>> onSent)
            {
                this.ncFolderNr = ncFolderNr;
                this.ncMachineNr = ncMachineNr;
                this.onSent = onSent;
            }
        }

        /// <summary>
        /// Node renderer that emits a DIComponent over the IShareStore and CNCApi pair. The factory
        /// built from the captured values is its RenderFn.
        /// </summary>
        internal sealed class DIComponentRenderer
        {
            public int ncFolderNr;
            public int ncMachineNr;
            public FSharpOption<FSharpFunc<Unit, Unit>> onSent;

            public DIComponentRenderer(int ncFolderNr, int ncMachineNr, FSharpOption<FSharpFunc<Unit, Unit>> onSent)
            {
                this.ncFolderNr = ncFolderNr;
                this.ncMachineNr = ncMachineNr;
                this.onSent = onSent;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The component takes the given index, and its two attributes use the next two.
                // Starting at 0, RenderFn is written at 1, IsStatic at 2, and 3 is returned.
                builder.OpenComponent<DIComponent<Tuple<IShareStore, CNCApi>>>(index);
                int next = index + 1;
                // The key applies to the component frame just opened, so it must come before the
                // attributes. Keying by folder number stops Blazor from reusing one instance for a
                // different folder.
                builder.SetKey((object)ncFolderNr);
                // A new factory is passed on every render, carrying the current folder number,
                // machine number and callback.
                builder.AddAttribute(next, "RenderFn", (object)new DIComponentRenderFnFactory(ncFolderNr, ncMachineNr, onSent));
                next = next + 1;
                builder.AddAttribute(next, "IsStatic", (object)true);
                next = next + 1;
                // The component is closed only after all its attributes, and the returned index is
                // the first slot its caller may use.
                builder.CloseComponent();
                return next;
            }
        }
    }
}
