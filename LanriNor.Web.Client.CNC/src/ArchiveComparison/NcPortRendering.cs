/*
 * Builds the MudBlazor pieces of a view that lists the NC ports of a CNC machine and lets the user
 * send an NC file to one of them. An OData query result is turned into a LoadingState holding a
 * plain list of ports, and the send buttons and spinners are assembled from small render-fragment
 * objects. Each renderer follows the Fun.Blazor convention: it takes a component, a
 * RenderTreeBuilder and a starting sequence number, and returns the next free number, so renderers
 * can be chained. Two ChangeableValue cells are shared across these pieces: one holds the port
 * list state and one holds a sending flag. The sending flag is read through an adaptive bind, so
 * the button area is rebuilt whenever the flag changes.
 */
using System;
using System.Linq.Expressions;
using System.Text;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.CNC;
using LanriNor.Client.Components;
using HttpError = AppHttpClientExtensions.HttpError;

namespace ArchiveComparison
{
    internal static partial class NcPortRendering
    {
        /// <summary>
        /// Turns the raw HTTP result into a LoadingState. Any HttpError becomes NotStartYet, so
        /// callers cannot tell a failed request from one that never ran. A successful result is
        /// wrapped as Loaded unchanged.
        /// </summary>
        internal static LoadingState<AppHttpClientExtensions.ODataResult<NCPort>> ToLoadingState(FSharpResult<AppHttpClientExtensions.ODataResult<NCPort>, HttpError> x)
        {
            if (x.IsError)
            {
                // The error payload is dropped here on purpose. Only the success branch carries
                // data onward.
                return LoadingState<AppHttpClientExtensions.ODataResult<NCPort>>.NotStartYet;
            }
            return LoadingState<AppHttpClientExtensions.ODataResult<NCPort>>.NewLoaded(x.ResultValue);
        }

        /// <summary>
        /// Projects a LoadingState of the whole OData envelope down to a LoadingState of its Value
        /// list. The state kind is kept: Loading stays Loading, Loaded stays Loaded, Reloading
        /// stays Reloading. Every other case falls through to NotStartYet.
        /// </summary>
        internal static LoadingState<FSharpList<NCPort>> ToPortsState(LoadingState<AppHttpClientExtensions.ODataResult<NCPort>> state)
        {
            // Loading holds no payload, so it maps straight across with no cast.
            if (state.IsLoading)
            {
                return LoadingState<FSharpList<NCPort>>.Loading;
            }
            if (state.IsLoaded)
            {
                // The cast is needed to reach the payload of this union case, and it is valid only
                // because IsLoaded was checked first.
                LoadingState<AppHttpClientExtensions.ODataResult<NCPort>>.Loaded loaded = (LoadingState<AppHttpClientExtensions.ODataResult<NCPort>>.Loaded)state;
                AppHttpClientExtensions.ODataResult<NCPort> result = loaded.Item;
                return LoadingState<FSharpList<NCPort>>.NewLoaded(result.Value);
            }
            if (state.IsReloading)
            {
                // Reloading keeps the previous payload so the list can stay on screen while fresh
                // data is fetched; the list is carried over the same way as for Loaded.
                LoadingState<AppHttpClientExtensions.ODataResult<NCPort>>.Reloading reloading = (LoadingState<AppHttpClientExtensions.ODataResult<NCPort>>.Reloading)state;
                AppHttpClientExtensions.ODataResult<NCPort> result = reloading.Item;
                return LoadingState<FSharpList<NCPort>>.NewReloading(result.Value);
            }
            // This covers NotStartYet and any case not handled above, so new LoadingState cases
            // end up here silently.
            return LoadingState<FSharpList<NCPort>>.NotStartYet;
        }

        /// <summary>
        /// Runs the optional onSent callback synchronously, then returns a Task that has already
        /// completed with Ok. The unitVar argument only satisfies the function shape and is never
        /// read.
        /// </summary>
        internal static Task<FSharpResult<Unit, HttpError>> SendAndAck(FSharpOption<FSharpFunc<Unit, Unit>> onSent, Unit unitVar)
        {
            // When onSent is None, DefaultArg substitutes the shared no-op instance, so Invoke
            // never receives a missing callback. The callback runs before the Task is created.
            Microsoft.FSharp.Core.Operators.DefaultArg<FSharpFunc<Unit, Unit>>(onSent, NoOpUnitFunc.Instance).Invoke(null);
            return Task.FromResult(FSharpResult<Unit, HttpError>.NewOk(null));
        }

        /// <summary>
        /// Adds a "UseCmdLineOut equals true" clause to an OData query string that is being built
        /// with the Fun.OData DSL.
        /// </summary>
        internal sealed class CmdLineOutFilter
        {
            /// <summary>
            /// The AND-filter builder from the surrounding query expression. It is cast to its base
            /// filter builder so its EQ operation can be called.
            /// </summary>
            public Fun.OData.Query.DslCE.ODataAndFilterBuilder<NCPort> Builder;

            public CmdLineOutFilter(Fun.OData.Query.DslCE.ODataAndFilterBuilder<NCPort> builder)
            {
                Builder = builder;
            }

            internal StringBuilder Invoke(StringBuilder sb)
            {
                // The lambda is read only for its member name through getExpressionName. It is
                // never compiled or run against an NCPort.
                Expression<Func<NCPort, bool>> property = x => x.UseCmdLineOut;
                object value = true;
                // The empty combinator adds no joining text of its own here. The surrounding AND
                // builder decides how this clause is joined with the others.
                return ((Fun.OData.Query.DslCE.ODataFilterBuilder<NCPort>)Builder).EQ(Fun.OData.Query.DslCE.Internal.emptyFilterCombinator, Fun.OData.Query.Internal.Utils.getExpressionName(property), value).Invoke(sb);
            }
        }

        /// <summary>
        /// Same as CmdLineOutFilter, but the clause tests UseCmdLineIn equal to true.
        /// </summary>
        internal sealed class CmdLineInFilter
        {
            public Fun.OData.Query.DslCE.ODataAndFilterBuilder<NCPort> Builder;

            public CmdLineInFilter(Fun.OData.Query.DslCE.ODataAndFilterBuilder<NCPort> builder)
            {
                Builder = builder;
            }

            internal StringBuilder Invoke(StringBuilder sb)
            {
                Expression<Func<NCPort, bool>> property = x => x.UseCmdLineIn;
                object value = true;
                return ((Fun.OData.Query.DslCE.ODataFilterBuilder<NCPort>)Builder).EQ(Fun.OData.Query.DslCE.Internal.emptyFilterCombinator, Fun.OData.Query.Internal.Utils.getExpressionName(property), value).Invoke(sb);
            }
        }

        /// <summary>
        /// An F# function value that takes a raw HTTP result straight to a port-list state. It
        /// chains ToLoadingState and then ToPortsState.
        /// </summary>
        internal sealed class ODataResultToPortsState : FSharpFunc<FSharpResult<AppHttpClientExtensions.ODataResult<NCPort>, HttpError>, LoadingState<FSharpList<NCPort>>>
        {
            internal ODataResultToPortsState()
            {
            }

            public override LoadingState<FSharpList<NCPort>> Invoke(FSharpResult<AppHttpClientExtensions.ODataResult<NCPort>, HttpError> x)
            {
                return ToPortsState(ToLoadingState(x));
            }

            /// <summary>
            /// The class has no state, so one shared instance serves every caller.
            /// </summary>
            internal static readonly ODataResultToPortsState Instance = new ODataResultToPortsState();
        }

        /// <summary>
        /// A deferred action: when invoked, it stores a port-list state captured earlier into the
        /// shared ChangeableValue.
        /// </summary>
        internal sealed class SetPortsValue : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<LoadingState<FSharpList<NCPort>>> data;
            public LoadingState<FSharpList<NCPort>> NewState;

            internal SetPortsValue(ChangeableValue<LoadingState<FSharpList<NCPort>>> data, LoadingState<FSharpList<NCPort>> newState)
            {
                this.data = data;
                NewState = newState;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                // Setting the value marks adaptive values that depend on this cell as out of date,
                // so views bound to it re-evaluate.
                data.Value = NewState;
                return null;
            }
        }

        /// <summary>
        /// A deferred action that raises the shared sending flag.
        /// </summary>
        internal sealed class SetSendingTrue : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<bool> isSending;

            internal SetSendingTrue(ChangeableValue<bool> isSending)
            {
                this.isSending = isSending;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                isSending.Value = true;
                return null;
            }
        }

        /// <summary>
        /// The default for an absent onSent callback. It ignores its argument and returns unit.
        /// </summary>
        internal sealed class NoOpUnitFunc : FSharpFunc<Unit, Unit>
        {
            internal NoOpUnitFunc()
            {
            }

            public override Unit Invoke(Unit arg)
            {
                return null;
            }

            internal static readonly NoOpUnitFunc Instance = new NoOpUnitFunc();
        }

        /// <summary>
        /// Lowers the shared sending flag. It is the counterpart of SetSendingTrue.
        /// </summary>
        internal sealed class ClearSendingFlag : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<bool> isSending;

            internal ClearSendingFlag(ChangeableValue<bool> isSending)
            {
                this.isSending = isSending;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                isSending.Value = false;
                return null;
            }
        }

        /// <summary>
        /// Adds the Typo attribute with the button typography value and uses exactly one sequence
        /// number.
        /// </summary>
        internal static class TypoAttributeRenderer
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The enum is boxed to object, so the generic AddAttribute overload is not used
                // and the value is passed as a plain attribute.
                builder.AddAttribute(index, "Typo", (object)Typo.button);
                return index + 1;
            }
        }

        /// <summary>
        /// Writes a fixed text node and uses one sequence number. The component argument is
        /// ignored.
        /// </summary>
        internal sealed class TextContentRenderer
        {
            public string Text;

            public TextContentRenderer(string text)
            {
                Text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Text);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapts a Fun.Blazor NodeRenderFragment into the shape of Blazor's RenderFragment, a
        /// method that takes only the tree builder, by capturing the component.
        /// </summary>
        internal sealed class ComponentFragmentRenderer
        {
            public IComponent comp;
            public NodeRenderFragment nodeFragment;

            public ComponentFragmentRenderer(IComponent comp, NodeRenderFragment nodeFragment)
            {
                this.comp = comp;
                this.nodeFragment = nodeFragment;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // Sequence numbering starts again at 0 because this delegate fills a child content
                // slot that has its own frame sequence.
                nodeFragment.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Holds the export flag and the translation service together so both can be passed as one
        /// value.
        /// </summary>
        internal sealed class ExportI18nContext
        {
            public bool isForExport;
            public Fun.Blazor.I18n.I18n i18n;

            public ExportI18nContext(bool isForExport, Fun.Blazor.I18n.I18n i18n)
            {
                this.isForExport = isForExport;
                this.i18n = i18n;
            }
        }

        /// <summary>
        /// Like ComponentFragmentRenderer, but the component is optional.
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
                // When comp is None, the fragment receives a null component. Fragments used here
                // must therefore not rely on the component, for example to create event callbacks.
                fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Holds a single node fragment so it can be passed around as one object.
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
        /// Always adds Disabled set to true, with no condition.
        /// </summary>
        internal static class DisabledAttributeRenderer
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Disabled", true);
                return index + 1;
            }
        }

        /// <summary>
        /// Writes a text node and uses one sequence number.
        /// </summary>
        internal sealed class PlainTextRenderer
        {
            public string Text;

            public PlainTextRenderer(string text)
            {
                Text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Text);
                return index + 1;
            }
        }

        /// <summary>
        /// Turns a node fragment plus its component into a builder-only delegate, with numbering
        /// starting at 0.
        /// </summary>
        internal sealed class FragmentWithComponentRenderer
        {
            public NodeRenderFragment nodeFragment;
            public IComponent comp;

            public FragmentWithComponentRenderer(NodeRenderFragment nodeFragment, IComponent comp)
            {
                this.nodeFragment = nodeFragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                nodeFragment.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Keeps a button's attribute fragment together with its child content fragment.
        /// </summary>
        internal sealed class AttrAndNodeFragments
        {
            public AttrRenderFragment attrFragment;
            public NodeRenderFragment nodeFragment;

            public AttrAndNodeFragments(AttrRenderFragment attrFragment, NodeRenderFragment nodeFragment)
            {
                this.attrFragment = attrFragment;
                this.nodeFragment = nodeFragment;
            }
        }

        /// <summary>
        /// The click handler for a port button. It keeps everything needed to send the current NC
        /// file to the port in item.
        /// </summary>
        internal sealed class ClickHandlerForPort
        {
            public int ncFileNr;
            public bool isForExport;
            public FSharpOption<FSharpFunc<Unit, Unit>> onSent;
            public CNCApi cncApi;
            public ChangeableValue<bool> isSending;
            public NCPort item;

            public ClickHandlerForPort(int ncFileNr, bool isForExport, FSharpOption<FSharpFunc<Unit, Unit>> onSent, CNCApi cncApi, ChangeableValue<bool> isSending, NCPort item)
            {
                this.ncFileNr = ncFileNr;
                this.isForExport = isForExport;
                this.onSent = onSent;
                this.cncApi = cncApi;
                this.isSending = isSending;
                this.item = item;
            }

            internal void Invoke(MouseEventArgs args)
            {
                // Only the port number of the clicked item is passed on. The send call reads the
                // file, export mode and sending flag from the fields captured when the handler was
                // built.
                SendCncFile(onSent, ncFileNr, isForExport, cncApi, isSending, item.number);
            }
        }

        /// <summary>
        /// Sets up one port button: click handler, start icon, small size and disabled state. It
        /// uses four sequence numbers, from index to index+3.
        /// </summary>
        internal sealed class PortItemRenderer
        {
            /// <summary>
            /// ncFileNr, isForExport, onSent, cncApi, isSending and item are passed unchanged into
            /// the click handler created each time this runs.
            /// </summary>
            public int ncFileNr;
            public bool isForExport;
            public FSharpOption<FSharpFunc<Unit, Unit>> onSent;
            public CNCApi cncApi;
            public ChangeableValue<bool> isSending;
            /// <summary>
            /// A snapshot of the sending flag taken when this renderer was built. It drives only
            /// the Disabled attribute. The live isSending cell goes to the click handler.
            /// </summary>
            public bool isSending0;
            public NCPort item;

            public PortItemRenderer(int ncFileNr, bool isForExport, FSharpOption<FSharpFunc<Unit, Unit>> onSent, CNCApi cncApi, ChangeableValue<bool> isSending, bool isSending0, NCPort item)
            {
                this.ncFileNr = ncFileNr;
                this.isForExport = isForExport;
                this.onSent = onSent;
                this.cncApi = cncApi;
                this.isSending = isSending;
                this.isSending0 = isSending0;
                this.item = item;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Passing comp as the receiver ties the callback to that component, so Blazor
                // re-renders it after the handler runs.
                builder.AddAttribute<MouseEventArgs>(index, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new ClickHandlerForPort(ncFileNr, isForExport, onSent, cncApi, isSending, item).Invoke)));
                // The start icon is given as inline SVG markup.
                builder.AddAttribute(index + 1, "StartIcon", (object)"<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><g><polygon points=\"17,17 22,12 17,7 15.59,8.41 18.17,11 9,11 9,13 18.17,13 15.59,15.59\"/><path d=\"M19,19H5V5h14v2h2V5c0-1.1-0.89-2-2-2H5C3.9,3,3,3.9,3,5v14c0,1.1,0.9,2,2,2h14c1.11,0,2-0.9,2-2v-2h-2V19z\"/></g></g>");
                builder.AddAttribute(index + 2, "Size", (object)Size.Small);
                builder.AddAttribute(index + 3, "Disabled", isSending0);
                // With index 10, the attributes take 10, 11, 12 and 13, and this returns 14 for
                // the next renderer.
                return index + 4;
            }
        }

        /// <summary>
        /// Writes a text node and uses one sequence number.
        /// </summary>
        internal sealed class StringContentRenderer
        {
            public string Text;

            public StringContentRenderer(string text)
            {
                Text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Text);
                return index + 1;
            }
        }

        /// <summary>
        /// Renders an inner fragment and, while sending, a small spinning MudProgressCircular after
        /// it.
        /// </summary>
        internal sealed class SendingSpinnerRenderer
        {
            public bool isSending;
            public NodeRenderFragment render1;

            public SendingSpinnerRenderer(bool isSending, NodeRenderFragment render1)
            {
                this.isSending = isSending;
                this.render1 = render1;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The inner fragment goes first. Its returned number is where the spinner
                // component starts, so the two never share a sequence number.
                int next = render1.Invoke(comp, builder, index);
                if (isSending)
                {
                    // Example: if index is 4 and render1 uses two numbers, next is 6. The
                    // component takes 6, style, Color and Indeterminate take 7, 8 and 9, and 10 is
                    // returned.
                    builder.OpenComponent<MudProgressCircular>(next);
                    int sequence = next + 1;
                    // The pooled StringBuilder is turned into a string before it goes back to the
                    // pool, so clearing or reusing it later does not change the attribute value.
                    StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                    try
                    {
                        // This produces the inline style "width: 18px; height: 18px; margin-left:
                        // 5px; ".
                        builder.AddAttribute(sequence, "style", sb
                            .Append("width").Append(": ").Append(18).Append("px; ")
                            .Append("height").Append(": ").Append(18).Append("px; ")
                            .Append("margin-left").Append(": ").Append(5).Append("px; ")
                            .ToString());
                    }
                    finally
                    {
                        // The builder goes back to the pool even if AddAttribute throws.
                        Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
                    }
                    builder.AddAttribute(sequence + 1, "Color", (object)Color.Primary);
                    builder.AddAttribute(sequence + 2, "Indeterminate", true);
                    builder.CloseComponent();
                    return sequence + 3;
                }
                // When not sending, nothing is added, and the number from the inner fragment is
                // passed through unchanged.
                return next;
            }
        }

        /// <summary>
        /// Turns a node fragment and its component into a builder-only delegate, numbered from 0.
        /// </summary>
        internal sealed class FragmentRenderer
        {
            public NodeRenderFragment nodeFragment;
            public IComponent comp;

            public FragmentRenderer(NodeRenderFragment nodeFragment, IComponent comp)
            {
                this.nodeFragment = nodeFragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                nodeFragment.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Keeps the attribute and child content fragments of a button together.
        /// </summary>
        internal sealed class ButtonFragments
        {
            public AttrRenderFragment attrFragment;
            public NodeRenderFragment nodeFragment;

            public ButtonFragments(AttrRenderFragment attrFragment, NodeRenderFragment nodeFragment)
            {
                this.attrFragment = attrFragment;
                this.nodeFragment = nodeFragment;
            }
        }

        /// <summary>
        /// Adds a Label attribute holding the given text and uses one sequence number.
        /// </summary>
        internal sealed class LabelAttributeRenderer
        {
            public string Label;

            public LabelAttributeRenderer(string label)
            {
                Label = label;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Label", (object)Label);
                return index + 1;
            }
        }

        /// <summary>
        /// A decorator: it renders the inner attribute fragment, then adds Disabled set to whether
        /// the port list is empty.
        /// </summary>
        internal sealed class DisabledWrapperRenderer
        {
            public bool isPortsEmpty;
            public AttrRenderFragment render;

            public DisabledWrapperRenderer(bool isPortsEmpty, AttrRenderFragment render)
            {
                this.isPortsEmpty = isPortsEmpty;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The Disabled attribute must come after all inner attributes, so the inner
                // fragment runs first and its returned number is used.
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Disabled", isPortsEmpty);
                return next + 1;
            }
        }

        /// <summary>
        /// A decorator that adds the same inline SVG start icon used on port buttons after the
        /// inner attributes.
        /// </summary>
        internal sealed class StartIconRenderer
        {
            public AttrRenderFragment render;

            public StartIconRenderer(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "StartIcon", (object)"<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><g><polygon points=\"17,17 22,12 17,7 15.59,8.41 18.17,11 9,11 9,13 18.17,13 15.59,15.59\"/><path d=\"M19,19H5V5h14v2h2V5c0-1.1-0.89-2-2-2H5C3.9,3,3,3.9,3,5v14c0,1.1,0.9,2,2,2h14c1.11,0,2-0.9,2-2v-2h-2V19z\"/></g></g>");
                return next + 1;
            }
        }

        /// <summary>
        /// A decorator that adds Dense set to true after the inner attributes.
        /// </summary>
        internal sealed class DenseRenderer
        {
            public AttrRenderFragment render;

            public DenseRenderer(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Dense", true);
                return next + 1;
            }
        }

        /// <summary>
        /// A decorator that adds Size.Small after the inner attributes.
        /// </summary>
        internal sealed class SizeRenderer
        {
            public AttrRenderFragment render;

            public SizeRenderer(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Size", (object)Size.Small);
                return next + 1;
            }
        }

        /// <summary>
        /// Shows the shared linear loader only while sending, inside its own render region.
        /// </summary>
        internal sealed class LinearLoaderRegion
        {
            public bool isSending;

            public LinearLoaderRegion(bool isSending)
            {
                this.isSending = isSending;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
            {
                // A region gives its content a separate sequence space. That lets the loader start
                // at 0 without clashing with numbers outside it.
                builder.OpenRegion(sequence);
                if (isSending)
                {
                    LanriNor.Client.Share.Loader.linearLoader.Invoke(comp, builder, 0);
                }
                builder.CloseRegion();
                // The region uses exactly one outer sequence number, whether or not the loader was
                // drawn, which keeps the numbering after it stable between renders.
                return sequence + 1;
            }
        }

        /// <summary>
        /// The same data and action as ClickHandlerForPort. It is attached by FlexButtonRenderer.
        /// </summary>
        internal sealed class RetryClickHandler
        {
            public int ncFileNr;
            public bool isForExport;
            public FSharpOption<FSharpFunc<Unit, Unit>> onSent;
            public CNCApi cncApi;
            public ChangeableValue<bool> isSending;
            public NCPort item;

            public RetryClickHandler(int ncFileNr, bool isForExport, FSharpOption<FSharpFunc<Unit, Unit>> onSent, CNCApi cncApi, ChangeableValue<bool> isSending, NCPort item)
            {
                this.ncFileNr = ncFileNr;
                this.isForExport = isForExport;
                this.onSent = onSent;
                this.cncApi = cncApi;
                this.isSending = isSending;
                this.item = item;
            }

            /// <summary>
            /// Sends the NC file to this item's port number using the captured file, export mode,
            /// callback, API and sending flag.
            /// </summary>
            internal void Invoke(MouseEventArgs args)
            {
                SendCncFile(onSent, ncFileNr, isForExport, cncApi, isSending, item.number);
            }
        }

        /// <summary>
        /// Sets the attributes for a flex-layout send button: a style that stops it shrinking, a
        /// click handler and a disabled state. It uses three sequence numbers.
        /// </summary>
        internal sealed class FlexButtonRenderer
        {
            public int ncFileNr;
            public bool isForExport;
            public FSharpOption<FSharpFunc<Unit, Unit>> onSent;
            public CNCApi cncApi;
            public ChangeableValue<bool> isSending;
            public bool isSending0;
            public NCPort item;

            public FlexButtonRenderer(int ncFileNr, bool isForExport, FSharpOption<FSharpFunc<Unit, Unit>> onSent, CNCApi cncApi, ChangeableValue<bool> isSending, bool isSending0, NCPort item)
            {
                this.ncFileNr = ncFileNr;
                this.isForExport = isForExport;
                this.onSent = onSent;
                this.cncApi = cncApi;
                this.isSending = isSending;
                this.isSending0 = isSending0;
                this.item = item;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    // This produces "flex-shrink: 0; ", which keeps the button from being squeezed
                    // when the row is narrow.
                    builder.AddAttribute(index, "style", sb.Append("flex-shrink").Append(": ").Append(0).Append("; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
                }
                // A new handler object is built on every render, with the component as the event
                // receiver.
                builder.AddAttribute<MouseEventArgs>(index + 1, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new RetryClickHandler(ncFileNr, isForExport, onSent, cncApi, isSending, item).Invoke)));
                // Disabled follows the snapshot taken when this renderer was built. It does not
                // read the live cell at click time.
                builder.AddAttribute(index + 2, "Disabled", isSending0);
                return index + 3;
            }
        }

        /// <summary>
        /// Writes a text node and uses one sequence number.
        /// </summary>
        internal sealed class StringRenderer
        {
            public string Text;

            public StringRenderer(string text)
            {
                Text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Text);
                return index + 1;
            }
        }

        /// <summary>
        /// Turns a node fragment plus its component into a builder-only delegate, numbered from 0.
        /// </summary>
        internal sealed class FragmentWithComponent2
        {
            public NodeRenderFragment nodeFragment;
            public IComponent comp;

            public FragmentWithComponent2(NodeRenderFragment nodeFragment, IComponent comp)
            {
                this.nodeFragment = nodeFragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                nodeFragment.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Keeps an attribute fragment and a node fragment together.
        /// </summary>
        internal sealed class AttrNodeFragments2
        {
            public AttrRenderFragment attrFragment;
            public NodeRenderFragment nodeFragment;

            public AttrNodeFragments2(AttrRenderFragment attrFragment, NodeRenderFragment nodeFragment)
            {
                this.attrFragment = attrFragment;
                this.nodeFragment = nodeFragment;
            }
        }

        /// <summary>
        /// Closure data for rendering the full list of ports. It holds both the live sending cell
        /// and a snapshot of its value, like the per-port renderers.
        /// </summary>
        internal sealed class PortsListHolder
        {
            public int ncFileNr;
            public bool isForExport;
            public FSharpOption<FSharpFunc<Unit, Unit>> onSent;
            public CNCApi cncApi;
            public ChangeableValue<bool> isSending;
            public bool isSending0;
            public FSharpList<NCPort> items;

            public PortsListHolder(int ncFileNr, bool isForExport, FSharpOption<FSharpFunc<Unit, Unit>> onSent, CNCApi cncApi, ChangeableValue<bool> isSending, bool isSending0, FSharpList<NCPort> items)
            {
                this.ncFileNr = ncFileNr;
                this.isForExport = isForExport;
                this.onSent = onSent;
                this.cncApi = cncApi;
                this.isSending = isSending;
                this.isSending0 = isSending0;
                this.items = items;
            }
        }

        /// <summary>
        /// Turns a node fragment plus its component into a builder-only delegate, numbered from 0.
        /// </summary>
        internal sealed class ComponentFragmentHolder
        {
            public NodeRenderFragment nodeFragment;
            public IComponent comp;

            public ComponentFragmentHolder(NodeRenderFragment nodeFragment, IComponent comp)
            {
                this.nodeFragment = nodeFragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                nodeFragment.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Keeps an attribute fragment and a node fragment together.
        /// </summary>
        internal sealed class AttrNodeFragmentPair
        {
            public AttrRenderFragment attrFragment;
            public NodeRenderFragment nodeFragment;

            public AttrNodeFragmentPair(AttrRenderFragment attrFragment, NodeRenderFragment nodeFragment)
            {
                this.attrFragment = attrFragment;
                this.nodeFragment = nodeFragment;
            }
        }

        internal sealed partial class SendingBindFunc : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// An F# function from the current sending flag to an adaptive render fragment. Its
            /// fields capture the file, export mode, callback, API, translations, the live sending
            /// cell, the port-list state and whether that list is empty.
            /// </summary>
            public int ncFileNr;
            public bool isForExport;
            public FSharpOption<FSharpFunc<Unit, Unit>> onSent;
            public CNCApi cncApi;
            public Fun.Blazor.I18n.I18n i18n;
            public ChangeableValue<bool> isSending0;
            /// <summary>
            /// The state is stored as it is, not just the list, so the bound view can still tell
            /// loading apart from loaded.
            /// </summary>
            public LoadingState<FSharpList<NCPort>> ncPorts;
            public bool isPortsEmpty;

            internal SendingBindFunc(int ncFileNr, bool isForExport, FSharpOption<FSharpFunc<Unit, Unit>> onSent, CNCApi cncApi, Fun.Blazor.I18n.I18n i18n, ChangeableValue<bool> isSending0, LoadingState<FSharpList<NCPort>> ncPorts, bool isPortsEmpty)
            {
                this.ncFileNr = ncFileNr;
                this.isForExport = isForExport;
                this.onSent = onSent;
                this.cncApi = cncApi;
                this.i18n = i18n;
                this.isSending0 = isSending0;
                this.ncPorts = ncPorts;
                this.isPortsEmpty = isPortsEmpty;
            }
        }

        /// <summary>
        /// The step that turns the current port-list state into an adaptive view. It is meant to be
        /// bound to the port-list cell.
        /// </summary>
        internal sealed class PortsStateView : FSharpFunc<LoadingState<FSharpList<NCPort>>, IAdaptiveValue<NodeRenderFragment>>
        {
            public int ncFileNr;
            public bool isForExport;
            public FSharpOption<FSharpFunc<Unit, Unit>> onSent;
            public CNCApi cncApi;
            public Fun.Blazor.I18n.I18n i18n;
            public ChangeableValue<bool> isSending;

            internal PortsStateView(int ncFileNr, bool isForExport, FSharpOption<FSharpFunc<Unit, Unit>> onSent, CNCApi cncApi, Fun.Blazor.I18n.I18n i18n, ChangeableValue<bool> isSending)
            {
                this.ncFileNr = ncFileNr;
                this.isForExport = isForExport;
                this.onSent = onSent;
                this.cncApi = cncApi;
                this.i18n = i18n;
                this.isSending = isSending;
            }

            /// <summary>
            /// Takes the port list out of Loaded or Reloading. Any other state counts as an empty
            /// list, so isPortsEmpty is true while loading, before loading starts and after an
            /// error.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<FSharpList<NCPort>> ncPorts)
            {
                FSharpList<NCPort> ports;
                if (ncPorts.IsLoaded)
                {
                    ports = ((LoadingState<FSharpList<NCPort>>.Loaded)ncPorts).Item;
                }
                else if (ncPorts.IsReloading)
                {
                    ports = ((LoadingState<FSharpList<NCPort>>.Reloading)ncPorts).Item;
                }
                else
                {
                    ports = FSharpList<NCPort>.Empty;
                }
                bool isPortsEmpty = ports.IsEmpty;
                // Binding on isSending rebuilds the inner view each time the sending flag changes.
                // The port state and the empty flag stay fixed for this run of Invoke.
                return AValModule.bind<bool, NodeRenderFragment>(new SendingBindFunc(ncFileNr, isForExport, onSent, cncApi, i18n, isSending, ncPorts, isPortsEmpty), isSending);
            }
        }

        /// <summary>
        /// Turns a node fragment plus its component into a builder-only delegate, numbered from 0.
        /// </summary>
        internal sealed class ComponentRenderHolder
        {
            public NodeRenderFragment nodeFragment;
            public IComponent comp;

            public ComponentRenderHolder(NodeRenderFragment nodeFragment, IComponent comp)
            {
                this.nodeFragment = nodeFragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                nodeFragment.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Keeps an attribute fragment and a node fragment together.
        /// </summary>
        internal sealed class AttrNodeFragmentHolder
        {
            public AttrRenderFragment attrFragment;
            public NodeRenderFragment nodeFragment;

            public AttrNodeFragmentHolder(AttrRenderFragment attrFragment, NodeRenderFragment nodeFragment)
            {
                this.attrFragment = attrFragment;
                this.nodeFragment = nodeFragment;
            }
        }

        internal sealed partial class RenderFnFactory : FSharpFunc<Tuple<IShareStore, CNCApi>, Task<NodeRenderFragment>>
        {
            /// <summary>
            /// An F# function from the injected store and CNC API to a Task that yields the render
            /// fragment. It captures the folder and file numbers, the export mode and the sent
            /// callback.
            /// </summary>
            public int ncFolderNr;
            public int ncFileNr;
            public bool isForExport;
            public FSharpOption<FSharpFunc<Unit, Unit>> onSent;

            internal RenderFnFactory(int ncFolderNr, int ncFileNr, bool isForExport, FSharpOption<FSharpFunc<Unit, Unit>> onSent)
            {
                this.ncFolderNr = ncFolderNr;
                this.ncFileNr = ncFileNr;
                this.isForExport = isForExport;
                this.onSent = onSent;
            }
        }

        /// <summary>
        /// Adds a DIComponent that gets the share store and CNC API from dependency injection and
        /// renders through a RenderFnFactory.
        /// </summary>
        internal sealed class DIComponentRenderer
        {
            public int ncFolderNr;
            public int ncFileNr;
            public bool isForExport;
            public FSharpOption<FSharpFunc<Unit, Unit>> onSent;
            /// <summary>
            /// The key given to the component. When it changes, Blazor throws away the old
            /// DIComponent instance and builds a new one instead of updating it.
            /// </summary>
            public Tuple<int, int> Key;

            public DIComponentRenderer(int ncFolderNr, int ncFileNr, bool isForExport, FSharpOption<FSharpFunc<Unit, Unit>> onSent, Tuple<int, int> key)
            {
                this.ncFolderNr = ncFolderNr;
                this.ncFileNr = ncFileNr;
                this.isForExport = isForExport;
                this.onSent = onSent;
                Key = key;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<Tuple<IShareStore, CNCApi>>>(index);
                // SetKey uses no sequence number, so the attributes follow directly at index+1 and
                // index+2.
                builder.SetKey(Key);
                // A new factory object is created on every render, carrying the current folder,
                // file, export mode and callback.
                builder.AddAttribute(index + 1, "RenderFn", (object)new RenderFnFactory(ncFolderNr, ncFileNr, isForExport, onSent));
                builder.AddAttribute(index + 2, "IsStatic", (object)true);
                builder.CloseComponent();
                // The component frame and its two attributes use index, index+1 and index+2, so
                // the next free number is index+3.
                return index + 3;
            }
        }
    }
}
